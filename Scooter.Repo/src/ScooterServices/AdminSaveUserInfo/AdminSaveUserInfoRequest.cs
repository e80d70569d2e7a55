/*
 * Carries the user details an admin submits for saving, the same fields AdminGetUserInfoResponse
 * returns except that Pesel stands where UserId would be, sent with the caller's identity token.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminSaveUserInfo
{
    [DataContract]
    public class AdminSaveUserInfoRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }

        [DataMember]
        public string TelephoneNumber { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// This request has no UserId, so Pesel is its only identifying field; the response carries
        /// a UserId.
        /// </summary>
        [DataMember]
        public string Pesel { get; set; }

        [DataMember]
        public string DocumentNumber { get; set; }

        [DataMember]
        public bool CategoryA { get; set; }

        [DataMember]
        public bool CategoryB { get; set; }

        [DataMember]
        public List<string> Images { get; set; }
    }
}
