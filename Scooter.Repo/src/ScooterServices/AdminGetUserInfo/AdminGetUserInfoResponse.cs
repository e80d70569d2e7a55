/*
 * Returns the user record found by an admin lookup, with an ErrorInfo carrying the outcome of the
 * call.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminGetUserInfo
{
    [DataContract]
    public class AdminGetUserInfoResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string TelephoneNumber { get; set; }

        [DataMember]
        public string DocumentNumber { get; set; }

        /// <summary>
        /// CategoryA and CategoryB are independent flags, so both may be true or both false.
        /// </summary>
        [DataMember]
        public bool CategoryA { get; set; }

        [DataMember]
        public bool CategoryB { get; set; }

        /// <summary>
        /// Nothing here initializes Images, so it is null unless the sender sets it.
        /// </summary>
        [DataMember]
        public List<string> Images { get; set; }

    }
}
