/*
 * Carries a new account's email, password with its confirmation, four consent flags, an optional
 * area and a SecretHash; the reply holds only error details, pre-created by the constructor.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.Register
{
    [DataContract]
    public class StartRegisterRequest
    {
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// Both passwords travel as plain strings and nothing in this type compares them, so
        /// matching is left to whoever receives the request.
        /// </summary>
        [DataMember]
        public string ConfirmPassword { get; set; }
        [DataMember]
        public bool AcceptPrivate { get; set; }
        [DataMember]
        public bool AcceptRegulation { get; set; }
        [DataMember]
        public bool AcceptPrzetwarzanie { get; set; }
        [DataMember]
        public bool AcceptMarketing { get; set; }
        /// <summary>
        /// Nullable, so a request may omit the area entirely; null is distinct from an area id of
        /// 0.
        /// </summary>
        [DataMember]
        public int? SelectedArea { get; set; }
        [DataMember]
        public string SecretHash { get; set; }
    }

    [DataContract]
    public class StartRegisterResponse
    {
        public StartRegisterResponse()
        {
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
