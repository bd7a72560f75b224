using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
	/// <summary>
	/// Highlight WindowWorker moves over the element under the pointer: a coloured frame along the
	/// form's edges, see-through inside (a Region hole), so the element stays visible.
	/// </summary>
	public class ScreenBlocker : Form
	{
		const int FRAME = 4;
		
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
			// ScreenBlocker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Red;
			this.ClientSize = new System.Drawing.Size(100, 100);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ScreenBlocker";
			this.Opacity = 0.5D;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ScreenBlocker";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#region Designer Variables
		private System.ComponentModel.IContainer components = null;
		#endregion
		//END Designer Code
		
		
		public ScreenBlocker()
		{
			InitializeComponent();
		}
		
		protected override void OnSizeChanged(EventArgs e)
		{
			// Only the frame is kept, so the pointer and the clicks go through to the element inside.
			Region frame = new Region(new Rectangle(0, 0, Width, Height));
			frame.Exclude(new Rectangle(FRAME, FRAME, Width - 2 * FRAME, Height - 2 * FRAME));
			this.Region = frame;
			base.OnSizeChanged(e);
		}
	}
}
