/*
 * Full service point data: it nests the popup summary as BasicData and adds an address, an email
 * and two phone numbers, all as serialized public fields.
 */
using System.Runtime.Serialization;

namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class ServicePointAllData
    {
        [DataMember]
        public ServicePointForPopup BasicData;
        [DataMember]
        public string Adress;
        [DataMember]
        public string EmailAdress;
        [DataMember]
        public string FirstTelephoneNumber;
        [DataMember]
        public string SecondTelephoneNumber;
    }
}
