namespace AstBomReport
{
    /// <summary>What the template import asks of the databases.</summary>
    public static partial class BomDbAccess
    {
        /// <summary>Adds the report type and its category to the location's database when it has no type of that id.</summary>
        public static void saveReportType(eReportLocation location, int typeId, string typeName, int categoryId, string categoryName)
        {
            Execute(Connection(location), "INSERT OR IGNORE INTO ReportCategories (Id, Name) VALUES (?, ?)", categoryId, categoryName);
            Execute(Connection(location), "INSERT OR IGNORE INTO ReportTypes (Id, Category, Name) VALUES (?, ?, ?)", typeId, categoryId, typeName);
        }
    }
}
