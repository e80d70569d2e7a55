// Stand-in for Mapsui 1.x's Geometry: the base of every shape that a feature holds.
namespace Mapsui.Geometries
{
    public abstract class Geometry
    {
    }
}
