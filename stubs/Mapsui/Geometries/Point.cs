// Stand-in for Mapsui 1.x's Point: a position in map units (X, Y) with its real distance.
using System;
using System.Collections.Generic;

namespace Mapsui.Geometries
{
    public class Point : Geometry
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public double Distance(Point point)
        {
            var dx = X - point.X;
            var dy = Y - point.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public override IEnumerable<Point> AllPoints()
        {
            yield return this;
        }
    }
}
