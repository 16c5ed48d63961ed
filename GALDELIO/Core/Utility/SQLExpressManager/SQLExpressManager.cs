/*
 * Wraps a SQL Server Express database file for a Windows Forms program. Callers can attach or
 * create the file, write and read values of a single column, fetch or clear whole tables, and drop
 * the database. AttachDatabase must run first, because it is the only place that sets the file
 * path in the shared DatabaseInfo, and every other method builds its connection string from that
 * path. Each method opens its own connection and disposes it before returning, so no connection
 * outlives a call, and one StoreItem call can open up to five. Most failures come back as a
 * DataBaseResult code or false and also show a modal error MessageBox, so calls need a thread that
 * can show UI.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace GALDELIO.Core.Utility.SQLExpressManager
{
    /// <summary>
    /// Manages access to a SQL Server Express database file.
    /// </summary>
    public class SQLExpressManager
    {
        #region enumerations ------------------------------------------

        /// <summary>
        /// Result codes of the database functions.
        /// </summary>
        public enum DataBaseResult
        {
            /// <summary>
            /// The codes carry explicit numbers, so callers can compare or log the integer;
            /// NO_ERROR is 0, which is also the default value of an unset DataBaseResult.
            /// </summary>
            NO_ERROR = 0,
            COMMAND_FILE_NOT_FOUND = 1510,
            DATABASE_TABLE_NOT_FOUND = 2070,
            /// <summary>
            /// AttachDatabase also returns this when the file could not be opened and then could
            /// not be created either, so it does not mean the file is untouched.
            /// </summary>
            DATABASE_INTEGRITYCHECK_FAILED = 2130,
            DATABASE_CREATED = 2140,
            FUNCTION_CALL_FAILED = 4120,
        }

        /// <summary>
        /// Mode for modifying a row.
        /// </summary>
        public enum RowModifyFlag
        { 
            /// <summary>
            /// Add makes StoreItem append a new row and write into it; Edit makes it overwrite the
            /// field in the last row the SELECT returned, adding a row only when the table is
            /// empty.
            /// </summary>
            Add,
            Edit
        }

        #endregion -----------------------------------------------------

        #region member variables --------------------------------------

        /// <summary>
        /// Holds the database file path and supplies both connection strings. Its DatabaseFile is
        /// assigned only by AttachDatabase, so every later call works against the most recently
        /// attached file.
        /// </summary>
        private DatabaseInfo m_DatabaseInfo;

        #endregion -----------------------------------------------------

        #region construction / destruction ----------------------------

        /// <summary>
        /// constructor
        /// </summary>
        public SQLExpressManager()
        {
            // Created here so the field is never null; before AttachDatabase runs, connections use
            // whatever path DatabaseInfo holds by default.
            this.m_DatabaseInfo = new DatabaseInfo();
        }

        #endregion -----------------------------------------------------

        #region public member functions --------------------------------

        /// <summary>
        /// This function attaches a database.
        /// </summary>
        /// <param name="theDatabasefile">The file containing the database.</param>
        /// <returns>
        /// DataBaseResult
        /// </returns>
        public DataBaseResult AttachDatabase(string theDatabasefile)
        {
            DataBaseResult result;
            bool functionok;

            // Stays NO_ERROR when the existing file opens on the first try; the create branch is
            // then skipped entirely.
            result = DataBaseResult.NO_ERROR;
            functionok = false;

            // The path must be stored before the integrity check, because checkDatabaseIntegrity
            // builds its connection string from it.
            this.m_DatabaseInfo.DatabaseFile = theDatabasefile;

            // do an integrity check ...
            if (checkDatabaseIntegrity() == false)
            {
                // Set before creation is attempted, so it becomes DATABASE_CREATED only when both
                // steps succeed. For example, if the file is missing, the folder can be made and
                // the create command runs, the result is DATABASE_CREATED; if the folder step
                // throws, the result stays DATABASE_INTEGRITYCHECK_FAILED.
                result = DataBaseResult.DATABASE_INTEGRITYCHECK_FAILED;

                // Runs before createDatabase, which puts the full file path into its command; if
                // this returns false, creation is not attempted.
                functionok = createDirectory();

                if (functionok == true)
                {
                    functionok = createDatabase();

                    if (functionok == true)
                    {
                        result = DataBaseResult.DATABASE_CREATED;
                    }
                }
            }

            // There is no catch here. Exceptions other than the two types that
            // checkDatabaseIntegrity catches pass straight out to the caller.
            return result;
        }


        /// <summary>
        /// This function is going to delete the complete database.
        /// </summary>
        /// <returns>
        /// DataBaseResult
        /// </returns>
        public DataBaseResult DeleteDatabase()
        {
            DataBaseResult result;
            string sqlCmdString;

            result = DataBaseResult.NO_ERROR;

            sqlCmdString = string.Empty;

            try
            {
                // Returns early without opening a connection or showing a message box; the check
                // is made against the file system as seen by this process.
                if (System.IO.File.Exists(this.m_DatabaseInfo.DatabaseFile) == false) return DataBaseResult.COMMAND_FILE_NOT_FOUND;

                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();
                    // The database name is the file name without its extension, for example
                    // Store.mdf gives Store. createDatabase derives it the same way, so both
                    // methods refer to the same name.
                    string databaseName = System.IO.Path.GetFileNameWithoutExtension(this.m_DatabaseInfo.DatabaseFile);

                    // The command is the fixed prefix with the name appended directly.
                    sqlCmdString = Strings.DeleteDatabaseCommand + databaseName;

                    SqlCommand sqlCmd = new SqlCommand(sqlCmdString, l_Connection);
                    sqlCmd.ExecuteNonQuery();

                    result = DataBaseResult.NO_ERROR;
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the other handlers, this one shows ex.ToString(), which holds the type,
                // message and stack trace, instead of a formatted resource text.
                System.Windows.Forms.MessageBox.Show(ex.ToString(), Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = DataBaseResult.FUNCTION_CALL_FAILED;
            }

            return result;
        }


        /// <summary>
        /// This function retrieves the database version.
        /// </summary>
        /// <param name="theVersion">version</param>
        /// <returns>
        /// DataBaseResult
        /// </returns>
        public DataBaseResult GetServerVersion(out string theVersion)
        {
            DataBaseResult result;

            result = DataBaseResult.NO_ERROR;

            // An out parameter must be assigned on every path; it stays empty when the connection
            // or the read fails.
            theVersion = string.Empty;

            try
            {
                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();
                    // ServerVersion is read while the connection is open; reading it from a closed
                    // SqlConnection throws InvalidOperationException.
                    theVersion = l_Connection.ServerVersion;
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                // The format text receives Source, StackTrace and Message as arguments 0, 1 and 2,
                // the same order used by every formatted error text in this class.
                string errString = string.Format(Strings.DataBaseErrorOccurred_ButVersionCouldNotBeRetrieved, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = DataBaseResult.FUNCTION_CALL_FAILED;
            }

            return result;
        }

        /// <summary>
        /// This function removes all data stored in the given table.
        /// </summary>
        /// <param name="theTable">table to clear</param>
        /// <returns>
        /// DataBaseResult
        /// </returns>
        public DataBaseResult ClearTable(string theTable)
        {
            DataBaseResult result;
            SqlCommand sqlCmd;
            string sqlCmdString;

            result = DataBaseResult.NO_ERROR;

            sqlCmdString = string.Empty;

            try
            {
                // isTableExisting opens a separate connection and returns false both for a missing
                // table and for a failed check, after showing its own box. Either case gives
                // DATABASE_TABLE_NOT_FOUND here.
                if (isTableExisting(theTable) == false) result = DataBaseResult.DATABASE_TABLE_NOT_FOUND;
                else
                {
                    SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                    try
                    {
                        l_Connection.Open();
                        // The command prefix is looked up by key through Strings.GetString, while
                        // the other commands use Strings properties; the table name is appended
                        // directly.
                        sqlCmdString = Strings.GetString("DeleteFrom") + theTable;    // delete all 

                        sqlCmd = new SqlCommand(sqlCmdString, l_Connection);

                        sqlCmd.ExecuteNonQuery();
                        result = DataBaseResult.NO_ERROR;
                    }
                    finally
                    {
                        if (l_Connection != null)
                            l_Connection.Dispose();
                    }
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.DataBaseErrorOccurredWhileTableContentCouldNotBeDeleted, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = SQLExpressManager.DataBaseResult.FUNCTION_CALL_FAILED;
            }

            return result;
        }

        /// <summary>
        /// This function adds an item to the given table/field.
        /// </summary>
        /// <param name="theTable">table to be modified</param>
        /// <param name="theField">field name to store the item</param>
        /// <param name="theItem">value</param>
        /// <returns>
        /// SQLExpressManager.DataBaseResult
        /// </returns>
        public DataBaseResult StoreItem(string theTable, string theField, object theItem)
        {
            DataBaseResult result = DataBaseResult.NO_ERROR;
            // Always uses Add, so every call through this overload appends a new row that holds
            // only this one field.
            result = StoreItem(theTable, theField, theItem, SQLExpressManager.RowModifyFlag.Add);
            return result;
        }

        /// <summary>
        /// This function stores an item in the given table/field
        /// with modifing flag for adding and editing an item.
        /// </summary>
        /// <param name="theTable">table to be modified</param>
        /// <param name="theField">field name to store the item</param>
        /// <param name="theValue">value</param>
        /// <param name="theFlag">flag for row modify mode</param>
        /// <returns>
        /// SQLExpressManager.DataBaseResult
        /// </returns>
        public DataBaseResult StoreItem(string theTable, string theField, object theValue, SQLExpressManager.RowModifyFlag theFlag)
        {
            DataBaseResult result;
            SqlCommand sqlCmd;
            SqlDataAdapter sqlAdapter;
            System.Data.DataSet dataSet;
            string sqlCmdString;
            int rowcounter;

            result = DataBaseResult.NO_ERROR;

            sqlCmdString = string.Empty;

            try
            {
                // Makes sure the table and column exist, creating them if needed. For example,
                // StoreItem("Settings", "Count", 5) on a fresh database creates Settings and then
                // adds Count with the integer type. A false result means FUNCTION_CALL_FAILED with
                // no box from this method, though the helpers may already have shown one.
                if (checkTableFieldValue(theTable, theField, theValue) == true)
                {
                    SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                    try
                    {
                        l_Connection.Open();
                        // Selects every row, so the DataSet mirrors the whole table and its last
                        // row can be reached.
                        sqlCmdString = Strings.SelectFrom + theTable;

                        sqlCmd = new SqlCommand(sqlCmdString, l_Connection);
                        sqlAdapter = new SqlDataAdapter(sqlCmd);

                        // The builder registers itself with the adapter and produces the INSERT
                        // and UPDATE commands when Update runs, so no variable is needed.
                        // Generating UPDATE needs a key column in the selected data.
                        new SqlCommandBuilder(sqlAdapter);

                        dataSet = new System.Data.DataSet();
                        // The DataTable is named theTable so that the later Tables[theTable]
                        // lookups find it.
                        sqlAdapter.Fill(dataSet, theTable);

                        if (RowModifyFlag.Add == theFlag)
                        {
                            // The appended row starts with every column null except defaults the
                            // schema supplies; only theField is set below.
                            dataSet.Tables[theTable].Rows.Add();
                        }

                        // Index of the last row. With 3 rows, Add makes 4 rows and the index is 3,
                        // the new row; Edit keeps 3 rows and the index is 2, the existing last
                        // row.
                        rowcounter = dataSet.Tables[theTable].Rows.Count - 1;

                        // Only reachable in Edit mode on an empty table: Count is 0, so the index
                        // is -1, a row is added and the value goes to index 0.
                        if (rowcounter == -1)
                        {
                            dataSet.Tables[theTable].Rows.Add();
                            rowcounter = 0;
                        }

                        // The column exists because checkTableFieldValue succeeded. A value that
                        // does not fit the column type throws here and ends in the catch below.
                        dataSet.Tables[theTable].Rows[rowcounter][theField] = theValue;

                        // Nothing reaches the database before this call. Added rows are sent as
                        // INSERT and changed rows as UPDATE through the builder's commands.
                        sqlAdapter.Update(dataSet, theTable);

                        result = DataBaseResult.NO_ERROR;
                    }
                    finally
                    {
                        if (l_Connection != null)
                            l_Connection.Dispose();
                    }
                }
                else
                {
                    result = DataBaseResult.FUNCTION_CALL_FAILED;
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.ExceptionWhileTryingTostoreItemTo, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = DataBaseResult.FUNCTION_CALL_FAILED;
            }

            return result;
        }


        /// <summary>
        /// This function reads all items stored in the given field/table.
        /// </summary>
        /// <param name="theTable">table to look in</param>
        /// <param name="theField">field name to look for items</param>
        /// <param name="theItemList">list to be filled</param>
        /// <returns>
        /// SQLExpressManager.DataBaseResult
        /// </returns>
        public DataBaseResult RestoreItem(string theTable, string theField, out List<object> theItemList)
        {
            DataBaseResult result;
            object tmpObj;
            SqlCommand sqlCmd;
            SqlDataReader dataReader;
            string sqlCmdString;

            // Created before the try, so the caller always gets a non-null list. If a read fails
            // partway, the list keeps the items read so far, and the method still returns
            // FUNCTION_CALL_FAILED.
            theItemList = new List<object>();

            result = DataBaseResult.NO_ERROR;

            sqlCmdString = string.Empty;
            
            try
            {
                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();

                    // No table check is made; a missing table raises a SqlException, which is
                    // caught below.
                    sqlCmdString = Strings.SelectFrom + theTable;   // read all

                    sqlCmd = new SqlCommand(sqlCmdString, l_Connection);
                    // CloseConnection ties the connection to the reader; the finally block
                    // disposes the connection in any case.
                    dataReader = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);

                    while (dataReader.Read() == true)
                    {
                        // The reader's name indexer throws IndexOutOfRangeException when the
                        // column is absent, which gives FUNCTION_CALL_FAILED.
                        tmpObj = dataReader[theField];

                        // DBNull.Value is a singleton, so a reference comparison detects NULL
                        // cells. NULLs are skipped, so 5 rows with 2 NULLs give 3 items, and list
                        // positions do not match row positions.
                        if ((object)DBNull.Value != tmpObj)
                        {
                            theItemList.Add(tmpObj);
                        }
                    }
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.DataBaseErrorOccurredCheckYourDatabase, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = DataBaseResult.FUNCTION_CALL_FAILED;
            }

            return result;
        }


        /// <summary>
        /// This function look for an item in the given field/table.
        /// </summary>
        /// <param name="theTable">table to look in</param>
        /// <param name="theField">field name to look for items</param>
        /// <param name="theItem">item to be found</param>
        /// <param name="theIsExisting">is its here?</param>
        /// <returns>
        /// SQLExpressManager.DataBaseResult
        /// </returns>
        public DataBaseResult GetItemExisting(string theTable, string theField, object theItem, out bool theIsExisting)
        {
            DataBaseResult result;
            List<object> theItemList;

            theIsExisting = false;

            result = DataBaseResult.NO_ERROR;

            // Reuses RestoreItem, so the whole column is read on every call, and read errors show
            // RestoreItem's message box.
            result = RestoreItem(theTable, theField, out theItemList);

            if (DataBaseResult.NO_ERROR == result)
            {
                // Contains compares boxed values with Equals, so the types must match as well as
                // the values. An INT column read back as Int32 5 matches an item of 5 but not 5L
                // or 5.0.
                theIsExisting = theItemList.Contains(theItem);
            }

            return result;
        }

        /// <summary>
        /// This function returns the requested data table. (full content)
        /// </summary>
        /// <param name="theTable">table to get content from</param>
        /// <param name="theDataTable">content</param>
        /// <returns>
        /// SQLExpressManager.DataBaseResult
        /// </returns>
        public DataBaseResult GetDataTable(string theTable, out DataTable theDataTable)
        {
            DataBaseResult result;
            SqlCommand sqlCmd;
            SqlDataAdapter dataAdapter;
            string sqlCmdString;

            result = DataBaseResult.NO_ERROR;
            sqlCmdString = string.Empty;
            // Created up front, so it comes back empty when the table is not found or an error
            // occurs.
            theDataTable = new System.Data.DataTable();

            try
            {
                // A failed existence check also reports DATABASE_TABLE_NOT_FOUND, as in
                // ClearTable.
                if (isTableExisting(theTable) == false) result = SQLExpressManager.DataBaseResult.DATABASE_TABLE_NOT_FOUND;
                else
                {
                    SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                    try
                    {
                        l_Connection.Open();

                        sqlCmdString = Strings.SelectFrom + theTable;   // read all

                        sqlCmd = new SqlCommand(sqlCmdString, l_Connection);

                        dataAdapter = new SqlDataAdapter(sqlCmd);
                        // Fill creates the columns from the result schema, so the returned table
                        // needs no predefined structure.
                        dataAdapter.Fill(theDataTable);

                        result = DataBaseResult.NO_ERROR;
                    }
                    finally
                    {
                        if (l_Connection != null)
                            l_Connection.Dispose();
                    }
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.DataBaseErrorOccurredWhileTableContentCouldNotBeAccessed, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = DataBaseResult.FUNCTION_CALL_FAILED;
            }

            return result;
        }

        #endregion -----------------------------------------------------

        #region private member functions -------------------------------

        /// <summary>
        /// This function checks whether the database can be opened.
        /// </summary>
        /// <returns>
        /// true/false
        /// </returns>
        private bool checkDatabaseIntegrity()
        {
            // Stays false unless Open succeeds and the state reads Open.
            bool result = false;

            try
            {
                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();
                    if (l_Connection.State == ConnectionState.Open) result = true;
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.InvalidOperationException ex)
            {
                // These two exception types leave the result false without any message box. Other
                // exception types are not caught here and pass through AttachDatabase to its
                // caller.
                string errString = string.Format(Strings.DataBaseErrorOccurredWhileCheckingDatabase, ex.Source, ex.StackTrace, ex.Message);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                string errString = string.Format(Strings.DataBaseErrorOccurredWhileCheckingDatabase, ex.Source, ex.StackTrace, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// This function creates the used directory for the database.
        /// </summary>
        /// <returns>
        /// true/false
        /// </returns>
        private bool createDirectory()
        {
            bool result = true;

            try
            {
                // Takes the folder part of the file path. CreateDirectory also makes missing
                // parent folders and does nothing for an existing folder. A bare file name gives
                // an empty folder string, which throws and ends here as false.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(this.m_DatabaseInfo.DatabaseFile));
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.DataBaseErrorOccurredWhileDatabaseDirectoryCouldNotBeCreated, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                result = false;
            }

            return result;
        }


        /// <summary>
        /// This function creates the used database.
        /// </summary>
        /// <returns>
        /// true/false
        /// </returns>
        private bool createDatabase()
        {
            bool result;

            result = false;
            string sqlCmdString;
            sqlCmdString = string.Empty;

            try
            {
                // This is the only method that uses the creation connection string; every other
                // method uses GetConnectionString.
                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionStringForCreatingDB());
                try
                {
                    l_Connection.Open();

                    // Same name derivation as DeleteDatabase, so a database created here is the
                    // one DeleteDatabase later drops.
                    string databaseName = System.IO.Path.GetFileNameWithoutExtension(this.m_DatabaseInfo.DatabaseFile);

                    // The command is built from six fixed resource fragments. The database name is
                    // appended after the first and third fragments, and the full file path after
                    // the fifth, so with Store.mdf the name Store appears twice.
                    sqlCmdString = Strings.CreateDataBasePath + databaseName;

                    sqlCmdString = sqlCmdString + Strings.CreateDatabasePart2;

                    sqlCmdString = sqlCmdString + Strings.forAttachRebuildLog + databaseName;

                    sqlCmdString = sqlCmdString + Strings.CreateDatabasePart4;

                    sqlCmdString = sqlCmdString + Strings.onDirAgain + this.m_DatabaseInfo.DatabaseFile;

                    sqlCmdString = sqlCmdString + Strings.withRebuildLog;

                    SqlCommand sqlCmd = new SqlCommand(sqlCmdString, l_Connection);
                    sqlCmd.ExecuteNonQuery();
                    // Blocks the calling thread for 10000 ms, 10 seconds, after the command
                    // completes; AttachDatabase only returns after this pause.
                    System.Threading.Thread.Sleep(10000);

                    // True only if the command ran without an exception; the catch leaves it false
                    // after showing the error.
                    result = true;
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.DataBaseErrorOccurredWhileDatabaseCouldNotBeCreated, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// This function adds a table to the open database.
        /// </summary>
        /// <param name="theTable">table</param>
        /// <param name="thePrimaryKeyname">primary key</param>
        /// <returns>
        /// true/false
        /// </returns>
        private bool createTable(string theTable, string thePrimaryKeyname)
        {
            bool result;

            result = false;
            SqlCommand sqlCmd;

            string sqlCmdString;
            sqlCmdString = string.Empty;

            try
            {
                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();

                    // The table name goes into the CreateTable format as argument 0 and the key
                    // column name as argument 1.
                    sqlCmdString = string.Format(Strings.CreateTable, theTable, thePrimaryKeyname);     // add table with primary key 

                    sqlCmd = new SqlCommand(sqlCmdString, l_Connection);

                    sqlCmd.ExecuteNonQuery();

                    result = true;
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.ErrorOccurredWhileDatabaseTableCouldNotBeCreated, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return result;
        }


        /// <summary>
        /// This function adds an field to a database table.
        /// </summary>
        /// <param name="theTable">table</param>
        /// <param name="theField">name</param>
        /// <param name="theItem">type of item</param>
        /// <returns>
        /// true/false
        /// </returns>
        private bool addFieldToTable(string theTable, string theField, object theItem)
        {
            bool result;
            string type;

            result = false;

            string sqlCmdString;
            sqlCmdString = string.Empty;

            type = string.Empty;

            try
            {
                // The column type comes from the runtime type of the value. Only Int32, Double and
                // String map to a type; long, bool, decimal, DateTime or null leave it empty.
                if (theItem is System.Int32)
                {
                    type = Strings.IntType;
                }

                if (theItem is System.Double)
                {
                    type = Strings.DoubleType;
                }

                if (theItem is System.String)
                {
                    type = Strings.VarcharType;
                }

                // An unsupported or null value returns false without contacting the database or
                // showing a box, so StoreItem then returns FUNCTION_CALL_FAILED silently.
                if (type == string.Empty) return false;

                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();

                    // Argument 0 is the table, 1 the new field name and 2 the type text chosen
                    // above.
                    sqlCmdString = string.Format(Strings.AlterTableSet, theTable, theField, type);     // add field

                    SqlCommand sqlCmd = new SqlCommand(sqlCmdString, l_Connection);

                    sqlCmd.ExecuteNonQuery();

                    result = true;
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.DataBaseCannotBeCreated, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// This function makes sure that the table and its field exist and creates them if needed.
        /// </summary>
        /// <param name="theTable">table</param>
        /// <param name="theField">field name</param>
        /// <param name="theValue">value giving the field type</param>
        /// <returns>
        /// true/false
        /// </returns>
        private bool checkTableFieldValue(string theTable, string theField, object theValue)
        {
            bool result;

            // Starts true, so an existing table goes straight to the field check.
            result = true;

            if (isTableExisting(theTable) == false)
            {
                // New tables get the key column named by Strings.PrimaryKeyName.
                result = createTable(theTable, Strings.PrimaryKeyName);
            }

            // The field step runs only when the table already existed or was just created.
            if (result == true)
            {
                if (isFieldExisting(theTable, theField) == false)
                {
                    // The value decides the type only for a new column. For an existing column,
                    // the value's type is not checked here, and a mismatch surfaces only when
                    // StoreItem writes.
                    result = addFieldToTable(theTable, theField, theValue);
                }
            }

            return result;
        }

        /// <summary>
        /// This functions looks for the given table.
        /// </summary>
        /// <param name="theTable">table</param>
        /// <returns>
        /// true/false
        /// </returns>
        private bool isTableExisting(string theTable)
        {
            bool result;
            SqlCommand sqlCmd;
            SqlDataReader dataReader;
            string sqlCmdString;

            result = false;

            sqlCmdString = string.Empty;

            try
            {
                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();

                    // Single quotes in the name are doubled before it is placed into the query
                    // text, so the name stays inside its string literal.
                    sqlCmdString = string.Format(Strings.SelectNameFromSysObjects, escapeSqlLiteral(theTable));    // check if table exists ...

                    sqlCmd = new SqlCommand(sqlCmdString, l_Connection);
                    dataReader = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);

                    // HasRows is true when the lookup returned at least one row, which means the
                    // name was found.
                    if (dataReader.HasRows == true)
                    {
                        result = true;
                    }
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                // After the box, false is returned, so callers cannot tell a failed check from a
                // missing table and checkTableFieldValue will try to create it.
                string errString = string.Format(Strings.DataBaseErrorOccurredWhileCheckingDatabaseTablen, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// This functions is for looking for an field in the database table.
        /// </summary>
        /// <param name="theTable">table to be look in</param>
        /// <param name="theField">table field to be look for</param>
        /// <returns>
        /// true/false
        /// </returns>
        private bool isFieldExisting(string theTable, string theField)
        {
            bool result;
            SqlCommand sqlCmd;
            SqlDataReader dataReader;
            string sqlCmdString;

            result = false;

            sqlCmdString = string.Empty;

            try
            {
                SqlConnection l_Connection = new SqlConnection(this.m_DatabaseInfo.GetConnectionString());
                try
                {
                    l_Connection.Open();

                    // The field name is argument 0 and the table name argument 1; both are escaped
                    // the same way as in isTableExisting.
                    sqlCmdString = string.Format(Strings.SelectNameFromSysColumns, escapeSqlLiteral(theField), escapeSqlLiteral(theTable));       // ... for table

                    sqlCmd = new SqlCommand(sqlCmdString, l_Connection);
                    dataReader = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);

                    if (dataReader.HasRows == true)
                    {
                        result = true;
                    }
                }
                finally
                {
                    if (l_Connection != null)
                        l_Connection.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                string errString = string.Format(Strings.DataBaseErrorOccurredWhithDatabaseTableFieldener, ex.Source, ex.StackTrace, ex.Message);
                System.Windows.Forms.MessageBox.Show(errString, Strings.DataBaseError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// This function doubles single quotes so that a value can be used inside a SQL string literal.
        /// </summary>
        /// <param name="theValue">value</param>
        /// <returns>
        /// escaped value
        /// </returns>
        private static string escapeSqlLiteral(string theValue)
        {
            // A null value becomes an empty string, and each single quote is doubled, for example
            // it's becomes it''s.
            return (theValue ?? string.Empty).Replace("'", "''");
        }

        #endregion -----------------------------------------------------
    }
}
