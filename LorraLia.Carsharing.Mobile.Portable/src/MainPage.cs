/*
 * Drives the app's home page. Each time it appears, it either forwards to a page that has pending
 * data, or it relabels itself, tries a silent login from stored credentials and stops geolocator
 * listening. Menu, language and navigation handlers toggle overlays and push pages. Pages that
 * need an account are reached through the permissions page while no identity token is held. The
 * static App.IdentityToken and App.MyAccount carry login state between this page and others, and
 * navigation handlers wrap each push in SetLoading.
 */
using LorraLia.Carsharing.Mobile.Portable.ApplicationControls;
using LorraLia.Carsharing.Mobile.Portable.Interfaces;
using LorraLia.Carsharing.Mobile.Portable.Model;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using LorraLia.Carsharing.Mobile.Portable.Tools;
using Plugin.Geolocator;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared;
using Scooter.Repo.Shared.Tools;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorraLia.Carsharing.Mobile.Portable
{
  public partial class MainPage : ContentPage
  {
    public MainPage()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Acts only when the ILogin service exists and no account is loaded, so appearances after a
    /// login skip the network. The stored login and password are stripped, the password is hashed
    /// by the platform service, and the token is tested. Only a successful test stores the token,
    /// fetches the account and refreshes the menu. Exceptions are caught here and not shown to the
    /// user.
    /// </summary>
    private async void AutoLogin()
    {
      try
      {
        ILogin service = DependencyService.Get<ILogin>();
        if (service != null && App.MyAccount == null)
        {
          PermissionLoginToStore permissionLoginToStore = PermissionHelper.GetLogin();
          IdentityToken token = new IdentityToken()
          {
            Email = Helper.Strip(permissionLoginToStore?.Login),
            SecretHash = Consts.SecretHash,
            PassMd5 = service.GetMd5(Helper.Strip(permissionLoginToStore?.Password))
          };
          var scooterClient = new ScooterClient();
          var loginResult = await scooterClient.TestLogin(token);
          if (!loginResult.IsError)
          {
            App.IdentityToken = token;
            App.MyAccount = await scooterClient.GetMyAccount(App.IdentityToken);
            this.SlideMenuControl.SetLogin();
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Falls back to pl-PL when no culture has been saved. en-US shows the UK flag, while pl-PL and
    /// any other culture show the Polish flag. All labels and the slide menu are then re-read from
    /// AppResources, so calling this again after a culture change relabels the page.
    /// </summary>
    private void SetResources()
    {
      string cultureName = PermissionHelper.GetUserCulture();
      if (string.IsNullOrEmpty(cultureName))
      {
        cultureName = "pl-PL";
      }
      CultureInfo culture = !string.IsNullOrWhiteSpace(cultureName) ? new CultureInfo(cultureName) : DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
      AppResources.Culture = culture;
      switch (culture.ToString())
      {
        case "en-US":
          this.SelectedLanguage.Source = "UnitedKingdomIcon.png";
          break;
        case "pl-PL":
          this.SelectedLanguage.Source = "PolandIcon.png";
          break;
        default:
          this.SelectedLanguage.Source = "PolandIcon.png";
          break;
      }
      this.LabelCurrentAppVersion.Text = AppResources.MainPage_CurrentAppVersion + "  19.04.25";
      this.LabelAppName.Text = AppResources.MainPage_AppName;
      this.LabelInfoContents.Text = AppResources.MainPage_InfoContent;
      this.LabelRightsReserved.Text = AppResources.MainPage_RightsReserved;
      this.LabelMap.Label = AppResources.Common_Map;
      this.LabelMyAccount.Label = AppResources.MainPage_MyAccount;
      this.LabelVehicles.Label = AppResources.MainPage_Vehicles;
      this.labelHeaderInfo.Text = AppResources.MainPage_AppVersion;
      this.ButtonInfoOk.Text = AppResources.Common_Ok;
      this.SlideMenuControl.SetResources();
    }

    /// <summary>
    /// Static DTOs on two other pages act as pending-work flags. When one is set, that page is
    /// pushed instead of refreshing this one, and the account page is checked first.
    /// </summary>
    protected override void OnAppearing()
    {
      if (MyAccountPage.myAccountDataDto != null)
      {
        this.Navigation.PushAsync(new MyAccountPage());
      }
      else
      {
        if (BugReportingPage.deviceNoteDto != null)
        {
          this.Navigation.PushAsync(new BugReportingPage(""));
          return;
        }
        // AutoLogin is async void and is not awaited, so the SetLogin call below can run before
        // the login finishes. For that reason AutoLogin calls SetLogin again itself when the login
        // succeeds.
        base.OnAppearing();
        this.SetResources();
        this.AutoLogin();
        this.SlideMenuControl.SetLogin();
        try
        {
          // The returned task is not awaited, so this catch only sees exceptions thrown before the
          // task is handed back.
          CrossGeolocator.Current.StopListeningAsync();
        }
        catch
        {
        }
      }
    }

    private void ShowVersionInfo(object sender, EventArgs e)
    {
      this.Popup.IsEnabled = true;
      this.Popup.IsVisible = true;
    }

    private void HidePopup(object sender, EventArgs e)
    {
      this.Popup.IsEnabled = false;
      this.Popup.IsVisible = false;
    }

    /// <summary>
    /// Disabling Content blocks taps while the loading overlay is visible. Callers pass true before
    /// an awaited push and false after it.
    /// </summary>
    private void SetLoading(bool isLoading)
    {
      this.Content.IsEnabled = !isLoading;
      this.LoadingScreen.IsVisible = isLoading;
    }

    /// <summary>
    /// Hides and disables both overlays so that hidden menus cannot take input. It is used by the
    /// close handler and before a language change.
    /// </summary>
    private void CloseMenus()
    {
      this.SlideMenu.IsVisible = false;
      this.SlideMenu.IsEnabled = false;
      this.LanguageMenu.IsVisible = false;
      this.LanguageMenu.IsEnabled = false;
    }

    private void OnCloseMenus(object sender, EventArgs e)
    {
      this.CloseMenus();
    }

    /// <summary>
    /// Flips visibility and enabled state together, so a menu that starts in step stays either
    /// shown and active or hidden and inert.
    /// </summary>
    private void OnSlideMenu(object sender, EventArgs e)
    {
      this.SlideMenu.IsVisible = !this.SlideMenu.IsVisible;
      this.SlideMenu.IsEnabled = !this.SlideMenu.IsEnabled;
    }

    private void OnSlideLanguage(object sender, EventArgs e)
    {
      this.LanguageMenu.IsVisible = !this.LanguageMenu.IsVisible;
      this.LanguageMenu.IsEnabled = !this.LanguageMenu.IsEnabled;
    }

    /// <summary>
    /// Clears the in-memory account, the token and the stored credentials before returning to the
    /// root page.
    /// </summary>
    private async void OnMainMenuButtonLogout(object sender, EventArgs e)
    {
      App.MyAccount = null;
      App.IdentityToken = null;
      PermissionHelper.RemoveLogin();
      await this.Navigation.PopToRootAsync();
    }

    private async void OnMainMenuButtonLogin(object sender, EventArgs e)
    {
      this.SetLoading(true);
      await this.Navigation.PushAsync(new PermisionsPage("MainPage", -1));
      this.SetLoading(false);
    }

    /// <summary>
    /// The loading state is cleared on the failure path and again after the try block, and an
    /// exception from the push is swallowed.
    /// </summary>
    private async void OnCallGoToOsMap(object sender, EventArgs e)
    {
      try
      {
        this.SetLoading(true);
        await this.Navigation.PushAsync(new MapsOSPage());
      }
      catch (Exception)
      {
        this.SetLoading(false);
      }
      this.SetLoading(false);
    }

    private async void OnCallGoToVehicleDetails(object sender, EventArgs e)
    {
      this.SetLoading(true);
      // Without an identity token the user goes to the permissions page, which is given this
      // target's name as a string, instead of the vehicle page.
      if (App.IdentityToken == null)
        await this.Navigation.PushAsync(new PermisionsPage("VehicleDetails", -1));
      else
        await this.Navigation.PushAsync(new VehicleDetails(null));
      this.SetLoading(false);
    }

    private async void OnCallGoToPaymentPage(object sender, EventArgs e)
    {
      this.SetLoading(true);
      // Same gate as the vehicle handler, naming the payment page as the target.
      if (App.IdentityToken == null)
        await this.Navigation.PushAsync(new PermisionsPage("PaymentPage", -1));
      else
        await this.Navigation.PushAsync(new PaymentPage());
      this.SetLoading(false);
    }

    private async void OnCallMyAccount(object sender, EventArgs e)
    {
      this.SetLoading(true);
      // Same gate, naming the account page as the target.
      if (App.IdentityToken == null)
        await this.Navigation.PushAsync(new PermisionsPage("MyAccountPage", -1));
      else
        await this.Navigation.PushAsync(new MyAccountPage());
      this.SetLoading(false);
    }

    private async void OnCallContact(object sender, EventArgs e)
    {
      this.SetLoading(true);
      await this.Navigation.PushAsync(new ContactPage());
      this.SetLoading(false);
    }

    /// <summary>
    /// Sets the resource culture and the platform locale, saves the choice for SetResources to read
    /// later, tells the server, then pops. A failure at any step shows an alert, but the steps
    /// already done stay applied. SetResources runs on both paths to relabel the page with the
    /// current AppResources.Culture.
    /// </summary>
    private async void SetCulture(CultureInfo ci)
    {
      this.CloseMenus();
      try
      {
        AppResources.Culture = ci;
        DependencyService.Get<ILocalize>().SetLocale(ci);
        PermissionHelper.SaveUserCulture(ci.Name);
        await new ScooterClient().SetLanguage(ci.ToString(), App.IdentityToken);
        await this.Navigation.PopAsync();
      }
      catch (Exception)
      {
        await this.DisplayAlert(AppResources.Common_Error, AppResources.MainPage_LanguageChangeError, AppResources.Common_Ok);
      }
      this.SetResources();
    }

    /// <summary>
    /// The two flag buttons pass the only cultures that SetResources has icons for.
    /// </summary>
    private void OnUkClick(object sender, EventArgs e)
    {
      this.SetCulture(new CultureInfo("en-US"));
    }

    private void OnPolandClick(object sender, EventArgs e)
    {
      this.SetCulture(new CultureInfo("pl-PL"));
    }

    /// <summary>
    /// This handler and the three below open fixed external pages in the system browser through
    /// Device.OpenUri.
    /// </summary>
    private void OnCallFacebookLink(object sender, EventArgs e)
    {
      Device.OpenUri(new Uri("https://www.facebook.com/ExampleRentalPage/"));
    }

    private void OnCallInstagramLink(object sender, EventArgs e)
    {
      Device.OpenUri(new Uri("https://www.instagram.com/examplerentalpage/"));
    }

    private void OnCallYouTubeLink(object sender, EventArgs e)
    {
      Device.OpenUri(new Uri("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID"));
    }

    private void OnCallLorraliaSite(object sender, EventArgs e)
    {
      Device.OpenUri(new Uri("http://software-vendor.example/"));
    }
  }
}
