/*
 * Request names a device by int id with the caller's token; the reply returns error details, a
 * DeviceDto and ReservationMinutes as a whole-number count.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.Reservation
{
    [DataContract]
    public class ReservationRequest
    {
        [DataMember]
        public int DeviceId { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class ReservationResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceDto Device { get; set; }
        [DataMember]
        public int ReservationMinutes { get; set; }
    }
}
