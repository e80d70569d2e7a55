// Stand-in for Mapsui 1.x's Map: keeps its layers and the view's centre and resolution; raises
// Info when a feature of an info layer is tapped. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;

namespace Mapsui
{
    public class Map
    {
        public LayerCollection Layers { get; } = new LayerCollection();
        public IList<ILayer> InfoLayers { get; } = new List<ILayer>();

        /// <summary>The web-mercator zoom levels 0..19: metres a pixel at the equator.</summary>
        public IReadOnlyList<double> Resolutions { get; } =
            Enumerable.Range(0, 20).Select(z => 2 * Math.PI * 6378137 / 256 / Math.Pow(2, z)).ToList();

        public Point Center { get; private set; } = new Point(0, 0);

        public event EventHandler<InfoEventArgs> Info;

        public void NavigateTo(Point center)
        {
            Center = center;
        }

        /// <summary>Zooms to a resolution; nothing is drawn, so nothing keeps it.</summary>
        public void NavigateTo(double resolution)
        {
        }

        /// <summary>A tap on the feature with this Id in one of the info layers; false when none has it.</summary>
        public bool InvokeInfo(string id)
        {
            foreach (var layer in InfoLayers)
            {
                var feature = layer.GetFeatures().FirstOrDefault(f => f["Id"]?.ToString() == id);
                if (feature == null) continue;
                Info?.Invoke(this, new InfoEventArgs { Feature = feature });
                return true;
            }
            return false;
        }
    }

    public class InfoEventArgs : EventArgs
    {
        public IFeature Feature { get; set; }
    }
}
