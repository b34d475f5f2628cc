// Stand-in for the report model's namespaces C1.Win.Interop and C1.Win.C1Document: colors,
// geometry, lines and shapes as plain values, nothing that draws.
using System.Drawing;

namespace C1.Win.Interop
{
    public static class C1Colors
    {
        public static readonly Color Transparent = Color.Transparent;
        public static readonly Color Black = Color.Black;
        public static readonly Color Blue = Color.Blue;

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return Color.FromArgb(r, g, b);
        }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return Color.FromArgb(a, r, g, b);
        }
    }

    public struct Rect
    {
        public static readonly Rect Empty = new Rect();

        public Rect(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public void Offset(double dx, double dy)
        {
            Left += dx;
            Top += dy;
        }
    }

    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace C1.Win.C1Document
{
    public enum DashStyle
    {
        None = 0,
        Empty,
        Solid,
        Dash,
        Dot,
    }

    public enum BordersSplitMode
    {
        Hidden = 0,
        Clone,
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Line,
        Border,
    }

    public enum LineSlantEnum
    {
        NoSlant = 0,
        TopLeftToBottomRight,
        BottomLeftToTopRight,
    }

    public class Line
    {
        public Line()
        {
        }

        public Line(double width, Color color, DashStyle style)
        {
            Width = width;
            Color = color;
            Style = style;
        }

        public double Width { get; set; }
        public Color Color { get; set; } = Color.Black;
        public DashStyle Style { get; set; }
    }

    public struct CornerRadius
    {
        public CornerRadius(double radiusX, double radiusY)
        {
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
    }

    public abstract class ShapeBase
    {
    }

    public class LineShape : ShapeBase
    {
        public LineSlantEnum LineSlant { get; set; }
    }
}
