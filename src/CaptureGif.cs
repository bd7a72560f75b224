/*
 * Shows a dimmed, borderless, topmost overlay across every screen, lets the user drag out a
 * rectangle, then records that area as a list of bitmaps for at most 5 seconds. The mouse handlers
 * build the selection in curx, cury, width and height. MouseUp hides the overlay, works out the
 * frame size and shows a GifCaptureBorder around the selection, then starts a one-shot delay
 * timer. captureTimer then starts a 50 ms frame timer and a 5 second limit timer. finishRecording,
 * reached by that limit or by the border's finish event, passes the frames to the editor or to an
 * FTP or HTTP upload thread, which encodes them as a GIF.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Net;
using System.Linq;
using System.Text.RegularExpressions;
using Timer = System.Windows.Forms.Timer;

namespace ScreenGrabber {
  
  public class CaptureGif : System.Windows.Forms.Form {

    private Timer    delayTimer   = new Timer();
    private Timer    gifTimer     = new Timer();
    private Timer    limitTimer   = new Timer();
    private Stopwatch stopwatch;
    private System.Windows.Media.ScaleTransform sT = new System.Windows.Media.ScaleTransform();
    
    private IContainer components;
    private PictureBox pictureBox1;
    private Label lblDimension;
    
    /// <summary>
    /// x and y hold the point where the left button went down; curx, cury, width and height hold
    /// the current selection in form coordinates, with a top-left corner and a positive size;
    /// newWidth and newHeight hold the size every recorded frame is scaled to.
    /// </summary>
    private int curx, cury, x, y, width, height, newWidth, newHeight;
    private bool isMouseDown;
    private double ratio;
    GifCaptureBorder captureBorder;
    private Rectangle totalSize;
    /// <summary>
    /// Frames are added in capture order by CaptureScreen and read by the editor or the encoders;
    /// the field is set to null once the list is handed to the editor or the recording is
    /// cancelled.
    /// </summary>
    private List <Bitmap> bitmapList = new List <Bitmap>();
    
    public event EventHandler onCloseEvent;

    [DllImport("gdi32.dll")]
    static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource, int xSrc, int ySrc, CopyPixelOperation rop);
    [DllImport("user32.dll")]
    static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDc);
    [DllImport("gdi32.dll")]
    static extern IntPtr DeleteDC(IntPtr hDc);
    [DllImport("gdi32.dll")]
    static extern IntPtr DeleteObject(IntPtr hDc);
    [DllImport("gdi32.dll")]
    static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);
    [DllImport("gdi32.dll")]
    static extern IntPtr CreateCompatibleDC(IntPtr hdc);
    [DllImport("gdi32.dll")]
    static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);
    [DllImport("User32.dll")]
    public static extern IntPtr GetDesktopWindow();
    [DllImport("User32.dll")]
    public static extern IntPtr GetWindowDC(IntPtr ptr);
    
    // DISPOSE METHOD -------------------------------------------------
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    // INITIALIZE COMPONENT -------------------------------------------
    private void InitializeComponent() {
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.lblDimension = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.Location = new System.Drawing.Point(1, 1);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(100, 50);
      this.pictureBox1.TabIndex = 0;
      this.pictureBox1.TabStop = false;
      this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
      this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
      this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
      this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
      // 
      // lblDimension
      // 
      this.lblDimension.AutoSize = true;
      this.lblDimension.ForeColor = System.Drawing.Color.White;
      this.lblDimension.Location = new System.Drawing.Point(172, 176);
      this.lblDimension.Name = "lblDimension";
      this.lblDimension.Size = new System.Drawing.Size(35, 13);
      this.lblDimension.TabIndex = 1;
      this.lblDimension.Text = "label1";
      this.lblDimension.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // CaptureGif
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.ClientSize = new System.Drawing.Size(284, 262);
      this.Controls.Add(this.lblDimension);
      this.Controls.Add(this.pictureBox1);
      this.ForeColor = System.Drawing.Color.Black;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "CaptureGif";
      this.Opacity = 0.35D;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "CaptureGif";
      this.TopMost = true;
      this.TransparencyKey = System.Drawing.Color.Magenta;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CaptureGif_FormClosed);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CaptureGif_KeyDown);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    
    // CONSTRUCTOR ---------------------------------------------------
    public CaptureGif() {
      // The form spans the union of all screen bounds so a selection can be dragged on any
      // monitor; the picture box is then sized to the same area.
      totalSize = Rectangle.Empty;
      foreach (Screen screen in Screen.AllScreens) {
        totalSize = Rectangle.Union (totalSize, screen.Bounds);
      }
      ShowInTaskbar = false;
      DoubleBuffered = true;
      InitializeComponent();
      lblDimension.Hide();
      lblDimension.ForeColor = Color.FromArgb(255, 0, 166, 255);
      Width = totalSize.Width;
      Height = totalSize.Height;
      Left = totalSize.Left;
      Top = totalSize.Top;
      pictureBox1.Left = 0;
      pictureBox1.Top = 0;
      pictureBox1.Size = Size;
      Cursor = Cursors.Cross;
      BringToFront();
      Activate();
      TopMost = true;
    }

    // CAPTURE SCREEN---------------------------------------
    public void CaptureScreen() {

      // ----------Clear RAM
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();

      // get te hDC of the target window
      IntPtr hdcSrc = GetWindowDC(GetDesktopWindow());
      
      // create a device context we can copy to
      IntPtr hdcDest = CreateCompatibleDC(hdcSrc);
      // create a bitmap we can copy it to
      IntPtr hBitmap = CreateCompatibleBitmap(hdcSrc, width, height);
      // select the bitmap object
      IntPtr hOld = SelectObject(hdcDest, hBitmap);
      // The selection is in form coordinates, so the form's Left and Top are added to find the
      // source point on the desktop; width by height pixels are copied at full size.
      BitBlt(hdcDest, 0, 0, width, height, hdcSrc, Left+curx, Top+cury, CopyPixelOperation.SourceCopy | CopyPixelOperation.CaptureBlt);
      // ---------------------------------------------------------------
      
      Bitmap bitmap = Bitmap.FromHbitmap(hBitmap);
      // Each frame is resized to newWidth x newHeight here. The first Bitmap from FromHbitmap is
      // disposed once the resized copy is in the list.
      bitmapList.Add (new Bitmap(bitmap, newWidth, newHeight));
      bitmap.Dispose();
      bitmap = null;
      
      // The old bitmap is selected back into the memory DC before hBitmap is deleted, because GDI
      // should not delete a bitmap that is still selected into a DC; the memory DC and the desktop
      // DC are released afterwards.
      SelectObject(hdcDest, hOld);
      DeleteObject(hBitmap);
      DeleteDC(hdcDest);
      ReleaseDC(GetDesktopWindow(), hdcSrc);
    }
    // END CAPTURE SCREEN ------------------------------------

    // CAPTURE TIMER ------------------------------------------
    public void captureTimer (Object o, EventArgs e) {
      // delayTimer fires only once. It gives a 250 ms delay after the selection so the overlay is
      // hidden before the first frame is grabbed.
      stopwatch = new Stopwatch();
      // Stop Coundown Timer
      delayTimer.Stop();
      delayTimer.Dispose();
      
      // ------------- Generate an Image (as Bitmap) in single Screensize
      gifTimer = new Timer();
      // A 50 ms interval gives at best about 20 frames per second, so the 5 second limit yields
      // roughly 100 frames. Windows Forms timers tick on the UI thread, so CaptureScreen and
      // finishRecording never run at the same time.
      gifTimer.Interval = 50;
      gifTimer.Tick += delegate {
        CaptureScreen();
      };
      gifTimer.Enabled = true;
      stopwatch.Start();
            
      limitTimer = new Timer();
      limitTimer.Tick += delegate {
        finishRecording();
      };
      
      limitTimer.Interval = 5000; // 5 seconds
      limitTimer.Enabled = true;
      // End Image Generation
    }
    
    /// <summary>
    /// Runs when the limit timer fires or when the border raises finishEvent. The frames go to the
    /// editor when editing is on, to an upload thread when uploading is on, and to the editor in
    /// every other case.
    /// </summary>
    private void finishRecording () {
      limitTimer.Stop();
      captureBorder.Close();
      // stopwatch is stopped before any reading of ElapsedMilliseconds, so the editor and both
      // encoders all see the same total duration.
      stopwatch.Stop();
      gifTimer.Stop();
      gifTimer.Dispose();
      if (Properties.Settings.Default.editScreenshot == true) {
        // Launch Editor Form
        EditorForm Editor = new EditorForm();
        Editor.setImage (bitmapList, "gif", stopwatch.ElapsedMilliseconds);
        Editor.Show();
        Editor.BringToFront();
        // Clearing the field after the editor takes the list means this form no longer holds the
        // frames.
        bitmapList = null;
      }
      else if (Properties.Settings.Default.enableUploading == true) {
        // Post to Imgur
        if (Properties.Settings.Default.uploadTypeIndex == 0) {
          // uploadTypeIndex 0 starts an HTTP post and 1 starts an FTP upload; any other value
          // starts no thread, so the frames are not used further. The threads are STA because
          // uploadTheGif writes to the clipboard, and Windows Forms allows that only from an STA
          // thread.
          var thread = new Thread(new ThreadStart(() => uploadTheGif()));
          thread.SetApartmentState(ApartmentState.STA);
          thread.Start();
        }
        else if (Properties.Settings.Default.uploadTypeIndex == 1) {
          var thread = new Thread(new ThreadStart(() => FtpUpload()));
          thread.SetApartmentState(ApartmentState.STA);
          thread.Start();
        }
      }
      else {
        EditorForm Editor = new EditorForm();
        Editor.setImage (bitmapList, "gif", stopwatch.ElapsedMilliseconds);
        Editor.Show();
        Editor.BringToFront();
        bitmapList = null;
      }
      // ----------Clear RAM
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
      // ----------------------------------------------
      limitTimer.Dispose();
      // Closing this form raises onCloseEvent through FormClosed. The upload threads read
      // bitmapList and stopwatch afterwards, so those fields must stay set in the upload branches.
      this.Close();
    }

    // FTP UPLOADER ----------------------------------------
    public void FtpUpload () {
      
      // for progress
      MainForm.Instance.showUploadProgress ("gif", true, false);
      byte[] bytesToWrite;
      using (MemoryStream memoryStream = new MemoryStream()){
        using (var encoder = new GifEncoder(memoryStream))
        {
          // Every frame gets the same delay: the total recording time divided by the frame count.
          // For example, 5000 ms over 100 frames gives 50 ms per frame, so playback lasts about as
          // long as the recording did.
          foreach (var frame in bitmapList) {
            using (var frameCopy = new Bitmap(frame))
              encoder.AddFrame(frameCopy, frameDelay: TimeSpan.FromMilliseconds(stopwatch.ElapsedMilliseconds / (double)bitmapList.Count));
          }
          encoder.Dispose();
          memoryStream.Position = 0;
          bytesToWrite = memoryStream.ToArray();
        }
      }
      // ---------------------------------------------
      try {
        FtpWebRequest request;
        
        if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) && Properties.Settings.Default.host.EndsWith("/")) { // with prefix and suffix
          string host = Properties.Settings.Default.host.TrimEnd('/');
          request = (FtpWebRequest) WebRequest.Create (host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") +".gif");
        }
        else if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) && !Properties.Settings.Default.host.EndsWith("/")) { // with prefix withOUT suffix
          request = (FtpWebRequest) WebRequest.Create(Properties.Settings.Default.host + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") +".gif");
        }
        else if (!Properties.Settings.Default.host.StartsWith("ftp://", true, null) && Properties.Settings.Default.host.EndsWith("/")) { // withOUT prefix with suffix
          request = (FtpWebRequest) WebRequest.Create("ftp://" + Properties.Settings.Default.host.TrimEnd('/') + "/" + "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") +".gif");
        }
        else { //withOUT prefix OR suffix
          request = (FtpWebRequest) WebRequest.Create("ftp://" + Properties.Settings.Default.host + "/"+ "ScreenGrabber_" + DateTime.Now.ToString("MMddyyyy_HHmmss") +".gif");
        }
        
        request.Method = WebRequestMethods.Ftp.UploadFile;
        request.Credentials = new NetworkCredential(Properties.Settings.Default.user, Properties.Settings.Default.password);
        
        // ContentLength is set from the encoded byte count before the request stream is opened and
        // the whole array is written.
        request.ContentLength = bytesToWrite.Count();
        using (Stream fs = request.GetRequestStream())
        {
          fs.Write(bytesToWrite, 0, bytesToWrite.Count());
        }
                            
        // Reading the response completes the upload; its status text is only written to the
        // console.
        using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
        {
          string str = response.StatusDescription;
          Console.Out.WriteLine(str);
        }
        
        // for progress
        MainForm.Instance.showUploadProgress ("gif", false, true);
      }
      catch {
        // for progress
        MainForm.Instance.showUploadProgress ("gif", false, false);

        // On any failure the encoded GIF is loaded back into an Image, so the message box can
        // offer the capture instead of losing it. The stream stays open as long as the Image.
        Image img = Image.FromStream(new System.IO.MemoryStream(bytesToWrite));
        // The decoded image goes to the main form's message box together with a tag naming the
        // route that failed.
        MainForm.Instance.showMessageBox (img, "ftp");
      }
    }
    
    /// <summary>
    /// Encodes the frames the same way as FtpUpload, then posts them as base64 form values to the
    /// configured endpoint. showUploadProgress is called with true, false when the work starts,
    /// false, true on success and false, false on failure, in this method and in FtpUpload.
    /// </summary>
    public void uploadTheGif () {
      Image img;
      string base64;
      byte[] bytesToWrite;
      // ------------------------
      using (MemoryStream memoryStream = new MemoryStream()){
        using (var encoder = new GifEncoder(memoryStream))
        {
          foreach (var frame in bitmapList) {
            using (var frameCopy = new Bitmap(frame))
              encoder.AddFrame(frameCopy, frameDelay: TimeSpan.FromMilliseconds(stopwatch.ElapsedMilliseconds / (double)bitmapList.Count));
          }
          encoder.Dispose();
          memoryStream.Position = 0;
          bytesToWrite = memoryStream.ToArray();
          // The failure path shows img after this block, so it reads from a stream of its own.
          img = Image.FromStream(new MemoryStream(bytesToWrite));
          base64 = Convert.ToBase64String(bytesToWrite);
        }
      }
      // ------------------------
      string clientID = "YOUR_IMGUR_CLIENT_ID";
      // for progress
      MainForm.Instance.showUploadProgress ("gif", true, false);
      // xml stays empty if the post throws, because the inner catch swallows the error; the empty
      // string then fails the pattern below and the failure path runs.
      string xml = "";
      using (var w = new WebClient())
      {
        try{
          w.Headers.Add("Authorization", "Client-ID " + clientID);
          var values = new NameValueCollection
          {
            { "image", base64 },
            { "type", "base64"}
          };
          try{
            // The response bytes are decoded as ASCII and searched as plain text instead of being
            // parsed as XML.
            var response = w.UploadValues (Properties.Settings.Default.imgurEndpoint, "POST", values); // download the xml format response code
            xml = System.Text.Encoding.ASCII.GetString (response); 
          }catch{}
        }
        finally
        {
          if (w != null) w.Dispose();
        }
        // <link> and </link> must be on the same line, because . does not match a newline; the
        // greedy leading .* makes the match use the last link on that line.
        Regex regc = new Regex(".*<link>(.*)</link>.*"); // parsing xml response
        if (regc.IsMatch(xml)) {
          var url_img = regc.Match(xml).Groups[1].Value; // generate a link
          if (Properties.Settings.Default.openBrowser == true) {
            Process.Start(url_img);
          }
          if (Properties.Settings.Default.linksToClipboard == true) {
            Clipboard.SetText(url_img);
          }

          // for progress
          MainForm.Instance.showUploadProgress ("gif", false, true);
          MainForm.Instance.TextToBox (url_img);
        }
        else {
          // for progress
          MainForm.Instance.showUploadProgress ("gif", false, false);
          MainForm.Instance.showMessageBox (img, "imgur");
        }
        // ----------Clear RAM
        base64 = null;
        bytesToWrite = null;
        img = null;
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        // ----------------------------------------------
      }
    }
    
    
    /// <summary>
    /// While a drag is in progress, the selection is filled with magenta, the form's
    /// TransparencyKey, so that area shows through the dim overlay. The outline is one pixel
    /// smaller so it stays inside the fill. The size label sits 5 pixels to the right, with its
    /// bottom lined up with the selection's bottom.
    /// </summary>
    void pictureBox1_Paint (object sender, PaintEventArgs e) {
      if (isMouseDown) {
        e.Graphics.FillRectangle (Brushes.Magenta, curx, cury, width, height);
        using (Pen pen = new Pen (Color.FromArgb(255, 0, 166, 255)))
          e.Graphics.DrawRectangle (pen, curx, cury, width - 1, height - 1);
        lblDimension.Text = width + "x" + height;
        lblDimension.Location = new Point (curx + width + 5, cury + height - lblDimension.Height);
      }
    }
    
    void pictureBox1_MouseDown (object sender, MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        isMouseDown = true;
        x = e.X;
        y = e.Y;
        lblDimension.Show();
        lblDimension.Text = "0x0";
        lblDimension.Location = new Point (e.X + width, e.Y + height);
      }
      // A right click during a drag drops the selection and leaves the overlay open for another
      // try; outside a drag it does nothing.
      if (e.Button == MouseButtons.Right) {
        if (isMouseDown) {
          lblDimension.Hide();
          lblDimension.Text = "0x0";
          isMouseDown = false;
          curx = cury = width = height = 0;
          pictureBox1.Invalidate();
        }
      }
    }
    
    void pictureBox1_MouseMove (object sender, MouseEventArgs e) {
      if (isMouseDown) {
        // Min and Abs let the drag go in any direction. For example, a press at x 100 and a move
        // to x 40 give X 40 and width 60.
        var rect = new Rectangle(Math.Min(x, e.X), Math.Min(y, e.Y), Math.Abs(e.X - x), Math.Abs(e.Y - y));
        // PERFECT SELECTION -----------------------
        pictureBox1.Invalidate(new Rectangle(curx - 1, cury - 1, width + 2, height + 2));
        //--- END PERFECT SELECTION -------
        curx = rect.X;
        cury = rect.Y;
        width = rect.Width;
        height = rect.Height;
      }
    }
    
    void pictureBox1_MouseUp (object sender, MouseEventArgs e) {
      if ((isMouseDown) && (e.Button == MouseButtons.Left)) {
        // A selection smaller than 2 by 2 pixels ends the drag without recording, and the overlay
        // stays open.
        if ((width > 1) && (height > 1)) {
          isMouseDown = false;
          // The overlay is hidden before recording so it does not appear in the frames; the 250 ms
          // delay set below gives it time to disappear.
          Hide();
          if (Properties.Settings.Default.enableSound == true) {
              System.Media.SoundPlayer snd = new System.Media.SoundPlayer(ScreenGrabber.Properties.Resources.click);
              snd.Play();
              snd.Dispose();
          }
          // Frames are scaled only when the area is larger than 500 by 500. The scale is the
          // smaller of 500/width and 500/height, so the longer side becomes 500. For example, 1000
          // by 400 has area 400000 and ratio 0.5, giving frames of 500 by 200. A selection of 600
          // by 300 has area 180000 and keeps its size.
          ratio = ((500d / width) < (500d / height)) ? (500d / width) : (500d / height);
          if (width * height > 500 * 500) {
            newWidth = Convert.ToInt32(width * ratio);
            newHeight = Convert.ToInt32(height * ratio);
          }
          else{
            newWidth = width;
            newHeight = height;
          }
          // The border is placed at the selection in screen coordinates. Its cancel and finish
          // events can end the recording before the 5 second limit.
          captureBorder = new GifCaptureBorder (Left + curx, Top + cury, width, height);
          captureBorder.Show();
          captureBorder.cancelEvent += new EventHandler(this.captureBorder_cancelEvent);
          captureBorder.finishEvent += new EventHandler(this.captureBorder_finishEvent);
          Activate();
          delayTimer = new Timer();
          delayTimer.Tick += new EventHandler(captureTimer);          
          delayTimer.Interval = 250; // 0.25 second
          delayTimer.Enabled = true;
        }
        else{
          lblDimension.Hide();
          isMouseDown = false;
        }
      }
    }
    
    private void captureBorder_cancelEvent (object sender, EventArgs e) {
      // Cancel drops the frames and stops the start-delay timer and both capture timers before
      // closing, so no tick fires against a null list.
      bitmapList = null;
      // dispose all capture timer line
      delayTimer.Dispose();
      limitTimer.Dispose();
      gifTimer.Dispose();
      // close all windows
      captureBorder.Close();
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
      this.Close();
    }
    
    /// <summary>
    /// A finish from the border disposes the capture timers at once and then runs the same hand-off
    /// that the time limit uses.
    /// </summary>
    private void captureBorder_finishEvent (object sender, EventArgs e) {
      // dispose all capture timer line
      limitTimer.Dispose();
      gifTimer.Dispose();
      // close all windows
      captureBorder.Close();
      
      finishRecording ();
    }
    
    /// <summary>
    /// Escape closes the overlay, and through FormClosed this also raises onCloseEvent.
    /// </summary>
    void CaptureGif_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Escape) {
        Close();
      }
    }
    
    /// <summary>
    /// onCloseEvent is raised however the form closes: by Escape, by cancel, or at the end of
    /// recording.
    /// </summary>
    void CaptureGif_FormClosed(object sender, FormClosedEventArgs e) {
      if (this.onCloseEvent != null) {
        this.onCloseEvent (this, e);
      }
    }

  }

}
