/*
 * Checks a runtime permission and, if it is not granted, deals with it per platform through
 * dialogs on the current main page. On iOS it never requests the permission: it shows an alert
 * offering settings and returns true only when the user accepts and no rationale is needed. On
 * other platforms it requests the permission and, if that is denied, offers to open the app
 * settings and returns false. It returns true when the permission was already granted or the
 * request did not report a denial.
 */
using Plugin.Geolocator;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Scooter.Repo.Shared.Tools;
using LorraLia.Carsharing.Mobile.Portable.Resources;

namespace LorraLia.Carsharing.Mobile.Portable.Tools
{
    public class Utils
    {

        public static async Task<bool> CheckPermissions(Permission permission)
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);
            bool showAlert = false;

            if (status != PermissionStatus.Granted)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    var task = Application.Current?.MainPage?.DisplayAlert($"{permission} {AppResources.Utils_Permission}", $"{AppResources.Utils_Permission1} {permission} {AppResources.Utils_Permission2} {AppResources.Utils_Permission3} {permission} {AppResources.Utils_Permission4}", AppResources.Utils_Settings, AppResources.Common_MaybeLater);

                    // If there is no main page to show the alert on, the method returns false
                    // instead of leaving a prompt unanswered.
                    if (task == null)
                        return false;


                    if (await task)
                    {
                        if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(permission))
                        {
                            await Application.Current?.MainPage?.DisplayAlert("Współżędne GPS", "Czy zezwalasz na udostępnienie lokalizacji?", "OK");
                        }
                        else
                        {

                            return true;
                        }
                    }
                    return false;
                }

                showAlert = true;
            }

            // When the status is not Granted, the iOS branch has already returned, so this request
            // is only made on other platforms.
            if (showAlert || status != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { permission });

                // A result that does not contain the permission key is treated as success.
                if (results.ContainsKey(permission) && results[permission] != PermissionStatus.Granted)
                {
                    var task = Application.Current?.MainPage?.DisplayAlert($"{permission} {AppResources.Utils_Permission}", $"{AppResources.Utils_Permission1} {permission} {AppResources.Utils_Permission2}", AppResources.Utils_Settings, AppResources.Common_MaybeLater);

                    if (task == null)
                        return false;

                    if (await task)
                        CrossPermissions.Current.OpenAppSettings();

                    return false;
                }
            }

            return true;
        }

    }

}
