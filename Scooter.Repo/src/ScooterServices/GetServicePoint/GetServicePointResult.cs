/*
 * Request for one service point by int id with a SecretHash; the reply carries error details and a
 * ServicePointAllData, like the interesting-place pair but with no constructor filling ErrorInfo,
 * so it starts null.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.GetServicePoint
{
    [DataContract]
    public class GetServicePointRequest
    {
        [DataMember]
        public string SecretHash { get; set; }
        [DataMember]
        public int ServicePointId { get; set; }
    }
    [DataContract]
    public class GetServicePointResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public ServicePointAllData ServicePointData { get; set; }
    }
}
