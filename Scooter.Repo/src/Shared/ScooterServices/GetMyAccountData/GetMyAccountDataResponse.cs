/*
 * Request and response contracts for reading account data: the request carries only an identity
 * token, and the response returns the account data with error details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.GetMyAccountData
{
    [DataContract]
    public class GetMyAccountDataResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public MyAccountDataDto MyAccountDataDto { get; set; }
    }

    [DataContract]
    public class GetMyAccountDataRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        
    }
}
