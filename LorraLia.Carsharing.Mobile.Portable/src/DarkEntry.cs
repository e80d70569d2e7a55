/*
 * Defines an Entry subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace LorraLia.Carsharing.Mobile.Portable {
    public class DarkEntry : Entry {
        public DarkEntry() {
        }
    }
}
