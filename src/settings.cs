using System;
using System.Windows.Forms;

namespace ScreenGrabber
{
    /// <summary>
    /// The options dialog. MainForm keeps one instance for its whole life, so closing only hides
    /// it, and the values are read again from the saved settings every time it is shown.
    /// </summary>
    public partial class settings : Form
    {
        public event EventHandler OKButtonHit, textLeave, textFocus;
        // RegisterHotKey modifier flags.
        const int MOD_ALT = 1, MOD_CONTROL = 2, MOD_SHIFT = 4, MOD_WIN = 8;
        // The combination recorded in each hotkey field, in the order selective, full, window, video.
        int[] mods;
        Keys[] keys;
        TextBox[] hotkeyTexts;
        // Keys carries no flag for the Windows key, so its state is tracked from its own presses.
        bool winDown;
        bool printDown;

        public settings()
        {
            InitializeComponent();
            hotkeyTexts = new TextBox[] { selectiveText, fullText, windowText, videoText };
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                Properties.Settings s = Properties.Settings.Default;
                showAtStartupBox.Checked = s.showAtStartup;
                enableSoundBox.Checked = s.enableSound;
                copyToClipboardBox.Checked = s.copyToClipboard;
                editScreenshotBox.Checked = s.editScreenshot;
                enableUploadingBox.Checked = s.enableUploading;
                openBrowserBox.Checked = s.openBrowser;
                linksToClipboardBox.Checked = s.linksToClipboard;
                uploadTypeBox.SelectedIndex = s.uploadTypeIndex;
                hostText.Text = s.host;
                userText.Text = s.user;
                passwordText.Text = s.password;
                selectiveBox.Checked = s.selScreen;
                fullBox.Checked = s.fullScreen;
                windowBox.Checked = s.windowScreen;
                videoBox.Checked = s.video;
                mods = new int[] { s.selMod, s.screenMod, s.windowMod, s.videoMod };
                keys = new Keys[] { s.keySelective, s.keyScreen, s.keyWindow, s.keyVideo };
                for (int i = 0; i < hotkeyTexts.Length; i++)
                    hotkeyTexts[i].Text = hotkeyName(mods[i], keys[i]);
            }
            base.OnVisibleChanged(e);
        }

        static string hotkeyName(int mod, Keys key)
        {
            string name = "";
            if ((mod & MOD_CONTROL) != 0) name += "Ctrl + ";
            if ((mod & MOD_ALT) != 0) name += "Alt + ";
            if ((mod & MOD_SHIFT) != 0) name += "Shift + ";
            if ((mod & MOD_WIN) != 0) name += "Win + ";
            return name + key;
        }

        void record(TextBox box, KeyEventArgs e)
        {
            int i = Array.IndexOf(hotkeyTexts, box);
            mods[i] = ((e.Modifiers & Keys.Control) != 0 ? MOD_CONTROL : 0) | ((e.Modifiers & Keys.Alt) != 0 ? MOD_ALT : 0)
                | ((e.Modifiers & Keys.Shift) != 0 ? MOD_SHIFT : 0) | (winDown ? MOD_WIN : 0);
            keys[i] = e.KeyCode;
            box.Text = hotkeyName(mods[i], keys[i]);
        }

        private void hotkeyText_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
            if (e.KeyCode == Keys.LWin || e.KeyCode == Keys.RWin)
                winDown = true;
            else if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.Menu && e.KeyCode != Keys.None)
            {
                printDown = e.KeyCode == Keys.PrintScreen;
                record((TextBox)sender, e);
            }
        }

        // Windows keeps the PrintScreen press for itself and delivers only its release, so that
        // release records the key unless its press already did (the modifiers may be up by now).
        private void hotkeyText_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.LWin || e.KeyCode == Keys.RWin)
                winDown = false;
            else if (e.KeyCode == Keys.PrintScreen)
            {
                if (!printDown)
                    record((TextBox)sender, e);
                printDown = false;
            }
        }

        private void hotkeyText_Enter(object sender, EventArgs e)
        {
            winDown = false;
            if (textFocus != null) textFocus(this, e);
        }

        private void hotkeyText_Leave(object sender, EventArgs e)
        {
            if (textLeave != null) textLeave(this, e);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Properties.Settings s = Properties.Settings.Default;
            s.showAtStartup = showAtStartupBox.Checked;
            s.enableSound = enableSoundBox.Checked;
            s.copyToClipboard = copyToClipboardBox.Checked;
            s.editScreenshot = editScreenshotBox.Checked;
            s.enableUploading = enableUploadingBox.Checked;
            s.openBrowser = openBrowserBox.Checked;
            s.linksToClipboard = linksToClipboardBox.Checked;
            s.uploadTypeIndex = uploadTypeBox.SelectedIndex;
            s.host = hostText.Text;
            s.user = userText.Text;
            s.password = passwordText.Text;
            s.selScreen = selectiveBox.Checked;
            s.fullScreen = fullBox.Checked;
            s.windowScreen = windowBox.Checked;
            s.video = videoBox.Checked;
            s.selMod = mods[0];
            s.screenMod = mods[1];
            s.windowMod = mods[2];
            s.videoMod = mods[3];
            s.keySelective = keys[0];
            s.keyScreen = keys[1];
            s.keyWindow = keys[2];
            s.keyVideo = keys[3];
            s.Save();
            this.Hide();
            if (OKButtonHit != null) OKButtonHit(this, e);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// A user close only hides the dialog. Focus is moved off any hotkey field first, so its
        /// Leave gives MainForm its hotkeys back.
        /// </summary>
        private void settings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.ActiveControl = okButton;
                this.Hide();
            }
        }
    }
}
