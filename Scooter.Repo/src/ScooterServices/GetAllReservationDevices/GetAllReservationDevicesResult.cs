/*
 * Request with the caller's identity token; the reply returns error details and a list of devices.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.GetAllReservationDevices
{
    [DataContract]
    public class GetAllReservationDevicesRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class GetAllReservationDevicesResponse
    {
        public GetAllReservationDevicesResponse()
        {
            // Pre-filled so code building a reply can write to ErrorInfo at once;
            // DataContractSerializer does not run constructors, so a deserialized reply without it
            // still has null.
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public List<DeviceDto> Devices { get; set; }
    }
}
