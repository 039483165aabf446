using System;
using System.Linq;
using System.Text;
using CoUtility;
using RALNETEC.DataAccess;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace HRMS
{
    /// <summary>
    /// Person Architect
    /// </summary>
    public class PersonArchitect
    {

        public PersonArchitect()
        {
        }

        /// <summary>
        /// Update Person Digital Signature Details
        /// </summary>
        /// <param name="piPersonId">PersonID</param>
        /// <param name="psSerialNumber">Serial Number of Digital Signature</param>
        /// <param name="psThumbPrint">ThumbPrint of Digital Signature</param>
        public void UpdatePersonDigiSignDetails(long piPersonId, string psSerialNumber, string psThumbPrint)
        {            

            try
            {
                string psSql;
                // Person ids are concatenated as numbers, and the serial number and thumbprint go
                // through GetQuote as text. Both columns are always overwritten, even with empty
                // values.
                psSql = "UPDATE Person SET [Serial Number] = " +  clsFunctions.GetQuote(psSerialNumber,false) + ", [Thumb Print] = " + clsFunctions.GetQuote(psThumbPrint,false) + " WHERE(PersonId = " + piPersonId + ")";
                clsDataAccessFunctions.UpdateData(psSql, "DataSource");
              
            }
            catch (Exception ex)
            {               
                // The failure is raised again to the caller, unlike the read path below, which
                // returns null.
                ProjectData.SetProjectError(ex);
                Information.Err().Raise(Information.Err().Number, Information.Err().Source, Information.Err().Description,
                                        null, null);
            }
        }

        /// <summary>
        /// Get Person Digital Signature Details
        /// </summary>
        /// <param name="plID">Person ID</param>
        /// <returns>Returns the serial no and thumbprint for the of the personID</returns>
        public DataTable getPersonDigiSignDetails(long plID)
        {               
            // The id is a long, so appending it directly adds only digits to the query.
            System.Text.StringBuilder psSql = new System.Text.StringBuilder();
            // The column names contain spaces and are aliased so that callers can read
            // SerialNumber and ThumbPrint.
            psSql.Append("SELECT PersonId, [Serial Number] as SerialNumber, [Thumb Print] as ThumbPrint")
                    .Append(" FROM Person WHERE PersonId = ").Append(plID);
            try
            {                
                DataTable tbDatatable;
                tbDatatable = clsDataAccessFunctions.GetData(psSql.ToString(), "", null, "DataSource").Tables[0];
                return tbDatatable;
            }
            catch (Exception ex)
            {
                // A failed read returns null, while an unknown id returns an empty table. Callers
                // must tell these two cases apart.
                return null;
            }
            
        }
    }
}
