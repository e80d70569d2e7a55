// Stand-in for Plugin.Permissions (a device API, not served): a status is Unknown until it is
// requested, then Granted unless the phone stand-in denied it.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static PermissionsImplementation Current { get; set; } = new PermissionsImplementation();
    }

    public class PermissionsImplementation
    {
        private readonly Dictionary<Permission, PermissionStatus> _statuses = new Dictionary<Permission, PermissionStatus>();
        private readonly HashSet<Permission> _denied = new HashSet<Permission>();

        /// <summary>The user will refuse this permission when it is next requested.</summary>
        public void Deny(Permission permission)
        {
            _denied.Add(permission);
            _statuses.Remove(permission);
        }

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(_statuses.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
                results[permission] = _statuses[permission] = _denied.Contains(permission) ? PermissionStatus.Denied : PermissionStatus.Granted;
            return Task.FromResult(results);
        }

        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return Task.FromResult(_denied.Contains(permission));
        }

        public bool OpenAppSettings()
        {
            return false;
        }
    }
}
