/*
 * Declares string writes and reads keyed by file name; append defaults to false.
 */
namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface IInternalStorage
    {
        void WriteFile(string fileName, string stringToWrite, bool append = false);
        string ReadFile(string fileName);
    }
}
