/*
 * Converts a longitude and latitude into a spherical Mercator map point, and uses the stored last
 * known position instead whenever one is set.
 */
using Mapsui.Geometries;
using Mapsui.Projection;
using Scooter.Repo.Shared.Tools;

namespace Scooter.Repo.Shared.CommonFunction
{
    public static class MapsOS
    {
        public static Point GetLastKnownPosition(double lon, double lat)
        {
            if (Consts.LastKnowPosition != null)
            {
                // The stored position's X is passed as longitude and its Y as latitude.
                return SphericalMercator.FromLonLat(Consts.LastKnowPosition.X, Consts.LastKnowPosition.Y);
            }
            else
            {
                return SphericalMercator.FromLonLat(lon, lat);
            }
        }
    }
}
