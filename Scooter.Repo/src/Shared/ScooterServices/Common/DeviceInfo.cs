/*
 * Data contract describing one vehicle as the service reports it: identity numbers, map position,
 * range, battery, reservation and current-use state, nearby interesting places, ride history, a
 * message and error details. Every member is marked DataMember, so a member added without that
 * attribute would be left out of the serialized form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;


namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class DeviceInfo
    {
        [DataMember]
        public bool IsParkingMode { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string RegisterNumber { get; set; }
        [DataMember]
        public string DeviceNumber { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public PositionDto Position { get; set; }
        [DataMember]
        public decimal Range { get; set; }
        /// <summary>
        /// Null when no reservation end time is set.
        /// </summary>
        [DataMember]
        public DateTime? ReservationTo { get; set; }
        [DataMember]
        public bool IsActualUsing { get; set; }
        [DataMember]
        public List<InterestingPlace> InterestingPlaces { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Null when no user id is set. UsingUserId and DeviceTypeId are nullable in the same way.
        /// </summary>
        [DataMember]
        public int? ReservationUserId { get; set; }
        [DataMember]
        public int? UsingUserId { get; set; }
        [DataMember]
        public int? DeviceTypeId { get; set; }
        [DataMember]
        public List<UserHistoryDto> UserHistory { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        /// <summary>
        /// The vehicle's image as base64.
        /// </summary>
        [DataMember]
        public string GraphicUri { get; set; }
        [DataMember]
        public int Battery { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }

    }
}
