/*
 * Builds the full address of each remote service operation from App.BaseURL and the property's own
 * name, so callers get a ready URL and add only a query string or a JSON body. Two private helpers
 * do all the work. Path joins the base and the name with a slash, and Query adds a trailing "?"
 * for operations whose callers append bare "Param=..." pairs. Every property is an
 * expression-bodied getter, so the string is rebuilt on each read and follows any change to
 * App.BaseURL.
 */
namespace HRMS.ServiceClasses
{
    /// <summary>
    /// The service endpoints, on App.BaseURL (the .svc the host passes to App). The path of each is
    /// the member's name. GET endpoints whose callers append "Param=..." end with "?"; those whose
    /// callers append "?Param=..." and the POST endpoints are the plain path.
    /// </summary>
    public static class ServiceURL
    {
        /// <summary>
        /// Joins with a single "/". With a base of B, GetState gives "B/GetState"; a base that
        /// already ends in "/" would give "B//GetState".
        /// </summary>
        static string Path(string name) => App.BaseURL + "/" + name;
        /// <summary>
        /// Only adds "?" after the path. A caller appending "Param=5" gets "B/GetCountry?Param=5",
        /// while appending "?Param=5" here would give "??".
        /// </summary>
        static string Query(string name) => Path(name) + "?";

        // GET, the caller appends "Param=...&..."
        public static string Forgot_PasswordUri => Query(nameof(Forgot_PasswordUri));
        /// <summary>
        /// nameof gives the member's identifier as text, so renaming a property also renames the
        /// operation it calls. The spelling here must match the server's operation name.
        /// </summary>
        public static string GetActivityType => Query(nameof(GetActivityType));
        public static string GetAllApplicationStatus => Query(nameof(GetAllApplicationStatus));
        public static string GetAllCity => Query(nameof(GetAllCity));
        public static string GetAllTravelDetailsList => Query(nameof(GetAllTravelDetailsList));
        public static string GetAttendanceTableList => Query(nameof(GetAttendanceTableList));
        public static string GetAwardList => Query(nameof(GetAwardList));
        public static string GetCheckInCheckOutDtls => Query(nameof(GetCheckInCheckOutDtls));
        public static string GetCheckiodata => Query(nameof(GetCheckiodata));
        public static string GetCountry => Query(nameof(GetCountry));
        public static string GetCurrency => Query(nameof(GetCurrency));
        public static string GetDailyTimeSheet => Query(nameof(GetDailyTimeSheet));
        /// <summary>
        /// Members within a group are in alphabetical order; their order has no effect on the URLs
        /// built.
        /// </summary>
        public static string GetDashboardNotification => Query(nameof(GetDashboardNotification));
        public static string GetDocumentList => Query(nameof(GetDocumentList));
        public static string GetEmpLeaveDtl => Query(nameof(GetEmpLeaveDtl));
        public static string GetEventList => Query(nameof(GetEventList));
        public static string GetEventListDetails => Query(nameof(GetEventListDetails));
        public static string GetFillApplication => Query(nameof(GetFillApplication));
        public static string GetHolidayList => Query(nameof(GetHolidayList));
        public static string GetLeaveApplication => Query(nameof(GetLeaveApplication));
        public static string GetLeaveApplicationStatus => Query(nameof(GetLeaveApplicationStatus));
        public static string GetNewsLetter => Query(nameof(GetNewsLetter));
        public static string GetNotification => Query(nameof(GetNotification));
        public static string GetNotificationDetails => Query(nameof(GetNotificationDetails));
        public static string GetOpinionPollOption => Query(nameof(GetOpinionPollOption));
        public static string GetPayslip => Query(nameof(GetPayslip));
        public static string GetResourceBookedResourceList => Query(nameof(GetResourceBookedResourceList));
        public static string GetResourceName => Query(nameof(GetResourceName));
        public static string GetResourcePremises => Query(nameof(GetResourcePremises));
        public static string GetResourceReason => Query(nameof(GetResourceReason));
        public static string GetSelfActivity => Query(nameof(GetSelfActivity));
        public static string GetSiteInfo => Query(nameof(GetSiteInfo));
        public static string GetTeamMembers => Query(nameof(GetTeamMembers));
        public static string GetTravelClass_B => Query(nameof(GetTravelClass_B));
        public static string GetTravelPurpose => Query(nameof(GetTravelPurpose));
        public static string GetTravelType => Query(nameof(GetTravelType));
        public static string GetVacancy => Query(nameof(GetVacancy));
        /// <summary>
        /// The login operations are in the "?"-terminated group, so their callers add their
        /// parameter pairs with no leading "?".
        /// </summary>
        public static string LoginUri_Check_Username_Password => Query(nameof(LoginUri_Check_Username_Password));
        public static string LoginUri_Update_DeviceId => Query(nameof(LoginUri_Update_DeviceId));
        public static string SuggestionTypeList => Query(nameof(SuggestionTypeList));
        public static string UpdateDevice => Query(nameof(UpdateDevice));
        /// <summary>
        /// UserProfile is built through Query, while UpdateProfile and UserPersonalInfoURL use
        /// Path. The group a member sits in decides whether a "?" is already present.
        /// </summary>
        public static string UserProfile => Query(nameof(UserProfile));

        // GET, the caller appends "?Param=...&..."
        public static string BralerenLeaveCalculation => Path(nameof(BralerenLeaveCalculation));
        /// <summary>
        /// No trailing "?" in this group, because these callers begin their own query with "?", as
        /// in "B/COffAppDtlFromDateChange?Param=1".
        /// </summary>
        public static string COffAppDtlFromDateChange => Path(nameof(COffAppDtlFromDateChange));
        public static string DeleteLocalConvayance => Path(nameof(DeleteLocalConvayance));
        public static string DeletePersonalConvayance => Path(nameof(DeletePersonalConvayance));
        public static string DeleteTravelLodging => Path(nameof(DeleteTravelLodging));
        public static string DeleteTravelMeal => Path(nameof(DeleteTravelMeal));
        public static string DeleteTravelMode => Path(nameof(DeleteTravelMode));
        public static string DeleteTravelOthers => Path(nameof(DeleteTravelOthers));
        public static string FillOtherTravelType => Path(nameof(FillOtherTravelType));
        public static string FillTravelApplicationId => Path(nameof(FillTravelApplicationId));
        public static string GetAssets => Path(nameof(GetAssets));
        public static string GetAttendanceData => Path(nameof(GetAttendanceData));
        /// <summary>
        /// GetCity and GetAllCity are separate operations in different groups, so switching between
        /// them also changes who supplies the "?".
        /// </summary>
        public static string GetCity => Path(nameof(GetCity));
        public static string GetDailyAttendance => Path(nameof(GetDailyAttendance));
        public static string GetExpenseStatement => Path(nameof(GetExpenseStatement));
        public static string GetExpenseSummary => Path(nameof(GetExpenseSummary));
        public static string GetLocalConvayanceExpense => Path(nameof(GetLocalConvayanceExpense));
        public static string GetPeronalConvayanceExpense => Path(nameof(GetPeronalConvayanceExpense));
        public static string GetState => Path(nameof(GetState));
        public static string GetTravelClass => Path(nameof(GetTravelClass));
        public static string GetTravelLodgingExpense => Path(nameof(GetTravelLodgingExpense));
        public static string GetTravelMealExpense => Path(nameof(GetTravelMealExpense));
        public static string GetTravelModeExpense => Path(nameof(GetTravelModeExpense));
        public static string GetTravelOtherExpense => Path(nameof(GetTravelOtherExpense));
        public static string LeaveCalculation => Path(nameof(LeaveCalculation));
        public static string LeaveType => Path(nameof(LeaveType));
        /// <summary>
        /// The "URL" suffix is part of the member name and therefore part of the path:
        /// "B/UserPersonalInfoURL".
        /// </summary>
        public static string UserPersonalInfoURL => Path(nameof(UserPersonalInfoURL));

        // POST, JSON body
        public static string COffApplicationForm => Path(nameof(COffApplicationForm));
        /// <summary>
        /// Built the same way as the second GET group; only the HTTP method and the body the caller
        /// sends set them apart.
        /// </summary>
        public static string LeaveApplicationForm => Path(nameof(LeaveApplicationForm));
        public static string MissingPunchForm => Path(nameof(MissingPunchForm));
        public static string OnDutyApplicationForm => Path(nameof(OnDutyApplicationForm));
        public static string PostApproveApplication => Path(nameof(PostApproveApplication));
        public static string PostAutoAttndDtlObvivia => Path(nameof(PostAutoAttndDtlObvivia));
        public static string PostBookResource => Path(nameof(PostBookResource));
        /// <summary>
        /// Keeps its "Uri" suffix in the path, as does Forgot_PasswordUri, which differs by being
        /// in the "?"-terminated GET group.
        /// </summary>
        public static string PostChange_PasswordUri => Path(nameof(PostChange_PasswordUri));
        public static string PostCheckiodata => Path(nameof(PostCheckiodata));
        public static string PostDailyTimeSheet => Path(nameof(PostDailyTimeSheet));
        public static string PostExpenseId => Path(nameof(PostExpenseId));
        public static string PostLateEarly => Path(nameof(PostLateEarly));
        public static string PostLocalConveyance => Path(nameof(PostLocalConveyance));
        public static string PostOpinionpollOption => Path(nameof(PostOpinionpollOption));
        public static string PostPersonalConvayance => Path(nameof(PostPersonalConvayance));
        public static string PostTravelForm => Path(nameof(PostTravelForm));
        public static string PostTravelLodging => Path(nameof(PostTravelLodging));
        public static string PostTravelMeal => Path(nameof(PostTravelMeal));
        public static string PostTravelMode => Path(nameof(PostTravelMode));
        public static string PostTravelOther => Path(nameof(PostTravelOther));
        public static string SuggestionBoxForm => Path(nameof(SuggestionBoxForm));
        /// <summary>
        /// A new operation belongs in the group that matches how its callers attach parameters,
        /// since the helper chosen decides whether a trailing "?" is present.
        /// </summary>
        public static string UpdateProfile => Path(nameof(UpdateProfile));
    }
}
