using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public partial class uploadProgressForm : Form
    {
        public uploadProgressForm()
        {
            InitializeComponent();
            // Placed in the bottom-right corner of the primary screen's working area, by the tray.
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(workingArea.Right - Width - 10, workingArea.Bottom - Height - 10);
        }

        // A notice: showing it does not take the focus from the window being worked in.
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void setLabels(string text)
        {
            label1.Text = text;
        }
    }
}
