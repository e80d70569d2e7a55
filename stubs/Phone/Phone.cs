// Phone stand-in: hosts the app as the Android head would (platform services, the platform's
// interface implementations, pages shown with Appearing/Disappearing, alerts answered by the
// user), takes the user's commands and prints the screen. No drawing: the screen is text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using LorraLia.Carsharing.Mobile.Portable;
using LorraLia.Carsharing.Mobile.Portable.ApplicationControls;
using LorraLia.Carsharing.Mobile.Portable.Interfaces;
using Plugin.Geolocator;
using Plugin.Media;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Carsharing.Phone
{
    public class Phone : IDisposable
    {
        private static readonly TimeSpan IdleTimeout = TimeSpan.FromSeconds(30);
        private readonly string _apiUrl;
        private readonly string _secretHash;
        private readonly string _storageFolder;
        private readonly TextWriter _output;
        private readonly PicturePicker _picker = new PicturePicker();
        private AlertArguments _alert;

        public Phone(string apiUrl, string secretHash, string storageFolder, TextWriter output)
        {
            _apiUrl = apiUrl;
            _secretHash = secretHash;
            _storageFolder = storageFolder;
            _output = output;
            // A new phone: its device knows no permission, position or photo yet.
            CrossPermissions.Current = new PermissionsImplementation();
            CrossGeolocator.Current = new GeolocatorImplementation();
            CrossMedia.Current = new MediaImplementation();
        }

        public MainLoop Loop { get; } = new MainLoop();
        public App App { get; private set; }
        public NavigationPage Navigation => (NavigationPage)App.MainPage;
        public Page CurrentPage => Navigation.CurrentPage;

        /// <summary>Boots the platform and starts the app on its main page.</summary>
        public string Start()
        {
            // On a device, Xamarin.Forms' Forms.Init sets the platform services and device info.
            // Here the phone sets them, and registers the app's platform interfaces, before the
            // App is built.
            Device.PlatformServices = new PlatformServices(Loop, _output);
            Device.Info = new PhoneDeviceInfo();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
            DependencyService.RegisterSingleton<ILogin>(new Login());
            DependencyService.RegisterSingleton<IInternalStorage>(new InternalStorage(_storageFolder));
            DependencyService.RegisterSingleton<ILocalize>(new Localize(_output));
            DependencyService.RegisterSingleton<IPicturePicker>(_picker);
            DependencyService.RegisterSingleton<IMediaService>(new MediaService());
            DependencyService.RegisterSingleton<IDialer>(new Dialer(_output));
            _picker.GalleryShown = shown =>
            {
                // Imitates the gallery covering the app: the current page gets Disappearing when
                // the gallery opens and Appearing when the pick returns.
                if (shown) CurrentPage.SendDisappearing();
                else CurrentPage.SendAppearing();
            };
            Loop.WaitsOnUser = () => _alert != null;
            // On a device, DisplayAlert shows a dialog. Here the alert is only kept, and its task
            // stays pending until the answer command sets its result. While it waits, the loop
            // counts the app as idle.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => _alert = args);
            Loop.Run(() =>
            {
                App = new App(_apiUrl, _secretHash);
                Navigation.IsPlatformEnabled = true;
                // On a device the renderers raise Appearing and Disappearing. Here each push, pop
                // and pop to root sends them by hand, to the leaving page first. On a push, the
                // leaving page is the one just below the new top of the reversed stack.
                Navigation.Pushed += (s, e) => Show(Navigation.Navigation.NavigationStack.Reverse().Skip(1).FirstOrDefault(), e.Page);
                Navigation.Popped += (s, e) => Show(e.Page, CurrentPage);
                Navigation.PoppedToRoot += (s, e) => Show(((PoppedToRootEventArgs)e).PoppedPages.LastOrDefault(), CurrentPage);
                CurrentPage.IsPlatformEnabled = true;
                Navigation.SendAppearing();
            }, IdleTimeout);
            if (App == null) throw new InvalidOperationException("The app did not start: " + string.Join(Environment.NewLine, Loop.Crashes));
            return Screen();
        }

        private static void Show(Page leaving, Page coming)
        {
            leaving?.SendDisappearing();
            coming.IsPlatformEnabled = true;
            coming.SendAppearing();
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }

        /// <summary>Runs one command as the user would, waits until the app is idle, and returns the screen.</summary>
        public string Do(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return Screen();
            string error = null;
            // A device never waits like this. Each command here runs on the main loop, which
            // returns once nothing is queued and no async void handler is running (or an alert
            // waits). After 30 seconds it reports BUSY instead.
            var idle = Loop.Run(() => error = Command(words), IdleTimeout);
            return (error != null ? error + Environment.NewLine : "") + (idle ? "" : "BUSY (not idle after 30 s)" + Environment.NewLine) + Screen();
        }

        private string Command(string[] words)
        {
            string Arg(int i) => words.Length > i ? words[i] : throw new ArgumentException("missing argument");
            if ("type clear toggle pick date".Split(' ').Contains(words[0]) && Disabled(Find(Arg(1))))
                return "DISABLED " + words[1];
            switch (words[0])
            {
                case "tap":
                    return Tap(Arg(1));
                case "type":
                case "clear":
                    if (!(Find(Arg(1)) is InputView input)) return "NOT FOUND " + words[1];
                    if (words[0] == "clear") input.Text = "";
                    else
                    {
                        SetFocused(input, true);
                        // The typed words arrive as a single Text change between a focus and an
                        // unfocus, whereas a device keyboard changes Text once per key.
                        input.Text = (input.Text ?? "") + (words.Length > 2 ? words[2] : "");
                        SetFocused(input, false);
                    }
                    return null;
                case "toggle":
                    if (!(Find(Arg(1)) is Switch toggle)) return "NOT FOUND " + words[1];
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
                case "pick":
                    if (!(Find(Arg(1)) is Picker picker)) return "NOT FOUND " + words[1];
                    picker.SelectedIndex = int.Parse(Arg(2));
                    return null;
                case "date":
                    if (!(Find(Arg(1)) is DatePicker datePicker)) return "NOT FOUND " + words[1];
                    datePicker.Date = DateTime.ParseExact(Arg(2), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return null;
                case "answer":
                    if (_alert == null) return "NO ALERT";
                    var alert = _alert;
                    _alert = null;
                    alert.SetResult(Arg(1) == "yes");
                    return null;
                case "back":
                    Navigation.SendBackButtonPressed();
                    return null;
                case "map":
                    var map = Walk(CurrentPage).OfType<MapsUIView>().FirstOrDefault();
                    return map != null && map.NativeMap.InvokeInfo(Arg(1)) ? null : "NOT FOUND " + words[1];
                case "position":
                    CrossGeolocator.Current.SetPosition(double.Parse(Arg(1), CultureInfo.InvariantCulture), double.Parse(Arg(2), CultureInfo.InvariantCulture));
                    return null;
                case "gallery":
                    _picker.NextPath = Path.GetFullPath(Arg(1));
                    return null;
                case "camera":
                    CrossMedia.Current.NextPhotoPath = Path.GetFullPath(Arg(1));
                    return null;
                case "deny":
                    CrossPermissions.Current.Deny((Permission)Enum.Parse(typeof(Permission), Arg(1)));
                    return null;
                default:
                    return "UNKNOWN COMMAND " + words[0];
            }
        }

        private string Tap(string target)
        {
            var names = Names(CurrentPage);
            foreach (var element in Walk(CurrentPage))
            {
                names.TryGetValue(element, out var name);
                var handlers = Handlers(element);
                if (name != target && !handlers.Contains(target)) continue;
                if (Disabled(element)) return "DISABLED " + target;
                // A named part of a tappable control passes the tap to the control.
                for (var e = element; e != null; e = e.Parent)
                {
                    var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (tap != null)
                    {
                        // A device hit-tests the touch point. Here the tap goes to the nearest
                        // element, from the match up through its parents, that has a
                        // TapGestureRecognizer, and only that element's first recognizer fires.
                        tap.SendTapped((View)e);
                        return null;
                    }
                }
                return "NOT TAPPABLE " + target;
            }
            return "NOT FOUND " + target;
        }

        private Element Find(string name)
        {
            var names = Names(CurrentPage);
            return Walk(CurrentPage).FirstOrDefault(e => names.TryGetValue(e, out var n) && n == name);
        }

        /// <summary>A disabled view, or one inside a disabled parent, takes no tap and no input.</summary>
        private static bool Disabled(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement visual && !visual.IsEnabled) return true;
            return false;
        }

        private static void SetFocused(VisualElement element, bool focused)
        {
            ((IVisualElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
        }

        /// <summary>The visible elements of the page, parents before children.</summary>
        private static IEnumerable<Element> Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible) yield break;
            yield return element;
            if (element is MainMenuButton) yield break;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var e in Walk(child))
                    yield return e;
        }

        /// <summary>Element names: the fields of the app's pages and controls (x:Name or the code-built layout).</summary>
        private static Dictionary<Element, string> Names(Page page)
        {
            var names = new Dictionary<Element, string>();
            var appAssembly = typeof(App).Assembly;
            foreach (var owner in Walk(page).Where(e => e.GetType().Assembly == appAssembly && !(e is MainMenuButton)))
                for (var type = owner.GetType(); type != null && type.Assembly == appAssembly; type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Element element && !names.ContainsKey(element))
                            names[element] = field.Name;
            return names;
        }

        private static List<string> Handlers(Element element)
        {
            var delegates = new List<Delegate>();
            if (element is View view)
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    delegates.Add(EventDelegate(tap, typeof(TapGestureRecognizer), "Tapped"));
            return delegates.Where(d => d != null).SelectMany(d => d.GetInvocationList()).Select(d => d.Method.Name).ToList();
        }

        private static Delegate EventDelegate(object owner, Type type, string name) =>
            (Delegate)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(owner);

        /// <summary>The page as text: its type, named elements with their text, tappable elements by handler, the alert and the map.</summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            while (Loop.Crashes.TryDequeue(out var crash))
                screen.AppendLine("CRASH " + crash);
            var page = CurrentPage;
            screen.AppendLine("== " + page.GetType().Name + (page.IsEnabled && (!(page is ContentPage content) || content.Content?.IsEnabled != false) ? "" : " (disabled)"));
            var names = Names(page);
            foreach (var element in Walk(page))
            {
                names.TryGetValue(element, out var name);
                var handlers = Handlers(element);
                var text = Text(element);
                if (name == null && handlers.Count == 0) continue;
                var line = new StringBuilder("  ");
                line.Append(name ?? "-");
                if (text != null) line.Append(" \"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"");
                if (element is VisualElement visual && !visual.IsEnabled) line.Append(" (disabled)");
                if (handlers.Count > 0) line.Append(" [" + string.Join(", ", handlers) + "]");
                screen.AppendLine(line.ToString());
            }
            var map = Walk(page).OfType<MapsUIView>().FirstOrDefault();
            if (map != null)
                foreach (var layer in map.NativeMap.Layers)
                    foreach (var feature in layer.GetFeatures())
                        screen.AppendLine($"  map {layer.Name}: Type={feature["Type"]} Id={feature["Id"]} Label={feature["Label"]}");
            if (_alert != null)
                screen.AppendLine($"ALERT \"{_alert.Title}\" \"{_alert.Message}\" [{_alert.Accept ?? ""} / {_alert.Cancel}] (answer yes|no)");
            return screen.ToString();
        }

        private static string Text(Element element)
        {
            switch (element)
            {
                case MainMenuButton button: return button.Label;
                case Label label: return label.Text;
                case InputView input: return input.Text ?? "";
                case Switch toggle: return toggle.IsToggled ? "on" : "off";
                case Picker picker: return picker.SelectedItem?.ToString() ?? "";
                case DatePicker datePicker: return datePicker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case Image image: return (image.Source as FileImageSource)?.File ?? (image.Source != null ? "image" : null);
                default: return null;
            }
        }
    }
}
