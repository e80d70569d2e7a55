/*
 * Declares an awaitable request that yields an ImageTaskContainer, an ImagePicked event, and
 * methods that manage or trigger that event.
 */
using LorraLia.Carsharing.Mobile.Portable.Models;
using System;
using System.Threading.Tasks;

namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface IPicturePicker
    {
        Task<ImageTaskContainer> GetImageStreamAsync();
        event EventHandler ImagePicked;
        void ResetEventHendlersList();
        void CallEvent(ImageTaskContainer container);
    }
}
