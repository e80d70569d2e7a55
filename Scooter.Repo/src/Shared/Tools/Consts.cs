/*
 * Holds process-wide mutable settings: local file names, a base service address with a secret
 * hash, the last known map position, and the full address of every REST endpoint. SetUrl stores
 * the base and hash, then builds each public RestApi field by joining the base with a matching
 * private endpoint-name field. The name fields get their values from static initializers, which
 * finish before any static method of the class runs, so SetUrl always sees them filled in. All
 * fields are public or private statics with no readonly, so any code can change them and every
 * value is shared for the life of the process.
 */
using System;
using Mapsui.Geometries;

namespace Scooter.Repo.Shared.Tools
{
    /// <summary>
    /// A static class has no instances, so every value below is one shared copy that stays until it
    /// is reassigned.
    /// </summary>
    public static class Consts
    {
        #region Files and settings
        /// <summary>
        /// File names used for locally stored login permission and user culture; changing them
        /// orphans data already saved under the old names.
        /// </summary>
        public static String PermissionLoginFileName = "LorraLiaCarcharingPermissionLogin.txt";
        /// <summary>
        /// Both file-name fields are public and not readonly, so any code can reassign them at
        /// runtime.
        /// </summary>
        public static String UserCultureFileName = "LorraLiaCarcharingUserCulture.txt";
        /// <summary>
        /// Base address as last passed to SetUrl; it is concatenated directly with each endpoint
        /// name, so it must end with whatever separator the backend expects.
        /// </summary>
        private static String Url;
        /// <summary>
        /// SetUrl is the only writer in this class, and nothing here reads the value back.
        /// </summary>
        public static String SecretHash;
        

        
        #endregion

        #region Urls

        /// <summary>
        /// Every RestApi field stays null until SetUrl runs, so SetUrl must be called before any
        /// request is built.
        /// </summary>
        public static string RestApiGetAllFreeDevicesUrl;
        /// <summary>
        /// Each field in this run gets its value in SetUrl, from the private name field with the
        /// same stem.
        /// </summary>
        public static string RestApiTestLoginUrl;
        public static string RestApiGetMyAccount;
        public static string RestApiParking;
        public static string RestApiReservation;
        public static string RestApiGetStartUsing;
        public static string RestApiStopUsing;
        public static string RestApiUnReservation;
        public static string RestApiGetAreas;
        public static string RestApiGetDeviceInfo;
        public static string RestApiGetDeviceInformation;
        public static string RestApiGetDeviceInfoByNumber;
        public static string RestApiUpdateUser;
        public static string RestApiGetUserHistory;
        public static string RestApiGetUser;
        public static string RestApiGetUserConsents;
        public static string RestApiSaveUserConsents;
        public static string RestApiStartPayment;
        public static string RestApiRegister;
        public static string RestApiStopParkingStartUsing;
        public static string RestApiGetAllMapObjectsUrl;
        public static string RestApiGetServicePointUrl;
        public static string RestApiGetInterestingPlaceUrl;
        public static string RestApiAdminGetDeviceInfo;
        public static string RestApiAdminGetUserInfo;
        public static string RestApiAdminGetRentalSummary;
        public static string RestApiAdminRentDevice;
        public static string RestApiAdminSaveUserInfo;
        public static string RestApiAdminStartService;
        public static string RestApiAdminStopService;
        public static string RestApiAdminStopUsing;
        public static string RestApiAdminTestLoginUrl;
        public static string RestApiAdminAcceptDirectlyUrl;
        public static string RestApiAddDeviceNoteUrl;
        public static string RestApiSaveCardUrl;
        public static string RestApiRemoveCardUrl;
        public static string RestApiUpdateUsingCardUrl;
        public static string RestApiGetCardDataUrl;
        public static string RestApiUsePromotionCodeUrl;
        public static string RestApiSetLanguageUrl;
        /// <summary>
        /// This field is assigned last in SetUrl, so once it is set, the whole block points at the
        /// same base.
        /// </summary>
        public static string RestApiSetLightOnOffUrl;

        /// <summary>
        /// Stored as longitude in X and latitude in Y; MapsOS reprojects it and treats null as "no
        /// position known".
        /// </summary>
        public static Point LastKnowPosition { get; set; }
        /// <summary>
        /// Nothing in this class writes this flag or keeps it in step with LastKnowPosition, so the
        /// two can disagree.
        /// </summary>
        public static bool IsKnowPosition { get; set; }

        /// <summary>
        /// Endpoint names appended to the base address; each must match the backend's method name
        /// exactly.
        /// </summary>
        private static string GetAllMapObjects = "GetAllMapObjects";
        /// <summary>
        /// The public fields built from these three names end in Url, unlike most of the fields
        /// built from the user endpoint names.
        /// </summary>
        private static string GetServicePoint = "GetServicePoint";
        private static string GetInterestingPlace = "GetInterestingPlace";

        /// <summary>
        /// Despite their Url suffix, FreeDevicesUrl and TestLoginUrl hold endpoint names only; the
        /// full addresses are built in SetUrl.
        /// </summary>
        private static string FreeDevicesUrl = "GetAllFreeDevices";
        private static string TestLoginUrl = "TestLogin";
        private static string GetMyAccount = "GetMyAccount";
        private static string Parking = "Parking";
        private static string Reservation = "Reservation";
        private static string StartUsing = "StartUsing";
        private static string StopUsing = "StopUsing";
        private static string UnReservation = "UnReservation";
        private static string GetAreas = "GetAreas";
        
        /// <summary>
        /// These three names are separate endpoints, and each is joined into its own RestApi field.
        /// </summary>
        private static string GetDeviceInfo = "GetDeviceInfo";
        private static string GetDeviceInformation = "GetDeviceInformation";
        private static string GetDeviceInfoByNumber = "GetDeviceInfoByNumber";
        private static string UpdateUser = "UpdateUser";
        private static string GetUserHistory = "GetUserHistory";
        private static string GetUser = "GetUser";
        private static string GetUserConsents = "GetUserConsents";
        private static string SaveUserConsents = "SaveUserConsents";
        private static string StartPayment = "StartPayment";
        private static string Register = "Register";
        private static string StopParkingStartUsing = "StopParkingStartUsing";

        /// <summary>
        /// The Admin prefix is part of each endpoint string, so admin calls use the same base
        /// address as the user calls.
        /// </summary>
        private static string AdminGetDeviceInfo = "AdminGetDeviceInfo";
        private static string AdminGetUserInfo = "AdminGetUserInfo";
        private static string AdminGetRentalSummary = "AdminGetRentalSummary";
        private static string AdminRentDevice = "AdminRentDevice";
        private static string AdminSaveUserInfo = "AdminSaveUserInfo";
        private static string AdminStartService= "AdminStartService";
        private static string AdminStopService = "AdminStopService";
        private static string AdminStopUsing = "AdminStopUsing";
        /// <summary>
        /// This private name field differs from the public RestApiAdminTestLoginUrl only by its
        /// prefix, so it is easy to edit the wrong one.
        /// </summary>
        private static string AdminTestLoginUrl = "AdminTestLogin";
        private static string AdminAcceptDirectly = "AdminAcceptDirectly";
        private static string AddDeviceNote = "AddDeviceNote";
        private static string SaveCard = "SaveCard";
        private static string RemoveCard = "RemoveCard";
        private static string UpdateUsingCard = "UpdateUsingCard";
        private static string GetCardData = "GetCardData";
        private static string UsePromotionCode = "UsePromotionCode";
        private static string SetLanguage = "SetLanguage";
        private static string SetLightOnOff= "SetLightOnOff";


        /// <summary>
        /// Rebuilds every endpoint address from the given base, so calling it again switches all
        /// endpoints at once.
        /// </summary>
        public static void SetUrl(string url, string secretHash)
        {
            // Url must be set before the concatenations below, because each of them reads this
            // field, not the url parameter.
            Url = url;

            // The hash is stored exactly as passed, and no address built below uses it.
            SecretHash = secretHash;
            // Plain concatenation: a null base yields bare endpoint names rather than an error.
            RestApiGetAllFreeDevicesUrl = Url + FreeDevicesUrl;
            // Example: with base "B/" this yields "B/TestLogin"; with base "B" and no trailing
            // separator it yields "BTestLogin".
            RestApiTestLoginUrl = Url + TestLoginUrl;
            RestApiGetMyAccount = Url + GetMyAccount;
            RestApiParking = Url + Parking;
            RestApiReservation = Url + Reservation;
            RestApiGetStartUsing = Url + StartUsing;
            // The missing space before StopUsing changes nothing, since this is the same string
            // concatenation as the other lines.
            RestApiStopUsing = Url +StopUsing;
            RestApiUnReservation = Url + UnReservation;
            RestApiGetAreas = Url + GetAreas;
            
            RestApiGetDeviceInfo= Url + GetDeviceInfo;
            RestApiGetDeviceInformation = Url + GetDeviceInformation;
            RestApiGetDeviceInfoByNumber = Url + GetDeviceInfoByNumber;
            RestApiUpdateUser = Url + UpdateUser;
            RestApiGetUserHistory = Url + GetUserHistory;
            RestApiGetUser = Url + GetUser;
            RestApiGetUserConsents = Url + GetUserConsents;
            RestApiSaveUserConsents = Url + SaveUserConsents;
            RestApiStartPayment = Url + StartPayment;
            RestApiRegister = Url + Register;
            RestApiStopParkingStartUsing = Url + StopParkingStartUsing;

            // These three results go into the fields with the Url suffix, declared before the name
            // fields.
            RestApiGetAllMapObjectsUrl = Url + GetAllMapObjects;
            RestApiGetServicePointUrl = Url + GetServicePoint;
            RestApiGetInterestingPlaceUrl = Url + GetInterestingPlace;

            // Every admin address is built from the same Url, so changing the base also moves the
            // admin endpoints.
            RestApiAdminGetDeviceInfo = Url + AdminGetDeviceInfo;
            RestApiAdminGetUserInfo = Url + AdminGetUserInfo;
            RestApiAdminGetRentalSummary = Url + AdminGetRentalSummary;
            RestApiAdminRentDevice = Url + AdminRentDevice;
            RestApiAdminSaveUserInfo = Url + AdminSaveUserInfo;
            RestApiAdminStartService = Url + AdminStartService;
            RestApiAdminStopService = Url + AdminStopService;
            RestApiAdminStopUsing = Url + AdminStopUsing;
            RestApiAdminTestLoginUrl = Url + AdminTestLoginUrl;

            // The public field has an Url suffix, but the name field AdminAcceptDirectly does not.
            RestApiAdminAcceptDirectlyUrl = Url + AdminAcceptDirectly;
            RestApiAddDeviceNoteUrl = Url + AddDeviceNote;
            RestApiSaveCardUrl = Url + SaveCard;
            RestApiRemoveCardUrl = Url + RemoveCard;
            // The missing space before the plus changes nothing; this is the same concatenation as
            // its neighbours.
            RestApiUpdateUsingCardUrl = Url+ UpdateUsingCard;
            RestApiGetCardDataUrl = Url + GetCardData;
            RestApiUsePromotionCodeUrl = Url + UsePromotionCode;
            
            // If SetUrl throws partway through, some fields keep the old base and others have the
            // new one, so these last lines are reached only after the earlier ones succeed.
            RestApiSetLanguageUrl = Url + SetLanguage;
            RestApiSetLightOnOffUrl = Url + SetLightOnOff;
        }

        #endregion

    }
}
