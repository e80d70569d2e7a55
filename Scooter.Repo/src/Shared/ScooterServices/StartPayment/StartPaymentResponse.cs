/*
 * Request and response contracts for starting a payment of a decimal amount; the response returns
 * a redirect URL and error details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.StartPayment
{
    [DataContract]
    public class StartPaymentRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
    }

    [DataContract]
    public class StartPaymentResponse
    {
        /// <summary>
        /// Gives a newly built response a non-null ErrorInfo. The data contract serializer does not
        /// run this constructor during deserialization.
        /// </summary>
        public StartPaymentResponse()
        {
            ErrorInfo = new ErrorInfo();
        }
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public string RedirectUrl { get; set; }
    }

}
