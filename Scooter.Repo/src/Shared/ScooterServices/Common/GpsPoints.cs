/*
 * Holds one serialized GPS point with its Lp value and decimal coordinates, plus a plain wrapper
 * around an identity token.
 */
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class GpsPoints
    {
        [DataMember]
        public int Lp { get; set; }
        [DataMember]
        public decimal Lat { get; set; }
        [DataMember]
        public decimal Lon { get; set; }
    }

    public class IdentityTokenContainer
    {
        public IdentityToken IdentityToken { get; set; }
    }
}
