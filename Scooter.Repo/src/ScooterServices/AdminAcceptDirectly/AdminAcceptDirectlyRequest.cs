/*
 * Request that picks one device by its string number and sends the caller's identity token with
 * it.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminAcceptDirectly
{
    [DataContract]
    public class AdminAcceptDirectlyRequest
    {
        [DataMember]
        public string DeviceNumber { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }
}
