/*
 * Returns the outcome of saving user details in ErrorInfo, together with the user's integer id.
 */
using System.Runtime.Serialization;

using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminSaveUserInfo
{
    [DataContract]
    public class AdminSaveUserInfoResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }

        [DataMember]
        public int UserId { get; set; }
    }
}
