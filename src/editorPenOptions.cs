using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
    /// <summary>
    /// Pen page of the editor's floating panel: colour, pen or highlighter, and brush size.
    /// EditorForm reads the values when the matching event is raised.
    /// </summary>
    public partial class editorPenOptions : EditorPanel
    {
        public event EventHandler ChangeColor;
        public event EventHandler ChangePenMode;
        public event EventHandler ChangePenSize;

        public editorPenOptions()
        {
            InitializeComponent();
        }

        public Color getColor()
        {
            return btnColor.BackColor;
        }

        /// <summary>
        /// "Fill" for the opaque pen, "Highlight" for the translucent highlighter.
        /// </summary>
        public string getpenMode()
        {
            return radioHighlight.Checked ? "Highlight" : "Fill";
        }

        public int getPenSize()
        {
            return (int)penSize.Value;
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = btnColor.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                btnColor.BackColor = colorDialog1.Color;
                ChangeColor?.Invoke(this, EventArgs.Empty);
            }
        }

        // Both radio buttons share this handler; only the one being checked raises the event.
        private void radioMode_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                ChangePenMode?.Invoke(this, EventArgs.Empty);
            }
        }

        private void penSize_ValueChanged(object sender, EventArgs e)
        {
            ChangePenSize?.Invoke(this, EventArgs.Empty);
        }
    }
}
