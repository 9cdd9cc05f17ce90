/*
 * Wraps one SqlConnection behind query, insert, stored-procedure, table-update and transaction
 * methods that all share it. Each of those methods takes the dbLock monitor and calls Connect,
 * which reuses the open connection or opens a fresh one. It then runs its ADO.NET command and, in
 * its finally block, calls Disconnect when AutoDisconnect is set. SQL errors are caught and turned
 * into fixed results (an empty DataSet or DataTable, null, 0 or -1), after OnDatabaseError is
 * raised and/or the exception is traced. ExtractTableName reads lowercase table names from SQL
 * text, both to name result tables and for the identity lookup after inserts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

// ReSharper disable LocalizableElement

namespace EldaNix.Data.MicrosoftSql
{
    /// <summary>
    /// Microsoft® SQL server specific implementation of the IDataHelper interface
    /// </summary>
    public class MSSqlHelper : IDataHelper, IDisposable
    {
        /// <summary>
        /// ConnectionString property
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            // Changing the string affects only the next connection that Connect creates; a
            // connection that is already open keeps the settings it was opened with.
            set { connectionString = value; }
        }

        /// <summary>
        /// Database error event
        /// </summary>
        public event DatabaseError OnDatabaseError;

        /// <summary>
        /// Ado.NET Connection object. To be auto dispoed on object dispose
        /// </summary>
        private SqlConnection dbConnection;
        /// <summary>
        /// Stores connection info
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Lock object for providing threadsafe queries against the database
        /// </summary>
        private readonly object dbLock;
        /// <summary>
        /// Returns the statistics collected by the current connection,
        /// or null if statistics are disabled or there is no connection
        /// </summary>
        /// <returns>Dictionary of connection statistics</returns>
        public IDictionary GetStatistics()
        {
            // Statistics are reported only while the flag is on, even if the current connection
            // was opened with statistics enabled earlier.
            if (!enableStatistics)
                return null;

            // RetrieveStatistics returns a dictionary of the driver's named counters as of this
            // call.
            if (dbConnection != null)
                return dbConnection.RetrieveStatistics();

            return null;
        }

        /// <summary>
        /// Returns the current connection state
        /// </summary>
        public ConnectionState State
        {
            get
            {
                // No connection object yet, or one already released by Disconnect, reads as
                // Closed.
                if (dbConnection != null)
                    return dbConnection.State;
                return ConnectionState.Closed;
            }
        }

        /// <summary>
        /// if enabled the class will auto disconnect after each method execution
        /// </summary>
        private bool autoDisconnect;

        /// <summary>
        /// Databool enables auto disconnect per method openeration
        /// </summary>
        public bool AutoDisconnect
        {
            get { return autoDisconnect; }
            // When true, each query method's finally block closes and disposes the connection, so
            // every call opens a new one through Connect.
            set { autoDisconnect = value; }
        }
        /// <summary>
        /// Boolean value deciding if the library should inform the db driver to catch statistics
        /// </summary>
        private bool enableStatistics = false;
        /// <summary>
        /// Boolean value deciding if the library should inform the db driver to catch statistics
        /// </summary>
        public bool EnableStatistics
        {
            get { return enableStatistics; }
            set { enableStatistics = value; }
        }
        /// <summary>
        /// Class constructor
        /// </summary>
        public MSSqlHelper(string connectionString)
            : this(connectionString, false)
        {
        }

        /// <summary>
        /// Stores the settings and, when connect is true, opens the connection at once. No handler
        /// can be attached to OnDatabaseError before the constructor returns, so a failed open here
        /// is only traced and the object is still created.
        /// </summary>
        public MSSqlHelper(string connectionString, bool connect)
        {
            this.connectionString = connectionString;
            autoDisconnect = false;
            enableStatistics = false;
            // The lock object is per instance, so two helpers with separate connections never
            // block each other.
            dbLock = new object();
            if (connect)
            {
                // The bool result is not checked; every later method calls Connect again and so
                // retries the open.
                Connect();
            }
        }

        /// <summary>
        /// Database connect method
        /// </summary>
        /// <returns>True if operation was successfull</returns>
        public bool Connect()
        {
            // Takes no lock itself. The query methods call it while they hold dbLock, and the
            // constructor calls it before any other caller can reach the instance.
            try
            {
                // An existing connection is reused only when it is Open; one that is Closed or
                // Broken is replaced by a new SqlConnection.
                if (dbConnection != null &&
                    dbConnection.State == ConnectionState.Open)
                {
                    return true;
                }
                dbConnection = new SqlConnection(connectionString);
                // Statistics are set before Open and only when a new connection is made, so
                // toggling EnableStatistics later takes effect on the next fresh connection.
                dbConnection.StatisticsEnabled = enableStatistics;
                dbConnection.Open();
                return true;
            }
            catch (SqlException exc)
            {
                // Only SqlException is caught here; other exceptions, such as an ArgumentException
                // from a malformed connection string, propagate to the caller.
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                Trace.WriteLine(exc);
                return false;
            }
        }
        /// <summary>
        /// Database disconnect method
        /// </summary>
        public void Disconnect()
        {
            // Takes the same lock as the query methods, so the connection is not closed under a
            // running command. When a query method's finally block calls this, that method has
            // already left its own lock block.
            lock (dbLock)
            {
                if (dbConnection != null)
                {
                    try
                    {
                        // Any error from Close is swallowed and the finally block still runs.
                        dbConnection.Close();
                    }
                    catch
                    {
                        // Ignored
                    }
                    finally
                    {
                        // Dispose and the null reset happen whatever Close did, so the next
                        // Connect always builds a new SqlConnection.
                        dbConnection.Dispose();
                        dbConnection = null;
                    }
                }
            }
        }
        /// <summary>
        /// Will execute the specified query and return a filled dataset
        /// Autogenerated dataset name will be table name from query
        /// </summary>
        /// <param name="query">Query String for database</param>
        /// <returns>Filled dataset</returns>
        public DataSet GetDataset(string query, params DbParameter[] sqlParams)
        {
            // ExtractTableName lowercases the query, so "SELECT * FROM Users" gives the table name
            // "users". A null query throws here, before the try block.
            var tableName = ExtractTableName(query);
            // When no name can be parsed, as for an EXEC statement, the filled table is named
            // DefaultDataMember.
            return GetDataset(query, tableName != "" ? tableName : "DefaultDataMember", sqlParams);
        }
        /// <summary>
        /// Will execute the specified query and return a filled dataset renamed according
        /// to the dataMember parameter
        /// </summary>
        /// <param name="query">Query String for database</param>
        /// <param name="dataMember">Name of the table to fill in the dataset</param>
        /// <returns>Filled dataset</returns>
        public DataSet GetDataset(string query, string dataMember, params DbParameter[] sqlParams)
        {
            // Created before the try so that every return path hands back a DataSet, never null.
            var ds = new DataSet();
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return ds;
                    }
                    using (SqlDataAdapter adp = new SqlDataAdapter(query, dbConnection))
                    {
                        // SqlParameterCollection casts each DbParameter to SqlParameter. A params
                        // call with no arguments passes an empty array, which adds nothing.
                        adp.SelectCommand.Parameters.AddRange(sqlParams);
                        // Fill gives the filled table the name dataMember, so callers read it as
                        // ds.Tables[dataMember].
                        adp.Fill(ds, dataMember);
                    }
                }
                return ds;
            }
            catch (SqlException exc)
            {
                // The query and data member are traced along with the exception to identify the
                // failing call; the returned DataSet may be empty.
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                Trace.WriteLine(exc);
                Trace.WriteLine(query, "Query:");
                Trace.WriteLine(dataMember, "Datamember:");
                return ds;
            }
            finally
            {
                // Runs on every exit path, including the early return after a failed connect.
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Will execute the specified query and return a DataTable
        /// </summary>
        /// <param name="query">Query String for database</param>
        /// <returns>Filled DataTable</returns>
        public DataTable GetDataTable(string query, params DbParameter[] sqlParams)
        {
            // Starts empty so that a failed extraction, for example on a null query, still leaves
            // a valid name for the DataTable constructor.
            string tableName = "";
            try
            {
                tableName = ExtractTableName(query);
            }
            catch
            {
                //Ignored
            }
            // Created before the try so every path, including a failed connect, returns a
            // DataTable rather than null.
            var dataTable = new DataTable(tableName);
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return dataTable;
                    }
                    using (SqlDataAdapter adp = new SqlDataAdapter(query, dbConnection))
                    {
                        adp.SelectCommand.Parameters.AddRange(sqlParams);
                        adp.Fill(dataTable);
                    }
                }
                return dataTable;

            }
            catch (Exception exc)
            {
                // Unlike GetDataset, every exception type is caught here, and it is passed to
                // OnDatabaseError without being traced.
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                return dataTable;
            }
            finally
            {
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Will execute an ExecuteScalar query agains the database based on the statement parameter 
        /// Example : SELECT COUNT(id) FROM UserInfo
        /// </summary>
        /// <param name="statement">SQL Statement to execute</param>
        /// <returns>Scalar value (may be object of null)</returns>
        public object ExecuteScalar(string statement, params DbParameter[] sqlParams)
        {
            // After a SqlException this fresh plain object is returned, while a failed connect
            // returns null, so callers can tell the two cases apart.
            object result = new object();
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return null;
                    }
                    using (SqlCommand cmd = new SqlCommand(statement, dbConnection))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.AddRange(sqlParams);
                        // ExecuteScalar yields the first column of the first row: null when there
                        // are no rows, and DBNull.Value when that cell is NULL. For example,
                        // SELECT COUNT(id) FROM UserInfo over 5 rows returns 5 as an int.
                        return cmd.ExecuteScalar();
                    }
                }
            }
            catch (SqlException exc)
            {
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                Trace.WriteLine(exc.Message);
                return result;
            }
            finally
            {
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }

        /// <summary>
        /// Inserts the row defined in statement into the table
        /// </summary>
        /// <param name="statement">SQL Statement decribing the row to insert</param>
        /// <returns>-1 on error inserted rowid if successfull</returns>
        public long InsertRow(string statement, params SqlParameter[] sqlParams)
        {
            var tableName = "";
            try
            {
                // A failed extraction leaves the name empty, which makes _InsertRow return -10
                // after a successful insert instead of looking up the id.
                tableName = ExtractTableName(statement);
            }
            catch (Exception ex)
            {
                OnDatabaseError?.Invoke(this, ex);
                Trace.WriteLine("Error extracting table name: " + ex);
            }

            return _InsertRow(tableName, statement, sqlParams);
        }
        /// <summary>
        /// Lets the caller name the table used for the identity lookup, for statements the parser
        /// cannot read, such as INSERT ... SELECT.
        /// </summary>
        public long InsertRow(string tableName, string statement, params SqlParameter[] sqlParams)
        {
            return _InsertRow(tableName, statement, sqlParams);
        }
        /// <summary>
        /// Returns the row id after performing an insert
        /// <param name="tableName">name of the table used for the insert queries in this execution</param>
        /// </summary>
        /// <returns></returns>
        private long _InsertRow(string tableName, string statement, params SqlParameter[] sqlParams)
        {
            // Return codes: -1 when the connect fails, no row is affected or the identity can't be
            // parsed; -10 when a row was inserted but no table name is known; 0 after a
            // SqlException; otherwise the identity value.
            long rowid = -1;
            long success = 0;
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return -1;
                    }

                    using (SqlCommand cmd1 = new SqlCommand(statement,
                                                            dbConnection))
                    {
                        cmd1.CommandType = CommandType.Text;
                        // Null or empty parameter arrays are skipped rather than passed to
                        // AddRange.
                        if (sqlParams != null &&
                           sqlParams.Length != 0)
                        {
                            cmd1.Parameters.AddRange(sqlParams);
                        }
                        // ExecuteNonQuery returns the affected row count. The identity is looked
                        // up only when that count is above 0, so an INSERT ... SELECT that matched
                        // nothing returns -1.
                        success = cmd1.ExecuteNonQuery();
                    }


                    if (success > 0)
                    {
                        tableName = tableName.Trim();
                        if (String.IsNullOrEmpty(tableName))
                            return -10;
                        // @@IDENTITY is the last identity value generated on this connection in
                        // any scope, triggers included. Selecting it FROM the table yields one row
                        // per table row, all with the same value, and only the first is read. It
                        // runs inside the same lock and on the same connection as the insert.
                        using (SqlCommand cmd =
                            new SqlCommand("SELECT @@IDENTITY FROM "
                                + tableName, dbConnection))
                        {
                            SqlDataReader reader = null;
                            try
                            {
                                reader = cmd.ExecuteReader();
                                if (reader.Read())
                                {
                                    // The value arrives as a numeric type and is converted through
                                    // its string form: 42 becomes "42", then 42. A NULL, when
                                    // nothing produced an identity, converts to "" and fails the
                                    // parse, leaving -1.
                                    if (!(long.TryParse(Convert.ToString(reader[0]), out rowid)))
                                    {
                                        Trace.WriteLine("Bad cast from database. Query = '" +
                                                        cmd.CommandText + "'\n" +
                                                        "Reader value: {" + reader[0] + "}");
                                    }
                                }
                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    // Close then Dispose releases the reader before the lock is
                                    // left, so the connection is free for the next command.
                                    reader.Close();
                                    reader.Dispose();
                                }
                            }
                        }
                    }
                }
                return rowid;
            }
            catch (SqlException exc)
            {
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                // 0 here is distinct from the -1 and -10 codes above.
                return 0;
            }
            finally
            {
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Executes the specified stored procedure
        /// </summary>
        /// <param name="procedure">The name of the stored procedure to execute</param>
        /// <param name="parameters">The stored procedure's parameters</param>
        /// <returns>The return value</returns>
        [Obsolete("Please Use the method with SQLParameters instead!")]
        public Object ExecuteStoredProcedure(string procedure, Hashtable parameters)
        {
            // Each Hashtable key is cast to a string parameter name. A non-string key throws
            // InvalidCastException, which this method does not catch.
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return null;
                    }

                    using (SqlCommand procedureCommand = new SqlCommand())
                    {
                        procedureCommand.CommandType = CommandType.StoredProcedure;
                        procedureCommand.CommandText = procedure;
                        if (parameters != null)
                        {
                            foreach (DictionaryEntry para in parameters)
                            {
                                // AddWithValue infers the SQL type from the CLR type of each
                                // value.
                                procedureCommand.Parameters.AddWithValue((string)para.Key, para.Value);
                            }
                        }
                        // After execution, this ReturnValue parameter receives the integer the
                        // procedure passes to RETURN.
                        SqlParameter returnValue = procedureCommand.CreateParameter();
                        returnValue.Direction = ParameterDirection.ReturnValue;

                        // Inserting at index Count appends the parameter, the same as Add.
                        procedureCommand.Parameters.Insert(procedureCommand.Parameters.Count, returnValue);
                        // The command was built without a connection, so it is attached here, just
                        // before execution.
                        procedureCommand.Connection = this.dbConnection;
                        procedureCommand.ExecuteNonQuery();
                        // Read after ExecuteNonQuery has completed, which is when return and
                        // output values are filled.
                        return returnValue.Value;
                    }
                }
            }
            catch (SqlException exc)
            {
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                Trace.WriteLine(exc.Message);
                return null;
            }
            finally
            {
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Takes ready-made parameters. Unlike the Hashtable overload, a SqlException here is only
        /// traced, and OnDatabaseError is not raised.
        /// </summary>
        public object ExecuteStoredProcedure(string procedure, params DbParameter[] parameters)
        {
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return null;
                    }

                    using (SqlCommand procedureCommand = new SqlCommand())
                    {
                        procedureCommand.CommandType = CommandType.StoredProcedure;
                        procedureCommand.CommandText = procedure;
                        if (parameters != null)
                        {
                            // A null array is skipped, so the procedure runs with only the
                            // return-value parameter.
                            procedureCommand.Parameters.AddRange(parameters);
                        }
                        SqlParameter returnValue = procedureCommand.CreateParameter();
                        returnValue.Direction = ParameterDirection.ReturnValue;

                        procedureCommand.Parameters.Add(returnValue);
                        procedureCommand.Connection = this.dbConnection;
                        procedureCommand.ExecuteNonQuery();
                        return returnValue.Value;
                    }
                }
            }
            catch (SqlException exc)
            {
                Trace.WriteLine(exc.Message);
                return null;
            }
            finally
            {
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Method for updating the database with changed/deleted/added rows, behaves basicaly same as
        /// DataAdapter.Update except that the commands are generated from the table name
        /// </summary>
        /// <param name="tableChanges">DataTable object containing the changes to the table</param>
        /// <returns>-1 on error else the number of updated rows</returns>
        public int UpdateDataTable(DataTable tableChanges)
        {
            // -1 covers a null or empty input table, a failed connect and a SqlException, since
            // only Update assigns result.
            int result = -1;
            if (tableChanges != null && tableChanges.Rows.Count > 0)
            {
                try
                {

                    DataTable tbl = new DataTable(tableChanges.TableName);
                    // The TableName of the changes table goes straight into the query, so it must
                    // name an existing table; an empty name gives invalid SQL.
                    string query = string.Format("SELECT * FROM {0}", tableChanges.TableName);
                    lock (dbLock)
                    {
                        if (!Connect())
                        {
                            return -1;
                        }

                        using (SqlDataAdapter dbAdapter = new SqlDataAdapter(query, dbConnection))
                        {
                            // Loads the current rows first, which gives the adapter the schema
                            // that the command builder needs.
                            dbAdapter.Fill(tbl);

                            // SqlCommandBuilder derives the commands from the SELECT and needs a
                            // primary key or unique column. Without one, GetUpdateCommand throws
                            // InvalidOperationException, which leaves this method because only
                            // SqlException is caught.
                            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(dbAdapter);
                            // Passing true names the parameters after their columns, for example
                            // @Name rather than @p1.
                            dbAdapter.UpdateCommand = cmdBuilder.GetUpdateCommand(true);


                            dbAdapter.InsertCommand = cmdBuilder.GetInsertCommand(true);


                            dbAdapter.DeleteCommand = cmdBuilder.GetDeleteCommand(true);

                            // Merge copies the caller's rows, with their row states, into tbl.
                            // Update then issues an INSERT, UPDATE or DELETE for each row by its
                            // RowState and returns how many rows it changed.
                            tbl.Merge(tableChanges);
                            result = dbAdapter.Update(tbl);
                        }
                    }
                }
                catch (SqlException exc)
                {
                    if (OnDatabaseError != null)
                        OnDatabaseError(this, exc);
                    Trace.WriteLine(exc.Message);
                }
                finally
                {
                    if (autoDisconnect)
                    {
                        Disconnect();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Method for executing the specified SQL Statement
        /// </summary>
        /// <param name="statement">SQL query to execute</param>
        /// <returns>Number of affected rows</returns>
        public int ExecuteStatement(string statement, params DbParameter[] sqlParams)
        {
            // Returns -1 when the connect fails, 0 after a SqlException, and otherwise the
            // ExecuteNonQuery count. ExecuteNonQuery itself returns -1 for statements other than
            // INSERT, UPDATE and DELETE, such as CREATE TABLE, so -1 alone doesn't mean failure.
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return -1;
                    }

                    // The command is created without a connection and attached on the next line;
                    // CommandType stays at its default, Text.
                    using (SqlCommand cmd = new SqlCommand(statement))
                    {
                        cmd.Connection = dbConnection;
                        cmd.Parameters.AddRange(sqlParams);
                        return cmd.ExecuteNonQuery();
                    }
                }                
            }
            catch (SqlException exc)
            {
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                Trace.WriteLine(exc);
                Trace.WriteLine(statement, "Statement:");
                return 0;
            }
            finally
            {
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Method for executing the SQL statements within a single transaction
        /// </summary>
        /// <param name="statements">SQL statements to execute</param>
        /// <returns>The number of affected rows</returns>
        public int ExecuteTransaction(params string[] statements)
        {
            // Declared outside the try so the finally block can dispose it on every path.
            SqlTransaction transaction = null;
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return -1;
                    }

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        try
                        {
                            // All statements run on one command bound to this transaction, because
                            // SqlClient requires commands on a connection with a pending local
                            // transaction to carry that transaction.
                            transaction = dbConnection.BeginTransaction();
                            int rowsAffected = 0;
                            cmd.Connection = dbConnection;
                            cmd.Transaction = transaction;
                            for (int i = 0; i < statements.Length; i++)
                            {
                                // Empty strings are skipped: {"UPDATE a SET x=1", "", "DELETE FROM
                                // b"} runs two statements.
                                if (statements[i].Length > 0)
                                {
                                    cmd.CommandText = statements[i];
                                    // Counts are summed: 3 rows updated plus 2 deleted returns 5.
                                    // A DDL statement reporting -1 lowers the sum by one.
                                    rowsAffected += cmd.ExecuteNonQuery();
                                }
                            }
                            // Reached only after every statement has succeeded; any SqlException
                            // jumps to the catch before the commit.
                            transaction.Commit();
                            return rowsAffected;
                        }
                        catch (SqlException exc)
                        {
                            if (OnDatabaseError != null)
                                OnDatabaseError(this, exc);
                            // If BeginTransaction itself failed, transaction is still null and
                            // this Rollback throws; that error is reported through the second
                            // handler.
                            try
                            {
                                transaction.Rollback();
                            }
                            catch (Exception exc1)
                            {
                                if (OnDatabaseError != null)
                                    OnDatabaseError(this, exc1);
                            }
                            // 0 means the work was rolled back; -1 is used only for a failed
                            // connect.
                            return 0;
                        }
                    }                    
                }                
            }
            catch (SqlException exc)
            {
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                return 0;
            }
            finally
            {
                // Disposing a transaction that was neither committed nor rolled back rolls it
                // back. This runs before the optional Disconnect.
                transaction?.Dispose();
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Method for executing the SQL statements within a single transaction
        /// </summary>
        /// <param name="statements">SQL statements to execute</param>
        /// <returns>The number of affected rows</returns>
        [Obsolete("Please use the other ExecuteTransaction method with support for sql parameter matrix parameter")]
        public int ExecuteTransaction(string[] statements, List<SqlParameter> sqlParams)
        {
            SqlTransaction transaction = null;
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return -1;
                    }

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        try
                        {
                            transaction = dbConnection.BeginTransaction();
                            int rowsAffected = 0;
                            cmd.Connection = dbConnection;
                            cmd.Transaction = transaction;

                            for (int i = 0; i < statements.Length; i++)
                            {
                                if (statements[i].Length > 0)
                                {
                                    cmd.CommandText = statements[i];
                                    // sqlParams[i] pairs one parameter with statements[i], so the
                                    // list needs at least as many entries as there are statements.
                                    if (sqlParams[i] != null)
                                    {
                                        cmd.Parameters.Add(sqlParams[i]);
                                    }
                                    rowsAffected += cmd.ExecuteNonQuery();
                                }
                            }
                            transaction.Commit();
                            return rowsAffected;
                        }
                        catch (SqlException exc)
                        {
                            if (OnDatabaseError != null)
                                OnDatabaseError(this, exc);
                            try
                            {
                                transaction.Rollback();
                            }
                            catch (Exception exc1)
                            {
                                if (OnDatabaseError != null)
                                    OnDatabaseError(this, exc1);
                            }
                            return 0;
                        }
                    }
                }                
            }
            catch (Exception exc)
            {
                // This catch takes any exception. A sqlParams list shorter than statements throws
                // ArgumentOutOfRangeException, which lands here, is reported and returns 0, while
                // the finally's Dispose rolls back uncommitted work.
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                return 0;
            }
            finally
            {
                transaction?.Dispose();
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Method for executing the SQL statements within a single transaction
        /// </summary>
        /// <param name="statements">SQL statements to execute</param>
        /// <returns>The number of affected rows</returns>
        public int ExecuteTransaction(string[] statements, List<List<SqlParameter>> sqlParams)
        {
            // Each statement gets its own list of parameters, matched by index, so sqlParams needs
            // at least as many entries as statements.
            SqlTransaction transaction = null;
            try
            {
                lock (dbLock)
                {
                    if (!Connect())
                    {
                        return -1;
                    }
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        try
                        {
                            transaction = dbConnection.BeginTransaction();
                            int rowsAffected = 0;
                            cmd.Connection = dbConnection;
                            cmd.Transaction = transaction;
                            for (int i = 0; i < statements.Length; i++)
                            {
                                if (statements[i].Length > 0)
                                {
                                    cmd.CommandText = statements[i];
                                    // Clearing before each statement means each one carries only
                                    // its own list. For example, statement 0 with @id and
                                    // statement 1 with @name each see exactly one parameter.
                                    cmd.Parameters.Clear();
                                    // A null inner list runs that statement without parameters.
                                    if (sqlParams[i] != null)
                                    {
                                        cmd.Parameters.AddRange(sqlParams[i].ToArray());
                                    }
                                    rowsAffected += cmd.ExecuteNonQuery();
                                }
                            }
                            transaction.Commit();
                            return rowsAffected;
                        }
                        catch (SqlException exc)
                        {
                            if (OnDatabaseError != null)
                                OnDatabaseError(this, exc);
                            try
                            {
                                transaction.Rollback();
                            }
                            catch (Exception exc1)
                            {
                                if (OnDatabaseError != null)
                                    OnDatabaseError(this, exc1);
                            }
                            return 0;
                        }
                    }
                }                
            }
            catch (Exception exc)
            {
                if (OnDatabaseError != null)
                    OnDatabaseError(this, exc);
                return 0;
            }
            finally
            {
                transaction?.Dispose();
                if (autoDisconnect)
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// Method for extracting the tablename from a query string
        /// </summary>
        /// <param name="sql">SQL statement from where to extract the table name</param>
        /// <returns>The table name</returns>
        private string ExtractTableName(string sql)
        {
            // Lowercasing makes the keyword checks case-insensitive and makes the returned name
            // lowercase. Leading whitespace is not trimmed, so " select ..." matches no branch and
            // gives "".
            sql = sql.ToLower();
            if (sql.StartsWith("insert into"))
            {
                int pos = sql.IndexOf("(", StringComparison.Ordinal);
                // The search starts at 11, the length of "insert into", so the keyword itself is
                // never matched.
                int valuesPos = sql.IndexOf(" values", 11, StringComparison.Ordinal);
                // Whichever comes first, "(" or " values", ends the name, so the branch works with
                // or without a column list.
                if (valuesPos > 0 && (pos < 0 || valuesPos < pos))
                {
                    pos = valuesPos;
                }
                if (pos > 0)
                {
                    // "insert into users (a,b) values (1,2)" has "(" at 18 and " values" at 23, so
                    // pos stays 18, and Substring(11, 7) = " users " gives "users". For "insert
                    // into users values (1)", " values" at 17 wins instead.
                    return sql.Substring(11, pos - 11).Trim(' ', ';');
                }
            }
            else if (sql.StartsWith("update"))
            {
                // The name lies between "update" (6 characters) and the first "set". In "update
                // users set x=1", "set" is at 13, and Substring(6, 7) = " users " gives "users".
                int pos = sql.IndexOf("set", StringComparison.Ordinal);
                if (pos > 0)
                {
                    return sql.Substring(6, pos - 6).Trim(' ', ';');
                }
            }
            else if (sql.StartsWith("select"))
            {
                // IndexOf gives -1 when "from" is absent, so pos becomes 3 and the pos > 4 test
                // fails. Otherwise pos points just past "from".
                int pos = sql.IndexOf("from", StringComparison.Ordinal) + 4;
                if (pos > 4)
                {
                    int pos2 = pos;
                    for (int i = pos; i < sql.Length; i++)
                    {
                        // Skips the spaces after "from" to reach the first character of the name.
                        if (sql[i] != ' ')
                        {
                            pos = i;
                            if (sql[i] != '[')
                            {
                                // An unbracketed name ends at the next space. In "select * from
                                // orders where id=1", "from" is at 9, the name starts at 14 and
                                // the next space is at 20, so the result is "orders".
                                pos2 = sql.IndexOf(" ", pos + 1, StringComparison.Ordinal);
                                if (pos2 > pos)
                                {
                                    return sql.Substring(pos, pos2 - pos).Trim();
                                }
                                if (pos2 == -1)
                                {
                                    // No space after the name means it runs to the end of the
                                    // text: "select * from orders;" gives "orders".
                                    return sql.Substring(pos).Trim(' ', ';');
                                }
                            }
                            else
                            {
                                // A bracketed name is returned without its brackets: "select *
                                // from [order details]" gives "order details".
                                pos2 = sql.IndexOf("]", pos, StringComparison.Ordinal);
                                if (pos2 > pos)
                                {
                                    return sql.Substring(pos + 1, pos2 - pos - 1).Trim(' ', ';');
                                }
                            }
                        }
                    }
                }
            }
            // Any other statement, such as DELETE or EXEC, or a "from" with nothing after it,
            // gives an empty string.
            return "";
        }

        public void Dispose()
        {
            // Only disconnects; a later call on this helper opens a new connection through
            // Connect.
            this.Disconnect();
        }
    }
}
