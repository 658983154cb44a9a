using System;

namespace NAJointDesign
{
    /// <summary>
    /// What the check classes share: each limit state is written as a section with its nominal
    /// strength formula, the design (LRFD, phi Rn) or allowable (ASD, Rn / omega) strength for the
    /// number of identical connecting objects, and the inequality of the load against it.
    /// </summary>
    public abstract class LimitStateCheck
    {
        protected JointDesignReport m_Report;
        protected NAStandard m_NAStandard;
        protected DesignSystem m_DesignSystem;
        protected UnitFormattableString m_GenericString;
        private int m_nNumberOfIdenticalConnObjs = 1;

        protected LimitStateCheck(UnitsManager UM, JointDesignReport Report, NAStandard std, DesignSystem ds)
        {
            m_Report = Report;
            m_NAStandard = std;
            m_DesignSystem = ds;
            m_GenericString = new UnitFormattableString(UM);
        }

        /// <summary>Identical angles or plates sharing the load; their strengths add up.</summary>
        public int NumberOfIdenticalConnObjs
        {
            get { return m_nNumberOfIdenticalConnObjs; }
            set { m_nNumberOfIdenticalConnObjs = value; }
        }

        protected UnitFormattableString GenericString { get { return m_GenericString; } }

        /// <summary>Writes one limit state and checks the load against its strength.</summary>
        protected CheckState LimitState(string strKey, double dfLoad, double dfRn, double dfPhi, double dfOmega, params object[] values)
        {
            m_Report.AddSection(Prompts.Instance[strKey]);
            m_Report.AddParagraph(GenericString.Format(Prompts.Instance[strKey + "_Formula"], values));
            double dfStrength;
            if (m_NAStandard == NAStandard.LRFD)
            {
                dfStrength = NumberOfIdenticalConnObjs * dfPhi * dfRn;
                m_Report.AddParagraph(GenericString.Format(Prompts.Instance["JCheck_LRFD_DesignStrength"], NumberOfIdenticalConnObjs, dfPhi, dfRn, dfStrength));
            }
            else
            {
                dfStrength = NumberOfIdenticalConnObjs * dfRn / dfOmega;
                m_Report.AddParagraph(GenericString.Format(Prompts.Instance["JCheck_ASD_AllowableStrength"], NumberOfIdenticalConnObjs, dfRn, dfOmega, dfStrength));
            }
            return m_Report.Inequality1_GR("Inequality_Force", dfLoad, dfStrength);
        }

        /// <summary>Writes a geometric condition a ≤ b.</summary>
        protected CheckState Condition(string strKey, double a, double b)
        {
            m_Report.AddParagraph(Prompts.Instance[strKey]);
            return m_Report.Inequality1_GR("Inequality_Distance", a, b);
        }
    }
}
