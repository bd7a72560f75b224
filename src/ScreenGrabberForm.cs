/*
 * Runs as an invisible form (zero opacity, minimized, off the taskbar) whose tray menu offers area
 * capture, a primary-screen copy to the clipboard, saving a clipboard image, window picking and
 * exit. Ctrl+PrintScreen is a global hotkey on this form's handle, and WndProc turns it into a
 * full-screen PNG on the Desktop. Area capture and the copy notice run on threads of their own.
 * Exit and form closing both go through DisposeAndUnregister.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using MouseKeyboardLibrary;
using System.Threading;

namespace ScreenGrabber
{
	public class ScreenGrabberForm : Form
	{
		/// <summary>
		/// Hotkey id passed to RegisterHotKey and compared with the WParam of WM_HOTKEY.
		/// </summary>
		const int MYKEYID = 0; 
		const int WM_HOTKEY = 0x0312; 

		const int MOD_ALT = 0x0001; 
		const int MOD_CONTROL = 0x0002; 
		const int MOD_SHIFT = 0x0004; 

		/// <summary>
		/// Each Area Capture click replaces both with a new worker and thread.
		/// </summary>
		private DrawWorker dw;
		private Thread drawthread;
		
		[DllImport("user32.dll")] 
		private static extern int RegisterHotKey(IntPtr hWnd, int id, int modifier, Keys vk); 
		[DllImport("user32.dll")] 
		private static extern bool UnregisterHotKey(IntPtr hWnd, int id); 
		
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenGrabberForm));
			this.Notif_Icon = new System.Windows.Forms.NotifyIcon(this.components);
			this.RightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.AreaCaptureItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ClipBoardItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ClipboardToPictureItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ExitItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PickWindowItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RightClickMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// Notif_Icon
			// 
			this.Notif_Icon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.Notif_Icon.BalloonTipText = "Hello There!";
			this.Notif_Icon.BalloonTipTitle = "Screen Grabber";
			this.Notif_Icon.ContextMenuStrip = this.RightClickMenu;
			this.Notif_Icon.Icon = ((System.Drawing.Icon)(resources.GetObject("Notif_Icon.Icon")));
			this.Notif_Icon.Text = "Screen Grabber";
			this.Notif_Icon.Visible = true;
			// 
			// RightClickMenu
			// 
			this.RightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.AreaCaptureItem,
			this.ClipBoardItem,
			this.ClipboardToPictureItem,
			this.PickWindowItem,
			this.ExitItem});
			this.RightClickMenu.Name = "contextMenuStrip1";
			this.RightClickMenu.Size = new System.Drawing.Size(190, 136);
			// 
			// AreaCaptureItem
			// 
			this.AreaCaptureItem.Name = "AreaCaptureItem";
			this.AreaCaptureItem.Size = new System.Drawing.Size(189, 22);
			this.AreaCaptureItem.Text = "Area Capture";
			this.AreaCaptureItem.Click += new System.EventHandler(this.AreaCaptureItem_Click);
			// 
			// ClipBoardItem
			// 
			this.ClipBoardItem.Name = "ClipBoardItem";
			this.ClipBoardItem.Size = new System.Drawing.Size(189, 22);
			this.ClipBoardItem.Text = "Copy To ClipBoard";
			this.ClipBoardItem.Click += new System.EventHandler(this.ClipBoardItem_Click);
			// 
			// ClipboardToPictureItem
			// 
			this.ClipboardToPictureItem.Name = "ClipboardToPictureItem";
			this.ClipboardToPictureItem.Size = new System.Drawing.Size(189, 22);
			this.ClipboardToPictureItem.Text = "Clipboard To Desktop";
			this.ClipboardToPictureItem.Click += new System.EventHandler(this.ClipboardToPictureItem_Click);
			// 
			// ExitItem
			// 
			this.ExitItem.Name = "ExitItem";
			this.ExitItem.Size = new System.Drawing.Size(189, 22);
			this.ExitItem.Text = "Exit";
			this.ExitItem.Click += new System.EventHandler(this.ExitItem_Click);
			// 
			// PickWindowItem
			// 
			this.PickWindowItem.Name = "PickWindowItem";
			this.PickWindowItem.Size = new System.Drawing.Size(189, 22);
			this.PickWindowItem.Text = "Pick Window";
			this.PickWindowItem.Click += new System.EventHandler(this.PickWindowItem_Click);
			// 
			// ScreenGrabberForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(120, 30);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(120, 30);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(120, 30);
			this.Name = "ScreenGrabberForm";
			this.Opacity = 0D;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "ScreenGrabber";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScreenGrabberForm_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenGrabberForm_KeyDown);
			this.RightClickMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#region Designer Variables
		private System.Windows.Forms.NotifyIcon Notif_Icon;
		private System.Windows.Forms.ContextMenuStrip RightClickMenu;
		private System.Windows.Forms.ToolStripMenuItem AreaCaptureItem;
		private System.Windows.Forms.ToolStripMenuItem ClipBoardItem;
		private System.Windows.Forms.ToolStripMenuItem ExitItem;
		private System.Windows.Forms.ToolStripMenuItem ClipboardToPictureItem;
		private System.Windows.Forms.ToolStripMenuItem PickWindowItem;
		private System.ComponentModel.IContainer components = null;
		#endregion
		//END Designer Code
		
		
		public ScreenGrabberForm()
		{
			// Check the running process to see if another instance of this program is already running, if it is,
			// Prompt the user yada yada
			Process[] allProcs = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
			// The running process is in this list too, so a second match means another copy;
			// Environment.Exit ends before any window is made.
			if (allProcs.Length > 1)
			{
				MessageBox.Show("An Instance of ScreenGrabber is already running.", "Notice", MessageBoxButtons.OK);
				Environment.Exit(0);
			}
			
			InitializeComponent(); 

			// Reading Handle creates the window, so the hotkey is bound to this hidden form.
			RegisterHotKey(this.Handle, MYKEYID, MOD_CONTROL, Keys.Snapshot); 
			
		}


		void ExitItem_Click(object sender, EventArgs e)
		{
			DisposeAndUnregister();
			// MainForm runs in the same program: close it too, so that the program ends.
			Application.Exit();
		}
		
		
		protected override void WndProc(ref Message m) 
		{ 
			if (m.Msg == WM_HOTKEY) 
			{ 
				// Get the keyboard shortcut value 
				int vi = m.WParam.ToInt32();
				switch(vi)
				{
					case MYKEYID:
						TakeScreenShot();
						break;
				} 
			} 
			base.WndProc(ref m); 
		}
		
		
		void ClipBoardItem_Click(object sender, EventArgs e)
		{
			CopyScreen();

			// The notice runs on its own thread; the UI thread spins until it starts, leaves it up
			// half a second, closes it and waits for it to end.
			MessageWorker mw = new MessageWorker();
			Thread mwt = new Thread(mw.OpenForm);
			mwt.Start();
	
			//We need it to actually start, then do our thread sleep
			do
			{
				
			} while (!mwt.IsAlive);
			
			Thread.Sleep(500);
			mw.Close();
			mwt.Join();
		}
		
		void AreaCaptureItem_Click(object sender, EventArgs e)
		{
			// The click returns after a 100 ms pause without waiting for the drawing thread.
			dw = new DrawWorker();
			
			drawthread = new Thread(dw.Draw);
			
			drawthread.Start();
			
			Thread.Sleep(100);
		}
		

		void CopyScreen()
		{
			var screen = Screen.PrimaryScreen;
			var bmp = new Bitmap(screen.Bounds.Width, screen.Bounds.Height);
			Graphics g = Graphics.FromImage(bmp);
			
			g.CopyFromScreen(0, 0, 0, 0, bmp.Size);			
			// The bitmap itself stays with the clipboard, which may read it later.
			g.Dispose();
			
			Clipboard.SetImage(bmp);	
		}
		
		
		void ScreenGrabberForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this.Close();
		}
		
		void ScreenGrabberForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			DisposeAndUnregister();
		}

		/// <summary>
		/// Same capture as CopyScreen, but written to the Desktop under a fresh name and then
		/// disposed.
		/// </summary>
		void TakeScreenShot()
		{
			var screen = Screen.PrimaryScreen;
			var bmp = new Bitmap(screen.Bounds.Width, screen.Bounds.Height);
			Graphics g = Graphics.FromImage(bmp);
			
			g.CopyFromScreen(0, 0, 0, 0, bmp.Size);			
			
			bmp.Save(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), GeneralExtensions.GetUniqueName()), ImageFormat.Png);
			g.Dispose();
			bmp.Dispose();
		}
		
		/// <summary>
		/// The icon is hidden before messages are pumped, the hotkey is released while the handle
		/// still exists, and only then is the form disposed.
		/// </summary>
		void DisposeAndUnregister()
		{
			//We need to set the icon to null to stop the App.DoEvents from erroring out
			Notif_Icon.Icon = null;
			// Under Mono a tray icon still visible when the runtime shuts down hangs or crashes it.
			Notif_Icon.Visible = false;
			Application.DoEvents();
			UnregisterHotKey(this.Handle, MYKEYID);
			//We need to use base so as to wait until the components are disposed
			base.Dispose();
		}
		
		void ClipboardToPictureItem_Click(object sender, EventArgs e)
		{
			// Nothing happens when the clipboard holds no image.
			if (Clipboard.ContainsImage())
			{
				using (Image im = Clipboard.GetImage())
					im.Save(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), GeneralExtensions.GetUniqueName()), ImageFormat.Png);
			}
		}
			
		void PickWindowItem_Click(object sender, EventArgs e)
		{
			// Blocks the UI thread until a mouse button is released over the chosen element.
			WindowFinder.FindWindowFromMouse();
		} 
	}
}
