/*
 * Summarizes a user's account: login, Ballance, minimum payment, the reserved and in-use devices
 * as DeviceDto, and the user's history list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.Common
{
    [DataContract]
    public class MyAccount
    {
        /// <summary>
        /// Code-built accounts get a non-null ErrorInfo; ReservationDevice and UsingDevice stay
        /// null unless set.
        /// </summary>
        public MyAccount()
        {
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
        [DataMember]
        public string Login { get; set; }
        [DataMember]
        public decimal Ballance { get; set; }
        [DataMember]
        public decimal MinimumPayment { get; set; }
        [DataMember]
        public DeviceDto ReservationDevice { get; set; }
        [DataMember]
        public DeviceDto UsingDevice { get; set; }
        [DataMember]
        public List<UserHistoryDto> UserHistory { get; set; }
    }
}
