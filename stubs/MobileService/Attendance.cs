// Stands in for the attendance part of HRMSMobileService.svc: an employee's month, day by day, from the
// punches recorded, the holidays, the approved leave or on duty and the Sunday weekly off; the sites, check-in and
// check-out posted with the phone's position (and selfie), their history and the manager's team view; the
// payslip of a month; the daily time sheet; the holiday list.
using System.Globalization;
using System.Text;

namespace MobileService;

public sealed class Punch
{
    public string EmpCd { get; set; } = "";
    /// <summary>dd/MM/yyyy and HH:mm (the seed) or HH:mm:ss (posted).</summary>
    public string Date { get; set; } = "";
    public string Time { get; set; } = "";
    public string Type { get; set; } = "CheckIn";
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public string PlaceName { get; set; } = "";
    public string DeviceId { get; set; } = "";
    public string SiteId { get; set; } = "";
    public bool IsInside { get; set; }
    public string Remarks { get; set; } = "";
    /// <summary>The selfie (silver) and its file name, served at Selfie/{name}.</summary>
    public string FileName { get; set; } = "";
    public byte[]? Selfie { get; set; }
    public string Track => Date + " " + TimeSpan.Parse(Time).ToString(@"hh\:mm\:ss");
}

/// <summary>A check-in or check-out as the app posts it (Post_checkiodata); FileNameAtch is the selfie in Base64.</summary>
public sealed class PunchPost
{
    public string? Emp_Cd { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public string? PlaceName { get; set; }
    public string? DeviceId { get; set; }
    public string? Type { get; set; }
    public string? SiteId { get; set; }
    public bool IsInside { get; set; }
    public string? Remarks { get; set; }
    public string? FileNameAtch { get; set; }
}

public sealed class Site
{
    public string SiteId { get; set; } = "";
    public string SiteShortNm { get; set; } = "";
    public string SiteDetail { get; set; } = "";
    public string Location { get; set; } = "";
    public string Line { get; set; } = "";
    public string Number { get; set; } = "";
    public string Latitude { get; set; } = "";
    public string Longitude { get; set; } = "";
    public string Radius { get; set; } = "";
    public string ConfigValue { get; set; } = "";
}

public static class Attendance
{
    sealed class AutoAttendance
    {
        public string EmpCd { get; set; } = "";
        public string AttnedTime { get; set; } = "";
    }

    /// <summary>A time-sheet entry (TimeSheetEntryFormClass as posted, LstTimeSheetDtl as read).</summary>
    public sealed class TimeSheetRow
    {
        public string dailyId { get; set; } = "";
        public string EmpCd { get; set; } = "";
        public string ActivityDate { get; set; } = "";
        public string ActivityTypeCd { get; set; } = "";
        public string SelfActivityCd { get; set; } = "";
        public string Flag { get; set; } = "";
        public string FromTime { get; set; } = "";
        public string ToTime { get; set; } = "";
        public string WorkHr { get; set; } = "";
        public string WorkDetail { get; set; } = "";
        public string? OpFlag { get; set; }
        public string? pdailyId { get; set; }
    }

    sealed class Activity
    {
        public string ActivityTypeCd { get; set; } = "";
        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
    }

    sealed class Salary
    {
        public string EmpCd { get; set; } = "";
        public decimal Gross { get; set; }
    }

    public sealed class HolidayRow
    {
        public string Holiday { get; set; } = "";
        public string HolidayDate { get; set; } = "";
    }

    /// <summary>The service's own address, for links into it.</summary>
    public static string Base(HttpRequest r) => $"{r.Scheme}://{r.Host}/HRMSMobileService.svc";

    static string Hm(string? time) => time == null ? "" : TimeSpan.Parse(time).ToString(@"hh\:mm");

    public static List<Punch> Punches(Store store) => store.Table<Punch>("punches");

    public static string SiteName(Store store, string id) => store.Table<Site>("sites").FirstOrDefault(s => s.SiteId == id)?.SiteDetail ?? "";

    /// <summary>An employee's punches, newest first (the order they were posted within a second).</summary>
    static List<Punch> History(Store store, string empCd, DateTime from, DateTime to) =>
        Punches(store).Select((p, i) => (p, i)).Where(x => x.p.EmpCd == empCd && Api.Date(x.p.Date) >= from && Api.Date(x.p.Date) <= to)
            .OrderByDescending(x => Api.Date(x.p.Date)).ThenByDescending(x => TimeSpan.Parse(x.p.Time)).ThenByDescending(x => x.i).Select(x => x.p).ToList();

    /// <summary>Records the posted punches at the server's time, each with its selfie.</summary>
    static IResult Post(Store store, List<PunchPost>? list)
    {
        var now = DateTime.Now;
        lock (store.Sync)
        {
            var posts = (list ?? new()).Where(p => store.Employee(p.Emp_Cd) != null && (p.Type == "CheckIn" || p.Type == "CheckOut")).ToList();
            if (posts.Count == 0)
                return Results.Json(new { Flag = false, Message = "Check-in/out not recorded.", PostedDateTime = "" }, Api.Json);
            foreach (var p in posts)
            {
                var selfie = string.IsNullOrEmpty(p.FileNameAtch) ? null : Convert.FromBase64String(p.FileNameAtch);
                Punches(store).Add(new Punch
                {
                    EmpCd = store.Employee(p.Emp_Cd)!.EmpCode, Date = now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), Time = now.ToString("HH:mm:ss"), Type = p.Type!,
                    Latitude = p.Latitude, Longitude = p.Longitude, PlaceName = p.PlaceName ?? "", DeviceId = p.DeviceId ?? "", SiteId = p.SiteId ?? "",
                    IsInside = p.IsInside, Remarks = p.Remarks ?? "", Selfie = selfie, FileName = selfie == null ? "" : $"{p.Emp_Cd}-{now:yyyyMMddHHmmss}-{Punches(store).Count}.jpg",
                });
            }
            return Results.Json(new { Flag = true, Message = posts[^1].Type + " recorded.", PostedDateTime = now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) }, Api.Json);
        }
    }

    /// <summary>One day of an employee's month (LstAttendanceDtlDA).</summary>
    public sealed record Day(string AttendanceDt, string EmpCd, string EmpNm, string InTime, string OutTime, string WorkingHrs, string LateArrival,
        string EarlyDeparture, string OverTime, string Shift, string Remark, string Reason);

    /// <summary>The employee's month day by day: present (checked in and out), on approved leave or on duty, a holiday, the Sunday off, or absent.</summary>
    public static List<Day> Month(Store store, Employee e, int year, int month) =>
        Enumerable.Range(1, DateTime.DaysInMonth(year, month)).Select(d => new DateTime(year, month, d)).Select(day =>
        {
            var date = day.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            var punches = store.Table<Punch>("punches").Where(p => p.EmpCd == e.EmpCode && p.Date == date).OrderBy(p => p.Time).ToList();
            string inTime = Hm(punches.FirstOrDefault(p => p.Type == "CheckIn")?.Time), outTime = Hm(punches.LastOrDefault(p => p.Type == "CheckOut")?.Time);
            var (remark, reason, _) = Applications.Status(store, e.EmpCode, day, inTime != "" && outTime != "");
            var hours = inTime != "" && outTime != "" ? (TimeSpan.Parse(outTime) - TimeSpan.Parse(inTime)).ToString(@"hh\:mm") : "";
            return new Day(date, e.EmpCode, e.EmpName, inTime, outTime, hours, "", "", "", "General", remark, reason);
        }).ToList();

    /// <summary>The payslip of a month that has ended: the gross of seed.json's salaries paid for the days not absent.</summary>
    static byte[] Payslip(Store store, Employee e, int year, int month)
    {
        var days = Month(store, e, year, month);
        decimal gross = store.Table<Salary>("salaries").FirstOrDefault(x => x.EmpCd == e.EmpCode)?.Gross ?? 0;
        int absent = days.Count(d => d.Remark == "Absent"), paid = days.Count - absent;
        string Count(string remark) => days.Count(d => d.Remark.StartsWith(remark)).ToString();
        return Pdf(new[]
        {
            "Payslip for " + new DateTime(year, month, 1).ToString("MMMM yyyy", CultureInfo.InvariantCulture), "",
            $"Employee: {e.EmpCode} - {e.EmpName}", $"Designation: {e.Designation}", $"Department: {e.Department}", "",
            $"Days in month: {days.Count}", $"Present: {Count("Full Day Present")}", $"Leave: {Count("Full Day Leave")}", $"On duty: {Count("On Duty")}", $"Holidays: {Count("Paid Holiday")}",
            $"Weekly off: {Count("Weekly Off")}", $"Absent: {absent}", $"Paid days: {paid}", "",
            $"Gross salary: {Api.Amount(gross)}", $"Net pay: {Api.Amount(Math.Round(gross * paid / days.Count, 2))}",
        });
    }

    /// <summary>A one-page PDF of text lines in Helvetica, written out by hand.</summary>
    static byte[] Pdf(IEnumerable<string> lines)
    {
        var text = new StringBuilder("BT /F1 11 Tf 50 790 Td 16 TL\n");
        foreach (var line in lines)
            text.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
        text.Append("ET");
        var objects = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", $"<< /Length {text.Length} >>\nstream\n{text}\nendstream",
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (int i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        int xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets)
            pdf.Append($"{offset:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    public static void MapAttendance(this IEndpointRouteBuilder svc, Store store)
    {
        svc.MapGet("/GetSiteInfo", () =>
        {
            lock (store.Sync)
            {
                var sites = store.Table<Site>("sites");
                return Results.Json(new { Flag = sites.Count > 0, Message = sites.Count > 0 ? "" : "No site found.", LstSiteInfoDtl = sites }, Api.Json);
            }
        });

        // The history of check-ins and check-outs, newest first, 10 a page (index from 1); FromDate/ToDate (dd/MM/yyyy) narrow it.
        svc.MapGet("/GetCheckiodata", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                var rows = e == null ? new List<Punch>() : History(store, e.EmpCode, Api.Date(Api.Q(r, "FromDate")) ?? DateTime.MinValue, Api.Date(Api.Q(r, "ToDate")) ?? DateTime.MaxValue);
                int index = int.TryParse(Api.Q(r, "index"), out var i) && i > 0 ? i : 1;
                var page = rows.Skip((index - 1) * 10).Take(10).Select(p => new
                {
                    Branch_Cd = e!.BranchCd, p.DeviceId, Emp_Cd = p.EmpCd, p.Latitude, Loc_Cd = e.LocCd, p.Longitude, p.PlaceName, Track_DateTime = p.Track, p.Type,
                    SiteId = int.TryParse(p.SiteId, out var s) ? s : 0, SiteDetail = SiteName(store, p.SiteId), p.Remarks, FileName = p.FileName,
                    AttachementLink = p.FileName == "" ? "" : Base(r) + "/Selfie/" + p.FileName,
                }).ToList();
                return Results.Json(new { Flag = page.Count > 0, Message = page.Count > 0 ? "" : "No record found.", LstODCheckIODtl = page, TotalCount = rows.Count.ToString() }, Api.Json);
            }
        });

        svc.MapPost("/PostCheckiodata", async (HttpRequest r) => Post(store, await Api.Body<List<PunchPost>>(r)));

        // The Android head's background service posts the phone's positions (Type "") to the service's base URL itself: kept apart from the punches.
        svc.MapPost("", async (HttpRequest r) =>
        {
            var list = await Api.Body<List<PunchPost>>(r);
            lock (store.Sync)
            {
                var points = (list ?? new()).Where(p => store.Employee(p.Emp_Cd) != null).Select(p => new Punch
                {
                    EmpCd = store.Employee(p.Emp_Cd)!.EmpCode, Date = Api.Today(), Time = DateTime.Now.ToString("HH:mm:ss"), Type = p.Type ?? "", Latitude = p.Latitude,
                    Longitude = p.Longitude, PlaceName = p.PlaceName ?? "", DeviceId = p.DeviceId ?? "", SiteId = p.SiteId ?? "", IsInside = p.IsInside,
                }).ToList();
                store.Table<Punch>("positions").AddRange(points);
                return Results.Json(new { Flag = points.Count > 0, Message = points.Count + " position(s) kept.", PostedDateTime = "" }, Api.Json);
            }
        });

        // The team's punches of a day (TrackDate dd/MM/yyyy) at one site (SiteID, "" for all): one row per employee
        // reporting to EmpCd (or of whose department EmpCd is the head) who punched, 20 employees a page (Index from 1).
        svc.MapGet("/GetCheckInCheckOutDtls", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var manager = Api.Q(r, "EmpCd");
                var day = Api.Date(Api.Q(r, "TrackDate")) ?? DateTime.Today;
                var site = Api.Q(r, "SiteID");
                var team = store.Employees.Where(e => manager != "" && e.EmpCode != manager && (e.ReportingTo == manager || e.HOD == manager))
                    .Select(e => (e, punches: Punches(store).Select((p, i) => (p, i)).Where(x => x.p.EmpCd == e.EmpCode && Api.Date(x.p.Date) == day && (site == "" || x.p.SiteId == site)).ToList()))
                    .Where(t => t.punches.Count > 0).OrderBy(t => t.e.EmpName).ToList();
                int index = int.TryParse(Api.Q(r, "Index"), out var i) && i > 0 ? i : 1;
                var rows = team.Skip((index - 1) * 20).Take(20).Select(t => new
                {
                    EmpCd = t.e.EmpCode, Emp_Nm = t.e.EmpName, TrackDate = day.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    lstCheckInCheckInner = t.punches.Select(x => new
                    {
                        CheckID = x.i.ToString("D6"), Latitude = x.p.Latitude.ToString(CultureInfo.InvariantCulture), Longitude = x.p.Longitude.ToString(CultureInfo.InvariantCulture),
                        x.p.PlaceName, x.p.Remarks, SiteDetails = SiteName(store, x.p.SiteId), SiteID = x.p.SiteId,
                        SiteShortNm = store.Table<Site>("sites").FirstOrDefault(s => s.SiteId == x.p.SiteId)?.SiteShortNm ?? "", Track_DateTime = x.p.Track, x.p.Type,
                        AttachementLink = x.p.FileName == "" ? "" : Base(r) + "/Selfie/" + x.p.FileName,
                    }).ToList(),
                }).ToList();
                return Results.Json(new { Flag = rows.Count > 0, Message = rows.Count > 0 ? "" : "No record found.", TotalCount = team.Count.ToString(), lstCheckInCheckOuter = rows }, Api.Json);
            }
        });

        svc.MapGet("/Selfie/{file}", (string file) =>
        {
            lock (store.Sync)
            {
                var selfie = Punches(store).FirstOrDefault(p => p.FileName == file && p.Selfie != null)?.Selfie;
                return selfie != null ? Results.File(selfie, "image/jpeg") : Results.NotFound();
            }
        });

        // The attendance time the app sends after each punch (AttnedTime: dd/MM/yyyy HH:mm:ss) is kept.
        svc.MapPost("/PostAutoAttndDtlObvivia", async (HttpRequest r) =>
        {
            var req = await Api.Body<AutoAttendance>(r);
            lock (store.Sync)
            {
                if (store.Employee(req?.EmpCd) == null)
                    return Results.Json(new { Flag = false, Message = "Employee not found." }, Api.Json);
                store.Table<AutoAttendance>("autoAttendance").Add(req!);
                return Results.Json(new { Flag = true, Message = "Attendance marked." }, Api.Json);
            }
        });

        // A month that has ended, from the joining month on: its payslip is mailed and linked.
        svc.MapGet("/GetPayslip", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                if (e == null || !int.TryParse(Api.Q(r, "PayMonth"), out var month) || !int.TryParse(Api.Q(r, "PayYear"), out var year) || month < 1 || month > 12
                    || new DateTime(year, month, 1).AddMonths(1) > DateTime.Today || new DateTime(year, month, DateTime.DaysInMonth(year, month)) < (Api.Date(e.Join_Dt) ?? DateTime.MinValue))
                    return Results.Json(new { AttachementLink = "", Flag = false, Message = "Payslip not generated for this month." }, Api.Json);
                var link = $"{Base(r)}/Payslip/{e.EmpCode}/{year}/{month}";
                store.Send(e.Email, "Payslip for " + new DateTime(year, month, 1).ToString("MMMM yyyy", CultureInfo.InvariantCulture), "Your payslip: " + link);
                return Results.Json(new { AttachementLink = link, Flag = true, Message = "Payslip generated and mailed." }, Api.Json);
            }
        });

        svc.MapGet("/Payslip/{empCd}/{year:int}/{month:int}", (string empCd, int year, int month) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(empCd);
                return e == null || month < 1 || month > 12 ? Results.NotFound() : Results.File(Payslip(store, e, year, month), "application/pdf", $"Payslip-{e.EmpCode}-{year}-{month:D2}.pdf");
            }
        });

        svc.MapGet("/GetActivityType", () =>
        {
            lock (store.Sync)
            {
                var list = store.Table<Activity>("activityTypes").Select(a => new { a.Text, a.Value }).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No activity type found.", lstListComboData = list }, Api.Json);
            }
        });

        svc.MapGet("/GetSelfActivity", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var list = store.Table<Activity>("selfActivities").Where(a => a.ActivityTypeCd == Api.Q(r, "ActivityTypeCd")).Select(a => new { a.Text, a.Value }).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No activity found.", lstListComboData = list }, Api.Json);
            }
        });

        // OpFlag I adds an entry, U changes entry pdailyId; an entry may not overlap another of the same day.
        svc.MapPost("/PostDailyTimeSheet", async (HttpRequest r) =>
        {
            var req = await Api.Body<TimeSheetRow>(r);
            lock (store.Sync)
            {
                var rows = store.Table<TimeSheetRow>("timeSheets");
                var e = store.Employee(req?.EmpCd);
                var old = req?.OpFlag == "U" ? rows.FirstOrDefault(t => t.dailyId == req.pdailyId && t.EmpCd == e?.EmpCode) : null;
                if (e == null || req!.OpFlag != "I" && old == null || Api.Date(req.ActivityDate) == null || !TimeSpan.TryParse(req.FromTime, out var from) || !TimeSpan.TryParse(req.ToTime, out var to))
                    return Results.Json(new { Flag = false, Message = "Time sheet entry not saved." }, Api.Json);
                if (rows.Any(t => t != old && t.EmpCd == e.EmpCode && t.ActivityDate == req.ActivityDate && TimeSpan.Parse(t.FromTime) < to && from < TimeSpan.Parse(t.ToTime)))
                    return Results.Json(new { Flag = false, Message = "The time overlaps an entry already made for that day." }, Api.Json);
                var row = old ?? new TimeSheetRow { dailyId = (rows.Select(t => int.Parse(t.dailyId)).DefaultIfEmpty(0).Max() + 1).ToString(), EmpCd = e.EmpCode };
                (row.ActivityDate, row.ActivityTypeCd, row.SelfActivityCd, row.Flag, row.FromTime, row.ToTime, row.WorkHr, row.WorkDetail) =
                    (req.ActivityDate, req.ActivityTypeCd, req.SelfActivityCd ?? "", req.Flag, req.FromTime, req.ToTime, (to - from).ToString(@"hh\:mm"), req.WorkDetail);
                if (old == null)
                    rows.Add(row);
                return Results.Json(new { Flag = true, Message = old == null ? "Time sheet entry saved." : "Time sheet entry updated." }, Api.Json);
            }
        });

        svc.MapGet("/GetDailyTimeSheet", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                var list = store.Table<TimeSheetRow>("timeSheets").Where(t => t.EmpCd == e?.EmpCode && t.ActivityDate == Api.Q(r, "DailyDate")).OrderBy(t => TimeSpan.Parse(t.FromTime)).Select(t => new
                {
                    t.ActivityDate, t.ActivityTypeCd, ActivityTypeNm = store.Table<Activity>("activityTypes").FirstOrDefault(a => a.Value == t.ActivityTypeCd)?.Text ?? "",
                    t.Flag, t.FromTime, t.SelfActivityCd, SelfActivityNm = store.Table<Activity>("selfActivities").FirstOrDefault(a => a.Value == t.SelfActivityCd)?.Text ?? "",
                    t.ToTime, t.WorkDetail, t.WorkHr, t.dailyId,
                }).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No record found.", lstTimeSheetDtl = list }, Api.Json);
            }
        });

        // The employee's holidays from this year's first day on, soonest first.
        svc.MapGet("/GetHolidayList", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                var list = e == null ? new List<HolidayRow>() : store.Table<HolidayRow>("holidays").Where(h => Api.Date(h.HolidayDate)?.Year >= DateTime.Today.Year).OrderBy(h => Api.Date(h.HolidayDate)).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No holiday found.", LstHolidayDtl = list.Select(h => new { EmpCd = e!.EmpCode, h.Holiday, h.HolidayDate }) }, Api.Json);
            }
        });

        svc.MapGet("/GetAttendanceTableList", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                if (e == null || !int.TryParse(Api.Q(r, "Month"), out var month) || !int.TryParse(Api.Q(r, "Year"), out var year) || month < 1 || month > 12)
                    return Results.Json(new { Flag = false, Message = "No record found.", lstAttendanceDtl = Array.Empty<object>() }, Api.Json);
                var days = Month(store, e, year, month);
                return Results.Json(new { Flag = true, Message = "", lstAttendanceDtl = days }, Api.Json);
            }
        });
    }
}
