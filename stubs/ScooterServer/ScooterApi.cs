// Stand-in for the operator's API: one handler per endpoint name of Consts, each reply computed from the request and the state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Scooter.Repo.ScooterServices;
using Scooter.Repo.ScooterServices.AddDeviceNote;
using Scooter.Repo.ScooterServices.AdminAcceptDirectly;
using Scooter.Repo.ScooterServices.AdminGetDeviceInfo;
using Scooter.Repo.ScooterServices.AdminGetRentalSummary;
using Scooter.Repo.ScooterServices.AdminGetUserInfo;
using Scooter.Repo.ScooterServices.AdminRentDevice;
using Scooter.Repo.ScooterServices.AdminSaveUserInfo;
using Scooter.Repo.ScooterServices.AdminStartService;
using Scooter.Repo.ScooterServices.AdminStopService;
using Scooter.Repo.ScooterServices.AdminStopUsing;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.ScooterServices.GetAllMapObjects;
using Scooter.Repo.ScooterServices.GetCardData;
using Scooter.Repo.ScooterServices.GetDeviceInfo;
using Scooter.Repo.ScooterServices.GetDeviceInfoByNumber;
using Scooter.Repo.ScooterServices.GetInterestingPlace;
using Scooter.Repo.ScooterServices.GetServicePoint;
using Scooter.Repo.ScooterServices.Parking;
using Scooter.Repo.ScooterServices.Register;
using Scooter.Repo.ScooterServices.RemoveCard;
using Scooter.Repo.ScooterServices.Reservation;
using Scooter.Repo.ScooterServices.SaveCard;
using Scooter.Repo.ScooterServices.SetLightOnOff;
using Scooter.Repo.ScooterServices.StartUsing;
using Scooter.Repo.ScooterServices.StopUsing;
using Scooter.Repo.ScooterServices.UnReservation;
using Scooter.Repo.ScooterServices.UpdateUsingCard;
using Scooter.Repo.ScooterServices.UsePromotionCode;
using Scooter.Repo.Shared.ScooterServices.Areas;
using Scooter.Repo.Shared.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.GetMaps;
using Scooter.Repo.Shared.ScooterServices.GetMyAccountData;
using Scooter.Repo.Shared.ScooterServices.GetUserConsents;
using Scooter.Repo.Shared.ScooterServices.GetUserHistory;
using Scooter.Repo.Shared.ScooterServices.SaveUserConsents;
using Scooter.Repo.Shared.ScooterServices.SetLanguage;
using Scooter.Repo.Shared.ScooterServices.StartPayment;

namespace ScooterServer
{
    /// <summary>A refused request: the reply carries an ErrorInfo with IsError, this message and code.</summary>
    class Refused : Exception
    {
        public readonly string Code;
        public Refused(string message, string code = null) : base(message) { Code = code; }
    }

    /// <summary>
    /// The endpoints, as ScooterClient posts them: request type in, response type out, both
    /// serialized with Newtonsoft.Json defaults. Calls run one at a time under a lock.
    /// </summary>
    public class ScooterApi
    {
        readonly ServerState S;
        readonly object _lock = new object();
        readonly Dictionary<string, Func<string, object>> _handlers = new Dictionary<string, Func<string, object>>(StringComparer.OrdinalIgnoreCase);
        string _host;

        public ScooterApi(ServerState state)
        {
            S = state;

            // Anonymous calls: the secret hash.
            On<StartRegisterRequest, StartRegisterResponse>("Register", Register);
            On<GetAreasRequest, GetAreasResponse>("GetAreas", r => { Secret(r.SecretHash); return new GetAreasResponse { Areas = S.Areas }; });
            On<GetAllFreeDevicesRequest, GetAllFreeDevicesResponse>("GetAllFreeDevices", FreeDevices);
            On<GetAllMapObjectsRequest, GetAllMapObjectsResponse>("GetAllMapObjects", r =>
            {
                Secret(r.SecretHash);
                return new GetAllMapObjectsResponse { Devices = FreeVehicles.Select(Dto).ToList(), InterestingPlaces = S.Places.Select(PlacePopup).ToList(), ServicePoints = S.ServicePoints.Select(PointPopup).ToList() };
            });
            On<GetServicePointRequest, GetServicePointResponse>("GetServicePoint", r =>
            {
                Secret(r.SecretHash);
                var p = S.ServicePoints.FirstOrDefault(o => o.Id == r.ServicePointId) ?? throw new Refused("No service point " + r.ServicePointId + ".");
                return new GetServicePointResponse { ServicePointData = new ServicePointAllData { BasicData = PointPopup(p), Adress = p.Adress, EmailAdress = p.Email, FirstTelephoneNumber = p.Phone1, SecondTelephoneNumber = p.Phone2 } };
            });
            On<GetInterestingPlaceRequest, GetInterestingPlaceResponse>("GetInterestingPlace", r =>
            {
                Secret(r.SecretHash);
                var p = S.Places.FirstOrDefault(o => o.Id == r.InterestingPlaceId) ?? throw new Refused("No interesting place " + r.InterestingPlaceId + ".");
                return new GetInterestingPlaceResponse { InterestingPlace = new InterestingPlaceAllData { Id = p.Id, Name = p.Name, LongDescription = p.LongDescription, MainImageBase64 = p.Image,
                    OtherImagesBase64 = new List<string>(), Telephonenumber = p.Telephone, Adress = p.Adress, AveragePopularity = p.AveragePopularity, FreeParkingMinutes = p.FreeParkingMinutes, Lat = p.Lat, Lon = p.Lon } };
            });
            On<GetDeviceInfoByNumberRequest, GetDeviceInfoByNumberResponse>("GetDeviceInfoByNumber", r =>
            {
                Secret(r.SecretHash);
                return new GetDeviceInfoByNumberResponse { DeviceInfo = Info(VehicleOf(r.DeviceNumber), null, null, null) };
            });
            // The token needs only the secret; with an e-mail it must also be a good login.
            On<GetDeviceInfoRequest, GetDeviceInfoResponse>("GetDeviceInfo", r =>
            {
                Secret(r.IdentityToken?.SecretHash);
                var user = string.IsNullOrEmpty(r.IdentityToken.Email) ? null : UserOf(r.IdentityToken);
                return new GetDeviceInfoResponse { DeviceInfo = Info(VehicleOf(r.DeviceId), user, r.Lat, r.Lon) };
            });

            // User calls: the token.
            On<IdentityToken, ErrorInfo>("TestLogin", t => Ok("Logged in as " + UserOf(t).Login + "."));
            On<IdentityToken, MyAccount>("GetMyAccount", GetMyAccount);
            On<GetMyAccountDataRequest, GetMyAccountDataResponse>("GetUser", GetUser);
            On<SaveMyAccountDataRequest, SaveMyAccountDataResponse>("UpdateUser", UpdateUser);
            On<SetLanguageRequest, ErrorInfo>("SetLanguage", r =>
            {
                var user = UserOf(r.IdentityToken);
                user.Culture = r.Lang;
                return Ok("Language set to " + r.Lang + ".");
            });
            On<GetDeviceInfoRequest, DeviceInfo>("GetDeviceInformation", r => { var user = UserOf(r.IdentityToken); return Info(VehicleOf(r.DeviceId), user, null, null); });
            On<ReservationRequest, ReservationResponse>("Reservation", Reserve);
            On<UnReservationRequest, ErrorInfo>("UnReservation", r =>
            {
                var user = UserOf(r.IdentityToken);
                var v = VehicleOf(r.DeviceId);
                if (v.ReservedBy != user.Id) throw new Refused("You have no reservation of vehicle " + v.DeviceNumber + ".");
                v.ReservedBy = null;
                v.ReservationTo = null;
                return Ok("Reservation of vehicle " + v.DeviceNumber + " cancelled.");
            });
            On<StartUsingRequest, StartUsingResponse>("StartUsing", StartUsing);
            On<ParkingRequest, ParkingResponse>("Parking", r =>
            {
                var v = Ridden(r.IdentityToken, r.DeviceId);
                if (v.Parking) throw new Refused("Vehicle " + v.DeviceNumber + " is already parked.");
                v.Parking = OpenRide(v).Entry.IsParking = true;
                return new ParkingResponse { Device = Dto(v), ErrorInfo = Ok("Parked; the rental goes on.") };
            });
            On<StartUsingRequest, StartUsingResponse>("StopParkingStartUsing", r =>
            {
                var v = Ridden(r.IdentityToken, r.DeviceId);
                if (!v.Parking) throw new Refused("Vehicle " + v.DeviceNumber + " is not parked.");
                v.Parking = OpenRide(v).Entry.IsParking = false;
                return new StartUsingResponse { Device = Dto(v), ErrorInfo = Ok("Ride resumed.") };
            });
            On<StopUsingRequest, StopUsingResponse>("StopUsing", r =>
            {
                var v = Ridden(r.IdentityToken, r.DeviceId);
                var cost = EndRide(v);
                return new StopUsingResponse { Device = Dto(v), ErrorInfo = Ok("Ride ended; " + Pln(cost) + " taken from your balance.") };
            });
            On<GetUserHistoryRequest, GetUserHistoryResponse>("GetUserHistory", r => new GetUserHistoryResponse { UserHistory = History(UserOf(r.IdentityToken)).ToList() });
            On<GetUserConsentsRequest, GetUserConsentsResponse>("GetUserConsents", r =>
            {
                var user = UserOf(r.IdentityToken);
                return new GetUserConsentsResponse { AllowPrivate = user.AllowPrivate, AllowMarketing = user.AllowMarketing, AllowRemoteLaw = user.AllowRemoteLaw };
            });
            On<SaveUserConsentsRequest, SaveUserConsentsResponse>("SaveUserConsents", r =>
            {
                var user = UserOf(r.IdentityToken);
                if (!r.AllowPrivate) throw new Refused("The three required consents must be accepted.");
                user.AllowPrivate = true;
                user.AllowMarketing = r.AllowMarketing;
                user.AllowRemoteLaw = r.AllowRemoteLaw;
                return new SaveUserConsentsResponse { ErrorInfo = Ok("Consents saved.") };
            });
            On<AddDeviceNoteRequest, AddDeviceNoteResponse>("AddDeviceNote", r =>
            {
                var user = UserOf(r.IdentityToken);
                var v = S.Vehicles.FirstOrDefault(o => Same(Plate(o.RegisterNumber), Plate(r.RegisterNumber))) ?? throw new Refused("No vehicle is registered as '" + r.RegisterNumber + "'.");
                if (string.IsNullOrWhiteSpace(r.Description)) throw new Refused("Describe the problem.");
                S.Notes.Add(new Note { UserId = user.Id, VehicleId = v.Id, Description = r.Description.Trim(), Picture = string.IsNullOrEmpty(r.Pircture) ? null : r.Pircture});
                return new AddDeviceNoteResponse { ErrorInfo = Ok("Report about " + v.RegisterNumber + " saved.") };
            });
            On<GetCardDataRequest, GetCardDataResponse>("GetCardData", r =>
            {
                var user = UserOf(r.IdentityToken);
                return new GetCardDataResponse { CardNumber = user.CardNumber, CardInUse = user.CardInUse, CardInVerification = user.CardInVerification };
            });
            On<SaveCardRequest, SaveCardResponse>("SaveCard", SaveCard);
            On<RemoveCardRequest, RemoveCardResponse>("RemoveCard", r =>
            {
                var user = UserOf(r.IdentityToken);
                if (user.CardNumber == null) throw new Refused("No card is saved.");
                user.CardNumber = null;
                user.CardInUse = user.CardInVerification = false;
                return new RemoveCardResponse { ErrorInfo = Ok("Card removed.") };
            });
            On<UpdateUsingCardRequest, UpdateUsingCardResponse>("UpdateUsingCard", r =>
            {
                var user = UserOf(r.IdentityToken);
                if (user.CardNumber == null) throw new Refused("Save a card first.");
                user.CardInUse = r.UseCard;
                return new UpdateUsingCardResponse { ErrorInfo = Ok(r.UseCard ? "Rides will be paid by card." : "Rides will be paid from the wallet.") };
            });
            On<UsePromotionCodeRequest, UsePromotionCodeResponse>("UsePromotionCode", r =>
            {
                var user = UserOf(r.IdentityToken);
                var code = S.PromotionCodes.FirstOrDefault(c => Same(c.Code, r.PromotionCode)) ?? throw new Refused("Unknown promotion code.");
                if (user.UsedCodes.Contains(code.Code)) throw new Refused("You have already used the code " + code.Code + ".");
                user.UsedCodes.Add(code.Code);
                user.Balance += code.Credit;
                user.Discount = Math.Max(user.Discount, code.Discount);
                return new UsePromotionCodeResponse { ErrorInfo = Ok(code.Discount > 0 ? "Discount of " + code.Discount + "% granted." : Pln(code.Credit) + " added to your balance.") };
            });
            On<StartPaymentRequest, StartPaymentResponse>("StartPayment", r =>
            {
                var user = UserOf(r.IdentityToken);
                if (r.Amount <= 0) throw new Refused("The amount must be above 0.");
                return new StartPaymentResponse { RedirectUrl = NewPayment(user, "top-up", r.Amount), ErrorInfo = Ok("Pay " + Pln(r.Amount) + " at the payment provider.") };
            });
            On<SetLightOnOffRequest, ErrorInfo>("SetLightOnOff", r =>
            {
                var v = Ridden(r.IdentityToken, r.DeviceId);
                v.LightOn = r.LightOn;
                return Ok("Light of vehicle " + v.DeviceNumber + (r.LightOn ? " on." : " off."));
            });

            // Staff calls: a staff account.
            On<IdentityToken, ErrorInfo>("AdminTestLogin", t => Ok("Logged in as staff " + StaffOf(t).Login + "."));
            On<AdminGetDeviceInfoRequest, AdminGetDeviceInfoResponse>("AdminGetDeviceInfo", r =>
            {
                StaffOf(r.IdentityToken);
                var v = VehicleOf(r.DeviceNumber);
                return new AdminGetDeviceInfoResponse { Device = Dto(v), Area = S.Areas.FirstOrDefault(a => Contains(a, v.Lat, v.Lon)), UserHistoryDto = LastRide(v)?.Entry };
            });
            On<AdminStartServiceRequest, AdminStartServiceResponse>("AdminStartService", r =>
            {
                StaffOf(r.IdentityToken);
                var v = VehicleOf(r.DeviceNumber);
                if (!IsFree(v)) throw NotFree(v);
                v.Service = true;
                return new AdminStartServiceResponse { Device = Dto(v), ErrorInfo = Ok("Vehicle " + v.DeviceNumber + " is in service.") };
            });
            On<AdminStopServiceRequest, AdminStopServiceResponse>("AdminStopService", r =>
            {
                StaffOf(r.IdentityToken);
                var v = VehicleOf(r.DeviceNumber);
                if (!v.Service) throw new Refused("Vehicle " + v.DeviceNumber + " is not in service.");
                v.Service = false;
                return new AdminStopServiceResponse { Device = Dto(v), ErrorInfo = Ok("Vehicle " + v.DeviceNumber + " is free again.") };
            });
            On<AdminStopUsingRequest, AdminStopUsingResponse>("AdminStopUsing", r =>
            {
                StaffOf(r.IdentityToken);
                var v = VehicleOf(r.DeviceNumber);
                if (v.RiderId == null) throw new Refused("Nobody is riding vehicle " + v.DeviceNumber + ".");
                var cost = EndRide(v);
                return new AdminStopUsingResponse { Device = Dto(v), ErrorInfo = Ok("Ride ended; " + Pln(cost) + " charged.") };
            });
            On<AdminAcceptDirectlyRequest, ErrorInfo>("AdminAcceptDirectly", r =>
            {
                var staff = StaffOf(r.IdentityToken);
                var ride = LastRide(VehicleOf(r.DeviceNumber)) ?? throw new Refused("Vehicle " + r.DeviceNumber + " has no rides.");
                ride.Entry.AcceptInternalUser = staff.Login;
                ride.Entry.AcceptInternalUserStamp = DateTime.Now;
                return Ok("Last ride of vehicle " + r.DeviceNumber + " accepted.");
            });
            On<AdminGetUserInfoRequest, AdminGetUserInfoResponse>("AdminGetUserInfo", r =>
            {
                StaffOf(r.IdentityToken);
                var user = ByPesel(r.Pesel);
                var d = user.Data;
                return new AdminGetUserInfoResponse { UserId = user.Id, Name = d.Name, LastName = d.LastName, TelephoneNumber = d.TelephoneNumber, DocumentNumber = d.LicenseNumber,
                    CategoryA = HasCategory(d, "A"), CategoryB = HasCategory(d, "B"), Images = Pictures(user).ToList() };
            });
            On<AdminSaveUserInfoRequest, AdminSaveUserInfoResponse>("AdminSaveUserInfo", AdminSaveUserInfo);
            On<AdminGetRentalSummaryRequest, AdminGetRentalSummaryResponse>("AdminGetRentalSummary", r =>
            {
                StaffOf(r.IdentityToken);
                var user = UserOf(r.UserId);
                var v = VehicleOf(r.DeviceId);
                return new AdminGetRentalSummaryResponse { PricePerMinute = Math.Round(v.PricePerMinute * (100 - user.Discount) / 100m, 2),
                    PackageList = PackagesFor(v).Select(p => new PackageDto { Id = p.Id, Name = p.Name, Price = p.Price }).ToList(), TourList = S.Tours };
            });
            On<AdminRentDeviceRequest, AdminRentDeviceResponse>("AdminRentDevice", AdminRentDevice);
        }

        /// <summary>The JSON reply to POST /api/{name}; null for a name that is no endpoint.</summary>
        public string Handle(string name, string body, string host)
        {
            if (!_handlers.TryGetValue(name, out var handler)) return null;
            lock (_lock)
            {
                _host = host;
                foreach (var v in S.Vehicles.Where(v => v.ReservedBy != null && v.ReservationTo < DateTime.Now))
                {
                    v.ReservedBy = null;
                    v.ReservationTo = null;
                }
                return JsonConvert.SerializeObject(handler(body));
            }
        }

        /// <summary>The payment provider stand-in's page for a payment id; null when unknown.</summary>
        public string PaymentPage(string id)
        {
            lock (_lock)
            {
                var p = S.Payments.FirstOrDefault(o => o.Id == id);
                if (p == null) return null;
                var login = WebUtility.HtmlEncode(S.Users.First(u => u.Id == p.UserId).Login);
                var what = p.Kind == "card" ? "Card verification for " + login + ": the card is not verified."
                    : "Top-up of " + Pln(p.Amount) + " for " + login + ": nothing is charged and the balance is not credited.";
                return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Payment provider stand-in</title></head><body>"
                    + "<h1>Payment provider stand-in</h1><p>This page stands in for the operator's payment provider. "
                    + "It never takes money, never credits a balance and never verifies a card.</p><p>" + what + "</p></body></html>";
            }
        }

        void On<TReq, TResp>(string name, Func<TReq, TResp> handler) where TResp : new()
        {
            var errorInfo = typeof(TResp).GetProperty("ErrorInfo");
            _handlers[name] = body =>
            {
                object reply;
                try
                {
                    TReq request;
                    try { request = JsonConvert.DeserializeObject<TReq>(body); }
                    catch (JsonException) { throw new Refused("The request is not valid JSON."); }
                    if (request == null) throw new Refused("Empty request.");
                    reply = handler(request);
                }
                catch (Refused r)
                {
                    var error = new ErrorInfo { IsError = true, ErrorMessage = r.Message, ErrorCode = r.Code };
                    if (error is TResp) return error;
                    if (typeof(TResp) == typeof(GetAllFreeDevicesResponse)) return new GetAllFreeDevicesResponse { IsError = true, ErrorMessage = r.Message, Stamp = error.Stamp };
                    reply = new TResp();
                    errorInfo.SetValue(reply, error);
                }
                if (errorInfo != null && errorInfo.GetValue(reply) == null) errorInfo.SetValue(reply, new ErrorInfo());
                return reply;
            };
        }

        // ---- checks ----

        static ErrorInfo Ok(string message) => new ErrorInfo { SuccessMessage = message };
        static bool Same(string a, string b) => a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        static string Plate(string number) => number?.Replace(" ", "");
        static string Pln(decimal amount) => amount.ToString("0.00", CultureInfo.InvariantCulture) + " PLN";

        void Secret(string secretHash)
        {
            if (secretHash != S.SecretHash) throw new Refused("Wrong secret hash.");
        }

        User UserOf(IdentityToken token)
        {
            if (token == null) throw new Refused("Log in first.");
            Secret(token.SecretHash);
            var user = S.Users.FirstOrDefault(u => Same(u.Login, token.Email));
            if (user == null || !Same(user.PassMd5, token.PassMd5)) throw new Refused("Wrong e-mail or password.");
            return user;
        }

        Account StaffOf(IdentityToken token)
        {
            if (token == null) throw new Refused("Log in first.");
            Secret(token.SecretHash);
            return S.Staff.FirstOrDefault(a => Same(a.Login, token.Email) && Same(a.PassMd5, token.PassMd5))
                ?? throw new Refused("Not a staff account, or a wrong password.");
        }

        User UserOf(int id) => S.Users.FirstOrDefault(u => u.Id == id) ?? throw new Refused("No user " + id + ".");
        User ByPesel(string pesel) => S.Users.FirstOrDefault(u => Same(u.Data.Pesel, pesel)) ?? throw new Refused("No user with PESEL '" + pesel + "'.");
        Vehicle VehicleOf(int id) => S.Vehicles.FirstOrDefault(v => v.Id == id) ?? throw new Refused("No vehicle " + id + ".");
        Vehicle VehicleOf(string number) => S.Vehicles.FirstOrDefault(v => Same(v.DeviceNumber, number)) ?? throw new Refused("No vehicle numbered '" + number + "'.");

        Vehicle Ridden(IdentityToken token, int deviceId)
        {
            var user = UserOf(token);
            var v = VehicleOf(deviceId);
            if (v.RiderId != user.Id) throw new Refused("You are not riding vehicle " + v.DeviceNumber + ".");
            return v;
        }

        static void NeedConsents(User user)
        {
            if (!user.AllowPrivate) throw new Refused("Accept the required consents (My consents) first.", "RA");
        }

        void CanStart(User user, Vehicle v)
        {
            if (S.Vehicles.Any(o => o.RiderId == user.Id)) throw new Refused("A ride is already going on.");
            if (v.ReservedBy != user.Id && !IsFree(v)) throw NotFree(v);
        }

        static Refused NotFree(Vehicle v) => new Refused("Vehicle " + v.DeviceNumber + " is not free (" + Status(v) + ").");

        // ---- vehicles and rides ----

        static string Status(Vehicle v) =>
            v.Service ? "Service" : v.RiderId != null ? (v.Parking ? "Parking" : "Drive") : v.ReservedBy != null ? "Reservation" : "Free";

        static bool IsFree(Vehicle v) => Status(v) == "Free";
        IEnumerable<Vehicle> FreeVehicles => S.Vehicles.Where(IsFree);
        IEnumerable<Package> PackagesFor(Vehicle v) => S.Packages.Where(p => p.DeviceTypeId == null || p.DeviceTypeId == v.DeviceTypeId);

        static DeviceDto Dto(Vehicle v) => new DeviceDto
        {
            Id = v.Id, Name = v.Name, DeviceNumber = v.DeviceNumber, RegisterNumber = v.RegisterNumber, DeviceTypeId = v.DeviceTypeId,
            PricePerMinute = v.PricePerMinute, Range = v.Range, Position = new PositionDto { Lat = v.Lat, Lon = v.Lon },
            ReservationTo = v.ReservationTo, ReservationUserId = v.ReservedBy, UsingUserId = v.RiderId, IsActualUsing = v.RiderId != null,
            IsParkingMode = v.Parking, EngineIsOn = v.RiderId != null && !v.Parking, Status = Status(v)
        };

        /// <summary>Interesting places are measured from the given point, or else from the vehicle.</summary>
        DeviceInfo Info(Vehicle v, User user, decimal? lat, decimal? lon) => new DeviceInfo
        {
            Id = v.Id, Name = v.Name, DeviceNumber = v.DeviceNumber, RegisterNumber = v.RegisterNumber, DeviceTypeId = v.DeviceTypeId,
            SerialNumber = v.DeviceNumber, Range = v.Range, Battery = v.Battery, GraphicUri = v.Image, Position = new PositionDto { Lat = v.Lat, Lon = v.Lon },
            ReservationTo = v.ReservationTo, ReservationUserId = v.ReservedBy, UsingUserId = v.RiderId, IsActualUsing = v.RiderId != null,
            IsParkingMode = v.Parking, Status = Status(v), ErrorInfo = new ErrorInfo(),
            InterestingPlaces = S.Places.Select(p => new InterestingPlace { Name = p.Name, Description = p.ShortDescription, Lat = p.Lat, Lon = p.Lon, ImageBase64 = p.Image,
                DistanceKm = Km(lat ?? v.Lat, lon ?? v.Lon, p.Lat, p.Lon) }).OrderBy(p => p.DistanceKm).ToList(),
            UserHistory = user == null ? null : History(user).Where(h => h.DeviceId == v.Id).ToList()
        };

        static InterestingPlaceForPopup PlacePopup(Place p) => new InterestingPlaceForPopup
        {
            Id = p.Id, Name = p.Name, ShortDescription = p.ShortDescription, Position = new PositionDto { Lat = p.Lat, Lon = p.Lon },
            TelephoneNumber = p.Telephone, AveragePopularity = p.AveragePopularity
        };

        ServicePointForPopup PointPopup(ServicePoint p) => new ServicePointForPopup
        {
            Id = p.Id, WorkingTime = p.WorkingTime, Position = new PositionDto { Lat = p.Lat, Lon = p.Lon },
            DevicesAvailability = FreeVehicles.Count(v => Km(p.Lat, p.Lon, v.Lat, v.Lon) <= 1)
        };

        IEnumerable<UserHistoryDto> History(User user) => S.Rides.Where(r => r.UserId == user.Id).Select(r => r.Entry).OrderByDescending(e => e.StartTime);
        Ride OpenRide(Vehicle v) => S.Rides.LastOrDefault(r => r.Entry.DeviceId == v.Id && r.Entry.EndTime == null);
        Ride LastRide(Vehicle v) => S.Rides.LastOrDefault(r => r.Entry.DeviceId == v.Id);

        void StartRide(Vehicle v, User user, Package package = null, TourDto tour = null, Account staff = null)
        {
            var now = DateTime.Now;
            var name = (user.Data.Name + " " + user.Data.LastName).Trim();
            v.ReservedBy = null;
            v.ReservationTo = null;
            v.RiderId = user.Id;
            v.Parking = false;
            S.Rides.Add(new Ride { UserId = user.Id, Entry = new UserHistoryDto
            {
                DeviceId = v.Id, DeviceNumber = v.DeviceNumber, RegisterNumber = v.RegisterNumber, StartTime = now,
                UserName = name.Length > 0 ? name : user.Login, UserPhoneNumber = user.Data.TelephoneNumber, UserDockNumber = user.Data.LicenseNumber,
                PackageName = package?.Name, PackageMinutes = package?.Minutes, CostFromPricePackage = (package?.Price ?? 0) + (tour?.Price ?? 0),
                ReleaseInternalUser = staff?.Login, ReleaseInternalUserStamp = staff == null ? (DateTime?)null : now
            } });
        }

        /// <summary>Closes the open ride: started minutes (less the package's) x price, less the discount, plus package and tour, off the balance.</summary>
        decimal EndRide(Vehicle v)
        {
            var ride = OpenRide(v);
            var e = ride.Entry;
            var user = UserOf(ride.UserId);
            var now = DateTime.Now;
            int minutes = Math.Max(1, (int)Math.Ceiling((now - e.StartTime).TotalMinutes));
            int paid = e.PackageMinutes.HasValue ? Math.Max(0, minutes - e.PackageMinutes.Value) : minutes;
            e.EndTime = now;
            e.TotalMinutes = minutes;
            e.OverflowsMinutes = e.PackageMinutes.HasValue ? paid : (int?)null;
            e.IsParking = false;
            e.CostGross = Math.Round(paid * v.PricePerMinute * (100 - user.Discount) / 100m, 2);
            e.Cost = e.CostGross + e.CostFromPricePackage;
            user.Balance -= e.Cost;
            v.RiderId = null;
            v.Parking = v.LightOn = false;
            return e.Cost;
        }

        static decimal Km(decimal lat1, decimal lon1, decimal lat2, decimal lon2)
        {
            double rad = Math.PI / 180, dLat = (double)(lat2 - lat1) * rad, dLon = (double)(lon2 - lon1) * rad;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos((double)lat1 * rad) * Math.Cos((double)lat2 * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
            return Math.Round((decimal)(12742 * Math.Asin(Math.Sqrt(a))), 2);
        }

        static bool Contains(Area area, decimal lat, decimal lon)
        {
            bool inside = false;
            var p = area.Points;
            for (int i = 0, j = p.Count - 1; i < p.Count; j = i++)
                if ((p[i].Lat > lat) != (p[j].Lat > lat) && lon < (p[j].Lon - p[i].Lon) * (lat - p[i].Lat) / (p[j].Lat - p[i].Lat) + p[i].Lon)
                    inside = !inside;
            return inside;
        }

        // ---- users ----

        static IEnumerable<string> Pictures(User user) =>
            new[] { user.Data.DocumentBase64picture, user.Data.DocumentBase64pictureReverse }.Where(p => !string.IsNullOrEmpty(p));

        static bool HasCategory(MyAccountDataDto d, string category) =>
            Regex.Split((d.PermissionCategory ?? "").ToUpperInvariant(), "[^A-Z0-9+]+").Contains(category);

        StartRegisterResponse Register(StartRegisterRequest r)
        {
            Secret(r.SecretHash);
            var email = r.Email?.Trim();
            if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) throw new Refused("Enter a valid e-mail address.");
            if (string.IsNullOrEmpty(r.Password)) throw new Refused("Enter a password.");
            if (r.Password != r.ConfirmPassword) throw new Refused("The passwords differ.");
            if (!r.AcceptPrivate || !r.AcceptRegulation || !r.AcceptPrzetwarzanie) throw new Refused("Accept the three required consents.");
            if (S.Users.Any(u => Same(u.Login, email))) throw new Refused("The e-mail " + email + " is already registered.");
            S.Users.Add(new User { Id = S.Users.Select(u => u.Id).DefaultIfEmpty().Max() + 1, Login = email, PassMd5 = ServerState.Md5(r.Password), AllowPrivate = true, AllowMarketing = r.AcceptMarketing });
            return new StartRegisterResponse { ErrorInfo = Ok("Account " + email + " created; you can log in.") };
        }

        MyAccount GetMyAccount(IdentityToken token)
        {
            var user = UserOf(token);
            var reserved = S.Vehicles.FirstOrDefault(v => v.ReservedBy == user.Id);
            var riding = S.Vehicles.FirstOrDefault(v => v.RiderId == user.Id);
            return new MyAccount { Login = user.Login, Ballance = user.Balance, MinimumPayment = S.MinimumPayment, UserHistory = History(user).ToList(),
                ReservationDevice = reserved == null ? null : Dto(reserved), UsingDevice = riding == null ? null : Dto(riding) };
        }

        GetMyAccountDataResponse GetUser(GetMyAccountDataRequest r)
        {
            var user = UserOf(r.IdentityToken);
            var d = JsonConvert.DeserializeObject<MyAccountDataDto>(JsonConvert.SerializeObject(user.Data));
            d.PictureCount = Pictures(user).Count();
            d.DocumentBase64picture = d.DocumentBase64pictureReverse = null;
            d.BlockEditUserAfterVerification = user.Verified;
            return new GetMyAccountDataResponse { MyAccountDataDto = d };
        }

        SaveMyAccountDataResponse UpdateUser(SaveMyAccountDataRequest r)
        {
            var user = UserOf(r.IdentityToken);
            var d = r.MyAccountDataDto ?? throw new Refused("No account data.");
            if (user.Verified) throw new Refused("Your account is verified; personal data can no longer be changed.");
            if (string.IsNullOrEmpty(d.DocumentBase64picture)) d.DocumentBase64picture = user.Data.DocumentBase64picture;
            if (string.IsNullOrEmpty(d.DocumentBase64pictureReverse)) d.DocumentBase64pictureReverse = user.Data.DocumentBase64pictureReverse;
            d.BlockEditUserAfterVerification = false;
            d.PictureCount = 0;
            user.Data = d;
            return new SaveMyAccountDataResponse { ErrorInfo = Ok("Data saved.") };
        }

        ReservationResponse Reserve(ReservationRequest r)
        {
            var user = UserOf(r.IdentityToken);
            var v = VehicleOf(r.DeviceId);
            NeedConsents(user);
            if (S.Vehicles.Any(o => o.ReservedBy == user.Id || o.RiderId == user.Id)) throw new Refused("You already have a reserved or rented vehicle.");
            if (!IsFree(v)) throw NotFree(v);
            v.ReservedBy = user.Id;
            v.ReservationTo = DateTime.Now.AddMinutes(S.ReservationMinutes);
            return new ReservationResponse { Device = Dto(v), ReservationMinutes = S.ReservationMinutes, ErrorInfo = Ok("Vehicle " + v.DeviceNumber + " reserved for " + S.ReservationMinutes + " minutes.") };
        }

        StartUsingResponse StartUsing(StartUsingRequest r)
        {
            var user = UserOf(r.IdentityToken);
            var v = VehicleOf(r.DeviceId);
            NeedConsents(user);
            CanStart(user, v);
            if (user.Balance < S.MinimumPayment) throw new Refused("Your balance is " + Pln(user.Balance) + "; at least " + Pln(S.MinimumPayment) + " is needed to start.");
            StartRide(v, user);
            return new StartUsingResponse { Device = Dto(v), ErrorInfo = Ok("Ride on vehicle " + v.DeviceNumber + " started.") };
        }

        GetAllFreeDevicesResponse FreeDevices(GetAllFreeDevicesRequest r)
        {
            Secret(r.SecretHash);
            var user = S.Users.FirstOrDefault(u => Same(u.Login, r.UserEmail));
            var free = FreeVehicles;
            if (r.Lat != null && r.Lon != null) free = free.OrderBy(v => Km(r.Lat.Value, r.Lon.Value, v.Lat, v.Lon));
            return new GetAllFreeDevicesResponse { Stamp = DateTime.Now, Discount = user?.Discount ?? 0, Devices = free.Select(Dto).ToList() };
        }

        SaveCardResponse SaveCard(SaveCardRequest r)
        {
            var user = UserOf(r.IdentityToken);
            var number = (r.CardNumber ?? "").Replace(" ", "").Replace("-", "");
            if (!Regex.IsMatch(number, @"^\d{12,19}$") || !Luhn(number)) throw new Refused("The card number is not valid.");
            if (r.CardExpireMonth < 1 || r.CardExpireMonth > 12) throw new Refused("The expiry month must be 1 to 12.");
            int year = r.CardExpireYear < 100 ? 2000 + r.CardExpireYear : r.CardExpireYear;
            if (year < 2000 || year > 2099 || new DateTime(year, r.CardExpireMonth, 1).AddMonths(1) <= DateTime.Now) throw new Refused("The card has expired.");
            if (!Regex.IsMatch(r.CardCVVCode ?? "", @"^\d{3,4}$")) throw new Refused("The CVV code has 3 or 4 digits.");
            user.CardNumber = "**** **** **** " + number.Substring(number.Length - 4);
            user.CardInUse = user.CardInVerification = true;
            return new SaveCardResponse { CardNumber = user.CardNumber, Link = NewPayment(user, "card", 0), ErrorInfo = Ok("Card saved; confirm it at the payment provider.") };
        }

        static bool Luhn(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1 && (d *= 2) > 9) d -= 9;
                sum += d;
            }
            return sum % 10 == 0;
        }

        string NewPayment(User user, string kind, decimal amount)
        {
            var p = new Payment { Id = Guid.NewGuid().ToString("N").Substring(0, 12), Kind = kind, UserId = user.Id, Amount = amount };
            S.Payments.Add(p);
            return _host + "/pay/" + p.Id;
        }

        AdminSaveUserInfoResponse AdminSaveUserInfo(AdminSaveUserInfoRequest r)
        {
            StaffOf(r.IdentityToken);
            var user = ByPesel(r.Pesel);
            var images = (r.Images ?? new List<string>()).Where(i => !string.IsNullOrEmpty(i)).ToList();
            var d = user.Data;
            d.Name = r.Name;
            d.LastName = r.LastName;
            d.TelephoneNumber = r.TelephoneNumber ?? d.TelephoneNumber;
            d.LicenseNumber = r.DocumentNumber ?? d.LicenseNumber;
            d.PermissionCategory = string.Join(", ", new[] { r.CategoryA ? "A" : null, r.CategoryB ? "B" : null }.Where(c => c != null));
            if (images.Count > 0) d.DocumentBase64picture = images[0];
            if (images.Count > 1) d.DocumentBase64pictureReverse = images[1];
            user.Verified = true;
            return new AdminSaveUserInfoResponse { UserId = user.Id, ErrorInfo = Ok("User " + user.Id + " saved and verified.") };
        }

        AdminRentDeviceResponse AdminRentDevice(AdminRentDeviceRequest r)
        {
            var staff = StaffOf(r.IdentityToken);
            var user = UserOf(r.UserId);
            var v = VehicleOf(r.DeviceId);
            CanStart(user, v);
            var package = r.PackageId == 0 ? null : PackagesFor(v).FirstOrDefault(p => p.Id == r.PackageId) ?? throw new Refused("No package " + r.PackageId + " for this vehicle.");
            var tour = r.TourId == 0 ? null : S.Tours.FirstOrDefault(t => t.Id == r.TourId) ?? throw new Refused("No tour " + r.TourId + ".");
            StartRide(v, user, package, tour, staff);
            return new AdminRentDeviceResponse { ErrorInfo = Ok("Vehicle " + v.DeviceNumber + " rented to user " + user.Id + ".") };
        }
    }
}
