/*
 * A modal dialog built entirely in code that asks for the name of a template copy and the location
 * it should go to. The caller shows it and, when it returns OK, reads the trimmed name and the
 * chosen location. OK closes the dialog only when the name is not blank; Cancel or Escape closes
 * it with Cancel.
 */
using System;
using System.Windows.Forms;

namespace AstBomReport
{
    /// <summary>Asks the name of a copy of the template and the database it goes to (Advance only in DSCMode).</summary>
    public class frmCloneTemplate : Form
    {
        TextBox txtName = new TextBox();
        ComboBox cmbDestination = new ComboBox();
        Button btnOK = new Button();
        Button btnCancel = new Button();

        public frmCloneTemplate(string strProposedName, bool bAdvanceEdit)
        {
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kTemplateCopy, "Copy template");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 110);
            txtName.Text = strProposedName;
            txtName.SetBounds(10, 10, 340, 24);
            cmbDestination.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDestination.SetBounds(10, 42, 340, 24);
            // The Advance location is offered only when the caller allows it. User is always
            // offered and preselected. Project is offered only while BomDbAccess.m_project is set.
            if (bAdvanceEdit)
                cmbDestination.Items.Add(eReportLocation.kAdvance);
            cmbDestination.Items.Add(eReportLocation.kUser);
            if (BomDbAccess.m_project != null)
                cmbDestination.Items.Add(eReportLocation.kProject);
            // The preselection means a location is chosen even when the user never opens the list,
            // and DropDownList stops free text being typed.
            cmbDestination.SelectedItem = eReportLocation.kUser;
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(180, 76, 80, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(270, 76, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtName, cmbDestination, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// A blank or whitespace-only name leaves the dialog open without any message.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            if (txtName.Text.Trim().Length > 0)
                DialogResult = DialogResult.OK;
        }

        public string getTemplateName()
        {
            // Trimmed in the same way as the check in btnOK_Click, so the returned name is the one
            // that passed it.
            return txtName.Text.Trim();
        }

        public eReportLocation getDestinationDSN()
        {
            // The list holds eReportLocation values themselves, so the selected item casts
            // straight back.
            return (eReportLocation)cmbDestination.SelectedItem;
        }
    }
}
