/*
 * Gives a position as Lat and Lon with a LastStamp, each of which can be null.
 */
using System;
using System.Runtime.Serialization;

namespace Scooter.Repo.ScooterServices.Common
{
    [DataContract]
    public class PositionDto
    {
        [DataMember]
        public decimal? Lat { get; set; }
        [DataMember]
        public decimal? Lon { get; set; }
        [DataMember]
        public DateTime? LastStamp { get; set; }
    }
}
