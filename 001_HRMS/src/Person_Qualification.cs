/*
 * Stores, edits, deletes and reads person qualification rows in the Person_Qualification table,
 * with one object doubling as a data holder and a gateway. The create, update and delete methods
 * build SQL from the current property values and run each statement inside a transaction opened
 * and closed through ModVariables. Reads either build a new instance from a single row or return a
 * filtered, joined DataTable. No method throws to the caller: each logs the failure, rolls back
 * where a transaction is open, and reports it by setting VErr to a new VError carrying an error
 * number and message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SEPL.DataAccess;
using Microsoft.VisualBasic;
namespace HRMS
{
    public class Person_Qualification : IDisposable
    {
        private int _miPersonQualificationId;
        private int _miPersonId;
        private int _miCreatedOfficeId;
        private int _miQualificationId;
        /// <summary>
        /// Kept as a string, so the year is quoted into SQL like the other text fields and read
        /// back with Convert.ToString.
        /// </summary>
        private string _msPassingYear;
        private DateTime _mdtVerificationDate;
        private string _msGrade;
        /// <summary>
        /// Held as decimal but exposed through Percentage as double, so every get and set converts
        /// between the two types.
        /// </summary>
        private decimal _mdPercentage;
        private byte _mbtAttemts;
        private string _msSpecialisation;
        private byte _mbtSpecialisationExperience;
        private string _msInstituteName;
        private string _msUniversityName;
        private bool _mbIsBasicQualified;
        private DateTime _mdtCreatedOn;
        private DateTime _mdtModifiedOn;
        private int _miOrgId;
        /// <summary>
        /// Stays null until a method fails; each failure replaces it with a fresh VError, and a
        /// later successful call does not clear it, so a reused instance can still show an older
        /// error.
        /// </summary>
        public VError VErr;
        public Person_Qualification()
        {
           
        }
        public int PersonQualificationId
        {
            get { return this._miPersonQualificationId; }
            set { this._miPersonQualificationId = value; }
        }
        public int PersonId
        {
            get { return this._miPersonId; }
            set { this._miPersonId= value; }
        }
        public int CreatedOfficeId
        {
            get { return this._miCreatedOfficeId; }
            set { this._miCreatedOfficeId= value; }
        }
        public int QualificationId
        {
            get { return this._miQualificationId; }
            set { this._miQualificationId = value; }
        }
        public string PassingYear
        {
            get { return this._msPassingYear; }
            set { this._msPassingYear = value; }
        }
        public DateTime VerificationDate
        {
            get { return this._mdtVerificationDate; }
            set { this._mdtVerificationDate = value; }
        }
        public string Grade
        {
            get { return this._msGrade; }
            set { this._msGrade = value; }
        }
        /// <summary>
        /// The decimal-to-double conversion in the getter can lose precision for values that double
        /// cannot represent exactly.
        /// </summary>
        public double Percentage
        {
            get { return System.Convert.ToDouble(this._mdPercentage); }
            set { this._mdPercentage = Convert.ToDecimal(value); }
        }
        public byte Attemts
        {
            get { return this._mbtAttemts; }
            set { this._mbtAttemts = value; }
        }
        public string Specialisation
        {
            get { return this._msSpecialisation; }
            set { this._msSpecialisation= value; }
        }
        public byte SpecialisationExperience
        {
            get { return this._mbtSpecialisationExperience; }
            set { this._mbtSpecialisationExperience = value; }
        }
        public string InstituteName
        {
            get { return this._msInstituteName; }
            set { this._msInstituteName = value; }
        }
        public string UniversityName
        {
            get { return this._msUniversityName; }
            set { this._msUniversityName = value; }
        }
        public bool IsBasicQualified
        {
            get { return this._mbIsBasicQualified; }
            set { this._mbIsBasicQualified= value; }
        }
        public DateTime CreatedOn
        {
            get { return this._mdtCreatedOn; }
            set { this._mdtCreatedOn= value; }
        }
        public DateTime ModifiedOn
        {
            get { return this._mdtModifiedOn; }
            set { this._mdtModifiedOn= value; }
        }
        public int OrgId
        {
            get { return this._miOrgId; }
            set { this._miOrgId= value; }
        }
        #region "Person_Qualification - Create,Update"
        /// <summary>
        /// Writes every property except PersonQualificationId, which is left out of the column list
        /// and is not set on this object after the insert. Callers must fill PersonId,
        /// QualificationId, OrgId and the dates first; none of them is checked here.
        /// </summary>
        public void CreatePersonQualification()
        {
            // Passed by ref to the commit and rollback calls, so those calls can change it; it
            // starts false so a rollback after a failed BeginTransaction receives false.
            bool lbTransactionActive = false;
            try
            {
                lbTransactionActive = ModVariables.BeginTransaction();
                string strInsert = "INSERT INTO Person_Qualification(PersonId, CreatedOfficeId,QualificationId, PassingYear,VerificationDate,Grade, Percentage,Attemts,Specialisation, SpecialisationExperience,InstituteName, UniversityName,IsBasicQualified,OrgId, CreatedOn, ModifiedOn) VALUES (" + this.PersonId + ", " + CreatedOfficeId + ", " + QualificationId + ",  "+clsFunctions.GetQuote(PassingYear)+ "," + clsFunctions.GetQuote(VerificationDate) + "," + clsFunctions.GetQuote(Grade) + "," + Percentage + ", " + Attemts + "," +
                    " " + clsFunctions.GetQuote(Specialisation) + "," + SpecialisationExperience + ", " + clsFunctions.GetQuote(InstituteName) + " , " + clsFunctions.GetQuote(UniversityName) + "," + IsBasicQualified.GetHashCode() + "," + OrgId + " ," + clsFunctions.GetQuote(CreatedOn) + "," + clsFunctions.GetQuote(ModifiedOn) + " )";
                clsDataAccessFunctions.AddData(strInsert, "Person_Qualification", "DataSource");
                ModVariables.CommitTransaction(ref lbTransactionActive);
            }
            catch (Exception ex)                        
            {
                clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
                ModVariables.RollBackTransaction(ref lbTransactionActive);
                VErr = new VError();
                long nErrorId;
                string sErrorMssg;
                string sErrMsg = ex.Message;
                // The whole exception message must equal a constraint name exactly for a specific
                // error to be chosen; any other text, including a longer message that merely
                // contains the name, falls to ERROR_UNKNOWN.
                switch (sErrMsg)
                {
                    case "FK_Person_Qualification_Person":
                        nErrorId = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
                        sErrorMssg = ModVariables.GetErrorMessage(nErrorId);
                        break;
                    // A failure on the qualification foreign key is reported with the
                    // ERROR_NO_SUCH_DEPARTMENT_EXIST number.
                    case "FK_Person_Qualification_Record$Qualification":
                        nErrorId = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
                        sErrorMssg = ModVariables.GetErrorMessage(nErrorId);
                        break;
                    default:
                        nErrorId = ModVariables.ERROR_UNKNOWN;
                        sErrorMssg = ModVariables.GetErrorMessage(nErrorId);
                        break;
                }
                VErr.SetErrorMsg(nErrorId, sErrorMssg);
                // Returning from the catch means the caller sees no exception and must check VErr
                // to learn that the insert failed.
                return;            
            }
            finally
            { }
        }
        /// <summary>
        /// Overwrites the row whose key equals PersonQualificationId, so that property must already
        /// hold the key of an existing row, for example one loaded through GetQualificationById.
        /// </summary>
        public void UpdatePersonQualification()
        {
            bool lbTransactionActive = false;
            try
            {
                lbTransactionActive = ModVariables.BeginTransaction();
                // PersonId, CreatedOfficeId and OrgId are not in the SET list, so an update never
                // moves a qualification to another person, office or organisation; CreatedOn is
                // written back, so it must still hold the loaded value to stay unchanged.
                string strUpdate = "UPDATE Person_Qualification SET QualificationId =" + QualificationId + ", PassingYear = " + clsFunctions.GetQuote(PassingYear) +
                ", VerificationDate =" + clsFunctions.GetQuote(VerificationDate) + " , Grade = " + clsFunctions.GetQuote(Grade) + ", Percentage =" + Percentage +
                ", Attemts = " + Attemts + ", Specialisation = " + clsFunctions.GetQuote(Specialisation) + ", SpecialisationExperience = " + SpecialisationExperience
                + ", InstituteName= " + clsFunctions.GetQuote(InstituteName) + ", UniversityName = " + clsFunctions.GetQuote(UniversityName) +
               ", IsBasicQualified = " + IsBasicQualified.GetHashCode() + ", CreatedOn = " + clsFunctions.GetQuote(CreatedOn) + ", ModifiedOn = " + clsFunctions.GetQuote(ModifiedOn)+
                " WHERE PersonQualificationId = " + PersonQualificationId + " ";
                clsDataAccessFunctions.UpdateData(strUpdate, "DataSource");
                ModVariables.CommitTransaction(ref lbTransactionActive);
            }
            catch (Exception ex)                        
            {
                clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
                ModVariables.RollBackTransaction(ref lbTransactionActive);
                VErr = new VError();
                long nErrorId;
                string sErrorMssg;
                string sErrMsg = ex.Message;
                // Same message-to-error mapping as in CreatePersonQualification, so both methods
                // report the same error numbers for the same constraint failures.
                switch (sErrMsg)
                {
                    case "FK_Person_Qualification_Person":
                        nErrorId = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
                        sErrorMssg = ModVariables.GetErrorMessage(nErrorId);
                        break;
                    case "FK_Person_Qualification_Record$Qualification":
                        nErrorId = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
                        sErrorMssg = ModVariables.GetErrorMessage(nErrorId);
                        break;
                    default:
                        nErrorId = ModVariables.ERROR_UNKNOWN;
                        sErrorMssg = ModVariables.GetErrorMessage(nErrorId);
                        break;
                }
                VErr.SetErrorMsg(nErrorId, sErrorMssg);
                return;     
            }
            finally
            { }
        }
        /// <summary>
        /// Removes the single row keyed by PersonQualificationId; the other properties play no
        /// part.
        /// </summary>
        public void DeletePersonQualification()
        {
            bool lbTransactionActive = false;
            try
            {
                lbTransactionActive = ModVariables.BeginTransaction();
                string strDelete = "DELETE FROM Person_Qualification  WHERE PersonQualificationId = " + PersonQualificationId + " ";
                clsDataAccessFunctions.DeleteData(strDelete, "DataSource");
                ModVariables.CommitTransaction(ref lbTransactionActive);
            }
            catch (Exception ex)
            {
                clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
                ModVariables.RollBackTransaction(ref lbTransactionActive);
                VErr = new VError();
                long nErrorId;
                string sErrorMssg;
                string sErrMsg = ex.Message;
                        // Unlike create and update, every failure here maps to ERROR_UNKNOWN, with
                        // no check against constraint names.
                        nErrorId = ModVariables.ERROR_UNKNOWN;
                        sErrorMssg = ModVariables.GetErrorMessage(nErrorId);
                VErr.SetErrorMsg(nErrorId, sErrorMssg);
            }
        }

        #endregion

        #region "Person_Qualification- GetQualificationById"
        /// <summary>
        /// Returns a new Person_Qualification filled from the matching row, or null when no row
        /// matches or the query fails; the instance it is called on is not changed, apart from VErr
        /// on failure.
        /// </summary>
        public object GetQualificationById(long plQualificationID)
        {
            string sSql;
            DataTable dtQualification;
            object functionReturnValue = null;
            Person_Qualification pyQualification = null;
            try
            {   
                // Conversion.Str writes a leading space before non-negative numbers, so an id of
                // 42 becomes " 42" after the equals sign, which SQL still reads as 42.
                sSql = " SELECT PersonQualificationId,PersonId, CreatedOfficeId, QualificationId, PassingYear, " +
                        " VerificationDate,Grade,Percentage,Attemts, Specialisation, SpecialisationExperience," +
                        " InstituteName, UniversityName, IsBasicQualified,OrgId, CreatedOn,ModifiedOn " +
                        " FROM Person_Qualification WHERE PersonQualificationId = " + Microsoft.VisualBasic.Conversion.Str(plQualificationID) + "";
                dtQualification = clsDataAccessFunctions.GetData(sSql, "", null, "DataSource").Tables[0];
                // With zero rows pyQualification stays null, so the method returns null without
                // setting VErr, which is how a caller tells "not found" apart from an error.
                if (dtQualification.Rows.Count != 0)
                {
                    pyQualification = new Person_Qualification();
                    // Initialise_Qualification can throw on a row it cannot convert; that
                    // exception lands in the catch below, so the caller gets null and an error in
                    // VErr.
                    Initialise_Qualification(ref pyQualification, dtQualification);
                }
                functionReturnValue = pyQualification;
            }
            catch (Exception ex)                        
            {
                clsFunctions.ErrorLog(DateAndTime.Today, "Person_Qualification", "Person_Qualification", "GetQualificationById", ex.Message);
                VErr = new VError();
                VErr.SetErrorMsg(ModVariables.ERROR_UNKNOWN, ModVariables.GetErrorMessage(ModVariables.ERROR_UNKNOWN));
            }
            finally
            {
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Copies only the first row of the table into the given object, column by column, and lets
        /// any conversion failure propagate to the caller.
        /// </summary>
        private void Initialise_Qualification(ref Person_Qualification pyQualification, DataTable pdtQualification)
        {
            try
            {
                {
                    // The local alias only shortens the property assignments; setting it to null
                    // at the end clears the alias, not the caller's object.
                    var with1 = pyQualification;
                    // Convert.ToByte throws OverflowException for values above 255 and
                    // InvalidCastException for DBNull, which ends the copy part way.
                    with1.Attemts = System.Convert.ToByte(pdtQualification.Rows[0]["Attemts"]);
                    with1.CreatedOfficeId =System.Convert.ToInt32((pdtQualification.Rows[0]["CreatedOfficeId"]));
                    // Convert.ToString turns a DBNull column into an empty string, so null text
                    // columns come back as "" rather than null.
                    with1.Grade = System.Convert.ToString(pdtQualification.Rows[0]["Grade"]);
                    with1.InstituteName = System.Convert.ToString(pdtQualification.Rows[0]["InstituteName"]);
                    with1.IsBasicQualified = System.Convert.ToBoolean(pdtQualification.Rows[0]["IsBasicQualified"]);
                    with1.PassingYear = System.Convert.ToString(pdtQualification.Rows[0]["PassingYear"]);
                    with1.Percentage= System.Convert.ToDouble (pdtQualification.Rows[0]["Percentage"]);
                    with1.Specialisation = System.Convert.ToString(pdtQualification.Rows[0]["Specialisation"]);
                    with1.SpecialisationExperience = System.Convert.ToByte(pdtQualification.Rows[0]["SpecialisationExperience"]);
                    with1.UniversityName = System.Convert.ToString(pdtQualification.Rows[0]["UniversityName"]);
                    // A DBNull VerificationDate, CreatedOn or ModifiedOn makes Convert.ToDateTime
                    // throw, so every row read here needs all three dates.
                    with1.VerificationDate = System.Convert.ToDateTime(pdtQualification.Rows[0]["VerificationDate"]);
                    with1.CreatedOn = System.Convert.ToDateTime(pdtQualification.Rows[0]["CreatedOn"]);
                    with1.ModifiedOn = System.Convert.ToDateTime(pdtQualification.Rows[0]["ModifiedOn"]);
                    with1.QualificationId = System.Convert.ToInt32(pdtQualification.Rows[0]["QualificationId"]);
                    with1.PersonQualificationId =System.Convert.ToInt32(pdtQualification.Rows[0]["PersonQualificationId"]);
                    with1.PersonId = System.Convert.ToInt32(pdtQualification.Rows[0]["PersonId"]);
                    with1.OrgId = System.Convert.ToInt32(pdtQualification.Rows[0]["OrgId"]);
                    with1 = null;
                }
            }
            catch (Exception ex)                        
            {
                throw;
            }
            finally
            {
            }
        }
        #endregion

        #region "Get - Person Qualification List"
        /// <summary>
        /// Returns the qualification rows of one organisation, with optional filters, or null if
        /// the query fails. The inner joins keep only qualifications whose person exists and whose
        /// person has a matching designation; the left join keeps rows with no qualification record
        /// and leaves QualificationType null for them.
        /// </summary>
        public DataTable GetPersonQualification(long plOrgID, string psPersonQualificationId = "", string psPersonId = "",
             string psQualificationId = "", string psSortOn = "PersonId", bool pbSortOrder = true, DateTime pdtVerificationFromDate = default(DateTime),
             DateTime pdtVerificationToDate = default(DateTime))
        {
            string sSql;
            DataTable dtPersonIntimation = null;
            try
            {
                sSql = " SELECT PQ.PersonQualificationId,PQ.PersonId, PQ.CreatedOfficeId, PQ.QualificationId, PQ.PassingYear, " +
                          "PQ.VerificationDate,PQ.Grade,PQ.Percentage,PQ.Attemts, PQ.Specialisation, PQ.SpecialisationExperience," +
                        "PQ.InstituteName, PQ.UniversityName, PQ.IsBasicQualified,PQ.OrgId, PQ.CreatedOn, PQ.ModifiedOn," +
                        "RQ.QualificationType, Dsg.DesignationName " +
                    " FROM Person_Qualification PQ Inner JOIN Person P ON P.PersonID = PQ.PersonID " +
                    " Inner JOIN Designation Dsg ON Dsg.DesignationID = P.DesignID " +
                    " LEFT OUTER JOIN Record$Qualification RQ ON RQ.QualificationId = PQ.QualificationId" +
                    " WHERE(PQ.OrgID = " + plOrgID + ")";
                // Each id filter accepts a comma-separated list, which ToIdList reduces to whole
                // numbers before it goes into the IN clause.
                if (!string.IsNullOrEmpty(psPersonQualificationId)) sSql += " AND  PQ.PersonQualificationId IN (" + ToIdList(psPersonQualificationId) + ")";
                if (!string.IsNullOrEmpty(psPersonId)) sSql += " AND  PQ.PersonId IN (" + ToIdList(psPersonId) + ")";
                if (!string.IsNullOrEmpty(psQualificationId)) sSql += " AND  PQ.QualificationId IN (" + ToIdList(psQualificationId) + ")";
                // default(DateTime) means "no bound", so each date limit is added only when the
                // caller passes a real date.
                if (DateTime.Compare(pdtVerificationFromDate, default(DateTime)) != 0) sSql += " AND PQ.VerificationDate >= " + clsFunctions.GetQuote(pdtVerificationFromDate.ToString("MM-dd-yyyy 00:00:00.000"));
                // The upper bound is pinned to 23:59:59.000 of the given day, so a to-date of 5
                // March includes readings made during 5 March up to that time.
                if (DateTime.Compare(pdtVerificationToDate, default(DateTime)) != 0) sSql += " AND PQ.VerificationDate <= " + clsFunctions.GetQuote(pdtVerificationToDate.ToString("MM-dd-yyyy 23:59:59.000"));
                // Anything other than a plain identifier, including null, is replaced by PersonId;
                // for example "Name DESC" fails the pattern and sorting falls back to PersonId.
                if (psSortOn == null || !System.Text.RegularExpressions.Regex.IsMatch(psSortOn, "^[A-Za-z_][A-Za-z0-9_]*$")) psSortOn = "PersonId";
                // The column is prefixed with the Person alias P, so psSortOn must name a column
                // of the Person table for the query to run.
                sSql = sSql + " Order by P." + psSortOn + "  ";
                // pbSortOrder true sorts ascending and false descending.
                sSql = sSql + (pbSortOrder == true ? "Asc" : "DESC") + "";
                dtPersonIntimation = clsDataAccessFunctions.GetData(sSql, "", null, "DataSource").Tables[0];
            }
            catch (Exception ex)
            {
                clsFunctions.ErrorLog(DateAndTime.Today, "Person_Qualification", "Person_Qualification", "GetPersonQualification", ex.Message);
                VErr = new VError();
                VErr.SetErrorMsg(ModVariables.ERROR_UNKNOWN, ModVariables.GetErrorMessage(ModVariables.ERROR_UNKNOWN));
            }
            finally
            {
            }
            return dtPersonIntimation;
        }

        /// <summary>
        /// Keeps only the parts of a comma-separated string that parse as long and rebuilds them in
        /// canonical form. Example: " 3, x ,07" gives "3,7". When nothing parses, for example "abc"
        /// or ",", it returns "NULL", so the IN clause matches no rows instead of breaking the
        /// query.
        /// </summary>
        private static string ToIdList(string psIds)
        {
            List<string> lstIds = new List<string>();
            foreach (string sId in psIds.Split(','))
            {
                long lId;
                // Trimming first lets spaces around each id pass; anything else non-numeric, and
                // any number outside the long range, is dropped.
                if (long.TryParse(sId.Trim(), out lId)) lstIds.Add(lId.ToString());
            }
            return lstIds.Count == 0 ? "NULL" : string.Join(",", lstIds);
        }
        #endregion
        /// <summary>
        /// Releases nothing itself; it only tells the garbage collector not to run a finaliser for
        /// this object, and the class declares none.
        /// </summary>
        public void Dispose()

        {
            GC.SuppressFinalize(this);
        }

    }
}
