using System;
using System.Windows.Forms;

namespace ScreenGrabber
{
	/// <summary>
	/// Runs the Area Capture on the thread that calls Draw: a borderless, top-most, faintly
	/// see-through DrawForm over the whole screen, until it closes.
	/// </summary>
	public class DrawWorker
	{
		// The thread needs no STA: nothing here uses the clipboard, drag and drop or OLE dialogs.
		public void Draw()
		{
			DrawForm df = new DrawForm();
			df.FormBorderStyle = FormBorderStyle.None;
			df.StartPosition = FormStartPosition.Manual;
			df.Bounds = Screen.PrimaryScreen.Bounds;
			df.TopMost = true;
			df.Opacity = 0.3;
			
			Application.Run(df);
		}
	}
}
