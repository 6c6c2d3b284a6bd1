using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.WinControls.Common
{
    /// <summary>Per-corner radii of a rounded rectangle; Shape "triangle" makes the top-right half triangle instead.</summary>
    [Serializable]
    public class ArcArgsData
    {
        public int LeftTop { get; set; }
        public int RightTop { get; set; }
        public int LeftBottom { get; set; }
        public int RightBottom { get; set; }
        public string Shape { get; set; }
    }

    /// <summary>A callout arrow on one side of a rounded rectangle.</summary>
    public class ArrowArgsData
    {
        public ArrowDockStyle DockStyle { get; set; }
        /// <summary>Distance of the arrow's base from the start of its side.</summary>
        public int Offset { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public enum ArrowDockStyle { None, Left, Top, Right, Bottom }

    public enum ShadowDirection { Outer, Inner }

    public enum TreeClearCheckExceptionType { none, parent, node }

    /// <summary>Paths, fills and borders of rounded rectangles.</summary>
    public static class BorderTool
    {
        public static GraphicsPath GetArcBorderPath(Rectangle rect, int radius)
        {
            return GetArcBorderPath(rect, new ArcArgsData { LeftTop = radius, RightTop = radius, LeftBottom = radius, RightBottom = radius });
        }

        /// <summary>The outline of the rectangle with each corner rounded by its own radius (0 = square).</summary>
        public static GraphicsPath GetArcBorderPath(Rectangle rect, ArcArgsData args)
        {
            var path = new GraphicsPath();
            args = args ?? new ArcArgsData();
            if (rect.Width <= 0 || rect.Height <= 0) { path.AddRectangle(rect); return path; }
            if (string.Equals(args.Shape, "triangle", StringComparison.OrdinalIgnoreCase))
            {
                int r = Clamp(args.RightTop, rect);
                path.AddLine(rect.Left, rect.Top, rect.Right - r, rect.Top);
                if (r > 0) path.AddArc(rect.Right - 2 * r, rect.Top, 2 * r, 2 * r, 270, 90);
                path.AddLine(rect.Right, rect.Top + r, rect.Right, rect.Bottom);
                path.CloseFigure();
                return path;
            }
            AddCorner(path, rect.Left, rect.Top, Clamp(args.LeftTop, rect), 180);
            AddCorner(path, rect.Right, rect.Top, Clamp(args.RightTop, rect), 270);
            AddCorner(path, rect.Right, rect.Bottom, Clamp(args.RightBottom, rect), 0);
            AddCorner(path, rect.Left, rect.Bottom, Clamp(args.LeftBottom, rect), 90);
            path.CloseFigure();
            return path;
        }

        static int Clamp(int r, Rectangle rect)
        {
            return Math.Max(0, Math.Min(r, Math.Min(rect.Width, rect.Height) / 2));
        }

        /// <summary>Adds the corner at (x, y); startAngle tells which corner (180 left-top, 270 right-top, 0 right-bottom, 90 left-bottom).</summary>
        static void AddCorner(GraphicsPath path, int x, int y, int r, float startAngle)
        {
            if (r <= 0) { path.AddLine(x, y, x, y); return; }
            int d = 2 * r;
            int ax = startAngle == 180 || startAngle == 90 ? x : x - d;
            int ay = startAngle == 180 || startAngle == 270 ? y : y - d;
            path.AddArc(ax, ay, d, d, startAngle, 90);
        }

        /// <summary>
        /// The rounded outline plus a triangle on the side named by the arrow's DockStyle: the body
        /// gives up the arrow's height on that side and the triangle's tip touches the rectangle's edge.
        /// </summary>
        public static GraphicsPath GetArcArrowBorderPath(Rectangle rect, ArcArgsData args, ArrowArgsData arrow)
        {
            if (arrow == null || arrow.DockStyle == ArrowDockStyle.None || arrow.Height <= 0)
                return GetArcBorderPath(rect, args);
            Rectangle body = rect;
            Point[] tri;
            int h = arrow.Height, w = arrow.Width, o = arrow.Offset;
            switch (arrow.DockStyle)
            {
                case ArrowDockStyle.Left:
                    body = new Rectangle(rect.X + h, rect.Y, rect.Width - h, rect.Height);
                    tri = new[] { new Point(body.X, body.Y + o), new Point(rect.X, body.Y + o + w / 2), new Point(body.X, body.Y + o + w) };
                    break;
                case ArrowDockStyle.Right:
                    body = new Rectangle(rect.X, rect.Y, rect.Width - h, rect.Height);
                    tri = new[] { new Point(body.Right, body.Y + o), new Point(rect.Right, body.Y + o + w / 2), new Point(body.Right, body.Y + o + w) };
                    break;
                case ArrowDockStyle.Top:
                    body = new Rectangle(rect.X, rect.Y + h, rect.Width, rect.Height - h);
                    tri = new[] { new Point(body.X + o, body.Y), new Point(body.X + o + w / 2, rect.Y), new Point(body.X + o + w, body.Y) };
                    break;
                default:
                    body = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height - h);
                    tri = new[] { new Point(body.X + o, body.Bottom), new Point(body.X + o + w / 2, rect.Bottom), new Point(body.X + o + w, body.Bottom) };
                    break;
            }
            GraphicsPath path = GetArcBorderPath(body, args);
            path.FillMode = FillMode.Winding;
            path.AddPolygon(tri);
            return path;
        }

        public static void FillArcArea(Graphics g, Rectangle rect, Color back, Color parent, int radius)
        {
            FillArcArea(g, rect, back, parent, new ArcArgsData { LeftTop = radius, RightTop = radius, LeftBottom = radius, RightBottom = radius }, true);
        }

        /// <summary>Fills the corners outside the arcs with the parent's colour and the inside with the back colour.</summary>
        public static void FillArcArea(Graphics g, Rectangle rect, Color back, Color parent, ArcArgsData args, bool isSmooth)
        {
            SmoothingMode old = g.SmoothingMode;
            if (parent != Color.Empty && parent.A > 0 && !IsTriangle(args))
                using (var b = new SolidBrush(parent)) g.FillRectangle(b, rect);
            g.SmoothingMode = isSmooth ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            using (GraphicsPath path = GetArcBorderPath(rect, args))
            using (var b = new SolidBrush(back))
                g.FillPath(b, path);
            g.SmoothingMode = old;
        }

        static bool IsTriangle(ArcArgsData args)
        {
            return args != null && string.Equals(args.Shape, "triangle", StringComparison.OrdinalIgnoreCase);
        }

        public static void DrawArcBorder(Graphics g, Rectangle rect, Color color, int radius)
        {
            DrawArcBorder(g, rect, color, radius, 1);
        }

        public static void DrawArcBorder(Graphics g, Rectangle rect, Color color, int radius, int width)
        {
            Rectangle r = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = GetArcBorderPath(r, radius))
            using (var pen = new Pen(color, Math.Max(1, width)))
                g.DrawPath(pen, path);
            g.SmoothingMode = old;
        }

        public static void DrawArcBorder(Graphics g, Rectangle rect, Color color, ArcArgsData args, bool isSmooth)
        {
            Rectangle r = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = isSmooth ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            using (GraphicsPath path = GetArcBorderPath(r, args))
            using (var pen = new Pen(color))
                g.DrawPath(pen, path);
            g.SmoothingMode = old;
        }

        /// <summary>Paints the ring just inside the rounded outline with the back colour, so the fill reaches the border line.</summary>
        public static void ClipBorder(Graphics g, Rectangle rect, Color back, int radius)
        {
            Rectangle r = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3);
            if (r.Width <= 0 || r.Height <= 0) return;
            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = GetArcBorderPath(r, Math.Max(0, radius - 1)))
            using (var pen = new Pen(back, 2))
                g.DrawPath(pen, path);
            g.SmoothingMode = old;
        }
    }

    /// <summary>Image helpers.</summary>
    public static class GraphicsTool
    {
        /// <summary>A copy of the image whose background colour (its top-left pixel) is made transparent.</summary>
        public static Bitmap GetTransparentBackgroundImage(Bitmap image)
        {
            if (image == null) return null;
            var copy = new Bitmap(image);
            copy.MakeTransparent(copy.GetPixel(0, 0));
            return copy;
        }

        /// <summary>The radii for the corners that touch an anchored side.</summary>
        public static ArcArgsData ConvertToArcArguments(AnchorStyles anchor, int radius)
        {
            bool l = (anchor & AnchorStyles.Left) != 0, t = (anchor & AnchorStyles.Top) != 0;
            bool r = (anchor & AnchorStyles.Right) != 0, b = (anchor & AnchorStyles.Bottom) != 0;
            return new ArcArgsData
            {
                LeftTop = l || t ? radius : 0,
                RightTop = r || t ? radius : 0,
                LeftBottom = l || b ? radius : 0,
                RightBottom = r || b ? radius : 0
            };
        }

        /// <summary>A grey copy of the image (alpha kept), for disabled items.</summary>
        public static Bitmap GetDisableImage(Bitmap image)
        {
            if (image == null) return null;
            var copy = new Bitmap(image);
            SetImageDisable(copy, true, Color.Empty);
            return copy;
        }

        /// <summary>
        /// Turns the image grey in place when <paramref name="isDisable"/>; with a tint colour the
        /// visible pixels take that colour instead.
        /// </summary>
        public static void SetImageDisable(Bitmap image, bool isDisable, Color tint)
        {
            if (image == null || !isDisable) return;
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    Color c = image.GetPixel(x, y);
                    if (c.A == 0) continue;
                    if (tint != Color.Empty)
                        image.SetPixel(x, y, Color.FromArgb(c.A, tint.R, tint.G, tint.B));
                    else
                    {
                        int grey = (int)(c.R * 0.3 + c.G * 0.59 + c.B * 0.11);
                        grey = grey + (255 - grey) / 3;
                        image.SetPixel(x, y, Color.FromArgb(c.A, grey, grey, grey));
                    }
                }
        }

        /// <summary>The image cropped to the smallest rectangle holding every non-white pixel.</summary>
        public static Bitmap TrimSpace(Bitmap image)
        {
            if (image == null) return null;
            int left = image.Width, top = image.Height, right = -1, bottom = -1;
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    Color c = image.GetPixel(x, y);
                    if (c.A == 0 || (c.R > 240 && c.G > 240 && c.B > 240)) continue;
                    if (x < left) left = x;
                    if (x > right) right = x;
                    if (y < top) top = y;
                    if (y > bottom) bottom = y;
                }
            if (right < 0) return image;
            return image.Clone(new Rectangle(left, top, right - left + 1, bottom - top + 1), image.PixelFormat);
        }

        /// <summary>
        /// The image held by the data's member: an Image itself, bytes of an image, or a file path.
        /// <paramref name="dflt"/> when there is none.
        /// </summary>
        public static Image GetImageByData(object data, string member, Image dflt)
        {
            object value = string.IsNullOrEmpty(member) ? data : Microsoft.Common.Entity.GetComplexProperty(data, member);
            if (value is Image) return (Image)value;
            if (value is byte[] && ((byte[])value).Length > 0)
                return Image.FromStream(new System.IO.MemoryStream((byte[])value));
            string path = value as string;
            if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path)) return Image.FromFile(path);
            return dflt;
        }
    }
}
