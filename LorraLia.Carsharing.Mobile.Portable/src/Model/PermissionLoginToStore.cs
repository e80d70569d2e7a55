namespace LorraLia.Carsharing.Mobile.Portable.Model
{
    /// <summary>
    /// The remembered login; the password is kept crypted.
    /// </summary>
    public class PermissionLoginToStore
    {
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
