// Stands in for the applications part of HRMSMobileService.svc: leave, on-duty (OD), compensatory off
// (COFF), missed punch (MP) and late-coming / early-going (LCEG) applications posted by an employee, the
// applicant's status list, the pending list and notifications of the reporting manager or head of
// department, approving or rejecting them there (an approved leave lowers the balance, an approved C-Off
// raises it, an approved missed punch becomes a punch), and the manager's team: members, leave / OD
// calendar and daily attendance.
using System.Globalization;

namespace MobileService;

public sealed class LeaveApp
{
    public int AppNo { get; set; }
    public string EmpCd { get; set; } = "";
    /// <summary>LA (leave), OD, COFF, MP (missed punch) or LCEG, as the app names them.</summary>
    public string Kind { get; set; } = "LA";
    public string LeaveCd { get; set; } = "";
    public string AppDt { get; set; } = "";
    public string FromDt { get; set; } = "";
    public string ToDt { get; set; } = "";
    public decimal NoOfLeave { get; set; }
    public string Reason { get; set; } = "";
    public string FromSession { get; set; } = "1";
    public string ToSession { get; set; } = "2";
    public string ContactDtl { get; set; } = "";
    /// <summary>OD: the place; COFF: the overtime hours worked; MP: IT / OT and the time; LCEG: LC / EG.</summary>
    public string PlaceNm { get; set; } = "";
    public string TotalOTHrs { get; set; } = "";
    public string AppFor { get; set; } = "";
    public string InOutTime { get; set; } = "";
    /// <summary>P (pending), A (approved) or R (rejected).</summary>
    public string Status { get; set; } = "P";
    public string AprvBy { get; set; } = "";
    public string AprvDt { get; set; } = "";
}

public static class Applications
{
    public static readonly Dictionary<string, string> StatusNames = new() { ["P"] = "Pending", ["A"] = "Approved", ["R"] = "Rejected" };

    /// <summary>Each kind's title, as the notification list shows it and its detail page asks for it (spaces left out).</summary>
    public static readonly Dictionary<string, string> Kinds = new()
    {
        ["LA"] = "Leave", ["OD"] = "On Duty", ["COFF"] = "COFF", ["MP"] = "Miss Punch", ["LCEG"] = "Late Come Early Going",
    };

    static readonly Dictionary<string, string> Purposes = new() { ["IT"] = "In Time", ["OT"] = "Out Time", ["LC"] = "Late Coming", ["EG"] = "Early Going" };

    // The general shift every employee works.
    static readonly TimeSpan ShiftStart = new(9, 0, 0), ShiftEnd = new(18, 0, 0);

    /// <summary>All applications of every kind.</summary>
    public static List<LeaveApp> All(Store store) => store.Table<LeaveApp>("leaveApplications");

    /// <summary>The leave applications.</summary>
    public static List<LeaveApp> Leaves(Store store) => All(store).Where(a => a.Kind == "LA").ToList();

    public static string LeaveName(Store store, string code) =>
        store.Table<Lookup>("leaveTypes").FirstOrDefault(t => t.Value == code)?.Text ?? code;

    static string D(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

    static string N(decimal d) => d.ToString("0.##", CultureInfo.InvariantCulture);

    static object Answer(bool flag, string message) => new { Flag = flag, Message = message };

    // An application waits for the applicant's reporting manager or head of department (RoleType RPTTO or HOD: only that one).
    static bool Approves(Store store, string approver, LeaveApp a, string role = "")
    {
        var e = store.Employee(a.EmpCd);
        return e != null && approver != "" && ((role != "HOD" && e.ReportingTo == approver) || (role != "RPTTO" && e.HOD == approver));
    }

    static List<Employee> Team(Store store, string manager) =>
        store.Employees.Where(e => e.EmpCode != manager && manager != "" && (e.ReportingTo == manager || e.HOD == manager)).ToList();

    // Days from the from date's session (1: first half) to the to date's session (2: second half), in half days.
    static decimal Days(DateTime from, DateTime to, string fromSession, string toSession) =>
        (to - from).Days + 1 - (fromSession == "2" ? 0.5m : 0) - (toSession == "1" ? 0.5m : 0);

    // The balance less what pending leave of that type already asks for.
    static decimal Available(Store store, Employee e, string leaveCd) =>
        e.Balances.GetValueOrDefault(leaveCd) - Leaves(store).Where(a => a.EmpCd == e.EmpCode && a.LeaveCd == leaveCd && a.Status == "P").Sum(a => a.NoOfLeave);

    // A leave or on-duty application not rejected that covers a day of from..to.
    static LeaveApp? Overlap(Store store, string empCd, DateTime from, DateTime to) =>
        All(store).FirstOrDefault(a => a.EmpCd == empCd && (a.Kind == "LA" || a.Kind == "OD") && a.Status != "R" && Api.Date(a.FromDt) <= to && from <= Api.Date(a.ToDt));

    /// <summary>An employee's day as the employee's month and the team's day show it: present (checked in and out), on approved
    /// leave or on duty (the application that covers it), a holiday, the Sunday off, or absent; with its reason.</summary>
    public static (string Remark, string Reason, LeaveApp? Away) Status(Store store, string empCd, DateTime day, bool present)
    {
        var away = All(store).FirstOrDefault(a => a.EmpCd == empCd && (a.Kind == "LA" || a.Kind == "OD") && a.Status == "A" && Api.Date(a.FromDt) <= day && day <= Api.Date(a.ToDt));
        var holiday = store.Table<Attendance.HolidayRow>("holidays").FirstOrDefault(h => h.HolidayDate == D(day));
        var remark = present ? "Full Day Present" : away?.Kind == "LA" ? "Full Day Leave" : away != null ? "On Duty" : holiday != null ? "Paid Holiday."
            : day.DayOfWeek == DayOfWeek.Sunday ? "Weekly Off : Sunday" : "Absent";
        return (remark, away == null ? holiday?.Holiday ?? "" : away.Kind == "LA" ? LeaveName(store, away.LeaveCd) : away.PlaceNm, away);
    }

    static LeaveApp Add(Store store, LeaveApp a)
    {
        a.AppNo = All(store).Select(x => x.AppNo).DefaultIfEmpty().Max() + 1;
        a.Status = "P";
        All(store).Add(a);
        return a;
    }

    // The first check-in and last check-out of a day.
    static (string In, string Out) Punches(Store store, string empCd, string date)
    {
        var punches = store.Table<Punch>("punches").Where(p => p.EmpCd == empCd && p.Date == date).OrderBy(p => p.Time).ToList();
        return (punches.FirstOrDefault(p => p.Type == "CheckIn")?.Time ?? "", punches.LastOrDefault(p => p.Type == "CheckOut")?.Time ?? "");
    }

    static string Hours(TimeSpan t) => t.ToString(@"hh\:mm");

    // Worked on a Sunday or a holiday: 4 hours earn half a day's compensatory off, 8 a whole day.
    static (decimal Days, string Hours) CompOff(Store store, string empCd, DateTime day)
    {
        var (i, o) = Punches(store, empCd, D(day));
        var off = day.DayOfWeek == DayOfWeek.Sunday || store.Table<Attendance.HolidayRow>("holidays").Any(h => h.HolidayDate == D(day));
        if (!off || i == "" || o == "")
            return (0, "");
        var worked = TimeSpan.Parse(o) - TimeSpan.Parse(i);
        return (worked.TotalHours >= 8 ? 1 : worked.TotalHours >= 4 ? 0.5m : 0, Hours(worked));
    }

    // A day's attendance as the daily and team lists show it.
    static object Day(Store store, Employee e, DateTime day)
    {
        var date = D(day);
        var (i, o) = Punches(store, e.EmpCode, date);
        var (remark, reason, away) = Status(store, e.EmpCode, day, i != "" && o != "");
        TimeSpan? tin = i == "" ? null : TimeSpan.Parse(i), tout = o == "" ? null : TimeSpan.Parse(o);
        return new
        {
            AttendanceDt = date, EmpCd = e.EmpCode, EmpNm = e.EmpName, InTime = i, OutTime = o, WorkingHrs = tin != null && tout != null ? Hours(tout.Value - tin.Value) : "",
            LateArrival = tin > ShiftStart ? Hours(tin.Value - ShiftStart) : "", EarlyDeparture = tout < ShiftEnd ? Hours(ShiftEnd - tout.Value) : "", OverTime = "",
            Shift = "General", Remark = remark, Reason = reason,
            Leave_Cd = away == null ? "" : away.Kind == "LA" ? away.LeaveCd : "OD",
        };
    }

    // An application as its kind's approval list row (the app's LeaveLst, OnDutyLst, COFFLst, MissPunchLst, LCEGLst).
    static object Row(Store store, LeaveApp a)
    {
        var e = store.Employee(a.EmpCd);
        string name = e?.EmpName ?? "", loc = e?.LocCd ?? "";
        return a.Kind switch
        {
            "OD" => new { a.AppNo, AppEmpCd = a.EmpCd, EmpNm = name, a.AppDt, AppFromDt = a.FromDt, AppTodt = a.ToDt, NoOfDays = a.NoOfLeave, a.PlaceNm, a.Reason, AppStatus = a.Status, Loc_Cd = loc, Branch_Cd = e?.BranchCd ?? "" },
            "COFF" => new { a.AppNo, AppEmpCd = a.EmpCd, Emp_Nm = name, a.AppDt, AppFromDt = a.FromDt, NoofCoff = a.NoOfLeave, TotlOTHrs = a.TotalOTHrs, a.Reason, AppStatus = a.Status, Loc_Cd = loc },
            "MP" => new { a.AppNo, Emp_Cd = a.EmpCd, Emp_Nm = name, a.AppDt, AttnDt = a.FromDt, a.AppFor, a.InOutTime, PunchTime = a.InOutTime, a.Reason, AprvStatus = a.Status, LocCd = loc, CompCd = "01" },
            "LCEG" => new { a.AppNo, Emp_Cd = a.EmpCd, Emp_Nm = name, a.AppDt, AttnDt = a.FromDt, a.AppFor, a.Reason, AprvStatus = a.Status, Loc_Cd = loc },
            _ => (object)new
            {
                a.AppNo, a.EmpCd, EmpNm = name, FromDate = a.FromDt, ToDate = a.ToDt, NoOfLeave = a.NoOfLeave, TypeName = LeaveName(store, a.LeaveCd), a.LeaveCd, a.Reason,
                AprvStatus = a.Status, CompCd = "01", LocCd = loc, ChkEmp = 0, IpAddress = "",
            },
        };
    }

    static readonly Dictionary<string, string> Lists = new() { ["LA"] = "LeaveLst", ["OD"] = "OnDutyLst", ["COFF"] = "COFFLst", ["MP"] = "MissPunchLst", ["LCEG"] = "LCEGLst" };

    public static void MapApplications(this IEndpointRouteBuilder svc, Store store)
    {
        svc.MapGet("/LeaveType", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                var types = store.Table<Lookup>("leaveTypes").Where(t => e != null && e.Balances.ContainsKey(t.Value)).ToList();
                return Results.Json(new { Flag = types.Count > 0, Message = types.Count > 0 ? "" : "No leave type is set up for you.", lstListComboData = types }, Api.Json);
            }
        });

        // The days asked for and the balance left to ask from (the same reckoning in both editions' forms).
        (bool ok, decimal days, decimal available) Reckon(HttpRequest r)
        {
            var e = store.Employee(Api.Q(r, "EmpCd"));
            DateTime? from = Api.Date(Api.Q(r, "FromDate")), to = Api.Date(Api.Q(r, "ToDate"));
            if (e == null || from == null || to == null || from > to)
                return (false, 0, 0);
            return (true, Days(from.Value, to.Value, Api.Q(r, "FromSession"), Api.Q(r, "ToSession")), Available(store, e, Api.Q(r, "LeaveValue")));
        }

        svc.MapGet("/BralerenLeaveCalculation", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var (ok, days, available) = Reckon(r);
                return Results.Json(new { AvlBlnc = available, Flag = ok, LeaveApplied = days, Message = ok ? "" : "From date should be less than to date", MinLeave = "0.5" }, Api.Json);
            }
        });

        svc.MapGet("/LeaveCalculation", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var (ok, days, available) = Reckon(r);
                return Results.Json(new { AvailableBalance = available, NoOfLeave = days, Flag = ok, Message = ok ? "" : "From date should be less than to date" }, Api.Json);
            }
        });

        svc.MapPost("/LeaveApplicationForm", async (HttpRequest r) =>
        {
            var f = await Api.Body<Form>(r);
            lock (store.Sync)
            {
                var e = store.Employee(f?.EmpCd);
                DateTime? from = Api.Date(f?.FromDt), to = Api.Date(f?.ToDt);
                if (e == null || from == null || to == null || from > to)
                    return Results.Json(Answer(false, "From date should be less than to date"), Api.Json);
                var days = Days(from.Value, to.Value, f!.FromSession ?? "1", f.ToSession ?? "2");
                if (Overlap(store, e.EmpCode, from.Value, to.Value) is { } o)
                    return Results.Json(Answer(false, $"You have already applied for {o.FromDt} to {o.ToDt} (application {o.AppNo})."), Api.Json);
                if (f.LeaveCd != "LWP" && days > Available(store, e, f.LeaveCd ?? ""))
                    return Results.Json(Answer(false, "You dont have enough leave available"), Api.Json);
                var a = Add(store, new LeaveApp { EmpCd = e.EmpCode, LeaveCd = f.LeaveCd ?? "", AppDt = f.AppDt ?? Api.Today(), FromDt = f.FromDt!, ToDt = f.ToDt!,
                    FromSession = f.FromSession ?? "1", ToSession = f.ToSession ?? "2", NoOfLeave = days, Reason = f.Reason ?? "", ContactDtl = f.ContactDtl ?? "" });
                return Results.Json(Answer(true, $"Leave application {a.AppNo} submitted successfully."), Api.Json);
            }
        });

        svc.MapPost("/OnDutyApplicationForm", async (HttpRequest r) =>
        {
            var f = await Api.Body<Form>(r);
            lock (store.Sync)
            {
                var e = store.Employee(f?.EmpCd);
                DateTime? from = Api.Date(f?.AppFromDt), to = Api.Date(f?.AppToDt);
                if (e == null || from == null || to == null || from > to)
                    return Results.Json(Answer(false, "From date should be less than to date"), Api.Json);
                if (Overlap(store, e.EmpCode, from.Value, to.Value) is { } o)
                    return Results.Json(Answer(false, $"You have already applied for {o.FromDt} to {o.ToDt} (application {o.AppNo})."), Api.Json);
                var a = Add(store, new LeaveApp { EmpCd = e.EmpCode, Kind = "OD", AppDt = f!.AppDt ?? Api.Today(), FromDt = f.AppFromDt!, ToDt = f.AppToDt!, FromSession = f.FromSession ?? "1",
                    ToSession = f.ToSession ?? "2", NoOfLeave = Days(from.Value, to.Value, f.FromSession ?? "1", f.ToSession ?? "2"), Reason = f.ReasonTxt ?? "", PlaceNm = f.PlaceNm ?? "" });
                return Results.Json(Answer(true, $"On duty application {a.AppNo} submitted successfully."), Api.Json);
            }
        });

        svc.MapGet("/COffAppDtlFromDateChange", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var day = Api.Date(Api.Q(r, "FromDate"));
                var (days, hours) = day == null ? (0, "") : CompOff(store, Api.Q(r, "EmpCd"), day.Value);
                if (days == 0)
                    return Results.Json(new { Flag = false, Message = "No compensatory off is earned on this date (a Sunday or holiday worked 4 hours or more).", NoofLeave = "0", TotalOTHours = "00:00" }, Api.Json);
                return Results.Json(new { Flag = true, Message = "", NoofLeave = N(days), TotalOTHours = hours }, Api.Json);
            }
        });

        svc.MapPost("/COffApplicationForm", async (HttpRequest r) =>
        {
            var f = await Api.Body<Form>(r);
            lock (store.Sync)
            {
                var e = store.Employee(f?.EmpCd);
                var day = Api.Date(f?.FromDt);
                var (days, hours) = e == null || day == null ? (0, "") : CompOff(store, e.EmpCode, day.Value);
                if (days == 0)
                    return Results.Json(Answer(false, "No compensatory off is earned on this date."), Api.Json);
                if (All(store).FirstOrDefault(a => a.EmpCd == e!.EmpCode && a.Kind == "COFF" && a.FromDt == f!.FromDt && a.Status != "R") is { } o)
                    return Results.Json(Answer(false, $"C-Off for {o.FromDt} is already applied (application {o.AppNo})."), Api.Json);
                var a = Add(store, new LeaveApp { EmpCd = e!.EmpCode, Kind = "COFF", LeaveCd = "COFF", AppDt = f!.AppDt ?? Api.Today(), FromDt = f.FromDt!, ToDt = f.FromDt!,
                    NoOfLeave = days, TotalOTHrs = hours, Reason = f.Reason ?? "" });
                return Results.Json(Answer(true, $"C-Off application {a.AppNo} submitted successfully."), Api.Json);
            }
        });

        svc.MapPost("/MissingPunchForm", async (HttpRequest r) =>
        {
            var f = await Api.Body<Form>(r);
            lock (store.Sync)
            {
                var e = store.Employee(f?.EmpCd);
                var day = Api.Date(f?.AttnDt);
                if (e == null || day == null || day > DateTime.Today)
                    return Results.Json(Answer(false, "A missed punch can be regularised only for a past date."), Api.Json);
                if (All(store).FirstOrDefault(a => a.EmpCd == e.EmpCode && a.Kind == "MP" && a.FromDt == f!.AttnDt && a.AppFor == f.AppFor && a.Status != "R") is { } o)
                    return Results.Json(Answer(false, $"A missed punch for {o.FromDt} is already applied (application {o.AppNo})."), Api.Json);
                var a = Add(store, new LeaveApp { EmpCd = e.EmpCode, Kind = "MP", AppDt = f!.AppDt ?? Api.Today(), FromDt = f.AttnDt!, ToDt = f.AttnDt!, AppFor = f.AppFor ?? "IT",
                    InOutTime = f.InOutTime ?? "", Reason = f.Reason ?? "" });
                return Results.Json(Answer(true, $"Missed punch application {a.AppNo} submitted successfully."), Api.Json);
            }
        });

        // Days of from..to the employee came after the shift's start (LC) or left before its end (EG), not yet explained.
        svc.MapGet("/GetAttendanceData", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                DateTime? from = Api.Date(Api.Q(r, "FromDate")), to = Api.Date(Api.Q(r, "ToDate"));
                var rows = new List<object>();
                for (var day = from ?? DateTime.MaxValue; e != null && day <= (to ?? DateTime.MinValue); day = day.AddDays(1))
                {
                    var (i, o) = Punches(store, e.EmpCode, D(day));
                    foreach (var (kind, late) in new[] { ("LC", i != "" && TimeSpan.Parse(i) > ShiftStart), ("EG", o != "" && TimeSpan.Parse(o) < ShiftEnd) })
                        if (late && (Api.Q(r, "AppliedFor") is "ALL" or "" || Api.Q(r, "AppliedFor") == kind)
                            && !All(store).Any(a => a.EmpCd == e.EmpCode && a.Kind == "LCEG" && a.FromDt == D(day) && a.AppFor == kind && a.Status != "R"))
                            rows.Add(new
                            {
                                AppFor = kind, EmpCd = e.EmpCode, MoveDt = D(day), InTime = i, Out_Time = o, Shift_Nm = "General", shift_Cd = "GEN", Reason = "",
                                Late_Arr = kind == "LC" ? Hours(TimeSpan.Parse(i) - ShiftStart) : "", Early_Dept = kind == "EG" ? Hours(ShiftEnd - TimeSpan.Parse(o)) : "",
                            });
                }
                return Results.Json(new { Flag = rows.Count > 0, Message = rows.Count > 0 ? "" : "No late coming or early going to explain in these dates.", LstAttendanceDataDtl = rows }, Api.Json);
            }
        });

        svc.MapPost("/PostLateEarly", async (HttpRequest r) =>
        {
            var list = await Api.Body<List<Form>>(r) ?? new();
            lock (store.Sync)
            {
                var added = list.Where(f => store.Employee(f.EmpCd) != null && Api.Date(f.MoveDt) != null && !string.IsNullOrWhiteSpace(f.Reason))
                    .Select(f => Add(store, new LeaveApp { EmpCd = f.EmpCd!, Kind = "LCEG", AppDt = f.AppDt ?? Api.Today(), FromDt = f.MoveDt!, ToDt = f.MoveDt!, AppFor = f.AppFor ?? "", Reason = f.Reason! }).AppNo).ToList();
                return Results.Json(added.Count > 0 ? Answer(true, "Application(s) " + string.Join(", ", added) + " submitted successfully.") : Answer(false, "Please add valid reason"), Api.Json);
            }
        });

        svc.MapGet("/GetLeaveApplicationStatus", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                DateTime from = Api.Date(Api.Q(r, "FromDate")) ?? DateTime.MinValue, to = Api.Date(Api.Q(r, "ToDate")) ?? DateTime.MaxValue;
                var rows = Leaves(store).Where(a => a.EmpCd == Api.Q(r, "EmpCd") && Api.Date(a.AppDt) >= from && Api.Date(a.AppDt) <= to)
                    .OrderByDescending(a => a.AppNo).ToList();
                var shown = rows.Take(int.TryParse(Api.Q(r, "Count"), out var n) ? n : rows.Count).Select(a => new
                {
                    AppNo = a.AppNo.ToString(), AppDate = a.AppDt, FromDate = a.FromDt, ToDate = a.ToDt, Leave = a.NoOfLeave.ToString("0.##"),
                    Status = StatusNames[a.Status], TypeName = LeaveName(store, a.LeaveCd), a.Reason,
                }).ToList();
                return Results.Json(new { Flag = shown.Count > 0, Message = shown.Count > 0 ? "" : "No record found.", LstLvAppDtl = shown, TotalCount = rows.Count.ToString() }, Api.Json);
            }
        });

        // The applicant's applications of one kind made in the dates, ten a page (index 1, 2 ...).
        svc.MapGet("/GetAllApplicationStatus", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                DateTime from = Api.Date(Api.Q(r, "FromDate")) ?? DateTime.MinValue, to = Api.Date(Api.Q(r, "ToDate")) ?? DateTime.MaxValue;
                string status = Api.Q(r, "Status"), kind = Api.Q(r, "LeaveType") is "" ? "LA" : Api.Q(r, "LeaveType");
                var rows = All(store).Where(a => a.EmpCd == Api.Q(r, "EmpCd") && a.Kind == kind && (status == "" || a.Status == status) && Api.Date(a.AppDt) >= from && Api.Date(a.AppDt) <= to)
                    .OrderByDescending(a => a.AppNo).ToList();
                var page = rows.Skip(((int.TryParse(Api.Q(r, "index"), out var i) ? i : 1) - 1) * 10).Take(10).Select(a => new
                {
                    AppDate = a.AppDt, AppNo = a.AppNo.ToString(), ApplicationFor = Purposes.GetValueOrDefault(a.AppFor, ""), AttnDate = a.FromDt, FromDate = a.FromDt, ToDate = a.ToDt,
                    Leave = N(a.NoOfLeave), NoOfDays = N(a.NoOfLeave), NoofCoff = N(a.NoOfLeave), PunchTime = a.InOutTime, a.Reason, Status = StatusNames[a.Status], Type = a.Kind,
                    TypeName = a.Kind == "LA" ? LeaveName(store, a.LeaveCd) : Kinds[a.Kind], a.PlaceNm,
                }).ToList();
                return Results.Json(new { Flag = page.Count > 0, Message = page.Count > 0 ? "" : "No record found.", LstApplicationStatusDtl = page, TotalCount = rows.Count.ToString() }, Api.Json);
            }
        });

        svc.MapGet("/GetFillApplication", () =>
            Results.Json(new { Flag = true, Message = "", lstListComboData = Kinds.Select(k => new Lookup { Value = k.Key, Text = k.Value }) }, Api.Json));

        // The applications of one kind (Application LA, OD, COFF, MP or LCEG) waiting for the user, as its reporting manager or head of department (RoleType).
        svc.MapGet("/GetLeaveApplication", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                string user = Api.Q(r, "UserId"), status = Api.Q(r, "Status"), kind = Api.Q(r, "Application");
                var rows = All(store)
                    .Where(a => a.Kind == kind && Approves(store, user, a, Api.Q(r, "RoleType")) && (status == "" || a.Status == status) && (Api.Q(r, "AppNo") == "" || a.AppNo.ToString() == Api.Q(r, "AppNo")))
                    .OrderBy(a => a.AppNo).ToList();
                var list = rows.Take(int.TryParse(Api.Q(r, "Count"), out var n) ? n : rows.Count).Select(a => Row(store, a)).ToList();
                var answer = new Dictionary<string, object> { ["Flag"] = list.Count > 0, ["Message"] = list.Count > 0 ? "" : "No record found." };
                foreach (var l in Lists)
                    answer[l.Value] = l.Key == kind ? list : new List<object>();
                return Results.Json(answer, Api.Json);
            }
        });

        svc.MapPost("/PostApproveApplication", async (HttpRequest r) =>
        {
            var post = await Api.Body<ApprovalPost>(r);
            lock (store.Sync)
            {
                var done = 0;
                var kind = post?.Application ?? "LA";
                var rows = kind switch { "OD" => post?.OnDutyLst, "COFF" => post?.COFFLst, "MP" => post?.MissPunchLst, "LCEG" => post?.LCEGLst, _ => post?.LeaveLst };
                foreach (var row in rows ?? new())
                {
                    var a = All(store).FirstOrDefault(x => x.AppNo == row.AppNo && x.Kind == kind);
                    var status = row.AprvStatus ?? row.AppStatus ?? post!.Status;
                    if (a == null || a.Status != "P" || !Approves(store, post!.UserId ?? "", a) || (status != "A" && status != "R"))
                        continue;
                    a.Status = status;
                    a.AprvBy = post.UserId!;
                    a.AprvDt = Api.Today();
                    var e = store.Employee(a.EmpCd)!;
                    if (status == "A" && kind is "LA" or "COFF")   // leave taken lowers its balance, a C-Off earned raises the C-Off balance
                        e.Balances[a.LeaveCd] = e.Balances.GetValueOrDefault(a.LeaveCd) + (kind == "COFF" ? a.NoOfLeave : -a.NoOfLeave);
                    if (status == "A" && kind == "MP")
                        store.Table<Punch>("punches").Add(new Punch { EmpCd = a.EmpCd, Date = a.FromDt, Time = a.InOutTime, Type = a.AppFor == "OT" ? "CheckOut" : "CheckIn" });
                    var what = kind == "LA" ? LeaveName(store, a.LeaveCd) : Kinds[kind] + " application";
                    store.Notify(a.EmpCd, kind, $"Your {what} from {a.FromDt} to {a.ToDt} is {StatusNames[status].ToLower()}.");
                    done++;
                }
                return Results.Json(done > 0
                    ? Answer(true, done + " application(s) " + (post!.Status == "R" ? "rejected." : "approved."))
                    : Answer(false, "No pending application of yours to approve or reject."), Api.Json);
            }
        });

        // Per kind, how many applications wait for the user's approval.
        svc.MapGet("/GetNotification", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var user = Api.Q(r, "EmpCd");
                var list = Kinds.Select(k => (k.Value, Count: All(store).Count(a => a.Kind == k.Key && a.Status == "P" && Approves(store, user, a))))
                    .Where(k => k.Count > 0).Select(k => new { AppCount = k.Count.ToString(), AppType = k.Value, ApprovalMessage = $"{k.Count} application(s) wait for your approval." }).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No record found.", AppMsgDtl = list }, Api.Json);
            }
        });

        svc.MapGet("/GetNotificationDetails", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var user = Api.Q(r, "EmpCd");
                var kind = Kinds.FirstOrDefault(k => string.Equals(k.Value.Replace(" ", ""), Api.Q(r, "AprvType"), StringComparison.OrdinalIgnoreCase)).Key;
                var rows = All(store).Where(a => a.Kind == kind && a.Status == "P" && Approves(store, user, a)).OrderBy(a => a.AppNo)
                    .Take(int.TryParse(Api.Q(r, "LeaveCount"), out var n) ? n : int.MaxValue).Select(a => new
                    {
                        AppNo = a.AppNo.ToString(), AppType = a.Kind, AttnDt = a.FromDt, a.EmpCd, Emp_Nm = store.NameOf(a.EmpCd), a.Reason, TypeName = a.Kind == "LA" ? LeaveName(store, a.LeaveCd) : Kinds[a.Kind],
                        NoofDays = N(a.NoOfLeave), a.PlaceNm, FromDt = a.FromDt, ToDt = a.ToDt, NoOfLeave = N(a.NoOfLeave), TotalOTHrs = a.TotalOTHrs, NoOfCOff = N(a.NoOfLeave),
                        InOutTime = a.Kind == "LCEG" ? Purposes.GetValueOrDefault(a.AppFor, "") : a.InOutTime, a.LeaveCd,
                    }).ToList();
                return Results.Json(new { Flag = rows.Count > 0, Message = rows.Count > 0 ? "" : "No record found.", NotcDtl = rows }, Api.Json);
            }
        });

        // The employees who report to the user or whose head of department the user is.
        svc.MapGet("/GetTeamMembers", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var list = Team(store, Api.Q(r, "EmpCd")).Select(e => new
                {
                    e.Birth_Dt, Contactno = e.Mobile, e.Department, e.Designation, e.EmpCode, e.EmpName, e.ExtNo, HOD = store.NameOf(e.HOD), e.Join_Dt,
                    ReportingTo = store.NameOf(e.ReportingTo), e.WorkLocation,
                }).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No team member found.", TmInfoList = list }, Api.Json);
            }
        });

        // A member's days of the month with leave (Type Leave) or on duty (Type OD) applied for and not rejected.
        svc.MapGet("/GetEmpLeaveDtl", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                if (e == null || !int.TryParse(Api.Q(r, "Month"), out var month) || !int.TryParse(Api.Q(r, "Year"), out var year) || month < 1 || month > 12)
                    return Results.Json(new { Flag = false, Message = "No record found.", lstAttendanceDtl = Array.Empty<object>() }, Api.Json);
                var kind = Api.Q(r, "Type") == "OD" ? "OD" : "LA";
                var days = Enumerable.Range(1, DateTime.DaysInMonth(year, month)).Select(d => new DateTime(year, month, d)).Select(day => new
                {
                    AttendanceDt = D(day), EmpCd = e.EmpCode, EmpNm = e.EmpName, Remark = day.DayOfWeek == DayOfWeek.Sunday ? "Week Off" : "",
                    EmpLeaveList = All(store).Where(a => a.EmpCd == e.EmpCode && a.Kind == kind && a.Status != "R" && Api.Date(a.FromDt) <= day && day <= Api.Date(a.ToDt)).Select(a => new
                    {
                        a.AppNo, a.AprvDt, DeptNm = e.Department, DesgNm = e.Designation, a.EmpCd, EmpNm = e.EmpName, FromDt = a.FromDt, ToDt = a.ToDt, a.PlaceNm, a.Reason,
                        LeaveNm = kind == "LA" ? LeaveName(store, a.LeaveCd) : Kinds[kind], NoOfLeave = (int)Math.Ceiling(a.NoOfLeave),
                    }).ToList(),
                }).ToList();
                return Results.Json(new { Flag = true, Message = "", lstAttendanceDtl = days }, Api.Json);
            }
        });

        // The user's team on one day (FDate, which the page sends as MM/dd/yyyy): punches, leave or on duty, holiday or weekly off.
        svc.MapGet("/GetDailyAttendance", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                DateTime? day = DateTime.TryParseExact(Api.Q(r, "FDate"), "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
                var list = day == null ? new List<object>() : Team(store, Api.Q(r, "UserId")).Where(e => Api.Q(r, "EmpCd") == "" || e.EmpCode == Api.Q(r, "EmpCd")).Select(e => Day(store, e, day.Value)).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No record found.", lstAttendanceDtl = list }, Api.Json);
            }
        });
    }

    public sealed class Lookup
    {
        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
    }

    // What the application forms post (LeaveApplicationFormClass, ODApplicationFormClass, COffApplicationFormClass, MissPunchApplicationFormClass, LateEarlyPost).
    private sealed class Form
    {
        public string? EmpCd { get; set; }
        public string? LeaveCd { get; set; }
        public string? AppDt { get; set; }
        public string? FromDt { get; set; }
        public string? ToDt { get; set; }
        public string? FromSession { get; set; }
        public string? ToSession { get; set; }
        public string? Reason { get; set; }
        public string? ContactDtl { get; set; }
        public string? AppFromDt { get; set; }
        public string? AppToDt { get; set; }
        public string? PlaceNm { get; set; }
        public string? ReasonTxt { get; set; }
        public string? AttnDt { get; set; }
        public string? AppFor { get; set; }
        public string? InOutTime { get; set; }
        public string? MoveDt { get; set; }
    }

    private sealed class ApprovalPost
    {
        public string? UserId { get; set; }
        public string? Application { get; set; }
        public string? Status { get; set; }
        public List<ApprovalRow>? LeaveLst { get; set; }
        public List<ApprovalRow>? OnDutyLst { get; set; }
        public List<ApprovalRow>? COFFLst { get; set; }
        public List<ApprovalRow>? MissPunchLst { get; set; }
        public List<ApprovalRow>? LCEGLst { get; set; }
    }

    private sealed class ApprovalRow
    {
        public int AppNo { get; set; }
        public string? AprvStatus { get; set; }
        public string? AppStatus { get; set; }
    }
}
