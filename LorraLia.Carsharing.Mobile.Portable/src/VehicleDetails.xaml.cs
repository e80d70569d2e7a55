/*
 * Shows one rental vehicle's details and lets the user reserve it, start it, pause it, end its use
 * or cancel a reservation; the whole page is built in code. The constructor builds the controls
 * and turns on the loading overlay. OnAppearing settles which vehicle to show, falling back to the
 * account's reserved or in-use vehicle when no id was passed, and SetResources then fills in the
 * details and the user's rental history. Each action handler calls ScooterClient with
 * App.IdentityToken. On success it updates UsingDevice and ReservationDevice in App.MyAccount and
 * passes the new status to SetStatus, which picks the visible action buttons.
 */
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
		/// Created once in the constructor and used for every server request this page makes.
		/// </summary>
		ScooterClient _client;
		/// <summary>
		/// The last device info that loaded without a reported error. It stays null until then, and
		/// OnCallBug and OnCallNavigate read it.
		/// </summary>
		DeviceInfo _deviceInfo;
		/// <summary>
		/// The value -1 means no vehicle has been chosen yet, so OnAppearing looks one up from the
		/// account. Every action handler sends this id.
		/// </summary>
		Int32 _deviceId;

		/// <summary>
		/// Initializes a new instance of the <see cref="VehicleDetails"/> class.
		/// </summary>
		/// <param name="deviceId">Device Id.</param>
		public VehicleDetails(Int32? deviceId = null)
		{
			// Must run first, because SetLoading below uses Content and LoadingScreen, and
			// InitializeComponent creates both.
			InitializeComponent();
			// The page starts in the loading state. It is cleared only at the end of SetResources
			// or on an error path.
			this.SetLoading(true);
			this._client = new ScooterClient();
			// A missing id becomes -1, the marker that OnAppearing checks.
			this._deviceId = deviceId ?? -1;
		}

		/// <summary>
		/// Virtual method for OnAppearing operation.
		/// </summary>
		protected override async void OnAppearing()
		{
			base.OnAppearing();

			// Only a page without an id asks for the account. Once the id is resolved it is no
			// longer -1, so later appearances skip this block.
			if (this._deviceId == -1)
			{
				MyAccount myaccount;
				try
				{
					myaccount = await this._client.GetMyAccount(App.IdentityToken);
				}
				catch (Exception ex)
				{
					// On failure the overlay is lifted and SetResources is not called, so the
					// details grid stays hidden.
					this.SetLoading(false);
					await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
					return;
				}
				// Stored globally so the action handlers can update its reservation and in-use
				// device later.
				App.MyAccount = myaccount;
				if (myaccount != null)
				{
					if (myaccount.ReservationDevice != null)
					{
						this._deviceId = myaccount.ReservationDevice.Id;
					}

					// This check comes after the reservation check, so when both are set the
					// vehicle in use wins. When neither is set, the id stays -1 and SetResources
					// requests device -1.
					if (myaccount.UsingDevice != null)
					{
						this._deviceId = myaccount.UsingDevice.Id;
					}
				}
			} 

			// Runs on every appearance, including a return from a pushed page, so the details and
			// history are reloaded each time.
			this.SetResources();
		}

		/// <summary>
		/// Converts a base64 picture to an image.
		/// </summary>
		/// <returns>The image.</returns>
		/// <param name="base64picture">Base64 picture.</param>
		static ImageSource ImageFromBase64(string base64picture)
		{
			// Convert.FromBase64String throws FormatException on text that is not valid base64.
			// Inside SetResources, that exception is caught and shown as an alert.
			Byte[] imageBytes = Convert.FromBase64String(base64picture);
			// The lambda opens a new MemoryStream over the same bytes each time the image asks for
			// a stream, so the image can be loaded more than once.
			return ImageSource.FromStream(() => new MemoryStream(imageBytes));
		}

        /// <summary>
        /// Sets the resources.
        /// </summary>
        async void SetResources()
		{
			// This starts the request before the try block, but it is awaited inside it, so a
			// faulted task is still caught below.
			var deviceInfoTask = this._client.GetDeviceInformation(this._deviceId, App.IdentityToken);
			DeviceInfo deviceInfo = null;

			try
			{
				deviceInfo = await deviceInfoTask;

                // A null response shows no alert. The details stay as they were, and the method
                // moves on to the history.
                if (deviceInfo != null)
				{
                    // A reported error ends the whole method here, so the history is not loaded.
                    // The method lifts the overlay itself because the final SetLoading below is
                    // skipped.
                    if (deviceInfo.ErrorInfo.IsError)
					{
						await DisplayAlert(Resx.AppResources.Common_Error, deviceInfo.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
						this.SetLoading(false);
						return;
					}

					// Cached only after the error check, so _deviceInfo never holds an error
					// response.
					_deviceInfo = deviceInfo;

					this.ImageScooterLogo.Source = ImageFromBase64(deviceInfo.GraphicUri);

					this.LabelStateValue.Text = deviceInfo.Status;

					// The raw status is shown first, and SetStatus then replaces it with a
					// localized text for these four values. Any other status keeps the raw text,
					// and the action buttons keep their current visibility.
					if (deviceInfo.Status == "Free") SetStatus("Free");
					if (deviceInfo.Status == "Reservation") SetStatus("Reservation");
					if (deviceInfo.Status == "Drive") SetStatus("Drive");
					if (deviceInfo.Status == "Parking") SetStatus("Parking");

					// For example, a Range of 35 is shown as "35" followed by a space and the
					// localized kilometre unit.
					this.LabelRangeValue.Text = deviceInfo.Range.ToString() + " " + Resx.AppResources.VehicleDetails_Km;
					// The battery level chooses how many of the four colored icons are shown, and
					// gray icons fill the rest, so exactly four icons are always visible. For
					// example, a Battery of 60 gives three colored icons and one gray icon.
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
						// Everything below 25, including 0, still shows one colored icon.
						this.PowerIcon1.IsVisible = true;
						this.PowerIcon2.IsVisible = false;
						this.PowerIcon3.IsVisible = false;
						this.PowerIcon4.IsVisible = false;
						this.PowerIcon1g.IsVisible = false;
						this.PowerIcon2g.IsVisible = true;
						this.PowerIcon3g.IsVisible = true;
						this.PowerIcon4g.IsVisible = true;
					}

					this.LabelRegistration.Text = Resx.AppResources.VehicleDetails_VehicleRegister;
					this.LabelRegistrationValue.Text = deviceInfo.RegisterNumber;

					this.LabelSideNumber.Text = Resx.AppResources.VehicleDetails_SideNumber;
					this.LabelSideNumberValue.Text = deviceInfo.SerialNumber.ToString();

					// The value is written with a two-digit year first. It is cleared when
					// missing, so an old reservation time does not stay on screen after a refresh.
					if (deviceInfo.ReservationTo != null) 
					{
						this.LabelReservationToValue.Text = deviceInfo.ReservationTo.Value.ToString("yy-MM-dd HH:mm:ss");
					}
					else
					{
						this.LabelReservationToValue.Text = string.Empty;
					}

					// The details grid is hidden from construction until the first load that
					// returns data without a reported error.
					this.VehicleDetailsLayout.IsVisible = true;

				}
			}
			catch (Exception ex)
			{
				// After an exception, execution does not return. It continues into the history
				// load below.
				this.SetLoading(false);
				await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
			}

			// Starting with an empty list means a null response leaves the shown history
			// untouched.
			List<UserHistoryDto> UserHistory = new List<UserHistoryDto>();

			try
			{
				var response = await this._client.GetUserHistory(App.IdentityToken);
				if (response != null)
				{
					// Like the device error above, this returns early and lifts the overlay
					// itself.
					if (response.ErrorInfo.IsError)
					{
						await DisplayAlert(Resx.AppResources.Common_Error, response.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
						this.SetLoading(false);
						return;
					}

					UserHistory = response.UserHistory;
				}
   
                // Only a non-empty history replaces the list. An empty one leaves the previous
                // entries in place.
                if (UserHistory.Count > 0)
				{
                    // Cleared first so that a repeat load does not append duplicate entries.
                    this.UserHistoryList.Children.Clear();

                    foreach (var element in UserHistory)
					{
                        // Each entry adds its button followed by a thin white separator line.
                        BoxView line = new BoxView()
                        {
                            Color = Color.White,
                            HeightRequest = 1,
                            Margin = new Thickness(20, 10, 0, 10)
                        };

                        var button = new ApplicationControls.VehiclePageListButton(element);

                        this.UserHistoryList.Children.Add(button);
                        this.UserHistoryList.Children.Add(line);
                    }

                    // Removes the last separator so lines only sit between entries. For example,
                    // three entries add six children, and five remain after this removal.
                    this.UserHistoryList.Children.RemoveAt(this.UserHistoryList.Children.Count - 1);
                }
            }
			catch (Exception ex)
			{
				this.SetLoading(false);
				await DisplayAlert(Resx.AppResources.Common_Error, ex.Message, Resx.AppResources.Common_Ok);
			}

            // Reached after both try blocks unless an error response returned earlier.
            this.SetLoading(false);
        }

        /// <summary>
        /// Reloads the user rental history list.
        /// </summary>
        async void RefreshUserHistory()
        {
            // Rebuilds the list the same way as the second half of SetResources. It never shows
            // the overlay; only its error paths call SetLoading(false).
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
			// The overlay covers the page while navigation back to the root page is in progress.
			this.SetLoading(true);
			await this.Navigation.PopToRootAsync();
			this.SetLoading(false);
		}
		/// <summary>
		/// Pops only this page.
		/// </summary>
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
                // An exception from this call or from the steps after it is caught below and shown
                // as an error alert.
                var reserve = await this._client.Reservation(this._deviceId, App.IdentityToken);

                if (reserve != null)
                {
                    if (reserve.ErrorInfo.IsError)
                    {
                        // A case-sensitive match on "RA" anywhere in the code shows the in-page
                        // popup with the OK and consents buttons, and the page stays open. Any
                        // other error shows an alert and then leaves this page.
                        if (reserve.ErrorInfo.ErrorCode != null && reserve.ErrorInfo.ErrorCode.Contains("RA"))
                        {
                            this.DisplayMessage(Resx.AppResources.Common_Info, reserve.ErrorInfo.ErrorMessage, false, true);
                        }
                        else
                        {
                            await DisplayAlert(Resx.AppResources.Common_Info, reserve.ErrorInfo.ErrorMessage, Resx.AppResources.Common_Ok);
                            await this.Navigation.PopAsync();
                        }

                        this.SetLoading(false);
                        return;
                    }

                    // A new reservation replaces any in-use device in the shared account.
                    App.MyAccount.UsingDevice = null;
                    App.MyAccount.ReservationDevice = reserve.Device;

                    // If the returned device has no ReservationTo, .Value throws, and the catch
                    // below reports it.
                    this.LabelReservationToValue.Text = reserve.Device.ReservationTo.Value.ToString("yy-MM-dd HH:mm:ss");
                    // For example, a "Reservation" status shows the run and cancel buttons and the
                    // reservation time labels.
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
                // This response carries IsError and ErrorMessage directly, not inside ErrorInfo.
                var unreserve = await this._client.UnReservation(this._deviceId, App.IdentityToken);
                if (unreserve != null)
                {
                    if (unreserve.IsError)
                    {
                        await DisplayAlert(Resx.AppResources.Common_Error, unreserve.ErrorMessage, Resx.AppResources.Common_Ok);
                        this.SetLoading(false);
                        return;
                    }

                    App.MyAccount.UsingDevice = null;
                    App.MyAccount.ReservationDevice = null;

                    // The status is set locally to "Free" rather than taken from the response.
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
            // The user must answer yes to the helmet question before StopUsing is sent. Answering
            // no only shows a message.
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

                        // The new status comes from the server response, so SetStatus decides the
                        // buttons.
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
                // Only the request is chosen here. It is awaited once, below, inside the try, so a
                // faulted task from either call is caught.
                Task<StartUsingResponse> start;

                // Compares the shown state text with the localized parked text that
                // SetStatus("Parking") writes. A parked vehicle resumes through
                // StopParkingStartUsing, and any other state uses StartUsing.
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

                    // The vehicle is recorded as in use, and any reservation is cleared.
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

                    // Pausing clears both the in-use and the reserved device from the shared
                    // account.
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
            // _deviceInfo is set only after a successful device load; before that the report starts
            // without a registration number.
            await this.Navigation.PushAsync(new BugReportingPage(_deviceInfo?.RegisterNumber ?? ""));
        }

        /// <summary>
        /// Opened by the consents button in the popup's redirect button row.
        /// </summary>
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

            // When neither button is requested, OK is forced so the popup can always be closed.
            // For example, OnCallReserve passes false and true, which shows only the redirect row.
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
            // Enabled as well as made visible, because HidePopup turns both off.
            this.Popup.IsEnabled = true;
            this.Popup.IsVisible = true;
        }

        /// <summary>
        /// Hides the popup and clears its texts.
        /// </summary>
        void HidePopup(object sender, EventArgs e)
        {
            // Both popup OK buttons are wired to this method. Clearing the texts stops a stale
            // message from showing on the next display.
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
            // Both flags start false and are flipped together, so they always match.
            this.SlideMenu.IsVisible = !this.SlideMenu.IsVisible;
            this.SlideMenu.IsEnabled = !this.SlideMenu.IsEnabled;
        }

        /// <summary>
        /// Sets the status.
        /// </summary>
        /// <param name="vehicleStatus">Vehicle status.</param>
        private void SetStatus(string vehicleStatus)
        {
            // The four known statuses each set all five action buttons and the reservation labels,
            // and also set the height of row 5 of the button grid.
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
                    // Collapses row 5 to zero, because neither of its buttons (cancel or end) is
                    // shown for a free vehicle. The other statuses restore the row to 40.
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
                    // A parked vehicle shows the run button again. OnCallRunVehicle recognizes
                    // this state from the text set just below.
                    this.ButtonRunVehicle.IsVisible = true;
                    this.ButtonCancel.IsVisible = false;
                    this.ButtonParkVehicle.IsVisible = false;
                    this.ButtonCancelRunning.IsVisible = true;
                    this.LabelReservationTo.IsVisible = false;
                    this.LabelReservationToValue.IsVisible = false;
                    this.LabelStateValue.Text = Resx.AppResources.VehicleDetails_Parked;
                    this.Button5.Height = 40.0;
                    break;
                // An unknown status hides every action button except ButtonCancel, which keeps its
                // current visibility, and clears the state text.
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
            // Without a loaded position there is nothing to navigate to.
            if (_deviceInfo?.Position?.Lat == null || _deviceInfo.Position.Lon == null)
                return;
            // Commas are replaced with dots because cultures with a decimal comma would otherwise
            // break the "lat,lon" pair. For example, 52,23 and 21,01 become "52.23,21.01".
            var coordinates = _deviceInfo.Position.Lat.Value.ToString().Replace(",", ".") + "," + _deviceInfo.Position.Lon.Value.ToString().Replace(",", ".");

            // On iOS this builds an Apple Maps query URL. On Android it builds a geo URI, for
            // example "geo:52.23,21.01?q=52.23,21.01". Other platforms get an empty string.
            string webUrl;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    webUrl = "http://maps.apple.com/?q=" + coordinates;
                    break;
                case Device.Android:
                    webUrl = "geo:" + coordinates + "?q=" + coordinates;
                    break;
                default:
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
            // SetResources never turns the overlay on, so a refresh runs without it. The method
            // turns the overlay off when it finishes.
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
			// Disabling the root content blocks taps everywhere on the page while the overlay is
			// visible.
			this.Content.IsEnabled = !isLoading;
			LoadingScreen.IsVisible = isLoading;
		}

        #region | Layout |

        /// <summary>
        /// The auto-sized row that holds VehicleDetailsLayout at the top of the scrollable content.
        /// </summary>
        private RowDefinition VehicleDetailsLayoutSize;
        private Grid VehicleDetailsLayout;
        private Image ImageScooterLogo;
        private Label LabelState;
        private Label LabelStateValue;
        private Label LabelRange;
        private Label LabelRangeValue;
        private Image PowerIcon1;
        private Image PowerIcon2;
        private Image PowerIcon3;
        private Image PowerIcon4;
        private Image PowerIcon1g;
        private Image PowerIcon2g;
        private Image PowerIcon3g;
        private Image PowerIcon4g;
        private Label LabelRegistration;
        private Label LabelRegistrationValue;
        private Label LabelSideNumber;
        private Label LabelSideNumberValue;
        private Label LabelReservationTo;
        private Label LabelReservationToValue;
        /// <summary>
        /// Row 5 of the button grid, holding the cancel and end buttons. SetStatus sets its height
        /// to 0 or 40.
        /// </summary>
        private RowDefinition Button5;
        private Frame ButtonNavigate;
        private Label LabelNavigate;
        private Frame ButtonRefresh;
        private Label LabelRefresh;
        private Frame ButtonBugReport;
        private Label LabelReportProblem;
        /// <summary>
        /// Reserve, run and pause share row 4 of the button grid. SetStatus decides which one is
        /// visible.
        /// </summary>
        private Frame ButtonReserve;
        private Label LabelBookNow;
        private Frame ButtonRunVehicle;
        private Label LabelRun;
        private Frame ButtonParkVehicle;
        private Label LabelPaidParking;
        private Frame ButtonCancel;
        private Label LabelCancel;
        private Frame ButtonCancelRunning;
        private Label LabelCancelRunning;
        private Label LabelYourRental;
        private StackLayout UserHistoryList;
        /// <summary>
        /// Covers both rows of the main grid. The right-hand column closes the menu when tapped.
        /// </summary>
        private Grid SlideMenu;
        private Grid Popup;
        private Label labelHeaderInfo;
        private Label LabelInfoMessage;
        /// <summary>
        /// A two-column grid with OK and consents buttons, shown instead of ButtonInfoOk when
        /// DisplayMessage asks for redirect.
        /// </summary>
        private Grid ButtonInfoRedirect;
        private Frame ButtonInfoOk;
        /// <summary>
        /// Added last to the main grid, so it draws above the popup and the menu. It starts
        /// visible, matching the constructor's SetLoading(true).
        /// </summary>
        private ActivityIndicator LoadingScreen;

        /// <summary>
        /// Build the page layout
        /// </summary>
        private void InitializeComponent()
        {
            var green = Color.FromRgb(35, 165, 56);
            var darkGreen = Color.FromRgb(27, 140, 45);
            var yellow = Color.FromRgb(255, 195, 40);
            var blue = Color.FromRgb(28, 77, 234);
            var graphite = Color.FromRgb(48, 49, 48);

            NavigationPage.SetHasNavigationBar(this, false);
            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0);

            var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var headerBackground = new BoxView { Color = green };
            Grid.SetRow(headerBackground, 0);
            mainGrid.Children.Add(headerBackground);

            var bodyBackground = new BoxView { Color = green };
            Grid.SetRow(bodyBackground, 1);
            mainGrid.Children.Add(bodyBackground);

            // Header with back button, logo and menu button
            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var backImage = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Source = "Back.png",
                HeightRequest = 30,
                Margin = new Thickness(20, 0, 0, 0)
            };
            Grid.SetColumn(backImage, 0);
            AddTapHandler(backImage, OnCallBackToMenu);
            headerGrid.Children.Add(backImage);

            var logoImage = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Source = "MobileLogo.png"
            };
            Grid.SetColumn(logoImage, 1);
            headerGrid.Children.Add(logoImage);

            var menuImage = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Source = "Hamburger.png",
                HeightRequest = 20,
                Margin = new Thickness(0, 0, 20, 0)
            };
            Grid.SetColumn(menuImage, 2);
            AddTapHandler(menuImage, OnSlideMenu);
            headerGrid.Children.Add(menuImage);

            mainGrid.Children.Add(headerGrid);

            // Scrollable content
            var contentScroll = new ScrollView { Orientation = ScrollOrientation.Vertical };
            Grid.SetRow(contentScroll, 1);

            var contentGrid = new Grid { RowSpacing = 0 };
            VehicleDetailsLayoutSize = new RowDefinition { Height = GridLength.Auto };
            contentGrid.RowDefinitions.Add(VehicleDetailsLayoutSize);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            VehicleDetailsLayout = new Grid { RowSpacing = 0, IsVisible = false };
            Grid.SetRow(VehicleDetailsLayout, 0);
            VehicleDetailsLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            VehicleDetailsLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Vehicle information
            var detailsGrid = new Grid { RowSpacing = 0, BackgroundColor = Color.White, IsVisible = true };
            Grid.SetRow(detailsGrid, 0);
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition());

            ImageScooterLogo = new Image
            {
                HeightRequest = 200,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(5)
            };
            Grid.SetColumn(ImageScooterLogo, 0);
            detailsGrid.Children.Add(ImageScooterLogo);

            var infoStack = new StackLayout { Spacing = 0 };
            Grid.SetColumn(infoStack, 1);

            infoStack.Children.Add(new BoxView { HeightRequest = 20 });

            LabelState = CreateDetailLabel("Stan:", false, TextAlignment.Center);
            infoStack.Children.Add(LabelState);

            LabelStateValue = CreateDetailLabel(null, true, TextAlignment.Center);
            infoStack.Children.Add(LabelStateValue);

            var rangeGrid = new Grid { RowSpacing = 0, VerticalOptions = LayoutOptions.CenterAndExpand };
            rangeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            rangeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            rangeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var rangeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0
            };
            Grid.SetColumn(rangeStack, 0);

            LabelRange = CreateDetailLabel("Zasięg", false, TextAlignment.End);
            rangeStack.Children.Add(LabelRange);

            LabelRangeValue = CreateDetailLabel(null, true, TextAlignment.Start);
            rangeStack.Children.Add(LabelRangeValue);

            rangeGrid.Children.Add(rangeStack);

            var powerStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(-15, 5, 15, 5),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(powerStack, 0);
            Grid.SetColumn(powerStack, 1);

            PowerIcon1 = CreatePowerIcon("PowerIcon.png");
            PowerIcon2 = CreatePowerIcon("PowerIcon.png");
            PowerIcon3 = CreatePowerIcon("PowerIcon.png");
            PowerIcon4 = CreatePowerIcon("PowerIcon.png");
            PowerIcon1g = CreatePowerIcon("PowerIconGray.png");
            PowerIcon2g = CreatePowerIcon("PowerIconGray.png");
            PowerIcon3g = CreatePowerIcon("PowerIconGray.png");
            PowerIcon4g = CreatePowerIcon("PowerIconGray.png");

            powerStack.Children.Add(PowerIcon1);
            powerStack.Children.Add(PowerIcon2);
            powerStack.Children.Add(PowerIcon3);
            powerStack.Children.Add(PowerIcon4);
            powerStack.Children.Add(PowerIcon1g);
            powerStack.Children.Add(PowerIcon2g);
            powerStack.Children.Add(PowerIcon3g);
            powerStack.Children.Add(PowerIcon4g);

            rangeGrid.Children.Add(powerStack);
            infoStack.Children.Add(rangeGrid);

            LabelRegistration = CreateDetailLabel("Rejestracja:", false, TextAlignment.End);
            infoStack.Children.Add(LabelRegistration);

            LabelRegistrationValue = CreateDetailLabel(null, true, TextAlignment.Start);
            infoStack.Children.Add(LabelRegistrationValue);

            infoStack.Children.Add(new BoxView { HeightRequest = 10 });

            LabelSideNumber = CreateDetailLabel("Numer boczny:", false, TextAlignment.End);
            infoStack.Children.Add(LabelSideNumber);

            LabelSideNumberValue = CreateDetailLabel(null, true, TextAlignment.Start);
            infoStack.Children.Add(LabelSideNumberValue);

            infoStack.Children.Add(new BoxView { HeightRequest = 10 });

            LabelReservationTo = CreateDetailLabel("Rezerwacja do:", false, TextAlignment.End);
            LabelReservationTo.IsVisible = false;
            infoStack.Children.Add(LabelReservationTo);

            LabelReservationToValue = CreateDetailLabel(null, true, TextAlignment.Start);
            LabelReservationToValue.IsVisible = false;
            infoStack.Children.Add(LabelReservationToValue);

            detailsGrid.Children.Add(infoStack);
            VehicleDetailsLayout.Children.Add(detailsGrid);

            // Option buttons
            var buttonsGrid = new Grid { RowSpacing = 10, BackgroundColor = green };
            Grid.SetRow(buttonsGrid, 1);
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            Button5 = new RowDefinition { Height = new GridLength(40) };
            buttonsGrid.RowDefinitions.Add(Button5);
            buttonsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });

            var separatorImage = new Image
            {
                Source = "VehicleSeparator.png",
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(separatorImage, 0);
            Grid.SetColumn(separatorImage, 0);
            Grid.SetColumnSpan(separatorImage, 3);
            buttonsGrid.Children.Add(separatorImage);

            LabelNavigate = CreateOptionLabel("NAWIGUJ", Color.FromRgba(27, 140, 45, 0), Color.White);
            ButtonNavigate = CreateOptionButton(1, darkGreen, LabelNavigate, OnCallNavigate);
            buttonsGrid.Children.Add(ButtonNavigate);

            LabelRefresh = CreateOptionLabel("ODŚWIEŻ", Color.FromRgba(27, 140, 45, 0), Color.White);
            ButtonRefresh = CreateOptionButton(2, darkGreen, LabelRefresh, OnCallRefresh);
            buttonsGrid.Children.Add(ButtonRefresh);

            LabelReportProblem = CreateOptionLabel("ZGŁOŚ PROBLEM", Color.FromRgba(255, 195, 40, 0), Color.White);
            ButtonBugReport = CreateOptionButton(3, darkGreen, LabelReportProblem, OnCallBug);
            buttonsGrid.Children.Add(ButtonBugReport);

            LabelBookNow = CreateOptionLabel("ZAREZERWUJ", Color.FromRgba(255, 195, 40, 0), Color.Black);
            ButtonReserve = CreateOptionButton(4, yellow, LabelBookNow, OnCallReserve);
            buttonsGrid.Children.Add(ButtonReserve);

            LabelRun = CreateOptionLabel("URUCHOM", Color.FromRgba(255, 195, 40, 0), Color.Black);
            ButtonRunVehicle = CreateOptionButton(4, yellow, LabelRun, OnCallRunVehicle);
            buttonsGrid.Children.Add(ButtonRunVehicle);

            LabelPaidParking = CreateOptionLabel("PAUZA", Color.FromRgba(28, 77, 234, 0), Color.White);
            ButtonParkVehicle = CreateOptionButton(4, blue, LabelPaidParking, OnCallParkVehicle);
            buttonsGrid.Children.Add(ButtonParkVehicle);

            LabelCancel = CreateOptionLabel("ANULUJ", Color.FromRgba(48, 49, 48, 0), Color.White);
            ButtonCancel = CreateOptionButton(5, graphite, LabelCancel, OnCallCancel);
            buttonsGrid.Children.Add(ButtonCancel);

            LabelCancelRunning = CreateOptionLabel("ZAKOŃCZ", Color.FromRgba(48, 49, 48, 0), Color.White);
            ButtonCancelRunning = CreateOptionButton(5, graphite, LabelCancelRunning, OnCallCancelRunning);
            buttonsGrid.Children.Add(ButtonCancelRunning);

            VehicleDetailsLayout.Children.Add(buttonsGrid);
            contentGrid.Children.Add(VehicleDetailsLayout);

            // Rental history
            var historyStack = new StackLayout { Spacing = 0 };
            Grid.SetRow(historyStack, 1);

            var historyHeader = new StackLayout();

            LabelYourRental = new Label
            {
                Text = "TWOJE WYPOŻYCZENIA",
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                IsVisible = true
            };
            historyHeader.Children.Add(LabelYourRental);
            historyHeader.Children.Add(new BoxView { HeightRequest = 15 });
            historyHeader.Children.Add(new Image
            {
                Source = "Separator4.png",
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Fill
            });

            historyStack.Children.Add(historyHeader);

            UserHistoryList = new StackLayout();
            historyStack.Children.Add(UserHistoryList);

            contentGrid.Children.Add(historyStack);
            contentScroll.Content = contentGrid;
            mainGrid.Children.Add(contentScroll);

            // Slide menu
            SlideMenu = new Grid { IsVisible = false, IsEnabled = false };
            Grid.SetRow(SlideMenu, 0);
            Grid.SetRowSpan(SlideMenu, 2);
            SlideMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            SlideMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var slideMenuControl = new ApplicationControls.SlideMenu();
            Grid.SetRow(slideMenuControl, 0);
            SlideMenu.Children.Add(slideMenuControl);

            var slideMenuCloseArea = new BoxView();
            Grid.SetColumn(slideMenuCloseArea, 1);
            AddTapHandler(slideMenuCloseArea, OnSlideMenu);
            SlideMenu.Children.Add(slideMenuCloseArea);

            mainGrid.Children.Add(SlideMenu);

            // Information popup
            Popup = new Grid { IsVisible = false, IsEnabled = false };
            Grid.SetRow(Popup, 0);
            Grid.SetRowSpan(Popup, 2);

            var popupFrame = new Frame
            {
                Margin = new Thickness(10),
                BackgroundColor = Color.FromRgba(255, 255, 255, 239),
                OutlineColor = Color.Black,
                CornerRadius = 20,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };

            var popupStack = new StackLayout { Orientation = StackOrientation.Vertical };

            labelHeaderInfo = new Label
            {
                FontSize = 25,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            popupStack.Children.Add(labelHeaderInfo);

            var messageScroll = new ScrollView { Orientation = ScrollOrientation.Vertical };
            var messageStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Fill
            };

            LabelInfoMessage = new Label
            {
                FontSize = 15,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            messageStack.Children.Add(LabelInfoMessage);
            messageScroll.Content = messageStack;
            popupStack.Children.Add(messageScroll);

            popupStack.Children.Add(new BoxView { HeightRequest = 20 });

            ButtonInfoRedirect = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 10,
                IsVisible = false
            };
            ButtonInfoRedirect.ColumnDefinitions.Add(new ColumnDefinition());
            ButtonInfoRedirect.ColumnDefinitions.Add(new ColumnDefinition());

            var redirectOkButton = CreatePopupButton("Ok", HidePopup);
            Grid.SetColumn(redirectOkButton, 0);
            ButtonInfoRedirect.Children.Add(redirectOkButton);

            var consentsButton = CreatePopupButton("Twoje zgody", OnCallMyConsents);
            Grid.SetColumn(consentsButton, 1);
            ButtonInfoRedirect.Children.Add(consentsButton);

            popupStack.Children.Add(ButtonInfoRedirect);

            ButtonInfoOk = CreatePopupButton("Ok", HidePopup);
            ButtonInfoOk.IsVisible = false;
            popupStack.Children.Add(ButtonInfoOk);

            popupFrame.Content = popupStack;
            Popup.Children.Add(popupFrame);
            mainGrid.Children.Add(Popup);

            // Loading overlay
            LoadingScreen = new ActivityIndicator
            {
                BackgroundColor = Color.FromRgba(109, 109, 109, 127),
                Color = Color.White,
                IsRunning = true,
                IsVisible = true
            };
            Grid.SetRow(LoadingScreen, 0);
            Grid.SetRowSpan(LoadingScreen, 2);
            mainGrid.Children.Add(LoadingScreen);

            Content = mainGrid;
        }

        /// <summary>
        /// A new tap recognizer is added on each call, so the handler receives the tapped view as
        /// its sender.
        /// </summary>
        private static void AddTapHandler(View view, EventHandler handler)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += handler;
            view.GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// A null text leaves the label empty, to be filled in later by SetResources.
        /// </summary>
        private static Label CreateDetailLabel(string text, bool bold, TextAlignment verticalTextAlignment)
        {
            var label = new Label
            {
                FontSize = 15,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = verticalTextAlignment
            };

            // A null text leaves the label empty. The value labels are created this way and filled
            // in by SetResources.
            if (text != null)
                label.Text = text;

            if (bold)
                label.FontAttributes = FontAttributes.Bold;

            return label;
        }

        /// <summary>
        /// Power icons start hidden. SetResources later shows four of the eight.
        /// </summary>
        private static Image CreatePowerIcon(string source)
        {
            return new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Source = source,
                HeightRequest = 30,
                IsVisible = false
            };
        }

        private static Label CreateOptionLabel(string text, Color backgroundColor, Color textColor)
        {
            // The negative margin lets the label reach past the padding of its surrounding Frame.
            return new Label
            {
                Text = text,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(-20),
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                BackgroundColor = backgroundColor,
                TextColor = textColor
            };
        }

        /// <summary>
        /// Every option button sits in column 1, between two 20-unit gutter columns. The row
        /// argument places it, and buttons given the same row overlap there.
        /// </summary>
        private static Frame CreateOptionButton(int row, Color color, Label label, EventHandler tapped)
        {
            var frame = new Frame
            {
                BackgroundColor = color,
                CornerRadius = 16,
                Content = label
            };
            Grid.SetRow(frame, row);
            Grid.SetColumn(frame, 1);
            AddTapHandler(frame, tapped);
            return frame;
        }

        /// <summary>
        /// Builds a rounded, fixed-height button that runs the given handler when tapped.
        /// </summary>
        private static Frame CreatePopupButton(string text, EventHandler tapped)
        {
            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = text,
                Margin = new Thickness(10, 0, 10, 0),
                FontAttributes = FontAttributes.Bold,
                FontSize = 15,
                BackgroundColor = Color.FromRgba(135, 195, 164, 0),
                TextColor = Color.White
            };

            var frame = new Frame
            {
                BackgroundColor = Color.FromRgb(135, 195, 164),
                CornerRadius = 15,
                HeightRequest = 30,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0),
                Content = label
            };
            AddTapHandler(frame, tapped);
            return frame;
        }

        #endregion
    }
}
