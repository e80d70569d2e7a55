// Phone stand-in: the Xamarin.Forms platform services that the Android head would provide.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Carsharing.Phone
{
    public class PlatformServices : IPlatformServices
    {
        private readonly MainLoop _loop;
        private readonly TextWriter _output;

        public PlatformServices(MainLoop loop, TextWriter output)
        {
            _loop = loop;
            _output = output;
        }

        public bool IsInvokeRequired => SynchronizationContext.Current != _loop;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _loop.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => GetHash(input);

        /// <summary>
        /// Every named size is 14 here; Xamarin.Forms on Android gives each NamedSize its own size.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Throws here; Xamarin.Forms on Android fetches the URI's content.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Only writes the link out; Xamarin.Forms on Android opens it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => _output.WriteLine("OPEN " + uri.OriginalString);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _loop.Post(__ =>
            {
                if (!callback()) timer.Dispose();
            }, null), null, interval, interval);
        }

        public void QuitApplication() => _output.WriteLine("QUIT");

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 40));
    }

    public class PhoneTicker : Ticker
    {
        private Timer _timer;

        protected override void EnableTimer() => _timer = new Timer(_ => SendSignals(), null, 16, 16);

        protected override void DisableTimer() => _timer?.Dispose();
    }

    public class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
