using System;
using System.Data.Odbc;

namespace AstBomReport
{
    /// <summary>
    /// What AsAccess.convertOldTemplates and verifyReportTemplatesTableValidity ask of the
    /// databases.
    /// </summary>
    public static partial class BomDbAccess
    {
        /// <summary>True when the location's Templates table holds every column the templates are read from.</summary>
        public static bool verifyReportTemplatesTableValidity(eReportLocation location)
        {
            // The host may ask before any job has taken the connections.
            if (m_advance == null)
                Init("");
            try
            {
                Query(Connection(location), "SELECT \"Key\", sRunName, Xml, Category, ReportHeader, PageHeader, Data, PageFooter, ReportFooter FROM Templates WHERE \"Key\" = ?", -1);
                return true;
            }
            catch (OdbcException)
            {
                return false;
            }
        }

        /// <summary>
        /// The statement that copies the old template's names in every language (TemplateTranslations)
        /// to its converted copy. The SQL takes its values as parameters: the text returned is the
        /// statement with '?' markers, then each value on a line of its own, which copyReportTranslation
        /// binds in that order.
        /// </summary>
        public static string buildUpdateReportTranslationSQL(eReportLocation location, int oldKey, int newKey)
        {
            return string.Join(SqlValueSeparator,
                "INSERT OR IGNORE INTO TemplateTranslations (TemplateKey, LangId, sRunName) SELECT ?, LangId, sRunName FROM TemplateTranslations WHERE TemplateKey = ?",
                newKey.ToString(), oldKey.ToString());
        }

        const string SqlValueSeparator = "\n";

        /// <summary>Runs each statement built by buildUpdateReportTranslationSQL with its values.</summary>
        public static void copyReportTranslation(eReportLocation location, string[] sqlCommands)
        {
            foreach (string sqlCommand in sqlCommands)
            {
                string[] parts = sqlCommand.Split(new[] { SqlValueSeparator }, StringSplitOptions.None);
                object[] values = new object[parts.Length - 1];
                for (int i = 1; i < parts.Length; i++)
                    values[i - 1] = int.Parse(parts[i]);
                Execute(Connection(location), parts[0], values);
            }
        }

        /// <summary>Deletes the templates of the drawing-report types that are still in the old separated form.</summary>
        public static void deleteOldRptOnDrawing(eReportLocation location, int[] reportTypeIds)
        {
            foreach (int reportTypeId in reportTypeIds)
                Execute(Connection(location), "DELETE FROM Templates WHERE Category = ? AND ReportHeader <> -1", reportTypeId);
        }
    }
}
