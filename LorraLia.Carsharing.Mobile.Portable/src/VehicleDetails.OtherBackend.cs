// Not built (<Compile Remove> in the csproj): a version of VehicleDetails written for another backend (repositories, another API client, page models); nothing here creates it and its members clash with the built page.
using Scooter.Repo.Converters;
using Scooter.Repo.Repositories;
using Scooter.Repo.Repositories.Contracts;
using LorraLia.Carsharing.Mobile.Portable.Helpers;
using System;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using Mapsui;
using Mapsui.Geometries;
using System.Linq.Expressions;
using Xamarin.Auth;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using LorraLia.Carsharing.Mobile.Portable;
using Scooter.Repo.Repositories.Implementations;
using System.Timers;

namespace LorraLia.Carsharing.Mobile.Portable
{
    public partial class VehicleDetails : ContentPage
    {

        #region | Private Fields |  

        /// <summary>
        /// Account repository from the constructor, passed unchanged to each page and page model
        /// this page builds. It is kept only when a token is present.
        /// </summary>
        private IAccountRepo accountRepository;
        /// <summary>
        /// Read repository, always paired with accountRepository when a page or page model is built
        /// here.
        /// </summary>
        private IPublicAppRepo publicRepo;
        /// <summary>
        /// Map size ratio for the current platform, taken from the converter in the constructor, or
        /// 1.15 when the converter returns null.
        /// </summary>
        private double mapRatio;

        #endregion

        /// <summary>
        /// The refresh timer. The constructor creates it without starting it, and OnCallRunVehicle
        /// replaces it with a started one. Each path that stops it also disposes it and sets it to
        /// null, so code that touches it checks for null first.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Whether the slide-menu buttons are shifted down. OnSlideMenu toggles it, and it starts
        /// false.
        /// </summary>
        bool buttonsVisible;
        #region |  Constructors |

        /// <summary>
        /// Custom Constructor
        /// </summary>
        /// <param name="publicRepo">اRepository to read from server</param>
        /// <param name="accountRepo">Repository for manage user accounts</param>
        public VehicleDetails(IPublicAppRepo publicRepo, IAccountRepo accountRepo)
        {
            // Must run before anything else because it creates the XAML-named elements, such as
            // VehicleDetailsLayoutSize, that are used below.
            InitializeComponent();

            //Check if there is an active user, if not redirect user to Log-In page
            if (!App.CurrentToken.Equals("None"))
            {
                // The slide menu starts closed, which matches the TranslationY 0 state in
                // OnSlideMenu.
                buttonsVisible = false;
                this.publicRepo = publicRepo;
                this.accountRepository = accountRepo;
                // The page has no navigation bar. Leaving goes through the menu button or pushed
                // pages, and OnBackButtonPressed swallows the hardware back press.
                NavigationPage.SetHasNavigationBar(this, false);


                // Check the aspect ratio based on iOS or Android

                var value = Scooter.Repo.Converters.GetRelativeSizeConverter.GetVehicleMapSizeRatio().ConvertFromInvariantString(DeviceInfo.Platform);

                // The converter maps the platform string to a ratio. A null result means it had no
                // value, so the default is used.
                if (value != null)
                    mapRatio = (double)value;
                else
                    mapRatio = 1.15;

                //Set the layout size of vehicle details
                VehicleDetailsLayoutSize.Height = new GridLength((App.ScreenHeight / 2), GridUnitType.Absolute);


                // 30 * 1000 ms is 30 seconds. A timer built with an interval starts disabled, so
                // this one does not fire unless something starts it.
                timer = new Timer(30 * 1000);

                // Elapsed is raised on a thread-pool thread, so timer_Elapsed moves its work to
                // the main thread.
                timer.Elapsed += timer_Elapsed;
            }
            else
                Application.Current.MainPage = new NavigationPage(new LogIn(publicRepo, accountRepo));
        }
        #endregion

        /// <summary>
        /// This timer fires once, on a pool thread, so its work runs on the main thread. It is
        /// stopped, disposed and cleared before the refresh so that a later rental start can
        /// create a fresh one.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer field and the page controls are touched only inside this main-thread
            // delegate. That keeps the null check in order with the menu and back-press handlers,
            // which also clear the field.
            Device.BeginInvokeOnMainThread(delegate ()
            {
                // A back press or menu tap may have cleared the timer already.
                if (timer == null)
                    return;
                timer.Stop();
                timer.Dispose();
                timer = null;
                // The returned task is not awaited, so the delegate ends as soon as the reload has
                // started.
                GetVehicleDetails();
            });
        }


        #region | Background Tasks |

        /// <summary>
        /// Get the current vehicle details
        /// </summary>
        private async Task GetVehicleDetails()
        {

            //Get user boarding successful
            var boarding = await CheckBoarding(App.CurrentVehicle);

            // The layout is hidden here and made visible again at the end, whether or not the
            // server returned data.
            VehicleDetailsLayout.IsVisible = false;

            // A null result from CheckBoarding counts as a failed server call: the user gets an
            // alert and the page is popped.
            if (boarding != null)
            {
                // Maps the activity string to ChangeOptionButton flags, in the order available,
                // rented, reserved, unavailable. An activity not listed leaves the buttons as they
                // were. Each call is awaited, so its main-thread posts are queued before any later
                // ones.
                switch (boarding.Activity)
                {
                    case "rented": await ChangeOptionButton(false, true, false, false); break;
                    case "reserved": await ChangeOptionButton(false, false, true, false); break;
                    case "available":
                        {
                            // An available vehicle whose reservation limit is exceeded gets every
                            // flag false, so Run, Reserve and Cancel end up disabled. Otherwise
                            // the vehicle is offered for rent and reservation.
                            if (boarding.ReservationExceeded)
                                await ChangeOptionButton(false, false, false, false);
                            else
                                await ChangeOptionButton(true, false, false, false);
                            break;
                        }
                    case "unavailable": await ChangeOptionButton(false, false, false, true); break;
                    case "off": await ChangeOptionButton(false, false, false, true); break;
                    case "serviced": await ChangeOptionButton(false, false, false, false); break;
                    case "repair": await ChangeOptionButton(false, false, false, false); break;
                }

                // This runs after the switch, so an available vehicle with ReservationCloseTo is
                // set up as reserved instead: Cancel on, Reserve and Run off. Its posts are queued
                // after those of the first call, so they take effect last.
                if(boarding.Activity.Equals("available") && boarding.ReservationCloseTo)
                    await ChangeOptionButton(false, false, true, false);

                //Check the state of vehicle online or offline
                if (boarding.IsOnline)
                {
                    // Both branches write the same caption and differ only in colour and value
                    // text.
                    LabelState.Text = "Stan:";
                    LabelState.TextColor = Color.Green;
                    LabelStateValue.Text = "online";
                    LabelStateValue.TextColor = Color.Green;

                }
                else
                {
                    LabelState.Text = "Stan:";
                    LabelState.TextColor = Color.Red;
                    LabelStateValue.Text = "offline";
                    LabelStateValue.TextColor = Color.Red;
                }


                //Set the Range of vehicle
                double tmpYears = (boarding.Range / 30000);
                // Splits Range into years, months and days, counting 30000 as one year, 12 months
                // a year and 30 days a month. The fractional year times 12 gives months, and the
                // fractional month times 30 gives days. For example, Range 60000 gives 2 years, 0
                // months and 0 days, which becomes "2 lat".
                double tmpMonths = ((tmpYears - Math.Floor(tmpYears)) * 12);
                // Years are floored only after their fraction has been turned into months.
                tmpYears = Math.Floor(tmpYears);
                // The days come from the part of a month left before tmpMonths is floored.
                double tmpDays = Math.Floor(((tmpMonths - Math.Floor(tmpMonths)) * 30));
                tmpMonths = Math.Floor(tmpMonths);
                // Built up part by part. A non-empty value tells each later part to join with " i
                // ".
                string tmpTime = "";
                int singleValue = 0;

                // Years are written only when at least one whole year is present.
                if (tmpYears > 0)
                {
                    if (tmpYears > 1)
                        tmpTime = ((int)tmpYears).ToString() + " lat";
                    else
                    {
                        // Reached only when tmpYears is exactly 1, so singleValue is 1 and the
                        // singular " rok" is used. Range 30000 gives "1 rok".
                        singleValue = int.Parse(((int)tmpYears).ToString());

                        if (singleValue > 4)
                        {
                            tmpTime = ((int)tmpYears).ToString() + " lat";
                        }
                        else
                        {
                            tmpTime = ((int)tmpYears).ToString() + " rok";
                        }
                    }
                }
                // Months follow any years. The form "mie." is used after a year part and "mies."
                // when months come first.
                if (tmpMonths > 0)
                {

                    if (tmpTime.Length != 0)
                    {
                        if (tmpMonths > 1)
                            tmpTime = tmpTime + " i " + ((int)tmpMonths).ToString() + " mie.";
                        else
                            tmpTime = tmpTime + " i " + ((int)tmpMonths).ToString() + " mie.";
                    }
                    else
                        if (tmpMonths > 1)
                            tmpTime = ((int)tmpMonths).ToString() + " mies.";
                        else
                            tmpTime = ((int)tmpMonths).ToString() + " mies.";
                }
                // Days are added when there are any, and also when years, months and days are all
                // zero, so a zero range still gets text. Range 0 yields "0 dzień".
                if ((tmpDays > 0) || (tmpYears == 0 && tmpMonths == 0 && tmpDays == 0))
                {
                    if (tmpTime.Length != 0)
                    {
                        if (tmpDays > 1)
                            tmpTime = tmpTime + " i " + ((int)tmpDays).ToString() + " dni";
                        else
                            tmpTime = tmpTime + " i " + ((int)tmpDays).ToString() + " dzień";
                    }
                    else
                        if (tmpDays > 1)
                            tmpTime = ((int)tmpDays).ToString() + " dni";
                        else
                            tmpTime = ((int)tmpDays).ToString() + " dzień";
                }

                // The cut-off is the same 30000 used as one year above: under a year the range
                // shows red, from a year up it shows green.
                if (boarding.Range < 30000)
                {
                    LabelRange.Text = "Zasięg:";
                    LabelRange.TextColor = Color.Red;
                    LabelRangeValue.Text = tmpTime;
                    LabelRangeValue.TextColor = Color.Red;

                }
                else
                {
                    LabelRange.Text = "Zasięg:";
                    LabelRange.TextColor = Color.Green;
                    LabelRangeValue.Text = tmpTime;
                    LabelRangeValue.TextColor = Color.Green;
                }


                //Set the icon visibility of power level

                if (boarding.BatteryLevel > 80)
                {
                    // Above 80, all four filled icons are shown and their g-suffixed counterparts
                    // hidden. Only this branch assigns Source; the other branches change
                    // visibility only.
                    ImageSource imgSource = "PowerIcon.png";
                    this.PowerIcon1.Source = imgSource;
                    this.PowerIcon1.IsVisible = true;
                    this.PowerIcon2.Source = imgSource;
                    this.PowerIcon2.IsVisible = true;
                    this.PowerIcon3.Source = imgSource;
                    this.PowerIcon3.IsVisible = true;
                    this.PowerIcon4.Source = imgSource;
                    this.PowerIcon4.IsVisible = true;

                    this.PowerIcon1g.IsVisible = false;
                    this.PowerIcon2g.IsVisible = false;
                    this.PowerIcon3g.IsVisible = false;
                    this.PowerIcon4g.IsVisible = false;

                }
                else if (boarding.BatteryLevel > 60 && boarding.BatteryLevel <= 80)//4
                {
                    // Above 60 up to 80: icons 1 to 3 are filled, and icon 4 is replaced by
                    // PowerIcon4g.
                    this.PowerIcon1.IsVisible = true;
                    this.PowerIcon2.IsVisible = true;
                    this.PowerIcon3.IsVisible = true;

                    this.PowerIcon4.IsVisible = false;
                    this.PowerIcon1g.IsVisible = false;
                    this.PowerIcon2g.IsVisible = false;
                    this.PowerIcon3g.IsVisible = false;
                    this.PowerIcon4g.IsVisible = true;
                }
                else if (boarding.BatteryLevel > 40 && boarding.BatteryLevel <= 60)//3
                {
                    // Above 40 up to 60: icons 1 and 2 are filled, and icons 3 and 4 show their g
                    // counterparts.
                    this.PowerIcon1.IsVisible = true;
                    this.PowerIcon2.IsVisible = true;
                    this.PowerIcon4.IsVisible = false;
                    this.PowerIcon1g.IsVisible = false;
                    this.PowerIcon2g.IsVisible = false;
                    this.PowerIcon4g.IsVisible = true;

                    this.PowerIcon3.IsVisible = false;
                    this.PowerIcon3g.IsVisible = true;
                }
                else if (boarding.BatteryLevel > 20 && boarding.BatteryLevel <= 40) //2
                {
                    // Above 20 up to 40: icon 1 is filled, and icons 2 to 4 show their g
                    // counterparts.
                    this.PowerIcon1.IsVisible = true;
                    this.PowerIcon4.IsVisible = false;
                    this.PowerIcon1g.IsVisible = false;
                    this.PowerIcon4g.IsVisible = true;

                    this.PowerIcon2.IsVisible = false;
                    this.PowerIcon3.IsVisible = false;
                    this.PowerIcon2g.IsVisible = true;
                    this.PowerIcon3g.IsVisible = true;

                }
                else if (boarding.BatteryLevel > 10 && boarding.BatteryLevel <= 20) //1
                {
                    // Above 10 up to 20: PowerIcon1 and PowerIcon1g are both hidden, and icons 2
                    // to 4 show their g counterparts.
                    this.PowerIcon4.IsVisible = false;
                    this.PowerIcon4g.IsVisible = true;

                    this.PowerIcon2.IsVisible = false;
                    this.PowerIcon3.IsVisible = false;
                    this.PowerIcon1.IsVisible = false;
                    this.PowerIcon1g.IsVisible = false;
                    this.PowerIcon2g.IsVisible = true;
                    this.PowerIcon3g.IsVisible = true;
                }
                else //0
                {
                    // Any level of 10 or below, including negative values, shows all four g
                    // counterparts.
                    this.PowerIcon1.IsVisible = false;
                    this.PowerIcon2.IsVisible = false;
                    this.PowerIcon3.IsVisible = false;
                    this.PowerIcon4.IsVisible = false;
                    this.PowerIcon1g.IsVisible = true;
                    this.PowerIcon2g.IsVisible = true;
                    this.PowerIcon3g.IsVisible = true;
                    this.PowerIcon4g.IsVisible = true;
                }

                // The registration label shows the app-wide vehicle id that the request used, not
                // a value from the response.
                this.LabelRegistrationValue.Text = App.CurrentVehicle;
                this.LabelSideNumberValue.Text = boarding.Mark;
                // ReservationEnds is nullable; when it is null, the previous label text stays. The
                // format prints local hour:minute, then a literal slash, escaped so it is not read
                // as the culture's date separator, then day.month.year.
                if(boarding.ReservationEnds != null)
                {
                    var dataString = boarding.ReservationEnds.Value.ToLocalTime().ToString("HH:mm"+@"\/"+"dd.MM.yyyy");
                    LabelReservationToValue.Text = dataString.ToString();
                }


            }
            else
            {
                // The alert is awaited before the pop. The method then still continues to show the
                // layout and stop the spinner.
                await DisplayAlert("ERROR", "Błąd w połączeniu z serverem", "Ok");
                Navigation.PopAsync();
            }

            // Runs on both branches. Only IsRunning is cleared here; callers hide the overlay
            // themselves.
            VehicleDetailsLayout.IsVisible = true;
            LoadingScreen.IsRunning = false;
        }
        #endregion


        #region | CallBack Methods |

        /// <summary>
        /// Redirect to main page
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event parameters</param>
        void OnCallBackToMenu(object sender, EventArgs e)
        {
            // Stops and drops any pending refresh before the page is replaced, so it cannot fire
            // afterwards.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            // Replaces the whole navigation root rather than popping. The new dashboard gets a
            // model built from this page's repositories.
            Application.Current.MainPage = new TabbedMain(this.publicRepo, this.accountRepository) { BindingContext = new DashboardPageModel(publicRepo, accountRepository) };
        }
        #endregion




        /// <summary>
        /// Redirect to boarding submit
        /// </summary>
        /// <param name="sender">Event object</param>
        /// <param name="e">Event parameters</param>
        async void OnCallRunVehicle(object sender, EventArgs e)
        {
            // The tap is ignored while Run is disabled. ChangeOptionButton sets that from the
            // vehicle state and unlock status.
            if (ButtonRunVehicle.IsEnabled)
            {
                // A null result from StartRent means nothing further happens.
                var resp = await StartRent(SlideMenu);

                if (resp != null)
                {
                    Device.BeginInvokeOnMainThread(delegate ()
                    {
                        LoadingScreen.IsVisible = true;
                        LoadingScreen.IsRunning = true;
                        LabelInfoMessage.Text = "Trwa otwieranie pojazdu";

                        Popup.IsVisible = true;
                    });

                    // Only a true result starts the refresh timer and changes the popup text.
                    bool updated = await SendOpenAsync(SlideMenu);

                    if (updated)
                    {
                        // A new 30-second timer is created and started. When it elapses,
                        // timer_Elapsed disposes it and reloads the details, so the page picks up
                        // the rented state.
                        timer = new Timer(30 * 1000);

                        timer.Elapsed += timer_Elapsed;

                        timer.Start();
                        Device.BeginInvokeOnMainThread(async delegate ()
                        {
                            LoadingScreen.IsVisible = false;
                            LoadingScreen.IsRunning = false;
                            LayoutInfoNormal.IsVisible = false;
                            LayoutInfoError.IsVisible = true;
                            // The popup text depends on the operator in the rent response. One
                            // fixed operator name gets a key-box instruction in the header; any
                            // other operator gets parking instructions in the message and an empty
                            // header.
                            if (resp.Data.Operator.Contains("Gogoro"))
                            {
                                labelHeaderInfoError.Text = "Podaj swoją lokalizację instruktorowi w celu uzyskania instrukcji otwarcia skrzynki na kluczyki.";
                            }
                            else
                            {
                                LabelInfoMessage.Text = "Pojazd został poprawnie otwarty.\n\nNie przenoś w inne miejsca dopóki nie zakończysz wypożyczenia.\n\nAby zakończyć wypożyczenie użyj przycisku \"PAUZA\", odczekaj na komunikat potwierdzający, że skuter jest zaparkowany i zablokowany, a następnie wybierz \"ZAKOŃCZ\".";
                                labelHeaderInfoError.Text = "";
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Open the navigation map for the current vehicle
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        async void OnCallNavigate(object sender, EventArgs e)
        {
            if (ButtonNavigate.IsEnabled)
            {
                // The "navigate" touch key is set on first entry, and a key that is already set
                // makes the handler return. This stops a second tap from pushing a second map
                // page.
                if (Touched.GetVTouched("navigate") == 0)
                    Touched.SetVTouched("navigate", 1);
                else
                    return;

                // All eight action buttons are disabled before the map page is pushed.
                ButtonNavigate.IsEnabled = false;
                ButtonRefresh.IsEnabled = false;
                ButtonParkVehicle.IsEnabled = false;
                ButtonReserve.IsEnabled = false;
                ButtonCancel.IsEnabled = false;
                ButtonBugReport.IsEnabled = false;
                ButtonRunVehicle.IsEnabled = false;
                ButtonCancelRunning.IsEnabled = false;

                // Records the navigate operation in app-wide state before the map page and its
                // model are built.
                App.CurrentOperation = VehicleOperation.Navigate;
                var navPage = new MapPage(this.publicRepo, this.accountRepository);

                // The page model receives the page itself as well as both repositories.
                navPage.BindingContext = new MapPageModel(this.publicRepo, this.accountRepository, navPage);


                Device.BeginInvokeOnMainThread(async delegate ()
                {
                    LoadingScreen.IsVisible = true;
                    LoadingScreen.IsRunning = true;
                    // The overlay covers the time PushAsync takes and is hidden once the push
                    // completes.
                    await Navigation.PushAsync(navPage);
                    LoadingScreen.IsRunning = false;
                    LoadingScreen.IsVisible = false;
                });
            }
        }
        /// <summary>
        /// Refresh the current Vehicle
        /// </summary>
        /// <param name="sender">Sender Event</param>
        /// <param name="e">Event parameters</param>
        async void OnCallRefresh(object sender, EventArgs e)
        {
            // Two guards: the button must be enabled, and the shared lock App.BottonLimitTimelock,
            // in Unix seconds, must have passed. The comparison is strict, so a lock of 1000 + 30
            // = 1030 still blocks a tap at 1030 and lets one through at 1031.
            if (ButtonRefresh.IsEnabled && DateTimeOffset.Now.ToUnixTimeSeconds() > App.BottonLimitTimelock)
            {
                if (Touched.GetVTouched("refresh") == 0)
                    Touched.SetVTouched("refresh", 1);
                else
                    return;

                // Moves the shared lock 30 seconds ahead. Reserve, Cancel and CancelRunning check
                // the same field, so a refresh holds them off as well.
                App.BottonLimitTimelock = DateTimeOffset.Now.ToUnixTimeSeconds() + 30;

                ButtonRefresh.IsEnabled = false;
                // A refresh is not a vehicle operation, so the app-wide operation is reset to
                // Undefined.
                App.CurrentOperation = VehicleOperation.Undefined;
                // Go to Downloading Screen
                Device.BeginInvokeOnMainThread(delegate ()
                {
                    LoadingScreen.IsVisible = true;
                    LoadingScreen.IsRunning = true;
                });
                // Make Api call to refresh the current vehicle show in the details screen
                await GetVehicleDetails();
                // Go back to Vehicle Details Screen
                Device.BeginInvokeOnMainThread(delegate ()
                {
                    LoadingScreen.IsVisible = false;
                    LoadingScreen.IsRunning = false;
                    ButtonRefresh.IsEnabled = true;
                });

                // The touch keys are cleared only after the reload, so taps made during it are
                // dropped by the key check.
                Touched.ClearTouched();
            }

        }

        /// <summary>
        /// Report an issue to JalveVia Team
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event parameters</param>
        void OnCallBug(object sender, EventArgs e)
        {
            if (ButtonBugReport.IsEnabled)
            {
                // Same button and touch-key guard as navigation, using the key "bug". No time lock
                // applies here.
                if (Touched.GetVTouched("bug") == 0)
                    Touched.SetVTouched("bug", 1);
                else
                    return;

                // Marks the report operation app-wide, then builds the report page, whose model
                // also receives the page.
                App.CurrentOperation = VehicleOperation.Report;
                var bugPage = new BugReport(this.publicRepo, this.accountRepository);

                bugPage.BindingContext = new BugReportPageModel(this.publicRepo, this.accountRepository, bugPage);

                Device.BeginInvokeOnMainThread(async delegate ()
                {
                    LoadingScreen.IsVisible = true;
                    LoadingScreen.IsRunning = true;
                    await Navigation.PushAsync(bugPage);
                    LoadingScreen.IsRunning = false;
                    LoadingScreen.IsVisible = false;
                });
            }
        }

      /// <summary>
      /// Reserves the current vehicle at the phone's position and reloads the details. The shared
      /// time lock is checked before the button.
      /// </summary>
      async void OnCallReserve(object sender, EventArgs e)
        {
            if (DateTimeOffset.Now.ToUnixTimeSeconds() > App.BottonLimitTimelock && ButtonReserve.IsEnabled)
            {

                if (Touched.GetVTouched("reserve") == 0)
                    Touched.SetVTouched("reserve", 1);
                else
                    return;

                // Sets the shared 30-second lock.
                App.BottonLimitTimelock = DateTimeOffset.Now.ToUnixTimeSeconds() + 30;

                // Six buttons are disabled while the request runs; Navigate and Cancel are left as
                // they were.
                ButtonReserve.IsEnabled = false;
                ButtonRefresh.IsEnabled = false;
                ButtonParkVehicle.IsEnabled = false;
                ButtonBugReport.IsEnabled = false;
                ButtonRunVehicle.IsEnabled = false;
                ButtonCancelRunning.IsEnabled = false;

                Device.BeginInvokeOnMainThread(delegate()
                {
                    LoadingScreen.IsVisible = true;
                    LoadingScreen.IsRunning = true;
                });

                // The position is read synchronously, and its coordinates go with the reservation
                // request.
                GpsLocation current =  GetCurrentGpsPosition();

                VehicleReservationResponseModel reservation = await apiCall.VehicleReservation(App.CurrentVehicle, current.Latitude, current.Longitude);

                // The reservation end is stored only when the response exists and Success is true;
                // otherwise App.CurrentReservationEnds keeps its previous value.
                if(reservation!=null)
                    if(reservation.Success == true)
                            App.CurrentReservationEnds = reservation.ReservationEnds;
                      
                              

                // The overlay is hidden before the reload, not after it.
                Device.BeginInvokeOnMainThread(delegate()
                {
                    LoadingScreen.IsVisible = false;
                    LoadingScreen.IsRunning = false;                  
                });

                await GetVehicleDetails();

                // These posts are queued after those made during the reload, so all six buttons
                // end up enabled, whatever ChangeOptionButton set for them.
                Device.BeginInvokeOnMainThread(delegate()
                {
                    ButtonReserve.IsEnabled = true;
                    ButtonRefresh.IsEnabled = true;
                    ButtonParkVehicle.IsEnabled = true;
                    ButtonBugReport.IsEnabled = true;
                    ButtonRunVehicle.IsEnabled = true;
                    ButtonCancelRunning.IsEnabled = true;
                });

                // Clears the touch keys once the whole reserve cycle has finished.
                Touched.ClearTouched();
            }
        }

        /// <summary>
        /// Check if the vehicle is reserved and cancel reservation
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        async void OnCallCancel(object sender, EventArgs e)
        {
            // Cancels the reservation of the current vehicle under the same button, time-lock and
            // touch-key guards.
            if (ButtonCancel.IsEnabled && DateTimeOffset.Now.ToUnixTimeSeconds() > App.BottonLimitTimelock)
            {
                if (Touched.GetVTouched("cancel") == 0)
                    Touched.SetVTouched("cancel", 1);
                else
                    return;

                App.BottonLimitTimelock = DateTimeOffset.Now.ToUnixTimeSeconds() + 30;

                // Only the Cancel button is disabled during this request.
                ButtonCancel.IsEnabled = false;

                Device.BeginInvokeOnMainThread(delegate()
                {
                    LoadingScreen.IsVisible = true;
                    LoadingScreen.IsRunning = true;
                });

                // The stored reservation end is reset to 0 before the request, and the response is
                // not read. The reload afterwards shows the server's state.
                App.CurrentReservationEnds = 0;

                VehicleReservationCancelResponseModel cancel = await apiCall.VehicleReservationCancel(App.CurrentVehicle);

                Device.BeginInvokeOnMainThread(delegate()
                {
                    LoadingScreen.IsVisible = false;
                    LoadingScreen.IsRunning = false;
                });

                await GetVehicleDetails();

                Device.BeginInvokeOnMainThread(delegate()
                {
                    // Posted after the reload, so Cancel ends up enabled whatever
                    // ChangeOptionButton set for it.
                    ButtonCancel.IsEnabled = true;
                });

                Touched.ClearTouched();
            }
        }

        /// <summary>
        /// Vehicle Board Submit for Park
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameters</param>
        async void OnCallParkVehicle(object sender, EventArgs e)
        {
                // Ends the rent with a park submit. This handler does not check the shared time
                // lock, but it does set it.
                if (ButtonParkVehicle.IsEnabled)
                {

                    // The slide menu is hidden before the touch-key check, so a repeated tap still
                    // hides it.
                    SlideMenu.IsVisible = false;
                    SlideMenu.IsEnabled = false;

                    if (Touched.GetVTouched("parkvehicle") == 0)
                        Touched.SetVTouched("parkvehicle", 1);
                    else
                        return;

                    App.BottonLimitTimelock = DateTimeOffset.Now.ToUnixTimeSeconds() + 30;

                    // On success these six buttons stay disabled while the popup shows the
                    // confirmation. On failure, ShowRequestFailed reloads the details, which sets
                    // them again.
                    ButtonReserve.IsEnabled = false;
                    ButtonRefresh.IsEnabled = false;
                    ButtonParkVehicle.IsEnabled = false;
                    ButtonBugReport.IsEnabled = false;
                    ButtonRunVehicle.IsEnabled = false;
                    ButtonCancelRunning.IsEnabled = false;
                    
                    Device.BeginInvokeOnMainThread(delegate ()
                    {
                        LoadingScreen.IsVisible = true;
                        LoadingScreen.IsRunning = true;
                        LabelInfoMessage.Text = "Trwa zakończenie wypożyczenia";
                        Popup.IsVisible = true;
                    });

                    // The position is read synchronously for the park submit.
                    GpsLocation current = GetCurrentGpsPosition();

                    // Sends the shutdown power value, a fixed description, the coordinates and 0.
                    VehicleBoardingSubmitResponseModel submit = await apiCall.VehicleBoardingParking(App.CurrentVehicle, (int)BoardingPower.Shutdow, "Vehicle exact parking",
                                                                                          current.Latitude, current.Longitude, 0);
                    if (submit != null && submit.Success == true)
                    {
                        Device.BeginInvokeOnMainThread(delegate()
                        {
                            LoadingScreen.IsRunning = false;
                            LoadingScreen.IsVisible = false;
                            LayoutInfoNormal.IsVisible = false;
                            LayoutInfoError.IsVisible = true;
                            labelHeaderInfoError.Text = "Za chwilę dostaniesz maila potwierdzającego otwarcie/parkowanie pojazdu.\n\n" +
                                                        "Przypomnienie - pojazd należy zamknąć i zaparkować przy pomocy pilota. Po zaparkowaniu kontroler natychmiast wyśle stosowne pismo.\n\n" +
                                                        "Pamiętaj o używaniu kasku!";
                        });
                    }
                    else
                        await ShowRequestFailed("Nie udało się zaparkować pojazdu");
                }
                else
                {
                    // Reached when the park button is disabled; only the overlay is hidden.
                    LoadingScreen.IsVisible = false;
                    LoadingScreen.IsRunning = false;
                }

                // Runs after either branch, but not after the early return from the touch-key
                // check.
                Touched.ClearTouched();
        }

        /// <summary>
        /// Submit parking and end rent
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event parameters</param>
        async void OnCallCancelRunning(object sender, EventArgs e)
        {
            // Ends the rent the same way as OnCallParkVehicle, but checks the button and the
            // shared time lock first.
            if (ButtonCancelRunning.IsEnabled && DateTimeOffset.Now.ToUnixTimeSeconds() > App.BottonLimitTimelock)
            {

                SlideMenu.IsVisible = false;

                if (Touched.GetVTouched("cancelrunning") == 0)
                    Touched.SetVTouched("cancelrunning", 1);
                else
                    return;

                App.BottonLimitTimelock = DateTimeOffset.Now.ToUnixTimeSeconds() + 30;

                // Seven buttons are disabled: every action button except Cancel.
                ButtonCancelRunning.IsEnabled = false;
                ButtonRunVehicle.IsEnabled = false;
                ButtonParkVehicle.IsEnabled = false;
                ButtonNavigate.IsEnabled = false;
                ButtonBugReport.IsEnabled = false;
                ButtonReserve.IsEnabled = false;
                ButtonRefresh.IsEnabled = false;

                Device.BeginInvokeOnMainThread(delegate()
                {
                    LabelInfoMessage.Text = "Trwa zakończenie wypożyczenia";
                    LoadingScreen.IsVisible = true;
                    LoadingScreen.IsRunning = true;
                    Popup.IsVisible = true;
                });

                GpsLocation current = GetCurrentGpsPosition();

                // The same request as parking: shutdown power value, fixed description,
                // coordinates and 0.
                VehicleBoardingSubmitResponseModel submitRet = await apiCall.VehicleBoardingParking(App.CurrentVehicle, (int)BoardingPower.Shutdow, "Vehicle exact parking",
                                                                                            current.Latitude, current.Longitude, 0);

                // The confirmation text is shown only when the response exists and reports
                // Success. Otherwise the user is told and the buttons are set again.
                if (submitRet != null && submitRet.Success == true)
                {
                    Device.BeginInvokeOnMainThread(delegate()
                    {
                        LoadingScreen.IsRunning = false;
                        LoadingScreen.IsVisible = false;
                        LayoutInfoNormal.IsVisible = false;
                        LayoutInfoError.IsVisible = true;
                        labelHeaderInfoError.Text = "Za chwilę dostaniesz maila potwierdzającego zakończenie wypożyczenia.\n\nPamiętaj o poprawnym zamknięciu pojazdu oraz używaniu kasku.\n\n" +
                                                    "Dziękujemy za skorzystanie z usług JalveVia i zapraszamy do ponownego wypożyczenia.";
                    });
                }
                else
                    await ShowRequestFailed("Nie udało się zakończyć wypożyczenia");
                
                // Cleared after success, or after ShowRequestFailed has finished its reload.
                Touched.ClearTouched();
            }

        }
        /// <summary>
        /// Takes down the overlay and popup of a refused or failed request, tells the user, and
        /// reloads the details so the option buttons match the vehicle again.
        /// </summary>
        private async Task ShowRequestFailed(string message)
        {
            // The overlay and popup are taken down before the alert is shown.
            LoadingScreen.IsRunning = false;
            LoadingScreen.IsVisible = false;
            Popup.IsVisible = false;
            await DisplayAlert("ERROR", message, "Ok");
            // DisplayAlert is awaited, so the reload starts only after the user dismisses the
            // alert.
            await GetVehicleDetails();
        }

        private void ShowOrHidePopUp(StackLayout layout)
        {
            // Visibility and IsEnabled are flipped together, so the layout is either shown and
            // enabled or hidden and disabled.
            if (layout.IsVisible)
            {
                layout.IsVisible = false;
                layout.IsEnabled = false;
            }
            else
            {
                layout.IsVisible = true;
                layout.IsEnabled = true;
            }
        }
        void OnSlideMenu(object sender, EventArgs e)
        {
            // Closing moves the five buttons back to TranslationY 0; opening moves them 40 units
            // down. Either way, ChangeButtons receives App.CurrentActivity first.
            if (buttonsVisible)
            {
                buttonsVisible = false;

                var activity = App.CurrentActivity;

                ChangeButtons(activity);

                ButtonParkVehicle.TranslationY = 0;
                ButtonCancelRunning.TranslationY = 0;
                ButtonRunVehicle.TranslationY = 0;
                ButtonReserve.TranslationY = 0;
                ButtonCancel.TranslationY = 0;
            }
            else
            {
                buttonsVisible = true;
                var activity = App.CurrentActivity;

                ChangeButtons(activity);

                ButtonParkVehicle.TranslationY = 40;
                ButtonCancelRunning.TranslationY = 40;
                ButtonRunVehicle.TranslationY = 40;
                ButtonReserve.TranslationY = 40;
                ButtonCancel.TranslationY = 40;

            }
        }

        void HidePopup(object sender, EventArgs e)
        {
            // Hides whichever view raised the event. The cast throws InvalidCastException if the
            // sender is not a View.
            View ElemntenNew = (View)sender;

            ElemntenNew.IsVisible = false;
        }

        #region | Custom Methodes |

        /// <summary>
        /// Returning true marks the back press as handled, so the page stays, but a pending refresh
        /// timer is still stopped and dropped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }

            // Do nothing
            return true;
        }

        /// <summary>
        /// Change the option button visibility
        /// </summary>
        /// <param name="bAvailable">Available button visibility</param>
        /// <param name="bRented">Rented button visibility</param>
        /// <param name="bReserved">Reserved button visibility</param>
        /// <param name="bUnavailable">Unavailable button visibility</param>
        private async Task ChangeOptionButton(bool bAvailable, bool bRented, bool bReserved, bool bUnavailable)
        {
            // Each control change in this method is posted to the main thread and runs in posting
            // order. For a rented vehicle, Park, CancelRunning, the instructions and the slide
            // menu are enabled, though the menu is not made visible here. Otherwise the slide menu
            // is hidden and disabled.
            if(bRented)
            {
                Device.BeginInvokeOnMainThread(delegate ()
                {
                    this.ButtonParkVehicle.IsEnabled = true;
                    this.LayoutInstruction.IsVisible = true;
                    this.ButtonCancelRunning.IsEnabled = true;
                    this.SlideMenu.IsEnabled = true;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(delegate ()
                {
                    this.SlideMenu.IsVisible = false;
                    this.SlideMenu.IsEnabled = false;
                });
               
            }
         
            // Refresh, Navigate and Bug are enabled, and the unlock status is read, for a rented
            // vehicle or for an available one while the app-wide state is "notRented". In any
            // other case, Run, Park, Navigate, Bug and Refresh are disabled.
            if ((bAvailable && App.CurrentState.Equals("notRented")) || bRented)
            {
                Device.BeginInvokeOnMainThread(delegate ()
                {
                    this.ButtonRefresh.IsEnabled = true;
                });

                var boarding = await GetUnlockStatus(App.CurrentVehicle);

                // For an available vehicle, Run follows HousingUnlock; for a rented one, Run is
                // always enabled.
                if (bAvailable)
                {
                    if(boarding.HousingUnlock)
                        Device.BeginInvokeOnMainThread(delegate ()
                        {
                            this.ButtonRunVehicle.IsEnabled = true;
                        });
                    else
                        Device.BeginInvokeOnMainThread(delegate ()
                        {
                            this.ButtonRunVehicle.IsEnabled = false;
                        });
                }
                else
                    Device.BeginInvokeOnMainThread(delegate ()
                    {
                        this.ButtonRunVehicle.IsEnabled = true;
                    });

                Device.BeginInvokeOnMainThread(delegate ()
                {

                    this.ButtonNavigate.IsEnabled = true;
                    this.ButtonBugReport.IsEnabled = true;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(delegate ()
                {
                    this.ButtonRunVehicle.IsEnabled = false;
                    this.ButtonParkVehicle.IsEnabled = false;
                    this.ButtonNavigate.IsEnabled = false;
                    this.ButtonBugReport.IsEnabled = false;
                    this.ButtonRefresh.IsEnabled = false;
                });
            }

            // A reserved vehicle can be cancelled; an available one can be reserved.
            if (bReserved)
            {
                Device.BeginInvokeOnMainThread(delegate()
                {
                    this.ButtonCancel.IsEnabled = true;
                    this.ButtonReserve.IsEnabled = false;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(delegate ()
                {
                    this.ButtonCancel.IsEnabled = false;
                    // Reserve is enabled only when the vehicle is available and not reserved. In
                    // the ReservationCloseTo case, bAvailable is false, so Reserve stays off.
                    this.ButtonReserve.IsEnabled = bAvailable;
                });
            }
        }

        #endregion



    }
}
