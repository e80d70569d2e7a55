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
        /// Builds the page and works out the ride total. InitializeComponent must run first,
        /// because every control set below is created there.
        /// </summary>
        public PaymentPage ()
		{
            this.InitializeComponent();

            // These override the states given at creation: both "unchecked" images start visible
            // and enabled, and both "checked" images start hidden. The two flags below must match
            // that picture, since ChangeCheck1 and ChangeCheck2 decide their next state from the
            // flags alone.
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

            StackLayoutUseCard.IsVisible = false;
            FrameRemoveCardIdentity.IsVisible = false;
            FrameSaveCardData.IsVisible = false;
            LabelCardNumber.IsVisible = false;
            LabelCardVerification.IsVisible = false;
            StackLayoutExpiryMonthYear.IsVisible = false;
            LabelCVVCode.IsVisible = false;
            LabelCurrentCardIdentity.IsVisible = false;

            OptionCurrentProductPrice = 0;
            OptionSettlement = 0;

            // The kilometre part is the closing cost minus the reservation amount, so adding the
            // amount back makes the gross equal to the closing cost. For example, amount 12 and
            // closing cost 20 give km costs 8, gross 20 and TemporaryAmount 2000.
            decimal SpecifiedKilometersCosts = RealTimeReservationFolder.ReservationClosingKilometersCost - RealTimeReservationFolder.ReservationAmount;
            ReservationGross = Convert.ToDecimal(RealTimeReservationFolder.ReservationAmount) + Convert.ToDecimal(SpecifiedKilometersCosts);
            // Hundredths of the gross; 20 becomes 2000.
            TemporaryAmount = ReservationGross * 100;
        }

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

        /// <summary>
        /// Hides the menu and any loading dialog left open by the previous page, and reapplies
        /// localized texts over the hardcoded ones.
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
        /// Back closes the topmost overlay first: the menu, then the popup. It leaves the page only
        /// when neither is open.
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
        /// Runs only while PromoCode is null; otherwise the tap does nothing.
        /// </summary>
        public async void UsePromoCode(object sender, EventArgs eventArgs)
        {
            if (PromoCode == null)
            {
                UserLogin TemporaryUserLogin = new UserLogin();
                string Account = "X-AccountCode: " + TemporaryUserLogin.AccountCode;
                string XCode = "X-Code: " + EntryPromoCode.Text;
                string Url = ResourcesDataContext.ResourcesUserPromoCodeCredits;

                HttpClient client = new HttpClient();
                client.SetApiRequestHeaders();
                // Each header is written as "Name: value" and split on ": ". Only the piece after
                // the first separator is sent, so a code that itself contains ": " is sent cut
                // short.
                client.DefaultRequestHeaders.Add(Account.Split(new[] { ": " }, StringSplitOptions.None)[0], Account.Split(new[] { ": " }, StringSplitOptions.None)[1]);
                client.DefaultRequestHeaders.Add(XCode.Split(new[] { ": " }, StringSplitOptions.None)[0], XCode.Split(new[] { ": " }, StringSplitOptions.None)[1]);
                // If this throws, nothing here catches it, and the client is not disposed.
                HttpResponseMessage response = await client.GetAsync(Url);
                System.Net.HttpStatusCode ResultCode = response.StatusCode;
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
                client.Dispose();
            }
        }

        /// <summary>
        /// Any exception in this flow, including a null status result or an unparsable amount, ends
        /// in the same connection toast.
        /// </summary>
        public async void OnPay(object sender, EventArgs eventArgs)
        {
            try
            {
                // The first press stores the checker result in IsCheckerVerificationFound. Every
                // later press forces the local result to false, so a card that needs checking then
                // gets the choose-option alert.
                PaymentPage.IsCheckerVerificationCorrect(true);
                bool IsCheckerVerificationCorrect = PaymentPage.IsCheckerVerificationCorrect();
                if (IsCheckerVerificationFound == false) { IsCheckerVerificationFound = IsCheckerVerificationCorrect; }
                else if (IsCheckerVerificationFound == true) { IsCheckerVerificationCorrect = false; }

                var UserCreditsRequest = await new UserCreditsRequestClient().GetStatus();
                // FirstOrDefault yields null on an empty list, and the next line then throws into
                // the catch below.
                var UserCreditsRequestResult = UserCreditsRequest.Select(data => data).FirstOrDefault();
                string UserCardIdentity = UserCreditsRequestResult.CreditIdentity;

                // At least one of the two checkboxes must be ticked before any payment is
                // attempted.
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
                    UserDialogs.Instance.ShowLoading(GlobalResource.PaymentConfirmationPay);
                    // Not awaited, so the removal runs alongside the payment below.
                    new UserCreditsRequestClient().RemoveCredits();
                    await SendPaymentInformation(UserCreditsRequestResult, UserCardIdentity, true);
                    SendEvent("Payment", "Click", "PaymentButton");
                }
                else if(UserCreditsRequestResult.IsCreditToCheck == false)
                {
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
                UserDialogs.Instance.ShowToast("Nie udało się połączyć. Sprawdź połączenie z internetem", TimeSpan.FromSeconds(2));
            }
        }
        /// <summary>
        /// Sends the charge, and only after it succeeds marks the reservation as paid and closes
        /// it. Loading is hidden on every path that returns normally.
        /// </summary>
        private async Task SendPaymentInformation(CreditsRequest UserCreditsRequestResult, string UserCardIdentity, bool IsCredit)
        {
            UserCredits TemporaryUserCredits = new UserCredits();
            TemporaryUserCredits.CreditType = EntryZL.Text.StripNonNumeric();
            TemporaryUserCredits.CreditValue = ReservationGross.ToString();
            // Amount typed minus gross, in hundredths. Typed 30 and gross 20 give 1000.
            // decimal.Parse throws on empty or non-numeric text, and the caller's catch reports
            // it.
            TemporaryUserCredits.CreditToPay = (decimal.Parse(EntryZL.Text) - ReservationGross) * 100;
            TemporaryUserCredits.CreditSettlement = OptionSettlement * 100;
            // The token is built from the gross in hundredths, not from the typed amount.
            TemporaryUserCredits.CreditToken = new SecurityIdentity().GetSecurityIdentity("Amount=" + (ReservationGross * 100).ToString());
            TemporaryUserCredits.CreditCurrency = UserCreditsRequestResult.Credit.CreditCurrency;
            TemporaryUserCredits.CreditAccountKey = UserCreditsRequestResult.Credit.CreditAccountKey;
            TemporaryUserCredits.CreditNumber = UserCreditsRequestResult.Credit.CreditNumber;
            TemporaryUserCredits.CreditFullname = UserCreditsRequestResult.Credit.CreditFullname;
            TemporaryUserCredits.CreditMonthDate = UserCreditsRequestResult.Credit.CreditMonthDate;
            TemporaryUserCredits.CreditYearDate = UserCreditsRequestResult.Credit.CreditYearDate;
            TemporaryUserCredits.CreditCVV = UserCreditsRequestResult.Credit.CreditCVV;
            // Set before the request, so it changes even when the charge fails.
            UserCredits.CurrentCreditAccountGUID = TemporaryUserCredits.CreditAccountKey;
            bool IsCreditOperationCorrect = false;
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
                // Set before the close call and kept even if that call returns false.
                RealTimeReservationFolder.IsClosingPaid = true;
                var ResultStatus = await new OrderFolderClient().EditReservationToClose(RealTimeReservationFolder, UserCardIdentity, UserCreditsRequestResult);
                if (ResultStatus == true)
                {
                    // Saved cards are disabled only after the reservation closes successfully.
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
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowToast(GlobalResource.PaymentInfo + ": " + GlobalResource.PaymentServerResponse, TimeSpan.FromSeconds(3));
            }
        }
        

        /// <summary>
        /// Toggles the first option by swapping which image is shown. Accept1Active is the state
        /// that OnPay reads.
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
        /// Same toggle for the card-acceptance option, read by OnPay and RemoveCardIdentity.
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
        /// With acceptance ticked, clears the shown card and sends an empty card record. Otherwise
        /// it resends the card typed in the entries.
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
                PaymentPage.IsPaymentScreenActive = false;
                Popup.IsVisible = false;
            }
            else
            {
                // Reads the entry fields, and int.Parse throws on empty or non-numeric text.
                // Nothing in this handler catches that.
                SaveCardData(false);
            }
        }
        public async void SaveCard(object sender, EventArgs eventArgs)
        {
            SaveCardData(false);
            // Not awaited; the page is popped without waiting for cards to be disabled.
            new UserCreditsRequestClient().DisabledCards();
            // Assumes this page was pushed modally.
            await Navigation.PopModalAsync();
        }
        /// <summary>
        /// Sends card data to the account with no amount to pay. The verification flags are cleared
        /// both before and after the record is built.
        /// </summary>
        public void SaveCardData(bool IsCurrentCardSelected)
        {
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
                // MonthFill holds the day of the month. PadLeft(1) never adds a character.
                DateTime DateTimeInformation = DateTime.Now;
                string MonthFill = DateTimeInformation.Day.ToString().PadLeft(1, '0');
                string YearFill = DateTimeInformation.Year.ToString().PadLeft(4, '0');
                TemporaryUserCredits.CreditCurrency = "PLN";
                TemporaryUserCredits.CreditAccountKey = new UserLogin().AccountCode;
                // Spaces are removed so a grouped card number is sent as digits only. A null Text
                // throws here.
                string EntryCardNumberCleared = EntryCardNumber.Text.Replace(" ", string.Empty);
                TemporaryUserCredits.CreditNumber = EntryCardNumberCleared;
                TemporaryUserCredits.CreditMonthDate = int.Parse(EntryExpiryMonth.Text);
                TemporaryUserCredits.CreditYearDate = int.Parse(EntryExpiryYear.Text);
                TemporaryUserCredits.CreditCVV = int.Parse(EntryCVVCode.Text);
                TemporaryUserCredits.CreditSettlement = 0;
                TemporaryUserCredits.CreditFullname = new UserLogin().Name + " " + new UserLogin().Surname;
                TemporaryUserCredits.CreditOperationMonth = MonthFill;
                TemporaryUserCredits.CreditOperationYear = YearFill;
            }
            else
            {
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
            // These overwrite the operation fields in both branches, so the values set above never
            // reach the request.
            DateTime DateTimeInformationNow = DateTime.Now;
            TemporaryUserCredits.CreditOperationMonth = DateTimeInformationNow.Day.ToString().PadLeft(1, '0');
            TemporaryUserCredits.CreditOperationYear = DateTimeInformationNow.Year.ToString().PadLeft(4, '0');
            TemporaryUserCredits.CreditValue = ReservationGross.ToString();
            // Always zero: this call records the card and charges nothing.
            TemporaryUserCredits.CreditToPay = (ReservationGross - ReservationGross) * 100;
            TemporaryUserCredits.CreditSettlement = OptionSettlement * 100;
            CardVerificationInformation.IsCheckerActionCorrect = false;
            CardVerificationInformation.IsCheckerVerificationCorrect = false;
            CardVerificationInformation.IsCheckerVerificationMonthInformation = false;
            CardVerificationInformation.IsCheckerVerificationYearInformation = false;
            CardVerificationInformation.IsCheckerVerificationCVVInformation = false;
            CardVerificationInformation.IsCheckerVerificationNumberCorrect = false;
            // Not awaited, so failures are not reported and the caller continues immediately.
            new UserCredits().SetUserAccountCredit(TemporaryUserCredits, false);
        }
    }
}
