/*
 * Shows one checkbox per steel object kind, checked from the template, plus the two summary names
 * read from the template XML. On OK the checks become a bit mask, and the three values are written
 * into the ReportType node of a fresh parse of the XML. The XML goes back to the template, with
 * the new mask, only if at least one value changed. The caller reads TemplateIsDirty and
 * bomTemplate afterwards; bomTemplate is the same object that was passed in, changed in place.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// Edits what a template's report contains (its &lt;ReportType&gt;): the kinds of object listed
    /// (the VisibleItems bit mask) and the summary names of beams and plates.
    /// </summary>
    public class frmReportContent : Form
    {
        CheckedListBox listItems = new CheckedListBox();
        TextBox txtSumBeam = new TextBox();
        TextBox txtSumPlate = new TextBox();
        Button btnOK = new Button();
        Button btnCancel = new Button();
        BomTemplate m_bomTemplate;
        /// <summary>
        /// Set only in btnOK_Click, when a value differs from what the XML held.
        /// </summary>
        bool m_bDirty;

        public frmReportContent(BomTemplate template)
        {
            m_bomTemplate = template;
            Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kMnu_ReportContains, "Report contains..");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(330, 400);
            // Runs from kBeam up to but not including kLast, so entry i stands for kBeam + i.
            // Substring(1) drops the first letter of the enum name, so kBeam shows as Beam.
            for (eSteelObjects item = eSteelObjects.kBeam; item < eSteelObjects.kLast; item++)
                listItems.Items.Add(item.ToString().Substring(1), template.IsItemPresent(item));
            listItems.CheckOnClick = true;
            listItems.SetBounds(10, 10, 310, 270);
            txtSumBeam.Text = ReportTypeValue("SumBeam");
            txtSumPlate.Text = ReportTypeValue("SumPlate");
            Label lblSumBeam = new Label { Text = "Beam summary" };
            Label lblSumPlate = new Label { Text = "Plate summary" };
            lblSumBeam.SetBounds(10, 293, 110, 20);
            txtSumBeam.SetBounds(120, 290, 200, 24);
            lblSumPlate.SetBounds(10, 323, 110, 20);
            txtSumPlate.SetBounds(120, 320, 200, 24);
            btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
            btnOK.SetBounds(150, 365, 80, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
            btnCancel.SetBounds(240, 365, 80, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listItems, lblSumBeam, txtSumBeam, lblSumPlate, txtSumPlate, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Parses the template XML on every call and returns the text of the named child of the
        /// first ReportType element found anywhere, or an empty string when there is none.
        /// </summary>
        string ReportTypeValue(string name)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(m_bomTemplate.getTemplate().Xml);
            XmlNode node = xml.SelectSingleNode("//ReportType/" + name);
            return node == null ? "" : node.InnerText;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            int mask = 0;
            for (int i = 0; i < listItems.Items.Count; i++)
                if (listItems.GetItemChecked(i))
                    mask |= 1 << ((int)eSteelObjects.kBeam + i);
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(m_bomTemplate.getTemplate().Xml);
            XmlNode reportType = xml.SelectSingleNode("//ReportType");
            string[,] values = { { "VisibleItems", mask.ToString() }, { "SumBeam", txtSumBeam.Text }, { "SumPlate", txtSumPlate.Text } };
            for (int i = 0; i < values.GetLength(0); i++)
            {
                // A missing element is appended; an empty value then equals the new element's
                // empty text and does not count as a change.
                XmlNode node = reportType.SelectSingleNode(values[i, 0]) ?? reportType.AppendChild(xml.CreateElement(values[i, 0]));
                // Comparing first means that pressing OK with nothing changed does not mark the
                // template dirty.
                if (node.InnerText != values[i, 1])
                {
                    node.InnerText = values[i, 1];
                    m_bDirty = true;
                }
            }
            if (m_bDirty)
            {
                // The re-serialised document replaces the template's XML, and the mask field gets
                // the same value written as VisibleItems.
                m_bomTemplate.getTemplate().Xml = xml.InnerXml;
                m_bomTemplate.m_nPresentItemMask = mask;
            }
            DialogResult = DialogResult.OK;
        }

        public bool TemplateIsDirty
        {
            get { return m_bDirty; }
        }

        public BomTemplate bomTemplate
        {
            get { return m_bomTemplate; }
        }
    }
}
