/*
 * Shows MainForm and runs the message loop on the tray form; closing that form or calling
 * Application.Exit ends the loop.
 */
using System;
using System.Windows.Forms;

namespace ScreenGrabber
{
	internal sealed class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			ScreenGrabberForm grabber = new ScreenGrabberForm();
			new MainForm().Show();
			Application.Run(grabber);
		}
	}

}
