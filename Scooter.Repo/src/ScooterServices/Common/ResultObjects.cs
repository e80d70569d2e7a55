/*
 * Plain data-contract shapes with no logic: tours and packages share an int id, a name and a
 * decimal price, a user has names and a start date, and the account type bundles name, address,
 * licence, phone, document-picture and flag fields. Each DataMember goes on the wire under its
 * property name, so renaming one changes the contract.
 */
using System;
using System.Runtime.Serialization;

namespace Scooter.Repo.ScooterServices.Common
{
    [DataContract]
    public class TourDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// decimal keeps prices exact in base ten, so an amount such as 12.30 keeps its cents
        /// without binary rounding.
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }
    }

    [DataContract]
    public class PackageDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal Price { get; set; }
    }

    
    [DataContract]
    public class UserDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }
    }

    [DataContract]
    public class MyAccountDataDto
    {
        /// <summary>
        /// Explicit empty constructor; it sets nothing, so every string starts null, booleans false
        /// and PictureCount zero.
        /// </summary>
        public MyAccountDataDto()
        {
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string Street { get; set; }
        [DataMember]
        public string HouseNumber { get; set; }
        [DataMember]
        public string LicenseNumber { get; set; }
        /// <summary>
        /// A string, not a DateTime, so any format the sender uses passes through unparsed.
        /// </summary>
        [DataMember]
        public string ExpirationDate { get; set; }
        [DataMember]
        public string PermissionCategory { get; set; }
        [DataMember]
        public string TelephoneNumber { get; set; }
        [DataMember]
        public string Pesel { get; set; }
        [DataMember]
        public bool BlockEditUserAfterVerification { get; set; }
        [DataMember]
        public int PictureCount { get; set; }
        [DataMember]
        public string DocumentBase64picture { get; set; }
        [DataMember]
        public string DocumentBase64pictureReverse { get; set; }
        [DataMember]
        public bool IsForeigner { get; set; }
    }
}
