/*
 * Loads the export file once in the constructor and lists every Template element as a checked
 * entry. It also offers the destinations open to the user. On OK, each checked entry is found
 * again in m_templates by its list index, and its report type is saved to the destination. Any
 * template of that name under that type lends its key, and the template is saved there. The list
 * entries and m_templates must therefore stay in the same order.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// Reads an export file (see frmExportTemplates) and saves the templates checked into the
    /// database chosen (Advance only in DSCMode), adding their report type when it is missing there;
    /// a template of the same name and type is replaced.
    /// </summary>
    public class frmImportTemplates : Form
    {
        CheckedListBox listTemplates = new CheckedListBox();
        ComboBox cmbDestination = new ComboBox();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        /// <summary>
        /// Same order as the list entries; btnOK_Click relies on this to turn a checked index into
        /// its element.
        /// </summary>
        XmlNodeList m_templates;

        public frmImportTemplates(string strImportFile, bool bAdvanceEdit, string strLicence)
        {
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kTemplateImport, "Import templates") + " - " + strImportFile;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 360);
            XmlDocument import = new XmlDocument();
            import.XmlResolver = null;
            import.Load(strImportFile);
            // Reads only Template elements directly under a root Templates element, so a file with
            // another root gives an empty list.
            m_templates = import.SelectNodes("/Templates/Template");
            foreach (XmlElement template in m_templates)
                listTemplates.Items.Add(template.GetAttribute("sRunName") + " (" + template.GetAttribute("ReportTypeName") + ")", true);
            listTemplates.CheckOnClick = true;
            listTemplates.SetBounds(10, 10, 400, 270);
            cmbDestination.DropDownStyle = ComboBoxStyle.DropDownList;
            if (bAdvanceEdit)
                cmbDestination.Items.Add(eReportLocation.kAdvance);
            cmbDestination.Items.Add(eReportLocation.kUser);
            if (BomDbAccess.m_project != null)
                cmbDestination.Items.Add(eReportLocation.kProject);
            // User is always added, so the drop-down always has a selection and the cast in
            // btnOK_Click gets a value.
            cmbDestination.SelectedItem = eReportLocation.kUser;
            cmbDestination.SetBounds(10, 290, 400, 24);
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(240, 326, 80, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(330, 326, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listTemplates, cmbDestination, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            eReportLocation location = (eReportLocation)cmbDestination.SelectedItem;
            foreach (int index in listTemplates.CheckedIndices)
            {
                XmlElement element = (XmlElement)m_templates[index];
                int reportType = int.Parse(element.GetAttribute("ReportType"));
                BomDbAccess.saveReportType(location, reportType, element.GetAttribute("ReportTypeName"), int.Parse(element.GetAttribute("Category")), element.GetAttribute("CategoryName"));
                DSCROOTSCOMLib.Template template = new DSCROOTSCOMLib.TemplateClass();
                // If several existing templates share the name, the last one's key is kept; with
                // no match, Key keeps the new object's default.
                foreach (BomDbKeyNamePair existing in BomDbAccess.GetTemplatesByType(location, reportType))
                    if (existing.Name == element.GetAttribute("sRunName"))
                        template.Key = existing.id;
                template.sRunName = element.GetAttribute("sRunName");
                // Category carries the report type number here, the same number the search above
                // used.
                template.Category = reportType;
                template.Xml = element.InnerText;
                BomDbAccess.SaveTemplate(location, template);
            }
            // If one template fails, for example with a non-numeric ReportType, the exception
            // stops the loop and the templates saved before it stay saved.
            DialogResult = DialogResult.OK;
        }
    }
}
