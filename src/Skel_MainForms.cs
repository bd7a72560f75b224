// TEMPORARY: compile-only skeletons; delete this file once its classes have real files.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public class SelectiveScreenShot : Form { public event EventHandler onCloseEvent; }
    public class uploadProgressForm : Form { public void setLabels(string s) { throw new NotImplementedException(); } }
    public class GifCaptureBorder : Form { public event EventHandler cancelEvent, finishEvent; public GifCaptureBorder(int x, int y, int w, int h) { } }
    public class myMessageBox : Form
    {
        public event EventHandler btnYes_OnClick;
        public myMessageBox(string title, string message, string yesText, string noText, Icon icon, Point location) { }
    }
}
