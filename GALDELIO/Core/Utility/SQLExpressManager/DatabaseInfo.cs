using System;
using System.Data.SqlClient;
using System.IO;
using System.Globalization;

namespace GALDELIO.Core.Utility.SQLExpressManager
{
  /// <summary>
  /// Builds SQL Express connection strings for a single .mdf file. The database name is always
  /// derived from the file name.
  /// </summary>
  public class DatabaseInfo
  {

    /// <summary>
    /// Complete Path to the MDF database file
    /// </summary>
    private string m_Databasefile;
    public string DatabaseFile
    {
      get
      {
        return m_Databasefile;
      }

      set
      {
        m_Databasefile = value;
        // Adds ".mdf" unless it is already there, ignoring letter case. "data" becomes "data.mdf"
        // and "DATA.MDF" stays. Setting null throws at EndsWith.
        checkDatabaseName(ref m_Databasefile);
      }
    }


    public string DatabaseName
    {
      get
      {
        // "C:\db\data.mdf" gives "data". The catalog name and the file therefore always match.
        return Path.GetFileNameWithoutExtension(DatabaseFile);
      }
    }

    /// <summary>
    /// Check if the given filename is the correct database name for a MDF database
    /// </summary>
    /// <param name="theDatabasefile">full path to the database</param>
    private void checkDatabaseName(ref string theDatabasefile)
    {
      if (!(theDatabasefile.EndsWith(".mdf", true, CultureInfo.InvariantCulture)))
        theDatabasefile += ".mdf";
    }


    /// <summary>
    /// Build and return a connection string to this database
    /// 
    /// Example Code, to connect to the database: 
    ///  
    /// SqlConnection
    ///  mySQLConnection = new SqlConnection(GetConnectionString());
    ///  mySQLConnection.Open();
    /// 
    /// </summary>
    public string GetConnectionString()
    {
      SqlConnectionStringBuilder mySqlConnectionString;

      mySqlConnectionString = new SqlConnectionStringBuilder();
      mySqlConnectionString.DataSource = @"~\SQLExpress";
      mySqlConnectionString.AttachDBFilename = DatabaseFile;

      // The catalog name used for the attached file is the file's base name, the same name used in
      // the create example.
      mySqlConnectionString.InitialCatalog = DatabaseName;

      // Windows authentication, so no user name or password goes into the string.
      mySqlConnectionString.IntegratedSecurity = true;

      return mySqlConnectionString.ConnectionString; ;
    }

    /// <summary>
    /// Build and return a connection string to the server 
    /// 
    /// This connection string is necessary to create an database with SQLCommand and to delete a database etc...
    /// 
    /// Example Code for Creating the Database:
    ///          
    ///          mySQLConnection.ConnectionString = theDatabase.GetConnectionStringForCreatingDB();
    ///          mySQLConnection.Open();
    ///
    ///          String str = "CREATE DATABASE " + theDatabase.DatabaseName + " COLLATE Latin1_General_CI_AI ON (FILENAME = N'" + theDatabase.DatabaseFile + "')";
    ///
    ///          sqlCommand.CommandText = str;
    ///          sqlCommand.Connection = mySQLConnection;
    ///          sqlCommand.ExecuteNonQuery();
    ///          sqlCommand.Dispose();
    ///
    ///          mySQLConnection.Close();
    ///
    /// </summary>
    public string GetConnectionStringForCreatingDB()
    {
      SqlConnectionStringBuilder mySqlConnectionString;

      mySqlConnectionString = new SqlConnectionStringBuilder();
      // With no file or catalog set, the connection opens without a target database. That is
      // needed to create or drop a database before its file exists.
      mySqlConnectionString.DataSource = @"~\SQLExpress";

      mySqlConnectionString.IntegratedSecurity = true;

      return mySqlConnectionString.ConnectionString; ;

    }


  }
}
