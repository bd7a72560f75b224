using System;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Drawing;
using MouseKeyboardLibrary;

namespace ScreenGrabber
{
	/// <summary>
	/// Runs on its own thread: moves a top-most ScreenBlocker over the element under the cursor
	/// until a mouse-up arrives.
	/// </summary>
	public class WindowWorker
	{

		public volatile bool shouldstop;
		public volatile bool shouldCancel;
		ScreenBlocker sc;
		
		//Use Mouse Hook to check if they right clicked to cancel
		public void HighlightWindows()
		{
			sc = new ScreenBlocker();
				
			sc.TopMost = true;
			sc.Show();
			sc.Name = "SCREENGRABBER_SELECTOR";
			
			MouseHook mHook = new MouseHook();
			mHook.MouseUp += new MouseEventHandler(this.mHook_Click);
			mHook.Start();
			
			// Busy loop with no delay; it ends only when the hook callback sets shouldstop.
			while (!shouldstop)
			{
				DrawRectangle();
				// This thread has no message loop: the highlight (and, on Windows, the mouse hook) gets its
				// messages here.
				Application.DoEvents();
			}
			
			mHook.Stop();
			// The highlight is destroyed (DoEvents sends that to the display at once), and the windows
			// under it get a moment to repaint before WindowFinder captures them.
			sc.Dispose();
			Application.DoEvents();
			System.Threading.Thread.Sleep(200);
		}
		
		private void mHook_Click(object sender, EventArgs e)
		{
			MouseEventArgs me = e as MouseEventArgs;
			// A right-button release cancels; any other button accepts the element under the
			// cursor.
			if (me.Button == MouseButtons.Right)
			{
				shouldCancel = true;
			}
			else
			{
				shouldCancel = false;
			}
			
			shouldstop = true;
					
		}
		
		
		private void DrawRectangle()
		{
			try
			{
				Cursor.Current = Cursors.Default;
				
				using (Graphics NewGraphics = Graphics.FromHwnd(IntPtr.Zero))
				{
					System.Windows.Point pt = Cursor.Position.ToPoint();
					
					// FromPoint can throw, for example when the element disappears; the catch keeps
					// the loop running.
					var element = AutomationElement.FromPoint(pt);
				
					System.Windows.Rect theROI = element.Current.BoundingRectangle;
					
					// Sizes are truncated from the element's double-precision bounds.
					sc.Location = new Point((int)theROI.X, (int)theROI.Y);
					sc.Size = new Size((int)theROI.Width, (int)theROI.Height);
				}
				
			}
			catch(Exception ex)
			{
				
			}
		}
	}
}
