using System;
using System.Data.Odbc;

namespace AstBomReport
{
    /// <summary>
    /// What AsAccess.convertOldTemplates and verifyReportTemplatesTableValidity ask of the
    /// databases. The conversion's translation and drawing-report members come with the work on
    /// those jobs (issue 12); until then they say so when called.
    /// </summary>
    public static partial class BomDbAccess
    {
        /// <summary>True when the location's Templates table holds every column the templates are read from.</summary>
        public static bool verifyReportTemplatesTableValidity(eReportLocation location)
        {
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

        public static string buildUpdateReportTranslationSQL(eReportLocation location, int oldKey, int newKey)
        {
            throw new NotImplementedException("buildUpdateReportTranslationSQL");
        }

        public static void copyReportTranslation(eReportLocation location, string[] sqlCommands)
        {
            throw new NotImplementedException("copyReportTranslation");
        }

        public static void deleteOldRptOnDrawing(eReportLocation location, int[] reportTypeIds)
        {
            throw new NotImplementedException("deleteOldRptOnDrawing");
        }
    }
}
