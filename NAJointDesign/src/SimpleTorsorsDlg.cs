/*
 * A page that shows the moment, axial force and shear of the module's "SimpleMaxTorsor" loading
 * case and writes each edit straight back into that case. setJoint has to be called after
 * construction: it stores the module, fills the boxes and attaches the handlers, and until then no
 * box is linked to anything. The case is looked up by name again on every edit, so the page finds
 * whatever case carries that name at that moment.
 */
using System;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>
    /// The simple loads page: the "SimpleMaxTorsor" case's moment, axial force and shear, and whether
    /// the module recalculates it; written back as they are edited.
    /// </summary>
    public partial class SimpleTorsorsDlg : UserControl
    {
        private INodeStressAppModule m_Module;
        private bool m_bMomentConnection;
        private TableLayoutPanel m_Table;
        private TextBox m_M, m_N, m_T;
        private CheckBox m_Recalculate;

        /// <param name="bMomentConnection">The joint carries moment: the moment can be edited.</param>
        public SimpleTorsorsDlg(bool bMomentConnection)
        {
            m_bMomentConnection = bMomentConnection;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_Table = DialogRows.Table();
            m_M = DialogRows.Add(m_Table, "Moment M (N·m)", new TextBox { ReadOnly = !m_bMomentConnection });
            m_N = DialogRows.Add(m_Table, "Axial force N (N)", new TextBox());
            m_T = DialogRows.Add(m_Table, "Shear T (N)", new TextBox());
            m_Recalculate = DialogRows.Add(m_Table, "Recalculate", new CheckBox());
            Controls.Add(m_Table);
            Size = new System.Drawing.Size(460, 200);
            Text = "Simple loads";
        }

        public void setJoint(INodeStressAppModule module)
        {
            m_Module = module;
            // Box order M, N, T must match the order of the case's efforts, because box i reads
            // and writes effort i.
            var boxes = new[] { m_M, m_N, m_T };
            IJointLoadingCase simple = SimpleCase();
            for (int i = 0; i < 3; i++)
            {
                // A copy per iteration, because the for-loop variable is shared and each handler
                // must capture its own index.
                int index = i;
                // Boxes are filled only when the case exists with exactly three efforts; otherwise
                // they keep their text, and edits are not stored either.
                if (simple != null && simple.JointEfforts.Count == 3)
                    boxes[i].Text = DialogRows.Text(Convert.ToDouble(((IJointEffort)simple.JointEfforts[i]).value));
                // The text is set before the handler is attached, so filling the boxes does not
                // write anything back.
                boxes[i].TextChanged += (s, e) =>
                {
                    IJointLoadingCase loadingCase = SimpleCase();
                    if (loadingCase != null && loadingCase.JointEfforts.Count == 3)
                    {
                        var effort = (IJointEffort)loadingCase.JointEfforts[index];
                        effort.value = DialogRows.Number(boxes[index].Text, Convert.ToDouble(effort.value));
                    }
                };
            }
            // The flag is the module's own, outside the host's interfaces.
            var flag = module.GetType().GetProperty("RecalculateSimpleMaxTorsor");
            // Without the property, the checkbox stays unchecked and unlinked; with it, any
            // nonzero int shows as checked and a change writes back 1 or 0.
            if (flag != null)
            {
                m_Recalculate.Checked = (int)flag.GetValue(module) != 0;
                m_Recalculate.CheckedChanged += (s, e) => flag.SetValue(module, m_Recalculate.Checked ? 1 : 0);
            }
        }

        private IJointLoadingCase SimpleCase()
        {
            // Returns null when the host gives no case list or no case has that name.
            IJointLoadingCases cases = m_Module.Joint.GetJointNSAModuleLoadingCases(m_Module);
            for (int i = 0; cases != null && i < cases.Count; i++)
                if (((IJointLoadingCase)cases[i]).Name == "SimpleMaxTorsor")
                    return (IJointLoadingCase)cases[i];
            return null;
        }
    }
}
