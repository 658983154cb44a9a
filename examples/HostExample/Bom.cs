// Host command for the bill of materials (004): until AsAccess builds, it creates BomTemplate and
// calls ShowBom exactly as AsAccess.CreateBomAs does, on a model extract given on the command line.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AstBomReport;

namespace HostExample
{
    public static class Bom
    {
        const string ModelName = "Model";

        /// <summary>
        /// bom create &lt;extract.xml&gt; &lt;templateKey&gt; &lt;operation&gt; &lt;outputPath&gt;: the host writes the
        /// extract as &lt;outputPath&gt;\Model\Extracts\DetailDwgExtract.xml (none when the file given does not
        /// exist), then the report runs with the operation: 0 viewer, 1 WMF pages, 2 .rdf, 3 .xls,
        /// 4 .html, 5 .txt.
        /// </summary>
        public static int Run(string[] args)
        {
            if (args.Length < 6 || args[1] != "create")
            {
                Console.WriteLine("usage: HostExample bom create <extract.xml> <templateKey> <operation> <outputPath>");
                return 2;
            }
            int nTemplateKey = int.Parse(args[3]);
            int lOper = int.Parse(args[4]);
            string strDirectory = Path.GetFullPath(args[5]);

            // The host: its database connections (AsAccess's constructor opens them) and the extract it wrote.
            Program.SetDataFolder("data");
            DSCROOTSCOMLib.RootsDBConnectorClass.EnvironmentKey = ASBaseLibrary.RulesDbAccess.EnvironmentKey;
            new DSCROOTSCOMLib.RootsDBConnectorClass().initAdvanceDBConnections();
            string extracts = Path.Combine(strDirectory, ModelName, "Extracts");
            Directory.CreateDirectory(extracts);
            Directory.CreateDirectory(Path.Combine(strDirectory, ModelName, "BOM"));
            string extract = Path.Combine(extracts, "DetailDwgExtract.xml");
            File.Delete(extract);
            if (File.Exists(args[2]))
                File.Copy(args[2], extract);
            else
                Console.WriteLine("no model extract: " + args[2]);
            DateTime start = DateTime.Now.AddSeconds(-1);
            string strRdfFileFullPathName = Path.Combine(strDirectory, "Report.txt");

            // The user of the host answers the messages the report shows; here they are printed and closed.
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += delegate { AnswerMessages(); };
            answer.Start();

            // As AsAccess.CreateBomAs(-1, nTemplateKey, kAdvance, strDirectory, "Model.dwg", ref lOper, strRdfFileFullPathName, 0, 0).
            BomDbAccess.Init(strDirectory + "\\" + ModelName);
            string strXmlFile = BomUtils.GetProcessXMLFullPath();
            if (File.Exists(strXmlFile))
                File.Delete(strXmlFile);
            BomTemplate bomTemplate = new BomTemplate(nTemplateKey, eReportLocation.kAdvance, -1, strDirectory, ModelName + ".dwg", lOper, "");
            if (-1 == bomTemplate.TemplateKey)
            {
                answer.Stop();
                Console.WriteLine("template " + nTemplateKey + " not found: operation -1");
                return 1;
            }
            if (2 == lOper)
                bomTemplate.RdfFilePath = Path.ChangeExtension(strRdfFileFullPathName, ".rdf");
            if (!bomTemplate.isValid())
                return 1;
            bomTemplate.ShowBom(eModelExtractOptions.kUseDetailDwg);
            bomTemplate.Dispose();
            answer.Stop();

            Console.WriteLine("template " + bomTemplate.TemplateKey + ": " + bomTemplate.getTemplate().sRunName + ", records " + bomTemplate.RecordsetPattern);
            Console.WriteLine("processed XML: " + (File.Exists(strXmlFile) ? strXmlFile : "not written"));
            var written = Directory.GetFiles(strDirectory, "*", SearchOption.AllDirectories)
                .Concat(Directory.GetFiles(Path.GetTempPath(), "grWmfTemp_" + System.Diagnostics.Process.GetCurrentProcess().Id + "_*.wmf"))
                .Where(f => File.GetLastWriteTime(f) >= start && f != extract).OrderBy(f => f);
            foreach (string file in written)
                Console.WriteLine("wrote: " + file + " (" + new FileInfo(file).Length + " bytes)");
            return 0;
        }

        /// <summary>Prints and closes each message box that is open (caption and text).</summary>
        static void AnswerMessages()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.GetType().Name != "MessageBoxForm")
                    continue;
                var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                Console.WriteLine("message: " + form.Text + ": " + (text == null ? "" : text.GetValue(form)));
                form.DialogResult = DialogResult.OK;
            }
        }
    }
}
