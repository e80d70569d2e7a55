/*
 * Request sends card number, expiry month and year and CVV code with the caller's token; the reply
 * returns a card number, a Link string and error details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.SaveCard
{
    [DataContract]
    public class SaveCardRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        /// <summary>
        /// Plain ints with no range check in this type, so a month outside 1 to 12 passes through
        /// unchanged.
        /// </summary>
        [DataMember]
        public int CardExpireMonth { get; set; }
        [DataMember]
        public int CardExpireYear { get; set; }
        [DataMember]
        public string CardCVVCode { get; set; }

    }

    [DataContract]
    public class SaveCardResponse
    {
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string Link { get; set; }
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
