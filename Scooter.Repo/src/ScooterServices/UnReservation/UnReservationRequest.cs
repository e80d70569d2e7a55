/*
 * Request naming one device by int id with the caller's identity token.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.UnReservation
{
    [DataContract]
    public class UnReservationRequest
    {
        [DataMember]
        public int DeviceId { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }
}
