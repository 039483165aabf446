/*
 * Builds and runs a resource booking form in code: a scrolling form of pickers and editors over a
 * busy indicator, with Save and Cancel buttons below. On construction it loads premises and
 * resources from the API in parallel and fills the premises picker. Each premises choice filters
 * the global resource list into the name picker and shows or hides parts of the form. Changing the
 * From or To time recomputes the total-hours label, which validation checks and the posted JSON
 * carries. Saving runs FormValidation and opens a popup, while postData, started from
 * bool_Ok_Submit, builds a JSON string for the premises kind, posts it with WebClient, and on
 * success clears the form and pops the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Acr.UserDialogs;
using HRMS.Controllers;
using HRMS.Controls;
using HRMS.CustomControl;
using HRMS.Model;
using HRMS.Model.BusinessObjects;
using HRMS.View.Login;
using HRMS.View.PopupPages;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Resource
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResourceBooking : ContentPage
    {

        /// <summary>
        /// Builds the controls first so every field exists before the loaders and SetLabes touch
        /// them. FillResource is async void and is not awaited, so the constructor does not wait
        /// for the lists to load.
        /// </summary>
        public ResourceBooking()
        {
            InitializeComponent();
            FillResource();
            SetLabes();
        }

        /// <summary>
        /// Flipped between true and false by IsEmployee_Change and read nowhere else in this class.
        /// </summary>
        private bool chk = true;
        /// <summary>
        /// Resources of the selected premises, in the same order as the PckrResourceName items.
        /// ResourceName_Change and postData index it with the picker's SelectedIndex. It is null
        /// until a premises has been chosen.
        /// </summary>
        private List<ResData> _reslist;
        /// <summary>
        /// Premises returned by resourceMasterAPI. FillPremisesResourceList adds their names to
        /// PckrResourcePremises in the same order, so picker index i always refers to element i
        /// here.
        /// </summary>
        private List<resMasterData> _ResourcePremises;

        #region Controls

        /// <summary>
        /// Holds the scroll view and the busy overlay. ResourcePremises_Change hides it when the
        /// selected premises name equals the user's company name, and FormValidation skips its
        /// visitor checks while it is hidden.
        /// </summary>
        private AbsoluteLayout AbsResource;
        /// <summary>
        /// Scroll view holding the whole form. It is hidden when a premises needs visitor details
        /// or when the selected resource has work_from_home equal to 1.
        /// </summary>
        private ScrollView TabResource;
        private DPPicker DatePickerRequesDate;
        private MyPicker PckrResourceName;
        private MyPicker PckrResourcePremises;
        private MyEditor EditorDescription;
        private MyPicker PckrResourceReason;
        /// <summary>
        /// Grid for the From/To time pickers. It ends up with four auto rows, two from TwoByTwoGrid
        /// and two added after it, which is why ResourcePremises_Change can index rows 0 to 3.
        /// </summary>
        private Grid RowFromToDatePicker;
        private TPPicker TimePickerFrom;
        private TPPicker TimePickerTo;
        /// <summary>
        /// Text is written only by TimeSelected and Init's defaults. FormValidation compares it to
        /// "00:00" and "-00:00", and postData copies it into no_of_hours.
        /// </summary>
        private Span LblTotalHours;
        /// <summary>
        /// Numeric entry whose text is posted as vehicle_no, falling back to "00" or "0" when the
        /// text is null.
        /// </summary>
        private ImageEntry EntryEstimatedCost;
        private MyEditor EditorOtherInfo;
        private MyEditor EditorPurpose;
        private MyEditor EditorRemarks;
        private ImageEntry LblVisitorName;
        private MyEditor EditorAddress;
        private DPPicker DatePickerArrive;
        private TPPicker ArriveTime;
        private DPPicker DatePickerDepart;
        private TPPicker DepartTime;
        private ImageEntry lblContact;
        private MyEditor EditorReason;
        /// <summary>
        /// Stretched over the whole AbsResource area and shown while the loaders or postData are
        /// working.
        /// </summary>
        private ActivityIndicator IndicatiorResource;
        private Grid BtnGrid;
        private Button btnSubmit;
        private Button btnCancel;

        #endregion

        #region Layout

        /// <summary>
        /// Orange used for required-field stars, the visitor section heading and the Save button.
        /// </summary>
        private static readonly Color AccentColor = Color.FromHex("#F15A23");
        private static readonly Color FieldTextColor = Color.FromHex("#7E7E7E");

        /// <summary>
        /// Builds the full visual tree in code: the form stack inside a ScrollView, an
        /// AbsoluteLayout that overlays the busy indicator on it, and a two-row root grid with the
        /// buttons in the auto-height row. Event handlers are attached only after every control
        /// exists. The time pickers forward only changes of the Time property to TimeSelected, so
        /// other property changes do not recompute the total.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundImage = AppResource.AppResources.BackgroundImage;
            Title = AppResource.AppResources.TitleResourceBookingForm;

            var formStack = new StackLayout();

            DatePickerRequesDate = new DPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            var requestDateRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            requestDateRow.Children.Add(FormLabel(IdiomMargin(0), StarSpan(), new Span { Text = AppResource.AppResources.LRequestDate }));
            requestDateRow.Children.Add(DatePickerRequesDate);
            formStack.Children.Add(requestDateRow);

            formStack.Children.Add(FormLabel(IdiomMargin(5), StarSpan(), new Span { Text = AppResource.AppResources.LResourceName }));
            PckrResourceName = new MyPicker { Title = "Select Resource Name", HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            formStack.Children.Add(PckrResourceName);

            formStack.Children.Add(FormLabel(IdiomMargin(5), new Span { Text = AppResource.AppResources.LResourcePremises }));
            PckrResourcePremises = new MyPicker { Title = "Select Resource Premises", HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            formStack.Children.Add(PckrResourcePremises);

            formStack.Children.Add(FormLabel(IdiomMargin(5), new Span { Text = AppResource.AppResources.LResourceDescription }));
            EditorDescription = new MyEditor { IsEnabled = false, Style = GetStyle("myeditor") };
            formStack.Children.Add(EditorDescription);

            formStack.Children.Add(FormLabel(IdiomMargin(5), StarSpan(), new Span { Text = AppResource.AppResources.LResourceReason }));
            PckrResourceReason = new MyPicker { Title = "Select Reason", HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            formStack.Children.Add(PckrResourceReason);

            RowFromToDatePicker = TwoByTwoGrid();
            RowFromToDatePicker.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowFromToDatePicker.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowFromToDatePicker.IsVisible = true;
            Grid.SetRow(RowFromToDatePicker, 1);
            TimePickerFrom = new TPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            TimePickerTo = new TPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            RowFromToDatePicker.Children.Add(FormLabel(IdiomMargin(5), StarSpan(), new Span { Text = AppResource.AppResources.LFromTime }), 0, 0);
            RowFromToDatePicker.Children.Add(FormLabel(IdiomMargin(5), StarSpan(), new Span { Text = AppResource.AppResources.LToTime }), 1, 0);
            RowFromToDatePicker.Children.Add(TimePickerFrom, 0, 1);
            RowFromToDatePicker.Children.Add(TimePickerTo, 1, 1);
            formStack.Children.Add(RowFromToDatePicker);

            LblTotalHours = new Span { Text = "00:00", ForegroundColor = FieldTextColor, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            formStack.Children.Add(FormLabel(IdiomMargin(5), StarSpan(), new Span { Text = AppResource.AppResources.LTotalHours }, LblTotalHours));

            var estimatedCostRow = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = IdiomMargin(5) };
            estimatedCostRow.Children.Add(new Label { Text = AppResource.AppResources.LEstimatedCost, Style = GetStyle("FormKeyLabel") });
            EntryEstimatedCost = new ImageEntry { HorizontalOptions = LayoutOptions.FillAndExpand };
            EntryEstimatedCost.SetValue(ImageEntry.KeyboardProperty, Keyboard.Numeric);
            estimatedCostRow.Children.Add(EntryEstimatedCost);
            formStack.Children.Add(estimatedCostRow);

            formStack.Children.Add(FormLabel(IdiomMargin(5), new Span { Text = AppResource.AppResources.LOtherInfo }));
            EditorOtherInfo = new MyEditor { Style = GetStyle("myeditor") };
            formStack.Children.Add(EditorOtherInfo);

            formStack.Children.Add(FormLabel(IdiomMargin(5), new Span { Text = AppResource.AppResources.LPurpose }));
            EditorPurpose = new MyEditor { Style = GetStyle("myeditor") };
            formStack.Children.Add(EditorPurpose);

            formStack.Children.Add(FormLabel(IdiomMargin(5), new Span { Text = AppResource.AppResources.LRemark }));
            EditorRemarks = new MyEditor { Style = GetStyle("myeditor") };
            formStack.Children.Add(EditorRemarks);

            formStack.Children.Add(new StackLayout { HeightRequest = 7 });
            formStack.Children.Add(new StackLayout { Style = GetStyle("BlackBorderStyle"), HorizontalOptions = LayoutOptions.FillAndExpand });
            formStack.Children.Add(new Label
            {
                Text = AppResource.AppResources.LVisitorInfo,
                Style = GetStyle("FormKeyLabel"),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = AccentColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            });
            formStack.Children.Add(new StackLayout { Style = GetStyle("BlackBorderStyle"), HorizontalOptions = LayoutOptions.FillAndExpand });
            formStack.Children.Add(new StackLayout { HeightRequest = 5 });

            formStack.Children.Add(new Label { Text = AppResource.AppResources.NewResFormFnameVisitor, Style = GetStyle("FormKeyLabel") });
            LblVisitorName = new ImageEntry { HorizontalOptions = LayoutOptions.FillAndExpand };
            formStack.Children.Add(LblVisitorName);

            formStack.Children.Add(new Label { Text = AppResource.AppResources.NewResAddr, Style = GetStyle("FormKeyLabel"), Margin = IdiomMargin(5) });
            EditorAddress = new MyEditor { Style = GetStyle("myeditor") };
            formStack.Children.Add(EditorAddress);

            var arriveGrid = TwoByTwoGrid();
            arriveGrid.Margin = new Thickness(0, 10, 0, 0);
            arriveGrid.IsVisible = true;
            DatePickerArrive = new DPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            ArriveTime = new TPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            arriveGrid.Children.Add(FormLabel(IdiomMargin(5), new Span { Text = AppResource.AppResources.LArrivedDate }), 0, 0);
            arriveGrid.Children.Add(FormLabel(IdiomMargin(5), new Span { Text = AppResource.AppResources.LArrivedTime }), 1, 0);
            arriveGrid.Children.Add(DatePickerArrive, 0, 1);
            arriveGrid.Children.Add(ArriveTime, 1, 1);
            formStack.Children.Add(arriveGrid);

            var departGrid = TwoByTwoGrid();
            departGrid.IsVisible = true;
            departGrid.Margin = IdiomMargin(5);
            DatePickerDepart = new DPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            DepartTime = new TPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = FieldTextColor };
            departGrid.Children.Add(FormLabel(null, new Span { Text = AppResource.AppResources.LLeaveTime }), 1, 0);
            departGrid.Children.Add(FormLabel(null, new Span { Text = AppResource.AppResources.LLeaveDate }), 0, 0);
            departGrid.Children.Add(DatePickerDepart, 0, 1);
            departGrid.Children.Add(DepartTime, 1, 1);
            formStack.Children.Add(departGrid);

            var contactRow = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = IdiomMargin(5) };
            contactRow.Children.Add(FormLabel(null, new Span { Text = AppResource.AppResources.LContactNo }));
            lblContact = new ImageEntry { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.Transparent };
            lblContact.SetValue(ImageEntry.KeyboardProperty, Keyboard.Telephone);
            contactRow.Children.Add(lblContact);
            formStack.Children.Add(contactRow);

            var reasonStack = new StackLayout { Margin = IdiomMargin(5) };
            reasonStack.Children.Add(FormLabel(null, new Span { Text = AppResource.AppResources.LReason }));
            EditorReason = new MyEditor { Style = GetStyle("myeditor") };
            Grid.SetColumn(EditorReason, 1);
            Grid.SetRow(EditorReason, 1);
            reasonStack.Children.Add(EditorReason);
            formStack.Children.Add(reasonStack);

            TabResource = new ScrollView
            {
                Padding = new OnIdiom<Thickness> { Phone = new Thickness(10, 5, 10, 5), Tablet = new Thickness(20, 10, 20, 10) },
                Content = formStack
            };
            AbsoluteLayout.SetLayoutFlags(TabResource, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(TabResource, new Rectangle(0, 0, 1, 1));

            IndicatiorResource = new ActivityIndicator { Style = GetStyle("ActivityIndicator") };
            AbsoluteLayout.SetLayoutFlags(IndicatiorResource, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(IndicatiorResource, new Rectangle(0, 0, 1, 1));

            AbsResource = new AbsoluteLayout { IsEnabled = true, IsVisible = true };
            Grid.SetRow(AbsResource, 0);
            AbsResource.Children.Add(TabResource);
            AbsResource.Children.Add(IndicatiorResource);

            btnSubmit = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AccentColor,
                TextColor = Color.White,
                Text = AppResource.AppResources.BSave
            };
            Grid.SetColumn(btnSubmit, 0);

            btnCancel = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#B0B0B0"),
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = AppResource.AppResources.BCancel
            };
            Grid.SetColumn(btnCancel, 1);

            BtnGrid = new Grid
            {
                ColumnSpacing = 3,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Start,
                Padding = new OnIdiom<Thickness> { Phone = new Thickness(10, 5, 10, 10), Tablet = new Thickness(20, 10, 20, 10) }
            };
            BtnGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            BtnGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            Grid.SetRow(BtnGrid, 1);
            BtnGrid.Children.Add(btnSubmit);
            BtnGrid.Children.Add(btnCancel);
            btnSubmit.Clicked += OnClickBookingRequestNew;
            btnCancel.Clicked += onClickCancel;
            PckrResourcePremises.SelectedIndexChanged += ResourcePremises_Change;
            PckrResourceName.SelectedIndexChanged += ResourceName_Change;
            TimePickerFrom.PropertyChanged += (s, e) => { if (e.PropertyName == TimePicker.TimeProperty.PropertyName) TimeSelected(s, e); };
            TimePickerTo.PropertyChanged += (s, e) => { if (e.PropertyName == TimePicker.TimeProperty.PropertyName) TimeSelected(s, e); };

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.Children.Add(AbsResource);
            rootGrid.Children.Add(BtnGrid);

            Content = rootGrid;
        }

        /// <summary>
        /// Looks up a style by key in the application resources and casts it to Style.
        /// </summary>
        private static Style GetStyle(string key)
        {
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Phones get the given top margin and tablets a fixed top margin of 15. The OnIdiom value
        /// is converted to a plain Thickness for the current device when it is returned.
        /// </summary>
        private static Thickness IdiomMargin(double phoneTop)
        {
            return new OnIdiom<Thickness> { Phone = new Thickness(0, phoneTop, 0, 0), Tablet = new Thickness(0, 15, 0, 0) };
        }

        /// <summary>
        /// Red-orange star span placed before labels of required fields.
        /// </summary>
        private static Span StarSpan()
        {
            return new Span { Text = AppResource.AppResources.LStar, ForegroundColor = AccentColor };
        }

        /// <summary>
        /// Joins the spans, in order, into one formatted label with the FormKeyLabel style. A null
        /// margin leaves the label's default margin in place.
        /// </summary>
        private static Label FormLabel(Thickness? margin, params Span[] spans)
        {
            var formatted = new FormattedString();
            foreach (var span in spans)
            {
                formatted.Spans.Add(span);
            }

            var label = new Label { Style = GetStyle("FormKeyLabel"), FormattedText = formatted };
            if (margin.HasValue)
            {
                label.Margin = margin.Value;
            }
            return label;
        }

        /// <summary>
        /// Two equal-width star columns over two auto-height rows, used by the time and visitor
        /// date/time rows.
        /// </summary>
        private static Grid TwoByTwoGrid()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            return grid;
        }

        #endregion

        #region Methods 

        /// <summary>
        /// Prefills the contact field with the logged-in user's mobile number so visitor validation
        /// can pass without typing.
        /// </summary>
        private void SetLabes()
        {

            lblContact.Text = App.UserData.userdetail.mobile_no;
        }
        /// <summary>
        /// Reconfigures the form for the chosen premises. When the name matches the user's company,
        /// only AbsResource is hidden. Otherwise the form is shown, reasons come from the premises'
        /// resourcetype list, and _reslist is refilled from App.ResourceList by premises id.
        /// </summary>
        private void ResourcePremises_Change(object sender, EventArgs e)
        {
            try
            {
                // With no selection the index is -1, so the list indexer throws and the empty
                // catch leaves the form unchanged.
                var item = _ResourcePremises[PckrResourcePremises.SelectedIndex];
                if (App.UserData.companydetail.name != PckrResourcePremises.Items[PckrResourcePremises.SelectedIndex])
                {
                    // Visitor premises hide TabResource, collapse time-grid rows 2 and 3 to height
                    // 1 and keep rows 0 and 1 auto-sized. Other premises do the reverse.
                    if (item.visitor_required == true)
                    {
                        TabResource.IsVisible = false;
                        RowFromToDatePicker.RowDefinitions[2].Height = 1;
                        RowFromToDatePicker.RowDefinitions[3].Height = 1;

                        RowFromToDatePicker.IsVisible = true;

                        RowFromToDatePicker.RowDefinitions[0].Height = GridLength.Auto;
                        RowFromToDatePicker.RowDefinitions[1].Height = GridLength.Auto;
                    }
                    else
                    {
                        RowFromToDatePicker.IsVisible = false;
                        RowFromToDatePicker.RowDefinitions[0].Height = 1;
                        RowFromToDatePicker.RowDefinitions[1].Height = 1;

                        TabResource.IsVisible = true;


                        RowFromToDatePicker.RowDefinitions[2].Height = GridLength.Auto;
                        RowFromToDatePicker.RowDefinitions[3].Height = GridLength.Auto;
                    }
                    PckrResourceReason.ItemsSource = item.resourcetype;

                    // Filtering keeps the App.ResourceList order, and PckrResourceName is built
                    // from the same list, so their indexes stay aligned.
                    _reslist = App.ResourceList.Where(c => c.resource_premises_id == item.premises_resources_id).ToList();
                    PckrResourceName.ItemsSource = _reslist.Select(r => r.resource_name).ToList();

                    PckrResourceReason.SelectedIndex = 0;
                    PckrResourceName.SelectedIndex = 0;

                    // Called directly after selecting index 0, so the description and request date
                    // update for the first resource of the new premises.
                    ResourceName_Change(null, null);
                    AbsResource.IsVisible = true;
                    // Runs after ResourceName_Change, so the resource description it set is
                    // replaced by "-".
                    EditorDescription.Text = "-";
                }
                else
                {
                    AbsResource.IsVisible = false;
                }
            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Shows or hides the form by the resource's work_from_home flag, copies its description,
        /// and resets the request date to seven days from now on every change. A null _reslist or
        /// an index of -1 throws, and the empty catch ignores it.
        /// </summary>
        private void ResourceName_Change(object sender, EventArgs e)
        {
            try
            {
                var item = _reslist[PckrResourceName.SelectedIndex];

                //disable work from home
                if (item.work_from_home == 1)
                {
                    TabResource.IsVisible = false;
                }
                else
                {
                    TabResource.IsVisible = true;
                }

                EditorDescription.Text = item.resource_description;
                DatePickerRequesDate.Date = DateTime.Now.AddDays(7);
            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Only toggles chk, and any exception is swallowed.
        /// </summary>
        private void IsEmployee_Change(object sender, EventArgs e)
        {
            try
            {
                if (chk)
                {
                    chk = false;
                }
                else
                {
                    chk = true;
                }
            }
            catch (Exception ex)
            {

            }
        }

        #endregion

        #region Date & time picker method
        /// <summary>
        /// Recomputes the total-hours label from the two time pickers.
        /// </summary>
        private void TimeSelected(object sender, EventArgs e)
        {
            var dt = (TimePickerFrom.Time - TimePickerTo.Time);
            // A negative span has negative Hours or Minutes and is shown without a sign; a zero or
            // positive span is overnight and shows the time up to To on the next day with a
            // leading "-". Example: From 09:00, To 11:30 shows "02:30"; From 22:00, To 01:00 shows
            // "-03:00".
            if (dt.Hours < 0 || dt.Minutes < 0)
            {
                // The "hh\\:mm" custom format never prints a sign, so the overnight branch adds
                // the prefix itself.
                LblTotalHours.Text = dt.ToString("hh\\:mm");
            }
            else
            {
                // Example: From 22:00, To 01:00 gives dt = 21:00. One day minus that is 03:00,
                // shown as "-03:00".
                LblTotalHours.Text = "-" + (TimeSpan.FromDays(1) - dt).ToString("hh\\:mm");
            }

        }
        #endregion


        #region Post Data
        /// <summary>
        /// Builds and posts the booking request. For visitor premises it first repeats the contact
        /// and visitor-name checks, and each failing check toasts, hides the indicator and returns.
        /// Offline, it goes to PopToLogin without posting.
        /// </summary>
        async void postData()
        {
            try
            {
                IndicatiorResource.IsVisible = true;

                // The same index alignment with PckrResourcePremises decides which branch of the
                // JSON is built below.
                var item = _ResourcePremises[PckrResourcePremises.SelectedIndex];
                if (App.UserData.companydetail.name != PckrResourcePremises.Items[PckrResourcePremises.SelectedIndex])
                {
                    if (item.visitor_required == true)
                    {
                        if (string.IsNullOrEmpty(lblContact.Text))
                        {
                            var instance = UserDialogs.Instance;
                            instance.Toast(AppResource.AppResources.AOEnterMobileNumber);
                            IndicatiorResource.IsVisible = false;
                            return;
                        }
                        if (string.IsNullOrEmpty(LblVisitorName.Text))
                        {
                            var instance = UserDialogs.Instance;
                            instance.Toast(AppResource.AppResources.AOEnterNameFirst);
                            IndicatiorResource.IsVisible = false;
                            return;
                        }
                        if (LblVisitorName.Text.Length < 3)
                        {
                            var instance = UserDialogs.Instance;
                            instance.Toast(AppResource.AppResources.AOPleaseEnterFullName);

                            IndicatiorResource.IsVisible = false;
                            return;
                        }
                    }
                }


                if (App.IsNetConnected)
                {

                    // Placeholder text sent as emp_contact_no when the contact entry is null or
                    // empty.
                    string mobile = "No mobile number";

                    if (lblContact.Text != null && lblContact.Text != "")
                    {
                        mobile = lblContact.Text;
                    }


                    string description;
                    if (EditorAddress.Text == null || EditorAddress.Text == "")
                    {
                        description = EditorDescription.Text;
                    }
                    else
                    {
                        description = EditorDescription.Text + "\nResource Address : " + EditorAddress.Text;
                    }
                    // Uses the default credentials plus a bearer token, and declares JSON in UTF-8
                    // for both the request and the response.
                    WebClient Client = new WebClient { Credentials = CredentialCache.DefaultCredentials };

                    Client.Headers["Authorization"] = "Bearer " + HRMS.Utils.UtilConst.bearerToken;


                    Client.Headers["Content-Type"] = "application/json; charset=utf-8";
                    Client.Headers["Accept"] = "application/json";
                    Client.Encoding = System.Text.Encoding.UTF8;

                    // Taken from _reslist at the name picker's index, which is aligned with the
                    // picker items.
                    var RESRCID = _reslist[PckrResourceName.SelectedIndex].resource_id.ToString();

                    // Built by hand as a JSON string. Dates use "dd/MM/yyyy", where "/" is the
                    // current culture's date separator, and times use TimeSpan's default
                    // "hh:mm:ss" text.
                    string data;
                    if (App.UserData.companydetail.name != PckrResourcePremises.Items[PckrResourcePremises.SelectedIndex])
                    {
                        if (item.visitor_required == false)
                        {
                            // This branch is taken when the arrive-date test passes or To minus
                            // From has positive Hours. Example: From 09:00, To 11:30 gives Hours
                            // 2, so both ends fall on the request date and no_of_hours is "02:30"
                            // plus ":00".
                            if (((int)(Convert.ToDateTime(DatePickerArrive.Date).AddDays(7) - DateTime.Now).TotalDays) > 7 || (TimePickerTo.Time - TimePickerFrom.Time).Hours > 0)
                                data = "{\"resource_id\": " + RESRCID + ", \"requested_from\": \"" + DatePickerRequesDate.Date.ToString("dd/MM/yyyy") + " " + TimePickerFrom.Time.ToString() + "\", \"requested_to\": \"" + DatePickerRequesDate.Date.ToString("dd/MM/yyyy") + " " + TimePickerTo.Time.ToString() + "\", \"no_of_hours\": \"" + LblTotalHours.Text + ":00\", \"purpose\": \"" + EditorPurpose.Text + "\", \"remark\": \"" + EditorRemarks.Text + "\", \"booking_type\": 2, \"vehicle_no\": \"" + (EntryEstimatedCost.Text ?? "00") + "\", \"emp_contact_no\": \"" + mobile + "\", \"other_info\": \"" + EditorOtherInfo.Text + "\" }";
                            else if ((TimePickerTo.Time - TimePickerFrom.Time).Hours < 0)
                                data = "{\"resource_id\": " + RESRCID + ", \"requested_from\": \"" + DatePickerRequesDate.Date.ToString("dd/MM/yyyy") + " " + TimePickerFrom.Time.ToString() + "\", \"requested_to\": \"" + DatePickerRequesDate.Date.AddDays(1).ToString("dd/MM/yyyy") + " " + TimePickerTo.Time.ToString() + "\", \"no_of_hours\": \"" + LblTotalHours.Text.Remove(0, 1) + "\", \"purpose\": \"" + EditorPurpose.Text + "\", \"remark\": \"" + EditorRemarks.Text + "\", \"booking_type\": 2, \"vehicle_no\": \"" + (EntryEstimatedCost.Text ?? "00") + "\", \"emp_contact_no\": \"" + mobile + "\", \"other_info\": \"" + EditorOtherInfo.Text + "\" }";
                            else
                                data = "{\"resource_id\": " + RESRCID + ", \"requested_from\": \"" + DatePickerRequesDate.Date.ToString("dd/MM/yyyy") + " " + TimePickerFrom.Time.ToString() + "\", \"requested_to\": \"" + DatePickerRequesDate.Date.ToString("dd/MM/yyyy") + " " + TimePickerTo.Time.ToString() + "\", \"no_of_hours\": \"" + LblTotalHours.Text + ":00\", \"purpose\": \"" + EditorPurpose.Text + "\", \"remark\": \"" + EditorRemarks.Text + "\", \"booking_type\": 2, \"vehicle_no\": \"" + (EntryEstimatedCost.Text ?? "00") + "\", \"emp_contact_no\": \"" + mobile + "\", \"other_info\": \"" + EditorOtherInfo.Text + "\" }";
                        }
                        else
                        {
                            // Visitor premises send booking_type 3 and take the span from the
                            // arrive and depart pickers instead of the request date. Both dates
                            // use the dd/MM/yyyy format.
                            data = "{\"resource_id\": " + RESRCID + ", \"requested_from\": \"" + DatePickerArrive.Date.ToString("dd/MM/yyyy") + " " + ArriveTime.Time.ToString() + "\", \"requested_to\": \"" + (DatePickerDepart.Date.ToString("dd/MM/yyyy") + " " + DepartTime.Time.ToString()) + "\", \"no_of_hours\": \"00:00\", \"purpose\": \"" + EditorPurpose.Text + "\", \"remark\": \"" + EditorRemarks.Text + "\", \"booking_type\": 3, \"vehicle_no\": \"" + (EntryEstimatedCost.Text ?? "0") + "\", \"emp_contact_no\": \"" + mobile + "\", \"other_info\": \"" + EditorOtherInfo.Text + "\" }";

                        }
                    }
                    else
                    {
                        // Own-company premises send booking_type 2, using the arrive date for both
                        // ends and the arrive and depart times as the span.
                        data = "{\"resource_id\": " + RESRCID + ", \"requested_from\": \"" + DatePickerArrive.Date.ToString("dd/MM/yyyy") + " " + ArriveTime.Time.ToString() + "\", \"requested_to\": \"" + DatePickerArrive.Date.ToString("dd/MM/yyyy") + " " + DepartTime.Time.ToString() + "\", \"no_of_hours\": \"00:00\", \"purpose\": \"" + EditorPurpose.Text + "\", \"remark\": \"" + EditorRemarks.Text + "\", \"booking_type\": 2, \"vehicle_no\": \"" + (EntryEstimatedCost.Text ?? "0") + "\", \"emp_contact_no\": \"" + mobile + "\", \"other_info\": \"" + EditorOtherInfo.Text + "\" }";
                    }

                    // UploadString is synchronous, so the page waits here until the server
                    // replies. A WebException jumps to the catch at the end.
                    var dt = Client.UploadString(HRMS.Utils.UtilFunction.APIUrl("app/companyCtrlr/applyResource", App.UserData.userdetail.userid, App.UserData.userdetail.compcode), "POST", data);

                    // The reply is read as a PostResourceResult. Only hasError == false counts as
                    // success, and any other reply shows the already-booked toast.
                    var DecodedItem = JsonConvert.DeserializeObject<PostResourceResult>(dt);

                    if (DecodedItem.hasError == false)
                    {
                        try
                        {
                            // Clearing happens before the toast and navigation. Cleardata resets
                            // the premises picker, which runs ResourcePremises_Change again.
                            IndicatiorResource.IsVisible = false; Cleardata();

                            var instance = UserDialogs.Instance;
                            instance.Toast(AppResource.AppResources.AOResourceBookingRequestSubmit);

                            // Notifications are reloaded before the page is popped, and any
                            // exception in this success block is swallowed.
                            await HRMS.Utils.UtilFunction.NotificationReload();
                            await Navigation.PopAsync();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        IndicatiorResource.IsVisible = false;

                        var instance = UserDialogs.Instance;
                        instance.Toast(AppResource.AppResources.AOAlreadyBookedResource);

                    }
                }
                else
                {
                    IndicatiorResource.IsVisible = false;

                    PopToLogin();
                }
            }
            catch (WebException ex)
            {
                IndicatiorResource.IsVisible = false;
                var instance = UserDialogs.Instance;
                instance.Toast(AppResource.AppResources.AOServerBusyTryAfterSometime);
            }
        }

        /// <summary>
        /// Resets the form to its starting state. Setting the premises index to 0 raises
        /// ResourcePremises_Change, which writes "-" to the description, so the description is
        /// cleared only after that.
        /// </summary>
        private void Cleardata()
        {
            PckrResourceName.SelectedIndex = 0;
            PckrResourcePremises.SelectedIndex = 0;
            EditorDescription.Text = string.Empty;
            // -1 leaves no reason selected.
            PckrResourceReason.SelectedIndex = -1;

            DatePickerRequesDate.Date = DateTime.Now;
            DatePickerArrive.Date = DateTime.Now;
            DatePickerDepart.Date = DateTime.Now;

            // default is a zero TimeSpan, which shows as midnight.
            ArriveTime.Time = default;
            DepartTime.Time = default;
            TimePickerFrom.Time = default;
            // Reset to midnight like the other time pickers.
            TimePickerTo.Time = default;

            EntryEstimatedCost.Text = string.Empty;
            EditorOtherInfo.Text = string.Empty;
            EditorPurpose.Text = string.Empty;
            EditorRemarks.Text = string.Empty;
            LblVisitorName.Text = string.Empty;
            EditorAddress.Text = string.Empty;
        }

        /// <summary>
        /// Returns true only when every check passes. Checks of the picker selections, the request
        /// date, the reason and the total time collect one message shown in an alert.
        /// Visitor-premises checks toast and return false at once.
        /// </summary>
        private bool FormValidation()
        {
            string Message = string.Empty;

            if (PckrResourcePremises.SelectedIndex < 0)
            {
                PckrResourcePremises.Focus();
                PckrResourcePremises.PlaceholderColor = Color.Red;
                Message = "Resource Premises";
            }
            else
            {
                if (PckrResourceName.SelectedIndex < 0)
                {
                    PckrResourceName.Focus();
                    PckrResourceName.PlaceholderColor = Color.Red;
                    Message = "Resource Name";
                }
                else
                {

                    // Compares against today's date, so today itself is still accepted.
                    if (DatePickerRequesDate.Date < DateTime.Now.Date)
                    {
                        DatePickerRequesDate.Unfocus();
                        Message = "Select date greater than today's date";
                    }
                    else
                    {
                        if (PckrResourceReason.SelectedIndex < 0 && PckrResourceReason.SelectedIndex < _reslist.Count)
                        {
                            PckrResourceReason.Focus();
                            PckrResourceReason.PlaceholderColor = Color.Red;
                            Message = "Resource Reason";
                        }
                        else
                        {
                            // Compares against the exact label strings, so only "00:00" and
                            // "-00:00" are rejected here. Any other text passes this check.
                            if (LblTotalHours.Text == "00:00" || LblTotalHours.Text == "-00:00")
                            {
                                Message = "Select valid Time";
                            }
                        }
                    }
                    #region own/other premise

                    // Runs even when Message is already set, so a failing visitor check returns
                    // false with its toast before the alert below is reached.
                    if (AbsResource.IsVisible == true)
                    {
                        if (App.UserData.companydetail.name != PckrResourcePremises.Items[PckrResourcePremises.SelectedIndex])
                        {

                            var item = _ResourcePremises[PckrResourcePremises.SelectedIndex];
                            if (item.visitor_required == true)
                            {
                                // An untouched entry has null text, which counts as empty here.
                                if ((LblVisitorName.Text ?? string.Empty).Length < 4)
                                {
                                    var instance = UserDialogs.Instance;
                                    instance.Toast(AppResource.AppResources.NewResFormPleaseEnterfullname);
                                    LblVisitorName.Focus();
                                    return false;
                                }
                                if ((EditorAddress.Text ?? string.Empty).Length < 4)
                                {
                                    var instance = UserDialogs.Instance;
                                    instance.Toast(AppResource.AppResources.NewResFormPleaseEntervalidaddress);
                                    EditorAddress.Focus();
                                    return false;
                                }

                                // Whole-day gaps: a negative datecalc means departure is before
                                // arrival, and a positive mindatecalc means arrival is before
                                // today.
                                int datecalc = (DatePickerDepart.Date - DatePickerArrive.Date).Days;
                                int mindatecalc = (DateTime.Now.Date - DatePickerArrive.Date).Days;

                                if (datecalc < 0)
                                {
                                    var instance = UserDialogs.Instance;
                                    instance.Toast(AppResource.AppResources.AOScheduleArrivalShouldNotBeGreaterThanScheduleDepart);
                                    return false;
                                }

                                if (mindatecalc > 0)
                                {
                                    var instance = UserDialogs.Instance;
                                    instance.Toast(AppResource.AppResources.AOScheduleArrivalShouldBeGreaterThanOrEqualDate);
                                    return false;
                                }

                                var datearrive = DatePickerArrive.Date;
                                var timearrive = ArriveTime.Time;

                                DateTime dt = Convert.ToDateTime(datearrive.ToShortDateString() + " " + timearrive.ToString());
                                // dubai is 9 when local daylight saving is off and 8 when it is
                                // on. The reference time is now shifted by dubai hours minus the
                                // local base UTC offset.
                                int dubai = TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now) == false ? 9 : 8;
                                DateTime indiantime = DateTime.Now.AddHours(dubai - TimeZoneInfo.Local.BaseUtcOffset.TotalHours);

                                // Only the Hours and Minutes components are read, not the total
                                // span. A difference of exactly one day has both at zero and is
                                // rejected, while 0 hours and 10 minutes passes.
                                int timecalc = (dt - indiantime).Minutes;
                                int min = (dt - indiantime).Hours;
                                if (min <= 0 && timecalc <= 0)
                                {
                                    var instance = UserDialogs.Instance;

                                    instance.Toast(AppResource.AppResources.AOScheduleArrivalShouldNotBeLessThanCurrentTimeIfApplyingForToday);
                                    return false;
                                }
                                else
                                {
                                    // The depart time is checked only when arrival and departure
                                    // fall on the same day. Equal times give 0 hours and 0 minutes
                                    // and are rejected.
                                    if (datecalc == 0)
                                    {
                                        var datedepart = DatePickerDepart.Date;
                                        var timedepart = DepartTime.Time;

                                        DateTime dt2 = Convert.ToDateTime(datedepart.ToShortDateString() + " " + timedepart.ToString());
                                        DateTime dt3 = Convert.ToDateTime(datearrive.ToShortDateString() + " " + timearrive.ToString());


                                        int timecalc2 = (dt2 - dt3).Minutes;
                                        int min2 = (dt2 - dt3).Hours;



                                        if (min2 <= 0 && timecalc2 <= 0)
                                        {
                                            var instance = UserDialogs.Instance;



                                            instance.Toast(AppResource.AppResources.AOScheduleArrivalTimeShouldBeGreaterThanScheduleDepartTime);
                                            return false;
                                        }



                                    }
                                }


                            }
                        }
                    }
                    #endregion
                }
            }
            // With no message, the contact and visitor-name checks are repeated for visitor
            // premises, whether or not AbsResource is visible.
            if (string.IsNullOrEmpty(Message))
            {
                if (App.UserData.companydetail.name != PckrResourcePremises.Items[PckrResourcePremises.SelectedIndex])
                {
                    var item = _ResourcePremises[PckrResourcePremises.SelectedIndex];
                    if (item.visitor_required == true)
                    {
                        if (string.IsNullOrEmpty(lblContact.Text))
                        {
                            var instance = UserDialogs.Instance;
                            instance.Toast(AppResource.AppResources.AOEnterMobileNumber);

                            lblContact.Focus();

                            return false;
                        }
                        else if (string.IsNullOrEmpty(LblVisitorName.Text) || LblVisitorName.Text.Length < 3)
                        {
                            var instance = UserDialogs.Instance;
                            instance.Toast(AppResource.AppResources.AOPleaseEnterFullName);
                            LblVisitorName.Focus();
                            return false;
                        }
                    }
                }
                return true;
            }
            else
            {
                // The alert is not awaited, so false is returned while it is still on screen.
                Application.Current.MainPage.DisplayAlert(AppResource.AppResources.NDAlertUploadTitle, Message ?? "", AppResource.AppResources.OK);
                return false;
            }


        }

        #endregion
        #region Resource Data Retaive
        /// <summary>
        /// Starts both loaders together and waits for both. Any exception sends the
        /// "Page_Marshalling" message through MessagingCenter. The indicator is hidden afterwards
        /// in every case.
        /// </summary>
        async void FillResource()
        {


            try
            {
                IndicatiorResource.IsVisible = true;
                Task taillst, taillst2;
                taillst = FillResourceList();

                taillst2 = FillPremisesResourceList();
                await Task.WhenAll(taillst, taillst2);
            }
            catch (System.Exception ex)
            {
                MessagingCenter.Send("Error", "Page_Marshalling");
            }
            IndicatiorResource.IsVisible = false;
            TimePickerTo.Unfocus();
            TimePickerFrom.Unfocus();


        }
        /// <summary>
        /// Appends each returned resource to App.ResourceList and selects the first reason, first
        /// name and today's request date. A null response instead runs Init.
        /// </summary>
        async Task FillResourceList()
        {
            var myresponse = await HRMS.Utils.UtilFunction.APIData.ResourceData();

            if (myresponse != null)
            {
                foreach (var item in myresponse.resource)
                {
                    App.ResourceList.Add(item);
                }

                PckrResourceReason.SelectedIndex = 0;
                PckrResourceName.SelectedIndex = 0;
                DatePickerRequesDate.Date = DateTime.Now;
            }
            else
            {
                IndicatiorResource.IsVisible = false;

                // Init prefills the contact, visitor name and times, and empties App.ResourceList.
                Init();

            }
        }

        #endregion Resource Retrive


        /// <summary>
        /// Arrive time is now and depart time is 30 minutes later. Both go through DateTime, so
        /// 23:45 gives a depart time of 00:15.
        /// </summary>
        void Init()
        {

            lblContact.Text = App.UserData.userdetail.mobile_no;
            LblVisitorName.Text = App.UserData.userdetail.fname + " " + App.UserData.userdetail.mname + " " + App.UserData.userdetail.lname;
            DatePickerRequesDate.Date = DateTime.Now;

            var datearrive = DatePickerArrive.Date;
            var TimeToAppend = DateTime.Now.TimeOfDay;

            var timearrive = DateTime.Now.TimeOfDay;

            var dt = Convert.ToDateTime(datearrive.ToShortDateString() + " " + timearrive);
            var dt2 = dt.AddMinutes(30);

            ArriveTime.Time = dt.TimeOfDay;
            DepartTime.Time = dt2.TimeOfDay;

            TimePickerFrom.Time = TimeToAppend;

            // Plain TimeSpan addition: at 23:30 this gives 1.00:30:00 rather than 00:30.
            TimePickerTo.Time = TimeToAppend.Add(new TimeSpan(1, 0, 0));


            App.ResourceList.Clear();
        }
        /// <summary>
        /// Validation runs before the connectivity check. A valid form opens ResourceBookingPopup
        /// when online. Offline, it sets MenuItem to 2 and goes to PopToLogin. Exceptions are
        /// swallowed.
        /// </summary>
        async void OnClickBookingRequestNew(object sender, EventArgs args)
        {
            try
            {
                if (FormValidation())
                {
                    if (App.IsNetConnected)
                    {
                        ResourceBookingPopup pageup = new ResourceBookingPopup();
                        await Navigation.PushPopupAsync(pageup);
                    }
                    else
                    {
                        App.MenuItem = 2;
                        PopToLogin();
                    }
                }


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// postData is async void, so this handler returns before the request finishes.
        /// </summary>
        private void bool_Ok_Submit(object sender, EventArgs e)
        {
            postData();
        }

        /// <summary>
        /// Shows the leave-screen prompt while the submit button reads the BSave text, and the
        /// cancel-booking prompt otherwise. Only the dialog is awaited.
        /// </summary>
        private async void onClickCancel(object sender, EventArgs e)
        {
            try
            {
                if (AppResource.AppResources.BSave != btnSubmit.Text)
                {
                    await DisplayAlert(AppResource.AppResources.NDAlertUploadTitle, AppResource.AppResources.AOAreYouSureYouWantToCancelBooking, AppResource.AppResources.BNo, AppResource.AppResources.BYes);
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.NDAlertUploadTitle, AppResource.AppResources.AOAreYouSureYouWantToLeaveThisScreen, AppResource.AppResources.BNo, AppResource.AppResources.BYes);
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returning false lets the platform's default back navigation go ahead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;

        }
        /// <summary>
        /// Hides the cancel button and indicator, sets MenuItem to 2, then pushes MyBooking when
        /// LoginFlagMyBooking is 1 or pops this page otherwise. The navigation task is not awaited.
        /// </summary>
        void ResourceBooking_Back(Object o, EventArgs e)
        {
            btnCancel.IsVisible = false;
            IndicatiorResource.IsVisible = false;
            App.MenuItem = 2;
            if (App.LoginFlagMyBooking == 1)
            {
                Navigation.PushAsync(new MyBooking());
            }
            else
            {
                Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Replaces the premises picker items with the names returned by resourceMasterAPI, in list
        /// order. A null result leaves the picker as it was.
        /// </summary>
        async Task FillPremisesResourceList()
        {
            _ResourcePremises = await HRMS.Utils.UtilFunction.APIData.resourceMasterAPI();

            if (_ResourcePremises != null)
            {
                PckrResourcePremises.Items?.Clear();

                try
                {
                    foreach (var item in _ResourcePremises)
                    {
                        PckrResourcePremises.Items.Add(item.premises_resources_name);
                    }

                    if (!App.CanBook)
                    {
                        // Selecting index 1 raises ResourcePremises_Change for the second
                        // premises. Exceptions from filling or selecting are swallowed.
                        PckrResourcePremises.SelectedIndex = 1;
                    }
                }
                catch
                {

                }

            }

        }
    }
}
