using System;

namespace NAJointDesign
{
    /// <summary>
    /// The end plate. Beam to beam it carries the shear on its two vertical planes through the bolt
    /// lines: its length against half the beam's depth, shear yielding, shear rupture through the
    /// holes and block shear of the plate (AISC J4.2, J4.3, Manual Part 10). In the column
    /// situation it carries the flange force across to the bolts beyond the flange: bending of the
    /// plate between the bolt rows either side of the flange and its shear yielding.
    /// </summary>
    public partial class EndPlateStrengthCheck : LimitStateCheck
    {
        private RectangularBoltPattern m_BoltPattern;
        private double m_dfThickness, m_dfSupportFaceThickness, m_dfHeight, m_dfWidth, m_dfSecBeamHeight;
        private Material m_Material;

        /// <param name="dfSupportFaceThickness">The thickness of the support's face the plate is bolted to; its own strength is the bolts' and the column's check.</param>
        public EndPlateStrengthCheck(UnitsManager UM, JointDesignReport Report, NAStandard std, RectangularBoltPattern BoltPattern, DesignSystem ds,
            double dfPlateThickness, double dfSupportFaceThickness, double dfPlateHeight, double dfPlateWidth, Material PlateMaterial, double dfSecBeamHeight)
            : base(UM, Report, std, ds)
        {
            m_BoltPattern = BoltPattern;
            m_dfThickness = dfPlateThickness;
            m_dfSupportFaceThickness = dfSupportFaceThickness;
            m_dfHeight = dfPlateHeight;
            m_dfWidth = dfPlateWidth;
            m_Material = PlateMaterial;
            m_dfSecBeamHeight = dfSecBeamHeight;
        }

        /// <summary>The plate carries a flange force to bolt rows beyond the flange.</summary>
        public bool ColumnSituation { get; set; }
        /// <summary>The span (mm) between the bolt rows either side of the flange that the flange force bends the plate over.</summary>
        public double PlateBendingLength { get; set; }

        public CheckState Check(double F)
        {
            return ColumnSituation ? CheckFlangeForce(F) : CheckShear(F);
        }

        private CheckState CheckShear(double V)
        {
            CheckState bRes = CheckState.kOK;
            double t = m_dfThickness, Fy = m_Material.Fy, Fu = m_Material.Fu;
            m_Report.AddSection(Prompts.Instance["JCheck_PlateInShear"]);
            bRes |= Condition("JCheck_PlateMinLength", m_dfSecBeamHeight / 2, m_dfHeight);

            double Agv = 2 * m_dfHeight * t;
            bRes |= LimitState("JCheck_PlateShearYielding", V, 0.6 * Fy * Agv, 1.0, 1.5, Fy, Agv, 0.6 * Fy * Agv);

            int nv = m_BoltPattern.nv;
            if (nv > 0 && m_BoltPattern.nh > 0)
            {
                double holeV = m_BoltPattern.Hole.VertLength[0], holeH = m_BoltPattern.Hole.HorizLength[0];
                double Anv = 2 * (m_dfHeight - nv * holeV) * t;
                bRes |= LimitState("JCheck_PlateShearRupture", V, 0.6 * Fu * Anv, 0.75, 2.0, Fu, Anv, 0.6 * Fu * Anv);

                // Each bolt line tears from the plate's top down past its last bolt, and out to the plate's side.
                double AgvBlock = 2 * (m_dfHeight - m_BoltPattern.evB) * t;
                double AnvBlock = AgvBlock - 2 * (nv - 0.5) * holeV * t;
                double Ant = (m_BoltPattern.ehL + m_BoltPattern.ehR - holeH) * t;
                double Rn = Math.Min(0.6 * Fu * AnvBlock, 0.6 * Fy * AgvBlock) + Fu * Ant;
                bRes |= LimitState("JCheck_PlateBlockShear", V, Rn, 0.75, 2.0, Fu, AnvBlock, Fy, AgvBlock, Ant, Rn);
            }
            return bRes;
        }

        private CheckState CheckFlangeForce(double Pfl)
        {
            CheckState bRes = CheckState.kOK;
            double t = m_dfThickness, Fy = m_Material.Fy, Fu = m_Material.Fu, b = m_dfWidth;
            // The plate spans between the bolt rows either side of the flange, fixed at both, with
            // the flange force in between: hinges at the rows and at the flange, P L / 4 = 2 Mp
            // with Mp = Fy b t2 / 4.
            double Rn = 2 * Fy * b * t * t / PlateBendingLength;
            bRes |= LimitState("JCheck_PlateFlexure", Pfl, Rn, 0.9, 1.67, Fy, b, t, PlateBendingLength, Rn);
            double Agv = 2 * b * t;
            bRes |= LimitState("JCheck_PlateShearYielding", Pfl, 0.6 * Fy * Agv, 1.0, 1.5, Fy, Agv, 0.6 * Fy * Agv);
            return bRes;
        }
    }
}
