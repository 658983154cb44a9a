/*
 * Checks a flange's width-to-thickness ratio against a fixed limit, with no load involved. It
 * writes one report section holding the formula, followed by a verdict paragraph. That paragraph
 * carries eOK or eFail, so Passed and both reports include the result.
 */
using System;

namespace NAJointDesign
{
    /// <summary>
    /// The secondary section's flanges: their width-to-thickness ratio against the limit for a
    /// non-slender flange, 0.56 sqrt(E / Fy) for the usual 345 N/mm2 grade of rolled sections (AISC B4.1).
    /// </summary>
    public partial class ProfileStrengthCheck
    {
        private JointDesignReport m_Report;
        private UnitFormattableString m_GenericString;
        private double m_dfFlangeWidth, m_dfFlangeThickness;

        public ProfileStrengthCheck(UnitsManager UM, JointDesignReport Report, double dfFlangeWidth, double dfFlangeThickness)
        {
            m_Report = Report;
            m_GenericString = new UnitFormattableString(UM);
            m_dfFlangeWidth = dfFlangeWidth;
            m_dfFlangeThickness = dfFlangeThickness;
        }

        public CheckState Check()
        {
            // Half the flange width over its thickness: a flange 200 mm wide and 10 mm thick gives
            // 200 / (2 × 10) = 10.
            double ratio = m_dfFlangeWidth / (2 * m_dfFlangeThickness);
            double limit = 0.56 * Math.Sqrt(Utils.E / 345.0);
            m_Report.AddSection(Prompts.Instance["JCheck_ProfileFlangeSlenderness"]);
            m_Report.AddParagraph(m_GenericString.Format(Prompts.Instance["JCheck_ProfileFlangeSlenderness_Formula"], m_dfFlangeWidth, m_dfFlangeThickness, ratio, limit));
            // A ratio exactly equal to the limit passes.
            bool ok = ratio <= limit;
            m_Report.AddParagraph(Prompts.Instance[ok ? "Verification_OK" : "Verification_Failed"], ok ? AstDocReport.ParagraphStatus.eOK : AstDocReport.ParagraphStatus.eFail);
            return ok ? CheckState.kOK : CheckState.kNotOK;
        }
    }
}
