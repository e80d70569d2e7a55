using System;
using System.IO;
using LorraLia.Carsharing.Mobile.Portable;
using ScooterServer;

namespace Carsharing.Tests
{
    /// <summary>
    /// The app on the phone stand-in against a fresh stub server, as a fresh start of the program:
    /// the app's shared state is cleared, the phone keeps its files in a folder of its own.
    /// </summary>
    public sealed class PhoneSession : IDisposable
    {
        public PhoneSession(string storage = null, RunningServer server = null)
        {
            Server = server ?? ServerHost.StartAsync().GetAwaiter().GetResult();
            Storage = storage ?? Path.Combine(Path.GetTempPath(), "carsharing-tests", Guid.NewGuid().ToString("N"));
            Start();
        }

        public RunningServer Server { get; }
        public string Storage { get; }
        public StringWriter Output { get; } = new StringWriter();
        public Phone.Phone Phone { get; private set; }
        public string Screen { get; private set; }

        /// <summary>Starts the program (again), keeping the phone's files and the server.</summary>
        public void Start()
        {
            Phone?.Dispose();
            App.IdentityToken = null;
            App.MyAccount = null;
            App.DeviceDto = null;
            BugReportingPage.deviceNoteDto = null;
            MyAccountPage.myAccountDataDto = null;
            Phone = new Phone.Phone(Server.BaseUrl, Server.SecretHash, Storage, Output);
            Screen = Phone.Start();
        }

        public string Do(params string[] commands)
        {
            foreach (var command in commands)
                Screen = Phone.Do(command);
            return Screen;
        }

        /// <summary>Logs in from the slide menu of the main page, remembering the login if asked.</summary>
        public string LogIn(string email = "jan.kowalski@example.com", string password = "Haslo123", bool remember = false) =>
            Do("tap OnSlideMenu", "tap OnMainMenuButtonLogin", "type InputLogin " + email, "type InputPassword " + password,
                remember ? "toggle SwitchSaveLoginPassword" : "", "tap OnLogin");

        public void Dispose()
        {
            Phone.Dispose();
            Server.Dispose();
            if (Directory.Exists(Storage)) Directory.Delete(Storage, true);
        }
    }
}
