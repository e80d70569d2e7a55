/*
 * Carries a device note (description, picture string, register number) plus the caller's identity
 * token to the service; the reply carries only error details.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AddDeviceNote
{
    [DataContract]
    public class AddDeviceNoteRequest
    {
        [DataMember]
        public IdentityToken IdentityToken { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The serialized name is taken from this property name as written, so renaming it changes
        /// the contract.
        /// </summary>
        [DataMember]
        public string Pircture { get; set; }
        
        [DataMember]
        public string RegisterNumber { get; set; }
    }
    
    [DataContract]
    public class AddDeviceNoteResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
