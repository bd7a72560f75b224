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

        Rectangle[] edges;

        /// <summary>
        /// x, y, width and height are the recorded area in screen coordinates. The form is the
        /// bottom edge with the buttons below it; the top, left and right edges are forms of their
        /// own, closed with it. No window covers the area (Mono takes a Region only as a paint
        /// clip, not as a window shape).
        /// </summary>
        public GifCaptureBorder(int x, int y, int width, int height)
        {
            InitializeComponent();
            btnFinish.Location = new Point(0, border);
            btnCancel.Location = new Point(btnFinish.Right, border);
            Bounds = new Rectangle(x - border, y + height, Math.Max(width + 2 * border, btnCancel.Right), border + btnFinish.Height);
            edges = new[] { new Rectangle(x - border, y - border, width + 2 * border, border), new Rectangle(x - border, y, border, height), new Rectangle(x + width, y, border, height) };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (Rectangle r in edges)
            {
                Form edge = new Form { FormBorderStyle = FormBorderStyle.None, BackColor = BackColor, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, TopMost = true, Bounds = r };
                edge.Show();
                edge.Bounds = r;
                FormClosed += delegate { edge.Close(); };
            }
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
