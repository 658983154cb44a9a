/*
 * Shows one grid row per loading case of the module's joint, with its first three efforts in the
 * M, N and T columns. Each edited cell is written straight back to the matching effort. Edits take
 * effect only after setJoint stores the module, since until then the change handler returns at
 * once.
 */
using System;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>The loads page: each loading case's moment, axial force and shear, written back as they are edited.</summary>
    public partial class TorsorsDlg : UserControl
    {
        private INodeStressAppModule m_Module;
        private bool m_bMomentConnection;
        private DataGridView m_Grid;

        /// <param name="bMomentConnection">The joint carries moment: the moment column can be edited.</param>
        public TorsorsDlg(bool bMomentConnection)
        {
            m_bMomentConnection = bMomentConnection;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_Grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            m_Grid.Columns.Add("Case", "Loading case");
            m_Grid.Columns.Add("M", "M (N·m)");
            m_Grid.Columns.Add("N", "N (N)");
            m_Grid.Columns.Add("T", "T (N)");
            m_Grid.Columns[0].ReadOnly = true;
            m_Grid.Columns[1].ReadOnly = !m_bMomentConnection;
            m_Grid.CellValueChanged += OnCellValueChanged;
            Controls.Add(m_Grid);
            Size = new System.Drawing.Size(460, 300);
            Text = "Loads";
        }

        public void setJoint(INodeStressAppModule module)
        {
            m_Module = module;
            IJointLoadingCases cases = module.Joint.GetJointNSAModuleLoadingCases(module);
            m_Grid.Rows.Clear();
            for (int i = 0; cases != null && i < cases.Count; i++)
            {
                var loadingCase = (IJointLoadingCase)cases[i];
                var row = new object[] { loadingCase.Name, "", "", "" };
                // Only the first three efforts are shown, and a case with fewer leaves its
                // remaining cells empty.
                for (int j = 0; j < 3 && j < loadingCase.JointEfforts.Count; j++)
                    row[j + 1] = DialogRows.Text(Convert.ToDouble(((IJointEffort)loadingCase.JointEfforts[j]).value));
                m_Grid.Rows.Add(row);
            }
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_Module == null || e.RowIndex < 0 || e.ColumnIndex < 1) return;
            // The cases are fetched again on each edit and indexed by grid row, so rows must keep
            // the order setJoint filled them in.
            var loadingCase = (IJointLoadingCase)m_Module.Joint.GetJointNSAModuleLoadingCases(m_Module)[e.RowIndex];
            // The cell has no matching effort, so nothing is written.
            if (e.ColumnIndex - 1 >= loadingCase.JointEfforts.Count) return;
            var effort = (IJointEffort)loadingCase.JointEfforts[e.ColumnIndex - 1];
            // The effort's current value is passed as the fallback for the edited text.
            effort.value = DialogRows.Number(Convert.ToString(m_Grid[e.ColumnIndex, e.RowIndex].Value), Convert.ToDouble(effort.value));
        }
    }
}
