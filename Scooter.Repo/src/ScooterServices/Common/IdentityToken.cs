/*
 * Holds the caller's credentials, an email with PassMd5 and SecretHash strings, embedded in the
 * admin requests.
 */
using System.Runtime.Serialization;

namespace Scooter.Repo.ScooterServices.Common
{
    [DataContract]
    public class IdentityToken
    {
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string PassMd5 { get; set; }
        [DataMember]
        public string SecretHash { get; set; }
    }
}
