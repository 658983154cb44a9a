/*
 * Loads the project's item tokens into m_tokens and lists the run names of tokens that have a data
 * field and are not already shown in the detail section. TokenRunName gives the selected name, and
 * TokenData looks that name up again in m_tokens for its data field. OK with nothing selected
 * gives empty strings from both.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace AstBomReport
{
    /// <summary>Chooses the item token a group header groups by; the tokens the detail section shows are left out.</summary>
    public class frmTemplateGrouping : Form
    {
        ListBox listTokens = new ListBox();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        DataRowCollection m_tokens;

        public frmTemplateGrouping(string[] detailTokens)
        {
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kGroupBy, "Group by");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 250);
            // Filled through the ref argument; the list and both getters read these rows.
            BomDbAccess.LoadTokensFromAstorProject(false, ref m_tokens);
            foreach (DataRow token in m_tokens)
                if (!Convert.IsDBNull(token["DataField"]) && Array.IndexOf(detailTokens, token["RunName"].ToString()) < 0)
                    listTokens.Items.Add(token["RunName"].ToString());
            listTokens.SetBounds(10, 10, 280, 200);
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(120, 218, 80, 26);
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(210, 218, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listTokens, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string TokenRunName
        {
            get { return listTokens.SelectedItem == null ? "" : (string)listTokens.SelectedItem; }
        }

        /// <summary>The data field (relative to the record) of the token chosen.</summary>
        public string TokenData
        {
            get
            {
                // The first row with the selected run name wins; no selection or no match gives an
                // empty string.
                foreach (DataRow token in m_tokens)
                    if (token["RunName"].ToString() == TokenRunName)
                        return token["DataField"].ToString();
                return "";
            }
        }
    }
}
