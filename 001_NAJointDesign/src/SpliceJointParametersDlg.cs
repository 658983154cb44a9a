using System;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>
    /// The splice joint's situation dialog: the splice and connection types, the gaps and the
    /// web and flange bolts presizing starts from. OK writes them as the situation values the
    /// module takes over; read-only shows them only.
    /// </summary>
    public partial class SpliceJointParametersDlg : Form
    {
        /// <summary>The bolt groups, by the prefix of their parameters' names and suffix.</summary>
        private static readonly string[][] BoltGroups = { new[] { "WebBolts", "", "Web" }, new[] { "FlangeBolts", "Top", "Top flange" }, new[] { "FlangeBolts", "Bottom", "Bottom flange" } };

        private INodeStressAppModule m_Module;
        private TableLayoutPanel m_Table;
        private ComboBox m_TypeOfSplice, m_WebPlateConnectionType, m_FlangePlateConnectionTypeTop, m_FlangePlateConnectionTypeBottom;
        private TextBox m_GapTo1stBeam, m_GapTo2ndBeam;
        private TextBox[,] m_Bolts = new TextBox[3, 4];
        private Button m_OK, m_Cancel;

        public SpliceJointParametersDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            string[] flangeTypes = { "Connection plates", "Bolted connection plates", "Filler welds", "Full joint penetration welds" };
            m_Table = DialogRows.Table();
            m_TypeOfSplice = DialogRows.Add(m_Table, "Splice", DialogRows.Choices("Flanges and web", "Flanges", "Top flange and web", "Bottom flange and web"));
            m_WebPlateConnectionType = DialogRows.Add(m_Table, "Web plate", DialogRows.Choices("Bolted", "Welded to 1st beam", "Welded to 2nd beam", "Welded"));
            m_FlangePlateConnectionTypeTop = DialogRows.Add(m_Table, "Top flange plate", DialogRows.Choices(flangeTypes));
            m_FlangePlateConnectionTypeBottom = DialogRows.Add(m_Table, "Bottom flange plate", DialogRows.Choices(flangeTypes));
            m_GapTo1stBeam = DialogRows.Add(m_Table, "Gap to 1st beam (mm)", new TextBox());
            m_GapTo2ndBeam = DialogRows.Add(m_Table, "Gap to 2nd beam (mm)", new TextBox());
            for (int i = 0; i < 3; i++)
            {
                m_Bolts[i, 0] = DialogRows.Add(m_Table, BoltGroups[i][2] + " bolt standard", new TextBox());
                m_Bolts[i, 1] = DialogRows.Add(m_Table, BoltGroups[i][2] + " bolt material", new TextBox());
                m_Bolts[i, 2] = DialogRows.Add(m_Table, BoltGroups[i][2] + " bolt set", new TextBox());
                m_Bolts[i, 3] = DialogRows.Add(m_Table, BoltGroups[i][2] + " bolt diameter (mm)", new TextBox());
            }
            m_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            m_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            m_Table.Controls.Add(m_OK);
            m_Table.Controls.Add(m_Cancel);
            m_OK.Click += OnOK;
            Controls.Add(m_Table);
            AcceptButton = m_OK;
            CancelButton = m_Cancel;
            ClientSize = new System.Drawing.Size(460, 560);
            Text = "Splice joint situation";
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void setJoint(INodeStressAppModule module, bool bReadOnly)
        {
            m_Module = module;
            m_TypeOfSplice.SelectedIndex = Value("TypeOfSplice", (int)Constants.SpliceType.FlangeAndWebSplice);
            m_WebPlateConnectionType.SelectedIndex = Value("WebPlateConnectionType", (int)Constants.WebPlateConnectionType.BoltedPlate);
            m_FlangePlateConnectionTypeTop.SelectedIndex = Value("FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
            m_FlangePlateConnectionTypeBottom.SelectedIndex = Value("FlangePlateConnectionTypeBottom", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
            m_GapTo1stBeam.Text = DialogRows.Text(Value("GapTo1stBeam", 5.0));
            m_GapTo2ndBeam.Text = DialogRows.Text(Value("GapTo2ndBeam", 5.0));
            for (int i = 0; i < 3; i++)
            {
                m_Bolts[i, 0].Text = Value(BoltParameter(i, "Standard"), Utils.getDefaultSTR("C401_Norm"));
                m_Bolts[i, 1].Text = Value(BoltParameter(i, "Material"), Utils.getDefaultSTR("C401_Material"));
                m_Bolts[i, 2].Text = Value(BoltParameter(i, "Set"), Utils.getDefaultSTR("C401_Garnitur"));
                m_Bolts[i, 3].Text = DialogRows.Text(Value(BoltParameter(i, "Diameter"), Utils.getDefaultDBL("C401_Diameter")));
            }
            foreach (Control control in m_Table.Controls)
                if (control is TextBox || control is ComboBox)
                    control.Enabled = !bReadOnly;
            m_OK.Enabled = !bReadOnly;
        }

        private static string BoltParameter(int group, string name)
        {
            return BoltGroups[group][0] + name + BoltGroups[group][1];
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
            joint.SetSituationParam(m_TypeOfSplice.SelectedIndex, "TypeOfSplice");
            joint.SetSituationParam(m_WebPlateConnectionType.SelectedIndex, "WebPlateConnectionType");
            joint.SetSituationParam(m_FlangePlateConnectionTypeTop.SelectedIndex, "FlangePlateConnectionTypeTop");
            joint.SetSituationParam(m_FlangePlateConnectionTypeBottom.SelectedIndex, "FlangePlateConnectionTypeBottom");
            joint.SetSituationParam(DialogRows.Number(m_GapTo1stBeam.Text, 5), "GapTo1stBeam");
            joint.SetSituationParam(DialogRows.Number(m_GapTo2ndBeam.Text, 5), "GapTo2ndBeam");
            for (int i = 0; i < 3; i++)
            {
                joint.SetSituationParam(m_Bolts[i, 0].Text, BoltParameter(i, "Standard"));
                joint.SetSituationParam(m_Bolts[i, 1].Text, BoltParameter(i, "Material"));
                joint.SetSituationParam(m_Bolts[i, 2].Text, BoltParameter(i, "Set"));
                joint.SetSituationParam(DialogRows.Number(m_Bolts[i, 3].Text, 0), BoltParameter(i, "Diameter"));
            }
        }
    }
}
