/*
 * Parameterless constructor for the compiled XAML page ApplicationApproval; it only builds the
 * page's controls.
 */
using FFImageLoading.Forms;
using HRMS.Services.BAS;
using HRMS.Services.HRMS;
using HRMS.View.AppFunction;
using HRMS.ViewModel.HRMS;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Leave {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ApplicationApproval : ContentPage {
		public ApplicationApproval () {
			// Loads the XAML-defined controls; named elements stay null until this call runs.
			InitializeComponent ();
		}
	}
}
