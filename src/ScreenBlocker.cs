using System;
using System.Windows.Forms;

namespace ScreenGrabber
{
	/// <summary>
	/// Highlight WindowWorker moves over the element under the pointer: a see-through tint that
	/// the pointer, the clicks and the element lookups go through.
	/// </summary>
	public class ScreenBlocker : Form
	{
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
			this.Opacity = 0.3D;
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
		
		protected override CreateParams CreateParams
		{
			get
			{
				const int WS_EX_TRANSPARENT = 0x20;
				CreateParams cp = base.CreateParams;
				// With the layered style Opacity gives, hit tests pass through to the window below.
				cp.ExStyle |= WS_EX_TRANSPARENT;
				return cp;
			}
		}
	}
}
