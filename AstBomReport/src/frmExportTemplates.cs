/*
 * Copies the designer's template tree into a tree with check boxes, lets the user pick templates
 * and a target path, and writes the picked templates out on OK. The tree has four levels:
 * location, category, report type, then one node per template. Each level's Tag holds its id as a
 * string. Checking a node passes down through AfterCheck, and browsing only fills the path box.
 * btnOK_Click walks all four levels, loads each checked template, then saves the document and
 * remembers the path.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// Writes the templates checked in a copy of the designer's tree to an export file (*.temp):
    /// &lt;Templates&gt; with one &lt;Template&gt; per template, holding its name, report type and
    /// category (ids and names) and its XML, which frmImportTemplates reads back.
    /// </summary>
    public class frmExportTemplates : Form
    {
        /// <summary>
        /// Holds clones of the caller's nodes, so checking nodes here never changes the designer's
        /// own tree.
        /// </summary>
        TreeView treeTemplates = new TreeView();
        TextBox txtFile = new TextBox();
        Button btnBrowse = new Button();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        /// <summary>
        /// Passed unchanged, together with the model name and licence below, to each BomTemplate
        /// built on OK.
        /// </summary>
        string m_strModelDirectory;
        string m_strModelName;
        string m_strLicence;

        public frmExportTemplates(string strModelDirectory, string strModelName, TreeNodeCollection reportNodes, string strLicence)
        {
            m_strModelDirectory = strModelDirectory;
            m_strModelName = strModelName;
            m_strLicence = strLicence;
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kTemplateExport, "Export templates");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 400);
            treeTemplates.CheckBoxes = true;
            // Each node is cloned with its children and Tag, because a TreeNode can sit in only
            // one tree at a time and the caller's nodes stay in the designer.
            foreach (TreeNode node in reportNodes)
                treeTemplates.Nodes.Add((TreeNode)node.Clone());
            treeTemplates.ExpandAll();
            treeTemplates.AfterCheck += new TreeViewEventHandler(treeTemplates_AfterCheck);
            treeTemplates.SetBounds(10, 10, 400, 310);
            // Starts from the path of the last successful export, which btnOK_Click stores back.
            txtFile.Text = Properties.Settings.Default.PathExport;
            txtFile.SetBounds(10, 330, 320, 24);
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(340, 329, 70, 26);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(240, 366, 80, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(330, 366, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { treeTemplates, txtFile, btnBrowse, btnOK, btnCancel });
            CancelButton = btnCancel;
        }

        /// <summary>Checking a location, category or type checks what it holds.</summary>
        void treeTemplates_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked here raises AfterCheck again for each child, so one click reaches
            // every template below the node, however deep.
            foreach (TreeNode child in e.Node.Nodes)
                child.Checked = e.Node.Checked;
        }

        void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = txtFile.Text;
            dialog.Filter = "Advance exports (*.temp)|*.temp|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
                txtFile.Text = dialog.FileName;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            XmlDocument export = new XmlDocument();
            export.AppendChild(export.CreateElement("Templates"));
            // Only fourth-level nodes are exported; a checked location or category matters only
            // through the cascade that checked its templates.
            foreach (TreeNode location in treeTemplates.Nodes)
                foreach (TreeNode category in location.Nodes)
                    foreach (TreeNode type in category.Nodes)
                        foreach (TreeNode node in type.Nodes)
                        {
                            if (!node.Checked)
                                continue;
                            // The template node's Tag is read as its key and the location's Tag as
                            // its eReportLocation value; both are parsed as integers, so a
                            // non-numeric Tag throws here.
                            BomTemplate template = new BomTemplate(int.Parse((string)node.Tag), (eReportLocation)int.Parse((string)location.Tag), -1, m_strModelDirectory, m_strModelName, 0, m_strLicence);
                            // A template that is not valid is left out of the file without a
                            // message.
                            if (!template.isValid())
                                continue;
                            XmlElement element = export.CreateElement("Template");
                            element.SetAttribute("sRunName", template.getTemplate().sRunName);
                            // Type and category ids and names travel with each template, so the
                            // import can re-create a report type the destination lacks.
                            element.SetAttribute("ReportType", (string)type.Tag);
                            element.SetAttribute("ReportTypeName", type.Text);
                            element.SetAttribute("Category", (string)category.Tag);
                            element.SetAttribute("CategoryName", category.Text);
                            // Stored as text, so the template's XML is escaped inside the element
                            // and the import gets the same string back from InnerText.
                            element.InnerText = template.getTemplate().Xml;
                            export.DocumentElement.AppendChild(element);
                        }
            // An existing file is overwritten; if saving throws, the path is not remembered and
            // the dialog stays open.
            export.Save(txtFile.Text);
            Properties.Settings.Default.PathExport = txtFile.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
