/*
 * Shows the user's account screen: it loads the profile and balance through ScooterClient, fills
 * the form, and sends edits back with SaveMyAccountData. Fields are locked when the server's
 * BlockEditUserAfterVerification flag is set. Before a document picture is picked or taken,
 * DataBackup snapshots the form into a static field and an instance field that then point to the
 * same object. The constructor moves any static snapshot into the new instance and clears the
 * static, and FillPage lays the snapshot over the server values. Resized pictures stay in that
 * snapshot as Base64 until a save, and a successful save clears it and reloads.
 */
using LorraLia.Carsharing.Mobile.Portable.Interfaces;
using LorraLia.Carsharing.Mobile.Portable.Models;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Scooter.Repo.Shared;
using Scooter.Repo.Shared.CommonFunction;
using Scooter.Repo.ScooterServices.Common;
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Media.Abstractions;
using Plugin.Media;

namespace LorraLia.Carsharing.Mobile.Portable
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyAccountPage: ContentPage
	{
		private ScooterClient _client;
		ImageTaskContainer container = null;
		private IPicturePicker picturePicker;
		private IMediaService mediaService;
		/// <summary>
		/// Chooses the slot for the next picker result: true means the front picture and false
		/// means the back one.
		/// </summary>
		private bool FirstPhoto = false;
		/// <summary>
		/// True while the indefinite box is ticked; OnCallSave and DataBackup then send a null
		/// ExpirationDate instead of the picker's date.
		/// </summary>
		private bool UnlimitedTimeCheckBox = false;
		/// <summary>
		/// Form snapshot shared across page instances, so a page built later can pick up edits and
		/// pictures made on an earlier one. Navigating back or saving sets it to null.
		/// </summary>
		public static MyAccountDataDto myAccountDataDto;
		/// <summary>
		/// This instance's copy of the snapshot; after DataBackup it is the same object as the
		/// static field.
		/// </summary>
		private MyAccountDataDto _myAccountDataDto;

		public MyAccountPage()
		{
			InitializeComponent();
			// Locks the page behind the loading overlay until FillPage has the server data and
			// calls SetLoading(false).
			SetLoading(true);
			_client = new ScooterClient();
			picturePicker = DependencyService.Get<IPicturePicker>();
			// Called before this page subscribes, so the reset cannot remove this page's own
			// ImagePicked handler.
			picturePicker.ResetEventHendlersList();
			picturePicker.ImagePicked += PicturePicker_ImagePicked;
			mediaService = DependencyService.Get<IMediaService>();
			// Focusing an empty phone field inserts a default prefix.
			InputTelephoneNumber.Focused += (s,e) => { GetPhoneNumberPrefix(); };
			// Takes over a snapshot left by an earlier instance and clears the static, so the
			// snapshot is used by one page only.
			_myAccountDataDto = myAccountDataDto;
			myAccountDataDto = null;	
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Runs on every appearance, so the form is reloaded after returning from the picker,
			// the camera or another page.
			FillPage();
		}
		protected override bool OnBackButtonPressed()
		{
			// Drops the snapshot so the next account page starts from server data.
			myAccountDataDto = null;
			return base.OnBackButtonPressed();
		}

		private async void SetResources()
		{
			try
			{
				LabelExpirationDate.Text = AppResources.MyAccount_ExpirationDate;
				LabelGetPicture1.Text = AppResources.MyAccount_GetPicture1;
				LabelGetPicture2.Text = AppResources.MyAccount_GetPicture2;
				LabelInfinite.Text = AppResources.MyAccount_Indefinite;
				LabelAccountState.Text = AppResources.Common_AccountBalance;
				LabelMyData.Text = AppResources.MyAccount_MyData;
				InputName.Placeholder = AppResources.MyAccount_FirstName;
				InputLastName.Placeholder = AppResources.MyAccount_LastName;
				InputPostalCode.Placeholder = AppResources.MyAccount_PostalCode;
				InputCity.Placeholder = AppResources.MyAccount_City;
				InputStreet.Placeholder = AppResources.MyAccount_Street;
				InputHouseNumber.Placeholder = AppResources.MyAccount_HouseNumber;
				InputTelephoneNumber.Placeholder = AppResources.MyAccount_PhoneNumber;
				InputLicenseNumber.Placeholder = AppResources.MyAccount_DocumentNumber;
				InputPermissionCategory.Placeholder = AppResources.MyAccount_CategoryRights;
				InputPesel.Placeholder = "PESEL";
				ButtonSave.Text = AppResources.MyAccount_SaveChanges;
				// Fetches the account again for the balance; any exception here is swallowed by
				// the empty catch, and the label keeps its old text.
				App.MyAccount = await _client.GetMyAccount(App.IdentityToken);
				if (App.MyAccount != null)
				{
					LabelAccountBallance.Text = App.MyAccount.Ballance.ToString() + AppResources.Common_PLN;
				}
			}
			catch (Exception) { }
		}

		private async void FillPage()
		{
			try
			{
				var myAccountData = await _client.GetMyAccountData(App.IdentityToken);
				SetResources();
				// Picks the device stored in App.DeviceDto. A reservation, or a using device in
				// parking mode, selects ReservationDevice.
				if (App.MyAccount.ReservationDevice != null 
					|| ( App.MyAccount.UsingDevice != null 
						 && App.MyAccount.UsingDevice.IsParkingMode))
					App.DeviceDto = App.MyAccount.ReservationDevice;
				// A using device that is not in parking mode overrides the choice above. Example:
				// with a reservation and an active ride, DeviceDto ends up as UsingDevice. If
				// neither condition holds, DeviceDto keeps its old value.
				if (App.MyAccount.UsingDevice != null
					&& !App.MyAccount.UsingDevice.IsParkingMode)
					App.DeviceDto = App.MyAccount.UsingDevice;
				SetLoading(false);
				if (myAccountData != null)
				{
					// Editing is allowed when the server does not block edits after verification.
					// Every field's IsEnabled and gray text follow it.
					var editable = !myAccountData.MyAccountDataDto.BlockEditUserAfterVerification;
					LabelAccountVerified.IsVisible = myAccountData.MyAccountDataDto.BlockEditUserAfterVerification;
					DateTime time;
					// The server sends the date as text in this exact format; any other value,
					// including null, counts as indefinite.
					if (DateTime.TryParseExact(myAccountData.MyAccountDataDto.ExpirationDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
					{
						MyAccountExpirationDateInput.Date = time;
						MyAccountExpirationDateInput.IsEnabled = editable;
					}
					else
					{
						// No parsable date: the picker shows today but is disabled, and the ticked
						// indefinite image is shown in place of the unticked one.
						MyAccountExpirationDateInput.Date = DateTime.Now;
						MyAccountExpirationDateInput.IsEnabled = false;
						UnlimitedTimeCheckBox = true;
						CheckBoxAcceptFalse.IsVisible = false;
						CheckBoxAcceptTrue.IsVisible = true;
						CheckBoxAcceptTrue.IsEnabled = editable;
					}
					// Keeps the label's current color when editable and grays it when locked; the
					// same pattern repeats for each field below.
					LabelInfinite.TextColor = editable ? LabelInfinite.TextColor : Color.LightGray;
					InputName.Text = myAccountData.MyAccountDataDto.Name;
					InputName.IsEnabled = editable;
					InputName.TextColor = editable ? InputName.TextColor : Color.Gray;
					InputLastName.Text = myAccountData.MyAccountDataDto.LastName;
					InputLastName.IsEnabled = editable;
					InputLastName.TextColor = editable ? InputLastName.TextColor : Color.Gray;
					InputPostalCode.Text = myAccountData.MyAccountDataDto.PostalCode;
					InputPostalCode.IsEnabled = editable;
					InputPostalCode.TextColor = editable ? InputPostalCode.TextColor : Color.Gray;
					InputCity.Text = myAccountData.MyAccountDataDto.City;
					InputCity.IsEnabled = editable;
					InputCity.TextColor = editable ? InputCity.TextColor : Color.Gray;
					InputStreet.Text = myAccountData.MyAccountDataDto.Street;
					InputStreet.IsEnabled = editable;
					InputStreet.TextColor = editable ? InputStreet.TextColor : Color.Gray;
					InputHouseNumber.Text = myAccountData.MyAccountDataDto.HouseNumber;
					InputHouseNumber.IsEnabled = editable;
					InputHouseNumber.TextColor = editable ? InputHouseNumber.TextColor : Color.Gray;
					InputLicenseNumber.Text = myAccountData.MyAccountDataDto.LicenseNumber;
					InputLicenseNumber.IsEnabled = editable;
					InputLicenseNumber.TextColor = editable ? InputLicenseNumber.TextColor : Color.Gray;
					InputPermissionCategory.Text = myAccountData.MyAccountDataDto.PermissionCategory;
					InputPermissionCategory.IsEnabled = editable;
					InputPermissionCategory.TextColor = editable ? InputPermissionCategory.TextColor : Color.Gray;
					InputTelephoneNumber.Text = myAccountData.MyAccountDataDto.TelephoneNumber;
					InputTelephoneNumber.IsEnabled = editable;
					InputTelephoneNumber.TextColor = editable ? InputTelephoneNumber.TextColor : Color.Gray;
					InputPesel.Text = myAccountData.MyAccountDataDto.Pesel;
					InputPesel.IsEnabled = editable;
					InputPesel.TextColor = editable ? InputTelephoneNumber.TextColor : Color.Gray;
					LabelSendedPictures.Text = AppResources.MyAccount_NumberAddedPhotos + " " + myAccountData.MyAccountDataDto.PictureCount;
					CheckBoxIsForeignerFalse.IsVisible = !myAccountData.MyAccountDataDto.IsForeigner;
					CheckBoxIsForeignerTrue.IsVisible = myAccountData.MyAccountDataDto.IsForeigner;
					CheckBoxIsForeignerFalse.IsEnabled = editable;
					CheckBoxIsForeignerTrue.IsEnabled = editable;
					// When editable, this label copies LabelInfinite's color, which the line above
					// left unchanged.
					LabelIsForeigner.TextColor = editable ? LabelInfinite.TextColor : Color.LightGray;
					// The backup overrides server values only for the text fields, the date and its
					// indefinite box, the foreigner flag and the pictures. The enabled and locked
					// state still comes from the server.
					if (_myAccountDataDto != null)
					{
						// A snapshot with no parsable date leaves the server's date and box as
						// they are.
						if (DateTime.TryParseExact(_myAccountDataDto.ExpirationDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
						{
							MyAccountExpirationDateInput.Date = time;
							// The server said indefinite but the snapshot holds a date, so
							// ChangeCheck unticks the box and enables the picker again.
							if (UnlimitedTimeCheckBox) ChangeCheck(null, null);
						}
						InputName.Text = _myAccountDataDto.Name;
						InputLastName.Text = _myAccountDataDto.LastName;
						InputPostalCode.Text = _myAccountDataDto.PostalCode;
						InputCity.Text = _myAccountDataDto.City;
						InputStreet.Text = _myAccountDataDto.Street;
						InputHouseNumber.Text = _myAccountDataDto.HouseNumber;
						InputLicenseNumber.Text = _myAccountDataDto.LicenseNumber;
						InputPermissionCategory.Text = _myAccountDataDto.PermissionCategory;
						InputTelephoneNumber.Text = _myAccountDataDto.TelephoneNumber;
						InputPesel.Text = _myAccountDataDto.Pesel;
						CheckBoxIsForeignerFalse.IsVisible = !_myAccountDataDto.IsForeigner;
						CheckBoxIsForeignerTrue.IsVisible = _myAccountDataDto.IsForeigner;
						// Null and empty strings are skipped, so the placeholder label stays for a
						// slot with no stored picture.
						if (_myAccountDataDto.DocumentBase64picture != null && _myAccountDataDto.DocumentBase64picture != "")
						{
							// The lambda decodes the Base64 text again each time the image asks
							// for a stream.
							ImageGetPicture1.Source = ImageSource.FromStream(() =>
							{
								return new MemoryStream(Convert.FromBase64String(_myAccountDataDto.DocumentBase64picture));
							});
							ImageGetPicture1.IsVisible = true;
							LabelGetPicture1.IsVisible = false;
						}
						if (_myAccountDataDto.DocumentBase64pictureReverse != null && _myAccountDataDto.DocumentBase64pictureReverse != "")
						{
							ImageGetPicture2.Source = ImageSource.FromStream(() =>
							{
								return new MemoryStream(Convert.FromBase64String(_myAccountDataDto.DocumentBase64pictureReverse));
							});
							ImageGetPicture2.IsVisible = true;
							LabelGetPicture2.IsVisible = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				SetLoading(false);
				await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
			}
		}

		private async void OnCallBackToMenu(object sender, EventArgs e)
		{
			SetLoading(true);
			// Drops the snapshot so it is not restored on the next visit;
			// OnMyAccountButtonBackToMainMenu below does the same.
			myAccountDataDto = null;
			await Navigation.PopToRootAsync();
			SetLoading(false);
		}

		private async void OnMyAccountButtonBackToMainMenu(object sender, EventArgs e)
		{
			SetLoading(true);
			myAccountDataDto = null;
			await Navigation.PopToRootAsync();
			SetLoading(false);
		}

		private async void OnCallGoToPaymentPage(object sender, EventArgs e)
		{
			if (App.IdentityToken == null)
			{
				// Without an identity token, PermisionsPage is pushed with the target page name in
				// place of PaymentPage.
				await Navigation.PushAsync(new PermisionsPage("PaymentPage", -1));
			}
			else
			{
				await Navigation.PushAsync(new PaymentPage());
			}
		}

		private async void OnCallSave(object sender, EventArgs e)
		{
			SetLoading(true);
			try
			{
				// The date is written in the same format FillPage parses. IsForeigner is read from
				// the visibility of the ticked image, which ChangeIsForeigner toggles.
				MyAccountDataDto model = new MyAccountDataDto()
				{
					Name = InputName.Text,
					LastName = InputLastName.Text,
					PostalCode = InputPostalCode.Text,
					City = InputCity.Text,
					Street = InputStreet.Text,
					HouseNumber = InputHouseNumber.Text,
					LicenseNumber = InputLicenseNumber.Text,
					ExpirationDate = UnlimitedTimeCheckBox ? null : MyAccountExpirationDateInput.Date.ToString("yyyy-MM-dd HH:mm:ss"),
					PermissionCategory = InputPermissionCategory.Text,
					TelephoneNumber = InputTelephoneNumber.Text,
					Pesel = InputPesel.Text,
					IsForeigner = CheckBoxIsForeignerTrue.IsVisible,
				};
				// Pictures come from the instance snapshot first and then the static one. After
				// DataBackup both fields hold the same object, so a picture written through either
				// is found here.
				if (_myAccountDataDto != null && _myAccountDataDto.DocumentBase64picture != null)
				{
					model.DocumentBase64picture = _myAccountDataDto.DocumentBase64picture;
				}
				else if(myAccountDataDto != null && myAccountDataDto.DocumentBase64picture != null)
				{
					model.DocumentBase64picture = myAccountDataDto.DocumentBase64picture;
				}
				if (_myAccountDataDto != null && _myAccountDataDto.DocumentBase64pictureReverse != null)
				{
					model.DocumentBase64pictureReverse = _myAccountDataDto.DocumentBase64pictureReverse;
				}
				else if (myAccountDataDto != null && myAccountDataDto.DocumentBase64pictureReverse != null)
				{
					model.DocumentBase64pictureReverse = myAccountDataDto.DocumentBase64pictureReverse;
				}
				// App.IdentityToken identifies the user; a null result or a thrown call ends in
				// the catch below.
				var result = await _client.SaveMyAccountData(App.IdentityToken, model);
				// Success clears both snapshots and resets the picture slots to their
				// placeholders, so FillPage shows only what the server now holds.
				if (!result.ErrorInfo.IsError)
				{
					await DisplayAlert(AppResources.Common_Info, AppResources.Common_DataSaved, AppResources.Common_Ok);
					myAccountDataDto = null;
					_myAccountDataDto = null;
					ImageGetPicture1.IsVisible = false;
					ImageGetPicture2.IsVisible = false;
					LoadingPhoto1.IsVisible = false;
					LoadingPhoto2.IsVisible = false;
					LabelGetPicture1.IsVisible = true;
					LabelGetPicture2.IsVisible = true;
					// FillPage is async void and is not awaited; it reloads the form after the
					// success alert has been closed.
					FillPage();
				}
				else
				{
					if (result.ErrorInfo != null && result.ErrorInfo.IsError)
					{
						await DisplayAlert(AppResources.Common_Error, result.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
					}
					else
					{

						await DisplayAlert(AppResources.Common_Error, AppResources.Common_CantSave, AppResources.Common_Ok);
					}
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
			}
			// Runs after success, a server error or an exception, since the catch does not
			// rethrow.
			SetLoading(false);
		}

		/// <summary>
		/// Copies the current form into a new snapshot. Pictures are carried over from the static
		/// snapshot first and then the instance one, so a picture taken earlier is kept when the
		/// other slot is filled.
		/// </summary>
		private void DataBackup()
		{
			MyAccountDataDto model = new MyAccountDataDto()
			{
				Name = InputName.Text,
				LastName = InputLastName.Text,
				PostalCode = InputPostalCode.Text,
				City = InputCity.Text,
				Street = InputStreet.Text,
				HouseNumber = InputHouseNumber.Text,
				LicenseNumber = InputLicenseNumber.Text,
				ExpirationDate = UnlimitedTimeCheckBox ? null : MyAccountExpirationDateInput.Date.ToString("yyyy-MM-dd HH:mm:ss"),
				PermissionCategory = InputPermissionCategory.Text,
				TelephoneNumber = InputTelephoneNumber.Text,
				Pesel = InputPesel.Text,
				IsForeigner = CheckBoxIsForeignerTrue.IsVisible,
				DocumentBase64picture = myAccountDataDto?.DocumentBase64picture ?? _myAccountDataDto?.DocumentBase64picture,
				DocumentBase64pictureReverse = myAccountDataDto?.DocumentBase64pictureReverse ?? _myAccountDataDto?.DocumentBase64pictureReverse
			};
			// Both fields get the same object, so the picker handler, which writes to the static
			// field, and the camera methods, which write to the instance field, update one
			// snapshot.
			myAccountDataDto = model;
			_myAccountDataDto = myAccountDataDto;
		}

		private async void BtnPickFoto1(object sender, EventArgs e)
		{
			// The backup must exist before the picker returns, because PicturePicker_ImagePicked
			// writes the picture into the static object.
			DataBackup();
			// Tells PicturePicker_ImagePicked which slot the result fills: true means the front,
			// false means the back.
			FirstPhoto = true;
			await picturePicker.GetImageStreamAsync();
		}

		private async void BtnPickFoto2(object sender, EventArgs e)
		{
			DataBackup();
			FirstPhoto = false;
			await picturePicker.GetImageStreamAsync();
		}

		private async void PicturePicker_ImagePicked(object sender, EventArgs e)
		{
			try
			{
				// The picker passes an ImageTaskContainer as the sender; any other sender becomes
				// null and is ignored.
				container = sender as ImageTaskContainer;
				if (container?.Stream != null)
				{
					byte[] imageBytes = container.Stream.ReadFully();

					// An empty or unreadable stream leaves the slots unchanged.
					if (imageBytes != null && imageBytes.Length > 0)
					{
						// Shrinks the picture through the platform media service before it is
						// stored as Base64 and shown.
						imageBytes = mediaService.ResizeImage(imageBytes, 600, 600);
						if (FirstPhoto)
						{
							ImageGetPicture1.IsVisible = true;
							LabelGetPicture1.IsVisible = false;
							LoadingPhoto1.IsVisible = true;
							// Writes into the snapshot from DataBackup; if the static field is
							// null, the exception is caught and shown as an alert.
							myAccountDataDto.DocumentBase64picture = Convert.ToBase64String(imageBytes);
							ImageGetPicture1.Source = ImageSource.FromStream(() =>
							{
								return new MemoryStream(imageBytes);
							});
							// The spinner runs while the Image's IsLoading is true, so it stops
							// once the preview has loaded.
							LoadingPhoto1.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
							LoadingPhoto1.BindingContext = ImageGetPicture1;
						}
						else
						{
							ImageGetPicture2.IsVisible = true;
							LabelGetPicture2.IsVisible = false;
							LoadingPhoto2.IsVisible = true;
							myAccountDataDto.DocumentBase64pictureReverse = Convert.ToBase64String(imageBytes);
							ImageGetPicture2.Source = ImageSource.FromStream(() =>
							{
								return new MemoryStream(imageBytes);
							});
							LoadingPhoto2.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
							LoadingPhoto2.BindingContext = ImageGetPicture2;
						}
					}
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
			}
		}

		private async void GetPhoto1(object sender, EventArgs e)
		{
			// Asks for camera permission only when it is not granted yet; a refusal shows an alert
			// and leaves the slot untouched.
			var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
			if (status != PermissionStatus.Granted)
			{
				var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
				status = results[Permission.Camera];
				if (status != PermissionStatus.Granted)
				{
					await DisplayAlert(AppResources.Common_PermissionsDenied, AppResources.MyAccount_UnableToTakePhoto,
						AppResources.Common_Ok);
					return;
				}
			}
			// The slot switches to its image and spinner before the camera opens, and is reverted
			// below if no photo comes back.
			ImageGetPicture1.IsVisible = true;
			LabelGetPicture1.IsVisible = false;
			LoadingPhoto1.IsVisible = true;
			// Takes the snapshot that the resized picture is written into a few lines below.
			DataBackup();
			// A null MediaFile means no photo was taken, for example when the user cancels the
			// camera.
			MediaFile photo = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions { });
			if (photo != null)
			{
				byte[] imageBytes;
				using (var stream = photo.GetStream())
					imageBytes = stream.ReadFully();
				imageBytes = mediaService.ResizeImage(imageBytes, 600, 600);
				// The stored Base64 text holds the resized bytes.
				_myAccountDataDto.DocumentBase64picture = Convert.ToBase64String(imageBytes);
				
				// The preview opens the photo file again, so it shows the full-size capture, not
				// the resized copy that is stored.
				ImageGetPicture1.Source = ImageSource.FromStream(() =>
				{
					return photo.GetStream();
				});
				LoadingPhoto1.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
				LoadingPhoto1.BindingContext = ImageGetPicture1;
			}
			else
			{
				// No photo: the placeholder label comes back and the spinner is hidden.
				ImageGetPicture1.IsVisible = false;
				LabelGetPicture1.IsVisible = true;
				LoadingPhoto1.IsVisible = false;
			}

		}

		/// <summary>
		/// Same flow as GetPhoto1, but it fills the back slot and DocumentBase64pictureReverse.
		/// </summary>
		private async void GetPhoto2(object sender, EventArgs e)
		{
			var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
			if (status != PermissionStatus.Granted)
			{
				var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
				status = results[Permission.Camera];
				if (status != PermissionStatus.Granted)
				{
					await DisplayAlert(AppResources.Common_PermissionsDenied, AppResources.MyAccount_UnableToTakePhoto,
						AppResources.Common_Ok);
					return;
				}
			}
			ImageGetPicture2.IsVisible = true;
			LabelGetPicture2.IsVisible = false;
			LoadingPhoto2.IsVisible = true;
			DataBackup();
			MediaFile photo = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions { });
			if (photo != null)
			{
				byte[] imageBytes;
				using (var stream = photo.GetStream())
					imageBytes = stream.ReadFully();
				imageBytes = mediaService.ResizeImage(imageBytes, 600, 600);
				_myAccountDataDto.DocumentBase64pictureReverse = Convert.ToBase64String(imageBytes);
				ImageGetPicture2.Source = ImageSource.FromStream(() =>
				{
					return photo.GetStream();
				});
				LoadingPhoto2.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
				LoadingPhoto2.BindingContext = ImageGetPicture2;
			}
			else
			{
				ImageGetPicture2.IsVisible = false;
				LabelGetPicture2.IsVisible = true;
				LoadingPhoto2.IsVisible = false;
			}
		}

		private void OnSlideMenu(object sender,EventArgs e)
		{
			// Visibility and IsEnabled are each inverted, so they stay in step only if they start
			// equal.
			SlideMenu.IsVisible = !SlideMenu.IsVisible;
			SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
		}

		private void ChangeCheck(object sender, EventArgs e)
		{
			// Each call flips the indefinite state. FillPage also calls it with null arguments to
			// untick the box when a snapshot holds a date.
			UnlimitedTimeCheckBox = !UnlimitedTimeCheckBox;
			CheckBoxAcceptFalse.IsVisible = !CheckBoxAcceptFalse.IsVisible;
			CheckBoxAcceptTrue.IsVisible = !CheckBoxAcceptTrue.IsVisible;
			// The date picker is usable only while the indefinite box is unticked.
			MyAccountExpirationDateInput.IsEnabled = !UnlimitedTimeCheckBox;
		}

		private void ChangeIsForeigner(object sender, EventArgs e)
		{
			// Two images stand for one flag; exactly one should be visible, and the visibility of
			// CheckBoxIsForeignerTrue is the stored value.
			CheckBoxIsForeignerFalse.IsVisible = !CheckBoxIsForeignerFalse.IsVisible;
			CheckBoxIsForeignerTrue.IsVisible = !CheckBoxIsForeignerTrue.IsVisible;
		}

		private void GetPhoneNumberPrefix()
		{
			// Only empty or whitespace text is replaced, so a number already typed is kept when
			// the field gets focus again.
			InputTelephoneNumber.Text = string.IsNullOrWhiteSpace(InputTelephoneNumber.Text) ? "+48 " : InputTelephoneNumber.Text;
		}

		private void SetLoading(bool isLoading)
		{
			// Disabling Content blocks input to the whole page while the LoadingScreen overlay is
			// shown.
			Content.IsEnabled = !isLoading;
			LoadingScreen.IsVisible = isLoading;
		}
	}
}
