/*
 * Wraps a set of JSON-over-HTTP endpoints in typed methods. Each public method builds a request
 * object from its arguments, adds either an IdentityToken or Consts.SecretHash as the credential,
 * and passes it with one URL constant from Consts to the shared PostAsync helper. PostAsync
 * serializes the request, posts it, and turns a successful reply into the response type; for a
 * non-success status it returns null for reference types. The class keeps no fields, so calls
 * share no state and can run in any order or at the same time. Request building runs before the
 * returned Task exists, so a null argument that is dereferenced there throws at the call instead
 * of faulting the Task.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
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
using Scooter.Repo.ScooterServices.RemoveCard;
using Scooter.Repo.ScooterServices.Reservation;
using Scooter.Repo.ScooterServices.Register;
using Scooter.Repo.ScooterServices.SaveCard;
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
using Scooter.Repo.ScooterServices.SetLightOnOff;
using Scooter.Repo.Shared.Tools;

namespace Scooter.Repo.Shared
{
    public class ScooterClient
    {
        #region private

        /// <summary>
        /// Every endpoint goes through this helper. A new HttpClient is created on each call and
        /// its timeout is set to 0 h 2 min 30 s, which is 150 seconds. A non-success status returns
        /// default(TResponse) and does not throw, so callers get null for reference response
        /// types. Network failures and timeouts still surface as exceptions from the awaited call.
        /// </summary>
        private async Task<TResponse> PostAsync<TResponse, TRequest>(TRequest request, string restApiUrl) 
        {
            // No BaseAddress is set on this client, so restApiUrl must be an absolute URI; a
            // relative one makes PostAsync throw InvalidOperationException. Each call starts from
            // a fresh client, so no default headers or cookies carry over from earlier calls.
            var client = new HttpClient();
            // When the 150 seconds run out, the awaited PostAsync throws TaskCanceledException, an
            // OperationCanceledException, rather than returning a response. That exception faults
            // the Task the public method returned.
            client.Timeout = new TimeSpan(0, 2, 30);
            // Newtonsoft's default settings apply, so properties go out under their declared names
            // and null properties are written as JSON null; a null request serializes to the
            // literal null. This StringContent sends the header Content-Type: application/json;
            // charset=utf-8.
            var httpContent = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            // Each call keeps its own reply, so calls made at the same time do not read each other's.
            var response = await client.PostAsync(restApiUrl, httpContent);
            // IsSuccessStatusCode is true only for status codes 200 through 299. Any 4xx or 5xx
            // reply, and any 3xx the handler did not follow, takes the else branch.
            if (response.IsSuccessStatusCode)
            {
                // Serialization ran before the first await, so the body was fixed when the request
                // was built. Malformed JSON in the reply is not caught here: a JsonException from
                // the deserializing line faults the Task seen by the caller.
                var data = await response.Content.ReadAsStringAsync();
                // The body is deserialized straight into TResponse. Fields missing from the JSON
                // keep their defaults, and a body of "null" also yields null.
                return JsonConvert.DeserializeObject<TResponse>(data);
            }
            else
            {
                // Callers cannot tell an HTTP error from a null JSON body here; both arrive as
                // default(TResponse).
                return default(TResponse);
            }
                
        }

        #endregion

        #region AddDeviceNote
        /// <summary>
        /// Copies DeviceNote onto the request under the request's own names, with the base64 image
        /// going into Pircture. deviceNote is dereferenced while the request is built, so a null
        /// argument throws NullReferenceException at the call, not inside the returned Task.
        /// </summary>
        public Task<AddDeviceNoteResponse> AddDeviceNote(IdentityToken identityToken, DeviceNote deviceNote)
        {
            AddDeviceNoteRequest request = new AddDeviceNoteRequest
            {
                IdentityToken = identityToken,
                Description = deviceNote.ProblemDescription,
                Pircture = deviceNote.ImageBase64,
                RegisterNumber = deviceNote.DeviceRegistrationNumber
            };
            return PostAsync<AddDeviceNoteResponse, AddDeviceNoteRequest>(request, Consts.RestApiAddDeviceNoteUrl);
        }
        #endregion
        #region Payment

        /// <summary>
        /// The payment methods forward the caller's request unchanged and add no credential, unlike
        /// the methods that set SecretHash or IdentityToken themselves.
        /// </summary>
        public Task<SaveCardResponse> SaveCard(SaveCardRequest request)
        {
            return PostAsync<SaveCardResponse, SaveCardRequest>(request, Consts.RestApiSaveCardUrl);
        }

        public Task<RemoveCardResponse> RemoveCard(RemoveCardRequest request)
        {
            return PostAsync<RemoveCardResponse, RemoveCardRequest>(request, Consts.RestApiRemoveCardUrl);
        }

        public Task<UpdateUsingCardResponse> UpdateUsingCard(UpdateUsingCardRequest request)
        {
            return PostAsync<UpdateUsingCardResponse, UpdateUsingCardRequest>(request, Consts.RestApiUpdateUsingCardUrl);
        }

        public Task<GetCardDataResponse> GetCardData(GetCardDataRequest request)
        {
            return PostAsync<GetCardDataResponse, GetCardDataRequest>(request, Consts.RestApiGetCardDataUrl);
        }
        #endregion
        #region UsePromotionCode
        /// <summary>
        /// The code is sent exactly as given. No check is made here, so a null or empty code goes
        /// out as null or "".
        /// </summary>
        public Task<UsePromotionCodeResponse> UsePromotionCode(string promotionCode, IdentityToken identityToken)
        {
            UsePromotionCodeRequest request = new UsePromotionCodeRequest{IdentityToken = identityToken, PromotionCode = promotionCode};
            return PostAsync<UsePromotionCodeResponse, UsePromotionCodeRequest>(request, Consts.RestApiUsePromotionCodeUrl);
        }

        #endregion

        #region GetAllMapObjects
        /// <summary>
        /// This overload fills in Consts.SecretHash and delegates to the overload below. That
        /// overload posts whatever request the caller supplies, with or without a hash.
        /// </summary>
        public Task<GetAllMapObjectsResponse> GetAllMapObjects()
        {
            var request = new GetAllMapObjectsRequest {SecretHash = Consts.SecretHash};
            return GetAllMapObjects(request);
        }

        public Task<GetAllMapObjectsResponse> GetAllMapObjects(GetAllMapObjectsRequest request)
        {
            return PostAsync<GetAllMapObjectsResponse, GetAllMapObjectsRequest>(request, Consts.RestApiGetAllMapObjectsUrl);
        }
        #endregion

        #region GetServicePoint

        /// <summary>
        /// Public lookups like this one send the shared Consts.SecretHash instead of a user's
        /// IdentityToken. The id has no range check, so zero or negative ids are sent as they are.
        /// </summary>
        public Task<GetServicePointResponse> GetServicePoint(int servicePointId)
        {
            var request = new GetServicePointRequest
            {
                ServicePointId = servicePointId,
                SecretHash = Consts.SecretHash
            };
            return PostAsync<GetServicePointResponse, GetServicePointRequest>(request, Consts.RestApiGetServicePointUrl);
        }

        #endregion

        #region GetInterestingPlace
        /// <summary>
        /// Same shape as GetServicePoint: the id plus Consts.SecretHash, posted to its own URL
        /// constant.
        /// </summary>
        public Task<GetInterestingPlaceResponse> GetInterestingPlace(int interestingPlaceId)
        {
            var request = new GetInterestingPlaceRequest
            {
                InterestingPlaceId = interestingPlaceId,
                SecretHash = Consts.SecretHash
            };
            return PostAsync<GetInterestingPlaceResponse, GetInterestingPlaceRequest>(request, Consts.RestApiGetInterestingPlaceUrl);
        }

        #endregion

        #region AdminGetDeviceInfo

        /// <summary>
        /// Admin calls send the caller's IdentityToken and name the device by its number string.
        /// The number is neither trimmed nor validated here.
        /// </summary>
        public Task<AdminGetDeviceInfoResponse> AdminGetDeviceInfo(string deviceNumber, IdentityToken identityToken)
        {
            var request = new AdminGetDeviceInfoRequest
            {
                DeviceNumber = deviceNumber,
                IdentityToken = identityToken
            };
            return PostAsync<AdminGetDeviceInfoResponse, AdminGetDeviceInfoRequest>(request, Consts.RestApiAdminGetDeviceInfo);
        }
        #endregion

        #region AdminAcceptDirectly

        /// <summary>
        /// The reply is read as a bare ErrorInfo with no payload. Methods with this return type
        /// report only the outcome of the action.
        /// </summary>
        public Task<ErrorInfo> AdminAcceptDirectly(string deviceNumber, IdentityToken identityToken)
        {
            var request = new AdminAcceptDirectlyRequest
            {
                DeviceNumber = deviceNumber,
                IdentityToken = identityToken
            };
            return PostAsync<ErrorInfo, AdminAcceptDirectlyRequest>(request, Consts.RestApiAdminAcceptDirectlyUrl);
        }
        #endregion

        #region AdminStopUsing

        /// <summary>
        /// Same request shape as AdminGetDeviceInfo; the response type and URL constant select the
        /// server action.
        /// </summary>
        public Task<AdminStopUsingResponse> AdminStopUsing(string deviceNumber, IdentityToken identityToken)
        {
            var request = new AdminStopUsingRequest
            {
                DeviceNumber = deviceNumber,
                IdentityToken = identityToken
            };
            return PostAsync<AdminStopUsingResponse, AdminStopUsingRequest>(request, Consts.RestApiAdminStopUsing);
        }
        #endregion

        #region AdminGetUserInfo

        /// <summary>
        /// The user is looked up by the Pesel string rather than a numeric id, and the string is
        /// sent unchanged.
        /// </summary>
        public Task<AdminGetUserInfoResponse> AdminGetUserInfo(string pesel, IdentityToken identityToken)
        {
            var request = new AdminGetUserInfoRequest
            {
                Pesel = pesel,
                IdentityToken = identityToken
            };
            return PostAsync<AdminGetUserInfoResponse, AdminGetUserInfoRequest>(request, Consts.RestApiAdminGetUserInfo);
        }
        #endregion

        #region AdminGetRentalSummary

        /// <summary>
        /// The order is userId and then deviceId, both int. Swapped arguments still compile and are
        /// sent as given; each value lands in the request field whose name matches its parameter.
        /// </summary>
        public Task<AdminGetRentalSummaryResponse> AdminGetRentalSummary(int userId, int deviceId, IdentityToken identityToken)
        {
            var request = new AdminGetRentalSummaryRequest
            {
                DeviceId = deviceId,
                UserId = userId,
                IdentityToken = identityToken
            };
            return PostAsync<AdminGetRentalSummaryResponse, AdminGetRentalSummaryRequest>(request, Consts.RestApiAdminGetRentalSummary);
        }
        #endregion

        #region AdminRentDevice

        /// <summary>
        /// Four int parameters follow each other: userId, deviceId, packageId, tourId. A swap
        /// compiles silently, so check argument order at call sites when changing this signature.
        /// </summary>
        public Task<AdminRentDeviceResponse> AdminRentDevice(int userId, int deviceId, int packageId, int tourId, IdentityToken identityToken)
        {
            var request = new AdminRentDeviceRequest
            {
                DeviceId = deviceId,
                UserId = userId,
                PackageId = packageId,
                TourId = tourId,
                IdentityToken = identityToken
            };
            return PostAsync<AdminRentDeviceResponse, AdminRentDeviceRequest>(request, Consts.RestApiAdminRentDevice);
        }
        #endregion

        #region AdminStopService

        /// <summary>
        /// AdminStopService and AdminStartService build identical request shapes and differ only in
        /// request type and URL constant.
        /// </summary>
        public Task<AdminStopServiceResponse> AdminStopService(string deviceNumber, IdentityToken identityToken)
        {
            var request = new AdminStopServiceRequest
            {
                DeviceNumber = deviceNumber,
                IdentityToken = identityToken
            };
            return PostAsync<AdminStopServiceResponse, AdminStopServiceRequest>(request, Consts.RestApiAdminStopService);
        }
        #endregion

        #region AdminStartService

        public Task<AdminStartServiceResponse> AdminStartService(string deviceNumber, IdentityToken identityToken)
        {
            var request = new AdminStartServiceRequest
            {
                DeviceNumber = deviceNumber,
                IdentityToken = identityToken
            };
            return PostAsync<AdminStartServiceResponse, AdminStartServiceRequest>(request, Consts.RestApiAdminStartService);
        }
        #endregion
        #region GetAllFreeDevices

        /// <summary>
        /// Builds the request from the user's email, OS string and position, then delegates to the
        /// request overload. lat and lon are decimals passed through unrounded; for example
        /// 52.2127475 and 21.107886 from GetActualLocalisation go out with all their digits.
        /// </summary>
        public Task<GetAllFreeDevicesResponse> GetAllFreeDevices(string userMail, string os, decimal lat, decimal lon)
        {
            var request = new GetAllFreeDevicesRequest
            {
                SecretHash = Consts.SecretHash,
                UserEmail = userMail,
                Os = os,
                Lat = lat,
                Lon = lon
            };
            return GetAllFreeDevices(request);
        }

        public Task<GetAllFreeDevicesResponse> GetAllFreeDevices(GetAllFreeDevicesRequest request)
        {
            return PostAsync<GetAllFreeDevicesResponse, GetAllFreeDevicesRequest>(request, Consts.RestApiGetAllFreeDevicesUrl);
        }
        #endregion

        #region Reservation

        /// <summary>
        /// Reservation, UnReservation, Parking, StartUsing and StopUsing send just a device id and
        /// the user's token. Their request bodies have the same shape, so the URL constant alone
        /// decides which server action runs.
        /// </summary>
        public Task<ReservationResponse> Reservation(int deviceId, IdentityToken identityToken)
        {
            var request = new ReservationRequest { DeviceId = deviceId, IdentityToken = identityToken};
            return PostAsync<ReservationResponse, ReservationRequest>(request, Consts.RestApiReservation);
        }
        #endregion

        #region SetLanguage

        /// <summary>
        /// The language string is sent as given, with no format or null check here.
        /// </summary>
        public Task<ErrorInfo> SetLanguage(string lang, IdentityToken identityToken)
        {
            var request = new SetLanguageRequest { Lang = lang, IdentityToken = identityToken };
            return PostAsync<ErrorInfo, SetLanguageRequest>(request, Consts.RestApiSetLanguageUrl);
        }
        #endregion

        #region SetLightOnOff

        /// <summary>
        /// Both true and false go to the same endpoint; only the LightOn value in the body tells on
        /// from off.
        /// </summary>
        public Task<ErrorInfo> SetLightOnOff(int deviceId, bool lightOn, IdentityToken identityToken)
        {
            var request = new SetLightOnOffRequest { DeviceId = deviceId, LightOn = lightOn, IdentityToken = identityToken };
            return PostAsync<ErrorInfo, SetLightOnOffRequest>(request, Consts.RestApiSetLightOnOffUrl);
        }
        #endregion

        #region UnReservation

        public Task<ErrorInfo> UnReservation(int deviceId, IdentityToken identityToken)
        {
            var request = new UnReservationRequest { DeviceId = deviceId, IdentityToken = identityToken };
            return PostAsync<ErrorInfo, UnReservationRequest>(request, Consts.RestApiUnReservation);
        }
        #endregion

        #region StopUsing

        /// <summary>
        /// Reads a StopUsingResponse, whereas UnReservation with the same inputs reads only an
        /// ErrorInfo.
        /// </summary>
        public Task<StopUsingResponse> StopUsing(int deviceId, IdentityToken identityToken)
        {
            var request = new StopUsingRequest { DeviceId = deviceId, IdentityToken = identityToken };
            return PostAsync<StopUsingResponse, StopUsingRequest>(request, Consts.RestApiStopUsing);
        }
        #endregion
        #region StartUsing

        /// <summary>
        /// StartUsing and StopParkingStartUsing build the same StartUsingRequest and read the same
        /// StartUsingResponse. Only the URL constant differs between the two.
        /// </summary>
        public Task<StartUsingResponse> StartUsing(int deviceId, IdentityToken identityToken)
        {
            var request = new StartUsingRequest { DeviceId = deviceId, IdentityToken = identityToken };
            return PostAsync<StartUsingResponse, StartUsingRequest>(request, Consts.RestApiGetStartUsing);
        }
        public Task<StartUsingResponse> StopParkingStartUsing(int deviceId, IdentityToken identityToken)
        {
            var request = new StartUsingRequest { DeviceId = deviceId, IdentityToken = identityToken };
            return PostAsync<StartUsingResponse, StartUsingRequest>(request, Consts.RestApiStopParkingStartUsing);
        }
        #endregion

        #region Register
        /// <summary>
        /// Unlike the other methods that take a request, this one writes Consts.SecretHash into the
        /// caller's object before posting. The caller's instance is therefore modified and any hash
        /// it held is overwritten; a null request throws NullReferenceException at the call.
        /// </summary>
        public Task<StartRegisterResponse> Register(StartRegisterRequest request)
        {
            request.SecretHash = Consts.SecretHash;
            return PostAsync<StartRegisterResponse, StartRegisterRequest>(request, Consts.RestApiRegister);
        }

        #endregion

        #region Parking
        public Task<ParkingResponse> Parking(int deviceId, IdentityToken identityToken)
        {
            var request = new ParkingRequest {DeviceId =  deviceId, IdentityToken = identityToken};
            return PostAsync<ParkingResponse, ParkingRequest>(request, Consts.RestApiParking);
        }
        #endregion

        #region GetDeviceInfo
        /// <summary>
        /// gpsPoints is dereferenced to copy Lat and Lon, so a null argument throws at the call.
        /// The coordinates are sent unrounded.
        /// </summary>
        public Task<GetDeviceInfoResponse> GetDeviceInfo(int deviceId, GpsPoints gpsPoints, IdentityToken identityToken)
        {
            var request = new GetDeviceInfoRequest
            {
                DeviceId = deviceId,
                Lat = gpsPoints.Lat,
                Lon = gpsPoints.Lon,
                IdentityToken = identityToken
            };
            return PostAsync<GetDeviceInfoResponse, GetDeviceInfoRequest>(request, Consts.RestApiGetDeviceInfo);
        }

        /// <summary>
        /// Uses the same request type as GetDeviceInfo but leaves Lat and Lon unset, so they go out
        /// at their default values. The reply comes from a different URL constant and is read as a
        /// bare DeviceInfo.
        /// </summary>
        public Task<DeviceInfo> GetDeviceInformation(int deviceId, IdentityToken identityToken)
        {
            var request = new GetDeviceInfoRequest {DeviceId = deviceId, IdentityToken = identityToken};
            return PostAsync<DeviceInfo, GetDeviceInfoRequest>(request, Consts.RestApiGetDeviceInformation);
        }

        /// <summary>
        /// The hash comes from identityToken.SecretHash instead of Consts.SecretHash, and no other
        /// part of the token is sent. A null identityToken throws NullReferenceException at the
        /// call.
        /// </summary>
        public Task<GetDeviceInfoByNumberResponse> GetDeviceInfoByNumber(string sideNumber, IdentityToken identityToken)
        {
            var request = new GetDeviceInfoByNumberRequest
            {
                DeviceNumber = sideNumber,
                SecretHash = identityToken.SecretHash
            };
            return PostAsync<GetDeviceInfoByNumberResponse, GetDeviceInfoByNumberRequest>(
                request, Consts.RestApiGetDeviceInfoByNumber);
        }
        #endregion

        #region GetMyAccount

        /// <summary>
        /// The IdentityToken itself is the request body, so the JSON is just the token's serialized
        /// properties with no wrapper object.
        /// </summary>
        public Task<MyAccount> GetMyAccount(IdentityToken identityToken)
        {
            return PostAsync<MyAccount, IdentityToken>(identityToken, Consts.RestApiGetMyAccount);
        }
        #endregion

        #region GetUserConsents
        /// <summary>
        /// Forwards the caller's request unchanged; any credential must already be set on it.
        /// </summary>
        public Task<GetUserConsentsResponse> GetUserConsents(GetUserConsentsRequest request)
        {
            return PostAsync<GetUserConsentsResponse, GetUserConsentsRequest>(request, Consts.RestApiGetUserConsents);
        }
        #endregion
        #region SaveUserConsents
        /// <summary>
        /// Forwards unchanged, like GetUserConsents, to its own URL constant.
        /// </summary>
        public Task<SaveUserConsentsResponse> SaveUserConsents(SaveUserConsentsRequest request)
        {
            return PostAsync<SaveUserConsentsResponse, SaveUserConsentsRequest>(request, Consts.RestApiSaveUserConsents);
        }
        #endregion

        #region GetUserHistory
        /// <summary>
        /// Unlike GetMyAccount, the token is wrapped in a request object, so the body nests the
        /// token inside that wrapper.
        /// </summary>
        public Task<GetUserHistoryResponse> GetUserHistory(IdentityToken identityToken)
        {
            var request = new GetUserHistoryRequest { IdentityToken = identityToken };
            return PostAsync<GetUserHistoryResponse, GetUserHistoryRequest>(request, Consts.RestApiGetUserHistory);
        }

        #endregion

        #region GetMyAccountData

        /// <summary>
        /// Reads through RestApiGetUser, while SaveMyAccountData below writes through
        /// RestApiUpdateUser.
        /// </summary>
        public Task<GetMyAccountDataResponse> GetMyAccountData(IdentityToken identityToken)
        {
            var request = new GetMyAccountDataRequest {IdentityToken = identityToken};
            return PostAsync<GetMyAccountDataResponse, GetMyAccountDataRequest>(request, Consts.RestApiGetUser);
        }

        #endregion

        #region AdminSaveUserInfo
        /// <summary>
        /// Forwards the caller's request unchanged; this method adds no token.
        /// </summary>
        public Task<AdminSaveUserInfoResponse> AdminSaveUserInfo(AdminSaveUserInfoRequest request)
        {
            return PostAsync<AdminSaveUserInfoResponse, AdminSaveUserInfoRequest>(request, Consts.RestApiAdminSaveUserInfo);
        }
        #endregion


        #region SaveMyAccountData

        /// <summary>
        /// The DTO is serialized before this method returns, because PostAsync serializes before
        /// its first await. Changing the DTO after the call does not change the body that was sent.
        /// </summary>
        public Task<SaveMyAccountDataResponse> SaveMyAccountData(IdentityToken identityToken, MyAccountDataDto myAccountDataDto)
        {
            SaveMyAccountDataRequest saveMyAccountDataRequest = new SaveMyAccountDataRequest {IdentityToken = identityToken, MyAccountDataDto = myAccountDataDto};
            return PostAsync<SaveMyAccountDataResponse, SaveMyAccountDataRequest>(saveMyAccountDataRequest, Consts.RestApiUpdateUser);
        }
        #endregion
        #region TestLogin
        /// <summary>
        /// TestLogin and AdminTestLogin post the bare token to separate URL constants. The caller
        /// sees either an ErrorInfo from a successful status, null from a non-success status, or an
        /// exception from the network or timeout.
        /// </summary>
        public Task<ErrorInfo> TestLogin(IdentityToken token)
        {
            return PostAsync<ErrorInfo, IdentityToken>(token, Consts.RestApiTestLoginUrl);
        }
        #endregion
        #region AdminTestLogin
        public Task<ErrorInfo> AdminTestLogin(IdentityToken token)
        {
            return PostAsync<ErrorInfo, IdentityToken>(token, Consts.RestApiAdminTestLoginUrl);
        }
        #endregion

        #region GetAreas

        /// <summary>
        /// Areas are fetched with the shared Consts.SecretHash and no user token.
        /// </summary>
        public Task<GetAreasResponse> GetAreas()
        {
            GetAreasRequest request = new GetAreasRequest
            {
                SecretHash = Consts.SecretHash
            };
            return PostAsync<GetAreasResponse, GetAreasRequest>(request, Consts.RestApiGetAreas);
        }
        #endregion


        #region obsolete

        #region GetDeviceInfo
        /// <summary>
        /// Overload resolution picks this method only when the single argument is a
        /// GetDeviceInfoResponse, and that object is serialized as the request body.
        /// </summary>
        public Task<GetDeviceInfoResponse> GetDeviceInfo(GetDeviceInfoResponse request)
        {
            return PostAsync<GetDeviceInfoResponse, GetDeviceInfoResponse>(request, Consts.RestApiGetAllFreeDevicesUrl);
        }
        #endregion


        #endregion
        #region StartPayment
        /// <summary>
        /// value is sent as Amount with no rounding or sign check; for example, 12.345m goes out as
        /// 12.345 in the JSON.
        /// </summary>
        public Task<StartPaymentResponse> StartPayment(IdentityToken token, decimal value)
        {
            StartPaymentRequest request = new StartPaymentRequest { IdentityToken = token, Amount = value };
            return PostAsync<StartPaymentResponse, StartPaymentRequest>(request, Consts.RestApiStartPayment);
        }
        #endregion
        /// <summary>
        /// Returns one entry from a fixed list of coordinates, picked by Random.Next(0, 5). The
        /// upper bound is exclusive, so the index falls in 0..4. A new Random is seeded on each
        /// call, so calls made in quick succession can return the same point.
        /// </summary>
        public GpsPoints GetActualLocalisation()
        {
            var rnd = new Random();
            // The bound 5 matches the five points added below. With fewer points the index could
            // pass the last one and points[next] would throw ArgumentOutOfRangeException; with
            // more points, the extra ones would never be picked.
            int next = rnd.Next(0, 5);
            // The list is rebuilt on every call, so each caller gets new GpsPoints objects and
            // changing one has no effect on later results.
            List<GpsPoints> points = new List<GpsPoints>();
            // The first four points step latitude by 0.1 and longitude by 0.01, from 52.2127475,
            // 21.107886 up to 52.5127475, 21.137886.
            points.Add(new GpsPoints
            {
                Lat = 52.2127475m,
                Lon = 21.107886m
            });
            points.Add(new GpsPoints
            {
                Lat = 52.3127475m,
                Lon = 21.117886m
            });
            points.Add(new GpsPoints
            {
                Lat = 52.4127475m,
                Lon = 21.127886m
            });
            points.Add(new GpsPoints
            {
                Lat = 52.5127475m,
                Lon = 21.137886m
            });
            // The fifth point leaves that pattern, at latitude 52.5007475 and longitude 21.102886.
            points.Add(new GpsPoints
            {
                Lat = 52.5007475m,
                Lon = 21.102886m
            });
            return points[next];
        }
    }
}
