using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenGrabber
{
    /// <summary>
    /// Shape page of the editor's floating panel: the shape, solid or no fill, the outline and
    /// fill colours, and the outline width. It raises no events; EditorForm reads it when a shape
    /// is drawn.
    /// </summary>
    public partial class editorAddShape : EditorPanel
    {
        /// <summary>
        /// The names EditorForm compares against, in the order of the list's entries.
        /// </summary>
        static readonly string[] shapes = { "rectangle", "roundedrectangle", "rectanglebubble", "circle", "circlebubble",
            "thinkbubble", "heart", "triangle", "righttriangle", "line", "diamond", "4star", "pentagon", "5star",
            "hexagon", "6star", "arrowright", "arrowleft", "arrowup", "arrowdown" };

        public editorAddShape()
        {
            InitializeComponent();
            listShapes.SelectedIndex = 0;
        }

        public string getShape()
        {
            return shapes[listShapes.SelectedIndex];
        }

        /// <summary>
        /// "Solid Color" or "No Fill".
        /// </summary>
        public string getFill()
        {
            return radioNoFill.Checked ? "No Fill" : "Solid Color";
        }

        /// <summary>
        /// Outline colour, also the colour of a line.
        /// </summary>
        public Color getColor1()
        {
            return btnColor1.BackColor;
        }

        /// <summary>
        /// Fill colour, used only with "Solid Color".
        /// </summary>
        public Color getColor2()
        {
            return btnColor2.BackColor;
        }

        /// <summary>
        /// Outline width in pixels.
        /// </summary>
        public float getOutline()
        {
            return (float)outlineWidth.Value;
        }

        // Shared by both colour buttons: the button shows the colour it stands for.
        private void btnColor_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            colorDialog1.Color = button.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                button.BackColor = colorDialog1.Color;
            }
        }
    }
}
