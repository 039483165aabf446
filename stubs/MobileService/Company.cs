// Stands in for the company-communication and miscellaneous parts of HRMSMobileService.svc: the company's
// events (soonest first) with their details, documents, newsletter and vacancies from seed.json; the opinion
// poll, whose results are the votes posted (one per employee, a later vote replaces it); the suggestion box,
// which keeps what is posted; an employee's award and punishment memos; booking a room or vehicle (refused when
// it clashes with another booking) and the bookings of a resource.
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

    public sealed class Resource
    {
        public string ResourceID { get; set; } = ""; public string ResourceCode { get; set; } = ""; public string ResourceNm { get; set; } = ""; public string Description { get; set; } = "";
        public string ResourcePreID { get; set; } = ""; public string EffectDt { get; set; } = ""; public string ExpireDt { get; set; } = ""; public string SelfApproval { get; set; } = "";
    }

    /// <summary>A booking as PostBookResource sends it (BookResource), numbered and with its status.</summary>
    public sealed class Booking
    {
        public int RequestAppNo { get; set; }
        public string EmpCd { get; set; } = ""; public string ResourceId { get; set; } = ""; public string ApplicationDt { get; set; } = ""; public string RequestDate { get; set; } = "";
        public string InFromTime { get; set; } = ""; public string InToDate { get; set; } = ""; public string InToTime { get; set; } = ""; public string Remarks { get; set; } = "";
        public string Purpose { get; set; } = ""; public string ResourceReasonId { get; set; } = ""; public string EstimatedCost { get; set; } = ""; public string OtherInformation { get; set; } = "";
        public string VisitorName { get; set; } = ""; public string Address { get; set; } = ""; public string ArrivedDate { get; set; } = ""; public string ArrivedTime { get; set; } = "";
        public string LeavedDate { get; set; } = ""; public string LeaveTime { get; set; } = ""; public string ContactNo { get; set; } = ""; public string Reason { get; set; } = "";
        public string Status { get; set; } = "";
    }

    /// <summary>A travel application as PostTravelForm sends it (TravelPostClass), numbered; ExpenseId once its claim is opened.</summary>
    public sealed class TravelApp
    {
        public int ApplicationID { get; set; }
        public string TravelAppDate { get; set; } = ""; public string EmpCd { get; set; } = ""; public string TravelTypeId { get; set; } = ""; public string TravelPurposeId { get; set; } = "";
        public string FromDate { get; set; } = ""; public string ToDate { get; set; } = ""; public string CountryId { get; set; } = ""; public string StateId { get; set; } = "";
        public string CityId { get; set; } = ""; public string Address { get; set; } = ""; public string IsAutoApproved { get; set; } = ""; public string CurrencyCode { get; set; } = "";
        public string Remarks { get; set; } = ""; public string TravelAppID { get; set; } = ""; public string AppStatus { get; set; } = ""; public string ExpenseId { get; set; } = "";
        /// <summary>Whether its expense claim is approved (then the form shows it only); nothing here approves one.</summary>
        public bool ClaimApproved { get; set; }
    }

    public sealed class TravelClass { public string TravelBy { get; set; } = ""; public string Text { get; set; } = ""; public string Value { get; set; } = ""; }

    public sealed class Place { public string CountryCd { get; set; } = ""; public string StateCd { get; set; } = ""; public string Text { get; set; } = ""; public string Value { get; set; } = ""; }

    static string TextOf(Store store, string table, string value) => store.Table<Applications.Lookup>(table).FirstOrDefault(l => l.Value == value)?.Text ?? "";

    static IResult Done(bool flag, string message) => Results.Json(new { Flag = flag, Message = message }, Api.Json);

    static IResult List(string name, IEnumerable<object> rows)
    {
        var list = rows.ToList();
        return Results.Json(new Dictionary<string, object> { ["Flag"] = list.Count > 0, ["Message"] = list.Count > 0 ? "" : "No record found.", [name] = list }, Api.Json);
    }

    /// <summary>"Friday - 50% |Saturday - 50% |Sunday - 0% ": each option's share of the votes, in option order (null before any vote).</summary>
    public static string? Review(Poll p) => p.Votes.Count == 0 ? null :
        string.Concat(p.Options().Select((o, i) => (i > 0 ? "|" : "") + o + " - " + Math.Round(100m * p.Votes.Values.Count(v => v == o) / p.Votes.Count) + "% "));

    /// <summary>A line of a travel expense claim, of kind A (travel mode) to F (other), as the app posts it.</summary>
    public sealed class ExpenseLine
    {
        public int Id { get; set; }
        public string ClaimId { get; set; } = ""; public string Kind { get; set; } = ""; public string ExpenseDate { get; set; } = "";
        public string FromDate { get; set; } = ""; public string ToDate { get; set; } = ""; public string TypeId { get; set; } = ""; public string ClassId { get; set; } = "";
        public string CityId { get; set; } = ""; public string WithBill { get; set; } = ""; public decimal Distance { get; set; } public decimal Amount { get; set; }
        public decimal Eligible { get; set; } public string Details { get; set; } = ""; public string FileName { get; set; } = ""; public string FileExt { get; set; } = "";
        public byte[]? File { get; set; }
        public string Link(HttpRequest r) => File == null ? "" : $"{r.Scheme}://{r.Host}/HRMSMobileService.svc/Files/bill-{Id}{FileExt}";
    }

    /// <summary>Every kind of the posted lines, as the form's six parts send them (JSON names of PostTravelMode ... TravelOther).</summary>
    sealed class LinePost
    {
        public string OperationFlag { get; set; } = ""; public string TravelExpenseApplicationID { get; set; } = ""; public string ExpenseDate { get; set; } = "";
        public string PTravelModeExpenseID { get; set; } = ""; public string TravelTypeId { get; set; } = ""; public string TravelClassID { get; set; } = ""; public string TicketAmount { get; set; } = ""; public string Remarks { get; set; } = "";
        public string PTravelLoadgingExpenseID { get; set; } = ""; public string LodgingExpenseFromDate { get; set; } = ""; public string LodgingExpenseToDate { get; set; } = ""; public string LodgingCityID { get; set; } = ""; public string LodgingAmount { get; set; } = ""; public string LodgingDetails { get; set; } = "";
        public string PTravelMealExpenseID { get; set; } = ""; public string MealCityID { get; set; } = ""; public string drpMealsWithBill { get; set; } = ""; public string drpMealsExpenseType { get; set; } = ""; public string MealsAmount { get; set; } = ""; public string MealDetails { get; set; } = "";
        public string PTravelPersonalExpenseID { get; set; } = ""; public string drpVehicleType { get; set; } = ""; public string VehicleDistance { get; set; } = ""; public string OwnVehicleExpense { get; set; } = ""; public string PersonalConveyanceDetails { get; set; } = "";
        public string PTourOtherExpenseID { get; set; } = ""; public string TourOtherId { get; set; } = ""; public string TourOtherExpenseAmount { get; set; } = ""; public string TourOtherDetails { get; set; } = "";
        public string HasAttachmentFile { get; set; } = ""; public string AttachFileName { get; set; } = ""; public string AttachFileExt { get; set; } = ""; public string AttachmentFileBytes { get; set; } = "";
    }

    public static readonly Dictionary<string, string> Kinds = new()
    {
        ["A"] = "A - Travel Mode Expense", ["B"] = "B - Conveyance – Auto / Taxi Expense", ["C"] = "C - Travel Lodging Expense",
        ["D"] = "D - Travel Meals Expense", ["E"] = "E - Travel Personal Conveyance Expense", ["F"] = "F - Travel Other Expense",
    };

    static List<ExpenseLine> Lines(Store store, string claimId, string? kind = null) =>
        store.Table<ExpenseLine>("expenseLines").Where(l => l.ClaimId == claimId && claimId != "" && (kind == null || l.Kind == kind)).OrderBy(l => Api.Date(l.ExpenseDate)).ThenBy(l => l.Id).ToList();

    /// <summary>What the claim's lines of every kind add up to.</summary>
    public static decimal ClaimTotal(Store store, string claimId) => Lines(store, claimId).Sum(l => l.Amount);

    static decimal Number(string text) => decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;

    // Kind: the line's kind; id: the line being changed (U) or 0 (I); the line's own values are set by fill.
    static async Task<IResult> PostLine(HttpRequest r, Store store, string kind, Func<LinePost, string> id, Action<LinePost, ExpenseLine> fill, bool withId = false)
    {
        var post = await Api.Body<LinePost>(r);
        lock (store.Sync)
        {
            var app = store.Table<TravelApp>("travelApps").FirstOrDefault(a => a.ExpenseId != "" && a.ExpenseId == post?.TravelExpenseApplicationID);
            var lines = store.Table<ExpenseLine>("expenseLines");
            var line = post?.OperationFlag == "U" ? lines.FirstOrDefault(l => l.Id.ToString() == id(post) && l.Kind == kind && l.ClaimId == post.TravelExpenseApplicationID) : new ExpenseLine();
            if (post == null || app == null || line == null || Api.Date(post.ExpenseDate) is not DateTime day)
                return Results.Json(new { Flag = false, Message = "The expense could not be saved." }, Api.Json);
            if (day < Api.Date(app.FromDate) || day > Api.Date(app.ToDate))
                return Results.Json(new { Flag = false, Message = $"The expense date must be within the travel, {app.FromDate} to {app.ToDate}." }, Api.Json);
            fill(post, line);
            if (line.Amount <= 0) return Results.Json(new { Flag = false, Message = "Enter the amount of the expense." }, Api.Json);
            line.Kind = kind; line.ClaimId = app.ExpenseId; line.ExpenseDate = post.ExpenseDate;
            if (line.Eligible == 0) line.Eligible = line.Amount;
            if (post.HasAttachmentFile == "Y" && post.AttachmentFileBytes != "")
            {
                line.File = Convert.FromBase64String(post.AttachmentFileBytes); line.FileName = post.AttachFileName;
                line.FileExt = post.AttachFileExt.StartsWith('.') ? post.AttachFileExt : "." + post.AttachFileExt;
            }
            if (line.Id == 0) { line.Id = lines.Select(l => l.Id).DefaultIfEmpty().Max() + 1; lines.Add(line); }
            var message = $"{Kinds[kind][4..]} of {Api.Amount(line.Amount)} is {(post.OperationFlag == "U" ? "updated" : "saved")}.";
            return withId ? Results.Json(new { Flag = true, Message = message, TravelExpenseApplicationID = app.ExpenseId }, Api.Json) : Results.Json(new { Flag = true, Message = message }, Api.Json);
        }
    }

    static IResult ReadLines(HttpRequest r, Store store, string kind, string name, Func<ExpenseLine, object> row)
    {
        lock (store.Sync)
        {
            var claim = Api.Q(r, "TravelExpenseApplicationID");
            var rows = Lines(store, claim, kind).Select(row).ToList();
            return Results.Json(new Dictionary<string, object> { ["Flag"] = rows.Count > 0, ["Message"] = rows.Count > 0 ? "" : "No record found.", ["GrandTotal"] = Api.Amount(ClaimTotal(store, claim)), [name] = rows }, Api.Json);
        }
    }

    static IResult DeleteLine(HttpRequest r, Store store, string kind, string param)
    {
        lock (store.Sync)
        {
            var gone = store.Table<ExpenseLine>("expenseLines").RemoveAll(l => l.Kind == kind && l.Id.ToString() == Api.Q(r, param));
            return Done(gone > 0, gone > 0 ? "The expense is deleted." : "No such expense.");
        }
    }

    /// <summary>The statement of the employee's claims from one application number to another, as a PDF (null when none has a line).</summary>
    public static byte[]? Statement(Store store, string empCd, int from, int to)
    {
        var apps = store.Table<TravelApp>("travelApps").Where(a => a.EmpCd == empCd && a.ApplicationID >= from && a.ApplicationID <= to && Lines(store, a.ExpenseId).Count > 0).OrderBy(a => a.ApplicationID).ToList();
        if (apps.Count == 0) return null;
        PdfSharp.Fonts.GlobalFontSettings.FontResolver ??= new FontFiles();
        var doc = new PdfSharp.Pdf.PdfDocument();
        doc.Options.CompressContentStreams = false;
        var page = doc.AddPage();
        var g = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
        var options = new PdfSharp.Drawing.XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.WinAnsi);
        PdfSharp.Drawing.XFont font = new("Sans", 9, PdfSharp.Drawing.XFontStyleEx.Regular, options), bold = new("Sans", 10, PdfSharp.Drawing.XFontStyleEx.Bold, options);
        double y = 40;
        void Line(string text, PdfSharp.Drawing.XFont f)
        {
            if (y > page.Height.Point - 40) { page = doc.AddPage(); g = PdfSharp.Drawing.XGraphics.FromPdfPage(page); y = 40; }
            g.DrawString(text, f, PdfSharp.Drawing.XBrushes.Black, 40, y); y += f.Size + 6;
        }
        Line($"Travel expense statement of {empCd} - {store.NameOf(empCd)}, applications {from} to {to}", bold);
        foreach (var a in apps)
        {
            y += 6;
            Line($"Application No. {a.ApplicationID}: {a.FromDate} to {a.ToDate}, {store.Table<Place>("cities").FirstOrDefault(c => c.Value == a.CityId)?.Text}, claim {a.ExpenseId}", bold);
            foreach (var l in Lines(store, a.ExpenseId))
                Line($"{l.ExpenseDate}  {Kinds[l.Kind]}  {l.Details}  claimed {Api.Amount(l.Amount)}  eligible {Api.Amount(l.Eligible)}{(l.File != null ? "  bill attached" : "")}", font);
            Line($"Total of application No. {a.ApplicationID}: {Api.Amount(ClaimTotal(store, a.ExpenseId))}", bold);
        }
        y += 6;
        Line($"Grand total: {Api.Amount(apps.Sum(a => ClaimTotal(store, a.ExpenseId)))}", bold);
        using var pdf = new MemoryStream();
        doc.Save(pdf);
        return pdf.ToArray();
    }

    /// <summary>The TrueType font the statement is set in (DejaVu or Liberation Sans, as the machine has).</summary>
    sealed class FontFiles : PdfSharp.Fonts.IFontResolver
    {
        public PdfSharp.Fonts.FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new(isBold ? "bold" : "regular");
        public byte[] GetFont(string faceName) => File.ReadAllBytes(new[] { "dejavu/DejaVuSans", "liberation/LiberationSans-Regular" }
            .Select(f => "/usr/share/fonts/truetype/" + (faceName == "bold" ? f.Replace("-Regular", "") + "-Bold" : f) + ".ttf").First(File.Exists));
    }

    static void MapExpenses(IEndpointRouteBuilder svc, Store store)
    {
        // The claim of a travel application: made once, on its first expense line.
        svc.MapPost("/PostExpenseId", async (HttpRequest r) =>
        {
            var post = await Api.Body<Dictionary<string, string>>(r);
            lock (store.Sync)
            {
                var app = store.Table<TravelApp>("travelApps").FirstOrDefault(a => post != null && a.ApplicationID.ToString() == post.GetValueOrDefault("TravelApplicationID") && a.EmpCd == post.GetValueOrDefault("EmpCd"));
                if (app == null) return Results.Json(new { Flag = false, Message = "No such travel application of yours." }, Api.Json);
                if (app.ExpenseId == "") app.ExpenseId = "TE" + app.ApplicationID.ToString("00000");
                return Results.Json(new { Flag = true, Message = "", TravelExpenseApplicationID = app.ExpenseId }, Api.Json);
            }
        });
        svc.MapGet("/GetTravelClass", (HttpRequest r) => { lock (store.Sync) return List("lstListComboData", store.Table<TravelClass>("travelClasses").Where(c => c.TravelBy == Api.Q(r, "TravelBy")).Select(c => new { c.Text, c.Value })); });
        svc.MapGet("/GetTravelClass_B", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("conveyanceClasses")); });
        svc.MapGet("/FillOtherTravelType", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("otherTravelTypes")); });

        svc.MapPost("/PostTravelMode", (HttpRequest r) => PostLine(r, store, "A", p => p.PTravelModeExpenseID, (p, l) => { l.TypeId = p.TravelTypeId; l.ClassId = p.TravelClassID; l.Amount = Number(p.TicketAmount); l.Details = p.Remarks; }));
        svc.MapPost("/PostLocalConveyance", (HttpRequest r) => PostLine(r, store, "B", p => p.PTravelModeExpenseID, (p, l) => { l.TypeId = p.TravelTypeId; l.ClassId = p.TravelClassID; l.Amount = Number(p.TicketAmount); l.Details = p.Remarks; }));
        svc.MapPost("/PostTravelLodging", (HttpRequest r) => PostLine(r, store, "C", p => p.PTravelLoadgingExpenseID, (p, l) =>
        {
            l.FromDate = p.LodgingExpenseFromDate; l.ToDate = p.LodgingExpenseToDate; l.CityId = p.LodgingCityID; l.Amount = Number(p.LodgingAmount); l.Details = p.LodgingDetails;
        }, true));
        svc.MapPost("/PostTravelMeal", (HttpRequest r) => PostLine(r, store, "D", p => p.PTravelMealExpenseID, (p, l) =>
        {
            l.CityId = p.MealCityID; l.WithBill = p.drpMealsWithBill; l.TypeId = p.drpMealsExpenseType; l.Amount = Number(p.MealsAmount); l.Details = p.MealDetails;
        }));
        // Own vehicle: what is eligible is the distance at the vehicle's rate a kilometre.
        svc.MapPost("/PostPersonalConvayance", (HttpRequest r) => PostLine(r, store, "E", p => p.PTravelPersonalExpenseID, (p, l) =>
        {
            l.TypeId = p.drpVehicleType; l.Distance = Number(p.VehicleDistance); l.Amount = Number(p.OwnVehicleExpense); l.Details = p.PersonalConveyanceDetails;
            l.Eligible = l.Distance * Number(store.Table<Applications.Lookup>("vehicleRates").FirstOrDefault(v => v.Value == l.TypeId)?.Text ?? "0");
        }));
        svc.MapPost("/PostTravelOther", (HttpRequest r) => PostLine(r, store, "F", p => p.PTourOtherExpenseID, (p, l) => { l.TypeId = p.TourOtherId; l.Amount = Number(p.TourOtherExpenseAmount); l.Details = p.TourOtherDetails; }));

        Func<ExpenseLine, HttpRequest, object> ticket = (l, r) => new
        {
            Amount = Api.Amount(l.Amount), ApproveAmount = "", AttachFileName = l.FileName, AttachementLink = l.Link(r), AttachFileExt = l.FileExt, Details = l.Details, l.ExpenseDate, TicketNo = "",
            TravelClass = l.Kind == "A" ? store.Table<TravelClass>("travelClasses").FirstOrDefault(c => c.Value == l.ClassId && c.TravelBy == l.TypeId)?.Text ?? "" : TextOf(store, "conveyanceClasses", l.ClassId),
            TravelMode = l.Kind == "A" ? TextOf(store, "travelModes", l.TypeId) : "Local Conveyance", TravelModeExpenseID = l.Id.ToString(), Warning = "", EligibleAmount = Api.Amount(l.Eligible), ClaimAmount = Api.Amount(l.Amount),
        };
        svc.MapGet("/GetTravelModeExpense", (HttpRequest r) => ReadLines(r, store, "A", "SbTravelExpenseList", l => ticket(l, r)));
        svc.MapGet("/GetLocalConvayanceExpense", (HttpRequest r) => ReadLines(r, store, "B", "SbTravelExpenseList", l => ticket(l, r)));
        svc.MapGet("/GetTravelLodgingExpense", (HttpRequest r) => ReadLines(r, store, "C", "SbTravelLoadgingExpenseList", l => new
        {
            ApproveAmount = "", AttachmentLink = l.Link(r), AttachmentFileName = l.FileName, AttachmentFileExt = l.FileExt, CityID = l.CityId, CityName = store.Table<Place>("cities").FirstOrDefault(c => c.Value == l.CityId)?.Text ?? "",
            l.Details, EligibleAmount = Api.Amount(l.Eligible), ExpenseAmount = Api.Amount(l.Amount), l.ExpenseDate, ExpenseFromDate = l.FromDate, ExpenseToDate = l.ToDate,
            TravelLoadgingExpenseID = l.Id.ToString(), Warning = "", ClaimAmount = Api.Amount(l.Amount),
        }));
        svc.MapGet("/GetTravelMealExpense", (HttpRequest r) => ReadLines(r, store, "D", "SbTravelMealExpenseList", l => new
        {
            ApproveAmount = "", AttachementFileName = l.FileName, AttachementLink = l.Link(r), AttachementFileExt = l.FileExt, CityID = l.CityId, CityName = store.Table<Place>("cities").FirstOrDefault(c => c.Value == l.CityId)?.Text ?? "",
            EligibleAmount = Api.Amount(l.Eligible), ExpenseAmount = Api.Amount(l.Amount), l.ExpenseDate, ExpenseType = l.TypeId, TravelMealExpenseID = l.Id.ToString(), Warning = "", l.Details, withBill = l.WithBill, ClaimAmount = Api.Amount(l.Amount),
        }));
        svc.MapGet("/GetPeronalConvayanceExpense", (HttpRequest r) => ReadLines(r, store, "E", "SbTravelOtherExpenseList", l => new
        {
            ApprovedAmount = "", AttachementFileName = l.FileName, AttachementLink = l.Link(r), AttachementFileExt = l.FileExt, l.Details, Distance = l.Distance.ToString("0.##"), EligibleAmount = Api.Amount(l.Eligible),
            ExpenseAmount = Api.Amount(l.Amount), l.ExpenseDate, VehicleTypeID = l.TypeId, TravelOtherlExpenseID = l.Id.ToString(), Warning = l.Amount > l.Eligible ? "The claim is above the eligible " + Api.Amount(l.Eligible) + "." : "", ClaimAmount = Api.Amount(l.Amount),
        }));
        svc.MapGet("/GetTravelOtherExpense", (HttpRequest r) => ReadLines(r, store, "F", "SbTravelTourExpenseLst", l => new
        {
            ApprovedAmount = "", AttachementFileName = l.FileName, AttachementLink = l.Link(r), AttachementFileExt = l.FileExt, l.Details, ExpenseAmount = Api.Amount(l.Amount), l.ExpenseDate,
            OtherTypeID = l.TypeId, TourOtherlExpenseID = l.Id.ToString(), EligibleAmount = Api.Amount(l.Eligible), ClaimAmount = Api.Amount(l.Amount),
        }));
        svc.MapGet("/DeleteTravelMode", (HttpRequest r) => DeleteLine(r, store, "A", "TravelExpenseAppId"));
        svc.MapGet("/DeleteLocalConvayance", (HttpRequest r) => DeleteLine(r, store, "B", "TravelExpenseAppId"));
        svc.MapGet("/DeleteTravelLodging", (HttpRequest r) => DeleteLine(r, store, "C", "TravelLoadgingExpenseID"));
        svc.MapGet("/DeleteTravelMeal", (HttpRequest r) => DeleteLine(r, store, "D", "TravelExpenseAppId"));
        svc.MapGet("/DeletePersonalConvayance", (HttpRequest r) => DeleteLine(r, store, "E", "TravelExpenseAppId"));
        svc.MapGet("/DeleteTravelOthers", (HttpRequest r) => DeleteLine(r, store, "F", "TravelExpenseAppId"));

        // A bill attached to a line or a statement made, as its link names it.
        svc.MapGet("/Files/{name}", (string name) =>
        {
            var ext = Path.GetExtension(name);
            lock (store.Sync)
            {
                var statements = store.Table<byte[]>("statements");
                if (name.StartsWith("statement-") && int.TryParse(Path.GetFileNameWithoutExtension(name)[10..], out var n) && n >= 1 && n <= statements.Count)
                    return Results.File(statements[n - 1], "application/pdf");
                var line = store.Table<ExpenseLine>("expenseLines").FirstOrDefault(l => "bill-" + l.Id + l.FileExt == name && l.File != null);
                return line == null ? Results.NotFound() : Results.File(line.File!, ext.Equals(".pdf", StringComparison.OrdinalIgnoreCase) ? "application/pdf" : "image/" + ext.TrimStart('.'));
            }
        });

        // The employee's applications whose expenses are claimed, for the statement's range.
        svc.MapGet("/FillTravelApplicationId", (HttpRequest r) =>
        {
            lock (store.Sync)
                return List("lstListAppData", store.Table<TravelApp>("travelApps").Where(a => a.EmpCd == Api.Q(r, "UserId") && a.ExpenseId != "").OrderBy(a => a.ApplicationID).Select(a => new
                {
                    AppNo = a.ApplicationID.ToString(), CityName = store.Table<Place>("cities").FirstOrDefault(c => c.Value == a.CityId)?.Text ?? "", a.FromDate, a.ToDate, TravelType = TextOf(store, "travelTypes", a.TravelTypeId),
                }));
        });

        // The statement PDF is made from the claims' lines when asked for and kept at its link.
        svc.MapGet("/GetExpenseStatement", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var pdf = int.TryParse(Api.Q(r, "FromApplication"), out var from) && int.TryParse(Api.Q(r, "ToApplication"), out var to) ? Statement(store, Api.Q(r, "EmpCd"), from, to) : null;
                if (pdf == null) return Results.Json(new { Flag = false, Message = "No expense is claimed for these applications.", AttachementLink = "" }, Api.Json);
                var kept = store.Table<byte[]>("statements");
                kept.Add(pdf);
                return Results.Json(new { Flag = true, Message = "", AttachementLink = $"{r.Scheme}://{r.Host}/HRMSMobileService.svc/Files/statement-{kept.Count}.pdf" }, Api.Json);
            }
        });

        // The claim's lines kind by kind, with what was claimed, is eligible and is approved (nothing before approval).
        svc.MapGet("/GetExpenseSummary", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var claim = Api.Q(r, "TravelExpenseApplicationID");
                var app = store.Table<TravelApp>("travelApps").FirstOrDefault(a => a.ExpenseId != "" && a.ExpenseId == claim);
                var kinds = Lines(store, claim).GroupBy(l => l.Kind).OrderBy(g => g.Key).Select(g => new
                {
                    Title = Kinds[g.Key], TotalExpenseAmount = Api.Amount(g.Sum(l => l.Amount)), TotalEligibleAmount = Api.Amount(g.Sum(l => l.Eligible)), TotalApproveAmount = Api.Amount(0),
                    ExpenseLst = g.Select(l => new { ApproveAmount = Api.Amount(0), EligibleAmount = Api.Amount(l.Eligible), ExpenseAmount = Api.Amount(l.Amount), l.ExpenseDate }).ToList(),
                }).ToList();
                return Results.Json(new
                {
                    ExpenseSummaryLst = kinds, Flag = app != null && kinds.Count > 0, GrandTotal = Api.Amount(ClaimTotal(store, claim)), Message = kinds.Count > 0 ? "" : "No record found.",
                    AppNo = app?.ApplicationID.ToString() ?? "", FromDate = app?.FromDate ?? "", ToDate = app?.ToDate ?? "",
                }, Api.Json);
            }
        });
    }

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

        svc.MapGet("/GetResourcePremises", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("premises")); });
        svc.MapGet("/GetResourceReason", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("resourceReasons")); });
        svc.MapGet("/GetResourceName", () => { lock (store.Sync) return List("SbResourceName", store.Table<Resource>("resources")); });

        // A booking is refused when its hours overlap another booking of the resource on that day; a
        // resource of self approval is approved at once, any other waits for approval.
        svc.MapPost("/PostBookResource", async (HttpRequest r) =>
        {
            var b = await Api.Body<Booking>(r);
            lock (store.Sync)
            {
                var res = store.Table<Resource>("resources").FirstOrDefault(x => x.ResourceID == b?.ResourceId);
                if (b == null || res == null || store.Employee(b.EmpCd) == null || Api.Date(b.RequestDate) is not DateTime day
                    || !TimeSpan.TryParse(b.InFromTime, out var from) || !TimeSpan.TryParse(b.InToTime, out var to))
                    return Done(false, "The booking could not be saved.");
                if (to <= from) return Done(false, "The time to must be after the time from.");
                if (day < DateTime.Today) return Done(false, "A resource cannot be booked for a past date.");
                var bookings = store.Table<Booking>("bookings");
                var clash = bookings.FirstOrDefault(x => x.ResourceId == b.ResourceId && x.RequestDate == b.RequestDate
                    && TimeSpan.Parse(x.InFromTime) < to && from < TimeSpan.Parse(x.InToTime));
                if (clash != null)
                    return Done(false, $"{res.ResourceNm} is already booked on {clash.RequestDate} from {clash.InFromTime} to {clash.InToTime} by {store.NameOf(clash.EmpCd)}.");
                b.RequestAppNo = bookings.Select(x => x.RequestAppNo).DefaultIfEmpty().Max() + 1;
                b.Status = res.SelfApproval == "Y" ? "Approved" : "Pending";
                bookings.Add(b);
                return Done(true, $"{res.ResourceNm} is booked (request No. {b.RequestAppNo}, {b.Status.ToLower()}).");
            }
        });

        // The bookings of a resource from a date on, ten a page (Index 1, 2 ...).
        svc.MapGet("/GetResourceBookedResourceList", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var res = store.Table<Resource>("resources").FirstOrDefault(x => x.ResourceID == Api.Q(r, "ResourceID"));
                var from = Api.Date(Api.Q(r, "FromDate")) ?? DateTime.Today;
                var rows = store.Table<Booking>("bookings").Where(b => res != null && b.ResourceId == res.ResourceID && Api.Date(b.RequestDate) >= from)
                    .OrderBy(b => Api.Date(b.RequestDate)).ThenBy(b => b.InFromTime).ToList();
                var page = rows.Skip(10 * ((int.TryParse(Api.Q(r, "Index"), out var i) ? i : 1) - 1)).Take(10).Select(b => new
                {
                    CurrentDate = Api.Today(), FromDate = b.RequestDate, b.ResourceId, FromTime = b.InFromTime, ToDate = b.InToDate, ToTime = b.InToTime,
                    RequestBy = store.NameOf(b.EmpCd), ResourceAvailability = "Booked", ResourceDescription = res!.Description, ResourceName = res.ResourceNm,
                    ResourcePremisesID = res.ResourcePreID, ResourceReasonID = b.ResourceReasonId, SelfApprove = b.Status, RequestAppNo = b.RequestAppNo.ToString(),
                    TotalHours = (TimeSpan.Parse(b.InToTime) - TimeSpan.Parse(b.InFromTime)).ToString(@"hh\:mm"), TotalStayHours = "",
                }).ToList();
                return Results.Json(new { Flag = page.Count > 0, Message = page.Count > 0 ? "" : "No record found.", SbOnSelectResourceName = page, TotalCount = rows.Count.ToString() }, Api.Json);
            }
        });

        svc.MapGet("/GetTravelType", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("travelTypes")); });
        svc.MapGet("/GetCurrency", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("currencies")); });
        svc.MapGet("/GetTravelPurpose", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("travelPurposes")); });
        svc.MapGet("/GetCountry", () => { lock (store.Sync) return List("lstListComboData", store.Table<Applications.Lookup>("countries")); });
        svc.MapGet("/GetState", (HttpRequest r) => { lock (store.Sync) return List("lstListComboData", store.Table<Place>("states").Where(p => p.CountryCd == Api.Q(r, "CountryCd")).Select(p => new { p.Text, p.Value })); });
        svc.MapGet("/GetCity", (HttpRequest r) =>
        {
            lock (store.Sync)
                return List("lstListComboData", store.Table<Place>("cities").Where(p => p.CountryCd == Api.Q(r, "CountryCd") && p.StateCd == Api.Q(r, "StateCd")).Select(p => new { p.Text, p.Value }));
        });
        svc.MapGet("/GetAllCity", () => { lock (store.Sync) return List("lstListComboData", store.Table<Place>("cities").Select(p => new { p.Text, p.Value })); });

        // AppStatus I saves a new application, U changes one whose expenses are not yet claimed.
        svc.MapPost("/PostTravelForm", async (HttpRequest r) =>
        {
            var post = await Api.Body<TravelApp>(r);
            lock (store.Sync)
            {
                var apps = store.Table<TravelApp>("travelApps");
                if (post == null || store.Employee(post.EmpCd) == null || Api.Date(post.FromDate) is not DateTime from || Api.Date(post.ToDate) is not DateTime to
                    || !store.Table<Place>("cities").Any(c => c.Value == post.CityId && c.StateCd == post.StateId && c.CountryCd == post.CountryId))
                    return Done(false, "The travel application could not be saved.");
                if (to < from) return Done(false, "To date should be greater than from date.");
                if (post.AppStatus == "U")
                {
                    var old = apps.FirstOrDefault(a => a.ApplicationID.ToString() == post.TravelAppID && a.EmpCd == post.EmpCd);
                    if (old == null) return Done(false, "No such travel application of yours.");
                    if (old.ExpenseId != "") return Done(false, "The expenses of this travel are claimed: it cannot be changed.");
                    post.ApplicationID = old.ApplicationID; post.TravelAppDate = old.TravelAppDate; post.ExpenseId = "";
                    apps[apps.IndexOf(old)] = post;
                    return Done(true, "Travel application No. " + post.ApplicationID + " is updated.");
                }
                post.ApplicationID = apps.Select(a => a.ApplicationID).DefaultIfEmpty().Max() + 1;
                post.ExpenseId = "";
                apps.Add(post);
                return Done(true, "Travel application No. " + post.ApplicationID + " is saved.");
            }
        });

        // The employee's applications made between two dates (or the one numbered), their claims approved (A) or pending (P),
        // with their expenses claimed (Y) or not (N), ten a page.
        svc.MapGet("/GetAllTravelDetailsList", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                DateTime from = Api.Date(Api.Q(r, "FromDate")) ?? DateTime.MinValue, to = Api.Date(Api.Q(r, "ToDate")) ?? DateTime.MaxValue;
                string no = Api.Q(r, "AppNo"), approved = Api.Q(r, "IsApproved"), claimed = Api.Q(r, "IsExpenseApplied");
                var rows = store.Table<TravelApp>("travelApps").Where(a => a.EmpCd == Api.Q(r, "Emp_Cd") && (no != "" ? a.ApplicationID.ToString() == no : Api.Date(a.TravelAppDate) >= from && Api.Date(a.TravelAppDate) <= to)
                    && (approved == "" || (a.ClaimApproved ? "A" : "P") == approved) && (claimed == "" || (a.ExpenseId != "" ? "Y" : "N") == claimed))
                    .OrderByDescending(a => a.ApplicationID).ToList();
                var page = rows.Skip(10 * ((int.TryParse(Api.Q(r, "index"), out var i) ? i : 1) - 1)).Take(10).Select(a =>
                {
                    var e = store.Employee(a.EmpCd)!;
                    return new
                    {
                        a.Address, ApplicationID = a.ApplicationID.ToString(), ApprovalStatus = a.ClaimApproved ? "Already Approved" : "Pending", BudgetAmount = "",
                        City = store.Table<Place>("cities").FirstOrDefault(c => c.Value == a.CityId)?.Text ?? "", a.CityId, Country = TextOf(store, "countries", a.CountryId), CountryID = a.CountryId,
                        a.CurrencyCode, EmpGrade = e.Grade, Emp_Cd = a.EmpCd, Emp_Nm = e.EmpName, GrandTotal = Api.Amount(ClaimTotal(store, a.ExpenseId)), Last_Update = a.TravelAppDate, a.Remarks,
                        State = store.Table<Place>("states").FirstOrDefault(s => s.Value == a.StateId)?.Text ?? "", a.StateId, a.TravelAppDate, TravelAppId = a.ApplicationID.ToString(),
                        TravelExpenseApplicationID = a.ExpenseId, TravelFromDate = a.FromDate, TravelPurpose = TextOf(store, "travelPurposes", a.TravelPurposeId), a.TravelPurposeId,
                        TravelToDate = a.ToDate, a.TravelTypeId, TravelTypeNm = TextOf(store, "travelTypes", a.TravelTypeId),
                    };
                }).ToList();
                return Results.Json(new { Flag = page.Count > 0, Message = page.Count > 0 ? "" : "No record found.", SbFindMode = page, TotalCount = rows.Count.ToString() }, Api.Json);
            }
        });

        MapExpenses(svc, store);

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
