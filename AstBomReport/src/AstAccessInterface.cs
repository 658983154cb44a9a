namespace AstBomReport
{
    /// <summary>The host's view of the report part: what it calls on the AsAccess object it creates.</summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("6C1F4E2A-3B57-4D0E-9A41-2F8B7C5D9E13")]
    public interface AstAccessInterface
    {
        void DeleteDataSourceFile();
        int PreviewRdf(string strFilename);
        int DesignBomAs(int nTemplateKey, eReportLocation _Location, int lExtract, string strDirectory, string strName, ref int commCode);
        int CreateBomAs(int lExtract, int lTemplate, eReportLocation SourceDSN, string strDirectory, string strName, ref int lOper, string strRdfFileFullPathName, long lReserved1, long lReserved2);
        void convertOldTemplates();
        bool verifyReportTemplatesTableValidity();
    }
}
