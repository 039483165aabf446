// The example host's command line: MobileHost [silver|braleren|lorrobex|elvaro] [--url URL] [--device ID] [--db PATH]
// [--gps LAT,LONG] [--version V]. It prints the page shown when it changes; on standard input it takes
// "set NAME [#N] TEXT", "click NAME", "text NAME", "tap NAME|TEXT [#N]", "pick NAME ITEM|DATE|TIME", "choose ITEM", "list NAME", "back", "photo FILE", "camera FILE", "accept on|off", "page" and "quit".
using System;
using System.Threading;
using Xamarin.Forms;

namespace MobileHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = new HostSettings();
            for (int i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException("a value must follow " + args[i]);
                switch (args[i])
                {
                    case "--url": settings.BaseUrl = Next(); break;
                    case "--device": settings.DeviceId = Next(); break;
                    case "--db": settings.DbPath = Next(); break;
                    case "--gps": settings.Gps = Next(); break;
                    case "--version": settings.AppVersion = Next(); break;
                    default: settings.Pname = args[i]; break;
                }
            }
            HostLog.Write("host: edition " + settings.Pname + ", service " + settings.BaseUrl + ", device " + settings.DeviceId);
            MobileHostRunner.Start(settings);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                try
                {
                    switch (parts[0])
                    {
                        case "quit": return 0;
                        case "page": HostLog.Write("shown: " + MobileHostRunner.ShownPath); break;
                        case "accept": MobileHostRunner.AcceptAlerts = parts.Length > 1 && parts[1] == "on"; break;
                        case "set":   // "set NAME #N TEXT": the Nth field of a list's rows with that ClassId
                            var nthRow = System.Text.RegularExpressions.Regex.Match(parts.Length > 2 ? parts[2] : "", @"^#(\d+) ?");
                            MobileHostRunner.Type(parts[1], parts.Length > 2 ? parts[2].Substring(nthRow.Length) : "", nthRow.Success ? int.Parse(nthRow.Groups[1].Value) - 1 : 0);
                            break;
                        case "click":
                            var button = MobileHostRunner.Find<Button>(parts[1]);
                            MobileHostRunner.Invoke(() => button.SendClicked());
                            break;
                        case "text":
                            var element = MobileHostRunner.Find<Element>(parts[1]) ?? throw new NullReferenceException();
                            HostLog.Write(parts[1] + ": " + MobileHostRunner.Invoke(() => (element as Label)?.Text ?? (element as Button)?.Text ?? (element as InputView)?.Text));
                            break;
                        case "tap":   // "tap TEXT #N": the Nth of several showing that text
                            var what = line.Trim().Substring(4);
                            var nth = System.Text.RegularExpressions.Regex.Match(what, @" #(\d+)$");
                            MobileHostRunner.Tap(nth.Success ? what.Substring(0, nth.Index) : what, nth.Success ? int.Parse(nth.Groups[1].Value) - 1 : 0);
                            break;
                        case "pick": MobileHostRunner.Pick(parts[1], parts.Length > 2 ? parts[2] : ""); break;
                        case "choose": MobileHostRunner.SheetChoice = line.Trim().Substring(6).Trim(); break;   // on the next action sheet
                        case "list":
                            foreach (var row in MobileHostRunner.Rows(parts[1])) HostLog.Write(parts[1] + ": " + row);
                            break;
                        case "back":
                            if (!MobileHostRunner.Back()) HostLog.Write("back: not handled by the app, Android closes the activity");
                            break;
                        // the picture the phone's camera roll offers when the app asks for a photo
                        case "photo": Plugin.Media.MediaImplementation.PhotoLibraryFile = parts.Length > 1 ? line.Trim().Substring(6) : null; break;
                        // the picture the phone's camera takes when the app asks for one (a selfie)
                        case "camera": Plugin.Media.MediaImplementation.CameraFile = parts.Length > 1 ? line.Trim().Substring(7) : null; break;
                        default: HostLog.Write("commands: set NAME [#N] TEXT, click NAME, text NAME, tap NAME|TEXT [#N], pick NAME ITEM|DATE|TIME, choose ITEM, list NAME, back, photo FILE, camera FILE, accept on|off, page, quit"); break;
                    }
                }
                catch (Exception e)
                {
                    HostLog.Write((e is NullReferenceException || e is IndexOutOfRangeException ? "no such element on the pages shown" : e.Message) + ": " + line);
                }
            }
            // No more input: the app keeps running until the host is stopped.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
