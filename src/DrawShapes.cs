using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace ScreenGrabber
{
    /// <summary>
    /// Outlines of the editor's composite shapes, as closed point lists (figures). The Fill and
    /// Draw class of one shape take their figures from the same method, so the fill and the
    /// outline always trace the same line. Curves are built from short straight steps instead of
    /// GraphicsPath arcs, so a zero or one-pixel wide drag gives a flat shape instead of an error.
    /// </summary>
    internal static class Outlines
    {
        /// <summary>
        /// Appends points along an elliptical arc. Angles are in degrees, measured clockwise from
        /// 3 o'clock as in GDI+, so 90 is straight down.
        /// </summary>
        private static void AddArc(List<PointF> points, float cx, float cy, float rx, float ry, float start, float sweep)
        {
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / 5));
            for (int i = 0; i <= steps; i++)
            {
                double angle = (start + sweep * i / steps) * Math.PI / 180;
                points.Add(new PointF(cx + rx * (float)Math.Cos(angle), cy + ry * (float)Math.Sin(angle)));
            }
        }

        /// <summary>
        /// Scales and moves figures drawn in any units so that together they exactly fill rect.
        /// </summary>
        private static PointF[][] Fit(Rectangle rect, params List<PointF>[] figures)
        {
            IEnumerable<PointF> all = figures.SelectMany(f => f);
            float minX = all.Min(p => p.X), maxX = all.Max(p => p.X);
            float minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            return figures.Select(f => f.Select(p => new PointF(
                rect.X + (p.X - minX) / (maxX - minX) * rect.Width,
                rect.Y + (p.Y - minY) / (maxY - minY) * rect.Height)).ToArray()).ToArray();
        }

        public static GraphicsPath ToPath(PointF[][] figures)
        {
            GraphicsPath path = new GraphicsPath();
            foreach (PointF[] figure in figures)
            {
                path.AddPolygon(figure);
            }
            return path;
        }

        /// <summary>
        /// Rectangle whose corners are quarter circles of the given diameter, shrunk to fit a
        /// smaller rectangle.
        /// </summary>
        public static PointF[][] RoundedRectangle(Rectangle rect, int corner)
        {
            float r = Math.Min(corner, Math.Min(rect.Width, rect.Height)) / 2f;
            List<PointF> points = new List<PointF>();
            AddArc(points, rect.X + r, rect.Y + r, r, r, 180, 90);
            AddArc(points, rect.Right - r, rect.Y + r, r, r, 270, 90);
            AddArc(points, rect.Right - r, rect.Bottom - r, r, r, 0, 90);
            AddArc(points, rect.X + r, rect.Bottom - r, r, r, 90, 90);
            return new[] { points.ToArray() };
        }

        /// <summary>
        /// Speech bubble: a rounded box over the top three quarters of rect (corner diameter at
        /// most half the width) with a tail from its bottom edge down to the lower left corner.
        /// </summary>
        public static PointF[][] RectangleBubble(Rectangle rect, int corner)
        {
            float bottom = rect.Y + rect.Height * 0.75f;
            float r = Math.Min(corner, Math.Min(rect.Width / 2f, rect.Height * 0.75f)) / 2f;
            // The tail's base sits on the straight part of the bottom edge, 20% to 50% along it.
            float edge = rect.Width - 2 * r;
            List<PointF> points = new List<PointF>();
            AddArc(points, rect.X + r, rect.Y + r, r, r, 180, 90);
            AddArc(points, rect.Right - r, rect.Y + r, r, r, 270, 90);
            AddArc(points, rect.Right - r, bottom - r, r, r, 0, 90);
            points.Add(new PointF(rect.X + r + edge * 0.5f, bottom));
            points.Add(new PointF(rect.X + r + edge * 0.05f, rect.Bottom));
            points.Add(new PointF(rect.X + r + edge * 0.2f, bottom));
            AddArc(points, rect.X + r, bottom - r, r, r, 90, 90);
            return new[] { points.ToArray() };
        }

        /// <summary>
        /// Regular polygon (kind 1) or star (kind 2) with n points, the first at the top,
        /// stretched to fill rect. A star alternates its n tips with n inner corners.
        /// </summary>
        public static PointF[][] MyPolygon(int n, int kind, Rectangle rect)
        {
            int count = kind == 2 ? 2 * n : n;
            List<PointF> points = new List<PointF>();
            for (int i = 0; i < count; i++)
            {
                double angle = (-90 + 360.0 * i / count) * Math.PI / 180;
                float radius = kind == 2 && i % 2 == 1 ? 0.4f : 1f;
                points.Add(new PointF(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle)));
            }
            return Fit(rect, points);
        }

        /// <summary>
        /// Speech bubble: an ellipse with a gap at its lower left from which a tail runs down to
        /// the lower left corner.
        /// </summary>
        public static PointF[][] EllipseBubble(Rectangle rect)
        {
            List<PointF> points = new List<PointF>();
            AddArc(points, 0, 0, 1, 1, 125, 335);
            points.Add(new PointF(-0.75f, 1.45f));
            return Fit(rect, points);
        }

        /// <summary>
        /// Heart from the curve x = 16 sin³t, y = 13 cos t - 5 cos 2t - 2 cos 3t - cos 4t.
        /// </summary>
        public static PointF[][] Heart(Rectangle rect)
        {
            List<PointF> points = new List<PointF>();
            for (int i = 0; i < 90; i++)
            {
                double t = i * Math.PI / 45;
                points.Add(new PointF((float)(16 * Math.Pow(Math.Sin(t), 3)),
                    (float)-(13 * Math.Cos(t) - 5 * Math.Cos(2 * t) - 2 * Math.Cos(3 * t) - Math.Cos(4 * t))));
            }
            return Fit(rect, points);
        }

        /// <summary>
        /// Thought bubble: a cloud of ten half-circle bumps around an ellipse, and two small
        /// circles trailing from it to the lower left corner.
        /// </summary>
        public static PointF[][] ThinkBubble(Rectangle rect)
        {
            PointF[] corners = new PointF[10];
            for (int i = 0; i < corners.Length; i++)
            {
                double angle = i * Math.PI / 5;
                corners[i] = new PointF((float)Math.Cos(angle), 0.6f * (float)Math.Sin(angle));
            }
            // Each bump is the outer half of the circle over one chord of the ellipse.
            List<PointF> cloud = new List<PointF>();
            for (int i = 0; i < corners.Length; i++)
            {
                PointF a = corners[i], b = corners[(i + 1) % corners.Length];
                float cx = (a.X + b.X) / 2, cy = (a.Y + b.Y) / 2;
                float r = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y)) / 2;
                AddArc(cloud, cx, cy, r, r, (float)(Math.Atan2(a.Y - cy, a.X - cx) * 180 / Math.PI), 180);
            }
            List<PointF> circle1 = new List<PointF>();
            AddArc(circle1, -0.75f, 1.15f, 0.14f, 0.14f, 0, 360);
            List<PointF> circle2 = new List<PointF>();
            AddArc(circle2, -1f, 1.45f, 0.08f, 0.08f, 0, 360);
            return Fit(rect, cloud, circle1, circle2);
        }
    }

    /// <summary>
    /// Base of the Fill classes of the composite shapes: fills the figures it was given.
    /// </summary>
    public abstract class FillOutline : IDrawObject
    {
        private readonly Brush brush;
        private readonly PointF[][] figures;

        protected FillOutline(Brush brush, PointF[][] figures)
        {
            this.brush = brush;
            this.figures = figures;
        }

        public void myDraw(Graphics g)
        {
            using (GraphicsPath path = Outlines.ToPath(figures))
            {
                g.FillPath(brush, path);
            }
        }
    }

    /// <summary>
    /// Base of the Draw classes of the composite shapes: outlines the figures it was given.
    /// </summary>
    public abstract class DrawOutline : IDrawObject
    {
        private readonly Pen pen;
        private readonly PointF[][] figures;

        protected DrawOutline(Pen pen, PointF[][] figures)
        {
            this.pen = pen;
            this.figures = figures;
        }

        public void myDraw(Graphics g)
        {
            using (GraphicsPath path = Outlines.ToPath(figures))
            {
                g.DrawPath(pen, path);
            }
        }
    }

    /// <summary>
    /// Filled rounded rectangle. It is given a colour and makes its own brush.
    /// </summary>
    public class FillRoundedRectangle : FillOutline
    {
        public FillRoundedRectangle(Rectangle rect, int corner, Color color)
            : base(new SolidBrush(color), Outlines.RoundedRectangle(rect, corner)) { }
    }

    public class DrawRoundedRectangle : DrawOutline
    {
        public DrawRoundedRectangle(Rectangle rect, int corner, Pen pen)
            : base(pen, Outlines.RoundedRectangle(rect, corner)) { }
    }

    /// <summary>
    /// Filled rectangular speech bubble. It is given a colour and makes its own brush.
    /// </summary>
    public class FillRectangleBubble : FillOutline
    {
        public FillRectangleBubble(Rectangle rect, int corner, Color color)
            : base(new SolidBrush(color), Outlines.RectangleBubble(rect, corner)) { }
    }

    public class DrawRectangleBubble : DrawOutline
    {
        public DrawRectangleBubble(Rectangle rect, int corner, Pen pen)
            : base(pen, Outlines.RectangleBubble(rect, corner)) { }
    }

    /// <summary>
    /// Filled regular polygon (kind 1) or star (kind 2) with n points: diamond 4,1, four-point
    /// star 4,2, pentagon 5,1, star 5,2, hexagon 6,1, six-point star 6,2.
    /// </summary>
    public class FillMyPolygon : FillOutline
    {
        public FillMyPolygon(Brush brush, int n, int kind, Rectangle rect)
            : base(brush, Outlines.MyPolygon(n, kind, rect)) { }
    }

    public class DrawMyPolygon : DrawOutline
    {
        public DrawMyPolygon(Pen pen, int n, int kind, Rectangle rect)
            : base(pen, Outlines.MyPolygon(n, kind, rect)) { }
    }

    public class FillEllipseBubble : FillOutline
    {
        public FillEllipseBubble(Brush brush, int x, int y, int width, int height)
            : base(brush, Outlines.EllipseBubble(new Rectangle(x, y, width, height))) { }
    }

    public class DrawEllipseBubble : DrawOutline
    {
        public DrawEllipseBubble(Pen pen, int x, int y, int width, int height)
            : base(pen, Outlines.EllipseBubble(new Rectangle(x, y, width, height))) { }
    }

    public class FillHeart : FillOutline
    {
        public FillHeart(Brush brush, int x, int y, int width, int height)
            : base(brush, Outlines.Heart(new Rectangle(x, y, width, height))) { }
    }

    public class DrawHeart : DrawOutline
    {
        public DrawHeart(Pen pen, int x, int y, int width, int height)
            : base(pen, Outlines.Heart(new Rectangle(x, y, width, height))) { }
    }

    public class FillThinkBubble : FillOutline
    {
        public FillThinkBubble(Brush brush, int x, int y, int width, int height)
            : base(brush, Outlines.ThinkBubble(new Rectangle(x, y, width, height))) { }
    }

    public class DrawThinkBubble : DrawOutline
    {
        public DrawThinkBubble(Pen pen, int x, int y, int width, int height)
            : base(pen, Outlines.ThinkBubble(new Rectangle(x, y, width, height))) { }
    }
}
