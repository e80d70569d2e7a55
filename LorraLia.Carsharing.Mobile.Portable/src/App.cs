using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.Tools;
using Xamarin.Forms;

namespace LorraLia.Carsharing.Mobile.Portable
{
    /// <summary>
    /// The start: the platform head hands in the API address and secret hash, then the main page
    /// is shown. The logged-in user and the vehicle are shared by every page.
    /// </summary>
    public class App : Application
    {
        public static IdentityToken IdentityToken { get; set; }
        public static MyAccount MyAccount { get; set; }
        public static DeviceDto DeviceDto { get; set; }

        public App(string apiUrl, string secretHash)
        {
            Consts.SetUrl(apiUrl, secretHash);
            // The font families the pages name; the platform heads ship the fonts.
            Resources = new ResourceDictionary { { "Tahoma", "Tahoma" }, { "Geosans", "Geosans" } };
            MainPage = new NavigationPage(new MainPage());
        }
    }
}
