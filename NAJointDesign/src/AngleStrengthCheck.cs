using System;

namespace NAJointDesign
{
    /// <summary>
    /// The clip angle's leg on one beam in shear: its length against the beam's depth, shear
    /// yielding of the gross section and, where the leg is bolted, shear rupture of the net
    /// section and block shear (AISC J4.2, J4.3).
    /// </summary>
    public partial class AngleStrengthCheck : LimitStateCheck
    {
        private RectangularBoltPattern m_BoltPattern;
        private double m_dfThickness, m_dfSupportHeight, m_dfLength, m_dfFu, m_dfFy;
        private bool m_bNetSectionCut, m_bOnMainBeam;

        public AngleStrengthCheck(UnitsManager UM, JointDesignReport Report, NAStandard std, RectangularBoltPattern BoltPattern, DesignSystem ds,
            double dfAngleThickness, double dfSupportProfileHeight, bool bNetSectionCut, double dfAngleLength, double dfFu, double dfFy, bool bOnMainBeam)
            : base(UM, Report, std, ds)
        {
            m_BoltPattern = BoltPattern;
            m_dfThickness = dfAngleThickness;
            m_dfSupportHeight = dfSupportProfileHeight;
            m_bNetSectionCut = bNetSectionCut;
            m_dfLength = dfAngleLength;
            m_dfFu = dfFu;
            m_dfFy = dfFy;
            m_bOnMainBeam = bOnMainBeam;
        }

        public CheckState Check(double V)
        {
            CheckState bRes = CheckState.kOK;
            m_Report.AddSection(Prompts.Instance[m_bOnMainBeam ? "JCheck_AngleOnMain" : "JCheck_AngleOnSecondary"]);
            bRes |= Condition("JCheck_AngleLengthFitsBeam", m_dfLength, m_dfSupportHeight);

            double Agv = m_dfLength * m_dfThickness;
            bRes |= LimitState("JCheck_AngleShearYielding", V, 0.6 * m_dfFy * Agv, 1.0, 1.5, m_dfFy, Agv, 0.6 * m_dfFy * Agv);

            int nv = m_BoltPattern.nv;
            if (m_bNetSectionCut && nv > 0 && m_BoltPattern.nh > 0)
            {
                double hole = m_BoltPattern.Hole.VertLength[0];
                double Anv = (m_dfLength - nv * hole) * m_dfThickness;
                bRes |= LimitState("JCheck_AngleShearRupture", V, 0.6 * m_dfFu * Anv, 0.75, 2.0, m_dfFu, Anv, 0.6 * m_dfFu * Anv);

                // The block tears along the bolt line from the angle's end and across to its toe.
                double AgvBlock = (m_dfLength - m_BoltPattern.evT) * m_dfThickness;
                double AnvBlock = AgvBlock - (nv - 0.5) * hole * m_dfThickness;
                double Ant = (m_BoltPattern.ehR + m_BoltPattern.HorizLength - (m_BoltPattern.nh - 0.5) * m_BoltPattern.Hole.HorizLength[0]) * m_dfThickness;
                double Rn = Math.Min(0.6 * m_dfFu * AnvBlock, 0.6 * m_dfFy * AgvBlock) + m_dfFu * Ant;
                bRes |= LimitState("JCheck_AngleBlockShear", V, Rn, 0.75, 2.0, m_dfFu, AnvBlock, m_dfFy, AgvBlock, Ant, Rn);
            }
            return bRes;
        }
    }
}
