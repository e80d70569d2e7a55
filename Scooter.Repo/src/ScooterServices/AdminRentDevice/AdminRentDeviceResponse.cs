/*
 * Reports the outcome of a rent request through ErrorInfo alone.
 */
using System.Runtime.Serialization;

using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.ScooterServices.AdminRentDevice
{
    [DataContract]
    public class AdminRentDeviceResponse
    {
        /// <summary>
        /// Code-built responses get a non-null ErrorInfo; DataContractSerializer skips
        /// constructors, so deserialized ones rely on the payload.
        /// </summary>
        public AdminRentDeviceResponse()
        {
            ErrorInfo = new ErrorInfo();
        }

        [DataMember]
        public ErrorInfo ErrorInfo { get; set; }
    }
}
