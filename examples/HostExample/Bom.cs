// Host commands for the bill of materials (004): the host creates AsAccess, as its start does, and
// calls the job asked for on a model extract, a report file or the databases given.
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

        public static int Run(string[] args)
        {
            switch (args.Length > 1 ? args[1] : "")
            {
                case "create": if (args.Length >= 6) return Create(args); break;
                case "preview": if (args.Length >= 3) return Preview(args); break;
                case "delete-data": return DeleteData(args);
                case "convert": return Convert();
                case "verify": return Verify();
                case "start": return StartCulture(args);
            }
            Console.WriteLine("usage: HostExample bom create <extract.xml> <templateKey> <operation> <outputPath>"
                + " | bom preview <file.rdf> [step ...] | bom delete-data [<extract.xml> <templateKey> <outputPath>] | bom convert | bom verify | bom start [langId]");
            return 2;
        }

        /// <summary>The host's start: its data folder and database connections, then the AsAccess object (which opens them).</summary>
        static AsAccess Start()
        {
            Program.SetDataFolder("data");
            DSCROOTSCOMLib.RootsDBConnectorClass.EnvironmentKey = ASBaseLibrary.RulesDbAccess.EnvironmentKey;
            return new AsAccess("", true);
        }

        /// <summary>
        /// bom create &lt;extract.xml&gt; &lt;templateKey&gt; &lt;operation&gt; &lt;outputPath&gt; [step ...]: the host writes the
        /// extract as &lt;outputPath&gt;\Model\Extracts\DetailDwgExtract.xml (none when the file given does not
        /// exist), makes the semaphore a caller waits on, then calls AsAccess.CreateBomAs with the
        /// operation: 0 viewer (the steps act on it, see ViewerStep), 1 WMF pages, 2 .rdf, 3 .xls,
        /// 4 .html, 5 .txt. After the viewer it prints the reports recorded in the project database.
        /// </summary>
        static int Create(string[] args)
        {
            int nTemplateKey = int.Parse(args[3]);
            int lOper = int.Parse(args[4]);
            string strDirectory = Path.GetFullPath(args[5]);

            AsAccess access = Start();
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
            Timer driver = Steps(args.Skip(6));
            int result;
            using (var semaphore = new System.Threading.Semaphore(0, 1, "BOMDESIGNERSEMAPHORE_" + System.Diagnostics.Process.GetCurrentProcess().Id))
            {
                result = access.CreateBomAs(-1, nTemplateKey, eReportLocation.kAdvance, strDirectory, ModelName + ".dwg", ref lOper, strRdfFileFullPathName, 0, 0);
                Console.WriteLine("semaphore: " + (semaphore.WaitOne(0) ? "released" : "not released"));
            }
            answer.Stop();
            driver.Stop();

            Console.WriteLine("CreateBomAs: " + result + ", operation " + lOper);
            if (lOper == 0)
                foreach (System.Data.DataRow row in Rows("AstorProject", "SELECT r.\"Key\", r.sRunName, r.Status, t.\"Key\", t.sRunName FROM Reports r JOIN Templates t ON t.\"Key\" = r.Template ORDER BY r.\"Key\""))
                    Console.WriteLine("project report " + row[0] + ": " + row[1] + ", status " + row[2] + ", template " + row[3] + " '" + row[4] + "'");
            string strXmlFile = BomUtils.GetProcessXMLFullPath();
            Console.WriteLine("processed XML: " + (File.Exists(strXmlFile) ? strXmlFile : "not written"));
            var written = Directory.GetFiles(strDirectory, "*", SearchOption.AllDirectories)
                .Concat(Directory.GetFiles(Path.GetTempPath(), "grWmfTemp_" + System.Diagnostics.Process.GetCurrentProcess().Id + "_*.wmf"))
                .Where(f => File.GetLastWriteTime(f) >= start && f != extract).OrderBy(f => f);
            foreach (string file in written)
                Console.WriteLine("wrote: " + file + " (" + new FileInfo(file).Length + " bytes)");
            return result == 1 ? 0 : 1;
        }

        /// <summary>
        /// bom preview &lt;file.rdf&gt; [step ...]: AsAccess.PreviewRdf shows the file in the viewer until it
        /// is closed; meanwhile the steps act on the viewer and its dialogs in turn (see ViewerStep).
        /// </summary>
        static int Preview(string[] args)
        {
            AsAccess access = Start();
            Timer driver = Steps(args.Skip(3));
            int result = access.PreviewRdf(Path.GetFullPath(args[2]));
            driver.Stop();
            Console.WriteLine("PreviewRdf: " + result);
            return 0;
        }

        /// <summary>Runs the steps one by one while the forms are up, the last one closing the viewer.</summary>
        static Timer Steps(System.Collections.Generic.IEnumerable<string> steps)
        {
            var queue = new System.Collections.Generic.Queue<string>(steps);
            Timer driver = new Timer { Interval = 300 };
            driver.Tick += delegate
            {
                if (queue.Count == 0 || !Application.OpenForms.OfType<frmViewerForm>().Any())
                    return;
                string step = queue.Dequeue();
                try { ViewerStep(step); }
                catch (Exception ex) { Console.WriteLine("step " + step + ": " + ex.GetType().Name + ": " + ex.Message); }
            };
            driver.Start();
            return driver;
        }

        static readonly System.Reflection.BindingFlags Members = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;

        static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }

        /// <summary>
        /// One step, as the user's click: on the viewer click:&lt;toolbar item&gt; (toolStripButtonOpen,
        /// toolStripButtonSave, toolStripExport), print (its title and pages), shot:&lt;file.png&gt;, close;
        /// on the dialog in front file:&lt;path&gt; (a file dialog), choose:&lt;item&gt;, text:&lt;value&gt;,
        /// press:&lt;button text&gt;. A click that opens a dialog is posted, so the next step finds it.
        /// </summary>
        static void ViewerStep(string step)
        {
            string verb = step.Split(':')[0], value = step.Substring(verb.Length).TrimStart(':');
            frmViewerForm viewer = Application.OpenForms.OfType<frmViewerForm>().First();
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != viewer);
            switch (verb)
            {
                case "click":
                    ToolStripItem item = (ToolStripItem)typeof(frmViewerForm).GetField(value, Members).GetValue(viewer);
                    viewer.BeginInvoke(new Action(item.PerformClick));
                    break;
                case "close":
                    viewer.BeginInvoke(new Action(viewer.Close));
                    break;
                case "print":
                    Console.WriteLine("viewer: " + viewer.Text);
                    foreach (DataDynamics.ActiveReports.Document.Page page in viewer.GetReportDoc.Pages)
                        Console.WriteLine("page: " + string.Join(" ", page.Items.Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t))));
                    break;
                case "shot":
                    System.Diagnostics.Process.Start("import", "-window root " + value).WaitForExit();
                    break;
                case "file":
                    // The file dialog's form: its file name box and its accept button.
                    All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = value;
                    All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
                    break;
                case "choose":
                    ComboBox list = All(dialog).OfType<ComboBox>().First();
                    list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == value);
                    break;
                case "text":
                    All(dialog).OfType<TextBox>().First().Text = value;
                    break;
                case "press":
                    All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == value).PerformClick();
                    break;
                default:
                    throw new ArgumentException("unknown step");
            }
        }

        /// <summary>
        /// bom delete-data [&lt;extract.xml&gt; &lt;templateKey&gt; &lt;outputPath&gt;]: AsAccess.DeleteDataSourceFile
        /// removes this process's processed XML, which the text report asked for writes first.
        /// </summary>
        static int DeleteData(string[] args)
        {
            if (args.Length >= 5)
                Create(new[] { "bom", "create", args[2], args[3], "5", args[4] });
            AsAccess access = Start();
            string strXmlFile = BomUtils.GetProcessXMLFullPath();
            Console.WriteLine("processed XML " + strXmlFile + (File.Exists(strXmlFile) ? ": present" : ": none"));
            access.DeleteDataSourceFile();
            Console.WriteLine("after DeleteDataSourceFile: " + (File.Exists(strXmlFile) ? "present" : "none"));
            return 0;
        }

        /// <summary>bom convert: AsAccess.convertOldTemplates on the Advance database, then its templates and their translations.</summary>
        static int Convert()
        {
            AsAccess access = Start();
            access.convertOldTemplates();
            foreach (System.Data.DataRow row in Rows("AstorBom", "SELECT t.\"Key\", t.sRunName, t.Category, t.ReportHeader, t.Data, r.LangId, r.sRunName FROM Templates t"
                + " LEFT JOIN TemplateTranslations r ON r.TemplateKey = t.\"Key\" ORDER BY t.\"Key\", r.LangId"))
                Console.WriteLine("template " + row[0] + " '" + row[1] + "' type " + row[2] + (System.Convert.ToInt32(row[3]) != -1 ? " (separated)" : "")
                    + (System.Convert.ToInt32(row[4]) != -1 ? ", converted from " + row[4] : "") + (row.IsNull(5) ? "" : ", " + row[5] + ": '" + row[6] + "'"));
            return 0;
        }

        /// <summary>The rows a query gives on one of the host's databases.</summary>
        static System.Data.DataRowCollection Rows(string database, string sql)
        {
            var table = new System.Data.DataTable();
            new System.Data.Odbc.OdbcDataAdapter(sql, DSCROOTSCOMLib.RootsDBConnectorClass.Connections[database]).Fill(table);
            return table.Rows;
        }

        /// <summary>bom verify: AsAccess.verifyReportTemplatesTableValidity on the Advance database.</summary>
        static int Verify()
        {
            bool valid = Start().verifyReportTemplatesTableValidity();
            Console.WriteLine("templates table valid: " + valid);
            return valid ? 0 : 1;
        }

        /// <summary>
        /// bom start [langId]: the installer's installation language (none: not set) while the host
        /// creates AsAccess, then removed again; prints the cultures the constructor leaves.
        /// </summary>
        static int StartCulture(string[] args)
        {
            string environment = ASBaseLibrary.RulesDbAccess.EnvironmentKey.Substring("HKEY_LOCAL_MACHINE\\".Length);
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(environment))
                if (args.Length > 2)
                    key.SetValue("InstallationLangId", int.Parse(args[2]));
            try { Start(); }
            finally
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(environment))
                    key.DeleteValue("InstallationLangId", false);
            }
            var thread = System.Threading.Thread.CurrentThread;
            Console.WriteLine("UI culture: '" + thread.CurrentUICulture.Name + "' (" + thread.CurrentUICulture.LCID + ")");
            Console.WriteLine("culture: '" + thread.CurrentCulture.Name + "', decimal separator '" + thread.CurrentCulture.NumberFormat.NumberDecimalSeparator + "', "
                + (1234.5).ToString("N1"));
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
