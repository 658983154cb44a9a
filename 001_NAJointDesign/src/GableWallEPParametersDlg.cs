using System;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>
    /// The gable wall end plate's situation dialog: the bolts presizing starts from. OK writes
    /// them as the situation values the module takes over; read-only shows them only.
    /// </summary>
    public partial class GableWallEPParametersDlg : Form
    {
        private INodeStressAppModule m_Module;
        private TableLayoutPanel m_Table;
        private TextBox m_BoltType, m_BoltGrade, m_BoltAssembly, m_BoltDiameter;
        private Button m_OK, m_Cancel;

        public GableWallEPParametersDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_Table = DialogRows.Table();
            m_BoltType = DialogRows.Add(m_Table, "Bolt standard", new TextBox());
            m_BoltGrade = DialogRows.Add(m_Table, "Bolt grade", new TextBox());
            m_BoltAssembly = DialogRows.Add(m_Table, "Bolt assembly", new TextBox());
            m_BoltDiameter = DialogRows.Add(m_Table, "Bolt diameter (mm)", new TextBox());
            m_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            m_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            m_Table.Controls.Add(m_OK);
            m_Table.Controls.Add(m_Cancel);
            m_OK.Click += OnOK;
            Controls.Add(m_Table);
            AcceptButton = m_OK;
            CancelButton = m_Cancel;
            ClientSize = new System.Drawing.Size(460, 200);
            Text = "Gable wall end plate situation";
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void setJoint(INodeStressAppModule module, bool bReadOnly)
        {
            m_Module = module;
            m_BoltType.Text = Value("BoltType", Utils.getDefaultSTR("C401_Norm"));
            m_BoltGrade.Text = Value("BoltGrade", Utils.getDefaultSTR("C401_Material"));
            m_BoltAssembly.Text = Value("BoltAssembly", Utils.getDefaultSTR("C401_Garnitur"));
            m_BoltDiameter.Text = DialogRows.Text(Value("BoltDiameter", Utils.getDefaultDBL("C401_Diameter")));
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
            joint.SetSituationParam(m_BoltType.Text, "BoltType");
            joint.SetSituationParam(m_BoltGrade.Text, "BoltGrade");
            joint.SetSituationParam(m_BoltAssembly.Text, "BoltAssembly");
            joint.SetSituationParam(DialogRows.Number(m_BoltDiameter.Text, 0), "BoltDiameter");
        }
    }
}
