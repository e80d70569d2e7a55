/*
 * Compact data contract for a place shown in a popup: id, name, distance in kilometres, short
 * description, position, phone number and average popularity.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class InterestingPlaceForPopup
    {
        [DataMember]
        public int Id { get; set; }      
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal DistanceKm { get; set; }       
        [DataMember]
        public string ShortDescription { get; set; }        
        /// <summary>
        /// Uses the shared PositionDto type, whereas InterestingPlace stores Lat and Lon directly.
        /// </summary>
        [DataMember]
        public PositionDto Position { get; set; }
        [DataMember]
        public string TelephoneNumber { get; set; }
        [DataMember]
        public int AveragePopularity { get; set; }

    }
}
