using System;

namespace NAJointDesign
{
    public partial class BeamStrengthCheck
    {
        /// <summary>
        /// Block shear of a bolted flange under the flange force P (AISC J4.3): on each side of
        /// the web the block between the flange's edge and that side's inner bolt row tears out,
        /// in shear along the row from the beam's end through the bolt columns and in tension
        /// across the rows to the edge. The flange's width is the height given, its thickness
        /// the web thickness given.
        /// </summary>
        public CheckState Check_BlockTensionRuptureStrength(double P)
        {
            int nv = m_BoltPattern.nv, nh = m_BoltPattern.nh;
            if (!m_bPunchingShearCheck || nv < 2 || nh < 1)
                return CheckState.kOK;
            double t = m_dfWebThickness, Fy = m_Material.Fy, Fu = m_Material.Fu;
            double hole = m_BoltPattern.Hole.VertLength[1];
            int nPerSide = nv / 2;
            double lt = (m_dfMinHeight - m_BoltPattern.VertLength) / 2 + (nPerSide - 1) * m_BoltPattern.sv;
            double lv = m_BoltPattern.ehL + m_BoltPattern.HorizLength;
            double Agv = 2 * lv * t;
            double Anv = 2 * (lv - (nh - 0.5) * hole) * t;
            double Ant = 2 * (lt - (nPerSide - 0.5) * hole) * t;
            double Rn = Math.Min(0.6 * Fu * Anv, 0.6 * Fy * Agv) + Fu * Ant;
            bool axial = m_Report.AxialForceChecks;
            m_Report.AxialForceChecks = true;
            CheckState bRes = LimitState("JCheck_FlangeBlockShear", P, Rn, 0.75, 2.0, Fu, Anv, Fy, Agv, Ant, Rn);
            m_Report.AxialForceChecks = axial;
            return bRes;
        }
    }
}
