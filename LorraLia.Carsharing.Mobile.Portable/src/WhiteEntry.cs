/*
 * A Xamarin.Forms Entry subtype that adds no members, so it behaves exactly like Entry.
 */
using Xamarin.Forms;

namespace LorraLia.Carsharing.Mobile.Portable
{
    public class WhiteEntry : Entry
    {
        public WhiteEntry()
        {

        }
    }
}
