/*
 * Drives a side menu view. It shows either login/registration or logout controls, depending on
 * whether the app holds an identity token and an account, and fills the button captions from
 * localized resources. Its tap handlers close the menu and then either push a page or open an
 * external link. Payment, consents and bug reporting push a PermisionsPage carrying the target
 * page's name instead of the page itself when no identity token is set. The constructor runs
 * InitializeComponent before SetLogin and SetResources because both read named elements that the
 * XAML creates.
 */
using System;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorraLia.Carsharing.Mobile.Portable.ApplicationControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class SlideMenu : ContentView
    {
        public SlideMenu()
        {
            InitializeComponent();
            SetLogin();
            SetResources();
        }

        /// <summary>
        /// Treats the user as logged out if either the token or the account is null, so a token
        /// without an account still shows the login and registration frames. It is public so
        /// callers can refresh the menu after the login state changes, as the logout handler does.
        /// </summary>
        public void SetLogin()
        {
            if (App.IdentityToken == null || App.MyAccount == null)
            {
                FrameLogin.IsVisible = true;
                FrameCreateAccount.IsVisible = true;
                FrameLogout.IsVisible = false;
                UserLogin.Text = string.Empty;
                UserLogin.IsVisible = false;
            }
            else
            {
                FrameLogin.IsVisible = false;
                FrameCreateAccount.IsVisible = false;
                FrameLogout.IsVisible = true;
                UserLogin.Text = App.MyAccount.Login;
                UserLogin.IsVisible = true;
            }
        }

        /// <summary>
        /// The three frame buttons take their captions through Text, while the menu entries take
        /// theirs through Label.
        /// </summary>
        public void SetResources()
        {
            ButtonLogin.Text = AppResources.SlideMenu_Login;
            ButtonRegister.Text = AppResources.SlideMenu_Register;
            ButtonLogout.Text = AppResources.SlideMenu_Logout;

            ButtonMap.Label = AppResources.Common_Map;
            ButtonPrivacy.Label = AppResources.SlideMenu_Privacy;
            ButtonHowItWork.Label = AppResources.SlideMenu_HowItWork;
            ButtonRegulations.Label = AppResources.SlideMenu_YourConsents;
            ButtonReportError.Label = AppResources.SlideMenu_ReportError;
            ButtonPayment.Label = AppResources.Common_AddCredits;
        }

        /// <summary>
        /// Most handlers first hide and disable ParentView, which closes the menu overlay before
        /// the navigation starts.
        /// </summary>
        async void OnCreateAccount(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            await Navigation.PushAsync(new CreateAccountPage());
        }

        async void OnMainMenuButtonLogin(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            await Navigation.PushAsync(new PermisionsPage("MainPage"));
        }

        /// <summary>
        /// Clears the account and the token before calling SetLogin, so the menu switches to its
        /// logged-out frames before PermisionsPage is pushed.
        /// </summary>
        async void OnMainMenuButtonLogout(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            App.MyAccount = null;
            App.IdentityToken = null;
            Tools.PermissionHelper.RemoveLogin();
            SetLogin();
            await Navigation.PushAsync(new PermisionsPage("MainPage"));
        }       

        async void OnCallGoToOsMap(object sender, EventArgs e)
        {
            // If the location permission check returns false, the method returns before hiding the
            // menu, so it stays open and no map page is pushed.
            if (!await Tools.Utils.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location))
                return;
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            await Navigation.PushAsync(new MapsOSPage());
        }

        async void OnCallGoToPaymentPage(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            // Only the token is checked here, not the account, unlike the test in SetLogin.
            if (App.IdentityToken == null)
            {
                await Navigation.PushAsync(new PermisionsPage("PaymentPage"));
                return;
            }

            await Navigation.PushAsync(new PaymentPage());
        }

        async void OnCallRegulations(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            if (App.IdentityToken == null)
                await Navigation.PushAsync(new PermisionsPage("MyConsentsPage"));
            else
                await Navigation.PushAsync(new MyConsentsPage());
        }

        /// <summary>
        /// With a token set, the bug reporting page is opened with an empty string argument.
        /// </summary>
        async void OnCallBug(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            if (App.IdentityToken == null)
                await Navigation.PushAsync(new PermisionsPage("BugReportingPage"));
            else
                await Navigation.PushAsync(new BugReportingPage(""));
        }

        void OnHide(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
        }

        /// <summary>
        /// Opens a fixed external address through Device.OpenUri after closing the menu; nothing is
        /// pushed on the navigation stack.
        /// </summary>
        void OnCallPrivate(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            Device.OpenUri(new Uri("https://portal.rideshare.example/files/polityka_prywatnosci.pdf"));
        }

        void OnCallHowItWork(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            Device.OpenUri(new Uri("https://rideshare.example#howItWork"));
        }

        void OnCallPrice(object sender, EventArgs e)
        {
            ParentView.IsVisible = false;
            ParentView.IsEnabled = false;
            Device.OpenUri(new Uri("https://rideshare.example#price"));
        }
    }
}
