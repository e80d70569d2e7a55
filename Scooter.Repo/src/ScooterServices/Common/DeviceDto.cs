/*
 * Describes one device as sent to clients: identity, pricing, position, range, reservation and
 * usage state, and engine and parking flags. Nullable members let an unset value differ from zero,
 * such as a missing ClientId or DeviceTypeId.
 */
using System;
using System.Runtime.Serialization;

namespace Scooter.Repo.ScooterServices.Common
{
    [DataContract]
    public class DeviceDto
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
        public string DeviceRefId { get; set; }
        [DataMember]
        public int? ClientId { get; set; }
        [DataMember]
        public int? DeviceTypeId { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public decimal PricePerMinute { get; set; }
        /// <summary>
        /// Position is a reference that stays null unless set, so readers must check it before
        /// reading Lat or Lon.
        /// </summary>
        [DataMember]
        public PositionDto Position { get; set; }
        [DataMember]
        public decimal Range { get; set; }
        /// <summary>
        /// ReservationTo and ReservationUserId are nullable, so a device with no reservation can
        /// send null for both.
        /// </summary>
        [DataMember]
        public DateTime? ReservationTo { get; set; }
        [DataMember]
        public bool IsActualUsing { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int? ReservationUserId { get; set; }
        [DataMember]
        public int? UsingUserId { get; set; }
        /// <summary>
        /// LastFrameStamp is kept apart from the LastStamp inside Position.
        /// </summary>
        [DataMember]
        public DateTime? LastFrameStamp { get; set; }
        [DataMember]
        public bool EngineIsOn { get; set; }

    }
}
