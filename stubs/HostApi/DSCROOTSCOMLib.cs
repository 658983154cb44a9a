// Stand-in for the host's roots type library (DSCROOTSCOMLib): token strings (GenericString),
// display units and their manager, the report template, sub-template, model extract and report
// records, the XSL transform helper, the database connector and the installation info. Only the
// members the project calls are here. Each COM type is an interface with a CoClass, as an imported
// type library is shaped, so that both `new Template()` and `new TemplateClass()` compile.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DSCROOTSCOMLib
{
    public enum eEntry { GS_ENTRY_ORIGINAL = 0 }

    [ComImport, Guid("6A1F0001-0000-4000-8000-000000000001"), CoClass(typeof(StringWrapClass))]
    public interface StringWrap
    {
        string text { get; set; }
    }

    public class StringWrapClass : StringWrap
    {
        public string text { get; set; }
    }

    /// <summary>A growable list of strings: the token names a GenericString recognises.</summary>
    [ComImport, Guid("6A1F0002-0000-4000-8000-000000000002"), CoClass(typeof(StringArrayClass))]
    public interface StringArray
    {
        void setLength(int n);
        void sAppend(ref string s);
    }

    public class StringArrayClass : StringArray
    {
        internal readonly List<string> Items = new List<string>();
        public void setLength(int n)
        {
            if (n < Items.Count) Items.RemoveRange(n, Items.Count - n);
            while (Items.Count < n) Items.Add("");
        }
        public void sAppend(ref string s) { Items.Add(s); }
    }

    /// <summary>
    /// Expands a pattern such as "&lt;TypeExtern&gt;%IThick": each '%' followed by a known token
    /// name is replaced by that token's entry (the longest name wins). Known names are the tokens
    /// added and those of the strings array set. A '%' that starts no known name, or a token with
    /// no entry, is a failure: create throws and leaves the text unchanged.
    /// </summary>
    [ComImport, Guid("6A1F0003-0000-4000-8000-000000000003"), CoClass(typeof(GenericStringClass))]
    public interface GenericString
    {
        void addToken(ref string token);
        void sAddSEntry(ref string token, ref string value, eEntry mode = eEntry.GS_ENTRY_ORIGINAL);
        void sAddLEntry(ref string token, ref int value, eEntry mode = eEntry.GS_ENTRY_ORIGINAL);
        void sAddDEntry(ref string token, ref double value, eEntry mode, ref string crits);
        void setStringsArray(StringArray names);
        void create(StringWrap text);
    }

    public class GenericStringClass : GenericString
    {
        readonly List<string> m_tokens = new List<string>();
        readonly Dictionary<string, string> m_entries = new Dictionary<string, string>();
        StringArrayClass m_names;

        public void addToken(ref string token)
        {
            if (!m_tokens.Contains(token)) m_tokens.Add(token);
        }
        public void sAddSEntry(ref string token, ref string value, eEntry mode = eEntry.GS_ENTRY_ORIGINAL)
        {
            addToken(ref token);
            m_entries[token] = value ?? "";
        }
        public void sAddLEntry(ref string token, ref int value, eEntry mode = eEntry.GS_ENTRY_ORIGINAL)
        {
            string text = value.ToString(CultureInfo.InvariantCulture);
            sAddSEntry(ref token, ref text, mode);
        }
        /// <summary>crits is a .NET numeric format; null gives the shortest exact text.</summary>
        public void sAddDEntry(ref string token, ref double value, eEntry mode, ref string crits)
        {
            string text = value.ToString(string.IsNullOrEmpty(crits) ? "R" : crits, CultureInfo.InvariantCulture);
            sAddSEntry(ref token, ref text, mode);
        }
        public void setStringsArray(StringArray names) { m_names = (StringArrayClass)names; }

        public void create(StringWrap text)
        {
            string pattern = text.text ?? "";
            var names = new List<string>(m_tokens);
            if (m_names != null) names.AddRange(m_names.Items);
            names.Sort((a, b) => b.Length.CompareTo(a.Length));
            var result = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] != '%')
                {
                    result.Append(pattern[i]);
                    continue;
                }
                string name = names.Find(n => n.Length > 0 && string.CompareOrdinal(pattern, i + 1, n, 0, n.Length) == 0);
                if (name == null)
                    throw new ArgumentException("Unknown token at position " + i + " of \"" + pattern + "\"");
                if (!m_entries.TryGetValue(name, out string value))
                    throw new ArgumentException("Token %" + name + " has no entry");
                result.Append(value);
                i += name.Length;
            }
            text.text = result.ToString();
        }
    }

    /// <summary>
    /// A display unit: type (the unit), representation and precision (its last digit is the number
    /// of decimals). Values come in the model's base units (mm, kg, kg/m, m²/m, degrees, m²) and are
    /// shown in the unit's own.
    /// </summary>
    [ComImport, Guid("6A1F0004-0000-4000-8000-000000000004"), CoClass(typeof(UnitClass))]
    public interface Unit
    {
        int UseRegionalSettings { set; }
        void setUseCosmeticDefaults(int on);
        void setKeys(int type, int repre, int prec);
        void getKeys(out int type, out int repre, out int prec);
        string getDisplayString(double value, int trimLastZeros);
    }

    public class UnitClass : Unit
    {
        /// <summary>Factor from the base unit, by unit type.</summary>
        static readonly Dictionary<int, double> Factors = new Dictionary<int, double>
        {
            { 1, 0.001 }, { 2, 0.1 }, { 3, 1.0 }, { 4, 1.0 / 25.4 }, { 5, 1.0 / 304.8 },   // m, cm, mm, in, ft
            { 1001, 1000.0 }, { 1002, 1.0 }, { 1003, 0.001 }, { 1004, 2.204623 },          // g, kg, t, lb
            { 2001, Math.PI / 180.0 }, { 2006, 1.0 },                                      // rad, degree
            { 3003, 1.0e6 }, { 3004, 1.0e4 }, { 3005, 1.0 }, { 3006, 10.76391 },          // mm², cm², m², ft²
            { 4001, 1.0 }, { 4002, 0.671969 }, { 4100, 1.0 }, { 4101, 3.280840 },          // kg/m, lb/ft, m²/m, ft²/ft
        };
        int m_type = 3, m_repre = 3, m_prec = 3;
        bool m_regional, m_cosmetic = true;

        public int UseRegionalSettings { set { m_regional = value != 0; } }
        public void setUseCosmeticDefaults(int on) { m_cosmetic = on != 0; }
        public void setKeys(int type, int repre, int prec) { m_type = type; m_repre = repre; m_prec = prec; }
        public void getKeys(out int type, out int repre, out int prec) { type = m_type; repre = m_repre; prec = m_prec; }

        /// <summary>
        /// The value with the precision's decimals; trailing decimal zeros dropped when trimLastZeros
        /// is set. Representation 1 groups thousands, as a cosmetic default (when those are on).
        /// </summary>
        public string getDisplayString(double value, int trimLastZeros)
        {
            double factor;
            if (!Factors.TryGetValue(m_type, out factor)) factor = 1.0;
            NumberFormatInfo format = m_regional ? CultureInfo.CurrentCulture.NumberFormat : CultureInfo.InvariantCulture.NumberFormat;
            string text = (value * factor).ToString((m_cosmetic && m_repre == 1 ? "N" : "F") + Math.Abs(m_prec % 10), format);
            if (trimLastZeros != 0 && text.Contains(format.NumberDecimalSeparator))
                text = text.TrimEnd('0').TrimEnd(format.NumberDecimalSeparator.ToCharArray());
            return text == "-0" ? "0" : text;
        }
    }

    /// <summary>Holds the six units of a template; get copies the held keys into the unit passed.</summary>
    [ComImport, Guid("6A1F0005-0000-4000-8000-000000000005"), CoClass(typeof(UnitsManagerClass))]
    public interface UnitsManager
    {
        int UseRegionalSettings { set; }
        void setUnitOfDistance(Unit unit);
        void getUnitOfDistance(Unit unit);
        void setUnitOfWeight(Unit unit);
        void getUnitOfWeight(Unit unit);
        void setUnitOfWeightPerDistance(Unit unit);
        void getUnitOfWeightPerDistance(Unit unit);
        void setUnitOfAreaPerDistance(Unit unit);
        void getUnitOfAreaPerDistance(Unit unit);
        void setUnitOfAngle(Unit unit);
        void getUnitOfAngle(Unit unit);
        void setUnitOfArea(Unit unit);
        void getUnitOfArea(Unit unit);
        int doModalWithCaption(string caption);
    }

    public class UnitsManagerClass : UnitsManager
    {
        static readonly string[] Names = { "Length", "Weight", "Weight per length", "Area per length", "Angle", "Area" };
        readonly int[,] m_keys = { { 3, 3, 3 }, { 1002, 1009, 111 }, { 4001, 3, 2 }, { 4100, 3, 2 }, { 2006, 2006, 82 }, { 3005, 3003, 204 } };

        public int UseRegionalSettings { set { } }
        void Set(int i, Unit unit) { unit.getKeys(out m_keys[i, 0], out m_keys[i, 1], out m_keys[i, 2]); }
        void Get(int i, Unit unit) { unit.setKeys(m_keys[i, 0], m_keys[i, 1], m_keys[i, 2]); }
        public void setUnitOfDistance(Unit unit) { Set(0, unit); }
        public void getUnitOfDistance(Unit unit) { Get(0, unit); }
        public void setUnitOfWeight(Unit unit) { Set(1, unit); }
        public void getUnitOfWeight(Unit unit) { Get(1, unit); }
        public void setUnitOfWeightPerDistance(Unit unit) { Set(2, unit); }
        public void getUnitOfWeightPerDistance(Unit unit) { Get(2, unit); }
        public void setUnitOfAreaPerDistance(Unit unit) { Set(3, unit); }
        public void getUnitOfAreaPerDistance(Unit unit) { Get(3, unit); }
        public void setUnitOfAngle(Unit unit) { Set(4, unit); }
        public void getUnitOfAngle(Unit unit) { Get(4, unit); }
        public void setUnitOfArea(Unit unit) { Set(5, unit); }
        public void getUnitOfArea(Unit unit) { Get(5, unit); }

        /// <summary>A plain dialog: one row per unit with its type, representation and precision keys.</summary>
        public int doModalWithCaption(string caption)
        {
            using (var form = new Form { Text = caption, Width = 460, Height = 330, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen })
            {
                var boxes = new NumericUpDown[6, 3];
                for (int i = 0; i < 6; i++)
                {
                    form.Controls.Add(new Label { Text = Names[i], Left = 10, Top = 14 + i * 32, Width = 130 });
                    for (int k = 0; k < 3; k++)
                    {
                        boxes[i, k] = new NumericUpDown { Left = 150 + k * 95, Top = 10 + i * 32, Width = 85, Maximum = 99999, Value = m_keys[i, k] };
                        form.Controls.Add(boxes[i, k]);
                    }
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 260, Top = 215 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 350, Top = 215 };
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK) return 0;
                for (int i = 0; i < 6; i++)
                    for (int k = 0; k < 3; k++)
                        m_keys[i, k] = (int)boxes[i, k].Value;
                return 1;
            }
        }
    }

    /// <summary>A report template record. A new one has Key -1; sub-template keys -1 mean none.</summary>
    [ComImport, Guid("6A1F0006-0000-4000-8000-000000000006"), CoClass(typeof(TemplateClass))]
    public interface Template
    {
        int Key { get; set; }
        string Xml { get; set; }
        string sRunName { get; set; }
        int Category { get; set; }
        int ReportHeader { get; set; }
        int PageHeader { get; set; }
        int Data { get; set; }
        int PageFooter { get; set; }
        int ReportFooter { get; set; }
    }

    public class TemplateClass : Template
    {
        public int Key { get; set; } = -1;
        public string Xml { get; set; } = "";
        public string sRunName { get; set; } = "";
        public int Category { get; set; } = -1;
        public int ReportHeader { get; set; } = -1;
        public int PageHeader { get; set; } = -1;
        public int Data { get; set; } = -1;
        public int PageFooter { get; set; } = -1;
        public int ReportFooter { get; set; } = -1;
    }

    /// <summary>A part (header, detail, footer) of a template stored in the old separated form.</summary>
    [ComImport, Guid("6A1F0007-0000-4000-8000-000000000007"), CoClass(typeof(SubTemplateClass))]
    public interface SubTemplate
    {
        string Xml { get; set; }
    }

    public class SubTemplateClass : SubTemplate
    {
        public string Xml { get; set; } = "";
    }

    /// <summary>A model extract record of the project: its key and its file under the model's Extracts folder.</summary>
    [ComImport, Guid("6A1F0008-0000-4000-8000-000000000008"), CoClass(typeof(ModelExtractClass))]
    public interface ModelExtract
    {
        int Key { get; set; }
        string sFilenameOrURL { get; set; }
    }

    public class ModelExtractClass : ModelExtract
    {
        public int Key { get; set; } = -1;
        public string sFilenameOrURL { get; set; } = "";
    }

    /// <summary>A saved report; Save writes it to the project database's Reports table.</summary>
    [ComImport, Guid("6A1F0009-0000-4000-8000-000000000009"), CoClass(typeof(ReportClass))]
    public interface Report
    {
        int Key { get; set; }
        int ModelExtract { get; set; }
        int Template { get; set; }
        int Status { get; set; }
        string sFilenameOrURL { get; set; }
        string sRunName { get; set; }
        DateTime Date { get; set; }
        void Save(System.Data.IDbConnection project, ref int count);
    }

    public class ReportClass : Report
    {
        public int Key { get; set; } = -1;
        public int ModelExtract { get; set; }
        public int Template { get; set; }
        public int Status { get; set; }
        public string sFilenameOrURL { get; set; } = "";
        public string sRunName { get; set; } = "";
        public DateTime Date { get; set; }

        /// <summary>Inserts the report (Key -1, then Key is the new row's) or updates it; count is the rows written.</summary>
        public void Save(System.Data.IDbConnection project, ref int count)
        {
            if (project.State != System.Data.ConnectionState.Open) project.Open();
            using (var command = project.CreateCommand())
            {
                command.CommandText = Key == -1
                    ? "INSERT INTO Reports (ModelExtract, Template, sFilenameOrURL, sRunName, Status, ReportDate) VALUES (?, ?, ?, ?, ?, ?)"
                    : "UPDATE Reports SET ModelExtract = ?, Template = ?, sFilenameOrURL = ?, sRunName = ?, Status = ?, ReportDate = ? WHERE Key = ?";
                object[] values = { ModelExtract, Template, sFilenameOrURL, sRunName, Status, Date.ToString("s", CultureInfo.InvariantCulture), Key };
                for (int i = 0; i < (Key == -1 ? 6 : 7); i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.Value = values[i];
                    command.Parameters.Add(parameter);
                }
                count = command.ExecuteNonQuery();
            }
            if (Key == -1)
                using (var command = project.CreateCommand())
                {
                    command.CommandText = "SELECT last_insert_rowid()";
                    Key = Convert.ToInt32(command.ExecuteScalar());
                }
        }
    }

    /// <summary>Transforms an XML file with an XSL file found on the search path (folders separated by ';').</summary>
    [ComImport, Guid("6A1F000A-0000-4000-8000-00000000000A"), CoClass(typeof(XsltUtilsClass))]
    public interface XsltUtils
    {
        string searchPath { get; set; }
        void transform(string xmlIn, string xslName, string xmlOut);
    }

    public class XsltUtilsClass : XsltUtils
    {
        public string searchPath { get; set; } = "";
        public void transform(string xmlIn, string xslName, string xmlOut)
        {
            string xsl = xslName;
            foreach (string folder in (searchPath ?? "").Split(';'))
                if (folder.Length > 0 && System.IO.File.Exists(System.IO.Path.Combine(folder, xslName)))
                    xsl = System.IO.Path.Combine(folder, xslName);
            var transform = new System.Xml.Xsl.XslCompiledTransform();
            transform.Load(xsl);
            transform.Transform(xmlIn, xmlOut);
        }
    }

    /// <summary>
    /// Opens the host's database connections: every x64 row of Configuration\DatabaseConfiguration.xml
    /// under the data folder (the registry value DataPath under EnvironmentKey, the host's key, which
    /// the host's start sets).
    /// </summary>
    [ComImport, Guid("6A1F000B-0000-4000-8000-00000000000B"), CoClass(typeof(RootsDBConnectorClass))]
    public interface RootsDBConnector
    {
        void initAdvanceDBConnections();
    }

    public class RootsDBConnectorClass : RootsDBConnector
    {
        public static string EnvironmentKey;
        /// <summary>The host's open connections, by database name.</summary>
        public static readonly Dictionary<string, System.Data.Odbc.OdbcConnection> Connections = new Dictionary<string, System.Data.Odbc.OdbcConnection>();

        public void initAdvanceDBConnections()
        {
            string dataPath = Convert.ToString(Microsoft.Win32.Registry.GetValue(EnvironmentKey, "DataPath", null));
            var configuration = new System.Data.DataSet();
            configuration.ReadXml(System.IO.Path.Combine(dataPath, "Configuration", "DatabaseConfiguration.xml"));
            foreach (System.Data.DataRow row in configuration.Tables[0].Rows)
            {
                string name = row["Name"].ToString();
                if (row["Platform"].ToString() != "x64" || Connections.ContainsKey(name)) continue;
                var connection = new System.Data.Odbc.OdbcConnection(row["Value"].ToString());
                connection.Open();
                Connections[name] = connection;
            }
        }
    }

    /// <summary>The installation's language (an LCID), the registry value InstallationLangId beside DataPath.</summary>
    [ComImport, Guid("6A1F000C-0000-4000-8000-00000000000C"), CoClass(typeof(AdvanceInfoClass))]
    public interface AdvanceInfo
    {
        int InstallationLangId { get; }
    }

    public class AdvanceInfoClass : AdvanceInfo
    {
        public int InstallationLangId
        {
            get
            {
                object value = Microsoft.Win32.Registry.GetValue(RootsDBConnectorClass.EnvironmentKey, "InstallationLangId", null);
                if (value == null) throw new COMException("The installation language is not set");
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
