/*
 * Drives the app through PhoneSession with scripted taps, typed text and alert answers against a
 * fresh stub server. Each test then checks the rendered screen text, the app's static account
 * fields, the phone's storage folder or the server's user records. Every test opens its own
 * session. PhoneSession.Start restarts the program inside that session and keeps the storage
 * folder and the server, which is how the tests check what survives a restart (language, saved
 * login). In Screen, a line starting with "==" names the current page, a control appears as its
 * name followed by a quoted value, and an alert appears as a line starting with ALERT.
 */
using System.IO;
using System.Linq;
using LorraLia.Carsharing.Mobile.Portable.Tools;
using Scooter.Repo.Shared.Tools;
using Xunit;

namespace Carsharing.Tests
{
    /// <summary>Jobs 2-6: language, log in, remember me, log out, create account.</summary>
    public class AccountJobsTests
    {
        /// <summary>
        /// A language picked while logged out changes the labels at once and survives a restart. A
        /// language picked after login is also stored as the user's Culture on the server.
        /// </summary>
        [Fact]
        public void Language_SwitchesTextsIsSavedAndSentToServer()
        {
            using (var phone = new PhoneSession())
            {
                phone.Do("tap OnSlideLanguage", "tap OnUkClick", "tap OnSlideMenu");
                // Switching language while logged out must not raise any alert.
                Assert.DoesNotContain("ALERT", phone.Screen);
                Assert.Contains("LabelMyAccount \"My Account\"", phone.Screen);
                Assert.Contains("ButtonLogin \"LOGIN\"", phone.Screen);
                // Start keeps the same storage folder, so the English label after the restart
                // shows that the choice was written to the phone's files.
                phone.Start();
                Assert.Contains("LabelMyAccount \"My Account\"", phone.Screen);

                phone.LogIn();
                phone.Do("tap OnSlideLanguage", "tap OnPolandClick");
                Assert.Contains("LabelMyAccount \"MOJE KONTO\"", phone.Screen);
                // The server's user record is read directly, which proves the culture was sent to
                // the server and not only applied in the app.
                Assert.Equal("pl-PL", phone.Server.State.Users.Single(u => u.Login == "jan.kowalski@example.com").Culture);
            }
        }

        /// <summary>
        /// Logging in from the slide menu returns to the main page, fills the static MyAccount, and
        /// turns the menu's login entry into a logout button.
        /// </summary>
        [Fact]
        public void LogIn_FromSlideMenuLoadsAccountAndShowsLogout()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                Assert.StartsWith("== MainPage", phone.Screen);
                // App.MyAccount is static and PhoneSession.Start sets it to null, so a value here
                // can only come from this login.
                Assert.Equal("jan.kowalski@example.com", LorraLia.Carsharing.Mobile.Portable.App.MyAccount.Login);
                phone.Do("tap OnSlideMenu");
                Assert.Contains("UserLogin \"jan.kowalski@example.com\"", phone.Screen);
                Assert.Contains("[OnMainMenuButtonLogout]", phone.Screen);
            }
        }

        /// <summary>
        /// Each button leads to a page that needs a logged-in user. While logged out it goes to
        /// PermisionsPage (spelled as the page is named), and a successful login there continues to
        /// the requested page.
        /// </summary>
        [Theory]
        [InlineData("OnCallMyAccount", "== MyAccountPage")]
        [InlineData("OnCallGoToVehicleDetails", "== VehicleDetails")]
        [InlineData("OnCallGoToPaymentPage", "== PaymentPage")]
        public void LogIn_FromPageThatNeedsItGoesToThatPage(string button, string page)
        {
            using (var phone = new PhoneSession())
            {
                // The payment page button sits in the slide menu, so the menu is opened first; the
                // other two buttons are tapped directly on the main page.
                if (button == "OnCallGoToPaymentPage") phone.Do("tap OnSlideMenu");
                phone.Do("tap " + button);
                Assert.StartsWith("== PermisionsPage", phone.Screen);
                phone.Do("type InputLogin jan.kowalski@example.com", "type InputPassword Haslo123", "tap OnLogin");
                Assert.StartsWith(page, phone.Screen);
            }
        }

        /// <summary>
        /// An empty password is refused with an information alert before any server call. A wrong
        /// password gets an error alert and leaves no account loaded.
        /// </summary>
        [Fact]
        public void LogIn_EmptyFieldsAndWrongPasswordAreRefused()
        {
            using (var phone = new PhoneSession())
            {
                // Only the login is typed, so the password field is empty when OnLogin is tapped.
                phone.Do("tap OnSlideMenu", "tap OnMainMenuButtonLogin", "type InputLogin jan.kowalski@example.com", "tap OnLogin");
                Assert.Contains("ALERT \"Informacja\" \"Adres e-mail i hasło nie mogą być puste!\"", phone.Screen);
                // "answer yes" closes the open alert, which must happen before the next field can
                // be typed.
                phone.Do("answer yes", "type InputPassword zle", "tap OnLogin");
                Assert.Contains("ALERT \"Błąd\"", phone.Screen);
                Assert.Null(LorraLia.Carsharing.Mobile.Portable.App.MyAccount);
            }
        }

        /// <summary>
        /// Logging in with the switch on stores the login in the phone's files, the next start logs
        /// in from it, and logging out erases it.
        /// </summary>
        [Fact]
        public void RememberMe_SavesCryptedLoginAndLogsInAtNextStart()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn(remember: true);
                // All files in the storage folder are read and joined, so the check does not
                // depend on which file name holds the saved login.
                var saved = string.Concat(Directory.GetFiles(phone.Storage).Select(File.ReadAllText));
                Assert.Contains("jan.kowalski@example.com", saved);
                // The password must not appear as plain text anywhere in storage.
                Assert.DoesNotContain("Haslo123", saved);

                // Restarting with the same storage folder must log in from the saved data, with no
                // taps.
                phone.Start();
                Assert.Equal("jan.kowalski@example.com", LorraLia.Carsharing.Mobile.Portable.App.MyAccount?.Login);
                // Logging out forgets the saved login: neither the main page nor the next start logs in again.
                phone.Do("tap OnSlideMenu", "tap OnMainMenuButtonLogout");
                // After logout, the login page shows the remember switch off.
                Assert.Contains("SwitchSaveLoginPassword \"off\"", phone.Screen);
                phone.Do("back");
                // Leaving the login page with back must not bring the account back, and neither
                // may the next start.
                Assert.Null(LorraLia.Carsharing.Mobile.Portable.App.MyAccount);
                phone.Start();
                Assert.Null(LorraLia.Carsharing.Mobile.Portable.App.MyAccount);
            }
        }

        /// <summary>
        /// The saved login stops working after a password change. Switching remember off during the
        /// next manual login must delete the saved login.
        /// </summary>
        [Fact]
        public void RememberMe_SwitchedOffAtLoginForgetsTheSavedLogin()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn(remember: true);
                // The password changed elsewhere, so the next start cannot log in by itself.
                phone.Server.State.Users[0].PassMd5 = ScooterServer.ServerState.Md5("Nowe123");
                phone.Start();
                phone.Do("tap OnSlideMenu", "tap OnMainMenuButtonLogin");
                // The login page is still prefilled from the saved data: the old password and the
                // switch turned on.
                Assert.Contains("InputPassword \"Haslo123\"", phone.Screen);
                Assert.Contains("SwitchSaveLoginPassword \"on\"", phone.Screen);
                phone.Do("toggle SwitchSaveLoginPassword", "clear InputPassword", "type InputPassword Nowe123", "tap OnLogin");
                Assert.NotNull(LorraLia.Carsharing.Mobile.Portable.App.MyAccount);
                // PermissionHelper.GetLogin reads the saved login from storage. Null proves that
                // logging in with the switch off removed it.
                Assert.Null(PermissionHelper.GetLogin());
            }
        }

        [Fact]
        public void LogOut_ClearsAccountAndShowsLoginPage()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                phone.Do("tap OnSlideMenu", "tap OnMainMenuButtonLogout");
                Assert.StartsWith("== PermisionsPage", phone.Screen);
                Assert.Null(LorraLia.Carsharing.Mobile.Portable.App.MyAccount);
                // Logout clears both static fields, IdentityToken as well as MyAccount.
                Assert.Null(LorraLia.Carsharing.Mobile.Portable.App.IdentityToken);
            }
        }

        /// <summary>
        /// The registration form checks its fields one at a time in a fixed order: starred
        /// consents, e-mail, password, repeated password. Each step fixes one problem and expects
        /// the next alert. A second submit of the same data is refused by the server, and the new
        /// account can then log in.
        /// </summary>
        [Fact]
        public void CreateAccount_ChecksFormInOrderRegistersAndRefusesTakenEmail()
        {
            using (var phone = new PhoneSession())
            {
                // Single fails the test when there is no ALERT line or more than one, so every
                // alert has to be answered before the next submit.
                string Alert() => phone.Screen.Split('\n').Single(l => l.StartsWith("ALERT"));
                // Only consents 1 and 2 are ticked, which is not enough for the starred ones.
                phone.Do("tap OnSlideMenu", "tap OnCreateAccount", "tap ChangeCheck1", "tap ChangeCheck2", "tap OnCreateAccount");
                Assert.Contains("zaakceptować zgody oznaczone gwiazdką", Alert());
                // With all three consents ticked, the next complaint is the empty e-mail field.
                phone.Do("answer yes", "tap ChangeCheck3", "tap OnCreateAccount");
                Assert.Contains("\"Adres e-mail\"", Alert());
                phone.Do("answer yes", "type TxbInputLogin nowy@example.com", "tap OnCreateAccount");
                Assert.Contains("Hasło powinno mieć", Alert());
                // The two passwords differ only by the final "!", so the repeated-password field
                // is the one reported.
                phone.Do("answer yes", "type TxbInputPassword Nowe123!", "type TxbInputRepeatPassword Nowe123", "tap OnCreateAccount");
                Assert.Contains("\"Powtórz hasło\"", Alert());
                // Typing "!" appends to the field, making the repeated password "Nowe123!" and
                // equal to the first one.
                phone.Do("answer yes", "type TxbInputRepeatPassword !", "tap OnCreateAccount");
                // An information alert here means the registration succeeded.
                Assert.StartsWith("ALERT \"Informacja\"", Alert());
                phone.Do("answer yes", "tap OnCreateAccount");
                // Sending the same data again hits the server's duplicate-email check.
                Assert.Contains("already registered", Alert());

                // Two backs return to the main page, where LogIn starts from the slide menu.
                phone.Do("answer yes", "back", "back");
                phone.LogIn("nowy@example.com", "Nowe123!");
                Assert.Equal("nowy@example.com", LorraLia.Carsharing.Mobile.Portable.App.MyAccount?.Login);
            }
        }

        /// <summary>
        /// GetLogin returns null both when no login file exists and when the file holds only
        /// whitespace.
        /// </summary>
        [Fact]
        public void PermissionHelper_NoLoginFromAMissingOrBlankFile()
        {
            using (var phone = new PhoneSession())
            {
                Assert.Null(PermissionHelper.GetLogin());
                // A single space is written under the file name the app uses for the saved login.
                File.WriteAllText(Path.Combine(phone.Storage, Consts.PermissionLoginFileName), " ");
                Assert.Null(PermissionHelper.GetLogin());
            }
        }
    }
}
