/*
 * Declares one operation that takes a number string and returns a bool.
 */
namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface IDialer
    {
        bool Dial(string number);
    }
}
