/*
 * Holds one expert's verification record (caste, character, police, medical and birthdate checks,
 * plus handicap type and percentage) in memory and moves it to and from the
 * Exp_VerificationDetails table. Callers fill the properties, then call CreateExpertVerification,
 * UpdateExpertVerification or DeleteExpertVerification. Each of these builds a SQL string from the
 * properties, runs it between ModVariables.BeginTransaction and CommitTransaction, and on failure
 * rolls back and reports through the VErr field instead of throwing. GetExpertVerificationByID
 * loads a row into a new instance through Initialise_ExpertVerification, and
 * GetExpertsVerificationDetails returns an organisation's rows as a DataTable. An authority
 * designation id of 0 in memory stands for NULL in the table, in both directions.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using RALNETEC.Verification;
using RALNETEC.DataAccess;

namespace HRMS
{
	/// <summary>
	/// An instance serves both as the data holder for one row and as the object whose methods read
	/// and write rows; loading returns a separate instance.
	/// </summary>
	public class Exp_Verification : IDisposable
	{
		#region Class Private & Public Props
		
		/// <summary>
		/// Filled only when a row is loaded; the insert and the update never write it.
		/// </summary>
		private int _miExpVerificationId;
		/// <summary>
		/// Exposed as ExpertID; the update and delete use it as their only WHERE key, so they touch
		/// every row carrying this expert id.
		/// </summary>
		private int _miExpID;
		/// <summary>
		/// Written by the insert only; the update leaves the stored value unchanged.
		/// </summary>
		private int _miCreatedOfficeId;
		private bool _mbIsCasteVerified;
		/// <summary>
		/// Date fields hold default(DateTime) until set and are still sent to GetQuote by both
		/// create and update.
		/// </summary>
		private DateTime _mdtCasteVerificationDate;
		private string _msCasteSourceLetterNo;
		/// <summary>
		/// Authority ids use 0 for "none": the writers send 0 as SQL NULL and the loader turns NULL
		/// back into 0.
		/// </summary>
		private int _miCasteAuthorityDesignId;
		private bool _mbIsCharacterVerified;
		private DateTime _mdtCharacterVerificationDate;
		private string _msCharacterSourceLetterNo;
		private int _miCharacterAuthorityDesignId;
		private bool _mbIsPoliceVerified;
		private DateTime _mdtPoliceVerificationDate;
		private string _msPoliceSourceLetterNo;
		private int _miPoliceAuthorityDesignId;
		private DateTime _mdtMedicalCheckupDate;
		private bool _mbIsMedicalVerified;
		private DateTime _mdtMedicalVerificationDate;
		private string _msMedicalSourceLetterNo;
		private int _miMedicalAuthorityDesignId;
		private string _msHandicapedType;
		/// <summary>
		/// Exposed as HandicapePercentage and stored in the Percentage column as an unquoted
		/// number.
		/// </summary>
		private decimal _mdPercentage;
		private bool _mbIsBirthdateVerified;
		private DateTime _mdtBirthVerificationDate;
		/// <summary>
		/// The unprefixed SourceLetterNo and AuthorityDesignID sit with the birthdate fields in
		/// every query in this class.
		/// </summary>
		private string _msSourceLetterNo;
		private int _miAuthorityDesignID;
		/// <summary>
		/// CreatedOn and ModifiedOn are written only by the insert, and the loader does not copy
		/// them back.
		/// </summary>
		private DateTime _mdtModifiedOn;
		private DateTime _mdtCreatedOn;					     
		/// <summary>
		/// Written by the insert and used as the filter in GetExpertsVerificationDetails; the
		/// update does not change it.
		/// </summary>
		private int _miOrgId;
		/// <summary>
		/// Null until a method in this class fails; each failure replaces it with a new VError. A
		/// successful call does not reset it, so a value left by an earlier failure stays visible.
		/// </summary>
		public VError VErr;
		


		public int ExpVerificationId
		{
			get
			{
				
				return this._miExpVerificationId;
			}
			set
			{
				
				this._miExpVerificationId = value;
			}
		}

		/// <summary>
		/// Maps to the ExpId column.
		/// </summary>
		public int ExpertID
		{
			get
			{
				
				return this._miExpID;
			}
			set
			{
				
				this._miExpID = value;
			}
		}

		public int CreatedOfficeId
		{
			get
			{
				
				return this._miCreatedOfficeId;
			}
			set
			{
				
				this._miCreatedOfficeId = value;
			}
		}

		public bool IsCasteVerified
		{
			get
			{
				
				return this._mbIsCasteVerified;
			}
			set
			{
				
				this._mbIsCasteVerified = value;
			}
		}

		public DateTime CasteVerificationDate
		{
			get
			{
				
				return this._mdtCasteVerificationDate;
			}
			set
			{
				
				this._mdtCasteVerificationDate = value;
			}
		}

		public string CasteSourceLetterNo
		{
			get
			{
				
				return this._msCasteSourceLetterNo;
			}
			set
			{
				
				this._msCasteSourceLetterNo = value;
			}
		}

		public int CasteAuthorityDesignId
		{
			get
			{
				
				return this._miCasteAuthorityDesignId;
			}
			set
			{
				
				this._miCasteAuthorityDesignId = value;
			}
		}

		public bool IsCharacterVerified
		{
			get
			{
				
				return this._mbIsCharacterVerified;
			}
			set
			{
				
				this._mbIsCharacterVerified = value;
			}
		}

		public DateTime CharacterVerificationDate
		{
			get
			{
				
				return this._mdtCharacterVerificationDate;
			}
			set
			{
				
				this._mdtCharacterVerificationDate = value;
			}
		}

		public string CharacterSourceLetterNo
		{
			get
			{
				
				return this._msCharacterSourceLetterNo;
			}
			set
			{
				
				this._msCharacterSourceLetterNo = value;
			}
		}

		public int CharacterAuthorityDesignId
		{
			get
			{
				
				return this._miCharacterAuthorityDesignId;
			}
			set
			{
				
				this._miCharacterAuthorityDesignId = value;
			}
		}

		public bool IsPoliceVerified
		{
			get
			{
				
				return this._mbIsPoliceVerified;
			}
			set
			{
				
				this._mbIsPoliceVerified = value;
			}
		}

		public DateTime PoliceVerificationDate
		{
			get
			{
				
				return this._mdtPoliceVerificationDate;
			}
			set
			{
				
				this._mdtPoliceVerificationDate = value;
			}
		}

		public string PoliceSourceLetterNo
		{
			get
			{
				
				return this._msPoliceSourceLetterNo;
			}
			set
			{
				
				this._msPoliceSourceLetterNo = value;
			}
		}

		public int PoliceAuthorityDesignId
		{
			get
			{
				
				return this._miPoliceAuthorityDesignId;
			}
			set
			{
				
				this._miPoliceAuthorityDesignId = value;
			}
		}

		public DateTime MedicalCheckupDate
		{
			get
			{
				
				return this._mdtMedicalCheckupDate;
			}
			set
			{
				
				this._mdtMedicalCheckupDate = value;
			}
		}

		public bool IsMedicalVerified
		{
			get
			{
				
				return this._mbIsMedicalVerified;
			}
			set
			{
				
				this._mbIsMedicalVerified = value;
			}
		}

		public DateTime MedicalVerificationDate
		{
			get
			{
				
				return this._mdtMedicalVerificationDate;
			}
			set
			{
				
				this._mdtMedicalVerificationDate = value;
			}
		}

		public string MedicalSourceLetterNo
		{
			get
			{
				
				return this._msMedicalSourceLetterNo;
			}
			set
			{
				
				this._msMedicalSourceLetterNo = value;
			}
		}

		public int MedicalAuthorityDesignId
		{
			get
			{
				
				return this._miMedicalAuthorityDesignId;
			}
			set
			{
				
				this._miMedicalAuthorityDesignId = value;
			}
		}

		public string HandicapedType
		{
			get
			{
				
				return this._msHandicapedType;
			}
			set
			{
				
				this._msHandicapedType = value;
			}
		}

		/// <summary>
		/// Maps to the Percentage column.
		/// </summary>
		public decimal HandicapePercentage
		{
			get
			{
				
				return this._mdPercentage;
			}
			set
			{
				
				this._mdPercentage = value;
			}
		}
		
		public DateTime BirthVerificationDate
		{
			get
			{
				
				return this._mdtBirthVerificationDate;
			}
			set
			{
				
				this._mdtBirthVerificationDate = value;
			}
		}

		public bool IsBirthdateVerified
		{
			get
			{
				
				return this._mbIsBirthdateVerified;
			}
			set
			{
				
				this._mbIsBirthdateVerified = value;
			}
		}

		public string SourceLetterNo
		{
			get
			{
				
				return this._msSourceLetterNo;
			}
			set
			{
				
				this._msSourceLetterNo = value;
			}
		}

		public int AuthorityDesignID
		{
			get
			{
				
				return this._miAuthorityDesignID;
			}
			set
			{
				
				this._miAuthorityDesignID = value;
			}
		}	

		public DateTime CreatedOn
		{
			get
			{
				
				return this._mdtCreatedOn;
			}
			set
			{
				
				this._mdtCreatedOn = value;
			}
		}

		public DateTime ModifiedOn
		{
			get
			{
				
				return this._mdtModifiedOn;
			}
			set
			{
				
				this._mdtModifiedOn = value;
			}
		}

		/// <summary>
		/// Maps to the OrgId column; the loader reads it as "OrgID".
		/// </summary>
		public int OrgID
		{
			get
			{
				
				return this._miOrgId;
			}
			set
			{
				
				this._miOrgId = value;
			}
		}
		#endregion

		#region Public Methods

		//CREATE EXPERT VERIFICATION
		public void CreateExpertVerification()
		{
			// Declared false before the try so the catch can pass it to RollBackTransaction even
			// when BeginTransaction itself throws.
			bool transbegun = false;
			try
			{
				string sSQL;

				transbegun = ModVariables.BeginTransaction();

				// The column list and the VALUES list built below must stay in the same order, one
				// for one. ExpVerificationId is not listed, so whatever the property holds is not
				// written.
				sSQL = "INSERT INTO Exp_VerificationDetails(ExpId,CreatedOfficeID, ";
				sSQL = sSQL + "IsCasteVerified, CasteVerificationDate, CasteSourceLetterNo, ";
				sSQL = sSQL + " CasteAuthorityDesignId, ";
				sSQL = sSQL + " IsCharacterVerified, CharacterVerificationDate, CharacterSourceLetterNo, CharacterAuthorityDesignId, ";
				sSQL = sSQL + " IsPoliceVerified, " ;
				sSQL = sSQL + " PoliceVerificationDate, " ;
				sSQL = sSQL + " PoliceSourceLetterNo, " ;
				sSQL = sSQL + " PoliceAuthorityDesignId, ";
				sSQL = sSQL + " MedicalCheckupDate, " ;
				sSQL = sSQL + " IsMedicalVerified, ";
				sSQL = sSQL + " MedicalVerificationDate, ";
				sSQL = sSQL + " MedicalSourceLetterNo, ";
				sSQL = sSQL + " MedicalAuthorityDesignId, ";
				sSQL = sSQL + " HandicapedType, ";
				sSQL = sSQL + " Percentage, ";
				sSQL = sSQL + " BirthVerificationDate, " ;
				sSQL = sSQL + " IsBirthdateVerified, ";
				sSQL = sSQL + " SourceLetterNo, ";
				sSQL = sSQL + " AuthorityDesignID,";
				sSQL = sSQL + " CreatedOn,";
				sSQL = sSQL + " ModifiedOn,";
				sSQL = sSQL + " OrgId";
				// Integer ids are appended unquoted through Convert.ToString.
				sSQL = sSQL + ") VALUES ("+Convert.ToString(ExpertID);
				sSQL = sSQL + ", "+Convert.ToString(CreatedOfficeId)+" , ";
				// Convert.ToInt32 turns a bool into 1 or 0, which becomes the column value.
				sSQL = sSQL + Convert.ToString(Convert.ToInt32(IsCasteVerified)) + "," ;
				// Text and date values go through clsFunctions.GetQuote, always with false as the
				// second argument in this class.
				sSQL = sSQL + clsFunctions.GetQuote(CasteVerificationDate, false) +" ,";
				sSQL = sSQL + clsFunctions.GetQuote(CasteSourceLetterNo, false)+", ";
				// Worked example: CasteAuthorityDesignId 0 becomes "0", then 0.0, which equals 0,
				// so "NULL, " is appended; a value of 12 appends "12, ". IIf returns object, and
				// concatenation uses its string form.
				sSQL = sSQL + Interaction.IIf(Convert.ToDouble(Convert.ToString(CasteAuthorityDesignId)) == 0, "NULL", Convert.ToString(CasteAuthorityDesignId)) + ", ";
				sSQL = sSQL + Convert.ToString(Convert.ToInt32(IsCharacterVerified)) + "," ;
				sSQL = sSQL + clsFunctions.GetQuote(CharacterVerificationDate, false)+" ," ;
				sSQL = sSQL + clsFunctions.GetQuote(CharacterSourceLetterNo, false) +", ";
				sSQL = sSQL + Interaction.IIf(Convert.ToDouble(Convert.ToString(CharacterAuthorityDesignId)) == 0, "NULL", Convert.ToString(CharacterAuthorityDesignId)) + ", ";
				sSQL = sSQL + Convert.ToString(Convert.ToInt32(IsPoliceVerified))+" , " ;
				sSQL = sSQL + clsFunctions.GetQuote(PoliceVerificationDate, false)+", ";
				sSQL = sSQL + clsFunctions.GetQuote(PoliceSourceLetterNo, false)+" , ";
				sSQL = sSQL + Interaction.IIf(Convert.ToDouble(Convert.ToString(PoliceAuthorityDesignId)) == 0, "NULL", Convert.ToString(PoliceAuthorityDesignId)) + " , ";
				sSQL = sSQL + clsFunctions.GetQuote(MedicalCheckupDate, false)+" , ";
				sSQL = sSQL + Convert.ToString(Convert.ToInt32(IsMedicalVerified))+" , ";
				sSQL = sSQL + clsFunctions.GetQuote(MedicalVerificationDate, false)+" , ";
				sSQL = sSQL + clsFunctions.GetQuote(MedicalSourceLetterNo, false)+" , ";
				sSQL = sSQL + Interaction.IIf(Convert.ToDouble(Convert.ToString(MedicalAuthorityDesignId)) == 0, "NULL", Convert.ToString(MedicalAuthorityDesignId)) + " , ";
				sSQL = sSQL + clsFunctions.GetQuote(HandicapedType, false)+" , " ;
				// Appended without quoting; for example, 40.5m appends "40.5,".
				sSQL = sSQL +  Convert.ToString(HandicapePercentage)+"," ;
				sSQL = sSQL + clsFunctions.GetQuote(BirthVerificationDate, false)+",";
				sSQL = sSQL + Convert.ToString(Convert.ToInt32(IsBirthdateVerified))+", ";
				sSQL = sSQL + clsFunctions.GetQuote(SourceLetterNo, false)+",";
				sSQL = sSQL + Interaction.IIf(Convert.ToDouble(Convert.ToString(AuthorityDesignID)) == 0, "NULL", Convert.ToString(AuthorityDesignID)) + ",";
				// CreatedOn and ModifiedOn come straight from the properties, so the caller has to
				// set them before calling.
				sSQL = sSQL + clsFunctions.GetQuote(CreatedOn, false)+",";
				sSQL = sSQL + clsFunctions.GetQuote(ModifiedOn, false)+",";
				// OrgID closes the VALUES list and the statement.
				sSQL = sSQL + Convert.ToString(OrgID)+ " )";

				// The same "DataSource" argument is passed to every data-access call in this
				// class.
				clsDataAccessFunctions.AddData(sSQL, "Exp_VerificationDetails", "DataSource");

				// Reached only if AddData returned without throwing.
				ModVariables.CommitTransaction(ref transbegun);

			}
			catch (Exception ex)
			{
				// The exception is logged, the transaction is rolled back, and VErr gets a new
				// VError; nothing is rethrown, so callers learn of a failure only through VErr.
				long lErrorCode;
				clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
				ModVariables.RollBackTransaction(ref transbegun);
				VErr = new VError();
				string sMsg = ex.Message;
				// The whole exception message is compared for exact equality with each constraint
				// name. All five designation constraints give the same authority code, and any
				// other text falls to ERROR_UNKNOWN. Every branch replaces sMsg with
				// GetErrorMessage, so the raw message reaches only the log.
				switch (sMsg)
				{
					case "FK_Exp_VerificationDetails_Person$Expert":
						lErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_BirthdateAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Organisation":
						lErrorCode = ModVariables.ERROR_NO_SUCH_ORGANISATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_CastAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;

					case "FK_Exp_VerificationDetails_Designation_CharacterAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_MedicalAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_PoliceAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Record$LocationMapping":
						lErrorCode = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					
					default:
						lErrorCode = ModVariables.ERROR_UNKNOWN;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
				}
				VErr.SetErrorMsg(lErrorCode, sMsg);
			}
		}

		//GET EXPERT VERIFICATION DETAILS OF AN ORGANISATION
		public DataTable GetExpertsVerificationDetails(long plOrgID, string psExpertId = "", string psSortOn = "EV.ExpId", bool pbSortOrder = true)
		{
			// default(DataTable) is null. The method returns it unchanged when input is rejected
			// or the query fails.
			DataTable functionReturnValue = default(DataTable);
			try
			{
				// Filters on OrgID and leaves out CreatedOn, ModifiedOn and OrgId. A table from
				// this query therefore cannot feed Initialise_ExpertVerification, which reads
				// OrgID.
				string sSQL = "SELECT EV.ExpVerificationId,EV.ExpId,EV.CreatedOfficeId, EV.IsCasteVerified, EV.CasteVerificationDate, " + " EV.CasteSourceLetterNo,EV.CasteAuthorityDesignId, EV.IsCharacterVerified,EV.CharacterVerificationDate, " + " EV.CharacterSourceLetterNo,EV.CharacterAuthorityDesignId, EV.IsPoliceVerified, EV.PoliceVerificationDate," + "EV.PoliceSourceLetterNo, EV.PoliceAuthorityDesignId,EV.MedicalCheckupDate, EV.IsMedicalVerified," + "EV.MedicalVerificationDate,EV.MedicalSourceLetterNo, EV.MedicalAuthorityDesignId, EV.HandicapedType, " + " EV.Percentage, EV.BirthVerificationDate,EV.IsBirthdateVerified, EV.SourceLetterNo,EV.AuthorityDesignID " + "FROM Exp_VerificationDetails EV WHERE(EV.OrgID = "+Convert.ToString(plOrgID)+")";


				// A null or empty psExpertId adds no expert filter.
				if (!string.IsNullOrEmpty(psExpertId))
				{
					// Only digits, whitespace and commas pass; anything else returns null without
					// querying. For example, "3, 7" passes and appends " AND  EV.ExpId IN (3, 7)".
					if (!Regex.IsMatch(psExpertId, @"^[\d\s,]+$"))
					{
						return functionReturnValue;
					}
					sSQL = sSQL + " AND  EV.ExpId IN (" + psExpertId + ")";
				}

				// psSortOn may hold only word characters, dots, whitespace, commas and square
				// brackets. A null value or any other character returns null. The default
				// "EV.ExpId" passes.
				if (psSortOn == null || !Regex.IsMatch(psSortOn, @"^[\w\.\s,\[\]]+$"))
				{
					return functionReturnValue;
				}

				// With psSortOn "EV.ExpId" and pbSortOrder false, the text ends in "Order by
				// EV.ExpId  DESC". With several columns, the direction applies only to the last
				// one.
				sSQL = sSQL + " Order by " + psSortOn + "  ";
				sSQL = Convert.ToString(sSQL + Interaction.IIf(pbSortOrder, "Asc", "DESC"));

				// Takes the first table of the returned DataSet.
				functionReturnValue = clsDataAccessFunctions.GetData(sSQL, "", null, "DataSource").Tables[0];
			}
			catch (Exception ex)
			{
			}
			// A caught exception leaves the result null. Unlike the other methods, it neither sets
			// VErr nor writes to the error log.
			return functionReturnValue;
		}

		//GET EXPERT VERIFICATION BY EXPERT ID
		public object GetExpertVerificationByID(long plExpId)
		{
			// Stays null when no row matches, so the method then returns null.
			Exp_Verification objExpert = null;
			object functionReturnValue = null;
			try
			{
				// Filters on ExpId alone, with no OrgID condition, and also selects CreatedOn,
				// ModifiedOn and OrgId.
				string sSQL = "SELECT EV.ExpVerificationId,EV.ExpId,EV.CreatedOfficeId, EV.IsCasteVerified, EV.CasteVerificationDate, " + " EV.CasteSourceLetterNo,EV.CasteAuthorityDesignId, EV.IsCharacterVerified,EV.CharacterVerificationDate, " + " EV.CharacterSourceLetterNo,EV.CharacterAuthorityDesignId, EV.IsPoliceVerified, EV.PoliceVerificationDate," + "EV.PoliceSourceLetterNo, EV.PoliceAuthorityDesignId,EV.MedicalCheckupDate, EV.IsMedicalVerified," + "EV.MedicalVerificationDate,EV.MedicalSourceLetterNo, EV.MedicalAuthorityDesignId, EV.HandicapedType, " + " EV.Percentage, EV.BirthVerificationDate,EV.IsBirthdateVerified, EV.SourceLetterNo,EV.AuthorityDesignID, " + "EV.CreatedOn,EV.ModifiedOn,EV.OrgId FROM Exp_VerificationDetails EV WHERE(EV.ExpId = "+Convert.ToString(plExpId)+")";

				DataTable dTExpert = clsDataAccessFunctions.GetData(sSQL, "", null, "DataSource").Tables[0];
				
				// With zero rows, null is returned and VErr is not touched. A caller can tell "not
				// found" from a failure only by checking VErr.
				if (dTExpert.Rows.Count != 0)
				{
					// A new instance is filled, and this instance's properties stay as they were.
					// Only row 0 is read, so further rows with the same ExpId are ignored.
					objExpert = new Exp_Verification();
					Initialise_ExpertVerification(ref objExpert, dTExpert);
				}
				 
				// Assigned only after Initialise_ExpertVerification succeeds, so an exception
				// there still leaves the result null.
				functionReturnValue = objExpert;

			}
			catch (Exception ex)
			{
				// VErr is set on the instance the method was called on, not on any returned
				// object, and the raw message goes only to the log.
				clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Get Expert Verification", ex.Message);
				VErr = new VError();
				VErr.SetErrorMsg(ModVariables.ERROR_UNKNOWN, ModVariables.GetErrorMessage(ModVariables.ERROR_UNKNOWN));
			}
			 return functionReturnValue;
		}
				
		//UPDATE EXPERT VERIFICATION
		public void UpdateExpertVerification()
		{
			// Declared before the try for the same reason as in CreateExpertVerification.
			bool transbegun = false;
			try
			{
			string sSQL;

		     transbegun = ModVariables.BeginTransaction();

			 // ExpertID, CreatedOfficeId, CreatedOn, ModifiedOn and OrgID are not in the SET list,
			 // so their stored values stay unchanged.
			 sSQL = "UPDATE Exp_VerificationDetails SET  IsCasteVerified= " + Convert.ToString(Convert.ToInt32(IsCasteVerified)) + ", ";
			 sSQL = sSQL + "CasteVerificationDate= " + clsFunctions.GetQuote(CasteVerificationDate, false) +", ";
			 sSQL = sSQL + "CasteSourceLetterNo= " + clsFunctions.GetQuote(CasteSourceLetterNo, false) +", ";
			 // The same 0-to-NULL rule as the insert applies to each authority id in this
			 // statement.
			 sSQL = sSQL + "CasteAuthorityDesignId= " + Interaction.IIf(Convert.ToDouble(Convert.ToString(CasteAuthorityDesignId)) == 0, "NULL", Convert.ToString(CasteAuthorityDesignId)) + ", ";
			 sSQL = sSQL + "IsCharacterVerified = " + Convert.ToString(Convert.ToInt32(IsCharacterVerified)) + ", ";
			 sSQL = sSQL + "CharacterVerificationDate = " + clsFunctions.GetQuote(CharacterVerificationDate, false) + " , ";
			 sSQL = sSQL + "CharacterSourceLetterNo = " + clsFunctions.GetQuote(CharacterSourceLetterNo, false) +", ";
			 sSQL = sSQL + " CharacterAuthorityDesignId = " + Interaction.IIf(Convert.ToDouble(Convert.ToString(CharacterAuthorityDesignId)) == 0, "NULL", Convert.ToString(CharacterAuthorityDesignId)) + " ,";
			 sSQL = sSQL + " IsPoliceVerified= " + Convert.ToString(Convert.ToInt32(IsPoliceVerified))+"," ;
			 sSQL = sSQL + " PoliceVerificationDate= " + clsFunctions.GetQuote(PoliceVerificationDate, false)+", ";
			 sSQL = sSQL + "PoliceSourceLetterNo= " + clsFunctions.GetQuote(PoliceSourceLetterNo, false)+", ";
			 sSQL = sSQL + "PoliceAuthorityDesignId= " + Interaction.IIf(Convert.ToDouble(Convert.ToString(PoliceAuthorityDesignId)) == 0, "NULL", Convert.ToString(PoliceAuthorityDesignId)) + ", " ;
			 sSQL = sSQL + "MedicalCheckupDate= " + clsFunctions.GetQuote(MedicalCheckupDate, false)+", ";
			 sSQL = sSQL + "IsMedicalVerified= " + Convert.ToString(Convert.ToInt32(IsMedicalVerified))+", ";
			 sSQL = sSQL + "MedicalVerificationDate= " + clsFunctions.GetQuote(MedicalVerificationDate, false)+", ";
			 sSQL = sSQL + "MedicalSourceLetterNo= " + clsFunctions.GetQuote(MedicalSourceLetterNo, false)+", ";
			 sSQL = sSQL + "MedicalAuthorityDesignId= " + Interaction.IIf(Convert.ToDouble(Convert.ToString(MedicalAuthorityDesignId)) == 0, "NULL", Convert.ToString(MedicalAuthorityDesignId)) + ", ";
			 sSQL = sSQL + "HandicapedType= " + clsFunctions.GetQuote(HandicapedType, false)+", ";
			 sSQL = sSQL + "Percentage= " + Convert.ToString(HandicapePercentage) + ", ";
			 sSQL = sSQL + "BirthVerificationDate = " + clsFunctions.GetQuote(BirthVerificationDate, false)+", ";
			 sSQL = sSQL + " IsBirthdateVerified= " + Convert.ToString(Convert.ToInt32(IsBirthdateVerified))+" ,";
			 sSQL = sSQL + " SourceLetterNo= " + clsFunctions.GetQuote(SourceLetterNo, false)+" ,";
			 // The last assignment ends without a comma so that the WHERE clause follows directly.
			 sSQL = sSQL + " AuthorityDesignID= " + Interaction.IIf(Convert.ToDouble(Convert.ToString(AuthorityDesignID)) == 0, "NULL", Convert.ToString(AuthorityDesignID)) + " ";
			 // Only ExpId is matched, so every row for this expert is updated, whatever its OrgId.
			 sSQL = sSQL + " WHERE ExpId = " + Convert.ToString(ExpertID)+ " ";

			 clsDataAccessFunctions.UpdateData(sSQL, "DataSource");

			 // Reached only if UpdateData returned without throwing.
			 ModVariables.CommitTransaction(ref transbegun);

			}
			catch (Exception ex)
			{
				// Handling matches CreateExpertVerification case for case, plus one more
				// constraint name.
				long lErrorCode;
			    clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
				ModVariables.RollBackTransaction(ref transbegun);
				VErr = new VError();
				string sMsg = ex.Message;
				switch (sMsg)
				{
					case "FK_Exp_VerificationDetails_Person$Expert":
						lErrorCode = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_BirthdateAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Organisation":
						lErrorCode = ModVariables.ERROR_NO_SUCH_ORGANISATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_CastAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;

					case "FK_Exp_VerificationDetails_Designation_CharacterAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_MedicalAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Designation_PoliceAuthority":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					case "FK_Exp_VerificationDetails_Record$LocationMapping":
						lErrorCode = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					// This case appears only in the update path and gives the same code as the
					// designation constraints.
					case "FK_Exp_VerificationDetails_Record$Religion":
						lErrorCode = ModVariables.ERROR_NO_SUCH_AUTHORITY_EXIST_FOR_VERIFICATION;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
					
					default:
						lErrorCode = ModVariables.ERROR_UNKNOWN;
						sMsg = ModVariables.GetErrorMessage(lErrorCode);
						break;
				}
				VErr.SetErrorMsg(lErrorCode, sMsg);
			}
		}

		//DELETE EXPERT VERIFICATION
		public void DeleteExpertVerification()
		{
			// Declared before the try so the rollback call in the catch always has a value.
			bool transbegun = false;
			try
			{
				transbegun = ModVariables.BeginTransaction();

				// Removes every row for ExpertID, matched on ExpId alone.
				string sSQL = "DELETE FROM Exp_VerificationDetails WHERE ExpId = " +Convert.ToString(ExpertID)+ "";
				clsDataAccessFunctions.DeleteData(sSQL, "DataSource");

				// Reached only if DeleteData returned without throwing.
				ModVariables.CommitTransaction(ref transbegun);
			}
			catch (Exception ex)
			{
				// No error log is written here, and every failure gives ERROR_UNKNOWN; the raw
				// message is read and then overwritten.
				long lErrorCode;
				ModVariables.RollBackTransaction(ref transbegun);
				VErr = new VError();
				string sMsg = ex.Message;

				lErrorCode = ModVariables.ERROR_UNKNOWN;
				sMsg = ModVariables.GetErrorMessage(lErrorCode);
		
				VErr.SetErrorMsg(lErrorCode, sMsg);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Fills pyExpert from row 0 of pdtExpert, which must contain every column it reads. Date,
		/// flag and percentage columns have no DBNull handling, so a null there throws. The
		/// exception is passed on to the caller.
		/// CreatedOn and ModifiedOn are never copied even though the query selects them.
		/// </summary>
		private void Initialise_ExpertVerification(ref Exp_Verification pyExpert, DataTable pdtExpert)
		{
			// Columns are looked up by name. DataColumnCollection falls back to a case-insensitive
			// match, so "CreatedOfficeID" and "OrgID" find the selected CreatedOfficeId and OrgId
			// columns.
			try
			{
				pyExpert.CreatedOfficeId = Convert.ToInt32(pdtExpert.Rows[0]["CreatedOfficeID"]);
				pyExpert.BirthVerificationDate = Convert.ToDateTime(pdtExpert.Rows[0]["BirthVerificationDate"]);
				pyExpert.IsBirthdateVerified = Convert.ToBoolean(pdtExpert.Rows[0]["IsBirthdateVerified"]);
				// Convert.ToString turns a DBNull cell into an empty string, so a NULL letter
				// number comes back as "" rather than null.
				pyExpert.SourceLetterNo = Convert.ToString(pdtExpert.Rows[0]["SourceLetterNo"]);
				// DBNull becomes 0, the reverse of the writers' 0-to-NULL rule. IIf evaluates both
				// branches, and reading the DBNull cell does not throw.
				pyExpert.AuthorityDesignID = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtExpert.Rows[0]["AuthorityDesignID"]), 0, pdtExpert.Rows[0]["AuthorityDesignID"]));
				pyExpert.IsCasteVerified = Convert.ToBoolean(pdtExpert.Rows[0]["IsCasteVerified"]);
				pyExpert.CasteVerificationDate = Convert.ToDateTime(pdtExpert.Rows[0]["CasteVerificationDate"]);
				pyExpert.CasteSourceLetterNo = Convert.ToString(pdtExpert.Rows[0]["CasteSourceLetterNo"]);
				pyExpert.CasteAuthorityDesignId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtExpert.Rows[0]["CasteAuthorityDesignId"]), 0, pdtExpert.Rows[0]["CasteAuthorityDesignId"]));
				pyExpert.IsCharacterVerified = Convert.ToBoolean(pdtExpert.Rows[0]["IsCharacterVerified"]);
				pyExpert.CharacterVerificationDate = Convert.ToDateTime(pdtExpert.Rows[0]["CharacterVerificationDate"]);
				pyExpert.CharacterSourceLetterNo = Convert.ToString(pdtExpert.Rows[0]["CharacterSourceLetterNo"]);
				pyExpert.CharacterAuthorityDesignId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtExpert.Rows[0]["CharacterAuthorityDesignId"]), 0, pdtExpert.Rows[0]["CharacterAuthorityDesignId"]));
				pyExpert.IsPoliceVerified = Convert.ToBoolean(pdtExpert.Rows[0]["IsPoliceVerified"]);
				pyExpert.PoliceVerificationDate = Convert.ToDateTime(pdtExpert.Rows[0]["PoliceVerificationDate"]);
				pyExpert.PoliceSourceLetterNo = Convert.ToString(pdtExpert.Rows[0]["PoliceSourceLetterNo"]);
				pyExpert.PoliceAuthorityDesignId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtExpert.Rows[0]["PoliceAuthorityDesignId"]), 0, pdtExpert.Rows[0]["PoliceAuthorityDesignId"]));
				pyExpert.MedicalCheckupDate = Convert.ToDateTime(pdtExpert.Rows[0]["MedicalCheckupDate"]);
				pyExpert.IsMedicalVerified = Convert.ToBoolean(pdtExpert.Rows[0]["IsMedicalVerified"]);
				pyExpert.MedicalVerificationDate = Convert.ToDateTime(pdtExpert.Rows[0]["MedicalVerificationDate"]);
				pyExpert.MedicalSourceLetterNo = Convert.ToString(pdtExpert.Rows[0]["MedicalSourceLetterNo"]);
				pyExpert.MedicalAuthorityDesignId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtExpert.Rows[0]["MedicalAuthorityDesignId"]), 0, pdtExpert.Rows[0]["MedicalAuthorityDesignId"]));
				pyExpert.HandicapedType = Convert.ToString(pdtExpert.Rows[0]["HandicapedType"]);
				// The Percentage column fills HandicapePercentage.
				pyExpert.HandicapePercentage = Convert.ToDecimal(pdtExpert.Rows[0]["Percentage"]);
				pyExpert.OrgID = Convert.ToInt32(pdtExpert.Rows[0]["OrgID"]);
				pyExpert.ExpertID = Convert.ToInt32(pdtExpert.Rows[0]["ExpId"]);
				// ExpVerificationId is set here and nowhere else in this class.
				pyExpert.ExpVerificationId = Convert.ToInt32(pdtExpert.Rows[0]["ExpVerificationId"]);
			}
			catch (Exception ex)
			{
				// Rethrowing keeps the original stack trace and hands the exception to the catch
				// in GetExpertVerificationByID.
				throw;
			}
		}

		#endregion

		/// <summary>
		/// Releases nothing; it only asks the runtime to skip finalization, so a using block around
		/// an instance has no further effect.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}

}
