namespace LorraLia.Carsharing.Mobile.Portable.Tools
{
    public static class Helper
    {
        /// <summary>
        /// Drops leading and trailing white space; null stays null.
        /// </summary>
        public static string Strip(this string text)
        {
            return text?.Trim();
        }
    }
}
