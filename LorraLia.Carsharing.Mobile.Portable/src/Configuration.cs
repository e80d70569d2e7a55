using Mapsui.Geometries;
using Mapsui.Projection;

namespace LorraLia.Carsharing.Mobile.Portable
{
    /// <summary>
    /// Map settings: the zoom is an index into the map's resolutions; the default point is the
    /// centre of Wrocław.
    /// </summary>
    public static class Configuration
    {
        public static int MapResolutionZoom = 15;
        public static Point DefaultPoint = SphericalMercator.FromLonLat(17.037139, 51.097124);
        public static double SymbolScale = 1;
    }
}
