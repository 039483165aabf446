/*
 * Shows the signed-in employee's profile, read from the local storage repository, and lets the
 * user replace the profile photo. OnAppearing loads the data once, hiding the main grid behind a
 * spinner while GetUserDataNew fills the header labels and a five-row detail list. Tapping the
 * edit image opens an oval cropper. Its success callback reads the cropped file, checks it against
 * a 2 MB limit and hands the bytes to UpdateProfile. UpdateProfile posts the bytes as base64 and,
 * when the reply's Flag is true, writes the returned photo to local storage and shows the new
 * image.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.QueryExtends;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.View.MenuMaster;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Stormlion.ImageCropper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENProfile : ContentPage
    {
        /// <summary>
        /// True until the first pass through OnAppearing finishes. After that, returning to the
        /// page does not reload data or attach the ItemSelected handler again.
        /// </summary>
        bool flag = true;

        /// <summary>
        /// Unit suffix written by GetFileSize. It keeps its previous value when the byte count is
        /// below 1024.
        /// </summary>
        string jp = "";
        public CYROFENProfile()
        {
            InitializeComponent();
            GC.Collect();
            NavigationPage.SetBackButtonTitle(this, "");
            ImgPersonal.Source = "tab1_nor.png";
            CrossMedia.Current.Initialize();     // Initializing plugin
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // GetUserDataNew catches its own exceptions, so this block completes and clears flag
            // even when loading fails.
            if (flag)
            {
                GC.Collect();
                // Being offline only shows a toast. Loading still goes ahead because the profile
                // comes from the local database.
                if (!App.CheckInternetConnection())
                {
                    HelperToast.LongMessage(AppResource.AppResources.OffLineModeAlert);
                }
                MainGrid.IsVisible = false;
                actIndicator2.IsRunning = true;

                await GetUserDataNew();
                ImgPersonal.Source = "tab1_nor.png";
                // Clears the selection every time a row is picked, so no row stays highlighted.
                ListPersonal.ItemSelected += (s, ev) =>
                {
                    ((ListView)s).SelectedItem = null;
                };
                ListPersonal.IsEnabled = false;

                MainGrid.IsVisible = true;
                actIndicator2.IsRunning = false;
                flag = false;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GC.Collect();
        }

        private async Task GetUserDataNew()
        {
            try
            {
                // Get Users Information for User Profile From Local DB               
                List<StorageList> ListOfStorageData = App.repoStorage.GetAllData();
                // Only exactly one stored row fills the page. With zero or several rows the labels
                // and list keep their XAML defaults.
                if(ListOfStorageData.Count == 1)
                {
                    // Unrecognised RoleID values leave this empty, so the designation line ends
                    // with "()".
                    string roleType = "";
                    if (ListOfStorageData[0].RoleID == "HOD")
                    {
                        roleType = "HOD";
                    }
                    else if (ListOfStorageData[0].RoleID == "EMPROLE")
                    {
                        roleType = "Employee";
                    }
                    else if (ListOfStorageData[0].RoleID == "RPTTO")
                    {
                        roleType = "Reporting To";
                    }

                    // Image From byte to Stream 
                    if (ListOfStorageData[0].Photo != null)
                    {
                        // The factory opens a new MemoryStream over the stored bytes each time the
                        // image source asks for a stream.
                        ImgUserProfile.Source = ImageSource.FromStream(() =>
                        {
                            return new System.IO.MemoryStream(ListOfStorageData[0].Photo);
                        });
                    }
                    else
                    {
                        ImgUserProfile.Source = "user_profile.png";
                    }

                    if (!string.IsNullOrEmpty(ListOfStorageData[0].EmpName))
                    {
                        LblEmployeeName.Text = ListOfStorageData[0].EmpName;
                    }
                    else
                    {
                        LblEmployeeName.Text = "No Name";
                    }

                    if (!string.IsNullOrEmpty(ListOfStorageData[0].EmpCode))
                    {
                        LblEmployeeCode.Text = "EMPLOYEE CODE : " + ListOfStorageData[0].EmpCode;
                    }
                    else
                    {
                        LblEmployeeCode.Text = "00000 - ";
                    }

                    if (!string.IsNullOrEmpty(ListOfStorageData[0].Designation))
                    {
                        LblEmployeeDesignation.Text = ListOfStorageData[0].Designation + "  (" + roleType + ")";
                    }
                    else
                    {
                        LblEmployeeDesignation.Text = "Not Available";
                    }


                    List<PersonalTabData> PersonalList = new List<PersonalTabData>();

                    // Five empty rows are created first, then filled by index: 0 unit, 1
                    // reporting-to, 2 HOD, 3 joining date, 4 grade. The index order is the display
                    // order.
                    for (int i = 0; i < 5; i++)
                    {
                        PersonalTabData objPerTab = new PersonalTabData();
                        PersonalList.Add(objPerTab);
                    }

                    PersonalList[0].Title = AppResource.AppResources.LUnit;
                    PersonalList[1].Title = AppResource.AppResources.LReportingTo;
                    PersonalList[2].Title = AppResource.AppResources.LHOD;
                    PersonalList[4].Title = AppResource.AppResources.LGrade;
                    PersonalList[3].Title = "JOINING DATE";
                    PersonalList[3].Value = ListOfStorageData[0].Join_Dt;
                    PersonalList[0].Value = ListOfStorageData[0].Unit;
                    PersonalList[1].Value = ListOfStorageData[0].ReportingTo;
                    PersonalList[2].Value = ListOfStorageData[0].HOD;
                    PersonalList[4].Value = ListOfStorageData[0].Grade;

                    // Only an exact empty string collapses a row, by hiding it and setting its
                    // height to "0". A null value is not equal to "" and keeps the row visible at
                    // height 40.
                    if (PersonalList[0].Value == "")
                    {
                        PersonalList[0].Visibility = false;
                        PersonalList[0].Height = "0";
                    }
                    else
                    {
                        PersonalList[0].Visibility = true;
                        PersonalList[0].Height = "40";
                    }

                    if (PersonalList[1].Value == "")
                    {
                        PersonalList[1].Visibility = false;
                        PersonalList[1].Height = "0";
                    }
                    else
                    {
                        PersonalList[1].Visibility = true;
                        PersonalList[1].Height = "40";
                    }

                    if (PersonalList[2].Value == "")
                    {
                        PersonalList[2].Visibility = false;
                        PersonalList[2].Height = "0";
                    }
                    else
                    {
                        PersonalList[2].Visibility = true;
                        PersonalList[2].Height = "40";
                    }

                    if (PersonalList[3].Value == "")
                    {
                        PersonalList[3].Visibility = false;
                        PersonalList[3].Height = "0";
                    }
                    else
                    {
                        PersonalList[3].Visibility = true;
                        PersonalList[3].Height = "40";
                    }

                    if (PersonalList[4].Value == "")
                    {
                        PersonalList[4].Visibility = false;
                        PersonalList[4].Height = "0";
                    }
                    else
                    {
                        PersonalList[4].Visibility = true;
                        PersonalList[4].Height = "40";
                    }
                    // Keeps the grade on App so it can be read outside this page.
                    App.EmployeeGrade = ListOfStorageData[0].Grade;
                    // Clearing ItemsSource before assigning the new list makes the ListView rebind
                    // even if the same list type is set again.
                    ListPersonal.ItemsSource = null;
                    ListPersonal.ItemsSource = PersonalList;

                }               
            }
            catch (Exception ex)
            {
                // Any failure while reading or binding the data ends here. The caller still
                // reveals the grid afterwards.
                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, "OK");
                Console.WriteLine(ex.Message);
            }
        }

        private async Task UpdateProfile(byte[] imagedata)
        {
            try
            {
                // When offline, nothing is sent and no message is shown. The finally block still
                // stops the indicator.
                if (App.CheckInternetConnection())
                {
                    actIndicator.IsRunning = true;
                    // The whole image is encoded to base64 text for the Attachment field.
                    string imgdatabs64 = Convert.ToBase64String(imagedata.ToArray(), 0, imagedata.ToArray().Length);
                    UpdateProfile objUpdateProfile = new UpdateProfile()
                    {
                        EmpCd = App.MyEmployeeId,
                        Attachment = imgdatabs64,
                    };

                    string Json = Newtonsoft.Json.JsonConvert.SerializeObject(objUpdateProfile);
                    // The serialized object is wrapped in square brackets, so the body is a
                    // one-element JSON array.
                    RootObjectUpdateProfile mResult = await GetResponseFromWebService.GetResponsePostData<RootObjectUpdateProfile>(ServiceURL.UpdateProfile, "[" + Json + "]");
                    if (mResult != null)
                    {
                        if (mResult.Flag == true)
                        {
                            App.IsPhotoUpdate = true;
                            // Local storage receives the Photo value returned by the server. The
                            // on-screen image, set below, comes from the local cropped bytes
                            // instead.
                            objUpdateProfile.Photo = mResult.Photo;
                            App.repoStorage.UpdateProfile(objUpdateProfile);
                            ImgUserProfile.Source = ImageSource.FromStream(() =>
                            {
                                return new System.IO.MemoryStream(imagedata);
                            });

                            await DisplayAlert("Update Photo", "Profile picture updated successfully.", "Ok");
                        }
                        else if (mResult.Flag == false)
                        {
                            App.IsPhotoUpdate = false;
                            await DisplayAlert("Failed", "Can not update profile picture now. Please try again later.", "Ok");
                        }
                    }
                    else
                        await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, with no alert to the user.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                actIndicator.IsRunning = false;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Replaces the whole MainPage with a fresh MenuMaster. Returning true stops the
            // default back navigation.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        /// <summary>
        /// Clamps an int into the byte range: -5 gives 0, 300 gives 255, 128 gives 128.
        /// </summary>
        public static byte IntToByte(int i)
        {
            if (i < 0)
                return 0;
            if (i > 255)
                return 255;
            return Convert.ToByte(i);
        }

        /// <summary>
        /// Divides by the largest binary unit the count reaches and records its suffix in jp. For
        /// example, 3,145,728 bytes gives 3.0 with "MB", and 1,536 bytes gives 1.5 with "KB". A
        /// count below 1024 returns 0.
        /// </summary>
        private double GetFileSize(double byteCount)
        {
            double size = 0.0;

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

        private void ImgEdit_Tapped(object sender, EventArgs e)
        {
            // This try only covers building and showing the cropper. The work posted through
            // BeginInvokeOnMainThread runs later, outside this catch.
            try
            {
                GC.Collect();

                // The cropper uses an oval crop shape with a 100:100 (square) aspect ratio.
                new ImageCropper
                {
                    CropShape = ImageCropper.CropShapeType.Oval,
                    AspectRatioX = 100,
                    AspectRatioY = 100,
                    Success = (imageFile) =>
                    {
                        // The alerts and image updates in UpdateProfile are run through the main
                        // thread.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            byte[] fileBytes = System.IO.File.ReadAllBytes(imageFile);

                            // The limit is 2 × 1,048,576 bytes. A 1,572,864-byte file gives 1.5
                            // and is uploaded, exactly 2,097,152 bytes gives 2.0 and is still
                            // allowed, and anything larger only shows a toast.
                            double dFileSize = (fileBytes.Length / 1048576.0);
                            if (dFileSize <= 2.0)
                            {
                                await UpdateProfile(fileBytes);
                            }
                            else
                            {
                                HelperToast.LongMessage("Please upload Photo less than 2 MB.");
                            }
                        });
                    }
                }.Show(this);
                GC.Collect();


            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);

            }

        }

    }
}
