/*
 * Holds one in-charge assignment row, linking a person to an office and an optional location
 * mapping over a date range, and reads and writes it in the Location_InChargeDetails table as SQL
 * text built from its properties. Create, update and delete each open a transaction through
 * ModVariables, run one statement, commit, and on an exception roll back and turn the exception
 * message into an error number and message kept in VErr. The two single-row lookups return a new
 * instance filled from the first result row, or null. The list query first checks its string
 * filters against patterns and returns a DataTable. VErr is set only on failure and no call clears
 * it, so a value from an earlier failure stays until a later failure replaces it.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data;
using System.Text.RegularExpressions;
namespace HRMS
{
	public class Location_InChargeDetails : IDisposable
	{
		
		/// <summary>
		/// Maps to the LocInchargeId column and is the key that the update and delete statements
		/// match on.
		/// </summary>
		private int _miLocationInchargeId;
		private int _miCreatedOfficeId;
		/// <summary>
		/// Zero stands for "no mapping": it is written as SQL NULL, and a NULL read back becomes 0
		/// again.
		/// </summary>
		private int _miLocationMappingId;
		/// <summary>
		/// Stored in the InChargeId column; the list query joins that column to Person.PersonId to
		/// get the name.
		/// </summary>
		private int _miInChageId;
		/// <summary>
		/// This is the column the latest-assignment lookup and the psLocationId filter match on.
		/// </summary>
		private int _miInChargeCreatedOfficeId;
		private System.DateTime _mdtFromDate;
		private System.DateTime _mdtToDate;
		private System.DateTime _mdtCreatedOn;
		private System.DateTime _mdtModifiedOn;
		private int _miOrgId;
		
		/// <summary>
		/// Stays null until a create, update or delete fails.
		/// </summary>
		public VError VErr;
		
		public Location_InChargeDetails()
		{
		}
		
		public int LocationInchargeId {
			get { return _miLocationInchargeId; }
			set { _miLocationInchargeId = value; }
		}
		
		public int CreatedOfficeId {
			get { return _miCreatedOfficeId; }
			set { _miCreatedOfficeId = value; }
		}
		
		public int LocationMappingId {
			get { return _miLocationMappingId; }
			set { _miLocationMappingId = value; }
		}
		
		public int InChageId {
			get { return _miInChageId; }
			set { _miInChageId = value; }
		}
		
		public int InChargeCreatedOfficeId {
			get { return _miInChargeCreatedOfficeId; }
			set { _miInChargeCreatedOfficeId = value; }
		}
		
		public System.DateTime FromDate {
			get { return _mdtFromDate; }
			set { _mdtFromDate = value; }
		}
		
		public System.DateTime ToDate {
			get { return _mdtToDate; }
			set { _mdtToDate = value; }
		}
		
		public System.DateTime CreatedOn {
			get { return _mdtCreatedOn; }
			set { _mdtCreatedOn = value; }
		}
		
		public System.DateTime ModifiedOn {
			get { return _mdtModifiedOn; }
			set { _mdtModifiedOn = value; }
		}
		
		public int OrgId {
			get { return _miOrgId; }
			set { _miOrgId = value; }
		}
		
		/// <summary>
		/// Inserts the current property values; LocInchargeId is not in the column list, so the
		/// database supplies it and LocationInchargeId is not updated with the new key.
		/// </summary>
		public void CreateLocationInChageDetails()
		{
			bool blnTransactionOn = new bool();
			try {
				string strSQL = null;
				
				// The returned flag is passed by ref to the commit or rollback call so they act on
				// the transaction opened here.
				blnTransactionOn = ModVariables.BeginTransaction();
				
				strSQL = "INSERT INTO Location_InChargeDetails(CreatedOfficeId, LocationMappingId,InChargeId, InChargeCreatedOfficeId,FromDate,ToDate, OrgId,CreatedOn,ModifiedOn) VALUES (" + CreatedOfficeId + ", " + Interaction.IIf(Conversions.ToDouble(LocationMappingId.ToString()) == 0, "NULL", LocationMappingId) + ", " + InChageId + ",  " + InChargeCreatedOfficeId + "," + RALNETEC.DataAccess.clsFunctions.GetQuote(FromDate, false) + ", " + RALNETEC.DataAccess.clsFunctions.GetQuote(ToDate, false) + "," + OrgId + "," + RALNETEC.DataAccess.clsFunctions.GetQuote(CreatedOn, false) + "," + RALNETEC.DataAccess.clsFunctions.GetQuote(ModifiedOn, false) + " )";
				
				
				
				RALNETEC.DataAccess.clsDataAccessFunctions.AddData(strSQL, "Location_InChargeDetails", "DataSource");
				ModVariables.CommitTransaction(ref blnTransactionOn);
				return;
			} catch (Exception ex) {
				RALNETEC.DataAccess.clsFunctions.ErrorLog(DateAndTime.Today, "Exp_ServiceDetail", " Exp_ServiceDetail", "Create_Exp_ServiceDetail", ex.Message);
				ModVariables.RollBackTransaction(ref blnTransactionOn);
				VErr = new VError();
				string strErrorMsg = ex.Message;
				long lngErrorNo = 0;
				string strErrMessage = null;
				// The whole exception message must equal a constraint name exactly; a message with
				// any other text, such as a full driver message naming the constraint, falls to
				// ERROR_UNKNOWN.
				switch (strErrorMsg) {
					case "FK_Location_InChargeDetails_Organisation":
						lngErrorNo = ModVariables.ERROR_NO_SUCH_ORGANISATION;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
					case "FK_Location_InChargeDetails_Person":
						lngErrorNo = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
					case "FK_Location_InChargeDetails_Record$LocationMapping":
						lngErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
					// A clash on this index is reported as a duplicate office in-charge; only the
					// insert path maps it.
					case "IX_Location_InChargeDetails":
						lngErrorNo = ModVariables.ERROR_DUPLICATE_OFFICE_INCHARGE;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
					default:
						lngErrorNo = ModVariables.ERROR_UNKNOWN;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
				}
				
				VErr.SetErrorMsg(lngErrorNo, strErrMessage);
			}
		}
		
		/// <summary>
		/// Writes only LocationMappingId, FromDate, ToDate and ModifiedOn to the row keyed by
		/// LocationInchargeId; the office ids, person, OrgId and CreatedOn keep their stored
		/// values.
		/// </summary>
		public void UpdateLocationInChageDetails()
		{
			bool blnTransactionOn = new bool();
			try {
				string strSQL = null;
				
				blnTransactionOn = ModVariables.BeginTransaction();
				
				
				strSQL = "UPDATE Location_InChargeDetails SET " + "LocationMappingId = " + Interaction.IIf(Conversions.ToDouble(LocationMappingId.ToString()) == 0, "NULL", LocationMappingId) + ", " + "FromDate = " + RALNETEC.DataAccess.clsFunctions.GetQuote(FromDate, false) + ", " + " ToDate = " + RALNETEC.DataAccess.clsFunctions.GetQuote(ToDate, false) + ", " + "ModifiedOn = " + RALNETEC.DataAccess.clsFunctions.GetQuote(ModifiedOn, false) + " WHERE LocInchargeId = " + LocationInchargeId + " ";
				
				RALNETEC.DataAccess.clsDataAccessFunctions.UpdateData(strSQL, "DataSource");
				ModVariables.CommitTransaction(ref blnTransactionOn);
				return;
			} catch (Exception ex) {
				RALNETEC.DataAccess.clsFunctions.ErrorLog(DateAndTime.Today, "Exp_ServiceDetail", " Exp_ServiceDetail", "Create_Exp_ServiceDetail", ex.Message);
				ModVariables.RollBackTransaction(ref blnTransactionOn);
				VErr = new VError();
				string strErrorMsg = ex.Message;
				long lngErrorNo = 0;
				string strErrMessage = null;
				// There is no case for the IX_Location_InChargeDetails index here, so a duplicate
				// on update is reported as ERROR_UNKNOWN.
				switch (strErrorMsg) {
					case "FK_Location_InChargeDetails_Organisation":
						lngErrorNo = ModVariables.ERROR_NO_SUCH_ORGANISATION;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
					case "FK_Location_InChargeDetails_Person":
						lngErrorNo = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
					case "FK_Location_InChargeDetails_Record$LocationMapping":
						lngErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
					default:
						lngErrorNo = ModVariables.ERROR_UNKNOWN;
						strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
						break;
				}
				
				VErr.SetErrorMsg(lngErrorNo, strErrMessage);
			}
		}
		
		/// <summary>
		/// Deletes the row keyed by LocationInchargeId; every failure is reported as ERROR_UNKNOWN.
		/// </summary>
		public void DeleteLocationInChageDetails()
		{
			bool blnTransactionOn = new bool();
			try {
				string strSQL = null;
				
				blnTransactionOn = ModVariables.BeginTransaction();
				
				strSQL = "DELETE FROM Location_InChargeDetails WHERE LocInchargeId = " + LocationInchargeId + " ";
				
				RALNETEC.DataAccess.clsDataAccessFunctions.DeleteData(strSQL, "DataSource");
				ModVariables.CommitTransaction(ref blnTransactionOn);
			} catch (Exception ex) {
				RALNETEC.DataAccess.clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
				ModVariables.RollBackTransaction(ref blnTransactionOn);
				VErr = new VError();
				string strErrorMsg = ex.Message;
				long lngErrorNo = 0;
				string strErrMessage = null;
				lngErrorNo = ModVariables.ERROR_UNKNOWN;
				strErrMessage = ModVariables.GetErrorMessage(lngErrorNo);
				VErr.SetErrorMsg(lngErrorNo, strErrMessage);
			}
		}
		
		/// <summary>
		/// Returns a Location_InChargeDetails typed as object, so callers must cast it; it is null
		/// when no row matches or the query throws.
		/// </summary>
		public object GetLocationInChageDetailsById(long plLocInchargeId)
		{
			try {
				Location_InChargeDetails mLocationInchargeDetails = null;
				string strSQL = null;
				
				System.Data.DataTable dtLocationInchargeDetails = null;
				strSQL = "SELECT  LocInchargeId,CreatedOfficeId, LocationMappingId,InChargeId, InChargeCreatedOfficeId,FromDate,ToDate, OrgId,CreatedOn,ModifiedOn FROM Location_InChargeDetails WHERE LocInchargeId = " + plLocInchargeId + "";
				dtLocationInchargeDetails = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(strSQL, "", null, "DataSource").Tables[0];
				
				if (dtLocationInchargeDetails.Rows.Count > 0) {
					mLocationInchargeDetails = new Location_InChargeDetails();
					Initialise_LocationInChargeDetails(ref mLocationInchargeDetails, dtLocationInchargeDetails);
				}
				return mLocationInchargeDetails;
			} catch (Exception ex) {
				System.Exception exc = ex;
			}
			return null;
		}
		
		/// <summary>
		/// Returns the caller's latest assignment for an office: the subquery picks the greatest
		/// FromDate. For rows dated 1 Jan and 1 Mar, the 1 Mar row is returned, and if two rows
		/// share that date only the first one returned is used.
		/// </summary>
		public object GetInChageDetailsByLocationId(long plLocationId)
		{
			try {
				Location_InChargeDetails mLocationInchargeDetails = null;
				string strSQL = null;
				System.Data.DataTable dtLocationInchargeDetails = null;
				strSQL = "SELECT  LocInchargeId,CreatedOfficeId, LocationMappingId,InChargeId, InChargeCreatedOfficeId,FromDate,ToDate, OrgId,CreatedOn,ModifiedOn FROM Location_InChargeDetails WHERE InChargeCreatedOfficeId = " + plLocationId + "  AND FromDate = (SELECT Max(FromDate) FROM Location_InChargeDetails WHERE InChargeCreatedOfficeId = " + plLocationId + ") ";
				
				dtLocationInchargeDetails = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(strSQL, "", null, "DataSource").Tables[0];
				
				if (dtLocationInchargeDetails.Rows.Count > 0) {
					mLocationInchargeDetails = new Location_InChargeDetails();
					Initialise_LocationInChargeDetails(ref mLocationInchargeDetails, dtLocationInchargeDetails);
				}
				return mLocationInchargeDetails;
			} catch (Exception ex) {
				System.Exception exc = ex;
			}
			return null;
		}
		
		/// <summary>
		/// Copies the first row's columns into the given instance. Because an exception is caught
		/// here, the caller still gets a non-null instance when a conversion fails. Fields set
		/// before the failing column keep their values and later ones stay at defaults. For
		/// example, a NULL ToDate makes Convert.ToDateTime throw first, leaving every field at its
		/// default.
		/// </summary>
		private void Initialise_LocationInChargeDetails(ref Location_InChargeDetails pyLocationInChargeDetails, DataTable pdtLocationInChargeDetails)
		{
			try {
				Location_InChargeDetails ly = pyLocationInChargeDetails;
				
				ly.ToDate = System.Convert.ToDateTime(pdtLocationInChargeDetails.Rows[0]["ToDate"]);
				ly.FromDate = System.Convert.ToDateTime(pdtLocationInChargeDetails.Rows[0]["FromDate"]);
				ly.InChageId = System.Convert.ToInt32(pdtLocationInChargeDetails.Rows[0]["InChargeId"]);
				ly.InChargeCreatedOfficeId = System.Convert.ToInt32(pdtLocationInChargeDetails.Rows[0]["InChargeCreatedOfficeId"]);
				ly.LocationInchargeId = System.Convert.ToInt32(pdtLocationInChargeDetails.Rows[0]["LocInchargeId"]);
				// Only LocationMappingId accepts NULL; it becomes 0, matching the zero-as-NULL
				// rule used when writing.
				ly.LocationMappingId = pdtLocationInChargeDetails.Rows[0]["LocationMappingId"] is DBNull ? 0 : System.Convert.ToInt32(pdtLocationInChargeDetails.Rows[0]["LocationMappingId"]);
				ly.OrgId = System.Convert.ToInt32(pdtLocationInChargeDetails.Rows[0]["OrgId"]);
				ly.CreatedOfficeId = System.Convert.ToInt32(pdtLocationInChargeDetails.Rows[0]["CreatedOfficeId"]);
				ly.CreatedOn = System.Convert.ToDateTime(pdtLocationInChargeDetails.Rows[0]["CreatedOn"]);
				ly.ModifiedOn = System.Convert.ToDateTime(pdtLocationInChargeDetails.Rows[0]["ModifiedOn"]);
				// Clears only the local alias; the caller's instance keeps the values set above.
				ly = null;
				return;
			} catch (Exception ex) {
				System.Exception exc = ex;
			}
		}
		
		/// <summary>
		/// Accepts null, empty, or comma-separated integers with an optional minus sign and
		/// surrounding spaces: "1, -2,3" passes, while "1;2" and "1,,2" fail.
		/// </summary>
		private static bool IsSafeIdList(string psList)
		{
			return psList == null || psList.Length == 0 || Regex.IsMatch(psList, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$");
		}
		
		/// <summary>
		/// Accepts one or more comma-separated identifiers made of a letter or underscore followed
		/// by word characters or dots. "LI.FromDate, P.Name" passes, but "FromDate DESC" fails on
		/// the inner space and null fails.
		/// </summary>
		private static bool IsSafeSortColumn(string psSortOn)
		{
			return psSortOn != null && Regex.IsMatch(psSortOn, @"^\s*[A-Za-z_][\w.]*(\s*,\s*[A-Za-z_][\w.]*)*\s*$");
		}
		
		/// <summary>
		/// Always filters on OrgID and adds an IN filter for each non-empty id list. It returns
		/// null both when a check fails and when the query throws, so null does not tell the two
		/// apart.
		/// </summary>
		public System.Data.DataTable GetLocationInChargeDetails(long plOrgID, string psLocInchargeId = "", string psInChargeId = "", string psSortOn = "LI.LocInchargeId", bool pbSortOrder = true, string psLocationId = "")
		{
		
			try {
				string strSQL = null;
				DataTable dt = null;
				
				// Every list is checked before any SQL is built, because the lists and the sort
				// text are pasted into the statement as they are.
				if (!IsSafeIdList(psLocInchargeId) || !IsSafeIdList(psInChargeId) || !IsSafeIdList(psLocationId) || !IsSafeSortColumn(psSortOn)) {
					return null;
				}
				
				strSQL = "SELECT  LI.LocInchargeId,LI.CreatedOfficeId, LI.LocationMappingId,LI.InChargeId, LI.InChargeCreatedOfficeId,LI.FromDate,LI.ToDate, LI.OrgId,LI.CreatedOn,LI.ModifiedOn,P.Name  FROM Location_InChargeDetails LI LEFT OUTER JOIN Person P  ON LI.InChargeId = P.PersonId  WHERE LI.OrgID = " + plOrgID + "";
				
				if (Strings.StrComp(psLocInchargeId, "", Constants.vbTextCompare) != 0) {
					strSQL = strSQL + " AND  LI.LocInchargeId IN (" + psLocInchargeId + ")";
				}
				
				if (Strings.StrComp(psInChargeId, "", Constants.vbTextCompare) != 0) {
					strSQL = strSQL + " AND  LI.InChargeId IN (" + psInChargeId + ")";
				}
				if (Strings.StrComp(psLocationId, "", Constants.vbTextCompare) != 0) {
					strSQL = strSQL + " AND  LI.InChargeCreatedOfficeId IN (" + psLocationId + ")";
				}
				
				
				// The direction is appended once after the whole sort text, so with "LI.FromDate,
				// P.Name" and pbSortOrder false only P.Name gets DESC and LI.FromDate sorts
				// ascending by the SQL default.
				strSQL = strSQL + " Order by " + psSortOn + "  ";
				strSQL = Conversions.ToString(Operators.ConcatenateObject(strSQL, Interaction.IIf(pbSortOrder, "Asc", "DESC")));
				
				// Only the first table of the returned DataSet is used.
				dt = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(strSQL, "", null, "DataSource").Tables[0];
				return dt;
		
			} catch (Exception ex) {
				System.Exception exc = ex;
				
			}
			return null;
		}
		
		/// <summary>
		/// Releases nothing; it only stops finalization, since the class holds no disposable
		/// fields.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
	
}
