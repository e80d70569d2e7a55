/*
 * Request with only the caller's identity token; the reply reports a card number string and two
 * flags, CardInUse and CardInVerification, next to error details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.GetCardData
{
    [DataContract]
    public class GetCardDataRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }

    [DataContract]
    public class GetCardDataResponse
    {
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public bool CardInUse { get; set; }
        [DataMember]
        public bool CardInVerification { get; set; }
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
