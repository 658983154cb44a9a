/*
 * Builds one shared ODBC connection on first use and caches it. Its connection string comes from
 * an XML configuration file in a data folder whose path is read from the registry. The connection
 * is reopened whenever it is found closed or broken. GetColumns reads through that property, so
 * each call opens the connection first. It then loads every row of the named table only to return
 * the column schema. Errors in either member are recorded in the VB project error state and
 * rethrown.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace ASBaseLibrary
{
    public class RulesDbAccess
    {
        /// <summary>
        /// Null until the Connection getter first completes; after that the same object is handed
        /// to every caller.
        /// </summary>
        public static System.Data.Odbc.OdbcConnection ThisConnection;
        /// <summary>The registry key whose DataPath value names the data folder.</summary>
        public const string EnvironmentKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Graitec\\AdvanceSteel\\8.1\\Environment";
        [System.Diagnostics.DebuggerNonUserCode()]
        public RulesDbAccess()
        {
        }

        public static System.Data.Odbc.OdbcConnection Connection
        {
            get
            {
                System.Data.Odbc.OdbcConnection ConnectionReturn = default;
                try
                {
                    if (ThisConnection is null)
                    {
                        var NewConnection = new System.Data.Odbc.OdbcConnection();
                        // CompareString treats a null as equal to the empty string, so a missing
                        // key or value also selects the default folder below.
                        string DataPath = Conversions.ToString(My.MyProject.Computer.Registry.GetValue(EnvironmentKey, "DataPath", null));
                        if (Operators.CompareString(DataPath, "", false) == 0)
                            DataPath = "C:\\Documents and Settings\\All Users\\Application Data\\Graitec\\AdvanceSteel\\8.1\\";
                        // The file name is appended directly, so DataPath must end with a
                        // backslash.
                        string AdvanceSteelRegistryDatabaseConfiguration_file = DataPath + "Configuration\\DatabaseConfiguration.xml";
                        var ds = new System.Data.DataSet();
                        var fs = new System.IO.FileStream(AdvanceSteelRegistryDatabaseConfiguration_file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        ds.ReadXml(fs);
                        {
                            int i = 0;
                            // Only the first table of the XML is scanned, and the first row with
                            // Platform "x64" and Name "AstorRules" supplies the connection string.
                            int loopTo = ds.Tables[0].Rows.Count - 1;
                            for (i = 0; i <= loopTo; i++)
                            {
                                if (Operators.CompareString(ds.Tables[0].Rows[i]["Platform"].ToString(), "x64", false) == 0)
                                {
                                    if (Operators.CompareString(ds.Tables[0].Rows[i]["Name"].ToString(), "AstorRules", false) == 0)
                                    {
                                        NewConnection.ConnectionString = ds.Tables[0].Rows[i]["Value"].ToString();
                                        break;
                                    }
                                }
                            }
                            // Still empty here means no row matched, so a fixed driver string is
                            // used instead.
                            if (Operators.CompareString(NewConnection.ConnectionString, "", false) == 0)
                                NewConnection.ConnectionString = "DRIVER={Advance ODBC Driver};UID=;PWD=;DBQ=C:\\Documents and Settings\\All Users\\Application Data\\Graitec\\AdvanceSteel\\8.1\\Steel\\Data\\AstorRules.mdb";
                        }

                        fs.Close();
                        // The cache is set only at this point, so if reading the file throws,
                        // ThisConnection stays null and the next call tries again.
                        ThisConnection = NewConnection;
                    }

                    // Only Broken or Closed triggers Open; a connection that is already open is
                    // returned unchanged.
                    if (ThisConnection.State == System.Data.ConnectionState.Broken | ThisConnection.State == System.Data.ConnectionState.Closed)
                        ThisConnection.Open();
                    ConnectionReturn = ThisConnection;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    throw ex;
                }

                return ConnectionReturn;
            }
        }

        internal static System.Data.DataColumnCollection GetColumns(string TableName)
        {
            System.Data.DataColumnCollection GetColumnsReturn = default(System.Data.DataColumnCollection);
            try
            {
                var DbConnection = Connection;
                // Quoting with the driver's identifier rules lets table names containing spaces or
                // reserved words work in the SELECT.
                string QuotedTableName = new System.Data.Odbc.OdbcCommandBuilder().QuoteIdentifier(TableName, DbConnection);
                var DbAdapter = new System.Data.Odbc.OdbcDataAdapter("SELECT * FROM " + QuotedTableName, DbConnection);
                var DataSet = new System.Data.DataSet();
                DbAdapter.Fill(DataSet);
                // If the query yields no table, the method returns null rather than throwing.
                if (DataSet.Tables.Count > 0)
                {
                    GetColumnsReturn = DataSet.Tables[0].Columns;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                throw ex;
            }

            return GetColumnsReturn;
        }
    }
}
