/*
 * Contact screen code-behind: labels get localized text whenever the page appears, and tap
 * handlers start a phone call or email, return to the root page, or toggle a slide-out menu. Calls
 * use the URI handler on Android and an injected dialer on iOS, with an alert showing the number
 * if either throws.
 */
using System;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LorraLia.Carsharing.Mobile.Portable.ApplicationControls;
using LorraLia.Carsharing.Mobile.Portable.Interfaces;

namespace LorraLia.Carsharing.Mobile.Portable
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactPage : ContentPage
	{
        public ContactPage ()
		{
			InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Refreshing here rather than in the constructor updates the labels each time the page
            // is shown.
            SetResources();
        }

        private void SetResources()
        {
            LabelCall.Text = AppResources.ContactPage_Call;
            LabelWrite.Text = AppResources.ContactPage_Write;
        }

        private void OnCallContact(object sender, EventArgs e)
        {
			try
			{
				if (Device.RuntimePlatform == Device.Android)
				{
					Device.OpenUri(new Uri("tel:500100200"));
				}
				else if (Device.RuntimePlatform == Device.iOS)
				{
					// On iOS the IDialer implementation comes from DependencyService; other
					// platforms do nothing.
					DependencyService.Get<IDialer>().Dial("500100200");
				}
			}
			catch (Exception)
			{
				DisplayAlert(AppResources.Common_Error, "Wystąpił problem z automatycznym przekierowaniem połączenia." + Environment.NewLine + "Proszę dzwonić na numer: 500 100 200", AppResources.Common_Ok);
			}
        }

		private void OnCallEmail(object sender, EventArgs e)
        {
			try
			{
				// Only Android opens the mail link, and any exception is caught without a message.
				if (Device.RuntimePlatform == Device.Android)
				{
					Device.OpenUri(new Uri("mailto:office@contact.example"));
				}
			}
			catch (Exception)
			{
			}
        }

        private void SetLoading(bool isLoading)
        {
            Content.IsEnabled = !isLoading;
            LoadingScreen.IsVisible = isLoading;
        }

        private async void OnCallBackToMenu(object sender, EventArgs e)
        {
            // The overlay stays up and content stays disabled until the pop completes, blocking
            // repeated taps meanwhile.
            SetLoading(true);
            await Navigation.PopToRootAsync();
            SetLoading(false);
        }

        private void OnSlideMenu(object sender, EventArgs e)
        {
            // Both flags flip together, so they stay in step only if they start equal.
            SlideMenu.IsVisible = !SlideMenu.IsVisible;
            SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
        }
    }
}
