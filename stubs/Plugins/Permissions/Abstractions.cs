// Stand-in for Plugin.Permissions.Abstractions: the permission and status names the app uses.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
        Location,
        LocationWhenInUse
    }

    public enum PermissionStatus
    {
        Denied,
        Granted,
        Unknown
    }
}
