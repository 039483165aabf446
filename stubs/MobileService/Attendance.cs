// Stands in for the attendance part of HRMSMobileService.svc that the home dashboard calls: an employee's
// month, day by day, from the punches recorded, the holidays, the approved leave and the Sunday weekly off.
using System.Globalization;

namespace MobileService;

public sealed class Punch
{
    public string EmpCd { get; set; } = "";
    /// <summary>dd/MM/yyyy and HH:mm.</summary>
    public string Date { get; set; } = "";
    public string Time { get; set; } = "";
    public string Type { get; set; } = "CheckIn";
}

public static class Attendance
{
    public sealed class HolidayRow
    {
        public string Holiday { get; set; } = "";
        public string HolidayDate { get; set; } = "";
    }

    public static void MapAttendance(this IEndpointRouteBuilder svc, Store store)
    {
        svc.MapGet("/GetAttendanceTableList", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                if (e == null || !int.TryParse(Api.Q(r, "Month"), out var month) || !int.TryParse(Api.Q(r, "Year"), out var year) || month < 1 || month > 12)
                    return Results.Json(new { Flag = false, Message = "No record found.", lstAttendanceDtl = Array.Empty<object>() }, Api.Json);
                var days = Enumerable.Range(1, DateTime.DaysInMonth(year, month)).Select(d => new DateTime(year, month, d)).Select(day =>
                {
                    var date = day.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    var punches = store.Table<Punch>("punches").Where(p => p.EmpCd == e.EmpCode && p.Date == date).OrderBy(p => p.Time).ToList();
                    string inTime = punches.FirstOrDefault(p => p.Type == "CheckIn")?.Time ?? "", outTime = punches.LastOrDefault(p => p.Type == "CheckOut")?.Time ?? "";
                    var leave = Applications.Leaves(store).FirstOrDefault(a => a.EmpCd == e.EmpCode && a.Status == "A" && Api.Date(a.FromDt) <= day && day <= Api.Date(a.ToDt));
                    var holiday = store.Table<HolidayRow>("holidays").FirstOrDefault(h => h.HolidayDate == date);
                    var remark = inTime != "" && outTime != "" ? "Full Day Present" : leave != null ? "Full Day Leave" : holiday != null ? "Paid Holiday."
                        : day.DayOfWeek == DayOfWeek.Sunday ? "Weekly Off : Sunday" : "Absent";
                    var hours = inTime != "" && outTime != "" ? (TimeSpan.Parse(outTime) - TimeSpan.Parse(inTime)).ToString(@"hh\:mm") : "";
                    return new
                    {
                        AttendanceDt = date, EmpCd = e.EmpCode, EmpNm = e.EmpName, InTime = inTime, OutTime = outTime, WorkingHrs = hours,
                        LateArrival = "", EarlyDeparture = "", OverTime = "", Shift = "General", Remark = remark,
                        Reason = leave != null ? Applications.LeaveName(store, leave.LeaveCd) : holiday?.Holiday ?? "",
                    };
                }).ToList();
                return Results.Json(new { Flag = true, Message = "", lstAttendanceDtl = days }, Api.Json);
            }
        });
    }
}
