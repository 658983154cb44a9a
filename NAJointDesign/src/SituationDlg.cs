using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>
    /// What the modules' situation dialogs share: labelled fields in rows, each showing the situation
    /// value, else the joint's parameter, else its default. OK writes them as the situation values the
    /// module takes over; read-only shows them only.
    /// </summary>
    public class SituationDlg : Form
    {
        /// <summary>The bolt fields' parameters and labels most modules use.</summary>
        protected static readonly string[] BoltNames = { "BoltsStandard", "BoltsMaterial", "BoltsSet", "BoltsDiameter" };
        protected static readonly string[] BoltLabels = { "Bolt standard", "Bolt material", "Bolt set", "Bolt diameter (mm)" };

        private readonly TableLayoutPanel m_Table = DialogRows.Table();
        private readonly List<Action<StressModuleJoint>> m_Loads = new List<Action<StressModuleJoint>>();
        private readonly List<Action<StressModuleJoint>> m_Saves = new List<Action<StressModuleJoint>>();
        private readonly Button m_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button m_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private StressModuleJoint m_Joint;

        protected SituationDlg(string title, int height)
        {
            m_OK.Click += delegate { foreach (var save in m_Saves) save(m_Joint); };
            Controls.Add(m_Table);
            AcceptButton = m_OK;
            CancelButton = m_Cancel;
            ClientSize = new System.Drawing.Size(460, height);
            Text = title;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>The buttons follow the fields the dialog added.</summary>
        protected override void OnLoad(EventArgs e)
        {
            m_Table.Controls.Add(m_OK);
            m_Table.Controls.Add(m_Cancel);
            base.OnLoad(e);
        }

        public void setJoint(INodeStressAppModule module, bool bReadOnly)
        {
            m_Joint = module.Joint;
            foreach (var load in m_Loads) load(m_Joint);
            foreach (Control control in m_Table.Controls)
                if (control is TextBox || control is ComboBox)
                    control.Enabled = !bReadOnly;
            m_OK.Enabled = !bReadOnly;
        }

        protected void TextField(string name, string label, Func<StressModuleJoint, string> defaultValue)
        {
            TextBox box = DialogRows.Add(m_Table, label, new TextBox());
            m_Loads.Add(joint => box.Text = Value(joint, name, defaultValue(joint)));
            m_Saves.Add(joint => joint.SetSituationParam(box.Text, name));
        }

        /// <summary>A number; text that is none is written as the fallback.</summary>
        protected void NumberField(string name, string label, Func<StressModuleJoint, double> defaultValue, double fallback = 0)
        {
            TextBox box = DialogRows.Add(m_Table, label, new TextBox());
            m_Loads.Add(joint => box.Text = DialogRows.Text(Value(joint, name, defaultValue(joint))));
            m_Saves.Add(joint => joint.SetSituationParam(DialogRows.Number(box.Text, fallback), name));
        }

        /// <summary>A choice, written as its index.</summary>
        protected void ChoiceField(string name, string label, int defaultValue, params string[] items)
        {
            ComboBox combo = DialogRows.Add(m_Table, label, DialogRows.Choices(items));
            m_Loads.Add(joint => combo.SelectedIndex = Value(joint, name, defaultValue));
            m_Saves.Add(joint => joint.SetSituationParam(combo.SelectedIndex, name));
        }

        /// <summary>The bolts' standard, material, set and diameter, by their parameters and labels, the database's defaults.</summary>
        protected void BoltFields(string[] names, string[] labels)
        {
            TextField(names[0], labels[0], joint => Utils.getDefaultSTR("C401_Norm"));
            TextField(names[1], labels[1], joint => Utils.getDefaultSTR("C401_Material"));
            TextField(names[2], labels[2], joint => Utils.getDefaultSTR("C401_Garnitur"));
            NumberField(names[3], labels[3], joint => Utils.getDefaultDBL("C401_Diameter"));
        }

        /// <summary>The situation value, else the joint's parameter, else the default.</summary>
        private static T Value<T>(StressModuleJoint joint, string name, T defaultValue)
        {
            object situation = joint.GetSituationParam(name);
            return situation != null ? (T)Convert.ChangeType(situation, typeof(T)) : (T)Utils.getJointParameter(joint, name, defaultValue);
        }
    }
}
