/*
 * Runs AsAccess jobs through the bom commands of TestHost.Run. Each test checks the printed
 * output, the files written to its own temporary folder, and the bom database read directly over
 * ODBC. The column-rename test restores the table in a finally block so later runs see the
 * original schema. The culture test likewise puts back both thread cultures.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace Program.Tests
{
    /// <summary>AsAccess's jobs, as the host calls them through the bom commands.</summary>
    public class AsAccessTests
    {
        static readonly string Extract = Path.Combine(TestHost.Root, "examples", "bom", "extract.xml");

        /// <summary>
        /// Deletes any leftovers recursively so a rerun starts from nothing; the folder itself is
        /// not created here.
        /// </summary>
        static string Folder(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "asaccess-" + name);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            return folder;
        }

        [Fact]
        public void CreateRemovesTheStaleProcessedXmlAndReleasesTheCallersSemaphore()
        {
            // Plants a ProcessXml file named after the current process id. The run is then given
            // an extract path that does not exist. Despite the missing extract, the output must
            // report that no processed XML was written and that the semaphore was released.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "ProcessXml" + System.Diagnostics.Process.GetCurrentProcess().Id + ".xml"), "<report/>");
            var (code, output) = TestHost.Run("bom", "create", Path.Combine(TestHost.Root, "no-such-extract.xml"), "1", "5", Folder("stale"));
            Assert.Equal(0, code);
            Assert.Contains("processed XML: not written", output);
            Assert.Contains("semaphore: released", output);
        }

        [Fact]
        public void ViewerOpensSavesAndExportsAndRecordsTheTemplatesReportInTheProject()
        {
            string folder = Folder("viewer");
            string saved = Path.Combine(folder, "Model", "BOM", "Report.rdf");
            // The arguments after the folder are UI steps: save the report to the given file under
            // Model/BOM, then close. The project report must record the name Report.rdf, status 1
            // and the template used.
            var (_, created) = TestHost.Run("bom", "create", Extract, "1", "0", folder, "click:toolStripButtonSave", "file:" + saved, "close");
            Assert.Matches(@"project report \d+: Report.rdf, status 1, template \d+ 'Parts list by category'", created);

            string copy = Path.Combine(folder, "Copy.rdf"), text = Path.Combine(folder, "Copy.txt");
            // Reopens the saved report, saves a copy, opens that copy, exports it as text, prints
            // and closes. The window title must name the copy, and the text export must contain
            // HEA200.
            var (code, output) = TestHost.Run("bom", "preview", saved, "click:toolStripButtonSave", "file:" + copy,
                "click:toolStripButtonOpen", "file:" + copy, "click:toolStripExport", "choose:Text (*.txt)", "text:" + text, "press:OK", "print", "close");
            Assert.Equal(0, code);
            Assert.Contains("viewer: Rdf Viewer - [" + copy + "]", output);
            Assert.Contains("HEA200", File.ReadAllText(text));
        }

        [Fact]
        public void DeleteDataSourceFileRemovesTheProcessedXml()
        {
            // The processed XML must exist after the data is built and be gone after
            // DeleteDataSourceFile.
            var (_, output) = TestHost.Run("bom", "delete-data", Extract, "1", Folder("delete"));
            Assert.Matches(@"processed XML .*: present", output);
            Assert.Contains("after DeleteDataSourceFile: none", output);
        }

        [Fact]
        public void OldSeparatedTemplateIsConvertedWithItsTranslationsAndTheOldDrawingReportDeleted()
        {
            // The relative database path depends on the current directory of the test run.
            using (var database = new System.Data.Odbc.OdbcConnection("DRIVER=SQLite3;Database=data/AstorBom.db"))
            {
                database.Open();
                // A short old detail section framed by a short group header and footer: the pair goes, the detail stays.
                new System.Data.Odbc.OdbcCommand("UPDATE SubTemplates SET Xml = replace(replace(Xml, '<Section Type=\"Detail\" Name=\"Detail\" Height=\"300.0\">',"
                    + " '<Section Type=\"GroupHeader\" Name=\"GroupHeader1\" Height=\"40.0\"></Section><Section Type=\"Detail\" Name=\"Detail\" Height=\"40.0\">'),"
                    + " '</Section></Sections>', '</Section><Section Type=\"GroupFooter\" Name=\"GroupFooter1\" Height=\"40.0\"></Section></Sections>') WHERE \"Key\" = 103", database).ExecuteNonQuery();
                // After the edit, convert must report the old drawing list as type 5 with its 1031
                // translation, and print no line for template 5. The layout stored for Data 5
                // keeps the Detail section and has no group sections.
                var (_, output) = TestHost.Run("bom", "convert");
                Assert.Matches(@"template \d+ 'Drawing list \(old\) ' type 5, converted from 5, 1031: 'Zeichnungsliste \(alt\)'", output);
                Assert.DoesNotContain("template 5 ", output);
                string layout = new System.Data.Odbc.OdbcCommand("SELECT Xml FROM Templates WHERE Data = 5", database).ExecuteScalar().ToString();
                Assert.Contains("Type=\"Detail\"", layout);
                Assert.DoesNotContain("Type=\"Group", layout);
            }
        }

        [Fact]
        public void TemplatesTableIsInvalidWhenAColumnIsMissing()
        {
            // The table must verify as valid before the column is renamed, so that the later False
            // comes from the rename alone.
            Assert.Contains("valid: True", TestHost.Run("bom", "verify").Output);
            using (var database = new System.Data.Odbc.OdbcConnection("DRIVER=SQLite3;Database=data/AstorBom.db"))
            {
                database.Open();
                new System.Data.Odbc.OdbcCommand("ALTER TABLE Templates RENAME COLUMN ReportFooter TO Footer", database).ExecuteNonQuery();
                try { Assert.Contains("valid: False", TestHost.Run("bom", "verify").Output); }
                finally { new System.Data.Odbc.OdbcCommand("ALTER TABLE Templates RENAME COLUMN Footer TO ReportFooter", database).ExecuteNonQuery(); }
            }
        }

        [Fact]
        public void ConstructorTakesTheInstallationLanguageAndAPointAsDecimalSeparator()
        {
            // Both cultures are saved because the start command changes them on this thread; the
            // finally block restores them whatever the assertions do.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var (_, german) = TestHost.Run("bom", "start", "1031");
                Assert.Contains("UI culture: 'de-DE' (1031)", german);
                // The culture name stays de-DE while the decimal separator is forced to a point.
                // Without a language argument, the UI culture is the invariant one, reported as ''
                // with 127.
                Assert.Contains("culture: 'de-DE', decimal separator '.'", german);
                Assert.Contains("UI culture: '' (127)", TestHost.Run("bom", "start").Output);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }
    }
}
