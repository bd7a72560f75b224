using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
    /// <summary>
    /// Text page of the editor's floating panel: the text, its font family, size, style and
    /// colour, and the OK and Cancel buttons. EditorForm reads the values when the matching event
    /// is raised; the size and brush it also reads on every mouse move.
    /// </summary>
    public partial class editorAddText : EditorPanel
    {
        public event EventHandler ChangeMyText;
        public event EventHandler OKButtonHit;
        public event EventHandler CancelButtonHit;
        public event EventHandler ChangeColor;
        public event EventHandler ChangeFont;
        public event EventHandler ChangeFontSize;
        public event EventHandler ChangeFontStyle;

        /// <summary>
        /// Replaced by a new brush on each colour change and never disposed here, because text
        /// already kept in the undo history still draws with the old one.
        /// </summary>
        Brush brush = new SolidBrush(Color.Black);

        public editorAddText()
        {
            InitializeComponent();
            foreach (FontFamily family in FontFamily.Families)
            {
                comboFont.Items.Add(family.Name);
            }
            // EditorForm starts with no family name, which makes GDI+ fall back to the generic
            // sans-serif family, and with a regular style; the panel starts on the same values.
            comboFont.SelectedItem = FontFamily.GenericSansSerif.Name;
        }

        public string getText()
        {
            return textBox1.Text;
        }

        public int getFontSize()
        {
            return (int)fontSize.Value;
        }

        public Brush getBrush()
        {
            return brush;
        }

        public string getFont()
        {
            return (string)comboFont.SelectedItem;
        }

        public FontStyle getMyFontStyle()
        {
            FontStyle style = FontStyle.Regular;
            if (checkBold.Checked) { style |= FontStyle.Bold; }
            if (checkItalic.Checked) { style |= FontStyle.Italic; }
            if (checkUnderline.Checked) { style |= FontStyle.Underline; }
            return style;
        }

        /// <summary>
        /// Puts the caret in the text box whenever the panel appears, so the user can type at once.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                textBox1.Focus();
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            ChangeMyText?.Invoke(this, EventArgs.Empty);
        }

        // The text is committed (or dropped) first, then the box is emptied for the next entry.
        private void btnOK_Click(object sender, EventArgs e)
        {
            OKButtonHit?.Invoke(this, EventArgs.Empty);
            textBox1.Clear();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelButtonHit?.Invoke(this, EventArgs.Empty);
            textBox1.Clear();
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = btnColor.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                btnColor.BackColor = colorDialog1.Color;
                brush = new SolidBrush(colorDialog1.Color);
                ChangeColor?.Invoke(this, EventArgs.Empty);
            }
        }

        private void comboFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeFont?.Invoke(this, EventArgs.Empty);
        }

        private void fontSize_ValueChanged(object sender, EventArgs e)
        {
            ChangeFontSize?.Invoke(this, EventArgs.Empty);
        }

        // Shared by the bold, italic and underline boxes.
        private void checkStyle_CheckedChanged(object sender, EventArgs e)
        {
            ChangeFontStyle?.Invoke(this, EventArgs.Empty);
        }
    }
}
