// TEMPORARY: compile-only skeletons; delete this file once its classes have real files.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public class DrawWorker { public void Draw() { throw new NotImplementedException(); } }
    public class CropBox : Form { }
    public class MessageWorker { public void OpenForm() { throw new NotImplementedException(); } public void Close() { throw new NotImplementedException(); } }
    public class ScreenBlocker : Form { }
}
