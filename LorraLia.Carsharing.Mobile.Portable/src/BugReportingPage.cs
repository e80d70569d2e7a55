/*
 * Lets the user report a vehicle problem by registration number and description, optionally with a
 * picture, and sends it through ScooterClient.AddDeviceNote. Picking a picture ends with
 * PopToRootAsync, so the draft is carried in the static deviceNoteDto. BtnPickFoto saves the typed
 * fields and any earlier image there, and GetImageEvent adds the picked image. The constructor
 * moves that draft into _deviceNoteDto and clears the static. Sending reads the image only from
 * _deviceNoteDto. Leaving through the back button or menu clears the static draft.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Scooter.Repo.Shared;
using Scooter.Repo.Shared.CommonFunction;
using Scooter.Repo.ScooterServices.Common;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Scooter.Repo.ScooterServices.AddDeviceNote;
using LorraLia.Carsharing.Mobile.Portable.Interfaces;
using LorraLia.Carsharing.Mobile.Portable.Models;

namespace LorraLia.Carsharing.Mobile.Portable
{
    public partial class BugReportingPage : ContentPage
    {
        private Scooter.Repo.Shared.ScooterClient client;

        private ImageTaskContainer container;
        private IPicturePicker picturePicker;
        /// <summary>
        /// Draft handed from one page instance to the next. BtnPickFoto sets it, and the
        /// constructor, back button and menu handler reset it to null.
        /// </summary>
        public static DeviceNote deviceNoteDto;

        /// <summary>
        /// Draft taken over at construction. Its ImageBase64 is the picture OnCallSend submits, and
        /// it is blanked after a successful send.
        /// </summary>
        private DeviceNote _deviceNoteDto;

        public BugReportingPage(string registerNumber = "")
        {
            InitializeComponent();
            client = new ScooterClient();
            picturePicker = DependencyService.Get<IPicturePicker>();
            picturePicker.ResetEventHendlersList();
            picturePicker.ImagePicked += GetImageEvent;
            // Clearing the static after copying means each draft is consumed by one page instance
            // only.
            _deviceNoteDto = deviceNoteDto;
            deviceNoteDto = null;
            // A carried-over registration number takes precedence over the constructor argument,
            // which defaults to an empty string.
            VehicleRegistrationNumberInput.Text = _deviceNoteDto?.DeviceRegistrationNumber ?? registerNumber;
            ProblemDescriptionInput.Text = _deviceNoteDto?.ProblemDescription;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            SetResources();
        }
        protected override bool OnBackButtonPressed()
        {
            deviceNoteDto = null;
            return base.OnBackButtonPressed();
        }

        private async void OnCallBackToMenu(object sender, EventArgs e)
        {
            SetLoading(true);
            deviceNoteDto = null;
            await Navigation.PopToRootAsync();
            SetLoading(false);
        }
        async void BtnPickFoto(object sender, EventArgs e)
        {
            // Snapshots the typed fields before the picker opens. The previous image is kept from
            // either source, so it survives until a new picture replaces it.
            deviceNoteDto = new DeviceNote
            {
                DeviceRegistrationNumber = VehicleRegistrationNumberInput.Text,
                ProblemDescription = ProblemDescriptionInput.Text,
                ImageBase64 = deviceNoteDto?.ImageBase64 ?? _deviceNoteDto?.ImageBase64
            };

            await picturePicker.GetImageStreamAsync();
        }



        async void GetImageEvent(object sender, EventArgs e)
        {
            try
            {
                // If the sender is not an ImageTaskContainer or has no stream, no image is stored,
                // but the page still pops to root below.
                container = sender as ImageTaskContainer;
                if (container?.Stream != null)
                {
                    byte[] data = Common.ReadFully(container.Stream);

                    // An empty stream leaves any earlier image in the draft unchanged.
                    if (data != null && data.Length > 0)
                        deviceNoteDto.ImageBase64 = Convert.ToBase64String(data);
                }

            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
            }

            // Runs whether the picture was stored or an error was shown.
            await Navigation.PopToRootAsync();
        }
        private async void OnCallSend(object sender, EventArgs e)
        {
            try
            {
                SetLoading(true);

                // These early returns must reset loading themselves because they skip the final
                // SetLoading(false).
                if (string.IsNullOrWhiteSpace(VehicleRegistrationNumberInput.Text))
                {
                    await DisplayAlert(AppResources.Common_Info, "Należy wprowadzić numer rejestracji pojazdu którego dotyczy zgłoszenie", AppResources.Common_Ok);
                    SetLoading(false);
                    return;
                }
                if (string.IsNullOrWhiteSpace(ProblemDescriptionInput.Text))
                {
                    await DisplayAlert(AppResources.Common_Info, "Należy wprowadzić opis problemu występującego w pojeździe", AppResources.Common_Ok);
                    SetLoading(false);
                    return;
                }


                // Text comes from the current inputs rather than the draft, so edits made after
                // construction are sent.
                DeviceNote dto = new DeviceNote
                {
                    DeviceRegistrationNumber = VehicleRegistrationNumberInput.Text,
                    ProblemDescription = ProblemDescriptionInput.Text,
                    ImageBase64 = _deviceNoteDto?.ImageBase64
                };

                AddDeviceNoteResponse resp = await client.AddDeviceNote(App.IdentityToken, dto);

                // The lifted comparison is true only when resp and ErrorInfo are both non-null and
                // IsError is false. A null response or ErrorInfo falls through to the generic
                // failure message.
                if (resp?.ErrorInfo?.IsError == false)
                {
                    await DisplayAlert(AppResources.Common_Info, "Poprawnie wysłano zgłoszenie.", AppResources.Common_Ok);
                    VehicleRegistrationNumberInput.Text = string.Empty;
                    ProblemDescriptionInput.Text = string.Empty;
                    if (_deviceNoteDto != null)
                        _deviceNoteDto.ImageBase64 = string.Empty;
                }
                else if (resp?.ErrorInfo != null && resp.ErrorInfo.IsError)
                    await DisplayAlert(AppResources.Common_Error, resp.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
                else
                    await DisplayAlert(AppResources.Common_Error, "Nie udało się zapisać. Spróbuj później", AppResources.Common_Ok);

            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
            }

            SetLoading(false);
        }

        private void SetResources()
        {
            LabelProblemDescription.Text = AppResources.BugReportingPage_ProblemDescription;
            LabelVehicleRegistrationNumber.Text = AppResources.BugReportingPage_VehicleRegistrationNumber;
            ButtonSend.Text = AppResources.BugReportingPage_Send;
        }

        private void SetLoading(bool isLoading)
        {
            // Disabling the whole content blocks further taps while a request or navigation is
            // running.
            Content.IsEnabled = !isLoading;
            LoadingScreen.IsVisible = isLoading;
        }

        private void OnSlideMenu(object sender, EventArgs e)
        {
            // Visibility and enabled state are toggled together so a hidden menu cannot receive
            // input.
            SlideMenu.IsVisible = !SlideMenu.IsVisible;
            SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
        }
    }
}
