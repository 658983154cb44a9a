using System;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>
    /// The single side end plate's situation dialog: the bolts and the plate clearance presizing
    /// starts from. OK writes them as the situation values the module takes over; read-only shows
    /// them only.
    /// </summary>
    public partial class SingleSideEndPlateParametersDlg : Form
    {
        private INodeStressAppModule m_Module;
        private TableLayoutPanel m_Table;
        private TextBox m_BoltsStandard, m_BoltsMaterial, m_BoltsSet, m_BoltsDiameter, m_PlateClearance;
        private Button m_OK, m_Cancel;

        public SingleSideEndPlateParametersDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_Table = DialogRows.Table();
            m_BoltsStandard = DialogRows.Add(m_Table, "Bolt standard", new TextBox());
            m_BoltsMaterial = DialogRows.Add(m_Table, "Bolt material", new TextBox());
            m_BoltsSet = DialogRows.Add(m_Table, "Bolt set", new TextBox());
            m_BoltsDiameter = DialogRows.Add(m_Table, "Bolt diameter (mm)", new TextBox());
            m_PlateClearance = DialogRows.Add(m_Table, "Plate clearance (mm)", new TextBox());
            m_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            m_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            m_Table.Controls.Add(m_OK);
            m_Table.Controls.Add(m_Cancel);
            m_OK.Click += OnOK;
            Controls.Add(m_Table);
            AcceptButton = m_OK;
            CancelButton = m_Cancel;
            ClientSize = new System.Drawing.Size(460, 240);
            Text = "Single side end plate situation";
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void setJoint(INodeStressAppModule module, bool bReadOnly)
        {
            m_Module = module;
            m_BoltsStandard.Text = Value("BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
            m_BoltsMaterial.Text = Value("BoltsMaterial", Utils.getDefaultSTR("C401_Material"));
            m_BoltsSet.Text = Value("BoltsSet", Utils.getDefaultSTR("C401_Garnitur"));
            m_BoltsDiameter.Text = DialogRows.Text(Value("BoltsDiameter", Utils.getDefaultDBL("C401_Diameter")));
            m_PlateClearance.Text = DialogRows.Text(Value("PlateClearance", 0.0));
            foreach (Control control in m_Table.Controls)
                if (control is TextBox)
                    control.Enabled = !bReadOnly;
            m_OK.Enabled = !bReadOnly;
        }

        /// <summary>The situation value, else the joint's parameter, else the default.</summary>
        private T Value<T>(string name, T defaultValue)
        {
            object situation = m_Module.Joint.GetSituationParam(name);
            return situation != null ? (T)Convert.ChangeType(situation, typeof(T)) : (T)Utils.getJointParameter(m_Module.Joint, name, defaultValue);
        }

        private void OnOK(object sender, EventArgs e)
        {
            StressModuleJoint joint = m_Module.Joint;
            joint.SetSituationParam(m_BoltsStandard.Text, "BoltsStandard");
            joint.SetSituationParam(m_BoltsMaterial.Text, "BoltsMaterial");
            joint.SetSituationParam(m_BoltsSet.Text, "BoltsSet");
            joint.SetSituationParam(DialogRows.Number(m_BoltsDiameter.Text, 0), "BoltsDiameter");
            joint.SetSituationParam(DialogRows.Number(m_PlateClearance.Text, 0), "PlateClearance");
        }
    }
}
