using System;

namespace NAJointDesign
{
    /// <summary>
    /// The column under the beam flange's concentrated force: flange local bending, web local
    /// yielding and web crippling (AISC J10.1 to J10.3), with the reduced strengths near the
    /// column's end. The force spreads through the flange, its welds and the end plate.
    /// </summary>
    public partial class ColumnStrengthCheck : LimitStateCheck
    {
        private double m_dfArea, m_dfPlateThickness, m_dfFlangeWeld, m_dfDistToColumnEnd;
        private Material m_Material;
        private ProfileData m_Column, m_Beam;

        public ColumnStrengthCheck(UnitsManager UM, JointDesignReport Report, NAStandard std, DesignSystem ds, double dfColumnArea, Material ColumnMaterial,
            ProfileData Column, ProfileData Beam, double dfPlateThickness, double dfFlangeWeld, double dfDistToColumnEnd)
            : base(UM, Report, std, ds)
        {
            m_dfArea = dfColumnArea;
            m_Material = ColumnMaterial;
            m_Column = Column;
            m_Beam = Beam;
            m_dfPlateThickness = dfPlateThickness;
            m_dfFlangeWeld = dfFlangeWeld;
            m_dfDistToColumnEnd = dfDistToColumnEnd;
        }

        public CheckState Check(double Pfl)
        {
            CheckState bRes = CheckState.kOK;
            double Fy = m_Material.Fy, d = m_Column.H, tf = m_Column.tf, tw = m_Column.tw, end = m_dfDistToColumnEnd;
            // The section's area beyond its flanges and web is its four root fillets, (4 - pi) r2.
            double fillets = m_dfArea - 2 * m_Column.W * tf - (d - 2 * tf) * tw;
            double k = tf + Math.Sqrt(Math.Max(0, fillets) / (4 - Math.PI));
            double lb = m_Beam.tf + 2 * m_dfFlangeWeld + 2 * m_dfPlateThickness;

            double Rn = 6.25 * Fy * tf * tf * (end < 10 * tf ? 0.5 : 1);
            bRes |= LimitState("JCheck_ColumnFlangeLocalBending", Pfl, Rn, 0.9, 1.67, Fy, tf, Rn);

            Rn = Fy * tw * ((end > d ? 5 : 2.5) * k + lb);
            bRes |= LimitState("JCheck_ColumnWebLocalYielding", Pfl, Rn, 1.0, 1.5, Fy, tw, k, lb, Rn);

            double factor = end >= d / 2 || lb / d <= 0.2 ? 1 + 3 * (lb / d) * Math.Pow(tw / tf, 1.5) : 1 + (4 * lb / d - 0.2) * Math.Pow(tw / tf, 1.5);
            Rn = (end >= d / 2 ? 0.8 : 0.4) * tw * tw * factor * Math.Sqrt(Utils.E * Fy * tf / tw);
            bRes |= LimitState("JCheck_ColumnWebCrippling", Pfl, Rn, 0.75, 2.0, tw, lb, d, tf, Rn);
            return bRes;
        }
    }
}
