/*
 * Request carries only a SecretHash, no identity token; the reply gathers three lists in one call
 * (devices, interesting places and service points) plus error details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.GetAllMapObjects
{
    [DataContract]
    public class GetAllMapObjectsRequest
    {
        [DataMember]
        public string SecretHash { get; set; }
    }
    [DataContract]
    public class GetAllMapObjectsResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public List<DeviceDto> Devices { get; set; }
        [DataMember]
        public List<InterestingPlaceForPopup> InterestingPlaces { get; set; }
        [DataMember]
        public List<ServicePointForPopup> ServicePoints { get; set; }
    }
}
