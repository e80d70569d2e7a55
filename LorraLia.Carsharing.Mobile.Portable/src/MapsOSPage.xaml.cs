/*
 * Shows a map page of shared vehicles: on appearing it asks for location permission, then rebuilds
 * the map from an OpenStreetMap tile layer, a layer of service-area polygons, a layer of vehicle
 * icons and a layer marking the user. Area and vehicle data come from ScooterClient, and the user
 * position is kept in Consts.LastKnowPosition, which CreateActualLocalisation and
 * SetDocActualPosition write and the device fetch reads. Tapping a vehicle icon fills and opens a
 * detail panel through ShowPopup, whose confirm button navigates on with the chosen device id.
 * Picker changes rebuild the whole map; geolocator updates rebuild only the user layer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using LorraLia.Carsharing.Mobile.Portable.Model;
using LorraLia.Carsharing.Mobile.Portable.Properties;
using LorraLia.Carsharing.Mobile.Portable.Resources;
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.Styles;
using Mapsui.Utilities;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared;
using Scooter.Repo.Shared.ScooterServices;
using Scooter.Repo.Shared.ScooterServices.Areas;
using Scooter.Repo.Shared.ScooterServices.Common;
using Scooter.Repo.Shared.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brush = Mapsui.Styles.Brush;
using Color = Mapsui.Styles.Color;
using CommonFunction = Scooter.Repo.Shared.CommonFunction;
using Font = Xamarin.Forms.Font;
using Point = Mapsui.Geometries.Point;

namespace LorraLia.Carsharing.Mobile.Portable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapsOSPage : ContentPage
    {
        private ScooterClient client;

        /// <summary>
        /// Discount returned with the free-device list, shown as a percentage; 0 when the fetch
        /// returns null.
        /// </summary>
        private int discount;
        /// <summary>
        /// Created once in the constructor and reused by every GenerateMap call, which clears and
        /// refills its layers.
        /// </summary>
        private MapsUIView mapControl;
        /// <summary>
        /// Vehicle type filter used by GenerateMap; 0 or less means no filter, and any positive
        /// value keeps only devices with that DeviceTypeId.
        /// </summary>
        private int SelectedDeviceTypeId = 0;
        /// <summary>
        /// Written by ShowPopup and read by OnClickYes, so the confirm button always acts on the
        /// last device whose panel was opened.
        /// </summary>
        private int SelectedDeviceId = 0;
        /// <summary>
        /// Guards the map Info subscription so that repeated GenerateMap calls do not attach the
        /// tap handler more than once.
        /// </summary>
        private bool EventAdded = false;
        /// <summary>
        /// Free, reserved and in-use devices from the last GenerateMap; the tap handler looks up
        /// tapped icons here by Id.
        /// </summary>
        private List<DeviceDto> allDevices;
        public ObservableCollection<Plugin.Geolocator.Abstractions.Position> Positions { get; } =
            new ObservableCollection<Plugin.Geolocator.Abstractions.Position>();

        /// <summary>
        /// Feature of the user-position layer, taken from the last CreateActualLocalisation.
        /// </summary>
        private Mapsui.Providers.IFeature centralFeature;
        /// <summary>
        /// The single user-position layer; CreateActualLocalisation removes the previous one before
        /// adding a new one.
        /// </summary>
        private ILayer centralLayer;
        private Plugin.Permissions.Abstractions.PermissionStatus locationStatus = Plugin.Permissions.Abstractions.PermissionStatus.Unknown;

        /// <summary>
        /// True once centralLayer has been added, so later calls know there is an old layer to
        /// remove.
        /// </summary>
        private bool layerExist = false;
        public MapsOSPage()
        {
            InitializeComponent();
            // The loading overlay stays up until GenerateMap finishes its first build.
            SetLoading(true);
            client = new ScooterClient();
            mapControl = new MapsUIView();
            locationStatus = Plugin.Permissions.Abstractions.PermissionStatus.Unknown;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The permission is checked on every appearance, and the result decides in GenerateMap
            // and CreateActualLocalisation whether the geolocator is used.
            locationStatus = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.LocationWhenInUse);

            if (locationStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                // Requests the permission only when it is not already granted; the result
                // dictionary is keyed by permission, so the status is read back under the same
                // key.
                var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.LocationWhenInUse);
                locationStatus = results[Plugin.Permissions.Abstractions.Permission.LocationWhenInUse];
            }

            // Not awaited, since GenerateMap is async void; OnAppearing returns while the map is
            // still being built.
            GenerateMap();
        }

        private async void GenerateMap()
        {
            try
            {
                SetLoading(true);

                // Both collections are emptied so a rebuild after a picker change does not stack a
                // second copy of each layer.
                mapControl.NativeMap.Layers.Clear();
                mapControl.NativeMap.InfoLayers.Clear();

                // The tile layer is added first so that areas, vehicles and the user marker draw
                // above it.
                mapControl.NativeMap.Layers.Add(OpenStreetMap.CreateTileLayer());

                var position = GetLastKnownPosition();
                mapControl.NativeMap.NavigateTo(position);

                // Areas are optional: a null response simply leaves the map without polygons.
                var result = await client.GetAreas();
                if (result != null)
                {
                    ILayer layer = GenerateMapLayer(result);
                    mapControl.NativeMap.Layers.Add(layer);
                }
                CreateActualLocalisation();


                // Consts.LastKnowPosition stores longitude in X and latitude in Y, so Y is passed
                // as the latitude and X as the longitude; an anonymous caller is sent as "Anonim".
                var devices = await client.GetAllFreeDevices(App.IdentityToken == null ? "Anonim" : App.IdentityToken.Email,
                    Device.RuntimePlatform, (decimal)Consts.LastKnowPosition.Y, (decimal)Consts.LastKnowPosition.X);

                discount = devices?.Discount ?? 0;
                DiscountValue.Text = $"{discount}%";

                List<DeviceDto> reservedDevices = new List<DeviceDto>();
                List<DeviceDto> usedDevices = new List<DeviceDto>();

                if (SelectedDeviceTypeId > 0 && devices != null)
                {
                    // Filtering happens before the account's own devices are added, so a reserved
                    // or used vehicle stays visible whatever type is selected.
                    devices.Devices = devices.Devices.Where(d => d.DeviceTypeId == SelectedDeviceTypeId).ToList();
                }

                if (App.MyAccount != null)
                {
                    if (App.MyAccount.ReservationDevice != null)
                    {
                        reservedDevices.Add(App.MyAccount.ReservationDevice);
                    }

                    if (App.MyAccount.UsingDevice != null)
                    {
                        usedDevices.Add(App.MyAccount.UsingDevice);
                    }
                }

                if (devices != null)
                {
                    // The same layer goes into InfoLayers so taps on its icons raise the map Info
                    // event.
                    ILayer layer = GenerateIconLayer(devices.Devices, reservedDevices, usedDevices);
                    mapControl.NativeMap.Layers.Add(layer);
                    mapControl.NativeMap.InfoLayers.Add(layer);

                    // allDevices is the response's own list, so AddRange also extends
                    // devices.Devices; the layer was already built from the unextended list, so
                    // nothing is drawn twice.
                    allDevices = devices.Devices;
                    allDevices.AddRange(reservedDevices);
                    allDevices.AddRange(usedDevices);

                    if (!EventAdded)
                    {
                        // The handler reads the allDevices field at tap time, so after a rebuild
                        // it sees the newest list even though it was attached once.
                        this.mapControl.NativeMap.Info += (sender, args) =>
                        {
                            // Features carry a "Type" attribute; only "Device" features open the
                            // panel, so taps on the user marker or on areas only refresh the
                            // position layer.
                            var typeFeature = args?.Feature?["Type"]?.ToString();
                            var deviceTypeTranslated = args?.Feature?["DeviceTypeTranslated"]?.ToString();

                            if (typeFeature == "Device")
                            {
                                var id = args?.Feature?["Id"]?.ToString();
                                // Ids are compared as strings because the feature attribute is
                                // read back through ToString; every Device feature's Id comes from
                                // the same three lists that make up allDevices.
                                var device = allDevices.First(a => a.Id.ToString() == id);
                                ShowPopup(device, deviceTypeTranslated);

                                // Device coordinates are lon/lat and must be projected to
                                // spherical Mercator before the map can centre on them.
                                var devicePosition = Mapsui.Projection.SphericalMercator.FromLonLat(Convert.ToDouble(device.Position.Lon),
                                    Convert.ToDouble(device.Position.Lat));
                                mapControl.NativeMap.NavigateTo(devicePosition);
                            }
                            CreateActualLocalisation();
                        };
                        EventAdded = true;
                    }

                }

                CreateActualLocalisation();
                mapControl.NativeMap.NavigateTo(GetLastKnownPosition());
                // Sets the zoom by taking the resolution at index Configuration.MapResolutionZoom
                // from the map's resolution list.
                mapControl.NativeMap.NavigateTo(mapControl.NativeMap.Resolutions[Configuration.MapResolutionZoom]);
                ContentGrid.Children.Add(mapControl);

                // Starts position tracking only with permission and only if the geolocator is not
                // already listening, so the PositionChanged handler is not added twice.
                if (locationStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted &&
                    !Plugin.Geolocator.CrossGeolocator.Current.IsListening)
                {
                    // Asks for about 50 m accuracy, then for updates no more often than every 5
                    // seconds and only after 20 m of movement, with no heading.
                    Plugin.Geolocator.CrossGeolocator.Current.DesiredAccuracy = 50;
                    await Plugin.Geolocator.CrossGeolocator.Current.StartListeningAsync(TimeSpan.FromSeconds(5), 20, false);
                    Plugin.Geolocator.CrossGeolocator.Current.PositionChanged += Current_PositionChanged;
                }


            }
            catch (Exception ex)
            {
                // The loading overlay is hidden before the alert so the user can dismiss it; the
                // call after the catch hides it on the success path too.
                SetLoading(false);
                await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
            }
            SetLoading(false);
        }

        /// <summary>
        /// Always asks with the same fallback coordinates, which match the Position fallback used
        /// by CreateActualLocalisation.
        /// </summary>
        private Point GetLastKnownPosition()
        {
            return CommonFunction.MapsOS.GetLastKnownPosition(51.097124, 17.037139);
        }
        /// <summary>
        /// Refreshes the user marker: reads the last known location, stores it in Consts and
        /// replaces the user layer with one feature at GetLastKnownPosition. Async void and wrapped
        /// in a catch-all, so callers neither wait for it nor see its errors.
        /// </summary>
        private async void CreateActualLocalisation()
        {
            try
            {

                Plugin.Geolocator.Abstractions.Position point = null;

                try
                {
                    // Without permission the geolocator is skipped and the fallback position below
                    // is used.
                    if (locationStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        point = await Plugin.Geolocator.CrossGeolocator.Current.GetLastKnownLocationAsync();
                    }

                    if (point == null)
                    {
                        // Geolocator Position takes latitude first, then longitude.
                        point = new Plugin.Geolocator.Abstractions.Position(51.097124, 17.037139);
                    }
                }
                catch (Exception ex)
                {
                    SetLoading(false);
                    await DisplayAlert(AppResources.Common_Error, ex.Message, AppResources.Common_Ok);
                }

                // Point is built as (longitude, latitude), so X is longitude and Y latitude,
                // matching the device fetch.
                Consts.IsKnowPosition = true;
                Consts.LastKnowPosition = new Point(point.Longitude, point.Latitude);
                Point position = GetLastKnownPosition();

                Features activeFeature = GetIconActualPositionFeatures(position);
                // Removing the old layer from both collections keeps exactly one user marker and
                // one user entry in InfoLayers.
                if (layerExist)
                {
                    mapControl.NativeMap.Layers.Remove(centralLayer);
                    mapControl.NativeMap.InfoLayers.Remove(centralLayer);
                }

                centralLayer = GeneratePositionLayer(activeFeature);
                mapControl.NativeMap.Layers.Add(centralLayer);
                mapControl.NativeMap.InfoLayers.Add(centralLayer);

                layerExist = true;
                if (position == null) position = Configuration.DefaultPoint;
                centralFeature = activeFeature[0];
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Estimates walking minutes from the user to a device: the projected distance divided by
        /// 1000, times 1.42, at 5 per hour. Example: a distance of 2000 gives 2 × 1.42 = 2.84, and
        /// 2.84 / 5 × 60 = 34.08, returned as 34. Any exception returns 0.
        /// </summary>
        public int GetMinutesByWalk(DeviceDto device)
        {

            try
            {
                var position = GetLastKnownPosition();

                double distance =
                    (Mapsui.Projection.SphericalMercator
                         .FromLonLat(Convert.ToDouble(device.Position.Lon), Convert.ToDouble(device.Position.Lat))
                         .Distance(position) / 1000) * 1.42;
                double speedByKm = 5;
                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even
                // number, rather than truncating.
                return Convert.ToInt32((distance / speedByKm) * 60);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Fills the vehicle panel for the tapped device and makes it visible; labels are set from
        /// resources on every call.
        /// </summary>
        private void ShowPopup(DeviceDto device, string deviceTypeTranslated)
        {
            const int above50percent = 45;
            const int above25percent = 30;
            const int above12percent = 15;

            // Stored for OnClickYes, which opens details for this id.
            SelectedDeviceId = device.Id;

            RangeValue.Text = $"{device.Range.ToString("N0")} km";

            LabelRange.Text = AppResources.MapsOSPage_Range;
            LabelRegistrationNumber.Text = AppResources.MapsOSPage_RegistrationNumber;
            LabelSideNumber.Text = AppResources.MapsOSPage_SideNumber;
            LabelDiscount.Text = AppResources.MapsOSPage_Discount;
            LabelPrice.Text = AppResources.MapsOSPage_Price;

            LabelBatteryLevel.Text = AppResources.MapsOSPage_BatteryLevel;

            LabelCancel.Text = AppResources.Common_Cancel;

            // A null type or any type other than the White logo value falls back to the default
            // logo image.
            if (device.DeviceTypeId == null)
            {
                ImageScooterLogo.Source = "ScooterLogo.png";
            }
            else
            {
                switch (device.DeviceTypeId)
                {
                    case (int)Tools.Enums.DeviceTypeLogo.White:
                        ImageScooterLogo.Source = "ScooterLogo2.png";
                        break;
                    default:
                        ImageScooterLogo.Source = "ScooterLogo.png";
                        break;
                }
            }

            // All eight icons are hidden first, so each branch below only has to show its four.
            PowerIcon1.IsVisible = false;
            PowerIcon2.IsVisible = false;
            PowerIcon3.IsVisible = false;
            PowerIcon4.IsVisible = false;
            PowerIcon1g.IsVisible = false;
            PowerIcon2g.IsVisible = false;
            PowerIcon3g.IsVisible = false;
            PowerIcon4g.IsVisible = false;


            // Four-step range gauge: each filled icon is replaced by its "g" variant from the top
            // down as Range drops. Example: Range 20 is not above 45 or 30 but is above 15, so
            // icons 1 and 2 show filled and 3 and 4 show their "g" form; Range 0 or less shows all
            // four "g" icons.
            if (device?.Range > above50percent)
            {
                PowerIcon1.IsVisible = true;
                PowerIcon2.IsVisible = true;
                PowerIcon3.IsVisible = true;
                PowerIcon4.IsVisible = true;

            }
            else if (device?.Range > above25percent)
            {
                PowerIcon1.IsVisible = true;
                PowerIcon2.IsVisible = true;
                PowerIcon3.IsVisible = true;
                PowerIcon4g.IsVisible = true;

            }
            else if (device?.Range > above12percent)
            {
                PowerIcon1.IsVisible = true;
                PowerIcon2.IsVisible = true;
                PowerIcon3g.IsVisible = true;
                PowerIcon4g.IsVisible = true;

            }
            else if (device?.Range > 0)
            {
                PowerIcon1.IsVisible = true;
                PowerIcon2g.IsVisible = true;
                PowerIcon3g.IsVisible = true;
                PowerIcon4g.IsVisible = true;
            }
            else
            {
                PowerIcon1g.IsVisible = true;
                PowerIcon2g.IsVisible = true;
                PowerIcon3g.IsVisible = true;
                PowerIcon4g.IsVisible = true;

            }

            var reservedDeviceId = 0;

            // A reservation takes precedence over a vehicle in use when choosing the account's own
            // device id.
            if (App.MyAccount != null)
            {
                if (App.MyAccount.ReservationDevice != null || App.MyAccount.UsingDevice != null)
                {
                    reservedDeviceId = App.MyAccount.ReservationDevice != null
                        ? App.MyAccount.ReservationDevice.Id
                        : App.MyAccount.UsingDevice.Id;
                }
            }

            PriceValue.Text = $"{device.PricePerMinute.ToString("N2")} {AppResources.MapsOSPage_PayDetail}";
            // The button reads Details for the account's own reserved or used device and Book now
            // for any other.
            GoToVehicleDetails.Text = device.Id == reservedDeviceId ? AppResources.MapsOSPage_Details : AppResources.Common_BookNow;

            RegistrationNumberValue.Text = device.RegisterNumber ?? "";
            SideNumberValue.Text = device.DeviceNumber ?? "";
            VehicleInfoWindow.IsVisible = true;
        }

        private async void OnBackToMainMenu(object sender, EventArgs e)
        {
            SetLoading(true);
            // The overlay is raised before popping so the page cannot be touched while navigation
            // runs.
            await Navigation.PopToRootAsync();
            SetLoading(false);
        }
        private async void OnClickYes(object sender, EventArgs e)
        {
            SetLoading(true);

            VehicleInfoWindow.IsVisible = false;

            // A logged-in user goes straight to vehicle details; otherwise PermisionsPage gets the
            // target page name and device id to continue there.
            if (App.IdentityToken != null)
            {
                await Navigation.PushAsync(new VehicleDetails(SelectedDeviceId));
            }

            else
            {
                await Navigation.PushAsync(new PermisionsPage("VehicleDetails", SelectedDeviceId));
            }
            SetLoading(false);
        }

        private void OnClickNo(object sender, EventArgs e)
        {
            VehicleInfoWindow.IsVisible = false;
        }

        /// <summary>
        /// Wraps every vehicle feature in one layer named "Icon"; Style is null so only the styles
        /// stored on each feature draw.
        /// </summary>
        private ILayer GenerateIconLayer(List<DeviceDto> freeDevices, List<DeviceDto> reservedDevices,
            List<DeviceDto> usedDevices)
        {
            string name = "Icon";
            Layer layer = new Layer(name)
            {
                DataSource = new MemoryProvider(GetIconFeatures(freeDevices, reservedDevices, usedDevices)),
                Name = name,

                Style = null,
            };

            return layer;
        }

        /// <summary>
        /// Builds the user-position layer; like the icon layer it has no layer style and relies on
        /// per-feature styles.
        /// </summary>
        private ILayer GeneratePositionLayer(Features feature)
        {
            string name = "User";
            MemoryLayer layer = new MemoryLayer()
            {
                DataSource = new MemoryProvider(feature),
                Name = name,

                Style = null,
            };

            return layer;
        }

        /// <summary>
        /// Area polygons carry their own colours; the layer style is a fully transparent fill
        /// (alpha 0).
        /// </summary>
        private ILayer GenerateMapLayer(GetAreasResponse areas)
        {
            string name = "Areas";
            Layer layer = new Layer(name)
            {
                DataSource = new MemoryProvider(GetMapFeatures(areas)),
                Name = name,

                Style = new SymbolStyle()
                {
                    Fill = new Brush(new Color(0, 0, 0, 0))
                }
            };

            return layer;
        }

        /// <summary>
        /// Turns a "#RRGGBB" string and a 0 to 1 transparency into a colour. Example: "#FF8000"
        /// with 0.5 gives alpha round(127.5) = 128 (midpoint away from zero), red 255, green 128,
        /// blue 0. Fewer than seven characters throws ArgumentOutOfRangeException and non-hex
        /// digits throw FormatException.
        /// </summary>
        private Color HtmlConvertToColor(string rgb, decimal transparency)
        {
            // Drops the first character, expected to be "#".
            rgb = rgb.Substring(1);

            var alpha = (int)Math.Round(255 * transparency, MidpointRounding.AwayFromZero);

            var red = int.Parse(rgb.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            var green = int.Parse(rgb.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            var blue = int.Parse(rgb.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// The background transparency is used twice: as the fill's alpha and as the whole symbol's
        /// Opacity, so 0.5 gives a fill alpha of 128 drawn at half opacity again.
        /// </summary>
        private SymbolStyle GetMapAreaStyle(string BackGroundColorHtml, decimal BackGroundTransparent,
            string BorderColorHtml, decimal BorderTransparent, double BorderWidth = 1)
        {
            Brush backGround = new Brush(HtmlConvertToColor(BackGroundColorHtml, BackGroundTransparent));
            Pen border = new Pen(HtmlConvertToColor(BorderColorHtml, BorderTransparent), BorderWidth);

            SymbolStyle symbol = new SymbolStyle()
            {
                Fill = backGround,
                Outline = border,
                Opacity = (double)BackGroundTransparent,
                SymbolScale = Configuration.SymbolScale
            };
            return symbol;

        }

        /// <summary>
        /// Builds a closed polygon from an area's lon/lat points projected to spherical Mercator,
        /// styled with the area's colours and tagged "Area".
        /// </summary>
        private Feature GetMapAreaFeature(Area area)
        {
            // Capacity is one more than the point count because the ring is closed by repeating
            // the first point.
            var lstPoints = new List<Point>(area.Points.Count + 1);

            foreach (var point in area.Points)
            {
                var pnt = Mapsui.Projection.SphericalMercator.FromLonLat(Convert.ToDouble(point.Lon), Convert.ToDouble(point.Lat));
                lstPoints.Add(pnt);
            }
            // Repeating the first point closes the ring; GetMapFeatures only calls this for areas
            // with at least one point, so First has a value.
            lstPoints.Add(Mapsui.Projection.SphericalMercator.FromLonLat(Convert.ToDouble(area.Points.First().Lon), Convert.ToDouble(area.Points.First().Lat)));
            var feature = new Feature { Geometry = new Mapsui.Geometries.Polygon(new LinearRing(lstPoints)), ["Label"] = area.Name, ["Type"] = "Area" };
            feature.Styles.Add(GetMapAreaStyle(area.BackGroundColorHtml, area.BackGroundTransparent, area.BorderColorHtml, area.BorderTransparent));
            return feature;
        }


        /// <summary>
        /// Builds a one-feature collection for the user marker, drawn at scale 0.4 and shifted 16
        /// units vertically.
        /// </summary>
        private Features GetIconActualPositionFeatures(Point position)
        {
            var features = new Features();

            var iconStyle = CreateBitmapStyle(Properties.Resources.ActualPosition, scale: 0.4, offset: 16);

            // A null position is placed at the projection origin (0, 0) rather than failing.
            if (position == null) position = new Mapsui.Geometries.Point(0, 0);

            var feature = new Feature
            {
                Geometry = position,
                ["Label"] = "Actual position",
                ["Type"] = "User"

            };

            feature.Styles.Add(iconStyle);
            features.Add(feature);

            return features;
        }

        /// <summary>
        /// Makes one feature per device with the attributes the tap handler reads (Type, Id,
        /// DeviceTypeTranslated). Free devices are styled by type, while reserved and in-use
        /// devices always get their fixed reservation and using icons.
        /// </summary>
        private Features GetIconFeatures(List<DeviceDto> freeDevices, List<DeviceDto> reservedDevices,
            List<DeviceDto> usedDevices)
        {

            var features = new Features();

            // A new style dictionary, with ten bitmaps decoded and registered, is built on each
            // call.
            var iconStyles = CreateDiverseStyles();
            foreach (var dvc in freeDevices)
            {
                var position = Mapsui.Projection.SphericalMercator.FromLonLat(Convert.ToDouble(dvc.Position.Lon), Convert.ToDouble(dvc.Position.Lat));

                IStyle iconStyle;
                string deviceTypeTranslated;
                // Matches on the type as text, so a null DeviceTypeId becomes "" and, like any
                // type outside 1 to 7, takes the default icon and name.
                switch (dvc.DeviceTypeId.ToString())
                {
                    case "1":
                        iconStyle = iconStyles[DiverseStylesEnum.Vachicle1ImageBase64];
                        deviceTypeTranslated = AppResources.Vachicle1;
                        break;
                    case "2":
                        iconStyle = iconStyles[DiverseStylesEnum.Vachicle2ImageBase64];
                        deviceTypeTranslated = AppResources.Vachicle2;
                        break;
                    case "3":
                        iconStyle = iconStyles[DiverseStylesEnum.Vachicle3ImageBase64];
                        deviceTypeTranslated = AppResources.Vachicle3;
                        break;
                    case "4":
                        iconStyle = iconStyles[DiverseStylesEnum.Vachicle4ImageBase64];
                        deviceTypeTranslated = AppResources.Vachicle4;
                        break;
                    case "5":
                        iconStyle = iconStyles[DiverseStylesEnum.Vachicle5ImageBase64];
                        deviceTypeTranslated = AppResources.Vachicle5;
                        break;
                    case "6":
                        iconStyle = iconStyles[DiverseStylesEnum.Vachicle6ImageBase64];
                        deviceTypeTranslated = AppResources.Vachicle6;
                        break;
                    case "7":
                        iconStyle = iconStyles[DiverseStylesEnum.VehicleFree];
                        deviceTypeTranslated = AppResources.Vachicle6;
                        break;
                    default:
                        iconStyle = iconStyles[DiverseStylesEnum.ImageBase64];
                        deviceTypeTranslated = AppResources.VachicleDefault;
                        break;
                }

                var feature = new Feature
                {
                    Geometry = position,
                    ["Label"] = dvc.Name,
                    ["Type"] = "Device",
                    ["DeviceType"] = dvc.DeviceTypeId,
                    ["DeviceTypeTranslated"] = deviceTypeTranslated,
                    ["Id"] = dvc.Id
                };

                feature.Styles.Add(iconStyle);
                features.Add(feature);
            }

            foreach (var dvc in reservedDevices)
            {
                var position = Mapsui.Projection.SphericalMercator.FromLonLat(Convert.ToDouble(dvc.Position.Lon), Convert.ToDouble(dvc.Position.Lat));

                IStyle iconStyle = iconStyles[DiverseStylesEnum.VehicleReservation];
                string deviceTypeTranslated = AppResources.Vachicle6;

                var feature = new Feature
                {
                    Geometry = position,
                    ["Label"] = dvc.Name,
                    ["Type"] = "Device",
                    ["DeviceType"] = dvc.DeviceTypeId,
                    ["DeviceTypeTranslated"] = deviceTypeTranslated,
                    ["Id"] = dvc.Id
                };

                feature.Styles.Add(iconStyle);
                features.Add(feature);
            }

            foreach (var dvc in usedDevices)
            {
                var position = Mapsui.Projection.SphericalMercator.FromLonLat(Convert.ToDouble(dvc.Position.Lon), Convert.ToDouble(dvc.Position.Lat));

                IStyle iconStyle = iconStyles[DiverseStylesEnum.VehicleUsing];
                string deviceTypeTranslated = AppResources.Vachicle6;

                var feature = new Feature
                {
                    Geometry = position,
                    ["Label"] = dvc.Name,
                    ["Type"] = "Device",
                    ["DeviceType"] = dvc.DeviceTypeId,
                    ["DeviceTypeTranslated"] = deviceTypeTranslated,
                    ["Id"] = dvc.Id
                };

                feature.Styles.Add(iconStyle);
                features.Add(feature);
            }

            return features;
        }


        /// <summary>
        /// Areas whose point list is empty are skipped, since a polygon needs a first point to
        /// close its ring.
        /// </summary>
        private Features GetMapFeatures(GetAreasResponse areas)
        {
            var features = new Features();
            foreach (var area in areas.Areas)
            {
                if (area.Points.Any())
                {
                    features.Add(GetMapAreaFeature(area));
                }
            }
            return features;
        }

        /// <summary>
        /// Keys for the icon styles made by CreateDiverseStyles; values 1 to 7 line up with the
        /// type cases in GetIconFeatures.
        /// </summary>
        public enum DiverseStylesEnum
        {
            Vachicle1ImageBase64 = 1,
            Vachicle2ImageBase64 = 2,
            Vachicle3ImageBase64 = 3,
            Vachicle4ImageBase64 = 4,
            Vachicle5ImageBase64 = 5,
            Vachicle6ImageBase64 = 6,
            VehicleFree = 7,
            VehicleReservation = 8,
            VehicleUsing = 9,
            ImageBase64 = 10
        }

        private static IDictionary<DiverseStylesEnum, IStyle> CreateDiverseStyles()
        {
            // Every vehicle icon shares scale 0.5 and a vertical offset of 64.
            var scale = 0.5;
            return new Dictionary<DiverseStylesEnum, IStyle>()
            {
                {DiverseStylesEnum.Vachicle1ImageBase64, CreateBitmapStyle(Properties.Resources.Vachicle1ImageBase64, scale: scale, offset: 64)},
                {DiverseStylesEnum.Vachicle2ImageBase64, CreateBitmapStyle(Properties.Resources.Vachicle2ImageBase64, scale: scale, offset: 64)},
                {DiverseStylesEnum.Vachicle3ImageBase64, CreateBitmapStyle(Properties.Resources.Vachicle3ImageBase64, scale: scale, offset: 64)},
                {DiverseStylesEnum.Vachicle4ImageBase64, CreateBitmapStyle(Properties.Resources.Vachicle4ImageBase64, scale: scale, offset: 64)},
                {DiverseStylesEnum.Vachicle5ImageBase64, CreateBitmapStyle(Properties.Resources.Vachicle5ImageBase64, scale: scale, offset: 64)},
                {DiverseStylesEnum.Vachicle6ImageBase64, CreateBitmapStyle(Properties.Resources.Vachicle6ImageBase64, scale: scale, offset: 64)},
                {DiverseStylesEnum.ImageBase64, CreateBitmapStyle(Properties.Resources.ImageBase64, scale: scale, offset: 64)},
                {DiverseStylesEnum.VehicleFree, CreateBitmapStyle(Properties.Resources.GoScooterImageBase64Vehicle, scale: scale, offset: 64)},
                {DiverseStylesEnum.VehicleReservation, CreateBitmapStyle(Properties.Resources.GoScooterImageBase64ReservationVehicle, scale: scale, offset: 64)},
                {DiverseStylesEnum.VehicleUsing, CreateBitmapStyle(Properties.Resources.GoScooterImageBase64UsingVehicle, scale: scale, offset: 64)},
            };
        }

        /// <summary>
        /// The bitmap is registered once per call and the style refers to it by the returned id;
        /// SymbolOffset moves the icon only vertically.
        /// </summary>
        private static IStyle CreateBitmapStyle(string imageBase64, double scale, double offset)
        {
            var bitmapId = GetBitmapIdForEmbeddedResource(imageBase64);
            return new SymbolStyle
            {
                BitmapId = bitmapId,
                SymbolScale = scale,
                SymbolOffset = new Offset(0, offset)
            };
        }

        /// <summary>
        /// Invalid base64 throws a FormatException.
        /// </summary>
        private static int GetBitmapIdForEmbeddedResource(string imageBase64)
        {
            var imageStream = new MemoryStream(Convert.FromBase64String(imageBase64));

            // The registry keeps the stream, so it is not disposed here.
            return BitmapRegistry.Instance.Register(imageStream);
        }

        /// <summary>
        /// Starts tracking if needed, waits up to 3 seconds for a position, stores it in Consts and
        /// moves the given feature there. A failed StartListeningAsync returns early and any
        /// exception is swallowed.
        /// </summary>
        private async void SetDocActualPosition(Mapsui.Providers.IFeature feature, ILayer layer)
        {
            try
            {
                if (locationStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted &&
                    !Plugin.Geolocator.CrossGeolocator.Current.IsListening)
                {
                    Plugin.Geolocator.CrossGeolocator.Current.DesiredAccuracy = 50;
                    if (!await Plugin.Geolocator.CrossGeolocator.Current.StartListeningAsync(TimeSpan.FromSeconds(5),
                            20, false)) return;

                    Plugin.Geolocator.CrossGeolocator.Current.PositionChanged += Current_PositionChanged;
                }

                var point = await Plugin.Geolocator.CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(3));

                Consts.IsKnowPosition = true;
                Consts.LastKnowPosition = new Point(point.Longitude, point.Latitude);


                // Geometry change and refresh run on the main thread because they touch the map.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Point vect = Mapsui.Projection.SphericalMercator.FromLonLat(Consts.LastKnowPosition.X, Consts.LastKnowPosition.Y);
                    feature.Geometry = vect;
                    // Clearing RenderedGeometry stops the feature from reusing a drawing made from
                    // its old point; ViewChanged then asks the layer to refresh.
                    feature.RenderedGeometry.Clear();

                    layer.ViewChanged(true, layer.Envelope, 1);
                });
            }
            catch
            {
            }

        }
        /// <summary>
        /// Event data is ignored: each update rebuilds the marker from the geolocator's last known
        /// location via CreateActualLocalisation.
        /// </summary>
        private void Current_PositionChanged(object sender, Plugin.Geolocator.Abstractions.PositionEventArgs e)
        {
            try
            {
                CreateActualLocalisation();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Refreshes the marker, then centres on GetLastKnownPosition.
        /// </summary>
        private void CenterMap(object sender, EventArgs e)
        {
            CreateActualLocalisation();
            mapControl.NativeMap.NavigateTo(GetLastKnownPosition());
        }
        /// <summary>
        /// The picker's index is used directly as the type filter, so index 0 shows all types and
        /// index 3 keeps only DeviceTypeId 3; the full map is rebuilt each time.
        /// </summary>
        private void OnVehicleTypePickerSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            SelectedDeviceTypeId = picker.SelectedIndex;
            GenerateMap();
        }
        private void OnSlideMenu(object sender, EventArgs e)
        {
            // Visibility and enabled state are flipped together so a hidden menu cannot take
            // input.
            SlideMenu.IsVisible = !SlideMenu.IsVisible;
            SlideMenu.IsEnabled = !SlideMenu.IsEnabled;
        }
        private void SetLoading(bool isLoading)
        {
            // Disabling the page content while the overlay shows blocks taps during loading.
            Content.IsEnabled = !isLoading;
            LoadingScreen.IsVisible = isLoading;
        }
    }
}
