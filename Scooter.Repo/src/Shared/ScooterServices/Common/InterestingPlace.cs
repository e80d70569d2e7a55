/*
 * Data contract for a point of interest, with a name, a description, decimal coordinates, a
 * distance in kilometres and an image as base64.
 */
namespace Scooter.Repo.Shared.ScooterServices.Common
{
    using System.Runtime.Serialization;
    [DataContract]

    public class InterestingPlace
    {
        [DataMember]
        public string Name { get; set;}
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal Lat { get; set; }
        [DataMember]
        public decimal Lon { get; set; }
        [DataMember]
        public decimal DistanceKm {get; set;}
        [DataMember]
        public string ImageBase64 { get; set; }
    }
}
