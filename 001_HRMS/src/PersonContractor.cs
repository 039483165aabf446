/*
 * Reads contractor records from the Person table and deletes them. GetContractor builds one
 * filtered and sorted SELECT for an organisation. GetContractorByID loads a single row and copies
 * it into a new PersonContractor through Initialise_Contractor. GetContractorByName looks up a
 * PersonId by exact name and this instance's SubClassID. DeleteExpert runs the inherited
 * DeletePerson inside a transaction and turns foreign-key constraint names in the exception
 * message into error ids kept in VErr. Two regex helpers check ID lists and the sort clause before
 * they are joined into SQL text; GetContractor and GetContractorByName return null when a step
 * throws.
 */
using System;
using System.Linq;
using System.Data;
using CoUtility;
using System.Text.RegularExpressions;
using RALNETEC.DataAccess;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace HRMS
{
    /// <summary>
    /// Contractor
    /// <para>Contractor represents a User who is a Contractor</para>
    /// </summary>
    public class PersonContractor : Person,IDisposable
    {
        /// <summary>
        /// Written to ClassID by the constructor; Initialise_Contractor later overwrites ClassID
        /// with the stored PersonClsID.
        /// </summary>
        const int CnstClsIDPerson = 5;
        const long CnstSubClassIDContractor = 4;
        /// <summary>
        /// Holds the last failure only: GetContractorByID and DeleteExpert assign a new VError when
        /// they catch an exception, and successful calls leave the previous value in place, so
        /// callers should read it right after a failed call.
        /// </summary>
        public VError VErr;

        #region "Constructor"

        /// <summary>
        /// GetContractorByName filters on SubClassID, so an instance built here searches people of
        /// subclass PersonType.Contractor.
        /// </summary>
        public PersonContractor()
        {
            ClassID = CnstClsIDPerson;
            SubClassID = PersonType.Contractor;
        }
        #endregion "Constructor"

        /// <summary>
        /// Returns the given comma separated list of IDs, or NULL when it is not such a list
        /// </summary>
        private static string GetSafeIdList(string psIdList)
        {
            // The whole string must be one or more integers, each optionally negative, separated
            // by commas with optional spaces. For example " 3, -12 ,7 " is returned unchanged,
            // while "3;4", "3,,4", "" or null give "NULL". Spliced into "IN (NULL)", that matches
            // no rows, because a comparison with NULL is never true in SQL.
            if (psIdList != null && Regex.IsMatch(psIdList, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$"))
                return psIdList;
            return "NULL";
        }

        /// <summary>
        /// Returns the given sort column list, or P.Name when it holds other characters
        /// </summary>
        private static string GetSafeSortOn(string psSortOn)
        {
            // Only letters, digits, underscore, dot, square brackets, comma and space are allowed.
            // So "P.Name, P.City DESC" passes unchanged, but "P.Name;" or null falls back to
            // "P.Name".
            if (psSortOn != null && Regex.IsMatch(psSortOn, @"^[A-Za-z0-9_.\[\], ]+$"))
                return psSortOn;
            return "P.Name";
        }

        /// <summary>
        /// Retrieves list of Contractor for a given organisation
        /// </summary>
        /// <param name="plOrgID">ID of the Organisation</param>
        /// <param name="psContractorId">IDs of the Contractors, comma separated. Pass empty to ignore this field</param>
        /// <param name="psPersonClsSubClsID">ID of Person Class and SubClass to which Contractor belongs to. Pass 0 to ignore this field.</param>
        /// <param name="psIdCreationDateBetween">Person Id Creation date to be between the two dates, the dates comma separated</param>
        /// <param name="psName">Name of Contractor</param>
        /// <param name="psShortName">Short Name of Contractor</param>
        /// <param name="psDepartmentID">ID of the Department to which contractor belongs to</param>
        /// <param name="psDesignationID">ID of the Designation to which contractor belongs to</param>
        /// <param name="psCategory">Category of the Contractor</param>
        /// <param name="psRoleID">ID of the Role</param>
        /// <param name="psOfficeID">ID of the Office</param>
        /// <param name="psSortOn">column to sort on</param>
        /// <param name="pbSortOrder">sort order -Ascending/Descending</param>
        /// <returns>DataTable</returns>
        public DataTable GetContractor(long plOrgID, string psContractorId = "", string psPersonClsSubClsID = "", 
            string psIdCreationDateBetween = "", string psName = "", string psShortName = "", string psDepartmentID = "",
            string psDesignationID = "", string psCategory = "", string psRoleID = "", string psOfficeID = "", string psSortOn = "P.Name",
            bool pbSortOrder = true)
        {
            // The base query always restricts rows to plOrgID; each optional filter below is
            // appended with AND only when its argument is neither null nor empty.
            string sSQLQry;
            DataTable tbDatatable=null;
            try
            {
                sSQLQry = "SELECT P.PersonClsID,P.PersonSubClsID,P.PersonId, " + "P.IdCrDt,P.Name,P.ShortName, " + "P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category, " + "P.LoginNm,P.Password,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, " + "P.Amount,P.RoleID,P.CreatedOn, " + "P.ModifiedOn, P.LanguagesKnown " + "FROM Person P " + "WHERE(P.OrgID = " + plOrgID + ")";

                // psContractorId goes through GetSafeIdList, so a value that is not a plain
                // numeric list turns this filter into "IN (NULL)" and the query returns no rows.
                if (!string.IsNullOrEmpty(psContractorId))
                    sSQLQry = sSQLQry + " AND  P.PersonId IN (" + GetSafeIdList(psContractorId) + ")";
                // The same argument feeds both this class filter and the subclass filter below,
                // through GetSplit with "L" and "R". Each part is checked by GetSafeIdList on its
                // own, so a non-numeric part yields an empty result.
                if (!string.IsNullOrEmpty(psPersonClsSubClsID))
                    sSQLQry = sSQLQry + " AND  P.PersonClsID IN (" + GetSafeIdList(clsFunctions.GetSplit(psPersonClsSubClsID, "L", ",")) + ")";
                if (!string.IsNullOrEmpty(psPersonClsSubClsID))
                    sSQLQry = sSQLQry + " AND  P.PersonSubClsID IN (" + GetSafeIdList(clsFunctions.GetSplit(psPersonClsSubClsID, "R", ",")) + ")";
                // Both date bounds are strict, so a person created exactly on either boundary date
                // is left out. The left part becomes the lower bound and the right part the upper
                // bound.
                if (!string.IsNullOrEmpty(psIdCreationDateBetween))
                    sSQLQry = sSQLQry + " AND  P.IdCrDt > (" + clsFunctions.GetQuoteForIn(clsFunctions.GetSplit(psIdCreationDateBetween, "L", ",")) + ")";
                if (!string.IsNullOrEmpty(psIdCreationDateBetween))
                    sSQLQry = sSQLQry + " AND  P.IdCrDt < (" + clsFunctions.GetQuoteForIn(clsFunctions.GetSplit(psIdCreationDateBetween, "R", ",")) + ")";
                // Names, short names and categories are text, so they go through GetQuoteForIn
                // rather than the numeric check used for the ID filters.
                if (!string.IsNullOrEmpty(psName))
                    sSQLQry = sSQLQry + " AND  P.Name IN (" + clsFunctions.GetQuoteForIn(psName) + ")";
                if (!string.IsNullOrEmpty(psShortName))
                    sSQLQry = sSQLQry + " AND  P.ShortName IN (" + clsFunctions.GetQuoteForIn(psShortName) + ")";
                if (!string.IsNullOrEmpty(psDepartmentID))
                    sSQLQry = sSQLQry + " AND  P.DeptID IN (" + GetSafeIdList(psDepartmentID) + ")";
                if (!string.IsNullOrEmpty(psDesignationID))
                    sSQLQry = sSQLQry + " AND  P.DesignID IN (" + GetSafeIdList(psDesignationID) + ")";
                if (!string.IsNullOrEmpty(psCategory))
                    sSQLQry = sSQLQry + " AND  P.Category IN (" + clsFunctions.GetQuoteForIn(psCategory) + ")";
                if (!string.IsNullOrEmpty(psRoleID))
                    sSQLQry = sSQLQry + " AND  P.RoleID in (" + GetSafeIdList(psRoleID) + ") ";
                if (!string.IsNullOrEmpty(psOfficeID))
                    sSQLQry = sSQLQry + " AND  P.OfficeID in (" + GetSafeIdList(psOfficeID) + ") ";

                // The sort clause is checked by GetSafeSortOn, then the direction is appended
                // after it: pbSortOrder true gives "Asc" and false gives "DESC". For example the
                // defaults produce "Order by P.Name  Asc".
                sSQLQry = sSQLQry + " Order by " + GetSafeSortOn(psSortOn) + "  ";
                sSQLQry = sSQLQry + Interaction.IIf(pbSortOrder, "Asc", "DESC");

                // Only the first table of the returned DataSet is used.
                tbDatatable = clsDataAccessFunctions.GetData(sSQLQry, "", null, "DataSource").Tables[0];

            }
            catch (Exception ex)
            {
            }
            // Remains null when any step above threw, because the assignment is the last statement
            // in the try block.
            return tbDatatable;
        }

        /// <summary>
        /// retrieves the contractor by id
        /// </summary>
        /// <param name="plContractorID">LeafID of Contractor</param>
        /// <returns>PersonContractor</returns>
        public object GetContractorByID(long plContractorID)
        {
           
            // Declared as object and cast back to string for the GetData call below.
            object sSQLQry;
            PersonContractor oContractor = null;
            try
            {
                sSQLQry = "SELECT P.PersonClsID,P.PersonSubClsID,P.PersonId, " + "P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,"  + "P.Email,P.Phone,P.Fax, P.Mobile,P.Description,P.DeptID,P.DesignID," + "P.Category,P.LoginNm,P.Password,P.OrgID,P.OfficeID, P.RegistrationNo,"  + "P.RegistrationDate,P.RegistrationYear,P.Amount,P.RoleID, P.CreatedOn, "  + "P.ModifiedOn, P.LanguagesKnown " + "FROM Person P WHERE(P.PersonId = " + plContractorID + ")";

                System.Data.DataTable tbDatatable = clsDataAccessFunctions.GetData((string)sSQLQry, "", null, "DataSource").Tables[0];

                // When no row matches, the method returns null and leaves VErr untouched. A caller
                // can therefore tell "not found" (VErr unchanged) from a failure (VErr holds
                // ERROR_UNKNOWN).
                if (tbDatatable.Rows.Count != 0)
                {
                   oContractor = new PersonContractor();
                   // Initialise_Contractor reads only Rows[0], so if several rows came back only
                   // the first is copied.
                   Initialise_Contractor(ref oContractor, tbDatatable);
                }
            
                return oContractor;

            }
            catch (Exception ex)
            {
                // Any exception, including one raised again by Initialise_Contractor, ends here.
                // It discards the partly filled object and records ERROR_UNKNOWN.
                oContractor = null;
                VErr = new VError();
                VErr.SetErrorMsg(ModVariables.ERROR_UNKNOWN, ModVariables.GetErrorMessage(ModVariables.ERROR_UNKNOWN));
            }
            return oContractor;
        }

        
        /// <summary>
        /// Deletes the contractor from Person table
        /// </summary>
        public void DeleteExpert()
        {
            bool bIsTransaction = false;
            long lErrMsgId;
            string sErrMsg;

            try
            {
                // The flag returned here is passed by reference to CommitTransaction or
                // RollBackTransaction, which use it to decide whether there is a transaction to
                // finish.
                bIsTransaction = ModVariables.BeginTransaction();

                // The delete itself is done by the inherited DeletePerson; this method only adds
                // the transaction and the error mapping.
                DeletePerson();
                ModVariables.CommitTransaction(ref bIsTransaction);
                return;
            }
            catch (Exception ex)
            {
                string sErrString;
                // The rollback happens before the message is examined, so nothing from the failed
                // delete is kept whichever case matches.
                ModVariables.RollBackTransaction(ref bIsTransaction);
                VErr = new VError();
                sErrString = ex.Message;
                // The match is on the entire exception message, so it only succeeds when the
                // message is exactly a constraint name. Any longer message falls to the default
                // case and gives ERROR_UNKNOWN.
                switch (sErrString)
                {
                    // Each referenced table has a "_Created" and a "_Modified" constraint, and
                    // both cases of a pair map to the same error id.
                    case "FK_Department_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_EXISTING_DEPARTMENT;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Department_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_EXISTING_DEPARTMENT;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$DepartmentExam_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_DEPARTMENTEXAM;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$DepartmentExam_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_DEPARTMENTEXAM;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$GIS_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_GIS;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$GIS_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_GIS;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$GPFSeries_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_GPFSeries;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$GPFSeries_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_GPFSeries;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Holiday_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_HOLIDAY;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Holiday_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_HOLIDAY;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$PayCommission_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_PAYCOMMISSION;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$PayCommission_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_PAYCOMMISSION;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Qualification_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_QUALIFICATION;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Qualification_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_QUALIFICATION;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Religion_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_RELIGION;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Religion_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_RELIGION;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Scale_OrgPerson__Info_Created":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_SCALE;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    case "FK_Record$Scale_OrgPerson__Info_Modified":
                        {
                            lErrMsgId = ModVariables.ERROR_REFERENCE_WITH_SCALE;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    // A failure on this constraint is reported as the person not existing, not as
                    // an existing reference.
                    case "FK_Expert_Person":
                        {
                            lErrMsgId = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                    default:

                        {
                            lErrMsgId = ModVariables.ERROR_UNKNOWN;
                            sErrMsg = ModVariables.GetErrorMessage(lErrMsgId);
                            break;
                        }
                }


                // The exception is not thrown again, so the caller learns of a failed delete only
                // through VErr.
                VErr.SetErrorMsg(lErrMsgId, sErrMsg);
            }
            finally { }
        }

        /// <summary>
        /// Initializes the given instance of Contractor with the specified DataTable
        /// </summary>
        /// <param name="pyContractor">PersonContractor</param>
        /// <param name="pdtContractor">DataTable</param>
        private void Initialise_Contractor(ref PersonContractor pyContractor, DataTable pdtContractor)
        {
            // Used only to decrypt the stored password below.
            Security oSecurity = new Security();

            try
            {
                // Fields are set on a local copy of the reference and then assigned back to the
                // ref parameter; both point to the same object.
                PersonContractor argpyContractor = pyContractor;
                // Conversions.ToByte needs the stored class id to be between 0 and 255; a larger
                // value throws and reaches the catch below.
                argpyContractor.ClassID = Conversions.ToByte(pdtContractor.Rows[0]["PersonClsID"]);
                
                // The stored subclass number is cast straight to PersonType without checking that
                // it is a defined member.
                argpyContractor.SubClassID = (PersonType)Conversions.ToInteger(pdtContractor.Rows[0]["PersonSubClsID"]);

                // Unlike DesignID, OfficeID and RoleID, the date and text columns are converted
                // without a DBNull check.
                argpyContractor.CreationDate = Conversions.ToDate(pdtContractor.Rows[0]["IdCrDt"]);
                argpyContractor.Name = Conversions.ToString(pdtContractor.Rows[0]["Name"]);

                argpyContractor.ShortName = Conversions.ToString(pdtContractor.Rows[0]["ShortName"]);
                argpyContractor.Address = Conversions.ToString(pdtContractor.Rows[0]["Address"]);
                argpyContractor.City = Conversions.ToString(pdtContractor.Rows[0]["City"]);
                argpyContractor.State = Conversions.ToString(pdtContractor.Rows[0]["State"]);
                argpyContractor.Zip = Conversions.ToString(pdtContractor.Rows[0]["Zip"]);

                argpyContractor.Email = Conversions.ToString(pdtContractor.Rows[0]["Email"]);
                argpyContractor.Phone = Conversions.ToString(pdtContractor.Rows[0]["Phone"]);
                argpyContractor.Fax = Conversions.ToString(pdtContractor.Rows[0]["Fax"]);
                argpyContractor.Mobile = Conversions.ToString(pdtContractor.Rows[0]["Mobile"]);
                argpyContractor.Description = Conversions.ToString(pdtContractor.Rows[0]["Description"]);

                // A DBNull DesignID becomes 0, so 0 means "no designation". For example a stored
                // 17 gives 17, and a NULL gives 0.
                argpyContractor.DesignationID =
                    Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(pdtContractor.Rows[0]["DesignID"]), 0,
                                                          pdtContractor.Rows[0]["DesignID"]));
                argpyContractor.LanguagesKnown = Conversions.ToString(pdtContractor.Rows[0]["LanguagesKnown"]);
                argpyContractor.Category = Conversions.ToString(pdtContractor.Rows[0]["Category"]);
                argpyContractor.LoginNm = Conversions.ToString(pdtContractor.Rows[0]["LoginNm"]);
                // The Password property receives the decrypted value of the stored column.
                argpyContractor.Password = oSecurity.Decrypt(Conversions.ToString(pdtContractor.Rows[0]["Password"]));
                argpyContractor.RegistrationDate = Conversions.ToDate(pdtContractor.Rows[0]["RegistrationDate"]);
                argpyContractor.RegistrationNo = Conversions.ToString(pdtContractor.Rows[0]["RegistrationNo"]);
                argpyContractor.RegistrationYear = Conversions.ToString(pdtContractor.Rows[0]["RegistrationYear"]);
                argpyContractor.Amount = Conversions.ToString(pdtContractor.Rows[0]["Amount"]);
                argpyContractor.CreatedOn = Conversions.ToDate(pdtContractor.Rows[0]["CreatedOn"]);
                argpyContractor.ModifiedOn = Conversions.ToDate(pdtContractor.Rows[0]["ModifiedOn"]);
                // OfficeID and RoleID follow the same rule as DesignID: a database NULL is stored
                // as 0.
                argpyContractor.OfficeID =
                    Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(pdtContractor.Rows[0]["OfficeID"]), 0,
                                                          pdtContractor.Rows[0]["OfficeID"]));
                argpyContractor.RoleID =
                    Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(pdtContractor.Rows[0]["RoleID"]), 0,
                                                          pdtContractor.Rows[0]["RoleID"]));
                // OrgID and PersonId are converted with no DBNull check; PersonId becomes the
                // object's LeafID.
                argpyContractor.OrgId = Conversions.ToInteger(pdtContractor.Rows[0]["OrgID"]);
                argpyContractor.LeafID = Conversions.ToInteger(pdtContractor.Rows[0]["PersonId"]);


                pyContractor = argpyContractor;

                return;
            }
            catch (Exception exc)
            {
                // The error is raised again through the Visual Basic Err object. GetContractorByID
                // catches it and turns it into ERROR_UNKNOWN.
                ProjectData.SetProjectError(exc);
                Information.Err().Raise(Information.Err().Number, Information.Err().Source, Information.Err().Description,
                                        null, null);
            }
        }

       /// <summary>
        /// Retrieves the contractor id for the given contractor name
        /// </summary>
        /// <param name="psContractorName">name of the Contractor</param>
        /// <returns>ID of the contractor</returns>
        public string GetContractorByName(string psContractorName)
        {
            // Stays null when no person matches or when the query throws.
            string GetContractorId = null;
            try
            {
                // The subclass filter uses this instance's SubClassID, not a fixed value, so the
                // result depends on how the object was set up. The name must match exactly after
                // GetQuote.
                string sSQLQry = " SELECT PersonId FROM Person " + "WHERE(Name = " + clsFunctions.GetQuote(psContractorName, false) + ")" + " AND  PersonSubClsID = " + (int)SubClassID + "";

                DataTable tbDatatable = clsDataAccessFunctions.GetData(sSQLQry, "", null, "DataSource").Tables[0];

                // If several people share the name, the id from the first returned row is used;
                // with no ORDER BY, which row comes first is not fixed.
                if (tbDatatable.Rows.Count != 0)
                        GetContractorId = Conversions.ToString(tbDatatable.Rows[0][0]);
                
            }
            catch (Exception ex) { }
            return GetContractorId;
        }

        /// <summary>
        /// Releases nothing itself; it only tells the garbage collector to skip finalization for
        /// this object.
        /// </summary>
        public void Dispose()
        {
          GC.SuppressFinalize(this);
        }
   
    }
}
