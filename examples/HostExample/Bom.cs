// Host commands for the bill of materials: the host creates AsAccess, as its start does, and
// calls the job asked for on a model extract, a report file or the databases given; design calls
// AsAccess.DesignBomAs and drives the template designer and its dialogs as their user does.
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
                case "design": if (args.Length >= 7) return Design(args); break;
            }
            Console.WriteLine("usage: HostExample bom create <extract.xml> <templateKey> <operation> <outputPath>"
                + " | bom preview <file.rdf> [step ...] | bom delete-data [<extract.xml> <templateKey> <outputPath>] | bom convert | bom verify | bom start [langId]"
                + " | bom design <templateKey> <location> <commCode> <extract.xml|none> <outputPath> [step ...]");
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

        /// <summary>
        /// bom design &lt;templateKey&gt; &lt;location&gt; &lt;commCode&gt; &lt;extract.xml|none&gt; &lt;outputPath&gt; [step ...]:
        /// the host writes the extract as the project's model extract (none: the project has no
        /// extract), calls AsAccess.DesignBomAs and prints what it returns; meanwhile the steps act on
        /// the designer and its dialogs in turn, as the user's clicks do (see Step).
        /// </summary>
        static int Design(string[] args)
        {
            int nTemplateKey = int.Parse(args[2]);
            eReportLocation location = (eReportLocation)int.Parse(args[3]);
            int commCode = int.Parse(args[4]);
            string strDirectory = Path.GetFullPath(args[6]);

            Program.SetDataFolder("data");
            DSCROOTSCOMLib.RootsDBConnectorClass.EnvironmentKey = ASBaseLibrary.RulesDbAccess.EnvironmentKey;
            Microsoft.Win32.Registry.SetValue(ASBaseLibrary.RulesDbAccess.EnvironmentKey, "InstallationLangId", 1033);   // English
            new DSCROOTSCOMLib.RootsDBConnectorClass().initAdvanceDBConnections();
            string extracts = Path.Combine(strDirectory, ModelName, "Extracts");
            Directory.CreateDirectory(extracts);
            var connections = DSCROOTSCOMLib.RootsDBConnectorClass.Connections;
            var projectConnection = connections["AstorProject"];
            if (args[5] != "none")
                File.Copy(args[5], Path.Combine(extracts, "DetailDwgExtract.xml"), true);
            else
            {
                // A project without model extracts: its own copy of the project database, emptied.
                string project = Path.Combine(strDirectory, ModelName, "AstorProject.db");
                File.Copy(Path.Combine("data", "AstorProject.db"), project, true);
                var connection = new System.Data.Odbc.OdbcConnection("DRIVER=SQLite3;Database=" + project);
                connection.Open();
                new System.Data.Odbc.OdbcCommand("DELETE FROM ModelExtracts", connection).ExecuteNonQuery();
                connections["AstorProject"] = connection;
            }

            var steps = new System.Collections.Generic.Queue<string>(args.Skip(7));
            // Each step runs posted, outside the timer: a step that opens a dialog returns when the dialog
            // closes, and the next steps act on the dialog meanwhile.
            Timer driver = new Timer { Interval = 300 };
            driver.Tick += delegate
            {
                if (steps.Count == 0 || Application.OpenForms.Count == 0) return;
                string step = steps.Dequeue();
                Application.OpenForms[0].BeginInvoke((MethodInvoker)delegate
                {
                    try { Step(step); }
                    catch (Exception ex) { Console.WriteLine("step " + step + ": " + ex.GetType().Name + ": " + ex.Message); }
                });
            };
            driver.Start();
            var access = new AsAccess("", true);
            int result = access.DesignBomAs(nTemplateKey, location, -1, strDirectory, ModelName + ".dwg", ref commCode);
            driver.Stop();
            Console.WriteLine("DesignBomAs: " + result + ", commCode " + commCode
                + (commCode >= 0 ? " (template " + commCode / 16 + ", location " + commCode % 16 + ")" : ""));
            if (steps.Count > 0)
                Console.WriteLine("steps not done: " + string.Join(" ", steps));
            foreach (eReportLocation database in new[] { eReportLocation.kUser, eReportLocation.kProject })
                foreach (BomDbKeyNamePair template in BomDbAccess.GetTemplatesList(database))
                    Console.WriteLine("database " + database + ": template " + template.id + " " + template.Name);
            if (connections["AstorProject"] != projectConnection)
                connections["AstorProject"].Close();
            connections["AstorProject"] = projectConnection;
            return 0;
        }

        static readonly System.Reflection.BindingFlags Members = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;

        static T Field<T>(object owner, string name) { return (T)owner.GetType().GetField(name, Members).GetValue(owner); }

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
        /// toolStripButtonSave, toolStripExport), print (its title and pages), close; the others
        /// (shot, and those on the dialog in front) as Step takes them. A click that opens a dialog is
        /// posted, so the next step finds it.
        /// </summary>
        static void ViewerStep(string step)
        {
            string verb = step.Split(':')[0], value = step.Substring(verb.Length).TrimStart(':');
            frmViewerForm viewer = Application.OpenForms.OfType<frmViewerForm>().First();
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
                default:
                    Step(step);
                    break;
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

        /// <summary>
        /// One step on the forms open. On the designer: select &lt;location&gt;/&lt;key&gt; (a template of the
        /// tree), node &lt;location&gt;[/&lt;category&gt;[/&lt;type&gt;]], tool &lt;Tag&gt; (a toolbar button), menu
        /// &lt;field&gt; (a menu item), button &lt;field&gt;, pick &lt;name&gt;[+] (a section or control of the
        /// layout, + adds it), context &lt;text&gt; (the layout's context menu), print, shot &lt;file.png&gt;.
        /// On the dialog in front: text &lt;value&gt; and set &lt;n&gt; &lt;value&gt; (its text or number boxes),
        /// choose &lt;item&gt; (in its list), check/uncheck &lt;item&gt;, press &lt;button text&gt;,
        /// file &lt;path&gt; (a file dialog), answer Yes|No|OK|Cancel (a message box), close (printing what a
        /// report viewer shows). A step is verb:value, e.g. select:0/1, tool:SaveTemplate, text:My list.
        /// </summary>
        static void Step(string step)
        {
            string verb = step.Split(':')[0], value = step.Substring(verb.Length).TrimStart(':');
            Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
            frmDesignerForm designer = forms.OfType<frmDesignerForm>().FirstOrDefault();
            Form dialog = forms.LastOrDefault(f => f.Visible && !(f is frmDesignerForm));
            switch (verb)
            {
                case "select":
                case "node":
                    {
                        TreeView tree = Field<TreeView>(designer, "ReportList");
                        string[] path = value.Split('/');
                        TreeNode node = tree.Nodes[int.Parse(path[0])];
                        if (verb == "select")
                            node = node.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>()).SelectMany(t => t.Nodes.Cast<TreeNode>()).First(t => t.Name == path[1]);
                        else
                            for (int i = 1; i < path.Length; i++)
                                node = node.Nodes[path[i]];
                        tree.SelectedNode = node;
                        break;
                    }
                case "tool":
                    foreach (ToolBar bar in All(designer).OfType<ToolBar>())
                        foreach (ToolBarButton button in bar.Buttons)
                            if (value.Equals(button.Tag))
                            {
                                typeof(ToolBar).GetMethod("OnButtonClick", Members).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(button) });
                                return;
                            }
                    throw new ArgumentException("no toolbar button " + value);
                case "menu":
                    object item = designer.GetType().GetField(value, Members).GetValue(designer);
                    if (item is MenuItem) ((MenuItem)item).PerformClick(); else ((ToolStripItem)item).PerformClick();
                    break;
                case "button":
                    Field<Button>(designer, value).PerformClick();
                    break;
                case "pick":
                    if (!Field<DataDynamics.ActiveReports.Design.Designer>(designer, "ardMain").SelectItem(value.TrimEnd('+'), value.EndsWith("+")))
                        throw new ArgumentException("no section or control " + value);
                    break;
                case "context":
                    Field<DataDynamics.ActiveReports.Design.Designer>(designer, "ardMain").ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == value).PerformClick();
                    break;
                case "print":
                    Print(designer);
                    break;
                case "shot":
                    System.Diagnostics.Process.Start("import", "-window root " + value).WaitForExit();
                    break;
                case "text":
                case "set":
                    {
                        int index = verb == "text" ? 0 : int.Parse(value.Split(' ')[0]);
                        string text = verb == "text" ? value : value.Substring(value.IndexOf(' ') + 1);
                        Control box = All(dialog).Where(c => c is TextBox || c is NumericUpDown).ElementAt(index);
                        if (box is NumericUpDown) ((NumericUpDown)box).Value = decimal.Parse(text); else box.Text = text;
                        break;
                    }
                case "choose":
                    {
                        // The first list of the dialog that holds the item.
                        foreach (Control list in All(dialog).Where(c => c is ListControl || c is ListView))
                        {
                            if (list is ListView)
                            {
                                ListViewItem found = ((ListView)list).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == value);
                                if (found == null) continue;
                                found.Selected = true;
                                return;
                            }
                            var items = (list is ComboBox ? ((ComboBox)list).Items.Cast<object>() : ((ListBox)list).Items.Cast<object>()).ToList();
                            int index = items.FindIndex(i => i.ToString() == value);
                            if (index < 0) continue;
                            if (list is ComboBox) ((ComboBox)list).SelectedIndex = index; else ((ListBox)list).SelectedIndex = index;
                            return;
                        }
                        throw new ArgumentException("no list holds " + value);
                    }
                case "check":
                case "uncheck":
                    {
                        Control list = All(dialog).First(c => c is CheckedListBox || c is TreeView);
                        if (list is TreeView)
                            Nodes(((TreeView)list).Nodes).First(n => n.Text == value).Checked = verb == "check";
                        else
                        {
                            CheckedListBox box = (CheckedListBox)list;
                            box.SetItemChecked(box.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == value), verb == "check");
                        }
                        break;
                    }
                case "press":
                    All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == value).PerformClick();
                    break;
                case "file":
                    // The file dialog's form: its file name box and its accept button.
                    All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = value;
                    All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
                    break;
                case "answer":
                    {
                        var text = dialog.GetType().GetField("msgbox_text", Members);
                        Console.WriteLine("message: " + dialog.Text + ": " + (text == null ? "" : text.GetValue(dialog)) + " -> " + value);
                        dialog.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), value);
                        break;
                    }
                case "close":
                    Console.WriteLine("closed: " + dialog.Text + (dialog is frmViewerForm ? ", " + ((frmViewerForm)dialog).GetReportDoc.Pages.Count + " page(s), "
                        + string.Join(" ", ((frmViewerForm)dialog).GetReportDoc.Pages[0].Items.Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)).Take(12)) : ""));
                    dialog.Close();
                    break;
                default:
                    throw new ArgumentException("unknown step");
            }
        }

        static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode inner in Nodes(node.Nodes)) yield return inner;
            }
        }

        /// <summary>The designer's title, its tree (the selected node marked) and the layout shown.</summary>
        static void Print(frmDesignerForm designer)
        {
            Console.WriteLine("designer: " + designer.Text);
            TreeView tree = Field<TreeView>(designer, "ReportList");
            foreach (TreeNode node in Nodes(tree.Nodes))
                Console.WriteLine(new string(' ', 2 * node.Level) + (node == tree.SelectedNode ? "* " : "- ") + node.Text + (node.Level == 3 ? " [" + node.Name + "]" : ""));
            ListView list = Field<ListView>(designer, "listTemplates");
            if (list.Visible)
                foreach (ListViewItem item in list.Items)
                    Console.WriteLine("list: " + string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text)));
            var ardMain = Field<DataDynamics.ActiveReports.Design.Designer>(designer, "ardMain");
            if (!ardMain.Visible)
                return;
            Console.WriteLine("zoom " + ardMain.Zoom + ", paper width " + ardMain.Report.PageSettings.PaperWidth.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
            foreach (DataDynamics.ActiveReports.Section section in ardMain.Report.Sections)
            {
                Console.WriteLine("section " + section.Name + (section is DataDynamics.ActiveReports.GroupHeader ? " by " + ((DataDynamics.ActiveReports.GroupHeader)section).DataField : ""));
                foreach (DataDynamics.ActiveReports.ARControl control in section.Controls)
                    Console.WriteLine("  " + control.Name + " " + (control is DataDynamics.ActiveReports.TextBox ? ((DataDynamics.ActiveReports.TextBox)control).Text + " = " + control.DataField : control is DataDynamics.ActiveReports.Label ? ((DataDynamics.ActiveReports.Label)control).Text : control.GetType().Name)
                        + string.Format(System.Globalization.CultureInfo.InvariantCulture, " at {0:0.###},{1:0.###} size {2:0.###}x{3:0.###}", control.Left, control.Top, control.Width, control.Height));
            }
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
