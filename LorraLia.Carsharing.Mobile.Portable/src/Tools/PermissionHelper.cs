/*
 * Persists the saved login and the user's culture choice as JSON files through the platform
 * IInternalStorage service, obtained from DependencyService. The login password goes through the
 * platform ILogin service's Crypt before writing and its Decrypt after reading, so both calls must
 * use the same implementation. If IInternalStorage is not registered, writes are skipped and reads
 * return null. If ILogin is missing, the password becomes an empty string.
 */
using LorraLia.Carsharing.Mobile.Portable.Interfaces;
using LorraLia.Carsharing.Mobile.Portable.Model;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Scooter.Repo.Shared.Tools;

namespace LorraLia.Carsharing.Mobile.Portable.Tools
{
    public class PermissionHelper
    {
        public static void SaveLogin(PermissionLoginToStore plts)
        {
            // Overwrites Password on the caller's object, so after this call plts holds the
            // encrypted value, not the plain one.
            plts.Password = CryptPassword(plts.Password);
            var jsonSerializedData = JsonConvert.SerializeObject(plts);
            DependencyService.Get<IInternalStorage>()?.WriteFile(Consts.PermissionLoginFileName, jsonSerializedData, false);
        }

        /// <summary>
        /// Empties the stored login, which GetLogin then reads as none.
        /// </summary>
        public static void RemoveLogin()
        {
            DependencyService.Get<IInternalStorage>()?.WriteFile(Consts.PermissionLoginFileName, string.Empty, false);
        }

        public static PermissionLoginToStore GetLogin()
        {
            // Read file
            var jsonSerializedData = DependencyService.Get<IInternalStorage>()?.ReadFile(Consts.PermissionLoginFileName);

            PermissionLoginToStore ret = null;
            // Whitespace-only content, such as the empty file written by RemoveLogin, counts as no
            // stored login.
            if (!String.IsNullOrWhiteSpace(jsonSerializedData))
            {
                ret = JsonConvert.DeserializeObject<PermissionLoginToStore>(jsonSerializedData);
                ret.Password = DecryptPassword(ret.Password);
            }
            return ret;
        }

        public static void SaveUserCulture(string culture)
        {
            // The culture is stored as a JSON string literal, with quotes, and GetUserCulture
            // decodes it the same way.
            var jsonSerializedData = JsonConvert.SerializeObject(culture);
            DependencyService.Get<IInternalStorage>()?.WriteFile(Consts.UserCultureFileName, jsonSerializedData, false);
        }

        public static string GetUserCulture()
        {
            var jsonSerializedData = DependencyService.Get<IInternalStorage>()?.ReadFile(Consts.UserCultureFileName);

            if (!String.IsNullOrWhiteSpace(jsonSerializedData))
                return JsonConvert.DeserializeObject<string>(jsonSerializedData);

            return null;
        }

        public static string CryptPassword(string password)
        {
            var login = DependencyService.Get<ILogin>();
            if (login != null)
                return login.Crypt(password);
            return string.Empty;
        }

        public static string DecryptPassword(string cryptedPassword)
        {
            var login = DependencyService.Get<ILogin>();
            if (login != null)
                return login.Decrypt(cryptedPassword);
            return string.Empty;
        }
    }
}
