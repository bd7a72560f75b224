/*
 * Drives the running ScreenGrabber program end to end through its upload paths. Each test starts a
 * local HTTP or FTP server process on a free loopback port and points the settings at it. It then
 * triggers an upload from the main form or an editor and checks what arrives in a per-test temp
 * folder, the Recently Uploaded list and data.xml. The constructor snapshots the settings,
 * progress form, data file, link count and open forms that tests change, and Dispose kills the
 * servers and puts that state back. UI access goes through p.Ui, and waits poll with
 * ProgramFixture.WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace ScreenGrabber.Tests
{
    /// <summary>
    /// xUnit runs classes in the same collection one at a time and hands them the same
    /// ProgramFixture, so every test here shares one program instance.
    /// </summary>
    [Collection("Program")]
    public class UploadTests : IDisposable
    {
        readonly ProgramFixture p;
        readonly Properties.Settings s = Properties.Settings.Default;
        /// <summary>
        /// Kept as object because the endpoint is read and written through the settings indexer by
        /// name.
        /// </summary>
        readonly object endpoint;
        readonly int typeIndex;
        readonly bool edit, uploading;
        readonly string host, user, password;
        readonly Point editorLoc;
        /// <summary>
        /// Not readonly: the failure test moves this baseline forward so Progress ignores a notice
        /// it has already seen.
        /// </summary>
        uploadProgressForm progressBefore;
        /// <summary>
        /// Unique per test instance. The servers store uploads here, and Dispose deletes it
        /// recursively.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sg-uploads-" + Guid.NewGuid().ToString("N"))).FullName;
        readonly string dataFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScreenGrabber", "data.xml");
        readonly string dataBefore;
        readonly ListBox links;
        readonly int linksBefore;
        readonly Form[] formsBefore;
        readonly List<Process> servers = new List<Process>();

        public UploadTests(ProgramFixture p)
        {
            this.p = p;
            endpoint = s["imgurEndpoint"];
            typeIndex = s.uploadTypeIndex;
            edit = s.editScreenshot;
            uploading = s.enableUploading;
            host = s.host; user = s.user; password = s.password;
            editorLoc = s.editorFormLoc;
            progressBefore = ProgramFixture.Get<uploadProgressForm>(p.Main, "upf");
            // Null when the file is absent, so Dispose deletes a file created by the test instead
            // of writing an empty one back.
            dataBefore = File.Exists(dataFile) ? File.ReadAllText(dataFile) : null;
            links = ProgramFixture.Get<ListBox>(p.Main, "imgurLinks");
            // New links are inserted at index 0, so Dispose trims from the front until this count
            // is reached again.
            linksBefore = p.Ui(() => links.Items.Count);
            formsBefore = p.Forms<Form>();
        }

        public void Dispose()
        {
            // Lets any upload notice close before the servers go away and the leftover forms are
            // closed.
            WaitForProgressToClose();
            foreach (var server in servers)
            {
                // WaitForExit makes sure the server has ended before its folder is deleted below.
                server.Kill();
                server.WaitForExit();
            }
            p.Ui(() =>
            {
                // ToArray is needed because closing a form removes it from Application.OpenForms
                // during the loop.
                foreach (var f in Application.OpenForms.Cast<Form>().Except(formsBefore).ToArray()) f.Close();
                while (links.Items.Count > linksBefore) links.Items.RemoveAt(0);
                s["imgurEndpoint"] = endpoint;
                s.uploadTypeIndex = typeIndex;
                s.editScreenshot = edit;
                s.enableUploading = uploading;
                s.host = host; s.user = user; s.password = password;
                s.editorFormLoc = editorLoc;
                // Saving writes the restored values to disk, so later tests and runs read the
                // originals.
                s.Save();
            });
            if (dataBefore != null) File.WriteAllText(dataFile, dataBefore);
            else File.Delete(dataFile);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick an unused port. The listener is stopped so a server
        /// can bind the port, and the failure test uses such a port precisely because nothing
        /// listens there.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Output is redirected and drained asynchronously so the server never blocks on a full
        /// pipe. The call returns once a TCP connection to the port succeeds, or after 30000 ms.
        /// </summary>
        void Serve(string file, string args, int port)
        {
            var server = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            servers.Add(server);
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            ProgramFixture.WaitFor(() =>
            {
                // A successful connect means the server is listening, and the using closes the
                // probe right away.
                try { using (new TcpClient("127.0.0.1", port)) return true; }
                catch (SocketException) { return false; }
            }, 30000);
        }

        void Imgur()
        {
            int port = FreePort();
            Serve("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "imgur-standin.exe")}\" {port} \"{folder}\"", port);
            s.uploadTypeIndex = 0;
            s["imgurEndpoint"] = $"http://127.0.0.1:{port}/3/image.xml";
        }

        /// <summary>
        /// Runs pyftpdlib on loopback with write permission (-w), user sg and password pw, and the
        /// storage folder as its root. Index 1 selects FTP, and the host carries the port as
        /// host:port.
        /// </summary>
        void Ftp()
        {
            int port = FreePort();
            Serve("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -u sg -P pw -d \"{folder}\"", port);
            s.uploadTypeIndex = 1;
            s.host = "127.0.0.1:" + port;
            s.user = "sg";
            s.password = "pw";
        }

        /// <summary>The label of the latest upload progress notice this test brought up, or null.</summary>
        string Progress()
        {
            return p.Ui(() =>
            {
                var f = ProgramFixture.Get<uploadProgressForm>(p.Main, "upf");
                // A form equal to progressBefore is one that existed before the test, so it reads
                // as no notice.
                return f == null || f == progressBefore ? null : ProgramFixture.Get<Label>(f, "label1").Text;
            });
        }

        /// <summary>
        /// The notice counts as gone when the upf field is null, disposed or hidden. The wait gives
        /// up after 15000 ms.
        /// </summary>
        void WaitForProgressToClose()
        {
            ProgramFixture.WaitFor(() => p.Ui(() =>
            {
                var f = ProgramFixture.Get<uploadProgressForm>(p.Main, "upf");
                return f == null || f.IsDisposed || !f.Visible;
            }), 15000);
        }

        void WaitForProgress(string text) { ProgramFixture.WaitFor(() => Progress() == text, 30000); }

        /// <summary>
        /// Forms opened since the constructor ran.
        /// </summary>
        T[] New<T>() where T : Form { return p.Forms<T>().Where(f => !formsBefore.Contains(f)).ToArray(); }

        /// <summary>
        /// For example, the pattern "*" lets the FTP tests assert that exactly one file arrived.
        /// </summary>
        string[] Stored(string pattern) { return Directory.GetFiles(folder, pattern); }

        /// <summary>
        /// 64x48 white image with red, blue and lime rectangles. The lime strip covers rows 40 to
        /// 47. Distinct regions make any shift, flip or rescale fail AssertPixels.
        /// </summary>
        static Bitmap Pattern()
        {
            var b = new Bitmap(64, 48);
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Red, 4, 4, 20, 12);
                g.FillRectangle(Brushes.Blue, 30, 20, 30, 24);
                g.FillRectangle(Brushes.Lime, 0, 40, 64, 8);
            }
            return b;
        }

        /// <summary>
        /// One solid 40x30 bitmap per color, and the caller owns each bitmap.
        /// </summary>
        static List<Bitmap> Frames(params Color[] colors)
        {
            return colors.Select(c =>
            {
                var b = new Bitmap(40, 30);
                using (var g = Graphics.FromImage(b)) g.Clear(c);
                return b;
            }).ToList();
        }

        /// <summary>
        /// Exact ARGB comparison, so only lossless output passes. Size is checked first so GetPixel
        /// stays in range.
        /// </summary>
        static void AssertPixels(Bitmap expected, Bitmap actual)
        {
            Assert.Equal(expected.Size, actual.Size);
            for (int y = 0; y < expected.Height; y++)
                for (int x = 0; x < expected.Width; x++)
                    Assert.Equal(expected.GetPixel(x, y).ToArgb(), actual.GetPixel(x, y).ToArgb());
        }

        /// <summary>GIF frames are quantized to a palette, which may move a channel by a few steps.</summary>
        static void AssertNear(Color expected, Color actual)
        {
            // Each channel may differ by at most 15.
            Assert.True(Math.Abs(expected.R - actual.R) < 16 && Math.Abs(expected.G - actual.G) < 16 && Math.Abs(expected.B - actual.B) < 16, $"{expected} != {actual}");
        }

        /// <summary>
        /// The frame count along the time dimension must match the color count. Copying the active
        /// frame into a Bitmap renders it, and its center pixel is compared.
        /// </summary>
        static void AssertFrames(string gif, params Color[] colors)
        {
            using (var img = Image.FromFile(gif))
            {
                Assert.Equal(colors.Length, img.GetFrameCount(FrameDimension.Time));
                for (int i = 0; i < colors.Length; i++)
                {
                    img.SelectActiveFrame(FrameDimension.Time, i);
                    using (var frame = new Bitmap(img))
                        AssertNear(colors[i], frame.GetPixel(frame.Width / 2, frame.Height / 2));
                }
            }
        }

        /// <summary>Waits for a new link at the top of the Recently Uploaded list and in data.xml.</summary>
        string NewLink()
        {
            // Exactly one more entry is expected. A second upload would overshoot this count and
            // time out the wait.
            ProgramFixture.WaitFor(() => p.Ui(() => links.Items.Count) == linksBefore + 1, 30000);
            string link = p.Ui(() => (string)links.Items[0]);
            // data.xml may be mid-write, so IO and XML errors count as not yet and the poll
            // retries. The link must sit under a parent whose date is the current month name and
            // four-digit year.
            ProgramFixture.WaitFor(() =>
            {
                try
                {
                    return XDocument.Load(dataFile).Descendants("Link")
                        .Any(l => (string)l.Attribute("link") == link && (string)l.Parent.Attribute("date") == DateTime.Now.ToString("MMMM yyyy"));
                }
                catch (Exception e) when (e is IOException || e is System.Xml.XmlException) { return false; }
            });
            // Strips the API path, so the link must start with the server's base URL.
            Assert.StartsWith(s["imgurEndpoint"].ToString().Replace("3/image.xml", ""), link);
            return Path.Combine(folder, link.Substring(link.LastIndexOf('/') + 1));
        }

        void AssertNoLink()
        {
            Assert.Equal(linksBefore, p.Ui(() => links.Items.Count));
            // Also holds when data.xml did not exist before: it must still be absent.
            Assert.Equal(dataBefore, File.Exists(dataFile) ? File.ReadAllText(dataFile) : null);
        }

        /// <summary>
        /// Builds and shows the editor on the UI thread with the given frames and type, for example
        /// "image" or "gif".
        /// </summary>
        EditorForm Editor(List<Bitmap> images, string type)
        {
            return p.Ui(() =>
            {
                var ed = new EditorForm();
                ed.setImage(images, type, 300);
                ed.Show();
                return ed;
            });
        }

        [Fact]
        public void ImgurUploadOfACaptureStoresThePictureAndLogsTheLink()
        {
            Imgur();
            using (var shot = Pattern())
            {
                // Passes a copy, so the program's use of its bitmap cannot affect shot, which is
                // kept for comparison.
                p.Ui(() => p.Main.uploadImage(new Bitmap(shot)));
                string file = NewLink();
                Assert.EndsWith(".png", file);
                using (var stored = new Bitmap(file)) AssertPixels(shot, stored);
            }

            // Files dropped together with editing off are each uploaded as themselves.
            s.editScreenshot = false;
            var colors = new[] { Color.Red, Color.Blue };
            var dropped = Frames(colors).Select((b, i) =>
            {
                // Unique names keep parallel or repeated runs from colliding in the temp folder.
                var f = Path.Combine(Path.GetTempPath(), "sg-drop-" + i + "-" + Guid.NewGuid().ToString("N") + ".png");
                using (b) b.Save(f, ImageFormat.Png);
                return f;
            }).ToArray();
            try
            {
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, dropped), 0, 0, 0, DragDropEffects.All, DragDropEffects.Move);
                // Invokes the drop handler by name with FileDrop data holding both paths.
                p.Call(p.Main, "groupBox3_DragDrop", ProgramFixture.Get<GroupBox>(p.Main, "groupBox3"), drop);
                // Three entries, because the capture link from the first half is still listed.
                ProgramFixture.WaitFor(() => p.Ui(() => links.Items.Count) == linksBefore + 3, 30000);
                // The two newest links belong to the dropped files. Sorting both sides ignores the
                // order the uploads finish in.
                var stored = p.Ui(() => links.Items.Cast<string>().Take(2).ToArray()).Select(l =>
                {
                    // (20, 15) is the center of a 40x30 frame.
                    using (var b = new Bitmap(Path.Combine(folder, l.Substring(l.LastIndexOf('/') + 1)))) return b.GetPixel(20, 15).ToArgb();
                });
                Assert.Equal(colors.Select(c => c.ToArgb()).OrderBy(c => c), stored.OrderBy(c => c));
            }
            finally { foreach (var f in dropped) File.Delete(f); }
        }

        [Fact]
        public void ImgurUploadOfARecordedGifStoresItsFramesAndLogsTheLink()
        {
            Imgur();
            s.editScreenshot = false;
            // With uploading on and editing off, finishing a recording goes straight to upload.
            s.enableUploading = true;
            p.Call(p.Main, "button2_Click", null, EventArgs.Empty);
            CaptureGif cg = null;
            ProgramFixture.WaitFor(() => (cg = p.Forms<CaptureGif>().FirstOrDefault(f => p.Ui(() => f.Visible))) != null);
            // Presses the left button at (120,470), moves through (200,520) to (260,570) and
            // releases. --sync waits for the first move to land.
            ProgramFixture.Xdo("mousemove --sync 120 470 mousedown 1 sleep 0.1 mousemove 200 520 sleep 0.1 mousemove 260 570 sleep 0.1 mouseup 1");
            var frames = ProgramFixture.Get<List<Bitmap>>(cg, "bitmapList");
            // At least three frames must exist before recording is finished.
            ProgramFixture.WaitFor(() => p.Ui(() => frames.Count) >= 3);
            p.Call(ProgramFixture.Get<GifCaptureBorder>(cg, "captureBorder"), "btnFinish_Click", null, EventArgs.Empty);
            string file = NewLink();
            Assert.EndsWith(".gif", file);
            // Expected colors are sampled from the recorded frames themselves, and AssertFrames
            // allows for palette shifts.
            AssertFrames(file, p.Ui(() => frames.Select(f => f.GetPixel(f.Width / 2, f.Height / 2)).ToArray()));
        }

        [Fact]
        public void FtpUploadStoresTheSentBytesUnderATimeStampedName()
        {
            Ftp();
            byte[] png;
            using (var shot = Pattern())
            using (var ms = new MemoryStream())
            {
                shot.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }
            // Progress is read right after this call without any wait.
            p.Main.FtpUpload(png, "image");
            Assert.Equal("Upload Complete!", Progress());
            string file = Assert.Single(Stored("*"));
            // For example, ScreenGrabber_12345678_123456.png matches: eight digits, an underscore,
            // then six digits.
            Assert.Matches(@"^ScreenGrabber_\d{8}_\d{6}\.png$", Path.GetFileName(file));
            Assert.Equal(png, File.ReadAllBytes(file));
            // FTP uploads must leave both the list and data.xml unchanged.
            AssertNoLink();
        }

        [Fact]
        public void FtpUploadFromTheEditorStoresTheGif()
        {
            Ftp();
            var ed = Editor(Frames(Color.Red, Color.Lime, Color.Blue), "gif");
            p.Call(ed, "uploadToolStripMenuItem_Click", null, EventArgs.Empty);
            // Choosing upload closes the editor.
            Assert.True(p.Ui(() => ed.IsDisposed));
            WaitForProgress("Upload Complete!");
            string file = Assert.Single(Stored("*"));
            Assert.Matches(@"^ScreenGrabber_\d{8}_\d{6}\.gif$", Path.GetFileName(file));
            AssertFrames(file, Color.Red, Color.Lime, Color.Blue);
            AssertNoLink();
        }

        [Fact]
        public void FailedUploadsGiveThePictureBackInAnEditorOrASavePrompt()
        {
            s.uploadTypeIndex = 0;
            // No server listens on this port, so the Imgur request fails.
            s["imgurEndpoint"] = $"http://127.0.0.1:{FreePort()}/3/image.xml";
            using (var shot = Pattern())
            {
                var ed = Editor(new List<Bitmap> { shot }, "image");
                p.Call(ed, "btnUpload_Click", null, EventArgs.Empty);
                WaitForProgress("Upload Failed!");
                EditorForm again = null;
                // A failed image upload opens a second editor holding the picture.
                ProgramFixture.WaitFor(() => (again = New<EditorForm>().FirstOrDefault(f => f != ed)) != null);
                using (var back = p.Ui(() => new Bitmap(ProgramFixture.Get<Bitmap>(again, "screenGrab")))) AssertPixels(shot, back);
                var box = New<myMessageBox>().Single();
                Assert.Equal("Upload Failed", p.Ui(() => box.Text));
                // For an image failure the message box shows no Yes/Save button.
                Assert.False(p.Ui(() => ProgramFixture.Get<Button>(box, "btnYes").Visible));
                p.Ui(() => { box.Close(); again.Close(); });
            }
            WaitForProgressToClose();
            // Takes the finished notice as the new baseline, so the next WaitForProgress waits for
            // the FTP failure rather than matching the first failure's "Upload Failed!".
            progressBefore = ProgramFixture.Get<uploadProgressForm>(p.Main, "upf");

            s.uploadTypeIndex = 1;
            // Again a port with no listener, now for FTP.
            s.host = "127.0.0.1:" + FreePort();
            var gifEditor = Editor(Frames(Color.Red, Color.Blue), "gif");
            p.Call(gifEditor, "btnUpload_Click", null, EventArgs.Empty);
            WaitForProgress("Upload Failed!");
            myMessageBox prompt = null;
            ProgramFixture.WaitFor(() => (prompt = New<myMessageBox>().FirstOrDefault()) != null);
            Assert.Equal("Gif Upload Failed", p.Ui(() => prompt.Text));
            // A failed GIF upload offers to save through btnYes instead of reopening an editor.
            Assert.Equal("Save", p.Ui(() => ProgramFixture.Get<Button>(prompt, "btnYes").Text));
            Assert.True(p.Ui(() => ProgramFixture.Get<Button>(prompt, "btnYes").Visible));
            Assert.Empty(New<EditorForm>());
            AssertNoLink();
        }
    }
}
