/*
 * Request names one device by string number and carries the caller's identity token; the reply
 * returns error details and a DeviceDto.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminStartService
{
    [DataContract]
    public class AdminStartServiceRequest {

        [DataMember]
        public string DeviceNumber { get; set; }

        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class AdminStartServiceResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceDto Device { get; set; }
    }
}
