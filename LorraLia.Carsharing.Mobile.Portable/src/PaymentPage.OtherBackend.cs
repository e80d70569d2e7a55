// Not built (<Compile Remove> in the csproj): a version of PaymentPage written for another backend (another API client, dialogs, shared classes); nothing here creates it and its members clash with the built page.
using LorraLia.Carsharing.Mobile.Portable.ApplicationControls;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LorraLia.Carsharing.Mobile.Portable.SharedClasses;
using Scooter.Repo.Shared;
using LorraLia.Carsharing.Mobile.Portable.Extensions;

namespace LorraLia.Carsharing.Mobile.Portable
{
    public partial class PaymentPage : ContentPage
    {
        /// <summary>
        /// Shown by UsePromoCode when the request throws, by OnPay when the caught exception is an
        /// HttpRequestException, and by SaveCard when saving the card throws.
        /// </summary>
        const string ConnectionToast = "Nie udało się połączyć. Sprawdź połączenie z internetem";

        /// <summary>
        /// Opens the page with both consent boxes unticked and the card-entry widgets hidden, then
        /// works out the gross amount of the current reservation that OnPay and SaveCardData send.
        /// </summary>
        public PaymentPage ()
		{
            this.InitializeComponent();

            // Each consent box is a pair of views, a False one and a True one, with one of each
            // pair visible; Accept1Active and Accept2Active mirror which one, and ChangeCheck1 and
            // ChangeCheck2 keep the pairs and the flags in step.
            CheckBoxAccept1False.IsVisible = true;
            CheckBoxAccept2False.IsVisible = true;
            CheckBoxAccept1False.IsEnabled = true;
            CheckBoxAccept2False.IsEnabled = true;

            CheckBoxAccept1True.IsVisible = false;
            CheckBoxAccept2True.IsVisible = false;
            CheckBoxAccept1True.IsEnabled = true;
            CheckBoxAccept2True.IsEnabled = true;
            Accept2Active = false;
            Accept1Active = false;

            // In this class only RemoveCardIdentity changes these views again, where it shows
            // FrameSaveCardData and hides the current card identity.
            StackLayoutUseCard.IsVisible = false;
            FrameRemoveCardIdentity.IsVisible = false;
            FrameSaveCardData.IsVisible = false;
            LabelCardNumber.IsVisible = false;
            LabelCardVerification.IsVisible = false;
            StackLayoutExpiryMonthYear.IsVisible = false;
            LabelCVVCode.IsVisible = false;
            LabelCurrentCardIdentity.IsVisible = false;

            // OptionSettlement stays 0 here and is sent later, multiplied by 100, as
            // CreditSettlement.
            OptionCurrentProductPrice = 0;
            OptionSettlement = 0;

            // With a closing kilometers cost of 150 and a reservation amount of 40, the kilometers
            // cost is 150 - 40 = 110, and the gross is 40 + 110 = 150.
            decimal SpecifiedKilometersCosts = RealTimeReservationFolder.ReservationClosingKilometersCost - RealTimeReservationFolder.ReservationAmount;
            ReservationGross = Convert.ToDecimal(RealTimeReservationFolder.ReservationAmount) + Convert.ToDecimal(SpecifiedKilometersCosts);
            // The gross is scaled to hundredths, so 150 becomes 15000.
            TemporaryAmount = ReservationGross * 100;
        }


        /// <summary>
        /// Runs each time the page is shown. It marks the payment screen as active, resets the menu
        /// flag, re-applies the localized texts and hides any loading dialog still on screen.
        /// </summary>
        protected override void OnAppearing()
        {
            IsPaymentScreenActive = true;
            IsMenuActive = false;
            ApplyCustomLocalization();
            SlideMenu.IsVisible = false;
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Each press closes one layer, in this order: the slide menu first, then the popup. Only
        /// when neither is open does it leave through NavigateHome.
        /// </summary>
        public void OnBackPressed()
        {
            if (IsMenuActive == true)
            {
                SlideMenu.IsVisible = false;
                IsMenuActive = false;
            }
            else if (PopupActive == true)
            {
                Popup.IsVisible = false;
                PopupActive = false;
            }
            else if(IsPaymentScreenActive == true)
            {
                OnCallBackToMenu(this, null);
            }
        }

        void OnCallBackToMenu(object sender, EventArgs e)
        {
            NavigateHome();
        }

        /// <summary>
        /// Copies localized strings from GlobalResource into the labels and into MainGesture.
        /// SaveCardData later sends MainGesture with the PageAction message, so this must run
        /// before a card is saved.
        /// </summary>
        void ApplyCustomLocalization()
        {
            MainGesture = GlobalResource.PaymentMainGesture;
            LabelAccountState.Text = GlobalResource.PaymentLabelAccountState;
            LabelPlus.Text = GlobalResource.PaymentLabelPlus;
            LabelCard.Text = GlobalResource.PaymentLabelCard;
            LabelAddCredits.Text = GlobalResource.PaymentLabelAddCredits;
            LabelUseCode.Text = GlobalResource.PaymentLabelUseCode;
            LabelAccept1.Text = GlobalResource.PaymentLabelAccept1;
            LabelRemoveCardIdentity.Text = GlobalResource.PaymentLabelRemoveCardIdentity;
            LabelCardNumber.Text = GlobalResource.PaymentLabelCardNumber;
            LabelCardVerification.Text = GlobalResource.PaymentLabelCardVerification;
            LabelExpiryDate.Text = GlobalResource.PaymentLabelExpiryDate;
            LabelCVVCode.Text = GlobalResource.PaymentLabelCVVCode;
            LabelAccept2.Text = GlobalResource.PaymentLabelAccept2;
            LabelSaveCardData.Text = GlobalResource.PaymentLabelSaveCardData;
            LabelInfoPopup.Text = GlobalResource.PaymentLabelInfoPopup;
            LabelYes.Text = GlobalResource.PaymentLabelYes;
            LabelNo.Text = GlobalResource.PaymentLabelNo;
        }

        /// <summary>
        /// Toggles the slide menu and keeps IsMenuActive equal to its visibility so that
        /// OnBackPressed can close it.
        /// </summary>
        void OnSlideMenu(object sender, EventArgs e)
        {
            if(IsMenuActive == false)
            {
                SlideMenu.IsVisible = true;
                IsMenuActive = true;
            }
            else if(IsMenuActive == true)
            {
                SlideMenu.IsVisible = false;
                IsMenuActive = false;
            }
        }

        /// <summary>
        /// Redeems the entered promo code, but only while PromoCode is null; otherwise the tap does
        /// nothing.
        /// </summary>
        public async void UsePromoCode(object sender, EventArgs eventArgs)
        {
            if (PromoCode == null)
            {
                UserLogin TemporaryUserLogin = new UserLogin();
                // Each header is built as a "Name: value" string and then split on ": " into name
                // and value, so "X-Code: ABC" adds header X-Code with value ABC.
                string Account = "X-AccountCode: " + TemporaryUserLogin.AccountCode;
                string XCode = "X-Code: " + EntryPromoCode.Text;
                string Url = ResourcesDataContext.ResourcesUserPromoCodeCredits;

                HttpClient client = new HttpClient();
                // The common API headers are set first, and the account code and the entered code
                // are added after them.
                client.SetApiRequestHeaders();
                client.DefaultRequestHeaders.Add(Account.Split(new[] { ": " }, StringSplitOptions.None)[0], Account.Split(new[] { ": " }, StringSplitOptions.None)[1]);
                client.DefaultRequestHeaders.Add(XCode.Split(new[] { ": " }, StringSplitOptions.None)[0], XCode.Split(new[] { ": " }, StringSplitOptions.None)[1]);
                // A failed request gets the connection toast, and the client is disposed.
                HttpResponseMessage response;
                try
                {
                    response = await client.GetAsync(Url);
                }
                catch (Exception)
                {
                    client.Dispose();
                    UserDialogs.Instance.ShowToast(ConnectionToast, TimeSpan.FromSeconds(2));
                    return;
                }
                System.Net.HttpStatusCode ResultCode = response.StatusCode;
                // Only 200 OK counts as success. The popup closes after the confirmation alert is
                // dismissed. Any other status shows the error text derived from the response, and
                // the popup stays open.
                if (ResultCode == System.Net.HttpStatusCode.OK)
                {
                    await UserDialogs.Instance.AlertAsync(GlobalResource.PaymentInfo, GlobalResource.PaymentCodeMessage, GlobalResource.BaseYes, null);
                    Popup.IsVisible = false;
                    PopupActive = false;
                }
                else
                {
                    string ErrorInformation = Localization.FailedRequestTranslate(response);
                    UserDialogs.Instance.Alert(ErrorInformation, GlobalResource.BaseError + ":", GlobalResource.BaseYes);
                }
                // Reached after either status branch, so the client is disposed once the response
                // has been handled.
                client.Dispose();
            }
        }

        /// <summary>
        /// Any exception in this flow hides the loading dialog; a failed request ends in the
        /// connection toast, anything else (a null status result, an unparsable amount) in an
        /// error toast with its message.
        /// </summary>
        public async void OnPay(object sender, EventArgs eventArgs)
        {
            try
            {
                // The static check is first called with true and then read back. The first result
                // is kept in IsCheckerVerificationFound; once that flag is true, the local result
                // is set to false on later calls.
                PaymentPage.IsCheckerVerificationCorrect(true);
                bool IsCheckerVerificationCorrect = PaymentPage.IsCheckerVerificationCorrect();
                if (IsCheckerVerificationFound == false) { IsCheckerVerificationFound = IsCheckerVerificationCorrect; }
                else if (IsCheckerVerificationFound == true) { IsCheckerVerificationCorrect = false; }

                // Only the first status entry is used, and its CreditIdentity is passed on as the
                // card identity.
                var UserCreditsRequest = await new UserCreditsRequestClient().GetStatus();
                var UserCreditsRequestResult = UserCreditsRequest.Select(data => data).FirstOrDefault();
                string UserCardIdentity = UserCreditsRequestResult.CreditIdentity;

                // The branches are tried in order. The choose-choice alert appears when neither
                // consent box is ticked, or when a card must be checked and the local verification
                // result is false.
                if ((IsCheckerVerificationCorrect == false && UserCreditsRequestResult.IsCreditToCheck == true) || (Accept1Active == false && Accept2Active == false))
                {
                    UserDialogs.Instance.Alert(GlobalResource.PaymentChooseChoiceInformation, GlobalResource.BaseError + ":", GlobalResource.BaseYes);
                }
                else if (UserCreditsRequestResult.IsCreditToCheck == true && !string.IsNullOrEmpty(UserCreditsRequestResult.Credit.CreditNumber)
                    && !string.IsNullOrEmpty(UserCreditsRequestResult.Credit.CreditFullname)
                    && !string.IsNullOrEmpty(UserCreditsRequestResult.Credit.CreditCurrency)
                    && !string.IsNullOrEmpty(UserCreditsRequestResult.Credit.CreditAccountKey) == false
                    && UserCreditsRequestResult.Credit.CreditMonthDate > 0
                    && UserCreditsRequestResult.Credit.CreditYearDate > 0
                    && UserCreditsRequestResult.Credit.CreditCVV > 0)
                {
                    await UserDialogs.Instance.AlertAsync(GlobalResource.PaymentCardInputError, GlobalResource.BaseError + ":", GlobalResource.BaseYes);
                }
                else if(UserCreditsRequestResult.IsCreditToCheck == true)
                {
                    // With a card to check, stored credits are removed before the payment is sent
                    // with the card identity and IsCredit true. The analytics event is sent only
                    // after SendPaymentInformation returns.
                    UserDialogs.Instance.ShowLoading(GlobalResource.PaymentConfirmationPay);
                    new UserCreditsRequestClient().RemoveCredits();
                    await SendPaymentInformation(UserCreditsRequestResult, UserCardIdentity, true);
                    SendEvent("Payment", "Click", "PaymentButton");
                }
                else if(UserCreditsRequestResult.IsCreditToCheck == false)
                {
                    // Without a card to check, the payment is sent with no card identity and
                    // IsCredit false.
                    UserDialogs.Instance.ShowLoading(GlobalResource.PaymentConfirmationPay);
                    await SendPaymentInformation(UserCreditsRequestResult, null, false);
                    SendEvent("Payment", "Click", "PaymentButton");
                }
                else
                {
                    UserDialogs.Instance.ShowToast("Error 8", TimeSpan.FromSeconds(3));
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowToast(e is HttpRequestException ? ConnectionToast : GlobalResource.BaseError + ": " + e.Message, TimeSpan.FromSeconds(2));
            }
        }
        /// <summary>
        /// Builds a UserCredits record from the entered amount and the stored card data and submits
        /// it. On success it marks the reservation paid and closes it. It hides the loading dialog
        /// shown by OnPay on both outcomes, but only after any alert is dismissed.
        /// </summary>
        private async Task SendPaymentInformation(CreditsRequest UserCreditsRequestResult, string UserCardIdentity, bool IsCredit)
        {
            UserCredits TemporaryUserCredits = new UserCredits();
            // CreditType gets the amount text with non-numeric characters stripped, but the next
            // line parses the raw text. A non-numeric entry throws FormatException, which OnPay
            // turns into an error toast. For an entry of 200 and a gross of 150, CreditToPay is
            // (200 - 150) * 100 = 5000.
            TemporaryUserCredits.CreditType = EntryZL.Text.StripNonNumeric();
            TemporaryUserCredits.CreditValue = ReservationGross.ToString();
            TemporaryUserCredits.CreditToPay = (decimal.Parse(EntryZL.Text) - ReservationGross) * 100;
            TemporaryUserCredits.CreditSettlement = OptionSettlement * 100;
            // The token covers "Amount=" plus the gross in hundredths. Decimal multiplication
            // keeps the scale, so a gross of 150 gives "Amount=15000" while 150.00 gives
            // "Amount=15000.00".
            TemporaryUserCredits.CreditToken = new SecurityIdentity().GetSecurityIdentity("Amount=" + (ReservationGross * 100).ToString());
            TemporaryUserCredits.CreditCurrency = UserCreditsRequestResult.Credit.CreditCurrency;
            TemporaryUserCredits.CreditAccountKey = UserCreditsRequestResult.Credit.CreditAccountKey;
            TemporaryUserCredits.CreditNumber = UserCreditsRequestResult.Credit.CreditNumber;
            TemporaryUserCredits.CreditFullname = UserCreditsRequestResult.Credit.CreditFullname;
            TemporaryUserCredits.CreditMonthDate = UserCreditsRequestResult.Credit.CreditMonthDate;
            TemporaryUserCredits.CreditYearDate = UserCreditsRequestResult.Credit.CreditYearDate;
            TemporaryUserCredits.CreditCVV = UserCreditsRequestResult.Credit.CreditCVV;
            // The static account key is set before the request is made and stays set whatever the
            // outcome.
            UserCredits.CurrentCreditAccountGUID = TemporaryUserCredits.CreditAccountKey;
            bool IsCreditOperationCorrect = false;
            // Either branch passes IsCredit on to SetUserAccountCredit.
            if (IsCredit == true)
            {
                IsCreditOperationCorrect = await new UserCredits().SetUserAccountCredit(TemporaryUserCredits, IsCredit);
            }
            else
            {
                IsCreditOperationCorrect = await new UserCredits().SetUserAccountCredit(TemporaryUserCredits, IsCredit);
            }
            var ResultRequest = await new ApiClient().GetStatus();
            var UserAccesToken = ResultRequest.Select(data => data).FirstOrDefault();
            if (IsCreditOperationCorrect == true)
            {
                // IsClosingPaid is set on the shared reservation before it is passed to
                // EditReservationToClose, and it stays true even when closing fails.
                RealTimeReservationFolder.IsClosingPaid = true;
                var ResultStatus = await new OrderFolderClient().EditReservationToClose(RealTimeReservationFolder, UserCardIdentity, UserCreditsRequestResult);
                if (ResultStatus == true)
                {
                    // After a successful close, cards are disabled, and the page goes home once
                    // the alert is dismissed. A false result shows a generic error alert and the
                    // page stays open.
                    await new UserCreditsRequestClient().DisabledCards();
                    await UserDialogs.Instance.AlertAsync(GlobalResource.PaymentInfo, GlobalResource.PaymentProcessComplete, GlobalResource.BaseYes, null);
                    NavigateHome();
                }
                else
                {
                    await UserDialogs.Instance.AlertAsync(GlobalResource.PaymentInfo, GlobalResource.BaseError, GlobalResource.BaseYes, null);
                }
                UserDialogs.Instance.HideLoading();
            }
            else
            {
                // When the credit operation fails, the reservation is left untouched, and only the
                // server-response toast is shown.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowToast(GlobalResource.PaymentInfo + ": " + GlobalResource.PaymentServerResponse, TimeSpan.FromSeconds(3));
            }
        }
        

        /// <summary>
        /// Toggles consent 1 by swapping the visible and enabled states of its True and False views
        /// and flipping Accept1Active, which OnPay reads.
        /// </summary>
        public void ChangeCheck1(object sender, EventArgs eventArgs)
        {
            if(Accept1Active == false)
            {
                CheckBoxAccept1True.IsVisible = true;
                CheckBoxAccept1True.IsEnabled = true;
                CheckBoxAccept1False.IsVisible = false;
                CheckBoxAccept1False.IsEnabled = false;
                Accept1Active = true;
            }
            else
            {
                CheckBoxAccept1False.IsVisible = true;
                CheckBoxAccept1False.IsEnabled = true;
                CheckBoxAccept1True.IsVisible = false;
                CheckBoxAccept1True.IsEnabled = false;
                Accept1Active = false;
            }
        }
        /// <summary>
        /// Toggles consent 2 in the same way. Accept2Active also decides whether RemoveCardIdentity
        /// drops the current card.
        /// </summary>
        public void ChangeCheck2(object sender, EventArgs eventArgs)
        {
            if (Accept2Active == false)
            {
                CheckBoxAccept2True.IsVisible = true;
                CheckBoxAccept2True.IsEnabled = true;
                CheckBoxAccept2False.IsVisible = false;
                CheckBoxAccept2False.IsEnabled = false;
                Accept2Active = true;
            }
            else
            {
                CheckBoxAccept2False.IsVisible = true;
                CheckBoxAccept2False.IsEnabled = true;
                CheckBoxAccept2True.IsVisible = false;
                CheckBoxAccept2True.IsEnabled = false;
                Accept2Active = false;
            }
        }
        /// <summary>
        /// PopupActive is set together with the popup's visibility so that OnBackPressed and
        /// HidePopup can close it.
        /// </summary>
        public void ShowPopup(object sender, EventArgs eventArgs)
        {
            Popup.IsVisible = true;
            PopupActive = true;
        }
        public void HidePopup(object sender, EventArgs eventArgs)
        {
            Popup.IsVisible = false;
            PopupActive = false;
        }
        /// <summary>
        /// With consent 2 ticked, it clears the shown card identity, swaps the remove frame for the
        /// save frame, sends a record with empty card fields through SaveCardData(true) and closes
        /// the popup without waiting for that request.
        /// </summary>
        public void RemoveCardIdentity(object sender, EventArgs eventArgs)
        {
            if (Accept2Active == true)
            {
                LabelCurrentCardIdentity.Text = "";
                LabelCurrentCardIdentity.IsVisible = false;
                LabelRemoveCardIdentity.IsVisible = false;
                FrameSaveCardData.IsVisible = true;
                FrameRemoveCardIdentity.IsVisible = false;
                SaveCardData(true);
                PopupActive = false;
                Popup.IsVisible = false;
            }
            else
            {
                // Reads the entry fields; empty or non-numeric ones get the card input alert.
                SaveCardData(false);
            }
        }
        /// <summary>
        /// Saves the entered card. Only a true result goes on to disable cards and close the modal
        /// page.
        /// </summary>
        public async void SaveCard(object sender, EventArgs eventArgs)
        {
            // The page stays open when the card was not saved or the request failed.
            try
            {
                if (await SaveCardData(false) == false)
                    return;
            }
            catch (Exception)
            {
                UserDialogs.Instance.ShowToast(ConnectionToast, TimeSpan.FromSeconds(2));
                return;
            }
            // DisabledCards is started but not awaited, so the page pops without waiting for it.
            new UserCreditsRequestClient().DisabledCards();
            await Navigation.PopModalAsync();
        }
        /// <summary>
        /// Sends card data to the account with no amount to pay and returns whether it was saved.
        /// The verification flags are cleared both before and after the record is built.
        /// </summary>
        public async Task<bool> SaveCardData(bool IsCurrentCardSelected)
        {
            // The PageAction message goes out first, even when the entry fields later prove
            // invalid.
            MessagingCenter.Send(new PageActionsEventArgs(MainGesture, GestureClass.Tapped, true, false, this), "PageAction");
            CardVerificationInformation.IsCheckerActionCorrect = false;
            CardVerificationInformation.IsCheckerVerificationCorrect = false;
            CardVerificationInformation.IsCheckerVerificationMonthInformation = false;
            CardVerificationInformation.IsCheckerVerificationYearInformation = false;
            CardVerificationInformation.IsCheckerVerificationCVVInformation = false;
            CardVerificationInformation.IsCheckerVerificationNumberCorrect = false;
            UserCredits TemporaryUserCredits = new UserCredits();
            if (IsCurrentCardSelected == false)
            {
                // MonthFill is zero-padded to two digits, so month 3 becomes "03". YearFill is
                // padded to four digits.
                DateTime DateTimeInformation = DateTime.Now;
                string MonthFill = DateTimeInformation.Month.ToString().PadLeft(2, '0');
                string YearFill = DateTimeInformation.Year.ToString().PadLeft(4, '0');
                // For a newly entered card, the currency is fixed to PLN and the account key comes
                // from the login's account code.
                TemporaryUserCredits.CreditCurrency = "PLN";
                TemporaryUserCredits.CreditAccountKey = new UserLogin().AccountCode;
                // The card number is only checked for null, so an empty or non-digit number
                // passes. Month, year and CVV must parse as int. A CVV of "012" parses to 12, so
                // its leading zero is lost.
                if (EntryCardNumber.Text == null || !int.TryParse(EntryExpiryMonth.Text, out int CreditMonth)
                    || !int.TryParse(EntryExpiryYear.Text, out int CreditYear) || !int.TryParse(EntryCVVCode.Text, out int CreditCVV))
                {
                    await UserDialogs.Instance.AlertAsync(GlobalResource.PaymentCardInputError, GlobalResource.BaseError + ":", GlobalResource.BaseYes);
                    return false;
                }
                // Spaces are removed so a grouped card number is sent as digits only.
                string EntryCardNumberCleared = EntryCardNumber.Text.Replace(" ", string.Empty);
                TemporaryUserCredits.CreditNumber = EntryCardNumberCleared;
                TemporaryUserCredits.CreditMonthDate = CreditMonth;
                TemporaryUserCredits.CreditYearDate = CreditYear;
                TemporaryUserCredits.CreditCVV = CreditCVV;
                TemporaryUserCredits.CreditSettlement = 0;
                // The full name joins Name and Surname with one space.
                TemporaryUserCredits.CreditFullname = new UserLogin().Name + " " + new UserLogin().Surname;
                TemporaryUserCredits.CreditOperationMonth = MonthFill;
                TemporaryUserCredits.CreditOperationYear = YearFill;
            }
            else
            {
                // When the current card is selected, every card field is null or zero.
                // CreditFullname is left unset.
                TemporaryUserCredits.CreditCurrency = null;
                TemporaryUserCredits.CreditAccountKey = null;
                TemporaryUserCredits.CreditNumber = null;
                TemporaryUserCredits.CreditMonthDate = 0;
                TemporaryUserCredits.CreditYearDate = 0;
                TemporaryUserCredits.CreditCVV = 0;
                TemporaryUserCredits.CreditSettlement = 0;
                TemporaryUserCredits.CreditOperationMonth = null;
                TemporaryUserCredits.CreditOperationYear = null;
            }
            // This step runs for both branches and replaces any operation month and year set above
            // with the current ones in the same padded format.
            DateTime DateTimeInformationNow = DateTime.Now;
            TemporaryUserCredits.CreditOperationMonth = DateTimeInformationNow.Month.ToString().PadLeft(2, '0');
            TemporaryUserCredits.CreditOperationYear = DateTimeInformationNow.Year.ToString().PadLeft(4, '0');
            // CreditValue carries the gross as text. CreditToPay works out to (gross - gross) *
            // 100 = 0, so this request carries no amount to pay. The settlement is sent in
            // hundredths.
            TemporaryUserCredits.CreditValue = ReservationGross.ToString();
            TemporaryUserCredits.CreditToPay = (ReservationGross - ReservationGross) * 100;
            TemporaryUserCredits.CreditSettlement = OptionSettlement * 100;
            CardVerificationInformation.IsCheckerActionCorrect = false;
            CardVerificationInformation.IsCheckerVerificationCorrect = false;
            CardVerificationInformation.IsCheckerVerificationMonthInformation = false;
            CardVerificationInformation.IsCheckerVerificationYearInformation = false;
            CardVerificationInformation.IsCheckerVerificationCVVInformation = false;
            CardVerificationInformation.IsCheckerVerificationNumberCorrect = false;
            // The record is submitted with IsCredit false. A failure shows the server-response
            // toast, and the result goes back to the caller; SaveCard closes the page only on
            // true.
            bool IsCreditOperationCorrect = await new UserCredits().SetUserAccountCredit(TemporaryUserCredits, false);
            if (IsCreditOperationCorrect == false)
                UserDialogs.Instance.ShowToast(GlobalResource.PaymentInfo + ": " + GlobalResource.PaymentServerResponse, TimeSpan.FromSeconds(3));
            return IsCreditOperationCorrect;
        }
    }
}
