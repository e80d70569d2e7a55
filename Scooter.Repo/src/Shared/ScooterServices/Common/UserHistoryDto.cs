/*
 * Data contract for one history entry. It holds device numbers, start and optional end time,
 * distance, cost parts, package minutes, staff release and accept records, and user contact
 * details. DistanceText and TotalCost are computed from serialized fields and are not serialized
 * themselves.
 */
using System;
using System.Runtime.Serialization;


namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class UserHistoryDto
    {
         /// <summary>
         /// This property has no DataMember attribute, so the data contract serializer skips it and
         /// it stays 0 after deserialization.
         /// </summary>
         public int DeviceId { get; set; }
        [DataMember]
        public string DeviceNumber;
        [DataMember]
        public string RegisterNumber;
        [DataMember]
        public DateTime StartTime;
        [DataMember]
        public DateTime? EndTime;

        [IgnoreDataMember]
        public string DistanceText { get { return DistanceKm.ToString("N1") + " km"; } }

        [DataMember]
        public decimal DistanceKm;
        [DataMember]
        public decimal Cost;
        [DataMember]
        public bool IsParking;

        [DataMember]
        public decimal CostGross;

        [DataMember]
        public decimal CostFromPricePackage;

        [DataMember]
        public decimal ManualCostValue;

        [DataMember]
        public string ReleaseInternalUser;

        [DataMember]
        public DateTime? ReleaseInternalUserStamp;

        [DataMember]
        public string AcceptInternalUser;

        [DataMember]
        public DateTime? AcceptInternalUserStamp;

        [DataMember]
        public string PackageName;

        [DataMember]
        public int? PackageMinutes;

        [DataMember]
        public int? TotalMinutes;

        [DataMember]
        public int? OverflowsMinutes;

        [DataMember]
        public string UserName;

        [DataMember]
        public string UserDockNumber;

        [DataMember]
        public string UserDockType;

        [DataMember]
        public string UserPhoneNumber;
        [DataMember]
        public bool IsService;
        [IgnoreDataMember]
        public decimal TotalCost { get { return CostGross + ManualCostValue + CostFromPricePackage; } }
    }
}
