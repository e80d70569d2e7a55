/*
 * Request contract that sends a language string for the user identified by the token.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.SetLanguage
{
    [DataContract]
    public class SetLanguageRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
        [DataMember]
        public string Lang { get; set; }
    }
}
