/*
 * Holds one leave application row of L_LeaveApplication plus its per-leave-type detail rows, and
 * moves it to and from the database by building SQL text that clsDataAccessFunctions runs against
 * the "DataSource" connection. A record is filled either by the constructor that takes an id or by
 * GetLeaveApplicationByID; both read one row and copy it in through Initialise_LeaveApplication.
 * Create, Update and Delete then write the property values back. They catch every exception, map
 * its message to an error code and leave it in VErr for the caller to check. The static queries
 * return DataTables of applications and leave-account balances.
 */
using System.Data;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CoServer;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using SEPL.DataAccess;
using System;

namespace HRMS
{
	/// <summary>
	/// LeafID, CreateRecord, DeleteRecord and Init_Record come from VRecord. This class keeps
	/// LeafID and ApplicationId equal: on load both take the row's ApplicationId, and on create
	/// ApplicationId is copied from LeafID.
	/// </summary>
	public class RecordLeaveApplication : VRecord, IDisposable
	{
		/// <summary>
		/// Zero means the record has not been loaded or created yet, and AppDetails checks this to
		/// decide between reading detail rows from the database and starting an empty table.
		/// </summary>
		private int _miApplicationId;

		private int _miEmpId;

		private DateTime _mdtRequestDate;

		private DateTime _mdtRequestStartingDate;

		private DateTime _mdtRequestEndingDate;

		private DateTime _mdtSanctionStartingDate;

		private DateTime _mdtSanctionEndingDate;

		/// <summary>
		/// Stored as float and written into the SQL text through StringBuilder.Append, so
		/// fractional day counts such as 0.5 are kept.
		/// </summary>
		private float _msngDaysPrefixed;

		private float _msngDaysSuffixed;

		private string _msReasonOfLeave;

		private string _msAddressOfLeave;

		private string _msContactNumber;

		private string _msMobileNumber;

		private string _msEMail;

		private byte _mbtLeaveStatus;

		private string _msSanctionOrderNo;

		private DateTime _mdtSanctionOrderDate;

		/// <summary>
		/// Zero stands for "no sanctioning employee": it is written as SQL NULL, and a NULL column
		/// is read back as 0. RecallEmpId follows the same rule.
		/// </summary>
		private int _miSanctionEmpId;

		private string _msRecallOrderNo;

		private DateTime _mdtRecallOrderDate;

		private int _miRecallEmpId;

		private string _msReasonForCalling;

		private DateTime _mdtJoiningDate;

		private string _msRemarks;

		/// <summary>
		/// Filled lazily by the AppDetails getter or by AddDetails. Whichever runs first decides
		/// the contents, because neither replaces a table that already exists.
		/// </summary>
		private DataTable _mdTblAppDetails;

		/// <summary>
		/// Only assigned inside the catch blocks of the write methods. A call that succeeds leaves
		/// whatever value VErr already had.
		/// </summary>
		public VError VErr;

		public int ApplicationId
		{
			get
			{
				return _miApplicationId;
			}
			set
			{
				_miApplicationId = value;
			}
		}

		public int EmpId
		{
			get
			{
				return _miEmpId;
			}
			set
			{
				_miEmpId = value;
			}
		}

		public DateTime RequestDate
		{
			get
			{
				return _mdtRequestDate;
			}
			set
			{
				_mdtRequestDate = value;
			}
		}

		public DateTime RequestStartingDate
		{
			get
			{
				return _mdtRequestStartingDate;
			}
			set
			{
				_mdtRequestStartingDate = value;
			}
		}

		public DateTime RequestEndingDate
		{
			get
			{
				return _mdtRequestEndingDate;
			}
			set
			{
				_mdtRequestEndingDate = value;
			}
		}

		public DateTime SanctionStartingDate
		{
			get
			{
				return _mdtSanctionStartingDate;
			}
			set
			{
				_mdtSanctionStartingDate = value;
			}
		}

		public DateTime SanctionEndingDate
		{
			get
			{
				return _mdtSanctionEndingDate;
			}
			set
			{
				_mdtSanctionEndingDate = value;
			}
		}

		public float DaysPrefixed
		{
			get
			{
				return _msngDaysPrefixed;
			}
			set
			{
				_msngDaysPrefixed = value;
			}
		}

		public float DaysSuffixed
		{
			get
			{
				return _msngDaysSuffixed;
			}
			set
			{
				_msngDaysSuffixed = value;
			}
		}

		public string ReasonOfLeave
		{
			get
			{
				return _msReasonOfLeave;
			}
			set
			{
				_msReasonOfLeave = value;
			}
		}

		public string AddressOfLeave
		{
			get
			{
				return _msAddressOfLeave;
			}
			set
			{
				_msAddressOfLeave = value;
			}
		}

		public string ContactNumber
		{
			get
			{
				return _msContactNumber;
			}
			set
			{
				_msContactNumber = value;
			}
		}

		public string MobileNumber
		{
			get
			{
				return _msMobileNumber;
			}
			set
			{
				_msMobileNumber = value;
			}
		}

		public string EMail
		{
			get
			{
				return _msEMail;
			}
			set
			{
				_msEMail = value;
			}
		}

		public byte LeaveStatus
		{
			get
			{
				return _mbtLeaveStatus;
			}
			set
			{
				_mbtLeaveStatus = value;
			}
		}

		public string SanctionOrderNo
		{
			get
			{
				return _msSanctionOrderNo;
			}
			set
			{
				_msSanctionOrderNo = value;
			}
		}

		public DateTime SanctionOrderDate
		{
			get
			{
				return _mdtSanctionOrderDate;
			}
			set
			{
				_mdtSanctionOrderDate = value;
			}
		}

		public int SanctionEmpId
		{
			get
			{
				return _miSanctionEmpId;
			}
			set
			{
				_miSanctionEmpId = value;
			}
		}

		public string RecallOrderNo
		{
			get
			{
				return _msRecallOrderNo;
			}
			set
			{
				_msRecallOrderNo = value;
			}
		}

		public DateTime RecallOrderDate
		{
			get
			{
				return _mdtRecallOrderDate;
			}
			set
			{
				_mdtRecallOrderDate = value;
			}
		}

		public int RecallEmpId
		{
			get
			{
				return _miRecallEmpId;
			}
			set
			{
				_miRecallEmpId = value;
			}
		}

		public string ReasonForCalling
		{
			get
			{
				return _msReasonForCalling;
			}
			set
			{
				_msReasonForCalling = value;
			}
		}

		public DateTime JoiningDate
		{
			get
			{
				return _mdtJoiningDate;
			}
			set
			{
				_mdtJoiningDate = value;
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

		/// <summary>
		/// Returns the cached detail table and fills it on first use. When ApplicationId is
		/// non-zero, the table comes from L_LeaveApplicationDetails. Otherwise an empty table with
		/// the five detail columns is created, so callers can add rows before the application has
		/// been saved.
		/// </summary>
		public DataTable AppDetails
		{
			get
			{
				// Once the table is cached, later changes to ApplicationId do not reload it.
				// Assign null through the setter to force a fresh read.
				if (ApplicationId != 0)
				{
					if (_mdTblAppDetails == null)
					{
						// Takes the first table of the returned DataSet. If the application has no
						// detail rows, the result is an empty table.
						_mdTblAppDetails = clsDataAccessFunctions.GetData(GetAppDetailSql, "", null, "DataSource").Tables[0];
					}
				}
				else if (_mdTblAppDetails == null)
				{
					// This column layout matches the one AddDetails builds. Both must stay in step
					// with the SELECT in GetAppDetailSql, because rows may come from either
					// source.
					_mdTblAppDetails = new DataTable();
					_mdTblAppDetails.Columns.Add("ApplicationId", Type.GetType("System.Int32"));
					_mdTblAppDetails.Columns.Add("LeaveTypeId", Type.GetType("System.Int32"));
					_mdTblAppDetails.Columns.Add("LeaveType", Type.GetType("System.String"));
					// LeaveApplied and LeaveApproved are Int16 columns, so counts added through
					// AddDetails must fit that range.
					_mdTblAppDetails.Columns.Add("LeaveApplied", Type.GetType("System.Int16"));
					_mdTblAppDetails.Columns.Add("LeaveApproved", Type.GetType("System.Int16"));
				}
				return _mdTblAppDetails;
			}
			set
			{
				_mdTblAppDetails = value;
			}
		}

		/// <summary>
		/// Builds the detail query from the current ApplicationId. For example, with ApplicationId
		/// 42 the query ends in "WHERE ApplicationId = 42".
		/// </summary>
		private string GetAppDetailSql
		{
			get
			{
				return "SELECT ApplicationId,LeaveTypeId,LeaveType,LeaveApplied,LeaveApproved FROM L_LeaveApplicationDetails " + "WHERE ApplicationId = " + ApplicationId.ToString();
			}
		}

		/// <summary>
		/// Appends one in-memory detail row stamped with the current ApplicationId, which is 0
		/// before the application is created. The returned object is always null; adding the row is
		/// the only effect.
		/// </summary>
		public object AddDetails(int piLeaveTypeId, string psLeaveType, int piLeaveApplied, int piLeaveApproved)
		{
			object objAddDetails = null;

			DataRow drRow;

			// Reads the private field rather than AppDetails. For a loaded application this builds
			// an empty table instead of loading the stored rows, and a later AppDetails read then
			// returns this table.
			if (_mdTblAppDetails == null)
			{
				_mdTblAppDetails = new DataTable();
				DataColumnCollection colDetails = _mdTblAppDetails.Columns;
				colDetails.Add("ApplicationId", Type.GetType("System.Int32"));
				colDetails.Add("LeaveTypeId", Type.GetType("System.Int32"));
				colDetails.Add("LeaveType", Type.GetType("System.String"));
				colDetails.Add("LeaveApplied", Type.GetType("System.Int16"));
				colDetails.Add("LeaveApproved", Type.GetType("System.Int16"));
				colDetails = null;
			}
			// The int arguments are stored into Int16 columns, so values outside -32768..32767
			// cannot be held.
			drRow = _mdTblAppDetails.NewRow();
			drRow["ApplicationId"] = ApplicationId;
			drRow["LeaveTypeId"] = piLeaveTypeId;
			drRow["LeaveType"] = psLeaveType;
			drRow["LeaveApplied"] = piLeaveApplied;
			drRow["LeaveApproved"] = piLeaveApproved;
			_mdTblAppDetails.Rows.Add(drRow);
			return objAddDetails;
		}

		public void CreateLeaveApplication()
		{
			// Stays false in this method. It is passed by reference to CommitTransaction and
			// RollBackTransaction.
			bool transactionStarted = default;
			long ErrorCode;
			StringBuilder sb = new StringBuilder(200);
			string ErrorMessage;

			DataRow drRow;

			try
			{
				CreateRecord();
				// Builds one INSERT whose column list and VALUES list must stay in the same order,
				// 24 entries each. LeafID, set up by the CreateRecord call just before, supplies
				// the new ApplicationId.
				sb.Append("INSERT INTO L_LeaveApplication(")
					.Append("ApplicationId,EmpId,RequestDate,")
					.Append("RequestStartingDate,RequestEndingDate,SanctionStartingDate,")
					.Append("SanctionEndingDate,DaysPrefixed,DaysSuffixed,")
					.Append("ReasonOfLeave,AddressOfLeave,ContactNumber,")
					.Append("MobileNumber,EMail,LeaveStatus,")
					.Append("SanctionOrderNo,SanctionOrderDate,SanctionEmpId,")
					.Append("RecallOrderNo,RecallOrderDate,RecallEmpId,")
					.Append("ReasonForCalling,JoiningDate,Remarks)")
					.Append(" VALUES (")
					.Append(this.LeafID).Append(",")
					.Append(this.EmpId).Append(",")
					.Append(clsFunctions.GetQuote(RequestDate, false)).Append(",")
					.Append(clsFunctions.GetQuote(RequestStartingDate, false)).Append(",")
					.Append(clsFunctions.GetQuote(RequestEndingDate, false)).Append(",")
					.Append(clsFunctions.GetQuote(SanctionStartingDate, false)).Append(",")
					.Append(clsFunctions.GetQuote(SanctionEndingDate, false)).Append(",")
					.Append(this.DaysPrefixed).Append(",")
					.Append(this.DaysSuffixed).Append(",")
					.Append(clsFunctions.GetQuote(ReasonOfLeave, false)).Append(",")
					.Append(clsFunctions.GetQuote(AddressOfLeave, false)).Append(",")
					.Append(clsFunctions.GetQuote(ContactNumber, false)).Append(",")
					.Append(clsFunctions.GetQuote(MobileNumber, false)).Append(",")
					.Append(clsFunctions.GetQuote(EMail, false)).Append(",")
					.Append(this.LeaveStatus).Append(",")
					.Append(clsFunctions.GetQuote(SanctionOrderNo, false)).Append(",")
					.Append(clsFunctions.GetQuote(SanctionOrderDate, false)).Append(",")
					.Append(RuntimeHelpers.GetObjectValue(Interaction.IIf(SanctionEmpId == 0, "NULL", SanctionEmpId))).Append(",")
					.Append(clsFunctions.GetQuote(RecallOrderNo, false)).Append(",")
					.Append(clsFunctions.GetQuote(RecallOrderDate, false)).Append(",")
					.Append(RuntimeHelpers.GetObjectValue(Interaction.IIf(RecallEmpId == 0, "NULL", RecallEmpId))).Append(",")
					.Append(clsFunctions.GetQuote(ReasonForCalling, false)).Append(",")
					.Append(clsFunctions.GetQuote(JoiningDate, false)).Append(",")
					.Append(clsFunctions.GetQuote(Remarks, false)).Append(" ")
					.Append(")");

				// Once the row is stored, LeafID is copied into ApplicationId so the object now
				// identifies the saved row.
				clsDataAccessFunctions.AddData(sb.ToString(), "L_LeaveApplication", "DataSource");
				ApplicationId = LeafID;
				// Rewrites ApplicationId on every detail row, replacing the 0 that AddDetails
				// stamped before creation. This changes the rows only in memory. Because
				// AddDetails has normally created the table already, the AppDetails read here does
				// not query the database even though ApplicationId is now non-zero.
				if (AppDetails.Rows.Count != 0)
				{
					foreach (DataRow appDetailRow in AppDetails.Rows)
					{
						drRow = appDetailRow;
						drRow["ApplicationId"] = ApplicationId;
					}
				}
				ModVariables.CommitTransaction(ref transactionStarted);
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				// Create is the only write method that also writes the failure to the error log
				// before rolling back.
				clsFunctions.ErrorLog(DateAndTime.Today, "LeaveApplication", "LeaveApplication", "Create LeaveApplication", excep.Message);

				ModVariables.RollBackTransaction(ref transactionStarted);

				VErr = new VError();
				string msg = excep.Message;
				// Matches the whole exception message exactly against constraint names. A message
				// that merely contains one of these names falls to ERROR_UNKNOWN. All three person
				// foreign keys (applicant, sanctioning and recalling employee) map to the same "no
				// such person" code.
				switch (msg)
				{
					case "FK_L_LeaveApplication_Person$Expert":
						{
							ErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					case "FK_L_LeaveApplication_Person$Expert_Sanction":
						{
							ErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					case "FK_L_LeaveApplication_Person$Expert_Recall":
						{
							ErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					default:
						{
							ErrorCode = ModVariables.ERROR_UNKNOWN;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}
				}
				// Callers learn of a failure only through VErr, because the exception is not
				// rethrown.
				VErr.SetErrorMsg(ErrorCode, ErrorMessage);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Builds a filtered, sorted list of applications. Every parameter defaults to a value
		/// meaning "no filter": -1 for ids, an empty string for lists, and the tick constant for
		/// dates. The joins to Record_Flow and Record_Flow_Target are added only when plTargetId is
		/// neither -1 nor 0. Any exception is swallowed and null is returned.
		/// </summary>
		public static DataTable GetLeaveApplications([Optional, DefaultParameterValue(-1)] int piTargetClsId, [Optional, DefaultParameterValue(-1)] int piTargetSubClsId, [Optional, DefaultParameterValue(-1)] int plTargetId, [Optional, DefaultParameterValue("")] string psResponderActive, [Optional, DefaultParameterValue("")] string psApplicationId, [Optional, DefaultParameterValue("")] string psEmpId, [Optional, DefaultParameterValue("LA.ApplicationId")] string psSortOn, [Optional, DefaultParameterValue(true)] bool pbSortOrder, [Optional, DefaultParameterValue("")] string psOriginatorState, [Optional, DefaultParameterValue("")] string psResponderState, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtInwardDateFrom, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtInwardDateTo, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtOutwardDateFrom, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtOutwardDateTo, string psLeaveStatus = "")
		{
			DataTable GetLeaveApplications = default;

			StringBuilder sbSql = new StringBuilder(1200);
			try
			{
				sbSql.Append("SELECT LA.ApplicationId,LA.EmpId,LA.RequestDate,LA.RequestStartingDate, ")
								 .Append(" LA.RequestEndingDate,LA.SanctionStartingDate,LA.SanctionEndingDate, ")
								 .Append(" LA.DaysPrefixed,LA.DaysSuffixed,")
								 .Append(" LA.ReasonOfLeave,LA.AddressOfLeave,LA.ContactNumber,LA.MobileNumber,LA.EMail, ")
								 .Append(" LA.LeaveStatus,LA.SanctionOrderNo,LA.SanctionOrderDate,LA.SanctionEmpId, ")
								 .Append(" LA.RecallOrderNo,LA.RecallOrderDate,LA.RecallEmpId,LA.ReasonForCalling, ")
								 .Append(" LA.JoiningDate,LA.Remarks");

				// The same test guards the extra columns, the two joins and the flow filters. All
				// three blocks must change together, or the SELECT will name RT or RF columns that
				// have no table behind them.
				if (!(plTargetId == -1 | plTargetId == 0))
				{
					sbSql.Append(",RT.TargetClsId,RT.TargetSubClsId,RT.TargetId, RT.ResponderActive, RT.TargetType, RT.SentDate ")
						.Append(",RF.FlowId, RF.InwardNo, RF.OutwardNo,RF.InwardDate,RF.OutwardDate ")
						.Append(",RF.FlowOrder,RF.OriginatorState,RF.ResponderState,RF.PrevFlowId, P.Name ");
				}
				sbSql.Append(" FROM L_LeaveApplication LA ")

								 .Append("LEFT OUTER JOIN Person P ON LA.EmpId = P.PersonId ");

				if (!(plTargetId == -1 | plTargetId == 0))
				{
					sbSql.Append("LEFT OUTER JOIN Record_Flow RF ON LA.ApplicationId = RF.RecId ")
						.Append("LEFT OUTER JOIN Record_Flow_Target RT ON LA.ApplicationId = RT.RecId AND RF.FlowId = RT.FlowId ");
				}
				sbSql.Append("WHERE 1 = 1 ");

				if (!(plTargetId == -1 | plTargetId == 0))
				{
					// piTargetClsId and piTargetSubClsId still use -1 as "any" inside this block,
					// so a caller can filter by target alone.
					if (piTargetClsId != -1)
						sbSql.Append(" AND RT.TargetClsId = ").Append(piTargetClsId);

					if (piTargetSubClsId != -1)
						sbSql.Append(" AND RT.TargetSubClsId = ").Append(piTargetSubClsId);

					// plTargetId is already known to be neither -1 nor 0 here, so this filter is
					// always added in this branch.
					if (plTargetId != -1)
						sbSql.Append(" AND RT.TargetId = ").Append(plTargetId);

					// Only the ResponderActive list passes through GetQuoteForIn. The
					// OriginatorState, ResponderState, ApplicationId, EmpId and LeaveStatus lists
					// are placed between the parentheses exactly as given, for example "3,7,12".
					if (!string.IsNullOrEmpty(psResponderActive))
						sbSql.Append(" AND RT.ResponderActive IN (").Append(RuntimeHelpers.GetObjectValue(clsFunctions.GetQuoteForIn(psResponderActive))).Append(") ");

					if (!string.IsNullOrEmpty(psOriginatorState))
						sbSql.Append(" AND RF.OriginatorState IN (").Append(psOriginatorState).Append(") ");

					if (!string.IsNullOrEmpty(psResponderState))
						sbSql.Append(" AND RF.ResponderState IN (").Append(psResponderState).Append(") ");

					// A date filter is applied only when the argument differs from the same tick
					// constant used as the parameter default. Leaving a date at its default
					// therefore means "no bound".
					if (DateTime.Compare(pdtInwardDateFrom, new DateTime(599266080000000000L)) != 0)
						sbSql.Append(" AND RF.InwardDate >= ").Append(clsFunctions.GetQuote(pdtInwardDateFrom, false));

					if (DateTime.Compare(pdtInwardDateTo, new DateTime(599266080000000000L)) != 0)
						sbSql.Append(" AND RF.InwardDate <= ").Append(clsFunctions.GetQuote(pdtInwardDateTo, false));

					if (DateTime.Compare(pdtOutwardDateFrom, new DateTime(599266080000000000L)) != 0)
						sbSql.Append(" AND RF.OutwardDate >= ").Append(clsFunctions.GetQuote(pdtOutwardDateFrom, false));

					if (DateTime.Compare(pdtOutwardDateTo, new DateTime(599266080000000000L)) != 0)
						sbSql.Append(" AND RF.OutwardDate <= ").Append(clsFunctions.GetQuote(pdtOutwardDateTo, false));
				}

				// These filters apply whether or not the flow tables are joined. psApplicationId
				// "5,9" becomes " AND  LA.ApplicationId IN (5,9)".
				if (!string.IsNullOrEmpty(psApplicationId))
					sbSql.Append(" AND ").Append(" LA.ApplicationId IN (").Append(psApplicationId).Append(")");


				if (!string.IsNullOrEmpty(psEmpId))
					sbSql.Append(" AND ").Append(" LA.EmpId IN (").Append(psEmpId).Append(")");

				if (!string.IsNullOrEmpty(psLeaveStatus))
					sbSql.Append(" AND LA.LeaveStatus IN ( ").Append(psLeaveStatus).Append(") ");

				// psSortOn is spliced in as raw column text and must name columns present in the
				// query. With the defaults, the query ends in "Order by LA.ApplicationId  Asc".
				sbSql.Append(" Order by ").Append(psSortOn).Append("  ");
				sbSql.Append(RuntimeHelpers.GetObjectValue(Interaction.IIf(pbSortOrder, "Asc", "DESC")));
				GetLeaveApplications = clsDataAccessFunctions.GetData(sbSql.ToString(), "", null, "DataSource").Tables[0];
			}
			catch (Exception ex)
			{
				// The error is recorded and cleared, and GetLeaveApplications stays at its default
				// of null. Callers must check for null rather than an empty table.
				ProjectData.SetProjectError(ex);
				Exception excep = ex;
				ProjectData.ClearProjectError();
			}
			finally
			{
				sbSql = null;
			}
			return GetLeaveApplications;
		}

		/// <summary>
		/// Despite being an instance method, it reads into a new record and leaves this one
		/// unchanged. It returns null when no row matches or when the query fails.
		/// </summary>
		public RecordLeaveApplication GetLeaveApplicationByID(long plApplicationId)
		{
			RecordLeaveApplication GetLeaveApplicationByID = default;

			try
			{
				string sSql = "SELECT ApplicationId,EmpId,RequestDate,RequestStartingDate,RequestEndingDate,SanctionStartingDate,SanctionEndingDate,DaysPrefixed,DaysSuffixed, " + "ReasonOfLeave,AddressOfLeave,ContactNumber,MobileNumber,EMail,LeaveStatus,SanctionOrderNo,SanctionOrderDate,SanctionEmpId,RecallOrderNo,RecallOrderDate,RecallEmpId,ReasonForCalling,JoiningDate,Remarks " + "FROM L_LeaveApplication  " + "WHERE(ApplicationId = " + Conversions.ToString(plApplicationId) + ")";
				DataTable dtLeaveApplication = clsDataAccessFunctions.GetData(sSql, "", null, "DataSource").Tables[0];
				// Only the first row is used. ApplicationId is expected to identify at most one
				// row.
				if (dtLeaveApplication.Rows.Count != 0)
				{
					GetLeaveApplicationByID = new RecordLeaveApplication();

					Initialise_LeaveApplication(ref GetLeaveApplicationByID, dtLeaveApplication.Rows[0]);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception excep = ex;
				ProjectData.ClearProjectError();
			}
			return GetLeaveApplicationByID;
		}

		/// <summary>
		/// Rewrites every column of the row whose ApplicationId equals the current property value.
		/// It runs inside its own transaction from BeginTransaction. If ApplicationId is 0, only a
		/// row stored with id 0 would be affected.
		/// </summary>
		public void UpdateLeaveApplication()
		{
			bool transactionStarted = false;
			long ErrorCode;
			StringBuilder sb = new StringBuilder(200);
			string ErrorMessage;

			try
			{
				// The flag returned here is handed to CommitTransaction or RollBackTransaction by
				// reference.
				transactionStarted = ModVariables.BeginTransaction();
				sb.Append("UPDATE L_LeaveApplication SET")
					.Append(" EmpId = ").Append(EmpId).Append(", ")
					.Append(" RequestDate = ").Append(clsFunctions.GetQuote(RequestDate, false)).Append(", ")
					.Append(" RequestStartingDate = ").Append(clsFunctions.GetQuote(RequestStartingDate, false)).Append(", ")
					.Append(" RequestEndingDate = ").Append(clsFunctions.GetQuote(RequestEndingDate, false)).Append(", ")
					.Append(" SanctionStartingDate = ").Append(clsFunctions.GetQuote(SanctionStartingDate, false)).Append(", ")
					.Append(" SanctionEndingDate = ").Append(clsFunctions.GetQuote(SanctionEndingDate, false)).Append(", ")
					.Append(" DaysPrefixed = ").Append(DaysPrefixed).Append(", ")
					.Append(" DaysSuffixed = ").Append(DaysSuffixed).Append(", ")
					.Append(" ReasonOfLeave = ").Append(clsFunctions.GetQuote(ReasonOfLeave, false)).Append(", ")
					.Append(" AddressOfLeave = ").Append(clsFunctions.GetQuote(AddressOfLeave, false)).Append(", ")
					.Append(" ContactNumber = ").Append(clsFunctions.GetQuote(ContactNumber, false)).Append(", ")
					.Append(" MobileNumber = ").Append(clsFunctions.GetQuote(MobileNumber, false)).Append(", ")
					.Append(" EMail = ").Append(clsFunctions.GetQuote(EMail, false)).Append(", ")
					.Append(" LeaveStatus = ").Append(LeaveStatus).Append(", ")
					.Append(" SanctionOrderNo = ").Append(clsFunctions.GetQuote(SanctionOrderNo, false)).Append(", ")
					.Append(" SanctionOrderDate = ").Append(clsFunctions.GetQuote(SanctionOrderDate, false)).Append(", ")
					.Append(" SanctionEmpId = ").Append(RuntimeHelpers.GetObjectValue(Interaction.IIf(SanctionEmpId == 0, "NULL", SanctionEmpId))).Append(", ")
					.Append(" RecallOrderNo = ").Append(clsFunctions.GetQuote(RecallOrderNo, false)).Append(", ")
					.Append(" RecallOrderDate = ").Append(clsFunctions.GetQuote(RecallOrderDate, false)).Append(", ")
					.Append(" RecallEmpId = ").Append(RuntimeHelpers.GetObjectValue(Interaction.IIf(RecallEmpId == 0, "NULL", RecallEmpId))).Append(", ")
					.Append(" ReasonForCalling = ").Append(clsFunctions.GetQuote(ReasonForCalling, false)).Append(", ")
					.Append(" JoiningDate = ").Append(clsFunctions.GetQuote(JoiningDate, false)).Append(", ")
					.Append(" Remarks = ").Append(clsFunctions.GetQuote(Remarks, false)).Append(" ")
					.Append(" WHERE ApplicationId = ").Append(ApplicationId).Append(" ");
				clsDataAccessFunctions.UpdateData(sb.ToString(), "DataSource");
				ModVariables.CommitTransaction(ref transactionStarted);
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				ModVariables.RollBackTransaction(ref transactionStarted);
				VErr = new VError();
				string msg = excep.Message;
				// Uses the same exact-message mapping as CreateLeaveApplication, but writes no
				// error log entry.
				switch (msg)
				{
					case "FK_L_LeaveApplication_Person$Expert":
						{
							ErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					case "FK_L_LeaveApplication_Person$Expert_Sanction":
						{
							ErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					case "FK_L_LeaveApplication_Person$Expert_Recall":
						{
							ErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					default:
						{
							ErrorCode = ModVariables.ERROR_UNKNOWN;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}
				}
				VErr.SetErrorMsg(ErrorCode, ErrorMessage);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Calls DeleteRecord before removing the L_LeaveApplication row. Foreign-key failures from
		/// court-detail references are reported as ERROR_REFERENCE_WITH_COURTDETAILS through VErr.
		/// </summary>
		public void DeleteLeaveApplication()
		{
			bool transactionStarted = false;
			long ErrorCode;
			string ErrorMessage;

			try
			{
				DeleteRecord();
				// The delete targets only L_LeaveApplication, so rows in L_LeaveApplicationDetails
				// are not removed here.
				string sSql = "DELETE FROM L_LeaveApplication WHERE ApplicationId = " + ApplicationId.ToString() + "";
				clsDataAccessFunctions.DeleteData(sSql, "DataSource");
				ModVariables.CommitTransaction(ref transactionStarted);
			}
			catch (Exception excep)
			{
				ProjectData.SetProjectError(excep);
				ModVariables.RollBackTransaction(ref transactionStarted);
				VErr = new VError();
				string msg = excep.Message;
				switch (msg)
				{
					case "FK_C_CourtDetails_L_LeaveApplication_Petitioner":
						{
							ErrorCode = ModVariables.ERROR_REFERENCE_WITH_COURTDETAILS;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					case "FK_C_CourtDetails_L_LeaveApplication_Respondent":
						{
							ErrorCode = ModVariables.ERROR_REFERENCE_WITH_COURTDETAILS;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}

					default:
						{
							ErrorCode = ModVariables.ERROR_UNKNOWN;
							ErrorMessage = ModVariables.GetErrorMessage(ErrorCode);
							break;
						}
				}
				VErr.SetErrorMsg(ErrorCode, ErrorMessage);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Copies one L_LeaveApplication row into the given record, calling Init_Record first. The
		/// record is passed by ref, but only its properties are changed.
		/// </summary>
		private void Initialise_LeaveApplication(ref RecordLeaveApplication pyLeaveApplication, DataRow pdrLeaveApplication)
		{
			try
			{
				pyLeaveApplication.Init_Record();
				// LeafID and ApplicationId are set from the same column, which keeps the
				// base-record id in step with the application id.
				pyLeaveApplication.LeafID = Conversions.ToInteger(pdrLeaveApplication["ApplicationId"]);
				pyLeaveApplication.ApplicationId = Conversions.ToInteger(pdrLeaveApplication["ApplicationId"]);
				pyLeaveApplication.EmpId = Conversions.ToInteger(pdrLeaveApplication["EmpId"]);
				pyLeaveApplication.RequestDate = Conversions.ToDate(pdrLeaveApplication["RequestDate"]);
				pyLeaveApplication.RequestStartingDate = Conversions.ToDate(pdrLeaveApplication["RequestStartingDate"]);
				pyLeaveApplication.RequestEndingDate = Conversions.ToDate(pdrLeaveApplication["RequestEndingDate"]);
				pyLeaveApplication.SanctionStartingDate = Conversions.ToDate(pdrLeaveApplication["SanctionStartingDate"]);
				pyLeaveApplication.SanctionEndingDate = Conversions.ToDate(pdrLeaveApplication["SanctionEndingDate"]);
				pyLeaveApplication.DaysPrefixed = Conversions.ToSingle(pdrLeaveApplication["DaysPrefixed"]);
				pyLeaveApplication.DaysSuffixed = Conversions.ToSingle(pdrLeaveApplication["DaysSuffixed"]);
				pyLeaveApplication.ReasonOfLeave = Conversions.ToString(pdrLeaveApplication["ReasonOfLeave"]);
				pyLeaveApplication.AddressOfLeave = Conversions.ToString(pdrLeaveApplication["AddressOfLeave"]);
				pyLeaveApplication.ContactNumber = Conversions.ToString(pdrLeaveApplication["ContactNumber"]);
				pyLeaveApplication.MobileNumber = Conversions.ToString(pdrLeaveApplication["MobileNumber"]);
				pyLeaveApplication.EMail = Conversions.ToString(pdrLeaveApplication["EMail"]);
				pyLeaveApplication.LeaveStatus = Conversions.ToByte(pdrLeaveApplication["LeaveStatus"]);
				pyLeaveApplication.SanctionOrderNo = Conversions.ToString(pdrLeaveApplication["SanctionOrderNo"]);
				pyLeaveApplication.SanctionOrderDate = Conversions.ToDate(pdrLeaveApplication["SanctionOrderDate"]);
				// A NULL SanctionEmpId or RecallEmpId becomes 0. This mirrors the write methods,
				// which turn 0 back into NULL.
				pyLeaveApplication.SanctionEmpId = Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(pdrLeaveApplication["SanctionEmpId"]), 0, pdrLeaveApplication["SanctionEmpId"]));
				pyLeaveApplication.RecallOrderNo = Conversions.ToString(pdrLeaveApplication["RecallOrderNo"]);
				pyLeaveApplication.RecallOrderDate = Conversions.ToDate(pdrLeaveApplication["RecallOrderDate"]);
				pyLeaveApplication.RecallEmpId = Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(pdrLeaveApplication["RecallEmpId"]), 0, pdrLeaveApplication["RecallEmpId"]));
				pyLeaveApplication.ReasonForCalling = Conversions.ToString(pdrLeaveApplication["ReasonForCalling"]);
				pyLeaveApplication.JoiningDate = Conversions.ToDate(pdrLeaveApplication["JoiningDate"]);
				pyLeaveApplication.Remarks = Conversions.ToString(pdrLeaveApplication["Remarks"]);
			}
			catch (Exception excep)
			{
				// A failure on any column stops the copy at that point. Later properties keep
				// their previous values, and the caller is not told.
				ProjectData.SetProjectError(excep);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Returns leave balances for the employees in psEmpIds within one leave year. The year
		/// bounds are matched with equality, so they must equal the stored YearFromDate and
		/// YearToDate exactly. Returns null if the query fails.
		/// </summary>
		public static DataTable GetLeaveAccountDetails(string psEmpIds, DateTime pdtYearFromDate, DateTime pdtYearToDate, string psLeaveTypeIds = "", string psSortOn = "LAD.EmpId,LAD.LeaveTypeId", bool pbSortOrder = true)
		{
			DataTable GetLeaveAccountDetails = default;

			StringBuilder sbSql = new StringBuilder(200);
			try
			{
				// psEmpIds is inserted into IN (...) without an emptiness check, unlike
				// psLeaveTypeIds, so callers must always pass at least one id.
				sbSql.Append("SELECT LAD.ApplicationId,LAD.EmpId,LAD.YearFromDate,LAD.YearToDate,LAD.LeaveTypeId, ")
								 .Append(" LAD.LeaveType,LAD.BalanceLeaves,LAD.OpeningBalanceLeaves, ")
								 .Append(" LAD.LastDateOfSanction,LAD.NoOfTimesTaken ")

								 .Append(" FROM L_LeaveAccountDetails LAD ")
								 .Append(" WHERE LAD.EmpId IN (").Append(psEmpIds).Append(") ")
								 .Append(" AND LAD.YearFromDate = ").Append(clsFunctions.GetQuote(pdtYearFromDate, false)).Append(" ")
								 .Append(" AND LAD.YearToDate = ").Append(clsFunctions.GetQuote(pdtYearToDate, false)).Append(" ");

				if (!string.IsNullOrEmpty(psLeaveTypeIds))
					sbSql.Append(" AND ").Append(" LAD.LeaveTypeId IN (").Append(psLeaveTypeIds).Append(")");
				sbSql.Append(" Order by ").Append(psSortOn).Append("  ");
				// true sorts ascending, false descending. With the defaults, rows are ordered by
				// employee, then leave type.
				sbSql.Append(RuntimeHelpers.GetObjectValue(Interaction.IIf(pbSortOrder, "Asc", "DESC")));
				GetLeaveAccountDetails = clsDataAccessFunctions.GetData(sbSql.ToString(), "", null, "DataSource").Tables[0];
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception excep = ex;
				ProjectData.ClearProjectError();
			}
			return GetLeaveAccountDetails;
		}

		#region IDisposable Support

		/// <summary>
		/// Releases nothing. It only calls GC.SuppressFinalize, and the cached detail table is not
		/// disposed.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		#endregion
		/// <summary>
		/// A lighter balance query. Both the employee and the leave-type filters are optional, and
		/// empty strings mean all. Unlike the other static queries it has no try block, so a
		/// failing query throws to the caller.
		/// </summary>
		public static DataTable GetAccountInfo(DateTime pdtYearFromDate, DateTime pdtYearToDate, string psEmpIds = "", string psLeaveTypeIds = "")
		{
			StringBuilder sbSql = new StringBuilder(150);

			sbSql.Append("SELECT LeaveTypeId,LeaveType,BalanceLeaves,OpeningBalanceLeaves,LastDateOfSanction,NoOfTimesTaken ")
							 .Append(" FROM L_LeaveAccountDetails ")
							 .Append(" WHERE YearFromDate = ").Append(clsFunctions.GetQuote(pdtYearFromDate, false))
							 .Append(" AND YearToDate = ").Append(clsFunctions.GetQuote(pdtYearToDate, false));
			// Without psEmpIds, rows for every employee in the year are returned, and EmpId is not
			// among the selected columns to tell them apart.
			if (!string.IsNullOrEmpty(psEmpIds))
				sbSql.Append(" AND EmpId IN (").Append(psEmpIds).Append(") ");

			if (!string.IsNullOrEmpty(psLeaveTypeIds))
				sbSql.Append(" AND LeaveTypeId IN (").Append(psLeaveTypeIds).Append(") ");

			return clsDataAccessFunctions.GetData(sbSql.ToString(), "", null, "DataSource").Tables[0];
		}

		/// <summary>
		/// Leaves every field at its default. ApplicationId is 0, so AppDetails starts as an empty
		/// table.
		/// </summary>
		public RecordLeaveApplication()
		{
		}

		/// <summary>
		/// Loads the application with the given id into this instance. If no row matches or the
		/// query fails, the object keeps its default values and ApplicationId stays 0.
		/// </summary>
		public RecordLeaveApplication(long plApplicationId)
		{
			try
			{
				string sSql = "SELECT ApplicationId,EmpId,RequestDate,RequestStartingDate,RequestEndingDate,SanctionStartingDate,SanctionEndingDate,DaysPrefixed,DaysSuffixed, " + "ReasonOfLeave,AddressOfLeave,ContactNumber,MobileNumber,EMail,LeaveStatus,SanctionOrderNo,SanctionOrderDate,SanctionEmpId,RecallOrderNo,RecallOrderDate,RecallEmpId,ReasonForCalling,JoiningDate,Remarks " + "FROM L_LeaveApplication  " + "WHERE(ApplicationId = " + Conversions.ToString(plApplicationId) + ")";
				DataTable dtLeaveApplication = clsDataAccessFunctions.GetData(sSql, "", null, "DataSource").Tables[0];
				// Passes this through a local variable, because a ref argument needs an assignable
				// variable and this cannot be passed by ref in a class.
				if (dtLeaveApplication.Rows.Count != 0)
				{
					RecordLeaveApplication currentRecord = this;

					Initialise_LeaveApplication(ref currentRecord, dtLeaveApplication.Rows[0]);
				}
			}
			catch (Exception ex)
			{
				// The error is cleared without being reported. A caller can only notice a failed
				// load because ApplicationId is still 0.
				ProjectData.SetProjectError(ex);
				Exception excep = ex;
				ProjectData.ClearProjectError();
			}
		}
	}
}
