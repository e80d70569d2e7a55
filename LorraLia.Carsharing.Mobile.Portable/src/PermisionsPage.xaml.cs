/*
 * A login page that fills its fields from a stored login when it appears, checks entered
 * credentials with the scooter service, and then either returns to the root page or replaces
 * itself with a page chosen by name. OnLogin hashes the password through a platform ILogin service
 * and builds an IdentityToken. On success it keeps the token and account on App, then saves or
 * removes the stored login according to the switch before navigating. SetLoading brackets each
 * action by disabling the content and showing the loading overlay.
 */
using LorraLia.Carsharing.Mobile.Portable.ApplicationControls;
using LorraLia.Carsharing.Mobile.Portable.Model;
using Scooter.Repo.Shared;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Scooter.Repo.ScooterServices.Common;
using LorraLia.Carsharing.Mobile.Portable.Interfaces;
using LorraLia.Carsharing.Mobile.Portable.Tools;

namespace LorraLia.Carsharing.Mobile.Portable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PermisionsPage : ContentPage
    {
        private readonly ScooterClient _client;
        /// <summary>
        /// Stored login read in OnAppearing or rebuilt when saving; null means nothing is stored,
        /// which leaves the remember switch off.
        /// </summary>
        private PermissionLoginToStore _plts = null;
        /// <summary>
        /// Page name used after a successful login: "MainPage" pops to root, names listed in
        /// getRedirectPage build that page, and any other name returns this page.
        /// </summary>
        private string _redirectPageAfterLogin;
        /// <summary>
        /// Passed only to VehicleDetails; it is -1 when the caller gives no id.
        /// </summary>
        private int _redirectIdAfterLogin;

        public PermisionsPage(string redirectPageAfterLogin, int redirectIdAfterLogin = -1)
        {
            InitializeComponent();
            // Loading stays on from construction until OnAppearing has filled the fields.
            SetLoading(true);
            _client = new ScooterClient();
            _redirectPageAfterLogin = redirectPageAfterLogin;
            _redirectIdAfterLogin = redirectIdAfterLogin;
            SetResources();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Read on every appearance, so returning to the page shows the latest stored login.
            _plts = PermissionHelper.GetLogin();

            SwitchSaveLoginPassword.IsToggled = _plts != null;
            InputLogin.Text = _plts?.Login;
            InputPassword.Text = _plts?.Password;
            SetLoading(false);
        }

        private async void OnSaveLoginPassword()
        {
            SetLoading(true);

            try
            {
                // Any exception thrown while building or saving the login is shown as an alert
                // instead of escaping the async void method.
                _plts = new PermissionLoginToStore
                {
                    Login = InputLogin.Text.Strip(),
                    Password = InputPassword.Text.Strip()
                };

                PermissionHelper.SaveLogin(_plts);
            }
            catch (Exception ex)
            {
                SetLoading(false);
                await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
            }

            SetLoading(false);
        }

        private void OnSlideMenu(object sender, EventArgs e)
        {
            // Visibility and enablement flip together, so the hidden menu also takes no input.
            SlideMenu.IsVisible = !SlideMenu.IsVisible;
            SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
        }

        private async void OnCallBackToMenu(object sender, EventArgs e)
        {
            SetLoading(true);
            await Navigation.PopToRootAsync();
            SetLoading(false);
        }

        private async void OnLogin(object sender, EventArgs e)
        {
            SetLoading(true);
            var loginInterface = DependencyService.Get<ILogin>();

            try
            {
                if (loginInterface != null)
                {
                    // Only null fields are rejected here; empty text still goes on to hashing and
                    // the server check.
                    if (InputPassword.Text == null || InputLogin.Text == null)
                    {
                        await DisplayAlert(AppResources.Common_Info, AppResources.PermisionsPage_EmptyData, AppResources.Common_Ok);
                        SetLoading(false);
                        return;
                    }

                    // The token carries this hash, not the password text.
                    var pass = loginInterface.GetMd5(InputPassword.Text.Strip());

                    var token = new IdentityToken()
                    {
                        Email = InputLogin.Text.Strip(),
                        SecretHash = Scooter.Repo.Shared.Tools.Consts.SecretHash,
                        PassMd5 = pass
                    };

                    // The token is kept only if this test reports no error.
                    var loginResult = await _client.TestLogin(token);

                    if (loginResult.IsError)
                    {
                        await DisplayAlert(AppResources.Common_Error, loginResult.ErrorMessage, AppResources.Common_Ok);
                    }
                    else
                    {
                        // The token is set before the account is fetched, so a null account throws
                        // into the catch below and shows Common_UnableLogIn while
                        // App.IdentityToken stays set.
                        App.IdentityToken = token;
                        App.MyAccount = await _client.GetMyAccount(App.IdentityToken)
                            ?? throw new Exception(AppResources.Common_UnableLogIn);

                        if (SwitchSaveLoginPassword.IsToggled)
                        {
                            // Not awaited, so saving runs alongside the navigation below.
                            OnSaveLoginPassword();
                        }
                        else
                        {
                            PermissionHelper.RemoveLogin();
                        }

                        if (_redirectPageAfterLogin.Equals("MainPage"))
                        {
                            await Navigation.PopToRootAsync();
                        }
                        else
                        {
                            // The target is pushed before this page is removed; for example
                            // "VehicleDetails" with id 42 pushes VehicleDetails(42), and going
                            // back then skips the login page.
                            await Navigation.PushAsync(getRedirectPage());
                            Navigation.RemovePage(this);
                        }
                    }
                    // Runs after both success and a failed login, so the slide menu is refreshed
                    // from the current login state.
                    SlideMenuControl.SetLogin();
                    SetLoading(false);
                }
            }
            catch (Exception ex)
            {
                SetLoading(false);
                await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
            }
        }

        private async void OnCreateAccount(object sender, EventArgs e)
        {
            SetLoading(true);
            await Navigation.PushAsync(new CreateAccountPage());
            SetLoading(false);
        }

        private void OnCallForgotPassword(object sender, EventArgs e)
        {
            SetLoading(true);
            Device.OpenUri(new Uri("https://portal.example/Account/ForgotPassword"));
            SetLoading(false);
        }

        private ContentPage getRedirectPage()
        {
            // Names are matched exactly and with case.
            switch (_redirectPageAfterLogin)
            {
                case "MyAccountPage":
                    return new MyAccountPage();

                case "VehicleDetails":
                    return new VehicleDetails(_redirectIdAfterLogin);

                case "PaymentPage":
                    return new PaymentPage();

                case "BugReportingPage":
                    return new BugReportingPage("");

                case "MyConsentsPage":
                    return new MyConsentsPage();

                default:
                    return this;
            }
        }

        private void SetResources()
        {
            LabelSaveLoginPassword.Text = AppResources.PermisionsPage_RememberPassword;
            ButtonLogin.Text = AppResources.PermisionsPage_Login;
            ButtonCreateAccount.Text = AppResources.PermisionsPage_CreateAccount;
            ButtonRecoverPassword.Text = AppResources.PermisionsPage_RecoverPassword;
            InputLogin.Placeholder = AppResources.Common_AdresEmail;
            InputPassword.Placeholder = AppResources.PermisionsPage_Password;
        }

        private void SetLoading(bool isLoading)
        {
            // Disabling the whole content blocks taps on the inputs and buttons while
            // LoadingScreen is shown.
            Content.IsEnabled = !isLoading;
            LoadingScreen.IsVisible = isLoading;
        }
    }
}
