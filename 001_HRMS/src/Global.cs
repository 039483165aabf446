/*
 * Static helpers shared by the pages: they reorder date strings between day-month-year and
 * year-month-day layouts, clear a panel's inputs, turn strings into Base64 cipher text and back,
 * fill a drop-down from the menu table, and record workflow steps and notifications through stored
 * procedures on Database. The workflow helpers each build their own Database object, DataSet and
 * parameter array as locals, so the static ds, obj_db and spParams fields are never touched by
 * them. The one piece of shared state is sysdate, which SetSysDate must fill before GetSysDate
 * returns anything but null. Final_notification calls Get_applicant to find its recipient, and
 * every value spliced into hand-built SQL text goes through SqlQuote first.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using System.Web.UI;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.IO;
using Spire.Xls;
using System.Drawing.Printing;

namespace HRMS
{
    public class Global
    {
        /// <summary>
        /// Static, so a single instance is shared by every request in the application; the methods
        /// below declare locals with the same names instead of using these.
        /// </summary>
        public static DataSet ds = new DataSet();
        public static Database obj_db;
        public static SqlParameter[] spParams;
        public static string save_msg = "The record has been successfully saved...";
        public static string update_msg = "The record has been successfully updated...";
        public static string delete_msg = "The record has been successfully deleted...";

        /// <summary>
        /// Holds yyyy-MM-dd text once SetSysDate has run; being static, one value serves every
        /// caller.
        /// </summary>
        public static string sysdate;
        public static string param_IN = "In", param_OUT = "Out";

        public static void start_wf_process(string PROCESS_NAME, string PROCESS_REF_ID, string ACTIVITY_BY,string SUBJECT_TEXT)
        {
            try
            {
                Database obj_db = new Database();

                SqlParameter[] spParams = new SqlParameter[4];
                DataSet ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@PROCESS_NAME", PROCESS_NAME, "String", "In");
                spParams[1] = obj_db.dbParameter("@DOCUMENT_ID", PROCESS_REF_ID, "String", "In");
                spParams[2] = obj_db.dbParameter("@ACTIVITY_BY", ACTIVITY_BY, "String", "In");
                spParams[3] = obj_db.dbParameter("@SUBJECT_TEXT", SUBJECT_TEXT, "String", "In");

                obj_db.ExecuteSP_NoReturnVal("START_WF_PROCESS", spParams);

            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so callers see the database failure
                // unchanged.
                throw;
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of pass with DES, using the provider's default mode and
        /// padding, the key text below and the fixed IV, and returns Base64. Because the key and IV
        /// never change, the same password always gives the same output.
        /// </summary>
        public static string encrypt_password(string pass)
        {
            string EncryptionKey = "keyvalue";
            byte[] key = { };
            byte[] IV = { 0x19, 0x2F, 0x3C, 0x58, 0x63, 0x6A, 0x7D, 0x8b };
            // DES takes an 8-byte key, so only the first eight characters are used; non-ASCII
            // characters would give more than 8 bytes and make CreateEncryptor throw.
            key = System.Text.Encoding.UTF8.GetBytes(EncryptionKey.Substring(0, 8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputArray = System.Text.Encoding.UTF8.GetBytes(pass);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, IV), CryptoStreamMode.Write);
            cs.Write(inputArray, 0, inputArray.Length);
            // Writes the padded last block into ms; without it ms.ToArray would lack that block.
            cs.FlushFinalBlock();
            return Convert.ToBase64String(ms.ToArray());
        }
       
        public static void SetSysDate(string date)
        {

            // Accepts exactly dd-MM-yyyy and stores yyyy-MM-dd; any other layout throws
            // FormatException and leaves sysdate as it was.
            sysdate = DateTime.ParseExact(date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");

        }

        public static string DMYtoYMD(string date)
        {
            // Matches a day/month/year with slashes and 19xx or 20xx years; it is anchored only at
            // the end of the string.
            Regex regex = new Regex(@"(((0|1)[0-9]|2[0-9]|3[0-1])\/(0[1-9]|1[0-2])\/((19|20)\d\d))$");
            bool isDMY = regex.IsMatch(date);
            // Empty text and slash-separated dates are returned unchanged; everything else must be
            // dd-MM-yyyy or ParseExact throws, and that includes text already in yyyy-MM-dd.
            if (date != "" && !isDMY)
            {
                date = DateTime.ParseExact(date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
            }

            return date;
        }

        public static string YMDtoDMY(string date)
        {
            Regex regex = new Regex(@"([12]\d{3}-(0[1-9]|1[0-2])-(0[1-9]|[12]\d|3[01]))");
            bool isYMD = regex.IsMatch(date);


            DateTime tmp;
            // This is the check that decides: only an exact yyyy-MM-dd value is rewritten to
            // dd-MM-yyyy, and any other text, including empty, is returned as given instead of
            // throwing.
            isYMD = DateTime.TryParseExact(date, "yyyy-MM-dd", new CultureInfo("en-GB"), DateTimeStyles.None, out tmp);
            if (date != "" & isYMD)
            {
                date = DateTime.ParseExact(date, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd-MM-yyyy");
            }

            return date;
        }

        public static string GetSysDate()
        {

            return sysdate;

        }

        /// <summary>
        /// Splits on '-' and reverses the first three parts, so dd-MM-yyyy becomes yyyy-MM-dd (and
        /// the reverse). No parsing is done; fewer than three parts throws
        /// IndexOutOfRangeException, and any parts after the third are dropped.
        /// </summary>
        public static string SaveDateFormat(string Val)
        {
            string[] DT = Val.Split(new Char[] { '-' });
            string FNLDate = DT[2] + "-" + DT[1] + "-" + DT[0];

            return FNLDate;
        }

        /// <summary>
        /// Expects "dd-MM-yyyy time": the third dash part splits at the space into year and time,
        /// giving "yyyy-MM-dd time". Only the first piece after the space is kept, and input with
        /// no space throws IndexOutOfRangeException.
        /// </summary>
        public static string SaveDateFormat_DateTime(string Val)
        {
            string[] DT = Val.Split(new Char[] { '-' });

            string[] DT1 = DT[2].Split(new Char[] { ' ' });



            string FNLDate = DT1[0] + "-" + DT[1] + "-" + DT[0] + " " + DT1[1] + "";

            return FNLDate;
        }


        /// <summary>
        /// Same three-part reversal as SaveDateFormat, used in the display direction.
        /// </summary>
        public static string ViewDateFormat(string Val)
        {
            string[] DT = Val.Split(new Char[] { '-' });
            string FNLDate = DT[2] + "-" + DT[1] + "-" + DT[0];
            return FNLDate;
        }

        /// <summary>
        /// Reverses the date parts as above and appends Time after a space; Time is not checked.
        /// </summary>
        public static string ViewDateTimeFormat(string Val, string Time)
        {
            string[] DT = Val.Split(new Char[] { '-' });
            string FNLDate = DT[2] + "-" + DT[1] + "-" + DT[0] + " " + Time;
            return FNLDate;
        }

        /// <summary>
        /// Turns slash-separated dd/MM/yyyy into dash-separated yyyy-MM-dd; text with no slash is
        /// returned untouched.
        /// </summary>
        public static string ReportDateFormat(string Val)
        {
            string FNLDate = "";

            if (Val.Contains("/"))
            {
                string[] DT = Val.Split(new Char[] { '/' });
                FNLDate = DT[2] + "-" + DT[1] + "-" + DT[0];
            }
            else
            {
                FNLDate = Val;
            }

            return FNLDate;
        }

        public static void Reset_controls(Panel pnl)
        {

            // Only the panel's direct children are visited, so inputs nested inside other
            // containers keep their values.
            foreach (Control C1 in pnl.Controls)
            {
                if (C1 is TextBox)
                {
                    ((TextBox)C1).Text = "";
                }
                else if (C1 is DropDownList)
                {
                    ((DropDownList)C1).SelectedIndex = 0;
                }
            }


        }

        /// <summary>
        /// Encrypts the UTF-16 bytes of clearText with AES and returns Base64; null or empty input
        /// is returned unchanged. The key and IV are fixed, so equal inputs always give equal
        /// output, which is what lets Decrypt reverse it.
        /// </summary>
        public static string Encrypt(string clearText)
        {
            if (!string.IsNullOrEmpty(clearText))
            {
                string key = "abc123";
                byte[] clearbytes = System.Text.Encoding.Unicode.GetBytes(clearText);
                using (Aes encryptor = Aes.Create())
                {
                    // PBKDF2 with the default iteration count; the 32-byte key (AES-256) and the
                    // 16-byte IV come from successive GetBytes calls on one stream, so Decrypt
                    // must derive them with the same passphrase, salt and call order.
                    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(clearbytes, 0, clearbytes.Length);
                            // Closing writes the padded final block; MemoryStream.ToArray still
                            // works after the stream has been closed.
                            cs.Close();
                        }
                        // '/' travels as '_': Mono's Response.Redirect folds a "//" even in the query string
                        clearText = Convert.ToBase64String(ms.ToArray()).Replace('/', '_');
                    }
                }
            }
            return clearText;
        }

        /// <summary>
        /// Reverses Encrypt. Malformed Base64 throws FormatException, and a wrong key or damaged
        /// data throws CryptographicException when the stream is closed.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            if (!string.IsNullOrEmpty(cipherText))
            {
                string key = "abc123";
                // A '+' in a query string comes back as a space after URL decoding, so spaces are
                // turned back into '+' before '_' is restored to '/'.
                cipherText = cipherText.Replace(" ", "+").Replace('_', '/');
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                using (Aes encryptor = Aes.Create())
                {
                    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(cipherBytes, 0, cipherBytes.Length);
                            cs.Close();
                        }
                        // Decodes as UTF-16 to match the encoding used in Encrypt.
                        cipherText = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                    }
                }
            }
            return cipherText;
        }

        /// <summary>
        /// Binds menucode/description pairs and then puts an item with an empty value at index 0,
        /// either a select prompt or "No Data found." when there are no rows. The control passed in
        /// is changed in place and returned.
        /// </summary>
        public static DropDownList bind_ddl_menu(DropDownList ddl)
        {
            DataSet ds = new DataSet();
            Database da = new Database();
            string sql = "select menucode id , description [desc] from SMAM_MenuMST_ST";
            ds = da.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl.DataValueField = "id";
                ddl.DataTextField = "desc";
                ddl.DataSource = ds.Tables[0];
                ddl.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl.Items.Insert(0, li);
            }
            else
            {
                ListItem li1 = new ListItem("No Data found.", "");
                ddl.Items.Insert(0, li1);
            }
            return ddl;
        }


        /// <summary>
        /// Finds the next setup sequence after process_seq_no and records the activity at that
        /// step. For example, with setup sequence ids 10, 20 and 30 and process_seq_no "20", the
        /// activity is stored with 30. With no later step, the current one is reused. The
        /// procedure's output value is returned as a string.
        /// </summary>
        public static string Insert_activity(string process_name, string Process_ref_id, string Status, string Activity_by, string Remarks,string process_seq_no)
        {
            string NS_process_seq_no = "";
            Database obj_db = new Database();
            DataSet ds = new DataSet();

            ds = obj_db.Local_GetDataSet("select top 1 sequence_id from WF_SETUP_LINES where sequence_id >'" + SqlQuote(process_seq_no) + "' order by sequence_id asc");


            if (ds.Tables[0].Rows.Count > 0)
            {
                NS_process_seq_no = ds.Tables[0].Rows[0]["sequence_id"].ToString();
            }
            else
            {
                NS_process_seq_no = process_seq_no;
            }

            SqlParameter[] spParams = new SqlParameter[12];
            spParams[0] = obj_db.dbParameter("@PROCESS_NAME", process_name, "String", "In");
            spParams[1] = obj_db.dbParameter("@PROCESS_REF_ID", Process_ref_id, "String", "In");
            spParams[2] = obj_db.dbParameter("@STATUS", Status, "String", "In");
            spParams[3] = obj_db.dbParameter("@ACTIVITY_BY", Activity_by, "String", "In");
            spParams[4] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
            spParams[5] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
            spParams[6] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
            spParams[7] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
            spParams[8] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
            spParams[9] = obj_db.dbParameter("@REMAKRS", Remarks, "String", "In");
            // int.Parse throws FormatException if the sequence text is not an integer.
            spParams[11] = obj_db.dbParameter("@process_seq_no", int.Parse(NS_process_seq_no).ToString(), "Int32", "In");
            // The output parameter sits in slot 10, which is the index passed to
            // ExecuteSP_GetReturnStringVal below; the two must stay in step if slots change.
            spParams[10] = obj_db.dbParameter("@p_out", "0", "Int32", "Out");

            return obj_db.ExecuteSP_GetReturnStringVal("SP_INSERT_WF_ACTIVITY", spParams, 10);
        }

        public static void Insert_Notification(string activty_by, string seq_id, string form_function_name, string subject_text, string act_id, string process_ref_id)
        {
            Database obj_db = new Database();
            DataSet ds = new DataSet();

            SqlParameter[] spParams = new SqlParameter[7];
            spParams[0] = obj_db.dbParameter("@ACTIVITY_BY", activty_by, "String", "In");
            spParams[1] = obj_db.dbParameter("@seq_id", seq_id, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@form_function_name", form_function_name, "String", "In");
            spParams[3] = obj_db.dbParameter("@SUBJECT_TEXT", subject_text, "String", "In");
            spParams[4] = obj_db.dbParameter("@ACT_ID", act_id, "Int32", "In");
            spParams[5] = obj_db.dbParameter("@process_ref_id", process_ref_id, "String", "In");
            spParams[6] = obj_db.dbParameter("@URL", "", "String", "In");
            obj_db.ExecuteSP_NoReturnVal("SP_INSERT_WF_NOTIFICATION", spParams);
        }

        public static void Final_notification(string activty_by, string seq_id, string form_function_name, string subject_text, string act_id, string process_ref_id,string url)
        {
            Database obj_db = new Database();
            DataSet ds = new DataSet();

            SqlParameter[] spParams = new SqlParameter[8];
            spParams[0] = obj_db.dbParameter("@ACTIVITY_BY", activty_by, "String", "In");
            spParams[1] = obj_db.dbParameter("@seq_id", seq_id, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@form_function_name", form_function_name, "String", "In");
            spParams[3] = obj_db.dbParameter("@SEND_TO", Get_applicant(form_function_name, process_ref_id), "String", "In");
            spParams[4] = obj_db.dbParameter("@SUBJECT_TEXT", subject_text, "String", "In");
            spParams[5] = obj_db.dbParameter("@ACT_ID", act_id, "Int32", "In");
            spParams[6] = obj_db.dbParameter("@process_ref_id", process_ref_id, "String", "In");
            spParams[7] = obj_db.dbParameter("@url", url, "String", "In");


            obj_db.ExecuteSP_NoReturnVal("SP_FINAL_WF_NOTIFICATION", spParams);
        }

        /// <summary>
        /// Returns the sender of the earliest notification (by SEND_ON) for the process and
        /// reference; with no matching row, Rows[0] throws IndexOutOfRangeException.
        /// </summary>
        public static string Get_applicant(string process_name, string process_ref_id)
        {
            Database obj_db = new Database();
            DataSet ds = new DataSet();

            string sql = "";

            sql = "select top 1 send_from from WF_NOTIFICATION where PROCESS_NAME " +
                  "='" + SqlQuote(process_name) + "'   and PROCESS_REF_ID ='" + SqlQuote(process_ref_id) + "' order by SEND_ON";

            ds = obj_db.Local_GetDataSet(sql);
            return ds.Tables[0].Rows[0]["send_from"].ToString();
        }

        /// <summary>
        /// Same lookup as Get_applicant, but returns the sender of the newest notification by
        /// NOTIFY_ID.
        /// </summary>
        public static string Get_final_applicant(string process_name, string process_ref_id)
        {
            Database obj_db = new Database();
            DataSet ds = new DataSet();

            string sql = "";

            sql = "select top 1 send_from from WF_NOTIFICATION where PROCESS_NAME " +
                  "='" + SqlQuote(process_name) + "'   and PROCESS_REF_ID ='" + SqlQuote(process_ref_id) + "' order by NOTIFY_ID desc";

            ds = obj_db.Local_GetDataSet(sql);
            return ds.Tables[0].Rows[0]["send_from"].ToString();
        }

        private static string SqlQuote(string value)
        {
            // Doubles single quotes so the value stays inside its '...' literal, for example a'b
            // becomes a''b; null passes through and concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
