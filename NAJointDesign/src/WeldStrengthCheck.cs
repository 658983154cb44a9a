using System;

namespace NAJointDesign
{
    /// <summary>
    /// Fillet welds of a connecting object: the size against the minimum for the thinner part and
    /// the maximum along the object's edge (AISC J2.2b), the weld metal's shear strength
    /// (0.6 FEXX on the throat) and the base metals' shear rupture along the weld (AISC J2.4, J4.2).
    /// </summary>
    public partial class WeldStrengthCheck : LimitStateCheck
    {
        private NAJoints m_NAJoint;
        private double m_dfLength, m_dfSize, m_dfFEXX;
        private int m_nWeldLayout;
        private double[] m_dfThicknesses, m_dfFus;
        private bool m_bWebWeld;

        /// <param name="bWebWeld">Both objects are welded to one web: the web's rupture strength is shared by their welds.</param>
        public WeldStrengthCheck(NAJoints joint, UnitsManager UM, JointDesignReport Report, NAStandard std, DesignSystem ds, double dfWeldLength, double dfWeldSize,
            double dfFEXX, int nWeldLayout, double[] dfThicknesses, double[] dfFus, bool bWebWeld)
            : base(UM, Report, std, ds)
        {
            m_NAJoint = joint;
            m_dfLength = dfWeldLength;
            m_dfSize = dfWeldSize;
            m_dfFEXX = dfFEXX;
            m_nWeldLayout = nWeldLayout;
            m_dfThicknesses = dfThicknesses;
            m_dfFus = dfFus;
            m_bWebWeld = bWebWeld;
            doCheckMaxWeldSize = true;
        }

        /// <summary>The minimum fillet size (mm) for the thinner part joined (AISC Table J2.4).</summary>
        public static double MinimumSize(double dfThinnerPart)
        {
            return dfThinnerPart <= 6 ? 3 : dfThinnerPart <= 13 ? 5 : dfThinnerPart <= 19 ? 6 : 8;
        }

        public CheckState Check(double R)
        {
            CheckState bRes = CheckState.kOK;
            double t = m_dfThicknesses[0];
            m_Report.AddSection(Prompts.Instance["JCheck_WeldSize"]);
            bRes |= Condition("JCheck_WeldMinSize", MinimumSize(Math.Min(t, m_dfThicknesses[1])), m_dfSize);
            if (doCheckMaxWeldSize)
                bRes |= Condition("JCheck_WeldMaxSize", m_dfSize, t < 6 ? t : t - 2);

            double throat = m_dfSize * Math.Cos(Math.PI / 4);
            // A second weld of another size counts as the length of this size with its throat area.
            double length = m_dfLength + AdditionalThroatLength / throat;
            double Rn = 0.6 * m_dfFEXX * throat * length * m_nWeldLayout * DirectionalStrengthFactor;
            bRes |= LimitState("JCheck_WeldStrength", R, Rn, 0.75, 2.0, m_dfFEXX, throat, length, Rn);

            // Each object's rupture along the weld; one web carrying two objects' welds counts once for both.
            for (int i = 0; i < (StrengthCheck1Obj ? 1 : m_dfThicknesses.Length); i++)
            {
                length = m_dfLength + WeldLengthAdditional;
                double Rbase = 0.6 * m_dfFus[i] * m_dfThicknesses[i] * length * m_nWeldLayout;
                if (m_bWebWeld && i == 1)
                    Rbase /= NumberOfIdenticalConnObjs;
                bRes |= LimitState(i == 0 ? "JCheck_WeldBaseMetalObject" : "JCheck_WeldBaseMetalBeam", R, Rbase, 0.75, 2.0, m_dfFus[i], m_dfThicknesses[i], length, Rbase);
            }
            return bRes;
        }
    }
}
