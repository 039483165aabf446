// Stands in for the company-communication and miscellaneous parts of HRMSMobileService.svc: the company's
// events (soonest first) with their details, documents, newsletter and vacancies from seed.json; the opinion
// poll, whose results are the votes posted (one per employee, a later vote replaces it); the suggestion box,
// which keeps what is posted; an employee's award and punishment memos.
namespace MobileService;

public static class Company
{
    public sealed class Event
    {
        public string EventID { get; set; } = "";
        public string EventName { get; set; } = "";
        public string EventDate { get; set; } = "";
        public string EventDtl { get; set; } = "";
        public string EventPrimaryImage { get; set; } = "";
        public List<string> Images { get; set; } = new();
    }

    public sealed class Poll
    {
        public string QuestionID { get; set; } = "";
        public string Question { get; set; } = "";
        public string OpiDateRange { get; set; } = "";
        public string Option1 { get; set; } = ""; public string Option2 { get; set; } = ""; public string Option3 { get; set; } = ""; public string Option4 { get; set; } = ""; public string Option5 { get; set; } = "";
        /// <summary>Employee code → the option chosen (its text).</summary>
        public Dictionary<string, string> Votes { get; set; } = new();
        public List<string> Options() => new[] { Option1, Option2, Option3, Option4, Option5 }.Where(o => !string.IsNullOrEmpty(o)).ToList();
    }

    sealed class PollPost { public string EmployeeCode { get; set; } = ""; public string QuestionID { get; set; } = ""; public string SelectedOption { get; set; } = ""; }

    public sealed class Suggestion
    {
        public int SuggestionNo { get; set; }
        public string EmployeeCode { get; set; } = "";
        public string SuggestionCode { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Description { get; set; } = "";
        public string Date { get; set; } = "";
    }

    public sealed class Award
    {
        public string EmpCd { get; set; } = ""; public string TranId { get; set; } = ""; public string TranDt { get; set; } = ""; public string Award_Puni { get; set; } = ""; public string TypeName { get; set; } = "";
        public string TypeShortCode { get; set; } = ""; public string BenefitTypeShortCd { get; set; } = ""; public string Award_cash { get; set; } = ""; public string Action_taken { get; set; } = "";
        public string RewardDescription { get; set; } = ""; public string FinalActionDt { get; set; } = ""; public string Series_Cheque_Detail { get; set; } = "";
    }

    static IResult List(string name, IEnumerable<object> rows)
    {
        var list = rows.ToList();
        return Results.Json(new Dictionary<string, object> { ["Flag"] = list.Count > 0, ["Message"] = list.Count > 0 ? "" : "No record found.", [name] = list }, Api.Json);
    }

    /// <summary>"Friday - 50% |Saturday - 50% |Sunday - 0% ": each option's share of the votes, in option order (null before any vote).</summary>
    public static string? Review(Poll p) => p.Votes.Count == 0 ? null :
        string.Concat(p.Options().Select((o, i) => (i > 0 ? "|" : "") + o + " - " + Math.Round(100m * p.Votes.Values.Count(v => v == o) / p.Votes.Count) + "% "));

    public static void MapCompany(this IEndpointRouteBuilder svc, Store store)
    {
        svc.MapGet("/GetEventList", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var events = store.Table<Event>("events").OrderBy(e => Api.Date(e.EventDate)).ToList();
                var list = events.Take(int.TryParse(Api.Q(r, "Count"), out var n) ? n : events.Count)
                    .Select(e => new { e.EventDate, e.EventID, e.EventName, e.EventPrimaryImage }).ToList();
                return Results.Json(new { Flag = list.Count > 0, Message = list.Count > 0 ? "" : "No record found.", SbEventLst = list }, Api.Json);
            }
        });

        svc.MapGet("/GetEventListDetails", (HttpRequest r) =>
        {
            lock (store.Sync)
                return List("SbEventDetails", store.Table<Event>("events").Where(e => e.EventID == Api.Q(r, "EventID")).Select(e => new
                {
                    EventDt = e.EventDate, e.EventDtl, e.EventName, SbEventImageList = e.Images.Select(i => new { EventImage = i }).ToList(),
                }));
        });

        svc.MapGet("/GetDocumentList", () => { lock (store.Sync) return List("SbDocumentLst", store.Table<System.Text.Json.Nodes.JsonObject>("documents")); });
        svc.MapGet("/GetNewsLetter", () => { lock (store.Sync) return List("SbNewsLtr", store.Table<System.Text.Json.Nodes.JsonObject>("newsletters")); });
        svc.MapGet("/GetVacancy", () => { lock (store.Sync) return List("LstVacancyDtl", store.Table<System.Text.Json.Nodes.JsonObject>("vacancies")); });

        svc.MapGet("/GetOpinionPollOption", () =>
        {
            lock (store.Sync)
                return List("OpinionPoolLst", store.Table<Poll>("polls").Select(p =>
                {
                    var o = p.Options();
                    string? At(int i) => i < o.Count ? o[i] : null;
                    return new { p.QuestionID, p.Question, p.OpiDateRange, Option1 = At(0), Option2 = At(1), Option3 = At(2), Option4 = At(3), Option5 = At(4), OpinionReview = Review(p) };
                }));
        });

        // SelectedOption is the place of the option in the list the app shows (0 for the first).
        svc.MapPost("/PostOpinionpollOption", async (HttpRequest r) =>
        {
            var post = await Api.Body<PollPost>(r);
            lock (store.Sync)
            {
                var poll = store.Table<Poll>("polls").FirstOrDefault(p => p.QuestionID == post?.QuestionID);
                var options = poll?.Options() ?? new();
                if (poll == null || store.Employee(post!.EmployeeCode) == null || !int.TryParse(post.SelectedOption, out var i) || i < 0 || i >= options.Count)
                    return Results.Json(new { Flag = false, Message = "Your opinion could not be saved." }, Api.Json);
                var again = poll.Votes.ContainsKey(post.EmployeeCode);
                poll.Votes[post.EmployeeCode] = options[i];
                return Results.Json(new { Flag = true, Message = again ? "Your opinion is changed." : "Thank you for your opinion." }, Api.Json);
            }
        });

        svc.MapGet("/SuggestionTypeList", () => { lock (store.Sync) return List("SuggTP", store.Table<System.Text.Json.Nodes.JsonObject>("suggestionTypes")); });

        svc.MapPost("/SuggestionBoxForm", async (HttpRequest r) =>
        {
            var post = await Api.Body<Suggestion>(r);
            lock (store.Sync)
            {
                var types = store.Table<System.Text.Json.Nodes.JsonObject>("suggestionTypes");
                if (post == null || store.Employee(post.EmployeeCode) == null || !types.Any(t => (string?)t["SuggestionTypeCd"] == post.SuggestionCode))
                    return Results.Json(new { Flag = false, Message = "Your suggestion could not be saved." }, Api.Json);
                var kept = store.Table<Suggestion>("suggestions");
                post.SuggestionNo = kept.Select(s => s.SuggestionNo).DefaultIfEmpty().Max() + 1;
                post.Date = Api.Today();
                kept.Add(post);
                return Results.Json(new { Flag = true, Message = "Your suggestion No. " + post.SuggestionNo + " is saved." }, Api.Json);
            }
        });

        svc.MapGet("/GetAwardList", (HttpRequest r) =>
        {
            lock (store.Sync)
                return List("SbAwardList", store.Table<Award>("awards").Where(a => a.EmpCd == Api.Q(r, "EmpCd")).OrderByDescending(a => Api.Date(a.TranDt)).Select(a =>
                {
                    var e = store.Employee(a.EmpCd)!;
                    return new
                    {
                        EmpID = a.EmpCd, a.Action_taken, a.Award_Puni, a.Award_cash, a.BenefitTypeShortCd, e.Designation, Division = e.Department, EmployeeName = e.EmpName,
                        a.FinalActionDt, a.RewardDescription, a.Series_Cheque_Detail, a.TranDt, a.TranId, a.TypeName, a.TypeShortCode,
                    };
                }));
        });
    }
}
