/*
 * LibrarySession starts a stub server, points the static Consts at it, and exposes a ScooterClient
 * plus tokens for a staff account and a customer account. xUnit creates a new LibraryCallsTests
 * instance for every test, so each test gets its own session and unchanged seed data, and Dispose
 * stops that session's server. The tests call anonymous map and detail lookups, then staff calls
 * that change vehicle, ride and user state. Those changes are checked through later client calls
 * or by reading the server's State directly.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Scooter.Repo.ScooterServices.AdminSaveUserInfo;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared;
using Scooter.Repo.Shared.ScooterServices.Common;
using Scooter.Repo.Shared.Tools;
using ScooterServer;
using Xunit;

namespace Carsharing.Tests
{
    /// <summary>A fresh stub server and a ScooterClient pointed at it with Consts.SetUrl.</summary>
    public sealed class LibrarySession : IDisposable
    {
        /// <summary>
        /// Field initializers cannot await, so StartAsync is waited on synchronously. Initializers
        /// run before the constructor body, so the server is ready when SetUrl is called.
        /// </summary>
        public readonly RunningServer Server = ServerHost.StartAsync().GetAwaiter().GetResult();
        public readonly ScooterClient Client = new ScooterClient();
        /// <summary>
        /// Consts is static, so this setting reaches every client in the process until the next
        /// SetUrl; this is why the assembly disables parallel tests.
        /// </summary>
        public LibrarySession() => Consts.SetUrl(Server.BaseUrl, Server.SecretHash);
        /// <summary>
        /// The password is hashed with the server's own Md5 helper, and the secret hash is read
        /// from Consts when the token is built, so a token made after a SetUrl carries the new
        /// hash.
        /// </summary>
        public static IdentityToken Token(string email, string password = "Haslo123") =>
            new IdentityToken { Email = email, PassMd5 = ServerState.Md5(password), SecretHash = Consts.SecretHash };
        /// <summary>
        /// Staff and Jan build a fresh token on every access.
        /// </summary>
        public static IdentityToken Staff => Token("serwis@operator.example", "Serwis123");
        public static IdentityToken Jan => Token("jan.kowalski@example.com");
        public void Dispose() => Server.Dispose();
    }

    /// <summary>Jobs 18-19: the library's anonymous and staff calls, through ScooterClient.</summary>
    public class LibraryCallsTests : IDisposable
    {
        /// <summary>
        /// A new instance per test gives each test its own server, and the Dispose below stops it.
        /// </summary>
        readonly LibrarySession _s = new LibrarySession();
        ScooterClient Client => _s.Client;
        static IdentityToken Staff => LibrarySession.Staff;
        static IdentityToken Jan => LibrarySession.Jan;
        public void Dispose() => _s.Dispose();

        [Fact]
        public async Task GetAllMapObjects_FreeVehiclesPlacesAndServicePoints()
        {
            // The first vehicle (number 101) is put into service. The expected device list has no
            // "101", so vehicles in service are left off the map.
            _s.Server.State.Vehicles[0].Service = true;
            var map = await Client.GetAllMapObjects();
            Assert.False(map.ErrorInfo.IsError);
            Assert.Equal(new[] { "102", "201", "202", "701", "702" }, map.Devices.Select(d => d.DeviceNumber));
            Assert.Equal(new[] { "Rynek", "Hala Stulecia", "Ostrów Tumski" }, map.InterestingPlaces.Select(p => p.Name));
            // The latitude of the second service point confirms the positions are filled in.
            Assert.Equal(51.0920m, map.ServicePoints[1].Position.Lat);
        }

        [Fact]
        public async Task GetServicePoint_ItsContactData()
        {
            var point = (await Client.GetServicePoint(2)).ServicePointData;
            Assert.Equal(2, point.BasicData.Id);
            Assert.Equal("krzyki@operator.example", point.EmailAdress);
        }

        [Fact]
        public async Task GetInterestingPlace_ItsData()
        {
            var place = (await Client.GetInterestingPlace(3)).InterestingPlace;
            Assert.Equal("Ostrów Tumski", place.Name);
            Assert.Equal("pl. Katedralny, 50-329 Wrocław", place.Adress);
        }

        [Fact]
        public async Task GetDeviceInfoByNumber_TheVehicle()
        {
            // A token that carries only the secret hash is enough for this lookup.
            var info = (await Client.GetDeviceInfoByNumber("201", new IdentityToken { SecretHash = Consts.SecretHash })).DeviceInfo;
            Assert.Equal("DW 2011A", info.RegisterNumber);
            Assert.Equal("Free", info.Status);
        }

        [Fact]
        public async Task GetDeviceInfo_PlacesByDistanceFromThePoint()
        {
            // The first place is expected at distance 0, so this point lies on that place's
            // position, and the list is sorted by rising distance from it.
            var point = new GpsPoints { Lat = 51.1069m, Lon = 17.0772m };
            var info = (await Client.GetDeviceInfo(1, point, new IdentityToken { SecretHash = Consts.SecretHash })).DeviceInfo;
            Assert.Equal("Hulajnoga 101", info.Name);
            Assert.Equal(new[] { "Hala Stulecia", "Ostrów Tumski", "Rynek" }, info.InterestingPlaces.Select(p => p.Name));
            Assert.Equal(0m, info.InterestingPlaces[0].DistanceKm);
        }

        [Fact]
        public void GetActualLocalisation_EveryPointOfItsList()
        {
            // GetActualLocalisation is synchronous. Exactly five distinct positions over 300 calls
            // means it returns entries from a fixed list of five; 300 calls are enough to see all
            // of them whether it picks in turn or at random.
            var points = Enumerable.Range(0, 300).Select(_ => Client.GetActualLocalisation()).Select(p => p.Lat + "," + p.Lon).Distinct();
            Assert.Equal(5, points.Count());
            Assert.Contains("52.5007475,21.102886", points);
        }

        [Fact]
        public async Task AdminTestLogin_StaffOnly()
        {
            // AdminTestLogin returns the error info itself rather than a response wrapping it.
            Assert.False((await Client.AdminTestLogin(Staff)).IsError);
            Assert.Equal("Not a staff account, or a wrong password.", (await Client.AdminTestLogin(Jan)).ErrorMessage);
        }

        [Fact]
        public async Task AdminGetDeviceInfo_VehicleAreaAndLastRide()
        {
            // The customer starts a ride first, so the staff view shows the vehicle as Drive and
            // names that customer in the last ride.
            await Client.StartUsing(1, Jan);
            var info = await Client.AdminGetDeviceInfo("101", Staff);
            Assert.Equal("Drive", info.Device.Status);
            Assert.Equal("Centrum", info.Area.Name);
            Assert.Equal("Jan Kowalski", info.UserHistoryDto.UserName);
        }

        [Fact]
        public async Task AdminStartAndStopService_TakeTheVehicleOffTheMapAndBack()
        {
            Assert.Equal("Service", (await Client.AdminStartService("102", Staff)).Device.Status);
            // While the vehicle is in service it must be missing from the public map.
            Assert.DoesNotContain((await Client.GetAllMapObjects()).Devices, d => d.DeviceNumber == "102");
            Assert.Equal("Free", (await Client.AdminStopService("102", Staff)).Device.Status);
        }

        [Fact]
        public async Task AdminStopUsing_EndsTheRideTheUsersAccountShows()
        {
            await Client.StartUsing(1, Jan);
            // A staff stop ends the customer's ride: the account has no vehicle in use, the ride
            // has an end time, and its cost is taken off the seeded balance of 25.
            var stop = await Client.AdminStopUsing("101", Staff);
            Assert.Equal("Free", stop.Device.Status);
            var account = await Client.GetMyAccount(Jan);
            Assert.Null(account.UsingDevice);
            Assert.NotNull(account.UserHistory[0].EndTime);
            Assert.Equal(25m - account.UserHistory[0].Cost, account.Ballance);
        }

        [Fact]
        public async Task AdminAcceptDirectly_AcceptsTheEndedRide()
        {
            await Client.StartUsing(1, Jan);
            await Client.StopUsing(1, Jan);
            // Acceptance needs a ride that has ended. It records the accepting staff login on the
            // vehicle's last ride.
            Assert.False((await Client.AdminAcceptDirectly("101", Staff)).IsError);
            Assert.Equal("serwis@operator.example", (await Client.AdminGetDeviceInfo("101", Staff)).UserHistoryDto.AcceptInternalUser);
        }

        [Fact]
        public async Task AdminGetAndSaveUserInfo_VerifiesTheUserWhoseAccountLocks()
        {
            // The user is looked up by a PESEL number.
            var user = await Client.AdminGetUserInfo("90010112345", Staff);
            Assert.Equal(("Jan", true, true), (user.Name, user.CategoryA, user.CategoryB));
            var saved = await Client.AdminSaveUserInfo(new AdminSaveUserInfoRequest
                { IdentityToken = Staff, Pesel = "90010112345", Name = "Janusz", LastName = user.LastName, CategoryB = true });
            Assert.Equal(user.UserId, saved.UserId);
            var data = (await Client.GetMyAccountData(Jan)).MyAccountDataDto;
            Assert.Equal(("Janusz", "B", true), (data.Name, data.PermissionCategory, data.BlockEditUserAfterVerification));
            // Once verified, BlockEditUserAfterVerification is set and the customer's own save is
            // refused.
            Assert.True((await Client.SaveMyAccountData(Jan, data)).ErrorInfo.IsError);
        }

        [Fact]
        public async Task AdminGetRentalSummaryAndRentDevice_RentWithAPackageAndATour()
        {
            var summary = await Client.AdminGetRentalSummary(1, 1, Staff);
            Assert.Equal(0.59m, summary.PricePerMinute);
            Assert.Equal(new[] { 1, 2 }, summary.PackageList.Select(p => p.Id));
            // The second package (Id 2) and the first tour are rented for the customer.
            Assert.False((await Client.AdminRentDevice(1, 1, summary.PackageList[1].Id, summary.TourList[0].Id, Staff)).ErrorInfo.IsError);
            var ride = (await Client.GetMyAccount(Jan)).UserHistory[0];
            // The ride records the package name, and its package cost is expected as 59 + 15, that
            // is 74.
            Assert.Equal(("101", "Dzień na hulajnodze", 59m + 15m), (ride.DeviceNumber, ride.PackageName, ride.CostFromPricePackage));
        }

        [Fact]
        public async Task SetLightOnOff_OnlyTheRider()
        {
            // With no ride under way, even the customer is refused.
            Assert.True((await Client.SetLightOnOff(1, true, Jan)).IsError);
            await Client.StartUsing(1, Jan);
            // Another account is refused while the customer rides. Only the rider's request
            // succeeds and switches on the vehicle's light in the server state.
            Assert.True((await Client.SetLightOnOff(1, true, LibrarySession.Token("bez.zgod@example.com"))).IsError);
            Assert.False((await Client.SetLightOnOff(1, true, Jan)).IsError);
            Assert.True(_s.Server.State.Vehicles[0].LightOn);
        }
    }
}
