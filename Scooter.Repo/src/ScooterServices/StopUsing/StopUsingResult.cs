/*
 * Request names a device by int id with the caller's token; the reply adds an IsParkingMode flag
 * to the error details and DeviceDto.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.StopUsing
{
    [DataContract]
    public class StopUsingRequest
    {
        [DataMember]
        public int DeviceId { get; set; }

        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class StopUsingResponse
    {
        public StopUsingResponse()
        {
            // Pre-fills ErrorInfo only for replies built in code; deserialized replies skip
            // constructors and may leave it null.
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceDto Device { get; set; }
        [DataMember]
        public bool IsParkingMode { get; set; }
    }
}
