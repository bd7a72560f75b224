/*
 * These tests cover the editor's file side and its GIF path: saving stills and recorded GIFs
 * through the real Save As dialog, the remembered window position, on-screen GIF playback, a full
 * recording started from the main window, and the byte output of GifEncoder. Saves type a path
 * into the dialog with keystroke commands sent through ProgramFixture.Xdo, and the written file is
 * then read back. On-screen checks sample single screen pixels. Dispose closes every open
 * EditorForm and restores the editor location setting, which closing an editor overwrites.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ScreenGrabber.Tests
{
    [Collection("Program")]
    public class EditorFileTests : IDisposable
    {
        readonly ProgramFixture p;
        readonly Point loc = Properties.Settings.Default.editorFormLoc;
        public EditorFileTests(ProgramFixture p) { this.p = p; }

        public void Dispose()
        {
            p.Ui(() =>
            {
                foreach (var f in Application.OpenForms.OfType<EditorForm>().ToArray()) f.Close();
                Properties.Settings.Default.editorFormLoc = loc;
                Properties.Settings.Default.Save();
            });
        }

        static Bitmap Solid(Color c, int w = 200, int h = 120)
        {
            var b = new Bitmap(w, h);
            using (var g = Graphics.FromImage(b)) g.Clear(c);
            return b;
        }

        static bool Near(Color a, Color b, int tol = 8)
        {
            // Each channel may differ by up to tol, and the pixel must be opaque. For example,
            // (205,30,40) is near (200,30,40) at the default 8.
            return Math.Abs(a.R - b.R) <= tol && Math.Abs(a.G - b.G) <= tol && Math.Abs(a.B - b.B) <= tol && a.A == 255;
        }

        EditorForm Open(List<Bitmap> frames, string type, long ms)
        {
            return p.Ui(() =>
            {
                var ed = new EditorForm();
                ed.setImage(frames, type, ms);
                ed.Show();
                return ed;
            });
        }

        void SaveThroughDialog(EditorForm ed, string handler, string file)
        {
            // The handler is posted, since it shows a modal Save As dialog. Once that dialog is
            // visible, the code waits 300 ms, focuses it by title, selects the name field with
            // ctrl+a, types the full path with 5 ms between keys and presses Return. It then waits
            // until the file exists and the dialog is gone.
            p.Post(ed, handler, null, EventArgs.Empty);
            ProgramFixture.WaitFor(() => p.Forms<Form>().Any(f => f.Text == "Save As" && f.Visible));
            Thread.Sleep(300);
            ProgramFixture.Xdo("search --onlyvisible --name \"^Save As$\" windowfocus");
            ProgramFixture.Xdo("key ctrl+a");
            ProgramFixture.Xdo("type --delay 5 " + file);
            ProgramFixture.Xdo("key Return");
            ProgramFixture.WaitFor(() => File.Exists(file) && !p.Forms<Form>().Any(f => f.Text == "Save As"));
        }

        [Fact]
        public void SaveAsAStillWritesTheFormatOfItsExtension()
        {
            var picture = new Bitmap(200, 120);
            using (var g = Graphics.FromImage(picture))
            {
                g.Clear(Color.FromArgb(200, 30, 40));
                g.FillRectangle(Brushes.Blue, 100, 0, 100, 120);
            }
            // Each case pairs an extension and a save handler with the file's expected leading
            // bytes, the standard PNG, JPEG and BMP signatures.
            var cases = new[] { Tuple.Create(".png", "btnSaveAS_Click", "89504E47"), Tuple.Create(".jpg", "saveToolStripMenuItem_Click", "FFD8FF"), Tuple.Create(".bmp", "btnSaveAS_Click", "424D") };
            foreach (var c in cases)
            {
                string file = Path.Combine(p.Desktop, "still" + c.Item1);
                var ed = Open(new List<Bitmap> { picture }, "image", 0);
                SaveThroughDialog(ed, c.Item2, file);
                // Saving a still closes the editor, unlike saving a GIF, where the editor stays
                // open.
                ProgramFixture.WaitFor(() => p.Ui(() => ed.IsDisposed));
                byte[] bytes = File.ReadAllBytes(file);
                // BitConverter gives "89-50-4E-47" for a PNG; removing the dashes lets the prefix
                // be compared.
                Assert.StartsWith(c.Item3, BitConverter.ToString(bytes, 0, 4).Replace("-", ""));
                using (var saved = new Bitmap(new MemoryStream(bytes)))
                {
                    Assert.Equal(picture.Size, saved.Size);
                    // A tolerance of 12 leaves room for JPEG loss on the red half and the blue
                    // half.
                    Assert.True(Near(saved.GetPixel(40, 60), picture.GetPixel(40, 60), 12), c.Item1 + " " + saved.GetPixel(40, 60));
                    Assert.True(Near(saved.GetPixel(160, 60), Color.Blue, 12), c.Item1 + " " + saved.GetPixel(160, 60));
                }
            }
        }

        [Fact]
        public void SaveOfARecordedGifWritesAllItsFrames()
        {
            var colors = new[] { Color.Black, Color.FromArgb(240, 40, 40), Color.FromArgb(40, 200, 80) };
            var ed = Open(colors.Select(c => Solid(c)).ToList(), "gif", 900);
            string file = Path.Combine(p.Desktop, "recorded.gif");
            SaveThroughDialog(ed, "saveToolStripMenuItem_Click", file);
            using (var gif = Image.FromFile(file))
            {
                var time = new FrameDimension(gif.FrameDimensionsList[0]);
                // Frames are counted on the GIF's time dimension, and each frame's centre must
                // match its own colour within 8.
                Assert.Equal(colors.Length, gif.GetFrameCount(time));
                for (int i = 0; i < colors.Length; i++)
                {
                    gif.SelectActiveFrame(time, i);
                    using (var frame = new Bitmap(gif)) Assert.True(Near(frame.GetPixel(100, 60), colors[i]), i + " " + frame.GetPixel(100, 60));
                }
            }
            Assert.False(p.Ui(() => ed.IsDisposed));
            p.Call(ed, "btnClose_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void CloseKeepsThePositionForTheNextEditor()
        {
            var ed = Open(new List<Bitmap> { Solid(Color.Gray) }, "image", 0);
            // Closing must store this position, the next editor must open there, and a stored
            // position far off screen (5000,30) must not be used.
            p.Ui(() => ed.Location = new Point(40, 30));
            p.Call(ed, "btnClose_Click", null, EventArgs.Empty);
            Assert.True(p.Ui(() => ed.IsDisposed));
            Assert.Equal(new Point(40, 30), Properties.Settings.Default.editorFormLoc);
            var next = Open(new List<Bitmap> { Solid(Color.Gray) }, "image", 0);
            Assert.Equal(new Point(40, 30), p.Ui(() => next.Location));
            p.Call(next, "btnClose_Click", null, EventArgs.Empty);

            p.Ui(() => Properties.Settings.Default.editorFormLoc = new Point(5000, 30));
            var offScreen = Open(new List<Bitmap> { Solid(Color.Gray) }, "image", 0);
            Assert.NotEqual(new Point(5000, 30), p.Ui(() => offScreen.Location));
            p.Call(offScreen, "btnClose_Click", null, EventArgs.Empty);
        }

        static Color ScreenPixel(Point pt)
        {
            using (var b = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(b)) g.CopyFromScreen(pt, Point.Empty, new Size(1, 1));
                return b.GetPixel(0, 0);
            }
        }

        [Fact]
        public void AGifEditorPlaysItsFramesOnScreen()
        {
            var colors = new[] { Color.FromArgb(250, 0, 0), Color.FromArgb(0, 250, 0), Color.FromArgb(0, 0, 250) };
            var ed = Open(colors.Select(c => Solid(c)).ToList(), "gif", 600);
            var pt = p.Ui(() => ProgramFixture.Get<PictureBox>(ed, "pictureBox1").PointToScreen(new Point(180, 60)));
            Assert.True(pt.X > 0 && pt.Y > 0, "picture off screen at " + pt);
            var seen = new HashSet<int>();
            // Passes only once all three frame colours have been seen within 4 at the sampled
            // screen point, in any order, within 5 seconds.
            ProgramFixture.WaitFor(() =>
            {
                var c = ScreenPixel(pt);
                seen.UnionWith(Enumerable.Range(0, 3).Where(i => Near(c, colors[i], 4)));
                return seen.Count == 3;
            }, 5000);
            p.Call(ed, "btnClose_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void RecordGifFromTheMainWindowOpensTheRecordingInTheEditor()
        {
            Color before = Color.FromArgb(200, 40, 160), after = Color.FromArgb(40, 200, 200);
            // The coloured block sits at (300,300)–(500,450), and both recording drags stay inside
            // it.
            var block = p.Block(before, new Rectangle(300, 300, 200, 150));
            var forms = p.Forms<Form>();
            try
            {
                // Cancel before the 250 ms start delay is over: nothing is recorded and no error comes up.
                p.Call(p.Main, "button2_Click", null, EventArgs.Empty);
                ProgramFixture.WaitFor(() => p.Forms<CaptureGif>().Any(f => f.Visible));
                Thread.Sleep(300);
                ProgramFixture.Xdo("mousemove 320 320 mousedown 1 sleep 0.1 mousemove 400 380 sleep 0.1 mousemove 480 430 sleep 0.1 mouseup 1");
                ProgramFixture.WaitFor(() => p.Ui(() =>
                {
                    var b = Application.OpenForms.OfType<GifCaptureBorder>().FirstOrDefault(f => f.Visible);
                    // btnCancel_Click is invoked by reflection inside the wait as soon as a
                    // capture border is visible. The wait's result says whether one was found.
                    if (b != null) typeof(GifCaptureBorder).GetMethod("btnCancel_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(b, new object[] { null, EventArgs.Empty });
                    return b != null;
                }));
                Thread.Sleep(800);
                // No form may remain beyond those open before the test.
                Assert.Empty(p.Forms<Form>().Except(forms));

                p.Call(p.Main, "button2_Click", null, EventArgs.Empty);
                ProgramFixture.WaitFor(() => p.Forms<CaptureGif>().Any(f => f.Visible));
                Thread.Sleep(300);
                // This drag selects (320,320)–(480,430), which is 160x110, the frame size checked
                // below. The frame's centre (80,55) is screen (400,375), inside the block.
                ProgramFixture.Xdo("mousemove 320 320 mousedown 1");
                Thread.Sleep(100);
                ProgramFixture.Xdo("mousemove 400 380");
                ProgramFixture.Xdo("mousemove 480 430");
                Thread.Sleep(100);
                ProgramFixture.Xdo("mouseup 1");
                ProgramFixture.WaitFor(() => p.Forms<GifCaptureBorder>().Any(f => f.Visible));
                Thread.Sleep(800);
                // The block changes colour partway through the recording, so the first frame must
                // be exactly before, the last exactly after, and every frame one of the two.
                p.Ui(() => block.BackColor = after);
                Thread.Sleep(800);
                var border = p.Forms<GifCaptureBorder>().Single();
                var finish = p.Ui(() => { var b = ProgramFixture.Get<Button>(border, "btnFinish"); return b.PointToScreen(new Point(b.Width / 2, b.Height / 2)); });
                ProgramFixture.Xdo("mousemove " + finish.X + " " + finish.Y + " mousedown 1");
                Thread.Sleep(100);
                ProgramFixture.Xdo("mouseup 1");
                ProgramFixture.WaitFor(() => p.Forms<EditorForm>().Any());
                var ed = p.Forms<EditorForm>().Single();
                Assert.Equal("gif", ProgramFixture.Get<string>(ed, "type"));
                var frames = p.Ui(() => ProgramFixture.Get<List<Bitmap>>(ed, "gifList").Select(f => new Bitmap(f)).ToList());
                Assert.Equal(new Size(160, 110), frames[0].Size);
                Assert.True(Near(frames[0].GetPixel(80, 55), before, 0), "first " + frames[0].GetPixel(80, 55));
                Assert.True(Near(frames.Last().GetPixel(80, 55), after, 0), "last " + frames.Last().GetPixel(80, 55));
                Assert.True(frames.All(f => Near(f.GetPixel(80, 55), before, 0) || Near(f.GetPixel(80, 55), after, 0)));
                p.Call(ed, "btnClose_Click", null, EventArgs.Empty);
                ProgramFixture.WaitFor(() => !p.Forms<Form>().Except(forms).Any(), 3000);
            }
            finally { p.Ui(() => block.Close()); }
        }

        [Fact]
        public void GifEncoderWritesALoopingGifWithEachFramesDelay()
        {
            var colors = new[] { Color.FromArgb(250, 10, 10), Color.FromArgb(10, 10, 250), Color.White };
            var delays = new[] { 100, 250, 40 };
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                using (var enc = new GifEncoder(ms))
                {
                    // Delays of 100, 250 and 40 ms are stored in hundredths of a second, so 10, 25
                    // and 4 are expected back.
                    for (int i = 0; i < colors.Length; i++) enc.AddFrame(Solid(colors[i], 30, 20), frameDelay: TimeSpan.FromMilliseconds(delays[i]));
                    // Dispose is called before ms.ToArray so the finished file is in the bytes,
                    // and the using block disposes it again. CanWrite below shows the encoder
                    // leaves the stream open.
                    enc.Dispose();
                }
                bytes = ms.ToArray();
                Assert.True(ms.CanWrite);
            }
            string ascii = Encoding.ASCII.GetString(bytes);
            Assert.StartsWith("GIF89a", ascii);
            // The NETSCAPE2.0 application block is what marks a GIF as looping.
            Assert.Contains("NETSCAPE2.0", ascii);
            // The file must end with a zero block terminator followed by the 0x3B trailer.
            Assert.Equal(new byte[] { 0, 0x3B }, bytes.Skip(bytes.Length - 2));
            using (var gif = Image.FromStream(new MemoryStream(bytes)))
            {
                Assert.Equal(new Size(30, 20), gif.Size);
                var time = new FrameDimension(gif.FrameDimensionsList[0]);
                Assert.Equal(3, gif.GetFrameCount(time));
                for (int i = 0; i < 3; i++)
                {
                    gif.SelectActiveFrame(time, i);
                    byte[] d = gif.GetPropertyItem(0x5100).Value;
                    // Property 0x5100 is the GDI+ frame delay. Some decoders give 4 bytes for the
                    // active frame and others 4 bytes per frame, so the offset is 0 or 4*i.
                    Assert.Equal(delays[i] / 10, BitConverter.ToInt32(d, d.Length == 4 ? 0 : 4 * i));
                    using (var frame = new Bitmap(gif)) Assert.True(Near(frame.GetPixel(15, 10), colors[i]), i + " " + frame.GetPixel(15, 10));
                }
            }
        }
    }
}
