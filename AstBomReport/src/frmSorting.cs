/*
 * Loads the existing Sort elements into a list of keys and fills the field picker with the last
 * path segment of each bound report text box's data field. The user can then add, remove, flip and
 * move keys. List items are SortKey objects whose ToString gives the shown text. On OK, only when
 * bUpdateXml is set and a node was given, the Sorting node is emptied. It is then refilled with
 * one Sort element per key, in list order.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// Edits the sort keys of a section (&lt;Sort key dir/&gt; under the template's Sorting or MPSorting
    /// node): the keys offered are the data fields of the section's text boxes; the node is
    /// rewritten on OK when the caller asks for it.
    /// </summary>
    public class frmSorting : Form
    {
        ListBox listKeys = new ListBox();
        ComboBox cmbFields = new ComboBox();
        Button btnAdd = new Button();
        Button btnRemove = new Button();
        Button btnDirection = new Button();
        Button btnUp = new Button();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        /// <summary>
        /// May be null; the dialog then starts with no keys and OK writes nothing.
        /// </summary>
        XmlNode m_sortingNode;
        bool m_bUpdateXml;

        public frmSorting(DataDynamics.ActiveReports.ControlCollection controls, XmlNode sortingNode, bool bDetail, bool bUpdateXml)
        {
            m_sortingNode = sortingNode;
            m_bUpdateXml = bUpdateXml;
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kMnu_Sorting, "Sorting") + (bDetail ? "" : " (main parts)");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(400, 250);
            if (sortingNode != null)
                foreach (XmlNode sort in sortingNode.SelectNodes("Sort"))
                    listKeys.Items.Add(new SortKey(sort.Attributes["key"] == null ? "" : sort.Attributes["key"].Value,
                        sort.Attributes["dir"] != null && sort.Attributes["dir"].Value == "Down"));
            for (int i = 0; i < controls.Count; i++)
            {
                DataDynamics.ActiveReports.TextBox textBox = controls[i] as DataDynamics.ActiveReports.TextBox;
                // Only text boxes with a data field count, and data fields starting with // are
                // skipped.
                if (textBox == null || string.IsNullOrEmpty(textBox.DataField) || textBox.DataField.StartsWith("//"))
                    continue;
                // Fields of a group header read their record's parent ("../MNum"); the key is the name.
                string key = textBox.DataField.Substring(textBox.DataField.LastIndexOf('/') + 1);
                // Two text boxes bound to the same field offer the key only once.
                if (!cmbFields.Items.Contains(key))
                    cmbFields.Items.Add(key);
            }
            cmbFields.DropDownStyle = ComboBoxStyle.DropDownList;
            // With no usable fields nothing is selected, and Add does nothing.
            if (cmbFields.Items.Count > 0)
                cmbFields.SelectedIndex = 0;
            listKeys.SetBounds(10, 10, 260, 200);
            cmbFields.SetBounds(280, 10, 110, 24);
            btnAdd.Text = "Add";
            btnAdd.SetBounds(280, 40, 110, 26);
            // New keys sort up, are selected at once, and may repeat a key already in the list.
            btnAdd.Click += delegate { if (cmbFields.SelectedItem != null) listKeys.SelectedIndex = listKeys.Items.Add(new SortKey((string)cmbFields.SelectedItem, false)); };
            btnRemove.Text = "Remove";
            btnRemove.SetBounds(280, 72, 110, 26);
            btnRemove.Click += delegate { if (listKeys.SelectedIndex >= 0) listKeys.Items.RemoveAt(listKeys.SelectedIndex); };
            btnDirection.Text = "Up / Down";
            btnDirection.SetBounds(280, 104, 110, 26);
            btnDirection.Click += new EventHandler(btnDirection_Click);
            btnUp.Text = "Move up";
            btnUp.SetBounds(280, 136, 110, 26);
            btnUp.Click += new EventHandler(btnUp_Click);
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(220, 218, 80, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(310, 218, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listKeys, cmbFields, btnAdd, btnRemove, btnDirection, btnUp, btnOK, btnCancel });
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Holds one key and its direction; ToString gives the list text, for example MNum (Down).
        /// </summary>
        class SortKey
        {
            public string Key;
            public bool Down;
            public SortKey(string key, bool down) { Key = key; Down = down; }
            public override string ToString() { return Key + (Down ? " (Down)" : " (Up)"); }
        }

        void btnDirection_Click(object sender, EventArgs e)
        {
            int index = listKeys.SelectedIndex;
            if (index < 0)
                return;
            SortKey key = (SortKey)listKeys.Items[index];
            key.Down = !key.Down;
            // Assigning the same object back makes the list redraw the entry with its new ToString
            // text; changing the field alone would leave the old text showing.
            listKeys.Items[index] = key;
        }

        void btnUp_Click(object sender, EventArgs e)
        {
            int index = listKeys.SelectedIndex;
            // Nothing selected (-1) and the first entry (0) both have nowhere to move.
            if (index < 1)
                return;
            object key = listKeys.Items[index];
            listKeys.Items.RemoveAt(index);
            listKeys.Items.Insert(index - 1, key);
            // Removing the item cleared the selection, so it is set again on the moved key.
            listKeys.SelectedIndex = index - 1;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            if (m_bUpdateXml && m_sortingNode != null)
            {
                // RemoveAll also drops the node's attributes, not only its old Sort children.
                m_sortingNode.RemoveAll();
                foreach (SortKey key in listKeys.Items)
                {
                    XmlElement sort = m_sortingNode.OwnerDocument.CreateElement("Sort");
                    sort.SetAttribute("key", key.Key);
                    sort.SetAttribute("dir", key.Down ? "Down" : "Up");
                    m_sortingNode.AppendChild(sort);
                }
            }
            // When XML updates are off, this form writes the choices nowhere.
            DialogResult = DialogResult.OK;
        }
    }
}
