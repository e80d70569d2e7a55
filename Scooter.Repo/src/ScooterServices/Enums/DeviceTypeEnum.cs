/*
 * Lists the device kinds, with NoName as the zero default.
 */
namespace Scooter.Repo.ScooterServices.Enums
{
    public enum DeviceTypeEnum
    {
        NoName =0,
        Scooter =1,
    }
}
