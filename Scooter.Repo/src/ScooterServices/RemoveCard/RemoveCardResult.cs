/*
 * Request with only the caller's identity token and no card field; the reply carries only error
 * details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.RemoveCard
{
    [DataContract]
    public class RemoveCardRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }
    [DataContract]
    public class RemoveCardResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
