/*
 * Covers the vehicle flows end to end. Each test opens a PhoneSession and arranges the in-process
 * server's State (users, vehicles, rides, areas) directly. It then drives the app with text
 * commands through Do. Results are checked on the rendered Screen, on the server state the app
 * changed, or on the Mapsui map read from the map page's private field. Some tests change server
 * state between steps to check that the app reads it again instead of keeping what it loaded
 * first.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LorraLia.Carsharing.Mobile.Portable;
using Mapsui.Geometries;
using Mapsui.Projection;
using Mapsui.Styles;
using Scooter.Repo.Shared.ScooterServices.Common;
using ScooterServer;
using Xunit;

namespace Carsharing.Tests
{
    /// <summary>Jobs 7-11: map, vehicle details, reserve and cancel, ride, navigate.</summary>
    public class VehicleJobsTests
    {
        /// <summary>
        /// The fixed order Offered reports in. An offered action shows on screen as its name in
        /// square brackets, so the result follows this array and not the button order on the page.
        /// </summary>
        static readonly string[] Actions = { "OnCallReserve", "OnCallRunVehicle", "OnCallParkVehicle", "OnCallCancel", "OnCallCancelRunning" };

        /// <summary>The vehicle actions the details page offers, in the order above.</summary>
        static string Offered(string screen) => string.Join(" ", Actions.Where(a => screen.Contains("[" + a + "]")));

        /// <summary>
        /// Single throws when no vehicle or more than one has the id, so a wrong id fails the test
        /// at the lookup.
        /// </summary>
        static Vehicle Vehicle(PhoneSession phone, int id) => phone.Server.State.Vehicles.Single(v => v.Id == id);

        /// <summary>
        /// Reads the private mapControl field by reflection. GetValue throws unless a MapsOSPage is
        /// the current page, so callers use it only while the map is shown.
        /// </summary>
        static Mapsui.Map Map(PhoneSession phone) =>
            ((MapsUIView)typeof(MapsOSPage).GetField("mapControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(phone.Phone.CurrentPage)).NativeMap;

        /// <summary>
        /// Map geometry is in spherical Mercator metres, so the expected point is projected first.
        /// FromLonLat takes longitude before latitude, the reverse of this method's parameters.
        /// Precision 2 compares after rounding to two decimals.
        /// </summary>
        static void AssertAt(double lat, double lon, Point point)
        {
            var expected = SphericalMercator.FromLonLat(lon, lat);
            Assert.Equal(expected.X, point.X, 2);
            Assert.Equal(expected.Y, point.Y, 2);
        }

        /// <summary>
        /// Each line is only a substring check, so screen order is not checked and a line can match
        /// inside a longer one.
        /// </summary>
        static void AssertLines(string screen, params string[] lines)
        {
            foreach (var line in lines) Assert.Contains(line, screen);
        }

        [Fact]
        public void Map_FromSlideMenu_ShowsAreasAndVehicles_FollowsThePhone_BookNowLogsInFirst()
        {
            using (var phone = new PhoneSession())
            {
                // The discount belongs to the first user and should appear only after login;
                // vehicle 3, opened while logged out, still shows 0%.
                phone.Server.State.Users[0].Discount = 10;
                // A vehicle in service is left off the map, so the expected icons skip id 6 and no
                // Id=6 may appear.
                Vehicle(phone, 6).Service = true;
                // The position command feeds a phone location; the User layer must then hold
                // exactly one point there, and CenterMap moves the map centre to it.
                phone.Do("tap OnSlideMenu", "tap OnCallGoToOsMap", "position 51.1 17.02");
                Assert.StartsWith("== MapsOSPage", phone.Screen);
                Assert.DoesNotContain("Id=6", phone.Screen);
                AssertLines(phone.Screen, phone.Server.State.Areas.Select(a => "map Areas: Type=Area Id= Label=" + a.Name)
                    .Concat(phone.Server.State.Vehicles.Where(v => v.Id != 6).Select(v => $"map Icon: Type=Device Id={v.Id} Label={v.Name}")).ToArray());
                AssertAt(51.1, 17.02, (Point)Map(phone).Layers.Single(l => l.Name == "User").GetFeatures().Single().Geometry);
                phone.Do("tap CenterMap");
                AssertAt(51.1, 17.02, Map(phone).Center);

                // Opens vehicle 3's info window from its marker while still logged out.
                phone.Do("map 3");
                AssertLines(phone.Screen, "RangeValue \"60 km\"", "RegistrationNumberValue \"DW 2011A\"", "SideNumberValue \"201\"",
                    "DiscountValue \"0%\"", "PriceValue \"0.89 ", "GoToVehicleDetails \"Zarezerwuj\"");
                // Booking while logged out goes to the login page first; after login the app
                // continues to the details of the same vehicle.
                phone.Do("tap OnClickYes");
                Assert.StartsWith("== PermisionsPage", phone.Screen);
                phone.Do("type InputLogin jan.kowalski@example.com", "type InputPassword Haslo123", "tap OnLogin");
                AssertLines(phone.Screen, "== VehicleDetails", "LabelRegistrationValue \"DW 2011A\"");
                // A vehicle freed after the first load opens its info window too.
                Vehicle(phone, 6).Service = false;
                // Back returns to the map, where vehicle 6, freed after the first load, now opens
                // with the logged-in user's discount.
                phone.Do("back", "map 6");
                AssertLines(phone.Screen, "RegistrationNumberValue \"" + Vehicle(phone, 6).RegisterNumber + "\"", "DiscountValue \"10%\"");
            }
        }

        [Fact]
        public void VehicleDetails_FromVehiclesButton_ShowsTheReservedVehicleAndTheHistory()
        {
            using (var phone = new PhoneSession())
            {
                // User 1 holds vehicle 4, so the vehicles button opens it without any map pick.
                Vehicle(phone, 4).ReservedBy = 1;
                // Shown as yy-MM-dd HH:mm:ss: 2030-01-02 13:14:15 becomes "30-01-02 13:14:15".
                Vehicle(phone, 4).ReservationTo = new DateTime(2030, 1, 2, 13, 14, 15);
                // One finished ride fills the history list; distance is expected with one decimal
                // ("3.2 km") and cost with two ("35.40 zł").
                phone.Server.State.Rides.Add(new Ride { UserId = 1, Entry = new UserHistoryDto { DeviceId = 2, DeviceNumber = "102", RegisterNumber = "WR 102H",
                    StartTime = DateTime.Now.AddHours(-2), EndTime = DateTime.Now.AddHours(-1), DistanceKm = 3.2m, Cost = 35.4m } });
                phone.LogIn();
                phone.Do("tap OnCallGoToVehicleDetails");
                AssertLines(phone.Screen, "== VehicleDetails", "ImageScooterLogo \"image\"", "LabelStateValue \"Zarezerwowany\"", "LabelRangeValue \"25.0 km\"",
                    "LabelRegistration \"Rejestracja pojazdu\"", "LabelRegistrationValue \"DW 2022B\"", "LabelSideNumber \"Numer boczny\"", "LabelSideNumberValue \"202\"",
                    "LabelReservationToValue \"30-01-02 13:14:15\"", "ListButtonSideNumberValue \"NUMER 102\\nNUMER REJESTRACYJNY WR 102H\"",
                    "ListButtonDistanceValue \"3.2 km\"", "ListButtonCostValue \"35.40 zł\"");
                // Without the server the page tells so.
                phone.Server.Dispose();
                // With the server disposed the request fails, and the details page shows an error
                // alert instead of its content.
                phone.Do("back", "tap OnCallGoToVehicleDetails");
                AssertLines(phone.Screen, "== VehicleDetails", "ALERT \"Błąd\"");
            }
        }

        [Fact]
        public void ReserveAndCancel_FromTheMap()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                // Picks vehicle 2 on the map, opens its details and reserves it as user 1.
                phone.Do("tap OnCallGoToOsMap", "map 2", "tap OnClickYes", "tap OnCallReserve");
                Assert.Contains("LabelStateValue \"Zarezerwowany\"", phone.Screen);
                Assert.Equal("OnCallRunVehicle OnCallCancel", Offered(phone.Screen));
                Assert.Equal(1, Vehicle(phone, 2).ReservedBy);
                // Cancelling returns the vehicle to ready, offers only reserve again and clears
                // the server's ReservedBy.
                phone.Do("tap OnCallCancel");
                Assert.Contains("LabelStateValue \"Gotowy do użycia\"", phone.Screen);
                Assert.Equal("OnCallReserve", Offered(phone.Screen));
                Assert.Null(Vehicle(phone, 2).ReservedBy);
            }
        }

        [Fact]
        public void Ride_StartParkResumeAndEndAfterTheHelmetQuestion()
        {
            using (var phone = new PhoneSession())
            {
                // Kept before the ride so RiderId and Parking can be read after each step.
                var vehicle = Vehicle(phone, 1);
                phone.LogIn();
                // Reserving then running makes user 1 the rider and offers park and end.
                phone.Do("tap OnCallGoToOsMap", "map 1", "tap OnClickYes", "tap OnCallReserve", "tap OnCallRunVehicle");
                Assert.Equal(("OnCallParkVehicle OnCallCancelRunning", 1), (Offered(phone.Screen), vehicle.RiderId));
                // Parking and running toggle Parking on the server while end stays offered
                // throughout.
                phone.Do("tap OnCallParkVehicle");
                Assert.Equal(("OnCallRunVehicle OnCallCancelRunning", true), (Offered(phone.Screen), vehicle.Parking));
                phone.Do("tap OnCallRunVehicle");
                Assert.Equal(("OnCallParkVehicle OnCallCancelRunning", false), (Offered(phone.Screen), vehicle.Parking));
                // Ending asks about the helmet; answering no raises an alert and the ride
                // continues, since RiderId is still 1 after the alert is answered.
                phone.Do("tap OnCallCancelRunning", "answer no");
                Assert.Contains("ALERT \"\" \"Założenie kasku jest wymagane.\"", phone.Screen);
                phone.Do("answer yes");
                Assert.Equal(1, vehicle.RiderId);
                // Ending with yes clears the rider, offers reserve again and closes the single
                // ride record.
                phone.Do("tap OnCallCancelRunning", "answer yes");
                Assert.Equal("OnCallReserve", Offered(phone.Screen));
                Assert.Null(vehicle.RiderId);
                // Expects 24.41, the balance of 25 less 0.59 charged for this ride.
                Assert.Equal(25m - 0.59m, phone.Server.State.Users[0].Balance);
                Assert.NotNull(phone.Server.State.Rides.Single().Entry.EndTime);
            }
        }

        [Fact]
        public void Navigate_OpensAGeoUriOfTheVehicle()
        {
            using (var phone = new PhoneSession())
            {
                phone.LogIn();
                // Navigation writes an OPEN line to Output, not to the screen; the geo URI repeats
                // the vehicle's coordinates with four decimals as both position and query.
                phone.Do("tap OnCallGoToOsMap", "map 3", "tap OnClickYes", "tap OnCallNavigate");
                Assert.Contains("OPEN geo:51.1080,17.0450?q=51.1080,17.0450", phone.Output.ToString());
            }
        }

        /// <summary>
        /// Worked case: transparency 0.3 gives alpha 0.3 × 255 = 76.5, expected as 0x4D (77), with
        /// the colour bytes 87 C3 A4 kept.
        /// </summary>
        [Theory]
        [InlineData("#87C3A4", 0.3, "4D87C3A4")]
        public void Map_AreaColourIsTheHtmlColourWithTheTransparencyAsAlpha(string html, double transparency, string argb)
        {
            using (var phone = new PhoneSession())
            {
                var area = phone.Server.State.Areas[1];
                // Background and border get the same values, so fill and outline are both checked
                // against one expected ARGB.
                area.BackGroundColorHtml = area.BorderColorHtml = html;
                area.BackGroundTransparent = area.BorderTransparent = (decimal)transparency;
                phone.Do("tap OnCallGoToOsMap");
                // The area's feature is found by its Label equal to the area name; Single also
                // requires exactly one style on it.
                var style = (SymbolStyle)Map(phone).Layers.Single(l => l.Name == "Areas").GetFeatures().Single(f => (string)f["Label"] == area.Name).Styles.Single();
                foreach (var c in new[] { style.Fill.Color, style.Outline.Color })
                    Assert.Equal(argb, $"{c.A:X2}{c.R:X2}{c.G:X2}{c.B:X2}");
                // Besides the alpha in both colours, the style's own opacity must equal the
                // transparency to three decimals.
                Assert.Equal(transparency, style.Opacity, 3);
            }
        }

        [Theory]
        [InlineData(0, "1 2 3 4 5 6")]
        [InlineData(1, "1 2")]
        public void Map_VehicleTypePickerShowsOnlyThatType(int index, string ids)
        {
            using (var phone = new PhoneSession())
            {
                // Picker index 0 shows all six vehicles and index 1 only vehicles 1 and 2.
                phone.Do("tap OnCallGoToOsMap", "pick VehicleTypePicker " + index);
                // The pattern captures one digit, enough for ids 1 to 6; ids are ordered as
                // strings before joining.
                var shown = Regex.Matches(phone.Screen, @"map Icon: Type=Device Id=(\d)").Select(m => m.Groups[1].Value).OrderBy(id => id);
                Assert.Equal(ids, string.Join(" ", shown));
            }
        }

        /// <summary>The info window counts range (more than 45, 30, 15, 0 km); the details page counts battery (at least 75, 50, 25 %).</summary>
        [Theory]
        [InlineData(75, 4, 4)]
        [InlineData(50, 4, 3)]
        [InlineData(45, 3, 2)]
        [InlineData(30, 2, 2)]
        [InlineData(25, 2, 2)]
        [InlineData(15, 1, 1)]
        [InlineData(0, 0, 1)]
        public void BatteryIcons_OnTheMapByRange_InDetailsByBattery(int value, int onMap, int inDetails)
        {
            using (var phone = new PhoneSession())
            {
                // Range and battery get the same value, so each row checks both scales at once.
                // Example: 45 gives 3 full icons on the map (more than 30, not more than 45) and 2
                // in details (at least 25, under 50).
                Vehicle(phone, 1).Range = Vehicle(phone, 1).Battery = value;
                phone.LogIn();
                phone.Do("tap OnCallGoToOsMap", "map 1");
                // Full icons render as PowerIconN and empty ones as PowerIconNg, four in all, so
                // the empty count is 4 minus the full count.
                Assert.Equal((onMap, 4 - onMap), (Regex.Matches(phone.Screen, @"PowerIcon\d """).Count, Regex.Matches(phone.Screen, @"PowerIcon\dg """).Count));
                phone.Do("tap OnClickYes");
                // At 0 the details page still expects one full icon, unlike the map's none.
                Assert.Equal((inDetails, 4 - inDetails), (Regex.Matches(phone.Screen, @"PowerIcon\d """).Count, Regex.Matches(phone.Screen, @"PowerIcon\dg """).Count));
            }
        }

        [Theory]
        [InlineData(false, false, "Zarezerwowany", "OnCallRunVehicle OnCallCancel")]
        [InlineData(true, false, "Uruchomiony", "OnCallParkVehicle OnCallCancelRunning")]
        [InlineData(true, true, "Zaparkowany", "OnCallRunVehicle OnCallCancelRunning")]
        public void VehiclesButton_OpensTheUsersVehicleWithTheActionsOfItsState(bool riding, bool parked, string state, string actions)
        {
            using (var phone = new PhoneSession())
            {
                var vehicle = Vehicle(phone, 5);
                // The vehicle is either ridden or reserved by user 1, never both, so the state
                // label comes from riding and parked alone.
                if (riding) vehicle.RiderId = 1;
                else vehicle.ReservedBy = 1;
                vehicle.Parking = parked;
                phone.LogIn();
                phone.Do("tap OnCallGoToVehicleDetails");
                AssertLines(phone.Screen, "LabelStateValue \"" + state + "\"", "LabelRegistrationValue \"DW 7011C\"");
                Assert.Equal(actions, Offered(phone.Screen));
                // The reservation end time shows only for a reserved vehicle, not a ridden one.
                Assert.Equal(!riding, phone.Screen.Contains("LabelReservationToValue"));
            }
        }

        /// <summary>A history entry offers a report for rides started in the last 24 hours; a parked one shows no distance.</summary>
        [Theory]
        [InlineData(2, false, true)]
        [InlineData(25, false, false)]
        [InlineData(1, true, true)]
        public void HistoryEntry_ReportButtonAndDistance(int hoursAgo, bool parking, bool report)
        {
            using (var phone = new PhoneSession())
            {
                // The ride has no EndTime, and the list must then show no end time for it.
                phone.Server.State.Rides.Add(new Ride { UserId = 1, Entry = new UserHistoryDto { DeviceId = 2, DeviceNumber = "102", RegisterNumber = "WR 102H",
                    StartTime = DateTime.Now.AddHours(-hoursAgo), IsParking = parking, DistanceKm = 3.2m } });
                phone.LogIn();
                phone.Do("tap OnCallGoToOsMap", "map 1", "tap OnClickYes");
                // The entry's image follows IsParking. Example: 25 hours ago gives no report
                // button and 2 hours ago gives one; a parking entry hides the distance.
                Assert.Contains((parking ? "ImageParking" : "ImageScooter") + " \"", phone.Screen);
                Assert.Equal((report, !parking), (phone.Screen.Contains("ReportProblemButton"), phone.Screen.Contains("ListButtonDistanceValue \"3.2 km\"")));
                Assert.DoesNotContain("ListButtonEndTimeValue \"", phone.Screen);
            }
        }

        /// <summary>A refusal with an "RA" code opens the popup that leads to My consents; any other refusal is an alert that closes the page.</summary>
        [Theory]
        [InlineData("bez.zgod@example.com", true)]
        [InlineData("jan.kowalski@example.com", false)]
        public void Reserve_Refused(string login, bool consentsMissing)
        {
            using (var phone = new PhoneSession())
            {
                // Vehicle 2 is already held by user 1, so reserving vehicle 1 is refused for
                // either login.
                Vehicle(phone, 2).ReservedBy = 1;
                phone.LogIn(login);
                phone.Do("tap OnCallGoToOsMap", "map 1", "tap OnClickYes", "tap OnCallReserve");
                // In both cases the refused reservation leaves vehicle 1 free on the server.
                Assert.Null(Vehicle(phone, 1).ReservedBy);
                if (consentsMissing)
                {
                    AssertLines(phone.Screen, "labelHeaderInfo \"Informacja\"", "LabelInfoMessage \"Accept the required consents (My consents) first.\"", "[OnCallMyConsents]");
                    phone.Do("tap HidePopup");
                    Assert.DoesNotContain("[OnCallMyConsents]", phone.Screen);
                    // The popup can be opened again by tapping reserve, and its button leads to
                    // the consents page.
                    phone.Do("tap OnCallReserve", "tap OnCallMyConsents");
                    Assert.StartsWith("== MyConsentsPage", phone.Screen);
                }
                else
                {
                    Assert.Contains("ALERT \"Informacja\" \"You already have a reserved or rented vehicle.\"", phone.Screen);
                    // Answering the alert closes the details page and returns to the map.
                    phone.Do("answer yes");
                    Assert.StartsWith("== MapsOSPage", phone.Screen);
                }
            }
        }

        [Theory]
        [InlineData(1, 5, "OnCallRunVehicle", "Your balance is 5.00 PLN; at least 10.00 PLN is needed to start.")]
        [InlineData(2, 25, "OnCallCancel", "You have no reservation of vehicle 101.")]
        public void VehicleDetails_RefusedActionShowsTheServersErrorAndKeepsTheState(int reservedBy, int balance, string action, string error)
        {
            using (var phone = new PhoneSession())
            {
                phone.Server.State.Users[0].Balance = balance;
                phone.LogIn();
                phone.Do("tap OnCallGoToOsMap", "map 1");
                // Set after the map loads but before the details open, so the details show the
                // vehicle as reserved in both cases.
                Vehicle(phone, 1).ReservedBy = reservedBy;
                phone.Do("tap OnClickYes", "tap " + action);
                Assert.Contains("ALERT \"Błąd\" \"" + error + "\"", phone.Screen);
                phone.Do("answer yes");
                Assert.Equal("OnCallRunVehicle OnCallCancel", Offered(phone.Screen));
                // A refused action leaves the server unchanged: the reservation holder stays as
                // set and no rider appears.
                Assert.Equal((reservedBy, (int?)null), (Vehicle(phone, 1).ReservedBy, Vehicle(phone, 1).RiderId));
            }
        }
    }
}
