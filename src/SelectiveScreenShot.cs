/*
 * Shows a tinted overlay over every screen on which the user drags a rectangle with the left
 * button, then copies that part of the screen. MouseDown stores the press point, MouseMove turns
 * it and the pointer into a top-left corner with a size and repaints the old and new areas, and
 * Paint cuts that area out of the tint. MouseUp hides the overlay and starts a timer whose tick
 * captures, passes the bitmap on according to the settings and closes the form. A right click or
 * Escape closes without capturing, and FormClosed raises onCloseEvent in every case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Threading;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public partial class SelectiveScreenShot : Form
    {
        /// <summary>
        /// x and y hold the press point in picture box coordinates, while curx, cury, width and
        /// height hold the selection with a non-negative size: a press at (50, 80) with the pointer
        /// at (20, 100) gives curx 20, cury 80, width 30 and height 20.
        /// </summary>
        int x, y, curx, cury, width, height;
        bool isMouseDown;
        Rectangle totalSize;
        System.Windows.Forms.Timer captureTimer;

        public event EventHandler onCloseEvent;

        public SelectiveScreenShot()
        {
            // The overlay spans the union of all screens, as CaptureGif's does, so Left and Top
            // can be negative on multi-monitor layouts.
            totalSize = Rectangle.Empty;
            foreach (Screen screen in Screen.AllScreens)
            {
                totalSize = Rectangle.Union(totalSize, screen.Bounds);
            }
            InitializeComponent();
            Bounds = totalSize;
            pictureBox1.Size = Size;
        }

        void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (isMouseDown)
            {
                // Magenta is the TransparencyKey, so the selection shows the screen untinted.
                e.Graphics.FillRectangle(Brushes.Magenta, curx, cury, width, height);
                // The outline uses width - 1 and height - 1 because DrawRectangle covers one pixel
                // more to the right and below, so it stays inside the filled area.
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(255, 0, 166, 255)), curx, cury, width - 1, height - 1);
                lblDimension.Text = width + "x" + height;
                // The label sits 5 pixels to the right of the selection, with its bottom level
                // with the selection's bottom.
                lblDimension.Location = new Point(curx + width + 5, cury + height - lblDimension.Height);
            }
        }

        void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                Close();
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                x = e.X;
                y = e.Y;
                lblDimension.Text = "0x0";
                lblDimension.Location = e.Location;
                lblDimension.Show();
            }
        }

        void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // The old area, grown by one pixel on each side so the outline is included, is
                // invalidated before the fields change, which erases the previous rectangle.
                pictureBox1.Invalidate(new Rectangle(curx - 1, cury - 1, width + 2, height + 2));
                curx = Math.Min(x, e.X);
                cury = Math.Min(y, e.Y);
                width = Math.Abs(e.X - x);
                height = Math.Abs(e.Y - y);
                pictureBox1.Invalidate(new Rectangle(curx - 1, cury - 1, width + 2, height + 2));
            }
        }

        void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // A release counts only while a left-button drag is active, so other buttons and
            // releases without a press here are ignored.
            if (isMouseDown && e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
                // A selection of 1 pixel or less in either direction is dropped, as in CaptureGif.
                if (width > 1 && height > 1)
                {
                    // The overlay is hidden first, and the copy waits 250 ms so that the windows
                    // below have repainted and no tint is captured.
                    Hide();
                    captureTimer = new System.Windows.Forms.Timer();
                    captureTimer.Interval = 250;
                    captureTimer.Tick += new EventHandler(captureTimer_Tick);
                    captureTimer.Enabled = true;
                }
                else
                    lblDimension.Hide();
            }
        }

        /// <summary>
        /// Copies the selected area of the screen and hands it on as MainForm.takeFullScreenShot
        /// does with a full screen, then closes the overlay.
        /// </summary>
        void captureTimer_Tick(object sender, EventArgs e)
        {
            // The timer is disposed at once, so the capture runs only on its first tick.
            captureTimer.Dispose();
            Bitmap image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
            {
                // curx and cury are relative to the overlay, so adding Left and Top gives screen
                // coordinates, which may be negative.
                g.CopyFromScreen(Left + curx, Top + cury, 0, 0, image.Size);
            }
            if (Properties.Settings.Default.enableSound)
            {
                SoundPlayer sp = new SoundPlayer(Properties.Resources.click);
                sp.Play();
                sp.Dispose();
            }
            if (Properties.Settings.Default.copyToClipboard) Clipboard.SetImage(image);

            // Opening the editor comes first; uploading is only reached when editing is off.
            if (Properties.Settings.Default.editScreenshot)
            {
                EditorForm newForm = new EditorForm();
                newForm.setImage(new List<Bitmap>() { image }, "image", 0);
                newForm.Show();
                newForm.BringToFront();
                newForm.Activate();
                image.Dispose();
            }
            else if (Properties.Settings.Default.enableUploading)
            {
                // uploadTypeIndex 0 and 1 choose the upload path, and any other value uploads
                // nothing.
                if (Properties.Settings.Default.uploadTypeIndex == 0)
                    MainForm.Instance.uploadImage(image);
                if (Properties.Settings.Default.uploadTypeIndex == 1)
                {
                    // The PNG bytes are made on this thread, so the upload thread gets only a byte
                    // array and not the bitmap.
                    byte[] imageBytes;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        imageBytes = ms.ToArray();
                    }
                    Thread ftpThread = new Thread(() => MainForm.Instance.FtpUpload(imageBytes, "image"));
                    ftpThread.SetApartmentState(ApartmentState.STA);
                    // Start returns at once, so the overlay closes while the upload still runs.
                    ftpThread.Start();
                }
            }
            Close();
        }

        void SelectiveScreenShot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        void SelectiveScreenShot_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (onCloseEvent != null)
                onCloseEvent(this, e);
        }
    }
}
