// Stand-in for Mapsui 1.x's styles: the values a style holds; nothing is drawn with them.
using System.Collections.Generic;
using System.IO;

namespace Mapsui.Styles
{
    public interface IStyle
    {
        double Opacity { get; set; }
    }

    public class SymbolStyle : IStyle
    {
        public double Opacity { get; set; } = 1;
        /// <summary>
        /// Fill and Outline start null here, while Mapsui starts them with a default brush and pen.
        /// </summary>
        public Brush Fill { get; set; }
        public Pen Outline { get; set; }
        public double SymbolScale { get; set; } = 1;
        public int BitmapId { get; set; } = -1;
        public Offset SymbolOffset { get; set; }
    }

    public class Brush
    {
        public Brush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class Pen
    {
        public Pen(Color color, double width = 1)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }
        public double Width { get; set; }
    }

    public class Color
    {
        public Color(int r, int g, int b, int a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public int A { get; set; }

        public static Color FromArgb(int a, int r, int g, int b)
        {
            return new Color(r, g, b, a);
        }
    }

    public class Offset
    {
        public Offset(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>Keeps the registered bitmaps; the id is the index.</summary>
    public class BitmapRegistry
    {
        private readonly List<Stream> _bitmaps = new List<Stream>();

        public static BitmapRegistry Instance { get; } = new BitmapRegistry();

        public int Register(Stream bitmap)
        {
            _bitmaps.Add(bitmap);
            return _bitmaps.Count - 1;
        }
    }
}
