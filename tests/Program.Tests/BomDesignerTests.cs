/*
 * Drives the template designer through "bom design" with a key, location, commCode, extract and a
 * temporary folder, followed by scripted UI steps. The tests check the printed results and read
 * template XML straight from the SQLite databases under data. Registry values the designer reads
 * or writes are recorded when each test's instance is built and restored in Dispose.
 */
using System;
using System.Data.Odbc;
using System.IO;
using Xunit;

namespace Program.Tests
{
    /// <summary>The template designer through AsAccess.DesignBomAs, driven by bom design steps as its user drives it.</summary>
    public class BomDesignerTests : IDisposable
    {
        // The host's registry values that the designer and these tests set, put back as each test found them.
        static readonly string[] Settings = { "LastOpenTemplate", "XSLTPath", "DSCMode" };
        /// <summary>
        /// Filled in when xUnit builds the class, which it does for every test; a null entry means
        /// the value was absent.
        /// </summary>
        readonly object[] saved = Array.ConvertAll(Settings, name => Microsoft.Win32.Registry.GetValue(AstBomReport.RegistryUtility.Key, name, null));

        public void Dispose()
        {
            // Key starts with HKEY_CURRENT_USER\, and stripping that prefix opens the same path
            // under CurrentUser. Values that were absent before are deleted, and false keeps that
            // from throwing when the value is already missing.
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(AstBomReport.RegistryUtility.Key.Substring("HKEY_CURRENT_USER\\".Length)))
                for (int i = 0; i < Settings.Length; i++)
                    if (saved[i] == null) key.DeleteValue(Settings[i], false);
                    else key.SetValue(Settings[i], saved[i]);
        }

        static readonly string Extract = Path.Combine(TestHost.Root, "examples", "bom", "extract.xml");

        static string Design(string key, string location, string commCode, string extract, params string[] steps)
        {
            // Every run shares the same bomdesign folder in the temp path; the steps are appended
            // after the fixed arguments.
            var args = new[] { "bom", "design", key, location, commCode, extract, Path.Combine(Path.GetTempPath(), "bomdesign") };
            var (code, output) = TestHost.Run(Concat(args, steps));
            Assert.Equal(0, code);
            // Any output containing "step " fails the run, so each scripted step must go through
            // without such a message.
            Assert.DoesNotContain("step ", output);
            return output;
        }

        static string[] Concat(string[] a, string[] b) { var all = new string[a.Length + b.Length]; a.CopyTo(all, 0); b.CopyTo(all, a.Length); return all; }

        /// <summary>
        /// Looks a template up by sRunName with a bound parameter. It returns null when no row
        /// matches, which the delete check relies on.
        /// </summary>
        static string TemplateXml(string database, string name)
        {
            using (var connection = new OdbcConnection("DRIVER=SQLite3;Database=" + Path.Combine(TestHost.Root, "data", database + ".db")))
            {
                connection.Open();
                var command = new OdbcCommand("SELECT Xml FROM Templates WHERE sRunName = ?", connection);
                command.Parameters.AddWithValue("name", name);
                return command.ExecuteScalar() as string;
            }
        }

        [Fact]
        public void UseReturnsTheTemplateTimesSixteenPlusItsLocationAndCancelMinusOne()
        {
            // commCode is template times 16 plus location: template 2 at location 0 gives 2·16+0 =
            // 32. Cancelling with button1 gives -1.
            Assert.Contains("DesignBomAs: 0, commCode 32 (template 2, location 0)", Design("2", "0", "0", Extract, "button:btnUse"));
            Assert.Contains("DesignBomAs: 0, commCode -1", Design("2", "0", "0", Extract, "button:button1"));
            // Sorting with nothing selected sorts the Detail section.
            Assert.Contains("closed: Sorting", Design("2", "0", "0", Extract, "context:Sorting", "close", "button:button1"));
        }

        [Fact]
        public void WithCode1001TheChosenExtractIsReportedOrTheMissingExtractPrompted()
        {
            // With code 1001 and a real extract, the report is shown and closed after one page,
            // and DesignBomAs returns 1. With "none" as the extract, the prompt is answered OK and
            // the result is 0 with commCode 16, that is 1·16+0.
            string output = Design("1", "0", "1001", Extract, "button:btnUse", "press:OK", "close", "answer:No");
            Assert.Contains("closed: Parts list by category, 1 page(s)", output);
            Assert.Contains("DesignBomAs: 1", output);
            output = Design("1", "0", "1001", "none", "button:btnUse", "answer:OK");
            Assert.Contains("No valid model extract exists. -> OK", output);
            Assert.Contains("DesignBomAs: 0, commCode 16", output);
        }

        [Fact]
        public void TheCommandsOnAUserTemplateEndInTheDatabase()
        {
            // Writes an identity XSL into a fixed folder and points XSLTPath at it, so that
            // grades.xsl can be chosen; Dispose restores the old value.
            Directory.CreateDirectory("/tmp/bomdesign-xsl");
            File.WriteAllText("/tmp/bomdesign-xsl/grades.xsl", "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
                "<xsl:template match=\"@*|node()\"><xsl:copy><xsl:apply-templates select=\"@*|node()\"/></xsl:copy></xsl:template></xsl:stylesheet>");
            Microsoft.Win32.Registry.SetValue(AstBomReport.RegistryUtility.Key, "XSLTPath", "/tmp/bomdesign-xsl");
            // A random six-character suffix keeps reruns from clashing with a template left behind
            // by an earlier run.
            string name = "Copy " + Guid.NewGuid().ToString("N").Substring(0, 6), export = Path.Combine(Path.GetTempPath(), "bomdesign.temp");
            string output = Design("1", "0", "0", Extract, "tool:CopyTemplate", "text:" + name, "press:OK",
                "pick:D1", "tool:SingleFieldContent", "choose:Material", "press:OK",
                "pick:D0", "context:Sorting", "choose:IGlobalWeight", "press:Add", "press:Up / Down", "press:OK",
                "tool:TemplateUnits", "set:0 4", "press:OK", "tool:ReportContent", "uncheck:Plate", "press:OK",
                "tool:SelectXSLFile", "choose:grades.xsl", "press:OK", "tool:ZoomIn", "print", "tool:SaveTemplate",
                "menu:renameToolStripMenuItem", "text:" + name + " B", "press:OK",
                "tool:ExportTemplates", "check:" + name + " B", "text:" + export, "press:OK", "button:button1");
            // One ZoomIn step must leave the zoom at 1.5.
            Assert.Contains("zoom 1.5", output);
            string xml = TemplateXml("AstorBomUser", name + " B");
            Assert.Contains("Name=\"D1\" DataField=\"IMaterial\"", xml);
            Assert.Contains("<Sort key=\"IGlobalWeight\" dir=\"Down\" />", xml);
            Assert.Contains("<UnitLength type=\"4\"", xml);
            Assert.Contains("<VisibleItems>949888</VisibleItems>", xml);   // the plate bit (8) cleared
            Assert.Contains("<XSL>grades.xsl</XSL>", xml);

            // The export goes into the project, where it is deleted again.
            output = Design("1", "0", "0", Extract, "tool:ImportTemplates", "file:" + export, "choose:kProject", "press:OK", "button:button1");
            Assert.Contains("database kProject: template", output);
            // The imported template must match the user database copy exactly.
            Assert.Equal(xml, TemplateXml("AstorProject", name + " B"));
            // The key printed for the imported template is reused, with location 2, to open and
            // delete it.
            string key = System.Text.RegularExpressions.Regex.Match(output, "database kProject: template (\\d+) " + name + " B").Groups[1].Value;
            Design(key, "2", "0", Extract, "tool:DeleteTemplate", "answer:Yes", "button:button1");
            Assert.Null(TemplateXml("AstorProject", name + " B"));
        }

        [Fact]
        public void AdvanceTemplatesAreNotSavedOutsideDscMode()
        {
            // The stock template must be unchanged after edit and save, with DSCMode left as the
            // test found it.
            string before = TemplateXml("AstorBom", "Parts list by category");
            Design("1", "0", "0", Extract, "tool:ReportContent", "uncheck:Plate", "press:OK", "tool:SaveTemplate", "button:button1");
            Assert.Equal(before, TemplateXml("AstorBom", "Parts list by category"));
        }
    }
}
