using System;

namespace NAJointDesign
{
    /// <summary>
    /// The connection under axial tension P: on the main beam the bolts in tension with the angle
    /// legs' prying (AISC Manual Part 9), on the secondary beam the angles' tensile yielding and
    /// rupture (AISC J4.1).
    /// </summary>
    public partial class AxialLoadCheck : LimitStateCheck
    {
        private RectangularBoltPattern m_PatternOnMain, m_PatternOnSec;
        private double m_dfThickness, m_dfSecWebThickness;
        private Material m_Material;
        private string m_strBoltStandard;

        public AxialLoadCheck(UnitsManager UM, JointDesignReport Report, NAStandard std, RectangularBoltPattern PatternOnMain, RectangularBoltPattern PatternOnSec,
            DesignSystem ds, double dfAngleThickness, Material AngleMaterial, string strBoltStandard, double dfSecWebThickness)
            : base(UM, Report, std, ds)
        {
            m_PatternOnMain = PatternOnMain;
            m_PatternOnSec = PatternOnSec;
            m_dfThickness = dfAngleThickness;
            m_Material = AngleMaterial;
            m_strBoltStandard = strBoltStandard;
            m_dfSecWebThickness = dfSecWebThickness;
            PryingCheck = true;
            ObjectStrengthOnAxialLoad = true;
        }

        /// <summary>The legs on the main beam are bolted: check the bolts in tension with prying.</summary>
        public bool PryingCheck { get; set; }
        /// <summary>The legs on the secondary beam are bolted: check the angles in tension.</summary>
        public bool ObjectStrengthOnAxialLoad { get; set; }
        /// <summary>An extra lever arm (mm) of the bolts' tension about the leg, as on skewed angles.</summary>
        public double AngularCoefficient { get; set; }

        public CheckState Check(double P)
        {
            CheckState bRes = CheckState.kOK;
            bool axial = m_Report.AxialForceChecks;
            m_Report.AxialForceChecks = true;
            m_Report.AddChapter(Prompts.Instance["JCheck_AxialLoadChecking"]);
            double t = m_dfThickness, Fy = m_Material.Fy, Fu = m_Material.Fu;
            int n = NumberOfIdenticalConnObjs;

            RectangularBoltPattern main = m_PatternOnMain;
            if (PryingCheck && main.nv > 0 && main.nh > 0)
            {
                double d = main.BoltDiameter, hole = main.Hole.HorizLength[0];
                double Ft;
                Utils.getBoltTensileStress(m_strBoltStandard, out Ft);
                double phi = m_NAStandard == NAStandard.LRFD ? 0.75 : 1 / 2.0;
                double B = phi * Ft * Math.PI * d * d / 4;
                double T = P / (n * main.nv * main.nh);
                // b from the bolt to the face of the outstanding leg, a from the bolt to the toe (at most 1.25 b).
                double b = ObjectIsPlate ? PlateBoltToWeb(main) : main.ehL - t / 2 + AngularCoefficient;
                double a = Math.Min(ObjectIsPlate ? main.ehL : main.ehR, 1.25 * b);
                double bp = b - d / 2, ap = a + d / 2, rho = bp / ap;
                double p = main.nv > 1 ? main.VertLength / (main.nv - 1) : main.evT + main.evB;
                double delta = 1 - hole / p;
                double phiB = m_NAStandard == NAStandard.LRFD ? 0.9 : 1 / 1.67;
                double tc = Math.Sqrt(4 * B * bp / (phiB * p * Fu));
                double alpha = Math.Max(0, (Math.Pow(tc / t, 2) - 1) / (delta * (1 + rho)));
                double Q = Math.Min(1, Math.Pow(t / tc, 2) * (1 + delta * Math.Min(alpha, 1)));
                m_Report.AddSection(Prompts.Instance["JCheck_BoltTensionWithPrying"]);
                m_Report.AddParagraph(GenericString.Format(Prompts.Instance["JCheck_BoltTensionWithPrying_Formula"], b, a, p, tc, alpha, Q));
                m_Report.AddParagraph(GenericString.Format(Prompts.Instance["JCheck_BoltTensionWithPrying_Vals"], T, B, Q, B * Q));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", P, n * main.nv * main.nh * B * Q);
            }

            RectangularBoltPattern sec = m_PatternOnSec;
            if (ObjectStrengthOnAxialLoad && sec.nv > 0 && sec.nh > 0)
            {
                double length = sec.evT + sec.VertLength + sec.evB;
                double Ag = length * t, An = (length - sec.nv * sec.Hole.VertLength[0]) * t;
                bRes |= LimitState("JCheck_AngleTensileYielding", P, Fy * Ag, 0.9, 1.67, Fy, Ag, Fy * Ag);
                bRes |= LimitState("JCheck_AngleTensileRupture", P, Fu * An, 0.75, 2.0, Fu, An, Fu * An);
            }
            m_Report.AxialForceChecks = axial;
            return bRes;
        }
    }
}
