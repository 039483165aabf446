// Stands in for the account part of the mobile app's server, HRMSMobileService.svc: log in with
// the device binding, move the account to a new device, profile, password, photo, assets and the
// dashboard's notification count.
namespace MobileService;

public static class Account
{
    public static void MapAccount(this IEndpointRouteBuilder svc, Store store)
    {
        // One account, one device: the first login binds the device, another device is refused
        // until LoginUri_Update_DeviceId moves the account.
        svc.MapGet("/LoginUri_Check_Username_Password", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = CheckPassword(store, r);
                if (e == null)
                    return Results.Json(new { Emp_Cd = "", Flag = false, Message = "Invalid user name or password." }, Api.Json);
                var device = Api.Q(r, "DeviceId");
                if (e.DeviceId == "")
                    e.DeviceId = device;
                if (e.DeviceId != device)
                    return Results.Json(new { Emp_Cd = "", Flag = false, Message = "This account is registered on another device. Press Update Device to use it on this device." }, Api.Json);
                return Results.Json(new { Emp_Cd = e.EmpCode, Flag = true, Message = "Login successful." }, Api.Json);
            }
        });

        svc.MapGet("/LoginUri_Update_DeviceId", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = CheckPassword(store, r);
                if (e == null)
                    return Results.Json(new { Message = "Invalid user name or password.", Flag = false, Emp_Cd = "" }, Api.Json);
                e.DeviceId = Api.Q(r, "DeviceId");
                return Results.Json(new { Message = "Device updated.", Flag = true, Emp_Cd = e.EmpCode }, Api.Json);
            }
        });

        // The push-notification token of the employee's phone (GetTokenString on Android).
        svc.MapGet("/UpdateDevice", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCode"));
                if (e == null)
                    return Results.Json(new { Flag = false, Message = "Employee not found." }, Api.Json);
                e.DeviceTokenURL = Api.Q(r, "RegisterTokenURL");
                e.DeviceType = Api.Q(r, "DeviceType");
                return Results.Json(new { Flag = true, Message = "Device token registered." }, Api.Json);
            }
        });

        svc.MapGet("/UserProfile", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "UserId"));
                if (e == null)
                    return Results.Json(new { AppVersion = store.Setting("AppVersion"), Flag = false, Message = "No record found.", PrInfoList = Array.Empty<object>() }, Api.Json);
                string Bal(string code) => Api.Amount(e.Balances.GetValueOrDefault(code));
                var profile = new
                {
                    COFFBalance = Bal("COFF"),
                    CLBalance = Bal("CL"),
                    SLBalance = Bal("SL"),
                    PLBalance = Bal("PL"),
                    e.Designation,
                    e.EmpCode,
                    e.EmpName,
                    e.Grade,
                    HOD = store.NameOf(e.HOD),
                    Photo = e.Photo?.Select(b => (int)b).ToList(),
                    ReportingTo = store.NameOf(e.ReportingTo),
                    e.Unit,
                    e.BranchCd,
                    e.LocCd,
                    e.Join_Dt,
                    e.RoleID,
                    e.StateCd,
                    e.StateName,
                    e.CountryCd,
                    e.CountryName,
                    e.DeviceId,
                    NewDeviceId = "N",
                    LeaveBalance = string.Join(",", e.Balances.Values.Select(Api.Amount)),
                    LeaveType = string.Join(",", e.Balances.Keys),
                    e.DeviceTokenURL,
                    IsUserLogin = true,
                };
                return Results.Json(new { AppVersion = store.Setting("AppVersion"), Flag = true, Message = "", PrInfoList = new[] { profile } }, Api.Json);
            }
        });

        // No mail goes out from here: the mail is kept in the store's outbox.
        svc.MapGet("/Forgot_PasswordUri", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.User(Api.Q(r, "UserName")) ?? store.Employee(Api.Q(r, "UserName"));
                if (e == null)
                    return Results.Json(new { Emp_Cd = "", Flag = false, Message = "User name not found." }, Api.Json);
                if (e.DeviceId != "" && e.DeviceId != Api.Q(r, "DeviceId"))
                    return Results.Json(new { Emp_Cd = "", Flag = false, Message = "This account is registered on another device." }, Api.Json);
                if (e.Email == "")
                    return Results.Json(new { Emp_Cd = e.EmpCode, Flag = false, Message = "No e-mail address is registered for this user." }, Api.Json);
                store.Send(e.Email, "Your HRMS password", $"User name: {e.UserName}\nPassword: {e.Password}");
                return Results.Json(new { Emp_Cd = e.EmpCode, Flag = true, Message = "Your password has been sent to " + e.Email + "." }, Api.Json);
            }
        });

        svc.MapPost("/PostChange_PasswordUri", async (HttpRequest r) =>
        {
            var req = await Api.Body<ChangePasswordReq>(r);
            lock (store.Sync)
            {
                var e = store.Employee(req?.Emp_Cd);
                if (e == null)
                    return Results.Json(new { Emp_Cd = "", Flag = false, Message = "Employee not found." }, Api.Json);
                if (req!.OldPassword != e.Password)
                    return Results.Json(new { Emp_Cd = e.EmpCode, Flag = false, Message = "Old password is incorrect." }, Api.Json);
                if (string.IsNullOrEmpty(req.NewPassword))
                    return Results.Json(new { Emp_Cd = e.EmpCode, Flag = false, Message = "Enter a new password." }, Api.Json);
                e.Password = req.NewPassword;
                return Results.Json(new { Emp_Cd = e.EmpCode, Flag = true, Message = "Password changed successfully." }, Api.Json);
            }
        });

        // Read as RootobjectPersonalInfo (most editions) or RootobjectPersonalInfos (elvaro).
        svc.MapGet("/UserPersonalInfoURL", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                if (e == null)
                    return Results.Json(new { Flag = false, Message = "No record found." }, Api.Json);
                var rows = new (string Title, string Value)[]
                {
                    ("Employee Code", e.EmpCode), ("Name", e.EmpName), ("Designation", e.Designation),
                    ("Department", e.Department), ("Unit", e.Unit), ("Grade", e.Grade),
                    ("Reporting To", store.NameOf(e.ReportingTo)), ("HOD", store.NameOf(e.HOD)),
                    ("Joining Date", e.Join_Dt), ("Birth Date", e.Birth_Dt), ("E-mail", e.Email),
                    ("Mobile", e.Mobile), ("Work Location", e.WorkLocation),
                };
                return Results.Json(new
                {
                    Flag = true,
                    Message = "",
                    TxtEmpCode = e.EmpCode,
                    TxtFullName = e.EmpName,
                    TxtDesignation = e.Designation,
                    Photo = e.Photo == null ? "" : Convert.ToBase64String(e.Photo),
                    SbEmployeePersonalInfo = rows.Select(x => new { x.Title, x.Value, Height = x.Value == "" ? "0" : "40", Visibility = x.Value != "" }),
                    SbEmpLeaveBalance = e.Balances.Select(b => new { LeaveType = b.Key, LeaveBalance = Api.Amount(b.Value) }),
                }, Api.Json);
            }
        });

        svc.MapGet("/GetAssets", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var empCd = Api.Q(r, "EmpCd");
                var assets = store.Table<AssetRow>("assets").Where(a => string.Equals(a.EmpCd, empCd, StringComparison.OrdinalIgnoreCase))
                    .Select(a => new { a.Asset, a.AssetCode, a.AssetQty, a.IssueDate, a.IssuedBy, a.ReceivedFlag, a.Remarks }).ToList();
                return Results.Json(new { Flag = assets.Count > 0, Message = assets.Count > 0 ? "" : "No record found.", SbCompanyAssets = assets }, Api.Json);
            }
        });

        // The app posts one UpdateProfile wrapped in a JSON array; Attachment is the photo in Base64.
        svc.MapPost("/UpdateProfile", async (HttpRequest r) =>
        {
            var list = await Api.Body<List<UpdateProfileReq>>(r);
            var req = list?.FirstOrDefault();
            lock (store.Sync)
            {
                var e = store.Employee(req?.EmpCd);
                byte[]? photo = null;
                try { photo = Convert.FromBase64String(req?.Attachment ?? ""); } catch (FormatException) { }
                if (e == null || photo == null || photo.Length == 0)
                    return Results.Json(new { Flag = false, Message = "Photo not updated.", Photo = (List<int>?)null }, Api.Json);
                e.Photo = photo;
                return Results.Json(new { Flag = true, Message = "Photo updated.", Photo = photo.Select(b => (int)b).ToList() }, Api.Json);
            }
        });

        svc.MapGet("/GetDashboardNotification", (HttpRequest r) =>
        {
            lock (store.Sync)
            {
                var e = store.Employee(Api.Q(r, "EmpCd"));
                if (e == null)
                    return Results.Json(new { Flag = false, Message = "Employee not found.", NotificationCount = "0" }, Api.Json);
                var count = store.Table<Notice>("notifications").Count(n => n.EmpCd == e.EmpCode && !n.Read);
                return Results.Json(new { Flag = true, Message = "", NotificationCount = count.ToString() }, Api.Json);
            }
        });
    }

    private static Employee? CheckPassword(Store store, HttpRequest r)
    {
        var e = store.User(Api.Q(r, "UserName"));
        return e != null && e.Password == r.Query["Password"].ToString() ? e : null;
    }

    private sealed class ChangePasswordReq
    {
        public string? Emp_Cd { get; set; }
        public string? OldPassword { get; set; }
        public string? NewPassword { get; set; }
    }

    private sealed class UpdateProfileReq
    {
        public string? EmpCd { get; set; }
        public string? Attachment { get; set; }
    }

    private sealed class AssetRow
    {
        public string EmpCd { get; set; } = "";
        public string Asset { get; set; } = "";
        public string AssetCode { get; set; } = "";
        public string AssetQty { get; set; } = "";
        public string IssueDate { get; set; } = "";
        public string IssuedBy { get; set; } = "";
        public string ReceivedFlag { get; set; } = "";
        public string Remarks { get; set; } = "";
    }
}
