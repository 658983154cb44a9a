using System;

namespace NAJointDesign
{
    /// <summary>
    /// A bolted or welded web splice plate in shear: shear yielding over its height and, where
    /// it is bolted, shear rupture through the holes and block shear from its top edge down the
    /// bolt column nearest the plate's end (AISC J4.2, J4.3).
    /// </summary>
    public class PlateStrengthCheck : LimitStateCheck
    {
        private RectangularBoltPattern m_BoltPattern;
        private double m_dfThickness, m_dfHeight;
        private Material m_Material;

        public PlateStrengthCheck(UnitsManager UM, JointDesignReport Report, NAStandard std, RectangularBoltPattern BoltPattern, DesignSystem ds,
            double dfPlateThickness, double dfWebThickness, double dfPlateHeight, Material PlateMaterial)
            : base(UM, Report, std, ds)
        {
            m_BoltPattern = BoltPattern;
            m_dfThickness = dfPlateThickness;
            m_dfHeight = dfPlateHeight;
            m_Material = PlateMaterial;
        }

        public CheckState Check(double V)
        {
            CheckState bRes = CheckState.kOK;
            double t = m_dfThickness, Fy = m_Material.Fy, Fu = m_Material.Fu;
            double Agv = m_dfHeight * t;
            bRes |= LimitState("JCheck_PlateShearYielding", V, 0.6 * Fy * Agv, 1.0, 1.5, Fy, Agv, 0.6 * Fy * Agv);

            int nv = m_BoltPattern.nv, nh = m_BoltPattern.nh;
            if (nv > 0 && nh > 0)
            {
                double holeV = m_BoltPattern.Hole.VertLength[0], holeH = m_BoltPattern.Hole.HorizLength[0];
                double Anv = (m_dfHeight - nv * holeV) * t;
                bRes |= LimitState("JCheck_PlateShearRupture", V, 0.6 * Fu * Anv, 0.75, 2.0, Fu, Anv, 0.6 * Fu * Anv);

                double lv = m_BoltPattern.evT + m_BoltPattern.VertLength;
                double lh = m_BoltPattern.HorizLength + m_BoltPattern.ehR;
                double AgvBlock = lv * t;
                double AnvBlock = (lv - (nv - 0.5) * holeV) * t;
                double Ant = (lh - (nh - 0.5) * holeH) * t;
                double Rn = Math.Min(0.6 * Fu * AnvBlock, 0.6 * Fy * AgvBlock) + Fu * Ant;
                bRes |= LimitState("JCheck_PlateBlockShear", V, Rn, 0.75, 2.0, Fu, AnvBlock, Fy, AgvBlock, Ant, Rn);
            }
            return bRes;
        }
    }
}
