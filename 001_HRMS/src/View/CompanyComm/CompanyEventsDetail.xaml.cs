/*
 * Shows the details of one company event. The constructor keeps the event id and sizes the image
 * slider. Each time the page appears, it checks connectivity, hides the main grid and loads the
 * event from the web service. It then fills the name, detail and date labels and shows the grid
 * again. The event's images are copied into a fresh list that becomes the carousel's items, with a
 * label shown when there are none. The page is its own binding context, so Position raises a
 * change notification for anything bound to it.
 */
using AiForms.Layouts;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.CompanyComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyEventsDetail : ContentPage, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Rebuilt on every successful fetch and then assigned as the carousel's ItemsSource.
        /// </summary>
        List<SbEventImageList> objLstSbEventImageList;
        SbEventImageList objSbEventImageList;

        string strEventDate;
        string strEventName;
        string strEventDetail;
        /// <summary>
        /// Sent as the EventID query value on every appearance.
        /// </summary>
        string _EventId;
        int _position = 0;

        /// <summary>
        /// The slider takes 40% of device height and full width; for example, a device height of
        /// 800 gives a height request of 320.
        /// </summary>
        public CompanyEventsDetail(string EventId, string ImageUrl)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            _EventId = EventId;

            //To Setss the IMages Section
            GrdImageSlider.HeightRequest = (App.DeviceHeight) * (0.40);
            GrdImageSlider.WidthRequest = App.DeviceWidth;

            BindingContext = this;
        }

        /// <summary>
        /// Runs every time the page is shown, so the event is fetched again on each return to the
        /// page. If the fetch fails, the labels receive whatever the string fields last held, which
        /// is null on a first failure.
        /// </summary>
        protected override async void OnAppearing()
        {
            if (App.CheckInternetConnection())
            {
                // Passing false hides GrdMain while loading, and passing true afterwards shows it
                // again.
                DisableAllControls(false);
                actIndicator2.IsRunning = true;
                await CallWebService(_EventId);
                lblEventLabel.Text = strEventName;
                lblEventDetail.Text = strEventDetail;
                lblEventDate.Text = strEventDate;
                actIndicator2.IsRunning = false;
                DisableAllControls(true);
                BindingContext = this;
            }
            else
            {
                // Without a connection, only this alert is shown; no fetch happens and the labels
                // stay unchanged.
                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LInternetConnection, "OK");
            }

        }

        async Task CallWebService(string eventId)
        {
            try
            {
                // The query is formed by appending "EventID=" and the id directly to the service
                // address.
                RootObject_EventListDetail objRootObject = await GetResponseFromWebService.GetResponse<RootObject_EventListDetail>(ServiceURL.GetEventListDetails + "EventID=" + eventId);
                if (objRootObject != null)
                {
                    // A false Flag means the server refused the request, so its own message is
                    // shown instead.
                    if (objRootObject.Flag)
                    {
                        SbEventDetail objSbEventDetail = new SbEventDetail();
                        objLstSbEventImageList = new List<SbEventImageList>();

                        // Only the first entry of SbEventDetails is read; an empty array throws
                        // here and is caught below.
                        objSbEventDetail.EventDt = objRootObject.SbEventDetails[0].EventDt;
                        objSbEventDetail.EventDtl = objRootObject.SbEventDetails[0].EventDtl;
                        objSbEventDetail.EventName = objRootObject.SbEventDetails[0].EventName;
                        objSbEventDetail.SbEventImageList = objRootObject.SbEventDetails[0].SbEventImageList;

                        strEventDate = objRootObject.SbEventDetails[0].EventDt;
                        strEventName = objRootObject.SbEventDetails[0].EventName;
                        strEventDetail = objRootObject.SbEventDetails[0].EventDtl;

                        #region Set the Slider Images, or show the no-images label if Image Count is Zero (0)
                        // With zero images, the label is shown and the carousel still receives the
                        // empty list.
                        if (objRootObject.SbEventDetails[0].SbEventImageList.Count > 0)
                        {
                            lblForNoImages.IsVisible = false;

                            for (int i = 0; i < objRootObject.SbEventDetails[0].SbEventImageList.Count; i++)
                            {
                                // Only EventImage is copied into each new item.
                                objSbEventImageList = new SbEventImageList()
                                {
                                    EventImage = objRootObject.SbEventDetails[0].SbEventImageList[i].EventImage
                                };

                                objLstSbEventImageList.Add(objSbEventImageList);
                            }
                        }
                        else
                        {
                            lblForNoImages.IsVisible = true;
                        }
                        #endregion

                        lstCarouselView.ItemsSource = objLstSbEventImageList;
                    }
                    else
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, objRootObject.Message, "OK");
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the request or from indexing are only logged, and OnAppearing
                // then goes on to show the grid.
                Console.WriteLine(ex.Message);
            }
        }

        void DisableAllControls(bool IsVisible)
        {
            GrdMain.IsVisible = IsVisible;
        }

        public int Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
                // The property name lets bindings on Position re-read the value.
                OnPropertyChanged("Position");
            }
        }
    }
}
