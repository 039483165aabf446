/*
 * Maps a consumer, which is a Person subtype, onto the Person$Consumer table. Its
 * consumer-specific fields are plain properties that are written and read as one row keyed by the
 * Person's LeafID. The public Create, Update and Delete methods each open a transaction, call the
 * inherited Person operation and the matching protected WithNoTransaction method in a fixed order,
 * then commit or roll back and return 0 or ERROR_UNKNOWN. The two lookups join Person with
 * Person$Consumer and pass the first row to Initialise_Consumer, which fills a new Consumer or
 * yields null. getConsumer builds a filtered list query from optional arguments whose sentinel
 * values switch each filter off.
 */
using System;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using RALNETEC.DataAccess;
using CoServer;
using CoUtility;

namespace HRMS
{
    public class Consumer : Person
    {
        int miConsumerID;

        /// <summary>
        /// Backs mlConsumerID only. The insert, update and delete statements key the row on LeafID
        /// instead. Initialise_Consumer sets both from the same PersonId column, so after a lookup
        /// they hold the same number.
        /// </summary>
        public long ConsumerID
        {
            set
            {
                mlConsumerID = value;
            }
            get
            {
                return mlConsumerID;
            }
        }


        /// <summary>
        /// These fields hold the consumer row's columns. Each is read or written by a matching
        /// property and maps to the Person$Consumer column of the same name, except miMode, which
        /// maps to PMode.
        /// </summary>
        long mlConsumerID;
        /// <summary>
        /// Stored in the database as the enum's integer value, so None, Prospect and Consumer are
        /// written as 0, 1 and 2.
        /// </summary>
        ConsumerType mlTypeID;
        long mlSourceOfInformation;
        long mlSalesPersonID;
        int miMode;
        int msPreference1;
        int msPreference2;
        int msPreference3;
        int miPreference4;
        int miPreference5;
        long mlWorkCategoryID;
        long mlAgentID;
        long mlCountryID;

        /// <summary>
        /// A plain get/set with no validation, like the other consumer properties. getConsumer
        /// treats -1 for this field as "any", so an argument of -1 cannot select rows that store
        /// -1.
        /// </summary>
        public long SourceOfInformation
        {
            set
            {
                mlSourceOfInformation = value;
            }
            get
            {
                return mlSourceOfInformation;
            }
        }

        /// <summary>
        /// Written and loaded with the row, but unlike most consumer fields it is not offered as a
        /// filter in getConsumer.
        /// </summary>
        public long SalesPersonID
        {
            set
            {
                mlSalesPersonID = value;
            }
            get
            {
                return mlSalesPersonID;
            }
        }

        /// <summary>
        /// Sets the same class value 5 and Consumer subtype that getConsumer uses to filter Person
        /// rows on PersonClsId and PersonSubClsId.
        /// </summary>
        public Consumer()
        {
            ClassID = 5;
            SubClassID = Person.PersonType.Consumer;
        }

        /// <summary>
        /// Saved to and read from the PMode column. getConsumer filters on it only when its short
        /// argument is not -1.
        /// </summary>
        public int Mode
        {
            set
            {
                miMode = value;
            }
            get
            {
                return miMode;
            }
        }

        /// <summary>
        /// Preference1 to Preference5 are plain integers written unchanged. For each of them
        /// getConsumer treats -1 as "no filter", so a stored -1 cannot be searched for on its own.
        /// </summary>
        public int Preference1
        {
            set
            {
                msPreference1 = value;
            }
            get
            {
                return msPreference1;
            }
        }

        public int Preference2
        {
            set
            {
                msPreference2 = value;
            }
            get
            {
                return msPreference2;
            }
        }

        public int Preference3
        {
            set
            {
                msPreference3 = value;
            }
            get
            {
                return msPreference3;
            }
        }

        /// <summary>
        /// getConsumer always filters on this value, so a consumer saved with one type is listed
        /// only when that same type is requested.
        /// </summary>
        public ConsumerType TypeId
        {
            set
            {
                mlTypeID = value;
            }
            get
            {
                return mlTypeID;
            }
        }

        public int Preference4
        {
            set
            {
                miPreference4 = value;
            }
            get
            {
                return miPreference4;
            }
        }

        public int Preference5
        {
            set
            {
                miPreference5 = value;
            }
            get
            {
                return miPreference5;
            }
        }

        public long WorkCategoryID
        {
            set
            {
                mlWorkCategoryID = value;
            }
            get
            {
                return mlWorkCategoryID;
            }
        }
        /// <summary>
        /// Stored as long, while getConsumer takes its AgentID and CountryID filters as int, so IDs
        /// beyond the int range cannot be searched for through that method.
        /// </summary>
        public long AgentID
        {
            set
            {
                mlAgentID = value;
            }
            get
            {
                return mlAgentID;
            }
        }
        public long CountryID
        {
            set
            {
                mlCountryID = value;
            }
            get
            {
                return mlCountryID;
            }
        }

        /// <summary>
        /// Inserts the consumer row without a transaction of its own, so it must run inside one
        /// opened by a caller such as CreateConsumer. Its key column is filled from LeafID, not
        /// from ConsumerID.
        /// </summary>
        protected void CreateWithNoTransaction()
        {
            string sSql;
            try
            {

                // The values list follows the column list position by position, so a new column
                // needs its value at the same place. TypeId is cast to int, for example Prospect
                // becomes 1, and every number is appended as a bare literal.
                sSql = " insert into Person$Consumer " +
                       " (ConsumerID,TypeId,SourceOfInformation,SalesPersonID, " +
                       "  PMode, Preference1, Preference2, Preference3, Preference4, Preference5, " +
                       "  WorkCategoryID, AgentID, CountryID " +
                       " ) " +
                       " values ( " +
                    this.LeafID + ", " +
                    Convert.ToInt32(TypeId) + ", " + SourceOfInformation + ", " + SalesPersonID + ", " +
                    Mode + ", " + Preference1 + ", " + Preference2 + ", " + Preference3 + ", " + Preference4 + ", " + Preference5 + ", " +
                    WorkCategoryID + ", " + AgentID + ", " + CountryID +
                ")";


                // Any error is logged and rethrown, so CreateConsumer rolls back the Person row
                // when this insert fails.
                clsDataAccessFunctions.AddData(sSql, "Person$Consumer", "DataSource");




            }
            catch (Exception exc)
            {
                // Logs with today's date and the method name before rethrowing, so the failure is
                // recorded here even though CreateConsumer logs it again.
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "Consumer", "CreateWithNoTransaction", exc.Message);
                throw;
            }

        }

        /// <summary>
        /// Writes every consumer column for the row whose ConsumerID equals LeafID; errors are
        /// logged and rethrown, so the caller's transaction rolls back.
        /// </summary>
        protected void UpdateWithNoTransaction()
        
        {


            try
            {
                // Every SET clause, including the last, ends with a comma so the trailing one can
                // be cut off in a single place below. A column added at the end must keep that
                // pattern.
                string sSql = "UPDATE Person$Consumer SET " +
                " TypeId = " + Convert.ToInt32(TypeId) + "," +
                " SourceOfInformation = " + this.SourceOfInformation + "," +
                " SalesPersonID = " + this.SalesPersonID + "," +
                " PMode = " + this.Mode + "," +
                " Preference1 = " + this.Preference1 + "," +
                " Preference2 = " + this.Preference2 + "," +
                " Preference3 = " + this.Preference3 + "," +
                " Preference4 = " + this.Preference4 + "," +
                " Preference5 = " + this.Preference5 + "," +
                " WorkCategoryID = " + this.WorkCategoryID + "," +
                " AgentID = " + this.AgentID + "," +
                " CountryID = " + this.CountryID + ", ";

                // Trim drops the final space and leaves the comma as the last character, for
                // example "... CountryID = 7, " becomes "... CountryID = 7,".
                sSql = sSql.Trim();

                // After Trim the string built above always ends in a comma, so this branch always
                // runs. If the check ever failed, no UPDATE would be sent and no error would be
                // raised.
                if (Strings.Right(sSql, 1) == ",")
                {
                    // Removing that one comma and appending the WHERE clause turns "... CountryID
                    // = 7," into "... CountryID = 7 Where ConsumerID = 12" for a LeafID of 12.
                    sSql = Strings.Left(sSql, Strings.Len(sSql) - 1);
                    sSql = sSql + " Where ConsumerID = " + LeafID + "\r\n";

                    clsDataAccessFunctions.UpdateData(sSql, "DataSource");
                }

            }
            catch (Exception exc)
            {
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "Consumer", "UpdateWithNoTransaction", exc.Message);
                throw;
            }


        }


        /// <summary>
        /// Creates the Person and then the consumer row in one transaction; the order matters
        /// because the consumer row uses the Person's LeafID. It returns 0, or ERROR_UNKNOWN when it rolled back.
        /// </summary>
        public int CreateConsumer()
        {
            bool ibTran = false;
            int liRetCode = 0;

            try
            {
                // ibTran starts false and keeps that value if BeginTransaction throws, so the
                // rollback in the catch then receives false.
                ibTran = ModVariables.BeginTransaction();

                this.CreatePerson();
                this.CreateWithNoTransaction();
                // The flag is passed by ref, so CommitTransaction can change the value that the
                // catch hands to RollBackTransaction if the commit itself throws.
                ModVariables.CommitTransaction(ref ibTran);
            }
            catch (Exception exc)
            {
                ModVariables.RollBackTransaction(ref ibTran);
                // The exception is not rethrown. Callers learn of the failure only through this
                // return code and the log entry.
                liRetCode = ModVariables.ERROR_UNKNOWN;
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "Consumer", "CreateConsumer", exc.Message);
            }

            return liRetCode;
        }

        /// <summary>
        /// Updates Person and then the consumer row in one transaction; returns 0, or ERROR_UNKNOWN when it rolled back.
        /// Failures inside UpdateWithNoTransaction are logged there and rethrown, so they reach
        /// this rollback.
        /// </summary>
        public int UpdateConsumer()
        {
            bool ibTran = false;

            int liRetCode = 0;

            try
            {
                // Same transaction pattern as CreateConsumer. An exception from either update
                // skips the commit and goes to the rollback below.
                ibTran = ModVariables.BeginTransaction();
                this.UpdatePerson();
                this.UpdateWithNoTransaction();
                ModVariables.CommitTransaction(ref ibTran);
            }

            catch (Exception exc)
            {
                ModVariables.RollBackTransaction(ref ibTran);
                // As in CreateConsumer, the error is swallowed here, so the return value is the
                // only signal to the caller.
                liRetCode = ModVariables.ERROR_UNKNOWN;
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "Consumer", "UpdateConsumer", exc.Message);
            }

            return liRetCode;
        }

        /// <summary>
        /// Deletes the consumer row keyed by LeafID. It has no catch, so any error goes straight to
        /// the caller, and in DeleteConsumer that triggers the rollback.
        /// </summary>
        protected void DeleteWithNoTransaction()
        {
            string sSql;

            sSql = "DELETE FROM Person$Consumer WHERE ConsumerId=" + LeafID + "\r\n";

            clsDataAccessFunctions.DeleteData(sSql, "DataSource");

        }

        /// <summary>
        /// The consumer row is deleted before the Person row so no consumer row is left pointing at
        /// a deleted person. It returns 0, or ERROR_UNKNOWN when it rolled back.
        /// </summary>
        public int DeleteConsumer()
        {
            bool ibTran = false;

            int liRetCode = 0;


            try
            {
                // Same transaction pattern as CreateConsumer; only the order of the two calls
                // differs.
                ibTran = ModVariables.BeginTransaction();
                this.DeleteWithNoTransaction();
                this.DeletePerson();
                ModVariables.CommitTransaction(ref ibTran);

            }
            catch (Exception exc)
            {
                ModVariables.RollBackTransaction(ref ibTran);
                liRetCode = ModVariables.ERROR_UNKNOWN;
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "Consumer", "DeleteConsumer", exc.Message);
            }


            return liRetCode;

        }


        /// <summary>
        /// Returns a Consumer typed as object. It returns null when no Person with this ID has a
        /// matching consumer row, when the query fails, or when Initialise_Consumer cannot convert
        /// a column, so callers must cast and test for null.
        /// </summary>
        public object GetConsumerByID(long plConsumerID)
        {
            string sSql;
            Consumer cConsumer = default(Consumer);

            DataTable dtConsumer;

            try
            {
                
                // The comma join with P.PersonID = PC.ConsumerID keeps only persons that have a
                // consumer row, so a Person without one reads as not found. The select list must
                // keep every column name that Initialise_Consumer reads.
                sSql = "SELECT P.PersonId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt" +
                       ",P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax" +
                       ", P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category" +
                       ", P.LoginNm,P.Password,P.OrgID,P.OfficeID" +
                       ", P.RegistrationNo,P.RegistrationDate,P.RegistrationYear" +
                       ", P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn" +
                       ", P.CreatedOfficeID " +
                       ", P.CreatedByClsID,P.CreatedByID" +
                       ", P.ModifiedByClsID,P.ModifiedByID" +
                       ", P.Status,P.Gender,P.MaritalStatus,P.FatherName" +
                       ", P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId" +
                       ", P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber" +
                       ", P.PermanentAddress, P.PermanentLocationId, P.PermanentAddressPincode" +
                       ", P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode" +
                       ", P.BloodGroup, P.Height, P.IdentificationMark, P.LanguagesKnown" +
                       ",P.Password, PC.TypeId, PC.SourceOfInformation" +
                       ",PC.SalesPersonID, PC.PMode, PC.Preference1, PC.Preference2" +
                       ",PC.Preference3,PC.Preference4,PC.Preference5, " +
                       " PC.WorkCategoryID,PC.AgentID,PC.CountryID " +
                       " FROM Person P , Person$Consumer PC " +
                       " WHERE(P.PersonId = " + plConsumerID + " AND P.PersonID = PC.ConsumerID )";

                // Only the first result table is used. If several rows matched,
                // Initialise_Consumer reads only the first one.
                dtConsumer = clsDataAccessFunctions.GetData(sSql, "", null, "DataSource").Tables[0];
                if (dtConsumer.Rows.Count != 0)
                {
                    cConsumer = new Consumer();
                    // Passed by ref so Initialise_Consumer can replace the new object with null
                    // when a conversion fails. That null is what this method then returns.
                    Initialise_Consumer(ref cConsumer, dtConsumer);
                }

                return cConsumer;
            }

            catch (Exception)
            {
            }
            finally
            {

            }

            // Reached only when the empty catch swallowed an exception. The caller gets whatever
            // cConsumer held at that point, normally null, so a failure looks much like a missing
            // consumer.
            return cConsumer;

        }

        /// <summary>
        /// Same lookup as GetConsumerByID but matched on P.LoginNm. If more than one person shares
        /// the login, whichever row comes first is loaded.
        /// </summary>
        public object GetConsumerByLoginNm(string psConsLoginNm)
        {
            string sSql;
            Consumer cConsumer = default(Consumer);

            DataTable dtConsumer;

            try
            {


                // The login is passed through clsFunctions.GetQuote instead of being appended
                // directly as the numeric ID is above. As in the other lookup, the column names
                // must stay in step with Initialise_Consumer.
                sSql = "SELECT P.PersonId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt" +
                        ",P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax" +
                        ", P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category" +
                        ", P.LoginNm,P.Password,P.OrgID,P.OfficeID" +
                        ", P.RegistrationNo,P.RegistrationDate,P.RegistrationYear" +
                        ", P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn" +
                        ", P.CreatedOfficeID " +
                        ", P.CreatedByClsID,P.CreatedByID" +
                        ", P.ModifiedByClsID,P.ModifiedByID" +
                        ", P.Status,P.Gender,P.MaritalStatus,P.FatherName" +
                        ", P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId" +
                        ", P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber" +
                        ", P.PermanentAddress, P.PermanentLocationId, P.PermanentAddressPincode" +
                        ", P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode" +
                        ", P.BloodGroup, P.Height, P.IdentificationMark, P.LanguagesKnown" +
                        ",P.Password, PC.TypeId, PC.SourceOfInformation" +
                        ",PC.SalesPersonID, PC.PMode, PC.Preference1, PC.Preference2" +
                        ",PC.Preference3,PC.Preference4,PC.Preference5, " +
                        " PC.WorkCategoryID,PC.AgentID,PC.CountryID " +
                        " FROM Person P , Person$Consumer PC " +
                        " WHERE(P.LoginNm = " + clsFunctions.GetQuote(psConsLoginNm, false) + " AND P.PersonID = PC.ConsumerID )";

                dtConsumer = clsDataAccessFunctions.GetData(sSql, "", null, "DataSource").Tables[0];
                if (dtConsumer.Rows.Count != 0)
                {
                    cConsumer = new Consumer();
                    Initialise_Consumer(ref cConsumer, dtConsumer);
                }

                return cConsumer;
            }

            catch (Exception)
            {
            }
            finally
            {
            }

            return cConsumer;
           
        }


        /// <summary>
        /// Fills pyConsumer from the first row. Any failed conversion, such as a NULL date, Height
        /// or Gender, stops the copy at that field. The exception is swallowed and pyConsumer is
        /// set to null.
        /// </summary>
        private void Initialise_Consumer(ref Consumer pyConsumer, DataTable pdtConsumer)
        {
            // Created before the try, so an exception while constructing it is not caught here and
            // goes to the caller's own catch.
            CoUtility.Security cpSec = new CoUtility.Security();


            try
            {
                // Fields are copied in this order. Any column name missing from the query makes
                // Rows[0][name] throw and sends the copy to the catch. Columns guarded with
                // IsDBNull, such as DesignID and OfficeID, read NULL as 0 instead of throwing.
                pyConsumer.ClassID = Convert.ToByte(pdtConsumer.Rows[0]["PersonClsID"]);
                pyConsumer.SubClassID = (Person.PersonType)Convert.ToInt32(pdtConsumer.Rows[0]["PersonSubClsID"]);
                pyConsumer.CreationDate = Convert.ToDateTime(pdtConsumer.Rows[0]["IdCrDt"]);
                pyConsumer.Name = Convert.ToString(pdtConsumer.Rows[0]["Name"]);
                pyConsumer.ShortName = Convert.ToString(pdtConsumer.Rows[0]["ShortName"]);
                pyConsumer.Address = Convert.ToString(pdtConsumer.Rows[0]["Address"]);
                pyConsumer.City = Convert.ToString(pdtConsumer.Rows[0]["City"]);
                pyConsumer.State = Convert.ToString(pdtConsumer.Rows[0]["State"]);
                pyConsumer.Zip = Convert.ToString(pdtConsumer.Rows[0]["Zip"]);
                pyConsumer.Email = Convert.ToString(pdtConsumer.Rows[0]["Email"]);
                pyConsumer.Phone = Convert.ToString(pdtConsumer.Rows[0]["Phone"]);
                pyConsumer.Fax = Convert.ToString(pdtConsumer.Rows[0]["Fax"]);
                pyConsumer.Mobile = Convert.ToString(pdtConsumer.Rows[0]["Mobile"]);
                pyConsumer.Description = Convert.ToString(pdtConsumer.Rows[0]["Description"]);
                // IIf evaluates both branches before choosing, which does no harm here because
                // reading the cell does not throw. A NULL DesignID becomes 0.
                pyConsumer.DesignationID = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["DesignID"]), 0, pdtConsumer.Rows[0]["DesignID"]));
                pyConsumer.Category = Convert.ToString(pdtConsumer.Rows[0]["Category"]);
                pyConsumer.LoginNm = Convert.ToString(pdtConsumer.Rows[0]["LoginNm"]);
                // The stored value is assigned here and then overwritten with its decrypted form
                // further down, so after a successful load Password holds the Decrypt result.
                pyConsumer.Password = Convert.ToString(pdtConsumer.Rows[0]["Password"]);
                pyConsumer.RegistrationYear = Convert.ToString(pdtConsumer.Rows[0]["RegistrationYear"]);
                pyConsumer.RegistrationNo = Convert.ToString(pdtConsumer.Rows[0]["RegistrationNo"]);
                pyConsumer.RegistrationDate = Convert.ToDateTime(pdtConsumer.Rows[0]["RegistrationDate"]);
                pyConsumer.Amount = Convert.ToString(pdtConsumer.Rows[0]["Amount"]);
                pyConsumer.CreatedOn = Convert.ToDateTime(pdtConsumer.Rows[0]["CreatedOn"]);
                pyConsumer.ModifiedOn = Convert.ToDateTime(pdtConsumer.Rows[0]["ModifiedOn"]);
                pyConsumer.CreatedOfficeID = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["CreatedOfficeID"]), 0, pdtConsumer.Rows[0]["CreatedOfficeID"]));
                pyConsumer.CreatedByClsID = Convert.ToByte(pdtConsumer.Rows[0]["CreatedByClsID"]);
                pyConsumer.CreatedByID = Convert.ToInt32(pdtConsumer.Rows[0]["CreatedByID"]);
                pyConsumer.ModifiedByClsID = Convert.ToByte(pdtConsumer.Rows[0]["ModifiedByClsID"]);
                pyConsumer.ModifiedByID = Convert.ToInt32(pdtConsumer.Rows[0]["ModifiedByID"]);
                pyConsumer.Status = Convert.ToByte(pdtConsumer.Rows[0]["Status"]);
                // Convert.ToBoolean maps a numeric 0 to false and any other number to true. A
                // boolean column value is passed through unchanged.
                pyConsumer.Gender = Convert.ToBoolean(pdtConsumer.Rows[0]["Gender"]);
                pyConsumer.MaritalStatus = Convert.ToByte(pdtConsumer.Rows[0]["MaritalStatus"]);
                pyConsumer.FatherName = Convert.ToString(pdtConsumer.Rows[0]["FatherName"]);
                pyConsumer.MotherName = Convert.ToString(pdtConsumer.Rows[0]["MotherName"]);
                pyConsumer.HomeTownDeclarationDate = Convert.ToDateTime(pdtConsumer.Rows[0]["HomeTownDeclarationDate"]);
                pyConsumer.HomeTownLocationId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["HomeTownLocationId"]), 0, pdtConsumer.Rows[0]["HomeTownLocationId"]));
                pyConsumer.Mothertongue = Convert.ToString(pdtConsumer.Rows[0]["Mothertongue"]);
                pyConsumer.LanguagesKnown = Convert.ToString(pdtConsumer.Rows[0]["LanguagesKnown"]);
                pyConsumer.Nationality = Convert.ToString(pdtConsumer.Rows[0]["Nationality"]);
                pyConsumer.ReleigionId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["ReleigionId"]), 0, pdtConsumer.Rows[0]["ReleigionId"]));
                pyConsumer.PANNumber = Convert.ToString(pdtConsumer.Rows[0]["PANNumber"]);
                pyConsumer.PermanentAddress = Convert.ToString(pdtConsumer.Rows[0]["PermanentAddress"]);
                pyConsumer.PermanentLocationId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["PermanentLocationId"]), 0, pdtConsumer.Rows[0]["PermanentLocationId"]));
                pyConsumer.PermanentAddressPincode = Convert.ToString(pdtConsumer.Rows[0]["PermanentAddressPincode"]);
                pyConsumer.CurrentAddress = Convert.ToString(pdtConsumer.Rows[0]["CurrentAddress"]);
                pyConsumer.CurrentAddressLocationId = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["CurrentAddressLocationId"]), 0, pdtConsumer.Rows[0]["CurrentAddressLocationId"]));
                pyConsumer.CurrentAddressPinCode = Convert.ToString(pdtConsumer.Rows[0]["CurrentAddressPinCode"]);
                pyConsumer.BloodGroup = Convert.ToString(pdtConsumer.Rows[0]["BloodGroup"]);
                pyConsumer.Height = Convert.ToDecimal(pdtConsumer.Rows[0]["Height"]);
                pyConsumer.IdentificationMark = Convert.ToString(pdtConsumer.Rows[0]["IdentificationMark"]);

                pyConsumer.OrgId = Convert.ToInt32(pdtConsumer.Rows[0]["OrgID"]);

                // If Decrypt throws, the catch discards the whole object even though every earlier
                // field loaded.
                pyConsumer.Password = cpSec.Decrypt(Convert.ToString(pdtConsumer.Rows[0]["Password"]));

                pyConsumer.OfficeID = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["OfficeID"]), 0, pdtConsumer.Rows[0]["OfficeID"]));
                pyConsumer.RoleID = Convert.ToInt32(Interaction.IIf(Information.IsDBNull(pdtConsumer.Rows[0]["RoleID"]), 0, pdtConsumer.Rows[0]["RoleID"]));
                // LeafID is read as int while ConsumerID is read as long from the same PersonId.
                // An ID above Int32.MaxValue makes this line throw, and the lookup then returns
                // null.
                pyConsumer.LeafID = Convert.ToInt32(pdtConsumer.Rows[0]["PersonId"]);
                pyConsumer.ConsumerID = Convert.ToInt64(pdtConsumer.Rows[0]["PersonId"]);
                // The cast accepts any integer, so a TypeId outside 0 to 2 yields an enum value
                // with no name rather than an error.
                pyConsumer.TypeId = (ConsumerType)Convert.ToInt32(pdtConsumer.Rows[0]["TypeId"]);
                pyConsumer.SourceOfInformation = Convert.ToInt64(pdtConsumer.Rows[0]["SourceOfInformation"]);
                pyConsumer.SalesPersonID = Convert.ToInt64(pdtConsumer.Rows[0]["SalesPersonID"]);
                pyConsumer.Mode = Convert.ToInt32(pdtConsumer.Rows[0]["PMode"]);
                pyConsumer.Preference1 = Convert.ToInt32(pdtConsumer.Rows[0]["Preference1"]);
                pyConsumer.Preference2 = Convert.ToInt32(pdtConsumer.Rows[0]["Preference2"]);
                pyConsumer.Preference3 = Convert.ToInt32(pdtConsumer.Rows[0]["Preference3"]);
                pyConsumer.Preference4 = Convert.ToInt32(pdtConsumer.Rows[0]["Preference4"]);
                pyConsumer.Preference5 = Convert.ToInt32(pdtConsumer.Rows[0]["Preference5"]);
                pyConsumer.WorkCategoryID = Convert.ToInt64(pdtConsumer.Rows[0]["WorkCategoryID"]);
                pyConsumer.AgentID = Convert.ToInt64(pdtConsumer.Rows[0]["AgentID"]);
                pyConsumer.CountryID = Convert.ToInt64(pdtConsumer.Rows[0]["CountryID"]);
            }



            catch (Exception)
            {
                // Assigning null through the ref parameter reaches the caller's variable, which is
                // why both lookups return null on a failed load.
                pyConsumer = null;
            }
            finally
            {
            }

        }

        /// <summary>
        /// Returns the matching Person rows, with the office location name and consumer columns,
        /// for one organisation and consumer type, or null if the query throws. String arguments
        /// equal to "ALL" and numeric arguments equal to -1 switch their filter off.
        /// </summary>
        public DataTable getConsumer(int OrgId, ConsumerType piTypeId = ConsumerType.None, string psConsumerName = "ALL",
                                     string psMobile = "ALL", string psPhone = "ALL",
                                      [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtEnqDateFrom, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtEnqDateTo,
                                      long plSourceOfInformation=-1, long plWorkCategoryID=-1,
                                      int plAgentID=-1, int plCountryID=-1,
                                      int piPreference1=-1, int piPreference2=-1, int piPreference3=-1, int piPreference4=-1, int piPreference5=-1, short piMode=-1)
        {

            DataTable oDataTable = null;
           
            string sSql;


            try
            {
                // Person$Consumer is left-joined, but the TypeId condition in WHERE still drops
                // persons with no consumer row, because a NULL TypeId never equals the requested
                // value. With the default None the query asks for TypeId = 0. Every later filter
                // is appended to this text with AND.
                sSql = " SELECT P.*, RL.LocationName, PC.TypeId, PC.SourceOfInformation, PC.SalesPersonID, PC.PMode, " +
                              " PC.Preference1, PC.Preference2, PC.Preference3, Preference4, Preference5, WorkCategoryID, AgentID, CountryID " +
                              " FROM Person P " +
                              " LEFT OUTER JOIN Record$Location RL ON P.OfficeID = RL.LocationID " +
                              " LEFT OUTER JOIN Person$Consumer PC ON P.PersonID = PC.ConsumerID " +
                              " WHERE P.OrgId = " + OrgId + " AND P.PersonClsId =5 AND P.PersonSubClsId=" + ((int)Person.PersonType.Consumer) +
                              " AND PC.TypeId = " + Convert.ToInt32(piTypeId);
                //Where Condition
                //Name
                if (Strings.UCase(Strings.Trim(psConsumerName)) != "ALL")
                    sSql = sSql + " AND P.Name Like '" + Strings.Trim(psConsumerName).Replace("'", "''") + "%' ";

                // Mobile
                if (Strings.UCase(Strings.Trim(psMobile)) != "ALL")
                    sSql = sSql + " AND P.Mobile Like '" + Strings.Trim(psMobile).Replace("'", "''") + "%' ";

                // Phone
                if (Strings.UCase(Strings.Trim(psPhone)) != "ALL")
                    sSql = sSql + " AND P.Phone Like '" + Strings.Trim(psPhone).Replace("'", "''") + "%' ";


                //Enquiry Date between
                if (!(DateTime.Compare(pdtEnqDateFrom, new DateTime(1900, 1, 1)) == 0) & !(DateTime.Compare(pdtEnqDateTo, new DateTime(1900, 1, 1)) == 0))
                    sSql = sSql + " AND convert(datetime,p.CreatedOn) between '" + pdtEnqDateFrom.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' AND '" + pdtEnqDateTo.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                // End of Enquiry Date between


                //SourceOfInformation
                if (plSourceOfInformation != -1)
                    sSql = sSql + " AND PC.SourceOfInformation = " + plSourceOfInformation;

                //WorkCategoryid
                if (plWorkCategoryID != -1)
                    sSql = sSql + " AND PC.WorkCategoryID = " + plWorkCategoryID;

                //AgentID
                if (plAgentID != -1)
                    sSql = sSql + " AND PC.AgentID= " + plAgentID;

                //CountryID
                if (plCountryID != -1)
                    sSql = sSql + " AND PC.CountryID = " + plCountryID;


                //Preference1
                if (piPreference1 != -1)
                    sSql = sSql + " AND PC.Preference1 = " + piPreference1;

                //Preference2
                if (piPreference2 != -1)
                    sSql = sSql + " AND PC.Preference2 = " + piPreference2;

                //Preference3
                if (piPreference3 != -1)
                    sSql = sSql + " AND PC.Preference3 = " + piPreference3;

                //Preference4
                if (piPreference4 != -1)
                    sSql = sSql + " AND PC.Preference4 = " + piPreference4;

                //Preference5
                if (piPreference5 != -1)
                    sSql = sSql + " AND PC.Preference5 = " + piPreference5;

                //Mode
                if (piMode != -1)
                    sSql = sSql + " AND PC.PMode= " + piMode;

                // Name, Mobile and Phone are trimmed and compared to "ALL" without regard to case.
                // Otherwise each becomes a prefix LIKE with single quotes doubled, so ab'c matches
                // values starting with ab'c. The CreatedOn BETWEEN, which includes both ends, is
                // added only when both dates differ from the compared default and is written as
                // yyyyMMdd HH:mm:ss. Each numeric filter is added only when it is not -1.
                oDataTable = clsDataAccessFunctions.GetData(sSql, "", null, "DataSource").Tables[0];

            }

            catch (Exception)
            {
            }

            // Null when building or running the query threw, since the catch is empty. Otherwise
            // it is the first result table, which may have no rows.
            return oDataTable;

        }

        /// <summary>
        /// Members are numbered 0, 1 and 2 in declaration order and persisted as those integers, so
        /// reordering or inserting members changes the meaning of stored TypeId values.
        /// </summary>
        public enum ConsumerType
        {         
           None,
           Prospect,
            Consumer    
        }

    }
}
