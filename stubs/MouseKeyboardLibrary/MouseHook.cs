// Stand-in for MouseKeyboardLibrary, the global mouse hook library (a low-level mouse hook on Windows), which
// does not run under Mono: on X11 a background thread polls the pointer's button state with XQueryPointer on the
// root window, so releases are seen anywhere on the screen. Only the members ScreenGrabber calls.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace MouseKeyboardLibrary
{
	public class MouseHook
	{
		// Button1Mask, Button2Mask and Button3Mask of XQueryPointer's mask are bits 8, 9 and 10.
		static readonly MouseButtons[] buttons = { MouseButtons.Left, MouseButtons.Middle, MouseButtons.Right };

		volatile Thread thread;

		public event MouseEventHandler MouseUp;

		public void Start()
		{
			thread = new Thread(Poll) { IsBackground = true };
			thread.Start();
		}

		public void Stop()
		{
			thread = null;
		}

		void Poll()
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			IntPtr root = XDefaultRootWindow(display);
			uint last = 0;
			while (thread == Thread.CurrentThread)
			{
				XQueryPointer(display, root, out _, out _, out int x, out int y, out _, out _, out uint mask);
				for (int i = 0; i < buttons.Length; i++)
				{
					uint bit = 1u << (8 + i);
					if ((last & bit) != 0 && (mask & bit) == 0)
						MouseUp?.Invoke(this, new MouseEventArgs(buttons[i], 1, x, y, 0));
				}
				last = mask;
				Thread.Sleep(5);
			}
			XCloseDisplay(display);
		}

		[DllImport("libX11")]
		static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		static extern IntPtr XDefaultRootWindow(IntPtr display);

		[DllImport("libX11")]
		static extern bool XQueryPointer(IntPtr display, IntPtr window, out IntPtr root, out IntPtr child, out int rootX, out int rootY, out int winX, out int winY, out uint mask);

		[DllImport("libX11")]
		static extern int XCloseDisplay(IntPtr display);
	}
}
