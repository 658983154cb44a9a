/*
 * Drives the host's bom create command on the example extract and checks what it writes. The
 * outputs checked are text, HTML, spreadsheet, report-document and metafile pages, the viewer's
 * bookmarks, and the processed XML, whose merged and summed values are traced in the comments.
 * Each test calls Create. Create wipes a temp folder named after the template and operation, runs
 * the command, requires exit code 0 and loads the processed XML from the path the command prints.
 * Tests that repeat a template and operation reuse the same folder, so the wipe keeps stale files
 * from satisfying an assertion.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Program.Tests
{
    /// <summary>The bill of materials: the bom command does what AsAccess.CreateBomAs does, on examples/bom/extract.xml.</summary>
    public class BomTests
    {
        /// <summary>
        /// Default extract for Create, resolved under TestHost.Root.
        /// </summary>
        static readonly string Extract = Path.Combine(TestHost.Root, "examples", "bom", "extract.xml");

        /// <summary>Runs bom create into a fresh folder; returns its output, the folder and the processed XML (null when not written).</summary>
        static (string Output, string Folder, XmlDocument Processed) Create(int template, int operation, string extract = null)
        {
            // Template 1 with operation 5 gives bomtest-1-5. Deleting the folder first means files
            // from an earlier run cannot make an assertion pass.
            string folder = Path.Combine(Path.GetTempPath(), "bomtest-" + template + "-" + operation);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            // Arguments go in the order extract, template, operation, folder. A null extract falls
            // back to the example file.
            var (code, output) = TestHost.Run("bom", "create", extract ?? Extract, template.ToString(), operation.ToString(), folder);
            // Only runs that exit 0 can go through here, so the unknown-template case, which exits
            // 1, calls TestHost.Run directly.
            Assert.Equal(0, code);
            // First throws when no output line has the prefix, so the command must print it even
            // when it writes nothing, as the missing-extract test needs.
            string line = output.Split('\n').First(l => l.StartsWith("processed XML: "));
            string path = line.Substring("processed XML: ".Length).Trim();
            XmlDocument processed = null;
            // Processed stays null when the printed path names no file.
            if (File.Exists(path)) { processed = new XmlDocument(); processed.Load(path); }
            return (output, folder, processed);
        }

        /// <summary>
        /// SelectSingleNode gives null for no match, so a missing element fails the test with an
        /// exception rather than an assertion.
        /// </summary>
        static string Text(XmlNode node, string xpath) { return node.SelectSingleNode(xpath).InnerText; }

        [Fact]
        public void TextExportListsEachCategoryWithItsTotals()
        {
            // Operation 5 writes the text export and the processed XML; only the folder is needed
            // here.
            var (_, folder, _) = Create(1, 5);
            string text = File.ReadAllText(Path.Combine(folder, "Model", "BOM", "TextExport_1_1.txt"));
            // Each row's columns only need whitespace between them, so column widths may change.
            // The unescaped dot matches any character.
            Assert.Matches(@"101\s+HEA200\s+S355JR\s+2\s+3000\s+127.5\s+255\s+S355JR/Galvanised", text);
            Assert.Matches(@"Category weight\s+508.2", text);
            Assert.Matches(@"Total weight\s+539\s+Pieces 23", text);
        }

        [Fact]
        public void HtmlXlsRdfAndWmfPagesAreWrittenWhereTheOperationSays()
        {
            // Operations 4, 3, 2 and 1 are checked in turn for the HTML, spreadsheet,
            // report-document and metafile outputs.
            var (_, html, _) = Create(1, 4);
            Assert.Contains("IPE300", File.ReadAllText(Path.Combine(html, "Model", "BOM", "HtmlExport1.html")));
            var (output, xls, _) = Create(1, 3);
            Assert.Contains("Spreadsheet has been saved to", output);
            // The spreadsheet bytes are read as ASCII so that a profile name stored as plain bytes
            // can be found.
            Assert.Contains("IPE300", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(xls, "Model", "BOM", "XlsExport1.xls"))));
            var (_, rdf, _) = Create(1, 2);
            var document = new DataDynamics.ActiveReports.Document.Document("rdf");
            document.Load(Path.Combine(rdf, "Report.rdf"));
            Assert.Contains(document.Pages[0].Items, item => item.Text == "HEA200");
            var (wmf, _, _) = Create(1, 1);
            // The metafile path is the second space-separated word of the first output line that
            // mentions grWmfTemp_.
            string page = wmf.Split('\n').First(l => l.Contains("grWmfTemp_")).Split(' ')[1];
            Assert.Contains("GRTC0210", Encoding.ASCII.GetString(File.ReadAllBytes(page)));   // carriage length: A4 width in mm
        }

        [Fact]
        public void ViewerShowsTheReportWithABookmarkPerGroup()
        {
            string[] bookmarks = null;
            // Operation 0 opens the viewer form. This timer's Tick runs on this thread's message
            // loop, reads the bookmarks and closes the form so Create can return.
            var timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                var viewer = Application.OpenForms.OfType<AstBomReport.frmViewerForm>().FirstOrDefault();
                // Checking bookmarks keeps later ticks from reading again once the labels are
                // taken.
                if (viewer == null || bookmarks != null) return;
                bookmarks = viewer.GetReportDoc.Bookmarks.Select(b => b.Label).ToArray();
                viewer.Close();
            };
            timer.Start();
            // The finally stops the timer even when Create throws.
            try { Create(1, 0); }
            finally { timer.Stop(); }
            Assert.Equal(new[] { "Beams", "Plates", "Bolts" }, bookmarks);
        }

        [Fact]
        public void IdenticalItemsOfAllMainPartsMergeIntoOneLineTimesTheMainPartQuantities()
        {
            var report = Create(1, 5).Processed;
            XmlNode plate = report.SelectSingleNode("//Plates/item[IPNum='201']");
            // Identical plates from every main part must merge into a single line.
            Assert.Single(report.SelectNodes("//Plates/item"));
            Assert.Equal("6", Text(plate, "IGlobalQuantity"));      // 2 per main part 1001 (x2) and 2 on 1002
            Assert.Equal("28.3", Text(plate, "IGlobalWeight"));     // 6 x 4.71 kg
            XmlNode bolts = report.SelectSingleNode("//Bolts/item[IName='M16']");
            Assert.Equal("12", Text(bolts, "IGlobalQuantity"));      // 4 x 2 + 4 x 1, same set, standard, size
            Assert.Equal("1.9", Text(bolts, "IGlobalWeight"));
        }

        [Fact]
        public void StructuredTemplateSumsItemsIntoMainPartsAndAssemblies()
        {
            var report = Create(2, 5).Processed;
            XmlNode a1 = report.SelectSingleNode("//Assembly[MAssembly='A1']");
            Assert.Equal("275.1", Text(a1, "MAWeight"));             // main part 1001 (127.5 + 2 x 4.71 + 4 x 0.16) x 2
            XmlNode mainPart = a1.SelectSingleNode("item/MainPart");
            Assert.Equal("2", Text(mainPart, "MQuantity"));
            // The main part's rows are the part itself, plate 201 and a row with an empty IPNum.
            Assert.Equal(new[] { "1001", "201", "" }, mainPart.SelectNodes("SItem/IPNum").Cast<XmlNode>().Select(n => n.InnerText));
            Assert.Equal("539", Text(report, "//header/Weight"));
        }

        [Fact]
        public void SummaryTemplateGroupsItemsByTheirSummaryName()
        {
            var report = Create(3, 5).Processed;
            // Summary rows follow in order HEA200 then IPE300.
            Assert.Equal(new[] { "HEA200", "IPE300" }, report.SelectNodes("//Beams/Summary/MName").Cast<XmlNode>().Select(n => n.InnerText));
            Assert.Equal("6000", Text(report, "//Beams/Summary[MName='HEA200']/SLength"));   // 2 pieces of 3000
            Assert.Equal("PL 10", Text(report, "//Plates/Summary/MName"));
            Assert.Equal("0.36", Text(report, "//Plates/Summary/SArea"));                   // 6 x 0.06 m²
        }

        [Fact]
        public void ItemsAreSortedByTheTemplatesSortKey()
        {
            var report = Create(1, 5).Processed;
            // Template 1 orders beam items by IPNum; template 4 yields one item row carrying
            // drawing number D-001.
            Assert.Equal(new[] { "101", "102" }, report.SelectNodes("//Beams/item/IPNum").Cast<XmlNode>().Select(n => n.InnerText));
            Assert.Equal(new[] { "D-001" }, Create(4, 5).Processed.SelectNodes("//item/DDrawingNumber").Cast<XmlNode>().Select(n => n.InnerText));
        }

        [Fact]
        public void MissingExtractWritesNoProcessedXmlAndUnknownTemplateGivesMinusOne()
        {
            // A missing extract still exits 0, which Create asserts, but prints cannot be read and
            // leaves no processed XML.
            var (output, _, processed) = Create(1, 5, Path.Combine(TestHost.Root, "no-such-extract.xml"));
            Assert.Null(processed);
            Assert.Contains("cannot be read", output);
            // Template 99 exits 1, yet the output must still show operation -1 and the semaphore
            // being released.
            var (code, unknown) = TestHost.Run("bom", "create", Extract, "99", "5", Path.Combine(Path.GetTempPath(), "bomtest-unknown"));
            Assert.Equal(1, code);
            Assert.Contains("operation -1", unknown);
            Assert.Contains("semaphore: released", unknown);
        }
    }
}
