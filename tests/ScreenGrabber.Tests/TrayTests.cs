/*
 * Checks the tray form's capture jobs end to end by reading the PNG files written to the fixture's
 * Desktop folder, and checks single-instance start and both exits on separate program copies.
 * Screen state is read through xdotool, xwininfo and screen captures, so each step waits until a
 * window, file or pixel appears. WithChildren starts copies through the launcher with their own
 * folders and kills what is left afterwards. Windows, Geometry and Run wrap the X tools, and
 * ClickLastMenuItem and TrayIcons find menus and tray icons by their X windows.
 */
using System;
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
    /// <summary>ScreenGrabberForm's tray jobs, the second start and MainForm's File → Exit.</summary>
    [Collection("Program")]
    public class TrayTests
    {
        /// <summary>
        /// The built program, five folders above the test output directory; WithChildren starts
        /// copies from here.
        /// </summary>
        static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/bin/Debug/net48"));
        readonly ProgramFixture p;
        public TrayTests(ProgramFixture p) { this.p = p; }

        [Fact]
        public void CtrlPrintSavesTheScreenUnderTheNextFreeNumber()
        {
            var color = Color.FromArgb(20, 160, 60);
            var block = Block(color, new Rectangle(200, 150, 60, 40));
            try
            {
                // A capture that hid its overlay can leave the X keyboard focus on None, where no key arrives.
                ProgramFixture.Xdo("windowfocus --sync " + p.Ui(() => block.Handle));
                for (int press = 0; press < 2; press++)
                {
                    var before = p.Shots();
                    int n = 1;
                    while (File.Exists(Shot(n))) n++;
                    ProgramFixture.Xdo("key ctrl+Print");
                    using (var shot = p.NewShot(before))
                    {
                        Assert.Equal(Screen.PrimaryScreen.Bounds.Size, shot.Size);
                        // (230,170) lies inside the block that spans x 200 to 259 and y 150 to
                        // 189.
                        Assert.Equal(color.ToArgb(), shot.GetPixel(230, 170).ToArgb());
                    }
                    Assert.Equal(new[] { Shot(n) }, p.Shots().Except(before));
                }
            }
            finally { p.Ui(() => block.Close()); }
        }

        [Fact]
        public void AreaCaptureSavesTheConfirmedAreaAndEscapeSavesNothing()
        {
            var color = Color.FromArgb(40, 60, 200);
            var block = Block(color, new Rectangle(300, 300, 100, 80));
            try
            {
                var before = p.Shots();
                p.Call(p.Grabber, "AreaCaptureItem_Click", null, EventArgs.Empty);
                SelectArea("Return");
                using (var shot = p.NewShot(before))
                {
                    // The drag from (290,290) to (420,390) gives 130 by 100; the block at
                    // (300,300) then starts at (10,10) in the shot and its last pixel, 100 by 80
                    // later, is (109,89), while (9,9) and (110,90) lie just outside it.
                    Assert.Equal(new Size(130, 100), shot.Size);
                    foreach (var pt in new[] { new Point(10, 10), new Point(109, 89) })
                        Assert.Equal(color.ToArgb(), shot.GetPixel(pt.X, pt.Y).ToArgb());
                    foreach (var pt in new[] { new Point(9, 9), new Point(110, 90) })
                        Assert.NotEqual(color.ToArgb(), shot.GetPixel(pt.X, pt.Y).ToArgb());
                }
                before = p.Shots();
                SelectArea("Escape");
                // Escape on the CropBox only closes the box; a second Escape sent to the DrawForm
                // ends the capture, which the drawthread field shows by no longer being alive.
                ProgramFixture.WaitFor(() => !p.Forms<CropBox>().Any(f => f.Visible));
                ProgramFixture.Xdo($"key --window {Windows("--name ^DrawForm$").Single()} Escape");
                ProgramFixture.WaitFor(() => !ProgramFixture.Get<Thread>(p.Grabber, "drawthread").IsAlive);
                Assert.Equal(before, p.Shots());
            }
            finally { p.Ui(() => block.Close()); }
        }

        /// <summary>Drags from (290,290) to (420,390) on the DrawForm, then sends the key to the CropBox.</summary>
        void SelectArea(string key)
        {
            // Waits for the drawing overlay with no CropBox yet, so a box left from an earlier
            // selection is not mistaken for the new one.
            ProgramFixture.WaitFor(() => p.Forms<DrawForm>().Any(f => f.Visible) && !p.Forms<CropBox>().Any(f => f.Visible));
            ProgramFixture.Xdo("mousemove 290 290 mousedown 1 sleep 0.1 mousemove 350 340 sleep 0.1 mousemove 420 390 sleep 0.1 mouseup 1");
            // The CropBox is expected modal at the selection grown by 8 pixels on each side: 290 -
            // 8 = 282 and 130 + 16 = 146; its single X window is then found by name so the key
            // goes straight to it.
            ProgramFixture.WaitFor(() => p.Forms<CropBox>().Any(f => f.Modal && f.Visible && f.Bounds == new Rectangle(282, 282, 146, 116)) && Windows("--name ^CropBox$").Length == 1);
            ProgramFixture.Xdo($"key --window {Windows("--name ^CropBox$")[0]} {key}");
        }

        [Fact]
        public void CopyToClipboardShowsANoticeAndPutsTheScreenOnTheClipboard()
        {
            var color = Color.FromArgb(200, 120, 30);
            var block = Block(color, new Rectangle(250, 500, 60, 40));
            try
            {
                // Posted, since the handler shows its notice while it runs; a Call would wait for
                // the notice to close.
                p.Post(p.Grabber, "ClipBoardItem_Click", null, EventArgs.Empty);
                ProgramFixture.WaitFor(NoticeShown, 5000);
                // A call queued on the UI thread after the posted handler returns only once that
                // handler is done, so the notice must already be gone.
                p.Ui(() => 0);
                Assert.False(NoticeShown());
                Assert.True(p.Ui(() => Clipboard.ContainsImage()));
                var image = ClipboardImage();
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, image.Size);
                Assert.Equal(color.ToArgb(), image.GetPixel(280, 520).ToArgb());
            }
            finally { p.Ui(() => block.Close()); }
        }

        static bool NoticeShown()
        {
            // Reads OpenForms from the test thread while the UI thread may change it; an
            // InvalidOperationException from that is taken as no notice yet.
            try { return Application.OpenForms.Cast<Form>().Any(f => f.Name == "MessageForm" && f.Visible); }
            catch (InvalidOperationException) { return false; }
        }

        /// <summary>
        /// Mono's Clipboard.GetImage gives null (its X11 driver turns no image format into an Image), so the image
        /// is read where the driver keeps what this program put on the clipboard.
        /// </summary>
        static Bitmap ClipboardImage()
        {
            var data = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Clipboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return (Bitmap)data.GetType().GetField("image_source", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(data);
        }

        /// <summary>With an image on the clipboard the job cannot work under Mono (Clipboard.GetImage is null).</summary>
        [Fact]
        public void ClipboardToDesktopSavesNothingWithoutAnImage()
        {
            // Putting text on the clipboard ensures it holds no image, so the job must leave the
            // Desktop as it was.
            p.Ui(() => Clipboard.SetText("no image"));
            var before = p.Shots();
            p.Call(p.Grabber, "ClipboardToPictureItem_Click", null, EventArgs.Empty);
            Assert.Equal(before, p.Shots());
        }

        [Fact]
        public void PickWindowSavesTheClickedWindowAndRightClickCancels()
        {
            // xlogo is opened at a known place with no border, so its window is exactly this area.
            var area = new Rectangle(880, 460, 160, 120);
            var xlogo = Process.Start(new ProcessStartInfo("xlogo", $"-geometry {area.Width}x{area.Height}+{area.X}+{area.Y} -bw 0") { UseShellExecute = false });
            try
            {
                Bitmap drawn = null;
                // Waits until xlogo has drawn, seen as white in the top-left pixel, and keeps that
                // capture for the comparison below.
                ProgramFixture.WaitFor(() => (drawn = Capture(area)).GetPixel(0, 0).ToArgb() == Color.White.ToArgb());
                ProgramFixture.Xdo($"mousemove {area.X + 20} {area.Y + 20}");
                var before = p.Shots();
                Pick(area, 1);
                using (drawn)
                using (var shot = p.NewShot(before))
                {
                    Assert.Equal(area.Size, shot.Size);
                    // Walks every pixel by one index: x = i % width and y = i / width, so with
                    // width 160, i = 161 is (1,1); the saved shot must match the earlier capture
                    // at every point.
                    Assert.Equal(0, Enumerable.Range(0, area.Width * area.Height).Count(i => shot.GetPixel(i % area.Width, i / area.Width) != drawn.GetPixel(i % area.Width, i / area.Width)));
                }
                before = p.Shots();
                // Button 3, the right button, must cancel: no new file, and no ScreenBlocker
                // window left on screen.
                Pick(area, 3);
                // Pick Window holds the UI thread until the click, so this queued call returns
                // only after the job has finished.
                p.Ui(() => 0);
                Assert.Equal(before, p.Shots());
                Assert.Empty(Windows("--name ^ScreenBlocker$"));
            }
            finally { xlogo.Kill(); xlogo.Dispose(); }
        }

        /// <summary>The fixture's Block, once it is on the screen.</summary>
        Form Block(Color color, Rectangle bounds)
        {
            var block = p.Block(color, bounds);
            // Polls a screen capture until the block's centre pixel shows its colour, because Show
            // returns before the X server has drawn the window.
            ProgramFixture.WaitFor(() => { using (var b = Capture(bounds)) return b.GetPixel(bounds.Width / 2, bounds.Height / 2).ToArgb() == color.ToArgb(); });
            return block;
        }

        /// <summary>
        /// Copies the given screen area into a new bitmap that the caller owns and disposes.
        /// </summary>
        static Bitmap Capture(Rectangle area)
        {
            var b = new Bitmap(area.Width, area.Height);
            using (var g = Graphics.FromImage(b)) g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            return b;
        }

        /// <summary>Starts Pick Window (it holds the UI thread until the click) and clicks once the highlight covers the area.</summary>
        void Pick(Rectangle area, int button)
        {
            p.Post(p.Grabber, "PickWindowItem_Click", null, EventArgs.Empty);
            // Clicks only once a ScreenBlocker window's geometry equals the area, so the click
            // lands while the picked window is highlighted.
            ProgramFixture.WaitFor(() => Windows("--name ^ScreenBlocker$").Select(Geometry).Contains(area));
            ProgramFixture.Xdo($"mousedown {button} sleep 0.1 mouseup {button}");
        }

        [Fact]
        public void SecondStartShowsTheNoticeAndExits()
        {
            // The first copy takes over Ctrl+PrintScreen from the test's own program for the test.
            Func<string, object[], object> user32 = (name, args) => typeof(ScreenGrabberForm).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
            // Drops the Ctrl+PrintScreen registration on the grabber's window, id 0, for the
            // duration of the test; the finally block registers it again.
            p.Ui(() => user32("UnregisterHotKey", new object[] { p.Grabber.Handle, 0 }));
            try
            {
                var mains = Windows("--name \"^Screen Grabber$\"");
                WithChildren(start =>
                {
                    var first = start();
                    string main = null;
                    // The first copy's main window is the new one compared with the windows shown
                    // before, and the list is taken again before the second start.
                    ProgramFixture.WaitFor(() => (main = Windows("--name \"^Screen Grabber$\"").Except(mains).SingleOrDefault()) != null, 20000);
                    mains = Windows("--name \"^Screen Grabber$\"");
                    var second = start();
                    ProgramFixture.WaitFor(() => Windows("--name ^Notice$").Any(), 20000);
                    // The second start must show only a notice and no new main window; Return
                    // closes it, and it must exit with code 0 while the first copy runs on.
                    Assert.Empty(Windows("--name \"^Screen Grabber$\"").Except(mains));
                    ProgramFixture.Xdo($"key --window {Windows("--name ^Notice$").Single()} Return");
                    Assert.True(second.WaitForExit(15000));
                    Assert.Equal(0, second.ExitCode);
                    Assert.False(first.HasExited);
                    // The child's Desktop folder is read back from its start environment, where
                    // WithChildren set it.
                    var desktop = first.StartInfo.EnvironmentVariables["XDG_DESKTOP_DIR"];
                    ProgramFixture.Xdo("windowfocus --sync " + main);
                    // The key goes to the first copy's focused window, and a screenshot in its
                    // folder proves that copy still handles Ctrl+PrintScreen.
                    ProgramFixture.Xdo("key ctrl+Print");
                    ProgramFixture.WaitFor(() => Directory.GetFiles(desktop, "SG_SCREENSHOT *.png").Any());
                });
            }
            finally { p.Ui(() => user32("RegisterHotKey", new object[] { p.Grabber.Handle, 0, 2, Keys.Snapshot })); }
        }

        [Fact]
        public void TrayExitEndsTheProgram()
        {
            // trayer gives the X display a tray panel, so the child's tray icons become windows
            // that can be found and clicked.
            var trayer = Process.Start(new ProcessStartInfo("trayer", "--edge top --align right --widthtype pixel --width 200 --heighttype pixel --height 30") { UseShellExecute = false });
            try
            {
                ProgramFixture.WaitFor(() => Windows("--name ^panel$").Any());
                var icons = TrayIcons();
                WithChildren(start =>
                {
                    var child = start();
                    // The child adds two tray icons, one for each form.
                    ProgramFixture.WaitFor(() => TrayIcons().Except(icons).Count() == 2);
                    // The ScreenGrabberForm's icon is made after MainForm's, so it has the higher window id.
                    var icon = TrayIcons().Except(icons).OrderBy(i => Convert.ToInt32(i.Item1, 16)).Last();
                    // Right-clicking near the icon's centre opens its menu, whose last item is
                    // then clicked.
                    ClickLastMenuItem($"mousemove {icon.Item2.X + 12} {icon.Item2.Y + 12} mousedown 3 sleep 0.1 mouseup 3");
                    Assert.True(child.WaitForExit(15000));
                    Assert.Equal(0, child.ExitCode);
                });
            }
            finally { trayer.Kill(); trayer.Dispose(); }
        }

        [Fact]
        public void FileExitEndsTheProgram()
        {
            var windows = Windows("--name \"^Screen Grabber$\"");
            WithChildren(start =>
            {
                var child = start();
                var main = Windows("--name \"^Screen Grabber$\"").Except(windows).Single();
                // The point is relative to the child's main window and opens the menu there; the
                // last item is then clicked and the child must exit with code 0.
                ClickLastMenuItem($"mousemove --window {main} 29 14 mousedown 1 sleep 0.1 mouseup 1");
                Assert.True(child.WaitForExit(15000));
                Assert.Equal(0, child.ExitCode);
            });
        }

        /// <summary>
        /// Runs a test with copies of the program started as the README says (through the launcher named after it), on
        /// their own Desktop and data folders; start() returns once the copy's ScreenGrabberForm is up.
        /// </summary>
        static void WithChildren(Action<Func<Process>> test)
        {
            // One fresh folder serves as both Desktop and data folder for every copy started in
            // this call, and is deleted when the test ends.
            var home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sg-child-" + Guid.NewGuid().ToString("N"))).FullName;
            var children = new System.Collections.Generic.List<Process>();
            try
            {
                test(() =>
                {
                    var up = Windows("--name ^ScreenGrabber$");
                    // The launcher in the build folder gets the full path of ScreenGrabber.exe in
                    // quotes as its argument.
                    var si = new ProcessStartInfo(Path.Combine(Bin, "ScreenGrabber"), "\"" + Path.Combine(Bin, "ScreenGrabber.exe") + "\"") { UseShellExecute = false };
                    si.EnvironmentVariables["XDG_DATA_HOME"] = si.EnvironmentVariables["XDG_DESKTOP_DIR"] = home;
                    si.EnvironmentVariables["MONO_IOMAP"] = "all";
                    var child = Process.Start(si);
                    children.Add(child);
                    // start() returns once a new ScreenGrabber window or a Notice window is
                    // visible, so a second copy that only shows the notice does not time out.
                    ProgramFixture.WaitFor(() => Windows("--name ^ScreenGrabber$").Except(up).Any() || Windows("--name ^Notice$").Any(), 20000);
                    return child;
                });
            }
            finally
            {
                foreach (var c in children)
                {
                    // Copies still running after the test are killed and given up to 5 seconds to
                    // exit before they are disposed.
                    if (!c.HasExited) { c.Kill(); c.WaitForExit(5000); }
                    c.Dispose();
                }
                Directory.Delete(home, true);
            }
        }

        /// <summary>Opens a menu with the given clicks and clicks its last item (the menu is an unnamed top-level window).</summary>
        static void ClickLastMenuItem(string open)
        {
            // Unnamed top-level windows present before the click are recorded, so the menu is the
            // one unnamed window that is new afterwards.
            var before = Windows("--maxdepth 1 --name ^$");
            ProgramFixture.Xdo(open);
            Rectangle menu = Rectangle.Empty;
            ProgramFixture.WaitFor(() => (menu = Windows("--maxdepth 1 --name ^$").Except(before).Select(Geometry).FirstOrDefault()) != Rectangle.Empty);
            // Clicks 12 pixels above the menu's bottom edge at its middle, which is inside its
            // last item.
            ProgramFixture.Xdo($"mousemove {menu.X + menu.Width / 2} {menu.Bottom - 12} mousedown 1 sleep 0.1 mouseup 1");
        }

        /// <summary>The icons docked in the trayer panel: window id and screen bounds.</summary>
        static Tuple<string, Rectangle>[] TrayIcons()
        {
            // Keeps lines of xwininfo's tree for 24 by 24 windows at offset +0+0 and reads their
            // id and absolute position; only those whose screen x is at least 1080 are kept.
            return Run("xwininfo", "-root -tree").Split('\n')
                .Select(l => System.Text.RegularExpressions.Regex.Match(l, @"^\s+(0x[0-9a-f]+) .* 24x24\+0\+0\s+\+(\d+)\+(\d+)"))
                .Where(m => m.Success && int.Parse(m.Groups[2].Value) >= 1080)
                .Select(m => Tuple.Create(m.Groups[1].Value, new Rectangle(int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), 24, 24)))
                .ToArray();
        }

        static string[] Windows(string search)
        {
            // Empty xdotool output gives an empty array, which WaitFor conditions rely on to keep
            // polling.
            return Run("xdotool", "search --onlyvisible " + search).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static Rectangle Geometry(string window)
        {
            // Reads xdotool's KEY=value lines into a dictionary; with fewer than four entries
            // Rectangle.Empty is returned, which the waiting callers treat as not found yet.
            var v = Run("xdotool", "getwindowgeometry --shell " + window).Split('\n').Where(l => l.Contains("="))
                .ToDictionary(l => l.Split('=')[0], l => int.Parse(l.Split('=')[1]));
            return v.Count < 4 ? Rectangle.Empty : new Rectangle(v["X"], v["Y"], v["WIDTH"], v["HEIGHT"]);
        }

        static string Run(string file, string args)
        {
            using (var proc = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                // Output is read to the end before waiting for exit, so a child that fills the
                // pipe cannot block both processes.
                var output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Path of the nth numbered screenshot on the fixture's Desktop, matching the pattern
        /// Shots() lists.
        /// </summary>
        string Shot(int n) { return Path.Combine(p.Desktop, "SG_SCREENSHOT " + n + ".png"); }
    }
}
