// The start of the app, as 002_HRMSDroid's MainActivity does it (Forms.Init, the plug-ins' Init,
// LoadApplication(new App(...)), OnStart), on a headless main thread; it reports the page shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using HRMS;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileHost
{
    public static class MobileHostRunner
    {
        static readonly object initLock = new object();
        static List<Page> shown = new List<Page>();
        static string shownPath = "";

        public static UiThread Ui { get; private set; }
        public static HostSettings Settings { get; private set; }
        public static App App { get; private set; }
        public static DeviceServices Services { get; private set; }

        // How an alert is answered: true presses its accept button (when it has one), false its cancel button.
        public static bool AcceptAlerts { get; set; }
        public static List<string> Alerts { get; } = new List<string>();
        // The button pressed on the next action sheet (when it offers it; else its cancel button).
        public static string SheetChoice { get; set; }
        public static List<Exception> Errors { get; } = new List<Exception>();

        // The page path shown, e.g. "MenuMaster > NavigationPage > Dashboard", each time it changes.
        public static event Action<string> PageChanged;

        public static App Start(string baseUrl, string pname, string dbPath) =>
            Start(new HostSettings { BaseUrl = baseUrl, Pname = pname, DbPath = dbPath });

        public static App Start(HostSettings settings)
        {
            Init();
            // Another phone in the same host: the app running lets its pages finish what they await from the service first
            // (its dashboard would compare its user's device with the new phone's and send the new app to Login).
            if (App != null) Thread.Sleep(1500);
            return Invoke(() => Load(settings));
        }

        public static T Invoke<T>(Func<T> func) => Ui.Invoke(func);

        public static void Invoke(Action action) => Ui.Invoke(() => { action(); return true; });

        public static string ShownPath => Invoke(() => shownPath);

        // The innermost page shown (a popup, a modal page, the current page of a navigation).
        public static Page ShownPage => Invoke(() => Chain().Where(p => p.printed).Select(p => p.page).LastOrDefault());

        // Waits until probe (run on the main thread) gives a value other than null/false.
        public static T WaitFor<T>(Func<T> probe, int timeoutMs = 20000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                var value = Invoke(probe);
                if (!EqualityComparer<T>.Default.Equals(value, default(T))) return value;
                if (DateTime.UtcNow > until) throw new TimeoutException("waited " + timeoutMs + " ms; page shown: " + ShownPath + "; last alert: " + Alerts.LastOrDefault());
                Thread.Sleep(100);
            }
        }

        // An element with that x:Name (or, on a page built in code, that field name) on the pages shown, innermost first.
        public static T Find<T>(string name) where T : Element =>
            Invoke(() => Chain().Select(p => p.page).Reverse()
                .Select(p => (NameScope.GetNameScope(p) != null ? p.FindByName(name) : null) ??
                    p.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(p))
                .OfType<T>().FirstOrDefault());

        // The elements on a page as the screen holds them: its views and the rows its lists show; no page inside.
        static IEnumerable<Element> Elements(Element e)
        {
            yield return e;
            var children = e is ListView list ? list.TemplatedItems.Cast<Element>() : e is ViewCell cell ? new Element[] { cell.View } :
                ((IElementController)e).LogicalChildren.Where(c => !(c is Page));
            foreach (var child in children.Where(c => c != null).ToList())
                foreach (var d in Elements(child)) yield return d;
        }

        // What a user's finger finds: the element of that x:Name, else a label, button or radio button showing that text, an image
        // of that file or an element of a list row of that x:Name (the nth).
        static Element Spot(string nameOrText, int nth = 0) =>
            Find<Element>(nameOrText) ?? Chain().Select(p => p.page).Reverse().SelectMany(Elements)
                .Where(e => (e as Label)?.Text == nameOrText || (e as Button)?.Text == nameOrText || (e as RadioButton)?.Content as string == nameOrText
                    || ((e as Image)?.Source as FileImageSource)?.File == nameOrText || e.StyleId == nameOrText).Skip(nth).FirstOrDefault();

        // A tap: a toolbar item (by its text or icon) or a button is pressed, else the nearest element listening for taps gets it, else the list row under it.
        public static void Tap(string nameOrText, int nth = 0) => Invoke(() =>
        {
            var item = Chain().Select(p => p.page).Reverse().SelectMany(p => p.ToolbarItems)
                .FirstOrDefault(t => t.Text == nameOrText || (t.IconImageSource as FileImageSource)?.File == nameOrText);
            if (item != null) { ((IMenuItemController)item).Activate(); return; }
            var e = Spot(nameOrText, nth) ?? throw new NullReferenceException();
            if (e is Button button) { button.SendClicked(); return; }
            if (e is RadioButton radio) { radio.IsChecked = true; return; }
            for (var at = e; at != null; at = at.Parent)
            {
                var tap = (at as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null) { tap.SendTapped((View)at); return; }
                if (at is Cell cell && cell.Parent is ListView list) { list.NotifyRowTapped(list.TemplatedItems.IndexOf(cell), cell); return; }
            }
            throw new InvalidOperationException("nothing there answers a tap");
        });

        // A pick from a picker's list, as a user makes it; on a date picker a date (dd/MM/yyyy), on a time picker a time (HH:mm).
        public static void Pick(string name, string item) => Invoke(() =>
        {
            var element = Find<Element>(name);
            if (element is DatePicker date) { date.Date = DateTime.ParseExact(item, "dd/MM/yyyy", CultureInfo.InvariantCulture); return; }
            if (element is TimePicker time) { time.Time = TimeSpan.Parse(item, CultureInfo.InvariantCulture); return; }
            var picker = element as Picker ?? throw new NullReferenceException();
            picker.SelectedIndex = picker.Items.IndexOf(item) >= 0 ? picker.Items.IndexOf(item) : throw new ArgumentException(item + " is not offered");
        });

        // A field typed into: the one of that x:Name, else the nth of those a list's rows show under that ClassId.
        public static void Type(string name, string text, int nth = 0) => Invoke(() =>
        {
            var input = Find<InputView>(name) ?? Chain().Select(p => p.page).Reverse().SelectMany(Elements).OfType<InputView>()
                .Where(e => e.ClassId == name).Skip(nth).FirstOrDefault() ?? throw new NullReferenceException();
            input.Text = text;
        });

        // The rows of a list as they show (each row's texts), or the texts shown inside any other element.
        public static List<string> Rows(string name) => Invoke(() =>
        {
            var e = Find<Element>(name) ?? throw new NullReferenceException();
            var rows = e is ListView list ? list.TemplatedItems.Cast<Element>() : Elements(e).Where(x => x is Label || x is Button);
            return rows.Select(c => string.Join(" | ", Elements(c).Select(x => (x as Label)?.Text ?? (x as Label)?.FormattedText?.ToString() ?? (x as Button)?.Text)
                .Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Replace("\n", " ")))).ToList();
        });

        // The phone's back button: the app's pages handle it first; unhandled at the app's root, Android closes the activity.
        public static bool Back() => Invoke(() => Application.Current.MainPage.SendBackButtonPressed());

        static void Init()
        {
            lock (initLock)
            {
                if (Ui != null) return;
                Ui = new UiThread();
                Ui.Unhandled += e => { lock (Errors) Errors.Add(e); HostLog.Write("error: " + e); };
                Ui.Idle += CheckShown;
                Ui.Invoke(() =>
                {
                    // Forms.Init
                    Device.PlatformServices = new HostPlatformServices(Ui);
                    Device.SetIdiom(TargetIdiom.Phone);
                    DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
                    DependencyService.Register<IDeserializer, HostDeserializer>();
                    MessagingCenter.Subscribe<Page, AlertArguments>(Ui, "Xamarin.SendAlert", (page, a) =>
                    {
                        bool accept = AcceptAlerts && a.Accept != null;
                        Report("alert: " + a.Title + " | " + a.Message + " -> " + (accept ? a.Accept : a.Cancel));
                        Ui.Post(_ => a.SetResult(accept), null);   // the answer comes after the page has gone on, as a user's does
                    });
                    MessagingCenter.Subscribe<Page, ActionSheetArguments>(Ui, "Xamarin.ShowActionSheet", (page, a) =>
                    {
                        var choice = a.Buttons?.Contains(SheetChoice) == true ? SheetChoice : a.Cancel;
                        SheetChoice = null;
                        Report("action sheet: " + a.Title + " [" + string.Join(", ", a.Buttons ?? Enumerable.Empty<string>()) + "] -> " + choice);
                        a.SetResult(choice);
                    });
                    HRMS.CommonClass.HelperToast.Shown += (message, isLong) => Report("toast: " + message);
                    // The plug-ins' Init calls of MainActivity.
                    Xamarin.FormsMaps.Init();
                    Rg.Plugins.Popup.Popup.Init();
                    return true;
                });
            }
        }

        static void Report(string line)
        {
            lock (Alerts) Alerts.Add(line);
            HostLog.Write(line);
        }

        static App Load(HostSettings settings)
        {
            Settings = settings;
            Directory.CreateDirectory(settings.DataDir);
            settings.DbPath = settings.DbPath ?? Path.Combine(settings.DataDir, "HRMSDB.db3");
            var gps = settings.Gps?.Split(',');
            GeolocatorImplementation.DevicePosition = gps?.Length == 2 ? new Position(double.Parse(gps[0], CultureInfo.InvariantCulture), double.Parse(gps[1], CultureInfo.InvariantCulture)) : null;
            Device.Info = new HostDeviceInfo(settings.Width, settings.Height);
            Services = new DeviceServices(settings, () => Ui.Post(_ => App.SendSleep(), null));
            Services.Register();

            App?.SendSleep();
            PopupNavigation.Instance.PopAllAsync(false);
            App = new App(settings.Width, settings.Height, settings.DbPath, settings.BaseUrl, settings.Pname, 0, "", "");
            App.SendStart();
            return App;
        }

        // The pages on screen, outermost first; printed: part of the path reported (a master pane is rendered but not named).
        static List<(Page page, bool printed)> Chain()
        {
            var list = new List<(Page, bool)>();
            var main = Application.Current?.MainPage;
            if (main == null) return list;
            Add(list, main);
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal != null) Add(list, modal);
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null) list.Add((popup, true));
            return list;
        }

        static void Add(List<(Page, bool)> list, Page page)
        {
            list.Add((page, true));
            if (page is FlyoutPage md)   // the app's MasterDetailPage
            {
                if (md.Flyout != null) list.Add((md.Flyout, false));
                if (md.Detail != null) Add(list, md.Detail);
            }
            else if (page is IPageContainer<Page> container && container.CurrentPage != null)
                Add(list, container.CurrentPage);
        }

        // A scroll the app asks for ends at once, as its renderer reports it (ScrollToAsync waits for that).
        static void Scrolled(object scroll, ScrollToRequestedEventArgs e) => ((IScrollViewController)scroll).SendScrollFinished();

        // What the Android renderers do when pages come and go: Appearing / Disappearing, then the report.
        static void CheckShown()
        {
            var chain = Chain();
            var now = chain.Select(p => p.page).ToList();
            foreach (var gone in shown.Where(p => !now.Contains(p)).Reverse().ToList()) gone.SendDisappearing();
            var before = shown;
            shown = now;
            foreach (var page in now.Where(p => !before.Contains(p)))
            {
                page.IsPlatformEnabled = true;   // as a renderer does; alerts wait for it
                foreach (var scroll in Elements(page).OfType<ScrollView>()) { scroll.ScrollToRequested -= Scrolled; scroll.ScrollToRequested += Scrolled; }
                page.SendAppearing();
            }
            var path = string.Join(" > ", chain.Where(p => p.printed).Select(p => p.page.GetType().Name));
            if (path != shownPath)
            {
                shownPath = path;
                HostLog.Write("page: " + path);
                PageChanged?.Invoke(path);
            }
        }
    }
}
