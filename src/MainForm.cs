/*
 * Runs a screenshot tool that lives in the tray. Global hotkeys, buttons, tray items and menu
 * items start full-screen, active-window or region captures and GIF recording, and dropped or
 * browsed image files follow the same path. Each capture either opens in EditorForm or, when
 * uploading is enabled, goes to imgur or FTP on a worker STA thread. Worker threads reach the UI
 * through the static Instance, whose showUploadProgress, TextToBox, showMessageBox and
 * reopenFailedUpload run their work on the UI thread with Invoke. Each imgur link is added to the
 * list box and appended to data.xml under a node for its month, and the hotkeys are rebuilt from
 * settings when the handle is created, when options are confirmed, or when a settings text box
 * gains or loses focus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ScreenGrabber.Hotkeys;
using System.Net;
using System.Threading;
using System.IO;
using System.Xml;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Xml.Linq;
using System.Media;
namespace ScreenGrabber
{ 
    public partial class MainForm : Form
    {
        const int MYACTION_HOTKEY_ID = 1;
        /// <summary>
        /// Static copy of the tray icon behind the Notifier property. It is set in the constructor
        /// and cleared when the form closes, so readers must allow for null.
        /// </summary>
        static NotifyIcon notifier;
        /// <summary>
        /// Holds the last captured or loaded bitmap. Each capture, drop or browse overwrites it,
        /// and upload threads receive the bitmap as a thread argument rather than reading this
        /// field.
        /// </summary>
        Bitmap image;
        ActiveWindowScreenShot activeWindowShot = new ActiveWindowScreenShot();
        AboutBox1 aboutBox = new AboutBox1();
        settings settingsForm;
        /// <summary>
        /// Open region-capture window, or null once win_onCloseEvent has disposed it.
        /// </summary>
        SelectiveScreenShot win;
        /// <summary>
        /// Open GIF-capture window, or null once cg_onCloseEvent has disposed it.
        /// takeSelectiveVideo opens one only while both this field and win are null.
        /// </summary>
        CaptureGif cg;
        /// <summary>
        /// One hotkey per capture kind. Each stays null until its setting first enables it, and it
        /// stays assigned after Unregiser, so every later teardown unregisters it again.
        /// </summary>
        GlobalHotkey ghkSelective, ghkFull,ghkWindow,ghkVideo;
        UploadHistory uploadHistory;
        /// <summary>
        /// Holds the item index under the pointer from the last right-click or left double-click in
        /// imgurLinks. copyURL_onClick reads it after the context menu opens.
        /// </summary>
        int index;
        uploadProgressForm upf;
        /// <summary>
        /// Set true at the start of each TextToBox call, and cleared when an existing month node
        /// takes the link.
        /// </summary>
        bool nomatch = true;
        /// <summary>
        /// Guards the list insert and the read, change and write of data.xml in TextToBox.
        /// </summary>
        readonly object dataLock = new object();

        /// <summary>
        /// Brings the selector windows to the front, because a hotkey can fire while another
        /// application has focus.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// GDI copy that takeFullScreenShot uses to read the desktop into a memory bitmap.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "BitBlt", SetLastError = true)]
        private static extern bool BitBlt([In] IntPtr hdcDest, int xDest,
        int yDest, int wDest, int hDest, [In] IntPtr hdcSource,int xSrc, int ySrc, CopyPixelOperation rop);
        /// <summary>
        /// The GDI imports below manage the device contexts and bitmap of a full-screen capture.
        /// takeFullScreenShot frees the handles it makes in the reverse order of their creation.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDc);
        [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        static extern IntPtr DeleteDC(IntPtr hDc);
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        static extern IntPtr DeleteObject(IntPtr hDc);
        [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleBitmap")]
        static extern IntPtr CreateCompatibleBitmap([In] IntPtr hdc, int nWidth, int nHeight);
        [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC")]
        static extern IntPtr CreateCompatibleDC([In] IntPtr hdc);
        [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
        static extern IntPtr SelectObject([In] IntPtr hdc, [In] IntPtr bmp);
        [DllImport("user32.dll",EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        public static extern IntPtr GetWindowDC(IntPtr ptr);

        public MainForm()
        {
            // When UpdateSettings is set, Upgrade copies in user settings saved before. Clearing
            // and saving the flag makes this step run only once, and it runs before anything else
            // reads a setting.
            if (Properties.Settings.Default.UpdateSettings)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateSettings = false;
                Properties.Settings.Default.Save();
            }
            // The settings form is created once and reused. Its OK, focus and leave events drive
            // the hotkey re-registration handlers further down.
            settingsForm = new settings();
            settingsForm.OKButtonHit += new EventHandler(settingsForm_OKButtonHit);
            settingsForm.textLeave += new EventHandler(settingsForm_textLeave);
            settingsForm.textFocus += new EventHandler(settingsForm_textFocus);
            InitializeComponent();
            // Publishes the tray icon for the static Notifier property. The FormClosed handler
            // below sets it back to null, so it does not outlive the form.
            notifier = this.notifyIcon1;
            groupBox3.AllowDrop = true;
            this.FormClosed += delegate(object o, FormClosedEventArgs e)
            {
                notifier = null;
            };
            // The tray icon is made visible at startup even when the window starts hidden, because
            // it is the way back to the form.
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.ShowBalloonTip(2, "Screen Grabber", "Screen Grabber Loaded", ToolTipIcon.Info);
            // Worker threads reach this form through Instance, and it is assigned before any
            // capture can start.
            Instance = this;

            // A saved location of 0,0 is taken as never saved, so the form is centred. A form that
            // really closed at 0,0 is also centred next time.
            if (Properties.Settings.Default.mainFormLoc == new Point(0, 0))
                this.CenterToScreen();
            else
                this.Location = Properties.Settings.Default.mainFormLoc;
        }
        #region methods
        /// <summary>
        /// Captures every monitor into one bitmap. It then copies the bitmap to the clipboard if
        /// that setting is on, and opens it in the editor or uploads it as the settings choose.
        /// </summary>
        void takeFullScreenShot()
        {
            // The optional shutter sound plays before the pixels are read.
            if (Properties.Settings.Default.enableSound)
            {
                SoundPlayer sp = new SoundPlayer(Properties.Resources.click);
                sp.Play();
                sp.Dispose();
            }

                    // The capture rectangle is the union of all monitor bounds. For example, two
                    // 1920x1080 screens side by side give 3840x1080. The copy starts at the union's
                    // top-left corner, which is left of or above 0,0 when a monitor lies there.
                    Rectangle bounds = Rectangle.Empty;
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        bounds = Rectangle.Union(bounds, screen.Bounds);
                    }
                    // Reads from the desktop window's DC and copies into a memory DC that holds a
                    // bitmap the size of the monitor union.
                    IntPtr hDesk = GetDesktopWindow();
                    IntPtr hSrce = GetWindowDC(hDesk);
                    IntPtr hDest = CreateCompatibleDC(hSrce);
                    IntPtr hBmp = CreateCompatibleBitmap(hSrce, bounds.Width, bounds.Height);
                    IntPtr hOldBmp = SelectObject(hDest, hBmp);
                    // The source coordinates are the union's origin. With a second monitor at
                    // -1920,0, the copy starts at x = -1920 and lands at x = 0 in the bitmap.
                    // CaptureBlt makes the copy include layered windows as well.
                    BitBlt(hDest, 0, 0, bounds.Width, bounds.Height, hSrce, bounds.X, bounds.Y, CopyPixelOperation.SourceCopy | CopyPixelOperation.CaptureBlt);
           
                    // FromHbitmap builds a GDI+ bitmap from the GDI one. The GDI bitmap is then
                    // put back out of hDest before DeleteObject, because GDI does not delete a
                    // bitmap that is still selected into a DC.
                    image = Bitmap.FromHbitmap(hBmp);
                    SelectObject(hDest, hOldBmp);
                    DeleteObject(hBmp);
                    DeleteDC(hDest);
                    ReleaseDC(hDesk, hSrce);

                    // The clipboard copy does not depend on the edit and upload choices below.
                    if(Properties.Settings.Default.copyToClipboard)Clipboard.SetImage(image);

            // Editing and uploading exclude each other here: with editing on, the capture is never
            // uploaded from this method.
            if (Properties.Settings.Default.editScreenshot)
            {
                EditorForm newForm = new EditorForm();
                newForm.setImage(new List<Bitmap>() { image },"image",0);
                
                newForm.Show();
                newForm.BringToFront();
                newForm.Activate();
                image.Dispose();
                // Collect, wait for finalizers, then collect again. The second pass frees objects
                // that the finalizers released, which trims the memory large bitmaps hold.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            else
            {
                // uploadTypeIndex 0 sends the capture to imgur and 1 sends it to FTP. Any other
                // value uploads nothing.
                if (Properties.Settings.Default.enableUploading)
                {


                    /*Imgur upload*/
                    if (Properties.Settings.Default.uploadTypeIndex == 0)
                    {
                        // uploadImage hands this capture to an STA upload thread, which the
                        // clipboard text on success requires.
                        uploadImage(image);
                    }


                    /*Ftp upload*/
                    if (Properties.Settings.Default.uploadTypeIndex == 1)
                    {
                        // The image is encoded as PNG here on the UI thread, so the FTP thread
                        // works only from this byte array and never touches the image field.
                        byte[] imageBytes;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            imageBytes = ms.ToArray();
                        }
                        Thread ftpThread = new Thread(() => FtpUpload(imageBytes, "image"));// add thread so that app doesnt freeze on ftp upload.
                        ftpThread.SetApartmentState(ApartmentState.STA);
                        ftpThread.Start();
                    }
                }
            }
            // These collections run on every path, including after the bitmap has been handed to
            // an upload thread.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

        }
        /// <summary>
        /// Opens the GIF capture window only when neither a region selector nor a GIF window is
        /// open. Otherwise the request is ignored.
        /// </summary>
        void takeSelectiveVideo()
        {
            if(cg ==null && win == null){
                cg = new CaptureGif();
                cg.onCloseEvent += new EventHandler(cg_onCloseEvent);
                cg.Show();
                SetForegroundWindow(cg.Handle);
            }
            
        }
        /// <summary>
        /// Opens the region selector when neither selector is open. It also opens one when a GIF
        /// window exists but is hidden and no selector is open yet.
        /// </summary>
        void takeSelectiveScreenShot() 
        {
            if (win == null && cg == null)
            {

                win = new SelectiveScreenShot();
                win.onCloseEvent += new EventHandler(win_onCloseEvent);
                win.Show();
                SetForegroundWindow(win.Handle);

            }


            // A GIF window that is hidden but not yet disposed does not block a new region
            // selector, since cg stays assigned until its close event fires.
            if (cg != null)
            {
                if (cg.Visible == false) //checks to see if capture gif, is still open but not visible
                {
                    if (win == null)//checks to see if window to snap is already opened
                    {
                        win = new SelectiveScreenShot();
                        win.onCloseEvent += new EventHandler(win_onCloseEvent);
                        win.Show();
                        SetForegroundWindow(win.Handle);
                    }
                }

            }
        }
        /// <summary>
        /// Follows the same flow as takeFullScreenShot, but the pixels come from
        /// ActiveWindowScreenShot.
        /// </summary>
        void takeWindowScreenShot()
        {
                if (Properties.Settings.Default.enableSound)
                {
                    SoundPlayer sp = new SoundPlayer(Properties.Resources.click);
                    sp.Play();
                    sp.Dispose();
                }

                // new Bitmap draws the returned image into a fresh bitmap, which the image field
                // then holds.
                image = new Bitmap(activeWindowShot.takeActiveWindowScreenShot());
                if (Properties.Settings.Default.copyToClipboard)
                {
                    System.Windows.Forms.Clipboard.SetImage(image);
                }

                if (Properties.Settings.Default.editScreenshot)
                {
                    EditorForm newForm = new EditorForm();
                    newForm.setImage(new List<Bitmap>() { image }, "image", 0);

                    newForm.Show();
                    newForm.BringToFront();
                    newForm.Activate();
                    image.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
                else
                {
                    if (Properties.Settings.Default.enableUploading)
                    {
                        if (Properties.Settings.Default.uploadTypeIndex == 0)
                        {
                            uploadImage(image);
                        }
                        if (Properties.Settings.Default.uploadTypeIndex == 1)
                        {
                            byte[] imageBytes;
                            using (MemoryStream ms = new MemoryStream())
                            {
                                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                imageBytes = ms.ToArray();
                            }
                            Thread ftpThread = new Thread(() => FtpUpload(imageBytes, "image"));// add thread so that app doesnt freeze on ftp upload.
                            ftpThread.SetApartmentState(ApartmentState.STA);
                            ftpThread.Start();
                        }
                    }
                }
            
        }

        /// <summary>
        /// Uploads PNG or GIF bytes to the configured FTP host on the calling worker thread, and
        /// reports the start and the result through Instance. Type "gif" picks a .gif name and, on
        /// failure, the save-box path. Any other type picks a .png name and, on failure, the editor
        /// path.
        /// </summary>
        public void FtpUpload(byte[] bytes,string type)
        {
            // The progress notice opens before the type check, so both kinds of upload show it.
            Instance.showUploadProgress("gif", true, false);
            if(type == "gif")
            {

            try
            {


                FtpWebRequest request;
                // Get the object used to communicate with the server.
                if (Properties.Settings.Default.host.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) && Properties.Settings.Default.host.EndsWith("/"))
                {
                    string host = Properties.Settings.Default.host.TrimEnd(new char[] { '/' });
                    request = (FtpWebRequest)WebRequest.Create(host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                }
                else if (Properties.Settings.Default.host.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) && !Properties.Settings.Default.host.EndsWith("/"))
                {
                    request = (FtpWebRequest)WebRequest.Create(Properties.Settings.Default.host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                }
                else if (!Properties.Settings.Default.host.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) && Properties.Settings.Default.host.EndsWith("/"))
                {
                    request = (FtpWebRequest)WebRequest.Create("ftp://"+Properties.Settings.Default.host.TrimEnd(new char[] { '/' }) + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                }
                else
                {
                    request = (FtpWebRequest)WebRequest.Create("ftp://" + Properties.Settings.Default.host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                }
                // UploadFile stores the body under the name in the URI, logging in with the user
                // and password settings.
                request.Method = WebRequestMethods.Ftp.UploadFile;

                request.Credentials = new NetworkCredential(Properties.Settings.Default.user, Properties.Settings.Default.password);
                // Copy the contents of the file to the request stream.

                request.ContentLength = bytes.Count<byte>();
                // The content length is set first and the whole array is written in one call. The
                // request stream is closed before GetResponse, which completes the transfer.
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Count<byte>());
                }
                // The server's status text goes only to the console. Reaching the next line counts
                // as success.
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    string status = response.StatusDescription;
                    Console.Out.WriteLine(status);
                }
                Instance.showUploadProgress("gif", false, true);

            }
            catch
            {
                // Any exception from building the request, writing the body or reading the
                // response lands here.
                Instance.showUploadProgress("gif", false, false);
                // The bytes are decoded back into an image so the user can save the GIF by hand.
                // The stream is left open because an image made by FromStream needs its stream for
                // as long as the image lives.
                MemoryStream mem = new MemoryStream();
                mem.Write(bytes, 0, bytes.Count<byte>());
                mem.Position = 0;
                Image newImage = Image.FromStream(mem);
                Instance.showMessageBox(newImage, "ftp");
            }
        }else
            {

                

                try
                {


                    FtpWebRequest request;
                    // Get the object used to communicate with the server.
                    if (Properties.Settings.Default.host.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) && Properties.Settings.Default.host.EndsWith("/"))
                    {
                        string host = Properties.Settings.Default.host.TrimEnd(new char[] { '/' });
                        request = (FtpWebRequest)WebRequest.Create(host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    else if (Properties.Settings.Default.host.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) && !Properties.Settings.Default.host.EndsWith("/"))
                    {
                        request = (FtpWebRequest)WebRequest.Create(Properties.Settings.Default.host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    else if (!Properties.Settings.Default.host.StartsWith("ftp://", StringComparison.CurrentCultureIgnoreCase) && Properties.Settings.Default.host.EndsWith("/"))
                    {
                        request = (FtpWebRequest)WebRequest.Create("ftp://" + Properties.Settings.Default.host.TrimEnd(new char[] { '/' }) + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    else
                    {
                        request = (FtpWebRequest)WebRequest.Create("ftp://" + Properties.Settings.Default.host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    request.Method = WebRequestMethods.Ftp.UploadFile;

                    request.Credentials = new NetworkCredential(Properties.Settings.Default.user, Properties.Settings.Default.password);
                    // Copy the contents of the file to the request stream.

                    request.ContentLength = bytes.Count<byte>();
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Count<byte>());
                    }
                    using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    {
                        string status = response.StatusDescription;
                        Console.Out.WriteLine(status);
                    }
                    Instance.showUploadProgress("image", false, true);

                }
                catch
                {
                    // For a PNG, a failed upload reopens the image in the editor with a message,
                    // rather than showing the GIF save box.
                    Instance.showUploadProgress("image", false, false);
                    using (MemoryStream mem = new MemoryStream())
                    {
                        mem.Write(bytes, 0, bytes.Count<byte>());
                        mem.Position = 0;

                        using (Image newImage = Image.FromStream(mem))
                        {
                            // new Bitmap copies the pixels, so the stream and the decoded image
                            // can be disposed as these blocks end.
                            Instance.reopenFailedUpload(new List<Bitmap> { new Bitmap(newImage) }, "image", 0, "ftp");
                        }
                    }
                }
            }

    }
        #endregion


        #region events

        private void button1_Click(object sender, EventArgs e)
        {
            takeSelectiveScreenShot();
        }
        private void button2_Click(object sender, EventArgs e)
        {
            takeSelectiveVideo();
        }
        /// <summary>
        /// Both Exit items unregister every hotkey before Application.Exit. FormClosing then sees a
        /// reason other than a user close and unregisters them again.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ghkSelective != null) ghkSelective.Unregiser();
            if (ghkFull != null) ghkFull.Unregiser();
            if (ghkWindow != null) ghkWindow.Unregiser();
            if (ghkVideo != null) ghkVideo.Unregiser();
            Application.Exit();
        }
        /// <summary>
        /// A left double-click on the tray icon restores the window through the Show override.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Show();
            }
        }
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
        }
        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (ghkSelective != null) ghkSelective.Unregiser();
            if (ghkFull != null) ghkFull.Unregiser();
            if (ghkWindow != null) ghkWindow.Unregiser();
            if (ghkVideo != null) ghkVideo.Unregiser();
            Application.Exit();
        }
        private void selectiveShotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            takeSelectiveScreenShot();
        }
        private void recordGifToolStripMenuItem_Click(object sender, EventArgs e)
        {
            takeSelectiveVideo();
        }
        /// <summary>
        /// Only the window is hidden here; the hotkeys and the tray icon stay active.
        /// </summary>
        private void hideWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Hide();
            notifyIcon1.Visible = true;
        }
        /// <summary>
        /// The location is saved on every close attempt. A user close is cancelled and the form
        /// hides to the tray. Any other reason, such as Application.Exit or a shutdown, unregisters
        /// the hotkeys and leaves the tray icon hidden.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            notifyIcon1.Visible = false;
            Properties.Settings.Default.mainFormLoc = this.Location;
            Properties.Settings.Default.Save();
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
                notifyIcon1.Visible = true;
            }
            else
            {

                if (ghkSelective != null) ghkSelective.Unregiser();
                if (ghkFull != null) ghkFull.Unregiser();
                if (ghkWindow != null) ghkWindow.Unregiser();
                if (ghkVideo != null) ghkVideo.Unregiser();
            }
        }

        /// <summary>
        /// 0x0312 is WM_HOTKEY. Its WParam is compared with each enabled hotkey's GetHashCode to
        /// choose the capture. Every message, hotkey or not, still passes on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0312)
            {
                if (Properties.Settings.Default.selScreen)
                {
                    if ((int)m.WParam == ghkSelective.GetHashCode())
                    {
                        takeSelectiveScreenShot();
                    }
                }
                if (Properties.Settings.Default.fullScreen)
                {
                    if ((int)m.WParam == ghkFull.GetHashCode())
                    {
                        takeFullScreenShot();
                    }
                }
                if (Properties.Settings.Default.windowScreen)
                {
                    if ((int)m.WParam == ghkWindow.GetHashCode())
                    {
                        takeWindowScreenShot();
                    }
                }
                if (Properties.Settings.Default.video)
                {
                    if ((int)m.WParam == ghkVideo.GetHashCode())
                    {
                        takeSelectiveVideo();
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Hotkeys are tied to this form's handle, so they are rebuilt each time a handle is
        /// created. Changing ShowInTaskbar after creation makes WinForms recreate the handle and
        /// brings control back here. The old hotkeys are unregistered first so that no key is
        /// registered twice.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {

            if (ghkSelective != null) ghkSelective.Unregiser();
            if (ghkFull != null) ghkFull.Unregiser();
            if (ghkWindow != null) ghkWindow.Unregiser();
            if (ghkVideo != null) ghkVideo.Unregiser();
            if (Properties.Settings.Default.selScreen)
            {
                ghkSelective = new GlobalHotkey(Properties.Settings.Default.selMod, Properties.Settings.Default.keySelective, this);
                ghkSelective.Register();
            }
            if (Properties.Settings.Default.fullScreen)
            {
                ghkFull = new GlobalHotkey(Properties.Settings.Default.screenMod, Properties.Settings.Default.keyScreen, this);
                ghkFull.Register();
            }
            if (Properties.Settings.Default.windowScreen)
            {
                ghkWindow = new GlobalHotkey(Properties.Settings.Default.windowMod, Properties.Settings.Default.keyWindow, this);
                ghkWindow.Register();
            }
            if (Properties.Settings.Default.video)
            {
                ghkVideo = new GlobalHotkey(Properties.Settings.Default.videoMod, Properties.Settings.Default.keyVideo, this);
                ghkVideo.Register();
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// When showing at startup is off, the form is made invisible and fully transparent before
        /// base.OnLoad, so it does not flash on screen. The tray icon remains the way in.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!Properties.Settings.Default.showAtStartup)
            {

                this.Visible = false;
                this.ShowInTaskbar = false;
                this.Opacity = 0;
            }
            else
            {
                this.Show();
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Hides Form.Show, so callers through a MainForm reference also restore the taskbar entry
        /// and undo the zero opacity left by OnLoad. Opacity is clamped to 1, so 100 means fully
        /// opaque. Calls through a plain Form reference reach the base Show and skip these steps.
        /// </summary>
        new public void Show()
        {
            this.ShowInTaskbar = true;
            this.BringToFront();
            this.Activate();
            this.Opacity = 100;

            base.Show();
        }

        /// <summary>
        /// The settings form is placed to the left of and below this form only when it is not
        /// already showing. A visible one just gets focus and keeps its place.
        /// </summary>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            settingsForm.StartPosition = FormStartPosition.Manual;
            if (!settingsForm.Visible)
                settingsForm.Location = new Point(this.Location.X - 15, this.Location.Y + 50);
            else
                settingsForm.Focus();
            settingsForm.Show();
            

        }
        /// <summary>
        /// A closed about box has been disposed, so a new one is made. An open one keeps its place
        /// and takes focus.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (aboutBox == null || aboutBox.IsDisposed)
            {
                aboutBox = new AboutBox1();
               
            }
            aboutBox.StartPosition = FormStartPosition.Manual;
            if (!aboutBox.Visible)
                aboutBox.Location = new Point(this.Location.X - 85, this.Location.Y + 50);
            else
                aboutBox.Focus();
            aboutBox.Show();
        }
        /// <summary>
        /// Runs once the settings are confirmed. Every hotkey is unregistered, and only the enabled
        /// ones are rebuilt from the saved keys and modifiers.
        /// </summary>
        void settingsForm_OKButtonHit(object sender, EventArgs e)
        {

            if (ghkSelective != null) ghkSelective.Unregiser();
            if (ghkFull != null) ghkFull.Unregiser();
            if (ghkWindow != null) ghkWindow.Unregiser();
            if (ghkVideo != null) ghkVideo.Unregiser();
            if (Properties.Settings.Default.selScreen)
            {
                ghkSelective = new GlobalHotkey(Properties.Settings.Default.selMod, Properties.Settings.Default.keySelective, this);
                ghkSelective.Register();
            }
            if (Properties.Settings.Default.fullScreen)
            {
                ghkFull = new GlobalHotkey(Properties.Settings.Default.screenMod, Properties.Settings.Default.keyScreen, this);
                ghkFull.Register();
            }
            if (Properties.Settings.Default.windowScreen)
            {
                ghkWindow = new GlobalHotkey(Properties.Settings.Default.windowMod, Properties.Settings.Default.keyWindow, this);
                ghkWindow.Register();
            }
            if (Properties.Settings.Default.video)
            {
                ghkVideo = new GlobalHotkey(Properties.Settings.Default.videoMod, Properties.Settings.Default.keyVideo, this);
                ghkVideo.Register();
            }

        }
        /// <summary>
        /// Re-creates and registers all four hotkeys from the current keys and modifiers, whatever
        /// their enable flags, after settingsForm_textFocus released them.
        /// </summary>
        void settingsForm_textLeave(object sender, EventArgs e)
        {   
            ghkSelective = new GlobalHotkey(Properties.Settings.Default.selMod, Properties.Settings.Default.keySelective, this);
            ghkFull = new GlobalHotkey(Properties.Settings.Default.screenMod, Properties.Settings.Default.keyScreen, this);
            ghkWindow = new GlobalHotkey(Properties.Settings.Default.windowMod, Properties.Settings.Default.keyWindow, this);
            ghkVideo = new GlobalHotkey(Properties.Settings.Default.videoMod, Properties.Settings.Default.keyVideo, this);
            ghkSelective.Register();
            ghkFull.Register();
            ghkWindow.Register();
            ghkVideo.Register();
        }
        /// <summary>
        /// Releases every hotkey while a settings text box has focus, so a key combination typed
        /// there is not caught by a registered hotkey.
        /// </summary>
        void settingsForm_textFocus(object sender, EventArgs e)
        {
            if (ghkSelective != null) ghkSelective.Unregiser();
            if (ghkFull != null) ghkFull.Unregiser();
            if (ghkWindow != null) ghkWindow.Unregiser();
            if (ghkVideo != null) ghkVideo.Unregiser();
        }

        /// <summary>
        /// Starts the imgur upload of a capture on its own STA thread, which the clipboard needs.
        /// </summary>
        public void uploadImage(Bitmap bmp)
        {
            // The bitmap is passed as the thread argument, so the thread keeps that instance even
            // if the image field is later replaced. STA is set because the success path writes to
            // the clipboard.
            Thread imgurThread = new Thread(o => uploadTheImage((Bitmap)o));
            imgurThread.SetApartmentState(ApartmentState.STA);
            imgurThread.Start(bmp);
        }

        /// <summary>
        /// Runs on an upload thread with the capture its starter handed in, so a newer capture in the
        /// image field is not touched.
        /// </summary>
        public void uploadTheImage(Bitmap image)
        {
            // A separate copy is kept because the using block below disposes the passed bitmap.
            // This copy is what the editor reopens if the upload fails.
            Bitmap formImage = new Bitmap(image);

            string  imageBase64String;
            string strText = "";
            // The progress notice opens before encoding, and each later outcome replaces it.
            Instance.showUploadProgress("image", true, false);
          using (Bitmap bmpImage = image)
          {
               
               // Convert the bitmap image file into a Base64 representation
              // which makes it easy to transmit or upload as a form field.
              using (MemoryStream ms = new MemoryStream())
				{

                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					byte[] imageBytes = ms.ToArray();
					 imageBase64String = Convert.ToBase64String(imageBytes);
				}
                // Create a new NameValueCollection instance to hold the form parameters.
              string key = "YOUR_IMGUR_CLIENT_ID"; // anonymous API key for Imgur

              #region WebClient
              using (System.Net.WebClient wb = new System.Net.WebClient())
              {
                  // The header carries the client id. The image goes as a base64 form field named
                  // image, alongside a type field set to base64.
                  wb.Headers.Add("Authorization", "Client-ID " + key);

                  var nvc = new System.Collections.Specialized.NameValueCollection();
                  nvc["image"] = imageBase64String;
                  nvc["type"] = "base64";
                  try{
                  // Any exception in the POST is swallowed and leaves strText empty, which the
                  // regex below treats as a failure.
                  byte[] bytes = wb.UploadValues(Properties.Settings.Default.imgurEndpoint, "POST", nvc);
                  strText = System.Text.Encoding.ASCII.GetString(bytes);
                  }
                  catch{}
                  nvc = null;
              }
              #endregion
                  string extract;
                  // Scans the response for text between link tags. For a one-line
                  // "<data><link>X</link></data>", group 1 is X. No match, including an empty
                  // response, takes the failure branch.
                  Regex check = new Regex(@".*<link>(.*)</link>.*");
                  if (check.IsMatch(strText))
                  {
                      extract = check.Match(strText).Groups[1].Value;
                      // On success the order is: optional browser, optional clipboard copy, the
                      // completion notice, then the list and the history file.
                      if (Properties.Settings.Default.openBrowser)
                          System.Diagnostics.Process.Start(extract);//open in browser
                      if (Properties.Settings.Default.linksToClipboard)
                          System.Windows.Clipboard.SetText(extract);//copy to clipboard
                      Instance.showUploadProgress("image", false, true);
                      Instance.TextToBox(extract);//add to textbox
                      
                  }
                  else
                  {
                      Instance.showUploadProgress("image", false, false);
                      // The kept copy goes back into the editor with an imgur failure message.
                      Instance.reopenFailedUpload(new List<Bitmap> { formImage }, "image", 0, "imgur");
                  }
                  //dispose of unused data
                  image.Dispose();
                  image = null;
                  formImage.Dispose();
                  formImage = null;
                  GC.Collect();
                  GC.WaitForPendingFinalizers();
                  GC.Collect();
           }
        }

        #endregion

        /// <summary>
        /// Called when the region selector closes. Disposing win and setting it to null lets the
        /// next request open a new selector.
        /// </summary>
        private void win_onCloseEvent(object sender, EventArgs e){
            win.Dispose();
            win = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        /// <summary>
        /// Called when the GIF window closes. Clearing cg lets takeSelectiveVideo or
        /// takeSelectiveScreenShot open a new window.
        /// </summary>
        private void cg_onCloseEvent(object sender, EventArgs e)
        {
            cg.Dispose();
            cg = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        /// <summary>
        /// Static access to the tray icon; it returns null after the form has closed.
        /// </summary>
        public static NotifyIcon Notifier
        {
            get { return notifier; }
        }

        /// <summary>
        /// Assigned once in the constructor, and worker threads call into the form through it.
        /// </summary>
        public static MainForm Instance{get;private set;}
        /// <summary>
        /// Puts an uploaded link at the top of the list and records it in data.xml, inside a
        /// ScreenGrabber folder under LocalApplicationData, grouped by month.
        /// </summary>
        public void TextToBox(string link)
        {
            string folder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "ScreenGrabber");
            // Upload threads can finish at the same time, so they update the list and data.xml one
            // at a time.
            lock (dataLock)
            {
                nomatch = true;
                // Invoke blocks the calling worker until the UI thread has inserted the link, so
                // the list and the file receive links in the same order.
                this.Invoke(new MethodInvoker(() => { imgurLinks.Items.Insert(0, link); }));
                if (!Directory.Exists(folder))//Create directory
                    Directory.CreateDirectory(folder);
                folder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), @"ScreenGrabber\data.xml");
                // A missing file is created holding only an empty uploads root, so the load below
                // always finds that root.
                if (!File.Exists(folder))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml("<uploads></uploads>");
                    XmlTextWriter writer = new XmlTextWriter(folder, null);
                    writer.Formatting = Formatting.Indented;
                    doc.Save(writer);
                    writer.Close();
                }
            
                XDocument dataFile = XDocument.Load(folder);
                // Every Date node whose date attribute equals the current month and year in "MMMM
                // yyyy" form, and which already has children, gets the link. A Date node with no
                // children never matches.
                foreach (XElement date in dataFile.Element("uploads").Elements("Date"))
                {
                    if (date.HasElements)//if there are sub nodes of date
                    {
                        if (date.Attribute("date").Value == DateTime.Now.ToString("MMMM yyyy"))//if month and year match,
                        {
                            date.Add(new XElement("Link", new XAttribute("link", link)));//add it to that node

                            nomatch = false;
                        } 
                        
                    }

                }
                // When nothing matched, a new Date node for this month is added with the link as
                // its first child.
                if (nomatch)//create new date node if nothing below matches.
                {

                    XElement root = new XElement("Date", new XAttribute("date", DateTime.Now.ToString("MMMM yyyy")),//and add this new node
                    new XElement("Link", new XAttribute("link", link)));
                    dataFile.Root.Add(root);

                }



                // The whole document is rewritten on every call.
                dataFile.Save(folder);
            }
        }

        /// <summary>
        /// Shows a failure box on the UI thread, centred on the primary screen. uploadType "imgur"
        /// picks the imgur text and any other value picks the FTP text. Its Save button opens a
        /// dialog and writes the image to the chosen path.
        /// </summary>
        public void showMessageBox(Image gif,string uploadType)
        {
           
            Instance.Invoke(new MethodInvoker(delegate()
            {
                myMessageBox mb;
                if (uploadType == "imgur")
                {
                    mb = new myMessageBox(@"Gif Upload Failed", "Trouble connecting to imgur.com" + "\n" + "Save image and try again later!", "Save", "Close", System.Drawing.SystemIcons.Information, new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2));
                }else{
                    mb = new myMessageBox(@"Gif Upload Failed", "FTP connection failed!" + "\n" + "Save image and try again later!", "Save", "Close", System.Drawing.SystemIcons.Information, new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2));
                }
                mb.Show();
                mb.Activate();
                mb.btnYes_OnClick += new EventHandler((object s, EventArgs e) =>
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.DefaultExt = "gif";
                    sfd.Filter = "Gif Image|*.gif";
                    sfd.FileName = "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss");
                    DialogResult result = sfd.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        gif.Save(sfd.FileName);
                        gif = null;
                    }
                });
                

            }));
           
        }
        /// <summary>
        /// Drives the single upload notice on the UI thread. show = true replaces any open notice
        /// with a fresh progress notice. show = false plays the success or error sound if sound is
        /// enabled, replaces the notice with a result label, and starts a timer that closes it.
        /// </summary>
        public void showUploadProgress(string imageType, bool show, bool success)
        {
            Instance.Invoke(new MethodInvoker(() => 
            {
                if (show)
                {
                    // A notice still open from another upload is closed, not left on the screen.
                    if (upf != null) upf.Close();
                    upf = new uploadProgressForm();
                    upf.Show();
                }
                else if (!show)
                {
                    if (success)
                    {
                        if (Properties.Settings.Default.enableSound)
                        {
                            System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Properties.Resources.success);
                            sp.Play();
                            sp.Dispose();
                        }
                        upf.Close();
                        upf = new uploadProgressForm();
                        upf.setLabels("Upload Complete!");
                        upf.Show();
                        // The timer closes this notice, not a newer one that upf may hold by then.
                        uploadProgressForm notice = upf;
                        // A WinForms timer created inside Invoke ticks on the UI thread. It stops
                        // and disposes itself on its first tick, so each result notice stays about
                        // 2.5 seconds.
                        System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();
                        aTimer.Tick += new EventHandler((object s, EventArgs e) =>
                        {
                            notice.Close();
                            aTimer.Stop();
                            aTimer.Dispose();
                        });
                        aTimer.Interval = 2500;
                        aTimer.Enabled = true;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                    }
                    else if (!show && !success)
                    {
                        if (Properties.Settings.Default.enableSound)
                        {
                            System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Properties.Resources.error);
                            sp.Play();
                            sp.Dispose();
                        }
                        upf.Close();
                        upf = new uploadProgressForm();
                        upf.setLabels("Upload Failed!");
                        upf.Show();
                        // The timer closes this notice, not a newer one that upf may hold by then.
                        uploadProgressForm notice = upf;
                        System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();
                        aTimer.Tick += new EventHandler((object s, EventArgs e) =>
                        {
                            notice.Close();
                            aTimer.Stop();
                            aTimer.Dispose();
                        });
                        aTimer.Interval = 2500;
                        aTimer.Enabled = true;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                    }

                }
            }));
        }

        /// <summary>
        /// On the UI thread, opens the failed bitmaps in a new editor, then shows a message box
        /// with no Save button, placed relative to the saved editor location. timeElapsed passes
        /// straight through to setImage.
        /// </summary>
        public void reopenFailedUpload(List<Bitmap> bitmapList, string imageType, long timeElapsed, string uploadType)
        {
                                Instance.Invoke(new MethodInvoker(() =>
                {
                        EditorForm newForm = new EditorForm();
                        newForm.setImage(bitmapList, imageType, timeElapsed);
                        newForm.Show();
                        newForm.BringToFront();
                        newForm.Activate();
                       myMessageBox mb;
                    if (uploadType == "imgur")
                    {
                     mb = new myMessageBox(@"Upload Failed", "Trouble connecting to imgur.com" + "\n" + "Save image and try again later!", "", "Close", System.Drawing.SystemIcons.Information, new Point(Properties.Settings.Default.editorFormLoc.X + 447, Properties.Settings.Default.editorFormLoc.Y + 282));
                    }else{
                     mb = new myMessageBox(@"Upload Failed", "FTP connection failed!" + "\n" + "Save image and try again later!", "", "Close", System.Drawing.SystemIcons.Information, new Point(Properties.Settings.Default.editorFormLoc.X + 447, Properties.Settings.Default.editorFormLoc.Y + 282));
                    }
                       mb.Show();
                       mb.Activate();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();

                }));
            
        }  

        /// <summary>
        /// Handles the tray Options item, with the same placement rules as the menu bar's Options
        /// item.
        /// </summary>
        private void optionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            settingsForm.StartPosition = FormStartPosition.Manual;
            if (!settingsForm.Visible)
                settingsForm.Location = new Point(this.Location.X - 15, this.Location.Y + 50);
            else
                settingsForm.Focus();
            settingsForm.Show();
        }

        /// <summary>
        /// Allows the drop, as a Move, if any dragged file ends in .jpg, .png, .bmp or .jpeg. The
        /// comparison is case-sensitive, so a lone photo.PNG leaves the effect at None.
        /// </summary>
        private void groupBox3_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string fileLoc in files)
                {
                    // Check extensions here
                    FileInfo file = new FileInfo(fileLoc);
                    if (file.Extension == ".jpg" || file.Extension == ".png" || file.Extension == ".bmp" || file.Extension == ".jpeg")
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }


            }
        }

        /// <summary>
        /// Each accepted file is loaded as a bitmap and then either opened in its own editor or
        /// uploaded. Dropping three images therefore starts three editors or three uploads.
        /// </summary>
        private void groupBox3_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string fileLoc in files)
                {
                    // Check extensions here
                    FileInfo file = new FileInfo(fileLoc);
                    if (file.Extension == ".jpg" || file.Extension == ".png" || file.Extension == ".bmp" || file.Extension == ".jpeg")
                    {

                        // Each accepted file overwrites the image field. With editing off, each
                        // dropped file is handed to an upload thread of its own.
                        image = new Bitmap(file.FullName);
                        if (Properties.Settings.Default.editScreenshot)
                        {
                            EditorForm newForm = new EditorForm();
                            newForm.setImage(new List<Bitmap>() { image }, "image", 0);

                            newForm.Show();
                            newForm.BringToFront();
                            newForm.Activate();
                            image.Dispose();
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            GC.Collect();
                        }
                        else
                        {
                            uploadImage(image);
                        }
                    }
                }


            }
        }

        /// <summary>
        /// FileName is cleared so the dialog does not prefill the designer's default name or a
        /// previous choice. The filter limits the list to the four image types.
        /// </summary>
        private void noFocusButton1_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = "";//reset filename field
            openFileDialog1.Filter = "Image Files |*.bmp;*.jpg;*.jpeg;*.png";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                image = new Bitmap(openFileDialog1.FileName);
                if (Properties.Settings.Default.editScreenshot)
                {
                    EditorForm newForm = new EditorForm();
                    newForm.setImage(new List<Bitmap>() { image }, "image", 0);
                    newForm.Show();
                    newForm.BringToFront();
                    newForm.Activate();
                    image.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
                else
                {
                    uploadImage(image);
                }
            }
           
        }

        /// <summary>
        /// One history window is reused while it is open, and its position is set only when it is
        /// created.
        /// </summary>
        private void uploadHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (uploadHistory == null || uploadHistory.IsDisposed)
            {
                uploadHistory = new UploadHistory();
                uploadHistory.StartPosition = FormStartPosition.Manual;
                uploadHistory.Location = new Point(this.Location.X + 30, this.Location.Y + 60);
            }
            else
                uploadHistory.Focus();
            uploadHistory.Show();

        }

        /// <summary>
        /// IndexFromPoint returns NoMatches for a double-click below the last item, and then
        /// nothing opens. Otherwise the link text is opened with its default handler.
        /// </summary>
        private void imgurLinks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                index = imgurLinks.IndexFromPoint(e.Location);

                if (index != ListBox.NoMatches)
                    System.Diagnostics.Process.Start(imgurLinks.Items[index].ToString());
            } 
        }

        /// <summary>
        /// On a right-click, the item under the pointer is selected and a one-item Copy menu is
        /// attached before the menu shows. Clicking empty space clears the selection and removes
        /// the menu, so Copy never runs with index at NoMatches.
        /// </summary>
        private void imgurLinks_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                index = imgurLinks.IndexFromPoint(e.Location);
                imgurLinks.SelectedIndex = index;

                if (index != ListBox.NoMatches)
                {
                    ContextMenu imgurCM = new ContextMenu();
                    imgurCM.MenuItems.Add("Copy", new System.EventHandler(copyURL_onClick));
                    imgurLinks.ContextMenu = imgurCM;
                }
                else
                    imgurLinks.ContextMenu = null;
            } 
        }

        /// <summary>
        /// Copies the link at the index saved by the last right-click to the clipboard.
        /// </summary>
        private void copyURL_onClick(object sender, EventArgs e)
        {
            System.Windows.Clipboard.SetText(imgurLinks.Items[index].ToString());
        }

        /// <summary>
        /// A single left-click on the tray icon restores the window; the right button is left to
        /// the tray context menu.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Show();
            }
        }
    }

}
