/*
 * A user control that shows the joint's design settings as a column of combo boxes and keeps each
 * one in step with the joint's module-specific data. The constructor builds the rows. setJoint
 * must then be called with the module: it loads each stored value, falling back to configuration
 * defaults, and only afterwards hooks a handler that writes each new selection back to the joint.
 */
using System;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>The settings page: the design settings the module stores for the joint, written back as they change.</summary>
    public partial class NAStandardDlg : UserControl
    {
        private INodeStressAppModule m_Module;
        private bool m_bMomentConnection;
        private TableLayoutPanel m_Table;
        private ComboBox m_Standard, m_ThreadCondition, m_Electrode, m_LoadSource, m_UniformLoad, m_UFLType, m_BoltCheckMethod, m_MomentType;

        /// <param name="bMomentConnection">The joint carries moment: the moment type is shown.</param>
        public NAStandardDlg(bool bMomentConnection)
        {
            // InitializeComponent reads this flag, so it must be set before that call.
            m_bMomentConnection = bMomentConnection;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_Table = DialogRows.Table();
            m_Standard = DialogRows.Add(m_Table, "Design standard", DialogRows.Choices("LRFD", "ASD"));
            m_ThreadCondition = DialogRows.Add(m_Table, "Bolt threads", DialogRows.Choices("Included (N)", "Excluded (X)"));
            m_Electrode = DialogRows.Add(m_Table, "Weld electrode", DialogRows.Choices("E60", "E70", "E80"));
            m_LoadSource = DialogRows.Add(m_Table, "Loads", DialogRows.Choices("From the loading cases", "From the beam's uniform load"));
            m_UniformLoad = DialogRows.Add(m_Table, "Uniform load shear", DialogRows.Choices("Web shear strength", "Reaction at design moment"));
            m_UFLType = DialogRows.Add(m_Table, "Design moment", DialogRows.Choices("Plastic", "Elastic"));
            m_BoltCheckMethod = DialogRows.Add(m_Table, "Eccentric bolts", DialogRows.Choices("Coefficient C", "Elastic method"));
            m_MomentType = DialogRows.Add(m_Table, "Moment type", DialogRows.Choices("Flexible", "Rigid"));
            m_MomentType.Visible = m_bMomentConnection;
            Controls.Add(m_Table);
            Size = new System.Drawing.Size(460, 300);
            Text = "Design settings";
        }

        public void setJoint(INodeStressAppModule module)
        {
            // Stored first because Bind uses m_Module both for the initial load and in its
            // write-back handler.
            m_Module = module;
            string electrode;
            int standard, uniformLoad, uflType, momentType, boltCheckMethod;
            Utils.getConfigurationData(out electrode, out standard, out uniformLoad, out uflType, out momentType, out boltCheckMethod);
            Bind(m_Standard, "DefaultNAStandard", standard);
            Bind(m_ThreadCondition, "BoltThreadCondition", 0);
            Bind(m_LoadSource, "AutomaticValues", 1);
            Bind(m_UniformLoad, "DefaultUniformLoad", uniformLoad);
            Bind(m_UFLType, "UFLType", uflType);
            Bind(m_BoltCheckMethod, "BoltCheckMethod", boltCheckMethod);
            Bind(m_MomentType, "MomentType", momentType);
            // The electrode is kept as the item's text, unlike the settings bound through Bind,
            // which are stored as indexes.
            m_Electrode.SelectedItem = (string)Utils.getJointNSAModuleSpecificData(module.Joint, module, "WeldElectrode", electrode);
            m_Electrode.SelectedIndexChanged += (s, e) => module.Joint.SetJointNSAModuleSpecificData(module, "WeldElectrode", (string)m_Electrode.SelectedItem);
        }

        private void Bind(ComboBox combo, string name, int defaultValue)
        {
            // The index is set before the handler is subscribed, so this initial load is not
            // written back to the joint.
            combo.SelectedIndex = (int)Utils.getJointNSAModuleSpecificData(m_Module.Joint, m_Module, name, defaultValue);
            combo.SelectedIndexChanged += (s, e) => m_Module.Joint.SetJointNSAModuleSpecificData(m_Module, name, combo.SelectedIndex);
        }
    }
}
