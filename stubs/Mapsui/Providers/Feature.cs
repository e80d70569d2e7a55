// Stand-in for Mapsui 1.x's features: a geometry with named fields and styles.
using System.Collections.Generic;
using Mapsui.Geometries;
using Mapsui.Styles;

namespace Mapsui.Providers
{
    public interface IFeature
    {
        Geometry Geometry { get; set; }
        IDictionary<IStyle, object> RenderedGeometry { get; }
        ICollection<IStyle> Styles { get; }
        object this[string key] { get; set; }
    }

    public class Feature : IFeature
    {
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

        public Geometry Geometry { get; set; }
        public IDictionary<IStyle, object> RenderedGeometry { get; } = new Dictionary<IStyle, object>();
        public ICollection<IStyle> Styles { get; } = new List<IStyle>();

        public object this[string key]
        {
            get { return _fields.TryGetValue(key, out var value) ? value : null; }
            set { _fields[key] = value; }
        }
    }

    public class Features : List<IFeature>
    {
    }
}
