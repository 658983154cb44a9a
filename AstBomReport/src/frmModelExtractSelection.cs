/*
 * Shows one row per extract with its name, file and date, with the first row selected. The dialog
 * closes with OK from the button or from a double-click while a row is selected.
 * getModelExtractKey maps the selected row back to an extract through m_extracts; this works
 * because rows are added in array order and never sorted.
 */
using System;
using System.Windows.Forms;

namespace AstBomReport
{
    /// <summary>Lets the user pick the model extract of the project the chosen template runs on.</summary>
    public class frmModelExtractSelection : Form
    {
        ListView listExtracts = new ListView();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        /// <summary>
        /// Indexed in step with the list rows.
        /// </summary>
        BomDbModelExtractData[] m_extracts;

        public frmModelExtractSelection(string strModelPath, BomDbModelExtractData[] extracts)
        {
            m_extracts = extracts;
            Text = "Model extract - " + strModelPath;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 260);
            listExtracts.View = View.Details;
            listExtracts.FullRowSelect = true;
            listExtracts.MultiSelect = false;
            // Keeps the selected row visible while focus is on a button.
            listExtracts.HideSelection = false;
            listExtracts.Columns.Add("Name", 160);
            listExtracts.Columns.Add("File", 180);
            listExtracts.Columns.Add("Date", 100);
            foreach (BomDbModelExtractData extract in extracts)
                listExtracts.Items.Add(new ListViewItem(new string[] { extract.sRunName, extract.sFilenameOrURL, extract.Date }));
            // Preselecting the first row lets OK return a key without a click; an empty array
            // leaves nothing selected.
            if (listExtracts.Items.Count > 0)
                listExtracts.Items[0].Selected = true;
            listExtracts.SetBounds(10, 10, 440, 205);
            listExtracts.DoubleClick += delegate { if (listExtracts.SelectedIndices.Count > 0) DialogResult = DialogResult.OK; };
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(280, 225, 80, 26);
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(370, 225, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listExtracts, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>The key of the extract chosen, or -1.</summary>
        public int getModelExtractKey()
        {
            // With the second row selected this returns m_extracts[1].Key; OK with no rows or no
            // selection gives -1.
            return listExtracts.SelectedIndices.Count > 0 ? m_extracts[listExtracts.SelectedIndices[0]].Key : -1;
        }
    }
}
