// Stand-in for the operator's API: its state, in memory, loaded from the seed data file at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace ScooterServer
{
    /// <summary>Everything the server knows; public fields so that a test can look at it.</summary>
    public class ServerState
    {
        public string SecretHash;
        public decimal MinimumPayment;
        public int ReservationMinutes;
        public List<Account> Staff = new List<Account>();
        public List<User> Users = new List<User>();
        public List<Area> Areas = new List<Area>();
        public List<Vehicle> Vehicles = new List<Vehicle>();
        public List<Place> Places = new List<Place>();
        public List<ServicePoint> ServicePoints = new List<ServicePoint>();
        public List<PromotionCode> PromotionCodes = new List<PromotionCode>();
        public List<Package> Packages = new List<Package>();
        public List<TourDto> Tours = new List<TourDto>();
        public List<Ride> Rides = new List<Ride>();
        public List<Note> Notes = new List<Note>();
        public List<Payment> Payments = new List<Payment>();

        public static ServerState Load(string file)
        {
            var s = JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(file));
            if (string.IsNullOrEmpty(s?.SecretHash)) throw new InvalidDataException(file + ": no SecretHash.");
            foreach (var a in s.Staff.Concat(s.Users))
            {
                a.PassMd5 = a.PassMd5 ?? Md5(a.Password);
                a.Password = null;
            }
            return s;
        }

        /// <summary>Lowercase hex, as the phone's ILogin.GetMd5 sends it.</summary>
        public static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")).Select(b => b.ToString("x2")));
        }
    }

    public class Account
    {
        public int Id;
        public string Login;
        public string Password;
        public string PassMd5;
    }

    public class User : Account
    {
        public decimal Balance;
        public string Culture;
        public bool AllowPrivate, AllowMarketing, AllowRemoteLaw;
        public bool Verified;
        public int Discount;
        public MyAccountDataDto Data = new MyAccountDataDto();
        public string CardNumber;
        public bool CardInUse, CardInVerification;
        public List<string> UsedCodes = new List<string>();
    }

    public class Vehicle
    {
        public int Id, DeviceTypeId, Battery;
        public string Name, DeviceNumber, RegisterNumber, Image;
        public decimal PricePerMinute, Range, Lat, Lon;
        public bool Service, Parking, LightOn;
        public int? ReservedBy, RiderId;
        public DateTime? ReservationTo;
    }

    public class Ride
    {
        public int UserId;
        public UserHistoryDto Entry;
    }

    public class Place
    {
        public int Id, AveragePopularity, FreeParkingMinutes;
        public string Name, ShortDescription, LongDescription, Telephone, Adress, Image;
        public decimal Lat, Lon;
    }

    public class ServicePoint
    {
        public int Id;
        public string WorkingTime, Adress, Email, Phone1, Phone2;
        public decimal Lat, Lon;
    }

    public class PromotionCode
    {
        public string Code;
        public decimal Credit;
        public int Discount;
    }

    public class Package
    {
        public int Id, Minutes;
        public string Name;
        public decimal Price;
        public int? DeviceTypeId;
    }

    public class Note
    {
        public int UserId, VehicleId;
        public string Description, Picture;
    }

    public class Payment
    {
        public string Id, Kind;
        public int UserId;
        public decimal Amount;
    }
}
