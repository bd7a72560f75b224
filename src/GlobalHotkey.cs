using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ScreenGrabber.Hotkeys
{
    /// <summary>
    /// A system-wide key combination bound to a form's handle. WM_HOTKEY then reaches that form's
    /// WndProc with this object's GetHashCode as WParam.
    /// </summary>
    public class GlobalHotkey
    {
        private int modifier;
        private Keys key;
        private IntPtr hWnd;
        private int id;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, Keys vk);
        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public GlobalHotkey(int modifier, Keys key, Form form)
        {
            this.modifier = modifier;
            this.key = key;
            this.hWnd = form.Handle;
            id = this.GetHashCode();
        }

        public bool Register()
        {
            return RegisterHotKey(hWnd, id, modifier, key);
        }

        public bool Unregiser()
        {
            return UnregisterHotKey(hWnd, id);
        }
    }
}
