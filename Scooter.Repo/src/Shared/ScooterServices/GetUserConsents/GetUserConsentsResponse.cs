/*
 * Request and response contracts for reading a user's consents: a request that carries only an
 * identity token, and a response with error details and three true-or-false consent flags.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.GetUserConsents
{

    [DataContract]
    public class GetUserConsentsRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }

    }

   

    [DataContract]
    public class GetUserConsentsResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public bool AllowPrivate { get; set; }
        [DataMember]
        public bool AllowMarketing { get; set; }

        [DataMember]
        public bool AllowRemoteLaw { get; set; }
    }
}
