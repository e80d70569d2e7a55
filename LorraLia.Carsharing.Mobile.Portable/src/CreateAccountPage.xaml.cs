/*
 * Runs an account registration screen: it fills labels and entry placeholders with localized
 * texts, tracks five consent flags toggled by taps, and validates the form before sending a
 * registration request through a scooter client. Each handler that awaits navigation or the server
 * wraps the await in SetLoading, so the page is disabled while the call runs. The first three
 * consent flags must be set before any field is checked. The fourth flag is sent as it stands, and
 * the fifth is only toggled.
 */
using LorraLia.Carsharing.Mobile.Portable.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorraLia.Carsharing.Mobile.Portable
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CreateAccountPage : ContentPage
	{
		public CreateAccountPage()
		{
			InitializeComponent();
			SetResources();
			_client = new Scooter.Repo.Shared.ScooterClient();
		}

		int SelectedCityId;
		Scooter.Repo.Shared.ScooterClient _client;
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Reapplies the texts every time the page appears, so the labels show whatever
			// AppResources returns at that moment and not only what it returned at construction.
			SetResources();
		}

		void SetResources()
		{
			LabelRegulations.Text = AppResources.CreateAccountPage_Regulations;
			LabelAccept1.Text = AppResources.CreateAccount_Accept1;
			LabelAccept2.Text = AppResources.CreateAccount_Accept2;
			LabelAccept3.Text = AppResources.CreateAccount_Accept3;
			LabelAccept4.Text = AppResources.CreateAccount_Accept4;
			LabelAccept5.Text = AppResources.CreateAccount_Accept5;
			LabelRegister.Text = AppResources.CreateAccount_Register;
			LabelRegisterImg.Text = AppResources.CreateAccount_RegisterImg;
			LabelRegisterInfo.Text = AppResources.CreateAccount_RegisterInfo;
			TxbInputLogin.Placeholder = AppResources.CreateAccount_EnterEmail;
			TxbInputPassword.Placeholder = AppResources.CreateAccount_EnterPassword;
			TxbInputRepeatPassword.Placeholder = AppResources.CreateAccount_RepeatPassword;
		}

		async void OnCallBackToMenu(object sender, EventArgs e)
		{
			SetLoading(true);
			await Navigation.PopToRootAsync();
			SetLoading(false);
		}

		async void OnCallBack(object sender, EventArgs e)
		{
			SetLoading(true);
			await Navigation.PopAsync();
			SetLoading(false);
		}

		async void OnCreateAccount(object sender, EventArgs e)
		{
			SetLoading(true);
			// Consents one to three are mandatory. For example, with check1 and check2 true but
			// check3 false, the accept-stars alert is shown and the method returns before the
			// email is looked at.
			if (check1 == false || check2 == false || check3 == false)
			{
				await DisplayAlert(AppResources.Common_Info, AppResources.CommonAccount_AcceptStars, AppResources.Common_Ok);
				SetLoading(false);
				return;
			}
			if (string.IsNullOrWhiteSpace(TxbInputLogin.Text))
			{
				await DisplayAlert(AppResources.Common_Info, AppResources.CreateAccount_EnterEmail, AppResources.Common_Ok);
				SetLoading(false);
				return;
			}
			if (string.IsNullOrWhiteSpace(TxbInputPassword.Text))
			{
				await DisplayAlert(AppResources.Common_Info, AppResources.CreateAccount_EnterPasswordInfo, AppResources.Common_Ok);
				SetLoading(false);
				return;
			}
			// The comparison is case-sensitive and, unlike the email, the password is not trimmed,
			// so trailing spaces count. A null repeat field makes Equals false.
			if (!TxbInputPassword.Text.Equals(TxbInputRepeatPassword.Text))
			{
				await DisplayAlert(AppResources.Common_Info, AppResources.CreateAccount_EnterSamePassword, AppResources.Common_Ok);
				SetLoading(false);
				return;
			}
			try
			{
				var sendRequest = new Scooter.Repo.ScooterServices.Register.StartRegisterRequest()
				{
					AcceptPrivate = check1,
					AcceptRegulation = check2,
					AcceptPrzetwarzanie = check3,
					AcceptMarketing = check4,
					Email = TxbInputLogin.Text.Trim(),
					Password = TxbInputPassword.Text,
					ConfirmPassword = TxbInputRepeatPassword.Text,
					SelectedArea = null
				};
				var response = await _client.Register(sendRequest);

				// When the response is null, no alert is shown. Otherwise ErrorInfo.IsError
				// decides whether the server's success text or its error text is displayed.
				if (response != null)
				{
					if (!response.ErrorInfo.IsError)
					{
						await DisplayAlert(AppResources.Common_Info, response.ErrorInfo.SuccessMessage, AppResources.Common_Ok);
					}
					else
					{
						await DisplayAlert(AppResources.Common_Error, response.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
					}
				}

			}
			catch (Exception)
			{
				// Any exception from building or sending the request ends up here and is shown as
				// a generic message. Loading is still cleared below.
				await DisplayAlert(AppResources.Common_Info, AppResources.CreateAccount_SomethingWentWrong, AppResources.Common_Ok);
			}
			SetLoading(false);
		}

		void OnCityPickerSelectedIndexChanged(object sender, EventArgs e)
		{
			var cityPicker = (Picker)sender;
			// Stores the picker's position index rather than an identifier taken from data. The
			// index is -1 when nothing is selected.
			SelectedCityId = cityPicker.SelectedIndex;
		}

		void OnCallRegulations(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri("https://portal.rental-service.example/files/regulamin.pdf"));
		}

		void ChangeCheck1(object sender, EventArgs e)
		{
			// Flips the flag and swaps the visibility of the paired unchecked and checked views,
			// so the visible image mirrors the flag as long as exactly one of the pair is showing.
			check1 = !check1;
			CheckBoxAccept1False.IsVisible = !CheckBoxAccept1False.IsVisible;
			CheckBoxAccept1True.IsVisible = !CheckBoxAccept1True.IsVisible;
		}

		void ChangeCheck2(object sender, EventArgs e)
		{
			check2 = !check2;
			CheckBoxAccept2False.IsVisible = !CheckBoxAccept2False.IsVisible;
			CheckBoxAccept2True.IsVisible = !CheckBoxAccept2True.IsVisible;
		}

		void ChangeCheck3(object sender, EventArgs e)
		{
			check3 = !check3;
			CheckBoxAccept3False.IsVisible = !CheckBoxAccept3False.IsVisible;
			CheckBoxAccept3True.IsVisible = !CheckBoxAccept3True.IsVisible;
		}
		void ChangeCheck4(object sender, EventArgs e)
		{
			check4 = !check4;
			CheckBoxAccept4False.IsVisible = !CheckBoxAccept4False.IsVisible;
			CheckBoxAccept4True.IsVisible = !CheckBoxAccept4True.IsVisible;
		}

		void ChangeCheck5(object sender, EventArgs e)
		{
			check5 = !check5;
			CheckBoxAccept5False.IsVisible = !CheckBoxAccept5False.IsVisible;
			CheckBoxAccept5True.IsVisible = !CheckBoxAccept5True.IsVisible;
		}

		bool check1;
		bool check2;
		bool check3;
		bool check4;
		bool check5;

		void OnSlideMenu(object sender, EventArgs e)
		{
			// Visibility and enabled state are flipped together, so the menu is interactive
			// exactly when it is shown.
			SlideMenu.IsVisible = !SlideMenu.IsVisible;
			SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
		}

		void SetLoading(bool isLoading)
		{
			// Disabling the whole content blocks repeated taps during awaits while the loading
			// overlay is visible.
			this.Content.IsEnabled = !isLoading;
			LoadingScreen.IsVisible = isLoading;
		}
	}
}
