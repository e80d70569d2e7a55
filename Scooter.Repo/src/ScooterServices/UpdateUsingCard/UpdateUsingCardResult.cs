/*
 * Request carries the caller's token and a UseCard boolean; the reply returns only error details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.UpdateUsingCard
{
    [DataContract]
    public class UpdateUsingCardRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public bool UseCard { get; set; }
    }

    [DataContract]
    public class UpdateUsingCardResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
