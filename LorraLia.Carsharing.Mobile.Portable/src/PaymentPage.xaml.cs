/*
 * Runs the payment screen, where the user sees the wallet balance, tops it up through an external
 * payment page, redeems promotion codes, and saves, removes or switches to a payment card. Each
 * time the page appears, two loaders start without being awaited: one refreshes the shared
 * App.MyAccount and the balance label, the other reads the saved card and decides whether the
 * new-card form or the saved card with its remove button is shown. Tap handlers wired in
 * InitializeComponent call ScooterClient with App.IdentityToken, show alerts from the returned
 * ErrorInfo and then change control visibility. Card-in-use and consent state live in which image
 * of each checkbox pair is visible, with check2 mirroring the consent pair.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Newtonsoft.Json;
using Scooter.Repo.ScooterServices.SaveCard;
using Scooter.Repo.ScooterServices.RemoveCard;
using Scooter.Repo.ScooterServices.GetCardData;
using Scooter.Repo.ScooterServices.UpdateUsingCard;
using Scooter.Repo.Shared.ScooterServices.StartPayment;
using Scooter.Repo.Shared;
using Scooter.Repo.ScooterServices.UsePromotionCode;

namespace LorraLia.Carsharing.Mobile.Portable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentPage : ContentPage
    {
        /// <summary>
        /// Mirror of the consent checkbox, read by SaveCard; it is refreshed from
        /// CheckBoxAccept2True in SetResources and in ChangeCheck2, so it only stays correct while
        /// both of those keep it in step with the image.
        /// </summary>
        private bool check2;
        /// <summary>
        /// One client per page instance, shared by every server call below.
        /// </summary>
        private ScooterClient _client;

        /// <summary>
        /// InitializeComponent must run first because it creates every control field; the handlers
        /// and loaders dereference them without null checks.
        /// </summary>
        public PaymentPage ()
		{
			InitializeComponent ();
            _client = new ScooterClient();
		}

        /// <summary>
        /// Reloads the account into the shared App.MyAccount and shows the balance. Being async
        /// void, callers cannot await it, so the label updates whenever the call returns. Failures
        /// are swallowed and the previous label text stays.
        /// </summary>
        private async void SetUserProperties()
        {
            //uzupelnij saldo
            try
            {
                // This overwrites App.MyAccount, even with null, so other pages reading it see the
                // latest server value.
                App.MyAccount = await _client.GetMyAccount(App.IdentityToken);

                // A null account leaves the label at its previous text, which on first display is
                // the "0,00" placeholder set in InitializeComponent.
                if(App.MyAccount != null)
                {
                    // The resource suffix is appended directly to the number, so any spacing comes
                    // from the resource text itself.
                    LabelAccountBallance.Text = App.MyAccount.Ballance.ToString() + AppResources.Common_PLN;
                }
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Sets the localized texts, then loads the saved card and sets up the form. The card form
        /// is shown only when the server returns no card number.
        /// </summary>
        private async void SetResources()
        {
            // These run on every appearance and replace the Polish defaults set in
            // InitializeComponent with the localized resources.
            LabelAddCredits.Text = AppResources.Common_AddCredits;
            LabelUseCode.Text = AppResources.PaymentPage_UseCode;
            LabelAccountState.Text = AppResources.Common_AccountBalance;
            LabelRemoveCardIdentity.Text = AppResources.PaymentPage_Delete;
            EntryPromoCode.Placeholder = AppResources.PaymentPage_Code;
            LabelCard.Text = AppResources.PaymentPage_Card;
            LabelAccept1.Text = AppResources.PaymentPage_UseCardInsteadOfWallet;
            LabelCardNumber.Text = AppResources.PaymentPage_CardNumber;
            LabelExpiryDate.Text = AppResources.PaymentPage_CardExpirationDate;
            LabelCVVCode.Text = AppResources.PaymentPage_CVVCode;
            LabelAccept2.Text = AppResources.PaymentPage_AcceptUseCard;
            LabelSaveCardData.Text = AppResources.PaymentPage_SaveCardData;
            LabelInfoPopup.Text = AppResources.PaymentPage_AreYouSure;
            LabelYes.Text = AppResources.Common_Yes;
            LabelNo.Text = AppResources.Common_No;

            // Consent to card payments is kept as which of the two checkbox images is visible.
            // check2 copies that state so SaveCard can test it.
            check2 = CheckBoxAccept2True.IsVisible;

            // Blocks the page while card data loads. Because the catch below takes every
            // exception, the page is always unlocked afterwards.
            SetLoading(true);

            // Everything up to the catch shares one failure path: a thrown call or a missing
            // ErrorInfo ends in the communication error alert.
            try
            {
                // Only the identity token is sent; the server decides which card belongs to the
                // user.
                var cardRequest = new GetCardDataRequest()
                {
                    IdentityToken = App.IdentityToken
                };

                // A null result skips every update below, so the form keeps whatever visibility it
                // already had, which on first display means the entry fields are visible and the
                // remove button hidden.
                var cardResult = await _client.GetCardData(cardRequest);

                // On a server error, the alert is the only effect and no control visibility
                // changes.
                if (cardResult != null)
                {
                    // ErrorInfo is dereferenced without a null check, so a result without it
                    // throws into the catch.
                    if (cardResult.ErrorInfo.IsError)
                    {
                        await DisplayAlert(AppResources.Common_Info, cardResult.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
                    }
                    else
                    {
                        // A number that is empty or only whitespace counts as no saved card.
                        if (!String.IsNullOrWhiteSpace(cardResult.CardNumber))
                        {
                            //ustaw numer
                            LabelCurrentCardIdentity.Text = cardResult.CardNumber;
                            LabelCurrentCardIdentity.IsVisible = true;

                            //ustaw zaznaczenie akceptacji
                            CheckBoxAccept1True.IsEnabled = cardResult.CardInUse;
                            CheckBoxAccept1True.IsVisible = cardResult.CardInUse;

                            CheckBoxAccept1False.IsEnabled = !cardResult.CardInUse;
                            CheckBoxAccept1False.IsVisible = !cardResult.CardInUse;

                            // The verification notice follows the server flag on each load, so a
                            // notice set by SaveCard is cleared here once the server reports the
                            // card verified.
                            LabelCardVerification.IsVisible = cardResult.CardInVerification;

                            //ustaw widocznosc przycisku usuwania
                            FrameRemoveCardIdentity.IsVisible = true;
                            FrameRemoveCardIdentity.IsEnabled = true;

                            // With a card on file the entry form and consent row are hidden;
                            // without one they are shown.
                            SetCardForm(false);
                        }
                        else
                        {
                            SetCardForm(true);
                        }

                        // The "+ card" labels follow whether the card is in use, whether or not a
                        // number was returned.
                        LabelPlus.IsVisible = cardResult.CardInUse;
                        LabelCard.IsVisible = cardResult.CardInUse;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user as is.
                await DisplayAlert(AppResources.Common_CommunicationError, ex.Message, AppResources.Common_Ok);
            }

            // Runs after both success and failure because the catch takes every exception.
            SetLoading(false);
        }

        /// <summary>
        /// Both loaders start without being awaited, so they run at the same time every time the
        /// page appears, including on return from a pushed page or the browser.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            SetUserProperties();
            // Only SetResources shows the loading overlay; the balance loader updates its label
            // without blocking the page.
            SetResources();
        }

        /// <summary>
        /// Wired to the back image in the header; it returns to the first page in the navigation
        /// stack.
        /// </summary>
        private async void OnCallBackToMenu(object sender, EventArgs e)
        {
            SetLoading(true);
            // The overlay stays up while the pop runs, so no second tap can start another
            // navigation.
            await Navigation.PopToRootAsync();
            SetLoading(false);
        }

        /// <summary>
        /// Pops only this page, unlike OnCallBackToMenu, which goes back to the root.
        /// </summary>
        private async void OnCallBack(object sender, EventArgs e)
        {
            SetLoading(true);
            await Navigation.PopAsync();
            SetLoading(false);
        }

        //uzyj kodu promocyjnego
        private async void UsePromoCode(object sender, EventArgs e)
        {
            SetLoading(true);

            try
            {
                // The entry text is sent exactly as typed, with no trimming or empty check on this
                // side.
                var result = await _client.UsePromotionCode(EntryPromoCode.Text, App.IdentityToken);

                // A null result gives no alert at all; only the loading overlay is cleared.
                if (result != null)
                {
                    if (result.ErrorInfo.IsError)
                    {
                        // Throwing here sends server errors to the same alert as network failures.
                        throw new Exception(result.ErrorInfo.ErrorMessage);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.Common_Info, AppResources.PaymentPage_CodeUsedCorrectly, AppResources.Common_Ok);

                        // Refreshes the balance after a redeemed code. It is not awaited, so the
                        // loading overlay may clear first.
                        SetUserProperties();
                    }
                }

                // The overlay is cleared here on success and again below, so it is off whichever
                // path is taken.
                SetLoading(false);
            }
            catch (Exception ex)
            {
                SetLoading(false);
                await DisplayAlert(AppResources.Common_CommunicationError, ex.Message, AppResources.Common_Ok);
            }

            // Also reached after the catch, so it runs on every path.
            SetLoading(false);
        }

        /// <summary>
        /// Tops up the wallet. The amount is validated, the user confirms, then the payment
        /// redirect URL is opened outside the app.
        /// </summary>
        private async void OnPay(object sender, EventArgs e)
        {
            SetLoading(true);

            decimal value;

            // decimal.TryParse uses the current culture, so the decimal separator follows the
            // device locale. Text that does not parse leaves value at 0, which the next check
            // rejects.
            decimal.TryParse(EntryZL.Text, out value);

            // The checks below apply to the rounded value, and that rounded value is the one sent
            // to the server.
            value = DecimalExtensions.Round(value, 2);

            // For example, "abc" or an empty entry parses to 0 and is refused here with the
            // enter-correct-value alert.
            if(value <= 0m)
            {
                await DisplayAlert(AppResources.Common_Info, AppResources.PaymentPage_EnterCorrectValue, AppResources.Common_Ok);
                SetLoading(false);
                return;
            }

            // Top-ups must be at least 10. For example, 9.50 is refused and 10 is accepted.
            if(value < 10m)
            {
                await DisplayAlert(AppResources.Common_Info, AppResources.PaymentPage_GreaterValue, AppResources.Common_Ok);
                SetLoading(false);
                return;
            }

            // The amount is appended to the message so the user confirms the exact value that will
            // be charged.
            if(await DisplayAlert(AppResources.Common_Info, AppResources.PaymentPage_RedirectToPayu + value.ToString(), AppResources.Common_Ok, AppResources.Common_Cancel))
            {
                try
                {
                    // The validated, rounded amount is sent together with the identity token.
                    var result = await _client.StartPayment(App.IdentityToken, value);

                    // A null result opens no browser and shows no alert; the overlay is simply
                    // cleared.
                    if (result != null)
                    {
                        if (result.ErrorInfo.IsError)
                        {
                            throw new Exception(result.ErrorInfo.ErrorMessage);
                        }
                        else
                        {
                            // A null or malformed RedirectUrl makes new Uri throw, and the catch
                            // reports it as a communication error.
                            Device.OpenUri(new Uri(result.RedirectUrl));
                        }
                    }

                    // Runs after the browser has been asked to open, so the page is usable again
                    // when the user returns.
                    SetLoading(false);
                }
                catch (Exception ex)
                {
                    SetLoading(false);
                    await DisplayAlert(AppResources.Common_CommunicationError, ex.Message, AppResources.Common_Ok);
                }
            }
            else
            {
                // Cancelling the confirmation sends nothing to the server.
                SetLoading(false);
            }
        }

        //usun identyfikator
        private async void RemoveCardIdentity(object sender, EventArgs e)
        {
            try
            {
                // The overlay is set inside the try, so a failure from here on is cleared in the
                // catch.
                SetLoading(true);

                var removeRequest = new RemoveCardRequest()
                {
                    IdentityToken = App.IdentityToken
                };

                var removeResult = await _client.RemoveCard(removeRequest);

                if(removeResult != null)
                {
                    if(removeResult.ErrorInfo.IsError)
                    {
                        // On a server error the popup stays open and the card display is left
                        // unchanged.
                        await DisplayAlert(AppResources.Common_Error, removeResult.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
                    }
                    else
                    {
                        // Unlike the error path, the success text comes from
                        // ErrorInfo.SuccessMessage.
                        await DisplayAlert(AppResources.Common_Info, removeResult.ErrorInfo.SuccessMessage, AppResources.Common_Ok);

                        // The card label and remove button are cleared only after the server
                        // confirms the removal.
                        LabelCurrentCardIdentity.Text = string.Empty;
                        LabelCurrentCardIdentity.IsVisible = false;

                        //ustaw widocznosc przycisku usuwania
                        FrameRemoveCardIdentity.IsVisible = false;
                        FrameRemoveCardIdentity.IsEnabled = false;

                        // Closes the "are you sure" popup that started this removal.
                        HidePopup(sender, e);

                        // Runs only when the card was marked in use; it hides the "+ card" labels,
                        // because the True image is visible at this point.
                        if (CheckBoxAccept1True.IsVisible)
                        {
                            LabelPlus.IsVisible = !CheckBoxAccept1True.IsVisible;
                            LabelCard.IsVisible = !CheckBoxAccept1True.IsVisible;

                            CheckBoxAccept1False.IsVisible = !CheckBoxAccept1False.IsVisible;
                            CheckBoxAccept1True.IsEnabled = !CheckBoxAccept1False.IsEnabled;
                            CheckBoxAccept1True.IsVisible = !CheckBoxAccept1True.IsVisible;
                            CheckBoxAccept1True.IsEnabled = !CheckBoxAccept1True.IsEnabled;
                        }

                        //ustaw zaznaczenie akceptacji
                        CheckBoxAccept1True.IsVisible = false;
                        CheckBoxAccept1True.IsEnabled = false;

                        CheckBoxAccept1False.IsVisible = false;
                        CheckBoxAccept1False.IsEnabled = false;

                        LabelCardVerification.IsVisible = false;

                        // The entry form is shown again so another card can be entered.
                        SetCardForm(true);
                    }
                }

                // Clears the overlay on success, on a server error and on a null result alike.
                SetLoading(false);
            }
            catch (Exception ex)
            {
                SetLoading(false);
                await DisplayAlert(AppResources.Common_CommunicationError, ex.Message, AppResources.Common_Ok);
            }
        }

        /// <summary>
        /// Saves a new card. Consent (check2) must be given first, and then every field must be
        /// filled.
        /// </summary>
        private async void SaveCard(object sender, EventArgs e)
        {
            // Consent is checked before anything else, so without it no overlay is shown and no
            // field is checked.
            if(!check2)
            {
                await DisplayAlert(AppResources.Common_Info, AppResources.PaymentPage_BeforeAcceptCardPayments, AppResources.Common_Ok);
                return;
            }

            // Month and year need at least two characters each. Their numeric form is parsed after
            // this check.
            if (String.IsNullOrWhiteSpace(EntryCardNumber.Text) ||
                 String.IsNullOrWhiteSpace(EntryExpiryMonth.Text) || EntryExpiryMonth.Text.Length < 2 || String.IsNullOrWhiteSpace(EntryExpiryYear.Text) || EntryExpiryYear.Text.Length < 2 ||
                 String.IsNullOrWhiteSpace(EntryCVVCode.Text))
            {
                await DisplayAlert(AppResources.Common_Error, AppResources.PaymentPage_EnterCorrectDataToSaveCard, AppResources.Common_Ok);
            }
            else
            {
                SetLoading(true);

                try
                {
                    var expireMonth = 0;

                    // Text that is not numeric gives 0 here, and 0 is sent to the server as is.
                    Int32.TryParse(EntryExpiryMonth.Text, out expireMonth);

                    var expireYear = 0;

                    Int32.TryParse(EntryExpiryYear.Text, out expireYear);

                    // The card number and CVV are sent as the raw entry text; only month and year
                    // are converted to numbers.
                    var saveCardRequest = new SaveCardRequest()
                    {
                        IdentityToken = App.IdentityToken,
                        CardNumber = EntryCardNumber.Text,
                        CardExpireMonth = expireMonth,
                        CardExpireYear = expireYear,
                        CardCVVCode = EntryCVVCode.Text
                    };

                    // The overlay set above stays on until this call and any alerts have finished.
                    var saveCardResult = await _client.SaveCard(saveCardRequest);

                    if (saveCardResult != null)
                    {
                        // Unlike the other calls, ErrorInfo may be null here. A null ErrorInfo
                        // counts as success.
                        if (saveCardResult.ErrorInfo != null && saveCardResult.ErrorInfo.IsError)
                        {
                            await DisplayAlert(AppResources.Common_Info, saveCardResult.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
                        }
                        else
                        {
                            // The success alert appears only when the server sends a non-blank
                            // message; otherwise the page updates silently.
                            if (saveCardResult.ErrorInfo != null && !string.IsNullOrWhiteSpace(saveCardResult.ErrorInfo.SuccessMessage))
                                await DisplayAlert(AppResources.Common_Info, saveCardResult.ErrorInfo.SuccessMessage, AppResources.Common_Ok);

                            // The label shows the number returned by the server, not the digits
                            // typed into the entry.
                            LabelCurrentCardIdentity.Text = saveCardResult.CardNumber;
                            LabelCurrentCardIdentity.IsVisible = true;

                            FrameRemoveCardIdentity.IsVisible = true;
                            FrameRemoveCardIdentity.IsEnabled = true;

                            // A newly saved card is marked in use and shown as awaiting
                            // verification until the next load from the server says otherwise.
                            CheckBoxAccept1True.IsEnabled = true;
                            CheckBoxAccept1True.IsVisible = true;

                            CheckBoxAccept1False.IsEnabled = false;
                            CheckBoxAccept1False.IsVisible = false;

                            // The card number and CVV are cleared from the entries once the server
                            // has accepted them.
                            EntryCardNumber.Text = string.Empty;
                            EntryCVVCode.Text = string.Empty;
                            EntryExpiryMonth.Text = string.Empty;
                            EntryExpiryYear.Text = string.Empty;
                            LabelCardVerification.IsVisible = true;

                            SetCardForm(false);

                            // If the server returns a link, it is opened outside the app, for
                            // example for the card to be confirmed there.
                            if(!string.IsNullOrWhiteSpace(saveCardResult.Link))
                            {
                                Device.OpenUri(new Uri(saveCardResult.Link));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
                }

                // Runs after both success and failure, since the catch takes every exception.
                SetLoading(false);
            }
        }

        /// <summary>
        /// Switches between paying by card and paying from the wallet. It does nothing while both
        /// images are disabled, which is the state when no card is saved.
        /// </summary>
        private async void ChangeCheck1(object sender, EventArgs e)
        {
            // Both images start disabled in InitializeComponent and become enabled only when
            // SetResources or SaveCard finds a card.
            if (CheckBoxAccept1False.IsEnabled || CheckBoxAccept1True.IsEnabled)
            {
                try
                {
                    SetLoading(true);

                    // The request asks for the opposite of what is shown: with the True image
                    // visible, meaning the card is in use, UseCard is false, and the reverse.
                    var updateRequest = new UpdateUsingCardRequest()
                    {
                        IdentityToken = App.IdentityToken,
                        UseCard = !CheckBoxAccept1True.IsVisible
                    };

                    var updateResult = await _client.UpdateUsingCard(updateRequest);

                    if (updateResult != null)
                    {
                        // ErrorInfo is read without a null check, so a result without it goes to
                        // the communication error alert.
                        if (updateResult.ErrorInfo.IsError)
                        {
                            await DisplayAlert(AppResources.Common_Error, updateResult.ErrorInfo.ErrorMessage, AppResources.Common_Ok);
                        }
                        else
                        {

                            // The success alert is awaited before the images swap, so the display
                            // changes only after the user dismisses it.
                            await DisplayAlert(AppResources.Common_Info, updateResult.ErrorInfo.SuccessMessage, AppResources.Common_Ok);

                            // The checkbox images are swapped only after the server accepts the
                            // change, so the display never gets ahead of the server.
                            LabelPlus.IsVisible = !CheckBoxAccept1True.IsVisible;
                            LabelCard.IsVisible = !CheckBoxAccept1True.IsVisible;

                            CheckBoxAccept1False.IsVisible = !CheckBoxAccept1False.IsVisible;
                            CheckBoxAccept1False.IsEnabled = !CheckBoxAccept1False.IsEnabled;
                            CheckBoxAccept1True.IsVisible = !CheckBoxAccept1True.IsVisible;
                            CheckBoxAccept1True.IsEnabled = !CheckBoxAccept1True.IsEnabled;
                        }
                    }
                }
                catch (Exception ex)
                {
                    await DisplayAlert(AppResources.Common_CommunicationError, ex.Message, AppResources.Common_Ok);
                }

                SetLoading(false);
            }
        }

        /// <summary>
        /// Flips the local consent checkbox and keeps check2 in step with it. No server call is
        /// made.
        /// </summary>
        private void ChangeCheck2(object sender, EventArgs e)
        {
            // The pair starts with only the False image visible, and flipping both keeps exactly
            // one visible.
            CheckBoxAccept2False.IsVisible = !CheckBoxAccept2False.IsVisible;
            CheckBoxAccept2True.IsVisible = !CheckBoxAccept2True.IsVisible;
            check2 = CheckBoxAccept2True.IsVisible;
        }

        /// <summary>
        /// Switches the whole new-card form on or off, including the consent row and the save
        /// button.
        /// </summary>
        private void SetCardForm(bool isShowing)
        {
            EntryCardNumber.IsVisible = isShowing;
            LabelCardNumber.IsVisible = isShowing;
            StackLayoutExpiryMonthYear.IsVisible = isShowing;
            LabelExpiryDate.IsVisible = isShowing;
            EntryCVVCode.IsVisible = isShowing;
            LabelCVVCode.IsVisible = isShowing;

            StackLayoutUseCard.IsVisible = isShowing;
            FrameSaveCardData.IsVisible = isShowing;
        }

        /// <summary>
        /// Opened by the remove button; the popup's Yes runs RemoveCardIdentity and its No runs
        /// HidePopup.
        /// </summary>
        private void ShowPopup(object sender, EventArgs e)
        {
            Popup.IsEnabled = true;
            Popup.IsVisible = true;
        }

        /// <summary>
        /// Also called directly by RemoveCardIdentity after a successful removal.
        /// </summary>
        private void HidePopup(object sender, EventArgs e)
        {
            Popup.IsEnabled = false;
            Popup.IsVisible = false;
        }

        /// <summary>
        /// Called both by the hamburger image and by the strip to the right of the menu, so either
        /// one toggles it.
        /// </summary>
        private void OnSlideMenu(object sender, EventArgs e)
        {
            SlideMenu.IsVisible = !SlideMenu.IsVisible;
            SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
        }

        /// <summary>
        /// Disables all page content and shows the overlay, so taps are ignored while a call is
        /// running.
        /// </summary>
        private void SetLoading(bool isLoading)
        {
            // Content is the whole main grid, so every control, including the popup and the menu,
            // ignores input while loading.
            Content.IsEnabled = !isLoading;
            LoadingScreen.IsVisible = isLoading;
        }

        /// <summary>
        /// Shows the balance; SetUserProperties writes it.
        /// </summary>
        private Label LabelAccountBallance;
        private Label LabelAccountState;
        private Label LabelPlus;
        private Label LabelCard;
        /// <summary>
        /// Top-up amount entry, prefilled with "30" and read by OnPay.
        /// </summary>
        private Entry EntryZL;
        private Label LabelAddCredits;
        private Entry EntryPromoCode;
        private Label LabelUseCode;
        /// <summary>
        /// Card-in-use pair: when a card is saved exactly one is visible and enabled, and when no
        /// card is saved both are hidden and disabled.
        /// </summary>
        private Image CheckBoxAccept1False;
        private Image CheckBoxAccept1True;
        private Label LabelAccept1;
        /// <summary>
        /// Shows the saved card number from the server; it is hidden and emptied after removal.
        /// </summary>
        private Label LabelCurrentCardIdentity;
        private Label LabelRemoveCardIdentity;
        /// <summary>
        /// Remove button; it is visible only while a card is saved, and its tap opens the
        /// confirmation popup.
        /// </summary>
        private Frame FrameRemoveCardIdentity;
        private Entry EntryCardNumber;
        private Label LabelCardNumber;
        /// <summary>
        /// "Card verification in progress" notice; SaveCard shows it and SetResources sets it from
        /// the server flag.
        /// </summary>
        private Label LabelCardVerification;
        private StackLayout StackLayoutExpiryMonthYear;
        private Entry EntryExpiryMonth;
        private Entry EntryExpiryYear;
        private Label LabelExpiryDate;
        private Entry EntryCVVCode;
        private Label LabelCVVCode;
        private StackLayout StackLayoutUseCard;
        /// <summary>
        /// Consent pair for card payments; it starts with the False image visible, and check2
        /// mirrors the True image.
        /// </summary>
        private Image CheckBoxAccept2False;
        private Image CheckBoxAccept2True;
        private Label LabelAccept2;
        private Label LabelSaveCardData;
        private Frame FrameSaveCardData;
        /// <summary>
        /// Confirmation popup for removing the card; it spans the whole page so it covers the other
        /// controls.
        /// </summary>
        private Grid Popup;
        private Label LabelInfoPopup;
        private Label LabelYes;
        private Label LabelNo;
        /// <summary>
        /// Slide menu overlay toggled by OnSlideMenu; its left part holds the menu control and its
        /// right part closes it.
        /// </summary>
        private Grid SlideMenu;
        /// <summary>
        /// Loading overlay shown by SetLoading; it is always spinning and only its visibility
        /// changes.
        /// </summary>
        private ActivityIndicator LoadingScreen;

        /// <summary>
        /// Builds the whole layout in code. Popup, SlideMenu and LoadingScreen are added last and
        /// span all four rows, so they draw over the payment controls when visible.
        /// </summary>
        private void InitializeComponent()
        {
            Color GreenColor = Color.FromRgb(35, 165, 56);
            Color YellowColor = Color.FromRgb(255, 195, 39);
            Color TransparentYellowColor = Color.FromRgba(255, 195, 39, 0);
            Color GrayColor = Color.FromRgb(88, 88, 90);
            Color LightGreenColor = Color.FromRgb(118, 226, 135);
            Color EntryBackgroundColor = Color.FromRgba(135, 195, 164, 0);

            NavigationPage.SetHasNavigationBar(this, false);
            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0);

            Grid MainGrid = new Grid { RowSpacing = 0 };
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            MainGrid.Children.Add(new BoxView { Color = GreenColor }, 0, 0);
            MainGrid.Children.Add(new Image { Source = "CityBackgroundPayment.png", Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.Fill, Margin = new Thickness(0, 0, 0, 20) }, 0, 1);
            MainGrid.Children.Add(new BoxView { Color = GreenColor }, 0, 2);
            MainGrid.Children.Add(new BoxView { Color = GreenColor }, 0, 3);

            Grid HeaderGrid = new Grid();
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Image BackImage = new Image { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Start, Source = "Back.png", HeightRequest = 30, Margin = new Thickness(20, 0, 0, 0) };
            TapGestureRecognizer BackTap = new TapGestureRecognizer();
            BackTap.Tapped += OnCallBackToMenu;
            BackImage.GestureRecognizers.Add(BackTap);
            HeaderGrid.Children.Add(BackImage, 0, 0);
            HeaderGrid.Children.Add(new Image { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Source = "MobileLogo.png" }, 1, 0);
            Image MenuImage = new Image { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.End, Source = "Hamburger.png", HeightRequest = 20, Margin = new Thickness(0, 0, 20, 0) };
            TapGestureRecognizer MenuTap = new TapGestureRecognizer();
            MenuTap.Tapped += OnSlideMenu;
            MenuImage.GestureRecognizers.Add(MenuTap);
            HeaderGrid.Children.Add(MenuImage, 2, 0);
            MainGrid.Children.Add(HeaderGrid, 0, 0);

            Grid AccountGrid = new Grid { Padding = new Thickness(0, 10, 0, 0) };
            LabelAccountBallance = new Label { Text = "0,00", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 20, TextColor = Color.White };
            LabelAccountState = new Label { Text = "STAN KONTA", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 8, TextColor = Color.White };
            StackLayout AccountStateLayout = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            AccountStateLayout.Children.Add(LabelAccountBallance);
            AccountStateLayout.Children.Add(LabelAccountState);
            LabelPlus = new Label { Text = "   +   ", IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 20, TextColor = Color.White };
            LabelCard = new Label { Text = "KARTA", IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 20, TextColor = Color.White };
            StackLayout AccountLayout = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            AccountLayout.Children.Add(AccountStateLayout);
            AccountLayout.Children.Add(LabelPlus);
            AccountLayout.Children.Add(LabelCard);
            Frame AccountFrame = new Frame { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.Center, BackgroundColor = GreenColor, CornerRadius = 30, Padding = new Thickness(20, 0, 20, 0), HeightRequest = 60, Content = AccountLayout };
            AccountGrid.Children.Add(AccountFrame);
            MainGrid.Children.Add(AccountGrid, 0, 1);

            Grid PaymentGrid = new Grid();
            PaymentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            PaymentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            PaymentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            PaymentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PaymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            EntryZL = new Entry { Text = "30", HorizontalTextAlignment = TextAlignment.Center, FontSize = 20, Keyboard = Keyboard.Numeric, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Center, BackgroundColor = GreenColor, TextColor = Color.White };
            PaymentGrid.Children.Add(EntryZL, 1, 0);

            LabelAddCredits = new Label { Text = "DOŁADUJ", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, Margin = new Thickness(20, 0, 20, 0), FontSize = 15, BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            Frame AddCreditsFrame = new Frame { BackgroundColor = YellowColor, CornerRadius = 20, Padding = new Thickness(0), HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Center, HeightRequest = 40, Content = LabelAddCredits };
            TapGestureRecognizer AddCreditsTap = new TapGestureRecognizer();
            AddCreditsTap.Tapped += OnPay;
            AddCreditsFrame.GestureRecognizers.Add(AddCreditsTap);
            PaymentGrid.Children.Add(AddCreditsFrame, 2, 0);

            EntryPromoCode = new Entry { Placeholder = "KOD", PlaceholderColor = LightGreenColor, HorizontalTextAlignment = TextAlignment.Center, FontSize = 20, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Center, BackgroundColor = GreenColor, TextColor = Color.White };
            PaymentGrid.Children.Add(EntryPromoCode, 1, 1);

            LabelUseCode = new Label { Text = "UŻYJ KODU", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 15, Margin = new Thickness(20, 0, 20, 0), BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            Frame UseCodeFrame = new Frame { BackgroundColor = YellowColor, CornerRadius = 20, Padding = new Thickness(0), HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Center, HeightRequest = 40, Content = LabelUseCode };
            TapGestureRecognizer UseCodeTap = new TapGestureRecognizer();
            UseCodeTap.Tapped += UsePromoCode;
            UseCodeFrame.GestureRecognizers.Add(UseCodeTap);
            PaymentGrid.Children.Add(UseCodeFrame, 2, 1);

            StackLayout Accept1Layout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill };
            TapGestureRecognizer Accept1Tap = new TapGestureRecognizer();
            Accept1Tap.Tapped += ChangeCheck1;
            Accept1Layout.GestureRecognizers.Add(Accept1Tap);
            CheckBoxAccept1False = new Image { Source = "CheckBoxFalse.png", HeightRequest = 30, VerticalOptions = LayoutOptions.Center, IsVisible = false, IsEnabled = false };
            Accept1Layout.Children.Add(CheckBoxAccept1False);
            CheckBoxAccept1True = new Image { Source = "CheckBoxTrue.png", HeightRequest = 30, VerticalOptions = LayoutOptions.Center, IsVisible = false, IsEnabled = false };
            Accept1Layout.Children.Add(CheckBoxAccept1True);
            LabelAccept1 = new Label { FontSize = 14, Text = "UŻYJ KARTY ZAMIAST PORTFELA", TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Start, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill };
            Accept1Layout.Children.Add(LabelAccept1);
            PaymentGrid.Children.Add(Accept1Layout, 1, 3, 3, 4);

            LabelCurrentCardIdentity = new Label { Text = "", HorizontalTextAlignment = TextAlignment.Start, HorizontalOptions = LayoutOptions.Fill, VerticalTextAlignment = TextAlignment.Center, FontSize = 15, BackgroundColor = TransparentYellowColor, IsVisible = false, TextColor = Color.White };
            PaymentGrid.Children.Add(LabelCurrentCardIdentity, 1, 4);

            LabelRemoveCardIdentity = new Label { Text = "USUŃ", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 15, BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            FrameRemoveCardIdentity = new Frame { BackgroundColor = GrayColor, CornerRadius = 20, Padding = new Thickness(0), VerticalOptions = LayoutOptions.Center, WidthRequest = 150, HeightRequest = 40, IsVisible = false, Content = LabelRemoveCardIdentity };
            TapGestureRecognizer RemoveCardTap = new TapGestureRecognizer();
            RemoveCardTap.Tapped += ShowPopup;
            FrameRemoveCardIdentity.GestureRecognizers.Add(RemoveCardTap);
            PaymentGrid.Children.Add(FrameRemoveCardIdentity, 2, 4);

            EntryCardNumber = new Entry { PlaceholderColor = LightGreenColor, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, FontSize = 15, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, BackgroundColor = EntryBackgroundColor, TextColor = Color.White };
            PaymentGrid.Children.Add(EntryCardNumber, 1, 4);

            LabelCardNumber = new Label { Text = "Numer karty", HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, FontSize = 15, BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            PaymentGrid.Children.Add(LabelCardNumber, 2, 4);

            LabelCardVerification = new Label { Text = "TRWA WERYFIKACJA KARTY... ", IsVisible = false, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, FontSize = 20, FontAttributes = FontAttributes.Bold, BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            PaymentGrid.Children.Add(LabelCardVerification, 1, 3, 5, 6);

            StackLayoutExpiryMonthYear = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill };
            EntryExpiryMonth = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand, Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.Center, BackgroundColor = EntryBackgroundColor, TextColor = Color.White };
            StackLayoutExpiryMonthYear.Children.Add(EntryExpiryMonth);
            StackLayoutExpiryMonthYear.Children.Add(new Label { Text = "/", HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, FontSize = 15, BackgroundColor = TransparentYellowColor, TextColor = Color.White });
            EntryExpiryYear = new Entry { Keyboard = Keyboard.Numeric, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, BackgroundColor = EntryBackgroundColor, TextColor = Color.White };
            StackLayoutExpiryMonthYear.Children.Add(EntryExpiryYear);
            PaymentGrid.Children.Add(StackLayoutExpiryMonthYear, 1, 5);

            LabelExpiryDate = new Label { Text = "Data ważności MM/YY", HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, FontSize = 15, BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            PaymentGrid.Children.Add(LabelExpiryDate, 2, 5);

            EntryCVVCode = new Entry { PlaceholderColor = LightGreenColor, HorizontalTextAlignment = TextAlignment.Center, Keyboard = Keyboard.Numeric, FontSize = 15, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, BackgroundColor = EntryBackgroundColor, TextColor = Color.White };
            PaymentGrid.Children.Add(EntryCVVCode, 1, 6);

            LabelCVVCode = new Label { Text = "Kod CVV", HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, FontSize = 15, BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            PaymentGrid.Children.Add(LabelCVVCode, 2, 6);

            StackLayoutUseCard = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill };
            TapGestureRecognizer Accept2Tap = new TapGestureRecognizer();
            Accept2Tap.Tapped += ChangeCheck2;
            StackLayoutUseCard.GestureRecognizers.Add(Accept2Tap);
            CheckBoxAccept2False = new Image { Source = "CheckBoxFalse.png", HeightRequest = 30, VerticalOptions = LayoutOptions.Center, IsVisible = true, IsEnabled = true };
            StackLayoutUseCard.Children.Add(CheckBoxAccept2False);
            CheckBoxAccept2True = new Image { Source = "CheckBoxTrue.png", HeightRequest = 30, VerticalOptions = LayoutOptions.Center, IsVisible = false, IsEnabled = true };
            StackLayoutUseCard.Children.Add(CheckBoxAccept2True);
            LabelAccept2 = new Label { FontSize = 14, Text = "AKCEPTUJĘ UŻYCIE KARTY", TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Start, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill };
            StackLayoutUseCard.Children.Add(LabelAccept2);
            PaymentGrid.Children.Add(StackLayoutUseCard, 1, 3, 7, 8);

            LabelSaveCardData = new Label { Text = "ZAPISZ DANE KARTY", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 15, BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            FrameSaveCardData = new Frame { BackgroundColor = GrayColor, CornerRadius = 20, Padding = new Thickness(0), Margin = new Thickness(0, 20, 0, 0), VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill, HeightRequest = 40, Content = LabelSaveCardData };
            TapGestureRecognizer SaveCardTap = new TapGestureRecognizer();
            SaveCardTap.Tapped += SaveCard;
            FrameSaveCardData.GestureRecognizers.Add(SaveCardTap);
            PaymentGrid.Children.Add(FrameSaveCardData, 1, 3, 8, 9);

            MainGrid.Children.Add(PaymentGrid, 0, 2);

            Popup = new Grid { IsVisible = false, IsEnabled = false };
            Popup.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Popup.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            Popup.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Popup.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            Popup.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Popup.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            LabelInfoPopup = new Label { Text = "Czy na pewno?", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 20, BackgroundColor = TransparentYellowColor, TextColor = Color.Black };
            LabelYes = new Label { Text = "Tak", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 15, Margin = new Thickness(40, 0, 40, 0), BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            Frame YesFrame = new Frame { BackgroundColor = GrayColor, CornerRadius = 20, Padding = new Thickness(0), HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, HeightRequest = 40, Content = LabelYes };
            TapGestureRecognizer YesTap = new TapGestureRecognizer();
            YesTap.Tapped += RemoveCardIdentity;
            YesFrame.GestureRecognizers.Add(YesTap);
            LabelNo = new Label { Text = "Nie", HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontSize = 15, Margin = new Thickness(40, 0, 40, 0), BackgroundColor = TransparentYellowColor, TextColor = Color.White };
            Frame NoFrame = new Frame { BackgroundColor = GrayColor, CornerRadius = 20, Padding = new Thickness(0), HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center, HeightRequest = 40, Content = LabelNo };
            Grid.SetRow(NoFrame, 1);
            Grid.SetColumn(NoFrame, 2);
            TapGestureRecognizer NoTap = new TapGestureRecognizer();
            NoTap.Tapped += HidePopup;
            NoFrame.GestureRecognizers.Add(NoTap);
            StackLayout PopupButtonsLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill };
            PopupButtonsLayout.Children.Add(YesFrame);
            PopupButtonsLayout.Children.Add(NoFrame);
            StackLayout PopupLayout = new StackLayout();
            PopupLayout.Children.Add(LabelInfoPopup);
            PopupLayout.Children.Add(PopupButtonsLayout);
            Frame PopupFrame = new Frame { BackgroundColor = Color.FromRgba(255, 255, 255, 239), OutlineColor = Color.Black, CornerRadius = 20, VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill, Content = PopupLayout };
            Popup.Children.Add(PopupFrame, 1, 1);
            MainGrid.Children.Add(Popup, 0, 1, 0, 4);

            SlideMenu = new Grid { IsVisible = false, IsEnabled = false };
            SlideMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            SlideMenu.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            SlideMenu.Children.Add(new ApplicationControls.SlideMenu(), 0, 0);
            BoxView SlideMenuClose = new BoxView();
            TapGestureRecognizer SlideMenuCloseTap = new TapGestureRecognizer();
            SlideMenuCloseTap.Tapped += OnSlideMenu;
            SlideMenuClose.GestureRecognizers.Add(SlideMenuCloseTap);
            SlideMenu.Children.Add(SlideMenuClose, 1, 0);
            MainGrid.Children.Add(SlideMenu, 0, 1, 0, 4);

            LoadingScreen = new ActivityIndicator { BackgroundColor = Color.FromRgba(109, 109, 109, 127), Color = Color.White, IsRunning = true, IsVisible = false };
            MainGrid.Children.Add(LoadingScreen, 0, 1, 0, 4);

            Content = MainGrid;
        }
    }
}
