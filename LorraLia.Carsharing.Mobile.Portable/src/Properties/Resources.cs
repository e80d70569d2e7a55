/*
 * Serves each map icon as a base64 string through a read-only property. All eleven properties
 * return the one constant below, so every vehicle state and the position marker get the same
 * image.
 */
namespace LorraLia.Carsharing.Mobile.Portable.Properties
{
    /// <summary>
    /// The map's icons as base64 images. The art is missing: each is a blank placeholder image.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The single shared value behind every icon: changing it changes all of them at once.
        /// </summary>
        private const string Blank = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

        internal static string ActualPosition => Blank;
        internal static string Vachicle1ImageBase64 => Blank;
        internal static string Vachicle2ImageBase64 => Blank;
        internal static string Vachicle3ImageBase64 => Blank;
        internal static string Vachicle4ImageBase64 => Blank;
        internal static string Vachicle5ImageBase64 => Blank;
        internal static string Vachicle6ImageBase64 => Blank;
        internal static string ImageBase64 => Blank;
        internal static string GoScooterImageBase64Vehicle => Blank;
        internal static string GoScooterImageBase64ReservationVehicle => Blank;
        internal static string GoScooterImageBase64UsingVehicle => Blank;
    }
}
