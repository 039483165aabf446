/*
 * Registers this device's push token with the server by calling the UpdateDevice service with the
 * employee code, the token held in App._DeviceToken and Android as the device type.
 */
using System;
using System.Threading.Tasks;
using HRMS.Droid.DependencyServices;
using HRMS.Interface;
using HRMS.ServiceClasses;
using HRMS.ServiceClasses.ServiceClasses;
using Xamarin.Forms;

[assembly: Dependency(typeof(GetTokenString))]
namespace HRMS.Droid.DependencyServices
{
	public class GetTokenString:IGetTokenID
	{
        public async Task GetTokenID()
        {
            try
            {
                // The response is awaited only so that failures reach the catch below; its
                // contents are not read.
                var Responce = await ServiceClasses.GetResponseFromWebService.GetResponse<RootObjectTravelExpense>(ServiceURL.UpdateDevice + "EmpCode=" + App.MyEmployeeId + "&RegisterTokenURL=" +
                   App._DeviceToken + "&DeviceType=Android");
            }
            catch (Exception ex)
            {
                // Errors are swallowed, so the task completes normally whether or not registration
                // worked.
                string errorMessage = ex.Message;
            }
        }
    }
}
