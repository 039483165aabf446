/*
 * Wraps ADO.NET access to a SQL Server database whose connection string comes from the
 * dbConnection config entry or from the caller. Most methods open a fresh connection from that
 * string for a single call, which runs SQL text or a stored procedure and closes it before
 * returning. Results come back as a DataSet, a live reader, an affected-row count, or output
 * parameter values read back from the caller's own parameter array after execution. The TransSP_
 * methods instead run on a connection and transaction the caller owns. Parameter and dbParameter
 * build SqlParameters from type and direction names, and failures are rethrown as plain Exceptions
 * with a text prefix.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Theme
{
    public class Database
    {
        /// <summary>
        /// Set once by whichever constructor runs. Each query method builds its own SqlConnection
        /// from it, so no connection is held between calls.
        /// </summary>
        string strCon_Global;
        public SqlConnection conn_Obj;
        public SqlParameter obj_Params;

        public string serverName;
        public string UserName;
        public string userPassword;
        public string DatabaseName;

        /// <summary>
        /// CommandTimeout is measured in seconds, so every command built here may run for up to 500
        /// seconds before SqlClient gives up.
        /// </summary>
        private int CommandTimeOut = 500;

        public Database()
        {
            // ConnectionStrings returns null for a name it does not know, so a config file without
            // a dbConnection entry makes this constructor throw a NullReferenceException.
            strCon_Global = ConfigurationManager.ConnectionStrings["dbConnection"].ToString();
        }

        /// <summary>
        /// Returns 1 if a connection can be opened and 0 otherwise, instead of throwing, so callers
        /// can probe the database cheaply. Each call opens and closes its own connection.
        /// </summary>
        public int checkConnection()
        {
            SqlConnection cnCheckCon = new SqlConnection(strCon_Global);
            try
            {
                cnCheckCon.Open();
            }
            catch (Exception ex)
            {
                if (cnCheckCon.State != ConnectionState.Closed) cnCheckCon.Close();
                // The exception is swallowed, so the reason for the failure, such as a bad login
                // or an unreachable server, is not available to the caller.
                return 0;
            }
            cnCheckCon.Close();
            return 1;
        }

        /// <summary>
        /// The string is not checked here. A malformed string only fails when a later method
        /// constructs a SqlConnection from it.
        /// </summary>
        public Database(string conStr)
        {
            strCon_Global = conStr;
        }

        /// <summary>
        /// Returns an unopened connection. Whoever uses it must open and close it, as the
        /// stored-procedure methods below do.
        /// </summary>
        public SqlConnection GetConnection()
        {
            SqlConnection cn = new SqlConnection(strCon_Global);
            return cn;
        }

        /// <summary>
        /// Runs raw SQL text and returns every result set in a new DataSet. Fill names the tables
        /// Table, Table1 and so on.
        /// </summary>
        public DataSet Local_GetDataSet(string SQL)
        {
            SqlConnection cn;
            SqlDataAdapter ada;
            DataSet dsSP;
            try
            {
                cn = new SqlConnection(strCon_Global);
                try
                {
                    ada = new SqlDataAdapter(SQL, cn);
                    ada.SelectCommand.CommandTimeout = CommandTimeOut;
                    dsSP = new DataSet();
                    // Fill opens the closed connection itself and closes it again afterwards,
                    // which is why no explicit Open is needed before it.
                    ada.Fill(dsSP);
                    ada.Dispose();
                    cn.Close();
                    cn.Dispose();
                    cn = null;
                    return dsSP;
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                // The inner catch already wraps the error, so any failure reaches the caller with
                // both prefixes, e.g. "Data Base Error opening connection: Data Base Error:
                // Invalid object name ...". The connection is constructed outside the inner try,
                // so a malformed connection string reaches only this outer catch and carries just
                // the outer prefix.
                throw new Exception("Data Base Error opening connection: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs SQL text on its own connection and returns the count from ExecuteNonQuery. That
        /// count is -1 for statements that change no rows, such as a SELECT or a CREATE. Failures
        /// arrive doubly prefixed, e.g. "DB : Data Base Error: ...".
        /// </summary>
        public int ExecuteNonQuery(string SQL)
        {
            try
            {
                int result;
                SqlConnection conn = new SqlConnection(strCon_Global);
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Connection = conn;
                    cmd.CommandText = SQL;
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection.Open();
                    result = cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    return result;
                }
                catch (Exception ex)
                {
                    if (conn.State != ConnectionState.Closed) conn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        /// <summary>
        /// Returns a reader over a connection that stays open. Because CloseConnection is passed,
        /// the caller must close or dispose the reader, and that is what releases the connection.
        /// </summary>
        public SqlDataReader ExecuteReader(string SQL)
        {
            SqlDataReader dr;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = CommandTimeOut;
            cmd.Connection = GetConnection();
            cmd.CommandText = SQL;
            cmd.CommandType = CommandType.Text;
            // Open runs before the try, so a failed open propagates unwrapped and without any
            // prefix. That differs from the other methods.
            cmd.Connection.Open();
            try
            {
                // If execution fails, the connection is closed and the original exception is
                // rethrown with its stack trace intact.
                dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                cmd.Connection.Close();
                throw;
            }
            return dr;
        }

        /// <summary>
        /// Runs a stored procedure and fills the DataSet; Fill opens and closes the connection
        /// itself. spParams must not be null, or the foreach throws, which is wrapped like any
        /// other failure. Each SqlParameter stays attached to this command. ADO.NET will not add a
        /// parameter that another command's collection already holds, so pass fresh parameter
        /// objects for every call.
        /// </summary>
        public DataSet Local_GetDataSetSP(string spName, SqlParameter[] spParams)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlConnection cn = GetConnection();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Parameters.Clear();
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = spName;
                    foreach (SqlParameter para in spParams)
                    {
                        cmd.Parameters.Add(para);
                    }
                    SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                    // The first result set becomes table "Table0". Later result sets get the same
                    // name with 1, 2 and so on appended, e.g. "Table01", so callers reading by
                    // name must use these names.
                    adpt.Fill(ds, "Table0");
                    cn.Close();
                    return ds;
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        /// <summary>
        /// Same as the overload above for procedures without parameters, except that the first
        /// table is named "Table" rather than "Table0".
        /// </summary>
        public DataSet Local_GetDataSetSP(string spName)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlConnection cn = GetConnection();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Parameters.Clear();
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = spName;
                    SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                    adpt.Fill(ds, "Table");
                    cn.Close();
                    return ds;
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        /// <summary>
        /// Opens its own connection, runs the procedure, and returns the affected-row count
        /// reported by SQL Server. The count is -1 if the procedure sets NOCOUNT ON or changes no
        /// rows.
        /// </summary>
        public int Local_ExecuteSP(string spName, SqlParameter[] spParams)
        {
            try
            {
                int recordsAffected;
                DataSet ds = new DataSet();
                SqlConnection cn = GetConnection();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Parameters.Clear();
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = spName;
                    foreach (SqlParameter para in spParams)
                    {
                        cmd.Parameters.Add(para);
                    }
                    cn.Open();
                    recordsAffected = cmd.ExecuteNonQuery();
                    cn.Close();
                    return recordsAffected;
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        //Execute Stored Procedure, no return value
        public void ExecuteSP_NoReturnVal(string spName, SqlParameter[] spParams)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlConnection cn = GetConnection();


                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Parameters.Clear();
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = spName;

                    foreach (SqlParameter para in spParams)
                    {
                        cmd.Parameters.Add(para);
                    }
                    cn.Open();
                    // Output parameters are still written back into the caller's SqlParameter
                    // objects, so callers can read them after this returns even though nothing is
                    // returned here.
                    cmd.ExecuteNonQuery();

                    cn.Close();
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        //Executes stored procedure, returns output param as string.
        public string ExecuteSP_GetReturnVal(string spName, SqlParameter[] spParams)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlConnection cn = GetConnection();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Parameters.Clear();
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = spName;

                    foreach (SqlParameter para in spParams)
                    {
                        cmd.Parameters.Add(para);
                    }
                    cn.Open();
                    cmd.ExecuteNonQuery();

                    cn.Close();
                    // Assumes the output value is the first element of spParams. An empty array
                    // throws IndexOutOfRange, which is wrapped, and a DBNull output becomes ""
                    // through Convert.ToString.
                    return Convert.ToString(spParams[0].Value);
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        /// <summary>
        /// Like ExecuteSP_GetReturnVal, but the caller picks which array element to read back, and
        /// its value is converted to double.
        /// </summary>
        public double ExecuteSP_GetReturnDoubleVal(string spName, SqlParameter[] spParams, double paranumber)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlConnection cn = GetConnection();

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Parameters.Clear();
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = spName;

                    foreach (SqlParameter para in spParams)
                    {
                        cmd.Parameters.Add(para);
                    }
                    cn.Open();
                    cmd.ExecuteNonQuery();

                    cn.Close();
                    return Convert.ToDouble(spParams[Convert.ToInt16(paranumber)].Value);
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        /// <summary>
        /// Same index selection as the double variant, but the value is returned as text, so a
        /// DBNull output yields "" instead of an error.
        /// </summary>
        public string ExecuteSP_GetReturnStringVal(string spName, SqlParameter[] spParams, double paranumber)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlConnection cn = GetConnection();

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.CommandTimeout = CommandTimeOut;
                    cmd.Parameters.Clear();
                    cmd.Connection = cn;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = spName;

                    foreach (SqlParameter para in spParams)
                    {
                        cmd.Parameters.Add(para);
                    }
                    cn.Open();
                    cmd.ExecuteNonQuery();

                    cn.Close();
                    return Convert.ToString(spParams[Convert.ToInt16(paranumber)].Value);
                }
                catch (Exception ex)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    throw new Exception("Data Base Error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB : " + ex.Message);
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction. cn must already be open and tn must belong to it.
        /// Nothing is opened, closed, committed or rolled back here, so after an exception the
        /// caller decides whether to roll back tn.
        /// </summary>
        public string TransSP_GetReturnStringVal(SqlConnection cn, SqlTransaction tn, string spName, SqlParameter[] spParams, double paranumber)
        {
            SqlCommand cmd = new SqlCommand(spName, cn, tn);
            cmd.CommandTimeout = CommandTimeOut;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            foreach (SqlParameter para in spParams)
            {
                cmd.Parameters.Add(para);
            }

            try
            {
                cmd.ExecuteNonQuery();
                // paranumber selects the output parameter in the same way as
                // ExecuteSP_GetReturnStringVal, with ties rounding to even and values outside the
                // Int16 range throwing OverflowException.
                return Convert.ToString(spParams[Convert.ToInt16(paranumber)].Value);
            }
            catch (Exception ex)
            {
                throw new Exception("Data Base Error: " + ex.Message);
            }
        }

        //no return value
        public void TransSP_NoReturnVal(SqlConnection cn, SqlTransaction tn, string spName, SqlParameter[] spParams)
        {
            SqlCommand cmd = new SqlCommand(spName, cn, tn);
            cmd.CommandTimeout = CommandTimeOut;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            foreach (SqlParameter para in spParams)
            {
                cmd.Parameters.Add(para);
            }

            try
            {
                // As in the other TransSP_ methods, a failure is wrapped only once, with "Data
                // Base Error: ", and the connection and transaction are left as they were for the
                // caller to handle.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Data Base Error: " + ex.Message);
            }
        }

        //Two Return
        public string TransSP_GetReturnTwoStringVals(SqlConnection cn, SqlTransaction tn, string spName, SqlParameter[] spParams, double paranumber1, double paranumber2)
        {
            SqlCommand cmd = new SqlCommand(spName, cn, tn);
            cmd.CommandTimeout = CommandTimeOut;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            foreach (SqlParameter para in spParams)
            {
                cmd.Parameters.Add(para);
            }

            try
            {
                cmd.ExecuteNonQuery();
                // Reads two output parameters and joins them with a semicolon. If they hold 12 and
                // "OK", the result is "12;OK". A DBNull value contributes an empty string, e.g.
                // ";OK".
                return Convert.ToString(spParams[Convert.ToInt16(paranumber1)].Value) + ";" + Convert.ToString(spParams[Convert.ToInt16(paranumber2)].Value);

            }
            catch (Exception ex)
            {
                throw new Exception("Data Base Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Like the other ExecuteSP_ methods, this method closes cn when execution fails.
        /// </summary>
        public string ExecuteSP_GetReturnTwoStringVals(string spName, SqlParameter[] spParams, double paranumber1, double paranumber2)
        {

            DataSet ds = new DataSet();
            SqlConnection cn = GetConnection();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = CommandTimeOut;
            cmd.Parameters.Clear();
            cmd.Connection = cn;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = spName;
            // Parameters are attached before the try, so an error here propagates unwrapped and
            // without a prefix. The connection has not been opened at this point.
            foreach (SqlParameter para in spParams)
            {
                cmd.Parameters.Add(para);
            }
            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();

                cn.Close();
                // Returns the same "first;second" format as TransSP_GetReturnTwoStringVals, so
                // callers can split on ';' either way. Output values that contain ';' themselves
                // make the split ambiguous.
                return Convert.ToString(spParams[Convert.ToInt16(paranumber1)].Value) + ";" + Convert.ToString(spParams[Convert.ToInt16(paranumber2)].Value);
            }
            catch (Exception ex)
            {
                if (cn.State != ConnectionState.Closed) cn.Close();
                throw new Exception("Data Base Error: " + ex.Message);
            }
        }     

        /// <summary>
        /// Every parameter gets size 2000 whatever its type. Direction must match "In", "Out" or
        /// "InOut" exactly. Any other string, including "in", leaves SqlParameter's default of
        /// Input.
        /// </summary>
        public SqlParameter Parameter(string ID, string Val, string DataType, string Direction)
        {
            try
            {
                SqlParameter prm = new SqlParameter(ID, GetDBType(DataType), 2000);

                if (Direction == "In")
                {
                    prm.Direction = ParameterDirection.Input;
                }
                else if (Direction == "Out")
                {
                    prm.Direction = ParameterDirection.Output;
                }
                else if (Direction == "InOut")
                {
                    prm.Direction = ParameterDirection.InputOutput;
                }
                // The value is stored as the raw string for every DataType, so converting it to
                // the SQL type is left to SqlClient when the command executes.
                prm.Value = Val;
                return prm;
            }
            catch (Exception ex)
            {
                throw new Exception("Data Base Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Same size and direction handling as Parameter, but the value is converted to a .NET type
        /// for DateTime, Double and Int32, and an empty string is sent as database NULL.
        /// </summary>
        public SqlParameter dbParameter(string ID, string Val, string DataType, string Direction)
        {
            try
            {
                SqlParameter prm = new SqlParameter(ID, GetDBType(DataType), 2000);

                if (Direction == "In")
                {
                    prm.Direction = ParameterDirection.Input;
                }
                else if (Direction == "Out")
                {
                    prm.Direction = ParameterDirection.Output;
                }
                else if (Direction == "InOut")
                {
                    prm.Direction = ParameterDirection.InputOutput;
                }

                // Val "" becomes DBNull, and "3.5" with "Double" becomes 3.5. Text that does not
                // parse, e.g. "abc" with "Int32", throws FormatException, which is wrapped as
                // "Data Base Error". Convert.ToDateTime parses using the current culture, so
                // "03/04" may read as March or April depending on the machine.
                if (DataType == "DateTime")
                {
                    prm.Value = (Val == "") ? System.Convert.DBNull : Convert.ToDateTime(Val);
                }
                else if (DataType == "Double")
                {
                    prm.Value = (Val == "") ? System.Convert.DBNull : Convert.ToDouble(Val);
                }
                else if (DataType == "Int32")
                {
                    prm.Value = (Val == "") ? System.Convert.DBNull : prm.Value = Convert.ToInt32(Val);
                }
                else
                    prm.Value = Val;

                return prm;
            }
            catch (Exception ex)
            {
                throw new Exception("Data Base Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Maps .NET type names to SQL types, e.g. "Int64" becomes Int and "Int16" becomes SmallInt,
        /// so values beyond those ranges overflow on the server. Unknown names, including "", fall
        /// back to VarChar.
        /// </summary>
        public SqlDbType GetDBType(string strSystemType)
        {
            // This starting value is what an unmatched name returns, because the switch below has
            // no default case.
            SqlDbType enmSQLDbType = System.Data.SqlDbType.VarChar;
            // Matching is exact and case-sensitive, so "int32" or "System.Int32" also fall back to
            // VarChar.
            switch (strSystemType)
            {
                case "String":
                    enmSQLDbType = System.Data.SqlDbType.VarChar;
                    break;
                case "Int64":
                    enmSQLDbType = System.Data.SqlDbType.Int;
                    break;
                case "Int32":
                    enmSQLDbType = System.Data.SqlDbType.Int;
                    break;
                case "DateTime":
                    enmSQLDbType = System.Data.SqlDbType.DateTime;
                    break;
                case "Double":
                    enmSQLDbType = System.Data.SqlDbType.Float;
                    break;
                case "Boolean":
                    enmSQLDbType = System.Data.SqlDbType.Bit;
                    break;
                case "Int16":
                    enmSQLDbType = System.Data.SqlDbType.SmallInt;
                    break;
                case "Decimal":
                    enmSQLDbType = System.Data.SqlDbType.Decimal;
                    break;
                case "SmallMoney":
                    enmSQLDbType = System.Data.SqlDbType.SmallMoney;
                    break;
                case "Money":
                    enmSQLDbType = System.Data.SqlDbType.Money;
                    break;
            }
            return enmSQLDbType;
        }

        public DataSet TransSP_GetReturnStringVal(string p, SqlParameter[] Param)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public void rptDbConnection()
        {
            // Uses the same dbConnection lookup as the parameterless constructor, so a missing
            // entry throws a NullReferenceException here as well.
            string strConSR_ST = ConfigurationManager.ConnectionStrings["dbConnection"].ToString();
            serverName = "";
        }
    }
}
