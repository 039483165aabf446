/*
 * Shows a list of company documents fetched from a web service and lets the user open one or mark
 * the page as a favorite. On the first appearance with a connection, CallWebService downloads the
 * list, gives each entry an icon based on its file extension, and binds it to the list view.
 * Tapping a row asks for confirmation and then opens the document link with the device. A toolbar
 * star checks, adds or removes the favorite through the shared repository on MenuMaster, keyed by
 * page title and employee id, and reads the result from its StatusMessage right after each call.
 */
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.CommonClass;
using HRMS.View.MenuMaster;
// using HRMS.Core_Utility;

namespace HRMS.View.CompanyComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Documents : ContentPage
    {
        /// <summary>
        /// Built once, then added to on each successful load, and used as the list view's
        /// ItemsSource.
        /// </summary>
        List<SbDocumentLst> lstObjDocumentList;
        /// <summary>
        /// Stays 0 until a connected load finishes. Because CallWebService catches its own
        /// exceptions, a failed or empty response still sets it to 1, while an offline appearance
        /// leaves it at 0 so the next appearance tries again.
        /// </summary>
        int flag;

        const string PDFImageSourceURL = "pdf.png";
        const string ExcelImageSourceURL = "excelsheet_icon.png";
        const string WordImageSourceURL = "wordfile_icon.png";
        const string PPTImageSourceURL = "ppt_icon.png";
        const string ZIPImageSourceURL = "zip.png";
       

        /// <summary>
        /// Holds the repository's StatusMessage from CheckFavorite, and SetFavoriteImage treats "1"
        /// as already a favorite.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";

        public Documents()
        {
            InitializeComponent();
            GC.Collect();
            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
        }
        /// <summary>
        /// The fetch runs only while flag is 0, so coming back to the page does not reload or
        /// duplicate rows.
        /// </summary>
        protected override async void OnAppearing()
        {
            GC.Collect();
            if (flag == 0)
            {
                if (App.CheckInternetConnection())
                {
                    // The indicator spins only during the awaited call and stops whatever the
                    // outcome, since CallWebService does not throw.
                    actIndicator2.IsRunning = true;
                    await CallWebService();
                    actIndicator2.IsRunning = false;
                    flag = 1;
                }
                else
                {
                    // With no connection the list is hidden and the no-record panel is shown in
                    // its place.
                    lstDocumentList.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
        }

        private async Task CallWebService()
        {
            try
            {
                RootObject_DocumentList documentList = await GetResponseFromWebService.GetResponse<RootObject_DocumentList>(ServiceURL.GetDocumentList);

                if (documentList != null)
                {
                    if (documentList.Flag)
                    {
                        if (lstObjDocumentList == null)
                            lstObjDocumentList = new List<SbDocumentLst>();

                        // Shows the list again if an earlier offline or empty result had replaced
                        // it with the no-record panel.
                        if (!lstDocumentList.IsVisible || stkForNoRecordFound.IsVisible)
                        {
                            lstDocumentList.IsVisible = true;
                            stkForNoRecordFound.IsVisible = false;
                        }

                        // Each entry is copied into a new object so an icon can be attached. The
                        // extension match is exact and case-sensitive: "xlsx" gets
                        // excelsheet_icon.png, while "PDF" or "Docx" match no branch and leave
                        // ImageSourceURL unset.
                        for (int i = 0; i < documentList.SbDocumentLst.Count; i++)
                        {
                            SbDocumentLst objDocumentList = new SbDocumentLst()
                            {
                                DocumentSubject = documentList.SbDocumentLst[i].DocumentSubject,
                                DocumentLink = documentList.SbDocumentLst[i].DocumentLink,
                                DocumentType = documentList.SbDocumentLst[i].DocumentType,
                                DocumentExt = documentList.SbDocumentLst[i].DocumentExt

                            };

                            if (objDocumentList.DocumentExt == "doc" || objDocumentList.DocumentExt == "docx")
                            {
                                objDocumentList.ImageSourceURL = WordImageSourceURL;
                            }
                            else if (objDocumentList.DocumentExt == "xls" || objDocumentList.DocumentExt == "xlsx")
                            {
                                objDocumentList.ImageSourceURL = ExcelImageSourceURL;
                            }
                            else if (objDocumentList.DocumentExt == "pdf")
                            {
                                objDocumentList.ImageSourceURL = PDFImageSourceURL;
                            }
                            else if (objDocumentList.DocumentExt == "ppt" || objDocumentList.DocumentExt == "pptx")
                            {
                                objDocumentList.ImageSourceURL = PPTImageSourceURL;
                            }
                            else if (objDocumentList.DocumentExt == "zip" || objDocumentList.DocumentExt == "rar")
                            {
                                objDocumentList.ImageSourceURL = ZIPImageSourceURL;
                            }

                            lstObjDocumentList.Add(objDocumentList);
                        }
                        // Assigns the same list instance that later loads would append to.
                        lstDocumentList.ItemsSource = lstObjDocumentList;
                    }
                    else
                    {
                        // The service answered but its Flag was false, so the no-record panel is
                        // shown.
                        lstDocumentList.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    // A null response is treated the same as an empty result.
                    lstDocumentList.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, and the list and panels keep their last
                // state.
                Console.WriteLine(ex.Message);
            }
        }

        async void ListOfEvents_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Reads the tapped item, then clears the selection so the row does not stay
                // highlighted.
                var obj = (sender as ListView).SelectedItem as SbDocumentLst;
                (sender as ListView).SelectedItem = null;
                // Rows without a link do nothing.
                if (obj != null && !String.IsNullOrEmpty(obj.DocumentLink))
                {
                    if (await DisplayAlert(HRMS.AppResource.AppResources.LNotification, HRMS.AppResource.AppResources.LDownloadFile, HRMS.AppResource.AppResources.LYes, HRMS.AppResource.AppResources.LNo))
                    {
                        // Runs only after the user picks the localized Yes in the download prompt.
                        Device.OpenUri(new Uri(obj.DocumentLink));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Replaces the whole main page with a new MenuMaster instead of popping the stack, and
            // returning true stops the default back navigation.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        private void AddFavoriteImage()
        {
            // Clears the old result before CheckFavorite fills it from the repository.
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;
            tbi = new ToolbarItem(
             "",
             "favourite_normal.png",
             () =>
             {
             },
             ToolbarItemOrder.Default,
             1);

            this.ToolbarItems.Add(tbi);

            // The starting icon comes from the stored favorite state.
            SetFavoriteImage(tbi);

            // Clicks are handled here rather than in the empty constructor callback.
            tbi.Clicked += (object sender, EventArgs e) =>
            {
                // The current icon is the toggle state: normal means not yet a favorite, so a
                // click adds it and switches to hover, and a second click reverses both.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }
            };
        }

        private void SetFavoriteImage(ToolbarItem tbi)
        {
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
            // The top page of the navigation stack is used, and its ToString value is stored with
            // the title as the favorite's page identifier.
            var page = Navigation.NavigationStack.LastOrDefault<Page>();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, page.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            // The repository reports whether the favorite exists through StatusMessage rather than
            // a return value.
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
    }
}
