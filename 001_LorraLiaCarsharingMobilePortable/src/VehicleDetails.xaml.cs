namespace LorraLia.Carsharing.Mobile.Portable
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading.Tasks;
	using Scooter.Repo.ScooterServices.Common;
	using Scooter.Repo.ScooterServices.Parking;
	using Scooter.Repo.ScooterServices.Reservation;
	using Scooter.Repo.ScooterServices.StartUsing;
	using Scooter.Repo.ScooterServices.StopUsing;
	using Scooter.Repo.Shared;
	using Scooter.Repo.Shared.ScooterServices.GetUserHistory;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Resx = LorraLia.Carsharing.Mobile.Portable.Resources;
	using DeviceInfo = Scooter.Repo.Shared.ScooterServices.Common.DeviceInfo;
	using UserHistoryDto = Scooter.Repo.Shared.ScooterServices.Common.UserHistoryDto;

	/// <summary>
	/// Class responsible for vehicle details view.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VehicleDetails : ContentPage
	{
		/// <summary>
		/// One client per page instance, created in the constructor and used by every call below.
		/// </summary>
		ScooterClient _client;
		DeviceInfo _deviceInfo;
		Int32 _deviceId;

		/// <summary>
		/// Initializes a new instance of the <see cref="VehicleDetails"/> class.
		/// </summary>
		/// <param name="deviceId">Device Id.</param>
		public VehicleDetails(Int32? deviceId = null)
		{
			InitializeComponent();
			// The page starts in the loading state. It is cleared only at the end of SetResources
			// or on one of its error paths.
			this.SetLoading(true);
			this._client = new ScooterClient();
			this._deviceId = deviceId ?? -1;
		}

		/// <summary>
		/// Virtual method for OnAppearing operation.
		/// </summary>
		protected override async void OnAppearing()
		{
			base.OnAppearing();

			// -1 is the sentinel set by the constructor when no device id was passed; only then is
			// the account fetched to find the vehicle the user is bound to.
			if (this._deviceId == -1)
			{
				var myaccount = await this._client.GetMyAccount(App.IdentityToken);
				App.MyAccount = myaccount;
				if (myaccount != null)
				{
					if (myaccount.ReservationDevice != null)
					{
						this._deviceId = myaccount.ReservationDevice.Id;
					}

					// This check runs after the reservation check, so when the account has both a
					// reserved and a used device, the used device wins.
					if (myaccount.UsingDevice != null)
					{
						this._deviceId = myaccount.UsingDevice.Id;
					}
				}
			} 

			// SetResources is async void and is not awaited, so OnAppearing returns before the
			// device data arrives. If the account had neither device, the id stays -1 and is sent
			// as is.
			this.SetResources();
		}

		/// <summary>
		/// Converts a base64 picture to an image.
		/// </summary>
		/// <returns>The image.</returns>
		/// <param name="base64picture">Base64 picture.</param>
		static ImageSource ImageFromBase64(string base64picture)
		{
			// This throws FormatException on input that is not valid base64. In SetResources that
			// exception is caught by the surrounding handler and shown as an alert.
			Byte[] imageBytes = Convert.FromBase64String(base64picture);
			// The factory returns a new stream over the same byte array on each call, so the image
			// source can be read more than once.
			return ImageSource.FromStream(() => new MemoryStream(imageBytes));
		}

        /// <summary>
        /// Sets the resources.
        /// </summary>
        async void SetResources()
		{
			// This starts the request before the try block, but it is awaited inside it, so a
			// faulted task is still caught below. The variable holds device information despite
			// its name.
			var GetUserHistoryTask = this._client.GetDeviceInformation(this._deviceId, App.IdentityToken);
			DeviceInfo deviceInfo = null;

			try
			{
				deviceInfo = await GetUserHistoryTask;

                if (deviceInfo != null)
				{
                    // ErrorInfo is dereferenced without a null check, so a response without it
                    // throws and lands in the catch.
                    if (deviceInfo.ErrorInfo.IsError)
					{
						await DisplayAlert(Resx.AppResources.Common_Error, deviceInfo.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
						this.SetLoading(false);
						// Returning here also skips loading the rental history.
						return;
					}

					_deviceInfo = deviceInfo;

					this.ImageScooterLogo.Source = ImageFromBase64(deviceInfo.GraphicUri);

					this.LabelStateValue.Text = deviceInfo.Status;

					// Only these four exact, case-sensitive status strings update the buttons. Any
					// other value leaves the buttons as the XAML defines them, while the label
					// still shows the raw status.
					if (deviceInfo.Status == "Free") SetStatus("Free");
					if (deviceInfo.Status == "Reservation") SetStatus("Reservation");
					if (deviceInfo.Status == "Drive") SetStatus("Drive");
					if (deviceInfo.Status == "Parking") SetStatus("Parking");

					this.LabelRangeValue.Text = deviceInfo.Range.ToString() + " " + Resx.AppResources.VehicleDetails_Km;
					// Four levels, with one icon set and one alternate ("g") set per level. For
					// example, Battery 60 shows icons 1 to 3 and alternate icon 4; Battery 10
					// shows icon 1 and alternate icons 2 to 4. At least one normal icon is always
					// visible, even at 0.
					if (deviceInfo.Battery >= 75) {
						this.PowerIcon1.IsVisible = true;
						this.PowerIcon2.IsVisible = true;
						this.PowerIcon3.IsVisible = true;
						this.PowerIcon4.IsVisible = true;
						this.PowerIcon1g.IsVisible = false;
						this.PowerIcon2g.IsVisible = false;
						this.PowerIcon3g.IsVisible = false;
						this.PowerIcon4g.IsVisible = false;
					}
                    else if (deviceInfo.Battery >= 50) {
						this.PowerIcon1.IsVisible = true;
						this.PowerIcon2.IsVisible = true;
						this.PowerIcon3.IsVisible = true;
						this.PowerIcon4.IsVisible = false;
						this.PowerIcon1g.IsVisible = false;
						this.PowerIcon2g.IsVisible = false;
						this.PowerIcon3g.IsVisible = false;
						this.PowerIcon4g.IsVisible = true;
					}
					else if (deviceInfo.Battery >= 25)
					{
						this.PowerIcon1.IsVisible = true;
						this.PowerIcon2.IsVisible = true;
						this.PowerIcon3.IsVisible = false;
						this.PowerIcon4.IsVisible = false;
						this.PowerIcon1g.IsVisible = false;
						this.PowerIcon2g.IsVisible = false;
						this.PowerIcon3g.IsVisible = true;
						this.PowerIcon4g.IsVisible = true;
					}
					else
					{
						this.PowerIcon1.IsVisible = true;
						this.PowerIcon2.IsVisible = false;
						this.PowerIcon3.IsVisible = false;
						this.PowerIcon4.IsVisible = false;
						this.PowerIcon1g.IsVisible = false;
						this.PowerIcon2g.IsVisible = true;
						this.PowerIcon3g.IsVisible = true;
						this.PowerIcon4g.IsVisible = true;
					}

					this.LabelRegistration.Text = deviceInfo.RegisterNumber;
					this.LabelRegistrationValue.Text = deviceInfo.RegisterNumber;

					this.LabelSideNumber.Text = deviceInfo.SerialNumber.ToString() ;
					this.LabelSideNumberValue.Text = deviceInfo.SerialNumber.ToString();

					if (deviceInfo.ReservationTo != null) 
					{
						// The date uses a two-digit year and a 24-hour clock, formatted with the
						// current culture. The same format is used after a reservation succeeds.
						this.LabelReservationToValue.Text = deviceInfo.ReservationTo.Value.ToString("yy-MM-dd HH:mm:ss");
					}
					else
					{
						this.LabelReservationToValue.Text = string.Empty;
					}

				}
			}
			catch (Exception ex)
			{
				this.SetLoading(false);
				await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
			}

			// The list starts empty so that a null response leaves Count at 0 and the existing
			// list is kept.
			List<UserHistoryDto> UserHistory = new List<UserHistoryDto>();

			try
			{
				var item = await this._client.GetUserHistory(App.IdentityToken);
				if (item != null)
				{
					if (item.ErrorInfo.IsError)
					{
						await DisplayAlert(Resx.AppResources.Common_Error, item.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
						this.SetLoading(false);
						return;
					}

					UserHistory = item.UserHistory;
				}
   
                // An empty history does not clear the list, so entries from an earlier load stay
                // on screen.
                if (UserHistory.Count > 0)
				{
                    // The list is cleared here, so refreshing does not duplicate entries.
                    this.UserHistoryList.Children.Clear();

                    foreach (var element in UserHistory)
					{
                        BoxView line = new BoxView()
                        {
                            Color = Color.White,
                            HeightRequest = 1,
                            Margin = new Thickness(20, 10, 0, 10)
                        };

                        var b = new ApplicationControls.VehiclePageListButton(element);

                        this.UserHistoryList.Children.Add(b);
                        this.UserHistoryList.Children.Add(line);
                    }

                    // Each entry adds a button followed by a separator. Removing the last child
                    // drops the trailing separator, so separators appear only between entries.
                    // Count is at least 2 here because the list is non-empty.
                    this.UserHistoryList.Children.RemoveAt(this.UserHistoryList.Children.Count - 1);
                }
            }
			catch (Exception ex)
			{
				this.SetLoading(false);
				await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
			}

            // This also runs after an exception in the history block, so SetLoading(false) may be
            // called twice. That is harmless because it only sets flags.
            this.SetLoading(false);
        }

        /// <summary>
        /// Reloads the user rental history list.
        /// </summary>
        async void RefreshUserHistory()
        {
            List<UserHistoryDto> history = new List<UserHistoryDto>();

            try
            {
                var response = await this._client.GetUserHistory(App.IdentityToken);
                if (response != null)
                {
                    if (response.ErrorInfo.IsError)
                    {
                        await DisplayAlert(Resx.AppResources.Common_Error, response.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
                        this.SetLoading(false);
                        return;
                    }

                    history = response.UserHistory;
                }

                if (history.Count > 0)
                {
                    this.UserHistoryList.Children.Clear();

                    foreach (var entry in history)
                    {
                        var separator = new BoxView()
                        {
                            Color = Color.White,
                            HeightRequest = 1,
                            Margin = new Thickness(20, 10, 0, 10)
                        };

                        this.UserHistoryList.Children.Add(new ApplicationControls.VehiclePageListButton(entry));
                        this.UserHistoryList.Children.Add(separator);
                    }

                    this.UserHistoryList.Children.RemoveAt(this.UserHistoryList.Children.Count - 1);
                }
            }
            catch (Exception ex)
            {
                this.SetLoading(false);
                await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
            }
        }

		// ####################
		// CALLBACK EVENTS
		// ####################
		async void OnCallBackToMenu(object sender, EventArgs e)
		{
			this.SetLoading(true);
			await this.Navigation.PopToRootAsync();
			this.SetLoading(false);
		}
		async void OnCallBack(object sender, EventArgs e)
		{
			this.SetLoading(true);
			await this.Navigation.PopAsync();
			this.SetLoading(false);
		}

        async void OnCallReserve(object sender, EventArgs e)
        {
            this.SetLoading(true);

            try
            {
                var reserve = await this._client.Reservation(this._deviceId, App.IdentityToken);

                if (reserve != null)
                {
                    if (reserve.ErrorInfo.IsError)
                    {
                        // Error codes containing "RA" are shown in the in-page popup with only the
                        // redirect button. Other errors are shown in an alert and the page is
                        // closed.
                        if (reserve.ErrorInfo.ErrorCode != null && reserve.ErrorInfo.ErrorCode.Contains("RA"))
                        {
                            this.DisplayMessage(Resx.AppResources.Common_Info, reserve.ErrorInfo.ErrorMessage, false, true);
                        }
                        else
                        {
                            await DisplayAlert(Resx.AppResources.Common_Info, reserve.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
                            // After PopAsync the page is gone, yet SetLoading still runs on it
                            // below.
                            await this.Navigation.PopAsync();
                        }

                        this.SetLoading(false);
                        return;
                    }

                    // App.MyAccount is used without a null check. It can be null when OnAppearing
                    // fetched no account or a device id was passed in.
                    App.MyAccount.UsingDevice = null;
                    App.MyAccount.ReservationDevice = reserve.Device;

                    // ReservationTo.Value throws InvalidOperationException if the server returns a
                    // reservation without an end time. That exception is caught below.
                    this.LabelReservationToValue.Text = reserve.Device.ReservationTo.Value.ToString("yy-MM-dd HH:mm:ss");
                    this.SetStatus(reserve.Device.Status);
                }
            }
            catch (Exception ex)
            {
                this.SetLoading(false);
                await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
            }

            this.SetLoading(false);
        }
        async void OnCallCancel(object sender, EventArgs e)
        {
            this.SetLoading(true);

            try
            {
                var unreserve = await this._client.UnReservation(this._deviceId, App.IdentityToken);
                if (unreserve != null)
                {
                    // UnReservation's result carries IsError directly, unlike the other responses,
                    // which wrap it in ErrorInfo.
                    if (unreserve.IsError)
                    {
                        await DisplayAlert(Resx.AppResources.Common_Error, unreserve.ErrorMessage, Resx.AppResources.Common_Ok);
                        this.SetLoading(false);
                        return;
                    }

                    App.MyAccount.UsingDevice = null;
                    App.MyAccount.ReservationDevice = null;

                    this.SetStatus("Free");
                }
            }
            catch (Exception ex)
            {
                this.SetLoading(false);
                await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
            }

            this.SetLoading(false);
        }

        async void OnCallCancelRunning(object sender, EventArgs e)
        {
            // The stop request is sent only after the user confirms the helmet question. Declining
            // shows a notice and does nothing else.
            if (await DisplayAlert(string.Empty, Resx.AppResources.VehicleDetails_PuttingHelmetQuestion, 
                Resx.AppResources.Common_Yes, Resx.AppResources.Common_No))
            {
                this.SetLoading(true);

                try
                {
                    var stop = await this._client.StopUsing(this._deviceId, App.IdentityToken);
                    if (stop != null)
                    {
                        if (stop.ErrorInfo.IsError)
                        {
                            await DisplayAlert(Resx.AppResources.Common_Error, stop.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
                            this.SetLoading(false);
                            return;
                        }

                        App.MyAccount.UsingDevice = null;
                        App.MyAccount.ReservationDevice = null;

                        this.SetStatus(stop.Device.Status);
                    }
                }
                catch (Exception ex)
                {
                    this.SetLoading(false);
                    await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
                }

                this.SetLoading(false);
            }
            else
            {
                await DisplayAlert(string.Empty, Resx.AppResources.VehicleDetails_PuttingHelmetRequired, Resx.AppResources.Common_Ok);
            }
        }

        async void OnCallRunVehicle(object sender, EventArgs e)
        {
            this.SetLoading(true);

            try
            {
                Task<StartUsingResponse> start;

                // This compares against the localized text that SetStatus writes for "Parking". A
                // parked vehicle must therefore use the parking-resume call, and this only works
                // while the label still holds that exact resource text.
                if (this.LabelStateValue.Text.Equals(Resx.AppResources.VehicleDetails_Parked))
                {
                    start = this._client.StopParkingStartUsing(this._deviceId, App.IdentityToken);
                }
                else
                {
                    start = this._client.StartUsing(this._deviceId, App.IdentityToken);
                }

                var startData = await start;

                if (startData != null)
                {
                    if (startData.ErrorInfo.IsError)
                    {
                        await DisplayAlert(Resx.AppResources.Common_Error, startData.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
                        this.SetLoading(false);
                        return;
                    }

                    // Starting a ride moves the device from reserved to in use on the cached
                    // account.
                    App.MyAccount.UsingDevice = startData.Device;
                    App.MyAccount.ReservationDevice = null;

                    this.SetStatus(startData.Device.Status);
                }
            }
            catch (Exception ex)
            {
                this.SetLoading(false);
                await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
            }

            this.SetLoading(false);
        }

        async void OnCallParkVehicle(object sender, EventArgs e)
        {
            this.SetLoading(true);

            try
            {
                var park = await this._client.Parking(this._deviceId, App.IdentityToken);
                if (park != null)
                {
                    if (park.ErrorInfo.IsError)
                    {
                        await DisplayAlert(Resx.AppResources.Common_Error, park.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
                        this.SetLoading(false);
                        return;
                    }

                    App.MyAccount.UsingDevice = null;
                    App.MyAccount.ReservationDevice = null;

                    this.SetStatus(park.Device.Status);
                }
            }
            catch (Exception ex)
            {
                this.SetLoading(false);
                await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
            }

            this.SetLoading(false);
        }
        async void OnCallBug(object sender, EventArgs e)
        {
            // _deviceInfo is set only after a successful device load. Before that, this line
            // throws NullReferenceException.
            await this.Navigation.PushAsync(new BugReportingPage(_deviceInfo.RegisterNumber));
        }

        async void OnCallMyConsents(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new MyConsentsPage());
        }

        /// <summary>
        /// Shows the information popup with the given title and message.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="buttonOk">Whether the OK button is shown.</param>
        /// <param name="buttonRedirect">Whether the redirect button is shown.</param>
        void DisplayMessage(string title, string message, bool buttonOk = false, bool buttonRedirect = false)
        {
            this.labelHeaderInfo.Text = title;
            this.LabelInfoMessage.Text = message;

            // The popup never appears with no buttons; OK is forced on when both flags are false.
            if (!buttonOk && !buttonRedirect)
            {
                buttonOk = true;
            }

            this.ButtonInfoRedirect.IsVisible = buttonRedirect;
            this.ButtonInfoOk.IsVisible = buttonOk;

            this.ShowPopup();
        }

        /// <summary>
        /// Shows the popup.
        /// </summary>
        void ShowPopup()
        {
            // Both IsEnabled and IsVisible are set, so the hidden popup also stops receiving
            // input.
            this.Popup.IsEnabled = true;
            this.Popup.IsVisible = true;
        }

        /// <summary>
        /// Hides the popup and clears its texts.
        /// </summary>
        void HidePopup()
        {
            this.Popup.IsEnabled = false;
            this.Popup.IsVisible = false;
            this.labelHeaderInfo.Text = string.Empty;
            this.LabelInfoMessage.Text = string.Empty;
        }

        /// <summary>
        /// Toggles the slide menu.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void OnSlideMenu(object sender, EventArgs e)
        {
            this.SlideMenu.IsVisible = !this.SlideMenu.IsVisible;
            // Both flags are toggled independently; they stay in step only if the XAML starts them
            // equal.
            this.SlideMenu.IsEnabled = !this.SlideMenu.IsEnabled;
        }

        /// <summary>
        /// Sets the status.
        /// </summary>
        /// <param name="vehicleStatus">Vehicle status.</param>
        private void SetStatus(string vehicleStatus)
        {
            switch (vehicleStatus)
            {
                case "Free":
                    this.ButtonReserve.IsVisible = true;
                    this.ButtonRunVehicle.IsVisible = false;
                    this.ButtonCancel.IsVisible = false;
                    this.ButtonParkVehicle.IsVisible = false;
                    this.ButtonCancelRunning.IsVisible = false;
                    this.LabelReservationTo.IsVisible = false;
                    this.LabelReservationToValue.IsVisible = false;
                    this.LabelStateValue.Text = Resx.AppResources.VehicleDetails_ReadyToUse;
                    // Button5 is collapsed to zero height only for a free vehicle, and is 40 in
                    // every other state.
                    this.Button5.Height = 0.0;
                    break;
                case "Reservation":
                    this.ButtonReserve.IsVisible = false;
                    this.ButtonRunVehicle.IsVisible = true;
                    this.ButtonCancel.IsVisible = true;
                    this.ButtonParkVehicle.IsVisible = false;
                    this.ButtonCancelRunning.IsVisible = false;
                    this.LabelReservationTo.IsVisible = true;
                    this.LabelReservationToValue.IsVisible = true;
                    this.LabelStateValue.Text = Resx.AppResources.VehicleDetails_Reserved;
                    this.Button5.Height = 40.0;
                    break;
                case "Drive":
                    this.ButtonReserve.IsVisible = false;
                    this.ButtonRunVehicle.IsVisible = false;
                    this.ButtonCancel.IsVisible = false;
                    this.ButtonParkVehicle.IsVisible = true;
                    this.ButtonCancelRunning.IsVisible = true;
                    this.LabelReservationTo.IsVisible = false;
                    this.LabelReservationToValue.IsVisible = false;
                    this.LabelStateValue.Text = Resx.AppResources.VehicleDetails_Launched;
                    this.Button5.Height = 40.0;
                    break;
                case "Parking":
                    this.ButtonReserve.IsVisible = false;
                    this.ButtonRunVehicle.IsVisible = true;
                    this.ButtonCancel.IsVisible = false;
                    this.ButtonParkVehicle.IsVisible = false;
                    this.ButtonCancelRunning.IsVisible = true;
                    this.LabelReservationTo.IsVisible = false;
                    this.LabelReservationToValue.IsVisible = false;
                    this.LabelStateValue.Text = Resx.AppResources.VehicleDetails_Parked;
                    this.Button5.Height = 40.0;
                    break;
                // The default case leaves ButtonCancel as it was, unlike the named cases, which
                // all set it.
                default:
                    this.ButtonReserve.IsVisible = false;
                    this.ButtonRunVehicle.IsVisible = false;
                    this.ButtonParkVehicle.IsVisible = false;
                    this.ButtonCancelRunning.IsVisible = false;
                    this.LabelReservationTo.IsVisible = false;
                    this.LabelReservationToValue.IsVisible = false;
                    this.LabelStateValue.Text = string.Empty;
                    this.Button5.Height = 40.0;
                    break;
            }
        }

        /// <summary>
        /// Raises the call navigate event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void OnCallNavigate(object sender, EventArgs e)
        {
            // Lat and Lon use Value, so a missing coordinate throws. Commas are replaced with dots
            // because cultures with a decimal comma would otherwise break the "lat,lon" pair. For
            // example, 52,23 and 21,01 become "52.23,21.01".
            var coordinates = _deviceInfo.Position.Lat.Value.ToString().Replace(",", ".") + "," + _deviceInfo.Position.Lon.Value.ToString().Replace(",", ".");

            string webUrl;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    webUrl = "http://maps.apple.com/?q=" + coordinates;
                    break;
                case Device.Android:
                    // Android uses a geo URI with the point repeated as a query, so that a marker
                    // is shown.
                    webUrl = "geo:" + coordinates + "?q=" + coordinates;
                    break;
                default:
                    // On other platforms the empty string makes the Uri constructor throw, and
                    // nothing here catches it.
                    webUrl = string.Empty;
                    break;
            }
            Device.OpenUri(new Uri(webUrl));
        }


        /// <summary>
        /// Raises the call refresh event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void OnCallRefresh(object sender, EventArgs e)
        {
            // This reloads both the device information and the history, and is not awaited.
            this.SetResources();
        }

		// ####################
		// SET EVENTS
		// ####################
		/// <summary>
		/// Sets the loading.
		/// </summary>
		void SetLoading(bool isLoading)
		{
			// The whole content is disabled while loading, blocking repeated taps during a
			// request.
			this.Content.IsEnabled = !isLoading;
			LoadingScreen.IsVisible = isLoading;
		}
    }
}
