using System.Drawing;
using System.Drawing.Drawing2D;

namespace ScreenGrabber
{
    /// <summary>
    /// One recorded drawing call of the editor. Undo keeps these in lists and replays them onto a
    /// fresh copy of the stage image, so myDraw must draw exactly what was drawn the first time.
    /// Objects keep the Brush, Pen and Font they are given and dispose none of them, because
    /// every undo draws them again.
    /// </summary>
    public interface IDrawObject
    {
        void myDraw(Graphics g);
    }

    /// <summary>
    /// A highlighter dot. It replaces the pixels under it (SourceCopy) instead of blending, so
    /// overlapping dots of one stroke keep the colour's own transparency. The mode is set here
    /// because undo replays onto a Graphics in the default SourceOver mode.
    /// </summary>
    public class HighlightEllipse : IDrawObject
    {
        private readonly Brush brush;
        private readonly RectangleF rect;

        public HighlightEllipse(Brush brush, float x, float y, float width, float height)
        {
            this.brush = brush;
            rect = new RectangleF(x, y, width, height);
        }

        public void myDraw(Graphics g)
        {
            CompositingMode oldMode = g.CompositingMode;
            g.CompositingMode = CompositingMode.SourceCopy;
            g.FillEllipse(brush, rect);
            g.CompositingMode = oldMode;
        }
    }

    /// <summary>
    /// A filled ellipse: a pen dot (float position) or the fill of a circle shape (int position).
    /// </summary>
    public class FillEllipse : IDrawObject
    {
        private readonly Brush brush;
        private readonly RectangleF rect;

        public FillEllipse(Brush brush, float x, float y, float width, float height)
        {
            this.brush = brush;
            rect = new RectangleF(x, y, width, height);
        }

        public void myDraw(Graphics g)
        {
            g.FillEllipse(brush, rect);
        }
    }

    public class DrawEllipse : IDrawObject
    {
        private readonly Pen pen;
        private readonly Rectangle rect;

        public DrawEllipse(Pen pen, int x, int y, int width, int height)
        {
            this.pen = pen;
            rect = new Rectangle(x, y, width, height);
        }

        public void myDraw(Graphics g)
        {
            g.DrawEllipse(pen, rect);
        }
    }

    public class FillRectangle : IDrawObject
    {
        private readonly Brush brush;
        private readonly Rectangle rect;

        public FillRectangle(Brush brush, int x, int y, int width, int height)
        {
            this.brush = brush;
            rect = new Rectangle(x, y, width, height);
        }

        public void myDraw(Graphics g)
        {
            g.FillRectangle(brush, rect);
        }
    }

    public class DrawRectangle : IDrawObject
    {
        private readonly Pen pen;
        private readonly Rectangle rect;

        public DrawRectangle(Pen pen, int x, int y, int width, int height)
        {
            this.pen = pen;
            rect = new Rectangle(x, y, width, height);
        }

        public void myDraw(Graphics g)
        {
            g.DrawRectangle(pen, rect);
        }
    }

    /// <summary>
    /// A straight line from the press point to the release point, in drag direction.
    /// </summary>
    public class DrawLine : IDrawObject
    {
        private readonly Pen pen;
        private readonly Point from;
        private readonly Point to;

        public DrawLine(Pen pen, int x1, int y1, int x2, int y2)
        {
            this.pen = pen;
            from = new Point(x1, y1);
            to = new Point(x2, y2);
        }

        public void myDraw(Graphics g)
        {
            g.DrawLine(pen, from, to);
        }
    }

    /// <summary>
    /// A filled polygon (triangles, arrows). The caller's point array is kept as given.
    /// </summary>
    public class FillPolygon : IDrawObject
    {
        private readonly Brush brush;
        private readonly Point[] points;

        public FillPolygon(Brush brush, Point[] points)
        {
            this.brush = brush;
            this.points = points;
        }

        public void myDraw(Graphics g)
        {
            g.FillPolygon(brush, points);
        }
    }

    public class DrawPolygon : IDrawObject
    {
        private readonly Pen pen;
        private readonly Point[] points;

        public DrawPolygon(Pen pen, Point[] points)
        {
            this.pen = pen;
            this.points = points;
        }

        public void myDraw(Graphics g)
        {
            g.DrawPolygon(pen, points);
        }
    }

    /// <summary>
    /// Committed text, drawn with its top-left corner at (x, y). The text may be empty.
    /// </summary>
    public class DrawString : IDrawObject
    {
        private readonly string text;
        private readonly Font font;
        private readonly Brush brush;
        private readonly Point location;

        public DrawString(string text, Font font, Brush brush, int x, int y)
        {
            this.text = text;
            this.font = font;
            this.brush = brush;
            location = new Point(x, y);
        }

        public void myDraw(Graphics g)
        {
            g.DrawString(text, font, brush, location);
        }
    }
}
