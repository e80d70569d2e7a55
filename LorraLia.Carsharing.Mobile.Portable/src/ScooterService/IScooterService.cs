namespace LorraLia.Carsharing.Mobile.Portable.ScooterService {
    using System;
    using Scooter.Repo.ScooterServices;
    using Scooter.Repo.ScooterServices.Common;
    using Scooter.Repo.ScooterServices.GetAllReservationDevices;
    using Scooter.Repo.ScooterServices.Parking;
    using Scooter.Repo.ScooterServices.Reservation;
    using Scooter.Repo.ScooterServices.StartUsing;
    using Scooter.Repo.ScooterServices.StopUsing;
    using Scooter.Repo.ScooterServices.UnReservation;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ScooterService.IScooterService")]
    public interface IScooterService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/GetAllFreeDevicesNaviparking", ReplyAction="http://tempuri.org/IScooterService/GetAllFreeDevicesNaviparkingResponse")]
        System.IAsyncResult BeginGetAllFreeDevicesNaviparking(GetAllFreeDevicesRequest parameters, System.AsyncCallback callback, object asyncState);
        
        GetAllFreeDevicesResponse EndGetAllFreeDevicesNaviparking(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/GetAllFreeDevices", ReplyAction="http://tempuri.org/IScooterService/GetAllFreeDevicesResponse")]
        System.IAsyncResult BeginGetAllFreeDevices(GetAllFreeDevicesRequest parameters, System.AsyncCallback callback, object asyncState);
        
        GetAllFreeDevicesResponse EndGetAllFreeDevices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/Reservation", ReplyAction="http://tempuri.org/IScooterService/ReservationResponse")]
        System.IAsyncResult BeginReservation(ReservationRequest parameters, System.AsyncCallback callback, object asyncState);
        
        ReservationResponse EndReservation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/UnReservation", ReplyAction="http://tempuri.org/IScooterService/UnReservationResponse")]
        System.IAsyncResult BeginUnReservation(UnReservationRequest parameters, System.AsyncCallback callback, object asyncState);
        
        ErrorInfo EndUnReservation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/GetAllReservationDevices", ReplyAction="http://tempuri.org/IScooterService/GetAllReservationDevicesResponse")]
        System.IAsyncResult BeginGetAllReservationDevices(GetAllReservationDevicesRequest parameters, System.AsyncCallback callback, object asyncState);
        
        GetAllReservationDevicesResponse EndGetAllReservationDevices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/TestLogin", ReplyAction="http://tempuri.org/IScooterService/TestLoginResponse")]
        System.IAsyncResult BeginTestLogin(IdentityToken parameters, System.AsyncCallback callback, object asyncState);
        
        ErrorInfo EndTestLogin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/GetMyAccount", ReplyAction="http://tempuri.org/IScooterService/GetMyAccountResponse")]
        System.IAsyncResult BeginGetMyAccount(IdentityToken request, System.AsyncCallback callback, object asyncState);
        
        MyAccount EndGetMyAccount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/StartUsing", ReplyAction="http://tempuri.org/IScooterService/StartUsingResponse")]
        System.IAsyncResult BeginStartUsing(StartUsingRequest request, System.AsyncCallback callback, object asyncState);
        
        StartUsingResponse EndStartUsing(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/StopUsing", ReplyAction="http://tempuri.org/IScooterService/StopUsingResponse")]
        System.IAsyncResult BeginStopUsing(StopUsingRequest request, System.AsyncCallback callback, object asyncState);
        
        StopUsingResponse EndStopUsing(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IScooterService/Parking", ReplyAction="http://tempuri.org/IScooterService/ParkingResponse")]
        System.IAsyncResult BeginParking(ParkingRequest request, System.AsyncCallback callback, object asyncState);
        
        ParkingResponse EndParking(System.IAsyncResult result);
    }
    
}
