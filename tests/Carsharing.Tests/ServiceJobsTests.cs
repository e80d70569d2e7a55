/*
 * End-to-end phone tests for reporting a problem, topping up and paying by card, editing account
 * data and document photos, consents, contact actions and outbound links. Each test opens a
 * PhoneSession and logs in where needed. It drives the UI with commands, then checks the rendered
 * screen, the server's State (users, notes, payments), and the phone's Output, where every opened
 * URI is logged as an OPEN line. Png writes blank temporary images of a chosen size for gallery
 * and camera picks, and ImageSharp reads back the size of each saved photo so that resizing can be
 * measured.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LorraLia.Carsharing.Mobile.Portable;
using Scooter.Repo.Shared.ScooterServices.Common;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

namespace Carsharing.Tests
{
    /// <summary>Jobs 12-17: report a problem, payment, my account, my consents, contact, links.</summary>
    public class ServiceJobsTests
    {
        /// <summary>
        /// The seeded login that most tests log in with.
        /// </summary>
        const string Jan = "jan.kowalski@example.com";

        /// <summary>
        /// Saves a blank image of the given size as a PNG under a unique temp name and returns its
        /// path.
        /// </summary>
        static string Png(int width, int height)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (var image = new Image<Rgba32>(width, height)) image.SaveAsPng(path);
            return path;
        }

        /// <summary>
        /// Single fails the test if the login is missing or appears twice in the server's users.
        /// </summary>
        static ScooterServer.User User(PhoneSession phone, string login = Jan) => phone.Server.State.Users.Single(u => u.Login == login);

        [Fact]
        public void ReportProblem_FromHistoryEntryWithGalleryPhotoReachesTheServer()
        {
            var png = Png(40, 30);
            using (var phone = new PhoneSession())
            {
                // An ended ride on vehicle 2 ("WR 102H") is added for user 1, so the history
                // offers an entry whose registration can prefill the report form.
                phone.Server.State.Rides.Add(new ScooterServer.Ride { UserId = 1, Entry = new UserHistoryDto { DeviceId = 2, DeviceNumber = "102", RegisterNumber = "WR 102H", StartTime = DateTime.Now.AddHours(-1), EndTime = DateTime.Now } });
                // English is chosen so the label check below can match English text.
                phone.Do("tap OnSlideLanguage", "tap OnUkClick");
                phone.LogIn();
                // The report form is reached from the map and the history entry, and the
                // description is typed before the photo pick, so the test shows the text survives
                // the gallery round trip.
                phone.Do("position 51.11 17.03", "tap OnCallGoToOsMap", "map 1", "tap OnClickYes", "tap ReportProblemButton", "type ProblemDescriptionInput Flat tyre");
                Assert.Contains("LabelProblemDescription \"Problem description\"", phone.Screen);
                phone.Do("gallery " + png, "tap BtnPickFoto");
                Assert.StartsWith("== BugReportingPage", phone.Screen);
                // The registration comes from the history entry, and the typed description is
                // still in place.
                Assert.Contains("VehicleRegistrationNumberInput \"WR 102H\"", phone.Screen);
                Assert.Contains("ProblemDescriptionInput \"Flat tyre\"", phone.Screen);
                phone.Do("tap OnCallSend", "answer yes");
                // After sending and confirming, the form is cleared.
                Assert.Contains("VehicleRegistrationNumberInput \"\"", phone.Screen);
                var note = Assert.Single(phone.Server.State.Notes);
                Assert.Equal(("Flat tyre", 2), (note.Description, note.VehicleId));
                // The 40x30 photo arrives as the Base64 of the file's exact bytes.
                Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(png)), note.Picture);
                phone.Do("back");
                Assert.StartsWith("== MainPage", phone.Screen);
            }
        }

        /// <summary>
        /// Missing registration or description is stopped by the app with an information alert. An
        /// unknown registration is refused by the server with an error alert. In every case no note
        /// is stored.
        /// </summary>
        [Theory]
        [InlineData("", "Flat tyre", "\"Informacja\" \"Należy wprowadzić numer rejestracji")]
        [InlineData("WR 101H", "", "\"Informacja\" \"Należy wprowadzić opis problemu")]
        [InlineData("XX 000", "Flat tyre", "\"Błąd\" \"No vehicle is registered as 'XX 000'.\"")]
        public void ReportProblem_NeedsRegistrationAndDescription(string registration, string description, string alert)
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                // Concatenating an empty argument types nothing, which leaves that field empty.
                phone.Do("tap OnSlideMenu", "tap OnCallBug", "type VehicleRegistrationNumberInput " + registration, "type ProblemDescriptionInput " + description, "tap OnCallSend");
                Assert.Contains("ALERT " + alert, phone.Screen);
                Assert.Empty(phone.Server.State.Notes);
            }
        }

        [Fact]
        public void Payment_TopUpPromotionCodeAndCard()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                var user = User(phone);
                // OnPay first asks to confirm the amount already in the top-up field, 30 in this
                // case.
                phone.Do("tap OnSlideMenu", "tap OnCallGoToPaymentPage", "tap OnPay");
                Assert.Contains("PayU.30\"", phone.Screen);
                // Confirming opens the payment page, logged as OPEN with the server's pay URL.
                // START20 raises the seeded balance of 25 to 45. The top-up itself leaves the
                // balance unchanged here.
                phone.Do("answer yes", "type EntryPromoCode START20", "tap UsePromoCode", "answer yes");
                Assert.Contains("OPEN " + phone.Server.Url + "pay/", phone.Output.ToString());
                Assert.Equal(45m, user.Balance);
                Assert.Contains("LabelAccountBallance \"45", phone.Screen);

                // Card payments need consent 2 first. The saved card is shown masked down to its
                // last four digits.
                phone.Do("tap ChangeCheck2", "type EntryCardNumber 4111 1111 1111 1111", "type EntryExpiryMonth 12", "type EntryExpiryYear 99", "type EntryCVVCode 123", "tap SaveCard", "answer yes");
                Assert.Contains("LabelCurrentCardIdentity \"**** **** **** 1111\"", phone.Screen);
                Assert.Contains("LabelCardVerification", phone.Screen);
                // Splitting on "OPEN " gives one more piece than there are matches, so 2 means two
                // pages were opened: the top-up and the card verification.
                Assert.Equal(2, phone.Output.ToString().Split("OPEN ").Length - 1);
                // Unticking consent 1 and confirming turns card use off on the server.
                phone.Do("tap ChangeCheck1", "answer yes");
                Assert.False(user.CardInUse);
                Assert.Contains("CheckBoxAccept1False", phone.Screen);

                phone.Do("tap ShowPopup", "tap HidePopup");
                Assert.DoesNotContain("LabelInfoPopup", phone.Screen);
                // Removing the card clears its number on the server and shows the save-card form
                // again.
                phone.Do("tap ShowPopup", "tap RemoveCardIdentity", "answer yes");
                Assert.Null(user.CardNumber);
                Assert.Contains("FrameSaveCardData [SaveCard]", phone.Screen);
            }
        }

        /// <summary>
        /// "abc" is not a number and "9" is refused with an alert. "10" reaches the confirmation.
        /// Answering no there sends nothing: no payment on the server and no page opened.
        /// </summary>
        [Theory]
        [InlineData("abc", "Wprowadź poprawną wartość.\"")]
        [InlineData("9", "Wartość musi być większa od 0.\"")]
        [InlineData("10", "PayU.10\" [Ok / ANULUJ]")]
        public void TopUp_AmountMustBeAtLeastTenAndConfirmed(string amount, string alert)
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                // The field is cleared first because it starts with a preset amount.
                phone.Do("tap OnSlideMenu", "tap OnCallGoToPaymentPage", "clear EntryZL", "type EntryZL " + amount, "tap OnPay");
                Assert.Contains(alert, phone.Screen);
                phone.Do("answer no");
                Assert.Empty(phone.Server.State.Payments);
                Assert.DoesNotContain("OPEN", phone.Output.ToString());
            }
        }

        [Fact]
        public void PromotionCode_OnceEachAndDiscount()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                // The second use of START20 is refused by the server.
                phone.Do("tap OnSlideMenu", "tap OnCallGoToPaymentPage", "type EntryPromoCode START20", "tap UsePromoCode", "answer yes", "tap UsePromoCode");
                Assert.Contains("\"You have already used the code START20.\"", phone.Screen);
                phone.Do("answer yes", "clear EntryPromoCode", "type EntryPromoCode RABAT10", "tap UsePromoCode", "answer yes");
                // RABAT10 sets a 10 discount and leaves the balance at the 45 reached with
                // START20.
                Assert.Equal((45m, 10), (User(phone).Balance, User(phone).Discount));
            }
        }

        /// <summary>
        /// Missing consent and a one-digit month are refused by the app. A card number that differs
        /// only in its last digit is refused by the server. No card number is stored in any of
        /// these cases.
        /// </summary>
        [Theory]
        [InlineData(false, "12", "123", "4111111111111111", "\"Zanim włączysz płatności kartą")]
        [InlineData(true, "1", "123", "4111111111111111", "\"Wprowadź poprawne dane karty")]
        [InlineData(true, "12", "123", "4111111111111112", "\"The card number is not valid.\"")]
        public void SaveCard_NeedsConsentAndEveryField(bool consent, string month, string cvv, string number, string alert)
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                phone.Do("tap OnSlideMenu", "tap OnCallGoToPaymentPage");
                if (consent) phone.Do("tap ChangeCheck2");
                phone.Do("type EntryCardNumber " + number, "type EntryExpiryMonth " + month, "type EntryExpiryYear 99", "type EntryCVVCode " + cvv, "tap SaveCard");
                Assert.Contains(alert, phone.Screen);
                Assert.Null(User(phone).CardNumber);
            }
        }

        [Fact]
        public void MyAccount_EditsAndResizedGalleryPhotoAreSavedAndComeBack()
        {
            var png = Png(1200, 800);
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                phone.Do("tap OnCallMyAccount");
                Assert.Contains("InputName \"Jan\"", phone.Screen);
                // With no expiry date on the server, the field shows today's date and is disabled,
                // because the indefinite checkbox starts ticked.
                Assert.Contains("MyAccountExpirationDateInput \"" + DateTime.Now.ToString("yyyy-MM-dd") + "\" (disabled)", phone.Screen);
                // Tapping ChangeCheck unticks indefinite so the date can be set. A foreigner flag
                // and a 1200x800 gallery photo are added in the same pass.
                phone.Do("clear InputName", "type InputName Janusz", "clear InputTelephoneNumber", "type InputTelephoneNumber 600700800",
                    "tap ChangeCheck", "date MyAccountExpirationDateInput 2030-05-06", "tap ChangeIsForeigner", "gallery " + png, "tap BtnPickFoto1");
                Assert.Contains("ImageGetPicture1 \"image\"", phone.Screen);
                // The page is left and opened again, so the checked values come back from the
                // server and not from the controls.
                phone.Do("tap OnCallSave", "answer yes", "tap OnCallBackToMenu", "tap OnCallMyAccount");
                // The phone number comes back with a +48 prefix, and the photo count label shows
                // one photo.
                foreach (var shown in new[] { "InputName \"Janusz\"", "InputTelephoneNumber \"+48 600700800\"", "MyAccountExpirationDateInput \"2030-05-06\"", "CheckBoxAcceptFalse", "CheckBoxIsForeignerTrue", "zdjęć: 1\"" })
                    Assert.Contains(shown, phone.Screen);
                var picture = Image.Identify(Convert.FromBase64String(User(phone).Data.DocumentBase64picture));
                // 1200x800 is stored as 600x400. Together with the camera case (300x900 stored 200
                // wide), this matches scaling until the longer side is 600.
                Assert.Equal((600, 400), (picture.Width, picture.Height));
                // A save that cannot reach the server says so.
                phone.Server.Dispose();
                phone.Do("tap OnCallSave");
                Assert.Contains("ALERT \"Błąd\"", phone.Screen);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MyAccount_CameraNeedsPermission(bool deny)
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                phone.Do("tap OnCallMyAccount", "camera " + Png(300, 900));
                // Camera permission is denied before the photo button is tapped. The app then asks
                // the user to grant it, and no reverse-side picture is saved.
                if (deny) phone.Do("deny Camera");
                phone.Do("tap GetPhoto2");
                Assert.Equal(deny, phone.Screen.Contains("ALERT \"Musisz teraz nadać uprawnienia"));
                if (deny) phone.Do("answer yes");
                phone.Do("tap OnCallSave", "answer yes");
                var picture = User(phone).Data.DocumentBase64pictureReverse;
                if (deny) Assert.Null(picture);
                else Assert.Equal(200, Image.Identify(Convert.FromBase64String(picture)).Width);
            }
        }

        [Fact]
        public void MyAccount_IndefiniteDisablesTheDateAndSendsNone()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                // The server value includes a time, while the page shows only the date part.
                User(phone).Data.ExpirationDate = "2030-01-02 00:00:00";
                phone.Do("tap OnCallMyAccount");
                // The newline right after the quote proves the field is not marked disabled. "\r"
                // is removed so the check also works with CRLF line endings.
                Assert.Contains("MyAccountExpirationDateInput \"2030-01-02\"\n", phone.Screen.Replace("\r", ""));
                phone.Do("tap ChangeCheck");
                Assert.Contains("MyAccountExpirationDateInput \"2030-01-02\" (disabled)", phone.Screen);
                phone.Do("tap OnCallSave", "answer yes");
                // With indefinite ticked, no date is sent, and the stored expiry date becomes
                // null.
                Assert.Null(User(phone).Data.ExpirationDate);
            }
        }

        [Fact]
        public void MyAccount_VerifiedAccountIsLockedAndGrey()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                User(phone).Verified = true;
                phone.Do("tap OnCallMyAccount");
                Assert.Contains("LabelAccountVerified", phone.Screen);
                Assert.Contains("InputName \"Jan\" (disabled)", phone.Screen);
                Assert.Contains("CheckBoxAcceptTrue \"CheckBoxTrue.png\" (disabled)", phone.Screen);
                // Text colour is not part of the screen dump, so reflection reads the page's
                // private InputName entry to check it is grey.
                var name = (Xamarin.Forms.Entry)typeof(MyAccountPage).GetField("InputName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(phone.Phone.CurrentPage);
                Assert.Equal(Xamarin.Forms.Color.Gray, name.TextColor);
                phone.Do("tap OnCallSave");
                // The server refuses saves for a verified account.
                Assert.Contains("ALERT \"Błąd\" \"Your account is verified", phone.Screen);
            }
        }

        /// <summary>
        /// A user without consents must accept all three starred ones. Ticking only 1 and 4 is
        /// refused and saves nothing. After a successful save, tapping check 1 again leaves it
        /// accepted.
        /// </summary>
        [Fact]
        public void MyConsents_StarredThreeRequiredThenLocked()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn("bez.zgod@example.com");
                phone.Do("tap OnSlideMenu", "tap OnCallRegulations", "tap ChangeCheck1", "tap ChangeCheck4", "tap OnSave");
                Assert.Contains("ALERT \"Informacja\" \"Aby korzystać z naszej usługi, musisz zaakceptować zgody", phone.Screen);
                Assert.False(User(phone, "bez.zgod@example.com").AllowPrivate);
                phone.Do("answer yes", "tap ChangeCheck2", "tap ChangeCheck3", "tap OnSave", "answer yes", "tap ChangeCheck1");
                Assert.Contains("CheckBoxAccept1True", phone.Screen);
                var user = User(phone, "bez.zgod@example.com");
                Assert.Equal((true, true, false), (user.AllowPrivate, user.AllowMarketing, user.AllowRemoteLaw));
            }
        }

        /// <summary>
        /// Consents already accepted when the page loads stay ticked when tapped. The others change
        /// and are saved.
        /// </summary>
        [Fact]
        public void MyConsents_LoadedAcceptedOnesStayLockedOthersChange()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                phone.Do("tap OnSlideMenu", "tap OnCallRegulations", "tap ChangeCheck2", "tap ChangeCheck4", "tap ChangeCheck5", "tap OnSave", "answer yes");
                Assert.Contains("CheckBoxAccept2True", phone.Screen);
                Assert.Equal((true, false, true), (User(phone).AllowPrivate, User(phone).AllowMarketing, User(phone).AllowRemoteLaw));
            }
        }

        [Fact]
        public void Contact_CallAndEmailOpenTheirUris()
        {
            using (var phone = new PhoneSession())
            {
                // Only the second OnCallContact tap and the email tap open URIs; the first tap
                // opens none.
                phone.Do("tap OnCallContact", "tap OnCallContact", "tap OnCallEmail");
                Assert.Equal(new[] { "OPEN tel:500100200", "OPEN mailto:office@contact.example" }, Opened(phone));
            }
        }

        [Fact]
        public void Links_OpenTheirUris()
        {
            using (var phone = new PhoneSession())
            {
                // Links reachable while logged out, including the version popup's site link and
                // the login and registration pages' links; the two backs return to the main page.
                phone.Do("tap OnCallFacebookLink", "tap OnCallInstagramLink", "tap OnCallYouTubeLink", "tap ShowVersionInfo", "tap OnCallLorraliaSite", "tap HidePopup",
                    "tap OnSlideMenu", "tap OnCallHowItWork", "tap OnSlideMenu", "tap OnCallPrivate", "tap OnSlideMenu", "tap OnMainMenuButtonLogin",
                    "tap OnCallForgotPassword", "tap OnCreateAccount", "tap OnCallRegulations", "back", "back");
                // An account without consents is used so that its consents page offers the
                // document links checked last.
                phone.LogIn("bez.zgod@example.com");
                phone.Do("tap OnSlideMenu", "tap OnCallRegulations", "tap OnCallPrivacyPolicy", "tap OnCallRegulations", "tap OnCallRodo");
                Assert.Equal(new[]
                {
                    "https://www.facebook.com/ExampleRentalPage/", "https://www.instagram.com/examplerentalpage/", "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID",
                    "http://software-vendor.example/", "https://rideshare.example#howItWork", "https://portal.rideshare.example/files/polityka_prywatnosci.pdf",
                    "https://portal.example/Account/ForgotPassword", "https://portal.rental-service.example/files/regulamin.pdf",
                    "https://portal.rental-operator.example/files/polityka_prywatnosci.pdf", "https://portal.rental-operator.example/files/regulamin.pdf",
                    "https://portal.rental-operator.example/files/rodo.pdf",
                }.Select(u => "OPEN " + u), Opened(phone));
            }
        }

        /// <summary>
        /// Lines are trimmed so that CRLF output still matches, and the OPEN lines are kept in the
        /// order they were logged.
        /// </summary>
        static string[] Opened(PhoneSession phone) =>
            phone.Output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("OPEN ")).ToArray();
    }
}
