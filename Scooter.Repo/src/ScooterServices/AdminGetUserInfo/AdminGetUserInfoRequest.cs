/*
 * Asks for a user's stored details, looked up by Pesel and sent with the caller's identity token.
 */
using System.Runtime.Serialization;

using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminGetUserInfo
{
    [DataContract]
    public class AdminGetUserInfoRequest
    {
        [DataMember]
        public string Pesel { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }
}
