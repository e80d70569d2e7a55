/*
 * Holds a nested enum of logo colour values.
 */
namespace LorraLia.Carsharing.Mobile.Portable.Tools
{
    public static class Enums
    {
        /// <summary>
        /// The values are set to 2 and 7, so zero has no name and default(DeviceTypeLogo) matches
        /// no member.
        /// </summary>
        public enum DeviceTypeLogo
        {
            White = 2,
            Green = 7
        }
    }

}
