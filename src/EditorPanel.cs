using System.Windows.Forms;

namespace ScreenGrabber
{
    /// <summary>
    /// Base of the editor's option panels: a press on one of their labels counts as a press on the
    /// panel, so EditorForm can drag the panel by it.
    /// </summary>
    public class EditorPanel : UserControl
    {
        protected void label_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(toPanel(sender, e));
        }

        protected void label_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(toPanel(sender, e));
        }

        protected void label_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(toPanel(sender, e));
        }

        // The position is moved into the panel's coordinates.
        private MouseEventArgs toPanel(object sender, MouseEventArgs e)
        {
            Control c = (Control)sender;
            return new MouseEventArgs(e.Button, e.Clicks, e.X + c.Left, e.Y + c.Top, e.Delta);
        }
    }
}
