using System.Windows.Forms;

namespace ScreenGrabber {
    /// <summary>
    /// A button that cannot take focus and never draws a focus rectangle.
    /// </summary>
    public class NoFocusButton : Button {
        public NoFocusButton() {
            this.SetStyle(ControlStyles.Selectable, false);
        }
        protected override bool ShowFocusCues {
            get {
                return false;
            }
        }
    }
}
