using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ScreenGrabber
{
	/// <summary>
	/// Box over a dragged selection with an 8-pixel frame: drag inside to move it, drag the frame
	/// to resize it; Enter or a double click saves the screen inside the frame on the desktop,
	/// Escape closes it without saving.
	/// </summary>
	public class CropBox : Form
	{
		internal const int MARGIN = 8;
		
		Point ptDown;
		Rectangle rcDown;
		bool left, top, right, bottom;
		
		//START Designer Code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CropBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(100, 100);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CropBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CropBox";
			this.TopMost = true;
			this.DoubleClick += new System.EventHandler(this.CropBox_DoubleClick);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CropBox_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CropBox_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CropBox_MouseMove);
			this.ResumeLayout(false);
		}
		#region Designer Variables
		private System.ComponentModel.IContainer components = null;
		#endregion
		//END Designer Code
		
		
		public CropBox()
		{
			InitializeComponent();
			this.ResizeRedraw = true;
		}
		
		void CropBox_MouseDown(object sender, MouseEventArgs e)
		{
			// A press on the frame picks the edges (or corner) to move; inside it moves the box.
			ptDown = Cursor.Position;
			rcDown = this.Bounds;
			left = e.X < MARGIN;
			top = e.Y < MARGIN;
			right = e.X >= Width - MARGIN;
			bottom = e.Y >= Height - MARGIN;
		}
		
		void CropBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			
			int dx = Cursor.Position.X - ptDown.X;
			int dy = Cursor.Position.Y - ptDown.Y;
			int l = rcDown.Left, t = rcDown.Top, r = rcDown.Right, b = rcDown.Bottom;
			
			if (!left && !top && !right && !bottom)
			{
				l += dx; r += dx; t += dy; b += dy;
			}
			// At least one pixel stays inside the frame.
			if (left) l = Math.Min(l + dx, r - 2 * MARGIN - 1);
			if (top) t = Math.Min(t + dy, b - 2 * MARGIN - 1);
			if (right) r = Math.Max(r + dx, l + 2 * MARGIN + 1);
			if (bottom) b = Math.Max(b + dy, t + 2 * MARGIN + 1);
			
			this.Bounds = Rectangle.FromLTRB(l, t, r, b);
		}
		
		// DialogResult ends the ShowDialog of DrawForm; under Mono a Close() of this box, which DrawForm
		// showed once before, leaves the modal loop running and DrawForm disabled.
		void CropBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				SaveArea();
			else if (e.KeyCode == Keys.Escape)
				this.DialogResult = DialogResult.Cancel;
		}
		
		void CropBox_DoubleClick(object sender, EventArgs e)
		{
			SaveArea();
		}
		
		void SaveArea()
		{
			Rectangle area = new Rectangle(Left + MARGIN, Top + MARGIN, Width - 2 * MARGIN, Height - 2 * MARGIN);
			
			// The box is hidden first (DoEvents sends that to the display at once), and the windows
			// under it get a moment to repaint.
			this.Hide();
			Application.DoEvents();
			Thread.Sleep(200);
			
			var bmp = new Bitmap(area.Width, area.Height);
			Graphics g = Graphics.FromImage(bmp);
			
			g.CopyFromScreen(area.X, area.Y, 0, 0, bmp.Size);
			
			bmp.Save(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), GeneralExtensions.GetUniqueName()), ImageFormat.Png);
			this.DialogResult = DialogResult.OK;
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			// The 8-pixel frame along the edges.
			using (Pen pen = new Pen(Color.RoyalBlue, MARGIN))
			{
				e.Graphics.DrawRectangle(pen, MARGIN / 2, MARGIN / 2, Width - MARGIN, Height - MARGIN);
			}
			base.OnPaint(e);
		}
	}
}
