/*
 * Hosts the Xamarin.Forms app on Android and starts its background services. OnCreate does the
 * work in a fixed order. It initialises Forms and its plugins, starts the registration and GPS
 * services, prepares a GoogleApiClient, location request and settings request, loads App, and
 * about a second later asks for runtime permissions. OnStart uses the prepared client and request
 * to connect to Google Play services and check the device location settings once fine location is
 * granted. The public static strings are shared with other code through the class rather than an
 * instance.
 */
using HRMS.Droid.Service;
using System;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using Android.Runtime;
using Android.Util;
using static Android.Gms.Common.Apis.GoogleApiClient;
using Plugin.Permissions;
using Android.Graphics;
using Android.Content;
using Newtonsoft.Json;
using Plugin.Geolocator;
using HRMS.Model;
using HRMS.DataAccess;
using HRMS.Service;

namespace HRMS.Droid
{
    /// <summary>
    /// Because the activity handles ScreenSize and Orientation changes itself, a rotation does not
    /// recreate it, so OnCreate does not run again.
    /// </summary>
    [Activity(Label = "Calnonor HRMS", Icon = "@mipmap/ic_launcher", Theme = "@style/MainTheme", RoundIcon = "@mipmap/ic_launcher_round", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity, IConnectionCallbacks, IOnConnectionFailedListener, ILocationListener
    {
        /// <summary>
        /// The new modifier hides a TAG member inherited from the base activity; Log calls in this
        /// class use this value.
        /// </summary>
        protected new const string TAG = "location-settings";
        protected const int REQUEST_CHECK_SETTINGS = 1;
        /// <summary>
        /// Location updates are requested every 10000 ms, but may be delivered as often as every
        /// 5000 ms when another app already receives them.
        /// </summary>
        public const long UPDATE_INTERVAL_IN_MILLISECONDS = 10000;
        public const long FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS = 5000;
        protected const string KEY_REQUESTING_LOCATION_UPDATES = "requesting-location-updates";
        protected const string KEY_LOCATION = "location";
        protected const string KEY_LAST_UPDATED_TIME_STRING = "last-updated-time-string";

        /// <summary>
        /// BuildGoogleApiClient creates this in OnCreate; OnStart, OnResume and
        /// CheckLocationSettings all use it. If building fails, it stays null and their calls throw
        /// inside their own catch blocks.
        /// </summary>
        protected GoogleApiClient mGoogleApiClient;
        protected LocationRequest mLocationRequest;
        protected LocationSettingsRequest mLocationSettingsRequest;
        protected Android.Locations.Location mCurrentLocation;
        /// <summary>
        /// It is set false in OnCreate and set true only after StartLocationUpdates succeeds;
        /// OnResume starts updates only while it is true.
        /// </summary>
        protected Boolean mRequestingLocationUpdates;

        /// <summary>
        /// This instance is only passed to isMyServiceRunning for comparison; the service itself is
        /// started through serviceIntent.
        /// </summary>
        LocationGPSService Lgps;
        Intent serviceIntent;
        private bool isBackClicked = false;

        private readonly string logTag = "CalnonorHRMS";
        /// <summary>
        /// All six are requested together by GetLocationPermissionAsync, although only
        /// AccessFineLocation decides whether the request is made.
        /// </summary>
        private readonly string[] Permissions =
{
    Manifest.Permission.Camera,
    Manifest.Permission.CaptureVideoOutput,
    Manifest.Permission.ReadExternalStorage,
    Manifest.Permission.WriteExternalStorage,
    Manifest.Permission.AccessCoarseLocation,
    Manifest.Permission.AccessFineLocation
};


        const string dbName = "HRMSDB.db3";
        /// <summary>
        /// It is assigned in OnCreate before LoadApplication, so App receives the value both as a
        /// constructor argument and through this field.
        /// </summary>
        public static string BaseURL = string.Empty;
        public static string _token = string.Empty;

        public static string GetNotificationDetails = string.Empty;
        /// <summary>
        /// This is the request code passed with the permission request and returned to
        /// OnRequestPermissionsResult.
        /// </summary>
        const int RequestLocationId = 0;
        /// <summary>
        /// The whole body runs inside one try block, so an exception at any step skips every later
        /// step, including LoadApplication. Being async void, it returns to Android at the first
        /// await, so OnStart can run before the permission request is made.
        /// </summary>
        protected async override void OnCreate(Bundle bundle)
        {
            try
            {
                // These must be set before base.OnCreate, which uses them to inflate the tab and
                // toolbar layouts.
                TabLayoutResource = Resource.Layout.tabs;
                ToolbarResource = Resource.Layout.toolbar;

                base.OnCreate(bundle);
                // Flags take effect only when set before Forms.Init.
                Xamarin.Forms.Forms.SetFlags(new string[] { "FastRenderers_Experimental" });

                Xamarin.Forms.Forms.Init(this, bundle);

                Xamarin.FormsMaps.Init(this, bundle);

                Rg.Plugins.Popup.Popup.Init(this, bundle);

                FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
                OxyPlot.Xamarin.Forms.Platform.Android.PlotViewRenderer.Init();
                // This registers the activity so plugins such as Plugin.Permissions can reach it.
                Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, bundle);

                var metrics = Resources.DisplayMetrics;
                // Dividing by density gives density-independent units; for example, 1080 pixels at
                // density 3.0 gives a width of 360.
                int width = (int)(metrics.WidthPixels / metrics.Density);
                int height = (int)(metrics.HeightPixels / metrics.Density);

                string dbPath = FileAccessHelper.GetLocalFilePath(dbName);

                // IsPlayServicesAvailable may call Finish() on unsupported devices, but OnCreate
                // still continues past this check.
                if (IsPlayServicesAvailable())
                {
                    var intent = new Intent(this, typeof(RegistrationIntentService));
                    StartService(intent);
                }

                mRequestingLocationUpdates = false;

                BuildGoogleApiClient();
                CreateLocationRequest();
                BuildLocationSettingsRequest();

                Lgps = new LocationGPSService(); ;
                serviceIntent = new Intent(this, typeof(Service.LocationGPSService));

                // The GPS service is started only when isMyServiceRunning reports false.
                if (!isMyServiceRunning(Lgps))
                {
                    StartService(serviceIntent);
                }

                BaseURL = "http://mobile-service.example:92/HRMSMobileService.svc";

                // These extras are set by whatever started this activity, for example a
                // notification.
                string from = Intent.GetStringExtra("From");
                string nid = Intent.GetStringExtra("Nid");
                // Both branches pass a non-null last argument: an empty string when From is null
                // or empty, otherwise its value.
                if (string.IsNullOrEmpty(from))
                {
                    LoadApplication(new App(width, height, dbPath, BaseURL, "YOUR_WEB_SERVICE_KEY_ID", 0, "", ""));
                }
                else
                {
                    LoadApplication(new App(width, height, dbPath, BaseURL, "YOUR_WEB_SERVICE_KEY_ID", 0, string.Empty, @from));
                }

                // Runtime permissions exist from API level 23, so App.VersionSDKCheck tells shared
                // code whether they apply.
                if ((int)Android.OS.Build.VERSION.SdkInt < 23)
                {
                    App.VersionSDKCheck = false;
                }
                else
                {
                    App.VersionSDKCheck = true;
                }

                Window.SetSoftInputMode(Android.Views.SoftInput.AdjustPan);

                // This makes the permission prompt appear about one second after the Forms app is
                // loaded.
                await Task.Delay(1000);

                await GetLocationPermissionAsync();

            }
            catch (Exception ex)
            {
                String strr = ex.Message;
            }

        }

        /// <summary>
        /// Below API 23 permissions are granted at install, so nothing is requested. From 23 on,
        /// the request is made only when fine location is not yet granted, and the user's answer
        /// arrives in OnRequestPermissionsResult.
        /// </summary>
        private async Task GetLocationPermissionAsync()
        {
            try
            {

                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    if (CheckSelfPermission(Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
                    {
                        RequestPermissions(Permissions, RequestLocationId);
                    }
                }
            }
            catch (Exception e)
            {
                var str = e.Message;
            }
        }

        /// <summary>
        /// Registering this activity as both callback and failure listener routes connection events
        /// to OnConnected, OnConnectionSuspended and OnConnectionFailed.
        /// </summary>
        protected void BuildGoogleApiClient()
        {
            try
            {
                Log.Info(TAG, "Building GoogleApiClient");

                mGoogleApiClient = new GoogleApiClient.Builder(this)
                        .AddConnectionCallbacks(this)
                        .AddOnConnectionFailedListener(this)
                        .AddApi(LocationServices.API)
                        .Build();
            }
            catch (Exception e)
            {
                var str = e.Message;
            }
        }

        /// <summary>
        /// This must run before BuildLocationSettingsRequest, which embeds mLocationRequest in the
        /// settings request.
        /// </summary>
        protected void CreateLocationRequest()
        {
            try
            {
                mLocationRequest = new LocationRequest();

                mLocationRequest.SetInterval(UPDATE_INTERVAL_IN_MILLISECONDS);

                mLocationRequest.SetFastestInterval(FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS);

                // High accuracy priority asks the fused provider to prefer GPS.
                mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            }
            catch (Exception e)
            {
                var str = e.Message;
            }

        }

        protected void BuildLocationSettingsRequest()
        {
            try
            {
                var builder = new LocationSettingsRequest.Builder();

                builder.AddLocationRequest(mLocationRequest);
                mLocationSettingsRequest = builder.Build();
            }
            catch (Exception e)
            {
                var str = e.Message;
            }
        }

        /// <summary>
        /// It needs mGoogleApiClient and mLocationSettingsRequest from OnCreate, and passes the
        /// result to HandleResult.
        /// </summary>
        protected async Task CheckLocationSettings()
        {

            try
            {
                var result = await LocationServices.SettingsApi.CheckLocationSettingsAsync(mGoogleApiClient, mLocationSettingsRequest);
                await HandleResult(result);
            }
            catch (Exception e)
            {
                var str = e.Message;
            }
        }


        public async Task HandleResult(LocationSettingsResult locationSettingsResult)
        {
            try
            {
                var status = locationSettingsResult.Status;
                // Status codes other than the three handled below fall through the switch with no
                // action.
                switch (status.StatusCode)
                {
                    case LocationSettingsStatusCodes.Success:
                        Log.Info(TAG, "All location settings are satisfied.");
                        break;

                    case LocationSettingsStatusCodes.ResolutionRequired:
                        Log.Info(TAG, "Location settings are not satisfied. Show the user a dialog toupgrade location settings ");
                        try
                        {
                            // This shows a system dialog asking the user to change location
                            // settings; its result returns to the activity tagged with
                            // REQUEST_CHECK_SETTINGS.
                            status.StartResolutionForResult(this, REQUEST_CHECK_SETTINGS);
                        }
                        catch (IntentSender.SendIntentException)
                        {
                            Log.Info(TAG, "PendingIntent unable to execute request.");
                        }
                        break;

                    case LocationSettingsStatusCodes.SettingsChangeUnavailable:
                        Log.Info(TAG, "Location settings are inadequate, and cannot be fixed here. Dialog not created.");
                        break;
                }
            }
            catch (Exception e)
            {
                var str = e.Message;
            }

        }
        public override void OnBackPressed()
        {
            try
            {
                base.OnBackPressed();
                isBackClicked = true;
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }

        }
        protected async Task StartLocationUpdates()
        {
            try
            {
                await LocationServices.FusedLocationApi.RequestLocationUpdates(mGoogleApiClient, mLocationRequest, this);
                mRequestingLocationUpdates = true;
            }
            catch (Exception e)
            {
                var str = e.Message;
            }

        }

        protected async override void OnStart()
        {
            try
            {
                base.OnStart();
                // On a first launch without the permission, this check fails and no connection is
                // made in that OnStart; OnStart on a later start retries it.
                if (CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
                {
                    // Connect returns before the connection completes; OnConnected or
                    // OnConnectionFailed reports the outcome.
                    mGoogleApiClient.Connect();
                    await CheckLocationSettings();
                }
            }
            catch (Exception e)
            {
                var str = e.Message;
            }

        }

        protected async override void OnResume()
        {
            try
            {
                Log.Debug(logTag, "OnResume: app is moving into foreground");
                base.OnResume();
                // Updates restart only when the client is connected and a previous
                // StartLocationUpdates call succeeded.
                if (mGoogleApiClient.IsConnected && mRequestingLocationUpdates)
                {
                    await StartLocationUpdates();
                }
            }
            catch (Exception e)
            {
                var str = e.Message;
            }
        }

        protected override void OnPause()
        {

            try
            {
                Log.Debug(logTag, "OnPause: app is moving to background");
                base.OnPause();

            }
            catch (Exception e)
            {
                var str = e.Message;
            }
        }

        protected override void OnDestroy()
        {
            try
            {
                Log.Debug(logTag, "OnDestroy: app is becoming inactive");
                base.OnDestroy();

            }
            catch (Exception e)
            {
                var str = e.Message;
            }
        }

        public bool IsPlayServicesAvailable()
        {
            try
            {
                int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
                // Three outcomes are possible. Success returns true. A user-resolvable error only
                // logs its message and returns false. Any other error also closes the activity
                // with Finish() before returning false.
                if (resultCode != ConnectionResult.Success)
                {
                    if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    {
                        Log.Info("MainActivity", GoogleApiAvailability.Instance.GetErrorString(resultCode));
                        return false;
                    }
                    else
                    {
                        Log.Info("MainActivity", "Sorry, this device is not supported");
                        Finish();
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                var str = e.Message;
                return false;
            }
        }

        public void OnConnected(Bundle connectionHint)
        {
            try
            {
                Log.Info(TAG, "Connected to GoogleApiClient");
            }
            catch (Exception e)
            {
                var str = e.Message;
            }


        }

        public void OnConnectionSuspended(int cause)
        {
            Log.Info(TAG, "Connection suspended");
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
            Log.Info(TAG, "Connection failed: ConnectionResult.getErrorCode() = " + result.ErrorCode);
        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            Log.Info(TAG, "Location Changed");
        }

        /// <summary>
        /// All permission results, including the one for RequestLocationId, are handed to
        /// Plugin.Permissions so its pending requests complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// This asks ActivityManager for running services and compares the given service's Class
        /// with the Class of the first entry returned. It returns false when the list is empty.
        /// </summary>
        private bool isMyServiceRunning(LocationGPSService gPSService)
        {
            var manager = (ActivityManager)GetSystemService(ActivityService);
            var service = manager.GetRunningServices(Int32.MaxValue).FirstOrDefault();
            if (service != null && gPSService.Class == service.Service.Class)
            {
                return true;
            }
            return false;
        }
    }

}
