// TEMPORARY: compile-only skeletons; delete this file once its classes have real files.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ScreenGrabber
{
    public interface IDrawObject { void myDraw(Graphics g); }
    public class SkelDraw : IDrawObject { public void myDraw(Graphics g) { throw new NotImplementedException(); } }
    public class HighlightEllipse : SkelDraw { public HighlightEllipse(Brush b, float x, float y, int w, int h) { } }
    public class FillEllipse : SkelDraw { public FillEllipse(Brush b, float x, float y, int w, int h) { } }
    public class FillRectangle : SkelDraw { public FillRectangle(Brush b, int x, int y, int w, int h) { } }
    public class DrawRectangle : SkelDraw { public DrawRectangle(Pen b, int x, int y, int w, int h) { } }
    public class DrawEllipse : SkelDraw { public DrawEllipse(Pen b, int x, int y, int w, int h) { } }
    public class DrawLine : SkelDraw { public DrawLine(Pen b, int x, int y, int w, int h) { } }
    public class FillPolygon : SkelDraw { public FillPolygon(Brush b, Point[] p) { } }
    public class DrawPolygon : SkelDraw { public DrawPolygon(Pen b, Point[] p) { } }
    public class DrawString : SkelDraw { public DrawString(string s, Font f, Brush b, int x, int y) { } }
    public class FillRoundedRectangle : SkelDraw { public FillRoundedRectangle(Rectangle r, int n, Color c) { } }
    public class DrawRoundedRectangle : SkelDraw { public DrawRoundedRectangle(Rectangle r, int n, Pen c) { } }
    public class FillRectangleBubble : SkelDraw { public FillRectangleBubble(Rectangle r, int n, Color c) { } }
    public class DrawRectangleBubble : SkelDraw { public DrawRectangleBubble(Rectangle r, int n, Pen c) { } }
    public class FillMyPolygon : SkelDraw { public FillMyPolygon(Brush b, int n, int k, Rectangle r) { } }
    public class DrawMyPolygon : SkelDraw { public DrawMyPolygon(Pen b, int n, int k, Rectangle r) { } }
    public class FillEllipseBubble : SkelDraw { public FillEllipseBubble(Brush b, int x, int y, int w, int h) { } }
    public class DrawEllipseBubble : SkelDraw { public DrawEllipseBubble(Pen b, int x, int y, int w, int h) { } }
    public class FillHeart : SkelDraw { public FillHeart(Brush b, int x, int y, int w, int h) { } }
    public class DrawHeart : SkelDraw { public DrawHeart(Pen b, int x, int y, int w, int h) { } }
    public class FillThinkBubble : SkelDraw { public FillThinkBubble(Brush b, int x, int y, int w, int h) { } }
    public class DrawThinkBubble : SkelDraw { public DrawThinkBubble(Pen b, int x, int y, int w, int h) { } }
    public class GifEncoder : IDisposable
    {
        public GifEncoder(Stream stream, int? width = null, int? height = null) { }
        public void AddFrame(Image img, int x = 0, int y = 0, TimeSpan? frameDelay = null) { throw new NotImplementedException(); }
        public void Dispose() { }
    }
}
