/*
 * Carries an admin's request for the rental summary of one device for one user, sent with the
 * caller's identity token.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminGetRentalSummary
{
    [DataContract]
    public class AdminGetRentalSummaryRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public int DeviceId { get; set; }
    }
}
