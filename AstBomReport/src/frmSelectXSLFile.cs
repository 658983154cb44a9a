/*
 * Lists (none) plus every .xsl file name found in the folders of the semicolon-separated XSLTPath.
 * It adds the current file if no folder has it, then selects the current choice. Only file names
 * are listed and returned, never their folders. XSLFileName turns both (none) and no selection
 * into an empty string.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AstBomReport
{
    /// <summary>
    /// Chooses the XSL file the model extract is transformed with before a template runs: one of
    /// the .xsl files in the XSLTPath folders, or none. Read-only templates only show it.
    /// </summary>
    public class frmSelectXSLFile : Form
    {
        ListBox listFiles = new ListBox();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        /// <summary>
        /// Sentinel entry meaning no transform; never returned as a file name.
        /// </summary>
        const string None = "(none)";

        public frmSelectXSLFile(string strXSLFileName, bool bEditable)
        {
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kSelectXSLFile, "Select XSL-file");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 250);
            listFiles.Items.Add(None);
            // Empty entries from doubled or trailing semicolons are dropped, and folders that do
            // not exist are skipped.
            foreach (string folder in RegistryUtility.XSLTPath.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (Directory.Exists(folder))
                    foreach (string file in Directory.GetFiles(folder, "*.xsl"))
                        if (!listFiles.Items.Contains(Path.GetFileName(file)))
                            listFiles.Items.Add(Path.GetFileName(file));
            // Keeps a current file that is missing from every folder selectable, so opening the
            // dialog and confirming does not lose it.
            if (!string.IsNullOrEmpty(strXSLFileName) && !listFiles.Items.Contains(strXSLFileName))
                listFiles.Items.Add(strXSLFileName);
            listFiles.SelectedItem = string.IsNullOrEmpty(strXSLFileName) ? None : strXSLFileName;
            // When the template is not editable, only Cancel is enabled, so the dialog just shows
            // the choice.
            listFiles.Enabled = bEditable;
            listFiles.SetBounds(10, 10, 340, 200);
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(180, 218, 80, 26);
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Enabled = bEditable;
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(270, 218, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listFiles, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>The file chosen; empty for none.</summary>
        public string XSLFileName
        {
            get { return (string)listFiles.SelectedItem == None || listFiles.SelectedItem == null ? "" : (string)listFiles.SelectedItem; }
        }
    }
}
