/*
 * Shows a small topmost dialog with an icon, a message and up to two buttons at a given screen
 * point; the yes button raises btnYes_OnClick and then closes, the no button only closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public partial class myMessageBox : Form
    {
        public event EventHandler btnYes_OnClick;

        /// <summary>
        /// An empty yesText leaves the box with the no button alone.
        /// </summary>
        public myMessageBox(string title, string message, string yesText, string noText, Icon icon, Point location)
        {
            InitializeComponent();
            Text = title;
            lblMessage.Text = message;
            pictureBox1.Image = icon.ToBitmap();
            btnYes.Text = yesText;
            btnYes.Visible = yesText != "";
            btnNo.Text = noText;
            // Takes effect because the designer sets StartPosition to Manual.
            Location = location;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            if (btnYes_OnClick != null)
                btnYes_OnClick(this, e);
            // Runs after the handlers, so they still see the box open.
            Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
