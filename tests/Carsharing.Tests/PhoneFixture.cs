using System;
using System.IO;
using Carsharing.Phone;
using LorraLia.Carsharing.Mobile.Portable;

namespace Carsharing.Tests
{
    /// <summary>
    /// The app on the phone stand-in, as a fresh start of the program: the app's shared state is
    /// cleared, the phone keeps its files in a folder of its own.
    /// </summary>
    public sealed class PhoneSession : IDisposable
    {
        public PhoneSession(string apiUrl = "http://127.0.0.1:9/api/", string secretHash = "SECRET", string storage = null)
        {
            Storage = storage ?? Path.Combine(Path.GetTempPath(), "carsharing-tests", Guid.NewGuid().ToString("N"));
            App.IdentityToken = null;
            App.MyAccount = null;
            App.DeviceDto = null;
            Phone = new Phone.Phone(apiUrl, secretHash, Storage, Output);
            Screen = Phone.Start();
        }

        public string Storage { get; }
        public StringWriter Output { get; } = new StringWriter();
        public Phone.Phone Phone { get; }
        public string Screen { get; private set; }

        public string Do(string command) => Screen = Phone.Do(command);

        public void Dispose() => Phone.Dispose();
    }
}
