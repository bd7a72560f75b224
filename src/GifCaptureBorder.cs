using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public partial class GifCaptureBorder : Form
    {
        const int border = 3;

        public event EventHandler cancelEvent;
        public event EventHandler finishEvent;

        /// <summary>
        /// x, y, width and height are the recorded area in screen coordinates. The form covers the
        /// area plus a border, with the buttons below it, and its Region cuts the area out, so
        /// nothing of the form is drawn over the recorded pixels.
        /// </summary>
        public GifCaptureBorder(int x, int y, int width, int height)
        {
            InitializeComponent();
            int buttonsTop = height + 2 * border;
            btnFinish.Location = new Point(0, buttonsTop);
            btnCancel.Location = new Point(btnFinish.Right, buttonsTop);
            Bounds = new Rectangle(x - border, y - border, Math.Max(width + 2 * border, btnCancel.Right), buttonsTop + btnFinish.Height);
            Region frame = new Region(new Rectangle(0, 0, width + 2 * border, buttonsTop));
            frame.Exclude(new Rectangle(border, border, width, height));
            frame.Union(new Rectangle(0, buttonsTop, btnCancel.Right, btnFinish.Height));
            Region = frame;
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (finishEvent != null)
                finishEvent(this, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (cancelEvent != null)
                cancelEvent(this, e);
        }
    }
}
