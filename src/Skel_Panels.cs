// TEMPORARY: compile-only skeletons; delete this file once its classes have real files.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public class NoFocusButton : Button { }
    public class editorPenOptions : UserControl
    {
        public event EventHandler ChangeColor, ChangePenMode, ChangePenSize;
        public Color getColor() { throw new NotImplementedException(); }
        public string getpenMode() { throw new NotImplementedException(); }
        public int getPenSize() { throw new NotImplementedException(); }
    }
    public class editorAddText : UserControl
    {
        public event EventHandler ChangeMyText, OKButtonHit, CancelButtonHit, ChangeColor, ChangeFont, ChangeFontSize, ChangeFontStyle;
        public string getText() { throw new NotImplementedException(); }
        public int getFontSize() { throw new NotImplementedException(); }
        public Brush getBrush() { throw new NotImplementedException(); }
        public string getFont() { throw new NotImplementedException(); }
        public FontStyle getMyFontStyle() { throw new NotImplementedException(); }
    }
    public class editorAddShape : UserControl
    {
        public string getShape() { throw new NotImplementedException(); }
        public string getFill() { throw new NotImplementedException(); }
        public Color getColor1() { throw new NotImplementedException(); }
        public Color getColor2() { throw new NotImplementedException(); }
        public float getOutline() { throw new NotImplementedException(); }
    }
}
