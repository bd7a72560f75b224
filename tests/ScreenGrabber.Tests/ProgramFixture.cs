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
    /// <summary>
    /// Starts the program once for all tests as a user does: Program.Main on its own STA thread, so
    /// both forms, their tray icons and hotkeys are live. The Desktop and the local application data
    /// point at fresh folders, and the settings start from their defaults.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public readonly string Desktop = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sg-desktop-" + Guid.NewGuid().ToString("N"))).FullName;
        public readonly string Data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sg-data-" + Guid.NewGuid().ToString("N"))).FullName;
        public MainForm Main { get; private set; }
        public ScreenGrabberForm Grabber { get; private set; }

        public ProgramFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Data);
            Properties.Settings.Default.Reset();
            var ui = new Thread(() =>
            {
                try { typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }); }
                catch (Exception e) { Console.Error.WriteLine("Program.Main ended: " + e); }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            WaitFor(() => MainForm.Instance != null && MainForm.Instance.IsHandleCreated, 20000);
            Main = MainForm.Instance;
            // Under Mono, MainForm's first Show recreates its window, so Invoke can fail for a moment.
            WaitFor(() => { try { return Ui(() => Application.OpenForms.OfType<ScreenGrabberForm>().Any()); } catch (InvalidOperationException) { return false; } }, 20000);
            Grabber = Ui(() => Application.OpenForms.OfType<ScreenGrabberForm>().First());
        }

        /// <summary>Runs f on the UI thread; a UI thread that stopped (the program ended) fails the test instead of hanging it.</summary>
        public T Ui<T>(Func<T> f)
        {
            var call = MainForm.Instance.BeginInvoke(f);
            if (!call.AsyncWaitHandle.WaitOne(30000)) throw new TimeoutException("the program's UI thread did not answer");
            return (T)MainForm.Instance.EndInvoke(call);
        }

        public void Ui(Action a) { Ui(() => { a(); return 0; }); }

        /// <summary>Calls a handler or method of the program by name on the UI thread.</summary>
        public object Call(object target, string name, params object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            return Ui(() => m.Invoke(target, args));
        }

        /// <summary>Starts a handler on the UI thread without waiting for it (it may open a modal dialog).</summary>
        public void Post(object target, string name, params object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            MainForm.Instance.BeginInvoke(new Action(() => m.Invoke(target, args)));
        }

        public static T Get<T>(object target, string name)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void WaitFor(Func<bool> condition, int ms = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms) throw new TimeoutException("condition not met in " + ms + " ms");
                Thread.Sleep(50);
            }
        }

        /// <summary>The open forms of a type, read on the UI thread.</summary>
        public T[] Forms<T>() where T : Form { return Ui(() => Application.OpenForms.OfType<T>().ToArray()); }

        /// <summary>Runs xdotool against the test display, as a user's keyboard and mouse.</summary>
        public static void Xdo(string args)
        {
            using (var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>Shows a plain top-most block of one colour on the screen, as known pixels to capture.</summary>
        public Form Block(Color color, Rectangle bounds)
        {
            return Ui(() =>
            {
                var f = new Form { FormBorderStyle = FormBorderStyle.None, BackColor = color, TopMost = true, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Bounds = bounds };
                f.Show();
                f.Bounds = bounds;
                return f;
            });
        }

        /// <summary>Waits for a new SG_SCREENSHOT file on the Desktop and loads it.</summary>
        public Bitmap NewShot(string[] before, int ms = 10000)
        {
            string file = null;
            WaitFor(() => (file = Directory.GetFiles(Desktop, "SG_SCREENSHOT *.png").Except(before).FirstOrDefault()) != null, ms);
            Thread.Sleep(300);
            using (var b = new Bitmap(file)) return new Bitmap(b);
        }

        public string[] Shots() { return Directory.GetFiles(Desktop, "SG_SCREENSHOT *.png"); }

        public void Dispose()
        {
            try { Ui(() => Application.Exit()); } catch (Exception) { }
            try { Directory.Delete(Desktop, true); Directory.Delete(Data, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
}
