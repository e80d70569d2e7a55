/*
 * Summary of a service point for a popup: id, working hours text, position and an integer device
 * availability value.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class ServicePointForPopup
    {
        [DataMember]
        public int Id;
        [DataMember]
        public string WorkingTime;
        [DataMember]
        public PositionDto Position { get; set; }
        [DataMember]
        public int DevicesAvailability;
    }
}
