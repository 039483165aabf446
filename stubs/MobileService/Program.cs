// Stands in for the mobile app's server, HRMSMobileService.svc, which cannot be had here: a small
// web service on 127.0.0.1 (port HRMS_MOBILE_PORT, default 5080) that serves each endpoint at
// /HRMSMobileService.svc/<ServiceURL member name>, answering from seed.json and what is posted.
using MobileService;

var builder = WebApplication.CreateBuilder(args);
var port = Environment.GetEnvironmentVariable("HRMS_MOBILE_PORT") ?? "5080";
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
builder.Logging.SetMinimumLevel(LogLevel.Warning);

var seedPath = Environment.GetEnvironmentVariable("HRMS_MOBILE_SEED") ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
var store = new Store(seedPath);
var app = builder.Build();

// One line per call, so that a run shows what the app asked and what it got.
app.Use(async (context, next) =>
{
    await next();
    Console.WriteLine($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode}");
});

var svc = app.MapGroup("/HRMSMobileService.svc");
svc.MapAccount(store);
svc.MapApplications(store);
svc.MapAttendance(store);
svc.MapCompany(store);

Console.WriteLine($"HRMSMobileService stand-in on http://127.0.0.1:{port}/HRMSMobileService.svc");
app.Run();
