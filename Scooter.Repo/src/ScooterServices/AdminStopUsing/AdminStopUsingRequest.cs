/*
 * Request picks a device by string number with the caller's identity token; the reply carries
 * error details and a DeviceDto, matching the other admin device calls.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminStopUsing
{
    [DataContract]
    public class AdminStopUsingRequest {

        [DataMember]
        public string DeviceNumber { get; set; }

        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class AdminStopUsingResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceDto Device { get; set; }
    }
}
