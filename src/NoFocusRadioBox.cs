/*
 * Radio button that can't take focus by keyboard or click and never draws a focus rectangle.
 */
using System.Windows.Forms;

namespace ScreenGrabber {
    public class NoFocusRadioBox : RadioButton {
        public NoFocusRadioBox() {
            this.SetStyle(ControlStyles.Selectable, false);
        }
        protected override bool ShowFocusCues {
            get {
                return false;
            }
        }
    }
}
