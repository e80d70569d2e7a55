// Phone stand-in: runs the app and reads the user's commands, one a line, from standard input;
// after each it prints the screen.
using System;
using System.Globalization;
using System.IO;
using Plugin.Geolocator;

namespace Carsharing.Phone
{
    public static class Program
    {
        /// <summary>The secret hash in the stub server's data file.</summary>
        public const string DefaultSecretHash = "stand-in-secret-7c1e";

        public static void Main()
        {
            var apiUrl = Environment.GetEnvironmentVariable("SCOOTER_API_URL") ?? "http://127.0.0.1:5080/api/";
            var secretHash = Environment.GetEnvironmentVariable("SCOOTER_SECRET_HASH") ?? DefaultSecretHash;
            var storage = Environment.GetEnvironmentVariable("PHONE_STORAGE")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "carsharing-phone");
            Console.WriteLine($"Phone stand-in: API {apiUrl}, storage {storage}. Commands: tap NAME-or-HANDLER, type NAME TEXT, clear NAME, " +
                "toggle NAME, pick NAME INDEX, date NAME yyyy-MM-dd, answer yes|no, back, map ID, position LAT LON, gallery PATH, camera PATH, deny PERMISSION, quit");
            using (var phone = new Phone(apiUrl, secretHash, storage, Console.Out))
            {
                var position = Environment.GetEnvironmentVariable("PHONE_POSITION");
                if (!string.IsNullOrEmpty(position))
                {
                    var parts = position.Split(',');
                    // SetPosition exists only in the geolocator stub; the plugin's Current offers
                    // no way to set a position.
                    CrossGeolocator.Current.SetPosition(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
                }
                Console.Write(phone.Start());
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    Console.WriteLine("> " + line);
                    Console.Write(phone.Do(line));
                }
            }
        }
    }
}
