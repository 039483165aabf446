/*
 * Shows one selfie image on its own page. Each overloaded constructor takes a record of one of
 * three types, keeps it in the matching field and shows the record's AttachementLink in Img. The
 * parameterless constructor builds only the XAML layout and leaves the image unset.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENSelfieViewer : ContentPage
    {
        /// <summary>
        /// Only the field that matches the constructor used is replaced; the other two keep their
        /// fresh empty instances.
        /// </summary>
        LstODCheckIODtl lstData = new LstODCheckIODtl();
        LstCheckInCheckInner lstData1 = new LstCheckInCheckInner();
        LstCheckInCheckOuter lstData2 = new LstCheckInCheckOuter();
        public CYROFENSelfieViewer()
        {
            InitializeComponent();
        }

        public CYROFENSelfieViewer(LstODCheckIODtl TempObj)
        {
            InitializeComponent();
            lstData = TempObj;
            // InitializeComponent must run before this line because it creates the Img element
            // declared in XAML.
            Img.Source = lstData.AttachementLink;
        }

        public CYROFENSelfieViewer(LstCheckInCheckInner TempObj)
        {
            InitializeComponent();
            lstData1 = TempObj;
            Img.Source = lstData1.AttachementLink;
        }

        public CYROFENSelfieViewer(LstCheckInCheckOuter TempObj)
        {
            InitializeComponent();
            lstData2 = TempObj;
            Img.Source = lstData2.AttachementLink;
        }
    }
}
