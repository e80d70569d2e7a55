// Stand-in for Mapsui 1.x's layers: a named list of features from a data source, with a style.
using System.Collections.Generic;
using System.Linq;
using Mapsui.Geometries;
using Mapsui.Providers;
using Mapsui.Styles;

namespace Mapsui.Layers
{
    public interface ILayer
    {
        string Name { get; set; }
        IStyle Style { get; set; }
        BoundingBox Envelope { get; }
        IEnumerable<IFeature> GetFeatures();
        void ViewChanged(bool majorChange, BoundingBox extent, double resolution);
    }

    public class Layer : ILayer
    {
        public Layer() { }

        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public IStyle Style { get; set; }
        public IProvider DataSource { get; set; }
        public BoundingBox Envelope => DataSource?.GetExtents();

        public IEnumerable<IFeature> GetFeatures()
        {
            return DataSource?.GetFeatures() ?? Enumerable.Empty<IFeature>();
        }

        /// <summary>
        /// Does nothing here. Mapsui's Layer fetches its features on a view change, while this
        /// stub's GetFeatures reads the data source on each call.
        /// </summary>
        public void ViewChanged(bool majorChange, BoundingBox extent, double resolution)
        {
        }
    }

    public class MemoryLayer : Layer
    {
    }

    public class LayerCollection : List<ILayer>
    {
    }
}
