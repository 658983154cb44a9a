using System;

namespace NAJointDesign
{
    /// <summary>
    /// The secondary beam's web at the connection: shear yielding over its least depth and, where
    /// the angles are bolted to it, shear rupture through the bolt holes and block shear of the
    /// web's end (AISC J4.2, J4.3).
    /// </summary>
    public partial class BeamStrengthCheck : LimitStateCheck
    {
        private NAJoints m_NAJoint;
        private RectangularBoltPattern m_BoltPattern;
        private double m_dfWebThickness, m_dfConnObjThickness, m_dfMinHeight;
        private Material m_Material;
        private bool m_bPunchingShearCheck;

        public BeamStrengthCheck(NAJoints joint, UnitsManager UM, JointDesignReport Report, NAStandard std, RectangularBoltPattern BoltPattern, DesignSystem ds,
            double dfWebThickness, double dfConnObjThickness, double dfSecBeamMinHeight, Material SecBeamMaterial, bool bPunchingShearCheck)
            : base(UM, Report, std, ds)
        {
            m_NAJoint = joint;
            m_BoltPattern = BoltPattern;
            m_dfWebThickness = dfWebThickness;
            m_dfConnObjThickness = dfConnObjThickness;
            m_dfMinHeight = dfSecBeamMinHeight;
            m_Material = SecBeamMaterial;
            m_bPunchingShearCheck = bPunchingShearCheck;
        }

        /// <summary>From the web's (coped) top to the top of the angle.</summary>
        public double BoltVerticalTopOffset { get; set; }
        /// <summary>From the beam's end to the angle's heel (negative: the cut back).</summary>
        public double BoltHorizontalLeftOffset { get; set; }

        public CheckState Check(double V)
        {
            CheckState bRes = CheckState.kOK;
            double tw = m_dfWebThickness, Fy = m_Material.Fy, Fu = m_Material.Fu;
            double Agv = m_dfMinHeight * tw;
            bRes |= LimitState("JCheck_BeamWebShearYielding", V, 0.6 * Fy * Agv, 1.0, 1.5, Fy, Agv, 0.6 * Fy * Agv);

            int nv = m_BoltPattern.nv, nh = m_BoltPattern.nh;
            if (m_bPunchingShearCheck && nv > 0 && nh > 0)
            {
                double holeV = m_BoltPattern.Hole.VertLength[1], holeH = m_BoltPattern.Hole.HorizLength[1];
                double Anv = (m_dfMinHeight - nv * holeV) * tw;
                bRes |= LimitState("JCheck_BeamWebShearRupture", V, 0.6 * Fu * Anv, 0.75, 2.0, Fu, Anv, 0.6 * Fu * Anv);

                // The block runs down from the web's top through the bolt rows, and back to the beam's end.
                double lv = BoltVerticalTopOffset + m_BoltPattern.evT + m_BoltPattern.VertLength;
                double lh = m_BoltPattern.ehL + BoltHorizontalLeftOffset + m_BoltPattern.HorizLength;
                double AgvBlock = lv * tw;
                double AnvBlock = (lv - (nv - 0.5) * holeV) * tw;
                double Ant = (lh - (nh - 0.5) * holeH) * tw;
                double Rn = Math.Min(0.6 * Fu * AnvBlock, 0.6 * Fy * AgvBlock) + Fu * Ant;
                bRes |= LimitState("JCheck_BeamWebBlockShear", V, Rn, 0.75, 2.0, Fu, AnvBlock, Fy, AgvBlock, Ant, Rn);
            }
            return bRes;
        }
    }
}
