/*
 * Request sends a promotion code string with the caller's token; the reply returns only error
 * details and has no field describing what the code did.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.UsePromotionCode
{
    [DataContract]
    public class UsePromotionCodeRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public string PromotionCode { get; set; }
    }
    [DataContract]
    public class UsePromotionCodeResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
