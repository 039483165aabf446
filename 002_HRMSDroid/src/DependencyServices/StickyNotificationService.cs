/*
 * Captures the device's GPS position, tests it against the selected site's centre and radius, and
 * posts it to the server as JSON, keeping records in a local database file when they cannot be
 * posted. ShowNotification runs one pass through GetCurrentLocation. That pass reads the employee
 * code and device id from local storage and refreshes the site values from App. When online it
 * first sends the stored backlog and then the current fix. Distance and the inside flag use the
 * static site fields, and GetDateTime supplies the timestamp strings for stored records.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Util;
using HRMS.Droid.DependencyServices;
using HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Timers;
using Xamarin.Forms;
using HRMS.Interface;

[assembly: Dependency(typeof(StickyNotificationService))]
namespace HRMS.Droid.DependencyServices
{
    public class StickyNotificationService : INotification
    {
        public const string CHANNEL = "KNWPN";
        public const string URGENT_CHANNEL = "com.lorlevia.braleren";
        /// <summary>
        /// Static, so every instance shares one site centre; the initializers read App only once,
        /// when the type is first initialized.
        /// </summary>
        static double site_lat = App.User_lat;
        static double site_long = App.User_long;
        readonly string logTag = "GPSTrackingService";
        /// <summary>
        /// Both repositories are created at the start of each GetCurrentLocation pass, and the
        /// local-DB helpers below dereference them, so those helpers must only run after that
        /// point.
        /// </summary>
        StorageRepository objStorageRepository;
        CheckInOutRepository objLocationRepository;
        private static string siteid = string.Empty;
        string googleAPI = "http://maps.googleapis.com/maps/api/geocode/xml?latlng={0},{1}&sensor=false";
        Position position;
        List<string> listOfAddress = new List<string>();
        private static string siterad = string.Empty;
        /// <summary>
        /// Copied from MainActivity.BaseURL when the instance is constructed, so a later change to
        /// MainActivity.BaseURL is not seen by an existing instance.
        /// </summary>
        string BaseURLGPS = MainActivity.BaseURL;
        private static string sitename = App.SiteName;
        string EmpCodeLocal = string.Empty;
        string EmpDeviceId = string.Empty;
        string deviceId = "";
        System.Timers.Timer _timer;
        const int RequestLocationId = 0;

        /// <summary>
        /// As async void it cannot be awaited by callers. With IsAdd true it runs one full
        /// capture-and-sync pass and waits for it to finish.
        /// </summary>
        public async void ShowNotification(bool IsAdd)
        {
            NotificationManager _Manager = (NotificationManager)((Activity)Xamarin.Forms.Forms.Context).GetSystemService(Android.Content.Context.NotificationService);
            if (IsAdd)
            {
                var place = await GetCurrentLocation();
                // An empty result means no live post of the current fix succeeded: there was no
                // fix, the position was stored offline, or an error ended the pass.
                if (string.IsNullOrEmpty(place))
                {
                    string time = DateTime.Now.ToString("hh:mm:ss");

                }
            }
        }

        /// <summary>
        /// Returns a confirmation text only when the current fix is posted successfully; every
        /// other path, including any exception, yields an empty string. When online, the stored
        /// backlog is always sent before the current fix.
        /// </summary>
        async Task<string> GetCurrentLocation()
        {
            try
            {
                string success = string.Empty;
                Position position = null;

                // Both repositories open the same database file in the app's personal folder.
                string _localDBFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "HRMSDB.db3");
                objLocationRepository = new CheckInOutRepository(_localDBFilePath);
                objStorageRepository = new StorageRepository(_localDBFilePath);
                objStorageRepository.CreateStorageTable();
                // Only the first storage row is read, and both values are null if storage is empty
                // or cannot be read.
                EmpCodeLocal = GetEmpFrom_LocalDB();
                EmpDeviceId = GetDeviceFrom_LocalDB();
                // The site values are read again on every call from the site chosen in the app
                // (SiteMaster). Distance and the inside/outside test below read these values.
                siteid = App.SiteID;
                site_lat = App.User_lat;
                site_long = App.User_long;
                siterad = App.SiteRadius;


                if (CheckGPSConnection())
                {
                    try
                    {
                        var locator = CrossGeolocator.Current;
                        // The plugin asks for 200-metre accuracy and gives up after 20 seconds; a
                        // timeout or error leaves position null, and the later steps then skip the
                        // current fix.
                        locator.DesiredAccuracy = 200;
                        position = await locator.GetPositionAsync(TimeSpan.FromSeconds(20));

                    }
                    catch (Exception ex)
                    {
                        position = null;
                        string errorMessage = ex.Message;
                    }
                }

                // This uses IsConnected, so a network that is still connecting counts as offline
                // and sends the fix to the offline branch.
                if (CheckInternetConnection())
                {
                    //POST API of Filtered Recode.
                    List<SilverCheckInOut> LocationRecordList = GetLocation_LocalDB();
                    // A null list, returned when the read fails, is treated the same as an empty
                    // backlog: nothing is sent.
                    if (LocationRecordList != null && LocationRecordList.Count > 0)
                    {
                        List<Post_checkiodata> lcListOnline = new List<Post_checkiodata>();

                        for (int i = 0; i < LocationRecordList.Count; i++)
                        {
                            // Each coordinate is rounded to five decimals through a string, e.g.
                            // 5.123456789 formats as "05.12346" and converts back to 5.12346.
                            // Stored records keep their own status, site and inside flag.
                            Post_checkiodata objTrack = new Post_checkiodata()
                            {
                                Latitude = Convert.ToDouble((LocationRecordList[i].Latitude).ToString("00.00000")),
                                Longitude = Convert.ToDouble((LocationRecordList[i].Longitude).ToString("00.00000")),
                                PlaceName = LocationRecordList[i].PlaceName,
                                Type = LocationRecordList[i].CheckInOut_status,
                                Emp_Cd = LocationRecordList[i].EmpCd,
                                DeviceId = LocationRecordList[i].DeviceID,
                                SiteId = LocationRecordList[i].SiteId,
                                IsInside = LocationRecordList[i].IsInside
                            };
                            Post_checkiodata objGPSTrack = objTrack;
                            XElement xmlele = XElement.Load(string.Format(googleAPI, Convert.ToDouble(string.Format("{0:0.00000}", objGPSTrack.Latitude)), Convert.ToDouble(string.Format("{0:0.00000}", objGPSTrack.Longitude))));
                            List<string> listOfAddress = new List<string>();
                            lcListOnline.Add(objGPSTrack);
                        }

                        if (lcListOnline != null && lcListOnline.Count > 0)
                        {
                            string json = JsonConvert.SerializeObject(lcListOnline);

                            // The whole backlog goes as one JSON array. A null response makes the
                            // Flag read below throw, and the outer catch then ends the pass with
                            // an empty result, before the current fix is handled.
                            Postcheckioresponse objResult = await GetResponseFromWebService.GetResponsePostData<Postcheckioresponse>(BaseURLGPS, json);

                            if (objResult.Flag == true)
                            {
                                success = objResult.Message;
                                // Stored records are cleared only after the server reports
                                // success, so a failed post keeps them for the next pass.
                                objLocationRepository.RemoveFilteredLocationAsync();        
                            }
                        }

                    }
                    // Checkin wali POST API call.
                    if (position != null)
                    {
                        List<Post_checkiodata> lcListOnline = new List<Post_checkiodata>();
                        // The live fix is sent with an empty Type, unlike backlog records, which
                        // carry their stored check-in/out status.
                        Post_checkiodata objTrack = new Post_checkiodata()
                        {
                            Emp_Cd = EmpCodeLocal,
                            Latitude = Convert.ToDouble((position.Latitude).ToString("00.00000")),
                            Longitude = Convert.ToDouble((position.Longitude).ToString("00.00000")),
                            DeviceId = EmpDeviceId,
                            Type = "",
                            SiteId = siteid,
                        };

                        Post_checkiodata objGPSTrack = objTrack;
                        // The result is in metres, as is the site's radius (siterad) that it is
                        // compared with below.
                        double dis = Distance(objGPSTrack.Latitude, objGPSTrack.Longitude);

                        // The reverse lookup asks for up to ten addresses, but only the first
                        // address's first line becomes the place name.
                        var addresses = await new Geocoder(Xamarin.Forms.Forms.Context).GetFromLocationAsync(position.Latitude, position.Longitude, 10);
                        var LocationName = addresses.FirstOrDefault();
                        if (LocationName != null)
                        {
                            //for Site Location
                            if (dis > Convert.ToDouble(siterad))
                            {
                                objGPSTrack.PlaceName = LocationName.GetAddressLine(0).ToString();
                                objGPSTrack.IsInside = false;
                            }
                            else
                            {
                                objGPSTrack.PlaceName = LocationName.GetAddressLine(0).ToString();
                                objGPSTrack.IsInside = true;
                            }
                        }
                        else
                        {
                            // For Site Location
                            if (dis > Convert.ToDouble(siterad))
                            {
                                objGPSTrack.PlaceName = "Place Name Not Found.";
                                objGPSTrack.IsInside = false;
                            }
                            else
                            {
                                objGPSTrack.PlaceName = "Place Name Not Found.";
                                objGPSTrack.IsInside = true;
                            }
                        }
                        lcListOnline.Add(objGPSTrack);

                        if (lcListOnline.Count > 0)
                        {
                            string json = JsonConvert.SerializeObject(lcListOnline);
                            // The fix is sent to the same endpoint as the backlog, as a
                            // one-element array.
                            Postcheckioresponse objResult = await GetResponseFromWebService.GetResponsePostData<Postcheckioresponse>(BaseURLGPS, json);
                            if (objResult != null && objResult.Flag == true)
                            {
                                success = objResult.Message;
                                string presentTime = GetDateTime(DateTime.Now);

                                // A failed live post saves that position offline and then falls
                                // through to the empty return.
                                return "Release Position Success. " + "Latitude:" + position.Latitude.ToString() + ", " + "Longitude:" + position.Longitude.ToString() + " @" + DateTime.Now.ToString("hh:mm:ss");
                            }
                            // GetDateTime gives "dd/MM/yyyy HH:mm:ss", which is parsed back so the
                            // record also gets a "yyyy-MM-dd" day key, e.g. day 5 of month 3 keeps
                            // "05" and "03" in the reordered date.
                            string fullStartDate = GetDateTime(DateTime.Now);
                            string StartDate = DateTime.ParseExact(fullStartDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                            // The stored row uses the coordinates already rounded for the post and
                            // the site values refreshed at the start of this pass.
                            objLocationRepository.AddNewLocationAsync(StartDate, fullStartDate, objGPSTrack.Latitude,
                                        objGPSTrack.Longitude, EmpCodeLocal, EmpDeviceId, "--", siteid,
                                        "", site_lat, site_long, siterad, "", true,1,string.Empty);
                        }
                    }
                }
                else if (position != null)
                {
                    //Post RECODE on MobileDB
                    deviceId = EmpDeviceId;
                    // Offline path: the fix is stored in the same shape as after a failed live
                    // post, using the same five-decimal rounding.
                    string fullStartDate = GetDateTime(DateTime.Now);
                    string StartDate = DateTime.ParseExact(fullStartDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");

                    objLocationRepository.AddNewLocationAsync(StartDate, fullStartDate, Convert.ToDouble((position.Latitude).ToString("00.00000")),
                                Convert.ToDouble((position.Longitude).ToString("00.00000")), EmpCodeLocal, deviceId, "--", siteid,
                                "", site_lat, site_long, siterad, "", true,1,string.Empty);

                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from the backlog post or the geocoder, falls
                // through to the empty return below.
                string errorMessage = ex.Message;
            }
            return string.Empty;

        }

        /// <summary>
        /// Depends on objStorageRepository having been created by GetCurrentLocation. It makes sure
        /// the storage table exists, then returns the first row's employee code, or null when there
        /// are no rows or the read fails.
        /// </summary>
        string GetEmpFrom_LocalDB()
        {
            try
            {
                objStorageRepository.CreateStorageTable();
                List<StorageList> _lstStorage = objStorageRepository.GetAllData();
                if (_lstStorage != null && _lstStorage.Count > 0)
                {
                    return _lstStorage[0].EmpCode;
                }
                return null;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Same as GetEmpFrom_LocalDB, but returns the first row's device id.
        /// </summary>
        string GetDeviceFrom_LocalDB()
        {
            try
            {
                objStorageRepository.CreateStorageTable();
                List<StorageList> _lstStorage = objStorageRepository.GetAllData();
                if (_lstStorage != null && _lstStorage.Count > 0)
                {
                    return _lstStorage[0].DeviceId;
                }
                return null;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Makes sure the tracking table exists before reading the stored backlog; any failure
        /// returns null, which the caller treats as nothing to send.
        /// </summary>
        List<SilverCheckInOut> GetLocation_LocalDB()
        {
            try
            {
                objLocationRepository.CreateLocationTrackTable();
                return objLocationRepository.GetFilteredLocationAsync();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return null;
            }

        }

        bool CheckInternetConnection()
        {
            var activeConnection = ((Android.Net.ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.App.Application.ConnectivityService)).ActiveNetworkInfo;
            return (activeConnection != null) && activeConnection.IsConnected;
        }

        /// <summary>
        /// The same provider test as GPSConnectivity, kept in a local variable; an error counts as
        /// GPS off.
        /// </summary>
        bool CheckGPSConnection()
        {
            bool isGPSOn;
            try
            {
                LocationManager lm = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
                isGPSOn = lm.IsProviderEnabled(LocationManager.GpsProvider);
            }
            catch (Exception ex)
            {
                isGPSOn = false;
                string errorMessage = ex.Message;
            }
            return isGPSOn;
        }

        /// <summary>
        /// Haversine great-circle distance in metres from site_lat/site_long. For example, one
        /// degree of latitude is about 6371 × π/180 ≈ 111.2 km, returned as about 111200.
        /// </summary>
        public double Distance(double Latitude1, double Longitude1)
        {
            try
            {
                var R = 6371; // radius of the earth in km
                var dLat = ToRadian(site_lat - Latitude1);
                var dLon = ToRadian(site_long - Longitude1);
                var a =
                    Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                    Math.Cos(ToRadian(Latitude1)) * Math.Cos(ToRadian(site_lat)) *
                    Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
                // Math.Min keeps the Asin argument at or below 1 when rounding pushes sqrt(a)
                // slightly past it, which would otherwise make Asin return NaN for points on
                // opposite sides of the earth.
                var c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
                var d = R * c; // Distance in km
                return d * 1000; // Distance in m
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                // A zero distance is at or below any non-negative radius, so in this case the
                // caller marks the fix as inside.
                return 0.0;
            }
        }

        /// <summary>
        /// Builds "dd/MM/yyyy HH:mm:ss" by zero-padding day and month to two digits. For example,
        /// day 5 of month 3 becomes "05/03/" followed by the year and the 24-hour time, which is
        /// the exact pattern the ParseExact calls above expect.
        /// </summary>
        public string GetDateTime(DateTime date)
        {
            string fromdate = "";
            string frmmonth = "";
            if (date.Day.ToString().Length == 1)
            {
                fromdate = "0" + date.Day.ToString();
            }
            else
            {
                fromdate = date.Day.ToString();
            }
            if (date.Month.ToString().Length == 1)
            {
                frmmonth = "0" + date.Month.ToString();
            }
            else
            {
                frmmonth = date.Month.ToString();
            }
            return fromdate + "/" + frmmonth + "/" + date.Year.ToString() + " " + date.ToString("HH:mm:ss");
        }


        private double ToRadian(double val)
        {
            // Converts degrees to radians, e.g. 180 becomes π and 90 becomes π/2.
            return (Math.PI / 180) * val;
        }
    }
}
