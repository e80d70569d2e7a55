/*
 * Declares three string-to-string operations: one named for MD5, and a Crypt/Decrypt pair.
 */
namespace LorraLia.Carsharing.Mobile.Portable.Interfaces
{
    public interface ILogin
    {
        string GetMd5(string passord);
        string Crypt(string text);
        string Decrypt(string text);
    }
}
