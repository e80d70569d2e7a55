/*
 * Request names a device by int id with the caller's token; the reply holds error details and a
 * DeviceDto.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.StartUsing
{
    [DataContract]
    public class StartUsingRequest
    {
        [DataMember]
        public int DeviceId { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class StartUsingResponse
    {
        public StartUsingResponse()
        {
            // ErrorInfo is created up front for replies built in code; DataContractSerializer does
            // not call this constructor when reading one.
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public DeviceDto Device { get; set; }
    }
}
