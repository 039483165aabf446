/*
 * Drives the dashboard's leave-approval and company-event sections, plus its navigation buttons
 * and Android back handling, as part of the Dashboard page class.
 * CallGetServiceForGetApplicationData fetches pending leave applications, mirrors them into
 * repoApplicationApproval and binds them to lstLeaveApplicationForApproval. The approve and reject
 * handlers copy the tapped row into tempobj, and FunctionForPostData posts it with status A or R
 * and then reloads the list. CallWebServiceForEvents builds up to five tappable event cards in
 * StkForEvents. The navigation handlers check the page type on top of the navigation stack before
 * pushing, and the back override routes Android back presses through an exit prompt while
 * _canClose is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using Xamarin.Forms;
using HRMS.AppResource;
// using HRMS.View.Validate4App;
using Plugin.Geolocator;
using Newtonsoft.Json;

// using static HRMS.FlashNotifcation.Flash.Flash;
// using HRMS.View.Misc;
using HRMS.View.Leave;
using HRMS.View.MenuMaster;
// using HRMS.PageIndicatorNew;
// using HRMS.Pages;
// using HRMS.DependencyServices;
using HRMS.CustomControl;
using HRMS.Interface;
using HRMS.View.Attendance;
using HRMS.View.CompanyComm;
// using HRMS.ListModels;
using HRMS.CommonClass;

namespace HRMS.View.Home
{
    public partial class Dashboard : ContentPage
    {
        /// <summary>
        /// Loads pending ("P") applications of the given kind for the current employee, with at
        /// most listRecordsCount records requested, and toggles the list, no-record panel and
        /// button visibility from the reply. Only the "LA" key rebuilds the list; for any other key
        /// a non-null reply changes nothing on screen. Failures are written to the console and the
        /// previous UI state is kept.
        /// </summary>
        async Task CallGetServiceForGetApplicationData(string key)
        {
            try
            {
                // Waits one second before the request starts, so every call, including the reload
                // after an approve or reject post, is delayed by at least that long.
                await Task.Delay(1000);

                string uri;

                // RoleType is sent only for these pname values. Every other value, including
                // "albefen", gets the query without RoleType.
                if(App.pname!="albefen" && (App.pname=="braleren" || App.pname=="newage" || App.pname=="silver"))
                {
                    uri = ServiceURL.GetLeaveApplication + "UserId=" + App.MyEmployeeId + "&EmpCd=" + App.MyEmployeeId + "&Application=" + key + "&Status=P&RoleType=" + App.Role_Id + "&Count="+ listRecordsCount.ToString();
                }
                else
                {
                    uri = ServiceURL.GetLeaveApplication + "UserId=" + App.MyEmployeeId + "&EmpCd=" + App.MyEmployeeId + "&Application=" + key + "&Status=P" + "&Count=" + listRecordsCount.ToString();
                }
                // A null result is treated like a server failure and falls through to the
                // no-record layout in the outer else branch.
                var result = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObject_ApprovalList>(uri);
                if (result != null)
                {
                    if (key != null && key == "LA")
                    {
                        // Every locally stored approval row for this key is deleted before the
                        // Flag check, so a reply with Flag false leaves the local store empty for
                        // "LA".
                        var lstApproval = MenuMaster.MenuMaster.repoApplicationApproval.GetData(key);
                        foreach (var wifiNetwork in lstApproval)
                        {
                            MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(wifiNetwork);
                        }
                        // objLstLeaveLst is replaced, not cleared, and it is the list the approve
                        // and reject handlers search by tap id, so it always reflects the latest
                        // reply.
                        objLstLeaveLst = new List<LeaveLst>();
                        if (result.Flag)
                        {

                            // Flag true shows the approval list and hides both the plain leave
                            // list and the no-record panel, while the view-all button stays
                            // visible in every branch.
                            btnViewAllApplications.IsVisible = true;
                            lstLeaveApplication.IsVisible = false;
                            stkForNoRecordFound.IsVisible = false;
                            lstLeaveApplicationForApproval.IsVisible = true;

                            // The loop index becomes the row's TapId and the suffix of its button
                            // ids. For example, the third record (i = 2) gets Approve_tapid "A2"
                            // and Reject_tapid "R2", which a button's ClassId must equal for
                            // Approved_Clicked or Rejected_Clicked to find it.
                            for (int i = 0; i < result.LeaveLst.Count; i++)
                            {
                                // Approval fields are pre-filled with the current employee as
                                // approver, today's date via App.GetDate and an empty remark, and
                                // the row starts unselected with grey and white backgrounds.
                                // Status and ids are copied from the server record.
                                LeaveLst l = new LeaveLst()
                                {
                                    TapId = i,
                                    EmpNm = result.LeaveLst[i].EmpNm,
                                    FromDate = result.LeaveLst[i].FromDate,
                                    ToDate = result.LeaveLst[i].ToDate,
                                    NoOfLeave = result.LeaveLst[i].NoOfLeave,
                                    TypeName = result.LeaveLst[i].TypeName,
                                    Reason = result.LeaveLst[i].Reason,
                                    BgMainStackColor = Color.FromHex("#DDDDDD"),
                                    BgColor = Color.FromHex("#FFFFFF"),
                                    CheckSelect = AppResources.ImgNotificationSelectionFalse,
                                    AppNo = result.LeaveLst[i].AppNo,
                                    Aprvby = App.MyEmployeeId,
                                    AprvDt = App.GetDate(DateTime.Now),
                                    AprvRemark = string.Empty,
                                    AprvStatus = result.LeaveLst[i].AprvStatus,
                                    ChkEmp = result.LeaveLst[i].ChkEmp,
                                    CompCd = result.LeaveLst[i].CompCd,
                                    IpAddress = result.LeaveLst[i].IpAddress,
                                    LeaveCd = result.LeaveLst[i].LeaveCd,
                                    LocCd = result.LeaveLst[i].LocCd,
                                    LastUpdate = DateTime.Now.ToString(),
                                    EmpCd = result.LeaveLst[i].EmpCd,
                                    Approve_tapid = "A" + i,
                                    Reject_tapid = "R" + i,
                                    Enable = true
                                };
                                // Each row is written to the local repository as well as to the
                                // in-memory list, so both hold the same records in the same order.
                                MenuMaster.MenuMaster.repoApplicationApproval.Save(l);
                                objLstLeaveLst.Add(l);
                            }
                            // The new list instance is assigned as ItemsSource, so the ListView
                            // rebinds to it.
                            lstLeaveApplicationForApproval.ItemsSource = objLstLeaveLst;
                        }
                        else
                        {
                            // An empty reply for "LA" shows the no-record panel centred in
                            // GrdThirdGridRow and hides both lists.
                            btnViewAllApplications.IsVisible = true;
                            stkForNoRecordFound.IsVisible = true;
                            lstLeaveApplicationForApproval.IsVisible = false;
                            lstLeaveApplication.IsVisible = false;
                            GrdThirdGridRow.HorizontalOptions = LayoutOptions.Center;
                            GrdThirdGridRow.VerticalOptions = LayoutOptions.Center;

                        }
                    }

                }
                else
                {
                    // Same no-record layout as the empty-reply case, used here when the request
                    // returned nothing at all.
                    btnViewAllApplications.IsVisible = true;
                    stkForNoRecordFound.IsVisible = true;
                    lstLeaveApplicationForApproval.IsVisible = false;
                    lstLeaveApplication.IsVisible = false;
                    GrdThirdGridRow.HorizontalOptions = LayoutOptions.Center;
                    GrdThirdGridRow.VerticalOptions = LayoutOptions.Center;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Fetches company events for the employee, with at most listEventCount requested, and
        /// renders up to five of them as cards. Both a null reply and Flag false show
        /// stkForNoRecordFound_event.
        /// </summary>
        async Task CallWebServiceForEvents()
        {
            try
            {
                // The no-record panel is hidden up front and only shown again on a null or
                // unflagged reply. On an exception it stays hidden.
                stkForNoRecordFound_event.IsVisible = false;
                var result = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObject_EventList>(ServiceURL.GetEventList + "EmpCd=" + App.MyEmployeeId + "&Count="+ listEventCount.ToString());

                if (result != null)
                {
                    if (result.Flag)
                    {
                        lstEventList = new ObservableCollection<SbEventLst>();
                        // Existing cards are removed before the new ones are built. If a later
                        // step throws, for example a date parse, the strip is left empty.
                        StkForEvents.Children.Clear();
                        List<ServiceClasses.ServiceClasses.SbEventLst> templist = new List<ServiceClasses.ServiceClasses.SbEventLst>();


                        // LINQ OrderBy is stable, so the three chained sorts give year descending,
                        // then month ascending, then day ascending within a year. For example,
                        // 05/03/2024, 20/01/2024 and 10/12/2023 end up as 20/01/2024, 05/03/2024,
                        // 10/12/2023. Take(5) keeps the first five. Any EventDate not in exact
                        // dd/MM/yyyy format makes ParseExact throw, and the catch below logs it.
                        templist = result.SbEventLst.OrderBy(c => DateTime.ParseExact(c.EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Day)
                        .ToList().OrderBy(c => DateTime.ParseExact(c.EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Month)
                        .ToList().OrderByDescending(c => DateTime.ParseExact(c.EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Year)
                        .Take(5).ToList();
                        for (int i = 0; i < templist.Count; i++)
                        {
                            var le = new ServiceClasses.ServiceClasses.SbEventLst();
                            // The date is parsed again per event to fill the badge: the day number
                            // without padding and the abbreviated month name from the current
                            // culture, for example "5" and "Mar".
                            var date = DateTime.ParseExact(templist[i].EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            le.DateLabel = date.Day.ToString();
                            le.MonthLabel = date.ToString("MMM");


                            // The badge is a half-transparent black square sized at 8% of the
                            // device width and shown at the card's top-left. The month label's
                            // negative top margin pulls it up under the day number.
                            StackLayout EventDateStack = new StackLayout()
                            {
                                HeightRequest = App.DeviceWidth * 0.08,
                                WidthRequest = App.DeviceWidth * 0.08,
                                BackgroundColor = Color.Black,
                                Opacity = 0.5,
                                HorizontalOptions = LayoutOptions.Start,
                                VerticalOptions = LayoutOptions.Start,
                                Children =
                                {
                                    new Label()
                                    {
                                        Text = le.DateLabel,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        TextColor = Color.FromHex("#f15a23"),
                                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                                    },
                                    new Label()
                                    {
                                        Margin = new Thickness(0, -10, 0, 0),
                                            Text = le.MonthLabel,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        TextColor = Color.White,
                                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                    }
                                }
                            };


                            // Children of a Grid with no rows or columns share one cell and later
                            // children draw on top. The placeholder image shows until the event
                            // image loads or if it fails, and the date badge sits above both.
                            Grid EventImageGrid = new Grid()
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Children =
                                {
                                     new Image()
                                    {
                                         Source="no_img_ava.png",
                                        Aspect=Aspect.Fill
                                    },
                                     new Image()
                                    {
                                         Source=templist[i].EventPrimaryImage,
                                        Aspect=Aspect.Fill
                                    },
                                     EventDateStack
                                }
                            };

                            // ClassId carries the EventID so that StackTap_Tapped can read it back
                            // from the tapped layout.
                            StackLayout Main_Stack = new StackLayout()
                            {
                                BackgroundColor = Color.White,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Children =
                                    {
                                        EventImageGrid,
                                        new Label()
                                        {
                                            LineBreakMode=LineBreakMode.TailTruncation,
                                            Text=templist[i].EventName.ToUpper(),
                                            VerticalOptions=LayoutOptions.Center,
                                            HorizontalTextAlignment=TextAlignment.Center,
                                            VerticalTextAlignment=TextAlignment.Center,
                                            TextColor=Color.Black,
                                            FontAttributes=FontAttributes.None,
                                            FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                                        }
                                    },
                                ClassId = templist[i].EventID
                            };
                            // The outer layout gives each card a one-unit grey border through
                            // padding and a square size of 25% of the device height.
                            StackLayout EventMainStackLayout = new StackLayout()
                            {
                                BackgroundColor = Color.FromHex("#e5e5e5"),
                                Padding = new Thickness(1),
                                WidthRequest = App.DeviceHeight * 0.25,
                                HeightRequest = App.DeviceHeight * 0.25,
                                HorizontalOptions = LayoutOptions.Start,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Children =
                                {
                                    Main_Stack
                                }


                            };
                            // The tap recognizer goes on Main_Stack, not on the outer layout,
                            // because StackTap_Tapped casts the sender to StackLayout and reads
                            // Main_Stack's ClassId.
                            TapGestureRecognizer tap = new TapGestureRecognizer();
                            tap.Tapped += StackTap_Tapped;
                            Main_Stack.GestureRecognizers.Add(tap);
                            StkForEvents.Children.Add(EventMainStackLayout);
                        }

                        // Returns after a successful render, so the no-record branches below run
                        // only for an unflagged or null reply.
                        return;
                    }
                    else
                    {
                        stkForNoRecordFound_event.IsVisible = true;
                    }
                }
                else
                {
                    stkForNoRecordFound_event.IsVisible = true;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Posts the rows in tempobj to the approval endpoint with the given status ("A" or "R"
        /// from the button handlers). On success it shows the server message as a toast and reloads
        /// the "LA" list. Error replies and exceptions leave the list as it is.
        /// </summary>
        async Task FunctionForPostData(string Status)
        {
            try
            {
                // The Select lambda writes Status into AprvStatus on each LeaveLst object in
                // tempobj. Those objects come from objLstLeaveLst, so the rows in that list are
                // changed as well before the post is sent.
                ApplicationPostData app = new ApplicationPostData
                {
                    UserId = App.MyEmployeeId,
                    EmpCd = App.MyEmployeeId,
                    Status = Status,
                    Application = "LA",
                    LeaveLst = tempobj.Select(c => { c.AprvStatus = Status; return c; }).ToList(),
                    LCEGLst = null,
                    MissPunchLst = null,
                    OnDutyLst = null,
                    COFFLst=null
                };

                // RoleType is set under the same pname condition used when building the fetch URL,
                // so posts and fetches carry the role for the same set of pname values.
                if(App.pname!="albefen" && (App.pname=="braleren" || App.pname=="newage" || App.pname=="silver"))
                {
                    app.RoleType= App.Role_Id;
                }


                var input = JsonConvert.SerializeObject(app);



                // A null result means no usable reply and shows the server-error alert. Flag false
                // shows a fixed retry message instead.
                var result = await GetResponseFromWebService.GetResponsePostData<RootObject>(ServiceURL.PostApproveApplication, input);
                if (result != null)
                {
                    if (result.Flag)
                    {
                        CommonClass.HelperToast.LongMessage(result.Message);
                        // The reload is skipped if the connection dropped after the post, so the
                        // list can still show rows that the server has already processed.
                        if(App.CheckInternetConnection())
                            await CallGetServiceForGetApplicationData("LA");
                        else
                           await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);

                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, "You cannot approve/reject leave at moment. Please try again later.", AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
      
        /// <summary>
        /// Toggles the filter panel only when none of the four loading indicators is visible or
        /// running, so the panel cannot open while profile, leave, calendar or event data is still
        /// loading.
        /// </summary>
        public async void Filterbutton_Clicked(object sender, EventArgs e)
        {
            if (!GrdactIndicatorForUserProfile.IsVisible && !actIndicatorForLeaveStatus.IsRunning && !GrdactIndicatorForCalendar.IsVisible && !actIndicatorForEvents.IsRunning)
            {
                // Favstk is enabled before the animation runs and disabled again if AnimatePanel
                // left the panel hidden, so it is enabled only while the panel is showing. The
                // page scrolls to the top so that the panel is in view.
                Favstk.IsEnabled = true;
                itm.AnimatePanel();
                await Scrl.ScrollToAsync(0, 0, true);
                if (!itm.PanelShowing)
                    Favstk.IsEnabled = false;
            }
        }

        /// <summary>
        /// Handles taps on event cards, using the EventID stored in the card's ClassId.
        /// </summary>
        private void StackTap_Tapped(object sender, EventArgs e)
        {
            var sd = (sender as StackLayout).ClassId;
            // The push is skipped when CompanyEventsDetail is already on top of the stack, so
            // repeated quick taps do not stack several detail pages. The push is not awaited, so
            // this check runs before any earlier push has finished.
            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(CompanyEventsDetail))
            {
                Navigation.PushAsync(new CompanyEventsDetail(sd,string.Empty));
            }
        }

        /// <summary>
        /// Takes the row whose Approve_tapid equals the button's ClassId, for example "A2" for the
        /// third row, and posts it with status "A" while the leave-status spinner runs.
        /// </summary>
        async void Approved_Clicked(object sender, EventArgs e)
        {
            var button = sender as Button;
            var ApprovedTapId = button.ClassId;
       
            if (!string.IsNullOrEmpty(ApprovedTapId))
            {
                // When ClassId is null or empty, tempobj keeps whatever it held before.
                tempobj = objLstLeaveLst.Where(s => s.Approve_tapid == ApprovedTapId).ToList();
            }
           
            if (App.CheckInternetConnection())
            {
            // The spinner also blocks Filterbutton_Clicked while it runs, and it is stopped after
            // the post and the reload both finish.
            actIndicatorForLeaveStatus.IsRunning = true;
            await FunctionForPostData("A");
            actIndicatorForLeaveStatus.IsRunning=false;
            }
            else
            {
                 await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }
        }
        /// <summary>
        /// Mirror of Approved_Clicked that matches Reject_tapid (for example "R2") and posts status
        /// "R".
        /// </summary>
        async void Rejected_Clicked(object sender, EventArgs e)
        {

            var button = sender as Button;
            var RejectedTapId = button.ClassId;

            if (!string.IsNullOrEmpty(RejectedTapId))
            {  
                tempobj = objLstLeaveLst.Where(s => s.Reject_tapid == RejectedTapId).ToList();
            }
            if (App.CheckInternetConnection())
            {
            actIndicatorForLeaveStatus.IsRunning =true;
            await FunctionForPostData("R");
            actIndicatorForLeaveStatus.IsRunning=false;
            }
            else
            {
                 await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }
        }
        /// <summary>
        /// Users whose Role_Id equals AppResources.LRptto or AppResources.LHOD go to
        /// ApplicationApproval, which receives "home" on Android and no argument on iOS. On any
        /// other platform nothing is pushed for them. All other users go to ApplicationStatus with
        /// the current date as both range bounds.
        /// </summary>
        private void btnViewAllApplications_Clicked(object sender, EventArgs e)
        {
            try
            {
                // For "elvaro" this branch has the same role condition and the same navigation
                // as the next branch.
                if(App.pname!="albefen" && App.pname=="elvaro" && (App.Role_Id == AppResources.LRptto||App.Role_Id == AppResources.LHOD))
                {
                 if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(ApplicationStatus))
                    {
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            Navigation.PushAsync(new ApplicationApproval());
                        }
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                      Navigation.PushAsync(new ApplicationApproval("home"));

                        }
                    }
                }
                else if (App.Role_Id == AppResources.LRptto||App.Role_Id == AppResources.LHOD)
                {
                    if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(ApplicationStatus))
                    {
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            Navigation.PushAsync(new ApplicationApproval());
                        }
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            Navigation.PushAsync(new ApplicationApproval("home"));
                        }
                    }
                }
                else
                {
                    // Non-approvers are sent to their own application status page, so the push is
                    // skipped when that page is already on top.
                    if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(ApplicationStatus))
                    {
                        Navigation.PushAsync(new ApplicationStatus(App.GetDate(CurrentDate), App.GetDate(CurrentDate)));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Opens the leave application form unless it is already the top page. This is the one
        /// handler here that awaits the push.
        /// </summary>
        async void btnApplyForLeave_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(ApplicationForm))
                {
                    await Navigation.PushAsync(new ApplicationForm());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Opens the full event list unless CompanyEvents is already the top page.
        /// </summary>
        private void btnViewEvents_Clicked(object sender, EventArgs e)
        {
            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(CompanyEvents))
            {
                Navigation.PushAsync(new CompanyEvents());
            }
        }

        /// <summary>
        /// Returning true cancels the back navigation. On Android (the platform with a back button,
        /// whose exit ShowExitDialog carries out), while _canClose is true, this shows the exit
        /// prompt and swallows the back press. On other platforms, false lets the default back
        /// handling run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform.Equals("Android"))
            {
                if (_canClose)
                {
                    ShowExitDialog();
                }
                return _canClose;
            }
            return false;
        }

        /// <summary>
        /// Asks whether to exit. On "No" nothing changes and _canClose keeps its value, so the next
        /// back press prompts again.
        /// </summary>
        private async void ShowExitDialog()
        {
            if (await DisplayAlert(AppResources.LApplicationName, AppResources.LExitApp, AppResources.LYes, AppResources.LNo))
            {
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    // The app is closed only on Android, through the platform service registered
                    // for ICloseApp.
                    DependencyService.Get<ICloseApp>().CloseApp();
                }
                // Clearing _canClose makes later back presses return false, so they are no longer
                // intercepted or prompted for.
                _canClose = false;
                this.OnBackButtonPressed();
            }
        }
    }
}
