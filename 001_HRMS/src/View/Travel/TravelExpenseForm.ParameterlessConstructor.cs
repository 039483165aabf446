/*
 * Gives the travel expense page a constructor that takes no arguments and only builds the page
 * from its compiled XAML layout.
 */
using System.ComponentModel;
using AiForms.Layouts;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using CarouselView.FormsPlugin.Abstractions;
using HRMS.AppData;
using HRMS.CommonClass;
using HRMS.Design;
using HRMS.GlobalResource;
using HRMS.IServices;
using HRMS.Model;
using HRMS.Services;
using HRMS.SQLiteDB;
using HRMS.Token;
using HRMS.View.LeavePopup;
using Newtonsoft.Json;

using Plugin.Geolocator;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using Stormlion.ImageCropper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("View\\Travel\\TravelExpenseForm.xaml")]
    public partial class TravelExpenseForm : ContentPage, INotifyPropertyChanged
	{
        public TravelExpenseForm()
		{
			// Builds the controls declared in the XAML file named above and sets their named
			// fields, so any code that uses those fields must run after this call.
			InitializeComponent();
		}
    }
}
