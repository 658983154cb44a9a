using System;

namespace NAJointDesign
{
    /// <summary>
    /// The web of a coped beam in flexure at the cope: the shear's moment about the cope's face
    /// against the net section's strength, with the local web buckling stress of a cope at the top
    /// or of copes at both flanges (AISC Manual Part 9).
    /// </summary>
    public partial class CopedBeamWebStrengthCheck : LimitStateCheck
    {
        private string m_strMaterial;
        private double m_dfCutBack, m_dfTopCopeLength, m_dfBottomCopeLength, m_dfTopCopeDepth, m_dfBottomCopeDepth, m_dfBeamHeight, m_dfWebThickness;

        public CopedBeamWebStrengthCheck(UnitsManager UM, JointDesignReport Report, NAStandard std, string strMaterial, double dfCutBack,
            double dfTopCopeLength, double dfBottomCopeLength, double dfTopCopeDepth, double dfBottomCopeDepth, double dfBeamHeight, double dfWebThickness)
            : base(UM, Report, std, DesignSystem.Metric)
        {
            m_strMaterial = strMaterial;
            m_dfCutBack = dfCutBack;
            m_dfTopCopeLength = dfTopCopeLength;
            m_dfBottomCopeLength = dfBottomCopeLength;
            m_dfTopCopeDepth = dfTopCopeDepth;
            m_dfBottomCopeDepth = dfBottomCopeDepth;
            m_dfBeamHeight = dfBeamHeight;
            m_dfWebThickness = dfWebThickness;
        }

        /// <summary>The net section modulus at the cope (mm3).</summary>
        public double Snet { get; set; }

        public CheckState Check(double V)
        {
            double Fy = new Material(m_strMaterial).Fy;
            double d = m_dfBeamHeight, tw = m_dfWebThickness;
            bool top = m_dfTopCopeDepth > 0 && m_dfTopCopeLength > 0, bottom = m_dfBottomCopeDepth > 0 && m_dfBottomCopeLength > 0;
            double c = Math.Max(top ? m_dfTopCopeLength : 0, bottom ? m_dfBottomCopeLength : 0);
            double dc = Math.Max(top ? m_dfTopCopeDepth : 0, bottom ? m_dfBottomCopeDepth : 0);
            double ho = d - (top ? m_dfTopCopeDepth : 0) - (bottom ? m_dfBottomCopeDepth : 0);
            double Fcr;
            if (top && bottom)
            {
                double fd = 3.5 - 7.5 * dc / d;
                Fcr = 0.62 * Math.PI * E * tw * tw / (c * ho) * fd;
            }
            else
            {
                double f = c / d <= 1 ? 2 * c / d : 1 + c / d;
                double k = c / ho <= 1 ? 2.2 * Math.Pow(ho / c, 1.65) : 2.2 * ho / c;
                Fcr = 0.9 * E * Math.Pow(tw / ho, 2) * f * k;
            }
            Fcr = Math.Min(Fcr, Fy);
            // The reaction acts at the cope's length plus the cut back from the cope's face, so the
            // shear the section carries is its moment strength over that lever arm.
            double e = c + m_dfCutBack;
            double Rn = Fcr * Snet / e;
            return LimitState("JCheck_CopedWebFlexure", V, Rn, 0.9, 1.67, Fcr, Snet, e, Rn);
        }

        private const double E = Utils.E;
    }
}
