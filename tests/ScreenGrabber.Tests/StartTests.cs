/*
 * Checks the program's start state in the shared fixture: the main form is the one instance, both
 * tray icons are shown, recreating the main window raises HandleCreated exactly once, and saved
 * window locations come back after a Reload.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ScreenGrabber.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        readonly ProgramFixture p;
        public StartTests(ProgramFixture p) { this.p = p; }

        [Fact]
        public void BothFormsComeUpWithTheirTrayIcons()
        {
            Assert.Same(p.Main, MainForm.Instance);
            Assert.True(p.Ui(() => p.Main.Visible));
            Assert.True(p.Ui(() => ProgramFixture.Get<NotifyIcon>(p.Grabber, "Notif_Icon").Visible));
            Assert.True(p.Ui(() => MainForm.Notifier.Visible));

            // A new window handle goes through the Form's own handle setup, which raises HandleCreated.
            int created = 0;
            EventHandler onCreated = (o, e) => created++;
            p.Ui(() =>
            {
                p.Main.HandleCreated += onCreated;
                // RecreateHandle is protected in Control, so it is reached by reflection and run
                // on the UI thread.
                typeof(Control).GetMethod("RecreateHandle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Main, null);
                p.Main.HandleCreated -= onCreated;
            });
            Assert.Equal(1, created);
        }

        [Fact]
        public void WindowLocationsSurviveASaveAndReload()
        {
            var s = Properties.Settings.Default;
            p.Ui(() =>
            {
                s.mainFormLoc = new Point(120, 80);
                s.editorFormLoc = new Point(33, 44);
                s.Save();
                // Clearing the value after Save makes the following assertion fail unless Reload
                // reads the saved location back.
                s.mainFormLoc = Point.Empty;
                s.Reload();
            });
            Assert.Equal(new Point(120, 80), s.mainFormLoc);
            Assert.Equal(new Point(33, 44), s.editorFormLoc);
        }
    }
}
