/*
 * Holds one row of the Person_FamilyDetails table in its properties and moves it to and from the
 * database through SQL text built by string concatenation. Create, update and delete each open a
 * transaction through ModVariables, run their statement, and commit. On any exception they log it,
 * roll back, and record an error number and message in VErr instead of rethrowing. The two read
 * methods differ: GetFamilyDetailsById returns a new instance filled from a single row by
 * Initialise_FamilyDetails, while GetPersonFamilyDetails returns a raw DataTable filtered by
 * organisation and by optional comma-separated id lists that are pattern-checked before they are
 * spliced into the query.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RALNETEC.DataAccess;
using System.Windows.Forms;

namespace HRMS
{
    /// <summary>
    /// One instance serves both as the record being written and as the object whose read methods
    /// are called, so a caller sets the properties first and then calls Create, Update or Delete on
    /// that same instance.
    /// </summary>
    public class Person_FamilyDetails : IDisposable
    {

        /// <summary>
        /// Key of the row: it is the WHERE target of update and delete, and the value searched for
        /// in other rows' ParentId before a delete.
        /// </summary>
        private int _miPersonFamilyId;
        private int _miPersonId;
        private int _miCreatedOfficeId;
        private string _msMemberName;
        private DateTime _mdtBirthDate;
        private string _msRelationShipwithPerson;
        private bool _mbIsDependent;
        private decimal _mdGratuityPercent;
        private decimal _mdGPFPercent;
        private decimal _mdCPFPercent;
        private decimal _mdGISPercent;
        private decimal _mdPensionPercent;
        private decimal _mdOtherPercent;
        private DateTime _mdtEffectiveDate;
        private bool _mbIsMarried;
        private bool _mbIsHandicaped;
        private decimal _mdHandicapedPercent;
        private string _msProffession;
        private string _msAddress;
        private string _msPhoneNo;
        private string _msIdentificationMark;
        private byte _mbtNomineeType;
        /// <summary>
        /// PersonFamilyId of another row in this same table (the LEFT JOIN in
        /// GetPersonFamilyDetails follows it), or 0 when the column is null on load.
        /// </summary>
        private int _miParentId;
        private DateTime _mdtCreatedOn;
        private DateTime _mdtModifiedOn;
        private int _miOrgId;

        /// <summary>
        /// Assigned only inside the catch blocks, so it stays null until the first failure, and a
        /// value set by an earlier failure is still there after a later call succeeds.
        /// </summary>
        public VError VErr;

        public Person_FamilyDetails()
        {
        }

        public int PersonFamilyId
        {
            get { return _miPersonFamilyId; }
            set { _miPersonFamilyId = value; }
        }

        public int PersonId
        {
            get { return _miPersonId; }
            set { _miPersonId = value; }
        }

        public int CreatedOfficeId
        {
            get { return _miCreatedOfficeId; }
            set { _miCreatedOfficeId = value; }
        }

        public string MemberName
        {
            get { return _msMemberName; }
            set { _msMemberName = value; }
        }

        public DateTime BirthDate
        {
            get { return _mdtBirthDate; }
            set { _mdtBirthDate = value; }
        }

        public string RelationShipwithPerson
        {
            get { return _msRelationShipwithPerson; }
            set { _msRelationShipwithPerson = value; }
        }

        public bool IsDependent
        {
            get { return _mbIsDependent; }
            set { _mbIsDependent = value; }
        }

        public decimal GratuityPercent
        {
            get { return _mdGratuityPercent; }
            set { _mdGratuityPercent = value; }
        }

        public decimal GPFPercent
        {
            get { return _mdGPFPercent; }
            set { _mdGPFPercent = value; }
        }

        public decimal CPFPercent
        {
            get { return _mdCPFPercent; }
            set { _mdCPFPercent = value; }
        }

        public decimal GISPercent
        {
            get { return _mdGISPercent; }
            set { _mdGISPercent = value; }
        }

        public decimal PensionPercent
        {
            get { return _mdPensionPercent; }
            set { _mdPensionPercent = value; }
        }

        public decimal OtherPercent
        {
            get { return _mdOtherPercent; }
            set { _mdOtherPercent = value; }
        }

        public DateTime EffectiveDate
        {
            get { return _mdtEffectiveDate; }
            set { _mdtEffectiveDate = value; }
        }

        public bool IsMarried
        {
            get { return _mbIsMarried; }
            set { _mbIsMarried = value; }
        }

        public bool IsHandicaped
        {
            get { return _mbIsHandicaped; }
            set { _mbIsHandicaped = value; }
        }

        public decimal HandicapedPercent
        {
            get { return _mdHandicapedPercent; }
            set { _mdHandicapedPercent = value; }
        }

        public string Proffession
        {
            get { return _msProffession; }
            set { _msProffession = value; }
        }

        public string Address
        {
            get { return _msAddress; }
            set { _msAddress = value; }
        }

        public string PhoneNo
        {
            get { return _msPhoneNo; }
            set { _msPhoneNo = value; }
        }

        public string IdentificationMark
        {
            get { return _msIdentificationMark; }
            set { _msIdentificationMark = value; }
        }

        public byte NomineeType
        {
            get { return _mbtNomineeType; }
            set { _mbtNomineeType = value; }
        }

        public int ParentId
        {
            get { return _miParentId; }
            set { _miParentId = value; }
        }

        public DateTime CreatedOn
        {
            get { return _mdtCreatedOn; }
            set { _mdtCreatedOn = value; }
        }

        public DateTime ModifiedOn
        {
            get { return _mdtModifiedOn; }
            set { _mdtModifiedOn = value; }
        }

        public int OrgId
        {
            get { return _miOrgId; }
            set { _miOrgId = value; }
        }
        public DateTime NominationDate
        {
            get { return new DateTime(); }
            set { }
        }

        public int NomineePercntgType
        {
            get { return new int(); }
            set { }
        }
        public decimal NomineePercent
        {
            get { return new decimal(); }
            set { }
        }


        /// <summary>
        /// Inserts every column except PersonFamilyId. Strings and dates pass through
        /// clsFunctions.GetQuote, while numbers are concatenated as text. Booleans become 1 or 0
        /// through Convert.ToInt32(bool), so IsDependent = true is written as 1.
        /// </summary>
        public void CreatePersonFamilyDetails()
        {
            bool bTransactionCreated = false;
            try
            {
            
                    // The returned flag is kept in a local so that the commit, or the rollback in
                    // the catch block, receives the same flag by ref.
                    bTransactionCreated = ModVariables.BeginTransaction();

                string sqlStr = "INSERT INTO Person_FamilyDetails(PersonId, " +
                               "CreatedOfficeId, " +
                               "MemberName," +
                               "BirthDate," +
                                "RelationShipwithPerson, " +
                               "IsDependent," +
                               "GratuityPercent," +
                               "GPFPercent, " +
                               "CPFPercent," +
                               "GISPercent," +
                               "PensionPercent, " +
                               "OtherPercent," +
                               "EffectiveDate," +
                               "IsMarried, " +
                               "IsHandicaped," +
                                "HandicapedPercent," +
                                "Proffession, " +
                               " Address," +
                               "PhoneNo," +
                               "IdentificationMark, " +
                               "NomineeType," +
                               "ParentId," +
                               "OrgId," +
                               "CreatedOn," +
                               "ModifiedOn) " +
                               "VALUES (" + PersonId +
                               ", " + CreatedOfficeId +
                               ", " + clsFunctions.GetQuote(MemberName) +
                               ",  " + clsFunctions.GetQuote(BirthDate) +
                               "," + clsFunctions.GetQuote(RelationShipwithPerson) +
                               "," + Convert.ToInt32(IsDependent == true) +
                               "," + GratuityPercent +
                               ", " + GPFPercent +
                               ", " + CPFPercent +
                               "," + GISPercent +
                               ", " + PensionPercent +
                               " , " + OtherPercent +
                               "," + clsFunctions.GetQuote(EffectiveDate) +
                               " ," +
                               Convert.ToInt32(IsMarried == true) +
                               "," + Convert.ToInt32(IsHandicaped == true) +
                               "," + HandicapedPercent +
                               " ," + clsFunctions.GetQuote(Proffession) +
                               "," + clsFunctions.GetQuote(Address) +
                               "," + clsFunctions.GetQuote(PhoneNo) +
                               "," + clsFunctions.GetQuote(IdentificationMark) +
                               "," + NomineeType +
                               " ," + ParentId +
                              "," + OrgId +
                              "," + clsFunctions.GetQuote(CreatedOn) +
                              "," + clsFunctions.GetQuote(ModifiedOn) + " )";

                        // The table name passed here matches the INSERT target. The third argument
                        // selects the connection, the same "DataSource" used by every other query
                        // in this class.
                        clsDataAccessFunctions.AddData(sqlStr, "Person_FamilyDetails", "DataSource");


                    // The commit is reached only if AddData returned without throwing, so a failed
                    // insert goes to the rollback in the catch block instead.
                    ModVariables.CommitTransaction(ref bTransactionCreated);

                    return;
                }
            catch (Exception ex)
            {
                string errField;


                // Logged before the rollback, so the message is recorded even if
                // RollBackTransaction itself then fails.
                clsFunctions.ErrorLog(DateAndTime.Today, "Person Qualification", "Person Qualification", "Create Person Qualification", ex.Message);
                ModVariables.RollBackTransaction(ref bTransactionCreated);
                VErr = new VError();
                errField = ex.Message;
                // The match is on the whole exception message. Only a message exactly equal to the
                // constraint name maps to error number 3; any other text, for example a timeout
                // message, falls to error number 1.
                switch (errField)
                {
                    // to check FK error
                    case "FK_Person_FamilyDetails_Organisation":
                        {
                            long lAppNo = 3;
                            string sErr = ModVariables.GetErrorMessage(lAppNo);
                            VErr.SetErrorMsg((lAppNo), sErr);
                            break;
                        }

                    default:
                        {

                            long lAppNo = 1;
                            string sErr = ModVariables.GetErrorMessage(lAppNo);
                            VErr.SetErrorMsg((lAppNo), sErr);
                            break;
                        }
                }

                // This clears the Visual Basic Err object only. The exception is not rethrown, so
                // the caller learns of the failure solely through VErr.
                Information.Err().Clear();
            }
            finally
            {
            }
        }

        /// <summary>
        /// Rewrites every column except PersonId, CreatedOfficeId and CreatedOn, choosing the row
        /// by PersonFamilyId. That property must therefore hold the key of an existing row,
        /// normally one loaded by GetFamilyDetailsById.
        /// </summary>
        public void UpdatePersonfamilydetails()
        {
            bool bTransactionCreated = false;


            try
            {


                // Same transaction pattern as in create: the flag returned here is the one handed
                // to CommitTransaction or RollBackTransaction.
                bTransactionCreated = ModVariables.BeginTransaction();
                string sqlStr = "UPDATE Person_FamilyDetails SET MemberName =" + clsFunctions.GetQuote(MemberName) + ", BirthDate = " + clsFunctions.GetQuote(BirthDate) + ", RelationShipwithPerson=" + clsFunctions.GetQuote(RelationShipwithPerson) + " , IsDependent = " + Convert.ToInt32(IsDependent == true) + ", GratuityPercent =" + GratuityPercent + ", GPFPercent = " + GPFPercent + ", CPFPercent = " + CPFPercent + ", GISPercent = " + GISPercent + ", PensionPercent= " + PensionPercent + ", OtherPercent = " + OtherPercent + ", EffectiveDate= " + clsFunctions.GetQuote(EffectiveDate) + ", IsMarried= " + Convert.ToInt32(IsMarried == true) + ", IsHandicaped= " + Convert.ToInt32(IsHandicaped == true) + ", HandicapedPercent= " + HandicapedPercent + ", Proffession= " + clsFunctions.GetQuote(Proffession) + ", Address= " + clsFunctions.GetQuote(Address) + ", PhoneNo= " + clsFunctions.GetQuote(PhoneNo) + ", IdentificationMark= " + clsFunctions.GetQuote(IdentificationMark) + ", NomineeType= " + NomineeType + ", ParentId= " + ParentId + ", ModifiedOn = " + clsFunctions.GetQuote(ModifiedOn) + ",  OrgId= " + OrgId + " WHERE PersonFamilyId = " + PersonFamilyId + " ";


                clsDataAccessFunctions.UpdateData(sqlStr, "DataSource");
                ModVariables.CommitTransaction(ref bTransactionCreated);

                return;
            }
            catch (Exception ex)
            {
                string errField;


                clsFunctions.ErrorLog(DateAndTime.Today, "Person Qualification", "Person Qualification", "Create Person Qualification", ex.Message);
                ModVariables.RollBackTransaction(ref bTransactionCreated);
                VErr = new VError();
                errField = ex.Message;
                // Error mapping is identical to create: the exact constraint-name message gives
                // number 3, and anything else gives 1.
                switch (errField)
                {
                    // to check FK error
                    case "FK_Person_FamilyDetails_Organisation":
                        {
                            long lAppNo = 3;
                            string sErr = ModVariables.GetErrorMessage(lAppNo);
                            VErr.SetErrorMsg((lAppNo), sErr);
                            break;
                        }

                    default:
                        {

                            long lAppNo = 1;
                            string sErr = ModVariables.GetErrorMessage(lAppNo);
                            VErr.SetErrorMsg((lAppNo), sErr);
                            break;
                        }
                }

                Information.Err().Clear();
            }
            finally
            {
            }
        }



        /// <summary>
        /// Refuses to delete a row that another row names as its parent. The check and the delete
        /// run inside the same transaction, and the result is reported through VErr, as in create
        /// and update.
        /// </summary>
        public void DeletePersonFamilyDetails()
        {
            bool bTransactionCreated = false;
            int iCount;

            try
            {
                    bTransactionCreated = ModVariables.BeginTransaction();
                // This selects a child row's PersonFamilyId, not a count. iCount is therefore the
                // first child's id as converted by Convert.ToInt32, and any positive id blocks the
                // delete.
                string sqlStr = " SELECT PersonFamilyId FROM Person_FamilyDetails WHERE ParentId = " + PersonFamilyId + " ";
                iCount = Convert.ToInt32(clsDataAccessFunctions.GetValue(sqlStr, "DataSource"));
                // Err.Raise throws an exception whose Message is the description given here. For
                // example, a child row with id 57 gives iCount 57, the raise skips the DELETE, and
                // the catch maps the message to error number 14.
                if (iCount > 0)
                    //'------------------------NO RECORDS DELETED-----------------
                    Information.Err().Raise(14, null, "FK_Person_FamilyDetails_Person_FamilyDetails", null, null);
                sqlStr = "DELETE FROM Person_FamilyDetails WHERE PersonFamilyId = " + PersonFamilyId + " ";
                // Reached only when no child id above zero was found, and it removes just the one
                // row matching PersonFamilyId.
                clsDataAccessFunctions.DeleteData(sqlStr, "DataSource");

                    // Without this commit the delete would not be kept; if any earlier step
                    // throws, control goes to the rollback below instead.
                    ModVariables.CommitTransaction(ref bTransactionCreated);
                }
            catch (Exception ex)
            {
                clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
                ModVariables.RollBackTransaction(ref bTransactionCreated);
                VErr = new VError();
                string errField = ex.Message;
                // Only the message raised by the parent check above maps to error number 14.
                // Failures from the DELETE itself, or from the id conversion, all map to 1.
                switch (errField)
                {
                    // to check FK error
                    case "FK_Person_FamilyDetails_Person_FamilyDetails":
                        {
                            long lAppNo = 14;
                            string sErr = ModVariables.GetErrorMessage(lAppNo);
                            VErr.SetErrorMsg((lAppNo), sErr);
                            break;
                        }

                    default:
                        {

                            long lAppNo = 1;
                            string sErr = ModVariables.GetErrorMessage(lAppNo);
                            VErr.SetErrorMsg((lAppNo), sErr);
                            break;
                        }
                }

                Information.Err().Clear();
            }           
        }

        /// <summary>
        /// Leaves this instance untouched and returns a separate new one. The return type is
        /// object, so callers must cast it. The result is null both when no row has that id and
        /// when the query or any field conversion throws.
        /// </summary>
        public object GetFamilyDetailsById(long plPersonFamilyId)
        {
            Person_FamilyDetails objPFD = default;

            try
            {

                // The filter is on the key only, with no OrgId condition, so a row of any
                // organisation is returned.
                string sqlStr = "SELECT PersonFamilyId, PersonId, " + "CreatedOfficeId, " + "MemberName,BirthDate,RelationShipwithPerson, " + "IsDependent," + "GratuityPercent,GPFPercent, " + "CPFPercent,GISPercent,PensionPercent, " + "OtherPercent,EffectiveDate,IsMarried, " + "IsHandicaped,HandicapedPercent,Proffession, " + " " + "Address,PhoneNo,IdentificationMark, " + "NomineeType,ParentId,OrgId, " + "CreateDOn, " + "ModifiedOn " + "FROM Person_FamilyDetails " + "WHERE PersonFamilyId = " + plPersonFamilyId + "";

                // Only the first table of the returned DataSet is read. Initialise_FamilyDetails
                // then reads only its first row.
                var oDataTable = clsDataAccessFunctions.GetData(sqlStr, "", (DataSet)null, "DataSource").Tables[0];
                if (oDataTable.Rows.Count != 0)
                {

                    objPFD = new Person_FamilyDetails();
                    // If a conversion inside fails, the exception rethrown there is caught below,
                    // so the partly filled object is dropped and null is returned.
                    Initialise_FamilyDetails(ref objPFD, oDataTable);

                }
                return objPFD;
            }
            catch (Exception ex)
            {
                Information.Err().Clear();
            }

            return null;
        }

        

        /// <summary>
        /// Copies the first row of the table into the passed object. A null Address is read as an
        /// empty string and a null ParentId as 0. If a conversion fails, the copying stops at that
        /// field and the exception is passed on to the caller.
        /// </summary>
        private void Initialise_FamilyDetails(ref Person_FamilyDetails pyFamilyDetails, DataTable pdtFamilyDetails)
        {
            
            try
            {
                {
                    // The fields are assigned in alphabetical order of property name, not column
                    // order. This is the order in which copying stops when a conversion fails.
                    var withBlock = pyFamilyDetails;
                    withBlock.Address = Convert.ToString(pdtFamilyDetails.Rows[0]["Address"]);
                    withBlock.BirthDate = Conversions.ToDate(pdtFamilyDetails.Rows[0]["BirthDate"]);
                    withBlock.CPFPercent = Conversions.ToDecimal(pdtFamilyDetails.Rows[0]["CPFPercent"]);
                    withBlock.CreatedOfficeId = Conversions.ToInteger(pdtFamilyDetails.Rows[0]["CreatedOfficeId"]);
                    withBlock.EffectiveDate = Conversions.ToDate(pdtFamilyDetails.Rows[0]["EffectiveDate"]);
                    withBlock.GISPercent = Conversions.ToDecimal(pdtFamilyDetails.Rows[0]["GISPercent"]);
                    withBlock.GPFPercent = Conversions.ToDecimal(pdtFamilyDetails.Rows[0]["GPFPercent"]);
                    withBlock.GratuityPercent = Conversions.ToDecimal(pdtFamilyDetails.Rows[0]["GratuityPercent"]);
                    withBlock.HandicapedPercent = Conversions.ToDecimal(pdtFamilyDetails.Rows[0]["HandicapedPercent"]);
                    withBlock.IdentificationMark = Conversions.ToString(pdtFamilyDetails.Rows[0]["IdentificationMark"]);
                    withBlock.IsDependent = Conversions.ToBoolean(pdtFamilyDetails.Rows[0]["IsDependent"]);
                    withBlock.IsHandicaped = Conversions.ToBoolean(pdtFamilyDetails.Rows[0]["IsHandicaped"]);
                    withBlock.IsMarried = Conversions.ToBoolean(pdtFamilyDetails.Rows[0]["IsMarried"]);
                    withBlock.MemberName = Conversions.ToString(pdtFamilyDetails.Rows[0]["MemberName"]);
                    // A NomineeType value outside 0 to 255 throws here, and because of that the
                    // whole load returns null.
                    withBlock.NomineeType = Conversions.ToByte(pdtFamilyDetails.Rows[0]["NomineeType"]);
                    withBlock.OrgId = Conversions.ToInteger(pdtFamilyDetails.Rows[0]["OrgId"]);
                    withBlock.OtherPercent = Conversions.ToDecimal(pdtFamilyDetails.Rows[0]["OtherPercent"]);
                    withBlock.CreatedOn = Conversions.ToDate(pdtFamilyDetails.Rows[0]["CreatedOn"]);
                    withBlock.ModifiedOn = Conversions.ToDate(pdtFamilyDetails.Rows[0]["ModifiedOn"]);
                    withBlock.ParentId = Convert.IsDBNull(pdtFamilyDetails.Rows[0]["ParentId"]) ? 0 : Conversions.ToInteger(pdtFamilyDetails.Rows[0]["ParentId"]);
                    withBlock.PensionPercent = Conversions.ToDecimal(pdtFamilyDetails.Rows[0]["PensionPercent"]);
                    withBlock.PersonFamilyId = Conversions.ToInteger(pdtFamilyDetails.Rows[0]["PersonFamilyId"]);
                    withBlock.PersonId = Conversions.ToInteger(pdtFamilyDetails.Rows[0]["PersonId"]);
                    withBlock.PhoneNo = Conversions.ToString(pdtFamilyDetails.Rows[0]["PhoneNo"]);
                    withBlock.Proffession = Conversions.ToString(pdtFamilyDetails.Rows[0]["Proffession"]);
                    withBlock.RelationShipwithPerson = Conversions.ToString(pdtFamilyDetails.Rows[0]["RelationShipwithPerson"]);
                }
            }
            catch (Exception exc)
            {
                // Clears the Visual Basic Err state before the same exception is rethrown to
                // GetFamilyDetailsById.
                Information.Err().Clear();
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Accepts only digits, commas, whitespace, and a minus sign placed directly before a
        /// digit. For example, "1, 2,-3" passes, while "1;2" and "--1" fail. Null and the empty
        /// string pass.
        /// </summary>
        private static bool IsSafeIdList(string psValue)
        {
            // The lookahead (?=\d) is what lets negative ids through, while a lone or doubled
            // minus sign is rejected.
            return psValue == null || Regex.IsMatch(psValue, @"^([\d,\s]|-(?=\d))*$");
        }

        /// <summary>
        /// Accepts letters, digits, underscores, dots, whitespace, commas and square brackets. For
        /// example, "FD.MemberName, FD.BirthDate" passes, while anything with a quote, semicolon or
        /// parenthesis fails.
        /// </summary>
        private static bool IsSafeSortColumn(string psValue)
        {
            return psValue == null || Regex.IsMatch(psValue, @"^[\w\.\s,\[\]]*$");
        }

        /// <summary>
        /// Each filter string is a comma-separated list, and an empty string means no filter on
        /// that column. For example, plOrgID 5, psPersonId "10,11" and pbSortOrder false give
        /// WHERE(FD.OrgID = 5) AND FD.PersonId IN (10,11) Order by FD.PersonId  DESC.
        /// </summary>
        public DataTable GetPersonFamilyDetails(long plOrgID, string psPersonFamilyId = "", string psPersonId = "", string psNomineeType = "", string psSortOn = "FD.PersonId", bool pbSortOrder = true)
        {

            DataTable GetPersonFamilyDetailsRet = default;
            
            try
            {
                // The thrown ArgumentException is caught at the end of this method, so invalid
                // input yields a null result rather than an exception at the caller.
                if (!IsSafeIdList(psPersonFamilyId) || !IsSafeIdList(psPersonId) || !IsSafeIdList(psNomineeType) || !IsSafeSortColumn(psSortOn))
                    throw new ArgumentException("Invalid filter or sort value.");

                // FD = Aliace given for Person_FamilyDetails, PFD = Aliace given for the parent row in Person_FamilyDetails
                string sqlStr = "SELECT FD.PersonFamilyId, FD.PersonId, " +
                                "FD.CreatedOfficeId, " +
                                "FD.MemberName," +
                                "FD.BirthDate," +
                                "FD.RelationShipwithPerson, " +
                                "FD.IsDependent," +
                                "FD.GratuityPercent," +
                                "FD.GPFPercent, " +
                                "FD.CPFPercent," +
                                "FD.GISPercent," +
                                "FD.PensionPercent, " +
                                "FD.OtherPercent," +
                                "FD.EffectiveDate," +
                                "FD.IsMarried, " +
                                "FD.IsHandicaped," +
                                "FD.HandicapedPercent," +
                                "FD.Proffession, " +
                                " " +
                                "FD.Address," +
                                "FD.PhoneNo," +
                                "FD.IdentificationMark, " +
                                "FD.NomineeType," +
                                "FD.ParentId," +
                                "FD.OrgId," +
                                "PFD.MemberName, " +
                                "FD.CreatedOn," +
                                "FD.ModifiedOn " +
                                "FROM Person_FamilyDetails FD " +
                                "LEFT OUTER JOIN Person_FamilyDetails PFD ON PFD.PersonFamilyID = FD.ParentId " +
                                "WHERE" + "(FD.OrgID = " + plOrgID + ")";

                // The lists are inserted as raw SQL text inside IN (...), which is why they must
                // pass IsSafeIdList first.
                if (psPersonFamilyId != "")
                    sqlStr += " AND  FD.PersonFamilyId IN (" + psPersonFamilyId + ")";
                if (psPersonId != "")
                    sqlStr += " AND  FD.PersonId IN (" + psPersonId + ")";
                if (psNomineeType != "")
                    sqlStr += " AND  FD.NomineeType IN (" + psNomineeType + ")";

                // psSortOn is inserted as raw text. The default names an aliased column, so a
                // caller's sort value must also use the FD or PFD alias wherever a column name
                // exists in both tables.
                sqlStr += " Order by " + psSortOn + "  ";
                // pbSortOrder true appends "Asc" and false appends "DESC". IIf returns object,
                // which string concatenation turns back into text.
                sqlStr = sqlStr + Interaction.IIf(pbSortOrder, "Asc", "DESC");

                var oDataTable = clsDataAccessFunctions.GetData(sqlStr, "", (DataSet)null, "DataSource").Tables[0];
                GetPersonFamilyDetailsRet = oDataTable;

            }
            catch (Exception ex)
            {
                // Any failure, including the validation above, leaves the return variable at its
                // default, so the method returns null.
                Information.Err().Clear();
            }


            return GetPersonFamilyDetailsRet;
        }
        /// <summary>
        /// Releases nothing; it only tells the garbage collector to skip finalization for this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
