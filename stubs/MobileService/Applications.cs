// Stands in for the leave part of HRMSMobileService.svc that the home dashboard calls: the applicant's own
// leave applications, the pending list of the reporting manager or head of department, and approving or
// rejecting them there (an approved leave lowers the applicant's balance).
namespace MobileService;

public sealed class LeaveApp
{
    public int AppNo { get; set; }
    public string EmpCd { get; set; } = "";
    public string LeaveCd { get; set; } = "";
    public string AppDt { get; set; } = "";
    public string FromDt { get; set; } = "";
    public string ToDt { get; set; } = "";
    public decimal NoOfLeave { get; set; }
    public string Reason { get; set; } = "";
    /// <summary>P (pending), A (approved) or R (rejected).</summary>
    public string Status { get; set; } = "P";
    public string AprvBy { get; set; } = "";
    public string AprvDt { get; set; } = "";
}

public static class Applications
{
    public static readonly Dictionary<string, string> StatusNames = new() { ["P"] = "Pending", ["A"] = "Approved", ["R"] = "Rejected" };

    public static List<LeaveApp> Leaves(Store store) => store.Table<LeaveApp>("leaveApplications");

    public static string LeaveName(Store store, string code) =>
        store.Table<Lookup>("leaveTypes").FirstOrDefault(t => t.Value == code)?.Text ?? code;

    // An application waits for the applicant's reporting manager or head of department.
    static bool Approves(Store store, string approver, LeaveApp a)
    {
        var e = store.Employee(a.EmpCd);
        return e != null && approver != "" && (e.ReportingTo == approver || e.HOD == approver);
    }

    public static void MapApplications(this IEndpointRouteBuilder svc, Store store)
    {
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

        // Application LA is leave; the other kinds (OD, C-Off, miss punch, LCEG) have none here.
        svc.MapGet("/GetLeaveApplication", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var user = Api.Q(r, "UserId");
                var status = Api.Q(r, "Status");
                var rows = Api.Q(r, "Application") != "LA" ? new List<LeaveApp>() : Leaves(store)
                    .Where(a => Approves(store, user, a) && (status == "" || a.Status == status) && (Api.Q(r, "AppNo") == "" || a.AppNo.ToString() == Api.Q(r, "AppNo")))
                    .OrderBy(a => a.AppNo).ToList();
                var list = rows.Take(int.TryParse(Api.Q(r, "Count"), out var n) ? n : rows.Count).Select(a => new
                {
                    a.AppNo, a.EmpCd, EmpNm = store.NameOf(a.EmpCd), FromDate = a.FromDt, ToDate = a.ToDt, NoOfLeave = a.NoOfLeave,
                    TypeName = LeaveName(store, a.LeaveCd), a.LeaveCd, a.Reason, AprvStatus = a.Status, CompCd = "01", LocCd = store.Employee(a.EmpCd)?.LocCd ?? "",
                    ChkEmp = 0, IpAddress = "",
                }).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No record found.", LeaveLst = list }, Api.Json);
            }
        });

        svc.MapPost("/PostApproveApplication", async (HttpRequest r) =>
        {
            var post = await Api.Body<ApprovalPost>(r);
            lock (store.Sync)
            {
                var done = 0;
                foreach (var row in post?.LeaveLst ?? new())
                {
                    var a = Leaves(store).FirstOrDefault(x => x.AppNo == row.AppNo);
                    var status = row.AprvStatus ?? post!.Status;
                    if (a == null || a.Status != "P" || !Approves(store, post!.UserId ?? "", a) || (status != "A" && status != "R"))
                        continue;
                    a.Status = status;
                    a.AprvBy = post.UserId!;
                    a.AprvDt = Api.Today();
                    var e = store.Employee(a.EmpCd)!;
                    if (status == "A")
                        e.Balances[a.LeaveCd] = e.Balances.GetValueOrDefault(a.LeaveCd) - a.NoOfLeave;
                    store.Notify(a.EmpCd, "LA", $"Your {LeaveName(store, a.LeaveCd)} from {a.FromDt} to {a.ToDt} is {StatusNames[status].ToLower()}.");
                    done++;
                }
                return Results.Json(done > 0
                    ? new { Flag = true, Message = done + " application(s) " + (post!.Status == "R" ? "rejected." : "approved.") }
                    : new { Flag = false, Message = "No pending application of yours to approve or reject." }, Api.Json);
            }
        });
    }

    public sealed class Lookup
    {
        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
    }

    private sealed class ApprovalPost
    {
        public string? UserId { get; set; }
        public string? Status { get; set; }
        public List<ApprovalRow>? LeaveLst { get; set; }
    }

    private sealed class ApprovalRow
    {
        public int AppNo { get; set; }
        public string? AprvStatus { get; set; }
    }
}
