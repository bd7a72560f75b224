/*
 * These tests drive EditorForm through its picture-box mouse handlers, menu items and option
 * panels, then check the pixels it produces. Each test opens an editor on a 400x340 white picture
 * that has a green block at (20,300). Mouse input is fed to the handlers by name as synthetic
 * MouseEventArgs through Mouse, Click and Drag, while shortcuts go out as real keystrokes through
 * ProgramFixture.Xdo. Results are read back with Composed, which flattens the picture box's
 * background and overlay into one bitmap, and are compared with Px or Same. Dispose closes every
 * editor a test opened and writes the saved editor location back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ScreenGrabber.Tests
{
    /// <summary>
    /// In xUnit, test classes in the same named collection share the ProgramFixture and never run
    /// in parallel with one another.
    /// </summary>
    [Collection("Program")]
    public class EditorDrawTests : IDisposable
    {
        readonly ProgramFixture p;
        readonly List<EditorForm> opened = new List<EditorForm>();
        /// <summary>
        /// Open moves each editor to Point.Empty, and closing an editor stores its position in this
        /// setting, so the value from before the test is kept here and written back in Dispose.
        /// </summary>
        readonly Point savedLoc = Properties.Settings.Default.editorFormLoc;
        /// <summary>
        /// Black is what a stroke comes out as when no colour has been picked; the undo test
        /// depends on that.
        /// </summary>
        static readonly Color White = Color.FromArgb(255, 255, 255), Red = Color.FromArgb(255, 0, 0),
            Blue = Color.FromArgb(0, 0, 255), Green = Color.FromArgb(0, 128, 0), Black = Color.FromArgb(0, 0, 0);

        public EditorDrawTests(ProgramFixture p) { this.p = p; }

        public void Dispose()
        {
            // An editor a test already closed is skipped, so Close is called at most once per
            // form.
            foreach (var f in opened) p.Ui(() => { if (!f.IsDisposed) f.Close(); });
            p.Ui(() => { Properties.Settings.Default.editorFormLoc = savedLoc; Properties.Settings.Default.Save(); });
        }

        /// <summary>
        /// Each call builds a fresh bitmap, so Same(Original(), …) always compares against an
        /// untouched copy. The green block covers x 20–59 and y 300–329, which the crop test looks
        /// for.
        /// </summary>
        static Bitmap Original()
        {
            var b = new Bitmap(400, 340);
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(White);
                using (var brush = new SolidBrush(Green)) g.FillRectangle(brush, 20, 300, 40, 30);
            }
            return b;
        }

        EditorForm Open()
        {
            var f = p.Ui(() =>
            {
                var e = new EditorForm();
                e.setImage(new List<Bitmap> { Original() }, "image", 0);
                e.Show();
                e.Location = Point.Empty;
                return e;
            });
            opened.Add(f);
            return f;
        }

        static T Get<T>(object o, string name) { return ProgramFixture.Get<T>(o, name); }

        static PictureBox Pb(EditorForm f) { return Get<PictureBox>(f, "pictureBox1"); }

        /// <summary>
        /// The tool selectors (checkBoxDraw, addShape, btnCrop) are fetched as RadioButton as well,
        /// so checking one switches the editor to that tool.
        /// </summary>
        void Check(object owner, string radio) { p.Ui(() => Get<RadioButton>(owner, radio).Checked = true); }

        void Mouse(EditorForm f, string what, int x, int y, MouseButtons b = MouseButtons.Left)
        {
            // The handler name is built from what, so "Move", "Down" and "Up" reach
            // pictureBox1_MouseMove, _MouseDown and _MouseUp with one click and no wheel delta.
            p.Call(f, "pictureBox1_Mouse" + what, Pb(f), new MouseEventArgs(b, 1, x, y, 0));
        }

        /// <summary>A right press while the left button is held, as Mono reports it: every button that is down.</summary>
        const MouseButtons RightDuringDrag = MouseButtons.Left | MouseButtons.Right;

        void Click(EditorForm f, int x, int y)
        {
            // The Move comes first, so the handler has the pointer at the spot before the press,
            // as a real click would.
            foreach (var what in new[] { "Move", "Down", "Up" }) Mouse(f, what, x, y);
        }

        void Drag(EditorForm f, int x1, int y1, int x2, int y2, Action beforeUp = null)
        {
            Mouse(f, "Move", x1, y1);
            Mouse(f, "Down", x1, y1);
            // Four steps at quarters of the way. For example, Drag(f, 40,100, 160,100) moves to x
            // 70, 100, 130 and 160. The last step lands on the end point.
            for (int i = 1; i <= 4; i++) Mouse(f, "Move", x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4);
            // Runs after the last move but before the release. Tests use it to refresh the picture
            // box or to inject a right press mid-drag.
            beforeUp?.Invoke();
            Mouse(f, "Up", x2, y2);
        }

        /// <summary>
        /// A real key press is sent to the focused editor window, and the method waits up to 3000
        /// ms until the named menu item's Click fires. This proves the shortcut is wired to that
        /// item, rather than calling the item directly. The counting handler is removed again
        /// afterwards.
        /// </summary>
        void Key(EditorForm f, string key, string item)
        {
            var mi = Get<ToolStripMenuItem>(f, item);
            int clicks = 0;
            EventHandler h = (s, e) => clicks++;
            p.Ui(() => mi.Click += h);
            ProgramFixture.Xdo("windowfocus " + p.Ui(() => f.Handle));
            ProgramFixture.Xdo("key " + key);
            ProgramFixture.WaitFor(() => clicks > 0, 3000);
            p.Ui(() => mi.Click -= h);
        }

        void Undo(EditorForm f) { Key(f, "ctrl+z", "menuStripUndo"); }

        /// <summary>
        /// Unlike Undo, this clicks the menu item directly and sends no keystroke.
        /// </summary>
        void ResetAll(EditorForm f) { p.Ui(() => Get<ToolStripMenuItem>(f, "menuStripResetAll").PerformClick()); }

        void PickColor(Control panel, string button, Color c)
        {
            var dlg = Get<ColorDialog>(panel, "colorDialog1");
            // The colour button is posted rather than called through Call, and the code then polls
            // for a visible modal form. It sets the dialog's Color before pressing that form's OK
            // button, so the dialog reports this colour. The method then waits until the form is
            // hidden.
            p.Post(panel, "btnColor_Click", Get<Button>(panel, button), EventArgs.Empty);
            Form form = null;
            ProgramFixture.WaitFor(() => (form = p.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible))) != null);
            p.Ui(() =>
            {
                dlg.Color = c;
                All(form).OfType<Button>().First(x => x.Text == "OK").PerformClick();
            });
            ProgramFixture.WaitFor(() => p.Ui(() => !form.Visible));
        }

        /// <summary>Mono's X11 clipboard does not hand an image back to its owner; then read the image it holds.</summary>
        static Bitmap ClipboardImage()
        {
            var image = Clipboard.GetImage();
            if (image != null) return (Bitmap)image;
            // The fallback reads the private static Clipboard field of Mono's XplatUIX11 type and
            // copies the image held in its image_source member.
            var x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            var data = x11.GetField("Clipboard", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            return new Bitmap(Get<Image>(data, "image_source"));
        }

        /// <summary>
        /// Depth first, with each control listed before its descendants; PickColor uses it to find
        /// the dialog's OK button.
        /// </summary>
        static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))); }

        Bitmap Composed(EditorForm f)
        {
            return p.Ui(() =>
            {
                var pb = Pb(f);
                // The overlay holds strokes with their own alpha (the highlighter test reads 100
                // from it). Drawing it over the background gives the picture as shown, sized by
                // the overlay.
                var b = new Bitmap(pb.Image.Width, pb.Image.Height);
                using (var g = Graphics.FromImage(b))
                {
                    g.DrawImage(pb.BackgroundImage, 0, 0);
                    g.DrawImage(pb.Image, 0, 0);
                }
                return b;
            });
        }

        /// <summary>
        /// Reads the one pixel that is on screen at that picture-box point. This lets a test see a
        /// stroke while the button is still held.
        /// </summary>
        Color Screen(EditorForm f, int x, int y)
        {
            return p.Ui(() =>
            {
                using (var b = new Bitmap(1, 1))
                {
                    using (var g = Graphics.FromImage(b)) g.CopyFromScreen(Pb(f).PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
                    return b.GetPixel(0, 0);
                }
            });
        }

        static void Px(Color expected, Bitmap b, int x, int y)
        {
            // ToArgb includes alpha, so a half-transparent pixel never matches an opaque colour.
            Assert.True(b.GetPixel(x, y).ToArgb() == expected.ToArgb(), $"pixel ({x},{y}) is {b.GetPixel(x, y)}, expected {expected}");
        }

        static void Same(Bitmap a, Bitmap b)
        {
            Assert.Equal(a.Size, b.Size);
            // Only every second column and row is compared, a quarter of the pixels, after the
            // sizes are checked.
            for (int y = 0; y < a.Height; y += 2)
                for (int x = 0; x < a.Width; x += 2)
                    Assert.True(a.GetPixel(x, y).ToArgb() == b.GetPixel(x, y).ToArgb(), $"pixel ({x},{y}) differs");
        }

        [Fact]
        public void FreeDrawTakesPenSizeColourAndHighlighter_RightClickCancels()
        {
            var f = Open();
            var pen = Get<editorPenOptions>(f, "penOptions");
            Check(f, "checkBoxDraw");
            Assert.True(p.Ui(() => pen.Visible));
            // Pen size 6 gives a half width of about 3. Pixels at y 100 and 102 must be red, while
            // y 106 and x 166 (past the stroke end at 160) must stay white.
            p.Ui(() => Get<NumericUpDown>(pen, "penSize").Value = 6);
            PickColor(pen, "btnColor", Red);

            Mouse(f, "Down", 40, 100);
            for (int x = 50; x <= 160; x += 10) Mouse(f, "Move", x, 100);
            // The stroke must already be on screen before the release.
            ProgramFixture.WaitFor(() => Screen(f, 100, 100).ToArgb() == Red.ToArgb(), 3000);
            Mouse(f, "Up", 160, 100);

            // Red at alpha 100 over white comes out near (255,155,155), which the R==255, G==B
            // check in 120–190 below accepts.
            Check(pen, "radioHighlight");
            Drag(f, 40, 150, 160, 150);

            Check(pen, "radioPen");
            Mouse(f, "Down", 40, 200);
            Mouse(f, "Move", 160, 200);
            // A right press during the drag cancels this stroke, so (100,200) stays white.
            Mouse(f, "Down", 160, 200, RightDuringDrag);
            Mouse(f, "Up", 160, 200, MouseButtons.Right);

            var b = Composed(f);
            Px(Red, b, 100, 100);
            Px(Red, b, 100, 102);
            Px(White, b, 100, 106);
            Px(White, b, 166, 100);
            var h = b.GetPixel(100, 150);
            Assert.True(h.R == 255 && h.G > 120 && h.G < 190 && h.B == h.G, "highlighter pixel " + h);
            Assert.Equal(100, p.Ui(() => ((Bitmap)Pb(f).Image).GetPixel(100, 150).A));
            Px(White, b, 100, 200);
        }

        [Fact]
        public void TextTakesFontSizeStyleAndColour_DragsAndBurnsIn_CancelDrops()
        {
            var f = Open();
            var t = Get<editorAddText>(f, "addText1");
            Check(f, "checkBoxAddText");
            Assert.NotEqual(Cursors.Default, p.Ui(() => Pb(f).Cursor));
            // Clicking with the text tool opens the text panel, and the text starts at about
            // (40,60).
            Click(f, 40, 60);
            Assert.True(p.Ui(() => t.Visible));
            p.Ui(() =>
            {
                Get<NumericUpDown>(t, "fontSize").Value = 28;
                Get<CheckBox>(t, "checkUnderline").Checked = true;
                Get<TextBox>(t, "textBox1").Text = "HI";
            });
            PickColor(t, "btnColor", Blue);
            p.Ui(() => Pb(f).Refresh());
            // The drag moves the text by (100,50) before OK burns it in. Its left edge is
            // therefore expected in 140–150, about the start x of 40 plus 100.
            Drag(f, 45, 60, 145, 110);
            p.Call(t, "btnOK_Click", null, EventArgs.Empty);

            var b = Composed(f);
            var ink = Enumerable.Range(0, b.Width).SelectMany(x => Enumerable.Range(0, b.Height).Select(y => new Point(x, y)))
                .Where(q => b.GetPixel(q.X, q.Y).ToArgb() == Blue.ToArgb()).ToList();
            Assert.NotEmpty(ink);
            int left = ink.Min(q => q.X), right = ink.Max(q => q.X), top = ink.Min(q => q.Y), bottom = ink.Max(q => q.Y);
            Assert.InRange(left, 140, 150);
            Assert.InRange(top, 80, 110);
            Assert.True(bottom - top >= 22, "text height " + (bottom - top));
            // At 28 points the glyphs are at least 22 pixels tall, and the underline shows as a
            // row whose blue spans more than nine tenths of the ink's width.
            Assert.Contains(Enumerable.Range(top, bottom - top + 1), y => ink.Count(q => q.Y == y) > (right - left) * 9 / 10);

            Click(f, 40, 250);
            p.Ui(() => Get<TextBox>(t, "textBox1").Text = "XX");
            // A second text that is cancelled must leave the picture as it was after the first
            // one.
            p.Call(t, "btnCancel_Click", null, EventArgs.Empty);
            Same(b, Composed(f));
        }

        [Fact]
        public void AllTwentyShapesWithFillModesOutlineAndColours_RightClickCancels()
        {
            var f = Open();
            var s = Get<editorAddShape>(f, "addShapes1");
            Check(f, "addShape");
            Assert.True(p.Ui(() => s.Visible));
            p.Ui(() => Get<NumericUpDown>(s, "outlineWidth").Value = 5);
            PickColor(s, "btnColor1", Red);
            PickColor(s, "btnColor2", Blue);
            foreach (var solid in new[] { true, false })
            {
                Check(s, solid ? "radioSolid" : "radioNoFill");
                for (int i = 0; i < 20; i++)
                {
                    p.Ui(() => Get<ListBox>(s, "listShapes").SelectedIndex = i);
                    // Shapes sit in a 5-column grid of 78x72 cells, each dragged 60x56. For
                    // example, i=7 gives x=166, y=82, spanning to (226,138).
                    int x = 10 + i % 5 * 78, y = 10 + i / 5 * 72;
                    Drag(f, x, y, x + 60, y + 56, () => p.Ui(() => Pb(f).Refresh()));
                }
                var b = Composed(f);
                var wrong = new List<string>();
                for (int i = 0; i < 20; i++)
                {
                    int x = 10 + i % 5 * 78, y = 10 + i / 5 * 72;
                    var name = p.Ui(() => Get<ListBox>(s, "listShapes").Items[i].ToString());
                    if (!Enumerable.Range(x, 61).Any(u => Enumerable.Range(y, 57).Any(v => b.GetPixel(u, v).ToArgb() == Red.ToArgb())))
                        wrong.Add(name + " has no outline");
                    // Shape 8 is sampled at (x+15,y+42) and every other shape at its centre
                    // (x+30,y+28). Shape 9 must be red there in both fill modes; the others must
                    // be blue when solid and white with no fill.
                    var inside = i == 8 ? b.GetPixel(x + 15, y + 42) : b.GetPixel(x + 30, y + 28);
                    var want = i == 9 ? Red : solid ? Blue : White;
                    if (inside.ToArgb() != want.ToArgb()) wrong.Add($"{name} inside {inside}");
                }
                Assert.True(wrong.Count == 0, (solid ? "solid: " : "no fill: ") + string.Join("; ", wrong));
                // Shape 0 spans (10,10)–(70,66). With outline width 5, x 11 lies on its left
                // outline and x 14 inside it.
                Px(Red, b, 11, 38);
                Px(solid ? Blue : White, b, 14, 38);
                // Resetting lets the no-fill pass draw on a clean picture.
                ResetAll(f);
            }

            p.Ui(() => Get<ListBox>(s, "listShapes").SelectedIndex = 0);
            // A right press during a shape drag cancels it; the following Up is sent with the
            // default left button.
            Mouse(f, "Down", 100, 100);
            Mouse(f, "Move", 200, 200);
            Mouse(f, "Down", 200, 200, RightDuringDrag);
            Mouse(f, "Up", 200, 200);
            Same(Original(), Composed(f));
        }

        [Fact]
        public void CropKeepsTheDraggedArea_AClickWithoutDragOrARightClickKeepsIt()
        {
            var f = Open();
            Check(f, "btnCrop");
            // The crop keeps the 100x45 area at (10,290). The crop's (15,15) is the original
            // (25,305) in the green block, and (80,5) is the original (90,295), which is white.
            Drag(f, 10, 290, 110, 335);
            var b = Composed(f);
            Assert.Equal(new Size(100, 45), b.Size);
            Px(Green, b, 15, 15);
            Px(White, b, 80, 5);
            Click(f, 5, 5);
            Assert.Equal(new Size(100, 45), Composed(f).Size);
            // A right press during the drag cancels this crop as well.
            Drag(f, 10, 10, 50, 30, () => Mouse(f, "Down", 50, 30, RightDuringDrag));
            Assert.Equal(new Size(100, 45), Composed(f).Size);
        }

        [Fact]
        public void UndoStepsBackThroughStrokesShapesAndCropsToTheOriginal_AlsoAfterResetAll()
        {
            var f = Open();
            var orig = Original();
            Check(f, "checkBoxDraw");
            Drag(f, 40, 100, 160, 100);
            Check(f, "addShape");
            Drag(f, 200, 20, 260, 70);
            var withShape = Composed(f);
            Check(f, "btnCrop");
            Drag(f, 0, 0, 300, 250);
            Check(f, "checkBoxDraw");
            Drag(f, 40, 200, 160, 200);
            Px(Black, Composed(f), 100, 200);

            // The undo steps run back in order. First the second stroke goes while the 300x250
            // crop stays, then the crop goes, then the shape that covered (230,45), then the first
            // stroke. After that, further undo changes nothing.
            Undo(f);
            var b = Composed(f);
            Assert.Equal(new Size(300, 250), b.Size);
            Px(White, b, 100, 200);
            Px(Black, b, 100, 100);
            Undo(f);
            Same(withShape, Composed(f));
            Undo(f);
            b = Composed(f);
            Px(White, b, 230, 45);
            Px(Black, b, 100, 100);
            Undo(f);
            Same(orig, Composed(f));
            Undo(f);
            Same(orig, Composed(f));

            // After ResetAll, undo does not bring earlier edits back, and a second ResetAll on the
            // original changes nothing.
            ResetAll(f);
            Undo(f);
            Same(orig, Composed(f));
            ResetAll(f);
            Same(orig, Composed(f));
        }

        [Fact]
        public void ResetAllDropsStrokesAndCrops()
        {
            var f = Open();
            Check(f, "checkBoxDraw");
            Drag(f, 40, 100, 160, 100);
            Check(f, "btnCrop");
            Drag(f, 0, 0, 200, 200);
            ResetAll(f);
            Same(Original(), Composed(f));
        }

        [Fact]
        public void CtrlCCopiesTheComposedPicture()
        {
            var f = Open();
            Check(f, "checkBoxDraw");
            Drag(f, 40, 100, 160, 100);
            // The half-transparent highlighter stroke is included, so the copy must match the
            // flattened composition, not just the background.
            Check(Get<editorPenOptions>(f, "penOptions"), "radioHighlight");
            Drag(f, 40, 150, 160, 150);
            p.Ui(() => Clipboard.Clear());
            Key(f, "ctrl+c", "menuStripCopy");
            Assert.True(p.Ui(() => Clipboard.ContainsImage()));
            Same(Composed(f), p.Ui(() => ClipboardImage()));
        }
    }
}
