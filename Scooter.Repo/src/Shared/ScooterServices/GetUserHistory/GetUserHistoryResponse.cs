/*
 * Request and response contracts for a user's history: the request carries only an identity token,
 * and the response returns a list of history entries with error details.
 */
using System.Collections.Generic;
using Scooter.Repo.ScooterServices.Common;
using System.Runtime.Serialization;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.GetUserHistory
{
    [DataContract]
    public class GetUserHistoryRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }

    }
    [DataContract]
    public class GetUserHistoryResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }

        [DataMember]
        public List<UserHistoryDto> UserHistory { get; set; }

    }
}
