/*
 * Looks up a device by string number using a SecretHash instead of an identity token; the reply
 * matches GetDeviceInfo's, with error details and a DeviceInfo.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.GetDeviceInfoByNumber
{
    [DataContract]
    public class GetDeviceInfoByNumberRequest
    {
        [DataMember]
        public string DeviceNumber { get; set; }
        
        [DataMember]
        public string SecretHash { get; set; }
    }

    [DataContract]
    public class GetDeviceInfoByNumberResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceInfo DeviceInfo { get; set; }
    }
}
