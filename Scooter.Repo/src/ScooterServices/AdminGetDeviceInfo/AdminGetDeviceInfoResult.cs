/*
 * Request and reply pair for fetching one device by its string number on behalf of the token's
 * holder; the reply bundles error details, a DeviceDto, an Area and a UserHistoryDto.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminGetDeviceInfo
{
    [DataContract]
    public class AdminGetDeviceInfoRequest
    {
        [DataMember]
        public string DeviceNumber { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class AdminGetDeviceInfoResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceDto Device { get; set; }
        [DataMember]
        public Area Area { get; set; }
        [DataMember]
        public UserHistoryDto UserHistoryDto { get; set; }
    }
}
