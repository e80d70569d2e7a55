/*
 * Request naming one device by int id, a LightOn boolean and the caller's identity token.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.SetLightOnOff
{
    [DataContract]
    public class SetLightOnOffRequest
    {
        [DataMember]
        public int DeviceId { get; set; }

        [DataMember]
        public bool LightOn { get; set; }

        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }
}
