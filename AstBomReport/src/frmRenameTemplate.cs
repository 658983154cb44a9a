/*
 * Shows the current name for editing and closes on OK only if the trimmed name is not empty. A
 * changed name must also match no template in the location's list; a clash shows a message and
 * keeps the dialog open. The caller reads the new name from RunName.
 */
using System;
using System.Windows.Forms;

namespace AstBomReport
{
    /// <summary>Asks a new name for the template; a name another template of the same database has is refused.</summary>
    public class frmRenameTemplate : Form
    {
        TextBox txtName = new TextBox();
        Label lblMessage = new Label();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        eReportLocation m_location;
        string m_strOldName;

        public frmRenameTemplate(eReportLocation location, string strRunName)
        {
            m_location = location;
            m_strOldName = strRunName;
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kTemplateRename, "Rename template");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 100);
            txtName.Text = strRunName;
            txtName.SetBounds(10, 10, 340, 24);
            lblMessage.SetBounds(10, 40, 340, 20);
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(180, 66, 80, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(270, 66, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtName, lblMessage, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            string name = RunName;
            // An empty or blank name keeps the dialog open and shows no message.
            if (name.Length == 0)
                return;
            // An unchanged name skips the search, so the template is not refused for its own name.
            // The comparison is exact, so renaming Beam to beam passes.
            if (name != m_strOldName)
                foreach (BomDbKeyNamePair template in BomDbAccess.GetTemplatesList(m_location))
                    if (template.Name == name)
                    {
                        lblMessage.Text = "A template of this name exists.";
                        return;
                    }
            DialogResult = DialogResult.OK;
        }

        public string RunName
        {
            // Trimmed on every read, which gives the same value btnOK_Click checked.
            get { return txtName.Text.Trim(); }
        }
    }
}
