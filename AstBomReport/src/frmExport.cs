/*
 * A modal export dialog for the document shown in a frmViewerForm. The caller must set ParentFrm
 * before showing it: the setter selects the first format, which fires the handler that proposes a
 * file name from the viewer's BOM directory. Export creates the target folder if needed, writes
 * HTML or text with the ActiveReports exporters, and closes with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AstBomReport
{
    /// <summary>
    /// Exports the document shown in the viewer, as HTML or text, to a file of the report's BOM
    /// folder (or beside the .rdf shown).
    /// </summary>
    public class frmExport : Form
    {
        ComboBox cmbFormat = new ComboBox();
        TextBox txtFile = new TextBox();
        Button btnExport = new Button();
        Button btnCancel = new Button();
        frmViewerForm m_parent;

        public frmExport()
        {
            Text = BomDbAccess.getPrompt(24120, "Export");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 110);
            cmbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFormat.Items.AddRange(new object[] { "HTML (*.html)", "Text (*.txt)" });
            cmbFormat.SetBounds(10, 10, 400, 24);
            cmbFormat.SelectedIndexChanged += new EventHandler(cmbFormat_SelectedIndexChanged);
            txtFile.SetBounds(10, 40, 400, 24);
            btnExport.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnExport.SetBounds(240, 75, 80, 26);
            btnExport.Click += new EventHandler(btnExport_Click);
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(330, 75, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { cmbFormat, txtFile, btnExport, btnCancel });
            AcceptButton = btnExport;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// m_parent is stored before the index is set, because setting SelectedIndex raises
        /// SelectedIndexChanged, which reads m_parent.
        /// </summary>
        public frmViewerForm ParentFrm
        {
            set
            {
                m_parent = value;
                cmbFormat.SelectedIndex = 0;
            }
        }

        void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null directory is treated as "", which yields \Report plus the chosen extension.
            string folder = m_parent.getBomDirectory() ?? "";
            // A value ending in .rdf loses that extension, so Job.rdf becomes Job.html. Any other
            // value is treated as a folder, so Bom becomes Bom\Report.txt.
            string file = folder.EndsWith(".rdf", StringComparison.OrdinalIgnoreCase) ? Path.ChangeExtension(folder, null) : folder + "\\Report";
            txtFile.Text = file + (cmbFormat.SelectedIndex == 0 ? ".html" : ".txt");
        }

        void btnExport_Click(object sender, EventArgs e)
        {
            // A bare file name has no directory and skips creation. CreateDirectory does nothing
            // when the folder already exists.
            string directory = Path.GetDirectoryName(txtFile.Text);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            // Index 0 is the HTML entry, matching the order in which the formats were added to the
            // list.
            if (cmbFormat.SelectedIndex == 0)
                new DataDynamics.ActiveReports.Export.Html.HtmlExport().Export(m_parent.GetReportDoc, txtFile.Text);
            else
                new DataDynamics.ActiveReports.Export.Text.TextExport().Export(m_parent.GetReportDoc, txtFile.Text);
            // Reached only after the export call returns, so the dialog closes with OK once the
            // file is written.
            DialogResult = DialogResult.OK;
        }
    }
}
