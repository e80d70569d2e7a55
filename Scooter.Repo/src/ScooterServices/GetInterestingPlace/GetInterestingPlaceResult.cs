/*
 * Request for one interesting place by int id with a SecretHash; the reply carries error details
 * and an InterestingPlaceAllData.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.GetInterestingPlace
{
    [DataContract]
    public class GetInterestingPlaceRequest
    {
        [DataMember]
        public string SecretHash { get; set; }
        [DataMember]
        public int InterestingPlaceId { get; set; }
    }
    [DataContract]
    public class GetInterestingPlaceResponse
    {
        public GetInterestingPlaceResponse()
        {
            // Pre-created so a reply built in code has an ErrorInfo to write into at once;
            // deserialization with DataContractSerializer bypasses this constructor.
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public InterestingPlaceAllData InterestingPlace { get; set; }
    }
}
