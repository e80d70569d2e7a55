/*
 * Reports a problem with a device, named by its registration number, with a description and an
 * image held as a Base64 string.
 */
using System.Runtime.Serialization;

namespace Scooter.Repo.ScooterServices.Common
{
    [DataContract]
    public class DeviceNote
    {
        [DataMember]
        public string DeviceRegistrationNumber { get; set; }
        [DataMember]
        public string ProblemDescription { get; set; }
        [DataMember]
        public string ImageBase64 { get; set; }
    }
}
