/*
 * Shows the signed-in employee's profile as three tabs: personal details, leave balance and
 * company assets. It also lets the employee crop and upload a new photo. On first appearance,
 * OnAppearing wires the tab taps and loads the profile through GetUserData or GetUserDataNew,
 * chosen by App.pname. The loaded data fills the header card and lists and is cached as JSON in
 * App properties. Stacktap_Tapped switches tabs by toggling list visibility, and loads assets on
 * demand. imgEdit_Tapped opens a cropper whose result goes through a size check into
 * UpdateProfile, which posts the image and refreshes the picture.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfile : ContentPage
    {
        /// <summary>
        /// Guards the one-time setup in OnAppearing. It is cleared only after a load finishes, so
        /// returning to the page does not refetch or re-add handlers.
        /// </summary>
        private bool flag = true;
        /// <summary>
        /// Unit suffix ("KB", "MB" or "GB") written by GetFileSize next to the number it returns.
        /// </summary>
        string jp = "";
        public UserProfile()
        {
            InitializeComponent();
            // Requests a full collection before the page starts loading its images.
            GC.Collect();
            // Gives pages pushed from this one an empty back-button title.
            NavigationPage.SetBackButtonTitle(this, "");
        }

        protected override async void OnAppearing()
        {
            try
            {
                // Base call runs first, before the guarded setup below.
                base.OnAppearing();

                if (flag)
                {
                    GC.Collect();

                    // The offline toast is only a notice: setup continues, and the loaders show
                    // their own offline message and skip their requests.
                    if (!App.CheckInternetConnection())
                    {
                        HelperToast.LongMessage(AppResources.OffLineModeAlert);
                    }
                    // The content grid stays hidden and the spinner runs until the profile is
                    // loaded. The loaders' finally blocks and the lines after them undo this.
                    MainGrid.IsVisible = false;
                    actIndicator2.IsRunning = true;
                    // A single recognizer instance is shared by all three tab frames.
                    // Stacktap_Tapped tells the tabs apart by the sender's ClassId.
                    var tapGestureRecognizer = new TapGestureRecognizer();

                    tapGestureRecognizer.Tapped += Stacktap_Tapped;
                    stckTab1.GestureRecognizers.Add(tapGestureRecognizer);
                    stckTab2.GestureRecognizers.Add(tapGestureRecognizer);
                    stckTab3.GestureRecognizers.Add(tapGestureRecognizer);
                    // The personal tab starts out selected, matching ListPersonal being the list
                    // shown first.
                    ImgPersonal.Source = "tab1_sel.png";
                    // When App.pname is "elvaro", photo editing is hidden and disabled, and the
                    // profile is read as RootobjectPersonalInfos into ListLeave. Otherwise the
                    // other response shape is read into ListLeaveNew.
                    if(App.pname == "elvaro")
                    {
                        imgEdit.IsVisible = false;
                        imgEdit.IsEnabled = false;
                        lblImg.IsVisible = false;
                        await GetUserData();
                        // Clearing SelectedItem right away keeps rows from staying highlighted, so
                        // the lists act as display only.
                        ListLeave.ItemSelected += (sender, e) =>
                        {
                            ((ListView)sender).SelectedItem = null;
                        };
                    }
                    else
                    {
                        await GetUserDataNew();
                        ListLeaveNew.ItemSelected += (sender, e) =>
                        {
                            ((ListView)sender).SelectedItem = null;
                        };
                    }

                    ListPersonal.ItemSelected += (sender, e) =>
                    {
                        ((ListView)sender).SelectedItem = null;
                    };

                    ListAsset.ItemSelected += (sender, e) =>
                    {
                        ((ListView)sender).SelectedItem = null;
                    };
                    MainGrid.IsVisible = true;
                    actIndicator2.IsRunning = false;
                    // Cleared only on this path. If an exception skips it, the whole setup runs
                    // again the next time the page appears.
                    flag = false;
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, and the page stays as it was when the
                // exception happened.
                System.Console.WriteLine(ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Another forced collection as the page leaves the screen.
            GC.Collect();
        }

        /// <summary>
        /// Stacktap Gestures listener
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Stacktap_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Taps are ignored while actIndicator2 spins, so the tab cannot change while the
                // first load or an asset fetch is still running.
                if (!actIndicator2.IsRunning)
                {
                    // Assumes every tapped sender is a Frame whose ClassId names the tab. Any
                    // ClassId other than "Tab1" or "Tab2" falls through to the assets branch.
                    string classid = ((Frame)sender).ClassId;

                    if (classid.Equals("Tab1"))
                    {
                        // Re-tapping the tab that is already shown does nothing, because its list
                        // is already visible.
                        if (!ListPersonal.IsVisible)
                        {
                            stckTab1.BackgroundColor = Color.White;
                            ImgPersonal.Source = "tab1_sel.png";
                            // The selected tab gets a white background with accent-colored text
                            // and the "_sel" icon. The other two get the accent background, white
                            // text and the "_nor" icon.
                            LblPersonal.TextColor = Color.FromHex("f15a23");

                            stckTab2.BackgroundColor = Color.FromHex("f15a23");
                            ImgLeave.Source = "tab2_nor.png";
                            LblLeave.TextColor = Color.White;

                            stckTab3.BackgroundColor = Color.FromHex("f15a23");
                            ImgAsset.Source = "tab3_nor.png";
                            LblAsset.TextColor = Color.White;

                            ListPersonal.IsVisible = true;
                            // Both leave lists are hidden, because only one of them is used for a
                            // given App.pname.
                            ListLeave.IsVisible = false;
                            ListLeaveNew.IsVisible = false;
                            GridAsset.IsVisible = false;
                        }

                    }
                    else if (classid.Equals("Tab2"))
                    {
                        // Only one leave list is ever made visible, so at least one of them is
                        // hidden here. The condition therefore holds, and re-tapping this tab
                        // re-applies the same styling.
                        if (!ListLeave.IsVisible ||!ListLeaveNew.IsVisible)
                        {
                            stckTab2.BackgroundColor = Color.White;
                            ImgLeave.Source = "tab2_sel.png";
                            LblLeave.TextColor = Color.FromHex("f15a23");

                            stckTab1.BackgroundColor = Color.FromHex("f15a23");
                            ImgPersonal.Source = "tab1_nor.png";
                            LblPersonal.TextColor = Color.White;

                            stckTab3.BackgroundColor = Color.FromHex("f15a23");
                            ImgAsset.Source = "tab3_nor.png";
                            LblAsset.TextColor = Color.White;

                            ListPersonal.IsVisible = false;
                            // Picks the leave list that matches the loader OnAppearing used for
                            // this App.pname.
                            if(App.pname == "elvaro")
                            {
                                ListLeave.IsVisible = true;
                                ListLeaveNew.IsVisible = false;
                            }                            
                            else
                            {
                                ListLeave.IsVisible = false;
                                ListLeaveNew.IsVisible = true;
                            }
                            GridAsset.IsVisible = false;
                        }
                    }
                    else
                    {
                        // Assets are fetched only when switching to this tab, not when it is
                        // re-tapped while already shown.
                        if (!GridAsset.IsVisible)
                        {
                            stckTab3.BackgroundColor = Color.White;
                            ImgAsset.Source = "tab3_sel.png";
                            LblAsset.TextColor = Color.FromHex("f15a23");

                            // The spinner runs during the fetch, which also blocks further tab
                            // taps until the request returns. When offline, the tab opens with
                            // whatever the asset list showed before.
                            if (App.CheckInternetConnection())
                            {
                                actIndicator2.IsRunning = true;
                                // The tab's own highlight is applied before this await. The other
                                // tabs are restyled and the lists swapped only after the fetch
                                // completes.
                                await CallWebServiceForUserAssets();
                                actIndicator2.IsRunning = false;
                            }

                            stckTab2.BackgroundColor = Color.FromHex("f15a23");
                            ImgLeave.Source = "tab2_nor.png";
                            LblLeave.TextColor = Color.White;

                            stckTab1.BackgroundColor = Color.FromHex("f15a23");
                            ImgPersonal.Source = "tab1_nor.png";
                            LblPersonal.TextColor = Color.White;

                            ListPersonal.IsVisible = false;
                            ListLeave.IsVisible = false;
                            ListLeaveNew.IsVisible = false;
                            GridAsset.IsVisible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        ///  Get user personal information and leave balance
        /// </summary>
        /// <returns></returns>
        private async Task GetUserDataNew()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    // Fetches the profile for App.MyEmployeeId as a query-string parameter. A null
                    // result is treated as a server error below.
                    RootobjectPersonalInfo personal = await GetResponseFromWebService.GetResponse<RootobjectPersonalInfo>(ServiceURL.UserPersonalInfoURL + "?EmpCd=" + App.MyEmployeeId);

                    if (personal != null)
                    {
                        //User Personal Responce
                        if (personal.Flag)
                        {
                            // The rounded transformation is applied only on iOS and Android. On
                            // other platforms the picture is shown unshaped.
                            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
                            {
                                var transformations = new List<FFImageLoading.Work.ITransformation>();


                                transformations.Add(new FFImageLoading.Transformations.RoundedTransformation(100, 0, 0, double.MaxValue));


                                ImgUserProfile.Transformations = transformations;
                            }
                            ImgUserProfile.IsVisible = true;
                            lblImg.IsVisible = false;

                            // Both downsample dimensions use the edit icon's width, which gives a
                            // square decode size.
                            ImgUserProfile.DownsampleWidth = Convert.ToInt32(imgEdit.Width);
                            ImgUserProfile.DownsampleHeight = Convert.ToInt32(imgEdit.Width);
                            // The picture comes from App.MyProfilePicture, not from the response.
                            // The response's Photo field only decides whether the picture or the
                            // initial badge is shown.
                            ImgUserProfile.Source = App.MyProfilePicture;

                            //CardView
                            LblEmployeeCode.Text = personal.TxtEmpCode;
                            LblEmployeeName.Text = personal.TxtFullName;
                            LblEmployeeDesignation.Text = personal.TxtDesignation;

                            //DataList
                            ListPersonal.ItemsSource = personal.SbEmployeePersonalInfo;

                            // A bool's ToString() gives "True" or "False", never an empty string,
                            // so this check passes and the response is always cached as JSON.
                            if (!string.IsNullOrEmpty(personal.Flag.ToString()))
                                App.MyPersonalDetails = JsonConvert.SerializeObject(personal);

                            // With no photo on record, the image is replaced by a label showing
                            // the first letter of the full name on a colored background.
                            if (string.IsNullOrEmpty(personal.Photo))
                            {
                                ImgUserProfile.IsVisible = false;
                                lblImg.IsVisible = true;

                                if (!String.IsNullOrEmpty(personal.TxtFullName))
                                {
                                    // Takes the first character of the name, for example "A" from
                                    // "Anita". The surrounding check ensures the name is not null
                                    // or empty.
                                    lblImg.Text = personal.TxtFullName.Substring(0, 1);

                                    Random rnd = new Random();
                                    List<string> list = new List<string>();
                                    list.Add("#e77663");
                                    list.Add("#f98f51");
                                    list.Add("#15A0C9");
                                    list.Add("#1AC2A1");
                                    list.Add("#1777B6");
                                    list.Add("#EA3399");

                                    // Next(0, 6) returns 0 to 5, one index for each of the six
                                    // colors listed. The badge color can therefore change on every
                                    // load.
                                    int x = rnd.Next(0, 6);
                                    lblImg.BackgroundColor = Color.FromHex(list[x]);
                                }
                            }

                            //Leave
                            RootObjectUserLeave leave = personal.SbEmpLeaveBalance.First();

                            if (!string.IsNullOrEmpty(personal.Flag.ToString()))
                                App.MyLeaveDetails = JsonConvert.SerializeObject(leave);
                        }
                        else if (!personal.Flag)
                        {
                            await DisplayAlert(AppResources.LError, AppResources.LNotGetRecord, "Ok");
                        }

                    }
                    else
                    {
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                    }
                }
                else
                {
                    HelperToast.LongMessage(AppResources.OffLineModeAlert);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            finally
            {
                // The finally block always reveals the grid and stops the spinner, even after an
                // error or offline, so the page never stays hidden.
                MainGrid.IsVisible = true;
                actIndicator2.IsRunning = false;
            }
        }

        /// <summary>
        /// Same flow as GetUserDataNew, but reads the RootobjectPersonalInfos shape. It caches the
        /// entire SbEmpLeaveBalance value as JSON instead of its first entry.
        /// </summary>
        private async Task GetUserData()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    RootobjectPersonalInfos personal = await GetResponseFromWebService.GetResponse<RootobjectPersonalInfos>(ServiceURL.UserPersonalInfoURL + "?EmpCd=" + App.MyEmployeeId);

                    if (personal != null)
                    {
                        if (personal.Flag)
                        {
                            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
                            {
                                var transformations = new List<FFImageLoading.Work.ITransformation>();


                                transformations.Add(new FFImageLoading.Transformations.RoundedTransformation(100, 0, 0, double.MaxValue));


                                ImgUserProfile.Transformations = transformations;
                            }
                            ImgUserProfile.IsVisible = true;
                            lblImg.IsVisible = false;

                            ImgUserProfile.DownsampleWidth = Convert.ToInt32(imgEdit.Width);
                            ImgUserProfile.DownsampleHeight = Convert.ToInt32(imgEdit.Width);
                            ImgUserProfile.Source = App.MyProfilePicture;

                            //CardView
                            LblEmployeeCode.Text = personal.TxtEmpCode;
                            LblEmployeeName.Text = personal.TxtFullName;
                            LblEmployeeDesignation.Text = personal.TxtDesignation;

                            //DataList
                            ListPersonal.ItemsSource = personal.SbEmployeePersonalInfo;

                            if (!string.IsNullOrEmpty(personal.Flag.ToString()))
                                App.MyPersonalDetails = JsonConvert.SerializeObject(personal);

                            if (string.IsNullOrEmpty(personal.Photo))
                            {
                                ImgUserProfile.IsVisible = false;
                                lblImg.IsVisible = true;

                                if (!String.IsNullOrEmpty(personal.TxtFullName))
                                {
                                    lblImg.Text = personal.TxtFullName.Substring(0, 1);

                                    Random rnd = new Random();
                                    List<string> list = new List<string>();
                                    list.Add("#e77663");
                                    list.Add("#f98f51");
                                    list.Add("#15A0C9");
                                    list.Add("#1AC2A1");
                                    list.Add("#1777B6");
                                    list.Add("#EA3399");

                                    int x = rnd.Next(0, 6);
                                    lblImg.BackgroundColor = Color.FromHex(list[x]);
                                }
                            }

                            //Leave
                            if (!string.IsNullOrEmpty(personal.Flag.ToString()))
                                App.MyLeaveDetails = JsonConvert.SerializeObject(personal.SbEmpLeaveBalance);
                        }
                        else if (!personal.Flag)
                        {
                            await DisplayAlert(AppResources.LError, AppResources.LNotGetRecord, "Ok");
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                    }
                }
                else
                {
                    HelperToast.LongMessage(AppResources.OffLineModeAlert);
                }
            }
            catch(Exception ex)
            {
                // Errors are logged only. The finally block below still restores the visible
                // state.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                MainGrid.IsVisible = true;
                actIndicator2.IsRunning = false;
            }
        }

        /// <summary>
        /// Call webservice for get User assets information
        /// </summary>
        /// <returns></returns>
        private async Task CallWebServiceForUserAssets()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    // Requests the employee's assets with the same EmpCd query format as the
                    // profile call.
                    RootobjectAssets assets = await GetResponseFromWebService.GetResponse<RootobjectAssets>(ServiceURL.GetAssets + "?EmpCd=" + App.MyEmployeeId);

                    if (assets != null)
                    {
                        // Flag true binds SbCompanyAssets and shows the list with its title. Flag
                        // false swaps both for the "no record found" view.
                        if (assets.Flag)
                        {
                            ListAsset.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            LstTitle.IsVisible = true;
                            ListAsset.ItemsSource = assets.SbCompanyAssets;
                        }
                        else if (!assets.Flag)
                        {
                            ListAsset.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                            LstTitle.IsVisible = false;
                        }
                    }
                    else
                    {
                        // Only a null response raises the server-error alert. Offline, the method
                        // skips the request without any message.
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            finally
            {
                // Also stops the spinner that Stacktap_Tapped started, which re-enables tab taps
                // even if the request threw.
                actIndicator2.IsRunning = false;
            }
        }

        /// <summary>
        /// Call webservice for update user photo
        /// </summary>
        /// <param name="imagedata"></param>
        /// <returns></returns>
        private async Task UpdateProfile(byte[] imagedata)
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    // Uses actIndicator, a separate spinner from the page-load one, so a photo
                    // upload does not block tab switching.
                    actIndicator.IsRunning = true;

                    // Encodes the whole array, from offset 0 to its full length, as Base64 for the
                    // JSON body.
                    var base64String = Convert.ToBase64String(imagedata.ToArray(),
                                                          0,
                                                          imagedata.ToArray().Length);

                    // The braces after the constructor form an ordinary block, not an object
                    // initializer. The two assignments run right after construction.
                    UpdateProfile objUpdateProfile = new UpdateProfile();
                    {
                        objUpdateProfile.EmpCd = App.MyEmployeeId;
                        objUpdateProfile.Attachment = base64String;

                    }

                    string abc = JsonConvert.SerializeObject(objUpdateProfile);

                    // The service expects a JSON array, so the single serialized object is wrapped
                    // in brackets, for example [{"EmpCd":...,"Attachment":...}].
                    RootObjectUpdateProfile token = await GetResponseFromWebService.GetResponsePostData<RootObjectUpdateProfile>(ServiceURL.UpdateProfile, "[" + abc + "]");

                    if (token != null)
                    {
                        if (token.Flag)
                        {
                            // On success, the global flag is set and the stored profile is updated
                            // with the photo reference the server returned.
                            App.IsPhotoUpdate = true;
                            objUpdateProfile.Photo = token.Photo;
                            App.repoStorage.UpdateProfile(objUpdateProfile);

                            // The new picture is shown from the local bytes instead of being
                            // downloaded again. The lambda opens a fresh stream each time the
                            // source is read.
                            ImgUserProfile.Source = ImageSource.FromStream(() => { return new MemoryStream(imagedata); });

                            await DisplayAlert("Update Photo", "Profile picture updated successfully.", "Ok");
                        }
                        else if (!token.Flag)
                        {
                            // A false Flag clears App.IsPhotoUpdate and shows a retry message. A
                            // null response gets the generic server-error alert instead.
                            App.IsPhotoUpdate = false;
                            await DisplayAlert("Failed", "Can not update profile picture now. Please try again later.", "Ok");
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            finally
            {
                actIndicator.IsRunning = false;
            }
        }

        /// <summary>
        /// Hardware back does not pop this page. It replaces the application's root page with a new
        /// MenuMaster, and returning true suppresses the default back navigation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        /// <summary>
        /// Clamps an int into the byte range. For example, -5 gives 0, 300 gives 255 and 128 gives
        /// 128.
        /// </summary>
        public static byte IntToByte(int i)
        {
            if (i < 0)
                return 0;
            if (i > 255)
                return 255;
            else
                return Convert.ToByte(i);
        }

        /// <summary>
        /// Converts a byte count into the largest fitting binary unit and sets jp to that unit's
        /// name. Counts under 1024 return 0.0 and leave jp as it was.
        /// </summary>
        private double GetFileSize(double byteCount)
        {
            double size = 0.0;

            // The thresholds are 1024³, 1024² and 1024. For example, 3,145,728 bytes fails the
            // first test and matches the second, returning 3.0 with jp set to "MB".
            if (byteCount >= 1073741824.0)
            {
                size = byteCount / 1073741824.0;
                jp = "GB";
            }

            else if (byteCount >= 1048576.0)
            {
                size = byteCount / 1048576.0;
                jp = "MB";
            }

            else if (byteCount >= 1024.0)
            {
                size = byteCount / 1024.0;
                jp = "KB";
            }
            return size;
        }

        private void imgEdit_Tapped(object sender, EventArgs e)
        {
            try
            {
                GC.Collect();
                // The oval crop with equal 100:100 aspect values gives a square crop area for the
                // circular profile picture.
                var cropper = new Stormlion.ImageCropper.ImageCropper
                {
                    CropShape = Stormlion.ImageCropper.ImageCropper.CropShapeType.Oval,
                    AspectRatioX = 100,
                    AspectRatioY = 100,

                    Success = (imageFile) =>
                    {
                        // The cropper's callback runs on the main thread because UpdateProfile
                        // changes views and shows alerts.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Reads the cropped file, whose path the cropper passes to this
                            // callback, fully into memory before checking its size.
                            byte[] data = File.ReadAllBytes(imageFile);

                            // The limit is 2 MiB, inclusive. For example, 2,097,152 bytes gives
                            // exactly 2.0 and is uploaded, while one byte more gives a value just
                            // over 2 and shows the toast.
                            if ((data.Length / 1048576.0) <= 2)
                                await UpdateProfile(data);
                            else
                                HelperToast.LongMessage("Please upload Photo less than 2 MB.");
                        });
                    }

                };

                // Show only opens the cropper and returns, so the collection below runs before the
                // user finishes cropping. The upload happens later, through Success.
                cropper.Show(this);
                GC.Collect();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
