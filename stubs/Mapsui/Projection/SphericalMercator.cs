// Stand-in for Mapsui 1.x's SphericalMercator: the real spherical-Mercator projection, in metres.
using System;
using Mapsui.Geometries;

namespace Mapsui.Projection
{
    public static class SphericalMercator
    {
        private const double Radius = 6378137;

        public static Point FromLonLat(double lon, double lat)
        {
            var x = Radius * lon * Math.PI / 180;
            var y = Radius * Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360));
            return new Point(x, y);
        }
    }
}
