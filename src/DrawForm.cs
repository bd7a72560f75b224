using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
	/// <summary>
	/// Form used to drag out a capture area; the selection is shown as a rectangle and then as a
	/// CropBox.
	/// </summary>
	public class DrawForm : System.Windows.Forms.Form
	{
		private bool bHaveMouse;
		Point ptOriginal = new Point();
		Point ptLast = new Point();
		Rectangle rc;
		CropBox cb;
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DrawForm()
		{
			InitializeComponent();
			DBPanel panel = new DBPanel();
			panel.Dock = DockStyle.Fill;

			// Add mouse handlers for panel.
			panel.MouseDown += new MouseEventHandler(this.DrawForm_MouseDown);	
			panel.MouseUp += new MouseEventHandler(this.DrawForm_MouseUp);	
			panel.MouseMove += new MouseEventHandler(this.DrawForm_MouseMove);	
			
			bHaveMouse = false;
		}
		
		
		protected override CreateParams CreateParams
		{
			get
			{
				const int WS_CAPTION = 0xC00000;
				CreateParams cp = base.CreateParams;
				// Clears the caption bits so the window has no title bar.
				cp.Style &= ~WS_CAPTION;
				return cp;
			}
		}
		
		private void DrawForm_MouseDown(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				bHaveMouse = true;
				ptOriginal.X = e.X;
				ptOriginal.Y = e.Y;
				// -1 in ptLast marks that no move has happened since the button went down.
				ptLast.X = -1;
				ptLast.Y = -1;
			}
		}

		private void DrawForm_MouseUp(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				bHaveMouse = false;
				// A click with no movement leaves ptLast at -1 and skips cropping.
				if (ptLast.X != -1)
				{
					// We have to draw the last selection to erase it, 
					// from the form's device context.
					DrawSelection(ptLast, ptOriginal);
					rc = Rectangle.Empty;

					
					if (cb != null)
					{
						cb.Dispose();
						cb = null;
					}


					// Builds a new CropBox placed over the final selection in screen coordinates.
					DrawSelection(ptLast, ptOriginal, true);

					// Selections of 16 pixels or less in either direction are dropped; larger ones
					// are grown by 8 on every side (16 in total) before the modal CropBox is
					// shown.
					if (cb.Size.Width > 16 && cb.Size.Height > 16)
					{
						this.Hide();
						cb.Hide();
						cb.Opacity = 0.5;
						cb.Focus();
						cb.Left -= CropBox.MARGIN;
						cb.Top -= CropBox.MARGIN;
						cb.Width += 2 * CropBox.MARGIN;
						cb.Height += 2 * CropBox.MARGIN;
						cb.ShowDialog();
					}
					else
					{
						cb.Close();
					}
					
					this.Show();
				}
				// Resets both points to the -1 marker so the next drag starts clean.
				ptLast.X = -1;
				ptLast.Y = -1;
				ptOriginal.X = -1;
				ptOriginal.Y = -1;
			}
		}

		private void DrawForm_MouseMove(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Point p = new Point(e.X, e.Y);		// Current mouse coordinates
				if (bHaveMouse)						// Capture mode on
				{
					// Redraw over the previous rectangle before drawing the new one.
					if (ptLast.X != -1)				// Is this the first movement
						DrawSelection(ptOriginal, ptLast);
					ptLast = p;
					DrawSelection(ptOriginal, p);
				}
			}
		}

// We are going to Draw using the form instead of DC
		private void DrawSelection(Point p1, Point p2)
		{
			// Builds a normalized screen rectangle, for example points (50,80) and (10,20) give
			// X=10, Y=20, Width=40, Height=60; OnPaint draws it.
			rc = new Rectangle();
			p1 = this.PointToScreen(p1);
			p2 = this.PointToScreen(p2);

			if (p1.X < p2.X)
			{
				rc.X = p1.X;
				rc.Width = p2.X - p1.X;
			}
			else
			{
				rc.X = p2.X;
				rc.Width = p1.X - p2.X;
			}
			if (p1.Y < p2.Y)
			{
				rc.Y = p1.Y;
				rc.Height = p2.Y - p1.Y;
			}
			else
			{
				rc.Y = p2.Y;
				rc.Height = p1.Y - p2.Y;
			}
			
			this.Invalidate();
		}


// We are going set the cropbox to the position and size of the new area
		private void DrawSelection(Point p1, Point p2, bool UseCB)
		{
			
			// Placed and sized before it is ever shown: under Mono a shown window resized from this
			// thread can keep a stale size (the main thread reads its configure events).
			cb = new CropBox();
			cb.Opacity = 0.0;
			
			p1 = this.PointToScreen(p1);
			p2 = this.PointToScreen(p2);
			if (p1.X < p2.X)
			{
				cb.Location = new Point(p1.X, cb.Location.Y);
				cb.Width = p2.X - p1.X;
			}
			else
			{
				cb.Location = new Point(p2.X, cb.Location.Y);
				cb.Width = p1.X - p2.X;
			}
			
			if (p1.Y < p2.Y)
			{
				cb.Location = new Point(cb.Location.X, p1.Y);
				cb.Height = p2.Y - p1.Y;
			}
			else
			{
				cb.Location = new Point(cb.Location.X, p2.Y);
				cb.Height = p1.Y - p2.Y;
			}
		}

		private Point GetXY(MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);		// mouse coordinates
			return p;
		}

		private Point ResetPoint()
		{
			Point p = new Point(-1, -1);
			return p;
		}
		

		void DrawForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this.Close();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
	
			// rc is held in screen coordinates and turned back into client coordinates for
			// drawing.
			Rectangle rect = RectangleToClient(rc);
			
			using (var brush = new SolidBrush(Color.Black))
			using (var pen = new Pen(brush, 1.5f))
				e.Graphics.DrawRectangle(pen, rect);
			
			base.OnPaint(e);
		}



		
		#region Designer Functions
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// DrawForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(292, 270);
			this.DoubleBuffered = true;
			this.Name = "DrawForm";
			this.ShowInTaskbar = false;
			this.Text = "DrawForm";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DrawForm_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DrawForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrawForm_MouseUp);
			this.ResumeLayout(false);
			
		}
		#endregion
	}
}
