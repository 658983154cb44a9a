using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace AstBomReport
{
    public class BomDbKeyNamePair
    {
        public int id;
        public string Name;
    }

    public class BomDbRunnameValuePair
    {
        public string strRunname;
        public string strValue;
    }

    /// <summary>A model extract of the project: its key, name, file (under the model's Extracts folder) and date.</summary>
    public class BomDbModelExtractData
    {
        public int Key;
        public string sRunName;
        public string sFilenameOrURL;
        public string Date;
    }

    /// <summary>
    /// The report databases, over the host's ODBC connections (DSCROOTSCOMLib.RootsDBConnector):
    /// AstorBom holds the Advance templates, prompts, defaults, steel object names, tokens and
    /// mappings; AstorBomUser the user's templates; AstorProject the project's templates, model
    /// extracts and reports.
    /// </summary>
    public static partial class BomDbAccess
    {
        public static OdbcConnection m_project;
        public static string[] SteelObjectNames = new string[0];
        public static string DefaultSumPlate = "%IName";
        static OdbcConnection m_advance;
        static OdbcConnection m_user;
        static string[] m_tokenNames;

        /// <summary>Takes the Advance and user connections, and the project's when a model path is given.</summary>
        public static void Init(string modelPath)
        {
            Dictionary<string, OdbcConnection> connections = DSCROOTSCOMLib.RootsDBConnectorClass.Connections;
            m_advance = connections["AstorBom"];
            m_user = connections["AstorBomUser"];
            m_project = string.IsNullOrEmpty(modelPath) ? null : connections["AstorProject"];

            DataTable names = Query(m_advance, "SELECT Id, Name FROM SteelObjectNames ORDER BY Id");
            SteelObjectNames = new string[(int)eSteelObjects.kLast];
            foreach (DataRow row in names.Rows)
                SteelObjectNames[Convert.ToInt32(row["Id"])] = row["Name"].ToString();
            m_tokenNames = null;
        }

        static OdbcConnection Connection(eReportLocation location)
        {
            switch (location)
            {
                case eReportLocation.kUser: return m_user;
                case eReportLocation.kProject: return m_project;
                default: return m_advance;
            }
        }

        static OdbcCommand Command(OdbcConnection connection, string sql, object[] values)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            OdbcCommand command = new OdbcCommand(sql, connection);
            foreach (object value in values)
                command.Parameters.AddWithValue("@p" + command.Parameters.Count, value ?? DBNull.Value);
            return command;
        }

        static DataTable Query(OdbcConnection connection, string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (OdbcCommand command = Command(connection, sql, values))
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(command))
                adapter.Fill(table);
            return table;
        }

        static int Execute(OdbcConnection connection, string sql, params object[] values)
        {
            using (OdbcCommand command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        static int ToInt(object value)
        {
            return Convert.IsDBNull(value) ? -1 : Convert.ToInt32(value);
        }

        static BomDbKeyNamePair[] Pairs(DataTable table)
        {
            BomDbKeyNamePair[] pairs = new BomDbKeyNamePair[table.Rows.Count];
            for (int i = 0; i < pairs.Length; i++)
                pairs[i] = new BomDbKeyNamePair { id = ToInt(table.Rows[i][0]), Name = table.Rows[i][1].ToString() };
            return pairs;
        }

        /// <summary>The prompt text in the installation language, or defaultText when the database has none.</summary>
        public static string getPrompt(long id, string defaultText)
        {
            DataTable table = Query(m_advance, "SELECT Text FROM Prompts WHERE Id = ?", id);
            return table.Rows.Count > 0 ? table.Rows[0][0].ToString() : defaultText;
        }

        /// <summary>The default's value, or null when there is none.</summary>
        public static string ReadDefaultStr(string name)
        {
            DataTable table = Query(m_advance, "SELECT Value FROM Defaults WHERE Name = ?", name);
            return table.Rows.Count > 0 ? table.Rows[0][0].ToString() : null;
        }

        /// <summary>The default's value as a number, 0 when there is none.</summary>
        public static int ReadDefaultINT(string name)
        {
            int value;
            int.TryParse(ReadDefaultStr(name), out value);
            return value;
        }

        /// <summary>Gives every item token (the Tokens' data fields) not yet in the set an empty value.</summary>
        public static void FillEmptyTokens(ref BomLogicAttributeSet attrSet)
        {
            if (m_tokenNames == null)
            {
                DataTable table = Query(m_advance, "SELECT DataField FROM Tokens WHERE Header = 0 AND DataField IS NOT NULL");
                m_tokenNames = new string[table.Rows.Count];
                for (int i = 0; i < m_tokenNames.Length; i++)
                    m_tokenNames[i] = table.Rows[i][0].ToString();
            }
            foreach (string token in m_tokenNames)
                attrSet.AddAttr(token, "");
        }

        public static BomDbKeyNamePair[] GetReportCategories(eReportLocation location)
        {
            return Pairs(Query(Connection(location), "SELECT Id, Name FROM ReportCategories ORDER BY Id"));
        }

        public static BomDbKeyNamePair[] GetReportTypesByCategory(eReportLocation location, int categoryId)
        {
            return Pairs(Query(Connection(location), "SELECT Id, Name FROM ReportTypes WHERE Category = ? ORDER BY Id", categoryId));
        }

        public static BomDbKeyNamePair[] GetTemplatesByType(eReportLocation location, int reportTypeId)
        {
            return Pairs(Query(Connection(location), "SELECT \"Key\", sRunName FROM Templates WHERE Category = ? ORDER BY \"Key\"", reportTypeId));
        }

        public static BomDbKeyNamePair[] GetTemplatesList(eReportLocation location)
        {
            return Pairs(Query(Connection(location), "SELECT \"Key\", sRunName FROM Templates ORDER BY \"Key\""));
        }

        /// <summary>Fills the template; an unknown key leaves it a new one (Key -1, Category -1).</summary>
        public static void getTemplateByKey(eReportLocation location, int key, ref DSCROOTSCOMLib.Template template)
        {
            DataTable table = Query(Connection(location), "SELECT \"Key\", sRunName, Xml, Category, ReportHeader, PageHeader, Data, PageFooter, ReportFooter FROM Templates WHERE \"Key\" = ?", key);
            template = new DSCROOTSCOMLib.TemplateClass();
            if (table.Rows.Count == 0)
                return;
            DataRow row = table.Rows[0];
            template.Key = ToInt(row["Key"]);
            template.sRunName = row["sRunName"].ToString();
            template.Xml = row["Xml"].ToString();
            template.Category = ToInt(row["Category"]);
            template.ReportHeader = ToInt(row["ReportHeader"]);
            template.PageHeader = ToInt(row["PageHeader"]);
            template.Data = ToInt(row["Data"]);
            template.PageFooter = ToInt(row["PageFooter"]);
            template.ReportFooter = ToInt(row["ReportFooter"]);
        }

        /// <summary>1 and the sub-template filled, or 0 when the key is unknown.</summary>
        public static int getSubTemplateByKey(eReportLocation location, int key, DSCROOTSCOMLib.SubTemplate subTemplate)
        {
            DataTable table = Query(Connection(location), "SELECT Xml FROM SubTemplates WHERE \"Key\" = ?", key);
            if (table.Rows.Count == 0)
                return 0;
            subTemplate.Xml = table.Rows[0][0].ToString();
            return 1;
        }

        /// <summary>The category of a report type, -1 when the type is unknown.</summary>
        public static int getTemplateCategory(eReportLocation location, int reportTypeId)
        {
            DataTable table = Query(Connection(location), "SELECT Category FROM ReportTypes WHERE Id = ?", reportTypeId);
            return table.Rows.Count > 0 ? ToInt(table.Rows[0][0]) : -1;
        }

        /// <summary>The key of the converted copy of an old separated template, -1 when there is none.</summary>
        public static int FindNewTemplateKey(eReportLocation location, int oldKey)
        {
            DataTable table = Query(Connection(location), "SELECT \"Key\" FROM Templates WHERE Data = ? AND ReportHeader = -1", oldKey);
            return table.Rows.Count > 0 ? ToInt(table.Rows[0][0]) : -1;
        }

        /// <summary>Inserts a new template (Key -1, then Key is the new one) or updates it; 1 when written.</summary>
        public static int SaveTemplate(eReportLocation location, DSCROOTSCOMLib.Template template)
        {
            OdbcConnection connection = Connection(location);
            object[] values = { template.sRunName, template.Xml, template.Category, template.ReportHeader, template.PageHeader,
                template.Data, template.PageFooter, template.ReportFooter, template.Key };
            if (template.Key == -1)
            {
                Array.Resize(ref values, values.Length - 1);
                Execute(connection, "INSERT INTO Templates (sRunName, Xml, Category, ReportHeader, PageHeader, Data, PageFooter, ReportFooter) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", values);
                template.Key = ToInt(Query(connection, "SELECT last_insert_rowid()").Rows[0][0]);
                return 1;
            }
            return Execute(connection, "UPDATE Templates SET sRunName = ?, Xml = ?, Category = ?, ReportHeader = ?, PageHeader = ?, Data = ?, PageFooter = ?, ReportFooter = ? WHERE \"Key\" = ?", values) > 0 ? 1 : 0;
        }

        public static void RemoveTemplateFromDatabase(eReportLocation location, int key)
        {
            Execute(Connection(location), "DELETE FROM Templates WHERE \"Key\" = ?", key);
        }

        /// <summary>Copies the template's report type and its category into the project database; returns the type's id there.</summary>
        public static int saveReportTypeToProject(eReportLocation from, int templateKey)
        {
            OdbcConnection source = Connection(from);
            DataTable type = Query(source, "SELECT t.Id, t.Name, c.Id, c.Name FROM Templates p JOIN ReportTypes t ON t.Id = p.Category JOIN ReportCategories c ON c.Id = t.Category WHERE p.\"Key\" = ?", templateKey);
            if (type.Rows.Count == 0)
                return -1;
            DataRow row = type.Rows[0];
            Execute(m_project, "INSERT OR IGNORE INTO ReportCategories (Id, Name) VALUES (?, ?)", ToInt(row[2]), row[3].ToString());
            Execute(m_project, "INSERT OR IGNORE INTO ReportTypes (Id, Category, Name) VALUES (?, ?, ?)", ToInt(row[0]), ToInt(row[2]), row[1].ToString());
            return ToInt(row[0]);
        }

        public static BomDbModelExtractData[] getModelExtractList()
        {
            DataTable table = Query(m_project, "SELECT \"Key\", sRunName, sFilenameOrURL, ExtractDate FROM ModelExtracts ORDER BY \"Key\"");
            BomDbModelExtractData[] list = new BomDbModelExtractData[table.Rows.Count];
            for (int i = 0; i < list.Length; i++)
            {
                DataRow row = table.Rows[i];
                list[i] = new BomDbModelExtractData { Key = ToInt(row[0]), sRunName = row[1].ToString(), sFilenameOrURL = row[2].ToString(), Date = row[3].ToString() };
            }
            return list;
        }

        public static void getModelExtractByKey(int key, DSCROOTSCOMLib.ModelExtract modelExtract)
        {
            DataTable table = Query(m_project, "SELECT \"Key\", sFilenameOrURL FROM ModelExtracts WHERE \"Key\" = ?", key);
            if (table.Rows.Count == 0)
                return;
            modelExtract.Key = ToInt(table.Rows[0][0]);
            modelExtract.sFilenameOrURL = table.Rows[0][1].ToString();
        }

        /// <summary>Writes the example model extract of the database to the temporary folder and returns its path.</summary>
        public static string saveExtractExample()
        {
            string path = System.IO.Path.GetTempPath() + Properties.Settings.Default.XmlExtractExample;
            DataTable table = Query(m_advance, "SELECT Xml FROM ExtractExample");
            System.IO.File.WriteAllText(path, table.Rows.Count > 0 ? table.Rows[0][0].ToString() : "<modelExtract/>");
            return path;
        }

        /// <summary>The header tokens (report header, page header and footer fields) or the item tokens.</summary>
        public static void LoadTokensFromAstorProject(bool header, ref DataRowCollection tokens)
        {
            tokens = Query(m_advance, "SELECT \"Key\", RunName, DataField, SummaryRunning, SummaryType, SummaryFunc, OutputFormatTable FROM Tokens WHERE Header = ? OR \"Key\" = 1 ORDER BY \"Key\"", header ? 1 : 0).Rows;
        }

        public static DataRowCollection LoadTokensFormatFromAstorProject(string tableName)
        {
            return Query(m_advance, "SELECT DisplayText, OutputFormat FROM OutputFormats WHERE TableName = ? ORDER BY Id", tableName).Rows;
        }

        /// <summary>The run name of the token whose data field is xpath, or xpath itself.</summary>
        public static string GetTokenDisplayString(string xpath, ref DataRowCollection tokens)
        {
            foreach (DataRow row in tokens)
                if (row["DataField"].ToString() == xpath)
                    return row["RunName"].ToString();
            return xpath;
        }

        public static BomDbRunnameValuePair[] getMappingsRunNameList()
        {
            DataTable table = Query(m_advance, "SELECT RunName, Name FROM Mappings ORDER BY RunName");
            BomDbRunnameValuePair[] list = new BomDbRunnameValuePair[table.Rows.Count];
            for (int i = 0; i < list.Length; i++)
                list[i] = new BomDbRunnameValuePair { strRunname = table.Rows[i][0].ToString(), strValue = table.Rows[i][1].ToString() };
            return list;
        }

        /// <summary>The mapping's column (an expression of %tokens, or its id), or null when the mapping or the value is absent.</summary>
        internal static string ReadMapping(string mappingName, string column)
        {
            DataTable table = Query(m_advance, "SELECT " + column + " FROM Mappings WHERE Name = ?", mappingName);
            return table.Rows.Count == 0 || Convert.IsDBNull(table.Rows[0][0]) ? null : table.Rows[0][0].ToString();
        }
    }

    /// <summary>
    /// The mappings (#names) a layout may show: per mapping an expression of %tokens for each level
    /// (item, main part, assembly), evaluated with the host's GenericString.
    /// </summary>
    public static class TemplateMapping
    {
        /// <summary>The level whose expression is asked for (items are 0), or the mapping's id.</summary>
        public enum eParameters
        {
            kMainPart = 1,
            kAssembly = 2,
            kID = 3,
        }

        static readonly string[] Columns = { "ItemValue", "MainPartValue", "AssemblyValue", "Id" };

        public static string FindMappingValue(string mappingName, int levelOrParameter)
        {
            return BomDbAccess.ReadMapping(mappingName, Columns[levelOrParameter]);
        }
    }
}
