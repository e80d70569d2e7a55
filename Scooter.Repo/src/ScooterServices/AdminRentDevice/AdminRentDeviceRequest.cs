/*
 * Asks for a device to be rented to a user with a chosen package and tour, all given as integer
 * ids, plus the caller's identity token.
 */
using System.Runtime.Serialization;

using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminRentDevice
{
    [DataContract]
    public class AdminRentDeviceRequest
    {
        [DataMember]
        public int DeviceId { get; set; }
        [DataMember]
        public int UserId { get; set; }
        /// <summary>
        /// An int member missing from the payload keeps its default of 0.
        /// </summary>
        [DataMember]
        public int PackageId { get; set; }
        [DataMember]
        public int TourId { get; set; }
        [DataMember]
        public IdentityToken IdentityToken { get; set; }
    }
}
