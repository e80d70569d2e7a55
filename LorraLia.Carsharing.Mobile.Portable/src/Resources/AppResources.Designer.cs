namespace LorraLia.Carsharing.Mobile.Portable.Resources {
    using System;
    using System.Reflection;
    
    
    /// <summary>
    ///   Klasa zasobu wymagająca określonego typu, służąca do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder
    // za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom element ResGen
    // z opcją /str lub ponownie utwórz projekt programu Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LorraLia.Carsharing.Mobile.Portable.Resources.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobu za pomocą tej klasy zasobu z określonym typem.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BugReportingPage_CorrectlySended {
            get {
                return ResourceManager.GetString("BugReportingPage_CorrectlySended", resourceCulture);
            }
        }
   
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Now you nee send.
        /// </summary>
        internal static string BugReportingPage_EmptyProblemDescription {
            get {
                return ResourceManager.GetString("BugReportingPage_EmptyProblemDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Write registration number.
        /// </summary>
        internal static string BugReportingPage_EmptyRegistrationNumber {
            get {
                return ResourceManager.GetString("BugReportingPage_EmptyRegistrationNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Problem description.
        /// </summary>
        internal static string BugReportingPage_ProblemDescription {
            get {
                return ResourceManager.GetString("BugReportingPage_ProblemDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Send.
        /// </summary>
        internal static string BugReportingPage_Send {
            get {
                return ResourceManager.GetString("BugReportingPage_Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Vehicle registration number.
        /// </summary>
        internal static string BugReportingPage_VehicleRegistrationNumber {
            get {
                return ResourceManager.GetString("BugReportingPage_VehicleRegistrationNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Account balance.
        /// </summary>
        internal static string Common_AccountBalance {
            get {
                return ResourceManager.GetString("Common_AccountBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Add credits.
        /// </summary>
        internal static string Common_AddCredits {
            get {
                return ResourceManager.GetString("Common_AddCredits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Email.
        /// </summary>
        internal static string Common_AdresEmail {
            get {
                return ResourceManager.GetString("Common_AdresEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Reserve.
        /// </summary>
        internal static string Common_BookNow {
            get {
                return ResourceManager.GetString("Common_BookNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Cancel.
        /// </summary>
        internal static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Cant save changes.
        /// </summary>
        internal static string Common_CantSave {
            get {
                return ResourceManager.GetString("Common_CantSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do There was problem with downloading data.
        /// </summary>
        internal static string Common_CommunicationError {
            get {
                return ResourceManager.GetString("Common_CommunicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data was saved correctly.
        /// </summary>
        internal static string Common_DataSaved {
            get {
                return ResourceManager.GetString("Common_DataSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Error.
        /// </summary>
        internal static string Common_Error {
            get {
                return ResourceManager.GetString("Common_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Info.
        /// </summary>
        internal static string Common_Info {
            get {
                return ResourceManager.GetString("Common_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Map.
        /// </summary>
        internal static string Common_Map {
            get {
                return ResourceManager.GetString("Common_Map", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Maybe later.
        /// </summary>
        internal static string Common_MaybeLater {
            get {
                return ResourceManager.GetString("Common_MaybeLater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do No.
        /// </summary>
        internal static string Common_No {
            get {
                return ResourceManager.GetString("Common_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ok.
        /// </summary>
        internal static string Common_Ok {
            get {
                return ResourceManager.GetString("Common_Ok", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Now you need allow permissions in system settings...
        /// </summary>
        internal static string Common_PermissionsDenied
        {
            get {
                return ResourceManager.GetString("Common_PermissionsDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do PLN.
        /// </summary>
        internal static string Common_PLN {
            get {
                return ResourceManager.GetString("Common_PLN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Report problem.
        /// </summary>
        internal static string Common_ReportProblem {
            get {
                return ResourceManager.GetString("Common_ReportProblem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Unable to log in.
        /// </summary>
        internal static string Common_UnableLogIn {
            get {
                return ResourceManager.GetString("Common_UnableLogIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Yes.
        /// </summary>
        internal static string Common_Yes {
            get {
                return ResourceManager.GetString("Common_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To use our service you must your accept stars.
        /// </summary>
        internal static string CommonAccount_AcceptStars {
            get {
                return ResourceManager.GetString("CommonAccount_AcceptStars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Call NUMER.
        /// </summary>
        internal static string ContactPage_Call {
            get {
                return ResourceManager.GetString("ContactPage_Call", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Any questions.
        /// </summary>
        internal static string ContactPage_Questions {
            get {
                return ResourceManager.GetString("ContactPage_Questions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Write: .
        /// </summary>
        internal static string ContactPage_Write {
            get {
                return ResourceManager.GetString("ContactPage_Write", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do I accept regulation of service.
        /// </summary>
        internal static string CreateAccount_Accept1 {
            get {
                return ResourceManager.GetString("CreateAccount_Accept1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do I consent to the processing of personal data.
        /// </summary>
        internal static string CreateAccount_Accept2 {
            get {
                return ResourceManager.GetString("CreateAccount_Accept2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do I accept regulation of service. Confirm also willingness processing of personal data for marketing purposes.
        /// </summary>
        internal static string CreateAccount_Accept3 {
            get {
                return ResourceManager.GetString("CreateAccount_Accept3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do I agree to receive marketing information to my phone number and email adress by electronic means.
        /// </summary>
        internal static string CreateAccount_Accept4 {
            get {
                return ResourceManager.GetString("CreateAccount_Accept4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do I agree to receive marketing information my telephone number and time and place of receipt of vehicle by electronic means.
        /// </summary>
        internal static string CreateAccount_Accept5 {
            get {
                return ResourceManager.GetString("CreateAccount_Accept5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Email.
        /// </summary>
        internal static string CreateAccount_EnterEmail {
            get {
                return ResourceManager.GetString("CreateAccount_EnterEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Password.
        /// </summary>
        internal static string CreateAccount_EnterPassword {
            get {
                return ResourceManager.GetString("CreateAccount_EnterPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Password should have at least 8 characters, include one uppercase letter, one lowercase letter, one number and one special character and not contain the username..
        /// </summary>
        internal static string CreateAccount_EnterPasswordInfo {
            get {
                return ResourceManager.GetString("CreateAccount_EnterPasswordInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Repeat password.
        /// </summary>
        internal static string CreateAccount_EnterSamePassword {
            get {
                return ResourceManager.GetString("CreateAccount_EnterSamePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Register.
        /// </summary>
        internal static string CreateAccount_Register {
            get {
                return ResourceManager.GetString("CreateAccount_Register", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To start scanning qr scan your identifying document by the camera of your phone..
        /// </summary>
        internal static string CreateAccount_RegisterImg {
            get {
                return ResourceManager.GetString("CreateAccount_RegisterImg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To start creating new account you need enter your email.
        /// </summary>
        internal static string CreateAccount_RegisterInfo {
            get {
                return ResourceManager.GetString("CreateAccount_RegisterInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Repeat password.
        /// </summary>
        internal static string CreateAccount_RepeatPassword {
            get {
                return ResourceManager.GetString("CreateAccount_RepeatPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Something wen wrong. Please try again later.
        /// </summary>
        internal static string CreateAccount_SomethingWentWrong {
            get {
                return ResourceManager.GetString("CreateAccount_SomethingWentWrong", resourceCulture);
            }
        }
        
        internal static string CreateAccountPage_Regulations {
            get {
                return ResourceManager.GetString("CreateAccountPage_Regulations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To use your facebook account we need your permission.
        /// </summary>
        internal static string FacebookInfo {
            get {
                return ResourceManager.GetString("FacebookInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Connect.
        /// </summary>
        internal static string FacebookLogin {
            get {
                return ResourceManager.GetString("FacebookLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Facebook tries to access your external storage in which you have selected file is.
        /// </summary>
        internal static string FacebookSelectFile {
            get {
                return ResourceManager.GetString("FacebookSelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do You have attempted to access an external storage from which Facebook app is unable to read..
        /// </summary>
        internal static string FacebookSharedFile {
            get {
                return ResourceManager.GetString("FacebookSharedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do GoScooter.
        /// </summary>
        internal static string MainPage_AppName {
            get {
                return ResourceManager.GetString("MainPage_AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Version.
        /// </summary>
        internal static string MainPage_AppVersion {
            get {
                return ResourceManager.GetString("MainPage_AppVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Current version.
        /// </summary>
        internal static string MainPage_CurrentAppVersion {
            get {
                return ResourceManager.GetString("MainPage_CurrentAppVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do You can pay for ribeking bike, electric bike, electric scooter, car or electric car with an application. You can also check the battery charge and the range of the vehicle and select a battery..
        /// </summary>
        internal static string MainPage_InfoContent {
            get {
                return ResourceManager.GetString("MainPage_InfoContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Error occured, attempts to restore data...
        /// </summary>
        internal static string MainPage_LanguageChangeError {
            get {
                return ResourceManager.GetString("MainPage_LanguageChangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do My Account.
        /// </summary>
        internal static string MainPage_MyAccount {
            get {
                return ResourceManager.GetString("MainPage_MyAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do All rights reserved.
        /// </summary>
        internal static string MainPage_RightsReserved {
            get {
                return ResourceManager.GetString("MainPage_RightsReserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Vehicles.
        /// </summary>
        internal static string MainPage_Vehicles {
            get {
                return ResourceManager.GetString("MainPage_Vehicles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Battery level:.
        /// </summary>
        internal static string MapsOSPage_BatteryLevel {
            get {
                return ResourceManager.GetString("MapsOSPage_BatteryLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Details:.
        /// </summary>
        internal static string MapsOSPage_Details {
            get {
                return ResourceManager.GetString("MapsOSPage_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Discount.
        /// </summary>
        internal static string MapsOSPage_Discount {
            get {
                return ResourceManager.GetString("MapsOSPage_Discount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pay details.
        /// </summary>
        internal static string MapsOSPage_PayDetail {
            get {
                return ResourceManager.GetString("MapsOSPage_PayDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Price.
        /// </summary>
        internal static string MapsOSPage_Price {
            get {
                return ResourceManager.GetString("MapsOSPage_Price", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Range:.
        /// </summary>
        internal static string MapsOSPage_Range {
            get {
                return ResourceManager.GetString("MapsOSPage_Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Registration number:.
        /// </summary>
        internal static string MapsOSPage_RegistrationNumber {
            get {
                return ResourceManager.GetString("MapsOSPage_RegistrationNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Side number:.
        /// </summary>
        internal static string MapsOSPage_SideNumber {
            get {
                return ResourceManager.GetString("MapsOSPage_SideNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Walking details.
        /// </summary>
        internal static string MapsOSPage_WalkingDetails {
            get {
                return ResourceManager.GetString("MapsOSPage_WalkingDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Category rights.
        /// </summary>
        internal static string MyAccount_CategoryRights {
            get {
                return ResourceManager.GetString("MyAccount_CategoryRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do City.
        /// </summary>
        internal static string MyAccount_City {
            get {
                return ResourceManager.GetString("MyAccount_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Document number.
        /// </summary>
        internal static string MyAccount_DocumentNumber {
            get {
                return ResourceManager.GetString("MyAccount_DocumentNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Expiration date.
        /// </summary>
        internal static string MyAccount_ExpirationDate {
            get {
                return ResourceManager.GetString("MyAccount_ExpirationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do First name.
        /// </summary>
        internal static string MyAccount_FirstName {
            get {
                return ResourceManager.GetString("MyAccount_FirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Is it front side of document?.
        /// </summary>
        internal static string MyAccount_GetPicture1 {
            get {
                return ResourceManager.GetString("MyAccount_GetPicture1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Is it backside of document?.
        /// </summary>
        internal static string MyAccount_GetPicture2 {
            get {
                return ResourceManager.GetString("MyAccount_GetPicture2", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do House number.
        /// </summary>
        internal static string MyAccount_HouseNumber {
            get {
                return ResourceManager.GetString("MyAccount_HouseNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Indefinite.
        /// </summary>
        internal static string MyAccount_Indefinite {
            get {
                return ResourceManager.GetString("MyAccount_Indefinite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Last name.
        /// </summary>
        internal static string MyAccount_LastName {
            get {
                return ResourceManager.GetString("MyAccount_LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do My data.
        /// </summary>
        internal static string MyAccount_MyData {
            get {
                return ResourceManager.GetString("MyAccount_MyData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do You have added all photos. You can save it, but id you wanna you can refresh images to be sure that they are clear enough..
        /// </summary>
        internal static string MyAccount_NumberAddedPhotos {
            get {
                return ResourceManager.GetString("MyAccount_NumberAddedPhotos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Phone number.
        /// </summary>
        internal static string MyAccount_PhoneNumber {
            get {
                return ResourceManager.GetString("MyAccount_PhoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Postal code.
        /// </summary>
        internal static string MyAccount_PostalCode {
            get {
                return ResourceManager.GetString("MyAccount_PostalCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Save.
        /// </summary>
        internal static string MyAccount_SaveChanges {
            get {
                return ResourceManager.GetString("MyAccount_SaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Street.
        /// </summary>
        internal static string MyAccount_Street {
            get {
                return ResourceManager.GetString("MyAccount_Street", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Unable to reload frame..
        /// </summary>
        internal static string MyAccount_UnableToTakePhoto {
            get {
                return ResourceManager.GetString("MyAccount_UnableToTakePhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Your consents.
        /// </summary>
        internal static string MyConsentsPage_YourConsents {
            get {
                return ResourceManager.GetString("MyConsentsPage_YourConsents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do You agree to conditions of payments to accept card payments..
        /// </summary>
        internal static string PaymentPage_AcceptUseCard {
            get {
                return ResourceManager.GetString("PaymentPage_AcceptUseCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Add to account.
        /// </summary>
        internal static string PaymentPage_AddToAccount {
            get {
                return ResourceManager.GetString("PaymentPage_AddToAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Are you sure?.
        /// </summary>
        internal static string PaymentPage_AreYouSure {
            get {
                return ResourceManager.GetString("PaymentPage_AreYouSure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Before accept card payments, please agree to their conditions..
        /// </summary>
        internal static string PaymentPage_BeforeAcceptCardPayments {
            get {
                return ResourceManager.GetString("PaymentPage_BeforeAcceptCardPayments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Add payment card.
        /// </summary>
        internal static string PaymentPage_Card {
            get {
                return ResourceManager.GetString("PaymentPage_Card", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Card expiration date.
        /// </summary>
        internal static string PaymentPage_CardExpirationDate {
            get {
                return ResourceManager.GetString("PaymentPage_CardExpirationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Card number.
        /// </summary>
        internal static string PaymentPage_CardNumber {
            get {
                return ResourceManager.GetString("PaymentPage_CardNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Code from batch.
        /// </summary>
        internal static string PaymentPage_Code {
            get {
                return ResourceManager.GetString("PaymentPage_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Code used correctly.
        /// </summary>
        internal static string PaymentPage_CodeUsedCorrectly {
            get {
                return ResourceManager.GetString("PaymentPage_CodeUsedCorrectly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do CVV code.
        /// </summary>
        internal static string PaymentPage_CVVCode {
            get {
                return ResourceManager.GetString("PaymentPage_CVVCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Delete.
        /// </summary>
        internal static string PaymentPage_Delete {
            get {
                return ResourceManager.GetString("PaymentPage_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Enter correct cards data to save it..
        /// </summary>
        internal static string PaymentPage_EnterCorrectDataToSaveCard {
            get {
                return ResourceManager.GetString("PaymentPage_EnterCorrectDataToSaveCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Enter correct value..
        /// </summary>
        internal static string PaymentPage_EnterCorrectValue {
            get {
                return ResourceManager.GetString("PaymentPage_EnterCorrectValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Value greater than 0..
        /// </summary>
        internal static string PaymentPage_GreaterValue {
            get {
                return ResourceManager.GetString("PaymentPage_GreaterValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do After click Accept, you will redirect to the payment system Payu..
        /// </summary>
        internal static string PaymentPage_RedirectToPayu {
            get {
                return ResourceManager.GetString("PaymentPage_RedirectToPayu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Save card's data.
        /// </summary>
        internal static string PaymentPage_SaveCardData {
            get {
                return ResourceManager.GetString("PaymentPage_SaveCardData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Use card instead of wallet.
        /// </summary>
        internal static string PaymentPage_UseCardInsteadOfWallet {
            get {
                return ResourceManager.GetString("PaymentPage_UseCardInsteadOfWallet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Use.
        /// </summary>
        internal static string PaymentPage_UseCode {
            get {
                return ResourceManager.GetString("PaymentPage_UseCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Create account.
        /// </summary>
        internal static string PermisionsPage_CreateAccount {
            get {
                return ResourceManager.GetString("PermisionsPage_CreateAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Email or Password cannot be empty!.
        /// </summary>
        internal static string PermisionsPage_EmptyData {
            get {
                return ResourceManager.GetString("PermisionsPage_EmptyData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Login.
        /// </summary>
        internal static string PermisionsPage_Login {
            get {
                return ResourceManager.GetString("PermisionsPage_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Password.
        /// </summary>
        internal static string PermisionsPage_Password {
            get {
                return ResourceManager.GetString("PermisionsPage_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Recover the password.
        /// </summary>
        internal static string PermisionsPage_RecoverPassword {
            get {
                return ResourceManager.GetString("PermisionsPage_RecoverPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Remember password.
        /// </summary>
        internal static string PermisionsPage_RememberPassword {
            get {
                return ResourceManager.GetString("PermisionsPage_RememberPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do HOW IT WORKS.
        /// </summary>
        internal static string SlideMenu_HowItWork {
            get {
                return ResourceManager.GetString("SlideMenu_HowItWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do LOGIN.
        /// </summary>
        internal static string SlideMenu_Login {
            get {
                return ResourceManager.GetString("SlideMenu_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do LOGOUT.
        /// </summary>
        internal static string SlideMenu_Logout {
            get {
                return ResourceManager.GetString("SlideMenu_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do PRIVACY.
        /// </summary>
        internal static string SlideMenu_Privacy {
            get {
                return ResourceManager.GetString("SlideMenu_Privacy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do REGISTER.
        /// </summary>
        internal static string SlideMenu_Register {
            get {
                return ResourceManager.GetString("SlideMenu_Register", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do REPORT ERROR.
        /// </summary>
        internal static string SlideMenu_ReportError {
            get {
                return ResourceManager.GetString("SlideMenu_ReportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do YOUR CONSENTS.
        /// </summary>
        internal static string SlideMenu_YourConsents {
            get {
                return ResourceManager.GetString("SlideMenu_YourConsents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To use our service we need external storage permission. Please allow us in permission page..
        /// </summary>
        internal static string Utils_Permission {
            get {
                return ResourceManager.GetString("Utils_Permission", resourceCulture);
            }
        }

        internal static string Utils_Permission1
        {
            get {
                return ResourceManager.GetString("Utils_Permission1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To use our service we need internet permission. Please allow us in permission page..
        /// </summary>
        internal static string Utils_Permission2 {
            get {
                return ResourceManager.GetString("Utils_Permission2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To use our service we need location permission from your system. Please allow us in permission page or in system settings..
        /// </summary>
        internal static string Utils_Permission3 {
            get {
                return ResourceManager.GetString("Utils_Permission3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do To use our service we need camera permission. Please allow us in permission page..
        /// </summary>
        internal static string Utils_Permission4 {
            get {
                return ResourceManager.GetString("Utils_Permission4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Go to settings.
        /// </summary>
        internal static string Utils_Settings {
            get {
                return ResourceManager.GetString("Utils_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Available.
        /// </summary>
        internal static string Vachicle1 {
            get {
                return ResourceManager.GetString("Vachicle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do In Use.
        /// </summary>
        internal static string Vachicle2 {
            get {
                return ResourceManager.GetString("Vachicle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Reserved.
        /// </summary>
        internal static string Vachicle3 {
            get {
                return ResourceManager.GetString("Vachicle3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Charging.
        /// </summary>
        internal static string Vachicle4 {
            get {
                return ResourceManager.GetString("Vachicle4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Maintenance.
        /// </summary>
        internal static string Vachicle5 {
            get {
                return ResourceManager.GetString("Vachicle5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Unavailable.
        /// </summary>
        internal static string Vachicle6 {
            get {
                return ResourceManager.GetString("Vachicle6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Unknown.
        /// </summary>
        internal static string VachicleDefault {
            get {
                return ResourceManager.GetString("VachicleDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Cancel.
        /// </summary>
        internal static string VehicleDetails_Cancel {
            get {
                return ResourceManager.GetString("VehicleDetails_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do End.
        /// </summary>
        internal static string VehicleDetails_End {
            get {
                return ResourceManager.GetString("VehicleDetails_End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do km.
        /// </summary>
        internal static string VehicleDetails_Km {
            get {
                return ResourceManager.GetString("VehicleDetails_Km", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Launched.
        /// </summary>
        internal static string VehicleDetails_Launched {
            get {
                return ResourceManager.GetString("VehicleDetails_Launched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Navigate.
        /// </summary>
        internal static string VehicleDetails_Navigate {
            get {
                return ResourceManager.GetString("VehicleDetails_Navigate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Paid parking.
        /// </summary>
        internal static string VehicleDetails_PaidParking {
            get {
                return ResourceManager.GetString("VehicleDetails_PaidParking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Parked.
        /// </summary>
        internal static string VehicleDetails_Parked {
            get {
                return ResourceManager.GetString("VehicleDetails_Parked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Do you have your own helmet?.
        /// </summary>
        internal static string VehicleDetails_PuttingHelmetQuestion {
            get {
                return ResourceManager.GetString("VehicleDetails_PuttingHelmetQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Putting on helmet required..
        /// </summary>
        internal static string VehicleDetails_PuttingHelmetRequired {
            get {
                return ResourceManager.GetString("VehicleDetails_PuttingHelmetRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Range:.
        /// </summary>
        internal static string VehicleDetails_Range {
            get {
                return ResourceManager.GetString("VehicleDetails_Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ready to use.
        /// </summary>
        internal static string VehicleDetails_ReadyToUse {
            get {
                return ResourceManager.GetString("VehicleDetails_ReadyToUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Refresh.
        /// </summary>
        internal static string VehicleDetails_Refresh {
            get {
                return ResourceManager.GetString("VehicleDetails_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Reservation to.
        /// </summary>
        internal static string VehicleDetails_ReservationTo {
            get {
                return ResourceManager.GetString("VehicleDetails_ReservationTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Reserved.
        /// </summary>
        internal static string VehicleDetails_Reserved {
            get {
                return ResourceManager.GetString("VehicleDetails_Reserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Run.
        /// </summary>
        internal static string VehicleDetails_Run {
            get {
                return ResourceManager.GetString("VehicleDetails_Run", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Side number.
        /// </summary>
        internal static string VehicleDetails_SideNumber {
            get {
                return ResourceManager.GetString("VehicleDetails_SideNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do State:.
        /// </summary>
        internal static string VehicleDetails_State {
            get {
                return ResourceManager.GetString("VehicleDetails_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Vehicle register.
        /// </summary>
        internal static string VehicleDetails_VehicleRegister {
            get {
                return ResourceManager.GetString("VehicleDetails_VehicleRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Your rental.
        /// </summary>
        internal static string VehicleDetails_YourRental {
            get {
                return ResourceManager.GetString("VehicleDetails_YourRental", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do END RENT.
        /// </summary>
        internal static string VehiclePageListButton_End {
            get {
                return ResourceManager.GetString("VehiclePageListButton_End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do REGISTRATION NUMBER.
        /// </summary>
        internal static string VehiclePageListButton_RegistrationNumber {
            get {
                return ResourceManager.GetString("VehiclePageListButton_RegistrationNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do START RENT.
        /// </summary>
        internal static string VehiclePageListButton_Start {
            get {
                return ResourceManager.GetString("VehiclePageListButton_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do NUMBER.
        /// </summary>
        internal static string VehiclePageListButton_VehicleNumber {
            get {
                return ResourceManager.GetString("VehiclePageListButton_VehicleNumber", resourceCulture);
            }
        }
    }
}
