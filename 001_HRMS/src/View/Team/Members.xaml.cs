/*
 * Shows the signed-in employee's team members from a web service, and lets the user mark the page
 * as a favorite through a toolbar icon. Each constructor loads the XAML, sets the title and adds
 * the favorite toolbar item. When the page appears and the device is online, OnAppearing hides the
 * grid and disables the layout while it waits for the members request, then shows and enables them
 * again. The favorite state comes from a local repository, which reports each check, add or remove
 * through its StatusMessage. A helper can also fill the same list from stored leave approvals,
 * turning each row into a display item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.AppResource;
using Rg.Plugins.Popup.Services;
// using HRMS.View.PopUps;
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using HRMS.CommonClass;
// using HRMS.Validations;
using HRMS.View.MenuMaster;

namespace HRMS.View.Team
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Members : ContentPage
	{
		#region-----------Private And Public Declaration Session---------------
		private List<LeaveApproval> lstCommanApproval;
		Dictionary<string, string> dicObjForFillData;
		Dictionary<string, string> dicObjForFillRoleType;
		/// <summary>
		/// Set only when the page is built with Fromnotification true; on iOS, OnDisappearing reads
		/// it to decide whether to reset App.N_flag.
		/// </summary>
		public Boolean fromNoti;
		private string Key;
		private string RoleType = App.Role_Id;
		/// <summary>
		/// Holds the repository's StatusMessage after CheckFavorite; the value "1" makes
		/// SetFavoriteImage show the highlighted icon.
		/// </summary>
		private string isExists = "";
		private string favoriteStatus = "";
		TapGestureRecognizer tapGestureRecognizerForSelectAllImage = new TapGestureRecognizer();
		TapGestureRecognizer tapGestureRecognizerForSelectAllLabel = new TapGestureRecognizer();
		ServiceClasses.ServiceClasses.LeaveLst objLeaveLst;
		List<ServiceClasses.ServiceClasses.LeaveLst> objLstLeaveLst;
		List<ServiceClasses.ServiceClasses.LeaveLst> tempobj;
		List<ServiceClasses.ServiceClasses.OnDutyLst> tempobj1;
		/// <summary>
		/// Only the string-flag constructor sets this to true.
		/// </summary>
		private bool IsComesFromHome = false;
		#endregion

		#region ---------------Constructor------------
		public Members()
		{			
			InitializeComponent ();			
			this.Title = AppResource.AppResources.TitleMembers;
			// This must run after Title is set, because the favorite lookup, add and remove all
			// use this.Title as the key.
			AddFavoriteImage();
			NavigationPage.SetBackButtonTitle(this, "");
			IsComesFromHome = false;
		}

		public Members(string Flag = "")
		{
			InitializeComponent();
			this.Title = AppResource.AppResources.TitleMembers;
			AddFavoriteImage();
			NavigationPage.SetBackButtonTitle(this, "");
			IsComesFromHome = true;
		}
		public Members(Boolean Fromnotification = false )
		{
			InitializeComponent();
			this.Title = AppResource.AppResources.TitleMembers;
			AddFavoriteImage();
			NavigationPage.SetBackButtonTitle(this, "");
			if (Fromnotification==true)
			{
				fromNoti = Fromnotification;
			}
			else
			{
				IsComesFromHome = false;
			}
			
		}

		protected async override void OnAppearing()
		{
			try
			{
				// When offline, only a toast appears and the list keeps whatever items it already
				// had.
				if (App.CheckInternetConnection())
				{
					actIndicator1.IsRunning = true;
					// Disabling the layout and hiding the grid blocks taps while the request is
					// pending. CallGetServiceForGetMembers catches its own exceptions, so both are
					// restored even when the request fails.
					DisableAllControl(false);
					MainGrid.IsVisible = false;
					await CallGetServiceForGetMembers();
					MainGrid.IsVisible = true;
					DisableAllControl(true);
					actIndicator1.IsRunning = false;
				}
				else
				{
					CommonClass.HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		protected override void OnDisappearing()
		{
			// On iOS the notification flag is cleared only for pages opened from a notification;
			// on Android it is cleared every time the page disappears.
			if (Device.RuntimePlatform.Equals("iOS") && fromNoti == true)
			{
				App.N_flag = "false";
			}
			if (Device.RuntimePlatform.Equals("Android"))
			{
				App.N_flag = "false";
			}
			App.IsAppResumeFlag = false;
		}
		#endregion

		#region---------Get Data From Sqlite---------------------
		/// <summary>
		/// Each stored approval for key becomes one display item whose TapId is its list index, so
		/// the third row gets TapId 2. Every item gets the same colors, a disabled state and the
		/// unselected check image. A null or empty result shows the no-record panel instead.
		/// </summary>
		private void GetDataFromLocalDB(string key)
		{
			lstCommanApproval = new List<LeaveApproval>();
			lstCommanApproval = MenuMaster.MenuMaster.repoApplicationApproval.GetData(key,null);
			if (lstCommanApproval != null && lstCommanApproval.Count > 0)
			{				
				stkForNoRecordFound.IsVisible = false;
				DisableAllControl(false);
				objLstLeaveLst = new List<ServiceClasses.ServiceClasses.LeaveLst>();
				lstMembers.IsVisible = true;
				for (var i = 0; i < lstCommanApproval.Count; i++)
				{					
					objLeaveLst = new ServiceClasses.ServiceClasses.LeaveLst();
					objLeaveLst.TapId = i;
					objLeaveLst.AppNo = lstCommanApproval[i].AppNo;
					objLeaveLst.EmpNm = lstCommanApproval[i].EmpNm;
					objLeaveLst.FromDate = lstCommanApproval[i].FromDate;
					objLeaveLst.ToDate = lstCommanApproval[i].ToDate;
					objLeaveLst.NoOfLeave = lstCommanApproval[i].NoOfleave;
					objLeaveLst.Reason = lstCommanApproval[i].Reason;
					objLeaveLst.PendingAt = lstCommanApproval[i].PendingAt;
					objLeaveLst.BgMainStackColor = Color.FromHex("#f15a23");
					objLeaveLst.BgColor = Color.FromHex("#FFFFFF");
					objLeaveLst.Enable = false;
					objLeaveLst.CheckSelect = AppResource.AppResources.ImgNotificationSelectionFalse;
					objLstLeaveLst.Add(objLeaveLst);					
				}
				// Binding a freshly built list makes the ListView show the new items.
				lstMembers.ItemsSource = objLstLeaveLst;
			}
			else
			{				
				stkForNoRecordFound.IsVisible = true;
				lstMembers.IsVisible = false;
			}				
		}
		#endregion

		#region---------Call Web Service For Get Data From API---------------------
		private async System.Threading.Tasks.Task CallGetServiceForGetMembers()
		{
			try
			{
				string AppStatus = string.Empty;
				// The employee id is appended right after "EmpCd=", so an id of 1234 makes the URL
				// end in "EmpCd=1234". The service URL must therefore already end with its query
				// separator.
				var obj = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectMembers>(ServiceClasses.ServiceURL.GetTeamMembers + "EmpCd=" + App.MyEmployeeId);
				if (obj != null)
				{
					var lstPersonalInformations = new List<ServiceClasses.ServiceClasses.TmInfoList>();					
					// A false Flag from the service means no members to show. A null response
					// shows a server error alert instead.
					if (obj.Flag)
					{	
						stkForNoRecordFound.IsVisible = false;
						lstMembers.IsVisible = false;
						lstMembers.IsVisible = true;
						// The service's TmInfoList is bound as the items without any mapping.
						lstMembers.ItemsSource = obj.TmInfoList;
					}					
					else
					{						
						stkForNoRecordFound.IsVisible = true;
						lstMembers.IsVisible = false;
					}
				}
				else
				{
					await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
		#endregion

		#region---------------------Tap Event------------------------------- 
		public void lblNorNotification_Tapped(object sender, EventArgs args)
		{
			Label label = sender as Label;
			// ClassId works as a string toggle between "false" and "true"; any other value,
			// including null, becomes "true".
			if (label.ClassId == "false")
			{
				label.ClassId = "true";
			}
			else
			{
				label.ClassId = "false";	
			}
		}
		public void img_Tapped(object sender, EventArgs args)
		{
		}
		public void OnItemTapped(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Disables the making all control.
		/// </summary>
		/// <param name="VisibilityFlag">If set to <c>true</c> visibility flag.</param>
		private void DisableAllControl(bool VisibilityFlag)
		{
			// The flag sets whether the main layout accepts input; it does not change visibility.
			AbsMain.IsEnabled = VisibilityFlag;
			tapGestureRecognizerForSelectAllLabel.Tapped -= new EventHandler(lblNorNotification_Tapped);
		}
		#endregion

		#region -----------Favorite Add, Remove And Checked-------------
		/// <summary>
		/// Adds the favorite image.
		/// </summary>
		void AddFavoriteImage()
		{			
			isExists = string.Empty;
			CheckFavorite();
			ToolbarItem tbi = null;
			// The item's own command does nothing; the Clicked handler attached below does the
			// toggling.
			tbi = new ToolbarItem("", "favourite_normal.png", () =>
			{
				return;
			}, ToolbarItemOrder.Default, 1);
			this.ToolbarItems.Add(tbi);
			// Replaces the starting icon according to isExists, which CheckFavorite filled a few
			// lines earlier.
			SetFavoriteImage(tbi);
			tbi.Clicked += (sender, e) =>
			{
				// The icon file name holds the toggle state. The normal image means the page is
				// not a favorite yet, so a click adds it and switches to the hover image. Any
				// other icon means a click removes it.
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

		/// <summary>
		/// Sets the favorite image.
		/// </summary>
		/// <param name="tbi">Tbi.</param>
		void SetFavoriteImage(ToolbarItem tbi)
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
		/// <summary>
		/// Sets the favorite.
		/// </summary>
		public void SetFavorite()
		{
			// The top page of the navigation stack, as text from ToString, is saved with the title
			// and employee id as the favorite's target.
			var previousPage = Navigation.NavigationStack.LastOrDefault();
			MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, previousPage.ToString(),App.MyEmployeeId);
			favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}

		/// <summary>
		/// Removes the favorite.
		/// </summary>
		public void RemoveFavorite()
		{
			// Removal is keyed only on the title and employee id.
			MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
			favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}

		/// <summary>
		/// Checks the favorite.
		/// </summary>
		public void CheckFavorite()
		{
			// The result comes back through StatusMessage rather than as a return value, so it has
			// to be read right after the call.
			MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
			isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}
		#endregion
	}
}
