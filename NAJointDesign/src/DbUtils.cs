using System;
using System.Data;
using System.Data.Odbc;

namespace NAJointDesign
{
    /// <summary>
    /// The joint-design tables (materials, bolts, electrodes, defaults, presize and gauge tables), in
    /// the database whose connection string is the NAJointDesign row of
    /// Configuration/DatabaseConfiguration.xml under the data folder the host's installer registers.
    /// </summary>
    public static partial class DbUtils
    {
        private static OdbcConnection m_Connection;

        public static OdbcConnection Connection
        {
            get
            {
                if (m_Connection == null)
                {
                    string dataPath = Convert.ToString(Microsoft.Win32.Registry.GetValue(ASBaseLibrary.RulesDbAccess.EnvironmentKey, "DataPath", ""));
                    var configuration = new DataSet();
                    configuration.ReadXml(System.IO.Path.Combine(dataPath, "Configuration", "DatabaseConfiguration.xml"));
                    string connectionString = "";
                    foreach (DataRow row in configuration.Tables[0].Rows)
                        if (row["Platform"].ToString() == "x64" && row["Name"].ToString() == "NAJointDesign")
                            connectionString = row["Value"].ToString();
                    m_Connection = new OdbcConnection(connectionString);
                }
                if (m_Connection.State != ConnectionState.Open)
                    m_Connection.Open();
                return m_Connection;
            }
        }

        /// <summary>The first row of a query whose values are passed as parameters, or null.</summary>
        public static DataRow QueryRow(string sql, params object[] values)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (object value in values)
                    command.Parameters.AddWithValue("p" + command.Parameters.Count, value);
                var table = new DataTable();
                using (var adapter = new OdbcDataAdapter(command))
                    adapter.Fill(table);
                return table.Rows.Count > 0 ? table.Rows[0] : null;
            }
        }

        /// <summary>Bolt diameter, bolt rows and vertical set-out for the presize table's nominal depth.</summary>
        public static bool getGeneralPresizeValues(double dfNominalDepth, out double dfBoltDiameter, out int nBoltRows, out double dfVertSetOutDist)
        {
            DataRow row = QueryRow("SELECT BoltDiameter, BoltRows, VertSetOutDist FROM PresizeValues WHERE NominalDepth <= ? ORDER BY NominalDepth DESC LIMIT 1", dfNominalDepth);
            dfBoltDiameter = row == null ? 0 : Convert.ToDouble(row["BoltDiameter"]);
            nBoltRows = row == null ? 0 : Convert.ToInt32(row["BoltRows"]);
            dfVertSetOutDist = row == null ? 0 : Convert.ToDouble(row["VertSetOutDist"]);
            return row != null;
        }
    }
}
