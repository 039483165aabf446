/*
 * Shows the "other" expenses of one tour and workplace as a list of cards and handles editing and
 * deleting them. PopulateTravelExpenses queries the expense service and maps each record to a
 * TravelExpensesModel, and LoadDataTemplate builds the card each row is drawn with. Tapping a
 * card's edit or delete icon reads the record id back from the icon's ClassId. Delete removes the
 * stored attachment and the row, and edit lets the user pick a new photo that replaces the
 * attachment. Both flows finish by calling PopulateTravelExpenses again with CurrentTourID, so the
 * list must have been loaded once before they run.
 */
using FFImageLoading.Forms;
using HRMS.AppResource;
using HRMS.Class;
using HRMS.Controls;
using HRMS.CustomControl;
using HRMS.DBHelper;
using HRMS.Model;
using HRMS.Service.IService;
using HRMS.ServiceImpl;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        //Pages.
        TravelHeaderPage TravelHeaderPage;
        /// <summary>
        /// Supplies TourWorkPlaceID, which is read each time the list is queried, so the list
        /// always follows the workplace this page holds at that moment. TravelHeaderPage above
        /// supplies UnlockAPIResponse, which holds the edit permission flag and the employee id
        /// used in attachment paths.
        /// </summary>
        HorizontalWorkPlaceTravelPage TourWorkPlacePage;
        //Tour id of the last loaded expense list.
        private int CurrentTourID;
        
        //Constructor.
        public TravelExpenseForm (TravelHeaderPage travelHeaderPage, HorizontalWorkPlaceTravelPage workPlacePage)
		{
			// InitializeComponent must run first because it creates ExpensesDTL and
			// NoExpenseErrorMsg from the XAML; the item template is then set once and reused for
			// every later ItemsSource.
			InitializeComponent ();
            this.TravelHeaderPage = travelHeaderPage;
            this.TourWorkPlacePage = workPlacePage;
            this.ExpensesDTL.ItemTemplate = LoadDataTemplate();
        }

        //Get All Travel Expenses.
        public void PopulateTravelExpenses(int tourid)
        {
            // Stored before the query so that delete and edit can reload the same tour later, even
            // if this load fails.
            CurrentTourID = tourid;
            try
            {
                ITourOtherlExpenseService _dataService = new TourOtherlExpenseServiceImpl();
                // Filters on both the given tour id and the workplace page's current
                // TourWorkPlaceID, so the same tour with a different workplace gives a different
                // list.
                List<TourOtherlExpense> list = _dataService.fetchTourOtherlExpenseData("WHERE TourID = '" + tourid + "' AND TourWorkPlaceID = '" + TourWorkPlacePage.TourWorkPlaceID + "'");
                if (list.Count > 0)
                {
                    ExpenseList = new ObservableCollection<TravelExpensesModel>();
                    // A fresh collection is built on each load and only assigned once it is
                    // complete, so the list never shows a half-filled collection.
                    ExpensesDTL.ItemsSource = null;
                    foreach (TourOtherlExpense Expense in list)
                    {
                        // The display flags are worked out here, per record. ImageVisibity and
                        // NoImageVisibity are always opposites, so exactly one of the two overlaid
                        // images shows. BtnVisibility is false when CREATE_OR_UPDATE_EXPENSE is
                        // false or ClsAppSettings.Privileges is the text "False", and true
                        // otherwise. Warning and Visibility apply the same test: with
                        // EligibleAmount "500" and ExpenseAmount "650", the warning text is set
                        // and shown. A blank EligibleAmount, or amounts that are equal, gives
                        // empty text and a hidden warning. A null DATE gives a null ExpenseDate,
                        // which leaves the date label blank.
                        ExpenseList.Add(new TravelExpensesModel()
                        {
                            TourOtherlExpenseID = Expense.TourOtherlExpenseID,
                            TourID = Expense.TourID,
                            ExpenseDate = Expense.DATE != null ? Expense.DATE.Value.ToString(BasePage.DateFormat) : null,
                            OtherTypeID = Expense.OTHER_TYPE,
                            ExpenseAmount = Expense.ExpenseAmount,
                            ApprovedAmount = Expense.ApprovedAmount,
                            EligibleAmount = Expense.EligibleAmount,
                            ClaimAmount = Expense.ClaimAmount,
                            Details = Expense.Details,
                            AttachementLink = Expense.AttachementLink,
                            ImageVisibity = string.IsNullOrWhiteSpace(Expense.AttachementLink) ? false : true,
                            NoImageVisibity = string.IsNullOrWhiteSpace(Expense.AttachementLink) ? true : false,
                            BtnVisibility = !TravelHeaderPage.UnlockAPIResponse.CREATE_OR_UPDATE_EXPENSE ? false : ClsAppSettings.Privileges == "False" ? false : true,
                            Warning = string.IsNullOrWhiteSpace(Expense.EligibleAmount) || Expense.ExpenseAmount == Expense.EligibleAmount ? string.Empty : AppResource.AppResources.LWarning,
                            Visibility = !string.IsNullOrWhiteSpace(Expense.EligibleAmount) && Expense.ExpenseAmount != Expense.EligibleAmount ? true : false
                        });
                    }
                    // Binding the finished collection here makes the template create one card per
                    // expense.
                    ExpensesDTL.ItemsSource = ExpenseList;
                    NoExpenseErrorMsg.IsVisible = false;
                }
                else
                {
                    // An empty result is treated the same as a failed query below: the message is
                    // shown and the list is cleared.
                    NoExpenseErrorMsg.IsVisible = true;
                    ExpensesDTL.ItemsSource = null;
                }
            }
            catch (Exception exp)
            {
                // Any exception from the service or the mapping ends here. The message is shown
                // and the list is emptied, so a stale list from an earlier tour is never left on
                // screen.
                NoExpenseErrorMsg.IsVisible = true;
                ExpensesDTL.ItemsSource = null;
            }
        }

        //Hide all picker's when clicked on anywhere in screen.
        private void HideAllPickers()
        {
            // Requires ItemsSource to be set; after an empty or failed load it is null, and this
            // foreach would throw. It clears OtherTypecolumnEnabled on every row where it is set.
            foreach (TravelExpensesModel Details in ExpensesDTL.ItemsSource)
            {
                if (Details.OtherTypecolumnEnabled)
                {
                    Details.OtherTypecolumnEnabled = false;
                }
            }
        }
       
        //Template for Travel Expenses.
        private DataTemplate LoadDataTemplate()
        {
           // The factory runs once for each cell the list creates, so every card gets its own
           // controls and tap recognizers. The values come only from bindings to
           // TravelExpensesModel properties.
           return new DataTemplate(() =>
            {
                // Cards are inset 10 on phones and 40 on tablets horizontally, with a larger
                // bottom gap on tablets.
                OnIdiom<Thickness> margin = new OnIdiom<Thickness>()
                {
                    Phone = new Thickness(10, 0, 10, 5),
                    Tablet = new Thickness(40, 0, 40, 10)
                };

           //Outer Layout.
           StackLayout _stackLayoutOuter = new StackLayout();
                _stackLayoutOuter.Padding = margin;

           //BackGround Layout.
           StackLayout _stackLayoutBg = new StackLayout { Orientation = StackOrientation.Vertical };
                _stackLayoutBg.BackgroundColor = Color.White;
                

           //Grid.
           Grid _gridExpense = new Grid() { BackgroundColor = Color.White };
                _gridExpense.Padding = new Thickness(5);

           //Row Definition.
           RowDefinition rowDefinition1 = new RowDefinition() { Height = GridLength.Star };
                // The card grid has four rows: 0 holds the date, 1 the attachment with type and
                // amounts, 2 the eligible and claim amounts, and 3 the description. Only row 0
                // takes the star height.
                _gridExpense.RowDefinitions.Add(rowDefinition1);

           RowDefinition rowDefinition2 = new RowDefinition() { Height = GridLength.Auto };
                _gridExpense.RowDefinitions.Add(rowDefinition2);

           RowDefinition rowDefinition3 = new RowDefinition() { Height = GridLength.Auto };
                _gridExpense.RowDefinitions.Add(rowDefinition3);

           RowDefinition rowDefinition4 = new RowDefinition() { Height = GridLength.Auto };
                _gridExpense.RowDefinitions.Add(rowDefinition4);

           //Stack Layout For EXPENSE DATE.
           StackLayout _stackLayoutExpenseDate = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center };
                // Row 0 is shared with the edit and delete icons added later, which set no row and
                // so default to row 0.
                Grid.SetRow(_stackLayoutExpenseDate, 0);

                //Label EXPENSE DATE.
                Label _labelExpenseDate = new Label()
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    TextColor = Color.FromHex("#7E7E7E"),
                    FontAttributes = FontAttributes.Bold,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Start
                };
                _labelExpenseDate.SetBinding(Label.TextProperty, "ExpenseDate");

                _stackLayoutExpenseDate.Children.Add(_labelExpenseDate);

            _gridExpense.Children.Add(_stackLayoutExpenseDate);


                //Grid for Attachment.
                Grid _gridAttachment = new Grid();
                // Column 0 is auto-sized to the 70x70 image frame, and column 1 takes the rest for
                // the type and amount lines.
                Grid.SetRow(_gridAttachment, 1);

                //Column Definition.
                ColumnDefinition columnAttachment1 = new ColumnDefinition() { Width = GridLength.Auto };
                _gridAttachment.ColumnDefinitions.Add(columnAttachment1);

                ColumnDefinition columnAttachment2 = new ColumnDefinition() { Width = GridLength.Star };
                _gridAttachment.ColumnDefinitions.Add(columnAttachment2);


                //To overlay image
                Frame _frmimage = new Frame { ClassId = "NA", OutlineColor = Color.Black, Padding = 2, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 70, WidthRequest = 70 };
                // Both images are stacked in one 70x70 grid inside this frame; the two visibility
                // bindings decide which one is seen.
                Grid.SetColumn(_frmimage, 0);
                Grid _gridimg = new Grid { HeightRequest = 70, WidthRequest = 70, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };


                Image _imgNoImageAvailable = new Image { Aspect = Aspect.AspectFill, HeightRequest = 70, WidthRequest = 70, Source = AppResource.AppResources.ImgNoImgAvailable };
                _imgNoImageAvailable.SetBinding(Image.IsVisibleProperty, "NoImageVisibity");
                _imgNoImageAvailable.VerticalOptions = LayoutOptions.Center;
                _imgNoImageAvailable.HorizontalOptions = LayoutOptions.Center;
                _gridimg.Children.Add(_imgNoImageAvailable);

                // The cached image loads from AttachementLink and shows the no-image resource
                // while loading and when loading fails. DownsampleToViewSize decodes it at view
                // size rather than full resolution.
                CachedImage image = new CachedImage
                {
                    DownsampleToViewSize = true,
                    Aspect = Aspect.AspectFill,
                    LoadingPlaceholder = AppResource.AppResources.ImgNoImgAvailable,
                    ErrorPlaceholder = AppResource.AppResources.ImgNoImgAvailable
                };
                // Hidden whenever the record has no attachment link, so the static no-image
                // picture underneath shows instead.
                image.SetBinding(Image.IsVisibleProperty, "ImageVisibity");
                image.SetBinding(CachedImage.SourceProperty, new Binding("AttachementLink"));
                _gridimg.Children.Add(image);

                _frmimage.Content = _gridimg;
                _gridAttachment.Children.Add(_frmimage);
               

                //Grid For Expense Type, Expense Amount and Approved Amount.
                Grid _gridAttach = new Grid() { VerticalOptions = LayoutOptions.Center };
                Grid.SetColumn(_gridAttach, 1);

                //Row Definition.
                RowDefinition _rowAttach1 = new RowDefinition() { Height = GridLength.Auto };
                _gridAttach.RowDefinitions.Add(_rowAttach1);

                RowDefinition _rowAttach2 = new RowDefinition() { Height = GridLength.Auto };
                _gridAttach.RowDefinitions.Add(_rowAttach2);

                RowDefinition _rowAttach3 = new RowDefinition() { Height = GridLength.Auto };
                _gridAttach.RowDefinitions.Add(_rowAttach3);


                //Approved Amount.
                StackLayout _StackLayoutApprovedAmount = new StackLayout() { Orientation = StackOrientation.Horizontal };
                // Children are added in the order approved, type, amount, but the rows set here
                // place them top to bottom as type (0), expense amount (1), approved amount (2).
                Grid.SetRow(_StackLayoutApprovedAmount, 2);

                Label _lbApprovedAmount = new Label()
                {
                    Text = AppResource.AppResources.LApproveAmt
                };
                _lbApprovedAmount.Style = (Style)Application.Current.Resources["FormMicroLabel"];
                _StackLayoutApprovedAmount.Children.Add(_lbApprovedAmount);

                //Label Overlay Text.
                Label _lblApprovedAmount = new Label()
                {
                    Margin = new Thickness(-3, 0, 0, 0)
                };
                // The negative left margin pulls each bound value toward its caption label; the
                // same pattern repeats for every caption and value pair below.
                _lblApprovedAmount.SetBinding(Label.TextProperty, "ApprovedAmount");
                _lblApprovedAmount.Style = (Style)Application.Current.Resources["FormSmallLabel"];
                _StackLayoutApprovedAmount.Children.Add(_lblApprovedAmount);

                _gridAttach.Children.Add(_StackLayoutApprovedAmount);


                StackLayout _StackLayoutExpenseType=new StackLayout() {Orientation = StackOrientation.Horizontal };
                Grid.SetRow(_StackLayoutExpenseType, 0);

                Label _lbExpenseType = new Label()
                {
                    Text = AppResource.AppResources.LOtherType
                };
                _lbExpenseType.Style = (Style)Application.Current.Resources["FormMicroLabel"];
                _StackLayoutExpenseType.Children.Add(_lbExpenseType);

                //To Overlay Text
                Label _lblExpenseType = new Label()
                {
                    Margin = new Thickness(-3, 0, 0, 0)
                };
                _lblExpenseType.SetBinding(Label.TextProperty, "OtherTypeID");
                _lblExpenseType.Style = (Style)Application.Current.Resources["FormSmallLabel"];

                _StackLayoutExpenseType.Children.Add(_lblExpenseType);

                _gridAttach.Children.Add(_StackLayoutExpenseType);


                //Expense Amount.
                StackLayout _StackLayoutExpenseAmount = new StackLayout() { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(_StackLayoutExpenseAmount, 1);

                Label _lbExpenseType1 = new Label()
                {
                    Text = AppResource.AppResources.LExpenseAmt
                };
                _lbExpenseType1.Style = (Style)Application.Current.Resources["FormMicroLabel"];
                _StackLayoutExpenseAmount.Children.Add(_lbExpenseType1);

                //Label Overlay Text. 
                Label _lblExpenseAmount = new Label()
                {
                    Margin = new Thickness(-3, 0, 0, 0)
                };
                _lblExpenseAmount.SetBinding(Label.TextProperty, "ExpenseAmount");
                _lblExpenseAmount.Style = (Style)Application.Current.Resources["FormSmallLabel"];
                _StackLayoutExpenseAmount.Children.Add(_lblExpenseAmount);

                _gridAttach.Children.Add(_StackLayoutExpenseAmount);

                _gridAttachment.Children.Add(_gridAttach);
                _gridExpense.Children.Add(_gridAttachment);


                //Grid For Eligible and Claim Amount.
                Grid _gridAmount = new Grid();
                // Two equal star columns split the row, with eligible amount on the left and claim
                // amount on the right.
                Grid.SetRow(_gridAmount, 2);

                //Row Definition.
                RowDefinition _rowAmount1 = new RowDefinition() { Height = GridLength.Auto };
                _gridAmount.RowDefinitions.Add(_rowAmount1);

                //Column Definition.
                ColumnDefinition _columnAmount1 = new ColumnDefinition() { Width = GridLength.Star };
                _gridAmount.ColumnDefinitions.Add(_columnAmount1);

                ColumnDefinition _columnAmount2 = new ColumnDefinition() { Width = GridLength.Star };
                _gridAmount.ColumnDefinitions.Add(_columnAmount2);

                //Eligible Amount.
                StackLayout _StackLayoutEligibleAmount = new StackLayout() { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(_StackLayoutEligibleAmount, 0);
                Grid.SetColumn(_StackLayoutEligibleAmount, 0);

                Label _lbExpenseType2 = new Label()
                {
                    Text = AppResource.AppResources.LEligibleAmt
                };
                _lbExpenseType2.Style = (Style)Application.Current.Resources["FormMicroLabel"];
                _StackLayoutEligibleAmount.Children.Add(_lbExpenseType2);

                //Labe Overlay Text.
                Label _lblEligibleAmount = new Label()
                {
                    Margin = new Thickness(-3, 0, 0, 0)
                };
                _lblEligibleAmount.SetBinding(Label.TextProperty, "EligibleAmount");
                _lblEligibleAmount.Style = (Style)Application.Current.Resources["FormSmallLabel"];
                _StackLayoutEligibleAmount.Children.Add(_lblEligibleAmount);

                _gridAmount.Children.Add(_StackLayoutEligibleAmount);

                //Claim Amount.
                StackLayout _StackLayoutClaimAmount = new StackLayout() { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(_StackLayoutClaimAmount, 0);
                Grid.SetColumn(_StackLayoutClaimAmount, 1);

                Label _lbClaimAmount = new Label()
                {
                    Text = AppResource.AppResources.LExpenseClaim
                };
                _lbClaimAmount.Style = (Style)Application.Current.Resources["FormMicroLabel"];
                _StackLayoutClaimAmount.Children.Add(_lbClaimAmount);

                //Label Overlay Text.
                Label _lblClaimAmount = new Label()
                {
                     Margin = new Thickness(-3, 0, 0, 0)
                };
                _lblClaimAmount.SetBinding(Label.TextProperty, "ClaimAmount");
                _lblClaimAmount.Style = (Style)Application.Current.Resources["FormSmallLabel"];
                _StackLayoutClaimAmount.Children.Add(_lblClaimAmount);

                _gridAmount.Children.Add(_StackLayoutClaimAmount);

                _gridExpense.Children.Add(_gridAmount);

                //Label Details.
                StackLayout _stackLayoutDetails = new StackLayout();
                // The description caption and its bound text are stacked vertically in the last
                // row, so long text wraps under the caption.
                Grid.SetRow(_stackLayoutDetails, 3);

                StackLayout _stackLayoutDetailsText = new StackLayout();

                Label _lbDetails = new Label()
                {
                    Text = AppResource.AppResources.LDescription
                };
                _lbDetails.Style = (Style)Application.Current.Resources["FormMicroLabel"];
                _stackLayoutDetailsText.Children.Add(_lbDetails);

                //To Overlap Text.
                Label _lblDetails = new Label();
                _lblDetails.SetBinding(Label.TextProperty, "Details");
                _lblDetails.Style = (Style)Application.Current.Resources["FormSmallLabel"];

                _stackLayoutDetailsText.Children.Add(_lblDetails);
                _stackLayoutDetails.Children.Add(_stackLayoutDetailsText);
                _gridExpense.Children.Add(_stackLayoutDetails);


                //Grid For Edit OR Delete Button.
                Grid _gridEditDelete = new Grid() { VerticalOptions = LayoutOptions.Center,Margin = new Thickness(0,3, 3, 0), HorizontalOptions = LayoutOptions.EndAndExpand, ColumnSpacing = 20 };
                // The whole icon grid is bound to BtnVisibility, so when editing is not allowed
                // neither icon shows and neither tap handler can fire.
                _gridEditDelete.SetBinding(Grid.IsVisibleProperty, "BtnVisibility");

                //Column Definition.
                ColumnDefinition _columnEditDelete1 = new ColumnDefinition() { Width = GridLength.Star };
                _gridEditDelete.ColumnDefinitions.Add(_columnEditDelete1);

                ColumnDefinition _columnEditDelete2 = new ColumnDefinition() { Width = GridLength.Star };
                _gridEditDelete.ColumnDefinitions.Add(_columnEditDelete2);

                //Edit Image.
                Image _EditImg = new Image { Source = AppResource.AppResources.ImgEdit, WidthRequest = 25, HeightRequest = 25 };
                Grid.SetColumn(_EditImg, 0);
                // The record id is bound into ClassId, and EditTapped and DeleteTapped read it
                // back from the tapped image to know which record to act on.
                _EditImg.SetBinding(Image.ClassIdProperty, "TourOtherlExpenseID");
                var _tapRecognizer1 = new TapGestureRecognizer() { NumberOfTapsRequired = 1 };
                // A single tap is enough; the tap recognizer passes the image as the sender, which
                // EditTapped casts back to Image.
                _tapRecognizer1.Tapped += EditTapped;
                _EditImg.GestureRecognizers.Add(_tapRecognizer1);

                _gridEditDelete.Children.Add(_EditImg);

                //Delete Image.
                Image _imgDelete = new Image { Source = AppResource.AppResources.ImgDelete, WidthRequest = 25, HeightRequest = 25 };
                Grid.SetColumn(_imgDelete, 1);
                _imgDelete.SetBinding(Image.ClassIdProperty, "TourOtherlExpenseID");
                var _tapRecognizer2 = new TapGestureRecognizer() { NumberOfTapsRequired = 1 };
                _tapRecognizer2.Tapped += DeleteTapped;
                _imgDelete.GestureRecognizers.Add(_tapRecognizer2);

                _gridEditDelete.Children.Add(_imgDelete);

                // With no row set, this grid lands in row 0, and HorizontalOptions End pushes it
                // to the right end of the date row.
                _gridExpense.Children.Add(_gridEditDelete);

                _stackLayoutBg.Children.Add(_gridExpense);


                //Layout For Warning.
                StackLayout _stackLayoutWarning = new StackLayout() { Orientation = StackOrientation.Horizontal, Padding = 5 };
                // The warning strip sits below the card grid, inside the white background, and
                // shows only when the row's Visibility flag is true.
                _stackLayoutWarning.SetBinding(StackLayout.IsVisibleProperty, "Visibility");

                //Image Warning.
                Image warningImg = new Image() { Source = AppResource.AppResources.ImgWarning };
                _stackLayoutWarning.Children.Add(warningImg);

                //Label Warning.
                Label _lblWarning = new Label()
                {
                    TextColor = Color.Red
                };
                _lblWarning.SetBinding(Label.TextProperty, "Warning");
                _lblWarning.Style = (Style)Application.Current.Resources["FormSmallLabel"];
                _stackLayoutWarning.Children.Add(_lblWarning);

                _stackLayoutBg.Children.Add(_stackLayoutWarning);

                _stackLayoutOuter.Children.Add(_stackLayoutBg);


           // A ViewCell wraps the outer layout because a ListView item template must produce a
           // cell.
           ViewCell expenseCell = new ViewCell() { View = _stackLayoutOuter };
                return expenseCell;

            });
        }

        //When Delete Button Is Clicked.
        private void DeleteTapped(object sender, EventArgs e)
        {
            var image = sender as Image;
            if (image == null) return;

             // ClassId holds the bound id as text; Int32.Parse throws a FormatException if it is
             // not a whole number. Only the id is filled in, because DeleteTravelExpense reloads
             // the full record itself.
             var TourOtherLExpenseID = image.ClassId;
            TravelExpensesModel _travelExpenses = new TravelExpensesModel()
            {
               
                TourOtherlExpenseID = Int32.Parse(TourOtherLExpenseID)
            };
            // Deletion runs only when the user answers yes in the confirmation callback; a no
            // answer leaves everything unchanged.
            AlertService.Question(AlertMessageDelete, "", AppResources.LYesButton, AppResources.LNoButton, (obj) =>
            {
                if (obj)
                {
                    DeleteTravelExpense(_travelExpenses);
                }
            });
        }

        //To Delete A Travel Expense.
        public void DeleteTravelExpense(TravelExpensesModel _travelExpenses)
        {
            try
            {
                ITourOtherlExpenseService _dataService = new TourOtherlExpenseServiceImpl();
                // The record is fetched again by id so the attachment link comes from storage, not
                // from the displayed row.
                List<TourOtherlExpense> _listTourOtherlExpense = _dataService.fetchTourOtherlExpense("WHERE TourOtherlExpenseID = '" + _travelExpenses.TourOtherlExpenseID + "'");

                if (_listTourOtherlExpense.Count > 0 && _listTourOtherlExpense[0] != null)
                {
                    // The stored attachment file is removed only when the unlock response allows
                    // expense changes and a link exists. Either way, the row itself is still
                    // deleted next.
                    if (TravelHeaderPage.UnlockAPIResponse.CREATE_OR_UPDATE_EXPENSE && !string.IsNullOrWhiteSpace(_listTourOtherlExpense[0].AttachementLink))
                    {
                        ImageAction.DeleteFilesFromDirectory(_listTourOtherlExpense[0].AttachementLink);
                    }
                    // Only the first match is deleted, even when the query returns more than one
                    // row.
                    _dataService.deleteTourOtherlExpense(_listTourOtherlExpense[0]);
                }
                // The list is reloaded with the remembered tour id even when no record matched, so
                // the screen always reflects storage after a delete.
                PopulateTravelExpenses(CurrentTourID);
            }
            catch (Exception exp)
            {
                // An exception only writes its message to the console, and the reload above is
                // skipped.
                Console.WriteLine(exp.Message);
            }
        }

        //When Edit Button Is Clicked.
        private async void EditTapped(object sender, EventArgs e)
        {
            var image = sender as Image;
            if (image == null) return;

            var TourOtherLExpenseID = image.ClassId;
            TravelExpensesModel _travelExpense = new TravelExpensesModel()
            {
                
                TourOtherlExpenseID = Int32.Parse(TourOtherLExpenseID)
            };

            // Editing is gated on the same unlock flag that hides the icons, so a stale card
            // cannot start an edit once the flag is false.
            if (TravelHeaderPage.UnlockAPIResponse.CREATE_OR_UPDATE_EXPENSE)
            {
                // ExpensesImageGallery is handed over as the callback together with the id-only
                // model, which is what it later uses to reload the record.
                ImageAction.ImageMenuAction(ExpensesImageGallery, _travelExpense);
            }
            else
            {
                // Refused edits show a plain alert and change nothing.
                AlertService.Alert("Warning", "Your not allowed to edit");
            }
        }

        //When Tap Gallery.
        async void ExpensesImageGallery(TravelExpensesModel _travelExpense = null)
        {
            try
            {
                ITourOtherlExpenseService _dataService = new TourOtherlExpenseServiceImpl();
                // The record is reloaded by id. A null argument makes this line throw, and the
                // empty catch at the end turns that into doing nothing.
                List<TourOtherlExpense> _listTourOtherlExpense = _dataService.fetchTourOtherlExpense("WHERE TourOtherlExpenseID = '" + _travelExpense.TourOtherlExpenseID + "'");
                // More than one match stops the edit. A zero-row result goes on to the index
                // below, which throws and is swallowed by the catch, so nothing is saved in either
                // case.
                if (_listTourOtherlExpense.Count > 1)
                {
                    return;
                }

                TourOtherlExpense _tourOtherlExpense = _listTourOtherlExpense[0];

                // The media plugin is initialized before its capability check and the pick call;
                // on devices that cannot pick photos, a toast is shown and nothing changes.
                await CrossMedia.Current.Initialize();
                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    AlertService.DisplayToastMessage(AppResource.AppResources.MsgPickImageNotSupported);
                    return;
                }
                // A cancelled pick returns null and ends the edit before any record field is
                // touched.
                var file = await CrossMedia.Current.PickPhotoAsync();

                if (file == null)
                    return;

                string fileNameFull = file.Path;
                // Keeps the part after the last '/', so a picked path like ".../Pictures/abc.jpg"
                // gives "abc.jpg".
                string fileNo = fileNameFull.Split('/').Last();

                // The old file name is captured before AttachementLink is overwritten below, since
                // it is needed afterwards to delete the previous image.
                var TourExpensesImageName = string.IsNullOrWhiteSpace(_tourOtherlExpense.AttachementLink) ? null : _tourOtherlExpense.AttachementLink.Split('/').Last();

                _tourOtherlExpense.AttachementLinkLocalPath = file.Path;
                // With employee id 42 and file "abc.jpg", the link becomes
                // "/42/Tour/Expense/abc.jpg", while AttachementLinkLocalPath keeps the device path
                // the file was picked from.
                _tourOtherlExpense.AttachementLink = "/" + this.TravelHeaderPage.UnlockAPIResponse.EMPLOYEE_ID + "/Tour/Expense/" + fileNo;

                // The pending-file entry must be saved first. If that fails, a toast is shown and
                // the method returns before the old image is deleted or the expense record is
                // updated.
                if (!HRMS.DBHelper.DBManager.updatePendingFile(_tourOtherlExpense, this.TravelHeaderPage.UnlockAPIResponse.EMPLOYEE_ID))
                {
                    AlertService.DisplayToastMessage(AppResource.AppResources.MsgCantSave);
                    return;
                }

                // The previous image is removed by its file name only when expense changes are
                // allowed and the record had a link before.
                if (TravelHeaderPage.UnlockAPIResponse.CREATE_OR_UPDATE_EXPENSE && !string.IsNullOrWhiteSpace(TourExpensesImageName))
                {
                    ImageAction.DeleteFilesFromDirectory(TourExpensesImageName);
                }

                // Writes the new link and local path to the record, then reloads the list so the
                // card shows the new attachment.
                _dataService.updateTourOtherlExpense(_tourOtherlExpense);
                PopulateTravelExpenses(CurrentTourID);
              
            }
            catch (Exception)
            {
            }
        }
    }
}
