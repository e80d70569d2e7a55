/*
 * Carries the outcome of a service call: an error flag with message and code, a success message,
 * and a stamp.
 */
using System;
using System.Runtime.Serialization;

namespace Scooter.Repo.ScooterServices.Common
{
    [DataContract]
    public class ErrorInfo
    {
        /// <summary>
        /// Stamp gets the local time only when built in code; DataContractSerializer skips
        /// constructors, so deserialized instances keep the sent value.
        /// </summary>
        public ErrorInfo()
        {
            Stamp = DateTime.Now;
        }

        [DataMember]
        public bool IsError { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public DateTime Stamp { get; set; }
        [DataMember]
        public string SuccessMessage { get; set; }
        [DataMember]
        public string ErrorCode { get; set; }
    }
}
