/*
 * Shows one opinion-poll question with radio-button options, lets the current employee submit a
 * choice, and lets the page be marked as a favorite. On its first appearance with a connection,
 * the page fetches the poll, binds the first poll entry to the page, and fills the radio group
 * from its options. Checking a radio button stores the option's id in a field, and the submit
 * button posts that id with the question id and employee code. Handlers are attached in
 * OnAppearing and detached in OnDisappearing, so the order of those two calls keeps each handler
 * attached once. The favorite star state is read from and written to a repository held by
 * MenuMaster.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.CompanyComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpinionPoll : ContentPage
    {
        /// <summary>
        /// answer holds the checked radio button's Id as a string and stays null until a button is
        /// checked; QuestionId comes from the fetched poll and is sent back with the answer.
        /// </summary>
        string answer, QuestionId;
        /// <summary>
        /// 0 until a connected load has finished, then 1, which stops OnAppearing from fetching
        /// again.
        /// </summary>
        int flag;
        string _EmpCode;
        Dictionary<int, String> myList;
        int selectedIndex;
        /// <summary>
        /// Colour swatches for the non-empty options; CallGetWebService appends six entries each
        /// time it takes the success path.
        /// </summary>
        List<Color> KeyColor = new List<Color>();
        /// <summary>
        /// Filled by CheckFavorite from the repository status message; the value "1" means the page
        /// is already a favorite.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";


        public OpinionPoll()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            // Runs before myList is created, so the favorite lookup depends only on Title, which
            // InitializeComponent has already set.
            AddFavoriteImage();

            myList = new Dictionary<int, string>();
            selectedIndex = 0;
            flag = 0;
            _EmpCode = App.MyEmployeeId;
        }
        #region Overridden Method
        protected override async void OnAppearing()
        {
            // Only the list view's visibility follows the connection on every appearance; the rest
            // of the layout is set only by the first-load block below.
            if (!App.CheckInternetConnection())
            {
                AbsListView.IsVisible = false;
            }
            else
            {
                AbsListView.IsVisible = true;
            }
           
            // While offline, flag stays 0, so the poll is fetched on a later appearance once a
            // connection exists.
            if (flag == 0)
            {
                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    stkMain.IsVisible = false;
                    // The main stack stays hidden during the fetch. flag is set to 1 even when the
                    // fetch failed, because CallGetWebService catches its own exceptions and does
                    // not report them.
                    await CallGetWebService();
                    stkMain.IsVisible = true;
                    actIndicator2.IsRunning = false;
                    flag = 1;
                }
                else
                {
                    stkMain.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                    lblQues.IsVisible = false;
                    btnSubmit.IsVisible = false;
                }
               
            }
            // Subscribed on every appearance and removed in OnDisappearing; without the removal,
            // each return to the page would attach one more handler and submit more than once.
            MyRadiouGroup.CheckedChanged += MyRadiouGroup_CheckedChanged;
            btnSubmit.Clicked += BtnSubmit_Clicked;
        }
        #endregion
        #region Onvisibility function
        protected override void OnDisappearing()
        {
            MyRadiouGroup.CheckedChanged -= MyRadiouGroup_CheckedChanged;
            btnSubmit.Clicked -= BtnSubmit_Clicked;
        }
        #endregion
        #region User Define Function
        private void MyRadiouGroup_CheckedChanged(object sender, int e)
        {
            var radiobtn = sender as Controls.CustomRadioButton;
            // Id -1 is ignored, so such a button leaves the previous answer in place.
            if (radiobtn == null || radiobtn.Id == -1)
                return;
            answer = Convert.ToString(radiobtn.Id);
        }

        private async System.Threading.Tasks.Task CallGetWebService()
        {

            try
            {

                // Only the first element of OpinionPoolLst is used in every branch below; the
                // success branch indexes it without checking that the list has any items.
                var rootobj = await ServiceClasses.GetResponseFromWebService.
                    GetResponse<ServiceClasses.ServiceClasses.RootObject_OpinionPoll>(
                        ServiceClasses.ServiceURL.GetOpinionPollOption);

                if (rootobj != null)
                {
                    if (rootobj.Flag)
                    {
                        #region
                        try
                        {
                            
                            stkMain.IsVisible = true;
                            stkForNoRecordFound.IsVisible = false;
                            lblQues.IsVisible = true;
                            btnSubmit.IsVisible = true;
                            ServiceClasses.ServiceClasses.OpinionPoolLst OpinionpolllstObj = new ServiceClasses.ServiceClasses.OpinionPoolLst()
                            {
                                OpiDateRange = rootobj.OpinionPoolLst[0].OpiDateRange,
                                OpinionReview = rootobj.OpinionPoolLst[0].OpinionReview,
                                Option1 = rootobj.OpinionPoolLst[0].Option1,
                                Option2 = rootobj.OpinionPoolLst[0].Option2,
                                Option3 = rootobj.OpinionPoolLst[0].Option3,
                                Option4 = rootobj.OpinionPoolLst[0].Option4,
                                Option5 = rootobj.OpinionPoolLst[0].Option5,
                                Question = rootobj.OpinionPoolLst[0].Question,
                                QuestionID = rootobj.OpinionPoolLst[0].QuestionID,
                            };
                            // Fixed order of the five option texts; index i here lines up with the
                            // i-th '|' segment of OpinionReview further down.
                            List<string> keyWords = new List<string>() { rootobj.OpinionPoolLst[0].Option1,
                                rootobj.OpinionPoolLst[0].Option2, rootobj.OpinionPoolLst[0].Option3,
                                rootobj.OpinionPoolLst[0].Option4, rootobj.OpinionPoolLst[0].Option5 };
                            KeyColor.Add(Color.FromHex("#4fa411"));
                            KeyColor.Add(Color.FromHex("#ee3636"));
                            KeyColor.Add(Color.Aqua);
                            KeyColor.Add(Color.Maroon);
                            KeyColor.Add(Color.Purple);
                            KeyColor.Add(Color.Black);
                            

                            // j advances only for non-empty options, so the n-th non-empty option
                            // takes KeyColor[n-1] even when an earlier option is empty; count
                            // reaches keyWords.Count on the fifth pass, where the gray
                            // "UNANSWERED" swatch is built.
                            int j = 0;
                            int count = 0;
                            foreach (string data in keyWords)
                            {
                                count++;
                               StackLayout sl_main = new StackLayout()
                               {
                                  
                                   Orientation = StackOrientation.Horizontal
                               };
                               if (!string.IsNullOrEmpty(data))
                               {

                                   Image img = new Image()
                                   {
                                       HeightRequest = 20,
                                       WidthRequest = 20,
                                       BackgroundColor =KeyColor[j],
                                   };

                                   Label lbl = new Label()
                                   {
                                       Text = data.ToUpper(),
                                       Margin = new Thickness(0, 0, 7, 0),
                                       TextColor = Color.FromHex("#7e7e7e"),
                                   };

                                   sl_main.Children.Add(img);
                                   j++;
                               }

                                if(count== keyWords.Count)
                                {
                                    Image img2 = new Image()
                                    {
                                        HeightRequest = 20,
                                        WidthRequest = 20,
                                        BackgroundColor = Color.Gray,
                                    };

                                    Label lbl2 = new Label()
                                    {
                                      
                                        Margin = new Thickness(0, 0, 7, 0),
                                        TextColor = Color.FromHex("#7e7e7e"),
                                    };
                                    lbl2.Text = "UNANSWERED";
                                    sl_main.Children.Add(img2);
                                }
                            }

                            if (rootobj.OpinionPoolLst[0].OpinionReview != null)
                            {
                                // OpinionReview is split into one segment per option. Within a
                                // segment, the text after the first '-' is the percentage, padded
                                // with spaces, for example " 60% ".
                                String[] OpirevArr = rootobj.OpinionPoolLst[0].OpinionReview.Split('|');
                                Dictionary<string, double> review = new Dictionary<string, double>();
                                for (int i = 0; i < OpirevArr.Count(); i++)
                                {
                                    // Empty options get no entry, so the dictionary keys are only
                                    // the trimmed texts of non-empty options.
                                    if (string.IsNullOrEmpty(keyWords[i]))
                                        continue;
                                    String[] arrData = OpirevArr[i].Split('-');
                                    // Three-digit case: " 100% " trims to "100%", and Remove(3)
                                    // keeps "100", giving 100.
                                    if (arrData[1].Equals(" 100% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(3))));
                                    }
                                    else if (arrData[1].Equals(" 0% "))
                                    {
                                        // Single-digit cases: " 0% " through " 9% " trim to a
                                        // digit plus '%', and Remove(1) keeps the digit, for
                                        // example " 7% " gives 7.
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 1% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 2% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 3% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 4% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 5% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 6% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 7% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 8% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else if (arrData[1].Equals(" 9% "))
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(1))));
                                    }
                                    else
                                    if (arrData[1].Trim().ToCharArray().Count() >= 3)
                                    {
                                        review.Add(keyWords[i].Trim(), double.Parse((arrData[1].Trim().Remove(2))));
                                    }


                                }
                               // Dictionary.Add throws on a repeated option text, and an exception
                               // here lands in the inner catch after the panels above were already
                               // made visible.
                               OpinionpolllstObj.Value = review;
                            }
                            else
                            {
                                // Without review data an empty dictionary is set, so Value is
                                // never left null on this path.
                                Dictionary<string, double> review = new Dictionary<string, double>();
                                OpinionpolllstObj.Value = review;
                            }
                            

                            QuestionId = rootobj.OpinionPoolLst[0].QuestionID;
                            // Keys 0 to 4 follow the option order. Unlike the swatch loop, only
                            // null is skipped here, so an empty-string option still becomes a
                            // radio item.
                            if (rootobj.OpinionPoolLst[0].Option1 != null)
                            {
                                MyList.Add(0, rootobj.OpinionPoolLst[0].Option1);
                            }
                            if (rootobj.OpinionPoolLst[0].Option2 != null)
                            {
                                MyList.Add(1, rootobj.OpinionPoolLst[0].Option2);
                            }
                            if (rootobj.OpinionPoolLst[0].Option3 != null)
                            {
                                MyList.Add(2, rootobj.OpinionPoolLst[0].Option3);
                            }
                            if (rootobj.OpinionPoolLst[0].Option4 != null)
                            {
                                MyList.Add(3, rootobj.OpinionPoolLst[0].Option4);
                            }
                            if (rootobj.OpinionPoolLst[0].Option5 != null)
                            {
                                MyList.Add(4, rootobj.OpinionPoolLst[0].Option5);
                            }
                            // The poll object, not the page, becomes the binding source, so the
                            // XAML bindings resolve against its Question, date range and Value
                            // properties.
                            BindingContext = OpinionpolllstObj;
                            // The radio items are the option texts in key order. The answer later
                            // sent is the checked button's Id, not the key of this dictionary.
                            MyRadiouGroup.ItemsSource = MyList.Values;
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }



                    }
                    else
                    {
                        // A response whose Flag is false and a null response give the same
                        // no-record layout.
                        stkMain.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                        lblQues.IsVisible = false;
                        btnSubmit.IsVisible = false;
                    }

                }
                else
                {
                    stkMain.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                    lblQues.IsVisible = false;
                    btnSubmit.IsVisible = false;
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }




        private async System.Threading.Tasks.Task CallPostWebService()
        {

            try
            {
                // The payload carries the employee code captured in the constructor, the question
                // id from the last fetch, and the Id string of the checked radio button.
                ServiceClasses.ServiceClasses.OpinionPollFormClass opinionPollForm =
                    new ServiceClasses.ServiceClasses.OpinionPollFormClass()
                    {
                        EmployeeCode = _EmpCode,
                        QuestionID = QuestionId,
                        SelectedOption = answer,
                    };

                String _pdata = JsonConvert.SerializeObject(opinionPollForm);
                var rootobj = await ServiceClasses.GetResponseFromWebService.
                    GetResponsePostData
                    <ServiceClasses.ServiceClasses.RootObject_PostOpinionPoll>
                    (ServiceClasses.ServiceURL.PostOpinionpollOption, _pdata);

                if (rootobj != null)
                {

                    // Both outcomes show the server's Message under the same title, so the user
                    // sees the server's own wording for success and for rejection.
                    if (rootobj.Flag)
                    {
                        await DisplayAlert(AppResource.AppResources.LStatus, rootobj.Message, "OK");

                    }
                    else
                    {
                        await DisplayAlert(AppResource.AppResources.LStatus, rootobj.Message, "OK");

                    }

                }
                else
                {
                    // A null result, where no usable response was returned, gets a generic error
                    // alert; an exception only reaches the console, so the user sees no alert.
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, "OK");

                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

            }
        }


        private async void BtnSubmit_Clicked(object sender, System.EventArgs e)
        {
            // answer is null until a radio button has been checked, so submitting with no choice
            // only shows a toast and sends nothing.
            if (answer != null)
            {

                // The indicator runs for the whole post, including the time the result alert stays
                // open, because CallPostWebService awaits DisplayAlert.
                actIndicator2.IsRunning = true;
                await CallPostWebService();
                actIndicator2.IsRunning = false;
            }
            else
            {
                CommonClass.HelperToast.ShortMessage(AppResource.AppResources.TNoInternetAndData);
            }

        }
        #endregion
        #region property and event handler for binding Chartview
        /// <summary>
        /// Assigning a new dictionary raises a change notification; adding entries to the existing
        /// one, as CallGetWebService does, raises none.
        /// </summary>
        public Dictionary<int, String> MyList
        {
            set
            {
                myList = value;
                NotifyPropertyChanged("MyList");
            }
            get { return myList; }
        }

        public int SelectedIndex
        {
            set
            {

                // Setting the same index again returns early, so no notification is raised.
                if (value == selectedIndex)
                {
                    return;

                }
                selectedIndex = value;
                NotifyPropertyChanged("SelectedIndex");
            }
            get { return selectedIndex; }
        }

        #region Event handler
        /// <summary>
        /// The 'new' keyword hides the PropertyChanged event inherited from the page, so
        /// NotifyPropertyChanged raises only this event, and only its subscribers are told.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion


        protected override bool OnBackButtonPressed()
        {
            // Back replaces the whole main page with a fresh menu instead of popping the
            // navigation stack, and returning true stops the default back handling.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        #endregion
        #region Favorite
        private void AddFavoriteImage()
        {
            // Cleared before the lookup, so a stale value cannot decide the starting icon.
            isExists = String.Empty;

            CheckFavorite();

            ToolbarItem tbi = null;

            // The constructor's action is empty; the toggle logic is attached through the Clicked
            // handler below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {

            }, ToolbarItemOrder.Default, 1);
            this.ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, e) =>
            {
                // The current icon serves as the toggle state: the normal icon means the page is
                // not a favorite yet, so a click adds it and switches to the hover icon, and any
                // other icon removes it.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    CommonClass.HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    CommonClass.HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }

            };
        }

        private void SetFavoriteImage(ToolbarItem tbi)
        {
            // Only the exact status "1" shows the page as a favorite; any other status message
            // shows it as not one.
            if (isExists == "1")
            {
                tbi.Icon = "favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }

        public void SetFavorite()
        {
            // The last page on the navigation stack is stored, by its ToString text, together with
            // the page title and employee id.
            Page lastElement = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, lastElement.ToString(), App.MyEmployeeId);
            // The repository status after the add or removal is kept in favoriteStatus.
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            // The repository reports the lookup result through StatusMessage rather than a return
            // value, so StatusMessage must be read right after this call.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion
    }
}
