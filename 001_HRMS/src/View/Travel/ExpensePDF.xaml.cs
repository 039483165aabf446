/*
 * A Xamarin.Forms page where the signed-in employee picks a from and a to application number, asks
 * a web service for an expense statement PDF, and opens the returned link. The picks travel
 * through the static SelectedAppNo holder: the constructor clears it, and OnAppearing copies it
 * into the two labels each time the page shows. A search validates the labels, disables input
 * while the service call runs, and on success keeps the link and shows the download button. A
 * toolbar item toggles this page in the favorites repository, reading its StatusMessage after each
 * call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.CommonClass;
using HRMS.AppResource;
using HRMS.ServiceClasses;

namespace HRMS.View.Travel
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpensePDF : ContentPage
	{
		/// <summary>
		/// Set only from a successful response with a non-empty link; until then the download
		/// button stays hidden.
		/// </summary>
		string pdflink = string.Empty;
		/// <summary>
		/// isExists receives the repository's StatusMessage from CheckFavorite, and the value "1"
		/// selects the highlighted icon.
		/// </summary>
		string isExists = "", favoriteStatus = "";

		public ExpensePDF ()
		{
			InitializeComponent ();
			AddFavoriteImage ();

			// Clearing both values makes the first OnAppearing show the "Select Application"
			// placeholders instead of numbers left over from an earlier visit.
			ServiceClasses.ServiceClasses.SelectedAppNo.FromAppNo = null;
			ServiceClasses.ServiceClasses.SelectedAppNo.ToAppNo = null;

			btnDownloadpdf.IsVisible = false;
			NavigationPage.SetBackButtonTitle (this, "");
		}
			
		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			// This runs on every appearance, including the return from ApplicationDetail, so the
			// labels follow whatever the shared holder contains at that moment.
			if (!string.IsNullOrEmpty (ServiceClasses.ServiceClasses.SelectedAppNo.FromAppNo)) {
				lblFromAppNo.Text = ServiceClasses.ServiceClasses.SelectedAppNo.FromAppNo;
			} else {
				lblFromAppNo.Text = "Select Application";
			}
			if (!string.IsNullOrEmpty (ServiceClasses.ServiceClasses.SelectedAppNo.ToAppNo)) {
				lblToAppNo.Text = ServiceClasses.ServiceClasses.SelectedAppNo.ToAppNo;
			} else {
				lblToAppNo.Text = "Select Application";
			}
		}

		async Task CallServiceToGeneratePdf() 
		{
			try 
			{
				// The label texts are placed directly into the query string alongside the employee
				// id.
				var response=await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObject_ExpenseStatementpdf>(ServiceURL.GetExpenseStatement + "?EmpCd=" +App.MyEmployeeId + "&FromApplication="+lblFromAppNo.Text+"&ToApplication="+lblToAppNo.Text);
				if (response!=null) 
				{
					if (response.Flag)
					{
						// A true Flag with an empty link is still treated as failure, and the user
						// sees only a toast.
						if (!string.IsNullOrEmpty (response.AttachementLink)) {

							await DisplayAlert (AppResources.LNotification, "Travel expense pdf generated successfully", "OK");
							btnDownloadpdf.IsVisible = true;
							pdflink = response.AttachementLink;
						} else {
							HelperToast.LongMessage ("Travel expense pdf not generated");

						}
					}
					else{
						await	DisplayAlert (AppResources.LAlert, AppResources.LNotResponding, "OK");

					}
				}
				else{
					await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
				}
			}
			catch(Exception ex)
			{
				// Exceptions are only logged here, so SearchClicked always resumes and re-enables
				// its controls.
				Console.WriteLine (ex.Message);
			}
		}

		async void btnDownloadpdf_Clicked (object sender, EventArgs e)
		{
			if (App.CheckInternetConnection ()) {
				if (pdflink != null) {
					Device.OpenUri (new Uri (pdflink));
				}
			} else {
				await DisplayAlert (AppResources.LAlert, AppResources.LInternetConnection, "OK");
			}
		}

		async void SearchClicked (object sender, EventArgs e)
		{
			if (App.CheckInternetConnection ()) {
				if (string.IsNullOrEmpty (lblFromAppNo.Text) || lblFromAppNo.Text == "Select Application") {
					await DisplayAlert (AppResources.LMessage, "Please Select From Application Number", "OK");
				} else if (string.IsNullOrEmpty (lblToAppNo.Text) || lblToAppNo.Text == "Select Application") {
					await DisplayAlert (AppResources.LMessage, "Please Select To Application Number", "OK");
				} else if (lblFromAppNo.Text.CompareTo (lblToAppNo.Text) != 0) {
					await DisplayAlert (AppResources.LMessage, "Please Enter Same From Application No and To Application No.", "OK");
				} else {
					// Controls stay disabled while the request is awaited, so another search or
					// selection cannot begin before it finishes.
					actIndicator2.IsRunning = true;
					DisableAllControl (false);
					await CallServiceToGeneratePdf ();
					DisableAllControl (true);
					actIndicator2.IsRunning = false;
				}
			}else{
				await	DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
			}
		}

		public async void MoveToAppDeatil(object sender, EventArgs args)
	    {
			try{
		        var obj = sender as Frame;
				// Checking the top of the stack stops a second ApplicationDetail being pushed by a
				// repeated tap; the "ToApp" case also passes the current from number.
				if (obj.ClassId != null && obj.ClassId == "FromApp" && Navigation.NavigationStack [Navigation.NavigationStack.Count - 1].GetType () != typeof(ApplicationDetail)) {
					await Navigation.PushAsync(new ApplicationDetail (obj.ClassId, null));
				}
				if (obj.ClassId != null && obj.ClassId == "ToApp" && Navigation.NavigationStack [Navigation.NavigationStack.Count - 1].GetType () != typeof(ApplicationDetail)) {
					await Navigation.PushAsync(new ApplicationDetail (obj.ClassId, lblFromAppNo.Text));
				}
				// Any new selection can make the earlier link stale, so the button is hidden even
				// when no page was pushed.
				btnDownloadpdf.IsVisible = false;
			}catch (Exception ex){
				Console.WriteLine (ex.Message);
			}
		}

		private void DisableAllControl(bool flag)
		{
			ImgSearch.IsEnabled = flag;
			frmFromApp.IsEnabled = flag;
			frmToApp.IsEnabled = flag;
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true suppresses the default pop; the app's root page is replaced with a
			// new menu instead.
			Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
			return true;
		}

		#region "Favorite"

		/// <summary>
		/// CheckFavorite has to run before SetFavoriteImage because it is what fills isExists.
		/// </summary>
		void AddFavoriteImage(){

			isExists = string.Empty;
			CheckFavorite ();

			ToolbarItem tbi = null;
			tbi = new ToolbarItem("", "favourite_normal.png", () => {});
			this.ToolbarItems.Add(tbi);

			SetFavoriteImage (tbi);
			tbi.Clicked += (sender, e) => {

				// The icon file name acts as the toggle state, so each click flips the icon and
				// calls the matching repository method.
				if((string) tbi.Icon == "favourite_normal.png"){
					tbi.Icon = "favourite_hover.png";
					SetFavorite();
					HelperToast.ShortMessage(Title + " added to favorite.");
				}else{
					tbi.Icon = "favourite_normal.png";
					RemoveFavorite();
					HelperToast.ShortMessage(Title + " removed from favorite.");
				}
			};
		}

		void SetFavoriteImage (ToolbarItem tbi)
		{
			if (isExists == "1") {
				tbi.Icon = "favourite_hover.png";
			} else {
				tbi.Icon = "favourite_normal.png";
			}
		}

		public void SetFavorite()
		{
			// The page on top of the stack is stored by its ToString value together with the title
			// and employee id.
			var CurrPage = Navigation.NavigationStack.LastOrDefault();
			MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, CurrPage.ToString(), App.MyEmployeeId);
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
			isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}
		#endregion
	}
}
