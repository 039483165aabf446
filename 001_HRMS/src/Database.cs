/*
 * Wraps ADO.NET access to one SQL Server database whose connection string comes from the
 * "dbConnection" configuration entry or from the string constructor. Most methods build a fresh
 * SqlConnection through GetConnection and run either plain SQL text or a stored procedure with a
 * 500-second timeout. They then close the connection and return a DataSet, a row count, scalar
 * text or output-parameter values. Parameter, dbParameter and GetDBType turn string triples of
 * name, type name and direction into SqlParameter objects; the stored-procedure methods take these
 * and read output values back from the same array after execution. The TransSP methods instead run
 * on a connection and transaction that the caller already opened, and leave commit, rollback and
 * closing to the caller.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Configuration;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web.Configuration;
using System.Security.Cryptography;

namespace HRMS
{
    /// <summary>
    /// Keeps no open connection between calls. Apart from the TransSP methods, each method creates,
    /// opens and closes its own SqlConnection from the stored connection string, so one instance
    /// can serve many calls in sequence.
    /// </summary>
    public class Database
    {
        /// <summary>
        /// Connection string behind every connection GetConnection and checkConnection create. One
        /// of the two constructors sets it, and nothing here changes it afterwards.
        /// </summary>
        String strCon_Global;
        String strCon_ORCL_Global;
        public SqlConnection conn_Obj;
        public SqlParameter obj_Params;

        public String serverName, UserName, userPassword, DatabaseName;

        /// <summary>
        /// SqlCommand.CommandTimeout is measured in seconds, so every command built here may run
        /// for up to 500 seconds before the client gives up.
        /// </summary>
        int CommandTimeOut = 500;

        /// <summary>
        /// Reads the "dbConnection" entry from the application configuration. If that entry is
        /// absent the indexer yields null and the ToString call throws NullReferenceException, so
        /// construction fails instead of the first query.
        /// </summary>
        public Database()
        {
            strCon_Global = System.Configuration.ConfigurationManager.ConnectionStrings["dbConnection"].ToString();
        }
        /// <summary>
        /// Reports reachability as a number instead of an exception: 1 when a connection opens with
        /// the stored string, 0 when the open fails for any reason.
        /// </summary>
        public int checkConnection()
        {
            SqlConnection objcon;
            objcon = new SqlConnection(strCon_Global);

            try
            {
                objcon.Open();
            }
            catch (Exception ex)
            {
                if (objcon.State != ConnectionState.Closed)
                {
                    objcon.Close();
                }
                // The exception is swallowed here, so callers learn only that the open failed, not
                // why.
                return 0;
            }
            objcon.Close();
            return 1; //sucess
        }
        public int checkORCConnection()
        {
            return 1; //sucess
        }
        /// <summary>
        /// Skips the configuration lookup and uses the given string as is. Every later call uses
        /// that string unchanged.
        /// </summary>
        public Database(string conStr)
        {
            strCon_Global = conStr;
        }

        /// <summary>
        /// Returns a new connection that is not yet open. Whoever receives it must open it and is
        /// responsible for closing it.
        /// </summary>
        public SqlConnection GetConnection()
        {
            SqlConnection sConn = new SqlConnection(strCon_Global);
            return sConn;
        }

        /// <summary>
        /// Runs the SQL text exactly as passed and returns every result set it produces as tables
        /// of one DataSet. The SQL is sent as a text command with no parameters, so any values must
        /// already be embedded in the string.
        /// </summary>
        public DataSet Local_GetDataSet(string SQL)
        {

            try
            {
                SqlConnection objConn = new SqlConnection(strCon_Global);

                try
                {
                    SqlDataAdapter dbAdapter = new SqlDataAdapter(SQL, objConn);
                    dbAdapter.SelectCommand.CommandTimeout = CommandTimeOut;
                    DataSet objDataSet = new DataSet();
                    // Fill opens the closed connection itself and closes it again when done, which
                    // is why no explicit Open appears before it.
                    dbAdapter.Fill(objDataSet);
                    dbAdapter.Dispose();
                    objConn.Close();
                    objConn.Dispose();
                    objConn = null;

                    return objDataSet;
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    // Any failure is rethrown as a plain Exception with only the message kept. The
                    // outer catch wraps it once more, so a failing query surfaces as "Data Base
                    // Error opening connection: Data Base Error: " followed by the provider's
                    // message.
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("Data Base Error opening connection: " + myErr.Message);
            }
        }

        /// <summary>
        /// Runs SQL text and returns the provider's count of affected rows. SqlCommand reports -1
        /// for statements that are not INSERT, UPDATE or DELETE, or when NOCOUNT is on, so 0 and -1
        /// mean different things to callers.
        /// </summary>
        public int ExecuteNonQuery(string SQL)
        {
            try
            {
                int val;
                SqlConnection  objConn;
                objConn = new SqlConnection(strCon_Global);
                try
                {
                    SqlCommand objCmd = new SqlCommand();
                    objCmd.CommandTimeout = CommandTimeOut;
                    objCmd.Connection = objConn;
                    objCmd.CommandText = SQL;
                    objCmd.CommandType = CommandType.Text;
                    objCmd.Connection.Open();
                    val = objCmd.ExecuteNonQuery();
                    objCmd.Connection.Close();
                    return val;
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    // The inner and outer catches each add a prefix, giving messages such as "DB :
                    // Data Base Error: Invalid object name ..." for a bad table.
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        /// <summary>
        /// Returns an open reader whose connection stays open until the caller closes or disposes
        /// the reader. Callers must close it, because that is the only step that releases the
        /// connection.
        /// </summary>
        public SqlDataReader ExecuteReader(string SQL)
        {
            SqlCommand objCmd = new SqlCommand();
            objCmd.CommandTimeout = CommandTimeOut;
            objCmd.Connection = GetConnection();
            objCmd.CommandText = SQL;
            objCmd.CommandType = CommandType.Text;
            // The open happens outside the try, so a connection failure propagates with its
            // original exception type and no added prefix.
            objCmd.Connection.Open();

            SqlDataReader DR;
            try
            {
                // CloseConnection ties the connection's lifetime to the reader, so closing the
                // reader also closes the connection.
                DR = objCmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If the query itself fails, no reader exists to close the connection, so it is
                // closed here before the original exception is rethrown unchanged.
                objCmd.Connection.Close();
                throw;
            }

            return DR;
        }

        /// <summary>
        /// Runs a stored procedure with the supplied parameters and returns its result sets.
        /// spParams must not be null, because the foreach would throw and the error would surface
        /// only as a prefixed message.
        /// </summary>
        public DataSet Local_GetDataSetSP(string spName, SqlParameter[] spParams)
        {
            try
            {
                DataSet ds = new DataSet();

                SqlConnection objConn = GetConnection();

                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.CommandTimeout = CommandTimeOut;
                    objCommand.Parameters.Clear();
                    objCommand.Connection = objConn;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = spName;

                    // An SqlParameter can belong to only one command's collection at a time. The
                    // same objects cannot be handed to a second call while this command still
                    // holds them, or Add throws ArgumentException.
                    foreach (SqlParameter objParam in spParams)
                    {
                        objCommand.Parameters.Add(objParam);
                    }

                    SqlDataAdapter da = new SqlDataAdapter(objCommand);
                    // The first result table is named "Table0" here but "Table" in the overload
                    // without parameters. Callers that look tables up by name must use the name
                    // that matches the overload they called.
                    da.Fill(ds, "Table0");
                    objConn.Close();
                    return ds;
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        /// <summary>
        /// Same as the overload above, for procedures that take no parameters.
        /// </summary>
        public DataSet Local_GetDataSetSP(string spName)
        {
            try
            {
                DataSet ds = new DataSet();

                SqlConnection objConn = GetConnection();

                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.CommandTimeout = CommandTimeOut;
                    objCommand.Parameters.Clear();
                    objCommand.Connection = objConn;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = spName;


                    SqlDataAdapter da = new SqlDataAdapter(objCommand);
                    // Fill names the first table "Table" and any further result sets "Table1",
                    // "Table2" and so on.
                    da.Fill(ds, "Table");
                    objConn.Close();
                    return ds;
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        /// <summary>
        /// Executes a stored procedure and returns the affected-row count. This count is -1 when
        /// the procedure sets NOCOUNT on. Output parameters in spParams are filled in after the
        /// call, so callers can still read them from the array.
        /// </summary>
        public int Local_ExecuteSP(string spName, SqlParameter[] spParams)
        {
            try
            {
                DataSet ds = new DataSet();

                SqlConnection objConn = GetConnection();

                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.CommandTimeout = CommandTimeOut;
                    objCommand.Parameters.Clear();
                    objCommand.Connection = objConn;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = spName;

                    foreach (SqlParameter objParam in spParams)
                    {
                        objCommand.Parameters.Add(objParam);
                    }
                    // The connection is opened only after all parameters are attached, so a bad
                    // parameter list fails before any round trip to the server.
                    objConn.Open();
                    int irows = objCommand.ExecuteNonQuery();
                    objConn.Close();
                    return irows;
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        /// <summary>
        /// Like Local_ExecuteSP but discards the row count. Callers that need values back read
        /// output parameters from spParams themselves after this returns.
        /// </summary>
        public void ExecuteSP_NoReturnVal(string spName, SqlParameter[] spParams)
        {
            try
            {
                DataSet ds = new DataSet();

                SqlConnection objConn = GetConnection();

                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.CommandTimeout = CommandTimeOut;
                    objCommand.Parameters.Clear();
                    objCommand.Connection = objConn;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = spName;

                    foreach (SqlParameter objParam in spParams)
                    {
                        objCommand.Parameters.Add(objParam);
                    }

                    objConn.Open();

                    objCommand.ExecuteNonQuery();

                    objConn.Close();

                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        /// <summary>
        /// Executes a stored procedure and returns the value of spParams[0] as text, so the output
        /// or return-value parameter must be first in the array. Convert.ToString gives "" for both
        /// null and DBNull, so an output the procedure never set comes back as an empty string.
        /// </summary>
        public string ExecuteSP_GetReturnVal(string spName, SqlParameter[] spParams)
        {
            try
            {
                DataSet ds = new DataSet();

                SqlConnection objConn = GetConnection();

                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.CommandTimeout = CommandTimeOut;
                    objCommand.Parameters.Clear();
                    objCommand.Connection = objConn;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = spName;

                    foreach (SqlParameter objParam in spParams)
                    {
                        objCommand.Parameters.Add(objParam);
                    }
                    objConn.Open();
                    objCommand.ExecuteNonQuery();
                    objConn.Close();
                    // Output values exist only after ExecuteNonQuery completes, which is why the
                    // read follows execution and the close.
                    return Convert.ToString(spParams[0].Value);
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        public double ExecuteSP_GetReturnDoubleVal(string spName, SqlParameter[] spParams, double paranumber)
        {

            try
            {
                DataSet ds = new DataSet();

                SqlConnection objConn = GetConnection();

                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.CommandTimeout = CommandTimeOut;
                    objCommand.Parameters.Clear();
                    objCommand.Connection = objConn;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = spName;

                    foreach (SqlParameter objParam in spParams)
                    {
                        objCommand.Parameters.Add(objParam);
                    }
                    objConn.Open();
                    objCommand.ExecuteNonQuery();
                    objConn.Close();

                    // The double index goes through Convert.ToInt16, which rounds halves to even:
                    // 2.0 reads spParams[2], 2.5 also reads spParams[2], and 3.5 reads
                    // spParams[4]. An index past the array end throws IndexOutOfRangeException
                    // inside the try and is wrapped like any database error.
                    return Convert.ToDouble(spParams[Convert.ToInt16(paranumber)].Value);
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        /// <summary>
        /// Same as the double variant but returns text, so a DBNull or null output gives "" instead
        /// of an exception.
        /// </summary>
        public string ExecuteSP_GetReturnStringVal(string spName, SqlParameter[] spParams, double paranumber)
        {

            try
            {
                DataSet ds = new DataSet();

                SqlConnection objConn = GetConnection();

                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.CommandTimeout = CommandTimeOut;
                    objCommand.Parameters.Clear();
                    objCommand.Connection = objConn;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = spName;

                    foreach (SqlParameter objParam in spParams)
                    {
                        objCommand.Parameters.Add(objParam);
                    }
                    objConn.Open();
                    objCommand.ExecuteNonQuery();
                    objConn.Close();

                    return Convert.ToString(spParams[Convert.ToInt16(paranumber)].Value);
                }
                catch (Exception myErr)
                {
                    if (objConn.State != ConnectionState.Closed)
                    {
                        objConn.Close();
                    }
                    throw new Exception("Data Base Error: " + myErr.Message);
                }
            }
            catch (Exception myErr)
            {
                throw new Exception("DB : " + myErr.Message);
            }
        }

        /// <summary>
        /// Runs a stored procedure on the caller's open connection cn inside transaction tn and
        /// returns the chosen output as text. It neither opens nor closes cn, so several calls can
        /// share one transaction that the caller then commits or rolls back.
        /// </summary>
        public string TransSP_GetReturnStringVal(SqlConnection cn, SqlTransaction tn, string spName, SqlParameter[] spParams, double paranumber)
        {
            SqlCommand objCommand = new SqlCommand(spName, cn, tn);
            objCommand.CommandTimeout = CommandTimeOut;
            objCommand.CommandType = CommandType.StoredProcedure;

            foreach (SqlParameter objParam in spParams)
            {
                objCommand.Parameters.Add(objParam);
            }

            try
            {
                // SqlClient requires cn to be open and tn to be the active transaction on cn;
                // otherwise execution throws and the error comes back as "Data Base Error: ..."
                // with the transaction still pending.
                objCommand.ExecuteNonQuery();

                return Convert.ToString(spParams[Convert.ToInt16(paranumber)].Value);
            }
            catch (Exception myErr)
            {
                throw new Exception("Data Base Error: " + myErr.Message);
            }

        }

        /// <summary>
        /// Transaction-bound counterpart of ExecuteSP_NoReturnVal. Any output values remain in
        /// spParams for the caller.
        /// </summary>
        public void TransSP_NoReturnVal(SqlConnection cn, SqlTransaction tn, string spName, SqlParameter[] spParams)
        {
            SqlCommand objCommand = new SqlCommand(spName, cn, tn);
            objCommand.CommandTimeout = CommandTimeOut;
            objCommand.CommandType = CommandType.StoredProcedure;

            foreach (SqlParameter objParam in spParams)
            {
                objCommand.Parameters.Add(objParam);
            }

            try
            {
                objCommand.ExecuteNonQuery();


            }
            catch (Exception myErr)
            {
                throw new Exception("Data Base Error: " + myErr.Message);
            }

        }

        /// <summary>
        /// Returns two output values from one transaction-bound execution, joined by a semicolon.
        /// </summary>
        public string TransSP_GetReturnTwoStringVals(SqlConnection cn, SqlTransaction tn, string spName, SqlParameter[] spParams, double paranumber1, double paranumber2)
        {
            SqlCommand objCommand = new SqlCommand(spName, cn, tn);
            objCommand.CommandTimeout = CommandTimeOut;
            objCommand.CommandType = CommandType.StoredProcedure;

            foreach (SqlParameter objParam in spParams)
            {
                objCommand.Parameters.Add(objParam);
            }

            try
            {
                objCommand.ExecuteNonQuery();
                // With outputs 15 and "OK" at the two indexes, the result is "15;OK". Callers
                // split on ';', so an output that itself contains a semicolon cannot be separated
                // reliably.
                return Convert.ToString(spParams[Convert.ToInt16(paranumber1)].Value) + ";" + Convert.ToString(spParams[Convert.ToInt16(paranumber2)].Value);
            }
            catch (Exception myErr)
            {
                throw new Exception("Data Base Error: " + myErr.Message);
            }

        }

        /// <summary>
        /// Non-transactional version of the two-value read. Here the open sits inside the single
        /// try, so connection and execution errors are wrapped only once, as "Data Base Error:
        /// ...".
        /// </summary>
        public string ExecuteSP_GetReturnTwoStringVals(string spName, SqlParameter[] spParams, double paranumber1, double paranumber2)
        {
            DataSet ds = new DataSet();

            SqlConnection objConn = GetConnection();
            SqlCommand objCommand = new SqlCommand();
            objCommand.CommandTimeout = CommandTimeOut;
            objCommand.Parameters.Clear();
            objCommand.Connection = objConn;
            objCommand.CommandType = CommandType.StoredProcedure;
            objCommand.CommandText = spName;

            foreach (SqlParameter objParam in spParams)
            {
                objCommand.Parameters.Add(objParam);
            }

            try
            {
                objConn.Open();
                objCommand.ExecuteNonQuery();
                objConn.Close();
                return Convert.ToString(spParams[Convert.ToInt16(paranumber1)].Value) + ";" + Convert.ToString(spParams[Convert.ToInt16(paranumber2)].Value);
            }
            catch (Exception myErr)
            {
                if (objConn.State != ConnectionState.Closed)
                {
                    objConn.Close();
                }
                throw new Exception("Data Base Error: " + myErr.Message);
            }

        }

        /// <summary>
        /// Builds a parameter whose value is always the raw string Val, whatever DataType says.
        /// Conversion to the mapped SQL type is left to SqlClient when the command runs.
        /// </summary>
        public SqlParameter Parameter(String ID, string Val, String DataType, String Direction)
        {
            try
            {
                // Every parameter gets a size of 2000, which caps string values and string outputs
                // at 2000 characters.
                SqlParameter obj_Params = new SqlParameter(ID, GetDBType(DataType), 2000);

                // Direction must match "In", "Out" or "InOut" exactly, case included. Any other
                // text leaves the SqlParameter default of Input.
                if (Direction == "In")
                {
                    obj_Params.Direction = ParameterDirection.Input;
                }
                else if (Direction == "Out")
                {
                    obj_Params.Direction = ParameterDirection.Output;
                }
                else if (Direction == "InOut")
                {
                    obj_Params.Direction = ParameterDirection.InputOutput;
                }

                obj_Params.Value = Val;
               
                
                return obj_Params;
            }
            catch (Exception myErr)
            {
                throw new Exception("Data Base Error: " + myErr.Message);
            }
        }
        /// <summary>
        /// Same construction as Parameter, but converts Val according to DataType and turns empty
        /// text into a database null for the date, time and number types.
        /// </summary>
        public SqlParameter dbParameter(String ID, string Val, String DataType, String Direction)
        {
            try
            {
                SqlParameter obj_Params = new SqlParameter(ID, GetDBType(DataType), 2000);

                if (Direction == "In")
                {
                    obj_Params.Direction = ParameterDirection.Input;
                }
                else if (Direction == "Out")
                {
                    obj_Params.Direction = ParameterDirection.Output;
                }
                else if (Direction == "InOut")
                {
                    obj_Params.Direction = ParameterDirection.InputOutput;
                }

                // For DateTime, Time, Double and Int32, an empty Val becomes DBNull so the column
                // receives NULL rather than an unconvertible empty string. For example, Val ""
                // with "Int32" stores NULL.
                if (DataType == "DateTime")
                {
                    if (Val != "")
                    {
                        obj_Params.Value = Val;
                    }
                    else
                    {
                        obj_Params.Value =  System.Convert.DBNull ; 
                    }
                }
                else if (DataType == "Time")
                {
                    if (Val != "")
                    {
                        obj_Params.Value = Val;
                    }
                    else
                    {
                        obj_Params.Value = System.Convert.DBNull; 
                    }
                }
                else if (DataType == "Double")
                {
                    if (Val != "")
                    {
                        obj_Params.Value = Convert.ToDouble(Val);
                    }
                    else
                    {
                        obj_Params.Value = System.Convert.DBNull; 
                    }
                }
                else if (DataType == "Int32")
                {
                    if (Val != "")
                    {
                        obj_Params.Value = Convert.ToInt32(Val);
                    }
                    else
                    {
                        obj_Params.Value = System.Convert.DBNull; 
                    }
                }
                else
                {
                    // Every other type name, including "String", keeps Val as text.
                    obj_Params.Value = Val;
                }
                return obj_Params;
            }
            catch (Exception myErr)
            {
                throw new Exception("Data Base Error: " + myErr.Message);
            }
        }

        /// <summary>
        /// Maps a .NET type name given as text to the SqlDbType used by the parameter builders. Any
        /// name not listed, including "Time", falls through to the initial VarChar.
        /// </summary>
        public SqlDbType GetDBType(String strSystemType)
        {
            SqlDbType dbType = SqlDbType.VarChar;

            switch (strSystemType)
            {
                case "String":
                    dbType = SqlDbType.VarChar;
                    // The second assignment wins, so "String" always yields NVarChar.
                    dbType = SqlDbType.NVarChar;
                    break;
                // "Int64" and "Int32" both map to Int.
                case "Int64":
                    dbType = SqlDbType.Int;
                    break;
                case "Int32":
                    dbType = SqlDbType.Int;
                    break;
                case "DateTime":
                    dbType = SqlDbType.DateTime;
                    break;
                case "Double":
                    dbType = SqlDbType.Float;
                    break;
                case "Boolean":
                    dbType = SqlDbType.Bit;
                    break;
                case "Int16":
                    dbType = SqlDbType.SmallInt;
                    break;
                case "Decimal":
                    dbType = SqlDbType.Decimal;
                    break;
                case "SmallMoney":
                    dbType = SqlDbType.SmallMoney;
                    break;
                case "Money":
                    dbType = SqlDbType.Money;
                    break;

            }

            return dbType;
        }

        public DataSet TransSP_GetReturnStringVal(string p, SqlParameter[] Param)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void rptDbConnection()
        {
            String Xserver_global = System.Configuration.ConfigurationManager.ConnectionStrings["dbConnection"].ToString();

            this.serverName = "";
        }

        /// <summary>
        /// Runs SQL text and returns the first column of the first row as text. When the query
        /// returns no rows, ExecuteScalar yields null and the result stays "". A database NULL also
        /// gives "" because DBNull converts to an empty string.
        /// </summary>
        public string ExecuteScalar(string SQL)
        {
            string val = "";
            SqlCommand objCmd = new SqlCommand();
            objCmd.CommandTimeout = CommandTimeOut;
            objCmd.Connection = GetConnection();
            objCmd.CommandText = SQL;
            objCmd.CommandType = CommandType.Text;
            objCmd.Connection.Open();
            Object objVal = objCmd.ExecuteScalar();
            if (objVal != null)
            {
                val = objVal.ToString();
            }
            objCmd.Connection.Close();
            return val;
        }
    }
}
