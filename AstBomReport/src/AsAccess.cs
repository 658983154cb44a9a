/*
 * Implements the AstAccessInterface entry points that open the report designer and generate,
 * preview and convert BOM reports. The constructor prepares the database connections, the
 * automatic-test flag and the thread cultures, and keeps the licence string that every BomTemplate
 * built here receives. Each report method calls BomDbAccess.Init, with either the database path or
 * an empty string, before it builds a template or a form. CreateBomAs releases a per-process named
 * semaphore on each of its return paths. DesignBomAs passes the user's chosen template back
 * through its ref commCode, packed as template key times 16 plus location.
 */
namespace AstBomReport {
    public class AsAccess : AstAccessInterface {
        private string m_strLicence;
        public AsAccess(string strLicence, bool bAutomaticTests) {
            DSCROOTSCOMLib.RootsDBConnector dbConnector = new DSCROOTSCOMLib.RootsDBConnectorClass();
            dbConnector.initAdvanceDBConnections();
            BomUtils.AutomaticTests = bAutomaticTests;
            m_strLicence = strLicence;
            
            // Fallback language id, used when the installation's id can't be read; the empty catch
            // below keeps the constructor from failing in that case.
            int langId = 127;
            DSCROOTSCOMLib.AdvanceInfo advInfo = new DSCROOTSCOMLib.AdvanceInfoClass();
            try {
                langId = advInfo.InstallationLangId;
            }
            catch (System.Exception) {
            }

            // The UI culture follows the installation language. The formatting culture stays the
            // user's current one, cloned because the thread's culture may be read-only, with both
            // decimal separators forced to '.' so numbers format and parse the same way on any
            // locale.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(langId);
            System.Globalization.CultureInfo oCult = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            oCult.NumberFormat.NumberDecimalSeparator = ".";
            oCult.NumberFormat.CurrencyDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = oCult;
        }

        /// <summary>
        /// Removes this process's XML data source file if it is present; any I/O error is
        /// swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void DeleteDataSourceFile() {
            try {
                string strXmlFile = BomUtils.GetProcessXMLFullPath();
                if (System.IO.File.Exists(strXmlFile)) {
                    System.IO.File.Delete(strXmlFile);
                }
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Runs the viewer form for the given RDF file in its own message loop, so the call blocks
        /// until the form closes; the result is 1 even after an exception has been shown to the
        /// user.
        /// </summary>
        public int PreviewRdf(string strFilename) {
            BomDbAccess.Init("");
            try {
                System.Windows.Forms.Application.Run(new AstBomReport.frmViewerForm(strFilename, null));
            }
            catch (System.SystemException __except) {
                System.Windows.Forms.MessageBox.Show(__except.ToString(), __except.Source);
            }
            return (1);
        }

        /// <summary>
        /// Shows the designer dialog for a template and returns the user's choice through commCode.
        /// A commCode of 1001 on entry asks that a model extract be chosen after the designer
        /// closes and the report then be shown. The method returns 1 only when that extract dialog
        /// is confirmed, and 0 on every other path.
        /// </summary>
        public int DesignBomAs(int nTemplateKey, AstBomReport.eReportLocation _Location, int lExtract, string strDirectory, string strName, ref int commCode) {
            bool fetchExtract = false;
            if (commCode == 1001) {
                fetchExtract = true;
            }

            try {
                BomDbAccess.Init(strDirectory + "\\" + strName);
                // A key of -1 means no template was given, so the last one opened is restored from
                // the registry, stored as "location/type". For "2/15" this gives location 2 and
                // template key 15; a part that is not a number becomes 0, because TryParse writes
                // 0 on failure.
                if (nTemplateKey == -1) {
                    // First time user is opening the designer

                    //1...get last template used
                    string reportAndType = RegistryUtility.LastOpenTemplate;
                    if ((reportAndType != null) && (reportAndType != "-1")) {
                        int nType = -1;
                        int nLocation = 0;
                        int posType = reportAndType.IndexOf(@"/");
                        if (posType != -1) {
                            string reportLoc = reportAndType.Substring(0, posType);
                            string reportType = reportAndType.Substring(posType + 1);
                            int.TryParse(reportLoc, out nLocation);
                            int.TryParse(reportType, out nType);
                            _Location = (eReportLocation)nLocation;
                            nTemplateKey = nType;
                        }
                    }
                }

                AstBomReport.BomTemplate bomTemplate =
                    new AstBomReport.BomTemplate(
                          nTemplateKey
                        , _Location
                        , lExtract
                        , strDirectory
                        , strName
                        , commCode
                        , m_strLicence);
                AstBomReport.frmDesignerForm f = new frmDesignerForm(bomTemplate);

                try {
                    // Reset first, so that cancelling the dialog, or a report exception while it
                    // is shown, leaves -1, which the extract branch below treats as no selection.
                    commCode = -1;
                    if (System.Windows.Forms.DialogResult.Yes == f.ShowDialog()) {
                        commCode = f.nKeyToUse;
                    }
                }
                catch (DataDynamics.ActiveReports.ReportException __except) {
                    System.Windows.Forms.MessageBox.Show(__except.Message);
                }
                if (fetchExtract && -1 != commCode) {
                    AstBomReport.BomDbModelExtractData[] extractDataList = AstBomReport.BomDbAccess.getModelExtractList();
                    if (0 == extractDataList.Length) {
                        System.Windows.Forms.MessageBox.Show(BomDbAccess.getPrompt(27021, "No valid model extract exists."));
                    }
                    else {
                        int location = 0;
                        int template = -1;
                        // The designer's key packs template and location as template * 16 +
                        // location; for example, 50 gives template 3 and location 2.
                        template = commCode / 16;
                        location = commCode - (16 * template);
                        // The extract dialog gets the full database path. The extract key it
                        // returns replaces lExtract, and the report is shown with the kUseFromDb
                        // option.
                        AstBomReport.frmModelExtractSelection mesDlg = new frmModelExtractSelection(strDirectory + "\\" + strName, extractDataList);
                        if (System.Windows.Forms.DialogResult.OK == mesDlg.ShowDialog()) {
                            AstBomReport.BomTemplate _bomTemplate =
                                new AstBomReport.BomTemplate(
                                      template
                                    , (AstBomReport.eReportLocation)location
                                    , mesDlg.getModelExtractKey()
                                    , strDirectory
                                    , strName
                                    , commCode
                                    , m_strLicence);
                            _bomTemplate.ShowBom(eModelExtractOptions.kUseFromDb);
                            nTemplateKey = template;
                            _Location = (AstBomReport.eReportLocation)location;
                            return (1);
                        }
                    }
                }
            }
            catch (System.SystemException __except) {
                System.Windows.Forms.MessageBox.Show(__except.ToString(), __except.Source);
            }
            return (0);
        }

        /// <summary>
        /// Builds and shows a BOM for the given template and extract. It returns -1 when the
        /// template key resolves to -1 (also written to lOper) or when the template is invalid, and
        /// 1 otherwise, including after an exception has been shown. Each return path releases the
        /// process semaphore.
        /// </summary>
        public int CreateBomAs(int lExtract, int lTemplate, eReportLocation SourceDSN, string strDirectory, string strName, ref int lOper, string strRdfFileFullPathName, long lReserved1, long lReserved2) {
            try {
                BomDbAccess.Init(strDirectory + "\\" + strName);

                // Any data source XML left from an earlier run is deleted before the template is
                // built.
                string strXmlFile = BomUtils.GetProcessXMLFullPath();
                if (System.IO.File.Exists(strXmlFile)) {
                    System.IO.File.Delete(strXmlFile);
                }

                AstBomReport.BomTemplate bomTemplate =
                    new AstBomReport.BomTemplate(
                          lTemplate
                        , SourceDSN
                        , lExtract
                        , strDirectory
                        , strName
                        , lOper
                        , m_strLicence);
                if (-1 == bomTemplate.TemplateKey) {
                    lOper = -1;
                    ReleaseProcessSemaphore();
                    return (lOper);
                }
                // When lOper asks for a save, the output path is the given path with its extension
                // replaced; for example, C:\out\bom.txt becomes C:\out\bom.rdf.
                if (BomUtils.kSaveRdf == lOper) {
                    bomTemplate.RdfFilePath = System.IO.Path.ChangeExtension(strRdfFileFullPathName, ".rdf");
                }
                if (!bomTemplate.isValid()) {
                    ReleaseProcessSemaphore();
                    return (-1);
                }
                bomTemplate.ShowBom(AstBomReport.eModelExtractOptions.kUseDetailDwg);
                bomTemplate.Dispose();
            }
            catch (System.SystemException __except) {
                System.Windows.Forms.MessageBox.Show(__except.ToString(), __except.Source);
            }
            ReleaseProcessSemaphore();
            return (1);
        }

        /// <summary>
        /// Opens the semaphore named after this process id and releases one count. If no such
        /// semaphore exists, or it exists but can't be opened from this account, the method does
        /// nothing.
        /// </summary>
        private static void ReleaseProcessSemaphore() {
            System.Threading.Semaphore sem = null;
            try {
                sem = System.Threading.Semaphore.OpenExisting("BOMDESIGNERSEMAPHORE_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
                if (null != sem) {
                    sem.Release(1);
                    sem.Close();
                }
            }
            catch (System.Threading.WaitHandleCannotBeOpenedException) {
            }
            // semaphore existing but not accessible from user account 
            // --> calling process is elevated whereas ast process is not elevated.
            catch (System.UnauthorizedAccessException) {
            }
        }

        /// <summary>
        /// Rebuilds each stored template of the advance location, outside the sorting-group
        /// category, so that each can take a new key, and gathers SQL that moves translations from
        /// old keys to new ones. After all loops it applies that SQL and deletes the old drawing
        /// reports for the report types collected from category 3.
        /// </summary>
        public void convertOldTemplates() {
            eReportLocation location = eReportLocation.kAdvance;
            BomDbAccess.Init("");
            string[] strNewSqlCommands = { };
            int[] reportIdsDrawingReports = { };
            BomDbKeyNamePair[] reportCategories = BomDbAccess.GetReportCategories(location);
            foreach (BomDbKeyNamePair category in reportCategories) {
                if ((int)DotNetRoots.Constants.eReportCategories.kSortingGroupKey == category.id) {
                    continue;
                }
                BomDbKeyNamePair[] reportTypes = BomDbAccess.GetReportTypesByCategory(location, category.id);
                foreach (BomDbKeyNamePair reportType in reportTypes) {
                    BomDbKeyNamePair[] reportTemplates = BomDbAccess.GetTemplatesByType(location, reportType.id);
                    foreach (BomDbKeyNamePair reportTemplate in reportTemplates) {
                        // A template that fails to convert is skipped, so the rest of the
                        // conversion still runs.
                        try {
                            using (AstBomReport.BomTemplate oTemplate = new AstBomReport.BomTemplate(reportTemplate.id, location, -1, "", "", -1, m_strLicence)) {
                                // A changed key means the template was converted, and only then is
                                // translation SQL needed; an empty SQL string is not collected.
                                if (reportTemplate.id != oTemplate.TemplateKey) {
                                    string strMessage = System.String.Format("Report definition was converted: \nOld key = {0:D}\nOld name = {1}\nNew key = {2:D}\n", reportTemplate.id, reportTemplate.Name, oTemplate.TemplateKey);
                                    string strNewSql = BomDbAccess.buildUpdateReportTranslationSQL(location, reportTemplate.id, oTemplate.TemplateKey);
                                    if (!System.String.IsNullOrEmpty(strNewSql)) {
                                        // The array grows by one element for each SQL command
                                        // added.
                                        System.Array.Resize(ref strNewSqlCommands, strNewSqlCommands.Length + 1);
                                        strNewSqlCommands[strNewSqlCommands.Length - 1] = strNewSql;
                                    }
                                }
                            }
                        }
                        catch {
                            string strMessage = System.String.Format("ERROR converting report: \nOld key = {0:D}\nOld name = {1}\n", reportTemplate.id, reportTemplate.Name);
                        }
                    }
                    // Report type ids of category 3 are collected once all their templates have
                    // been handled, for the deletion step at the end.
                    if (3 == category.id) {
                        System.Array.Resize(ref reportIdsDrawingReports, reportIdsDrawingReports.Length + 1);
                        reportIdsDrawingReports[reportIdsDrawingReports.Length - 1] = reportType.id;
                    }
                }
            }
            BomDbAccess.copyReportTranslation(location, strNewSqlCommands);
            BomDbAccess.deleteOldRptOnDrawing(location, reportIdsDrawingReports);
        }

        public bool verifyReportTemplatesTableValidity() {
            return (BomDbAccess.verifyReportTemplatesTableValidity(AstBomReport.eReportLocation.kAdvance));
        }
    }
}
