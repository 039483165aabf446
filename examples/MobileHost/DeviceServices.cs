// Stand-ins for the device services the app asks DependencyService for (the HRMS.Interface contracts that
// 002_HRMSDroid/src/DependencyServices implements on Android), answering from the host's settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HRMS;
using HRMS.Interface;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using Newtonsoft.Json;
using static HRMS.ServiceClasses.ServiceClasses;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;

namespace MobileHost
{
    // What the "phone" is like: set from the host's arguments or the environment.
    public class HostSettings
    {
        /// <summary>
        /// Each default applies only when its environment variable is unset. BaseUrl also serves as
        /// the target for the location posts in Post.
        /// </summary>
        public string BaseUrl { get; set; } = Environment.GetEnvironmentVariable("HRMS_MOBILE_URL") ?? "http://127.0.0.1:5080/HRMSMobileService.svc";
        public string Pname { get; set; } = "silver";
        public string DeviceId { get; set; } = Environment.GetEnvironmentVariable("HRMS_DEVICE_ID") ?? "mobilehost-device";
        public string AppVersion { get; set; } = "1.0";
        /// <summary>
        /// SaveTextAsync writes its files under this folder.
        /// </summary>
        public string DataDir { get; set; } = Environment.GetEnvironmentVariable("HRMS_MOBILE_DATA") ?? Path.Combine(Path.GetTempPath(), "hrms-mobilehost");
        /// <summary>
        /// There is no default, so this stays null unless the host sets it.
        /// </summary>
        public string DbPath { get; set; }
        public int Width { get; set; } = 360;
        public int Height { get; set; } = 640;
        public bool GpsOn { get; set; } = true;
        public bool InternetOn { get; set; } = true;
        // "latitude,longitude" of the device (env HRMS_GPS); none: no fix comes.
        public string Gps { get; set; } = Environment.GetEnvironmentVariable("HRMS_GPS");
    }

    /// <summary>
    /// One object answers every device contract, so all of them share the settings and the
    /// GeoFencingRunning flag.
    /// </summary>
    public class DeviceServices : IDevice, IGetAppVersion, IGetTokenID, IGPSConnectivity, IInternetConnectivity, INotification,
        IMoveToLocationSetting, IGeoFencingService, IGetImageBytes, ICloseApp, IGetLocPermission, ISaveException
    {
        readonly HostSettings settings;
        readonly Action closeApp;

        public DeviceServices(HostSettings settings, Action closeApp)
        {
            this.settings = settings;
            this.closeApp = closeApp;
        }

        /// <summary>
        /// Only StartGeoFenceService and StopGeoFencingService change this flag, and nothing here
        /// acts on it.
        /// </summary>
        public bool GeoFencingRunning { get; private set; }

        /// <summary>
        /// This must run before the app resolves any of these contracts. Each one is registered to
        /// this same instance.
        /// </summary>
        public void Register()
        {
            DependencyService.RegisterSingleton<IDevice>(this);
            DependencyService.RegisterSingleton<IGetAppVersion>(this);
            DependencyService.RegisterSingleton<IGetTokenID>(this);
            DependencyService.RegisterSingleton<IGPSConnectivity>(this);
            DependencyService.RegisterSingleton<IInternetConnectivity>(this);
            DependencyService.RegisterSingleton<INotification>(this);
            DependencyService.RegisterSingleton<IMoveToLocationSetting>(this);
            DependencyService.RegisterSingleton<IGeoFencingService>(this);
            DependencyService.RegisterSingleton<IGetImageBytes>(this);
            DependencyService.RegisterSingleton<ICloseApp>(this);
            DependencyService.RegisterSingleton<IGetLocPermission>(this);
            DependencyService.RegisterSingleton<ISaveException>(this);
        }

        public string GetIdentifier() => settings.DeviceId;
        public int GetHeight() => settings.Height;
        public int GetWidth() => settings.Width;

        public string GetMyAppVersion() => settings.AppVersion;

        // As on Android: registers the push token (App._DeviceToken) for the signed-in employee; failures are swallowed.
        public async Task GetTokenID()
        {
            try
            {
                // The request is built by concatenating values into the query string. DeviceType
                // is always "Android", whatever the host is.
                await GetResponseFromWebService.GetResponse<object>(ServiceURL.UpdateDevice + "EmpCode=" + App.MyEmployeeId + "&RegisterTokenURL=" +
                    App._DeviceToken + "&DeviceType=Android");
            }
            catch (Exception ex)
            {
                // The error is logged rather than rethrown, so callers see the task finish
                // normally.
                HostLog.Write("token registration failed: " + ex.Message);
            }
        }

        public bool CheckGPSConnection() => settings.GpsOn;

        public Position GetCurrentPossition() => GeolocatorImplementation.DevicePosition;

        public bool IsInternetConnected() => settings.InternetOn;

        // What Android's StickyNotificationService does in the background: online, it posts the positions stored offline
        // and then the phone's position to the service's base URL (Type "", no site); offline, it stores the position.
        // The host does it on the main thread, where the app's own work on its database runs.
        public void ShowNotification(bool IsAdd)
        {
            HostLog.Write("notification: location post requested (" + IsAdd + ")");
            // The work is queued to the main thread, so this returns before any posting happens.
            Device.BeginInvokeOnMainThread(() => PostLocation(IsAdd));
        }

        /// <summary>
        /// Because this is async void, no caller can await it or catch its errors. The try/catch
        /// keeps every failure in the log.
        /// </summary>
        async void PostLocation(bool IsAdd)
        {
            try
            {
                // The first stored row is taken as the signed-in employee. It is null when storage
                // is empty.
                var me = new StorageRepository(App._dbpath).GetAllData()?.FirstOrDefault();
                // With GpsOn false no fix is asked for. Otherwise a fix is awaited for up to 20
                // seconds.
                var position = settings.GpsOn ? await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(20)) : null;
                // Nothing is stored or posted when IsAdd is false or no employee is stored.
                if (!IsAdd || me == null) return;
                var stored = new CheckInOutRepository(App._dbpath);
                if (!settings.InternetOn)
                {
                    // Offline, only a position with a fix is kept, stamped with today's yyyy-MM-dd
                    // date, for the next online run.
                    if (position != null)
                        stored.AddNewLocationAsync(DateTime.Now.ToString("yyyy-MM-dd"), App.GetDateTime(DateTime.Now), position.Latitude, position.Longitude, me.EmpCode, me.DeviceId, "--", "", "", 0, 0, "0", "", true, 1);
                    return;
                }
                // A null result from the repository counts as an empty list. Each stored row is
                // copied field by field into the post shape.
                var offline = (stored.GetFilteredLocationAsync() ?? new List<SilverCheckInOut>()).Select(l => new Post_checkiodata
                {
                    Latitude = l.Latitude, Longitude = l.Longitude, PlaceName = l.PlaceName, Type = l.CheckInOut_status, Emp_Cd = l.EmpCd, DeviceId = l.DeviceID, SiteId = l.SiteId, IsInside = l.IsInside,
                }).ToList();
                // The stored rows are removed only when the service answers with Flag true. A null
                // or failed answer keeps them for the next run, and an empty list skips the post.
                if (offline.Count > 0 && (await Post(offline))?.Flag == true)
                    stored.RemoveFilteredLocationAsync();
                // The current position is posted whether or not the stored batch went through. It
                // is rounded to 5 decimals, so 12.3456789 becomes 12.34568.
                if (position != null)
                    await Post(new List<Post_checkiodata> { new Post_checkiodata { Emp_Cd = me.EmpCode, Latitude = Math.Round(position.Latitude, 5), Longitude = Math.Round(position.Longitude, 5),
                        DeviceId = me.DeviceId, Type = "", SiteId = "", PlaceName = "Place Name Not Found." } });
            }
            catch (Exception ex)
            {
                HostLog.Write("location post failed: " + ex.Message);
            }
        }

        async Task<Postcheckioresponse> Post(List<Post_checkiodata> points)
        {
            // The whole list goes in one JSON array to BaseUrl. The result can be null, hence the
            // null-conditional use.
            var result = await GetResponseFromWebService.GetResponsePostData<Postcheckioresponse>(settings.BaseUrl, JsonConvert.SerializeObject(points));
            HostLog.Write("location posted: " + result?.Message);
            return result;
        }

        public void MoveToLocationSetting() => HostLog.Write("location settings opened");

        public void StartGeoFenceService() => GeoFencingRunning = true;

        public void StopGeoFencingService() => GeoFencingRunning = false;

        /// <summary>
        /// A new client is created for each call. A failed download throws to the caller.
        /// </summary>
        public async Task<byte[]> GetImageByte(string Imagelink)
        {
            using (var client = new HttpClient())
                return await client.GetByteArrayAsync(Imagelink);
        }

        // Android goes to the home screen, and the app is put in the background.
        public void CloseApp()
        {
            HostLog.Write("app: closed to the home screen");
            // What closing means is left to the delegate passed to the constructor.
            closeApp();
        }

        // The host grants every permission.
        public bool Has(PermissionObject permission) => true;

        /// <summary>
        /// The permission's task is completed with true at once, so any code awaiting it proceeds
        /// as if the user had granted it.
        /// </summary>
        public void RequestPermissionsReason(PermissionObject permission) => permission.Result.TrySetResult(true);

        public Task SaveTextAsync(string filename, string text)
        {
            // CreateDirectory does nothing when the folder exists. An existing file with the same
            // name is overwritten.
            Directory.CreateDirectory(settings.DataDir);
            return File.WriteAllTextAsync(Path.Combine(settings.DataDir, filename), text);
        }
    }
}
