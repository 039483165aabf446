/*
 * Runs a suggestion form that loads suggestion types from a web service into a picker, checks the
 * subject and description, and posts the entry as JSON. The picker's display names map to type
 * codes through a dictionary, and the selection handler stores the chosen code in a field that the
 * submit step reads. Event handlers are attached each time the page appears and removed when it
 * disappears. A toolbar star adds the page to, or removes it from, a favorites store shared
 * through MenuMaster.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.Language;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Miscellaneous
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Suggestions : ContentPage
	{
        /// <summary>
        /// Read once when the page is built and sent as the employee code with every submission.
        /// </summary>
        public string _empCode = App.MyEmployeeId;
        /// <summary>
        /// Maps each picker label to its suggestion type code. The placeholder label maps to an
        /// empty code, and Add throws if the service returns the same name twice.
        /// </summary>
        Dictionary<string, string> myDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Set only by pickerSuggestionBox_SelectedIndexChanged and read when the form is posted.
        /// </summary>
        string suggestionCode = string.Empty;
        /// <summary>
        /// Holds the favorites store's status after CheckFavorite; the value "1" means the page is
        /// already a favorite.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";

        public Suggestions ()
		{
			InitializeComponent ();

            NavigationPage.SetBackButtonTitle(this, "");

            AddFavoriteImage();
        }

        protected async override void OnAppearing()
        {
            // If controls were left disabled, for example after going offline, they are turned
            // back on here. Turning them on also reattaches the picker handler.
            if (App.CheckInternetConnection())
            {
                if (!btnsave.IsEnabled)
                    DisableAllControl(true);
                // When the app is resuming, the reload is skipped so the user's picker choice and
                // typed text are kept.
                if (!App.IsAppResumeFlag)
                {
                    actIndicator2.IsRunning = true;
                    await GetDataFromDictionary();
                    actIndicator2.IsRunning = false;
                }
            }
            else
            {
                DisableAllControl(false);
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }

            // Subscribing here and unsubscribing in OnDisappearing keeps one handler per button
            // across repeated appearances.
            btnsave.Clicked += Btnsave_Clicked;
            btncancel.Clicked += Btncancel_Clicked;
        }

        protected override void OnDisappearing()
        {
            btnsave.Clicked -= Btnsave_Clicked;
            btncancel.Clicked -= Btncancel_Clicked;

            // Cleared so that the next normal appearance reloads the suggestion types.
            App.IsAppResumeFlag = false;
        }

        /// <summary>
        /// Rebuilds the dictionary and the picker items from the service. The indicator runs for
        /// the whole rebuild so the selection handler ignores index changes caused by clearing and
        /// adding items.
        /// </summary>
        async Task GetDataFromDictionary()
        {
            actIndicator2.IsRunning = true;
            var ss = await GetResponseFromWebService.GetResponse<Sugg_RootObject>(ServiceURL.SuggestionTypeList);
            if (ss != null)
            {
                if (ss.Flag)
                {
                    myDictionary.Clear();
                    pickerSuggestionBox.Items.Clear();
                    // Added first so it lands at index 0, which Btnsave_Clicked treats as no
                    // selection.
                    myDictionary.Add("Select Suggestion Type", "");
                    for (int i = 0; i < ss.SuggTP.Count; i++)
                    {
                        myDictionary.Add(ss.SuggTP[i].SuggestionTypeNm, ss.SuggTP[i].SuggestionTypeCd);

                    }
                    foreach (var item in myDictionary.Keys)
                    {
                        pickerSuggestionBox.Items.Add(item);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LMessage, ss.Message, AppResources.LOK);
                }
            }
            else
            {
                await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
            }
            actIndicator2.IsRunning = false;
        }


        /// <summary>
        /// Posts the form and reports the result. On success the form is cleared. Any exception is
        /// only written to the console, and the indicator is still switched off afterwards.
        /// </summary>
        public async Task CallWebServiceForForms()
        {
            actIndicator2.IsRunning = true;

            try
            {
                SuggestionBoxClass suggClass = new SuggestionBoxClass();
                suggClass.EmployeeCode = _empCode;
                suggClass.SuggestionCode = suggestionCode;
                suggClass.Subject = txtSubject.Text.Trim();
                suggClass.Description = txtDescription.Text.Trim();

                // Newtonsoft turns the four properties into the JSON body for the POST.
                var jsonString = JsonConvert.SerializeObject(suggClass);
                ServiceClasses.ServiceClasses.RootObject ss = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObject>(ServiceURL.SuggestionBoxForm, jsonString);

                if (ss != null)
                {
                    if (ss.Flag)
                    {
                        HelperToast.LongMessage(ss.Message);
                        ClearForm();
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, ss.Message, AppResources.LOK);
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

            actIndicator2.IsRunning = false;
        }
        /// <summary>
        /// Checks the fields in order and shows one message for the first one that fails. Controls
        /// are disabled during the call so the form cannot be sent twice.
        /// </summary>
        async void Btnsave_Clicked(object sender, EventArgs e)
        {
            // A value of -1, set after ClearForm, and 0, the placeholder, both count as no type
            // chosen.
            if (pickerSuggestionBox.SelectedIndex <= 0)
            {
                await DisplayAlert(AppResources.LMessage, AppResources.LSelectSuggestionType, AppResources.LOK);
                return;
            }
            else if (string.IsNullOrEmpty(txtSubject.Text) || string.IsNullOrEmpty(txtSubject.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, AppResources.LAddSubject, AppResources.LOK);
                return;
            }
            else if (string.IsNullOrEmpty(txtDescription.Text) || string.IsNullOrEmpty(txtDescription.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, AppResources.LAddDescription, AppResources.LOK);
                return;
            }
            else
            {
                if (App.CheckInternetConnection())
                {
                    DisableAllControl(false);
                    actIndicator2.IsRunning = true;
                    await CallWebServiceForForms();
                    actIndicator2.IsRunning = false;
                    DisableAllControl(true);
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                }
            }
        }

        void Btncancel_Clicked(object sender, EventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Changes are ignored while the indicator runs or when nothing is selected. Choosing index
        /// 2 looks up the label at that position and stores its mapped code. After ClearForm sets
        /// -1, the old code stays in the field, but saving is blocked until a new type is chosen.
        /// </summary>
        private void pickerSuggestionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!actIndicator2.IsRunning && pickerSuggestionBox.SelectedIndex >= 0)
            {
                string team = pickerSuggestionBox.Items[pickerSuggestionBox.SelectedIndex];
                if (team != null)
                {
                    suggestionCode = myDictionary[team];
                }
            }
        }


        /// <summary>
        /// Resets the inputs after a successful post or a cancel. The stored code is left as it is.
        /// </summary>
        void ClearForm()
        {
            txtSubject.Text = string.Empty;
            txtDescription.Text = string.Empty;
            pickerSuggestionBox.SelectedIndex = -1;
        }
        /// <summary>
        /// Passing true enables the inputs and reattaches the picker handler; passing false
        /// disables them and detaches it. The indicator ends up stopped either way.
        /// </summary>
        private void DisableAllControl(bool visibilityFlag)
        {
            actIndicator2.IsRunning = true;
            txtSubject.IsEnabled = visibilityFlag;
            txtDescription.IsEnabled = visibilityFlag;
            pickerSuggestionBox.IsEnabled = visibilityFlag;
            btnsave.IsEnabled = visibilityFlag;
            btncancel.IsEnabled = visibilityFlag;
            if (!visibilityFlag)
                pickerSuggestionBox.SelectedIndexChanged -= pickerSuggestionBox_SelectedIndexChanged;
            else
                pickerSuggestionBox.SelectedIndexChanged += pickerSuggestionBox_SelectedIndexChanged;
            actIndicator2.IsRunning = false;
        }

        #region Back Button Override Method
        /// <summary>
        /// Returning true consumes the hardware back press. The root page is replaced with the menu
        /// instead of popping the navigation stack.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
        #endregion

        #region Favorite Management
        /// <summary>
        /// The favorite state is checked before the toolbar item is created, so SetFavoriteImage
        /// can set the first icon. Later clicks toggle the state based on the icon currently shown.
        /// </summary>
        private void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {
            }, 0, 1);
            ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += (sender, e) =>
            {

                // The icon acts as the toggle state: the normal icon means not yet a favorite.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(Title + " removed from favorite.");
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
            // The favorite is recorded under the page title, with the string form of the top page
            // on the navigation stack as its target.
            var pageObject = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, pageObject.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        /// <summary>
        /// Queries the store for this title and employee, then keeps the store's status message for
        /// SetFavoriteImage.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion

    }
}
