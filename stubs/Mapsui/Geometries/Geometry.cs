// Stand-in for Mapsui 1.x's Geometry: the base of every shape that a feature holds.
using System.Collections.Generic;

namespace Mapsui.Geometries
{
    public abstract class Geometry
    {
        public abstract IEnumerable<Point> AllPoints();
    }
}
