// Phone stand-in: the Android head's implementations of the app's platform interfaces.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using LorraLia.Carsharing.Mobile.Portable.Interfaces;
using LorraLia.Carsharing.Mobile.Portable.Models;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

namespace Carsharing.Phone
{
    public class Login : ILogin
    {
        // The device's own key: what is crypted here is only readable on this phone.
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("carsharing phone stand-in"));

        public string GetMd5(string passord) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(passord ?? ""))).ToLowerInvariant();

        public string Crypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var iv = aes.IV;
                var data = aes.EncryptCbc(Encoding.UTF8.GetBytes(text ?? ""), iv);
                var all = new byte[iv.Length + data.Length];
                iv.CopyTo(all, 0);
                data.CopyTo(all, iv.Length);
                return Convert.ToBase64String(all);
            }
        }

        public string Decrypt(string text)
        {
            var all = Convert.FromBase64String(text);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(16), all.AsSpan(0, 16)));
            }
        }
    }

    public class InternalStorage : IInternalStorage
    {
        private readonly string _folder;

        public InternalStorage(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
        }

        public void WriteFile(string fileName, string stringToWrite, bool append = false)
        {
            var path = Path.Combine(_folder, fileName);
            if (append) File.AppendAllText(path, stringToWrite);
            else File.WriteAllText(path, stringToWrite);
        }

        public string ReadFile(string fileName)
        {
            var path = Path.Combine(_folder, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }

    public class Localize : ILocalize
    {
        private readonly TextWriter _output;

        public Localize(TextWriter output)
        {
            _output = output;
        }

        public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

        public void SetLocale(CultureInfo ci)
        {
            CultureInfo.CurrentCulture = ci;
            CultureInfo.CurrentUICulture = ci;
        }

        /// <summary>
        /// Only writes a line to the output; no settings screen opens, and the call returns at
        /// once.
        /// </summary>
        public void OpenSettings() => _output.WriteLine("OPEN settings");
    }

    public class MediaService : IMediaService
    {
        /// <summary>Scales the picture to fit within the size, keeping its proportions.</summary>
        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            using (var image = Image.Load(imageData, out var format))
            using (var output = new MemoryStream())
            {
                image.Mutate(x => x.Resize(new ResizeOptions { Size = new Size((int)width, (int)height), Mode = ResizeMode.Max }));
                image.Save(output, format);
                return output.ToArray();
            }
        }
    }

    public class Dialer : IDialer
    {
        private readonly TextWriter _output;

        public Dialer(TextWriter output)
        {
            _output = output;
        }

        public bool Dial(string number)
        {
            // Reports success without placing a call: the number is only written to the output, so
            // the app sees every dial succeed.
            _output.WriteLine("OPEN tel:" + number);
            return true;
        }
    }

    /// <summary>The gallery: returns the file given for the next pick; the page leaves and comes back around it.</summary>
    public class PicturePicker : IPicturePicker
    {
        public event EventHandler ImagePicked;

        public string NextPath { get; set; }

        /// <summary>Called when the gallery opens (true) and when the app comes back (false).</summary>
        public Action<bool> GalleryShown { get; set; }

        /// <summary>
        /// Completes before it returns, with no wait for a user: the file named by NextPath, taken
        /// once, is the pick. The page still gets Disappearing and Appearing around the pick, as
        /// when a gallery on a device covers the app.
        /// </summary>
        public Task<ImageTaskContainer> GetImageStreamAsync()
        {
            GalleryShown?.Invoke(true);
            var path = NextPath;
            NextPath = null;
            // A cancelled pick (no file given) raises the event too, with no stream.
            var container = new ImageTaskContainer { Stream = path == null ? null : File.OpenRead(path) };
            CallEvent(container);
            GalleryShown?.Invoke(false);
            return Task.FromResult(container);
        }

        public void ResetEventHendlersList() => ImagePicked = null;

        public void CallEvent(ImageTaskContainer container) => ImagePicked?.Invoke(container, EventArgs.Empty);
    }
}
