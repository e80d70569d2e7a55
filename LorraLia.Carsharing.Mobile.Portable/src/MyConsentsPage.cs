/*
 * Shows the signed-in user's consents, lets them be changed and saves them back through the
 * scooter client. Each consent is drawn as a pair of True/False images, and exactly one of each
 * pair is made visible. When the page appears, the labels are filled in and the consents are
 * fetched with App.IdentityToken. Those values set both the check fields and the image pairs. Tap
 * handlers flip a check field and swap its pair, and OnSave sends the result back. SetLoading
 * disables the content and shows the overlay around each awaited call.
 */
using System;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Image = Xamarin.Forms.Image;
using Scooter.Repo.Shared;
using Scooter.Repo.Shared.ScooterServices.SaveUserConsents;
using Scooter.Repo.Shared.ScooterServices.GetUserConsents;

namespace LorraLia.Carsharing.Mobile.Portable
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyConsentsPage : ContentPage
	{
		private int SelectedCityId;
		private ScooterClient _client;
		/// <summary>
		/// Once true, taps on the first three consents are ignored. It is loaded from AllowPrivate
		/// and set to true after a successful save.
		/// </summary>
		private bool accepted;
		/// <summary>
		/// check1 to check3 all mirror the single AllowPrivate flag, check4 mirrors AllowMarketing
		/// and check5 mirrors AllowRemoteLaw.
		/// </summary>
		private bool check1;
		private bool check2;
		private bool check3;
		private bool check4;
		private bool check5;
		public MyConsentsPage()
		{
			InitializeComponent();
			_client = new ScooterClient();
		}
        protected override void OnAppearing()
        {
			base.OnAppearing();
			// OnAppearing runs on every appearance, so the consents are fetched again each time
			// the page comes back into view.
			SetResources();
		}

		private async void SetResources()
        {
			SetLoading(true);
			LabelAccept1.Text = AppResources.CreateAccount_Accept1;
			LabelAccept2.Text = AppResources.CreateAccount_Accept2;
			LabelAccept3.Text = AppResources.CreateAccount_Accept3;
			LabelAccept4.Text = AppResources.CreateAccount_Accept4;
			LabelAccept5.Text = AppResources.CreateAccount_Accept5;

			LabelYourConsents.Text = AppResources.MyConsentsPage_YourConsents;

			var request = new GetUserConsentsRequest
			{
				IdentityToken = App.IdentityToken,
			};

			var response = await _client.GetUserConsents(request);

			// A null response leaves the fields and images as they were, and only the loading
			// overlay is cleared.
			if (response != null)
			{
				// On an error the message is shown and the method returns before any field or
				// image changes.
				if (response.ErrorInfo.IsError)
				{
					await DisplayAlert(AppResources.Common_Info, response.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
					SetLoading(false);
					return;
				}

				// Example: AllowPrivate true and AllowMarketing false sets check1 to check3 and
				// accepted to true, so pairs 1 to 3 show True and are locked. Pair 4 shows False.
				accepted = response.AllowPrivate;
				check1 = response.AllowPrivate;
				check2 = response.AllowPrivate;
				check3 = response.AllowPrivate;
				check4 = response.AllowMarketing;
				check5 = response.AllowRemoteLaw;
				CheckBoxAccept1True.IsVisible = response.AllowPrivate;
				CheckBoxAccept2True.IsVisible = response.AllowPrivate;
				CheckBoxAccept3True.IsVisible = response.AllowPrivate;
				CheckBoxAccept4True.IsVisible = response.AllowMarketing;
				CheckBoxAccept5True.IsVisible = response.AllowRemoteLaw;
				CheckBoxAccept1False.IsVisible = !response.AllowPrivate;
				CheckBoxAccept2False.IsVisible = !response.AllowPrivate;
				CheckBoxAccept3False.IsVisible = !response.AllowPrivate;
				CheckBoxAccept4False.IsVisible = !response.AllowMarketing;
				CheckBoxAccept5False.IsVisible = !response.AllowRemoteLaw;
			}

			SetLoading(false);
        }
		private async void OnCallBackToMenu(object sender, EventArgs e)
		{
			SetLoading(true);
			await this.Navigation.PopToRootAsync();
			SetLoading(false);
		}

		private async void OnCallBack(object sender, EventArgs e)
		{
			SetLoading(true);
			await this.Navigation.PopAsync();
			SetLoading(false);
		}
		private void OnCityPickerSelectedIndexChanged(object sender, EventArgs e)
		{
			// pobierze Id miejscowosci na podst. id z listy
			var picker = (Picker)sender;
			SelectedCityId = picker.SelectedIndex;
		}

		/// <summary>
		/// Flipping both images of the pair keeps exactly one of them visible, as long as they
		/// started opposite, which SetResources ensures.
		/// </summary>
		private void ChangeCheck1(object sender, EventArgs e)
		{
			if (!accepted)
			{
				check1 = !check1;
				CheckBoxAccept1False.IsVisible = !CheckBoxAccept1False.IsVisible;
				CheckBoxAccept1True.IsVisible = !CheckBoxAccept1True.IsVisible;
			}
		}

		private void ChangeCheck2(object sender, EventArgs e)
		{
			if (!accepted)
			{
				check2 = !check2;
				CheckBoxAccept2False.IsVisible = !CheckBoxAccept2False.IsVisible;
				CheckBoxAccept2True.IsVisible = !CheckBoxAccept2True.IsVisible;
			}
		}

		private void ChangeCheck3(object sender, EventArgs e)
		{
			if (!accepted)
			{
				check3 = !check3;
				CheckBoxAccept3False.IsVisible = !CheckBoxAccept3False.IsVisible;
				CheckBoxAccept3True.IsVisible = !CheckBoxAccept3True.IsVisible;
			}
		}

		/// <summary>
		/// Unlike the first three, this consent has no accepted guard and can be toggled at any
		/// time.
		/// </summary>
		private void ChangeCheck4(object sender, EventArgs e)
		{
			check4 = !check4;
			CheckBoxAccept4False.IsVisible = !CheckBoxAccept4False.IsVisible;
			CheckBoxAccept4True.IsVisible = !CheckBoxAccept4True.IsVisible;
		}

		private void ChangeCheck5(object sender, EventArgs e)
		{
			check5 = !check5;
			CheckBoxAccept5False.IsVisible = !CheckBoxAccept5False.IsVisible;
			CheckBoxAccept5True.IsVisible = !CheckBoxAccept5True.IsVisible;
		}

		private void OnCallRegulations(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri("https://portal.rental-operator.example/files/regulamin.pdf"));
		}

		private void OnCallPrivacyPolicy(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri("https://portal.rental-operator.example/files/polityka_prywatnosci.pdf"));
		}

		private async void OnSave(object sender, EventArgs e)
		{
			// All three must be set, and since they map to one server flag, the request always
			// sends AllowPrivate as true.
			if(check1 && check2 && check3)
			{
				SetLoading(true);
				var request = new SaveUserConsentsRequest
				{
					IdentityToken = App.IdentityToken,
					AllowPrivate = true,
					AllowMarketing = check4,
					AllowRemoteLaw = check5
				};

				var response = await _client.SaveUserConsents(request);

				if (response != null)
				{
					if (response.ErrorInfo.IsError)
					{
						await DisplayAlert(AppResources.Common_Info, response.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
						SetLoading(false);
						return;
					}
					// After a successful save the first three consents lock, just as they do after
					// a load with AllowPrivate set.
					accepted = true;
					if (!string.IsNullOrWhiteSpace(response.ErrorInfo.SuccessMessage))
					{
						await DisplayAlert(AppResources.Common_Info, response.ErrorInfo.SuccessMessage, AppResources.Common_Ok);
					}
					else
					{
						await DisplayAlert(AppResources.Common_Info, AppResources.Common_DataSaved, AppResources.Common_Ok);
					}
				}
				
				SetLoading(false);
			}
			else
            {
				// If any of the first three is unset, the user is told which ones are required and
				// no request is sent.
				await DisplayAlert(AppResources.Common_Info, AppResources.CommonAccount_AcceptStars, AppResources.Common_Ok);
			}
			SetLoading(false);
		}

        private void OnCallRodo(object sender, EventArgs e)
        {
			// Device.OpenUri hands the address to the platform, which opens it outside the app.
			Device.OpenUri(new Uri("https://portal.rental-operator.example/files/rodo.pdf"));
		}

        private void OnSlideMenu(object sender, EventArgs e)
        {
			// Visibility and enablement are flipped together, so the hidden menu cannot take
			// input.
			SlideMenu.IsVisible = !SlideMenu.IsVisible;
			SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
		}
		private void SetLoading(bool isLoading)
        {
			// Disabling Content blocks taps on the checkboxes and buttons while a call is pending.
			Content.IsEnabled = !isLoading;
			LoadingScreen.IsVisible = isLoading;
        }
    }
}
