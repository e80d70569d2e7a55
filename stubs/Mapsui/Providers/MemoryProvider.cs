// Stand-in for Mapsui 1.x's data providers: features kept in memory.
using System.Collections.Generic;
using System.Linq;
using Mapsui.Geometries;

namespace Mapsui.Providers
{
    public interface IProvider
    {
        IEnumerable<IFeature> GetFeatures();
        BoundingBox GetExtents();
    }

    public class MemoryProvider : IProvider
    {
        private readonly List<IFeature> _features;

        public MemoryProvider(IEnumerable<IFeature> features)
        {
            _features = features.ToList();
        }

        public IEnumerable<IFeature> GetFeatures()
        {
            return _features;
        }

        public BoundingBox GetExtents()
        {
            var points = _features.SelectMany(f => f.Geometry.AllPoints()).ToList();
            if (points.Count == 0) return null;
            return new BoundingBox(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
        }
    }
}
