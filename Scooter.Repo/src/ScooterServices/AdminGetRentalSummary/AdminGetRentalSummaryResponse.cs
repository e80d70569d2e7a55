/*
 * Returns a rental summary as a data contract: an ErrorInfo with the outcome, the per-minute
 * price, and lists of packages and tours.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminGetRentalSummary
{
    [DataContract]
    public class AdminGetRentalSummaryResponse
    {
        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }

        [DataMember]
        public decimal PricePerMinute { get; set; }

        [DataMember]
        public List<PackageDto> PackageList { get; set; }

        [DataMember]
        public List<TourDto> TourList { get; set; }
    }
}
