/*
 * Renders one history record (a ride or a parking session) as a list entry. The constructor loads
 * the XAML, keeps the record and then fills the labels. SetResources must run after
 * InitializeComponent because it writes to the named XAML elements. Tapping the report button
 * opens a bug-report page for the record's registration number.
 */
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Scooter.Repo.Shared.ScooterServices.Common;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorraLia.Carsharing.Mobile.Portable.ApplicationControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehiclePageListButton : ContentView
    {
        /// <summary>
        /// Read again by OnCallBug, but changing it after construction does not refresh the labels
        /// already set.
        /// </summary>
        public UserHistoryDto UserHistory;
        public VehiclePageListButton(UserHistoryDto UserHistory)
        {
            InitializeComponent();
            this.UserHistory = UserHistory;
            SetResources();
        }

        void SetResources()
        {
            this.LabelReportProblem.Text = AppResources.Common_ReportProblem;

            if (!string.IsNullOrWhiteSpace(this.UserHistory.DeviceNumber))
            {
                this.ListButtonSideNumberValue.Text = AppResources.VehiclePageListButton_VehicleNumber + " " + this.UserHistory.DeviceNumber;
            }

            if (!string.IsNullOrWhiteSpace(this.UserHistory.RegisterNumber))
            {
                // Appends to the device-number line; when DeviceNumber is blank, the text starts
                // from the label's earlier text followed by a line break.
                this.ListButtonSideNumberValue.Text = this.ListButtonSideNumberValue.Text + Environment.NewLine + AppResources.VehiclePageListButton_RegistrationNumber + " " + this.UserHistory.RegisterNumber;
            }

            // Shows the parking icon for parking records and the scooter icon otherwise.
            if (this.UserHistory.IsParking)
            {
                this.ImageParking.IsVisible = true;
            }
            else
            {
                this.ImageScooter.IsVisible = true;

            }

            this.ListButtonStartTimeValue.Text = AppResources.VehiclePageListButton_Start + " " + Environment.NewLine + this.UserHistory.StartTime.ToString("yy-MM-dd HH:mm:ss");

            // Compares against local time, so a record that started 23 hours ago shows the report
            // button and one from 25 hours ago does not.
            if (this.UserHistory.StartTime > DateTime.Now.AddHours(-24))
            {
                this.ReportProblemButton.IsVisible = true;
            }

            if (this.UserHistory.EndTime.HasValue)
            {
                this.ListButtonEndTimeValue.Text = AppResources.VehiclePageListButton_End + " " + Environment.NewLine + this.UserHistory.EndTime.Value.ToString("yy-MM-dd HH:mm:ss");
            }

            // Parking records have no distance, so the label is hidden instead of being filled.
            if (this.UserHistory.IsParking)
            {
                this.ListButtonDistanceValue.IsVisible = false;
            }
            else
            {
                this.ListButtonDistanceValue.Text = this.UserHistory.DistanceText;
            }

            // N2 formats with two decimals and group separators in the current culture, so 1234.5
            // becomes "1,234.50" in en-US.
            this.ListButtonCostValue.Text = this.UserHistory.Cost.ToString("N2") + " " + AppResources.Common_PLN;
        }

        async void OnCallBug(object sender, System.EventArgs e)
        {
            // Passes RegisterNumber even when it is blank.
            await Navigation.PushAsync(new BugReportingPage(UserHistory.RegisterNumber));
        }
    }
}
