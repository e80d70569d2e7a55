/*
 * Request for one device by int id, with decimal Lat and Lon and the caller's token; the reply
 * holds error details and a DeviceInfo.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.GetDeviceInfo
{
    [DataContract]
    public class GetDeviceInfoRequest
    {
        [DataMember]
        public int DeviceId { get; set; }
        /// <summary>
        /// decimal, not double, so coordinate digits sent by the client arrive without binary
        /// rounding.
        /// </summary>
        [DataMember]
        public decimal Lat { get; set; }
        [DataMember]
        public decimal Lon { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }
    [DataContract]
    public class GetDeviceInfoResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceInfo DeviceInfo { get; set; }
    }
}
