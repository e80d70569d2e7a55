/*
 * Data contract for a named map with an id and its GPS points, which are serialized in list order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class MapWithPoints
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public List<GpsPoints> GpsPoints { get; set; }
    }
}
