/*
 * Drives the running program's main form as a user would and checks what reaches the editor, the
 * upload log, the settings dialog and the tray. Every test works through the shared
 * ProgramFixture: handlers are called by name on the UI thread, private fields are read by
 * reflection, and xdotool sends real keys and mouse moves. Top-most blocks of one colour put known
 * pixels on the screen, so a captured image can be checked against their bounds. The constructor
 * records the open editors, the editor location and the upload data file, and Dispose closes what
 * the test opened and puts those back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ScreenGrabber.Tests
{
    /// <summary>
    /// Joining the "Program" collection gives these tests the one shared ProgramFixture, and xUnit
    /// runs tests of one collection one after another, so they never fight over the screen,
    /// keyboard or settings.
    /// </summary>
    [Collection("Program")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// The three-argument FromArgb makes each colour fully opaque, which is what a screen
        /// capture gives back.
        /// </summary>
        static readonly Color Red = Color.FromArgb(200, 0, 0), Blue = Color.FromArgb(0, 0, 200), Green = Color.FromArgb(0, 160, 0);
        readonly ProgramFixture p;
        readonly Properties.Settings s = Properties.Settings.Default;
        /// <summary>
        /// Editors that were already open when the test began; NewEditor and Dispose leave them
        /// out, so only editors this test caused are found or closed.
        /// </summary>
        readonly EditorForm[] editorsBefore;
        readonly Point editorLoc;
        /// <summary>
        /// Every block shown through Block is kept here so Dispose can close it, even when an
        /// assertion failed midway.
        /// </summary>
        readonly List<Form> blocks = new List<Form>();
        /// <summary>
        /// The upload log file, read by the link tests and rewritten by the log test.
        /// </summary>
        readonly string dataFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScreenGrabber", "data.xml");
        /// <summary>
        /// Null when there was no data file, so Dispose deletes the file instead of writing old
        /// text back.
        /// </summary>
        readonly string dataBefore;

        public MainFormTests(ProgramFixture p)
        {
            this.p = p;
            editorsBefore = p.Forms<EditorForm>();
            editorLoc = s.editorFormLoc;
            dataBefore = File.Exists(dataFile) ? File.ReadAllText(dataFile) : null;
        }

        public void Dispose()
        {
            p.Ui(() =>
            {
                // ToArray takes a snapshot first, because closing a form removes it from
                // Application.OpenForms while the query would still be walking it.
                foreach (var f in Application.OpenForms.OfType<EditorForm>().Except(editorsBefore).Concat(blocks).ToArray()) f.Close();
                s.editorFormLoc = editorLoc;
                s.Save();
            });
            // Runs off the UI thread after the forms are closed, so no program handler is writing
            // the log at the same moment.
            if (dataBefore != null) File.WriteAllText(dataFile, dataBefore);
            else File.Delete(dataFile);
        }

        Form Block(Color c, Rectangle r) { var b = p.Block(c, r); blocks.Add(b); return b; }

        /// <summary>
        /// Polls the open forms until one that was not open before the test shows up; WaitFor
        /// throws after its default 10 seconds if no editor comes.
        /// </summary>
        EditorForm NewEditor()
        {
            EditorForm ed = null;
            ProgramFixture.WaitFor(() => (ed = p.Forms<EditorForm>().Except(editorsBefore).FirstOrDefault()) != null);
            return ed;
        }

        /// <summary>
        /// Copies the editor's private screenGrab bitmap on the UI thread, so the caller's using
        /// disposes only the copy and never the editor's own image.
        /// </summary>
        Bitmap EditorImage() { var ed = NewEditor(); return p.Ui(() => new Bitmap(ProgramFixture.Get<Bitmap>(ed, "screenGrab"))); }

        /// <summary>
        /// ORs full alpha into the expected value before comparing whole ARGB integers; for Red,
        /// expected becomes 0xFFC80000, and a pixel off by one channel step fails.
        /// </summary>
        static void AssertColor(Color expected, Color actual) { Assert.Equal(expected.ToArgb() | unchecked((int)0xFF000000), actual.ToArgb()); }

        IntPtr Handle(Control c) { return p.Ui(() => c.Handle); }

        // Without a window manager Mono only takes the keyboard on a focus change between unrelated windows.
        void Focus(params Control[] chain) { foreach (var c in chain) ProgramFixture.Xdo("windowfocus --sync " + Handle(c)); }

        /// <summary>
        /// Moves the real pointer to the centre of the control's client area in screen coordinates
        /// and presses and releases the button there; button 1 is the left button.
        /// </summary>
        void Click(Control c, int button = 1)
        {
            var r = p.Ui(() => c.RectangleToScreen(c.ClientRectangle));
            ProgramFixture.Xdo($"mousemove --sync {r.X + r.Width / 2} {r.Y + r.Height / 2} mousedown {button} sleep 0.1 mouseup {button}");
        }

        /// <summary>
        /// Asks xwininfo about the control's X window and treats the map state IsViewable in its
        /// output as shown on screen.
        /// </summary>
        bool Viewable(Control c)
        {
            using (var x = Process.Start(new ProcessStartInfo("xwininfo", "-id " + Handle(c)) { UseShellExecute = false, RedirectStandardOutput = true }))
                return x.StandardOutput.ReadToEnd().Contains("IsViewable");
        }

        /// <summary>
        /// Short form of the fixture's reflection reader, which also searches base classes for the
        /// field.
        /// </summary>
        static T Field<T>(object o, string name) { return ProgramFixture.Get<T>(o, name); }

        [Fact]
        public void SelectiveShotHandsTheDraggedAreaToTheEditor()
        {
            Focus(Block(Red, new Rectangle(100, 450, 100, 100)));
            Block(Blue, new Rectangle(200, 450, 100, 100));
            p.Call(p.Main, "selectiveShotToolStripMenuItem_Click", null, EventArgs.Empty);
            ProgramFixture.WaitFor(() => p.Forms<SelectiveScreenShot>().Any(f => f.Visible));
            ProgramFixture.Xdo("key Escape");
            ProgramFixture.WaitFor(() => Field<SelectiveScreenShot>(p.Main, "win") == null);

            p.Call(p.Main, "button1_Click", null, EventArgs.Empty);
            ProgramFixture.WaitFor(() => p.Forms<SelectiveScreenShot>().Any(f => f.Visible));
            // The drag runs from (150,470) to (250,520), so the area is 100 by 50; it starts
            // halfway into the red block at x 100 to 199, so image columns 0 to 49 are red and
            // columns 50 to 99 fall on the blue block at x 200 to 299.
            ProgramFixture.Xdo("mousemove --sync 150 470 mousedown 1 sleep 0.1 mousemove 200 500 sleep 0.1 mousemove 250 520 sleep 0.1 mouseup 1");
            using (var img = EditorImage())
            {
                Assert.Equal(new Size(100, 50), img.Size);
                AssertColor(Red, img.GetPixel(0, 0));
                AssertColor(Red, img.GetPixel(49, 49));
                AssertColor(Blue, img.GetPixel(50, 0));
                AssertColor(Blue, img.GetPixel(99, 49));
            }
            // After the drag the selection overlay must be closed, not just hidden.
            Assert.Empty(p.Forms<SelectiveScreenShot>());
        }

        [Fact]
        public void FullScreenHotkeyGivesTheEditorTheWholeScreen()
        {
            Focus(Block(Green, new Rectangle(400, 120, 120, 90)));
            ProgramFixture.Xdo("key alt+Print");
            using (var img = EditorImage())
            {
                Assert.Equal(p.Ui(() => Screen.PrimaryScreen.Bounds.Size), img.Size);
                AssertColor(Green, img.GetPixel(400, 120));
                AssertColor(Green, img.GetPixel(519, 209));
            }
        }

        [Fact]
        public void WindowHotkeyGivesTheEditorTheActiveWindow()
        {
            Block(Red, new Rectangle(300, 120, 60, 40));
            Focus(Block(Green, new Rectangle(360, 120, 120, 90)));
            ProgramFixture.Xdo("key shift+Print");
            using (var img = EditorImage())
            {
                // The image must be exactly the focused block's 120 by 90, with its first and last
                // pixels green.
                Assert.Equal(new Size(120, 90), img.Size);
                AssertColor(Green, img.GetPixel(0, 0));
                AssertColor(Green, img.GetPixel(119, 89));
            }
        }

        /// <summary>
        /// Writes a 30 by 20 red image whose columns 10 to 29 are blue, under a unique temp name
        /// with the given extension.
        /// </summary>
        static string TwoColourPng(string ext)
        {
            var file = Path.Combine(Path.GetTempPath(), "sg-mainform-" + Guid.NewGuid().ToString("N") + ext);
            using (var b = new Bitmap(30, 20))
            {
                using (var g = Graphics.FromImage(b)) { g.Clear(Red); g.FillRectangle(new SolidBrush(Blue), 10, 0, 20, 20); }
                b.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// Pixel (9,19) is the last red column at the bottom row and (10,0) the first blue column,
        /// so any shift or scaling of the loaded file shows up.
        /// </summary>
        static void AssertTwoColour(Bitmap img)
        {
            Assert.Equal(new Size(30, 20), img.Size);
            AssertColor(Red, img.GetPixel(9, 19));
            AssertColor(Blue, img.GetPixel(10, 0));
        }

        [Fact]
        public void DroppedImageFileOpensInTheEditor()
        {
            // The .txt copy holds the same PNG bytes, so only the extension differs between the
            // refused and the accepted drag.
            var png = TwoColourPng(".png");
            var txt = Path.ChangeExtension(png, ".txt");
            File.Copy(png, txt);
            try
            {
                var box = Field<GroupBox>(p.Main, "groupBox3");
                // Each drag offers one file path as FileDrop with every effect allowed and the
                // effect starting at None; the DragEnter handler writes its decision into Effect.
                Func<string, DragEventArgs> drag = f => new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { f }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                var refused = drag(txt);
                p.Call(p.Main, "groupBox3_DragEnter", box, refused);
                Assert.Equal(DragDropEffects.None, refused.Effect);
                var taken = drag(png);
                p.Call(p.Main, "groupBox3_DragEnter", box, taken);
                Assert.Equal(DragDropEffects.Move, taken.Effect);
                p.Call(p.Main, "groupBox3_DragDrop", box, taken);
                using (var img = EditorImage()) AssertTwoColour(img);
            }
            finally { File.Delete(png); File.Delete(txt); }
        }

        [Fact]
        public void BrowsedImageFileOpensInTheEditor()
        {
            var png = TwoColourPng(".png");
            try
            {
                p.Post(p.Main, "noFocusButton1_Click", null, EventArgs.Empty);
                Form dialog = null;
                // The dialog is found by its title and visibility, then focused after the main
                // form, since the keyboard only moves between unrelated windows on a focus change.
                ProgramFixture.WaitFor(() => (dialog = p.Forms<Form>().FirstOrDefault(f => f.Text == "Open" && f.Visible)) != null);
                Focus(p.Main, dialog);
                // Types the temp file's full path into the dialog and presses Return to open it.
                ProgramFixture.Xdo("type --delay 10 " + png);
                ProgramFixture.Xdo("key Return");
                using (var img = EditorImage()) AssertTwoColour(img);
            }
            finally { File.Delete(png); }
        }

        [Fact]
        public void RecentLinkIsListedLoggedAndCopied()
        {
            // A fresh GUID makes the link unique, so it cannot match a line left in the log by
            // another test.
            var link = "http://127.0.0.1/recent-" + Guid.NewGuid().ToString("N") + ".png";
            var list = Field<ListBox>(p.Main, "imgurLinks");
            p.Main.TextToBox(link);
            try
            {
                Assert.Equal(link, p.Ui(() => list.Items[0].ToString()));
                Assert.Contains(link, File.ReadAllText(dataFile));
                var row = p.Ui(() => list.GetItemRectangle(0));
                p.Call(p.Main, "imgurLinks_MouseDown", list, new MouseEventArgs(MouseButtons.Right, 1, row.X + 5, row.Y + 5, 0));
                p.Ui(() => list.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Copy").PerformClick());
                Assert.Equal(link, p.Ui(() => Clipboard.GetText()));
                // The y coordinate is two pixels below the last row's bottom edge, where no item
                // lies.
                p.Call(p.Main, "imgurLinks_MouseDown", list, new MouseEventArgs(MouseButtons.Right, 1, row.X + 5, p.Ui(() => list.GetItemRectangle(list.Items.Count - 1).Bottom) + 2, 0));
                Assert.Null(p.Ui(() => list.ContextMenu));
            }
            finally { p.Ui(() => list.Items.Remove(link)); }
        }

        [Fact]
        public void UploadLogShowsCopiesAndDeletesLinksAndMonths()
        {
            // The data folder may not exist yet under the fixture's fresh data directory.
            Directory.CreateDirectory(Path.GetDirectoryName(dataFile));
            File.WriteAllText(dataFile, "<uploads><Date date=\"January 2020\"><Link link=\"http://127.0.0.1/a.png\" /><Link link=\"http://127.0.0.1/b.png\" /></Date>"
                + "<Date date=\"February 2020\"><Link link=\"http://127.0.0.1/c.png\" /></Date></uploads>");
            p.Call(p.Main, "uploadHistoryToolStripMenuItem_Click", null, EventArgs.Empty);
            var log = Field<UploadHistory>(p.Main, "uploadHistory");
            var tree = Field<TreeView>(log, "treeView1");
            try
            {
                Func<string[]> shown = () => p.Ui(() => tree.Nodes.Cast<TreeNode>().Select(d => d.Text + ":" + string.Join(",", d.Nodes.Cast<TreeNode>().Select(l => l.Text.Substring(17)))).ToArray());
                // Months and links show in the reverse of their file order: February before
                // January, b.png before a.png.
                Assert.Equal(new[] { "February 2020:c.png", "January 2020:b.png,a.png" }, shown());
                Action<TreeNode, string> menu = (node, item) =>
                {
                    p.Call(log, "treeView1_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0));
                    p.Ui(() => node.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == item).PerformClick());
                };
                // Because the order is reversed, January is the second top node and a.png the
                // second link under it.
                var january = p.Ui(() => tree.Nodes[1]);
                var a = p.Ui(() => january.Nodes[1]);
                menu(a, "Copy");
                Assert.Equal("http://127.0.0.1/a.png", p.Ui(() => Clipboard.GetText()));
                menu(a, "Delete");
                Assert.Equal(new[] { "February 2020:c.png", "January 2020:b.png" }, shown());
                Assert.DoesNotContain("a.png", File.ReadAllText(dataFile));

                var february = p.Ui(() => tree.Nodes[0]);
                // Moves the pointer away from the points where the message box buttons are later
                // clicked.
                ProgramFixture.Xdo("mousemove 300 300");
                // The first round answers No and must keep February; the second answers Yes and
                // must remove it, each round waiting until the message box has closed.
                foreach (var answer in new[] { "btnNo", "btnYes" })
                {
                    menu(february, "Delete");
                    myMessageBox box = null;
                    ProgramFixture.WaitFor(() => (box = p.Forms<myMessageBox>().FirstOrDefault(f => f.Visible)) != null);
                    Assert.Contains("February 2020", p.Ui(() => Field<Label>(box, "lblMessage").Text));
                    Click(Field<Button>(box, answer));
                    ProgramFixture.WaitFor(() => p.Forms<myMessageBox>().Length == 0);
                }
                Assert.Equal(new[] { "January 2020:b.png" }, shown());
                var xml = File.ReadAllText(dataFile);
                Assert.DoesNotContain("February 2020", xml);
                Assert.Contains("b.png", xml);
            }
            finally { p.Ui(() => log.Close()); }
        }

        [Fact]
        public void HotkeyRecordedInTheSettingsIsTheOneThatFires()
        {
            // The settings dialog is a long-lived field of the main form, so it is shown and
            // hidden rather than created for each opening.
            var dialog = Field<settings>(p.Main, "settingsForm");
            var sound = Field<CheckBox>(dialog, "enableSoundBox");
            var field = Field<TextBox>(dialog, "fullText");
            // The original hotkey and sound settings are kept so the finally block can restore
            // them.
            var (mod, key, enableSound) = (s.screenMod, s.keyScreen, s.enableSound);
            try
            {
                p.Call(p.Main, "optionsToolStripMenuItem_Click", null, EventArgs.Empty);
                p.Ui(() => sound.Checked = !enableSound);
                // Cancel must drop the toggled sound box: the stored setting is unchanged, and
                // reopening the dialog shows the stored value again.
                p.Call(dialog, "cancelButton_Click", null, EventArgs.Empty);
                Assert.Equal(enableSound, s.enableSound);
                p.Call(p.Main, "optionsToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(enableSound, p.Ui(() => sound.Checked));

                Focus(p.Main, dialog);
                Click(field);
                ProgramFixture.WaitFor(() => p.Ui(() => field.Focused));
                // The field records a pressed combination as text, here "Ctrl + Shift + F7", and
                // OK stores its modifier value and key in the settings.
                ProgramFixture.Xdo("key ctrl+shift+F7");
                ProgramFixture.WaitFor(() => p.Ui(() => field.Text) == "Ctrl + Shift + F7");
                Click(Field<Button>(dialog, "okButton"));
                ProgramFixture.WaitFor(() => !p.Ui(() => dialog.Visible));
                Assert.Equal(6, s.screenMod);
                Assert.Equal(Keys.F7, s.keyScreen);

                Focus(Block(Green, new Rectangle(400, 120, 120, 90)));
                ProgramFixture.Xdo("key alt+Print");
                // Nothing is expected to appear, so there is no event to wait on; the sleep gives
                // the old Alt+Print hotkey time to open an editor if it were still live.
                Thread.Sleep(800);
                Assert.Empty(p.Forms<EditorForm>().Except(editorsBefore));
                ProgramFixture.Xdo("key ctrl+shift+F7");
                using (var img = EditorImage())
                {
                    Assert.Equal(p.Ui(() => Screen.PrimaryScreen.Bounds.Size), img.Size);
                    AssertColor(Green, img.GetPixel(450, 150));
                }
            }
            finally
            {
                // The hotkey settings are restored and saved before settingsForm_OKButtonHit runs,
                // so that handler runs on the values from before the test.
                p.Ui(() => { dialog.Hide(); s.screenMod = mod; s.keyScreen = key; s.Save(); });
                p.Call(p.Main, "settingsForm_OKButtonHit", null, EventArgs.Empty);
            }
        }

        [Fact]
        public void AboutShowsTheAssemblyProductAndVersion()
        {
            // The About box is a field of the main form; OK must close and dispose it, not only
            // hide it.
            p.Call(p.Main, "aboutToolStripMenuItem_Click", null, EventArgs.Empty);
            var about = Field<AboutBox1>(p.Main, "aboutBox");
            var asm = typeof(MainForm).Assembly;
            Assert.True(p.Ui(() => about.Visible));
            Assert.Equal(asm.GetCustomAttribute<AssemblyProductAttribute>().Product, p.Ui(() => Field<Label>(about, "labelProductName").Text));
            // Contains rather than Equal, since the label may carry text around the version
            // number.
            Assert.Contains(asm.GetName().Version.ToString(), p.Ui(() => Field<Label>(about, "labelVersion").Text));
            p.Call(about, "okButton_Click", null, EventArgs.Empty);
            Assert.True(p.Ui(() => about.IsDisposed));
        }

        [Fact]
        public void WindowHidesToTheTrayComesBackAndKeepsItsPlace()
        {
            var main = p.Main;
            var (loc, saved) = (p.Ui(() => main.Location), s.mainFormLoc);
            var left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            try
            {
                p.Call(main, "hideWindowToolStripMenuItem_Click", null, EventArgs.Empty);
                ProgramFixture.WaitFor(() => !Viewable(main));
                p.Call(main, "notifyIcon1_MouseClick", null, left);
                ProgramFixture.WaitFor(() => Viewable(main));

                // Closing the window must only hide it, keep the form undisposed and save its
                // position; Reload reads the saved settings back, so (210,120) proves the save
                // happened.
                p.Ui(() => { main.Location = new Point(210, 120); main.Close(); });
                ProgramFixture.WaitFor(() => !Viewable(main));
                Assert.False(main.IsDisposed);
                p.Ui(() => s.Reload());
                Assert.Equal(new Point(210, 120), s.mainFormLoc);
                p.Call(main, "notifyIcon1_MouseDoubleClick", null, left);
                ProgramFixture.WaitFor(() => Viewable(main));

                p.Ui(() => main.Close());
                ProgramFixture.WaitFor(() => !Viewable(main));
                p.Call(main, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                ProgramFixture.WaitFor(() => Viewable(main));
                Assert.True(MainForm.Notifier.Visible);
            }
            finally
            {
                // Shows the window again and puts back both its location and the saved setting,
                // whichever step failed.
                p.Ui(() => { main.Show(); main.Location = loc; s.mainFormLoc = saved; s.Save(); });
            }
        }
    }
}
