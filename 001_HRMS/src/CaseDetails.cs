/*
 * Reads and writes rows of the C_CaseDetails table for one legal case record. Each column is held
 * in a property, and the values are spliced into SQL text passed to the RALNETEC data-access
 * helpers. Create, update and delete each open a transaction through ModVariables, commit on
 * success, and on failure roll back and store an error code and message in VErr rather than
 * throwing. GetCaseDetails builds a filtered, sorted query from optional list arguments.
 * GetCaseDetailsByID loads one row into a fresh instance through Initialise_CaseDetails.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace HRMS
{
	/// <summary>
	/// The instance is both the record being saved and the entry point for queries.
	/// GetCaseDetailsByID returns a separate new object, so the caller's own properties are not
	/// changed by a lookup.
	/// </summary>
	public class CaseDetails : IDisposable
	{
		/// <summary>
		/// Each backing field matches one column of C_CaseDetails of the same name. Properties only
		/// store and return the values and do no validation.
		/// </summary>
		private int _miCaseId;
		private string _msCaseNo;
		private string _msCaseType;
		private int _miPetitionerType;
		private int _miRespondentType;
		private int _miPetitionerId;
		private string _msPetitionerName;
		private int _miRespondentId;
		private string _msRespondentName;		
		private DateTime _mdtFiledOn;
		private float _msAmount;
		private int _msCaseAgainst;
		private int _miCaseOnOfficeId;
		private string _msWorkName;
		private int _miEmpId;
		private string _msReason;
		private string _msDemandType;
		private string _msFinancialYear;
		private int _miStatus;
		private string _msRemarks;
		private int _miCreatedOfficeId;
		
		/// <summary>
		/// Assigned only in the catch blocks of create, update and delete. A successful call does
		/// not clear it, so an error from an earlier call on the same instance stays visible.
		/// </summary>
		public VError VErr;
		
		public CaseDetails()
		{
		}
		
		public int CaseId {
			get { return this._miCaseId; }
			set { this._miCaseId = value; }
		}
		
		public string CaseNo {
			get { return this._msCaseNo; }
			set { this._msCaseNo = value; }
		}
		
		public string CaseType {
			get { return this._msCaseType; }
			set { this._msCaseType = value; }
		}
		
		public int PetitionerId {
			get { return this._miPetitionerId; }
			set { this._miPetitionerId = value; }
		}
		
		public string PetitionerName {
			get { return this._msPetitionerName; }
			set { this._msPetitionerName = value; }
		}
		
		public int RespondentId {
			get { return this._miRespondentId; }
			set { this._miRespondentId = value; }
		}
		
		public string RespondentName {
			get { return this._msRespondentName; }
			set { this._msRespondentName = value; }
		}
		public string Reason {
			get { return this._msReason; }
			set { this._msReason = value; }
		}
		public string DemandType {
			get { return this._msDemandType; }
			set { this._msDemandType = value; }
		}		
		public string FinancialYear {
			get { return this._msFinancialYear; }
			set { this._msFinancialYear = value; }
		}
		public int Status {
			get { return this._miStatus; }
			set { this._miStatus = value; }
		}
		public string Remarks {
			get { return this._msRemarks; }
			set { this._msRemarks = value; }
		}
		
		public int CreatedOfficeId {
			get { return this._miCreatedOfficeId; }
			set { this._miCreatedOfficeId = value; }
		}
        public int PetitionerType
        {
            get { return this._miPetitionerType; }
            set { this._miPetitionerType = value; }
        }

        public int RespondentType
        {
            get { return this._miRespondentType; }
            set { this._miRespondentType = value; }
        }

        public DateTime FiledOn
        {
            get { return this._mdtFiledOn; }
            set { this._mdtFiledOn = value; }
        }

        public float Amount
        {
            get { return this._msAmount; }
            set { this._msAmount = value; }
        }

        public int CaseAgainst
        {
            get { return this._msCaseAgainst; }
            set { this._msCaseAgainst = value; }
        }

        public int CaseOnOfficeId
        {
            get { return this._miCaseOnOfficeId; }
            set { this._miCaseOnOfficeId = value; }
        }

        public string WorkName
        {
            get { return this._msWorkName; }
            set { this._msWorkName = value; }
        }

        public int EmpId
        {
            get { return this._miEmpId; }
            set { this._miEmpId = value; }
        }
		
		/// <summary>
		/// Inserts the current property values as a new row. CaseId is not in the column list, so
		/// the database is expected to assign it.
		/// </summary>
		public void CreateCaseDetails()
		{
			// The flag returned by BeginTransaction is passed by ref to commit or rollback so
			// those helpers can see whether a transaction was opened.
			bool lbTransaction = false;
			try
			{
				lbTransaction = ModVariables.BeginTransaction();
                // Text columns and FiledOn go through GetQuote. Numeric columns are written with
                // ToString, so their text lands in the statement unquoted. The column order in the
                // list must match the value order exactly.
                String lsSql = "INSERT INTO C_CaseDetails(" +
				"CaseNo,CaseType,PetitionerType,PetitionerId,PetitionerName,RespondentType,RespondentId,RespondentName," +
				"Reason,FiledOn,DemandType,Amount,CaseAgainst,caseOnOfficeId," +
				"WorkName,EmpId,FinancialYear,Status,Remarks,CreatedOfficeId) VALUES (" +
                 RALNETEC.DataAccess.clsFunctions.GetQuote(CaseNo) + "," + RALNETEC.DataAccess.clsFunctions.GetQuote (CaseType) + "," +
				 PetitionerType.ToString() + "," + PetitionerId.ToString() + "," + RALNETEC.DataAccess.clsFunctions.GetQuote (PetitionerName) + "," +
                 RespondentType.ToString() + "," + RespondentId.ToString() + "," + RALNETEC.DataAccess.clsFunctions.GetQuote(RespondentName) + "," +
				 RALNETEC.DataAccess.clsFunctions.GetQuote (Reason) + "," + RALNETEC.DataAccess.clsFunctions.GetQuote (FiledOn) + "," + RALNETEC.DataAccess.clsFunctions.GetQuote(DemandType) + "," +
				 Amount.ToString() + "," + CaseAgainst.ToString() + "," + CaseOnOfficeId.ToString() + "," +
				 RALNETEC.DataAccess.clsFunctions.GetQuote(WorkName) + "," + EmpId.ToString() + "," + RALNETEC.DataAccess.clsFunctions.GetQuote(FinancialYear) + "," + Status.ToString() + ", " +
                 RALNETEC.DataAccess.clsFunctions.GetQuote(Remarks) + ", " + CreatedOfficeId.ToString() +
				" )";

                RALNETEC.DataAccess.clsDataAccessFunctions.AddData(lsSql, "C_CaseDetails", "DataSource");
				
				ModVariables.CommitTransaction(ref lbTransaction);
			}
			catch (Exception _e)
			{
                // The failure is logged before rollback with today's date and the exception
                // message. After that, callers see only the generic ERROR_UNKNOWN text through
                // VErr.
                RALNETEC.DataAccess.clsFunctions.ErrorLog(DateTime.Today, "CaseDetails", "CaseDetails", "Create CaseDetails", _e.Message);
							
				ModVariables.RollBackTransaction(ref lbTransaction);
				VErr = new VError();
				long lnErrorNo = ModVariables.ERROR_UNKNOWN;
				string lsMessage = ModVariables.GetErrorMessage(lnErrorNo);
				this.VErr.SetErrorMsg(lnErrorNo, lsMessage);
			}
		}

        /// <summary>
        /// An empty string for any list argument skips that filter. List arguments are
        /// comma-separated. Numeric ones are inserted as written, and text ones pass through
        /// GetQuoteForIn. Any exception, including a rejected list from the checks below, is
        /// swallowed and the method returns null instead of a table.
        /// </summary>
        public DataTable GetCaseDetails(string psCaseId = "", string psCaseNo = "", string psCaseType = "", string psPetitionerType = "", string psPetitionerName = "", string psRespondentType = "", string psRespondentName = "", [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtFiledOnFrom, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtFiledOnTo, string psCaseOnOfficeId = "", string psWorkName = "", string psEmpId = "", string psFinancialYear = "", string psStatus = "", string psCreatedOfficeId = "", string psSortOn = "CaseNo", bool pbSortOrder = true)
        {
            DataTable ldtbl = default(DataTable);
            try
            {
                // The numeric lists and the sort text are checked before any SQL is built. A
                // failing check throws, which leaves the try block at once.
                CheckNumericList(psCaseId);
                CheckNumericList(psPetitionerType);
                CheckNumericList(psRespondentType);
                CheckNumericList(psCaseOnOfficeId);
                CheckNumericList(psEmpId);
                CheckNumericList(psStatus);
                CheckNumericList(psCreatedOfficeId);
                CheckSortOn(psSortOn);

                string lsSQL = "";
                lsSQL = "SELECT CaseId,CaseNo,CaseType,PetitionerType,PetitionerId,PetitionerName," ; 
		        lsSQL = lsSQL + "  RespondentType,RespondentId,RespondentName,Reason,FiledOn," ;
                lsSQL = lsSQL + " DemandType,Amount,CaseAgainst,caseOnOfficeId," ;
                lsSQL = lsSQL + "  WorkName,EmpId,FinancialYear,Status,Remarks,CreatedOfficeId ";
                lsSQL = lsSQL + " from C_CaseDetails" ;
                // The always-true where(1=1) lets every filter below start with " and" whether or
                // not an earlier filter was added. For example, psCaseId "3,7" and psStatus "1"
                // give "where(1=1)  and CaseId in (3,7) and  Status in (1)".
                lsSQL = lsSQL + "  where(1=1) ";

                if (!string.IsNullOrEmpty(psCaseId))
                {
                    lsSQL = lsSQL + " and CaseId in (" + psCaseId + ")";
                }
                if (!string.IsNullOrEmpty(psCaseNo))
                {
                    lsSQL = lsSQL + " and  CaseNo in (" + RALNETEC.DataAccess.clsFunctions.GetQuoteForIn(psCaseNo) + ")";
                }
                if (!string.IsNullOrEmpty(psCaseType))
                {
                    lsSQL = lsSQL + " and  CaseType in (" + RALNETEC.DataAccess.clsFunctions.GetQuoteForIn(psCaseType) + ")";
                }
                if (!string.IsNullOrEmpty(psPetitionerType))
                {
                    lsSQL = lsSQL + " and  PetitionerType in (" + psPetitionerType + ")";
                }
                if (!string.IsNullOrEmpty(psPetitionerName))
                {
                    lsSQL = lsSQL + " and  PetitionerName in (" + RALNETEC.DataAccess.clsFunctions.GetQuoteForIn(psPetitionerName) + ")";
                }
                if (!string.IsNullOrEmpty(psRespondentType))
                {
                    lsSQL = lsSQL + " and  RespondentType in (" + psRespondentType + ")";
                }
                if (!string.IsNullOrEmpty(psRespondentName))
                {
                    lsSQL = lsSQL + " and  RespondentName in (" + RALNETEC.DataAccess.clsFunctions.GetQuoteForIn(psRespondentName) + ")";
                }
                // The filed-on bounds are inclusive. A bound is added only when it differs from
                // the sentinel DateTime built in this comparison, so leaving the optional date out
                // means no bound on that side.
                if (pdtFiledOnFrom != new DateTime(1900, 1, 1))
                {
                    lsSQL = lsSQL + " and  FiledOn >= " + RALNETEC.DataAccess.clsFunctions.GetQuote(pdtFiledOnFrom) + " ";
                }
                if (pdtFiledOnTo != new DateTime(1900, 1, 1))
                {
                    lsSQL = lsSQL + " and  FiledOn <= " + RALNETEC.DataAccess.clsFunctions.GetQuote(pdtFiledOnTo) + " ";
                }
                if (!string.IsNullOrEmpty(psCaseOnOfficeId))
                {
                    lsSQL = lsSQL + " and  CaseOnOfficeId in (" + psCaseOnOfficeId + ")";
                }
                if (!string.IsNullOrEmpty(psWorkName))
                {
                    lsSQL = lsSQL + " and  WorkName in (" + RALNETEC.DataAccess.clsFunctions.GetQuoteForIn(psWorkName) + ")";
                }
                if (!string.IsNullOrEmpty(psEmpId))
                {
                    lsSQL = lsSQL + " and  EmpId in (" + psEmpId + ")";
                }
                if (!string.IsNullOrEmpty(psFinancialYear))
                {
                    lsSQL = lsSQL + " and  FinancialYear in (" + RALNETEC.DataAccess.clsFunctions.GetQuoteForIn(psFinancialYear) + ")";
                }
                if (!string.IsNullOrEmpty(psStatus))
                {
                    lsSQL = lsSQL + " and  Status in (" + psStatus + ")";
                }
                if (!string.IsNullOrEmpty(psCreatedOfficeId))
                {
                    lsSQL = lsSQL + " and  CreatedOfficeId in (" + psCreatedOfficeId + ")";
                }

                // psSortOn is inserted as raw SQL after CheckSortOn. pbSortOrder true gives Asc
                // and false gives DESC, so the defaults end with "Order by CaseNo  Asc".
                lsSQL = lsSQL + " Order by " + psSortOn + "  ";
                lsSQL = lsSQL + ((pbSortOrder == true) ? "Asc" : "DESC");

                // Only the first table of the returned DataSet is used.
                ldtbl = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(lsSQL,"",default (DataSet),"DataSource").Tables [0];                
            }
            catch (Exception)
            {
            }
            return ldtbl;
        }

        /// <summary>
        /// Accepts only digits, whitespace, commas and hyphens. "1, 2,-3" passes, while "1 or 1=1"
        /// throws ArgumentException because of the letters and "=". Null or empty input passes,
        /// matching the skip rule in GetCaseDetails.
        /// </summary>
        private static void CheckNumericList(string psList)
        {
            if (!string.IsNullOrEmpty(psList) && !Regex.IsMatch(psList, @"^[\d\s,\-]*$"))
            {
                throw new ArgumentException("Invalid list of ids.");
            }
        }

        /// <summary>
        /// Allows word characters, whitespace, commas and dots, so "CaseNo, FiledOn" or
        /// "C_CaseDetails.CaseNo" pass. A semicolon, quote or bracket throws ArgumentException.
        /// </summary>
        private static void CheckSortOn(string psSortOn)
        {
            if (!string.IsNullOrEmpty(psSortOn) && !Regex.IsMatch(psSortOn, @"^[\w\s,\.]*$"))
            {
                throw new ArgumentException("Invalid sort column.");
            }
        }

        /// <summary>
        /// Returns null in two cases: when no row has this CaseId, and when the query or copying
        /// throws. Callers cannot tell the two apart.
        /// </summary>
        public CaseDetails GetCaseDetailsByID(long plCaseId)
        {
            CaseDetails lyCaseDetails = default(CaseDetails);
            DataTable ldtCaseDetails = default(DataTable);
            try
            {
                string lsSQL = "SELECT CaseId,CaseNo,CaseType,PetitionerType,PetitionerId,PetitionerName,"+
		        "RespondentType,RespondentId,RespondentName,Reason,FiledOn,"+
                "DemandType,Amount,CaseAgainst,caseOnOfficeId,"+
		        "WorkName,EmpId,FinancialYear,Status,Remarks,CreatedOfficeId "+
                "from C_CaseDetails  where(CaseId = " + plCaseId + ")";
                ldtCaseDetails = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(lsSQL,"",default (DataSet),"DataSource").Tables [0];

                // Only the first row is copied even if several match.
                if (ldtCaseDetails.Rows.Count != 0)
                {
                    lyCaseDetails = new CaseDetails();
                    Initialise_CaseDetails(ref lyCaseDetails, ldtCaseDetails);
                }
                return lyCaseDetails;
            }
            catch (Exception)
            {
            }
            return null;
        }
		
		/// <summary>
		/// Overwrites every column of the row whose CaseId equals this instance's CaseId, so each
		/// property must be set first, not only the changed ones. If no row has that CaseId, the
		/// statement matches nothing.
		/// </summary>
		public void UpdateCaseDetails()
		{
			bool lbTransaction = false;
			try
			{
				lbTransaction = ModVariables.BeginTransaction();
				// RespondentId and Status are passed through GetQuote as text, while the other
				// numeric columns are written bare. int.Parse of an int's own ToString gives back
				// the same value.
				string lsSql =  
				  "UPDATE C_CaseDetails SET CaseNo = " + RALNETEC.DataAccess.clsFunctions.GetQuote(CaseNo) + 
                  ",  CaseType = " + RALNETEC.DataAccess.clsFunctions.GetQuote(CaseType) + 
				  ",  PetitionerType = " + PetitionerType.ToString() +
                  ",  PetitionerId = " + PetitionerId.ToString() +
				  ",  PetitionerName = " + RALNETEC.DataAccess.clsFunctions.GetQuote(PetitionerName) + 
				  ",  RespondentType = " + RespondentType.ToString() +
                  ",  RespondentId = " + RALNETEC.DataAccess.clsFunctions.GetQuote(RespondentId.ToString()) + 
				  ",  RespondentName = " + RALNETEC.DataAccess.clsFunctions.GetQuote(RespondentName) + 
				  ",  Reason = " + RALNETEC.DataAccess.clsFunctions.GetQuote(Reason) + 
				  ",  FiledOn = " + RALNETEC.DataAccess.clsFunctions.GetQuote(FiledOn) + 
				  ",  DemandType = " + RALNETEC.DataAccess.clsFunctions.GetQuote(DemandType) + 
				  ",  Amount = " + Amount.ToString() +
                  ",  CaseAgainst = " + int.Parse (CaseAgainst.ToString()) +
				  ",  caseOnOfficeId = " + int.Parse(CaseOnOfficeId .ToString ()) + 
				  ",  WorkName = " + RALNETEC.DataAccess.clsFunctions.GetQuote(WorkName) + 
                  ",  EmpId = " + int.Parse(EmpId .ToString ()) + 
				  ",  FinancialYear = " + RALNETEC.DataAccess.clsFunctions.GetQuote(FinancialYear) + 
				  ",  Status = " + RALNETEC.DataAccess.clsFunctions.GetQuote(Status.ToString()) + 
				  ",  Remarks = " + RALNETEC.DataAccess.clsFunctions.GetQuote(Remarks) + 
                  ",  CreatedOfficeId = " + int.Parse(CreatedOfficeId .ToString ()) +
                  "  WHERE CaseId = " + int.Parse(CaseId .ToString ()) + " ";

                // Unlike CreateCaseDetails, a failure here is not written to ErrorLog. Only VErr
                // records it.
                RALNETEC.DataAccess.clsDataAccessFunctions.UpdateData(lsSql,"DataSource");
				
				ModVariables.CommitTransaction(ref lbTransaction);
			}
			catch (Exception)
			{
				ModVariables.RollBackTransaction(ref lbTransaction);
				VErr = new VError();
				long lnErrorNo = ModVariables.ERROR_UNKNOWN;
				string lsMessage = ModVariables.GetErrorMessage(lnErrorNo);
				VErr.SetErrorMsg(lnErrorNo, lsMessage);
			}
		}
		
		/// <summary>
		/// Removes the row matching the current CaseId. The other properties are not used.
		/// </summary>
		public void DeleteCaseDetails()
		{			
			bool lbTransaction = false;
			try
			{
				lbTransaction = ModVariables.BeginTransaction();
                string lsSql = "DELETE FROM C_CaseDetails WHERE CaseId = " +  CaseId + "";
					
				RALNETEC.DataAccess.clsDataAccessFunctions.DeleteData(lsSql,"DataSource");
				
				ModVariables.CommitTransaction(ref lbTransaction);
			}
			catch (Exception ex)
			{							
				String lsMessage;
				long lnErrorNo;
				ModVariables.RollBackTransaction(ref lbTransaction);
				VErr = new VError();
				lsMessage = ex.Message;
				// The error is chosen by comparing the whole exception message to the constraint
				// name. Only an exact match maps to ERROR_REFERENCE_WITH_COURTDETAILS; any other
				// text, including a longer message that merely contains the name, falls back to
				// ERROR_UNKNOWN.
				switch (lsMessage) {
					case "FK_C_CourtDetails_C_CaseDetails":
						lnErrorNo = ModVariables.ERROR_REFERENCE_WITH_COURTDETAILS;
						lsMessage = ModVariables.GetErrorMessage(lnErrorNo);
						break;
					default:
						lnErrorNo = ModVariables.ERROR_UNKNOWN;
						lsMessage = ModVariables.GetErrorMessage(lnErrorNo);
						break;
				}
				
				VErr.SetErrorMsg(lnErrorNo, lsMessage);
			}
		}

        /// <summary>
        /// Copies row 0 of the table into the given instance. Convert.ToInt32, ToSingle and
        /// ToDateTime throw on DBNull. Such an exception stops the copy, leaving the later
        /// properties at their defaults, and is not passed on to the caller.
        /// </summary>
        private void Initialise_CaseDetails(ref CaseDetails pyCaseDetails, DataTable pdtCaseDetails)
        {
            try
            {
                // Works through a local alias of the ref parameter. Setting that alias to null
                // afterwards does not clear the caller's reference.
                CaseDetails pyCaseDetails2 = pyCaseDetails;
                pyCaseDetails2.CaseId = Convert.ToInt32(pdtCaseDetails.Rows[0]["CaseId"]);
                pyCaseDetails2.CaseNo = pdtCaseDetails.Rows[0]["CaseNo"].ToString();
                pyCaseDetails2.CaseType = pdtCaseDetails.Rows[0]["CaseType"].ToString();
                pyCaseDetails2.PetitionerType = Convert.ToInt32(pdtCaseDetails.Rows[0]["PetitionerType"]);
                pyCaseDetails2.PetitionerId = Convert.ToInt32(pdtCaseDetails.Rows[0]["PetitionerId"]);
                pyCaseDetails2.PetitionerName = pdtCaseDetails.Rows[0]["PetitionerName"].ToString();
                pyCaseDetails2.RespondentType = Convert.ToInt32(pdtCaseDetails.Rows[0]["RespondentType"]);
                pyCaseDetails2.RespondentId = Convert.ToInt32(pdtCaseDetails.Rows[0]["RespondentId"]);
                pyCaseDetails2.RespondentName = pdtCaseDetails.Rows[0]["RespondentName"].ToString();
                pyCaseDetails2.Reason = pdtCaseDetails.Rows[0]["Reason"].ToString();
                pyCaseDetails2.FiledOn = Convert.ToDateTime(pdtCaseDetails.Rows[0]["FiledOn"]);
                pyCaseDetails2.DemandType = pdtCaseDetails.Rows[0]["DemandType"].ToString();
                pyCaseDetails2.Amount = Convert.ToSingle(pdtCaseDetails.Rows[0]["Amount"]);
                pyCaseDetails2.CaseAgainst = Convert.ToInt32(pdtCaseDetails.Rows[0]["CaseAgainst"]);
                // The column is read as "caseOnOfficeId", matching the spelling used in the SELECT
                // list.
                pyCaseDetails2.CaseOnOfficeId = Convert.ToInt32(pdtCaseDetails.Rows[0]["caseOnOfficeId"]);
                pyCaseDetails2.WorkName = pdtCaseDetails.Rows[0]["WorkName"].ToString();
                pyCaseDetails2.EmpId = Convert.ToInt32(pdtCaseDetails.Rows[0]["EmpId"]);
                pyCaseDetails2.FinancialYear = pdtCaseDetails.Rows[0]["FinancialYear"].ToString();
                pyCaseDetails2.Status = Convert.ToInt32(pdtCaseDetails.Rows[0]["Status"]);
                pyCaseDetails2.Remarks = pdtCaseDetails.Rows[0]["Remarks"].ToString();
                pyCaseDetails2.CreatedOfficeId = Convert.ToInt32(pdtCaseDetails.Rows[0]["CreatedOfficeId"]);
                pyCaseDetails2 = null;
                return;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The class holds no unmanaged resources. Dispose only suppresses finalization, so it is
        /// safe to call more than once.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
