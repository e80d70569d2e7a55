/*
 * Request and response contracts for storing a user's consents: the request pairs the identity
 * token with the three consent flags, and the response returns only error details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.SaveUserConsents
{
    [DataContract]
    public class SaveUserConsentsRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public bool AllowPrivate { get; set; }
        [DataMember]
        public bool AllowMarketing { get; set; }

        [DataMember]
        public bool AllowRemoteLaw { get; set; }

    }
    [DataContract]
    public class SaveUserConsentsResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }

    }
}
