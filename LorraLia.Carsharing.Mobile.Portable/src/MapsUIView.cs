/*
 * Xamarin.Forms view holding a Mapsui map created at construction.
 */
using Xamarin.Forms;

namespace LorraLia.Carsharing.Mobile.Portable
{
    public class MapsUIView : View
    {
        public Mapsui.Map NativeMap { get; }
        public Label Lbl { get; }
        /// <summary>
        /// Callable only from subclasses or this assembly.
        /// </summary>
        protected internal MapsUIView()
        {
            NativeMap = new Mapsui.Map();
        }

    }
}
