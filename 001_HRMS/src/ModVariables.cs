/*
 * Maps numeric error codes to fixed message text and wraps the begin, commit and rollback calls of
 * an external data-access class, each aimed at the connection name "DataSource". The class holds
 * no fields, only constants and static methods, so nothing is shared between calls except what
 * travels through parameters. The named codes run from 1 to 60 and are read by GetErrorMessage
 * through a single switch, next to a second block of bare numbers in the 6000s. The transaction
 * wrappers pass a bool flag by reference. RollBackTransaction starts a new transaction before it
 * rolls back and then overwrites that flag.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace HRMS
{
    /// <summary>
    /// Static, so its members are used through the type name (ModVariables.GetErrorMessage,
    /// ModVariables.BeginTransaction) and it can never be instantiated.
    /// </summary>
    static class ModVariables
    {
        
        /// <summary>
        /// Codes 1 to 60 run without gaps, and each has its own case in GetErrorMessage. A code
        /// added here also needs a matching case there, or it falls to the default branch and reads
        /// as "UnKnown Error". The constants are int while GetErrorMessage takes a long, which
        /// compiles because int widens to long implicitly.
        /// </summary>
        public const int ERROR_UNKNOWN = 1;
        /// <summary>
        /// NO_SUCH codes like this one have messages of the form "No such ... exist" or "No such
        /// ... present". That pattern also holds for 7 to 12, 15, 19 to 22, 36 to 38, 46, 49 and 51
        /// to 53.
        /// </summary>
        public const int ERROR_NO_SUCH_LOCATION_EXIST = 2;
        public const int ERROR_NO_SUCH_ORGANISATION = 3;
        public const int ERROR_NO_SUCH_CONSTITUENCYTYPE = 4;
        /// <summary>
        /// Duplicate-value codes are this one, 6, 18, 47 and 55. Their messages say the value
        /// already exists, or for 55 that an office cannot have a second incharge.
        /// </summary>
        public const int ERROR_DUPLICATE_NAME = 5;
        public const int ERROR_DUPLICATE_SHORTNAME = 6;
        public const int ERROR_NO_SUCH_BUDGET = 7;
        public const int ERROR_NO_SUCH_CATEGORY_EXIST = 8;
        public const int ERROR_NO_SUCH_DEPARTMENT_EXIST = 9;
        public const int ERROR_NO_SUCH_DESIGNATION_EXIST = 10;
        public const int ERROR_NO_SUCH_PERSON_EXIST = 11;
        public const int ERROR_NO_SUCH_USER = 12;
        /// <summary>
        /// REFERENCE_WITH codes cover 13, 14, 23 to 35, 39 to 45, 48, 50 and 54. Apart from 13 and
        /// 14, whose text is only "Reference with department" or "Reference with Person", each of
        /// their messages starts with "Cannot delete".
        /// </summary>
        public const int ERROR_REFERENCE_WITH_EXISTING_DEPARTMENT = 13;
        public const int ERROR_REFERENCE_WITH_EXISTING_PERSON = 14;
        public const int ERROR_NO_SUCH_PARENT_DEPARTMENT_EXIST = 15;
        /// <summary>
        /// Login failures are split into two codes, this one and 17. They give different texts,
        /// "Invalid user" and "Invalid Password", so the caller's choice of code decides which text
        /// is shown.
        /// </summary>
        public const int ERROR_WRONG_USERNAME = 16;
        public const int ERROR_WRONG_PASSWORD = 17;
        public const int ERROR_DUPLICATE_RELIGIONNAME = 18;
        public const int ERROR_NO_SUCH_ROLE = 19;
        public const int ERROR_NO_SUCH_OFFICE = 20;
        public const int ERROR_NO_SUCH_CLASS = 21;
        public const int ERROR_NO_SUCH_PAYCOMMISSION = 22;
        /// <summary>
        /// From 23 to 35 every code is a REFERENCE_WITH code. GetErrorMessage gives each its own
        /// "Cannot delete ... reference with ..." sentence, so none of them shares a case.
        /// </summary>
        public const int ERROR_REFERENCE_WITH_DEPARTMENTEXAM = 23;
        public const int ERROR_REFERENCE_WITH_DESIGNATION = 24;
        public const int ERROR_REFERENCE_WITH_PARENTRECORD = 25;
        public const int ERROR_REFERENCE_WITH_DEPUTATION = 26;
        public const int ERROR_REFERENCE_WITH_PARENTCATEGORY = 27;
        public const int ERROR_REFERENCE_WITH_GIS = 28;
        public const int ERROR_REFERENCE_WITH_GPFSeries = 29;
        public const int ERROR_REFERENCE_WITH_HOLIDAY = 30;
        public const int ERROR_REFERENCE_WITH_PAYCOMMISSION = 31;
        public const int ERROR_REFERENCE_WITH_QUALIFICATION = 32;
        public const int ERROR_REFERENCE_WITH_RELIGION = 33;
        public const int ERROR_REFERENCE_WITH_SCALE = 34;
        public const int ERROR_REFERENCE_WITH_EXISTING_STREAM = 35;
        /// <summary>
        /// Codes 36 to 38 return to the NO_SUCH pattern after the run of REFERENCE_WITH codes.
        /// </summary>
        public const int ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION = 36;
        public const int ERROR_NO_SUCH_RECRUITMENTMEDIUM_PRESENT = 37;
        public const int ERROR_NO_SUCH_SCALE_PRESENT = 38;
        public const int ERROR_REFERENCE_WITH_ANNUALRETURNS = 39;
        public const int ERROR_REFERENCE_WITH_VERIFICATION_DETAILS =40;
        public const int ERROR_REFERENCE_WITH_EXAMDETAILS = 41;
        public const int ERROR_REFERENCE_WITH_SERVICEDETAILS = 42;
        public const int ERROR_REFERENCE_WITH_PAYSCALEDETAILS = 43;
        public const int ERROR_REFERENCE_WITH_FAMILYDETAILS = 44;
        public const int ERROR_REFERENCE_WITH_LOCATIONINCHARGE = 45;
        public const int ERROR_NO_SUCH_RELIGION_EXIST = 46;
        /// <summary>
        /// The constant 56 is named REFERED_IN_COURTE_DETAIL, while its message speaks of an
        /// advocate referred to in a court case.
        /// </summary>
        public const int ERROR_DUPLICATE_POST = 47;
        public const int ERROR_REFERENCE_WITH_COURTDETAILS = 48;
        public const int ERROR_NO_SUCH_COURTNAME_EXIST = 49;
        public const int ERROR_REFERENCE_WITH_OICDETAILS = 50;
        public const int ERROR_NO_SUCH_CASE_PRESENT = 51;
        public const int ERROR_NO_SUCH_ADVOCATE_PRESENT = 52;
        public const int ERROR_NO_SUCH_COURT_EXIST = 53;
        public const int ERROR_REFERENCE_WITH_OFFICEPREFERENCES = 54;
        public const int ERROR_DUPLICATE_OFFICE_INCHARGE = 55;
        public const int ERROR_REFERED_IN_COURTE_DETAIL = 56;
        /// <summary>
        /// Codes 57 to 60 are the only ones whose messages start with "Cannot create user" or
        /// "Cannot update user". Codes 57 and 58 carry the same post conflict but tell a create
        /// apart from an update.
        /// </summary>
        public const int ERROR_CREATE_PERSON_POST_FILLED_WITH_EMPLOYEE = 57;
        public const int ERROR_UPDATE_PERSON_POST_FILLED_WITH_EMPLOYEE = 58;
        public const int ERROR_CREATE_PERSON_LOGIN_ALREADY_EXIST = 59;
        /// <summary>
        /// The double underscore before ALREADY is part of the constant's name. Any reference to
        /// the constant has to spell it the same way.
        /// </summary>
        public const int ERROR_CREATE_PERSON_REGISTRATION_NO__ALREADY_EXIST = 60;
        /// <summary>
        /// Finds the message with one switch over the code, so all texts are fixed in code with no
        /// table or resource lookup. For example, 9 gives "No such department exist" and 6003 gives
        /// "KeyWord already exists". Any value with no case, such as 0, 61, 6015 or a negative
        /// number, gives "UnKnown Error".
        /// </summary>
        public static string GetErrorMessage(long ErrNo)
        {
            // Starts as null. Every branch of the switch, default included, assigns a string, so
            // null only comes back if the catch runs before an assignment.
            string szError = null;
            try
            {

                // Each int case label converts to long, so the labels match the long parameter. A
                // long outside the int range matches no label and goes to default.
                switch (ErrNo)
                {
                    // Code 1 returns the same text as the default branch. A caller reading only
                    // the message therefore cannot tell an explicit unknown error from an
                    // unrecognised code.
                    case ERROR_UNKNOWN:
                        {
                            szError = "UnKnown Error";
                            break;
                        }

                    case ERROR_NO_SUCH_LOCATION_EXIST:
                        {
                            szError = "No Such Location exist";
                            break;
                        }

                    case ERROR_NO_SUCH_ORGANISATION:
                        {
                            szError = "No Such Organisation Present";
                            break;
                        }

                    case ERROR_NO_SUCH_CONSTITUENCYTYPE:
                        {
                            szError = "No such Constituency type present";
                            break;
                        }

                    // Code 5 is a general duplicate-name message. Code 18 is the religion-specific
                    // duplicate and code 47 is for posts, each with its own text.
                    case ERROR_DUPLICATE_NAME:
                        {
                            szError = "Name already exist";
                            break;
                        }

                    case ERROR_DUPLICATE_SHORTNAME:
                        {
                            szError = "Shortname already exist";
                            break;
                        }

                    case ERROR_NO_SUCH_BUDGET:
                        {
                            szError = "No such budget type present";
                            break;
                        }

                    case ERROR_NO_SUCH_CATEGORY_EXIST:
                        {
                            szError = "No such category exist";
                            break;
                        }

                    case ERROR_NO_SUCH_DEPARTMENT_EXIST:
                        {
                            szError = "No such department exist";
                            break;
                        }

                    case ERROR_NO_SUCH_DESIGNATION_EXIST:
                        {
                            szError = "No such designation exist";
                            break;
                        }

                    case ERROR_NO_SUCH_PERSON_EXIST:
                        {
                            szError = "No such person exist";
                            break;
                        }

                    case ERROR_NO_SUCH_USER:
                        {
                            szError = "No such user exist";
                            break;
                        }

                    // Codes 13 and 14 have short texts without the "Cannot delete" lead-in that
                    // the later reference codes use.
                    case ERROR_REFERENCE_WITH_EXISTING_DEPARTMENT:
                        {
                            szError = "Reference with department";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_EXISTING_PERSON:
                        {
                            szError = "Reference with Person";
                            break;
                        }

                    case ERROR_NO_SUCH_PARENT_DEPARTMENT_EXIST:
                        {
                            szError = "No Such Parent Department";
                            break;
                        }

                    // Code 16 maps to "Invalid user" and code 17 to "Invalid Password". The switch
                    // keeps them separate, just as the constants do.
                    case ERROR_WRONG_USERNAME:
                        {
                            szError = "Invalid user";
                            break;
                        }

                    case ERROR_WRONG_PASSWORD:
                        {
                            szError = "Invalid Password";
                            break;
                        }

                    case ERROR_DUPLICATE_RELIGIONNAME:
                        {
                            szError = "Duplicate Religion Name";
                            break;
                        }

                    case ERROR_NO_SUCH_ROLE:
                        {
                            szError = "No such Role Present";
                            break;
                        }

                    case ERROR_NO_SUCH_OFFICE:
                        {
                            szError = "No such Office Present";
                            break;
                        }

                    case ERROR_NO_SUCH_CLASS:
                        {
                            szError = "No such Class Present";
                            break;
                        }

                    case ERROR_NO_SUCH_PAYCOMMISSION:
                        {
                            szError = "No such Pay Commission Present";
                            break;
                        }

                    // Codes 23 and 24 both say a designation cannot be deleted. They differ only
                    // in the referenced item, DepartmentExam or designation.
                    case ERROR_REFERENCE_WITH_DEPARTMENTEXAM:
                        {
                            szError = "Cannot delete desiganation as there is a Reference with the DepartmentExam";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_DESIGNATION:
                        {
                            szError = "Cannot delete desiganation as there is aReference with the existing designation";
                            break;
                        }

                    // Codes 25 and 26 concern deleting a department, code 27 a category, and codes
                    // 28 to 35 a generic "record".
                    case ERROR_REFERENCE_WITH_PARENTRECORD:
                        {
                            szError = "Cannot delete department as there is a reference with parent department";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_DEPUTATION:
                        {
                            szError = "Cannot delete department as there is a reference with deputation";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_PARENTCATEGORY:
                        {
                            szError = "Cannot delete category as there is a reference with parent category";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_GIS:
                        {
                            szError = "Cannot delete record as there is a reference with GIS";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_GPFSeries:
                        {
                            szError = "Cannot delete record as there is a reference with GPFSeries";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_HOLIDAY:
                        {
                            szError = "Cannot delete record as there is a reference with Holiday";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_PAYCOMMISSION:
                        {
                            szError = "Cannot delete record as there is a reference with PayCommission";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_QUALIFICATION:
                        {
                            szError = "Cannot delete record as there is a reference with Qualification";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_RELIGION:
                        {
                            szError = "Cannot delete record as there is a reference with Religion";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_SCALE:
                        {
                            szError = "Cannot delete record as there is a reference with Scale";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_EXISTING_STREAM:
                        {
                            szError = "Cannot delete record as there is a reference with Stream";
                            break;
                        }

                    case ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION:
                        {
                            szError = "No such authority exist for verification";
                            break;
                        }

                    case ERROR_NO_SUCH_RECRUITMENTMEDIUM_PRESENT:
                        {
                            szError = "No such recruitment medium present";
                            break;
                        }

                    case ERROR_NO_SUCH_SCALE_PRESENT:
                        {
                            szError = "No such scale present";
                            break;
                        }

                    // Code 39 is named for annual returns, but the text it returns names
                    // ExamDetails. It differs from code 41 only by the missing space in "Exam
                    // Details".
                    case ERROR_REFERENCE_WITH_ANNUALRETURNS:
                        {
                            szError = "Cannot delete record as there is a reference with ExamDetails";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_VERIFICATION_DETAILS:
                        {
                            szError = "Cannot delete record as there is a reference with Verification Details";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_EXAMDETAILS:
                        {
                            szError = "Cannot delete record as there is a reference with Exam Details";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_SERVICEDETAILS:
                        {
                            szError = "Cannot delete record as there is a reference with Service Details";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_PAYSCALEDETAILS:
                        {
                            szError = "Cannot delete record as there is a reference with Pay Scale Details";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_FAMILYDETAILS:
                        {
                            szError = "Cannot delete record as there is a reference with Family Details";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_LOCATIONINCHARGE:
                        {
                            szError = "Cannot delete record as there is a reference with Location Incharge";
                            break;
                        }

                    case ERROR_NO_SUCH_RELIGION_EXIST:
                        {
                            szError = "No such religion exist";
                            break;
                        }

                    case ERROR_DUPLICATE_POST:
                        {
                            szError = "Post already exist";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_COURTDETAILS:
                        {
                            szError = "Cannot delete record as there is a reference with Court Details";
                            break;
                        }

                    case ERROR_NO_SUCH_COURTNAME_EXIST:
                        {
                            szError = "No such court name exist";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_OICDETAILS:
                        {
                            szError = "Cannot delete record as there is a reference with OIC Details";
                            break;
                        }

                    case ERROR_NO_SUCH_CASE_PRESENT:
                        {
                            szError = "No such case present";
                            break;
                        }

                    case ERROR_NO_SUCH_ADVOCATE_PRESENT:
                        {
                            szError = "No such advocate present";
                            break;
                        }

                    case ERROR_NO_SUCH_COURT_EXIST:
                        {
                            szError = "No such court exist";
                            break;
                        }

                    case ERROR_REFERENCE_WITH_OFFICEPREFERENCES:
                        {
                            szError = "Cannot delete record as there is a reference with Office Preferences";
                            break;
                        }

                    // Code 55 is the only duplicate code whose message states a limit, one
                    // incharge per office, rather than saying a value already exists.
                    case ERROR_DUPLICATE_OFFICE_INCHARGE:
                        {
                            szError = "Office can not have more than one incharge";
                            break;
                        }

                    // Code 56 is the one reference-style message that names what is being deleted,
                    // an advocate, and ties it to a court case.
                    case ERROR_REFERED_IN_COURTE_DETAIL:
                        {
                            szError = "Cannot delete. Advocate reffered with some court case.";
                            break;
                        }

                    // Codes 57 to 60 refuse a user create or update when the post, login name or
                    // registration number is already held by another user.
                    case ERROR_CREATE_PERSON_POST_FILLED_WITH_EMPLOYEE:
                        {
                            szError = "Cannot create user. This post is already filled with another user.";
                            break;
                        }

                    case ERROR_UPDATE_PERSON_POST_FILLED_WITH_EMPLOYEE:
                        {
                            szError = "Cannot update user. This post is already filled with another user.";
                            break;
                        }

                    case ERROR_CREATE_PERSON_LOGIN_ALREADY_EXIST:
                        {
                            szError = "Cannot Create user. This Login Name is already exists with another user.";
                            break;
                        }

                    case ERROR_CREATE_PERSON_REGISTRATION_NO__ALREADY_EXIST:
                        {
                            szError = "Cannot Create user. This Registration No is already exists with another user.";
                            break;
                        }

                    // From here on the cases use bare numbers with no named constant, in the 6001
                    // to 6151 range. They are not contiguous: 6015 to 6028, 6035 to 6086 and 6089
                    // to 6143 have no case and fall to default.
                    case 6001:
                        {
                            szError = "Cannot add Application. Invalid Applilcation Data.";
                            break;
                        }

                    case 6002:
                        {
                            // Several messages in this range, this one included, end with a tab
                            // character (\t). The tab is part of the returned string, so a caller
                            // that compares or displays the text exactly will see it.
                            szError = "KeyWord cannot be left blank\t";
                            break;
                        }

                    case 6003:
                        {
                            szError = "KeyWord already exists";
                            break;
                        }

                    case 6004:
                        {
                            szError = "Cannot remove KeyWord";
                            break;
                        }

                    case 6005:
                        {
                            szError = "Cannot add Message Target. Invalid Data.\t";
                            break;
                        }

                    case 6006:
                        {
                            szError = "Cannot add Product. Invalid Product Data.";
                            break;
                        }

                    case 6007:
                        {
                            szError = "Cannot add Service. Invalid Service Data.";
                            break;
                        }

                    case 6008:
                        {
                            szError = "Cannot Sort Messages. Invalid Data.";
                            break;
                        }

                    case 6009:
                        {
                            szError = "Cannot retrieve Target Agent Information\t";
                            break;
                        }

                    case 6010:
                        {
                            szError = "Cannot retrieve Message Information. ID is required.\t";
                            break;
                        }

                    case 6011:
                        {
                            szError = "Cannot retrieve Related Objects Information.\t";
                            break;
                        }

                    case 6012:
                        {
                            szError = "Cannot specify Message Owener. Invalid Agent Data\t";
                            break;
                        }

                    case 6013:
                        {
                            szError = "Cannot specify Message Thread Originator. Invalid Data.";
                            break;
                        }

                    case 6014:
                        {
                            szError = "Cannot set Inbox State.";
                            break;
                        }

                    // Codes 6029 to 6034 cover creating messages, products, projects and services
                    // and searching tasks. Codes 6031 and 6032 both refuse to create a project,
                    // but only 6031 gives a reason.
                    case 6029:
                        {
                            szError = "Message Type is Required to Create a Message of Specific Type\t";
                            break;
                        }

                    case 6030:
                        {
                            szError = "Cannot Create Products Object. Invalid Data.\t";
                            break;
                        }

                    case 6031:
                        {
                            szError = "Cannot Create Project. Project Name is required.\t";
                            break;
                        }

                    case 6032:
                        {
                            szError = "Cannot Create Project.\t";
                            break;
                        }

                    case 6033:
                        {
                            szError = "Cannot Create Services Object. Invalid Data.\t";
                            break;
                        }

                    case 6034:
                        {
                            szError = "Task ID is required to search a task.\t";
                            break;
                        }

                    // Codes 6087 and 6088 stand alone between two gaps, one for deleting and one
                    // for updating an output link.
                    case 6087:
                        {
                            szError = "Could not Delete Output Link.\t";
                            break;
                        }

                    case 6088:
                        {
                            szError = "Could not Update Output Link.\t";
                            break;
                        }

                    // Codes 6144 to 6151 come in add, already-exists and remove groups for fact
                    // and symptom data, with ObservedBy add and remove in between.
                    case 6144:
                        {
                            szError = "Please pass the Fact Data to add.\t";
                            break;
                        }

                    case 6145:
                        {
                            szError = "Please note that this fact already exists.\t";
                            break;
                        }

                    case 6146:
                        {
                            szError = "Please specify the Fact Data to remove.\t";
                            break;
                        }

                    case 6147:
                        {
                            szError = "Could not add ObservedBy. Invalid Data.\t";
                            break;
                        }

                    case 6148:
                        {
                            szError = "Could not remove ObservedBy. Invalid Data.\t";
                            break;
                        }

                    case 6149:
                        {
                            szError = "Please pass the Symptom Data to add.\t";
                            break;
                        }

                    case 6150:
                        {
                            szError = "Please note that this Symptom already exists.\t";
                            break;
                        }

                    case 6151:
                        {
                            szError = "Please specify the symptom data to remove.\t";
                            break;
                        }

                    // Catches every value not listed above, including zero, negatives and gaps in
                    // the 6000 range, and returns the same text as code 1.
                    default:
                        {
                            szError = "UnKnown Error";
                            break;
                        }
                }


            }

            catch (Exception excep)
            {
                // SetProjectError records the exception in the Visual Basic runtime's Err state,
                // and ClearProjectError resets that state straight away. The exception is
                // swallowed and control goes on to the return below.
                ProjectData.SetProjectError(excep);
                ProjectData.ClearProjectError();
            }

            // Returns a non-null string on every normal path through the switch. Null comes back
            // only if an exception left the try block before szError was assigned.
            return szError;
        }

        /// <summary>
        /// Returns whatever BeginTrans gives for the "DataSource" name unchanged.
        /// RollBackTransaction calls it too and stores its result in the caller's flag.
        /// </summary>
        public static bool BeginTransaction()
        {
            // "DataSource" is the same literal passed by all three wrappers. A change to it here
            // would have to be made in CommitTransaction and RollBackTransaction as well.
            return (RALNETEC.DataAccess.clsDataAccessFunctions.BeginTrans("DataSource"));
        }

        /// <summary>
        /// Passes the caller's flag by reference, so any change CommitTrans makes to it is visible
        /// to the caller once this returns.
        /// </summary>
        public static object CommitTransaction(ref bool pbIsBegin)
        {
            // The ref parameter is handed straight on, so the caller's variable is the one
            // CommitTrans reads and may write.
            RALNETEC.DataAccess.clsDataAccessFunctions.CommitTrans(ref pbIsBegin, "DataSource");
            // Always null. The object return type carries no outcome, so the flag is the only
            // value that can come back to the caller.
            return null;
        }

        /// <summary>
        /// Calls BeginTransaction first, then RollBackTrans on the caller's flag, then sets that
        /// flag to the result of the earlier begin. Whatever RollBackTrans wrote into pbIsBegin
        /// does not survive the call.
        /// </summary>
        public static object RollBackTransaction(ref bool pbIsBegin)
        {
            // Holds the result of the BeginTransaction call made below until the rollback has
            // finished, so it can be copied into the caller's flag afterwards.
            bool pbBegin;
            // Runs before the rollback, so BeginTrans is called on "DataSource" ahead of
            // RollBackTrans within this one method.
            pbBegin = BeginTransaction();
            // Receives the caller's flag by reference, as CommitTransaction does. Any value
            // written here lasts only until the assignment on the next line.
            RALNETEC.DataAccess.clsDataAccessFunctions.RollBackTrans(ref pbIsBegin, "DataSource");
            // Replaces the caller's flag with the result of the begin above. For example, if
            // BeginTrans returned true, pbIsBegin is true on return whatever RollBackTrans set it
            // to.
            pbIsBegin = pbBegin;
            // Always null, like CommitTransaction. The caller learns the result only from
            // pbIsBegin, which now holds the begin result.
            return null;
        }


    }
}
