using System;
using System.Windows.Forms;

namespace ScreenGrabber
{
	/// <summary>
	/// Shows a small top-most notice on the thread that calls OpenForm until Close is called from
	/// another thread; OpenForm then returns.
	/// </summary>
	public class MessageWorker
	{
		private bool shown;
		private bool closing;
		
		public void OpenForm()
		{
			InitializeComponent();
			Application.Run(MessageForm);
		}
		
		public void Close()
		{
			// Close may come before the form is shown; then MessageForm_Shown closes it.
			lock (this)
			{
				closing = true;
				if (shown)
					MessageForm.BeginInvoke(new MethodInvoker(MessageForm.Close));
			}
		}
		
		void MessageForm_Shown(object sender, EventArgs e)
		{
			lock (this)
			{
				shown = true;
				if (closing)
					MessageForm.Close();
			}
		}
		
		//START Designer Code
		private void InitializeComponent()
		{
			this.MessageForm = new System.Windows.Forms.Form();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.MessageForm.SuspendLayout();
			// 
			// MessageLabel
			// 
			this.MessageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Text = "Screen copied to the clipboard";
			this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MessageForm
			// 
			this.MessageForm.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.MessageForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.MessageForm.BackColor = System.Drawing.SystemColors.Info;
			this.MessageForm.ClientSize = new System.Drawing.Size(200, 40);
			this.MessageForm.Controls.Add(this.MessageLabel);
			this.MessageForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MessageForm.Name = "MessageForm";
			this.MessageForm.ShowInTaskbar = false;
			this.MessageForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.MessageForm.Text = "ScreenGrabber";
			this.MessageForm.TopMost = true;
			this.MessageForm.Shown += new System.EventHandler(this.MessageForm_Shown);
			this.MessageForm.ResumeLayout(false);
		}
		#region Designer Variables
		private System.Windows.Forms.Form MessageForm;
		private System.Windows.Forms.Label MessageLabel;
		#endregion
		//END Designer Code
	}
}
