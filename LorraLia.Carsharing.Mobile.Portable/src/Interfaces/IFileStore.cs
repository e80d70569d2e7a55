/*
 * Declares one parameterless call that returns a file path string.
 */
namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface IFileStore
    {
        string GetFilePath();
    }
}
