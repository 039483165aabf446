// Stands in for the company-communication part of HRMSMobileService.svc that the home dashboard calls:
// the company's events from seed.json, soonest first.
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
    }
}
