/*
 * Runs the editor window that opens after a capture. A still image can get text, freehand pen and
 * highlighter strokes, shapes and crops, while a recorded GIF can only be played back, saved or
 * uploaded. Each edit is drawn straight into the picture box's bitmaps and also recorded as draw
 * objects in masterList, grouped by crop stage, so undoAction can rebuild the current stage from
 * its base bitmap in croppedImages. setImage must run first, because it fixes the mode that every
 * handler branches on and it starts the timers. Save, copy and upload merge the two bitmap layers,
 * and uploads report back through MainForm.Instance from STA worker threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Net;
using System.Diagnostics;
namespace ScreenGrabber
{
    /// <summary>
    /// All editing state lives in fields that are shared by the mouse handlers, pictureBox1_Paint
    /// and undoAction. Each tool works as a sequence of a MouseDown branch, a MouseMove branch, a
    /// MouseUp branch and a Paint branch, all reading the same points and flags. When one step of a
    /// tool changes, its other steps need the matching change.
    /// </summary>
    public class EditorForm : Form
    {
        /// <summary>
        /// Designer container that owns the tool tip component; the Dispose(bool) override disposes
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// In image mode the picture box holds two layers of the same size. BackgroundImage is the
        /// working picture: text, shapes and pen strokes are burned into it. Image is a transparent
        /// overlay that only highlighter strokes touch. In gif mode Image is the frame currently
        /// shown.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Scrolling area (AutoScroll) that holds the picture box; its size also sets the limits
        /// for dragging panel3.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Options panel for the text tool; its events (text, colour, font, size, style, OK,
        /// Cancel) drive the text preview and its commit.
        /// </summary>
        private editorAddText addText1;
        private NoFocusButton btnClose;
        private NoFocusButton btnSaveAS;
        private NoFocusButton btnUpload;
        /// <summary>
        /// Options panel for the pen tool; its mode, colour and size are read back through
        /// getpenMode, getColor and getPenSize.
        /// </summary>
        private editorPenOptions penOptions;
        /// <summary>
        /// Host for whichever options panel is active. Each time a tool is chosen it is resized to
        /// that panel. The constructor moves it out of panel1 onto the form.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Options panel for the shape tool; getShape, getFill, getColor1, getColor2 and getOutline
        /// are read again at every preview paint and at the commit.
        /// </summary>
        private editorAddShape addShapes1;
        /// <summary>
        /// The Checked state of these four boxes selects the active tool, and every picture box
        /// handler branches on it.
        /// </summary>
        private NoFocusRadioBox checkBoxDraw;
        private NoFocusRadioBox addShape;
        private NoFocusRadioBox checkBoxAddText;
        private NoFocusRadioBox btnCrop;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuStripFile;
        private System.Windows.Forms.ToolStripMenuItem menuStripSave;
        private System.Windows.Forms.ToolStripMenuItem menuStripUpload;
        private System.Windows.Forms.ToolStripSeparator menuStripDivider1;
        private System.Windows.Forms.ToolStripMenuItem menuStripExit;
        private System.Windows.Forms.ToolStripMenuItem menuStripEdit;
        private System.Windows.Forms.ToolStripMenuItem menuStripUndo;
        private System.Windows.Forms.ToolStripSeparator menuStripDivider2;
        private System.Windows.Forms.ToolStripMenuItem menuStripResetAll;
        private System.Windows.Forms.ToolStripMenuItem menuStripCopy;

        /// <summary>
        /// While enabled, this timer repaints the whole picture box about every 17 ms, so a live
        /// preview (pen dot, text box, shape outline, crop overlay) follows the mouse. Handlers
        /// turn it on while a preview moves and off when the preview ends.
        /// </summary>
        System.Windows.Forms.Timer previewTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// In image mode each tick only raises refresh, which throttles panel dragging. In gif mode
        /// each tick also repaints, which steps playback forward by one frame.
        /// </summary>
        System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// True while the left button is held on the picture box for the pen, text or shape tool.
        /// Right-click cancels test it, and the end of pictureBox1_MouseUp clears it for every
        /// tool.
        /// </summary>
        Boolean isMouseDown = false;
        Pen myPen = new Pen(Color.Black,2);
        /// <summary>
        /// Untouched copy of the captured still. Reset All rebuilds both layers from it, and undo
        /// falls back to it when the first stage is emptied.
        /// </summary>
        Bitmap screenGrab;
        /// <summary>
        /// Shared Graphics object. Each drawing block opens it with using, and DrawLine draws
        /// through it, so DrawLine may only run inside such a block. The block therefore decides
        /// which layer the dots land on.
        /// </summary>
        Graphics g;
        /// <summary>
        /// Frames of the recording in playback order; encoded frame by frame when saved or
        /// uploaded.
        /// </summary>
        List<Bitmap> gifList = new List<Bitmap>();
        /// <summary>
        /// Index of the next frame pictureBox1_Paint will show in gif mode.
        /// </summary>
        int currentFrame = 0;
        /// <summary>
        /// Brush for pen and highlighter dots. It is opaque in Fill mode and has alpha 100 in
        /// Highlight mode, and it is rebuilt on every pen mode or colour change.
        /// </summary>
        Brush penBrush;
        /// <summary>
        /// Brush for text. It is refreshed on every mouse move and on the text panel's colour
        /// change.
        /// </summary>
        Brush fontBrush;
        /// <summary>
        /// Pen dot diameter in pixels. It is 16 from the constructor until penOptions reports a
        /// size.
        /// </summary>
        int penSize;
        /// <summary>
        /// Font size used by the text preview and the commit. It is refreshed on every mouse move
        /// and on size changes.
        /// </summary>
        int fontSize;
        /// <summary>
        /// Total length of the recording. It is used as milliseconds: divided by frameCount it
        /// gives the timer interval and each frame's delay.
        /// </summary>
        long timeElapsed;

        /// <summary>
        /// Text typed so far in addText1. It stays null until the first change event, and Paint
        /// treats null like an empty string.
        /// </summary>
        string textString;
        /// <summary>
        /// Last mouse position over the picture box, stored at the end of each MouseMove; Paint
        /// centres the pen preview dot on it.
        /// </summary>
        int x = new int();
        int y = new int();
        /// <summary>
        /// Shared by three tools. For text it is the anchor: the box's left edge and the vertical
        /// centre of the text. For shapes and crops it is the point where the drag started.
        /// </summary>
        int xText = new int();
        int yText = new int();
        /// <summary>
        /// For text it is the last mouse point of a drag, so each move shifts the text only by the
        /// change since the previous move. For shapes and crops it is the current end of the drag.
        /// </summary>
        int textChoosingPointX = new int();
        int textChoosingPointY = new int();
        /// <summary>
        /// Set on every mouse move and cleared on MouseLeave. It gates the pen preview dot, so the
        /// dot disappears when the cursor leaves the picture.
        /// </summary>
        Boolean graphicNearMouse = false;

        /// <summary>
        /// Left button held on one of the options panels, used for dragging panel3. It is kept
        /// apart from isMouseDown, which belongs to the picture box.
        /// </summary>
        Boolean mouseDown = new Boolean();
        /// <summary>
        /// Point where an options panel was grabbed, in that panel's own coordinates. panel3 moves
        /// by the cursor's offset from this point.
        /// </summary>
        Point MouseDownLocation;
        /// <summary>
        /// Previous point of the pen stroke in progress; Point.Empty means there is none.
        /// Point.Empty is (0,0), so a sample exactly on the top-left pixel also counts as no
        /// previous point and starts no line.
        /// </summary>
        Point oldPoint = Point.Empty;

        /// <summary>
        /// Set once the mouse moves while a shape drag is held. Paint previews and MouseUp commits
        /// only while it is true, so a click without movement adds no shape.
        /// </summary>
        Boolean drawShape = new Boolean();
        /// <summary>
        /// Draw objects of the action in progress. A finished stroke, shape or text is appended to
        /// the current stage as one undo step, and this list is then replaced with a fresh one.
        /// </summary>
        List<IDrawObject> subList = new List<IDrawObject>();//sublist
        /// <summary>
        /// Actions of the current crop stage, each action being an inner list of draw objects.
        /// </summary>
        List<List<IDrawObject>> list = new List<List<IDrawObject>>();//list
        /// <summary>
        /// One entry per crop stage, matched index by index with croppedImages. Only the last stage
        /// receives new actions and undo steps.
        /// </summary>
        List<List<List<IDrawObject>>> masterList = new List<List<List<IDrawObject>>>();//master list
        /// <summary>
        /// Either "image" or "gif", set by setImage. It stays empty before that call, and then no
        /// save, upload or copy branch runs.
        /// </summary>
        string type = "";
        // Variables for crop

        Boolean crop = new Boolean();
        /// <summary>
        /// Base bitmap of each crop stage. Entry 0 is a copy of the capture and each crop appends
        /// one; undoAction rebuilds the layers on the last entry and replays the last stage onto
        /// it.
        /// </summary>
        List<Bitmap> croppedImages = new List<Bitmap>();
        /// <summary>
        /// Size of the text box as last measured, in pixels. pictureBox1_MouseDown's hit test and
        /// the drag clamps read it, and pictureBox1_Paint and addText1_ChangeFontSize write it.
        /// </summary>
        int width = new int();
        int height = new int();
        /// <summary>
        /// True from the click that places text until OK or Cancel. While it is set, Paint draws
        /// the outlined, uncommitted text preview.
        /// </summary>
        Boolean showTextString = new Boolean();

        /// <summary>
        /// Set when a text-tool press lands inside the text box, so moves drag the text; the shape
        /// handlers also clear it.
        /// </summary>
        Boolean isDraggable = false;
        /// <summary>
        /// Font family name for text. addText1_ChangeFont replaces it with Arial when the chosen
        /// family cannot be created.
        /// </summary>
        string myFont;
        /// <summary>
        /// Style for the text preview and commit; until addText1 reports a style, the enum default
        /// (Regular) applies.
        /// </summary>
        FontStyle fontStyle;

        /// <summary>
        /// Merged picture (background, then overlay) built by save, copy and upload. The imgur
        /// thread reads it after the form has closed, and FormClosed leaves it alone.
        /// </summary>
        Image uploadImage;

        /// <summary>
        /// Chooses how pen strokes are drawn. When true, dots go onto the overlay with SourceCopy
        /// and are recorded as HighlightEllipse; otherwise they are burned into BackgroundImage as
        /// FillEllipse.
        /// </summary>
        Boolean highlighter = false;
        /// <summary>
        /// Number of frames in gifList; it divides timeElapsed and wraps playback.
        /// </summary>
        int frameCount;
        /// <summary>
        /// Set by refreshTimer and cleared by its consumer, so panel dragging moves at most once
        /// per tick, and in gif mode one frame is shown per tick.
        /// </summary>
        Boolean refresh = false;
        /// <summary>
        /// Bounding rectangle of all monitors in virtual screen coordinates, used to reject a saved
        /// window position that lies off the desktop.
        /// </summary>
        Rectangle totalSize;

        /// <summary>
        /// Creates the controls, sets up the pen from penOptions' current colour, and places the
        /// window. A saved location of exactly (0,0) counts as never saved, so the window is
        /// centred.
        /// </summary>
        public EditorForm()
        {
            InitializeComponent();
            this.BringToFront();
            totalSize = Rectangle.Empty;
            // Union with the starting Rectangle.Empty also takes in the origin. For example,
            // screens at (0,0,1920,1080) and (-1280,0,1280,1024) give (-1280,0,3200,1080).
            foreach (Screen screen in Screen.AllScreens)
            {
                totalSize = Rectangle.Union(totalSize, screen.Bounds);
            }
            // The brush and font are read now, so the first stroke or text preview has values
            // before any options event fires.
            penSize = 16;
            penBrush = new SolidBrush(penOptions.getColor());
            myFont = addText1.getFont();
            if (Properties.Settings.Default.editorFormLoc == new Point(0, 0))
            {
                this.CenterToScreen();
            }
            else
            {
                // A saved position outside the combined desktop (for example, after a monitor has
                // been unplugged) falls back to centring, so the window does not open off-screen.
                // The right and bottom limits are the union's Right and Bottom.
                if (Properties.Settings.Default.editorFormLoc.X < totalSize.X)
                {
                    this.CenterToScreen();
                }
                else if (Properties.Settings.Default.editorFormLoc.X > totalSize.Right)
                {
                    this.CenterToScreen();
                }
                else if (Properties.Settings.Default.editorFormLoc.Y < totalSize.Y)
                {
                    this.CenterToScreen();
                }
                else if (Properties.Settings.Default.editorFormLoc.Y > totalSize.Bottom)
                {
                    this.CenterToScreen();
                }
                else
                {
                    this.Location = Properties.Settings.Default.editorFormLoc;
                }
            }
            // Moves panel3 from panel1 onto the form, so it floats above the picture instead of
            // scrolling with it. Its Location is then in form coordinates, which is why the drag
            // clamps use panel1.Top as the lowest allowed Y.
            panel3.Parent = this;
        }

        /// <summary>
        /// Must be called once, right after construction and before the form is used, with at least
        /// one bitmap. It stores the mode in type, which every later handler reads. Only "image"
        /// and "gif" are handled; any other value leaves the picture box empty and the timers
        /// stopped.
        /// </summary>
        public void setImage(List<Bitmap> bitmapList, string imageType, long timeElapsed)
        {
            this.type = imageType;
            if (imageType == "image")
            {
                // screenGrab keeps its own bitmap of the same size, so later edits touch neither
                // it nor the caller's bitmap.
                screenGrab = new Bitmap(bitmapList[0], bitmapList[0].Width, bitmapList[0].Height);
                // Base of stage 0, kept apart from screenGrab because undoAction can dispose it.
                croppedImages.Add(new Bitmap(screenGrab));
                // A new bitmap of this form is 32-bit ARGB and fully transparent, so the overlay
                // shows nothing until highlighter strokes land on it.
                pictureBox1.Image = new Bitmap(bitmapList[0].Width, bitmapList[0].Height);
                // The working layer gets a third copy, so burning edits into it leaves both
                // screenGrab and croppedImages[0] unchanged.
                pictureBox1.BackgroundImage = new Bitmap(bitmapList[0], bitmapList[0].Width, bitmapList[0].Height);
                previewTimer.Tick += (s, e) =>
                {
                    pictureBox1.Invalidate();
                };
                previewTimer.Interval = 17;//60 FPS

                // In image mode the tick only raises refresh; the options panel drag handlers
                // consume the flag, so panel3 moves at most once per tick.
                refreshTimer.Tick += (s, e) => 
                {
                    refresh = true;
                    // Does not start previewTimer; mouse and tool handlers switch it on as needed.
                };
                refreshTimer.Interval = 17;//60 FPS

                // This timer runs for the life of the form; previewTimer stays off until a tool
                // needs it.
                refreshTimer.Enabled = true;
                // Stage 0's action list is added here, paired with croppedImages[0].
                masterList.Add(list);
            }

            if (imageType == "gif")
            {
                // Kept because save and upload both need it to compute each frame's delay.
                this.timeElapsed = timeElapsed;
                Console.Out.WriteLine("Time Elapsed: " + this.timeElapsed);
                gifList.AddRange(bitmapList);
                frameCount = gifList.Count;
                Console.Out.WriteLine("Frame Count: " + frameCount);
                // The first frame shows at once; later frames are advanced by pictureBox1_Paint on
                // each tick.
                pictureBox1.Image = gifList[0];
                // Frames have no layers or edit history, so every editing tool and the whole Edit
                // menu are switched off.
                btnCrop.Enabled = false;
                addShape.Enabled = false;
                checkBoxAddText.Enabled = false;
                checkBoxDraw.Enabled = false;
                menuStripResetAll.Enabled = false;
                menuStripUndo.Enabled = false;
                menuStripCopy.Enabled = false;
                menuStripEdit.Enabled = false;
                

                // Paint consumes refresh, so exactly one frame advances per tick, whatever other
                // repaints happen in between.
                refreshTimer.Tick += (s, e) =>
                {
                    refresh = true;
                    pictureBox1.Invalidate();
                };
                // Frame interval in ms: for example, 3000 ms over 30 frames gives 100, and 1000
                // over 30 truncates to 33. timeElapsed must be at least frameCount, since
                // Timer.Interval rejects a value below 1.
                refreshTimer.Interval = Convert.ToInt32(this.timeElapsed / frameCount);

                refreshTimer.Enabled = true;
            }

        }

        /// <summary>
        /// In image mode this merges both layers, writes them in the format picked in the dialog,
        /// and closes the editor. In gif mode it encodes gifList to the chosen file and the editor
        /// stays open. Cancelling the dialog changes nothing.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (type == "image")
            {
                // this function will save as a png by default.
                uploadImage = new Bitmap(pictureBox1.Image.Width, pictureBox1.Image.Height);
                // The background is drawn before the overlay so highlighter strokes end up on top;
                // the merged bitmap is sized from the overlay, which always matches the
                // background.
                using (g = Graphics.FromImage(uploadImage))
                {
                    g.DrawImage(pictureBox1.BackgroundImage, 0, 0);
                    g.DrawImage(pictureBox1.Image, 0, 0);
                }
                using (var saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.DefaultExt = "png";
                    saveFileDialog.Filter = "PNG Image|*.png|JPEG Image|*.jpeg;*.jpg|Bitmap Image|*.bmp";
                    // The suggested name comes from the current local time: month, day, four-digit
                    // year, an underscore, then hours on a 24-hour clock, minutes and seconds.
                    saveFileDialog.FileName = "ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss");
                    var result = saveFileDialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // The encoder is chosen from the extension, so picking .jpg in the
                        // dialog writes a JPEG.
                        string ext = Path.GetExtension(saveFileDialog.FileName).ToLower();
                        uploadImage.Save(saveFileDialog.FileName, ext == ".bmp" ? ImageFormat.Bmp : ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ImageFormat.Png);
                        // Collects, waits for pending finalizers, then collects again, so that
                        // objects released by those finalizers are reclaimed as well.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                        // Closing runs EditorForm_FormClosed, which disposes the layers and the
                        // timers.
                        this.Close();
                    }
                }
            }
            if (type == "gif")
            {
                using (var saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.DefaultExt = "gif";
                    saveFileDialog.Filter = "Gif Image|*.gif";

                    saveFileDialog.FileName = "ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss");
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // All frames are encoded into memory and the file is written in one call
                        // afterwards, so an exception while encoding leaves no file on disk.
                        using (var stream = new MemoryStream())
                        using (var gifEncoder = new GifEncoder(stream, gifList[0].Width, gifList[0].Height))
                        {
                            foreach (Bitmap x in gifList)
                            {
                                // The encoder receives a copy of each frame, so the bitmaps in
                                // gifList that playback is still showing are not passed to it.
                                var z = new Bitmap(x);
                                // Each frame gets the same delay, computed in double: 5000 ms over
                                // 40 frames gives 125 ms, and 1000 over 30 gives 33.33 ms rather
                                // than a truncated 33.
                                gifEncoder.AddFrame(z, 0, 0, TimeSpan.FromMilliseconds((double)timeElapsed / frameCount));
                            }
                            // The encoder is disposed before the stream is read, so anything it
                            // writes on disposal is already in the bytes; the using statement
                            // disposes it again at the end of the block.
                            gifEncoder.Dispose();
                            stream.Position = 0;
                            File.WriteAllBytes(saveFileDialog.FileName, stream.ToArray());
                        }
                        uploadImage = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                    }
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Discards every edit and crop. Both layers are rebuilt at the capture's size from
        /// screenGrab, and history returns to one empty stage paired with one base copy.
        /// </summary>
        private void resetAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The old bitmap is disposed before a new one is assigned, because the picture box
            // does not dispose a bitmap it stops showing.
            pictureBox1.Image.Dispose();
            pictureBox1.Image = null;
            pictureBox1.Image = new Bitmap(screenGrab.Width, screenGrab.Height);
            pictureBox1.BackgroundImage.Dispose();
            pictureBox1.BackgroundImage = null;
            pictureBox1.BackgroundImage = new Bitmap(screenGrab, screenGrab.Width, screenGrab.Height);
            list = new List<List<IDrawObject>>();
            subList = new List<IDrawObject>();
            // The fresh history holds the new list as stage 0, so list, masterList and
            // croppedImages stay aligned.
            masterList = new List<List<List<IDrawObject>>>();
            masterList.Add(list);
            croppedImages = null;
            croppedImages = new List<Bitmap>();
            // A copy of the original capture becomes stage 0, as undo disposes stage bases.
            croppedImages.Add(new Bitmap(screenGrab));
            pictureBox1.Invalidate();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Works like saveToolStripMenuItem_Click step for step, so a change to one save path needs
        /// the same change in the other.
        /// </summary>
        private void btnSaveAS_Click(object sender, EventArgs e)
        {
            if (type == "image")
            {
                // this function will save as a png by default.
                uploadImage = new Bitmap(pictureBox1.Image.Width, pictureBox1.Image.Height);
                using (g = Graphics.FromImage(uploadImage))
                {
                    g.DrawImage(pictureBox1.BackgroundImage, 0, 0);
                    g.DrawImage(pictureBox1.Image, 0, 0);
                }
                using (var saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.DefaultExt = "png";
                    saveFileDialog.Filter = "PNG Image|*.png|JPEG Image|*.jpeg;*.jpg|Bitmap Image|*.bmp";
                    saveFileDialog.FileName = "ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss");
                    var result = saveFileDialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // The extension is lowercased first, so ".JPG" writes a JPEG. Any other
                        // extension, or none, writes a PNG.
                        string ext = Path.GetExtension(saveFileDialog.FileName).ToLower();
                        uploadImage.Save(saveFileDialog.FileName, ext == ".bmp" ? ImageFormat.Bmp : ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ImageFormat.Png);
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                        // After a successful still save the editor closes, which disposes its
                        // bitmaps; after a GIF save it stays open.
                        this.Close();
                    }
                }
            }
            if (type == "gif")
            {
                using (var saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.DefaultExt = "gif";
                    saveFileDialog.Filter = "Gif Image|*.gif";

                    saveFileDialog.FileName = "ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss");
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using (var stream = new MemoryStream())
                        using (var gifEncoder = new GifEncoder(stream, gifList[0].Width, gifList[0].Height))
                        {
                            foreach (Bitmap x in gifList)
                            {
                                var z = new Bitmap(x);
                                // The delay per frame is the same timeElapsed / frameCount value
                                // that the playback timer uses, kept in double precision.
                                gifEncoder.AddFrame(z, 0, 0, TimeSpan.FromMilliseconds((double)timeElapsed / frameCount));
                            }
                            gifEncoder.Dispose();
                            stream.Position = 0;
                            File.WriteAllBytes(saveFileDialog.FileName, stream.ToArray());
                        }
                        uploadImage = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                    }
                }
            }
        }

        /// <summary>
        /// Draws a 4-pixel black frame around the button bar, but only while its border style is
        /// FixedSingle.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            if (panel2.BorderStyle == BorderStyle.FixedSingle)
            {
                int border = 1;
                // Integer division makes pos 0, so the rectangle starts at the client origin. For
                // a 1195 by 42 client area it is 1194 by 41, and the wide pen is centred on that
                // outline.
                int pos = border / 3;
                using (Pen pen = new Pen(Color.Black, 4))
                {
                    e.Graphics.DrawRectangle(pen, new Rectangle(pos, pos, panel2.ClientSize.Width - border, panel2.ClientSize.Height - border));
                }
            }
        }

        /// <summary>
        /// Repaints the whole bar on resize; otherwise only newly exposed strips would repaint and
        /// the old frame line would stay inside the bar.
        /// </summary>
        private void panel2_SizeChanged(object sender, EventArgs e)
        {
            panel2.Invalidate();
        }

        /// <summary>
        /// With the left button, starts whatever the checked tool does. With the right button, it
        /// cancels a pen stroke, a shape drag or a crop that is in progress. Each block tests its
        /// own tool, so only the checked tool's block acts.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // this comes before subsequent drawing functions
            if (e.Button == MouseButtons.Left)
            {
                if (checkBoxDraw.Checked)
                {
                    isMouseDown = true;
                    // for highlighter
                    if (highlighter)
                    {
                        // The highlighter dot goes onto the overlay with SourceCopy, which writes
                        // the brush's pixels, alpha included, in place of what is there.
                        // Overlapping dots therefore keep one even transparency instead of
                        // darkening where they overlap.
                        using (g = Graphics.FromImage(pictureBox1.Image))
                        {
                            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            // The first dot is placed on the press itself, so a click without
                            // movement still leaves a mark. penSize / 2 is integer division before
                            // the cast: a size of 16 offsets by 8, a size of 5 by 2.
                            subList.Add(new HighlightEllipse(penBrush, e.Location.X - (float)(penSize / 2), e.Location.Y - (float)(penSize / 2), penSize, penSize));
                            g.FillEllipse(penBrush, e.Location.X - (float)(penSize / 2), e.Location.Y - (float)(penSize / 2), penSize, penSize);
                        }
                    }
                    else
                    {
                        // An ordinary pen dot is burned straight into the working layer.
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            subList.Add(new FillEllipse(penBrush, e.Location.X - (float)(penSize / 2), e.Location.Y - (float)(penSize / 2), penSize, penSize));
                            g.FillEllipse(penBrush, e.Location.X - (float)(penSize / 2), e.Location.Y - (float)(penSize / 2), penSize, penSize);
                        }
                    }
                    // Set here so that the first mouse move draws a line from the press point.
                    oldPoint = e.Location;
                }

                // for adding text
                if (checkBoxAddText.Checked)
                {
                    // The first click with the text tool opens its panel, anchors the text at the
                    // click and turns on the preview. Later clicks keep the anchor and only test
                    // whether a drag starts.
                    if (!addText1.Visible)
                    {
                        addText1.Show();
                        // panel3 hosts several option panels, so it is resized to the text panel
                        // each time that panel opens.
                        panel3.Height = addText1.Height;
                        panel3.Width = addText1.Width;
                        panel3.Show();
                        panel3.BringToFront();
                        pictureBox1.Invalidate();
                        showTextString = true;
                        xText = e.Location.X;
                        yText = e.Location.Y;
                        pictureBox1.Cursor = Cursors.Default;
                    }

                    isMouseDown = true;

                    // Hit test against the text box as last painted: x from xText to xText +
                    // width, y within half the height of yText. With xText 100, yText 50, width 80
                    // and height 20, the box spans 100 to 180 by 40 to 60.
                    if (e.X >= xText && e.X <= (xText + width) && (e.Y >= (yText - height / 2) && e.Y <= (yText + height / 2)))
                    {
                        textChoosingPointX = e.X;
                        textChoosingPointY = e.Y;
                        isDraggable = true;
                    }
                    else
                    {
                        // A press outside the box clears the drag reference, so the following
                        // moves leave the text where it is.
                        textChoosingPointX = 0;
                        textChoosingPointY = 0;
                        isDraggable = false;
                    }
                }

                if (addShape.Checked)
                {
                    isMouseDown = true;
                    // Records the start of the shape drag; the end point follows the mouse in
                    // MouseMove.
                    xText = e.Location.X;
                    yText = e.Location.Y;
                }

                if (btnCrop.Checked)
                {
                    crop = true;
                    // Start and end are both set to the press point, so the crop rectangle stays
                    // empty until the mouse moves.
                    xText = textChoosingPointX = e.Location.X;
                    yText = textChoosingPointY = e.Location.Y;
                }
            }

            // A right press while the left button is still held; e.Button is a flags value, so it
            // is tested with a mask.
            if ((e.Button & MouseButtons.Right) != 0 && isMouseDown)
            {
                if (checkBoxDraw.Checked)
                {
                    // The partial stroke is committed as an action and undoAction removes it at
                    // once. The layers are then rebuilt from the stage base without it, which also
                    // erases the dots already drawn.
                    isMouseDown = false;
                    oldPoint = e.Location;
                    masterList[masterList.Count - 1].Add(subList);
                    subList = new List<IDrawObject>();
                    undoAction();
                    isMouseDown = false;
                    drawShape = false;
                }
                if (addShape.Checked)
                {
                    if (drawShape)
                    {
                        // Cancels the shape: the preview is dropped, and because drawShape and
                        // isMouseDown are cleared, the later MouseUp commits nothing.
                        subList = new List<IDrawObject>();
                        previewTimer.Enabled = false;
                        isDraggable = false;
                        pictureBox1.Invalidate();
                        isMouseDown = false;
                        drawShape = false;
                    }
                }
            }
            if ((e.Button & MouseButtons.Right) != 0)
            {
                // A right click cancels a crop drag even without isMouseDown, because the crop
                // tool never sets that flag. MouseUp then skips the crop because crop is false.
                if (crop)
                {
                    if (btnCrop.Checked)
                    {
                        pictureBox1.Invalidate();
                        crop = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every move over the picture box. It continues the checked tool's drag, keeps the
        /// preview timer running where a preview must follow the mouse, and finally stores the
        /// position and the current font settings that Paint uses.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            graphicNearMouse = true;

            if (checkBoxDraw.Checked)
            {
                // With the pen tool, the timer runs even without a press, so the preview dot
                // follows the cursor.
                previewTimer.Enabled = true;
                if(isMouseDown)
                {
                    
                    // The layer and compositing choice matches pictureBox1_MouseDown, so the dots
                    // of one stroke all land on the same bitmap.
                    if (highlighter)
                    {
                        using (g = Graphics.FromImage(pictureBox1.Image))
                        {
                            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            if (oldPoint != Point.Empty)
                            {
                                // DrawLine draws through the field g opened by the using block
                                // above; it must not be called outside such a block.
                                DrawLine(oldPoint, e.Location);
                            }
                            oldPoint = e.Location;
                        }
                    }
                    else
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            if (oldPoint != Point.Empty)
                            {
                                DrawLine(oldPoint, e.Location);
                            }
                            oldPoint = e.Location;
                        }
                    }
                }
            }


            if (checkBoxAddText.Checked)
            {
                if (isDraggable && isMouseDown)
                {
                    previewTimer.Enabled = true;
                    // Moves the text by the change since the last move, then clamps it. With width
                    // 60, xText stays in [-50, pictureBox1.Width - 10], so at least a sixth of the
                    // box (10 px) stays over the picture.
                    xText = Math.Min(Math.Max(xText + (e.X - textChoosingPointX), 0 - width + (width/6)), pictureBox1.Width - (width / 6));
                    // With height 20, yText stays in [-2, pictureBox1.Height + 2], so the text's
                    // centre line can go only a tenth of the height past either edge.
                    yText = Math.Min(Math.Max(yText + (e.Y - textChoosingPointY), 0 - (height / 10)), pictureBox1.Height + (height / 10));
                    // The reference is updated so the next move adds only its own change.
                    textChoosingPointX = e.X;
                    textChoosingPointY = e.Y;
                    pictureBox1.Cursor = Cursors.SizeAll;
                }
                else
                {
                    // While the panel is open the cursor is the default arrow; when it is closed,
                    // the I-beam cursor shows that a click will place text.
                    if (addText1.Visible) { pictureBox1.Cursor = Cursors.Default; }
                    else
                    {
                        using (MemoryStream ms = new MemoryStream(Properties.Resources.myIBeam))
                        {
                            pictureBox1.Cursor = new Cursor(ms);
                        }
                    }
                    
                }
            }

            if (addShape.Checked)
            {
                if (isMouseDown)
                {
                    // drawShape is raised on the first move with the button held, and the end
                    // point follows the mouse.
                    drawShape = true;
                    previewTimer.Enabled = true;
                    textChoosingPointX = e.X;
                    textChoosingPointY = e.Y;
                }
            }

            if (btnCrop.Checked)
            {
                if (crop)
                {
                    // The crop rectangle's end follows the mouse, and the timer keeps the overlay
                    // repainting.
                    previewTimer.Enabled = true;
                    textChoosingPointX = e.X;
                    textChoosingPointY = e.Y;
                }
            }

            // Font size and brush are pulled from the text panel on every move, so the preview has
            // them even before any change event arrives.
            fontSize = addText1.getFontSize();
            fontBrush = addText1.getBrush();
            // Last position for the pen preview dot, stored whatever tool is active.
            x = e.X;
            y = e.Y;
        }

        /// <summary>
        /// Ends the checked tool's drag. It commits the pen stroke, stops a text drag, burns in and
        /// records the shape, or applies the crop. At the end isMouseDown and drawShape are cleared
        /// for every tool.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {

            if (checkBoxDraw.Checked)
            {
                if (isMouseDown)
                {
                    isMouseDown = false;
                    oldPoint = e.Location;
                    // The whole stroke becomes one action in the current stage, so one undo
                    // removes it entirely.
                    masterList[masterList.Count - 1].Add(subList);
                    subList = new List<IDrawObject>();
                }
            }
            if (checkBoxAddText.Checked)
            {
                // Only the drag ends here; the text stays uncommitted until OK.
                previewTimer.Enabled = false;
                isMouseDown = false;
                isDraggable = false;
                pictureBox1.Invalidate();
            }

            if (addShape.Checked)
            {
                if (drawShape)
                {
                    // Normalises the drag into a rectangle with a positive size: from (50,80) to
                    // (20,30) gives X 20, Y 30, width 30 and height 50.
                    Rectangle pointData = new Rectangle(Math.Min(xText,textChoosingPointX), Math.Min(yText,textChoosingPointY), Math.Abs(textChoosingPointX - xText), Math.Abs(textChoosingPointY - yText));
                    // Each branch below matches one shape name and fill. It draws onto
                    // BackgroundImage and records equal draw objects in subList, so undoAction can
                    // replay them; the same geometry appears in pictureBox1_Paint's preview and
                    // must stay equal. If no branch matches, an empty action is still committed.
                    if(addShapes1.getShape() == "rectangle" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            // The fill comes before the outline, so the outline is drawn over the
                            // fill's edge.
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillRectangle(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            g.FillRectangle(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawRectangle(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            g.DrawRectangle(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);
                        }
                        
                    }
                    if (addShapes1.getShape() == "rectangle" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawRectangle(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            g.DrawRectangle(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);
                        }
                    }
                    if (addShapes1.getShape() == "righttriangle" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // Right triangle with its right angle at the bottom-left. For the
                            // rectangle (10,20,40,30) the points are (10,50), (50,50) and (10,20).
                            subList.Add(new FillPolygon(brush, 
                                    new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)}));
                            g.FillPolygon(brush,
                                    new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)});

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                    new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)}));
                            g.DrawPolygon(pen,
                                    new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)});
                        }

                    }
                    if (addShapes1.getShape() == "righttriangle" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                    new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)}));
                            g.DrawPolygon(pen,
                                    new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)});
                        }
                    }
                    // Triangle with its apex at the top centre. For (10,20,40,30) the points are
                    // (10,50), (50,50) and (30,20); Width/2 truncates, so an odd width of 41 puts
                    // the apex 20 px in.
                    if (addShapes1.getShape() == "triangle" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillPolygon(brush, 
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)}));
                            g.FillPolygon(brush, 
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)});

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen, 
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)}));
                            g.DrawPolygon(pen, 
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)});
                        }

                    }
                    if (addShapes1.getShape() == "triangle" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen, 
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)}));
                            g.DrawPolygon(pen, 
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)});
                        }
                    }
                    if (addShapes1.getShape() == "circle" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillEllipse(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            g.FillEllipse(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawEllipse(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            g.DrawEllipse(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);
                        }
                    }
                    if (addShapes1.getShape() == "circle" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawEllipse(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            g.DrawEllipse(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);
                        }
                    }
                    // The line uses the raw start and end points rather than the normalised
                    // rectangle, so it keeps the drag direction. It tests only the shape name, so
                    // it runs whatever fill is selected.
                    if (addShapes1.getShape() == "line")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawLine(pen, xText, yText, textChoosingPointX, textChoosingPointY));
                            g.DrawLine(pen, xText, yText, textChoosingPointX, textChoosingPointY);
                        }
                    }
                    if (addShapes1.getShape() == "roundedrectangle" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // One object is recorded and an equal one is built to draw now; the
                            // value 25 is passed the same way in the recorded object and in the
                            // Paint preview.
                            subList.Add(new FillRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, addShapes1.getColor2()));
                            (new FillRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, addShapes1.getColor2())).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, pen));
                            (new DrawRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, pen)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "roundedrectangle" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, pen));
                            (new DrawRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, pen)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "rectanglebubble" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // The value 50 appears in the recorded object, the drawn object and
                            // the Paint preview alike; all three must stay equal.
                            subList.Add(new FillRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, addShapes1.getColor2()));
                            (new FillRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, addShapes1.getColor2())).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, pen));
                            (new DrawRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, pen)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "rectanglebubble" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, pen));
                            (new DrawRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, pen)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "diamond" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // Every polygon shape passes its own pair of numbers to FillMyPolygon
                            // and DrawMyPolygon, and the same pair appears in pictureBox1_Paint; a
                            // shape's pair must change in both places together.
                            subList.Add(new FillMyPolygon(brush, 4, 1, pointData));
                            (new FillMyPolygon(brush, 4, 1, pointData)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 4, 1, pointData));
                            (new DrawMyPolygon(pen, 4, 1, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "diamond" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 4, 1, pointData));
                            (new DrawMyPolygon(pen, 4, 1, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "4star" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillMyPolygon(brush, 4, 2, pointData));
                            (new FillMyPolygon(brush, 4, 2, pointData)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 4, 2, pointData));
                            (new DrawMyPolygon(pen, 4, 2, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "4star" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 4, 2, pointData));
                            (new DrawMyPolygon(pen, 4, 2, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "pentagon" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillMyPolygon(brush, 5, 1, pointData));
                            (new FillMyPolygon(brush, 5, 1, pointData)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 5, 1, pointData));
                            (new DrawMyPolygon(pen, 5, 1, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "pentagon" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 5, 1, pointData));
                            (new DrawMyPolygon(pen, 5, 1, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "5star" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillMyPolygon(brush, 5, 2, pointData));
                            (new FillMyPolygon(brush, 5, 2, pointData)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 5, 2, pointData));
                            (new DrawMyPolygon(pen, 5, 2, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "5star" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 5, 2, pointData));
                            (new DrawMyPolygon(pen, 5, 2, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "hexagon" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillMyPolygon(brush, 6, 1, pointData));
                            (new FillMyPolygon(brush, 6, 1, pointData)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 6, 1, pointData));
                            (new DrawMyPolygon(pen, 6, 1, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "hexagon" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 6, 1, pointData));
                            (new DrawMyPolygon(pen, 6, 1, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "6star" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillMyPolygon(brush, 6, 2, pointData));
                            (new FillMyPolygon(brush, 6, 2, pointData)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 6, 2, pointData));
                            (new DrawMyPolygon(pen, 6, 2, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "6star" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawMyPolygon(pen, 6, 2, pointData));
                            (new DrawMyPolygon(pen, 6, 2, pointData)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "arrowright" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());

                            // Right arrow: a shaft of half the width, a quarter of the height in
                            // from top and bottom, and a head filling the right half. For
                            // (0,0,100,40) the points are (0,10), (0,30), (50,30), (50,40),
                            // (100,20), (50,0) and (50,10).
                            subList.Add(new FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                       }));
                            g.FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                       });

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                       });


                        }
                    }
                    if (addShapes1.getShape() == "arrowright" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                       });
                        }
                    }
                    if (addShapes1.getShape() == "arrowleft" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // Left arrow, the mirror of the right one. For (0,0,100,40) the points
                            // are (0,20), (50,40), (50,30), (100,30), (100,10), (50,10) and
                            // (50,0).
                            subList.Add(new FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       }));
                            g.FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       });

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       });


                        }
                    }
                    if (addShapes1.getShape() == "arrowleft" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       });
                        }
                    }
                    if (addShapes1.getShape() == "arrowup" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // Up arrow with its head in the top half. For (0,0,40,100) the points
                            // are (0,50), (10,50), (10,100), (30,100), (30,50), (40,50) and
                            // (20,0); 3*(Width/4) truncates before multiplying, so a width of 42
                            // gives 30, not 31.
                            subList.Add(new FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       }));
                            g.FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       });

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       });


                        }
                    }
                    if (addShapes1.getShape() == "arrowup" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                       });
                        }
                    }
                    if (addShapes1.getShape() == "arrowdown" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // Down arrow with its head in the bottom half. For (0,0,40,100) the
                            // points are (0,50), (20,100), (40,50), (30,50), (30,0), (10,0) and
                            // (10,50).
                            subList.Add(new FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                       }));
                            g.FillPolygon(brush,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                       });

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                       });


                        }
                    }
                    if (addShapes1.getShape() == "arrowdown" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                       }));
                            g.DrawPolygon(pen,
                                       new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                       });
                        }
                    }
                    // The bubble is drawn only when both sides exceed 1 px; a smaller drag draws
                    // nothing but still commits an empty action. The Paint preview uses the same
                    // guard.
                    if (addShapes1.getShape() == "circlebubble" && addShapes1.getFill() == "Solid Color" && pointData.Height > 1 && pointData.Width > 1)
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillEllipseBubble(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new FillEllipseBubble(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawEllipseBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new DrawEllipseBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "circlebubble" && addShapes1.getFill() == "No Fill" && pointData.Height > 1 && pointData.Width > 1)
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawEllipseBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new DrawEllipseBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "heart" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            // The heart and think bubble shapes are recorded with the same
                            // position and size that is drawn now and in the Paint preview.
                            subList.Add(new FillHeart(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new FillHeart(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawHeart(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new DrawHeart(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "heart" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawHeart(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new DrawHeart(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "thinkbubble" && addShapes1.getFill() == "Solid Color")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            subList.Add(new FillThinkBubble(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new FillThinkBubble(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawThinkBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new DrawThinkBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);
                        }
                    }
                    if (addShapes1.getShape() == "thinkbubble" && addShapes1.getFill() == "No Fill")
                    {
                        using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                        {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            subList.Add(new DrawThinkBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height));
                            (new DrawThinkBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(g);
                        }
                    }
                    
                    // The shape becomes one undo step. The timer stops, and the repaint removes
                    // the preview, since the burned-in copy now shows instead.
                    masterList[masterList.Count - 1].Add(subList);
                    subList = new List<IDrawObject>();
                    previewTimer.Enabled = false;
                    isDraggable = false;
                    pictureBox1.Invalidate();
                }
            }

            // Applies the crop only when a crop drag is still live; a right click has cleared
            // crop.
            if (btnCrop.Checked && crop)
            {
                previewTimer.Enabled = false;
                crop = false;
                Rectangle rect = new Rectangle(Math.Min(xText, textChoosingPointX), Math.Min(yText, textChoosingPointY), Math.Abs(textChoosingPointX - xText), Math.Abs(textChoosingPointY - yText));
                // The selection is clipped to the picture. For an 800 by 600 image, a drag from
                // (700,500) to (900,650) gives (700,500,200,150), clipped to (700,500,100,100).
                rect.Intersect(new Rectangle(0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height));
                pictureBox1.Invalidate();//so the frame doesn't get printed later
                // Update paints at once, so the dark overlay is gone from the screen before the
                // pixels are copied; a repaint left queued would put the overlay into the crop.
                pictureBox1.Update();
                // A click without a drag gives an empty rectangle, so nothing changes and no stage
                // is added.
                if (rect.Width > 0 && rect.Height > 0)
                {
                    Bitmap tempImage = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);
                    using (g = Graphics.FromImage(tempImage))
                    {
                        // The pixels are copied from the screen at the picture box's screen
                        // position plus the selection's offset, so the crop holds both layers
                        // merged exactly as displayed.
                        g.CopyFromScreen(pictureBox1.PointToScreen(Point.Empty).X + rect.X, pictureBox1.PointToScreen(Point.Empty).Y + rect.Y, 0, 0, new Size(rect.Width, rect.Height), CopyPixelOperation.SourceCopy);
                    }
                    // The new stage's base is kept as its own bitmap, apart from the layer that
                    // later edits will change.
                    croppedImages.Add(new Bitmap(tempImage));
                    pictureBox1.Image.Dispose();
                    // The overlay is replaced by an empty one, since any highlighter strokes are
                    // now part of the copied base.
                    pictureBox1.Image = new Bitmap(tempImage.Width, tempImage.Height);//clears the image in the pictureBox
                    pictureBox1.BackgroundImage.Dispose();
                    pictureBox1.BackgroundImage = new Bitmap(tempImage);
                    tempImage.Dispose();
                    pictureBox1.Invalidate();
                    // A new empty stage is paired with the new base; undo on an empty stage steps
                    // back to the previous crop.
                    subList = new List<IDrawObject>();
                    list = new List<List<IDrawObject>>();
                    masterList.Add(list);
                }
            }

            isMouseDown = false;
            drawShape = false;
        }

        /// <summary>
        /// Fills the gap between two mouse samples with pen dots one pixel apart and records each
        /// dot in subList. Example: from (0,0) to (3,4) the length is 5 and the steps are 0.6 and
        /// 0.8, so six dots are placed for i = 0 to 5, the last one on (3,4).
        /// </summary>
        private void DrawLine(Point from, Point to)
        {
            int xDifference = to.X - from.X;
            int yDifference = to.Y - from.Y;
            double lineArea = Math.Sqrt(xDifference * xDifference + yDifference * yDifference);
            // Equal points draw nothing, which also avoids dividing by a zero length.
            if (lineArea == 0) return;

            double xFactor = xDifference / lineArea;// the change required from point to point
            double yFactor = yDifference / lineArea;

            // draw a line (a bunch of small filled circles)
            for (int i = 0; i <= lineArea; i++)
            {
                // Positions stay in double precision and are cast to float when drawn; penSize / 2
                // is integer division, the same offset used elsewhere.
                double x = from.X + xFactor * i;
                double y = from.Y + yFactor * i;
                // Highlighter dots are recorded as HighlightEllipse so that undoAction replays
                // them onto the overlay rather than the background.
                if (highlighter)
                {
                    subList.Add(new HighlightEllipse(penBrush, (float)x - penSize / 2, (float)y - penSize / 2, penSize, penSize));
                    g.FillEllipse(penBrush, (float)x - penSize / 2, (float)y - penSize / 2, penSize, penSize);
                }
                else
                {
                    subList.Add(new FillEllipse(penBrush, (float)x - penSize / 2, (float)y - penSize / 2, penSize, penSize));
                    g.FillEllipse(penBrush, (float)x - penSize / 2, (float)y - penSize / 2, penSize, penSize);
                }
            }
        }

        /// <summary>
        /// Runs both when the text tool is picked and when it is left. Picking it sets the I-beam
        /// cursor and hides the other panels; panel3 stays hidden until a click places text.
        /// Leaving it restores the arrow cursor and stops the preview timer.
        /// </summary>
        private void checkBoxAddText_CheckedChanged(object sender, EventArgs e)
        {
            pictureBox1.Invalidate();
            if (checkBoxAddText.Checked)
            {
                using (MemoryStream ms = new MemoryStream(Properties.Resources.myIBeam))
                {
                    pictureBox1.Cursor = new Cursor(ms);
                }
                panel3.Hide();
                addShapes1.Hide();
                penOptions.Hide();
            }
            else
            {
                pictureBox1.Cursor = Cursors.Default;
                penOptions.Hide();
                panel3.Hide();
                previewTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Picking the shape tool shows the shape panel at once, sized into panel3 and brought in
        /// front of the picture; leaving it hides the panel and stops the preview.
        /// </summary>
        private void addShape_CheckedChanged(object sender, EventArgs e)
        {
            pictureBox1.Invalidate();
            if (addShape.Checked)
            {
                using (MemoryStream ms = new MemoryStream(Properties.Resources.shape))
                {
                    pictureBox1.Cursor = new Cursor(ms);
                }
                addShapes1.Show();
                penOptions.Hide();
                addText1.Hide();
                panel3.Width = addShapes1.Width;
                panel3.Height = addShapes1.Height;
                panel3.Show();
                panel3.BringToFront();

            }
            else
            {
                pictureBox1.Cursor = Cursors.Default;
                addShapes1.Hide();
                panel3.Hide();
                previewTimer.Enabled = false;
            }
        }
        
        /// <summary>
        /// Picking the pen tool shows the pen panel in panel3; leaving it hides the panel, restores
        /// the cursor and stops the preview.
        /// </summary>
        private void checkBoxDraw_CheckedChanged(object sender, EventArgs e)
        {
            pictureBox1.Invalidate();
            if (checkBoxDraw.Checked)
            {
                using (MemoryStream ms = new MemoryStream(Properties.Resources.pen))
                {
                    pictureBox1.Cursor = new Cursor(ms);
                }
                penOptions.Show();
                addShapes1.Hide();
                addText1.Hide();
                panel3.Width = penOptions.Width;
                panel3.Height = penOptions.Height;
                panel3.Show();
                panel3.BringToFront();
                
            }
            else
            {
                penOptions.Hide();
                panel3.Hide();
                pictureBox1.Cursor = Cursors.Default;
                previewTimer.Enabled = false;
            }
        }

        /// <summary>
        /// The crop tool hides every options panel; the preview timer runs so the overlay follows
        /// the drag.
        /// </summary>
        private void btnCrop_CheckedChanged(object sender, EventArgs e)
        {
            pictureBox1.Invalidate();
            if (btnCrop.Checked)
            {
                panel3.Hide();
                addShapes1.Hide();
                penOptions.Hide();
                addText1.Hide();
                previewTimer.Enabled = true;
                using (MemoryStream ms = new MemoryStream(Properties.Resources.crop))
                {
                    pictureBox1.Cursor = new Cursor(ms);
                }

            }
            else
            {
                pictureBox1.Cursor = Cursors.Default;
                previewTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the window position, which the constructor restores next time, then releases the
        /// bitmaps for the current mode, the timers, the option panels and the tool button images,
        /// and forces a garbage collection.
        /// </summary>
        private void EditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Properties.Settings.Default.editorFormLoc = this.Location;
            Properties.Settings.Default.Save();
            if (this.type == "image")
            {
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
                pictureBox1.BackgroundImage.Dispose();
                pictureBox1.BackgroundImage = null;
                screenGrab.Dispose();
                croppedImages = null;
            }
            if (this.type == "gif")
            {
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
                gifList = null;
            }
            // The timers are disposed so no tick fires against a form whose bitmaps are gone.
            previewTimer.Dispose();
            refreshTimer.Dispose();
            addText1.Dispose();
            addShapes1.Dispose();
            penOptions.Dispose();
            penOptions = null;
            addShapes1 = null;
            addText1 = null;
            list = null;
            subList = null;
            masterList = null;
            g = null;
            // The tool buttons' images, loaded from resources in InitializeComponent, are released
            // here.
            btnCrop.Image.Dispose();
            addShape.Image.Dispose();
            checkBoxAddText.Image.Dispose();
            checkBoxDraw.Image.Dispose();
            base.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Paints previews on top of the picture box's own layers and changes no bitmap. It also
        /// runs gif playback, and its text block writes width and height, which the MouseDown hit
        /// test and the drag clamps read.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (this.type == "gif")
            {
                if (refresh == true)
                {
                    refresh = false;
                    // Wraps playback: with 3 frames it shows 0, 1, 2, then 0 again. An index of 0
                    // also goes through the reset, which leaves it at 0.
                    if (currentFrame >= frameCount || currentFrame < 1)
                    {
                        currentFrame = 0;
                    }
                    pictureBox1.Image = gifList[currentFrame];
                    currentFrame++;
                }
            }

            if (checkBoxDraw.Checked)
            {
                if (graphicNearMouse)
                {
                    // SourceOver blends the translucent highlighter dot over the picture, so the
                    // preview looks as the stroke will.
                    e.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                    e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;
                    // The dot is centred on the last mouse position: with penSize 16 it is drawn
                    // from (x-8, y-8) and is 16 px wide.
                    e.Graphics.FillEllipse(penBrush, x - penSize / 2, y - penSize / 2, penSize, penSize);
                }
            }

            if (checkBoxAddText.Checked)
            {
                if (showTextString)
                {
                    Pen boxPen = new Pen(Color.LightBlue, 0.5F);
                    Font previewFont = new Font(myFont, fontSize, fontStyle);
                    SizeF siz = e.Graphics.MeasureString(textString, previewFont);
                    // An empty text still gets a box 20 wide and fontSize + 10 tall (22 for size
                    // 12), so it can be seen and clicked.
                    if(textString == "" || textString == null)
                    {
                        width = 20;
                        height = fontSize + 10;
                    }
                    else
                    {
                        // Convert.ToInt32 rounds the measured float size to the nearest integer.
                        width = Convert.ToInt32(siz.Width);
                        height = Convert.ToInt32(siz.Height);
                    }
                    // The box starts half its height above yText, so the text is centred on the
                    // anchor: yText 50 with height 20 gives a box from 40 to 60.
                    e.Graphics.DrawRectangle(boxPen, new Rectangle(xText, yText - height / 2, width, height));
                    e.Graphics.DrawString(textString, previewFont, fontBrush, xText, yText - height / 2);
                    boxPen.Dispose();
                    previewFont.Dispose();
                }
            }

            if (btnCrop.Checked)
            {
                if (crop)
                {
                    // Uses the same normalised and clipped rectangle as pictureBox1_MouseUp, so
                    // the highlighted area is what will be cropped.
                    Rectangle rect = new Rectangle(Math.Min(xText, textChoosingPointX), Math.Min(yText, textChoosingPointY), Math.Abs(textChoosingPointX - xText), Math.Abs(textChoosingPointY - yText));
                    rect.Intersect(new Rectangle(0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height));
                    Brush overlayBrush = new SolidBrush(Color.FromArgb(200, 0, 0, 0));
                    // Four dark bands with alpha 200 cover everything outside the selection: a
                    // left strip of full height, a top strip above it, a right strip of full
                    // height and a bottom strip below it.
                    e.Graphics.FillRectangle(overlayBrush, 0, 0, rect.X, pictureBox1.Image.Height);
                    e.Graphics.FillRectangle(overlayBrush, rect.X, 0, rect.Width, rect.Y);
                    e.Graphics.FillRectangle(overlayBrush, rect.X + rect.Width, 0, pictureBox1.Image.Width - (rect.X + rect.Width), pictureBox1.Image.Height);
                    e.Graphics.FillRectangle(overlayBrush, rect.X, rect.Y + rect.Height, rect.Width, pictureBox1.Image.Height - rect.Y + rect.Height);
                    Brush innerOverlayBrush = new SolidBrush(Color.FromArgb(75, 255, 255, 255));
                    // A light veil with alpha 75 marks the selection itself.
                    e.Graphics.FillRectangle(innerOverlayBrush, rect.X, rect.Y, rect.Width, rect.Height);
                    overlayBrush.Dispose();
                    innerOverlayBrush.Dispose();
                }
            }

            if (addShape.Checked)
            {
                if (drawShape)
                {
                    // The preview uses the same geometry as the commit in pictureBox1_MouseUp, but
                    // it draws only on the paint surface and records nothing.
                    Rectangle pointData = new Rectangle(Math.Min(xText,textChoosingPointX), Math.Min(yText,textChoosingPointY), Math.Abs(textChoosingPointX - xText), Math.Abs(textChoosingPointY - yText));
                    if(addShapes1.getShape() == "rectangle" && addShapes1.getFill() == "Solid Color")
                    {
                            Brush brush = new SolidBrush(addShapes1.getColor2());
                            e.Graphics.FillRectangle(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height);

                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            e.Graphics.DrawRectangle(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);

                    }
                    if (addShapes1.getShape() == "rectangle" && addShapes1.getFill() == "No Fill")
                    {
                            Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                            e.Graphics.DrawRectangle(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);
                    }
                    if (addShapes1.getShape() == "righttriangle" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        e.Graphics.FillPolygon(brush,
                                new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)});

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)});

                    }
                    if (addShapes1.getShape() == "righttriangle" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                        new Point(pointData.X, pointData.Y)});
                    }
                    if (addShapes1.getShape() == "triangle" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        e.Graphics.FillPolygon(brush,
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)});

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)});

                    }
                    if (addShapes1.getShape() == "triangle" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                new Point[]{
                                    new Point(pointData.X,pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width, pointData.Y + pointData.Height),
                                    new Point(pointData.X + pointData.Width/2, pointData.Y)});
                    }
                    if (addShapes1.getShape() == "circle" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        e.Graphics.FillEllipse(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawEllipse(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);
                    }
                    if (addShapes1.getShape() == "circle" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawEllipse(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height);
                    }
                    if (addShapes1.getShape() == "circlebubble" && addShapes1.getFill() == "Solid Color" && pointData.Height > 1 && pointData.Width > 1)
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillEllipseBubble(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawEllipseBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "circlebubble" && addShapes1.getFill() == "No Fill" && pointData.Height > 1 && pointData.Width > 1)
                    {

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawEllipseBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "line")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        // The line preview runs from the press point to the current end point, as
                        // the committed line will.
                        e.Graphics.DrawLine(pen, xText, yText, textChoosingPointX, textChoosingPointY);
                    }
                    if (addShapes1.getShape() == "roundedrectangle" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, addShapes1.getColor2())).myDraw(e.Graphics);
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, pen)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "roundedrectangle" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawRoundedRectangle(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 25, pen)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "rectanglebubble" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, addShapes1.getColor2())).myDraw(e.Graphics);
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, pen)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "rectanglebubble" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawRectangleBubble(new Rectangle(pointData.X, pointData.Y, pointData.Width, pointData.Height), 50, pen)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "diamond" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillMyPolygon(brush, 4, 1, pointData)).myDraw(e.Graphics);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 4, 1, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "diamond" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 4, 1, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "4star" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillMyPolygon(brush, 4, 2, pointData)).myDraw(e.Graphics);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 4, 2, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "4star" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 4, 2, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "pentagon" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillMyPolygon(brush, 5, 1, pointData)).myDraw(e.Graphics);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 5, 1, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "pentagon" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 5, 1, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "5star" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillMyPolygon(brush, 5, 2, pointData)).myDraw(e.Graphics);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 5, 2, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "5star" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 5, 2, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "hexagon" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillMyPolygon(brush, 6, 1, pointData)).myDraw(e.Graphics);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 6, 1, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "hexagon" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 6, 1, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "6star" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillMyPolygon(brush, 6, 2, pointData)).myDraw(e.Graphics);

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 6, 2, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "6star" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawMyPolygon(pen, 6, 2, pointData)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "arrowright" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        e.Graphics.FillPolygon(brush,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                   });

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                   });

                    }
                    if (addShapes1.getShape() == "arrowright" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/4),
                                            new Point(pointData.X,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4)
                                   });
                    }
                    if (addShapes1.getShape() == "arrowleft" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        e.Graphics.FillPolygon(brush,
                                   new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height/2),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                        new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                        new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y)
                                   });

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height/2),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                        new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                        new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y)
                                   });


                    }
                    if (addShapes1.getShape() == "arrowleft" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                        new Point(pointData.X,pointData.Y + pointData.Height/2),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + 3*(pointData.Height/4)),
                                        new Point(pointData.X + pointData.Width,pointData.Y + 3*(pointData.Height/4)),
                                        new Point(pointData.X+pointData.Width,pointData.Y + pointData.Height/4),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height/4),
                                        new Point(pointData.X + pointData.Width/2,pointData.Y)
                                   });
                    }
                    if (addShapes1.getShape() == "arrowup" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        e.Graphics.FillPolygon(brush,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                   });

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                   });


                    }
                    if (addShapes1.getShape() == "arrowup" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y)
                                   });
                    }
                    if (addShapes1.getShape() == "arrowdown" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        e.Graphics.FillPolygon(brush,
                                   new Point[]{
                                                new Point(pointData.X,pointData.Y + pointData.Height/2),
                                                new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                                new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                                new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                                new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                                new Point(pointData.X + pointData.Width/4,pointData.Y),
                                                new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                   });

                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                   });


                    }
                    if (addShapes1.getShape() == "arrowdown" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        e.Graphics.DrawPolygon(pen,
                                   new Point[]{
                                            new Point(pointData.X,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + pointData.Width/2,pointData.Y + pointData.Height),
                                            new Point(pointData.X + pointData.Width,pointData.Y + pointData.Height/2),
                                            new Point(pointData.X + 3*(pointData.Width/4),pointData.Y + pointData.Height/2),
                                            new Point(pointData.X+3*(pointData.Width/4),pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y),
                                            new Point(pointData.X + pointData.Width/4,pointData.Y + pointData.Height/2)
                                   });
                    }
                    if (addShapes1.getShape() == "heart" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillHeart(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawHeart(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "heart" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawHeart(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "thinkbubble" && addShapes1.getFill() == "Solid Color")
                    {
                        Brush brush = new SolidBrush(addShapes1.getColor2());
                        (new FillThinkBubble(brush, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawThinkBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                    }
                    if (addShapes1.getShape() == "thinkbubble" && addShapes1.getFill() == "No Fill")
                    {
                        Pen pen = new Pen(addShapes1.getColor1(), addShapes1.getOutline());
                        (new DrawThinkBubble(pen, pointData.X, pointData.Y, pointData.Width, pointData.Height)).myDraw(e.Graphics);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the pen dot and stops the preview when the cursor leaves the picture; the next
        /// MouseMove starts them again.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            graphicNearMouse = false;
            previewTimer.Enabled = false;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Records where the text panel was grabbed, so dragging its background moves panel3.
        /// </summary>
        private void addText1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MouseDownLocation = e.Location;
                mouseDown = true;
                addText1.Cursor = Cursors.SizeAll;
            }
        }

        private void addText1_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves at most once per refreshTimer tick, which limits how often the panel is
            // relocated.
            if(refresh == true)
            {

                if (mouseDown)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Clamps panel3 inside panel1. With panel1 1184 by 692 and panel3 234 by
                        // 218, X stays in [0, 950] and Y in [panel1.Top, 502].
                        int panel1XLimit = Math.Min(Math.Max(panel3.Left + (e.X - MouseDownLocation.X), 0), panel1.Width - panel3.Width);
                        int panel1YLimit = Math.Min(Math.Max(panel3.Top + (e.Y - MouseDownLocation.Y), panel1.Top), panel1.Height - panel3.Height + 28);
                        panel3.Location = new Point(panel1XLimit, panel1YLimit);
                    }
                }
                // Cleared whether or not the panel moved; the next tick raises it again.
                refresh = false;
            }
        }

        private void addText1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                addText1.Cursor = Cursors.Default;
                mouseDown = false;
            }
        }

        /// <summary>
        /// Redraws only the area around the text box, then paints at once so typing shows with no
        /// delay.
        /// </summary>
        private void addText1_ChangeMyText(object sender, EventArgs e)
        {
            textString = addText1.getText();
            // The area reaches 30 px past the last measured width, so a newly typed character
            // beyond the old box is repainted. With xText 100, yText 50, width 80 and height 20 it
            // is (99, 39, 110, 23).
            pictureBox1.Invalidate(new Rectangle(xText - 1, yText - (height / 2) - 1, width + 30, height + 3));
            
            pictureBox1.Update();
        }

        /// <summary>
        /// Burns the previewed text into the working layer at the previewed position, records it as
        /// one undo step and closes the panel; the I-beam cursor comes back for the next placement.
        /// </summary>
        private void addText1_OKButtonHit(object sender, EventArgs e)
        {
            showTextString = false;

            using (MemoryStream ms = new MemoryStream(Properties.Resources.myIBeam))
            {
                pictureBox1.Cursor = new Cursor(ms);
            }

            using(g = Graphics.FromImage(pictureBox1.BackgroundImage))
            {
                // The recorded DrawString uses the same top-left corner as the preview (yText -
                // height / 2), so a replay by undo puts the text in the same place.
                subList.Add(new DrawString(textString, new Font(myFont, fontSize, fontStyle), fontBrush, xText, yText - (height / 2)));
                g.DrawString(textString, new Font(myFont, fontSize, fontStyle), fontBrush, xText, yText - (height / 2));
                pictureBox1.Invalidate();
            }
            masterList[masterList.Count - 1].Add(subList);
            subList = new List<IDrawObject>();
            panel3.Hide();
        }

        /// <summary>
        /// Takes the new brush and repaints the preview in the new colour.
        /// </summary>
        private void addText1_ChangeColor(object sender, EventArgs e)
        {
            fontBrush = addText1.getBrush();
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Takes the chosen family and keeps it only if a Font can be made from it.
        /// </summary>
        private void addText1_ChangeFont(object sender, EventArgs e)
        {
            myFont = addText1.getFont();
            Font myFontTEST = new Font(myFont, 14);
            // GDI+ substitutes another family when the requested one is unavailable, so a Name
            // that differs from the request means the choice failed, and Arial is used.
            if (myFontTEST.Name != myFont)
            {
                myFont = "Arial";
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Re-measures the text at the new size with TextRenderer and pulls the anchor back inside
        /// the same limits as a drag, since a larger box may now reach too far. The next paint
        /// overwrites width and height with MeasureString's results.
        /// </summary>
        private void addText1_ChangeFontSize(object sender, EventArgs e)
        {
            fontSize = addText1.getFontSize();
            var siz = TextRenderer.MeasureText(textString, new Font(myFont, fontSize, fontStyle));
            if (textString == "" || textString == null)
            {
                width = 15;
                height = fontSize + 10;
            }
            else
            {
                width = siz.Width;
                height = siz.Height;
            }
            // With a new width of 90 the anchor is clamped to [-75, pictureBox1.Width - 15],
            // keeping a sixth of the box over the picture.
            xText = Math.Min(Math.Max(xText, 0 - width + (width / 6)), pictureBox1.Width - (width / 6));
            yText = Math.Min(Math.Max(yText, 0 - (height / 10)), pictureBox1.Height + (height / 10));
            pictureBox1.Invalidate();

        }

        /// <summary>
        /// Takes the new style and repaints the preview with it.
        /// </summary>
        private void addText1_ChangeFontStyle(object sender, EventArgs e)
        {
            fontStyle = addText1.getMyFontStyle();
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Drops the uncommitted text: the preview stops and the panel closes, and nothing is drawn
        /// into a layer or added to the history.
        /// </summary>
        private void addText1_CancelButtonHit(object sender, EventArgs e)
        {
            showTextString = false;

            addText1.Hide();
            pictureBox1.Invalidate();
            panel3.Hide();

            using (MemoryStream ms = new MemoryStream(Properties.Resources.myIBeam))
            {
                pictureBox1.Cursor = new Cursor(ms);
            }
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            undoAction();
        }

        /// <summary>
        /// Removes the last action of the current stage and rebuilds both layers by replaying the
        /// remaining actions onto the stage's base. If the stage has no actions left, it removes
        /// the stage instead and rebuilds from the previous crop. After a crop with no edits, one
        /// undo therefore returns to the uncropped picture with its earlier edits.
        /// </summary>
        private void undoAction()
        {
            if (masterList.Count != 0)
            {
                if (masterList[masterList.Count - 1].Count != 0)
                {
                    // The last action can hold many objects (every dot of a stroke, or a fill plus
                    // its outline), and they are all removed together.
                    masterList[masterList.Count - 1].RemoveAt(masterList[masterList.Count - 1].Count - 1);
                    subList = new List<IDrawObject>();
                    pictureBox1.Image.Dispose();
                    pictureBox1.BackgroundImage.Dispose();
                    // Both layers are recreated at the base's size, which after a crop is smaller
                    // than the capture.
                    pictureBox1.Image = new Bitmap(croppedImages[croppedImages.Count - 1].Width, croppedImages[croppedImages.Count - 1].Height);
                    pictureBox1.BackgroundImage = new Bitmap(croppedImages[croppedImages.Count - 1], croppedImages[croppedImages.Count - 1].Width, croppedImages[croppedImages.Count - 1].Height);
                    pictureBox1.Invalidate();
                    Graphics g2;
                    // g2 targets the overlay, so replayed highlighter dots land on the layer they
                    // were first drawn on.
                    g2 = Graphics.FromImage(pictureBox1.Image);
                    using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                    {
                        foreach (List<IDrawObject> x in masterList[masterList.Count - 1])
                        {
                            foreach (IDrawObject y in x)
                            {
                                // Every recorded type except HighlightEllipse replays onto the
                                // working layer. A new draw object type must be added to this
                                // test, or it will be dropped on replay.
                                if (y.GetType() == typeof(DrawString) || y.GetType() == typeof(DrawLine) || y.GetType() == typeof(FillEllipse) || y.GetType() == typeof(DrawEllipse)
                                    || y.GetType() == typeof(FillRectangle) || y.GetType() == typeof(DrawRectangle) || y.GetType() == typeof(FillPolygon) || y.GetType() == typeof(DrawPolygon)
                                    || y.GetType() == typeof(FillRoundedRectangle) || y.GetType() == typeof(DrawRoundedRectangle) || y.GetType() == typeof(FillRectangleBubble) || y.GetType() == typeof(DrawRectangleBubble)
                                    || y.GetType() == typeof(FillEllipseBubble) || y.GetType() == typeof(DrawEllipseBubble) || y.GetType() == typeof(FillHeart) || y.GetType() == typeof(DrawHeart) || y.GetType() == typeof(FillThinkBubble)
                                    || y.GetType() == typeof(DrawThinkBubble) || y.GetType() == typeof(FillMyPolygon) || y.GetType() == typeof(DrawMyPolygon))
                                {
                                    y.myDraw(g);
                                }

                                if (y.GetType() == typeof(HighlightEllipse))
                                {
                                    y.myDraw(g2);
                                }
                            }
                        }
                    }
                    g2.Dispose();
                }
                else
                {
                    if (masterList[masterList.Count - 1].Count == 0)
                    {
                        // With more than one stage, the empty stage is simply dropped. The only
                        // stage is instead replaced by a new empty one, so masterList never stays
                        // empty.
                        if (masterList.Count > 1)
                        {
                            masterList.RemoveAt(masterList.Count - 1);
                        }
                        else if (masterList.Count == 1)
                        {
                            masterList.RemoveAt(masterList.Count - 1);
                            subList = new List<IDrawObject>();
                            list = new List<List<IDrawObject>>();
                            masterList.Add(list);
                        }
                        // Steps back one crop: the last base is removed, the layers are rebuilt on
                        // the previous base, and the previous stage's actions are replayed onto
                        // it.
                        if (croppedImages.Count > 1)
                        {
                            croppedImages.RemoveAt(croppedImages.Count - 1);
                            pictureBox1.Image.Dispose();
                            pictureBox1.BackgroundImage.Dispose();
                            pictureBox1.Image = new Bitmap(croppedImages[croppedImages.Count - 1].Width, croppedImages[croppedImages.Count - 1].Height);//clears the image in the pictureBox
                            pictureBox1.BackgroundImage = new Bitmap(croppedImages[croppedImages.Count - 1], croppedImages[croppedImages.Count - 1].Width, croppedImages[croppedImages.Count - 1].Height);
                            pictureBox1.Invalidate();
                            Graphics g2 = Graphics.FromImage(pictureBox1.Image);
                            using (g = Graphics.FromImage(pictureBox1.BackgroundImage))
                            {
                                foreach (List<IDrawObject> x in masterList[masterList.Count - 1])
                                {

                                    foreach (IDrawObject y in x)
                                    {
                                        if (y.GetType() == typeof(DrawString) || y.GetType() == typeof(DrawLine) || y.GetType() == typeof(FillEllipse)
                                            || y.GetType() == typeof(DrawEllipse) || y.GetType() == typeof(FillRectangle) || y.GetType() == typeof(DrawRectangle)
                                            || y.GetType() == typeof(FillPolygon) || y.GetType() == typeof(DrawPolygon) || y.GetType() == typeof(FillRoundedRectangle) || y.GetType() == typeof(DrawRoundedRectangle)
                                            || y.GetType() == typeof(FillRectangleBubble) || y.GetType() == typeof(DrawRectangleBubble) || y.GetType() == typeof(FillEllipseBubble) || y.GetType() == typeof(DrawEllipseBubble)
                                            || y.GetType() == typeof(FillHeart) || y.GetType() == typeof(DrawHeart) || y.GetType() == typeof(FillThinkBubble) || y.GetType() == typeof(DrawThinkBubble)
                                            || y.GetType() == typeof(FillMyPolygon) || y.GetType() == typeof(DrawMyPolygon))
                                        {
                                            y.myDraw(g);
                                        }

                                        if (y.GetType() == typeof(HighlightEllipse))
                                        {
                                            y.myDraw(g2);
                                        }
                                    }
                                }
                            }
                            g2.Dispose();
                        }
                        else if (croppedImages.Count == 1)
                        {
                            // With only the first base left, it is replaced by a fresh copy of
                            // screenGrab; the layers are not rebuilt in this case.
                            croppedImages[croppedImages.Count - 1].Dispose();
                            croppedImages.RemoveAt(croppedImages.Count - 1);
                            croppedImages.Add(new Bitmap(screenGrab));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the editor, prepares the picture, starts the upload on a separate STA thread (STA
        /// is needed for the clipboard) and closes the editor while the upload runs.
        /// uploadTypeIndex 0 selects imgur and 1 selects FTP; any other value starts no upload, but
        /// the editor still closes.
        /// </summary>
        private void uploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.type == "image")
            {
                // this function uploads as a png by default.
                this.Visible = false;
                uploadImage = new Bitmap(pictureBox1.Image.Width, pictureBox1.Image.Height);
                using (g = Graphics.FromImage(uploadImage))
                {
                    g.DrawImage(pictureBox1.BackgroundImage, 0, 0);
                    g.DrawImage(pictureBox1.Image, 0, 0);
                }

                if (Properties.Settings.Default.uploadTypeIndex == 0)
                {    // imgur
                    // The imgur thread reads the uploadImage field itself; FormClosed does not
                    // dispose that bitmap, so closing the form right after the thread starts
                    // leaves it usable.
                    Thread uploadThread = new Thread(this.uploadTheImage);
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                else if (Properties.Settings.Default.uploadTypeIndex == 1)
                {
                    // ftp
                    byte[] imageBytes;
                    // For FTP the PNG bytes are encoded here, before the thread starts, so the
                    // thread never touches the form's bitmaps.
                    using (var ms = new MemoryStream())
                    {
                        uploadImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        imageBytes = ms.ToArray();
                    }
                    Thread uploadThread = new Thread(() =>
                    {
                        this.FtpUpload(imageBytes, "image");
                    });
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                this.Close();
            }
            if (this.type == "gif")
            {
                this.Visible = false;
                byte[] imageBytes;
                string base64;
                Image gif;
                // The GIF is encoded once. Its bytes feed the FTP path, their base64 text feeds
                // the imgur path, and a decoded copy is shown again if the imgur upload fails.
                using (var stream = new MemoryStream())
                using (GifEncoder gifEncoder = (new GifEncoder(stream)))
                {
                    foreach (Bitmap x in gifList)
                    {
                        var y = new Bitmap(x);
                        gifEncoder.AddFrame(y, 0, 0, TimeSpan.FromMilliseconds((double)timeElapsed / frameCount));
                    }
                    gifEncoder.Dispose();
                    // The decoded GIF is kept for the failure path, which shows it again to the
                    // user, so it reads from a stream of its own that outlives this block.
                    imageBytes = stream.ToArray();
                    gif = Image.FromStream(new MemoryStream(imageBytes));
                    base64 = Convert.ToBase64String(imageBytes);
                }
                // The two upload types are tested separately here; at most one matches, because
                // each tests a different value.
                if (Properties.Settings.Default.uploadTypeIndex == 0)
                {    // imgur
                    ThreadStart ts = new ThreadStart(() =>
                    {
                        this.uploadTheGif(gif, base64);
                    });
                    Thread uploadThread = new Thread(ts);
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                if (Properties.Settings.Default.uploadTypeIndex == 1)
                {
                    // ftp
                    ThreadStart ts = new ThreadStart(() =>
                    {
                        this.FtpUpload(imageBytes, "gif");
                    });
                    Thread uploadThread = new Thread(ts);
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                this.Close();
            }
        }

        /// <summary>
        /// Works like uploadToolStripMenuItem_Click step for step, so a change to one upload path
        /// needs the same change in the other.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (this.type == "image")
            {
                // this function uploads as a png by default.
                this.Visible = false;
                uploadImage = new Bitmap(pictureBox1.Image.Width, pictureBox1.Image.Height);
                using (g = Graphics.FromImage(uploadImage))
                {
                    g.DrawImage(pictureBox1.BackgroundImage, 0, 0);
                    g.DrawImage(pictureBox1.Image, 0, 0);
                }

                if(Properties.Settings.Default.uploadTypeIndex == 0)
                {    // imgur
                    Thread uploadThread = new Thread(this.uploadTheImage);
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                else if (Properties.Settings.Default.uploadTypeIndex == 1)
                {
                    // ftp
                    byte[] imageBytes;
                    using (var ms = new MemoryStream())
                    {
                        uploadImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        imageBytes = ms.ToArray();
                    }
                    Thread uploadThread = new Thread(() => 
                    {
                        this.FtpUpload(imageBytes, "image");
                    });
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                this.Close();
            }
            if (this.type == "gif")
            {
                this.Visible = false;
                byte[] imageBytes;
                string base64;
                Image gif;
                using (var stream = new MemoryStream())
                using (GifEncoder gifEncoder = (new GifEncoder(stream)))
                {
                    foreach (Bitmap x in gifList)
                    {
                        var y = new Bitmap(x);
                        gifEncoder.AddFrame(y, 0, 0, TimeSpan.FromMilliseconds((double)timeElapsed / frameCount));
                    }
                    gifEncoder.Dispose();
                    imageBytes = stream.ToArray();
                    gif = Image.FromStream(new MemoryStream(imageBytes));
                    base64 = Convert.ToBase64String(imageBytes);
                }
                if (Properties.Settings.Default.uploadTypeIndex == 0)
                {    // imgur
                    ThreadStart ts = new ThreadStart(() =>
                    {
                        this.uploadTheGif(gif, base64);
                    });
                    Thread uploadThread = new Thread(ts);
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                if (Properties.Settings.Default.uploadTypeIndex == 1)
                {
                    // ftp
                    ThreadStart ts = new ThreadStart(() =>
                    {
                        this.FtpUpload(imageBytes, "gif");
                    });
                    Thread uploadThread = new Thread(ts);
                    uploadThread.SetApartmentState(ApartmentState.STA);
                    uploadThread.Start();
                }
                this.Close();
            }
        }

        /// <summary>
        /// Runs on a worker thread. It uploads the bytes to the configured FTP host under a name
        /// stamped with the current time, reports start, success or failure through
        /// MainForm.Instance, and on any exception hands a decoded copy of the picture back to the
        /// main form.
        /// </summary>
        public void FtpUpload(byte[] bytes, string type)
        {
            if (type == "gif")
            {
                // The flags (true, false) are sent at the start, (false, true) on success and
                // (false, false) on failure.
                MainForm.Instance.showUploadProgress("gif", true, false);
                try
                {
                    FtpWebRequest request;
                    if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) == true && Properties.Settings.Default.host.EndsWith("/") == true)
                    {
                        string host = Properties.Settings.Default.host.TrimEnd('/');
                        // TrimEnd removes every trailing slash, not just one, so no double slash
                        // comes before the file name.
                        request = (FtpWebRequest)WebRequest.Create(host + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                    }
                    else if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) == true && Properties.Settings.Default.host.EndsWith("/") == false)
                    {
                        request = (FtpWebRequest)WebRequest.Create(Properties.Settings.Default.host + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                    }
                    else if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) == false && Properties.Settings.Default.host.EndsWith("/") == true)
                    {
                        request = (FtpWebRequest)WebRequest.Create("ftp://" + Properties.Settings.Default.host.TrimEnd('/') + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                    }
                    else
                    {
                        request = (FtpWebRequest)WebRequest.Create("ftp://" + Properties.Settings.Default.host + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".gif");
                    }
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(Properties.Settings.Default.user, Properties.Settings.Default.password);
                    // The content length is set to the full byte count before the request stream
                    // is opened and written in one call.
                    request.ContentLength = bytes.Count();
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Count());
                    }
                    // Getting the response completes the upload; its status line is only written
                    // to the console.
                    using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    {
                        string message = response.StatusDescription;
                        Console.Out.WriteLine(message);
                    }
                    MainForm.Instance.showUploadProgress("gif", false, true);
                }
                catch
                {
                    // Any exception from building, sending or completing the request ends up here,
                    // and the main form is told the upload failed.
                    MainForm.Instance.showUploadProgress("gif", false, false);
                    // The stream stays open as long as the image read from it.
                    Image bitmapImage = System.Drawing.Image.FromStream(new System.IO.MemoryStream(bytes));
                    // A failed GIF goes to showMessageBox, while a failed still goes to
                    // reopenFailedUpload in the branch below.
                    MainForm.Instance.showMessageBox(bitmapImage, "ftp");
                }
            }
            else
            {
                MainForm.Instance.showUploadProgress("image", true, false);
                try
                {
                    FtpWebRequest request;
                    if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) == true && Properties.Settings.Default.host.EndsWith("/") == true)
                    {
                        string host = Properties.Settings.Default.host.TrimEnd('/');
                        request = (FtpWebRequest)WebRequest.Create(host + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    else if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) == true && Properties.Settings.Default.host.EndsWith("/") == false)
                    {
                        request = (FtpWebRequest)WebRequest.Create(Properties.Settings.Default.host + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    else if (Properties.Settings.Default.host.StartsWith("ftp://", true, null) == false && Properties.Settings.Default.host.EndsWith("/") == true)
                    {
                        request = (FtpWebRequest)WebRequest.Create("ftp://" + Properties.Settings.Default.host.TrimEnd('/') + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    else
                    {
                        request = (FtpWebRequest)WebRequest.Create("ftp://" + Properties.Settings.Default.host + "/ScreenGrabber_" + System.DateTime.Now.ToString("MMddyyyy_HHmmss") + ".png");
                    }
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(Properties.Settings.Default.user, Properties.Settings.Default.password);
                    request.ContentLength = bytes.Count();
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Count());
                    }
                    using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    {
                        string message = response.StatusDescription;
                        Console.Out.WriteLine(message);
                    }
                    MainForm.Instance.showUploadProgress("image", false, true);
                }
                catch
                {
                    MainForm.Instance.showUploadProgress("image", false, false);
                    // The stream stays open as long as the image read from it.
                    Image bitmapImage = System.Drawing.Image.FromStream(new System.IO.MemoryStream(bytes));
                    // The still is sent back as a one-element list with type "image", an elapsed
                    // time of 0 and the tag "ftp".
                    MainForm.Instance.reopenFailedUpload(new List<Bitmap>() { new Bitmap(bitmapImage) }, "image", 0, "ftp");
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. It posts the base64 GIF to the configured imgur endpoint, takes
        /// the link from the response, optionally opens it and copies it to the clipboard, and
        /// reports through MainForm.Instance. If there is no link, it shows the GIF again.
        /// </summary>
        public void uploadTheGif(Image gif, string base64)
        {
            MainForm.Instance.showUploadProgress("gif", true, false);
            string MyClientID = "YOUR_IMGUR_CLIENT_ID";
            var result = "";
            using (var w = new WebClient())
            {
                // Anonymous imgur uploads are authorised with a header of the form "Client-ID"
                // followed by the id.
                w.Headers.Add("Authorization", "Client-ID " + MyClientID);

                var values = new NameValueCollection();
                // UploadValues sends these fields as a form-encoded POST: the image as base64 text
                // and a type field that says so.
                values["image"] = base64;
                values["type"] = "base64";
                try
                {
                    byte[] response = w.UploadValues(Properties.Settings.Default.imgurEndpoint, "POST",
                                              values);
                    // The response bytes are decoded as ASCII for the regex below.
                    result = System.Text.Encoding.ASCII.GetString(response);
                }
                catch
                {
                    // On failure result is still empty, so the regex finds no link and the failure
                    // branch runs.
                    Console.Out.Write(result);
                }
                values = null;
            }
            // Captures the text between <link> and </link> in the response; an empty response, or
            // one without that element, takes the failure path.
            Regex regLink = new Regex(@".*<link>(.*)</link>.*");
            if (regLink.IsMatch(result))
            {
                string link = regLink.Match(result).Groups[1].Value;
                if (Properties.Settings.Default.openBrowser)
                {
                    // Process.Start with the link opens it in the handler registered for it.
                    Process.Start(link);
                }
                if (Properties.Settings.Default.linksToClipboard)
                {
                    // Clipboard calls need an STA thread, which is why the callers set the
                    // thread's apartment state before starting it.
                    Clipboard.SetText(link);
                }
                MainForm.Instance.showUploadProgress("gif", false, true);
                MainForm.Instance.TextToBox(link);
            }
            else
            {
                MainForm.Instance.showUploadProgress("gif", false, false);
                MainForm.Instance.showMessageBox(gif, "imgur");
            }
            base64 = null;
            // The frames and the decoded GIF are released before the forced collection, since the
            // editor has already closed.
            gifList = null;
            gif = null;
            g = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Runs on a worker thread. It encodes uploadImage as PNG, posts it as base64 to imgur,
        /// then handles the link or the failure in the same way as uploadTheGif, and finally
        /// releases the bitmaps.
        /// </summary>
        public void uploadTheImage()
        {
            // A copy is taken first, because the using block below disposes uploadImage; the copy
            // is what a failed upload sends back to the main form.
            Bitmap bmp = new Bitmap(uploadImage);
            string base64;
            var result = "";
            MainForm.Instance.showUploadProgress("image", true, false);
            // uploadImage is disposed at the end of this block, after its PNG bytes have been
            // turned into base64.
            using (uploadImage)
            {
                using (var ms = new MemoryStream())
                {
                    this.uploadImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    byte[] imageBytes = ms.ToArray();
                    base64 = Convert.ToBase64String(imageBytes);
                }
            }

            string MyClientID = "YOUR_IMGUR_CLIENT_ID";
            using (var w = new WebClient())
            {
                w.Headers.Add("Authorization", "Client-ID " + MyClientID);

                var values = new NameValueCollection();
                values["image"] = base64;
                values["type"] = "base64";
                try
                {
                    byte[] response = w.UploadValues(Properties.Settings.Default.imgurEndpoint, "POST",
                                              values);
                    result = System.Text.Encoding.ASCII.GetString(response);
                }
                catch { }
                values = null;
            }
            // A failed request leaves result empty, because the catch ignores the exception, so
            // the regex finds no link and the failure branch runs.
            Regex regLink = new Regex(@".*<link>(.*)</link>.*");
            if (regLink.IsMatch(result))
            {
                string link = regLink.Match(result).Groups[1].Value;
                if (Properties.Settings.Default.openBrowser)
                {
                    Process.Start(link);
                }
                if (Properties.Settings.Default.linksToClipboard)
                {
                    Clipboard.SetText(link);
                }
                MainForm.Instance.showUploadProgress("image", false, true);
                MainForm.Instance.TextToBox(link);                
            }
            else
            {
                MainForm.Instance.showUploadProgress("image", false, false);
                // The copy made at the start is handed back as a one-element list, with an elapsed
                // time of 0 and the tag "imgur".
                MainForm.Instance.reopenFailedUpload(new List<Bitmap>() { bmp }, "image", 0, "imgur");
            }
            base64 = null;
            bmp.Dispose();
            bmp = null;
            uploadImage.Dispose();
            uploadImage = null;
            g = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Records where the shape panel was grabbed, so dragging its background moves panel3.
        /// </summary>
        private void addShapes1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MouseDownLocation = e.Location;
                mouseDown = true;
                addShapes1.Cursor = Cursors.SizeAll;
            }
        }

        private void addShapes1_MouseMove(object sender, MouseEventArgs e)
        {
            if(refresh == true)
            {
                if (mouseDown)
                {
                    // Preview repaints stop while the panel is being dragged and resume on
                    // release.
                    previewTimer.Enabled = false;
                    if (e.Button == MouseButtons.Left)
                    {
                        // Uses the same clamp as the text panel drag, so panel3 stays inside
                        // panel1 whichever panel is hosted.
                        int panel1XLimit = Math.Min(Math.Max(panel3.Left + (e.X - MouseDownLocation.X), 0), panel1.Width - panel3.Width);
                        int panel1YLimit = Math.Min(Math.Max(panel3.Top + (e.Y - MouseDownLocation.Y), panel1.Top), panel1.Height - panel3.Height + 28);
                        panel3.Location = new Point(panel1XLimit, panel1YLimit);
                    }
                }
                refresh = false;
            }
        }

        private void addShapes1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                addShapes1.Cursor = Cursors.Default;
                // The preview timer restarts after the drag so shape previews follow the mouse
                // again.
                previewTimer.Enabled = true;
                mouseDown = false;
            }
        }

        /// <summary>
        /// Records where the pen panel was grabbed, so dragging its background moves panel3.
        /// </summary>
        private void penOptions_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MouseDownLocation = e.Location;
                mouseDown = true;
                penOptions.Cursor = Cursors.SizeAll;
            }
        }

        /// <summary>
        /// Moves panel3 at most once per refresh tick, with the same clamp and preview pause as the
        /// shape panel.
        /// </summary>
        private void penOptions_MouseMove(object sender, MouseEventArgs e)
        {
            if(refresh == true)
            {
                if (mouseDown)
                {
                    previewTimer.Enabled = false;
                    if (e.Button == MouseButtons.Left)
                    {
                        int panel1XLimit = Math.Min(Math.Max(panel3.Left + (e.X - MouseDownLocation.X), 0), panel1.Width - panel3.Width);
                        int panel1YLimit = Math.Min(Math.Max(panel3.Top + (e.Y - MouseDownLocation.Y), panel1.Top), panel1.Height - panel3.Height + 28);
                        panel3.Location = new Point(panel1XLimit, panel1YLimit);
                    }
                }
                refresh = false;
            }
        }

        private void penOptions_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                penOptions.Cursor = Cursors.Default;
                previewTimer.Enabled = true;
                mouseDown = false;
            }
        }

        /// <summary>
        /// Fill mode uses an opaque brush in the chosen colour. Highlight mode uses the same colour
        /// at alpha 100 of 255, about 39% opaque, and switches strokes to the overlay. Any other
        /// mode leaves the brush and the highlighter flag as they were.
        /// </summary>
        private void penOptions_ChangePenMode(object sender, EventArgs e)
        {
            if (penOptions.getpenMode() == "Fill")
            {
                highlighter = false;
                penBrush = new SolidBrush(penOptions.getColor());
            }
            if (penOptions.getpenMode() == "Highlight")
            {
                highlighter = true;
                penBrush = new SolidBrush(Color.FromArgb(100, penOptions.getColor()));
            }
            pictureBox1.Invalidate(); 
        }

        /// <summary>
        /// Applies the same mode-dependent brush as a mode change, so a new colour keeps the
        /// highlighter's transparency.
        /// </summary>
        private void penOptions_ChangeColor(object sender, EventArgs e)
        {
            if (penOptions.getpenMode() == "Fill")
            {
                highlighter = false;
                penBrush = new SolidBrush(penOptions.getColor());
            }
            if (penOptions.getpenMode() == "Highlight")
            {
                highlighter = true;
                penBrush = new SolidBrush(Color.FromArgb(100, penOptions.getColor()));
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// The new size applies to the next dot and the preview dot; dots already drawn keep the
        /// size they were recorded with.
        /// </summary>
        private void penOptions_ChangePenSize(object sender, EventArgs e)
        {
            penSize = penOptions.getPenSize();
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// After a resize to the Normal state, panel3 is pulled back inside panel1 with the same
        /// limits as a drag. With panel1 now 900 by 500 and panel3 234 by 53, X is capped at 666
        /// and Y at 475.
        /// </summary>
        private void EditorForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                int panel1XLimit = Math.Min(Math.Max(panel3.Left, 0), panel1.Width - panel3.Width);
                int panel1YLimit = Math.Min(Math.Max(panel3.Top, panel1.Top), panel1.Height - panel3.Height + 28);
                panel3.Location = new Point(panel1XLimit, panel1YLimit);
            }
        }

        /// <summary>
        /// Copies the merged layers to the clipboard, background first and overlay on top; in gif
        /// mode nothing is copied.
        /// </summary>
        private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.type == "image")
            {
                uploadImage = new Bitmap(pictureBox1.Image.Width, pictureBox1.Image.Height);
                using (g = Graphics.FromImage(uploadImage))
                {
                    g.DrawImage(pictureBox1.BackgroundImage, 0, 0);
                    g.DrawImage(pictureBox1.Image, 0, 0);
                }
                Clipboard.SetImage(uploadImage);
            }
        }

        /// <summary>
        /// Disposes the designer container, and with it the tool tip component, before the base
        /// form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler above to its control's events. panel3 starts
        /// inside panel1 and is moved onto the form by the constructor. The picture box uses
        /// AutoSize, so it takes the size of its Image, which makes it shrink after a crop.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.addShapes1 = new editorAddShape();
            this.addText1 = new editorAddText();
            this.penOptions = new editorPenOptions();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCrop = new NoFocusRadioBox();
            this.checkBoxDraw = new NoFocusRadioBox();
            this.addShape = new NoFocusRadioBox();
            this.checkBoxAddText = new NoFocusRadioBox();
            this.btnClose = new NoFocusButton();
            this.btnSaveAS = new NoFocusButton();
            this.btnUpload = new NoFocusButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuStripFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripDivider1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripResetAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripDivider2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.panel1.Size = new System.Drawing.Size(1184, 692);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.addShapes1);
            this.panel3.Controls.Add(this.addText1);
            this.panel3.Controls.Add(this.penOptions);
            this.panel3.Location = new System.Drawing.Point(656, 61);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(277, 282);
            this.panel3.TabIndex = 3;
            // 
            // addShapes1
            // 
            this.addShapes1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.addShapes1.Location = new System.Drawing.Point(0, 0);
            this.addShapes1.Name = "addShapes1";
            this.addShapes1.Size = new System.Drawing.Size(206, 258);
            this.addShapes1.TabIndex = 3;
            this.addShapes1.Visible = false;
            this.addShapes1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.addShapes1_MouseDown);
            this.addShapes1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.addShapes1_MouseMove);
            this.addShapes1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.addShapes1_MouseUp);
            // 
            // addText1
            // 
            this.addText1.BackColor = System.Drawing.SystemColors.Control;
            this.addText1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.addText1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.addText1.Location = new System.Drawing.Point(0, 0);
            this.addText1.Name = "addText1";
            this.addText1.Size = new System.Drawing.Size(234, 218);
            this.addText1.TabIndex = 1;
            this.addText1.Visible = false;
            this.addText1.ChangeMyText += new System.EventHandler(this.addText1_ChangeMyText);
            this.addText1.OKButtonHit += new System.EventHandler(this.addText1_OKButtonHit);
            this.addText1.CancelButtonHit += new System.EventHandler(this.addText1_CancelButtonHit);
            this.addText1.ChangeColor += new System.EventHandler(this.addText1_ChangeColor);
            this.addText1.ChangeFont += new System.EventHandler(this.addText1_ChangeFont);
            this.addText1.ChangeFontStyle += new System.EventHandler(this.addText1_ChangeFontStyle);
            this.addText1.ChangeFontSize += new System.EventHandler(this.addText1_ChangeFontSize);
            this.addText1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.addText1_MouseDown);
            this.addText1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.addText1_MouseMove);
            this.addText1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.addText1_MouseUp);
            // 
            // penOptions
            // 
            this.penOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.penOptions.Location = new System.Drawing.Point(0, 0);
            this.penOptions.Name = "penOptions";
            this.penOptions.Size = new System.Drawing.Size(234, 53);
            this.penOptions.TabIndex = 2;
            this.penOptions.Visible = false;
            this.penOptions.ChangeColor += new System.EventHandler(this.penOptions_ChangeColor);
            this.penOptions.ChangePenMode += new System.EventHandler(this.penOptions_ChangePenMode);
            this.penOptions.ChangePenSize += new System.EventHandler(this.penOptions_ChangePenSize);
            this.penOptions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.penOptions_MouseDown);
            this.penOptions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.penOptions_MouseMove);
            this.penOptions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.penOptions_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(2, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(183, 156);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnCrop);
            this.panel2.Controls.Add(this.checkBoxDraw);
            this.panel2.Controls.Add(this.addShape);
            this.panel2.Controls.Add(this.checkBoxAddText);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnSaveAS);
            this.panel2.Controls.Add(this.btnUpload);
            this.panel2.Controls.Add(this.splitter1);
            this.panel2.Location = new System.Drawing.Point(-7, 720);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1197, 44);
            this.panel2.TabIndex = 5;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            this.panel2.SizeChanged += new System.EventHandler(this.panel2_SizeChanged);
            // 
            // btnCrop
            // 
            this.btnCrop.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnCrop.Image = ((System.Drawing.Image)(resources.GetObject("btnCrop.Image")));
            this.btnCrop.Location = new System.Drawing.Point(126, 5);
            this.btnCrop.Name = "btnCrop";
            this.btnCrop.Size = new System.Drawing.Size(30, 30);
            this.btnCrop.TabIndex = 19;
            this.btnCrop.TabStop = true;
            this.btnCrop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTips.SetToolTip(this.btnCrop, "Crop Image");
            this.btnCrop.UseVisualStyleBackColor = true;
            this.btnCrop.CheckedChanged += new System.EventHandler(this.btnCrop_CheckedChanged);
            // 
            // checkBoxDraw
            // 
            this.checkBoxDraw.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxDraw.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDraw.Image")));
            this.checkBoxDraw.Location = new System.Drawing.Point(54, 5);
            this.checkBoxDraw.Name = "checkBoxDraw";
            this.checkBoxDraw.Size = new System.Drawing.Size(30, 30);
            this.checkBoxDraw.TabIndex = 18;
            this.checkBoxDraw.TabStop = true;
            this.checkBoxDraw.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTips.SetToolTip(this.checkBoxDraw, "Free Draw");
            this.checkBoxDraw.UseVisualStyleBackColor = true;
            this.checkBoxDraw.CheckedChanged += new System.EventHandler(this.checkBoxDraw_CheckedChanged);
            // 
            // addShape
            // 
            this.addShape.Appearance = System.Windows.Forms.Appearance.Button;
            this.addShape.Image = ((System.Drawing.Image)(resources.GetObject("addShape.Image")));
            this.addShape.Location = new System.Drawing.Point(90, 5);
            this.addShape.Name = "addShape";
            this.addShape.Size = new System.Drawing.Size(30, 30);
            this.addShape.TabIndex = 17;
            this.addShape.TabStop = true;
            this.addShape.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTips.SetToolTip(this.addShape, "Add Shapes");
            this.addShape.UseVisualStyleBackColor = true;
            this.addShape.CheckedChanged += new System.EventHandler(this.addShape_CheckedChanged);
            // 
            // checkBoxAddText
            // 
            this.checkBoxAddText.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxAddText.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxAddText.Image")));
            this.checkBoxAddText.Location = new System.Drawing.Point(18, 5);
            this.checkBoxAddText.Name = "checkBoxAddText";
            this.checkBoxAddText.Size = new System.Drawing.Size(30, 30);
            this.checkBoxAddText.TabIndex = 16;
            this.checkBoxAddText.TabStop = true;
            this.checkBoxAddText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTips.SetToolTip(this.checkBoxAddText, "Add Text");
            this.checkBoxAddText.UseVisualStyleBackColor = true;
            this.checkBoxAddText.CheckedChanged += new System.EventHandler(this.checkBoxAddText_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.Location = new System.Drawing.Point(690, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSaveAS
            // 
            this.btnSaveAS.AutoSize = true;
            this.btnSaveAS.Location = new System.Drawing.Point(609, 9);
            this.btnSaveAS.Name = "btnSaveAS";
            this.btnSaveAS.Size = new System.Drawing.Size(75, 23);
            this.btnSaveAS.TabIndex = 13;
            this.btnSaveAS.Text = "Save as...";
            this.btnSaveAS.UseVisualStyleBackColor = true;
            this.btnSaveAS.Click += new System.EventHandler(this.btnSaveAS_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.AutoSize = true;
            this.btnUpload.Location = new System.Drawing.Point(528, 9);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 12;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 42);
            this.splitter1.TabIndex = 11;
            this.splitter1.TabStop = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripFile,
            this.menuStripEdit});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuStripFile
            // 
            this.menuStripFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripSave,
            this.menuStripUpload,
            this.menuStripDivider1,
            this.menuStripExit});
            this.menuStripFile.Name = "menuStripFile";
            this.menuStripFile.Size = new System.Drawing.Size(37, 20);
            this.menuStripFile.Text = "&File";
            // 
            // menuStripSave
            // 
            this.menuStripSave.Image = ((System.Drawing.Image)(resources.GetObject("menuStripSave.Image")));
            this.menuStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuStripSave.Name = "menuStripSave";
            this.menuStripSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuStripSave.Size = new System.Drawing.Size(138, 22);
            this.menuStripSave.Text = "&Save";
            this.menuStripSave.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // menuStripUpload
            // 
            this.menuStripUpload.Name = "menuStripUpload";
            this.menuStripUpload.Size = new System.Drawing.Size(138, 22);
            this.menuStripUpload.Text = "Upload";
            this.menuStripUpload.Click += new System.EventHandler(this.uploadToolStripMenuItem_Click);
            // 
            // menuStripDivider1
            // 
            this.menuStripDivider1.Name = "menuStripDivider1";
            this.menuStripDivider1.Size = new System.Drawing.Size(135, 6);
            // 
            // menuStripExit
            // 
            this.menuStripExit.Name = "menuStripExit";
            this.menuStripExit.Size = new System.Drawing.Size(138, 22);
            this.menuStripExit.Text = "E&xit";
            this.menuStripExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // menuStripEdit
            // 
            this.menuStripEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripUndo,
            this.menuStripResetAll,
            this.menuStripDivider2,
            this.menuStripCopy});
            this.menuStripEdit.Name = "menuStripEdit";
            this.menuStripEdit.Size = new System.Drawing.Size(39, 20);
            this.menuStripEdit.Text = "&Edit";
            // 
            // menuStripUndo
            // 
            this.menuStripUndo.Name = "menuStripUndo";
            this.menuStripUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.menuStripUndo.Size = new System.Drawing.Size(144, 22);
            this.menuStripUndo.Text = "&Undo";
            this.menuStripUndo.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // menuStripResetAll
            // 
            this.menuStripResetAll.Name = "menuStripResetAll";
            this.menuStripResetAll.Size = new System.Drawing.Size(144, 22);
            this.menuStripResetAll.Text = "Reset All";
            this.menuStripResetAll.Click += new System.EventHandler(this.resetAllToolStripMenuItem_Click);
            // 
            // menuStripDivider2
            // 
            this.menuStripDivider2.Name = "menuStripDivider2";
            this.menuStripDivider2.Size = new System.Drawing.Size(141, 6);
            // 
            // menuStripCopy
            // 
            this.menuStripCopy.Name = "menuStripCopy";
            this.menuStripCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuStripCopy.Size = new System.Drawing.Size(144, 22);
            this.menuStripCopy.Text = "Copy";
            this.menuStripCopy.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // EditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 762);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(790, 565);
            this.Name = "EditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Screen Grabber Editor";
            this.toolTips.SetToolTip(this, "Crop Image");
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditorForm_FormClosed);
            this.Resize += new System.EventHandler(this.EditorForm_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
