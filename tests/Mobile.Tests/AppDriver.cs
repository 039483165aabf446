/*
 * Gives the UI tests their shared entry points: the service address from HRMS_MOBILE_URL or else a
 * local default, a seed employee looked up by user name, a host start on a new temporary data
 * folder, and typing, clicking and waiting run through MobileHostRunner.
 */
using System;
using System.IO;
using System.Linq;
using MobileHost;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Mobile.Tests
{
    // Starts the app through the example host against the mobile service stand-in, on a fresh phone.
    public static class AppDriver
    {
        public static string ServiceUrl => Environment.GetEnvironmentVariable("HRMS_MOBILE_URL") ?? "http://127.0.0.1:5080/HRMSMobileService.svc";

        // An employee of the service stand-in's seed (stubs/MobileService/seed.json).
        public static JObject SeedUser(string userName)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "stubs/MobileService/seed.json"))) dir = dir.Parent;
            var seed = JObject.Parse(File.ReadAllText(Path.Combine(dir.FullName, "stubs/MobileService/seed.json")));
            // Single demands exactly one employee of that user name and throws on none or several.
            return seed["employees"].Children<JObject>().Single(e => (string)e["UserName"] == userName);
        }

        public static void Start(string pname, string deviceId)
        {
            // A new Guid folder per start means no data is kept from an earlier run.
            var data = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N"));
            MobileHostRunner.Start(new HostSettings { BaseUrl = ServiceUrl, Pname = pname, DeviceId = deviceId, DataDir = data });
        }

        public static T Wait<T>(Func<T> probe) => MobileHostRunner.WaitFor(probe, 30000);

        public static void Type(string name, string text) =>
            MobileHostRunner.Invoke(() => MobileHostRunner.Find<InputView>(name).Text = text);

        public static void Click(string name) =>
            MobileHostRunner.Invoke(() => MobileHostRunner.Find<Button>(name).SendClicked());
    }
}
