using System;

namespace NAJointDesign
{
    /// <summary>
    /// A flange splice plate, with the two inner plates beside the web when there are any, in
    /// tension under the flange force: tensile yielding, tensile rupture through the bolt rows
    /// (An at most 0.85 Ag for splice plates) and block shear of the outer plate between its two
    /// centre bolt rows (AISC J4.1, J4.3).
    /// </summary>
    public class PlateStrengthCheck_FlangeSplice : LimitStateCheck
    {
        private RectangularBoltPattern m_BoltPattern;
        private double m_dfThickness, m_dfWidth;
        private Material m_Material;

        public PlateStrengthCheck_FlangeSplice(UnitsManager UM, JointDesignReport Report, NAStandard std, RectangularBoltPattern BoltPattern, DesignSystem ds,
            double dfPlateThickness, double dfFlangeThickness, double dfPlateWidth, Material PlateMaterial)
            : base(UM, Report, std, ds)
        {
            m_BoltPattern = BoltPattern;
            m_dfThickness = dfPlateThickness;
            m_dfWidth = dfPlateWidth;
            m_Material = PlateMaterial;
        }

        /// <summary>Each inner plate's thickness and width; 0 when there are none.</summary>
        public double AddPlateThickness { get; set; }
        public double AddPlateHeight { get; set; }
        /// <summary>The gauge between the bolt rows either side of the web.</summary>
        public double DistBtwCenterBolts { get; set; }

        public CheckState Check(double P)
        {
            CheckState bRes = CheckState.kOK;
            bool axial = m_Report.AxialForceChecks;
            m_Report.AxialForceChecks = true;
            double t = m_dfThickness, Fy = m_Material.Fy, Fu = m_Material.Fu;
            double Ag = m_dfWidth * t + 2 * AddPlateHeight * AddPlateThickness;
            bRes |= LimitState("JCheck_PlateTensileYielding", P, Fy * Ag, 0.9, 1.67, Fy, Ag, Fy * Ag);

            int nv = m_BoltPattern.nv, nh = m_BoltPattern.nh;
            if (nv > 0 && nh > 0)
            {
                double hole = m_BoltPattern.Hole.VertLength[0];
                double An = Math.Min((m_dfWidth - nv * hole) * t + 2 * (AddPlateHeight - nv / 2 * hole) * AddPlateThickness, 0.85 * Ag);
                bRes |= LimitState("JCheck_PlateTensileRupture", P, Fu * An, 0.75, 2.0, Fu, An, Fu * An);

                double lv = m_BoltPattern.HorizLength + m_BoltPattern.ehR;
                double Agv = 2 * lv * t;
                double Anv = 2 * (lv - (nh - 0.5) * hole) * t;
                double Ant = (DistBtwCenterBolts - hole) * t;
                double Rn = Math.Min(0.6 * Fu * Anv, 0.6 * Fy * Agv) + Fu * Ant;
                bRes |= LimitState("JCheck_PlateBlockShear", P, Rn, 0.75, 2.0, Fu, Anv, Fy, Agv, Ant, Rn);
            }
            m_Report.AxialForceChecks = axial;
            return bRes;
        }
    }
}
