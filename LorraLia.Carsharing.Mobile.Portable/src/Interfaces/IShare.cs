/*
 * Declares one awaitable call that takes a title, a message and a file path.
 */
using System.Threading.Tasks;

namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface IShare
    {
        Task Show(string title, string message, string filePath);
    }
}
