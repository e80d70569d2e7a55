/*
 * Request and reply for listing free devices, plus a request for areas carrying only a SecretHash.
 * The free-device reply reports errors through its own IsError flag and ErrorMessage string
 * instead of the ErrorInfo used by the other replies, and adds a DateTime Stamp and an int
 * Discount.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices
{
    [DataContract]
    public class GetAllFreeDevicesRequest
    {
        [DataMember]
        public string SecretHash { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        [DataMember]
        public string Os { get; set; }
        /// <summary>
        /// Nullable, so a caller may send no position; Lat and Lon are separate values and either
        /// one may be null on its own.
        /// </summary>
        [DataMember]
        public decimal? Lat { get; set; }
        [DataMember]
        public decimal? Lon { get; set; }
    }

    [DataContract]
    public class GetAllFreeDevicesResponse
    {
        [DataMember]
        public DateTime Stamp { get; set; }
        [DataMember]
        public bool IsError { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public int Discount { get; set; }
        [DataMember]
        public List<DeviceDto> Devices { get; set; }
    }

    [DataContract]
    public class GetAreasRequest
    {
        [DataMember]
        public string SecretHash { get; set; }
    }
}
