/*
 * Reads and writes rows of the C_OICDetails table, where each row links a case, a court, an office
 * and an employee to a date range, an approval number, an order date and an authority. Callers
 * fill the properties and then call the create, update or delete method, which builds a SQL
 * statement from those properties and runs it in a transaction. A failed write rolls the
 * transaction back and leaves an error code and message in VErr. The reads return either a
 * filtered, sorted DataTable or a new instance filled from one row, and both return null when they
 * find nothing or fail.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.MyServices;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows;

namespace HRMS
{
	/// <summary>
	/// Each instance is both the data holder and the gateway: the write methods read this
	/// instance's own properties, while the read-by-id method returns a separate new instance.
	/// </summary>
	public class OICAppointmentDetails : IDisposable
	{
		private int _miOICId;

		/// <summary>
		/// Case and court ids are held as strings but exposed as integers, so every get and set
		/// converts between the two forms.
		/// </summary>
		private string _miCaseId;

		private string _miCourtId;

		private int _miOfficeId;

		private int _miEmId;

		private DateTime _mdtFromDate;

		private DateTime _mdtToDate;

		private string _msApprovalNo;

		private DateTime _mdtOrderDate;

		private int _miAppAuthorityId;

		private string _msRemarks;

		/// <summary>
		/// Assigned only inside the catch blocks of the write methods, so after a successful call
		/// it still holds whatever an earlier failure put there.
		/// </summary>
		public VError VErr;

		public int OICId
		{
			get
			{
				return _miOICId;
			}
			set
			{
				_miOICId = value;
			}
		}

		public int CaseId
		{
			get
			{
				return Conversions.ToInteger(_miCaseId);
			}
			set
			{
				_miCaseId = Conversions.ToString(value);
			}
		}

		public int CourtId
		{
			get
			{
				return Conversions.ToInteger(_miCourtId);
			}
			set
			{
				_miCourtId = Conversions.ToString(value);
			}
		}

		public int OfficeId
		{
			get
			{
				return _miOfficeId;
			}
			set
			{
				_miOfficeId = value;
			}
		}

		public int EmId
		{
			get
			{
				return _miEmId;
			}
			set
			{
				_miEmId = value;
			}
		}

		public string ApprovalNo
		{
			get
			{
				return _msApprovalNo;
			}
			set
			{
				_msApprovalNo = value;
			}
		}

		public DateTime OrderDate
		{
			get
			{
				return _mdtOrderDate;
			}
			set
			{
				_mdtOrderDate = value;
			}
		}

		public int AppAuthorityId
		{
			get
			{
				return _miAppAuthorityId;
			}
			set
			{
				_miAppAuthorityId = value;
			}
		}

		public string Remarks
		{
			get
			{
				return _msRemarks;
			}
			set
			{
				_msRemarks = value;
			}
		}

		public DateTime FromDate
		{
			get
			{
				return _mdtFromDate;
			}
			set
			{
				_mdtFromDate = value;
			}
		}

		public DateTime ToDate
		{
			get
			{
				return _mdtToDate;
			}
			set
			{
				_mdtToDate = value;
			}
		}

		/// <summary>
		/// Inserts a new row; OICId is not in the column list, so the database supplies it and this
		/// instance's OICId is not updated. Dates and text go through GetQuote, while integer ids
		/// are written bare.
		/// </summary>
		public void CreateOICAppointmentDetails()
		{
			bool transactionStarted = false;
			long errorCode;
			string errorMessage;
			try
			{
				// The flag returned here is passed by reference to commit or rollback, which is
				// how both sides know whether this call opened the transaction.
				transactionStarted = ModVariables.BeginTransaction();
				string sql = string.Concat(new string[]
				{
					"INSERT INTO C_OICDetails(CaseId,CourtId,OfficeId,EmId,FromDate,ToDate,ApprovalNo,OrderDate,AppAuthorityId,Remarks) VALUES (",
					Conversions.ToString(CaseId),
					",",
					Conversions.ToString(CourtId),
					",",
					Conversions.ToString(OfficeId),
					",",
					Conversions.ToString(EmId),
					",",
					SEPL.DataAccess.clsFunctions.GetQuote(FromDate, false),
					",",
					SEPL.DataAccess.clsFunctions.GetQuote(ToDate, false),
					",",
					SEPL.DataAccess.clsFunctions.GetQuote(ApprovalNo, false),
					",",
					SEPL.DataAccess.clsFunctions.GetQuote(OrderDate, false),
					",",
					Conversions.ToString(AppAuthorityId),
					",",
					SEPL.DataAccess.clsFunctions.GetQuote(Remarks, false),
					" )"
				});
				SEPL.DataAccess.clsDataAccessFunctions.AddData(sql, "C_OICDetails", "DataSource");
				ModVariables.CommitTransaction(ref transactionStarted);
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				Exception ex = projectError;
				// Only the insert path writes to the error log; the update and delete failures
				// skip this step.
				SEPL.DataAccess.clsFunctions.ErrorLog(DateAndTime.Today, "OICAppointmentDetails", "OICAppointmentDetails", "Create OICAppointmentDetails", ex.Message);
				ModVariables.RollBackTransaction(ref transactionStarted);
				VErr = new VError();
				string message = ex.Message;
				// The message must equal the constraint name exactly for a specific code to be
				// chosen; any other text, including a longer message that contains the name, falls
				// to ERROR_UNKNOWN.
				if (Operators.CompareString(message, "FK_C_OICDetails_C_CaseDetails", false) == 0)
				{
					errorCode = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				else if (Operators.CompareString(message, "FK_C_OICDetails_C_CourtDetails", false) == 0)
				{
					errorCode = ModVariables.ERROR_NO_SUCH_COURT_EXIST;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				else if (Operators.CompareString(message, "FK_C_OICDetails_Designation", false) == 0)
				{
					errorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				else
				{
					errorCode = ModVariables.ERROR_UNKNOWN;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				VErr.SetErrorMsg(errorCode, errorMessage);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Returns every row when all filters are empty, ascending by OICId. For example, psOICId
		/// "1,2" with pbSortOrder false gives "... AND OICId IN (1,2) Order by OICId  DESC". It
		/// returns null if any id list or the sort text fails its pattern check, or if the query
		/// throws.
		/// </summary>
		public DataTable GetOICAppointmentDetails(string psOICId = "", string psCaseId = "", string psCourtId = "", string psOfficeId = "", string psEmId = "", string psSortOn = "OICId", bool pbSortOrder = true)
		{
			DataTable result = null;
			try
			{
				// WHERE(1=1) lets each optional filter be appended with a leading AND, whichever
				// filters are present.
				string sql = "SELECT OICId,CaseId,CourtId,OfficeId, EmId,FromDate,ToDate, ApprovalNo,OrderDate,AppAuthorityId,Remarks  FROM C_OICDetails  WHERE(1=1) ";
				if (Operators.CompareString(psOICId, "", false) != 0)
				{
					// OICId, OfficeId and EmId lists are checked with IsIdList and then inserted
					// as they are, while the case and court lists pass through GetQuoteForIn
					// without that check.
					if (!IsIdList(psOICId))
					{
						return result;
					}
					sql = sql + " AND  OICId IN (" + psOICId + ")";
				}
				if (Operators.CompareString(psCaseId, "", false) != 0)
				{
					sql = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(sql + " AND  CaseId IN (", SEPL.DataAccess.clsFunctions.GetQuoteForIn(psCaseId)), ")"));
				}
				if (Operators.CompareString(psCourtId, "", false) != 0)
				{
					sql = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(sql + " AND  CourtId IN (", SEPL.DataAccess.clsFunctions.GetQuoteForIn(psCourtId)), ")"));
				}
				if (Operators.CompareString(psOfficeId, "", false) != 0)
				{
					if (!IsIdList(psOfficeId))
					{
						return result;
					}
					sql = sql + " AND  OfficeId IN (" + psOfficeId + ")";
				}
				if (Operators.CompareString(psEmId, "", false) != 0)
				{
					if (!IsIdList(psEmId))
					{
						return result;
					}
					sql = sql + " AND  EmId IN (" + psEmId + ")";
				}
				// An empty psSortOn fails the pattern check, so passing "" returns null rather
				// than an unsorted table.
				if (!IsSortColumns(psSortOn))
				{
					return result;
				}
				sql = sql + " Order by " + psSortOn + "  ";
				sql = Conversions.ToString(Operators.ConcatenateObject(sql, Interaction.IIf(pbSortOrder, "Asc", "DESC")));
				// Only the first table of the returned set is used.
				result = SEPL.DataAccess.clsDataAccessFunctions.GetData(sql, "", null, "DataSource").Tables[0];
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				Exception ex = projectError;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		private static bool IsIdList(string psList)
		{
			// Accepts one or more integers, each optionally negative, separated by commas, with
			// optional whitespace around any item. " 3, -4,5 " matches, while "3,,4", "3," and ""
			// do not.
			return psList != null && Regex.IsMatch(psList, "^\\s*-?\\d+(\\s*,\\s*-?\\d+)*\\s*$");
		}

		private static bool IsSortColumns(string psSortOn)
		{
			// Allows only word characters, dots, square brackets, spaces and commas, so text such
			// as "Name DESC, [EmId]" passes and anything with a quote or parenthesis does not.
			return psSortOn != null && Regex.IsMatch(psSortOn, "^[\\w\\.\\[\\] ,]+$");
		}

		/// <summary>
		/// Returns null both when no row has this id and when the query or the row mapping throws,
		/// so callers cannot tell the two apart from the result.
		/// </summary>
		public OICAppointmentDetails GetOICAppointmentDetailsByID(long plOICId)
		{
			OICAppointmentDetails result = null;
			try
			{
				string sql = "SELECT OICId,CaseId,CourtId,OfficeId, EmId,FromDate,ToDate, ApprovalNo,OrderDate,AppAuthorityId, Remarks FROM C_OICDetails  WHERE(OICId = " + Conversions.ToString(plOICId) + ")";
				DataTable dtOICAppointmentDetails = SEPL.DataAccess.clsDataAccessFunctions.GetData(sql, "", null, "DataSource").Tables[0];
				OICAppointmentDetails oICAppointmentDetails = null;
				if (dtOICAppointmentDetails.Rows.Count != 0)
				{
					oICAppointmentDetails = new OICAppointmentDetails();
					// The mapping reads only Rows[0]; OICId is the sole condition of the query, so
					// any further rows are ignored.
					Initialise_OICAppointmentDetails(ref oICAppointmentDetails, dtOICAppointmentDetails);
				}
				result = oICAppointmentDetails;
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				Exception ex = projectError;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Overwrites every column of the row whose OICId matches this instance, so any property
		/// the caller left unset is written with its default value.
		/// </summary>
		public void UpdateOICAppointmentDetails()
		{
			bool transactionStarted = false;
			long errorCode;
			string errorMessage;
			try
			{
				checked
				{
					transactionStarted = ModVariables.BeginTransaction();
					// Zero matching rows is not treated as an error here, because nothing in this
					// block checks how many rows were updated.
					string sql = "UPDATE C_OICDetails SET CaseId = " + Conversions.ToString(CaseId) + ",  CourtId = " + Conversions.ToString(CourtId) + ",  OfficeId = " + Conversions.ToString(OfficeId) + ",  EmId = " + Conversions.ToString(EmId) + ",  FromDate = " + SEPL.DataAccess.clsFunctions.GetQuote(FromDate, false) + ",  ToDate = " + SEPL.DataAccess.clsFunctions.GetQuote(ToDate, false) + ",  ApprovalNo = " + SEPL.DataAccess.clsFunctions.GetQuote(ApprovalNo, false) + ",  OrderDate = " + SEPL.DataAccess.clsFunctions.GetQuote(OrderDate, false) + ",  AppAuthorityId = " + Conversions.ToString(AppAuthorityId) + ",  Remarks = " + SEPL.DataAccess.clsFunctions.GetQuote(Remarks, false) + "  WHERE OICId = " + Conversions.ToString(OICId) + " ";
					SEPL.DataAccess.clsDataAccessFunctions.UpdateData(sql, "DataSource");
					ModVariables.CommitTransaction(ref transactionStarted);
				}
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				Exception ex = projectError;
				ModVariables.RollBackTransaction(ref transactionStarted);
				VErr = new VError();
				string message = ex.Message;
				// Uses the same exact-match mapping of foreign-key names to error codes as the
				// insert path.
				if (Operators.CompareString(message, "FK_C_OICDetails_C_CaseDetails", false) == 0)
				{
					errorCode = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				else if (Operators.CompareString(message, "FK_C_OICDetails_C_CourtDetails", false) == 0)
				{
					errorCode = ModVariables.ERROR_NO_SUCH_COURT_EXIST;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				else if (Operators.CompareString(message, "FK_C_OICDetails_Designation", false) == 0)
				{
					errorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				else
				{
					errorCode = ModVariables.ERROR_UNKNOWN;
					errorMessage = ModVariables.GetErrorMessage(errorCode);
				}
				VErr.SetErrorMsg(errorCode, errorMessage);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Deletes by this instance's OICId. Every failure, whatever its cause, is reported as
		/// ERROR_UNKNOWN.
		/// </summary>
		public void DeleteOICAppointmentDetails()
		{
			bool transactionStarted = false;
			try
			{
				transactionStarted = ModVariables.BeginTransaction();
				string sql = "DELETE FROM C_OICDetails WHERE OICId = " + Conversions.ToString(OICId) + "";
				SEPL.DataAccess.clsDataAccessFunctions.DeleteData(sql, "DataSource");
				ModVariables.CommitTransaction(ref transactionStarted);
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				Exception ex = projectError;
				ModVariables.RollBackTransaction(ref transactionStarted);
				VErr = new VError();
				long errorCode = ModVariables.ERROR_UNKNOWN;
				string errorMessage = ModVariables.GetErrorMessage(errorCode);
				VErr.SetErrorMsg(errorCode, errorMessage);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// A conversion failure in any column stops the mapping at that column and the exception is
		/// swallowed, so the caller gets back a partly filled instance rather than null.
		/// </summary>
		private void Initialise_OICAppointmentDetails(ref OICAppointmentDetails pyOICAppointmentDetails, DataTable pdtOICAppointmentDetails)
		{
			try
			{
				OICAppointmentDetails oICAppointmentDetails = pyOICAppointmentDetails;
				oICAppointmentDetails.OICId = Conversions.ToInteger(pdtOICAppointmentDetails.Rows[0]["OICId"]);
				oICAppointmentDetails.CaseId = Conversions.ToInteger(pdtOICAppointmentDetails.Rows[0]["CaseId"]);
				oICAppointmentDetails.CourtId = Conversions.ToInteger(pdtOICAppointmentDetails.Rows[0]["CourtId"]);
				oICAppointmentDetails.OfficeId = Conversions.ToInteger(pdtOICAppointmentDetails.Rows[0]["OfficeId"]);
				oICAppointmentDetails.EmId = Conversions.ToInteger(pdtOICAppointmentDetails.Rows[0]["EmId"]);
				// Conversions.ToDate is used for the date columns, so a DBNull there throws and
				// stops the mapping, which leaves the later fields at their defaults.
				oICAppointmentDetails.FromDate = Conversions.ToDate(pdtOICAppointmentDetails.Rows[0]["FromDate"]);
				oICAppointmentDetails.ToDate = Conversions.ToDate(pdtOICAppointmentDetails.Rows[0]["ToDate"]);
				oICAppointmentDetails.ApprovalNo = Conversions.ToString(pdtOICAppointmentDetails.Rows[0]["ApprovalNo"]);
				oICAppointmentDetails.OrderDate = Conversions.ToDate(pdtOICAppointmentDetails.Rows[0]["OrderDate"]);
				oICAppointmentDetails.AppAuthorityId = Conversions.ToInteger(pdtOICAppointmentDetails.Rows[0]["AppAuthorityId"]);
				oICAppointmentDetails.Remarks = Conversions.ToString(pdtOICAppointmentDetails.Rows[0]["Remarks"]);
				oICAppointmentDetails = null;
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				Exception ex = projectError;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Holds no unmanaged resources, so Dispose only tells the garbage collector not to run a
		/// finalizer.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
