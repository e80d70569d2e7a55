/*
 * Declares getting and setting a CultureInfo, plus a call that opens settings.
 */
using System.Globalization;

namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
        void OpenSettings();
    }
}
