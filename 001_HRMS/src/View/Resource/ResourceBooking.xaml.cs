/*
 * Drives a resource booking form: when the page appears it loads premises, reasons and resource
 * names from web services into pickers, then wires up selection, time-change and button handlers.
 * Picking a resource name fills its description and selects its premises. Picking a reason records
 * the reason's key in ResourceReasonId. Submit runs a chain of field checks, then serialises every
 * form field into a BookResource and posts it. A favourites toolbar button adds or removes this
 * page through the shared repository held by MenuMaster.
 */
using FFImageLoading.Forms;
using HRMS.AppResource;
// using HRMS.Clearcontent;
using HRMS.CommonClass;
// using HRMS.DependencyInterface;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using StatusBarPage = Xamarin.Forms.NavigationPage;
namespace HRMS.View.Resource
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResourceBooking : ContentPage
	{
		/// <summary>
		/// Holds the last name-service response whose Flag was true and whose list was non-null.
		/// The name picker, the premises lookup and the ResourceId search at submit all read it.
		/// </summary>
		RootObjectName NameResponse = new RootObjectName();
		/// <summary>
		/// Key of the chosen reason, set by the reason picker's handler and copied into the booking
		/// request.
		/// </summary>
		public string ResourceReasonId = "";

		/// <summary>
		/// Maps the service's Value (key) to its Text (shown in the picker). Dictionary.Add throws
		/// on a repeated key, so a second fill must follow a Clear.
		/// </summary>
		Dictionary<string, string> DicPremises = new Dictionary<string, string>();
		Dictionary<string, string> DicReason = new Dictionary<string, string>();


		/// <summary>
		/// Holds repoFavorite.StatusMessage after the existence check; "1" selects the highlighted
		/// toolbar icon.
		/// </summary>
		string isExists = "";
		string favoriteStatus = "";
		public ResourceBooking()
		{
			InitializeComponent();
			NavigationPage.SetBackButtonTitle(this, "");

			// Runs after InitializeComponent, so the favourite lookup uses whatever Title the page
			// has by then.
			AddFavoriteImage();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
			// With no connection the name and reason pickers and both buttons stay disabled. This
			// is checked again below before any data is fetched.
			if (!App.CheckInternetConnection())
			{
				PckrResourceName.IsEnabled = false;
				PckrResourceReason.IsEnabled = false;
				btnSubmit.IsEnabled = false;
				btnCancel.IsEnabled = false;
			}
			else
			{
				PckrResourceName.IsEnabled = true;
				PckrResourceReason.IsEnabled = true;
				btnSubmit.IsEnabled = true;
				btnCancel.IsEnabled = true;
			}

			// Pressing return in the cost entry moves focus to the other-info editor. Pressing
			// return in the visitor name moves it to the address editor.
			EntryEstimatedCost.EntryCompleted += (sender, e) =>
			{
				EditorOtherInfo.Focus();
			};

			LblVisitorName.EntryCompleted += (sender, e) =>
			{
				EditorAddress.Focus();
			};

			// The form and buttons stay hidden while the lookups run and are shown again at the
			// end of this method. The premises picker is never enabled by the user; only the name
			// handler sets its selection.
			TabResource.IsVisible = false;
			BtnGrid.IsVisible = false;
			PckrResourcePremises.IsEnabled = false;

			DatePickerRequesDate.Format = "dd/MM/yyyy";
			DatePickerArrive.Format = "dd/MM/yyyy";
			DatePickerDepart.Format = "dd/MM/yyyy";
			// Dates before today cannot be picked in any of the three date pickers.
			DatePickerRequesDate.MinimumDate = DateTime.Now;
			DatePickerArrive.MinimumDate = DateTime.Now;
			DatePickerDepart.MinimumDate = DateTime.Now;

			if (App.CheckInternetConnection())
			{
				// Lookups only run when App.pname is "elvaro". Otherwise the pickers keep whatever
				// items they already have.
				if (App.pname == "elvaro")
				{
					IndicatiorResource.IsRunning = true;
					// The three calls are awaited one after another, and the pickers are filled
					// only after all have finished.
					await GetPremises();
					await GetReason();
					await GetName();
					IndicatiorResource.IsRunning = false;

					// Clearing first stops a repeat appearance from listing each item twice.
					PckrResourcePremises.Items.Clear();
					PckrResourceReason.Items.Clear();
					PckrResourceName.Items.Clear();

					if (DicPremises != null && DicPremises.Count > 0)
					{
						foreach (string strPr in DicPremises.Values)
						{
							PckrResourcePremises.Items.Add(strPr);
						}
					}

					if (DicReason != null && DicReason.Count > 0)
					{
						foreach (string strRe in DicReason.Values)
						{
							PckrResourceReason.Items.Add(strRe);
						}
					}

					// Assumes SbResourceName is not null. GetName only stores responses that meet
					// this, and otherwise the field keeps its initial object.
					if (NameResponse != null && NameResponse.SbResourceName.Count > 0)
					{
						foreach (SbResourceName obj in NameResponse.SbResourceName)
						{
							PckrResourceName.Items.Add(obj.ResourceNm);
						}
					}
				}
			}
			else
			{
				await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
			}

			// These named handlers are removed again in OnDisappearing, so each appearance
			// attaches them once.
			PckrResourceReason.SelectedIndexChanged += PckrResourceReason_SelectedIndexChanged;
			PckrResourceName.SelectedIndexChanged += PckrResourceName_SelectedIndexChanged;

			btnSubmit.Clicked += BtnSubmit_Clicked;
			btnCancel.Clicked += BtnCancel_Clicked;

			// Time_diff_vistor runs when the arrive or depart time changes, and Time_diff runs
			// when the from or to time changes. Other property changes are ignored.
			ArriveTime.PropertyChanged += async (sender, e) =>
			{
				if (e.PropertyName == TimePicker.TimeProperty.PropertyName)
				{
					await Time_diff_vistor();
				}

			};

			DepartTime.PropertyChanged += async (sender, e) =>
			{
				if (e.PropertyName == TimePicker.TimeProperty.PropertyName)
				{
					await Time_diff_vistor();
				}
			};

			TimePickerTo.PropertyChanged += async (sender, e) =>
			{
				if (e.PropertyName == TimePicker.TimeProperty.PropertyName)
				{
					await Time_diff();
				}
			};

			TimePickerFrom.PropertyChanged += async (sender, e) =>
			{
				if (e.PropertyName == TimePicker.TimeProperty.PropertyName)
				{
					await Time_diff();
				}
			};


			lblContact.EntryTextChanged += OnTextChangedEntry;

			TabResource.IsVisible = true;
			BtnGrid.IsVisible = true;
		}


		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			PckrResourceReason.SelectedIndexChanged -= PckrResourceReason_SelectedIndexChanged;
			PckrResourceName.SelectedIndexChanged -= PckrResourceName_SelectedIndexChanged;
			btnSubmit.Clicked -= BtnSubmit_Clicked;
			btnCancel.Clicked -= BtnCancel_Clicked;
			lblContact.EntryTextChanged -= OnTextChangedEntry;
			// Emptying both dictionaries lets the next OnAppearing call Add for the same keys
			// without throwing.
			DicPremises.Clear();
			DicReason.Clear();
		}

		void PckrResourceName_SelectedIndexChanged(object sender, EventArgs e)
		{
			Picker selectedIndex = sender as Picker;
			// Finds the first resource whose name equals the selected text. First throws if none
			// matches, and the exception is not caught here.
			EditorDescription.Text = NameResponse.SbResourceName.First(x => x.ResourceNm == selectedIndex.Items[selectedIndex.SelectedIndex]).Description;
			var premisesID = NameResponse.SbResourceName.First(x => x.ResourceNm == selectedIndex.Items[selectedIndex.SelectedIndex]).ResourcePreID;
			// The resource's ResourcePreID must be a key in DicPremises; its text is then matched
			// against the premises picker items.
			var Premises = DicPremises.First(x => x.Key == premisesID).Value;
			// Selects the first item that contains the premises text. For example, text "Hall"
			// would match an item "Main Hall" if it came first.
			for (int i = 0; i <= PckrResourcePremises.Items.Count; i++)
			{
				if (PckrResourcePremises.Items[i].Contains(Premises))
				{
					PckrResourcePremises.SelectedIndex = i; break;
				}
			}
		}

		void PckrResourceReason_SelectedIndexChanged(object sender, EventArgs e)
		{
			Picker selectedIndex = sender as Picker;
			// Finds the key by the shown text. If no entry matches, FirstOrDefault yields a
			// default pair, so ResourceReasonId becomes null.
			string Reason = DicReason.FirstOrDefault(x => x.Value == selectedIndex.Items[selectedIndex.SelectedIndex]).Key;
			ResourceReasonId = Reason;
		}

		public void FrameTapped(object sender, EventArgs args)
		{
			// The tapped frame's ClassId picks which date picker is shown, enabled and focused.
			// Any other ClassId does nothing.
			string s = (sender as Frame).ClassId;
			switch (s)
			{
				case "FrmRequestDate":
					DatePickerRequesDate.IsVisible = true;
					DatePickerRequesDate.IsEnabled = true;
					DatePickerRequesDate.Focus();
					break;

				case "FrmDateArrive":
					DatePickerArrive.IsVisible = true;
					DatePickerArrive.IsEnabled = true;
					DatePickerArrive.Focus();
					break;

				case "FrmDateDepart":
					DatePickerDepart.IsVisible = true;
					DatePickerDepart.IsEnabled = true;
					DatePickerDepart.Focus();
					break;
			}
		}

		void OnTextChangedEntry(object sender, EventArgs e)
		{
			Entry editor = sender as Entry;
			string text = editor.Text;

			// If "N", "-" or "." appears anywhere, only the last character is dropped, whatever it
			// is. For example, "98765-" becomes "98765".
			if (text.Contains("N") == true || text.Contains("-") == true || text.Contains(".") == true)
			{
				text = text.Remove(text.Length - 1);
			}

			// Strips every character that is not a word character, dot or hyphen. The 0.5-second
			// timeout makes Regex.Replace throw RegexMatchTimeoutException if matching takes
			// longer.
			text = Regex.Replace(text, @"[^\w\.-]", "",
							 RegexOptions.None, TimeSpan.FromSeconds(0.5));

			editor.Text = text;

			// Only one character is removed per change. Each assignment to Text fires this handler
			// again, so longer text is trimmed step by step down to 15.
			if (text.Length > 15)
			{
				text = text.Remove(text.Length - 1);
				editor.Text = text;
			}
		}

		/// <summary>
		/// A null response shows "not responding". A false Flag shows the server's Message. A true
		/// Flag with a list adds each entry to DicPremises. GetReason and GetName follow the same
		/// pattern.
		/// </summary>
		private async Task GetPremises()
		{
			try
			{
				RootObjectPremises objPremisesResponse = await GetResponseFromWebService.GetResponse<RootObjectPremises>(ServiceURL.GetResourcePremises);
				if (objPremisesResponse != null)
				{
					if (objPremisesResponse.Flag == true)
					{
						if (objPremisesResponse.lstListComboData != null)
						{
							foreach (PremisesList obj in objPremisesResponse.lstListComboData)
							{
								DicPremises.Add(obj.Value, obj.Text);

							}
						}
					}
					else if (objPremisesResponse.Flag == false)
					{
						await DisplayAlert(AppResources.LMessage, objPremisesResponse.Message, AppResources.LOK);
					}
				}
				else
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
			catch (Exception ex)
			{
				// Any exception, including a duplicate-key ArgumentException from Add, is written
				// to the console and reported as the not-responding alert.
				Console.WriteLine(ex.Message);
				if (ex != null)
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
		}

		private async Task GetReason()
		{
			try
			{
				RootObjectReason objResourceReasonResponse = await GetResponseFromWebService.GetResponse<RootObjectReason>(ServiceURL.GetResourceReason);
				if (objResourceReasonResponse != null)
				{
					if (objResourceReasonResponse.Flag == true)
					{
						if (objResourceReasonResponse.lstListComboData != null)
						{
							foreach (ReasonList obj in objResourceReasonResponse.lstListComboData)
							{
								DicReason.Add(obj.Value, obj.Text);

							}
						}
					}
					else if (objResourceReasonResponse.Flag == false)
					{
						await DisplayAlert(AppResources.LMessage, objResourceReasonResponse.Message, AppResources.LOK);
					}
				}
				else
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				if (ex != null)
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
		}

		private async Task GetName()
		{
			try
			{
				RootObjectName objResourceNameResponse = await GetResponseFromWebService.GetResponse<RootObjectName>(ServiceURL.GetResourceName);
				if (objResourceNameResponse != null)
				{
					if (objResourceNameResponse.Flag == true)
					{
						if (objResourceNameResponse.SbResourceName != null)
						{
							// Replaces the whole field only on success, so a failed call leaves
							// the previous names in place.
							NameResponse = objResourceNameResponse;
						}
					}
					else if (objResourceNameResponse.Flag == false)
					{
						await DisplayAlert(AppResources.LMessage, objResourceNameResponse.Message, AppResources.LOK);
					}
				}
				else
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				if (ex != null)
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
		}


		public async Task CallWebServiceForForm()
		{
			try
			{
				// Both the start and end dates come from the single request date. Times use the
				// escaped "hh\:mm" TimeSpan format, so 9:05 becomes "09:05".
				BookResource objBookResource = new BookResource
				{
					EmpCd = App.MyEmployeeId,
					ApplicationDt = App.GetDate(DateTime.Now),
					RequestDate = App.GetDate(DatePickerRequesDate.Date),
					InFromTime = TimePickerFrom.Time.ToString(@"hh\:mm"),
					InToDate = App.GetDate(DatePickerRequesDate.Date),
					InToTime = TimePickerTo.Time.ToString(@"hh\:mm"),
					Remarks = EditorRemarks.Text,
					Purpose = EditorPurpose.Text,
					ResourceReasonId = ResourceReasonId,
					EstimatedCost = EntryEstimatedCost.Text,
					OtherInformation = EditorOtherInfo.Text,
					VisitorName = LblVisitorName.Text,
					Address = EditorAddress.Text,
					ArrivedDate = App.GetDate(DatePickerArrive.Date),
					ArrivedTime = ArriveTime.Time.ToString(@"hh\:mm"),
					LeavedDate = App.GetDate(DatePickerDepart.Date),
					LeaveTime = DepartTime.Time.ToString(@"hh\:mm"),
					ContactNo = lblContact.Text,
					Reason = EditorReason.Text
				};
				// ResourceId is taken from the first resource whose name contains the selected
				// picker text. If none matches, it is never set.
				for (int i = 0; i <= NameResponse.SbResourceName.Count; i++)
				{
					if (NameResponse.SbResourceName[i].ResourceNm.Contains(PckrResourceName.Items[PckrResourceName.SelectedIndex]))
					{
						objBookResource.ResourceId = NameResponse.SbResourceName[i].ResourceID;
						break;
					}
				}
				// The BookResource is serialised with Json.NET and posted. The response Flag
				// decides between a long toast followed by Clearcontent and an alert showing the
				// server's message.
				var json = JsonConvert.SerializeObject(objBookResource);
				RootObjectODApplicationForm objResourceBookingResponse = await GetResponseFromWebService.GetResponsePostData<RootObjectODApplicationForm>(ServiceURL.PostBookResource, json);
				if (objResourceBookingResponse != null)
				{
					if (objResourceBookingResponse.Flag == true)
					{
						HelperToast.LongMessage(objResourceBookingResponse.Message);
						Clearcontent();
					}
					else
					{
						await DisplayAlert(AppResources.LMessage, objResourceBookingResponse.Message, AppResources.LOK);
					}
				}
				else
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				if (ex != null)
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
				}
			}
		}

		async void BtnSubmit_Clicked(object sender, EventArgs e)
		{
			// Submit stays disabled until validation or the post finishes, and every branch below
			// falls through to re-enable it.
			btnSubmit.IsEnabled = false;

			if (PckrResourceName.SelectedIndex == -1)
			{
				// Checks run in order and only the first failing one is reported. The three
				// pickers must have a selection, and the total-hours text must not contain the
				// zero-time text or a minus sign.
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV2, AppResources.LOK);
			}
			else if (PckrResourcePremises.SelectedIndex == -1)
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV3, AppResources.LOK);
			}
			else if (PckrResourceReason.SelectedIndex == -1)
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV4, AppResources.LOK);
			}
			else if (LblTotalHours.Text.Contains(AppResources.LTimeZero))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV5, AppResources.LOK);
			}
			else if (LblTotalHours.Text.Contains("-"))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV5, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty((lblContact.Text)) && lblContact.Text.Length<10)
			{
				// A contact number is optional, but if given it needs at least 10 characters. For
				// example, "12345" is rejected.
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV7, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty(EntryEstimatedCost.Text) && (string.IsNullOrEmpty(EntryEstimatedCost.Text.Trim()) || (float.TryParse(EntryEstimatedCost.Text, out float estimatedCost) && estimatedCost <= 0)))
			{
				// The cost is rejected if it is whitespace only or parses to a number of 0 or
				// less. Text that fails to parse, such as "abc", passes this check. The remaining
				// checks reject text fields that contain only whitespace.
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV8, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty(EditorOtherInfo.Text) && string.IsNullOrEmpty(EditorOtherInfo.Text.Trim()))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV9, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty(EditorPurpose.Text) && string.IsNullOrEmpty(EditorPurpose.Text.Trim()))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV10, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty(EditorRemarks.Text) && string.IsNullOrEmpty(EditorRemarks.Text.Trim()))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV11, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty(LblVisitorName.Text) && string.IsNullOrEmpty(LblVisitorName.Text.Trim()))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV12, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty(EditorAddress.Text) && string.IsNullOrEmpty(EditorAddress.Text.Trim()))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV13, AppResources.LOK);
			}
			else if (!string.IsNullOrEmpty(EditorReason.Text) && string.IsNullOrEmpty(EditorReason.Text.Trim()))
			{
				await DisplayAlert(AppResources.LMessage, AppResources.NewResFormV14, AppResources.LOK);
			}
			else
			{
				// Connectivity is checked again here, because it may have changed since the page
				// appeared.
				if (App.CheckInternetConnection())
				{
					IndicatiorResource.IsRunning = true;
					await CallWebServiceForForm();
					IndicatiorResource.IsRunning = false;
				}
				else
				{
					await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
				}
			}
			btnSubmit.IsEnabled = true;
		}
		private void BtnCancel_Clicked(object sender, EventArgs e)
		{
			// Disabling the button around Clearcontent keeps a second tap from clearing the form
			// while it is still running.
			btnCancel.IsEnabled = false;
			Clearcontent();
			btnCancel.IsEnabled = true;
		}

		private void AddFavoriteImage()
		{
			// The existence check fills isExists before SetFavoriteImage reads it to pick the
			// starting icon.
			isExists = string.Empty;
			CheckFavorite();

			ToolbarItem tbi = null;
			tbi = new ToolbarItem("", "favourite_normal.png", () => { });
			ToolbarItems.Add(tbi);
			SetFavoriteImage(tbi);
			tbi.Clicked += (s, e) =>
			{
				// Whether the page is a favourite is read from the current icon name, not from the
				// repository. Each click flips the icon and then adds or removes the favourite.
				if (tbi.Icon == "favourite_normal.png")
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
			// The page on top of the navigation stack is stored through its ToString value.
			// LastOrDefault returns null on an empty stack, and calling ToString on null would
			// throw.
			var currPage = Navigation.NavigationStack.LastOrDefault();
			MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, currPage.ToString(), App.MyEmployeeId);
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
			// The repository reports its result through StatusMessage, so that value must be read
			// straight after the call.
			isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}
	}
}
