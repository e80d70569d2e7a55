// Stand-in for Mapsui 1.x's OpenStreetMap helper: a named tile layer; no tile is fetched.
using Mapsui.Layers;

namespace Mapsui.Utilities
{
    public static class OpenStreetMap
    {
        public static ILayer CreateTileLayer()
        {
            return new Layer("OpenStreetMap");
        }
    }
}
