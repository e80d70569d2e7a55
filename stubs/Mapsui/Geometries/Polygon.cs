// Stand-in for Mapsui 1.x's polygon shapes: a closed ring of points.
using System.Collections.Generic;
using System.Linq;

namespace Mapsui.Geometries
{
    public class LinearRing : Geometry
    {
        public LinearRing(IEnumerable<Point> vertices)
        {
            Vertices = vertices.ToList();
        }

        public IList<Point> Vertices { get; }

        public override IEnumerable<Point> AllPoints()
        {
            return Vertices;
        }
    }

    /// <summary>
    /// Keeps only an exterior ring; Mapsui's Polygon also keeps interior rings (holes).
    /// </summary>
    public class Polygon : Geometry
    {
        public Polygon(LinearRing exteriorRing)
        {
            ExteriorRing = exteriorRing;
        }

        public LinearRing ExteriorRing { get; }

        public override IEnumerable<Point> AllPoints()
        {
            return ExteriorRing.Vertices;
        }
    }

    public class BoundingBox
    {
        public BoundingBox(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }

        public double MinX { get; }
        public double MinY { get; }
        public double MaxX { get; }
        public double MaxY { get; }
    }
}
