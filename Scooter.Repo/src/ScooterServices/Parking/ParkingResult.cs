/*
 * Request names a device by int id with the caller's token; the reply returns error details and a
 * DeviceDto.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.Parking
{
    [DataContract]
    public class ParkingRequest
    {
        [DataMember]
        public int DeviceId { get; set; }

        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class ParkingResponse
    {
        public ParkingResponse()
        {
            // Starts ErrorInfo as a new instance for replies built in code; a
            // DataContractSerializer read skips this constructor.
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceDto Device { get; set; }
    }
}
