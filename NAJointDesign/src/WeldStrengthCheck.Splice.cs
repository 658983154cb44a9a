using System;

namespace NAJointDesign
{
    public partial class WeldStrengthCheck
    {
        /// <summary>
        /// The weld group for the elastic method: the polar moment (mm4) of its outline drawn one
        /// unit wide (1 mm, or 1 in imperial), the load's eccentricity from the group's centroid
        /// and the farthest weld's distances from it along and across (mm).
        /// </summary>
        public double Ip { get; set; }
        public double e { get; set; }
        public double cx { get; set; }
        public double cy { get; set; }

        public CheckState CheckMinWeldSize()
        {
            m_Report.AddSection(Prompts.Instance["JCheck_WeldSize"]);
            return Condition("JCheck_WeldMinSize", MinimumSize(Math.Min(m_dfThicknesses[0], m_dfThicknesses[1])), m_dfSize);
        }

        public CheckState CheckMaxWeldSize()
        {
            double t = m_dfThicknesses[0];
            return Condition("JCheck_WeldMaxSize", m_dfSize, t < 6 ? t : t - 2);
        }

        /// <summary>
        /// The weld group under the axial force P along it and the shear V at the eccentricity e
        /// (AISC Manual Part 8, elastic method): the farthest weld's resultant force per length,
        /// from P and V shared by the weld length and the moment V e by the polar moment, on the
        /// throat against 0.6 FEXX.
        /// </summary>
        public CheckState CheckWeldStrength_ElasticMethod(double P, double V)
        {
            double unitWidth = m_DesignSystem == DesignSystem.Imperial ? 25.4 : 1.0;
            double J = Ip / unitWidth;
            double fx = P / m_dfLength + V * e * cy / J;
            double fy = V / m_dfLength + V * e * cx / J;
            double throat = m_dfSize * Math.Cos(Math.PI / 4);
            double fv = Math.Sqrt(fx * fx + fy * fy) / throat;
            double Fnw = 0.6 * m_dfFEXX, strength;
            m_Report.AddSection(Prompts.Instance["JCheck_WeldStrengthElastic"]);
            m_Report.AddParagraph(GenericString.Format(Prompts.Instance["JCheck_WeldStrengthElastic_Formula"], P, V, m_dfLength, e, cx, cy, throat, fv));
            if (m_NAStandard == NAStandard.LRFD)
            {
                strength = NumberOfIdenticalConnObjs * 0.75 * Fnw;
                m_Report.AddParagraph(GenericString.Format(Prompts.Instance["JCheck_LRFD_DesignStress"], NumberOfIdenticalConnObjs, 0.75, Fnw, strength));
            }
            else
            {
                strength = NumberOfIdenticalConnObjs * Fnw / 2.0;
                m_Report.AddParagraph(GenericString.Format(Prompts.Instance["JCheck_ASD_AllowableStress"], NumberOfIdenticalConnObjs, Fnw, 2.0, strength));
            }
            return m_Report.Inequality1_GR("Inequality_Stress", fv, strength);
        }
    }
}
