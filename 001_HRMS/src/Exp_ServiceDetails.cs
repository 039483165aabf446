/*
 * Represents one row of the Exp_ServiceDetails table as a set of properties and moves it to and
 * from the database through SQL text built by string concatenation. Callers fill the properties,
 * then call the create, update or delete method. Each of these runs inside a ModVariables
 * transaction, logs and rolls back on failure, and reports the failure only through the public
 * VErr field rather than by throwing. The two single-record loaders run a SELECT, pass the first
 * row to a shared mapping method and return a new instance. The list method returns the raw
 * DataTable, filtered by organisation and by any comma-separated id filters the caller passes.
 * Throughout, an optional id of 0 on the object stands for NULL in the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RALNETEC.DataAccess;

namespace HRMS
{

	/// <summary>
	/// All database work goes through the static clsDataAccessFunctions and ModVariables helpers.
	/// An instance is only a value holder plus methods that act on its current property values.
	/// </summary>
	public class Exp_ServiceDetails : IDisposable
	{

		/// <summary>
		/// Key of the row. Create never writes it, while update and delete use it as their only
		/// WHERE condition, so it must be set before either of those calls.
		/// </summary>
		private int _miServiceId;
		/// <summary>
		/// Written raw by create and used as the filter in the two-argument loader; update leaves
		/// the stored value unchanged.
		/// </summary>
		private int _miExpId;
		/// <summary>
		/// Written by create but not by update, so it keeps the value given at creation.
		/// </summary>
		private int _miCreatedOfficeId;
		private string _msOrderNumber;

		private DateTime _mdtOrderDate;
		/// <summary>
		/// Like the other optional ids below, 0 is written to the table as NULL and read back from
		/// NULL as 0.
		/// </summary>
		private int _miAppointingAuthorityId;
		/// <summary>
		/// Written unquoted as a plain number by both create and update.
		/// </summary>
		private byte _mbtOrderStatus;
		/// <summary>
		/// Each bool field is stored as 1 or 0 through bool.GetHashCode, which returns 1 for true
		/// and 0 for false.
		/// </summary>
		private bool _mbIsExcepted;
		private int _miRecruitmentMediumId;
		private int _miDesignationId;
		private bool _mbIsExecutive;
		private bool _mbIsAgainstReservation;
		/// <summary>
		/// Passed through clsFunctions.GetQuote on write; the list method filters on it as one
		/// quoted value.
		/// </summary>
		private string _msReservationCategory;
		private int _miOfficeId;
		private int _miDepartmentId;
		private byte _mbtGradeType;

		private DateTime _mdtJoiningDate;
		private bool _mbJoiningBeforeNoon;
		private bool _mbRelievingBeforeNoon;
		private int _miRelievingAuthorityId;
		/// <summary>
		/// When read back, a NULL end date or relieving date becomes default(DateTime) rather than
		/// failing the conversion.
		/// </summary>
		private DateTime _mdtEndDate;
		private DateTime _mdtRelievingDate;

		private int _miReportingToId;
		private bool _mbIsPostedTribalArea;
		private int _miScaleId;
		/// <summary>
		/// Unlike the other byte fields, this is written as its decimal text passed through
		/// GetQuote, so 2 is sent as the quoted form of "2".
		/// </summary>
		private byte _mbtPostStatus;
		/// <summary>
		/// Written raw and matched exactly by the two-argument loader, which returns nothing when
		/// no row carries the requested flag.
		/// </summary>
		private byte _mbtFlag;
		private string _msRemarks;

		/// <summary>
		/// Written only by create; update leaves it alone, while ModifiedOn is written by both
		/// create and update.
		/// </summary>
		private DateTime _mdtCreatedOn;
		private DateTime _mdtModifiedOn;
		private int _miOrgId;

		/// <summary>
		/// Assigned a new VError only inside the catch blocks of the create, update and delete
		/// methods. A call that succeeds leaves it unchanged, so a non-null value may come from an
		/// earlier failed call on the same instance.
		/// </summary>
		public VError VErr;

		public Exp_ServiceDetails()
		{
		}

		/// <summary>
		/// Set this before calling UpdateExpertServiceDetails or DeleteExpertServiceDetails; a
		/// value of 0 targets WHERE ServiceId = 0.
		/// </summary>
		public int ServiceId
		{
			get
			{
				return _miServiceId;
			}
			set
			{
				_miServiceId = value;
			}
		}

		public int ExpId
		{
			get
			{
				return _miExpId;
			}
			set
			{
				_miExpId = value;
			}
		}

		public int CreatedOfficeId
		{
			get
			{
				return _miCreatedOfficeId;
			}
			set
			{
				_miCreatedOfficeId = value;
			}
		}

		public string OrderNumber
		{
			get
			{
				return _msOrderNumber;
			}
			set
			{
				_msOrderNumber = value;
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

		public int AppointingAuthorityId
		{
			get
			{
				return _miAppointingAuthorityId;
			}
			set
			{
				_miAppointingAuthorityId = value;
			}
		}

		public byte OrderStatus
		{
			get
			{
				return _mbtOrderStatus;
			}
			set
			{
				_mbtOrderStatus = value;
			}
		}

		public bool IsExcepted
		{
			get
			{
				return _mbIsExcepted;
			}
			set
			{
				_mbIsExcepted = value;
			}
		}

		public int RecruitmentMediumId
		{
			get
			{
				return _miRecruitmentMediumId;
			}
			set
			{
				_miRecruitmentMediumId = value;
			}
		}

		public int DesignationId
		{
			get
			{
				return _miDesignationId;
			}
			set
			{
				_miDesignationId = value;
			}
		}

		public bool IsExecutive
		{
			get
			{
				return _mbIsExecutive;
			}
			set
			{
				_mbIsExecutive = value;
			}
		}

		public bool IsAgainstReservation
		{
			get
			{
				return _mbIsAgainstReservation;
			}
			set
			{
				_mbIsAgainstReservation = value;
			}
		}

		public string ReservationCategory
		{
			get
			{
				return _msReservationCategory;
			}
			set
			{
				_msReservationCategory = value;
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

		public int DepartmentId
		{
			get
			{
				return _miDepartmentId;
			}
			set
			{
				_miDepartmentId = value;
			}
		}

		public byte GradeType
		{
			get
			{
				return _mbtGradeType;
			}
			set
			{
				_mbtGradeType = value;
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

		public bool JoiningBeforeNoon
		{
			get
			{
				return _mbJoiningBeforeNoon;
			}
			set
			{
				_mbJoiningBeforeNoon = value;
			}
		}

		public DateTime RelievingDate
		{
			get
			{
				return _mdtRelievingDate;
			}
			set
			{
				_mdtRelievingDate = value;
			}
		}

		public int ReportingToId
		{
			get
			{
				return _miReportingToId;
			}
			set
			{
				_miReportingToId = value;
			}
		}

		public bool IsPostedTribalArea
		{
			get
			{
				return _mbIsPostedTribalArea;
			}
			set
			{
				_mbIsPostedTribalArea = value;
			}
		}

		public int ScaleId
		{
			get
			{
				return _miScaleId;
			}
			set
			{
				_miScaleId = value;
			}
		}

		public byte PostStatus
		{
			get
			{
				return _mbtPostStatus;
			}
			set
			{
				_mbtPostStatus = value;
			}
		}

		public byte Flag
		{
			get
			{
				return _mbtFlag;
			}
			set
			{
				_mbtFlag = value;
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

		public DateTime CreatedOn
		{
			get
			{
				return _mdtCreatedOn;
			}
			set
			{
				_mdtCreatedOn = value;
			}
		}

		public DateTime ModifiedOn
		{
			get
			{
				return _mdtModifiedOn;
			}
			set
			{
				_mdtModifiedOn = value;
			}
		}

		public int OrgId
		{
			get
			{
				return _miOrgId;
			}
			set
			{
				_miOrgId = value;
			}
		}

		public DateTime EndDate
		{
			get
			{
				return _mdtEndDate;
			}
			set
			{
				_mdtEndDate = value;
			}
		}

		public int RelievingAuthorityId
		{
			get
			{
				return _miRelievingAuthorityId;
			}
			set
			{
				_miRelievingAuthorityId = value;
			}
		}

		public bool RelievingBeforeNoon
		{
			get
			{
				return _mbRelievingBeforeNoon;
			}
			set
			{
				_mbRelievingBeforeNoon = value;
			}
		}

		/// <summary>
		/// Inserts the current property values as a new row; ServiceId is not part of the column
		/// list. Success or failure is signalled only through VErr, never by an exception reaching
		/// the caller.
		/// </summary>
		public void CreateExpertServiceDetails()
		{
			// Stays false until BeginTransaction returns, so if BeginTransaction itself throws,
			// the catch hands false to RollBackTransaction.
			bool lbTransactionpending = default;
			try
			{
				// The returned flag is passed by ref to CommitTransaction or RollBackTransaction,
				// the two calls that end the transaction begun here.
				lbTransactionpending = ModVariables.BeginTransaction();
				// The value list follows the column list position by position, 30 of each, so a
				// column added to one must go at the same place in the other. Optional ids turn 0
				// into NULL: DesignationId 0 gives NULL and 14 gives 14. ExpId, CreatedOfficeId,
				// OrderStatus, GradeType, Flag and OrgId are written as they are, 0 included. Text
				// and dates go through clsFunctions.GetQuote.
				string lsSQL = "INSERT INTO Exp_ServiceDetails(" + "ExpId, CreatedOfficeId," + "OrderNumber, OrderDate," + "AppointingAuthorityId,OrderStatus, IsExcepted," + "RecruitmentMediumId,DesignationId, IsExecutive," + "IsAgainstReservation,ReservationCategory, " + "RelievingAuthorityId,RelievingBeforeNoon,EndDate, " + "OfficeId,DepartmentId,GradeType, " + "JoiningDate,JoiningBeforeNoon,RelievingDate," + "" + "  ReportingToId,IsPostedTribalArea,ScaleId, " + "PostStatus,Flag,Remarks,OrgId,CreatedOn,modifiedOn" + ") VALUES (" + ExpId + ", " + CreatedOfficeId + ", " + clsFunctions.GetQuote(OrderNumber) + ", " + " " + clsFunctions.GetQuote(OrderDate) + "," + (AppointingAuthorityId == 0 ? "NULL" : AppointingAuthorityId.ToString()) + "," + OrderStatus + "," + IsExcepted.GetHashCode() + ", " + (RecruitmentMediumId == 0 ? "NULL" : RecruitmentMediumId.ToString()) + "," + (DesignationId == 0 ? "NULL" : DesignationId.ToString()) + ", " + IsExecutive.GetHashCode() + "," + IsAgainstReservation.GetHashCode() + ", " + clsFunctions.GetQuote(ReservationCategory) + " , " + (RelievingAuthorityId == 0 ? "NULL" : RelievingAuthorityId.ToString()) + "," + RelievingBeforeNoon.GetHashCode() + "," + clsFunctions.GetQuote(EndDate) + "," + (OfficeId == 0 ? "NULL" : OfficeId.ToString()) + "," + (DepartmentId == 0 ? "NULL" : DepartmentId.ToString()) + " ," + GradeType + "," + clsFunctions.GetQuote(JoiningDate) + "," + JoiningBeforeNoon.GetHashCode() + " ," + clsFunctions.GetQuote(RelievingDate) + "," + (ReportingToId == 0 ? "NULL" : ReportingToId.ToString()) + "," + IsPostedTribalArea.GetHashCode() + "," + (ScaleId == 0 ? "NULL" : ScaleId.ToString()) + "," + clsFunctions.GetQuote(PostStatus.ToString()) + " ," + Flag + "," + clsFunctions.GetQuote(Remarks) + ", " + OrgId + "," + clsFunctions.GetQuote(CreatedOn) + "," + clsFunctions.GetQuote(ModifiedOn) + " )";
				clsDataAccessFunctions.AddData(lsSQL, "Exp_ServiceDetails");
				ModVariables.CommitTransaction(ref lbTransactionpending);
			}
			catch (Exception ex)
			{
				// Logged before the rollback, so the exception message is recorded whatever the
				// rollback then does.
				clsFunctions.ErrorLog(DateAndTime.Today, "Exp_ServiceDetail", " Exp_ServiceDetail", "Create_Exp_ServiceDetail", ex.Message);
				ModVariables.RollBackTransaction(ref lbTransactionpending);
				VErr = new VError();
				string lsMessage = ex.Message;
				string switchExpr = lsMessage;
				long lnErrorCode;
				string lsErrorMessage;
				// The whole exception message is compared with each foreign key name. A case
				// therefore matches only when the message is exactly that name; a message that
				// merely contains it, such as a full database error sentence, falls to
				// ERROR_UNKNOWN.
				switch (switchExpr)
				{
					case "FK_Exp_ServiceDetails_Department":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Designation":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					// The appointing-authority and reporting-to keys report the same designation
					// error as the designation key itself.
					case "FK_Exp_ServiceDetails_Designation_AppointingAuthority":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Designation_ReportingTo":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Person$Expert":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Record$Location":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Record$Misc":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_RECRUITMENTMEDIUM_PRESENT;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Record$Scale":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_SCALE_PRESENT;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Organisation":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_ORGANISATION;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					default:
						lnErrorCode = ModVariables.ERROR_UNKNOWN;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
				}
				// Both the code and the text come from the ModVariables lookup, so the caller sees
				// a stored message rather than the exception text.
				VErr.SetErrorMsg(lnErrorCode, lsErrorMessage);
			}
		}

		/// <summary>
		/// Rewrites every column except ServiceId, ExpId, CreatedOfficeId and CreatedOn for the row
		/// whose ServiceId matches. It uses the same 0-to-NULL and bool-to-1/0 rules as the insert.
		/// </summary>
		public void UpdateExpertServiceDetails()
		{
			bool lbTransactionpending = default;
			try
			{
				lbTransactionpending = ModVariables.BeginTransaction();
				// Only ServiceId limits the update. Nothing in this method checks how many rows
				// changed, so an id with no row produces no error of its own.
				string lsSQL = "UPDATE Exp_ServiceDetails SET " + "OrderNumber = " + clsFunctions.GetQuote(OrderNumber) + ", OrderDate= " + clsFunctions.GetQuote(OrderDate) + ", AppointingAuthorityId = " + (AppointingAuthorityId == 0 ? "NULL" : AppointingAuthorityId.ToString()) + ", OrderStatus= " + OrderStatus + ",  IsExcepted = " + IsExcepted.GetHashCode() + ", RecruitmentMediumId = " + (RecruitmentMediumId == 0 ? "NULL" : RecruitmentMediumId.ToString()) + ", DesignationId = " + (DesignationId == 0 ? "NULL" : DesignationId.ToString()) + ", IsExecutive = " + IsExecutive.GetHashCode() + ", IsAgainstReservation = " + IsAgainstReservation.GetHashCode() + ", ReservationCategory = " + clsFunctions.GetQuote(ReservationCategory) + ", OfficeId = " + (OfficeId == 0 ? "NULL" : OfficeId.ToString()) + ", DepartmentId = " + (DepartmentId == 0 ? "NULL" : DepartmentId.ToString()) + " , GradeType= " + GradeType + ", JoiningDate = " + clsFunctions.GetQuote(JoiningDate) + ", JoiningBeforeNoon = " + JoiningBeforeNoon.GetHashCode() + ", RelievingDate = " + clsFunctions.GetQuote(RelievingDate) + ",  RelievingAuthorityId = " + (RelievingAuthorityId == 0 ? "NULL" : RelievingAuthorityId.ToString()) + ", RelievingBeforeNoon = " + RelievingBeforeNoon.GetHashCode() + ", EndDate = " + clsFunctions.GetQuote(EndDate) + ", ReportingToId = " + (ReportingToId == 0 ? "NULL" : ReportingToId.ToString()) + ", IsPostedTribalArea = " + IsPostedTribalArea.GetHashCode() + ", ScaleId= " + (ScaleId == 0 ? "NULL" : ScaleId.ToString()) + ", PostStatus = " + clsFunctions.GetQuote(PostStatus.ToString()) + " , Flag = " + (Flag) + ", Remarks = " + clsFunctions.GetQuote(Remarks) + ",  ModifiedOn = " + clsFunctions.GetQuote(ModifiedOn) + ", OrgId = " + (OrgId) + " WHERE ServiceId = " + ServiceId + "";
				clsDataAccessFunctions.UpdateData(lsSQL);
				ModVariables.CommitTransaction(ref lbTransactionpending);
			}
			catch (Exception ex)
			{
				// Logged under the same labels as the create method, so the log entry alone does
				// not tell an update failure from an insert failure.
				clsFunctions.ErrorLog(DateAndTime.Today, "Exp_ServiceDetail", " Exp_ServiceDetail", "Create_Exp_ServiceDetail", ex.Message);
				ModVariables.RollBackTransaction(ref lbTransactionpending);
				VErr = new VError();
				string lsMessage = ex.Message;
				string switchExpr = lsMessage;
				long lnErrorCode;
				string lsErrorMessage;
				// Same mapping as in the create method; a change to one switch needs the same
				// change in the other.
				switch (switchExpr)
				{
					case "FK_Exp_ServiceDetails_Department":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Designation":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Designation_AppointingAuthority":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Designation_ReportingTo":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Person$Expert":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Record$Location":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Record$Misc":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_RECRUITMENTMEDIUM_PRESENT;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Record$Scale":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_SCALE_PRESENT;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					case "FK_Exp_ServiceDetails_Organisation":
						lnErrorCode = ModVariables.ERROR_NO_SUCH_ORGANISATION;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
					default:
						lnErrorCode = ModVariables.ERROR_UNKNOWN;
						lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
						break;
				}
				VErr.SetErrorMsg(lnErrorCode, lsErrorMessage);
			}
		}

		/// <summary>
		/// Deletes the row selected by ServiceId alone, inside a transaction, reporting failure
		/// through VErr.
		/// </summary>
		public void DeleteExpertServiceDetails()
		{
			bool lbTransactionpending = default;
			long lnErrorCode;
			string lsErrorMessage;
			try
			{
				lbTransactionpending = ModVariables.BeginTransaction();
				string lsSQL = "DELETE FROM Exp_ServiceDetails " + "WHERE ServiceId = " + ServiceId + " ";
				clsDataAccessFunctions.DeleteData(lsSQL);

				ModVariables.CommitTransaction(ref lbTransactionpending);
			}
			catch (Exception ex)
			{
				clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
				ModVariables.RollBackTransaction(ref lbTransactionpending);
				VErr = new VError();
				string lsMessage = ex.Message;

				// Every delete failure is reported as ERROR_UNKNOWN. The message is not inspected,
				// so a foreign key refusal cannot be told apart from any other error.
				lnErrorCode = ModVariables.ERROR_UNKNOWN;
				lsErrorMessage = ModVariables.GetErrorMessage(lnErrorCode);
				VErr.SetErrorMsg(lnErrorCode, lsErrorMessage);
			}
		}

		/// <summary>
		/// Loads the row for an expert with the given flag and returns it typed as object, so
		/// callers cast it to Exp_ServiceDetails. Null means no matching row or a failure in the
		/// query.
		/// </summary>
		public object GetExpertServiceDetailsById(int piExpId, int piFlag)
		{
			Exp_ServiceDetails objServiceDetails = null;
			try
			{
				// The query has no ORDER BY, so when several rows share the ExpId and Flag, which
				// one becomes Rows[0] is up to the database.
				string sSQL = "SELECT ServiceId, ExpId, CreatedOfficeId,OrderNumber, OrderDate,AppointingAuthorityId,OrderStatus, IsExcepted,RecruitmentMediumId,DesignationId, IsExecutive,IsAgainstReservation,ReservationCategory, OfficeId,DepartmentId,GradeType, JoiningDate,JoiningBeforeNoon,RelievingDate,  ReportingToId,IsPostedTribalArea,ScaleId, PostStatus,Flag,Remarks,OrgId,CreatedOn, ModifiedOn, RelievingAuthorityId,RelievingBeforeNoon,EndDate FROM Exp_ServiceDetails " + "WHERE ExpId = " + (piExpId) + " AND  Flag = " + (piFlag) + " ";
				DataTable dtServiceDetails = clsDataAccessFunctions.GetData(sSQL).Tables[0];
				// Only a non-empty result reaches the mapping method, which reads Rows[0] without
				// checking the count.
				if (dtServiceDetails.Rows.Count != 0)
				{
					objServiceDetails = new Exp_ServiceDetails();
					Initialise_ServiceDetails(ref objServiceDetails, dtServiceDetails);
				}
				return objServiceDetails;
			}
			catch (Exception)
			{
			}
			// Reached only after an exception. If the query threw, this returns null. If the
			// mapping threw after the new object was created, it returns that object with only the
			// properties assigned before the failing column.
			return objServiceDetails;
		}

		/// <summary>
		/// Same flow as the two-argument loader, but it selects by the primary key, so at most one
		/// row is expected.
		/// </summary>
		public object GetExpertServiceDetailsById(int piServiceId)
		{
			Exp_ServiceDetails objServiceDetails = null;
			try
			{
				string sSQL = "SELECT ServiceId, ExpId, CreatedOfficeId,OrderNumber, OrderDate,AppointingAuthorityId,OrderStatus, IsExcepted,RecruitmentMediumId,DesignationId, IsExecutive,IsAgainstReservation,ReservationCategory, OfficeId,DepartmentId,GradeType, JoiningDate,JoiningBeforeNoon,RelievingDate,  ReportingToId,IsPostedTribalArea,ScaleId, PostStatus,Flag,Remarks,OrgId,CreatedOn, ModifiedOn, RelievingAuthorityId,RelievingBeforeNoon,EndDate FROM Exp_ServiceDetails " + "WHERE ServiceId = " + piServiceId + "";
				DataTable dtServiceDetails = clsDataAccessFunctions.GetData(sSQL).Tables[0];
				if (dtServiceDetails.Rows.Count != 0)
				{
					objServiceDetails = new Exp_ServiceDetails();
					Initialise_ServiceDetails(ref objServiceDetails, dtServiceDetails);
				}
				return objServiceDetails;
			}
			catch (Exception)
			{
			}
			return objServiceDetails;
		}

		/// <summary>
		/// Copies the first row of the table into the given instance; rows after the first are
		/// ignored, and an empty table makes Rows[0] throw.
		/// </summary>
		private void Initialise_ServiceDetails(ref Exp_ServiceDetails pyServiceDetails, DataTable pdtServiceDetails)
		{
			try
			{
				// Optional ids that are NULL become 0, matching the rule the insert and update use
				// to write NULL. NULL relieving and end dates become the default date. Other dates,
				// text and the other columns are converted directly, so a NULL there throws; the
				// catch then rethrows, so the loaders return null instead of a partly filled object.
				var serviceDetails = pyServiceDetails;
				serviceDetails.Flag = Convert.ToByte(pdtServiceDetails.Rows[0]["Flag"]);
				serviceDetails.GradeType = Convert.ToByte(pdtServiceDetails.Rows[0]["GradeType"]);
				serviceDetails.IsAgainstReservation = Convert.ToBoolean(pdtServiceDetails.Rows[0]["IsAgainstReservation"]);
				serviceDetails.IsExcepted = Convert.ToBoolean(pdtServiceDetails.Rows[0]["IsExcepted"]);
				serviceDetails.IsExecutive = Convert.ToBoolean(pdtServiceDetails.Rows[0]["IsExecutive"]);
				serviceDetails.IsPostedTribalArea = Convert.ToBoolean(pdtServiceDetails.Rows[0]["IsPostedTribalArea"]);
				serviceDetails.JoiningBeforeNoon = Convert.ToBoolean(pdtServiceDetails.Rows[0]["JoiningBeforeNoon"]);
				serviceDetails.JoiningDate = Convert.ToDateTime(pdtServiceDetails.Rows[0]["JoiningDate"]);
				serviceDetails.OrderDate = Convert.ToDateTime(pdtServiceDetails.Rows[0]["OrderDate"]);
				serviceDetails.OrderNumber = Conversions.ToString(pdtServiceDetails.Rows[0]["OrderNumber"]);
				serviceDetails.OrderStatus = Convert.ToByte(pdtServiceDetails.Rows[0]["OrderStatus"]);
				serviceDetails.PostStatus = Convert.ToByte(pdtServiceDetails.Rows[0]["PostStatus"]);
				serviceDetails.RelievingDate = Information.IsDBNull(pdtServiceDetails.Rows[0]["RelievingDate"]) ? default(DateTime) : Convert.ToDateTime(pdtServiceDetails.Rows[0]["RelievingDate"]);
				serviceDetails.Remarks = Conversions.ToString(pdtServiceDetails.Rows[0]["Remarks"]);
				// Interaction.IIf evaluates both branches before choosing, which is harmless here
				// because both only read the row.
				serviceDetails.RecruitmentMediumId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["RecruitmentMediumId"]), 0, pdtServiceDetails.Rows[0]["RecruitmentMediumId"]));
				serviceDetails.ReportingToId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["ReportingToId"]), 0, pdtServiceDetails.Rows[0]["ReportingToId"]));
				serviceDetails.RelievingBeforeNoon = Convert.ToBoolean(pdtServiceDetails.Rows[0]["RelievingBeforeNoon"]);
				serviceDetails.RelievingAuthorityId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["RelievingAuthorityId"]), 0, pdtServiceDetails.Rows[0]["RelievingAuthorityId"]));
				serviceDetails.EndDate = Information.IsDBNull(pdtServiceDetails.Rows[0]["EndDate"]) ? default(DateTime) : Convert.ToDateTime(pdtServiceDetails.Rows[0]["EndDate"]);
				serviceDetails.ReservationCategory = Conversions.ToString(pdtServiceDetails.Rows[0]["ReservationCategory"]);
				serviceDetails.CreatedOn = Convert.ToDateTime(pdtServiceDetails.Rows[0]["CreatedOn"]);
				serviceDetails.ModifiedOn = Convert.ToDateTime(pdtServiceDetails.Rows[0]["ModifiedOn"]);
				serviceDetails.OrgId = Convert.ToInt32(pdtServiceDetails.Rows[0]["OrgId"]);
				serviceDetails.OfficeId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["OfficeId"]), 0, pdtServiceDetails.Rows[0]["OfficeId"]));
				serviceDetails.AppointingAuthorityId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["AppointingAuthorityId"]), 0, pdtServiceDetails.Rows[0]["AppointingAuthorityId"]));
				serviceDetails.CreatedOfficeId = Convert.ToInt32(pdtServiceDetails.Rows[0]["CreatedOfficeId"]);
				serviceDetails.DepartmentId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["DepartmentId"]), 0, pdtServiceDetails.Rows[0]["DepartmentId"]));
				serviceDetails.DesignationId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["DesignationId"]), 0, pdtServiceDetails.Rows[0]["DesignationId"]));
				serviceDetails.ExpId = Convert.ToInt32(pdtServiceDetails.Rows[0]["ExpId"]);
				serviceDetails.ScaleId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtServiceDetails.Rows[0]["ScaleId"]), 0, pdtServiceDetails.Rows[0]["ScaleId"]));
				serviceDetails.ServiceId = Convert.ToInt32(pdtServiceDetails.Rows[0]["ServiceId"]);
			}
			catch (Exception ex)
			{
				// Rethrows with the original stack trace, so the loader's catch receives the
				// conversion error.
				throw;
			}
		}

		/// <summary>
		/// Builds a filtered SELECT for one organisation. Each string filter is a comma-separated
		/// list: null or empty skips it, otherwise it becomes an IN clause whose items pass through
		/// GetSafeIdList. Returns null if anything throws.
		/// </summary>
		public DataTable GetExpertServiceDetails(long plOrgID, string psServiceId = "", string psExpId = "", string psAppointingAuthorityId = "", string psOrderStatus = "", string psIsExcepted = "", string psRecruitmentMediumIds = "", string psDesignationId = "", string psIsExecutive = "", string psIsAgainstReservation = "", string psReservationCategory = "", string psOfficeId = "", string psDepartmentId = "", string psGradeType = "", string psReportingToId = "", string psScaleId = "", string psFlag = "", string psSortOn = "ServiceId", bool pbSortOrder = true)
		{
			DataTable dtServiceDetails = default;
			try
			{
				// Only ReportingToId is wrapped in isnull, so in this table a missing reporting-to
				// id reads as 0 while the other optional ids stay DBNull.
				string sSQL = "SELECT ServiceId, ExpId, CreatedOfficeId,OrderNumber, OrderDate,AppointingAuthorityId,OrderStatus, IsExcepted,RecruitmentMediumId,DesignationId, IsExecutive,IsAgainstReservation,ReservationCategory, OfficeId,DepartmentId,GradeType, JoiningDate,JoiningBeforeNoon,RelievingDate,  isnull(ReportingToId,0) as ReportingToId,IsPostedTribalArea,ScaleId, PostStatus,Flag,Remarks,OrgId,CreatedOn, ModifiedOn, RelievingAuthorityId,RelievingBeforeNoon,EndDate FROM Exp_ServiceDetails " + "WHERE(OrgID = " + plOrgID + ")";
				// For example, a psExpId of "5, 9" appends " AND  ExpId IN (5,9)" to the
				// statement.
				if ((psServiceId ?? "") != "")
					sSQL = sSQL + " AND  ServiceId IN (" + GetSafeIdList(psServiceId) + ")";
				if ((psExpId ?? "") != "")
					sSQL = sSQL + " AND  ExpId IN (" + GetSafeIdList(psExpId) + ")";
				if ((psAppointingAuthorityId ?? "") != "")
					sSQL = sSQL + " AND  AppointingAuthorityId IN (" + GetSafeIdList(psAppointingAuthorityId) + ")";
				if ((psOrderStatus ?? "") != "")
					sSQL = sSQL + " AND  OrderStatus IN (" + GetSafeIdList(psOrderStatus) + ")";
				if ((psAppointingAuthorityId ?? "") != "")
					sSQL = sSQL + " AND  AppointingAuthorityId IN (" + GetSafeIdList(psAppointingAuthorityId) + ")";
				// Boolean columns are filtered with numbers, so "1" or "0,1" work. "true" is
				// dropped by GetSafeIdList, and if nothing else is left the clause becomes IN
				// (NULL) and matches no rows.
				if ((psIsExcepted ?? "") != "")
					sSQL = sSQL + " AND  IsExcepted IN (" + GetSafeIdList(psIsExcepted) + ")";
				if ((psRecruitmentMediumIds ?? "") != "")
					sSQL = sSQL + " AND  RecruitmentMediumId IN (" + GetSafeIdList(psRecruitmentMediumIds) + ")";
				if ((psDesignationId ?? "") != "")
					sSQL = sSQL + " AND  DesignationId IN (" + GetSafeIdList(psDesignationId) + ")";
				if ((psIsExecutive ?? "") != "")
					sSQL = sSQL + " AND  IsExecutive IN (" + GetSafeIdList(psIsExecutive) + ")";
				if ((psIsAgainstReservation ?? "") != "")
					sSQL = sSQL + " AND  IsAgainstReservation IN (" + GetSafeIdList(psIsAgainstReservation) + ")";
				// The category filter is quoted as one value rather than split, so "A,B" is
				// compared as the single text "A,B", not as two categories.
				if ((psReservationCategory ?? "") != "")
					sSQL = sSQL + " AND  ReservationCategory IN (" + clsFunctions.GetQuote(psReservationCategory) + ")";
				if ((psOfficeId ?? "") != "")
					sSQL = sSQL + " AND  OfficeId IN (" + GetSafeIdList(psOfficeId) + ")";
				if ((psDepartmentId ?? "") != "")
					sSQL = sSQL + " AND  DepartmentId IN (" + GetSafeIdList(psDepartmentId) + ")";
				if ((psGradeType ?? "") != "")
					sSQL = sSQL + " AND  GradeType IN (" + GetSafeIdList(psGradeType) + ")";
				if ((psReportingToId ?? "") != "")
					sSQL = sSQL + " AND  ReportingToId IN (" + GetSafeIdList(psReportingToId) + ")";
				if ((psScaleId ?? "") != "")
					sSQL = sSQL + " AND  ScaleId IN (" + GetSafeIdList(psScaleId) + ")";
				if ((psFlag ?? "") != "")
					sSQL = sSQL + " AND  Flag IN (" + GetSafeIdList(psFlag) + ")";
				// The sort text is inserted into the SQL as it stands, so it may hold only
				// letters, digits, underscore, dot, square brackets and commas.
				// "OrderDate,ServiceId" passes, while "OrderDate desc" contains a space and falls
				// back to ServiceId.
				if (psSortOn == null || !Regex.IsMatch(psSortOn, @"^[A-Za-z0-9_\.\[\],]+$"))
					psSortOn = "ServiceId";
				sSQL = sSQL + " Order by " + psSortOn + "  ";
				// The direction applies to the last listed column only: "OrderDate,ServiceId" with
				// pbSortOrder false sorts by OrderDate ascending, then by ServiceId descending.
				sSQL = sSQL + Conversions.ToString(Interaction.IIf(pbSortOrder, "Asc", "DESC"));

				dtServiceDetails = clsDataAccessFunctions.GetData(sSQL).Tables[0];
			}
			catch (Exception ex)
			{
			}
			// Null when the query threw, since the catch discards the exception.
			return dtServiceDetails;
		}

		/// <summary>
		/// Keeps only the comma-separated items that parse as a long after trimming, and writes
		/// them back in canonical form: " 3, x,07" becomes "3,7". Empty items and values out of
		/// long range are dropped. If none survive it returns "NULL", and IN (NULL) matches no row,
		/// so a filter made only of bad items yields an empty result rather than no filter.
		/// </summary>
		private static string GetSafeIdList(string psIds)
		{
			List<string> lstIds = new List<string>();
			foreach (string lsId in psIds.Split(','))
			{
				long lnId;
				if (long.TryParse(lsId.Trim(), out lnId))
					lstIds.Add(lnId.ToString());
			}
			return lstIds.Count == 0 ? "NULL" : string.Join(",", lstIds);
		}

		/// <summary>
		/// The class holds no resource to free; the call only tells the garbage collector to skip
		/// finalization for this instance.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

	}
}
