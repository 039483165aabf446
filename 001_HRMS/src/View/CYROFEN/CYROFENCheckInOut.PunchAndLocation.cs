/*
 * Runs the punch flow of the check-in/check-out screen. The button handler checks that a site is
 * chosen and that internet and GPS are on, then reads the device position. It measures the
 * haversine distance to the site coordinates stored in App and compares it with the page's radius.
 * It can take a front-camera selfie, reverse-geocodes a place name, and posts a one-element JSON
 * list to the check-in service. On success it reloads auto-attendance and the first page of
 * history, and the list's ItemAppearing handler then fetches later pages of ten as the last row
 * scrolls into view. The remark editor's focus handlers swap a placeholder text in and out, and on
 * Android location permission is requested before both the punch and the site picker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Newtonsoft.Json;
using HRMS.CommonClass;
using System.Threading.Tasks;
using HRMS.Interface;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

namespace HRMS.View.CYROFEN
{
    public partial class CYROFENCheckInOut : ContentPage
    {
        /// <summary>
        /// Main punch handler. The button's own Text ("CheckIn" or "CheckOut") picks which
        /// out-of-radius message appears and is also sent as the punch Type. Site picker, remark
        /// and button are disabled while it runs, and the outer finally turns them back on, so
        /// every return path restores them.
        /// </summary>
        async void Btninout_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The permission prompt runs only on Android; other platforms go straight to the
                // site check.
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    await CheckLocPermission();
                }

                // A label still showing the default resource text means no site has been picked.
                // The punch stops here, before any control is disabled.
                if (
                    lblsiteName.Text == AppResource.AppResources.LSiteName
                )
                {
                    await DisplayAlert("Message", "Please Select Site Name for Check In !", AppResource.AppResources.LOK);
                    return;
                }
                // Disabling these controls blocks a second tap or a site change while the awaits
                // below are pending.
                stckSiteLoc.IsEnabled = false;

               
                TxtRemark.IsEnabled = false;
                 btninout.IsEnabled =false;

                if (App.CheckInternetConnection())
                {
                    // With GPS off the user is offered the location settings; answering No simply
                    // falls through to the outer finally with nothing posted.
                    if (!App.CheckGPSConnection())
                    {
                        if (await DisplayAlert(AppResource.AppResources.NewHomeTitleLocationIOS, AppResource.AppResources.NewHomeLocationIOS, AppResource.AppResources.LYes, AppResource.AppResources.LNo))
                        {
                            DependencyService.Get<IMoveToLocationSetting>().MoveToLocationSetting();
                            return;
                        };
                    }
                    else
                    {
                        Indicatior.IsRunning = true;
                        // GPS state is read again, so the else branch further down is reached only
                        // if it changed since the check just above.
                        bool isEnabled = App.CheckGPSConnection();
                        Position position = null;
                        if (isEnabled)
                        {
                            try
                            {
                               
                                // iOS gets the position synchronously from a platform service.
                                // Other platforms use the Geolocator plugin with 200 m desired
                                // accuracy and a 20-second limit; a failure there throws into the
                                // inner catch.
                                if (Device.RuntimePlatform.Equals("iOS"))
                                {
                                    Indicatior.IsRunning = true;
                                    IGPSConnectivity gps = DependencyService.Get<IGPSConnectivity>();
                                    position = gps.GetCurrentPossition();
                                }
                                else
                                {
                                  
                                    Indicatior.IsRunning = true;

                                    var myLatLngPosition = CrossGeolocator.Current;
                                    myLatLngPosition.DesiredAccuracy = 200;
                                    position = await myLatLngPosition.GetPositionAsync(TimeSpan.FromSeconds(20));
                                }

                                // The position is kept in the page field loc so the selfie options
                                // can embed it as photo metadata and build the file name from its
                                // coordinates.
                                loc = new Location() 
                                    { 
                                        Latitude = position.Latitude, 
                                        Longitude = position.Longitude, 
                                        Altitude = position.Altitude, 
                                        Timestamp = position.Timestamp.DateTime, 
                                        Speed = position.Speed 
                                    };

                                if (position != null)
                                {
                                    Indicatior.IsRunning = true;
                                    // Distance returns meters between this position and
                                    // App.User_lat/App.User_long, and Fixed_Radius is compared in
                                    // the same unit. For example, a device 350 m away with a
                                    // radius of 200 is refused.
                                    Double mtr = Distance(position.Latitude, position.Longitude);

                                    // The radius is enforced only when the button text is exactly
                                    // "CheckIn" or "CheckOut"; any other text goes straight to the
                                    // confirmation dialog.
                                    if ((Convert.ToDouble(Fixed_Radius) < mtr) && btninout.Text == "CheckIn")
                                    {
                                        await DisplayAlert(AppResource.AppResources.LMessage, "Looks like you have selected wrong site name for Check-In, because your current location is different.", AppResource.AppResources.LOK);
                                        return;
                                    }
                                   
                                    else if (Convert.ToDouble(Fixed_Radius) < mtr && btninout.Text == "CheckOut")
                                    {
                                        await DisplayAlert(AppResource.AppResources.LMessage, "Your are at wrong site as you have selected different site while Check-In. Please select same site !", AppResource.AppResources.LOK);
                                        return;
                                    }

                                    else if (await DisplayAlert("", "Are you sure you want "+ btninout.Text+"?", "Yes", "No"))
                                    {
                                        
                                        Indicatior.IsRunning = true;

                                        // A selfie is required only when App.IsMobileSelfie is
                                        // "1". Otherwise FileNameAtch carries whatever jp
                                        // currently holds.
                                        if (App.IsMobileSelfie == "1")
                                        {
                                            try
                                            {

                                                // Without a usable camera the punch is abandoned
                                                // before anything is posted.
                                                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                                                {
                                                    await DisplayAlert("No Camera", ":( No camera avaialble.", "OK");
                                                    return;
                                                }

                                                await CrossMedia.Current.Initialize();

                                                // The photo comes from the front camera at medium
                                                // size, with location metadata. It is saved to the
                                                // album under "Silver HRMS" and named by
                                                // coordinates, e.g. "12.97-77.59.jpg".
                                                var mediaOptions1 = new StoreCameraMediaOptions()
                                                {
                                                    Directory = "Silver HRMS",
                                                    Name = loc.Latitude + "-" + loc.Longitude+".jpg",
                                                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium,
                                                    DefaultCamera = CameraDevice.Front,
                                                    SaveMetaData = true,
                                                    SaveToAlbum = true,
                                                    Location = loc,
                                                    CompressionQuality = 100,
                                                    CustomPhotoSize = 50,
                                                };
                                                
                                                file = await CrossMedia.Current.TakePhotoAsync(mediaOptions1);

                                                // A null file means the camera returned no photo,
                                                // typically a cancel, and the punch ends without
                                                // posting.
                                                if (file == null)
                                                    return;

                                                MemoryStream ms = new MemoryStream();
                                                file.GetStream().CopyTo(ms);

                                                // The whole photo is base64-encoded into the page
                                                // field jp, which becomes FileNameAtch in the
                                                // request.
                                                jp = Convert.ToBase64String(ms.ToArray(), 0, ms.ToArray().Length);

                                                ms.Dispose();
                                            }
                                            catch (Exception Ex)
                                            {
                                                // Any camera or encoding failure only goes to the
                                                // console and aborts the punch.
                                                Console.WriteLine(Ex.Message);
                                                return;
                                            }
                                        }

                                        // placename stays empty if the geocoder throws. It becomes
                                        // "Place Name Not Found." when the result is null or
                                        // yields no address, and otherwise only the first address
                                        // is kept.
                                        string placename = "";

                                         try
                                         {
                                        var geoCoder = new Xamarin.Forms.Maps.Geocoder();
                                        var position1 = new Xamarin.Forms.Maps.Position(position.Latitude, position.Longitude);
                                        IEnumerable<string> addresses = await geoCoder.GetAddressesForPositionAsync(position1);

                                        if (addresses != null)
                                            placename = addresses.FirstOrDefault() ?? "Place Name Not Found.";
                                        else
                                            placename = "Place Name Not Found.";

                                    }
                                    catch (Exception e1)
                                    { Console.WriteLine(e1.Message); }


                                        // Long addresses are cut to maxLength characters; with
                                        // maxLength 100, a 130-character address keeps its first
                                        // 100.
                                        if (placename.ToCharArray().Count() > maxLength)
                                        { placename = placename.Substring(0, maxLength); }


                                        List<Post_checkiodata> list = new List<Post_checkiodata>();
                                        // Coordinates are rounded to five decimals by formatting
                                        // and parsing back, so 12.9715987 is sent as 12.9716.
                                        // IsInside is fixed to true because out-of-radius punches
                                        // for both button texts returned earlier.
                                        Post_checkiodata objorgs = new Post_checkiodata()
                                        {
                                            Emp_Cd = App.MyEmployeeId,
                                            Latitude = Convert.ToDouble(string.Format("{0:0.00000}", position.Latitude)),
                                            Longitude = Convert.ToDouble(string.Format("{0:0.00000}", position.Longitude)),
                                            PlaceName = placename,
                                            DeviceId = App.DeviceId,
                                            Type = btninout.Text,
                                            SiteId = App.SiteID,
                                            IsInside = true,
                                            FileNameAtch = jp
                                        };
                                        // The literal "Other Remark(s)" counts as no remark. In
                                        // that case an empty Remarks is sent and the editor is
                                        // cleared too.
                                        if ((TxtRemark.Text == "Other Remark(s)") || (string.IsNullOrEmpty(TxtRemark.Text)))
                                            {
                                                objorgs.Remarks = TxtRemark.Text = "";
                                            }
                                            else
                                            {
                                                objorgs.Remarks = TxtRemark.Text.Trim();
                                            }
                                        
                                        list.Add(objorgs);

                                        var json = JsonConvert.SerializeObject(list);

                                        // A null result is reported as a server error. A result
                                        // with Flag false shows the server's own message.
                                        var result = await GetResponseFromWebService.GetResponsePostData<Postcheckioresponse>(ServiceURL.PostCheckiodata, json);
                                        if(result != null)
                                        {
                                            if (result.Flag)
                                            {
                                                Indicatior.IsRunning = true;
                                                HelperToast.ShortMessage("Check-In/Out Successfully.");
                                                TxtRemark.Text = string.Empty;
                                                // On iOS the editor is refilled with the placeholder
                                                // text, which the focus handlers below clear and
                                                // restore.
                                                if (Device.RuntimePlatform.Equals("iOS"))
                                                {
                                                    TxtRemark.Text = placeholder;
                                                }
                                                // Resetting index to 1 makes the history call reload
                                                // from the first page. The ItemAppearing handler
                                                // then advances index as the user scrolls.
                                                index = 1;
                                                await CallWebservicePostAutoAttnd();
                                                await CallWebserviceForAllLeaveStatus();
                                                Indicatior.IsRunning = false;
                                                
                                            }
                                            else
                                            {
                                                await DisplayAlert(AppResource.AppResources.LMessage, result.Message, AppResource.AppResources.LOK);
                                            }
                                        }
                                        else
                                        {
                                            await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                                        }

                                        Indicatior.IsRunning = false;
                                    }
                                    Indicatior.IsRunning = false;
                                }
                                else
                                {
                                    await DisplayAlert(AppResource.AppResources.LMessage, "Location is disabled or not detected !", AppResource.AppResources.LOK);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures in positioning, geocoding setup or posting end up here
                                // and are only logged. The inner finally still re-enables the
                                // button.
                                position = null;
                                Console.WriteLine(ex.Message);
                            }
                            finally
                            {
                                Indicatior.IsRunning = false;
                                btninout.IsEnabled = true;
                            }

                        }
                        else
                        {
                            // Reached only when the second GPS read returns false; the same
                            // settings prompt as above is offered.
                            Indicatior.IsRunning = false;
                            if (await DisplayAlert(AppResource.AppResources.NewHomeTitleLocationIOS, AppResource.AppResources.NewHomeLocationIOS, AppResource.AppResources.LYes, AppResource.AppResources.LNo))
                            {
                                DependencyService.Get<IMoveToLocationSetting>().MoveToLocationSetting();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Without internet only a toast is shown, and the outer finally re-enables the
                    // controls.
                    HelperToast.ShortMessage(AppResource.AppResources.LInternetConnection);
                }
                return;
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }
            finally
            {
                Indicatior.IsRunning = false;
                stckSiteLoc.IsEnabled = true;
                
                TxtRemark.IsEnabled = true;
                btninout.IsEnabled = true;
                    
            }
        }

        void Selfie_Clicked(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the site picker and passes the current label text. On Android, location permission
        /// is requested first.
        /// </summary>
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    await CheckLocPermission();
                }
                string sitename = lblsiteName.Text;
                await Navigation.PushAsync(new Site.SiteMaster(sitename), true);

            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }

        }

        /// <summary>
        /// Haversine distance with an Earth radius of 6371 km, multiplied by 1000 to give meters.
        /// For example, a latitude difference of 0.001° with equal longitude gives c ≈ 1.745e-5 and
        /// about 111 m. Any exception returns 0.
        /// </summary>
        public Double Distance(double Latitude1,double Longitude1)
        {
            try
            {
                var R = 6371d; // km, miles R = 3960
                var dLat = ToRadian(App.User_lat - Latitude1);
                var dLon = ToRadian(App.User_long - Longitude1);
                var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                        Math.Cos(ToRadian(Latitude1)) * Math.Cos(ToRadian(App.User_lat)) *
                        Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
                // Math.Min keeps the Asin argument at or below 1 when rounding pushes sqrt(a)
                // slightly above it near antipodal points.
                var c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
                var mtr = R * c * 1000;
                return mtr;
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }
            return 0;
        }

        double ToRadian(double val)
        {
            return (Math.PI / 180) * val;
        }

        /// <summary>
        /// Asks for both coarse and fine location but tests only the fine permission. When it is
        /// missing, the request is made and the caller waits on the request object's Result task,
        /// so the punch or picker continues only after it completes.
        /// </summary>
        private async Task CheckLocPermission()
        {
            var device = new PermissionObject
            {
                Permissions = new[] {
                                   "android.permission.ACCESS_COARSE_LOCATION",
                                   "android.permission.ACCESS_FINE_LOCATION",
                                },
                PermissionToTest = "android.permission.ACCESS_FINE_LOCATION",
                Reason = "Access Location",
                AsPopup = true
            };

            if (!DependencyService.Get<IGetLocPermission>().Has(device))
            {
                DependencyService.Get<IGetLocPermission>().RequestPermissionsReason(device);
                await device.Result.Task;
            }
        }

        /// <summary>
        /// Clears the placeholder on focus so the user types into an empty editor.
        /// </summary>
        private void TxtRemark_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if(TxtRemark.Text.Equals(placeholder))
            {
                TxtRemark.Text = string.Empty;
            }
        }

        /// <summary>
        /// Restores the placeholder when the editor is left blank or holds only whitespace.
        /// </summary>
        private void TxtRemark_Unfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(TxtRemark.Text.Trim()))
            {
                TxtRemark.Text = placeholder;
            }
        }

        async void GetCurrentLocation()
        {

        }

        /// <summary>
        /// Uses binary thresholds: 1536 gives "1.5 KB", 2621440 gives "2.5 MB", and anything under
        /// 1024 stays "0 Bytes".
        /// </summary>
        string GetFileSize(double byteCount)
        {
            string size = "0 Bytes";
            if (byteCount >= 1073741824.0)
                size = String.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
            else if (byteCount >= 1048576.0)
                size = String.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
            else if (byteCount >= 1024.0)
            {
                size = String.Format("{0:##.##}", byteCount / 1024.0) + " KB";
            }

            return size;
        }

        /// <summary>
        /// Clamps to the byte range: -5 gives 0, 300 gives 255, 128 stays 128.
        /// </summary>
        public static byte IntToByte(int i)
        {
            if (i < 0)
            {
                return 0;
            }
            else if (i > 255)
            {
                return 255;
            }
            return System.Convert.ToByte(i);
        }

        /// <summary>
        /// Opens the selfie viewer for the tapped history row. It does nothing if a viewer is
        /// already on top of the navigation stack, which prevents stacked pages on a double tap.
        /// </summary>
        void ImgSelfie_Tapped(object sender, EventArgs e)
        {
            if (App.CheckInternetConnection())
            {
                var isExist = Navigation.NavigationStack;
                if (isExist[isExist.Count - 1].GetType() != typeof(CYROFENSelfieViewer))
                {
                    LstODCheckIODtl AppDtl = (sender as FFImageLoading.Forms.CachedImage).BindingContext as LstODCheckIODtl;

                    // "no_img_ava.png" marks a row with no stored photo, so it shows the toast
                    // instead of opening the viewer.
                    if (AppDtl != null && AppDtl.AttachementLink != null && AppDtl.AttachementLink != "no_img_ava.png")
                    {
                        Navigation.PushAsync(new CYROFENSelfieViewer(AppDtl));
                    }
                    else
                    {
                        HelperToast.LongMessage("No Image Available!");
                    }
                }
            }
            else
            {
                HelperToast.LongMessage(AppResource.AppResources.LInternetConnection);
            }

        }

       /// <summary>
       /// Pages hold ten records, so 25 records give 3 pages. When the last loaded row appears,
       /// index is incremented and that page is fetched if it is still within the total. At index 3
       /// with 25 records the increment reaches 4 and nothing more loads.
       /// </summary>
       async void lstApplication_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

            try
            {
                // A total of zero means history is empty or not yet counted, so scrolling triggers
                // no fetch.
                if (totalAllApplications != 0)
                {
                    var totalpages = Math.Ceiling(Convert.ToDecimal(totalAllApplications) / 10);
                    if (index <= totalpages && objDtl != null && e.Item != null && e.Item == objDtl[objDtl.Count - 1])
                    {
                        index++;
                        if (index <= totalpages)
                        {
                            if (App.CheckInternetConnection())
                            {
                                Indicatior.IsRunning = true;
                                await CallWebserviceForAllLeaveStatus();
                                Indicatior.IsRunning = false;
                            }
                            else
                            {
                                HelperToast.ShortMessage(AppResource.AppResources.LInternetConnection);
                            }
                        }
                    }
                }
            }
            catch(Exception Ex)
            {
                if(Ex != null)
                {
                    Console.WriteLine(Ex.Message);
                }
                
            }
        }


    }
}
