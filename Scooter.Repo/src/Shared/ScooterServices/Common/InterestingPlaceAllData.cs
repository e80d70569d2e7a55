/*
 * Full data contract for one interesting place, used for detailed display. It holds a long
 * description, a main image and further images as base64 strings, contact details, average and
 * per-user popularity, free parking minutes and coordinates. Every member is serialized.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Scooter.Repo.Shared.ScooterServices.Common
{
    [DataContract]
    public class InterestingPlaceAllData
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public string MainImageBase64 { get; set; }
        [DataMember]
        public List<string> OtherImagesBase64 { get; set; }
        [DataMember]
        public string Telephonenumber { get; set; }
        [DataMember]
        public string Adress { get; set; }
        [DataMember]
        public int AveragePopularity { get; set; }    
        [DataMember]
        public int UserPopularity { get; set; }

        [DataMember]
        public int FreeParkingMinutes { get; set; }
        /// <summary>
        /// North, East, Sout and West are nullable decimals, so each one can be missing from the
        /// payload independently of the other three and of Lat and Lon.
        /// </summary>
        [DataMember]
        public decimal? North { get; set; }
        [DataMember]
        public decimal? East { get; set; }
        [DataMember]
        public decimal? Sout { get; set; }
        [DataMember]
        public decimal? West { get; set; }
        [DataMember]
        public decimal Lat { get; set; }
        [DataMember]
        public decimal Lon { get; set; }

    }
}
