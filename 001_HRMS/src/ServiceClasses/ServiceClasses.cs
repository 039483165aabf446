/*
 * Holds the plain data types, all nested in one outer class, that carry values for leave,
 * attendance, travel expense, check-in, notification, profile and other screens. Most come in
 * pairs: an item class of strings, numbers, bools and Xamarin.Forms Color, GridLength or
 * ImageSource values, and a wrapper with a bool Flag, a string Message and a list of those items,
 * sometimes with a TotalCount or GrandTotal string. The only state shared between instances is the
 * two static properties of SelectedAppNo, and no member needs calls in a set order. Nearly every
 * property is a plain auto-property. A few getters build display values from another property on
 * read, and the two check-in list types raise PropertyChanged for some of their properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace HRMS.ServiceClasses
{
    /// <summary>
    /// Serves only as a container with no members of its own, so each nested type is named through
    /// it, as in ServiceClasses.LeaveLst. The enclosing namespace ends in the same word, so inside
    /// namespace HRMS the plain name ServiceClasses resolves to the namespace first, and the class
    /// must then be written ServiceClasses.ServiceClasses.
    /// </summary>
    public class ServiceClasses
    {
        /// <summary>
        /// Both properties are static, so there is one pair for the whole process rather than one
        /// per object. Whichever code sets a value last is what every reader sees. Both stay null
        /// until first assigned, and no instance of this class is ever needed to use them.
        /// </summary>
        public class SelectedAppNo
        {
            public static string FromAppNo
            {
                get; set;
            }

            /// <summary>
            /// Independent of FromAppNo: nothing here ties the two values together or compares
            /// them, so a pair read from here can have either order or only one side set.
            /// </summary>
            public static string ToAppNo
            {
                get; set;
            }
        }

        #region SuggestBox Service Class
        /// <summary>
        /// Holds one suggestion entry as four strings with no initial values, so any field left
        /// unset reads as null rather than as an empty string.
        /// </summary>
        public class SuggestionBoxClass
        {
            public string EmployeeCode
            {
                get; set;
            }
            public string SuggestionCode
            {
                get; set;
            }
            public string Subject
            {
                get; set;
            }
            public string Description
            {
                get; set;
            }
        }

        /// <summary>
        /// A code and name pair for one suggestion type. Sugg_RootObject carries a list of these.
        /// </summary>
        public class SuggType
        {
            public string SuggestionTypeCd { get; set; }
            public string SuggestionTypeNm { get; set; }
        }

        /// <summary>
        /// This is the envelope pattern repeated throughout the file. Flag starts false and Message
        /// null, so an object whose fields are never set reads as a failure with no text. SuggTP
        /// stays null until assigned, so any loop over it must check for null first or it throws
        /// NullReferenceException.
        /// </summary>
        public class Sugg_RootObject
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SuggType> SuggTP { get; set; }
        }
        #endregion

        #region Leave Balance
        /// <summary>
        /// Balances are float, so fractional values such as 0.5 fit. Float keeps only about seven
        /// significant digits, so adding many entries can show small rounding differences, for
        /// example 0.1f added ten times does not compare exactly equal to 1.0f.
        /// </summary>
        public class RootObjectLeaveBalance
        {
            public float AvailableBalance { get; set; }
            public float NoOfLeave { get; set; }
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// AvlBlnc and LeaveApplied are float while MinLeave is a string. Comparing MinLeave with
        /// either number needs a parse first: "0.5" must become 0.5f before it can be checked
        /// against 2.0f. A null or non-numeric MinLeave makes float.Parse throw, while TryParse
        /// returns false.
        /// </summary>
        public class RootObjectBralerenLeaveBalance
        {
            public float AvlBlnc { get; set; }
            public bool Flag { get; set; }
            public float LeaveApplied { get; set; }
            public string Message { get; set; }
            public string MinLeave { get; set; }
        }
        #endregion

        #region Award

        /// <summary>
        /// All dates and amounts here, such as TranDt, FinalActionDt and Award_cash, are strings.
        /// Sorting by them sorts text, so "10" comes before "9", and any sum has to parse each
        /// value first.
        /// </summary>
        public class SbAwardList
        {
            public string EmpID { get; set; }
            public string Action_taken { get; set; }
            public string Award_Puni { get; set; }
            public string Award_cash { get; set; }
            public string BenefitTypeShortCd { get; set; }
            public string Designation { get; set; }
            public string Division { get; set; }
            public string EmployeeName { get; set; }
            public string FinalActionDt { get; set; }
            public string RewardDescription { get; set; }
            public string Series_Cheque_Detail { get; set; }
            public string TranDt { get; set; }
            public string TranId { get; set; }
            public string TypeName { get; set; }
            public string TypeShortCode { get; set; }

            /// <summary>
            /// BgColor is a Xamarin.Forms Color, so this type and every other type here with a
            /// Color, GridLength or ImageSource property depends on Xamarin.Forms. Type and
            /// RewardType are plain strings set next to it.
            /// </summary>
            public Color BgColor { get; set; }
            public string Type { get; set; }
            public string RewardType { get; set; }
        }

        /// <summary>
        /// Envelope for award records. The list property has the same name as its element type, and
        /// it stays null until set.
        /// </summary>
        public class RootObject_Award
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SbAwardList> SbAwardList { get; set; }
        }
        #endregion

        #region ConferenceRoom
        #region ComboData
        /// <summary>
        /// A Text and Value pair of strings. The same shape recurs as ReasonList, LstCountryData
        /// and the other combo items in this file. A numeric Value has to be parsed by whoever
        /// reads it.
        /// </summary>
        public class PremisesList
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// This and several other envelopes name their list property lstListComboData, so the same
        /// property name carries a different element type depending on the envelope it sits in.
        /// </summary>
        public class RootObjectPremises
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<PremisesList> lstListComboData { get; set; }
        }
        #endregion

        #region ComboData
        /// <summary>
        /// Has the same shape as PremisesList but is a separate type. A List of one cannot be
        /// assigned to a List of the other; each item has to be copied into a new object.
        /// </summary>
        public class ReasonList
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Envelope for ReasonList items, following the Flag, Message and null-until-set list
        /// pattern.
        /// </summary>
        public class RootObjectReason
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<ReasonList> lstListComboData { get; set; }
        }
        #endregion

        #region Resource Name
        /// <summary>
        /// EffectDt and ExpireDt are strings, so any check of whether a resource is valid on a
        /// given day has to parse both first. SelfApproval is also a string rather than a bool, so
        /// it has to be tested by comparing text.
        /// </summary>
        public class SbResourceName
        {
            public string Description { get; set; }
            public string EffectDt { get; set; }
            public string ExpireDt { get; set; }
            public string ResourceCode { get; set; }
            public string ResourceID { get; set; }
            public string ResourceNm { get; set; }
            public string ResourcePreID { get; set; }
            public string SelfApproval { get; set; }
        }

        /// <summary>
        /// Envelope whose list property shares its element type's name, SbResourceName.
        /// </summary>
        public class RootObjectName
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SbResourceName> SbResourceName { get; set; }
        }
        #endregion

        #region Book Resource List
        /// <summary>
        /// Holds one booking of a resource. Every date, time and hour count is a string, so
        /// TotalHours cannot be added or compared without parsing, and nothing here derives it from
        /// FromTime and ToTime.
        /// </summary>
        public class SbOnSelectResourceName
        {
            public string CurrentDate { get; set; }
            public string FromDate { get; set; }
            public string FromTime { get; set; }
            public string RequestBy { get; set; }
            public string ResourceAvailability { get; set; }
            public string ResourceDescription { get; set; }
            public string ResourceName { get; set; }
            public string ResourcePremisesID { get; set; }
            /// <summary>
            /// Typed object, so it can hold a string, a boxed number or null. Reading it needs a
            /// cast or a conversion. Calling ToString() on a null value throws, while
            /// Convert.ToString returns an empty string for null.
            /// </summary>
            public object ResourceReasonID { get; set; }
            public string SelfApprove { get; set; }
            public string ToDate { get; set; }
            public string ToTime { get; set; }
            public string TotalHours { get; set; }
            public string TotalStayHours { get; set; }
            public Color BgColor { get; set; }
            public string RequestAppNo { get; set; }
            public string ResourceId { get; set; }
        }

        /// <summary>
        /// Uses ObservableCollection rather than List, so adding or removing items after the
        /// collection is bound raises CollectionChanged and a bound list view follows. TotalCount
        /// is a string, so paging arithmetic needs int.Parse or TryParse, and Parse throws on null
        /// or empty text.
        /// </summary>
        public class RootObjectBookedResourceList
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public System.Collections.ObjectModel.ObservableCollection<SbOnSelectResourceName> SbOnSelectResourceName { get; set; }
            public string TotalCount { get; set; }
        }
        #endregion
        #endregion

        #region Events

        #region Home Page Event
        /// <summary>
        /// Carries one set of event fields plus a _Left and a _Right copy of the same fields, each
        /// copy with its own id and image. Nothing in the class keeps the plain, left and right
        /// copies in step, so each copy has to be filled on its own.
        /// </summary>
        public class SbEventLst
        {
            public string EventDate { get; set; }
            public string EventID { get; set; }
            public string EventName { get; set; }

            public string EventDate_Left { get; set; }
            public string EventID_Left { get; set; }
            public string EventName_Left { get; set; }
            public string EventDate_Right { get; set; }
            public string EventID_Right { get; set; }
            public string EventName_Right { get; set; }
            public string EventPrimaryImage { get; set; }

            public string EventPrimaryImage_Left { get; set; }
            public string EventPrimaryImage_Right { get; set; }

            /// <summary>
            /// leftId and rightId are lower-case while EventID_Left and EventID_Right are not.
            /// Binding paths are matched by exact property name, so each spelling must be used as
            /// written here.
            /// </summary>
            public string leftId { get; set; }
            public string rightId { get; set; }
            /// <summary>
            /// Plain doubles that start at 0. Unlike GridLength they carry no star or auto mode,
            /// only an absolute number.
            /// </summary>
            public double LeftGridHeight { get; set; }
            public double rightGridHeight { get; set; }

            public string DateLabel { get; set; }
            public string MonthLabel { get; set; }

            /// <summary>
            /// GridLength is the Xamarin.Forms size value used by grid rows and columns, as
            /// absolute, star or auto, so these two can be given directly to a ColumnDefinition's
            /// Width.
            /// </summary>
            public GridLength ImageWidth { get; set; }
            public GridLength TitleWidth { get; set; }
            public double TitleFontSize { get; set; }
            public Color bgColor { get; set; }
            /// <summary>
            /// Starts false like every bool here, so it reads false until something sets it.
            /// </summary>
            public bool RightImageVisible { get; set; }
        }

        public class RootObject_EventList
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SbEventLst> SbEventLst { get; set; }
        }
        #endregion

        #region Event Detail      
        /// <summary>
        /// Wraps a single string so that each image can be an item in a list. SbEventDetail holds a
        /// List of these.
        /// </summary>
        public class SbEventImageList
        {
            public string EventImage { get; set; }
        }

        /// <summary>
        /// EventDt and EventDtl are both strings. The nested image list is null until set, so a
        /// detail with no images may carry null rather than an empty list.
        /// </summary>
        public class SbEventDetail
        {
            public string EventDt { get; set; }
            public string EventDtl { get; set; }
            public string EventName { get; set; }
            public List<SbEventImageList> SbEventImageList { get; set; }
        }

        /// <summary>
        /// The list property is plural, SbEventDetails, while its element type is singular.
        /// </summary>
        public class RootObject_EventListDetail
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SbEventDetail> SbEventDetails { get; set; }
        }
        #endregion
        #endregion

        #region NewsLetter
        /// <summary>
        /// TapId and ObjIsVisible sit beside the news fields. The class does not implement
        /// INotifyPropertyChanged, so flipping ObjIsVisible or changing plus_minus_image on an item
        /// already shown does not by itself update the view. The item has to be replaced or the
        /// list rebound.
        /// </summary>
        public class SbNewsLtr
        {
            public string NewsDate { get; set; }
            public string NewsDetails { get; set; }
            public string NewsHeadline { get; set; }
            public int TapId { get; set; }
            public bool ObjIsVisible { get; set; }
            public string plus_minus_image { get; set; }
        }

        public class RootObject_NewsLetter
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SbNewsLtr> SbNewsLtr { get; set; }
        }
        #endregion

        #region Vacancies 

        /// <summary>
        /// VcnNo, VcnPosts and VcnExpReq are strings, so counts of posts or years need parsing.
        /// stkHeight is a double that starts at 0 until set.
        /// </summary>
        public class LstVacancyDtl
        {
            public string DeptNm { get; set; }
            public string DesgNm { get; set; }
            public string EduNm { get; set; }
            public string VcnEdu { get; set; }
            public string VcnExpReq { get; set; }
            public string VcnNo { get; set; }
            public string VcnPosts { get; set; }
            public double stkHeight { get; set; }
        }

        /// <summary>
        /// Envelope for vacancy rows. Its list is named LstVacancyDtl, the same as its element
        /// type.
        /// </summary>
        public class RootObject_VacancyDetail
        {
            public bool Flag { get; set; }
            public List<LstVacancyDtl> LstVacancyDtl { get; set; }
            public string Message { get; set; }
        }

        #endregion

        #region Document
        /// <summary>
        /// DocumentExt and ImageSourceURL are independent strings. The class does not derive one
        /// from the other, so an icon matching the extension has to be stored in ImageSourceURL by
        /// whatever fills the item.
        /// </summary>
        public class SbDocumentLst
        {
            public string DocumentLink { get; set; }
            public string DocumentSubject { get; set; }
            public string DocumentType { get; set; }
            public string DocumentExt { get; set; }
            public string ImageSourceURL { get; set; }
        }

        public class RootObject_DocumentList
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SbDocumentLst> SbDocumentLst { get; set; }
        }
        #endregion

        #region Opinion Poll
        /// <summary>
        /// Holds exactly five option strings, Option1 to Option5. A poll with fewer options leaves
        /// the rest null, and a sixth option has no place to go.
        /// </summary>
        public class OpinionPoolLst
        {
            public string OpiDateRange { get; set; }
            public string OpinionReview { get; set; }
            public string Option1 { get; set; }
            public string Option2 { get; set; }
            public string Option3 { get; set; }
            public string Option4 { get; set; }
            public string Option5 { get; set; }
            public string Question { get; set; }
            public string QuestionID { get; set; }

            /// <summary>
            /// Null until assigned, so indexing it before then throws NullReferenceException. Once
            /// assigned, reading a missing key with the indexer throws KeyNotFoundException, while
            /// TryGetValue returns false. Keys use the default string comparer, which is ordinal
            /// and case-sensitive, so "Option1" and "option1" are different keys.
            /// </summary>
            public Dictionary<string, double> Value { get; set; }
        }

        public class RootObject_OpinionPoll
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<OpinionPoolLst> OpinionPoolLst { get; set; }
        }

        /// <summary>
        /// An envelope with no payload beyond Flag and Message.
        /// </summary>
        public class RootObject_PostOpinionPoll
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// SelectedOption is free text, not an index, so nothing here checks it against the five
        /// options of an OpinionPoolLst.
        /// </summary>
        public class OpinionPollFormClass
        {
            public string EmployeeCode { get; set; }
            public string QuestionID { get; set; }
            public string SelectedOption { get; set; }
        }
        #endregion

        #region AttendanceTable
        /// <summary>
        /// AppNo and NoOfLeave are int here, while LeaveLst uses a double for NoOfLeave. A half day
        /// such as 0.5 cannot be stored in this type; it has to be rounded or truncated before
        /// assignment, and an explicit cast of 0.5 to int gives 0.
        /// </summary>
        public class EmpLeaveList
        {
            public int AppNo { get; set; }
            public string AprvDt { get; set; }
            public string DeptNm { get; set; }
            public string DesgNm { get; set; }
            public string EmpCd { get; set; }
            public string EmpNm { get; set; }
            public string FromDt { get; set; }
            public string LeaveNm { get; set; }
            public int NoOfLeave { get; set; }
            public string PlaceNm { get; set; }
            public string Reason { get; set; }
            public string ToDt { get; set; }
            public Color RemarkColor { get; set; }
        }

        /// <summary>
        /// Has the same shape as RootObject_AttendanceTable and RootObjectDA: all three wrap a List
        /// of LstAttendanceDtlDA named lstAttendanceDtl. They are still distinct types, so one
        /// cannot be cast to another; the list can be moved across by reference.
        /// </summary>
        public class RootObjectLeaveODCal
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstAttendanceDtlDA> lstAttendanceDtl { get; set; }
        }

        /// <summary>
        /// Holds one attendance day. InTime, OutTime, LateArrival, EarlyDeparture, OverTime and
        /// WorkingHrs are all strings. The IsVisible getters below are computed on every read, so
        /// they always reflect the current Reason, Remark and Shift.
        /// </summary>
        public class LstAttendanceDtlDA
        {
            public string AttendanceDt { get; set; }
            public string EarlyDeparture { get; set; }
            public string EmpCd { get; set; }
            public string EmpNm { get; set; }
            public string InTime { get; set; }
            public string LateArrival { get; set; }
            public string OutTime { get; set; }
            public string OverTime { get; set; }
            public string Reason
            {
                get; set;
            }
            /// <summary>
            /// True only when Reason is neither null nor empty. Whitespace counts as content, so a
            /// Reason of " " gives true. The empty setter lets the property be assigned without
            /// error, but the assigned value is discarded. Reason raises no change notification, so
            /// a view bound here is not told when Reason changes.
            /// </summary>
            public bool IsVisibleReason
            {
                get
                {
                    if (string.IsNullOrEmpty(Reason))
                    {
                        return false;
                    }
                    return true;
                }
                set { }
            }

            public string Remark
            {
                get; set;
            }
            /// <summary>
            /// Applies the same test to Remark: null and "" give false, and any other text, even a
            /// single space, gives true. Writes to this property are discarded.
            /// </summary>
            public bool IsVisibleRemark
            {
                get
                {
                    if (string.IsNullOrEmpty(Remark))
                    {
                        return false;
                    }
                    return true;
                }
                set { }
            }
            public string Shift
            {
                get;set;
            }
            /// <summary>
            /// Applies the same test to Shift, so a day with no shift text reads false here.
            /// Assigning this property has no effect.
            /// </summary>
            public bool IsVisibleShift
            {
                get
                {
                    if (string.IsNullOrEmpty(Shift))
                    {
                        return false;
                    }
                    return true;
                }
                set { }
            }
            public string WorkingHrs { get; set; }
            /// <summary>
            /// ImageHeight and ImageWidth are doubles that start at 0, and nothing here sets them
            /// from other fields.
            /// </summary>
            public double ImageHeight { get; set; }
            public double ImageWidth { get; set; }
            public Color RemarkColor { get; set; }
            public Color bgColorForStack { get; set; }
            /// <summary>
            /// month and year are strings on each day record, so grouping or ordering days by them
            /// compares text. For example "10" sorts before "9" unless the values are parsed first.
            /// </summary>
            public string month { get; set; }
            public string year { get; set; }
            /// <summary>
            /// Typed object, so the leave code may arrive as any type or null. It must be converted
            /// before being compared with string codes such as LeaveLst.LeaveCd, since object
            /// equality with a string compares by runtime type.
            /// </summary>
            public object Leave_Cd { get; set; }
            /// <summary>
            /// Null until set. Each day can carry its own list of leave entries, so code reading a
            /// day must handle null and an empty list alike.
            /// </summary>
            public List<EmpLeaveList> EmpLeaveList { get; set; }
        }

        public class RootObject_AttendanceTable
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstAttendanceDtlDA> lstAttendanceDtl { get; set; }
        }

        public class RootObjectDA
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstAttendanceDtlDA> lstAttendanceDtl { get; set; }
        }

        /// <summary>
        /// The bare envelope with only Flag and Message. Many other types here repeat this exact
        /// shape under their own names.
        /// </summary>
        public class RootObject
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        #endregion

        #region Pay Slip

        /// <summary>
        /// Its element type LstListComboData is declared further down, under the leave type
        /// section. RootObjectLeaveType and RootObjectTravelCity use the same element type.
        /// </summary>
        public class RootObject_LstListComboData
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstListComboData> lstListComboData { get; set; }
        }

        /// <summary>
        /// Another payload-free envelope: only the Flag and Message carry the outcome.
        /// </summary>
        public class RootObject_PostTimeSheetEntry
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Flag here is a string, unlike the bool Flag on the envelope types, so it cannot be used
        /// directly in a condition and has to be compared as text. WorkHr, FromTime and ToTime are
        /// also strings, so a daily total needs each entry parsed.
        /// </summary>
        public class LstTimeSheetDtl
        {
            public string ActivityDate { get; set; }
            public string ActivityTypeCd { get; set; }
            public string ActivityTypeNm { get; set; }
            public string Flag { get; set; }
            public string FromTime { get; set; }
            public string SelfActivityCd { get; set; }
            public string SelfActivityNm { get; set; }
            public string ToTime { get; set; }
            public string WorkDetail { get; set; }
            public string WorkHr { get; set; }
            public string dailyId { get; set; }
            /// <summary>
            /// A per-row bool that starts false. Without change notification, changing it after the
            /// row is shown does not refresh the view.
            /// </summary>
            public bool BtnVisibility { get; set; }
        }

        public class RootObject_LstTimeSheetDtl
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstTimeSheetDtl> lstTimeSheetDtl { get; set; }
        }

        /// <summary>
        /// AttachementLink is the only payload. It is null when unset, so passing it to new Uri
        /// without a check throws ArgumentNullException.
        /// </summary>
        public class RootObject_Payslip
        {
            public string AttachementLink { get; set; }
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Repeats LstTimeSheetDtl's activity fields and adds OpFlag, pdailyId and EmpCd. Every
        /// value, times and hours included, is a string, and this class applies no format or range
        /// check to any of them.
        /// </summary>
        public class TimeSheetEntryFormClass
        {
            public string OpFlag { get; set; }
            public string pdailyId { get; set; }
            public string EmpCd { get; set; }
            public string ActivityDate { get; set; }
            public string ActivityTypeCd { get; set; }
            public string SelfActivityCd { get; set; }
            public string Flag { get; set; }
            public string FromTime { get; set; }
            public string ToTime { get; set; }
            public string WorkHr { get; set; }
            public string WorkDetail { get; set; }
        }
        #endregion

        #region Holiday
        /// <summary>
        /// Three strings per holiday. HolidayDate is text, so date ordering or range checks need
        /// parsing first.
        /// </summary>
        public class LstHolidayDtl
        {
            public string EmpCd { get; set; }
            public string Holiday { get; set; }
            public string HolidayDate { get; set; }
        }

        /// <summary>
        /// Envelope for holidays; LstHolidayDtl is null until set.
        /// </summary>
        public class RootObject_LstHolidayDtl
        {
            public bool Flag { get; set; }
            public List<LstHolidayDtl> LstHolidayDtl { get; set; }
            public string Message { get; set; }
        }
        #endregion

        #region GPSTraking
        /// <summary>
        /// Latitude and Longitude are doubles, while LatLong is a separate string that nothing
        /// keeps in step with them. Double.ToString uses the current culture, so on a comma-decimal
        /// locale 12.5 is written as "12,5" unless CultureInfo.InvariantCulture is passed.
        /// </summary>
        public class LstGPSDtl
        {
            public string CompCd { get; set; }
            public string DeviceId { get; set; }
            public string EmpCd { get; set; }
            public string GPS_Track_DateTime { get; set; }
            public double Latitude { get; set; }
            public string LocCd { get; set; }
            public double Longitude { get; set; }
            public string PlaceName { get; set; }
            public string LatLong { get; set; }
        }

        /// <summary>
        /// Envelope whose list shares its element type's name, LstGPSDtl.
        /// </summary>
        public class RootObjectGPSTracker
        {
            public bool Flag { get; set; }
            public List<LstGPSDtl> LstGPSDtl { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Derives from EventArgs so it can serve as the argument of an
        /// EventHandler&lt;DateTimeEventArgs&gt;. DateTime holds default(DateTime) until set, and
        /// its Kind is whatever the assigned value carries.
        /// </summary>
        public class DateTimeEventArgs : EventArgs
        {
            public DateTime DateTime { get; set; }
        }

        /// <summary>
        /// The only constructor takes a date, so the type has no parameterless constructor. A
        /// generic new() constraint cannot be satisfied, and Activator.CreateInstance without
        /// arguments throws MissingMethodException. The nullable style properties start null, which
        /// lets a reader tell an absent value from a set one. Selectable is a plain bool and starts
        /// false.
        /// </summary>
        public class SpecialDate
        {
            public SpecialDate(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; set; }

            public Color? TextColor { get; set; }

            public Color? BackgroundColor { get; set; }

            public Color? BorderColor { get; set; }

            /// <summary>
            /// Nullable int, so only whole-number widths fit, and null stands for no width given.
            /// </summary>
            public int? BorderWidth { get; set; }

            public double? FontSize { get; set; }

            public bool Selectable { get; set; }
        }

        /// <summary>
        /// A narrower point record than LstGPSDtl, without CompCd, LocCd or LatLong.
        /// GPS_Track_DateTime is a string, so ordering points by time depends on its text format.
        /// </summary>
        public class GPSTrackingLocationClass
        {
            public string EmpCd { get; set; }
            public string GPS_Track_DateTime { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public string PlaceName { get; set; }
            public string DeviceId { get; set; }
        }

        /// <summary>
        /// Its list is also named LstGPSDtl, but it holds GPSTrackingLocationClass items, not
        /// LstGPSDtl items. Code must check which envelope it holds before reading the elements.
        /// </summary>
        public class RootObjectGPSTracking
        {
            public bool Flag { get; set; }
            public List<GPSTrackingLocationClass> LstGPSDtl { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Has the same fields as Post_checkiodata below except FileNameAtch. The two are separate
        /// types, so values move between them field by field. IsInside is a bool set by whoever
        /// fills the object; this class does no distance calculation.
        /// </summary>
        public class Post_checkiodataexcCYROFEN
        {
            public string Emp_Cd { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public string PlaceName { get; set; }
            public string DeviceId { get; set; }
            public string Type { get; set; }
            public string SiteId { get; set; }
            public bool IsInside { get; set; }
            public string Remarks { get; set; }
        }




        #endregion

        #region Notification
        /// <summary>
        /// Several fields are typed object: AppType, AttnDt, InOutTime and the loan, advance and
        /// travel fields. Each may hold a string, a boxed number or null. Equals on object compares
        /// by runtime type, so a boxed 5 and the string "5" are not equal.
        /// </summary>
        public class NotcDtl
        {
            public string AppNo { get; set; }
            public object AppType { get; set; }
            public object AttnDt { get; set; }
            public string EmpCd { get; set; }
            public string Emp_Nm { get; set; }
            public string Reason { get; set; }
            public string TypeName { get; set; }
            public string NoofDays { get; set; }
            public string PlaceNm { get; set; }
            /// <summary>
            /// True only when PlaceNm has at least one character, so null and "" hide and " "
            /// counts as present. The setter discards whatever is assigned.
            /// </summary>
            public bool IsVisiblePlaceNm
            {
                get
                {
                    if (string.IsNullOrEmpty(PlaceNm))
                    {
                        return false;
                    }
                    return true;
                }
                set { }
            }
            public string FromDt { get; set; }
            public string ToDt { get; set; }
            public string NoOfLeave { get; set; }
            public string TotalOTHrs { get; set; }
            public string NoOfCOff { get; set; }
            public object InOutTime { get; set; }
            public string LeaveCd { get; set; }
            public object LoanAppAmt { get; set; }
            public object LoanAppDate { get; set; }
            public object LoanAppId { get; set; }
            public object ReqAdAmt { get; set; }
            public object RequestDate { get; set; }
            public object TravelAppId { get; set; }
            /// <summary>
            /// BgColor and BgMainStackColor are two separate colors for the same row. CheckSelect
            /// below is a string rather than a bool, so a selected state has to be compared as
            /// text.
            /// </summary>
            public Color BgColor { get; set; }
            public Color BgMainStackColor { get; set; }
            public int TapId { get; set; }
            public string CheckSelect { get; set; }
        }

        /// <summary>
        /// NotificationCount is a string. Showing it as a number needs int.TryParse, which returns
        /// false for null, empty or non-numeric text.
        /// </summary>
        public class RootObjectNotification
        {
            public bool Flag
            {
                get; set;
            }
            public string Message
            {
                get; set;
            }
            public string NotificationCount { get; set; }
        }

        public class RootObject_NotificationDetail
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<NotcDtl> NotcDtl { get; set; }
        }

        /// <summary>
        /// AppCount is a string, so summing counts across AppMsgDtl items needs each one parsed.
        /// </summary>
        public class AppMsgDtl
        {
            public string AppCount { get; set; }
            public string AppType { get; set; }
            public string ApprovalMessage { get; set; }
            public string AppTypeTitle { get; set; }
        }

        public class RootObject_NotificationMain
        {
            public List<AppMsgDtl> AppMsgDtl { get; set; }
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Groups five typed lists, named after application kinds, in one object alongside the
        /// UserId, EmpCd, Application, Status and RoleType strings. Any list that is never set
        /// stays null, so a reader must handle null for each of the five.
        /// </summary>
        public class ApplicationPostData
        {
            public string UserId { get; set; }
            public string EmpCd { get; set; }
            public string Application { get; set; }
            public string Status { get; set; }
            public string RoleType { get; set; }
            public List<LCEGLst> LCEGLst { get; set; }
            public List<COFFLst> COFFLst { get; set; }
            public List<LeaveLst> LeaveLst { get; set; }
            public List<MissPunchLst> MissPunchLst { get; set; }
            public List<OnDutyLst> OnDutyLst { get; set; }
        }

        /// <summary>
        /// Mixes the application record (codes, dates, approval fields) with per-row UI state:
        /// Enable, the ChkBox and DDl flags, DDlSelecetedValue, TapId and two colors. None of these
        /// raise change notifications, so changing them on a row already shown does not update the
        /// view.
        /// </summary>
        public class LeaveLst
        {
            public bool Enable { get; set; }
            public int AppNo { get; set; }
            public string AprvDt { get; set; }
            public string AprvRemark { get; set; }
            public string AprvStatus { get; set; }
            public string Aprvby { get; set; }
            public bool ChkBoxChecked { get; set; }
            public bool ChkBoxEnable { get; set; }
            public int ChkEmp { get; set; }
            public string CompCd { get; set; }
            public bool DDlEnable { get; set; }
            public string DDlSelecetedValue { get; set; }
            public string EmpCd { get; set; }
            public string EmpNm { get; set; }
            public string FromDate { get; set; }
            public string IpAddress { get; set; }
            public string LastUpdate { get; set; }
            public string LeaveCd { get; set; }
            public string LocCd { get; set; }
            public double NoOfLeave { get; set; }
            /// <summary>
            /// Builds a label from NoOfLeave on each read. Above 1.0 the suffix is " Days",
            /// otherwise " Day": 2 gives "2 Days", 1.5 gives "1.5 Days", 1 gives "1 Day", and 0.5
            /// and 0 are also singular. ToString follows the current culture, so 1.5 may print as
            /// "1,5 Days". Assignments are discarded.
            /// </summary>
            public string NoOfLeaveBinding
            {
                get
                {
                    if (NoOfLeave > 1.0)
                    {
                        return NoOfLeave.ToString() + " Days";
                    }

                    return NoOfLeave.ToString() + " Day";
                }
                set { }
            }
            public string TypeName { get; set; }
            public string ToDate { get; set; }
            public string UserId { get; set; }
            public string PendingAt { get; set; }
            public string Reason { get; set; }
            public string CheckSelect { get; set; }
            public int TapId { get; set; }
            public Color BgMainStackColor { get; set; }
            public Color BgColor { get; set; }
            /// <summary>
            /// Two more identifiers kept as strings next to the int TapId. Nothing in the class
            /// links them to TapId or to each other.
            /// </summary>
            public string Approve_tapid { get; set; }
            public string Reject_tapid { get; set; }

        }

        /// <summary>
        /// Has the same row-state fields as LeaveLst, but uses underscore names such as Emp_Cd,
        /// User_Id and Last_Update where LeaveLst has EmpCd, UserId and LastUpdate. Code and
        /// bindings shared across the list types must use each type's own spelling.
        /// </summary>
        public class LCEGLst
        {
            public bool Enable { get; set; }
            public string AppDt { get; set; }
            public string AppFor { get; set; }
            public int AppNo { get; set; }
            public string AprvBy { get; set; }
            public string AprvDt { get; set; }
            public string AprvStatus { get; set; }
            public string AttnDt { get; set; }
            public int AutoID { get; set; }
            public string Branch_Cd { get; set; }
            public bool ChkBoxChecked { get; set; }
            public bool ChkBoxEnable { get; set; }
            public int ChkEmp { get; set; }
            public bool DDlEnable { get; set; }
            public string DDlSelecetedValue { get; set; }
            public string Emp_Cd { get; set; }
            public string Emp_Nm { get; set; }
            public string IP_Address { get; set; }
            public string Last_Update { get; set; }
            public string Loc_Cd { get; set; }
            public string Reason { get; set; }
            public string User_Id { get; set; }
            public string PendingAt { get; set; }
            public string CheckSelect { get; set; }
            public int TapId { get; set; }
            public Color BgMainStackColor { get; set; }
            public Color BgColor { get; set; }
        }

        /// <summary>
        /// NoOfDays is a double, so a half-day duty of 0.5 fits. Unlike LeaveLst, this type has no
        /// derived label for the count.
        /// </summary>
        public class OnDutyLst
        {
            public bool Enable { get; set; }
            public string AppDt { get; set; }
            public string AppEmpCd { get; set; }
            public string AppFromDt { get; set; }
            public int AppNo { get; set; }
            public string AppStatus { get; set; }
            public string AppTodt { get; set; }
            public string AprvDt { get; set; }
            public string AprvRemark { get; set; }
            public string Aprvby { get; set; }
            public string Branch_Cd { get; set; }
            public bool ChkBoxChecked { get; set; }
            public bool ChkBoxEnable { get; set; }
            public int ChkEmp { get; set; }
            public bool DDlEnable { get; set; }
            public string DDlSelecetedValue { get; set; }
            public string EmpNm { get; set; }
            public string Ip_Address { get; set; }
            public string Loc_Cd { get; set; }
            public double NoOfDays { get; set; }
            public string PlaceNm { get; set; }
            public string Reason { get; set; }
            public string User_Id { get; set; }
            public string LeaveCd { get; set; }
            public string PendingAt { get; set; }
            public string CheckSelect { get; set; }
            public int TapId { get; set; }
            public Color BgMainStackColor { get; set; }
            public Color BgColor { get; set; }
        }

        /// <summary>
        /// NoofCoff is a double while TakenCoff and ODAppNo are int, so a remaining count computed
        /// as NoofCoff minus TakenCoff is a double, for example 2.5 - 1 = 1.5.
        /// </summary>
        public class COFFLst
        {
            public bool Enable { get; set; }
            public string AppDt { get; set; }
            public string AppEmpCd { get; set; }
            public string AppFromDt { get; set; }
            public int AppNo { get; set; }
            public string AppRemarks { get; set; }
            public string AppStatus { get; set; }
            public string AprvDt { get; set; }
            public string AprvEmpCd { get; set; }
            public string Branch_Cd { get; set; }
            public bool ChkBoxChecked { get; set; }
            public bool ChkBoxEnable { get; set; }
            public int ChkEmp { get; set; }
            public string CreditDt { get; set; }
            public bool DDlEnable { get; set; }
            public string DDlSelecetedValue { get; set; }
            public string Emp_Nm { get; set; }
            public string ExpireDt { get; set; }
            public string Ip_Address { get; set; }
            public string Loc_Cd { get; set; }
            public double NoofCoff { get; set; }
            public int ODAppNo { get; set; }
            public string Reason { get; set; }
            public int TakenCoff { get; set; }
            public string TotlOTHrs { get; set; }
            public string User_Id { get; set; }
            public string PendingAt { get; set; }
            public string AppToDate { get; set; }
            public string CheckSelect { get; set; }
            public int TapId { get; set; }
            public Color BgMainStackColor { get; set; }
            public Color BgColor { get; set; }
        }

        /// <summary>
        /// IsCOFFCancelled and IsOTCancelled are int, not bool, so a test compares against a
        /// number. InOutTime is a string here, whereas NotcDtl types its InOutTime as object.
        /// </summary>
        public class MissPunchLst
        {
            public bool Enable { get; set; }
            public string AppDt { get; set; }
            public string AppFor { get; set; }
            public int AppNo { get; set; }
            public string AprvBy { get; set; }
            public string AprvDt { get; set; }
            public string AprvRemark { get; set; }
            public string AprvStatus { get; set; }
            public string AttnDt { get; set; }
            public bool ChkBoxChecked { get; set; }
            public bool ChkBoxEnable { get; set; }
            public int ChkEmp { get; set; }
            public string CompCd { get; set; }
            public bool DDlEnable { get; set; }
            public string DDlSelecetedValue { get; set; }
            public string Emp_Cd { get; set; }
            public string Emp_Nm { get; set; }
            public string IP_Address { get; set; }
            public string InOutTime { get; set; }
            public int IsCOFFCancelled { get; set; }
            public int IsOTCancelled { get; set; }
            public string Last_Update { get; set; }
            public string LocCd { get; set; }
            public string Reason { get; set; }
            public string SwapEndDate { get; set; }
            public string SwapFromDate { get; set; }
            public string User_Id { get; set; }
            public string PunchTime { get; set; }
            public string CheckSelect { get; set; }
            public int TapId { get; set; }
            public Color BgMainStackColor { get; set; }
            public Color BgColor { get; set; }
        }

        /// <summary>
        /// Holds the same five list kinds as ApplicationPostData with the same element classes, so
        /// a list read from here can be assigned there directly. That shares the list by reference;
        /// it does not copy it. Any of the five may be null.
        /// </summary>
        public class RootObject_ApprovalList
        {
            public List<COFFLst> COFFLst { get; set; }
            public bool Flag { get; set; }
            public List<LCEGLst> LCEGLst { get; set; }
            public List<LeaveLst> LeaveLst { get; set; }
            public string Message { get; set; }
            public List<MissPunchLst> MissPunchLst { get; set; }
            public List<OnDutyLst> OnDutyLst { get; set; }
        }

        /// <summary>
        /// Result envelope with only Flag and Message.
        /// </summary>
        public class ApproveApplicationResult
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }
        #endregion

        #region Travel 
        /// <summary>
        /// First of several Text and Value pairs in this section, covering country, state, city,
        /// travel type, purpose and currency. Each is its own type with the same two strings, so
        /// they are not interchangeable in typed lists.
        /// </summary>
        public class LstCountryData
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        public class RootObjectCountry
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstCountryData> lstListComboData { get; set; }
        }

        public class LstState
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        public class RootObjectState
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstState> lstListComboData { get; set; }
        }

        public class LstCity
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        public class RootObjectCity
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstCity> lstListComboData { get; set; }
        }

        public class LstTravelType
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Declared as IList rather than List, so it can hold any IList implementation, including
        /// an array. Calling Add on an array held through IList throws NotSupportedException.
        /// </summary>
        public class RootObjectCityTravelType
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public IList<LstTravelType> lstListComboData { get; set; }
        }

        public class LstTravelPurpose
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        public class RootObjectTravelPurpose
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstTravelPurpose> lstListComboData { get; set; }
        }

        public class LstCurrency
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Also declared as IList, so the same caution about Add applies when the list is backed by
        /// an array.
        /// </summary>
        public class RootObjectCurrency
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public IList<LstCurrency> lstListComboData { get; set; }
        }
        #endregion

        #region Travel Form

        /// <summary>
        /// Payload-free envelope, reporting the outcome through Flag and Message only.
        /// </summary>
        public class RootObjectTravelForm
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }


        /// <summary>
        /// Holds display names (City, Country, State, TravelType, TravelPurpose) and their ids
        /// (CityId, CountryID, StateId, TravelTypeId, TravelPurposeId) as separate strings. Nothing
        /// ties a name to its id, so changing one leaves the other as it was. The Id suffix is
        /// cased differently across fields.
        /// </summary>
        public class SbTravelApplication
        {
            public string ApplicationID { get; set; }
            public string BudgetAmount { get; set; }
            public string City { get; set; }
            public string Country { get; set; }
            public string State { get; set; }

            public string EmpCd { get; set; }
            public string EmpNm { get; set; }
            public string EmpGrade { get; set; }
            public string TravelFromDate { get; set; }
            public string TravelToDate { get; set; }
            public string TravelType { get; set; }
            public Color BgColor { get; set; }

            public string Address { get; set; }
            public string CityId { get; set; }
            public string CountryID { get; set; }
            public string CurrencyCode { get; set; }
            public string Remarks { get; set; }
            public string StateId { get; set; }
            public string TravelPurpose { get; set; }
            public string TravelPurposeId { get; set; }
            public string TravelTypeId { get; set; }
        }

        /// <summary>
        /// Envelope whose list shares its element type's name, SbTravelApplication.
        /// </summary>
        public class RootObjectTravelAppList
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<SbTravelApplication> SbTravelApplication { get; set; }
        }
        #endregion

        #region TravelFind

        /// <summary>
        /// Holds a travel application with its approval status and GrandTotal, both strings.
        /// EditImgVisibility and SummaryImgVisibility are independent bools that start false, and
        /// neither is derived from ApprovalStatus here.
        /// </summary>
        public class SbFindMode
        {
            public string Address { get; set; }
            public string ApplicationID { get; set; }
            public string ApprovalStatus { get; set; }
            public string BudgetAmount { get; set; }
            public string City { get; set; }
            public string CityId { get; set; }
            public string Country { get; set; }
            public string CountryID { get; set; }
            public string CurrencyCode { get; set; }
            public string EmpGrade { get; set; }
            public string Emp_Cd { get; set; }
            public string Emp_Nm { get; set; }
            public string GrandTotal { get; set; }
            public string Last_Update { get; set; }
            public string Remarks { get; set; }
            public string State { get; set; }
            public string StateId { get; set; }
            public string TravelAppDate { get; set; }
            public string TravelAppId { get; set; }

            /// <summary>
            /// TravelAppId and TravelExpenseApplicationID are separate strings with no link kept
            /// between them. Either can be null while the other is set.
            /// </summary>
            public string TravelExpenseApplicationID { get; set; }

            public string TravelFromDate { get; set; }
            public string TravelPurpose { get; set; }
            public string TravelPurposeId { get; set; }
            public string TravelToDate { get; set; }
            public string TravelTypeId { get; set; }
            public string TravelTypeNm { get; set; }

            public bool EditImgVisibility { get; set; }

            public bool SummaryImgVisibility { get; set; }
        }

        /// <summary>
        /// Uses ObservableCollection like the other paged lists, so appending a further page raises
        /// CollectionChanged. TotalCount is text that has to be parsed before it can be compared
        /// with the item count.
        /// </summary>
        public class RootObjectTravelFindAppList
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public System.Collections.ObjectModel.ObservableCollection<SbFindMode> SbFindMode { get; set; }
            public string TotalCount { get; set; }
        }

        /// <summary>
        /// Carries TravelExpenseApplicationID as its only payload, and it is null when unset. The
        /// expense post classes below each have a field of the same name that takes this value as a
        /// string.
        /// </summary>
        public class RootObjectExpenseId
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string TravelExpenseApplicationID { get; set; }
        }
        #endregion

        #region Travel Expense Mode


        public class TravelClass_A
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Uses IList like RootObjectCurrency, so any IList implementation fits, and Add on an
        /// array-backed one throws.
        /// </summary>
        public class RootobjectTravelClass_A
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public IList<TravelClass_A> lstListComboData { get; set; }
        }

        /// <summary>
        /// A Text and Value pair of strings, identical in shape to LstListTravelOtherType below yet
        /// a distinct type.
        /// </summary>
        public class LstListExpenseType
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        public class RootObjectExpenseType
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstListExpenseType> lstListComboData { get; set; }
        }

        public class LstListTravelOtherType
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        public class RootObjectTravelOtherType
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstListTravelOtherType> lstListComboData { get; set; }
        }

        /// <summary>
        /// Every amount (Amount, ApproveAmount, EligibleAmount, ClaimAmount) is a string, so totals
        /// need decimal.Parse or TryParse per item. Adding the strings "100" and "50.5"
        /// concatenates to "10050.5" instead of giving 150.5. Delete and Warning are strings as
        /// well.
        /// </summary>
        public class SbTravelExpenseList
        {
            public string Amount { get; set; }
            public string ApproveAmount { get; set; }
            public string AttachFileName { get; set; }
            public string AttachementLink { get; set; }
            public string Delete { get; set; }
            public string Details { get; set; }
            public string ExpenseDate { get; set; }
            public string TicketNo { get; set; }
            public string TravelClass { get; set; }
            public string TravelMode { get; set; }
            public string TravelModeExpenseID { get; set; }
            public string Warning { get; set; }
            public string Listtype { get; set; }
            public Color HeaderColor { get; set; }
            public bool Visibility { get; set; }
            public bool BtnVisibility { get; set; }
            /// <summary>
            /// Two separate bools rather than one value and its negation. Both start false, so an
            /// item that sets neither reads false for both.
            /// </summary>
            public bool NoImageVisibity { get; set; }
            public bool ImageVisibity { get; set; }
            public string EligibleAmount
            {
                get; set;
            }
            public string ClaimAmount
            {
                get; set;
            }
            /// <summary>
            /// AttachFileExt and PdfAttachMent are strings set independently of AttachFileName and
            /// AttachementLink; none of them is derived from another.
            /// </summary>
            public string AttachFileExt
            {
                get; set;
            }
            public string PdfAttachMent
            {
                get; set;
            }
        }

        /// <summary>
        /// GrandTotal is a string held beside the list, not computed from it. If items are added or
        /// removed, GrandTotal keeps its earlier value until it is set again.
        /// </summary>
        public class RootObjectTravelExpense
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string GrandTotal { get; set; }

            public List<SbTravelExpenseList> SbTravelExpenseList { get; set; }

        }


        /// <summary>
        /// Lodging version of the expense row, with a date range and city. Its link field is
        /// spelled AttachmentLink, while the other expense rows use AttachementLink, so a single
        /// binding path cannot serve all of them.
        /// </summary>
        public class SbTravelLoadgingExpenseList
        {
            public string ApproveAmount { get; set; }
            public string AttachmentLink { get; set; }
            public string AttachmentFileName { get; set; }
            public string CityID { get; set; }
            public string CityName { get; set; }
            public string Delete { get; set; }
            public string Details { get; set; }
            public string EligibleAmount { get; set; }
            public string ExpenseAmount { get; set; }
            public string ExpenseDate { get; set; }
            public string ExpenseFromDate { get; set; }
            public string ExpenseToDate { get; set; }
            public string TravelLoadgingExpenseID { get; set; }
            public string Warning { get; set; }
            public string Listtype { get; set; }
            public bool Visibility { get; set; }
            public Color HeaderColor { get; set; }
            public bool BtnVisibility { get; set; }
            public bool NoImageVisibity { get; set; }
            public bool ImageVisibity { get; set; }
            public string ClaimAmount
            {
                get; set;
            }
            public string AttachmentFileExt
            {
                get; set;
            }
            public string PdfAttachMent
            {
                get; set;
            }
        }

        public class RootObjectTravelLoadging
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string GrandTotal { get; set; }
            public List<SbTravelLoadgingExpenseList> SbTravelLoadgingExpenseList { get; set; }
        }

        /// <summary>
        /// withBill is a string, so a with-or-without-bill choice is compared as text. The
        /// attachment fields use the AttachementFileName spelling.
        /// </summary>
        public class SbTravelMealExpenseList
        {
            public string ApproveAmount { get; set; }
            public string AttachementFileName { get; set; }
            public string AttachementLink { get; set; }
            public string CityID { get; set; }
            public string CityName { get; set; }
            public string EligibleAmount { get; set; }
            public string ExpenseAmount { get; set; }
            public string ExpenseDate { get; set; }
            public string ExpenseType { get; set; }
            public string TravelMealExpenseID { get; set; }
            public string Warning { get; set; }
            public string Details { get; set; }
            public string withBill { get; set; }
            public string Listtype { get; set; }
            public bool Visibility { get; set; }
            public Color HeaderColor { get; set; }
            public bool BtnVisibility { get; set; }
            public bool NoImageVisibity { get; set; }
            public bool ImageVisibity { get; set; }
            public string ClaimAmount
            {
                get; set;
            }
            public string AttachementFileExt
            {
                get; set;
            }
            public string PdfAttachMent
            {
                get; set;
            }
        }

        public class RootObjectTravelMeal
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string GrandTotal { get; set; }
            public List<SbTravelMealExpenseList> SbTravelMealExpenseList { get; set; }
        }

        /// <summary>
        /// Uses ApprovedAmount where the lodging and meal rows use ApproveAmount. Distance is a
        /// string, and nothing here derives ExpenseAmount from Distance.
        /// </summary>
        public class SbTravelOtherExpenseList
        {
            public string ApprovedAmount { get; set; }
            public string AttachementFileName { get; set; }
            public string AttachementLink { get; set; }
            public string Details { get; set; }
            public string Distance { get; set; }
            public string EligibleAmount { get; set; }
            public string ExpenseAmount { get; set; }
            public string ExpenseDate { get; set; }
            public string VehicleTypeID { get; set; }
            public string TravelOtherlExpenseID { get; set; }
            public string Warning { get; set; }
            public string Listtype { get; set; }
            public bool Visibility { get; set; }
            public Color HeaderColor { get; set; }
            public bool BtnVisibility { get; set; }
            public string ClaimAmount
            {
                get; set;
            }
            public bool NoImageVisibity { get; set; }
            public bool ImageVisibity { get; set; }
            public string AttachementFileExt
            {
                get; set;
            }
            public string PdfAttachMent
            {
                get; set;
            }
        }

        /// <summary>
        /// Its list holds SbTravelOtherExpenseList items, and GrandTotal is again a separate
        /// string.
        /// </summary>
        public class RootObjectPersonalConvayance
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string GrandTotal { get; set; }
            public List<SbTravelOtherExpenseList> SbTravelOtherExpenseList { get; set; }
        }

        /// <summary>
        /// Tour expense row keyed by TourOtherlExpenseID and OtherTypeID, both strings, using the
        /// ApprovedAmount spelling.
        /// </summary>
        public class SbTravelTourExpenseLst
        {
            public string ApprovedAmount { get; set; }
            public string AttachementFileName { get; set; }
            public string AttachementLink { get; set; }
            public string Details { get; set; }
            public string ExpenseAmount { get; set; }
            public string ExpenseDate { get; set; }
            public string OtherTypeID { get; set; }
            public string Listtype { get; set; }
            public bool Visibility { get; set; }
            public string TourOtherlExpenseID { get; set; }
            public Color HeaderColor { get; set; }
            public string EligibleAmount { get; set; }
            public string ClaimAmount
            {
                get; set;
            }
            public bool BtnVisibility { get; set; }
            public bool NoImageVisibity { get; set; }
            public bool ImageVisibity { get; set; }
            public string AttachementFileExt
            {
                get; set;
            }
            public string PdfAttachMent
            {
                get; set;
            }
        }

        /// <summary>
        /// Its list property is named SbTravelTourExpenseLst, the same as its element type.
        /// </summary>
        public class RootObjectTravelOther
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string GrandTotal { get; set; }
            public List<SbTravelTourExpenseLst> SbTravelTourExpenseLst { get; set; }
        }

        /// <summary>
        /// Envelope with only Flag and Message.
        /// </summary>
        public class RootObjectDeleteMsg
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// A Text and Value pair of strings; RootObjectTravelCity below holds LstListComboData
        /// items rather than this type.
        /// </summary>
        public class ListTravelCity
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// The list element type is LstListComboData, the same item type as the leave type list.
        /// </summary>
        public class RootObjectTravelCity
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstListComboData> lstListComboData { get; set; }
        }

        /// <summary>
        /// All five fields are strings, including AppNo, so application numbers compare as text.
        /// </summary>
        public class LstListAppData
        {
            public string AppNo { get; set; }
            public string CityName { get; set; }
            public string FromDate { get; set; }
            public string ToDate { get; set; }
            public string TravelType { get; set; }
        }

        public class RootObject_LstListAppData
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstListAppData> lstListAppData { get; set; }
        }

        /// <summary>
        /// AttachementLink is the payload and stays null until set.
        /// </summary>
        public class RootObject_ExpenseStatementpdf
        {
            public string AttachementLink { get; set; }
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Four strings per expense line. Each must be parsed before any arithmetic is done on it.
        /// </summary>
        public class ExpenseLst
        {
            public string ApproveAmount { get; set; }
            public string EligibleAmount { get; set; }
            public string ExpenseAmount { get; set; }
            public string ExpenseDate { get; set; }
        }

        /// <summary>
        /// The three totals are strings stored next to the ExpenseLst rows, not computed from them.
        /// If the rows change, the totals do not follow.
        /// </summary>
        public class ExpenseSummaryLst
        {
            public List<ExpenseLst> ExpenseLst
            {
                get;set;
            }
            public string Title { get; set; }
            public string TotalApproveAmount { get; set; }
            public string TotalEligibleAmount { get; set; }
            public string TotalExpenseAmount { get; set; }
            /// <summary>
            /// Starts false, so a summary group reads as not showing detail until it is set.
            /// </summary>
            public bool DetailVisibility { get; set; }
        }

        /// <summary>
        /// Summary envelope with a grand total and the application's number and dates, all stored
        /// as strings.
        /// </summary>
        public class RootExpenseSummary
        {
            public List<ExpenseSummaryLst> ExpenseSummaryLst { get; set; }
            public bool Flag { get; set; }
            public string GrandTotal { get; set; }
            public string Message { get; set; }
            public string AppNo { get; set; }
            public string FromDate { get; set; }
            public string ToDate { get; set; }
        }
        #endregion

        #region TravelPostClass
        /// <summary>
        /// Every field is a string, dates included, so no date format is enforced here. CountryId
        /// and CityId are cased differently from SbTravelApplication's CountryID, so copying
        /// between the two types maps each name by hand.
        /// </summary>
        public class TravelPostClass
        {
            public string TravelAppDate { get; set; }
            public string EmpCd { get; set; }
            public string TravelTypeId { get; set; }
            public string TravelPurposeId { get; set; }
            public string FromDate { get; set; }
            public string ToDate { get; set; }
            public string CountryId { get; set; }
            public string StateId { get; set; }
            public string CityId { get; set; }
            public string Address { get; set; }
            public string IsAutoApproved { get; set; }
            public string CurrencyCode { get; set; }
            public string Remarks { get; set; }
            public string TravelAppID { get; set; }
            public string AppStatus { get; set; }
        }
        #endregion

        #region ExpenseID
        /// <summary>
        /// Carries only two keys, the employee code and the travel application id.
        /// </summary>
        public class ExpenseId
        {
            public string EmpCd { get; set; }
            public string TravelApplicationID { get; set; }
        }

        /// <summary>
        /// Each expense post class from here to PersonalConveyance starts with OperationFlag and a
        /// P-prefixed expense id, then both application ids, and ends with attachment fields.
        /// HasAttachmentFile is a string, not a bool. AttachmentFileBytes holds file content as a
        /// string rather than a byte array, so binary content has to be text-encoded before it is
        /// set.
        /// </summary>
        public class PostTravelMode
        {
            public string OperationFlag { get; set; }
            public string PTravelModeExpenseID { get; set; }
            public string TravelApplicationID { get; set; }
            public string TravelExpenseApplicationID { get; set; }
            public string ExpenseDate { get; set; }
            public string Emp_Grade { get; set; }
            public string AppDt { get; set; }
            public string AppFromDate { get; set; }
            public string AppToDate { get; set; }
            public string TravelTypeId { get; set; }
            public string TravelClassID { get; set; }
            public string TicketAmount { get; set; }
            public string Remarks { get; set; }
            public string AttachFileName { get; set; }
            public string AttachmentFileBytes { get; set; }
            public string HasAttachmentFile { get; set; }
            public string AttachFileExt { get; set; }
        }

        /// <summary>
        /// LodgingDays, LodgingAmount and both lodging dates are strings. Nothing here checks that
        /// LodgingDays matches the From and To range, so any combination is accepted.
        /// </summary>
        public class TravelLodging
        {
            public string OperationFlag { get; set; }
            public string PTravelLoadgingExpenseID { get; set; }
            public string TravelApplicationID { get; set; }
            public string TravelExpenseApplicationID { get; set; }
            public string ExpenseDate { get; set; }
            public string Emp_Grade { get; set; }
            public string AppDt { get; set; }
            public string AppFromDate { get; set; }
            public string AppToDate { get; set; }
            public string LodgingExpenseFromDate { get; set; }
            public string LodgingExpenseToDate { get; set; }
            public string LodgingDays { get; set; }
            public string AttachFileExt { get; set; }
            public string LodgingCityID { get; set; }
            public string LodgingAmount { get; set; }
            public string LodgingDetails { get; set; }
            public string AttachFileName { get; set; }
            public string AttachmentFileBytes { get; set; }
            public string HasAttachmentFile { get; set; }
        }

        /// <summary>
        /// Uses AppFromDt where the other expense posts use AppFromDate. The two drp fields carry
        /// chosen values as strings.
        /// </summary>
        public class TravelMeals
        {
            public string OperationFlag { get; set; }
            public string PTravelMealExpenseID { get; set; }
            public string TravelApplicationID { get; set; }
            public string TravelExpenseApplicationID { get; set; }
            public string ExpenseDate { get; set; }
            public string Emp_Grade { get; set; }
            public string AppDt { get; set; }
            public string AppFromDt { get; set; }
            public string AppToDate { get; set; }
            public string MealCityID { get; set; }
            public string drpMealsWithBill { get; set; }
            public string drpMealsExpenseType { get; set; }
            public string MealsAmount { get; set; }
            public string MealDetails { get; set; }
            public string AttachFileName { get; set; }
            public string AttachFileExt { get; set; }
            public string AttachmentFileBytes { get; set; }
            public string HasAttachmentFile { get; set; }
        }

        /// <summary>
        /// Unlike the others, it has no Emp_Grade, AppDt or date-range fields, only the expense
        /// date.
        /// </summary>
        public class TravelOther
        {
            public string OperationFlag { get; set; }
            public string PTourOtherExpenseID { get; set; }
            public string TravelApplicationID { get; set; }
            public string TravelExpenseApplicationID { get; set; }
            public string ExpenseDate { get; set; }
            public string TourOtherId { get; set; }
            public string TourOtherExpenseAmount { get; set; }
            public string TourOtherDetails { get; set; }
            public string AttachFileName { get; set; }
            public string AttachFileExt { get; set; }
            public string AttachmentFileBytes { get; set; }
            public string HasAttachmentFile { get; set; }
        }

        /// <summary>
        /// VehicleDistance and OwnVehicleExpense are independent strings; the class does not
        /// compute an expense from the distance.
        /// </summary>
        public class PersonalConveyance
        {
            public string OperationFlag { get; set; }
            public string PTravelPersonalExpenseID { get; set; }
            public string TravelApplicationID { get; set; }
            public string TravelExpenseApplicationID { get; set; }
            public string ExpenseDate { get; set; }
            public string Emp_Grade { get; set; }
            public string drpVehicleType { get; set; }
            public string VehicleDistance { get; set; }
            public string OwnVehicleExpense { get; set; }
            public string PersonalConveyanceDetails { get; set; }
            public string AttachFileName { get; set; }
            public string AttachFileExt { get; set; }
            public string AttachmentFileBytes { get; set; }
            public string HasAttachmentFile { get; set; }
        }
        #endregion

        #region CheckIOProcess_Class

        /// <summary>
        /// Latitude, Longitude and Radius are strings here, while the check-in records use doubles.
        /// double.Parse without a culture reads "12.5" as 125 on a locale where "." is the group
        /// separator, so parsing with CultureInfo.InvariantCulture keeps the value the same on
        /// every device. VcnType is typed object.
        /// </summary>
        public class LstSiteInfoDtl
        {
            public string Latitude { get; set; }
            public string Line { get; set; }
            public string Location { get; set; }
            public string Longitude { get; set; }
            public string Radius { get; set; }
            public string Number { get; set; }
            public string SiteDetail { get; set; }
            public string SiteId { get; set; }
            public string SiteShortNm { get; set; }
            public object VcnType { get; set; }

            /// <summary>
            /// TextColor, Visibility and ConfigValue are stored beside the site fields and are not
            /// derived from them.
            /// </summary>
            public Color TextColor { get; set; }
            public bool Visibility { get; set; }
            public string ConfigValue { get; set; }
        }

        /// <summary>
        /// Envelope whose list shares its element type's name, LstSiteInfoDtl.
        /// </summary>
        public class RootObjectLstSiteInfoDtl
        {
            public bool Flag { get; set; }
            public List<LstSiteInfoDtl> LstSiteInfoDtl { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// SiteId is an int here but a string in LstSiteInfoDtl and Post_checkiodata, so moving it
        /// across needs a conversion, and an unset value reads 0. Latitude and Longitude are
        /// doubles.
        /// </summary>
        public class LstODCheckIODtl
        {
            public string Branch_Cd { get; set; }
            public string DeviceId { get; set; }
            public string Emp_Cd { get; set; }
            public double Latitude { get; set; }
            public string Loc_Cd { get; set; }
            public double Longitude { get; set; }
            public string PlaceName { get; set; }
            public string Track_DateTime { get; set; }
            public string Type { get; set; }

            public bool Visibility { get; set; }
            public int SiteId { get; set; }
            public string SiteDetail { get; set; }
            public string Remarks { get; set; }
            /// <summary>
            /// RemarkVisible and PlaceNameVisible are stored bools, unlike the computed IsVisible
            /// getters elsewhere, so they do not follow Remarks or PlaceName unless set.
            /// </summary>
            public bool RemarkVisible { get; set; }
            public bool PlaceNameVisible { get; set; }
            public string FileName { get; set; }
            public string AttachementLink { get; set; }
        }


        /// <summary>
        /// Envelope with a string TotalCount for paging alongside the list.
        /// </summary>
        public class RootObjectLstODCheckIODtl
        {
            public bool Flag { get; set; }
            public List<LstODCheckIODtl> LstODCheckIODtl { get; set; }
            public string Message { get; set; }
            public string TotalCount { get; set; }
        }

        /// <summary>
        /// Same field set as Post_checkiodataexcCYROFEN plus FileNameAtch. Latitude and Longitude
        /// are doubles here, while LstSiteInfoDtl holds them as strings.
        /// </summary>
        public class Post_checkiodata
        {
            public string Emp_Cd { get; set; }

            public double Latitude { get; set; }

            public double Longitude { get; set; }

            public string PlaceName { get; set; }

            public string DeviceId { get; set; }

            public string Type { get; set; }

            public string SiteId { get; set; }

            public bool IsInside { get; set; }

            public string Remarks { get; set; }


            public string FileNameAtch { get; set; }
        }

        /// <summary>
        /// PostedDateTime comes back as a string, so any use as a time needs parsing.
        /// </summary>
        public class Postcheckioresponse
        {
            public bool Flag { get; set; }

            public string Message { get; set; }

            public string PostedDateTime { get; set; }
        }

        public class RootObjectPostAutoAttndDtlObvivia
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// AttnedTime is a string, so its time format is whatever the filler writes.
        /// </summary>
        public class PostAutoAttndDtlObvivia
        {
            public string EmpCd { get; set; }
            public string AttnedTime { get; set; }
        }
        #endregion

        #region CheckinCheckOut_Class
        /// <summary>
        /// Implements INotifyPropertyChanged for three properties only: PositionImage, StatusColor
        /// and SelectedColor raise PropertyChanged when their value actually changes, so a bound
        /// view updates when they are reassigned. The rest are auto-properties and raise nothing,
        /// so changing, say, Remarks on a shown item does not refresh the view.
        /// </summary>
        public class LstCheckInCheckInner : INotifyPropertyChanged
        {
            public string CheckID { get; set; }
            public string Latitude { get; set; }
            public string Longitude { get; set; }
            public string PlaceName { get; set; }
            public string Remarks { get; set; }
            public string SiteDetails { get; set; }
            public string SiteID { get; set; }
            public string SiteShortNm { get; set; }
            public string Track_DateTime { get; set; }
            public string Type { get; set; }

            /// <summary>
            /// Backing field for PositionImage. Writing the field directly instead of the property
            /// skips the notification.
            /// </summary>
            private string _PositionImage;
            public string AttachementLink { get; set; }


            public string PositionImage
            {
                get
                {
                    return _PositionImage;
                }
                set
                {
                    // Comparing first means assigning the same value again raises nothing. String
                    // != compares content, so an equal string from another instance also raises
                    // nothing.
                    if (_PositionImage != value)
                    {
                        _PositionImage = value;
                        // The name passed must match the property name exactly. Any other text
                        // raises the event for a name that no binding on PositionImage listens to.
                        OnPropertyChanged("PositionImage");
                    }
                }
            }

            private Color _StatusColor;
            public Color StatusColor
            {
                get
                {
                    return _StatusColor;
                }
                set
                {
                    // Color equality compares the color's values, so assigning an identical color
                    // raises no event.
                    if (_StatusColor != value)
                    {
                        _StatusColor = value;
                        OnPropertyChanged("StatusColor");
                    }
                }
            }

            public bool SiteNameVisible { get; set; }
            public bool PlaceNameVisible { get; set; }
            public bool RemarkVisible { get; set; }
            private Color _SelectedColor;
            public Color SelectedColor
            {
                get
                {
                    return _SelectedColor;
                }
                set
                {
                    if (_SelectedColor != value)
                    {
                        _SelectedColor = value;
                        OnPropertyChanged("SelectedColor");
                    }
                }
            }


            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The null-conditional call does nothing when no handler is attached, so setting these
            /// properties before anything binds does not throw. It is virtual, so a subclass can
            /// override it.
            /// </summary>
            protected virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Holds a day's header (EmpCd, Emp_Nm, TrackDate) with its entries in
        /// lstCheckInCheckInner. It also repeats single-entry fields such as Latitude, Type and
        /// Remarks at the outer level. Only PositionImage notifies on change.
        /// </summary>
        public class LstCheckInCheckOuter : INotifyPropertyChanged
        {
            public string EmpCd { get; set; }
            public string Emp_Nm { get; set; }
            public string TrackDate { get; set; }
            /// <summary>
            /// A plain List, not an ObservableCollection, so inner entries added after the outer
            /// item is shown raise no collection change.
            /// </summary>
            public List<LstCheckInCheckInner> lstCheckInCheckInner { get; set; }

            public string Latitude { get; set; }
            public string Longitude { get; set; }
            public string PlaceName { get; set; }
            public string SiteDetails { get; set; }
            public string SiteID { get; set; }
            public string Track_DateTime { get; set; }
            public string Type { get; set; }
            public string Remarks { get; set; }
            public string AttachementLink { get; set; }
            public bool SiteNameVisible { get; set; }
            public bool PlaceNameVisible { get; set; }
            public bool RemarkVisible { get; set; }
            public string Track_DateTime_Label { get; set; }

            /// <summary>
            /// Backing field for PositionImage. Write through the property so that the notification
            /// fires.
            /// </summary>
            private string _PositionImage;

            public string PositionImage
            {
                get
                {
                    return _PositionImage;
                }
                set
                {
                    if (_PositionImage != value)
                    {
                        _PositionImage = value;
                        OnPropertyChanged("PositionImage");
                    }
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void OnPropertyChanged(string propertyName)
            {
                // Raises PropertyChanged for the given name when at least one handler is attached,
                // and does nothing otherwise.
                PropertyChanged?.Invoke(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Envelope for check-in days with a string TotalCount; the list stays null until set.
        /// </summary>
        public class RootObjectLstCheckInCheckOuter
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string TotalCount { get; set; }
            public List<LstCheckInCheckOuter> lstCheckInCheckOuter { get; set; }
        }
        #endregion

        #region ApplicationFromClass
        /// <summary>
        /// NoofCOff and TotalOTHrs are strings, so any numeric value must be formatted before it is
        /// set.
        /// </summary>
        public class COffApplicationFormClass
        {
            public string AppDt { get; set; }
            public string EmpCd { get; set; }
            public string FromDt { get; set; }
            public string NoofCOff { get; set; }
            public string Reason { get; set; }
            public string TotalOTHrs { get; set; }
        }

        /// <summary>
        /// NoOfLeave is a string here while LeaveLst holds a double. Formatting 0.5 with the
        /// current culture can produce "0,5", so the text depends on the device locale unless a
        /// culture is given.
        /// </summary>
        public class LeaveApplicationFormClass
        {
            public string EmpCd { get; set; }
            public string LeaveCd { get; set; }
            public string AppDt { get; set; }
            public string FromDt { get; set; }
            public string ToDt { get; set; }
            public string FromSession { get; set; }
            public string ToSession { get; set; }
            public string NoOfLeave { get; set; }
            public string Reason { get; set; }
            public string ContactDtl { get; set; }
        }

        /// <summary>
        /// The reason field is named ReasonTxt here, not Reason as in the other application forms,
        /// so mapping code must use that name.
        /// </summary>
        public class ODApplicationFormClass
        {
            public string AppDt { get; set; }
            public string EmpCd { get; set; }
            public string AppFromDt { get; set; }
            public string AppToDt { get; set; }
            public string PlaceNm { get; set; }
            public string NoOfDays { get; set; }
            public string ReasonTxt { get; set; }
            public string FromSession { get; set; }
            public string ToSession { get; set; }
        }

        /// <summary>
        /// All six fields are strings, including AttnDt and InOutTime. No date or time format is
        /// checked.
        /// </summary>
        public class MissPunchApplicationFormClass
        {
            public string AppDt { get; set; }
            public string EmpCd { get; set; }
            public string AttnDt { get; set; }
            public string AppFor { get; set; }
            public string InOutTime { get; set; }
            public string Reason { get; set; }
        }
        #endregion

        #region Class DataService
        /// <summary>
        /// TargetType holds a System.Type, not a page instance, so an entry can name what to open
        /// without creating it. IsSelected is a double, not a bool. Icon is a Xamarin.Forms
        /// ImageSource.
        /// </summary>
        public class MenuItem
        {
            public ImageSource Icon { get; set; }

            public string Title { get; set; }

            public string Tap { get; set; }

            public double IsSelected { get; set; }

            public Type TargetType { get; set; }

            public int TitleFontSize { get; set; }
        }

        /// <summary>
        /// Pairs a title with a System.Type in the same way as MenuItem, without icon or selection
        /// fields.
        /// </summary>
        public class BindTitleType
        {
            public string Title { get; set; }
            public Type TargetType { get; set; }
        }

        /// <summary>
        /// Holds exactly three image name and title pairs as fixed properties, so a fourth pair has
        /// no place.
        /// </summary>
        public class ApplicationData
        {
            public string FirstImageName { get; set; }
            public string SecondImageName { get; set; }
            public string ThirdImageName { get; set; }
            public string FirstTitle { get; set; }
            public string SecondTitle { get; set; }
            public string ThirdTitle { get; set; }
        }

        /// <summary>
        /// PageURL is typed Type, so it holds a type object rather than any text address.
        /// </summary>
        public class ApplicationList
        {
            public int ID { get; set; }
            public string Title { get; set; }
            public Type PageURL { get; set; }
        }
        #endregion

        #region Profile

        /// <summary>
        /// Three strings sent together; nothing here compares NewPassword with OldPassword or
        /// checks its length.
        /// </summary>
        public class ChangePasswordReq
        {
            public string Emp_Cd { get; set; }

            public string OldPassword { get; set; }

            public string NewPassword { get; set; }
        }

        /// <summary>
        /// Same three fields as Userlogin_Updatedevice and ForgotPasswordCheck, declared as
        /// separate types.
        /// </summary>
        public class UserLogin_check_Up
        {
            public string Emp_Cd { get; set; }
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        public class Userlogin_Updatedevice
        {
            public string Message { get; set; }
            public bool Flag { get; set; }
            public string Emp_Cd { get; set; }
        }

        public class ForgotPasswordCheck
        {
            public string Emp_Cd { get; set; }
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Photo is a List of int, so each element is an int rather than a byte. Attachment is a
        /// separate string.
        /// </summary>
        public class UpdateProfile
        {
            public string EmpCd { get; set; }
            public string Attachment { get; set; }
            public List<int> Photo { get; set; }
        }

        /// <summary>
        /// Returns Photo as a List of int, the same element type as UpdateProfile and Profile.
        /// </summary>
        public class RootObjectUpdateProfile
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<int> Photo { get; set; }
        }

        /// <summary>
        /// Leave balances (COFFBalance, CLBalance, SLBalance, PLBalance) are strings. DeviceId and
        /// NewDeviceId are separate strings with nothing comparing them here. IsUserLogin starts
        /// false.
        /// </summary>
        public class Profile
        {
            public string COFFBalance { get; set; }
            public string CLBalance { get; set; }
            public string SLBalance { get; set; }
            public string PLBalance { get; set; }
            public string Designation { get; set; }
            public string EmpCode { get; set; }
            public string EmpName { get; set; }
            public string Grade { get; set; }
            public string HOD { get; set; }
            public List<int> Photo { get; set; }
            public string ReportingTo { get; set; }
            public string Unit { get; set; }
            public string BranchCd { get; set; }
            public string LocCd { get; set; }
            public string Join_Dt { get; set; }
            public string RoleID { get; set; }
            public string StateCd { get; set; }
            public string StateName { get; set; }
            public string CountryCd { get; set; }
            public string CountryName { get; set; }
            public string DeviceId { get; set; }
            public string NewDeviceId { get; set; }
            public string LeaveBalance { get; set; }
            public string LeaveType { get; set; }
            public string DeviceTokenURL { get; set; }
            public bool IsUserLogin { get; set; }
        }

        /// <summary>
        /// PrInfoList is a List, so one profile is read as PrInfoList[0]. That throws
        /// ArgumentOutOfRangeException on an empty list and NullReferenceException when the list is
        /// null. AppVersion is a string.
        /// </summary>
        public class Profile_RootObject
        {
            public string AppVersion { get; set; }
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<Profile> PrInfoList { get; set; }
        }

        /// <summary>
        /// ReceivedFlag and AssetQty are strings, so a received test or a quantity total needs a
        /// comparison or a parse.
        /// </summary>
        public class SbCompanyAsset
        {
            public string Asset { get; set; }
            public string AssetCode { get; set; }
            public string AssetQty { get; set; }
            public string IssueDate { get; set; }
            public string IssuedBy { get; set; }
            public string ReceivedFlag { get; set; }
            public string Remarks { get; set; }
        }

        /// <summary>
        /// Declared as IList, and its property name is plural while the element type name is
        /// singular.
        /// </summary>
        public class RootobjectAssets
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public IList<SbCompanyAsset> SbCompanyAssets { get; set; }
        }

        /// <summary>
        /// Height is a string here, so a layout needing a number must parse it. Visibility is a
        /// stored bool that starts false.
        /// </summary>
        public class PersonalTabData
        {
            public string Title { get; set; }
            public string Value { get; set; }
            public string Height { get; set; }
            public bool Visibility { get; set; }
        }

        public class LeaveTabData
        {
            public string Title { get; set; }
            public string Value { get; set; }
        }
        #endregion

        #region Team Members
        public class TmInfoList
        {
            public string Birth_Dt { get; set; }
            public string Contactno { get; set; }
            public string Department { get; set; }
            public string Designation { get; set; }
            public string EmpCode { get; set; }
            public string EmpName { get; set; }
            public string ExtNo { get; set; }
            /// <summary>
            /// True only when ExtNo has at least one character, so null and "" give false.
            /// Assignments are discarded.
            /// </summary>
            public bool ExtNoIsVisible
            {
                get
                {
                    if (string.IsNullOrEmpty(ExtNo))
                    {
                        return false;
                    }
                    return true;
                }
                set { }
            }
            public string HOD { get; set; }
            public string Join_Dt { get; set; }
            public string ReportingTo { get; set; }
            public string WorkLocation { get; set; }
        }

        /// <summary>
        /// Envelope whose list shares its element type's name, TmInfoList.
        /// </summary>
        public class RootObjectMembers
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<TmInfoList> TmInfoList { get; set; }
        }
        #endregion

        #region Missing Punch
        /// <summary>
        /// Status and bg_Status are separate strings. BgColour and StatusColour use the Colour
        /// spelling, unlike BgColor elsewhere, so shared templates need the exact name.
        /// </summary>
        public class Missing_Punch
        {
            public string AppDate { get; set; }
            public string AppNo { get; set; }
            public string ApplicationFor { get; set; }
            public string AttnDate { get; set; }
            public string PunchTime { get; set; }
            public string Status { get; set; }
            public string bg_Status { get; set; }
            public Color BgColour { get; set; }
            public Color StatusColour { get; set; }
        }

        /// <summary>
        /// ObservableCollection lets a page of results grow in place while it is bound. TotalCount
        /// must be parsed before comparing it with Count.
        /// </summary>
        public class Missing_Punch_RootObject
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public System.Collections.ObjectModel.ObservableCollection<Missing_Punch> lstMissPunchApplicationDtl { get; set; }
            public string TotalCount { get; set; }
        }

        public class MissPunchFormRootObject
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }
        #endregion

        #region Early Or Late
        /// <summary>
        /// Same colour fields as Missing_Punch but without PunchTime or bg_Status.
        /// </summary>
        public class EarlyOrLateApplicationDtl
        {
            public string AppDate { get; set; }
            public string AppNo { get; set; }
            public string ApplicationFor { get; set; }
            public string AttnDate { get; set; }
            public string Status { get; set; }

            public Color BgColour { get; set; }
            public Color StatusColour { get; set; }
        }

        public class RootObjectEarlyOrLate
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public System.Collections.ObjectModel.ObservableCollection<EarlyOrLateApplicationDtl> lstEarlyOrLateApplicationDtl { get; set; }
            public string TotalCount { get; set; }
        }

        /// <summary>
        /// shift_Cd starts lower-case while Shift_Nm does not. Binding paths and reflection lookups
        /// must use the exact casing.
        /// </summary>
        public class LstAttendanceDataDtl
        {
            public string AppFor { get; set; }
            public string Early_Dept { get; set; }
            public string EmpCd { get; set; }
            public string InTime { get; set; }
            public string Late_Arr { get; set; }
            public string MoveDt { get; set; }
            public string Out_Time { get; set; }
            public string Reason { get; set; }
            public string Shift_Nm { get; set; }
            public string shift_Cd { get; set; }
        }

        public class LateEarlyRootObject
        {
            public bool Flag { get; set; }
            public List<LstAttendanceDataDtl> LstAttendanceDataDtl { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Visibility is a string here, unlike the bool Visibility fields elsewhere, so it is
        /// compared as text.
        /// </summary>
        public class LateEarlyPost
        {
            public string AppFor { get; set; }
            public string EmpCd { get; set; }
            public string AppDt { get; set; }
            public string MoveDt { get; set; }
            public string Reason { get; set; }
            public string Visibility { get; set; }
        }
        #endregion

        #region Leave Application
        /// <summary>
        /// DateLabel and MonthLabel are stored strings, not derived from AppDate or FromDate, so
        /// they stay as set even if the dates change.
        /// </summary>
        public class LeaveApplication
        {
            public string AppNo { get; set; }
            public string AppDate { get; set; }
            public string FromDate { get; set; }
            public string ToDate { get; set; }
            public string Leave { get; set; }
            public string Status { get; set; }
            public string TypeName { get; set; }
            public string Reason { get; set; }
            public string DateLabel { get; set; }
            public string MonthLabel { get; set; }
            public Color BgColour { get; set; }
            public Color StatusColour { get; set; }
        }

        /// <summary>
        /// ObservableCollection of leave rows, with a string TotalCount for paging.
        /// </summary>
        public class LeaveApplication_RootObject
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public System.Collections.ObjectModel.ObservableCollection<LeaveApplication> LstLvAppDtl { get; set; }
            public string TotalCount { get; set; }
        }
        #endregion

        #region On Duty Application
        /// <summary>
        /// NoOfDays is a string here but a double in OnDutyLst, so moving a value between them
        /// needs a parse or a format.
        /// </summary>
        public class OnDutyApplication
        {
            public string AppFromDt { get; set; }
            public string AppNo { get; set; }
            public string AppStatus { get; set; }
            public string AppToDt { get; set; }
            public string NoOfDays { get; set; }
            public Color BgColour { get; set; }
            public Color StatusColour { get; set; }
            public string AppDate { get; set; }
        }

        /// <summary>
        /// Paged envelope whose list, like the other application lists, is an ObservableCollection.
        /// </summary>
        public class OnDutyApplicationRootObject
        {
            public bool Flag { get; set; }
            public System.Collections.ObjectModel.ObservableCollection<OnDutyApplication> LstODAppDtl { get; set; }
            public string Message { get; set; }
            public string TotalCount { get; set; }
        }

        public class RootObjectODApplicationForm
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        #endregion

        #region COOF Application
        /// <summary>
        /// NoofCoff is a string here, while COFFLst holds it as a double.
        /// </summary>
        public class COOFApplication
        {
            public string AppDate { get; set; }
            public string AppFromDt { get; set; }
            public string AppNo { get; set; }
            public string AppStatus { get; set; }
            public string NoofCoff { get; set; }
            public Color BgColour { get; set; }
            public Color StatusColour { get; set; }
        }
        /// <summary>
        /// Paged envelope for these rows, using an ObservableCollection and a string TotalCount.
        /// </summary>
        public class COOFApplication_RootObject
        {
            public bool Flag { get; set; }
            public System.Collections.ObjectModel.ObservableCollection<COOFApplication> LstCOffAppDtl { get; set; }
            public string Message { get; set; }
            public string TotalCount { get; set; }
        }

        public class RootObjectCoffApplicationForm
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// NoofLeave and TotalOTHours are strings whose names differ from
        /// COffApplicationFormClass's NoofCOff and TotalOTHrs, so copying between them maps each
        /// field by hand.
        /// </summary>
        public class Get_C_Off_ByDate
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public string NoofLeave { get; set; }
            public string TotalOTHours { get; set; }
        }
        #endregion

        #region Leave Type
        /// <summary>
        /// Holds the fields of several application kinds in one row type. Fields that do not apply
        /// to a row's Type stay null, so readers must allow null for any of them.
        /// </summary>
        public class LstApplicationStatusDtl
        {
            public string AppDate { get; set; }
            public string AppNo { get; set; }
            public string ApplicationFor { get; set; }
            public string AttnDate { get; set; }
            public string FromDate { get; set; }
            public string Leave { get; set; }
            public string NoOfDays { get; set; }
            public string NoofCoff { get; set; }
            public string PunchTime { get; set; }
            public string Reason { get; set; }
            public string Status { get; set; }
            public string ToDate { get; set; }
            public string Type { get; set; }
            public string TypeName { get; set; }
            public string PlaceNm { get; set; }

            /// <summary>
            /// True only when PlaceNm has at least one character. The setter accepts a value but
            /// keeps nothing.
            /// </summary>
            public bool IsVisiblePlaceNm
            {
                get
                {
                    if (string.IsNullOrEmpty(PlaceNm))
                    {
                        return false;
                    }
                    return true;
                }
                set { }
            }
        }

        /// <summary>
        /// Envelope with a string TotalCount; LstApplicationStatusDtl stays null until set.
        /// </summary>
        public class RootObject_LstApplicationStatusDtl
        {
            public bool Flag { get; set; }
            public List<LstApplicationStatusDtl> LstApplicationStatusDtl { get; set; }
            public string Message { get; set; }
            public string TotalCount { get; set; }
        }

        public class RootObjectLeaveApplicationForm
        {
            public bool Flag
            {
                get; set;
            }
            public string Message
            {
                get; set;
            }
        }

        /// <summary>
        /// The shared Text and Value item used by RootObjectLeaveType, RootObject_LstListComboData
        /// and RootObjectTravelCity.
        /// </summary>
        public class LstListComboData
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        public class RootObjectLeaveType
        {
            public bool Flag { get; set; }
            public string Message { get; set; }
            public List<LstListComboData> lstListComboData { get; set; }
        }
        #endregion

        #region Bookond Condition For Booking ConferenceRoom
        /// <summary>
        /// Every field is a string, EstimatedCost and all dates and times included. Nothing here
        /// checks that InToTime follows InFromTime or that ArrivedDate comes before LeavedDate.
        /// </summary>
        public class BookResource
        {
            public string EmpCd { get; set; }
            public string ResourceId { get; set; }
            public string ApplicationDt { get; set; }
            public string RequestDate { get; set; }
            public string InFromTime { get; set; }
            public string InToDate { get; set; }
            public string InToTime { get; set; }
            public string Remarks { get; set; }
            public string Purpose { get; set; }
            public string ResourceReasonId { get; set; }
            public string EstimatedCost { get; set; }
            public string OtherInformation { get; set; }
            public string VisitorName { get; set; }
            public string Address { get; set; }
            public string ArrivedDate { get; set; }
            public string ArrivedTime { get; set; }
            public string LeavedDate { get; set; }
            public string LeaveTime { get; set; }
            public string ContactNo { get; set; }
            public string Reason { get; set; }
        }
        #endregion
    }
}
