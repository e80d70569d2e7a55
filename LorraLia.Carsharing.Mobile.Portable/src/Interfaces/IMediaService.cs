/*
 * Declares one call that takes image bytes plus a float width and height, and returns a byte
 * array.
 */
namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface IMediaService
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
