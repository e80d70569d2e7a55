/*
 * Holds the contracts for two calls. For fetching maps, the request carries only an identity token
 * and the response returns the maps with their points. For saving account data, the request adds
 * the account data and the response returns only error details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.GetMaps
{
    [DataContract]
    public class GetMapResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public List<MapWithPoints> MapWithPoints { get; set; }

    }

    [DataContract]
    public class GetMapsRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }


    [DataContract]
    public class SaveMyAccountDataRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public MyAccountDataDto MyAccountDataDto { get; set; }
    }

    [DataContract]
    public class SaveMyAccountDataResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }

    }
}
