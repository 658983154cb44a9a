/*
 * Checks bolted joints under LRFD or ASD: spacing and edge-distance limits, bolt shear strength,
 * bearing strength on each connected part, and shear reduced by tension under combined forces. The
 * constructor takes the joint type, report, bolt pattern and per-object thickness and
 * tensile-strength arrays. The caller then sets offsets, bolt standard, identical-object count and
 * method flags through properties before calling Check or
 * BoltStrengthVerificationAtCombinedForces. Check optionally runs VerifyConditions, then a shear
 * check using the nominal strength of one bolt, then BoltBearingVerification, which repeats that
 * shear check with the smallest bearing capacity as Rn. Every step writes its formulas and
 * outcomes to the shared JointDesignReport and ORs its CheckState into the returned result. Arrays
 * indexed by connecting object must cover NumberOfConnObjs entries; these are thicknesses,
 * strengths, offsets and hole lengths.
 */
using System;

namespace NAJointDesign
{
    /// <summary>
    /// This class verify the strength of bolts and bolt pattern
    /// </summary>
    public class BoltStrengthCheck
    {
        /// <summary>
        /// Standard factor coefficient
        /// </summary>
        private const double Phi = 0.75;
        /// <summary>
        /// Safety factor
        /// </summary>
        private const double Omega = 2.0;
        /// <summary>
        /// Output string formatter
        /// </summary>
        private UnitFormattableString m_UnitFormattableString;
        /// <summary>
        /// Design standard for checking - used for producing the mathematical equations
        /// </summary>
        private NAStandard m_CheckStandard;
        /// <summary>
        /// Report to be filled with the results
        /// </summary>
        private JointDesignReport m_Report;
        /// <summary>
        /// Interface with bolt pattern properties
        /// </summary>
        private RectangularBoltPattern m_BoltPattern;
        /// <summary>
        /// Get string formatter
        /// </summary>
        private UnitFormattableString GenericString
        {
            get { return m_UnitFormattableString; }
        }
        /// <summary>
        /// Design material standard
        /// </summary>
        private DesignSystem m_DesignSystem;
        /// <summary>
        /// Trhead condition
        /// </summary>
        private eBoltThreadCondition m_ThreadCondition;
        /// <summary>
        /// Joint type
        /// </summary>
        private NAJoints m_NAJoint;
        /// <summary>
        /// Connecting object tensile strength
        /// </summary>
        private double[] m_ConnObjTensileStrength;
        /// <summary>
        /// Connecting object thickness
        /// </summary>
        private double[] m_ConnObjThickness;
        /// <summary>
        /// Number of connecting objects
        /// </summary>
        private int m_nNumberOfConnObjs;
        /// <summary>
        /// Bolt vertical top offset (used in end plates)
        /// </summary>
        private double[] m_BoltVerticalTopOffset;
        /// <summary>
        /// Bolt vertical bottom offset (used in end plates)
        /// </summary>
        private double[] m_BoltVerticalBottomOffset;
        /// <summary>
        /// Bolt horizontal left offset (used in end plates)
        /// </summary>
        private double[] m_BoltHorizontalLeftOffset;
        /// <summary>
        /// Is the bolt check being performed or only is required to calculate some value, such as the Rn value
        /// </summary>
        private bool m_bUsedForChecking;
        /// <summary>
        /// Number of identical connecting objects
        /// </summary>
        private int m_nNumberOfIdenticalConnObjs;
        /// <summary>
        /// Bolt to be used
        /// </summary>
        private string m_sBoltStandard;
        /// <summary>
        /// Second beam width
        /// </summary>
        private double m_dfSecBeamWidth;
        /// <summary>
        /// Only shear force exists
        /// </summary>
        private bool m_bOnlyShearForceExists;
        /// <summary>
        /// Are bolts on main
        /// </summary>
        private bool m_bBoltsOnMain;
        /// <summary>
        /// Use elastic method
        /// </summary>
        private int m_nUseElasticMethod;
        /// <summary>
        /// Load angle
        /// </summary>
        private double m_dfLoadAngle;
        /// <summary>
        /// Skip the bolt edge distance bearing strength of the beam
        /// </summary>
        private bool m_bSkipBoltEdgeDistanceBearing4Beam;

        /// <summary>
        /// Add a section to the report
        /// </summary>
        /// <param name="Line">Section title</param>
        private void AddReportSection(string Line)
        {
            m_Report.AddSection(Line);
        }
        /// <summary>
        /// Add a line to the report
        /// </summary>
        /// <param name="Line">Line</param>
        private void AddReportLine(string Line)
        {
            m_Report.AddParagraph(Line);
        }
        /// <summary>
        /// Verify the conditions for using this particular joint format ( with bolt patter verification )
        /// </summary>
        /// <returns>OK or Not OK</returns>
        public CheckState VerifyConditions()
        {
            // The state starts at kOK and each check result is ORed in, with no early return, so
            // every condition is written to the report even after one fails.
            CheckState bRes = CheckState.kOK;
            AddReportSection(Prompts.Instance["Conditions"]);
            
            // All limits are in millimetres in both systems. The imperial branch converts inches
            // with 25.4 and rounds on a 3.175 step (25.4 / 8); the metric branch rounds on a 5
            // step.
            double ehLMax,ehRMin;
            double sMin;
            double sMax;
            if (m_DesignSystem == DesignSystem.kMetric)
            {
                // Minimum right edge (2 d) and minimum spacing (3 d) go through
                // Utils.roundValueUp; for d = 20 these are 40 and 60 before rounding.
                ehRMin = Utils.roundValueUp(2.0 * m_BoltPattern.BoltDiameter, 5.0);
                ehLMax = 90;
                sMin = Utils.roundValueUp(3.0 * m_BoltPattern.BoltDiameter, 5.0);
                // The maximum spacing is the smaller of a fixed cap and 24 times the thinnest
                // connecting object; a 10 mm plate gives min(305, 240) = 240.
                sMax = Math.Min(305,24.0 * Utils.MinDoubleValue(m_ConnObjThickness));
            }
            else
            {
                ehRMin = Utils.roundValueUp(2.0 * m_BoltPattern.BoltDiameter, 3.175);
                ehLMax = 3.5 * 25.4;
                sMin = Utils.roundValueUp(3.0 * m_BoltPattern.BoltDiameter, 3.175);
                // Twelve inches is 304.8, so 24 t governs for any thinnest object under 12.7 mm.
                sMax = Math.Min(12.0 * 25.4,24.0 * Utils.MinDoubleValue(m_ConnObjThickness));
            }
            // Only end-plate style joints check the middle gauge against SecBeamWidth;
            // DoubleSideEndPlate uses a different heading line for the same test.
            if (m_NAJoint == NAJoints.SingleSideEndPlate ||
                m_NAJoint == NAJoints.FrontPlateSplice ||
                m_NAJoint == NAJoints.DoubleSideEndPlate ||
                m_NAJoint == NAJoints.GableWallEndPlate ||
                m_NAJoint == NAJoints.MomentEndPlate)
            {
                if (m_NAJoint == NAJoints.SingleSideEndPlate ||
                    m_NAJoint == NAJoints.FrontPlateSplice ||
                    m_NAJoint == NAJoints.GableWallEndPlate ||
                    m_NAJoint == NAJoints.MomentEndPlate)
                {
                    AddReportLine(Prompts.Instance["Conditions_Bolts_GaugeDistance"]);
                }
                else
                {
                    AddReportLine(Prompts.Instance["Conditions_Bolts_GaugeDistance_Min"]);
                }
                // Integer division picks the middle entry, given IntermedDistCols holds the left
                // edge, the gaps, then the right edge, as getRU reads it. With nh = 4, index 2 is
                // the gap between the second and third columns; with nh = 2, index 1 is the only
                // gap.
                int midIndex = m_BoltPattern.nh / 2;
                bRes |= m_Report.Inequality1_GR("Inequality_Distance", m_BoltPattern.IntermedDistCols[midIndex], SecBeamWidth);
            }
            // For single-side end plates and through plates, the left edge ehL may not exceed
            // ehLMax, which is 90 metric or 88.9 imperial.
            if (m_NAJoint == NAJoints.SingleSideEndPlate ||
                m_NAJoint == NAJoints.ThroughPlate)
            {
                AddReportLine(Prompts.Instance["Conditions_Bolts_HorizDistStart1"]);
                bRes |= m_Report.Inequality1_GR("Inequality_Distance", m_BoltPattern.ehL, ehLMax);
            }
            // Verifications of edge distances
            bRes |= VerifyEdgeDistances();
            AddReportLine(Prompts.Instance["Conditions_Bolts_MinSpacing1"]);
            AddReportLine(Prompts.Instance["Conditions_Bolts_MinSpacing2"]);
            // A zero or negative spacing along one axis is not compared. In that case the larger
            // value is checked against sMin; for example sh = 0 and sv = 70 checks 70. Otherwise
            // the smaller spacing governs.
            if (m_BoltPattern.sh <= 0.0 || m_BoltPattern.sv <= 0.0)
            {
                bRes |= m_Report.Inequality1_GR("Inequality_Distance", sMin, Math.Max(m_BoltPattern.sh, m_BoltPattern.sv));
            }
            else
            {
                bRes |= m_Report.Inequality1_GR("Inequality_Distance", sMin, Math.Min(m_BoltPattern.sh, m_BoltPattern.sv));
            }
            AddReportLine(Prompts.Instance["Conditions_Bolts_MaxSpacing1"]);
            AddReportLine(Prompts.Instance["Conditions_Bolts_MaxSpacing2"]);
            // The larger of the two spacings is compared with sMax, including when the other
            // spacing is zero.
            bRes |= m_Report.Inequality1_GR("Inequality_Distance", Math.Max(m_BoltPattern.sh, m_BoltPattern.sv), sMax);
            
            // Only single-side end plates check the right edge ehR against ehRMin.
            if (m_NAJoint == NAJoints.SingleSideEndPlate)
            {
                AddReportLine(Prompts.Instance["Conditions_Bolts_MinHorizDistEnd"]);
                bRes |= m_Report.Inequality1_GR("Inequality_Distance", ehRMin, m_BoltPattern.ehR);
            }
            return bRes;
        }
        /// <summary>
        /// Verify the edge distances - the standard specifies that the distances taken will be for the most demanding situation by any connecting object by each orientation
        /// </summary>
        /// <returns>OK or not OK</returns>
        private CheckState VerifyEdgeDistances()
        {
            CheckState bRes = CheckState.kOK;
            // The minimum edge distance, its fallback and the maximum limits are computed first
            // for the design system. The joint type then decides which edges of which connecting
            // object are tested.
            double sEdgeMin, sEdgeMax;
            // Stays at 0 unless a second connecting object exists; it is the maximum edge limit
            // for object index 1, the beam.
            double sEdgeBeamMaxDist = 0;
            double HoleOffsetConditionsResult;
            if (m_DesignSystem == DesignSystem.kMetric)
            {
                // Shear-only joints with 20, 22 or 24 mm bolts use a fixed 30 mm minimum. All
                // other cases use 1.75 d passed through Utils.roundValueUp; for example d = 20
                // with combined forces gives 35 before rounding.
                if (OnlyShearForceExists == true &&
                   (Utils.Equals(m_BoltPattern.BoltDiameter, 20.0) ||
                    Utils.Equals(m_BoltPattern.BoltDiameter, 22.0) ||
                    Utils.Equals(m_BoltPattern.BoltDiameter, 24.0)))
                {
                    sEdgeMin = 30.0;
                }
                else
                {
                    sEdgeMin = Utils.roundValueUp(1.75 * m_BoltPattern.BoltDiameter, 5.0);
                }
                // Alternative minimum of 1.25 d, reported when an edge is shorter than sEdgeMin; d
                // = 20 gives 25 before rounding.
                HoleOffsetConditionsResult = Utils.roundValueUp(1.25 * m_BoltPattern.BoltDiameter, 5.0);
                // Maximum edge distance for object 0 is the smaller of 150 and 12 times its
                // thickness; an 8 mm plate gives 96.
                sEdgeMax = Math.Min(150.0, 12.0 * m_ConnObjThickness[0]);
                if (m_nNumberOfConnObjs > 1)
                {
                    sEdgeBeamMaxDist = Math.Min(150.0, 12.0 * m_ConnObjThickness[1]);
                }
            }
            else
            {
                // Imperial form of the same rule: 3/4, 7/8 and 1 inch bolts get 31.75 mm (1.25 in)
                // when only shear exists.
                if (OnlyShearForceExists == true &&
                   (Utils.Equals(m_BoltPattern.BoltDiameter, 3.0 / 4.0 * 25.4) ||
                    Utils.Equals(m_BoltPattern.BoltDiameter, 7.0 / 8.0 * 25.4) ||
                    Utils.Equals(m_BoltPattern.BoltDiameter, 25.4)))
                {
                    sEdgeMin = 31.75;
                }
                else
                {
                    sEdgeMin = Utils.roundValueUp(1.75 * m_BoltPattern.BoltDiameter, 3.175);
                }
                HoleOffsetConditionsResult = Utils.roundValueUp(1.25 * m_BoltPattern.BoltDiameter, 3.175);
                // The cap is 6 inches (152.4 mm) or 12 t, whichever is smaller.
                sEdgeMax = Math.Min(6.0 * 25.4, 12.0 * m_ConnObjThickness[0]);
                if (m_nNumberOfConnObjs > 1)
                {
                    sEdgeBeamMaxDist = Math.Min(6.0 * 25.4, 12.0 * m_ConnObjThickness[1]);
                }
            }
            double SEdgeMaxLeft; 
            double SEdgeMaxSymmetric;
            // Joint types not listed in this switch get no edge checks and leave bRes at kOK.
            switch (m_NAJoint)
            {
                // The beam, object 1, is checked on its left edge only, using its own left offset.
                // The plate, object 0, is checked on all four edges. Index 1 of the offset arrays
                // is read, so these joints need at least two connecting objects.
                case NAJoints.ShearPlate:
                case NAJoints.ThroughPlate:
                    AddReportLine(Prompts.Instance["Conditions_Bolts_OnBeam"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                    SEdgeMaxLeft = m_BoltPattern.ehL + BoltHorizontalLeftOffset[1];
                    // Utils.Equals lets an edge equal to sEdgeMin within its tolerance take the
                    // normal check; only a shorter edge falls to Inequality3_OR with the 1.25 d
                    // value. For example d = 20 with a 30 edge: 35 > 30, so 25 and 30 go to
                    // Inequality3_OR.
                    if (sEdgeMin < SEdgeMaxLeft ||
                        Utils.Equals(sEdgeMin, SEdgeMaxLeft))
                    {
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxLeft);
                    }
                    else
                    {
                        bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxLeft);
                    }
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                    bRes |= m_Report.Inequality1_GR("Inequality_Distance", m_BoltPattern.ehL + BoltHorizontalLeftOffset[1], sEdgeBeamMaxDist);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_OnConnectingObject"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                    // The shortest of the four edges decides the minimum check, and the longest
                    // decides the maximum check below. Each edge carries object 0's offset; ehR
                    // carries none.
                    SEdgeMaxSymmetric = Math.Min(Math.Min(m_BoltPattern.ehL + BoltHorizontalLeftOffset[0], m_BoltPattern.ehR), Math.Min(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0]));
                    if (sEdgeMin < SEdgeMaxSymmetric ||
                        Utils.Equals(sEdgeMin, SEdgeMaxSymmetric))
                    {
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxSymmetric);
                    }
                    else
                    {
                        bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxSymmetric);
                    }
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                    bRes |= m_Report.Inequality1_GR("Inequality_Distance", Math.Max(Math.Max(m_BoltPattern.ehL + BoltHorizontalLeftOffset[0], m_BoltPattern.ehR), Math.Max(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0])), sEdgeMax);
                    break;
                case NAJoints.ClipAngle:
                case NAJoints.ClipAngleSkewed:
                case NAJoints.DoubleSideClipAngle:
                    // The beam side is checked only when bolts are not on the main member. The
                    // angle itself is checked on ehR, top and bottom, never on ehL.
                    if (m_bBoltsOnMain == false)
                    {
                        AddReportLine(Prompts.Instance["Conditions_Bolts_OnBeam"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                        SEdgeMaxLeft = m_BoltPattern.ehL + BoltHorizontalLeftOffset[1];
                        if (sEdgeMin < SEdgeMaxLeft ||
                            Utils.Equals(sEdgeMin, SEdgeMaxLeft))
                        {
                            bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxLeft);
                        }
                        else
                        {
                            bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxLeft);
                        }
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", m_BoltPattern.ehL + BoltHorizontalLeftOffset[1], sEdgeBeamMaxDist);
                    }
                    AddReportLine(Prompts.Instance["Conditions_Bolts_OnConnectingObject"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                    SEdgeMaxSymmetric = Math.Min(m_BoltPattern.ehR, Math.Min(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0]));
                    if (sEdgeMin < SEdgeMaxSymmetric ||
                        Utils.Equals(sEdgeMin, SEdgeMaxSymmetric))
                    {
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxSymmetric);
                    }
                    else
                    {
                        bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxSymmetric);
                    }
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                    bRes |= m_Report.Inequality1_GR("Inequality_Distance", Math.Max(m_BoltPattern.ehR, Math.Max(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0])), sEdgeMax);
                    break;
                // End plates are checked only on the plate (object 0), on all four edges with its
                // offsets.
                case NAJoints.SingleSideEndPlate:
                case NAJoints.DoubleSideEndPlate:
                case NAJoints.FrontPlateSplice:
                case NAJoints.GableWallEndPlate:
                case NAJoints.MomentEndPlate:
                    AddReportLine(Prompts.Instance["Conditions_Bolts_OnConnectingObject"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                    SEdgeMaxSymmetric = Math.Min(Math.Min(m_BoltPattern.ehL + BoltHorizontalLeftOffset[0], m_BoltPattern.ehR), Math.Min(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0]));
                    if (sEdgeMin < SEdgeMaxSymmetric ||
                        Utils.Equals(sEdgeMin, SEdgeMaxSymmetric))
                    {
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxSymmetric);
                    }
                    else
                    {
                        bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxSymmetric);
                    }
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                    bRes |= m_Report.Inequality1_GR("Inequality_Distance", Math.Max(Math.Max(m_BoltPattern.ehL + BoltHorizontalLeftOffset[0], m_BoltPattern.ehR), Math.Max(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0])), sEdgeMax);
                    break;
                case NAJoints.SpliceJoint:
                    // The bolt line is always a line a one dimension bolt pattern, this needs to be checked as follows
                    if (m_bBoltsOnMain == true)
                    {
                        AddReportLine(Prompts.Instance["Conditions_Bolts_OnBeam"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                        // With bolts on main, the beam's governing edge is the shorter of its left
                        // and top edges, both with object 1 offsets. The longer of the two is then
                        // compared with sEdgeBeamMaxDist.
                        SEdgeMaxLeft = Math.Min(m_BoltPattern.ehL + BoltHorizontalLeftOffset[1], m_BoltPattern.evT + BoltVerticalTopOffset[1]);
                        if (sEdgeMin < SEdgeMaxLeft ||
                            Utils.Equals(sEdgeMin, SEdgeMaxLeft))
                        {
                            bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxLeft);
                        }
                        else
                        {
                            bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxLeft);
                        }
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", Math.Max(m_BoltPattern.ehL + BoltHorizontalLeftOffset[1], m_BoltPattern.evT + BoltVerticalTopOffset[1]), sEdgeBeamMaxDist);
                    }
                    else
                    {
                        AddReportLine(Prompts.Instance["Conditions_Bolts_OnBeam"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                        // Without bolts on main, only the beam's left edge is tested.
                        SEdgeMaxLeft = m_BoltPattern.ehL + BoltHorizontalLeftOffset[1];
                        if (sEdgeMin < SEdgeMaxLeft ||
                            Utils.Equals(sEdgeMin, SEdgeMaxLeft))
                        {
                            bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxLeft);
                        }
                        else
                        {
                            bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxLeft);
                        }
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", m_BoltPattern.ehL + BoltHorizontalLeftOffset[1], sEdgeBeamMaxDist);
                    }
                    AddReportLine(Prompts.Instance["Conditions_Bolts_OnConnectingObject"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                    // The splice plate is checked on ehR, top and bottom edges with object 0
                    // offsets.
                    SEdgeMaxSymmetric = Math.Min(m_BoltPattern.ehR, Math.Min(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0]));
                    if (sEdgeMin < SEdgeMaxSymmetric ||
                        Utils.Equals(sEdgeMin, SEdgeMaxSymmetric))
                    {
                        bRes |= m_Report.Inequality1_GR("Inequality_Distance", sEdgeMin, SEdgeMaxSymmetric);
                    }
                    else
                    {
                        bRes |= m_Report.Inequality3_OR("Inequality_Distance", HoleOffsetConditionsResult, SEdgeMaxSymmetric);
                    }
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                    bRes |= m_Report.Inequality1_GR("Inequality_Distance", Math.Max(m_BoltPattern.ehR, Math.Max(m_BoltPattern.evT + BoltVerticalTopOffset[0], m_BoltPattern.evB + BoltVerticalBottomOffset[0])), sEdgeMax);
                    break;
            }
            return bRes;
        }
        /// <summary>
        /// Verify bolt strength covering all different calculations
        /// </summary>
        /// <param name="P">Applied load</param>
        /// <param name="C">Cc coefficient</param>
        /// <param name="rn">Nominal strength</param>
        /// <param name="bNoTitle">Add title or not</param>
        /// <returns>OK or Not OK</returns>
        private CheckState BoltStrengthVerification(double P, double C, double rn, bool bNoTitle)
        {
            // bNoTitle = true lets BoltBearingVerification append this check under its own
            // section. Capacity is NumberOfIdenticalConnObjs * C * rn, scaled by Phi or divided by
            // Omega; 1 object, C = 3 and rn = 100 give 225 for LRFD and 150 for ASD.
            CheckState bRes = CheckState.kOK;
            if (bNoTitle == false)
            {
                AddReportSection(Prompts.Instance["JCheck_BoltStrengthVerification"]);
            }
            if (m_CheckStandard == NAStandard.kLRFD)
            {
                AddReportLine(Prompts.Instance["JCheck_LRFD_BoltStrengthVerificationFormula"]);
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_LRFD_BoltStrengthVerificationFormulaVals"],P,Phi,C,rn,NumberOfIdenticalConnObjs));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", P, NumberOfIdenticalConnObjs * Phi * C * rn);
            }
            else
            {
                AddReportLine(Prompts.Instance["JCheck_ASD_BoltStrengthVerificationFormula"]);
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_ASD_BoltStrengthVerificationFormulaVals"], P,C,rn, Omega,NumberOfIdenticalConnObjs));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", P, NumberOfIdenticalConnObjs * C * rn / Omega);
            }

            return bRes;
        }
        /// <summary>
        /// Perform the bolt strength verification at combined forces as specified by the Eurocodes ( elastic method )
        /// </summary>
        /// <param name="P_proj">P projection value</param>
        /// <param name="V_proj">V projection value</param>
        /// <param name="V">Vertical force</param>
        /// <param name="rnv">Nominal strength due to shear</param>
        /// <param name="bNoTitle">Are titles supposed to be added</param>
        /// <returns>OK or Not OK</returns>
        private CheckState BoltStrengthVerification_Elastic(double P_proj, double V_proj, double V, double rnv, bool bNoTitle)
        {
            CheckState bRes = CheckState.kOK;
            if (bNoTitle == false)
            {
                m_Report.AddSection(Prompts.Instance["JCheck_BoltStrengthVerification_Elastic"]);
            }
            // Unlike the other strength checks, this capacity is not multiplied by
            // NumberOfIdenticalConnObjs; ru is the largest resultant on a single bolt from getRU.
            double phi = Phi;
            //
            double ru;
            getRU(out ru, V_proj, P_proj, V);
            if (m_CheckStandard == NAStandard.kLRFD)
            {
                AddReportLine(Prompts.Instance["JCheck_LRFD_BoltStrengthVerificationFormula_Elastic"]);
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_LRFD_BoltStrengthVerificationFormulaVals_Elastic"], ru, phi, rnv));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", ru, phi * rnv);
            }
            else
            {
                AddReportLine(Prompts.Instance["JCheck_ASD_BoltStrengthVerificationFormula_Elastic"]);
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_ASD_BoltStrengthVerificationFormulaVals_Elastic"], ru, rnv, Omega));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", ru, rnv / Omega);
            }
            return bRes;
        }
        /// <summary>
        /// Verify tension strength group bolts
        /// </summary>
        /// <param name="P">Applied load</param>
        /// <param name="rn">Nominal strength</param>
        /// <param name="bNoTitle">Add title or not</param>
        /// <returns>OK or Not OK</returns>
        private CheckState BoltGroupStrengthVerification(double P, double rn, bool bNoTitle)
        {
            CheckState bRes = CheckState.kOK;
            // Every bolt counts fully, so nh * nv takes the place of the eccentricity coefficient.
            // For 2 columns by 3 rows with rn = 50, LRFD allows 0.75 * 6 * 50 = 225 and ASD allows
            // 6 * 50 / 2 = 150.
            int nGroupMultiple = m_BoltPattern.nh * m_BoltPattern.nv;
            if (bNoTitle == false)
            {
                AddReportSection(Prompts.Instance["JCheck_BoltStrengthVerification"]);
            }
            if (m_CheckStandard == NAStandard.kLRFD)
            {
                // Splices with bolts on main get their own formula text; the numbers compared are
                // the same.
                if (m_NAJoint == NAJoints.SpliceJoint && m_bBoltsOnMain)
                {
                    AddReportLine(Prompts.Instance["JCheck_LRFD_BoltGroupStrengthVerificationFormula_SpliceJoint"]);
                }
                else
                {
                    AddReportLine(Prompts.Instance["JCheck_LRFD_BoltGroupStrengthVerificationFormula"]);
                }
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_LRFD_BoltGroupStrengthVerificationFormulaVals"], P, Phi, nGroupMultiple, rn, NumberOfIdenticalConnObjs));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", P, NumberOfIdenticalConnObjs * Phi * nGroupMultiple * rn);
            }
            else
            {
                if (m_NAJoint == NAJoints.SpliceJoint && m_bBoltsOnMain)
                {
                    AddReportLine(Prompts.Instance["JCheck_ASD_BoltGroupStrengthVerificationFormula_SpliceJoint"]);
                }
                else
                {
                    AddReportLine(Prompts.Instance["JCheck_ASD_BoltGroupStrengthVerificationFormula"]);
                }
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_ASD_BoltGroupStrengthVerificationFormulaVals"], P, nGroupMultiple, rn,  Omega, NumberOfIdenticalConnObjs));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", P, NumberOfIdenticalConnObjs * nGroupMultiple * rn / Omega);
            }
            return bRes;
        }
        /// <summary>
        /// Check for the conditions of pattertn strength verification
        /// </summary>
        /// <param name="P">Applied force</param>
        /// <param name="C">Cc coefficient</param>
        /// <param name="ef">Ef value</param>
        /// <returns>OK or Not OK</returns>
        private CheckState BoltPattertVerification(double P, double C, double ef)
        {
            // Writes its own inequality lines instead of calling Inequality1_GR. Once one object
            // fails, bRes stays kNotOK, since later passes do not reset it.
            CheckState bRes = CheckState.kOK;
            AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltPatternBearingStrengthChecking"]));
            for (int nConn = 0; nConn < NumberOfConnObjs; nConn++)
            {
                // PatternHeight starts from the object's top offset and adds every
                // IntermedDistRows entry, end entries included; offset 0 and rows 35, 70, 35 give
                // 140.
                double PatternHeight = BoltVerticalTopOffset[nConn];
                for (int i = 0; i < m_BoltPattern.IntermedDistRows.Length; i++)
                {
                    PatternHeight += m_BoltPattern.IntermedDistRows[i];
                }
                // Capacity grows with the column count nh, the height and ef; nh = 2, height 140
                // and ef = 1 give 280, so LRFD allows P up to 210.
                double nominalStrength = NumberOfIdenticalConnObjs * m_BoltPattern.nh * PatternHeight * ef;
                if (m_CheckStandard == NAStandard.kLRFD)
                {
                    AddReportLine(Prompts.Instance["JCheck_LRFD_BoltPatternBearingFormula"]);
                    AddReportLine(GenericString.Format(Prompts.Instance["JCheck_LRFD_BoltPatternBearingFormulaVals"], P, Phi, m_BoltPattern.nh, PatternHeight, ef, NumberOfIdenticalConnObjs));
                    AddReportLine(GenericString.Format(Prompts.Instance["Inequality_Force"], P, Phi * nominalStrength));
                    if (P <= Phi * nominalStrength)
                    {
                        AddReportLine(Prompts.Instance["Verification_OK"]);
                    }
                    else
                    {
                        AddReportLine(Prompts.Instance["Verification_Failed"]);
                        bRes = CheckState.kNotOK;
                    }
                }
                else
                {
                    AddReportLine(Prompts.Instance["JCheck_ASD_BoltPatternBearingFormula"]);
                    AddReportLine(GenericString.Format(Prompts.Instance["JCheck_ASD_BoltPatternBearingFormulaVals"], P, m_BoltPattern.nh, PatternHeight, ef, Omega, NumberOfIdenticalConnObjs));
                    AddReportLine(GenericString.Format(Prompts.Instance["Inequality_Force"], P, nominalStrength / Omega));
                    if (P <= nominalStrength / Omega)
                    {
                        AddReportLine(Prompts.Instance["Verification_OK"]);
                    }
                    else
                    {
                        AddReportLine(Prompts.Instance["Verification_Failed"]);
                        bRes = CheckState.kNotOK;
                    }
                }
            }
            return bRes;
        }
        /// <summary>
        /// Coefficient from tables for eccentrically loaded bolt patterns
        /// </summary>
        private double EccentricallyLoadedBoltsCoeff
        {
            get
            {
                // A new table tool is created and queried on every read, so callers keep the value
                // in a local C. The table is chosen by column count, horizontal spacing and load
                // angle. The coefficient is then found by row count, vertical spacing and the
                // eccentricity ehL + HorizLength / 2, the lever arm getRU also uses.
                DBEccentricallyLoadedBoltsTools EccentricallyLoadedBoltsTools = new DBEccentricallyLoadedBoltsTools();
                string relatedCoeffTableName = EccentricallyLoadedBoltsTools.getRelatedTableName(m_BoltPattern.nh, m_BoltPattern.sh, m_dfLoadAngle);
                return EccentricallyLoadedBoltsTools.getEccentricLoadCoeff(relatedCoeffTableName, m_BoltPattern.nv, m_BoltPattern.sv, m_BoltPattern.ehL + m_BoltPattern.HorizLength / 2.0);
            }
        }
        /// <summary>
        /// Obtain the shear stress value in function of the design standard
        /// </summary>
        /// <param name="CheckStandard">LRFD or ASD</param>
        /// <returns>Force value</returns>
        private double getShearStress(NAStandard CheckStandard)
        {
            double shearStress;
            // The stress comes from the bolt standard and thread condition set on this instance.
            Utils.GetNominalShearStressFor(m_sBoltStandard, m_ThreadCondition, out shearStress);
            return shearStress;
        }
        /// <summary>
        /// getWeightCenterCoordinateOnOneDir
        /// </summary>
        /// <param name="dist">Array that contains a list of all intermediate distances for each row / col</param>
        /// <returns>The value</returns>
        private double getWeightCenterCoordinateOnOneDir(double[] dist)
        {
            // Reads dist as edge, gaps, edge, so dist.Length - 1 is the bolt count, and returns
            // the centroid measured from the first bolt. For [35, 70, 70, 35] there are 3 bolts at
            // 0, 70 and 140, so the result is (0 + 70 + 140) / 3 = 70.
            double ResultWeightCenterCoordinate = 0.0;
            double intermedSum = 0.0;
            int NumberOfDistances = dist.Length - 1;
            // With one bolt or fewer along this direction, the centroid is the first bolt itself.
            if (NumberOfDistances <= 1)
            {
                return 0.0;
            }
            // Both end entries are skipped. intermedSum is the position of the bolt after gap i,
            // and the first bolt adds 0 to the total.
            for (int i = 1; i < dist.Length - 1; i++)
            {
                intermedSum = intermedSum + dist[i];
                ResultWeightCenterCoordinate = ResultWeightCenterCoordinate + intermedSum;
            }
            return ResultWeightCenterCoordinate / NumberOfDistances;
        }
        /// <summary>
        /// Obtain the distances of a bolt to the weight center of the pattern
        /// </summary>
        /// <param name="i">Coordinate i</param>
        /// <param name="j">Coordinate j</param>
        /// <param name="XG">XG coordinate</param>
        /// <param name="YG">YG coordinate</param>
        /// <param name="CijX">CijX coefficient</param>
        /// <param name="CijY">CijY coefficient</param>
        private void getRadialDist(int i, int j, double XG, double YG, ref double CijX, ref double CijY)
        {
            // i and j are 1-based. Summing the gaps before column i and row j gives the bolt's
            // position from the first bolt, and subtracting the centroid gives its offset. With
            // cols [35, 70, 70, 35] and XG = 70, column 3 gives 140 - 70 = 70.
            double xValue = 0.0;
            double yValue = 0.0;
            for (int nThCol = 1; nThCol < i; nThCol++)
            {
                xValue = xValue + m_BoltPattern.IntermedDistCols[nThCol];
            }
            for (int nThRow = 1; nThRow < j; nThRow++)
            {
                yValue = yValue + m_BoltPattern.IntermedDistRows[nThRow];
            }
            CijX = xValue - XG;
            CijY = yValue - YG;
        }
        /// <summary>
        /// Obtain the value for Ru
        /// </summary>
        /// <param name="V_proj">V_proj value</param>
        /// <param name="P_proj">P_proj value</param>
        /// <param name="ru">Reference value that will contain the value for Ru</param>
        /// <param name="V">Shear force value</param>
        private void getRU(out double ru, double V_proj, double P_proj, double V)
        {
            ru = 0.0;
            // Lever arm of the shear about the pattern, the same eccentricity used for the
            // coefficient table lookup.
            double lv = m_BoltPattern.ehL + m_BoltPattern.HorizLength / 2.0;
            double XG = getWeightCenterCoordinateOnOneDir(m_BoltPattern.IntermedDistCols);
            double YG = getWeightCenterCoordinateOnOneDir(m_BoltPattern.IntermedDistRows);
            // Bolt counts come from the array lengths, not from nh and nv.
            int ncol = m_BoltPattern.IntermedDistCols.Length - 1;
            int nrow = m_BoltPattern.IntermedDistRows.Length - 1;
            // Each bolt carries an equal share of both direct components.
            double ryi = V_proj / (ncol * nrow);
            double rxi = P_proj / (ncol * nrow);
            // Indices run from 1 up to ncol and nrow, so these arrays hold at most 9 columns by 9
            // rows.
            double[,] xi = new double[10, 10];
            double[,] yi = new double[10, 10];
            double radilDist = 0.0;
            // The first pass stores each bolt's offsets and sums x² + y² into radilDist, the polar
            // moment of the group.
            for (int i = 1; i <= ncol; i++)
            {
                for (int j = 1; j <= nrow; j++)
                {
                    getRadialDist(i, j, XG, YG, ref xi[i, j], ref yi[i, j]);
                    radilDist = radilDist + xi[i, j] * xi[i, j] + yi[i, j] * yi[i, j];
                }
            }
            // The second pass adds the moment parts V_proj * lv * offset / radilDist to the direct
            // shares and keeps the largest resultant. Example: cols [35, 70, 35], rows [35, 80,
            // 35], V_proj = 100, P_proj = 0, lv = 100. Offsets are ±35 and ±40, radilDist = 11300
            // and ryi = 25. Bolt (35, 40) gives sqrt(35.4² + 56.0²) ≈ 66.2.
            for (int i = 1; i <= ncol; i++)
            {
                for (int j = 1; j <= nrow; j++)
                {
                    double rvx = 0.0;
                    double rvy = 0.0;
                    rvx = V_proj * lv * yi[i, j] / radilDist;
                    rvy = V_proj * lv * xi[i, j] / radilDist;
                    ru = Math.Max(ru, Math.Sqrt(Math.Pow((rxi + rvx), 2.0) + Math.Pow((ryi + rvy), 2.0)));
                }
            }
        }
        /// <summary>
        /// Bolt strength constructor
        /// </summary>
        /// <param name="_NAJoint">Joint type</param>
        /// <param name="UM">UnitsManager interface</param>
        /// <param name="Report">Report interface</param>
        /// <param name="CheckStandard">Design standard ASD or LRFD</param>
        /// <param name="_DesignSystem">Design system Metric or Imperial</param>
        /// <param name="pattern">Bolt pattern</param>
        /// <param name="TensileStrengths">Array of tensile strengths for all the connecting objects</param>
        /// <param name="Thicknesses">Array of thicknesses for all the connecting objects</param>
        /// <param name="bBoltsOnMain">Are bolts on main in case of clip angle, double side clip angle, splice, double side end plate or front plate splice connections</param>
        /// <param name="dfLoadAngle">Load angle</param>
        public BoltStrengthCheck(NAJoints _NAJoint, UnitsManager UM, JointDesignReport Report, NAStandard CheckStandard, DesignSystem _DesignSystem, RectangularBoltPattern pattern, double[] TensileStrengths, double[] Thicknesses, bool bBoltsOnMain, double dfLoadAngle)
        {
            // The arrays are reference types and are stored as passed, so later changes the caller
            // makes to them are seen by the checks.
            m_NAJoint = _NAJoint;
            m_Report = Report;
            m_BoltPattern = pattern;
            m_ConnObjTensileStrength = TensileStrengths;
            m_ConnObjThickness = Thicknesses;
            m_UnitFormattableString = new UnitFormattableString(UM);
            m_CheckStandard = CheckStandard;
            // The object count comes from Thicknesses, so TensileStrengths and the pattern's hole
            // arrays need at least as many entries.
            m_nNumberOfConnObjs = Thicknesses.Length;
            m_BoltVerticalTopOffset = new double[m_nNumberOfConnObjs];
            m_BoltVerticalBottomOffset = new double[m_nNumberOfConnObjs];
            m_BoltHorizontalLeftOffset = new double[m_nNumberOfConnObjs];
            m_DesignSystem = _DesignSystem;
            // Defaults: full checking including conditions, the coefficient method, one identical
            // object, zero offsets and zero second beam width.
            m_bUsedForChecking = true;
            m_bVerfiyConditions = true;
            m_nUseElasticMethod = 0;
            m_nNumberOfIdenticalConnObjs = 1;
            for (int i = 0; i < m_nNumberOfConnObjs; ++i)
            {
                m_BoltVerticalTopOffset[i] = 0.0;
                m_BoltVerticalBottomOffset[i] = 0.0;
                m_BoltHorizontalLeftOffset[i] = 0.0;
            }
            m_sBoltStandard = "ASTM A325";
            m_ThreadCondition = eBoltThreadCondition.N;
            m_dfSecBeamWidth = 0.0;
            m_bOnlyShearForceExists = false;
            m_bBoltsOnMain = bBoltsOnMain;
            m_dfLoadAngle = dfLoadAngle;
            m_bSkipBoltEdgeDistanceBearing4Beam = false;
        }
        /// <summary>
        /// Number of connecting objects
        /// </summary>
        public int NumberOfConnObjs
        {
            // Setting the count does not resize the offset, thickness or strength arrays.
            set { m_nNumberOfConnObjs = value; }
            get { return m_nNumberOfConnObjs; }
        }
        /// <summary>
        /// Obtain the nominal strength of a single bolt
        /// </summary>
        public double NominalStrength
        {
            get
            {
                // Shear stress times the bolt area π d² / 4. For d = 20 the area is about 314.16,
                // so a stress of 0.4 gives about 125.7.
                return ShearStress * 3.1415927 * Math.Pow(m_BoltPattern.BoltDiameter, 2.0) / 4.0;
            }
        }
        /// <summary>
        /// Obtain the shear stress depending on the sign of check
        /// </summary>
        public double ShearStress
        {
            get
            {
                // Looked up again on every read.
                return getShearStress(m_CheckStandard);
            }
        }
        /// <summary>
        /// Nominal strength of a bolt considering bolts spacing
        /// </summary>
        public double[] BoltSpacingBearingStrength
        {
            get
            {
                // Builds a new array on each read with one entry per connecting object: 1.2 *
                // (smallest row gap - hole vertical length) * t * Fu. Gap 70, hole 22, t = 10 and
                // Fu = 0.4 give 1.2 * 48 * 10 * 0.4 = 230.4.
                double[] capacity = new double[m_nNumberOfConnObjs];
                for (int i = 0; i < m_nNumberOfConnObjs; ++i)
                {
                    capacity[i] = 1.2 * (BoltMinimumRowSpacing - m_BoltPattern.Hole.VertLength[i]) * m_ConnObjThickness[i] * m_ConnObjTensileStrength[i];
                }
                return capacity;
            }
        }
        /// <summary>
        /// Nominal strength of a bolt considering bolts edge distance end
        /// </summary>
        public double[] BoltEdgeDistanceBearingStrength
        {
            get
            {
                // The clear distance is evT plus the object's top offset minus half the hole; evT
                // 35, offset 0 and hole 22 give 24, which is then multiplied by 1.2 * t * Fu.
                double[] capacity = new double[m_nNumberOfConnObjs];
                for (int i = 0; i < m_nNumberOfConnObjs; ++i)
                {
                    capacity[i] = 1.2 * (m_BoltPattern.evT + BoltVerticalTopOffset[i] - m_BoltPattern.Hole.VertLength[i] / 2.0) * m_ConnObjThickness[i] * m_ConnObjTensileStrength[i];
                }
                return capacity;
            }
        }
        /// <summary>
        /// Nominal strength of a bolt considering bolt diameter cap
        /// </summary>
        public double[] BoltsBearingUltimateStrengthLimit
        {
            get
            {
                // Cap of 2.4 * d * t * Fu per object. With d = 20, t = 10 and Fu = 0.4 this is
                // 192, below the 230.4 spacing value above, so the cap governs there.
                double[] capacity = new double[NumberOfConnObjs];
                for (int i = 0; i < NumberOfConnObjs; ++i)
                {
                    capacity[i] = 2.4 * m_BoltPattern.BoltDiameter * m_ConnObjThickness[i] * m_ConnObjTensileStrength[i];
                }
                return capacity;
            }
        }
        /// <summary>
        /// Minimum distance allowed between rows of bolts
        /// </summary>
        private double BoltMinimumRowSpacing
        {
            get
            {
                // Takes the smallest of IntermedDistRows[1] through [nv - 1], the interior row
                // gaps. With nv = 1 the loop does not run and IntermedDistRows[1] is returned as
                // it stands.
                double min = m_BoltPattern.IntermedDistRows[1];
                for (int i = 2; i < m_BoltPattern.nv; ++i)
                {
                    min = Math.Min(min, m_BoltPattern.IntermedDistRows[i]);
                }
                return min;
            }
        }
        /// <summary>
        /// Bolt vertical top offset (used in end plates)
        /// </summary>
        public double[] BoltVerticalTopOffset
        {
            // Assigning replaces the offsets of all objects at once; the new array must cover
            // NumberOfConnObjs entries.
            set { m_BoltVerticalTopOffset = value; }
            get { return m_BoltVerticalTopOffset; }
        }
        /// <summary>
        /// Bolt vertical bottom offset (used in end plates)
        /// </summary>
        public double[] BoltVerticalBottomOffset
        {
            set { m_BoltVerticalBottomOffset = value; }
            get { return m_BoltVerticalBottomOffset; }
        }
        /// <summary>
        /// Bolt horizontal left offset (used in end plates)
        /// </summary>
        public double[] BoltHorizontalLeftOffset
        {
            set { m_BoltHorizontalLeftOffset = value; }
            get { return m_BoltHorizontalLeftOffset; }
        }
        /// <summary>
        /// Is the bolt check being performed or only is required to calculate some value, such as the Rn value
        /// </summary>
        public bool UsedForChecking
        {
            set
            {
                m_bUsedForChecking = value;
            }
            get { return m_bUsedForChecking; }
        }
        /// <summary>
        /// Number of identical connecting objects
        /// </summary>
        public int NumberOfIdenticalConnObjs
        {
            set { m_nNumberOfIdenticalConnObjs = value; }
            get { return m_nNumberOfIdenticalConnObjs; }
        }
        /// <summary>
        /// Second beam width (this property is only taken into account in end plates)
        /// </summary>
        public double SecBeamWidth
        {
            set { m_dfSecBeamWidth = value; }
            get { return m_dfSecBeamWidth; }
        }
        /// <summary>
        /// Bolt standard
        /// </summary>
        public string BoltStandard
        {
            set { m_sBoltStandard = value; }
            get { return m_sBoltStandard; }
        }
        /// <summary>
        /// Bolt tread standard
        /// </summary>
        public eBoltThreadCondition ThreadCondition
        {
            set { m_ThreadCondition = value; }
            get { return m_ThreadCondition; }
        }
        /// <summary>
        /// Perform the check
        /// </summary>
        /// <param name="P">Applied load</param>
        /// <param name="P_proj">P value projection</param>
        /// <param name="V_proj">V value projection</param>
        /// <param name="V">V value</param>
        /// <returns>OK or Not OK</returns>
        public CheckState Check(double P,double P_proj, double V_proj, double V)
        {
            CheckState bRes = CheckState.kOK;
            CheckState _bRes = CheckState.kOK;
            // C and the single-bolt nominal strength are read once, before any report output.
            double C = EccentricallyLoadedBoltsCoeff;
            double RnNominalStrength = NominalStrength;
            // VerifyConditions runs only while VerfiyConditions is true; the constructor sets it
            // true.
            if (m_bVerfiyConditions)
            {
                bRes |= VerifyConditions();
            }
            // End plates, splices, and clip angles with bolts on main use the group check; other
            // joints use the coefficient C. The elastic method applies only when UseElasticMethod
            // is nonzero and bolts are not on main.
            if (UseElasticMethod == 0 || m_bBoltsOnMain == true)
            {
                if (m_NAJoint == NAJoints.SingleSideEndPlate ||
                    m_NAJoint == NAJoints.SpliceJoint ||
                    m_NAJoint == NAJoints.FrontPlateSplice ||
                    m_NAJoint == NAJoints.DoubleSideEndPlate ||
                    m_NAJoint == NAJoints.GableWallEndPlate ||
                    m_NAJoint == NAJoints.MomentEndPlate ||
                    (m_bBoltsOnMain ==true &&
                    (m_NAJoint == NAJoints.ClipAngle ||
                    m_NAJoint == NAJoints.ClipAngleSkewed ||
                    m_NAJoint == NAJoints.DoubleSideClipAngle)))
                {
                    bRes |= BoltGroupStrengthVerification(P,RnNominalStrength,false);
                }
                else
                {
                    bRes |= BoltStrengthVerification(P,C,RnNominalStrength,false);
                }
            }
            else
            {
                // Same value as NominalStrength, computed inline.
                double fvn = ShearStress * 3.1415927 * Math.Pow(m_BoltPattern.BoltDiameter, 2.0) / 4.0;
                bRes |= BoltStrengthVerification_Elastic(P_proj, V_proj, V, fvn, false);
            }
            // When the instance only computes values, the result so far is saved here and restored
            // after the bearing check. Bearing output then still reaches the report but cannot
            // change the returned state.
            if (m_bUsedForChecking == false)
            {
                _bRes = bRes;
            }
            bRes |= BoltBearingVerification(P,C,P_proj,V_proj,V);
            if (m_bUsedForChecking == false)
            {
                bRes = _bRes;
            }
            return bRes;
        }
        /// <summary>
        /// Bolt bearing verification
        /// </summary>
        /// <param name="P">Applied load</param>
        /// <param name="C">Cc coefficient</param>
        /// <param name="P_proj">P_proj value</param>
        /// <param name="V_proj">V_proj value</param>
        /// <param name="V">V value</param>
        /// <returns>OK or Not OK</returns>
        public CheckState BoltBearingVerification(double P, double C, double P_proj, double V_proj, double V)
        {
            CheckState bRes = CheckState.kOK;
            // Starts at double.MaxValue so the first capacity replaces it; with no connecting
            // objects it stays there.
            double RnValue = double.MaxValue;
            AddReportSection(Prompts.Instance["JCheck_BoltBearingChecking"]);
            AddReportLine(Prompts.Instance["JCheck_BoltBearingChecking_Formula"]);
            AddReportLine("");
            for (int i = 0; i < NumberOfConnObjs; ++i)
            {
                // The label depends on index and joint type. Index 0 is the angle or plate, and so
                // is index 2 for double-side clip angles and end plates. Index 2 of a splice is
                // the inner plate; any other index is the beam.
                if (i == 0 || (i == 2 && (m_NAJoint == NAJoints.DoubleSideClipAngle || m_NAJoint == NAJoints.DoubleSideEndPlate)))
                {
                    if (m_NAJoint == NAJoints.ClipAngle || m_NAJoint == NAJoints.DoubleSideClipAngle || m_NAJoint == NAJoints.ClipAngleSkewed)
                    {
                        AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltSpacingBearingStrength_Angle"]));
                    }
                    else
                    {
                        AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltSpacingBearingStrength_Plate"]));
                    }
                }
                else if (i == 2 && m_NAJoint == NAJoints.SpliceJoint)
                {
                    AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltSpacingBearingStrength_InnerPlate"]));
                }
                else
                {
                    AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltSpacingBearingStrength_Beam"]));
                }
                // The line shows both bearing terms, the clear-distance term and the 2.4 d cap.
                // RnValue keeps the smaller of the two, then the smallest over all objects. Each
                // indexer access rebuilds the whole capacity array.
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltBearingFormula"], BoltMinimumRowSpacing - m_BoltPattern.Hole.VertLength[i], m_ConnObjThickness[i], m_ConnObjTensileStrength[i], m_BoltPattern.BoltDiameter, m_ConnObjThickness[i], m_ConnObjTensileStrength[i]));
                AddReportLine(GenericString.Format(Prompts.Instance["Inequality_Force"], BoltSpacingBearingStrength[i], BoltsBearingUltimateStrengthLimit[i]));
                RnValue = Math.Min(RnValue, Math.Min(BoltSpacingBearingStrength[i], BoltsBearingUltimateStrengthLimit[i]));
                // Edge-distance bearing is skipped only for object 1 of a GableWallEndPlate when
                // SkipBoltEdgeDistanceBearing4Beam is set; every other case runs it.
                if (i != 1 || m_bSkipBoltEdgeDistanceBearing4Beam == false ||
                    m_NAJoint != NAJoints.GableWallEndPlate)
                {
                    AddReportLine("");
                    if (i == 0 || (i == 2 && (m_NAJoint == NAJoints.DoubleSideClipAngle || m_NAJoint == NAJoints.DoubleSideEndPlate)))
                    {
                        if (m_NAJoint == NAJoints.ClipAngle || m_NAJoint == NAJoints.DoubleSideClipAngle || m_NAJoint == NAJoints.ClipAngleSkewed)
                        {
                            AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltEdgeDistanceBearingStrength_Angle"]));
                        }
                        else
                        {
                            AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltEdgeDistanceBearingStrength_Plate"]));
                        }
                    }
                    else if (i == 2 && m_NAJoint == NAJoints.SpliceJoint)
                    {
                        AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltEdgeDistanceBearingStrength_InnerPlate"]));
                    }
                    else
                    {
                        AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltEdgeDistanceBearingStrength_Beam"]));
                    }
                    // For GableWallEndPlate object 0, the line shows the clear distance from the
                    // smaller of the first and last IntermedDistRows entries; other cases show evT
                    // plus the top offset.
                    if (m_NAJoint != NAJoints.GableWallEndPlate)
                    {
                        AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltBearingFormula"], m_BoltPattern.evT + BoltVerticalTopOffset[i] - m_BoltPattern.Hole.VertLength[i] / 2.0, m_ConnObjThickness[i], m_ConnObjTensileStrength[i], m_BoltPattern.BoltDiameter, m_ConnObjThickness[i], m_ConnObjTensileStrength[i]));
                    }
                    else if(i!=0)
                    {
                        AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltBearingFormula"], m_BoltPattern.evT + BoltVerticalTopOffset[i] - m_BoltPattern.Hole.VertLength[i] / 2.0, m_ConnObjThickness[i], m_ConnObjTensileStrength[i], m_BoltPattern.BoltDiameter, m_ConnObjThickness[i], m_ConnObjTensileStrength[i]));
                    }
                    else
                    {
                        AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltBearingFormula"], Math.Min(m_BoltPattern.IntermedDistRows[0],m_BoltPattern.IntermedDistRows[m_BoltPattern.IntermedDistRows.Length-1]) - m_BoltPattern.Hole.VertLength[i] / 2.0, m_ConnObjThickness[i], m_ConnObjTensileStrength[i], m_BoltPattern.BoltDiameter, m_ConnObjThickness[i], m_ConnObjTensileStrength[i]));
                    }
                    AddReportLine(GenericString.Format(Prompts.Instance["Inequality_Force"], BoltEdgeDistanceBearingStrength[i], BoltsBearingUltimateStrengthLimit[i]));
                    RnValue = Math.Min(RnValue, Math.Min(BoltEdgeDistanceBearingStrength[i], BoltsBearingUltimateStrengthLimit[i]));
                }
                AddReportLine("");
            }
            // RnValue is the governing per-bolt bearing strength. It goes into the same strength
            // branch Check uses, without a new section title.
            AddReportLine(GenericString.Format(Prompts.Instance["JCheck_BoltBearingRnCalcFormulaVals2"], RnValue));
            AddReportLine("");
            if (UseElasticMethod == 0 || m_bBoltsOnMain == true)
            {
                if (m_NAJoint == NAJoints.SingleSideEndPlate ||  
                    m_NAJoint == NAJoints.SpliceJoint ||
                    m_NAJoint == NAJoints.FrontPlateSplice ||
                    m_NAJoint == NAJoints.DoubleSideEndPlate ||
                    m_NAJoint == NAJoints.GableWallEndPlate ||
                    m_NAJoint == NAJoints.MomentEndPlate ||
                    (m_bBoltsOnMain == true &&
                    (m_NAJoint == NAJoints.ClipAngle ||
                    m_NAJoint == NAJoints.ClipAngleSkewed ||
                    m_NAJoint == NAJoints.DoubleSideClipAngle)))
                {
                    bRes |= BoltGroupStrengthVerification(P, RnValue, true);
                }
                else
                {
                    bRes |= BoltStrengthVerification(P, C, RnValue, true);
                }
            }
            else
            {
                bRes |= BoltStrengthVerification_Elastic(P_proj, V_proj, V, RnValue, true);
            }
            return bRes;
        }
        /// <summary>
        /// Check if only shear force exists or it exists a combination of applied forces
        /// </summary>
        public bool OnlyShearForceExists
        {
            set { m_bOnlyShearForceExists = value; }
            get { return m_bOnlyShearForceExists; }
        }
        private bool m_bVerfiyConditions;
        /// <summary>
        /// Verify pattern or not
        /// </summary>
        public bool VerfiyConditions
        {
            set { m_bVerfiyConditions = value; }
            get { return m_bVerfiyConditions; }
        }
        /// <summary>
        /// Use elastic method verification or not
        /// </summary>
        public int UseElasticMethod
        {
            set { m_nUseElasticMethod = value; }
            get { return m_nUseElasticMethod; }
        }
        /// <summary>
        /// Set if the bolt edge distance with beam bearing strength is to be taken into account or not
        /// </summary>
        public bool SkipBoltEdgeDistanceBearing4Beam
        {
            set { m_bSkipBoltEdgeDistanceBearing4Beam = value; }
            get { return m_bSkipBoltEdgeDistanceBearing4Beam; }
        }

        /// <summary>
        /// Verify bolt strength at combined forces
        /// </summary>
        /// <param name="Pproj">P projection value</param>
        /// <param name="Vproj">V projection value</param>
        /// <returns>OK or Not OK</returns> 
        public CheckState BoltStrengthVerificationAtCombinedForces(double Pproj,double Vproj) 
        {
            CheckState bRes = CheckState.kOK;
            m_Report.AddSection(Prompts.Instance["BoltStrengthVerificationAtCombinedForces"]);
            // End-plate joints replace the table coefficient with the total bolt count nv * nh.
            double C= EccentricallyLoadedBoltsCoeff;
            if (m_NAJoint == NAJoints.SingleSideEndPlate ||
                m_NAJoint == NAJoints.DoubleSideEndPlate || 
                m_NAJoint == NAJoints.FrontPlateSplice ||
                m_NAJoint == NAJoints.GableWallEndPlate ||
                m_NAJoint == NAJoints.MomentEndPlate)
            {
                C = m_BoltPattern.nv * m_BoltPattern.nh;
            }
            // Shear planes are 2 for DoubleSideClipAngle, NumberOfIdenticalConnObjs for single
            // clip angles and 1 for all other joints.
            int nNumberOfShearPlanes = 1;
            if (m_NAJoint == NAJoints.DoubleSideClipAngle)
            {
                nNumberOfShearPlanes = 2;
            }
            if (m_NAJoint == NAJoints.ClipAngle || m_NAJoint == NAJoints.ClipAngleSkewed)
            {
                nNumberOfShearPlanes = m_nNumberOfIdenticalConnObjs;
            }
            // Fb spreads Pproj over the area of all bolts on all planes; 6 bolts of d = 20 on one
            // plane share about 6 * 314.16 ≈ 1885.
            double Fb = Pproj / (nNumberOfShearPlanes * m_BoltPattern.nh * m_BoltPattern.nv * 3.1415927 * Math.Pow(m_BoltPattern.BoltDiameter, 2.0) / 4.0);
            double Ft = 0.0;
            // Example for the reduction below: Fvn = 400, Ft = 600 and Fb = 200 give 520 - 177.8 =
            // 342.2 for LRFD and 520 - 266.7 = 253.3 for ASD, both under the 400 cap.
            Utils.getBoltTensileStress(m_sBoltStandard, out Ft);
            double Fvn = ShearStress;
            if (m_CheckStandard == NAStandard.kLRFD)
            {
                // The shear stress is reduced by the tension interaction 1.3 * Fvn - Fvn * Fb /
                // (Phi * Ft) and capped at Fvn. When the reduced value is zero or negative, Fvn
                // goes to zero.
                if (1.3 * Fvn - Fvn * Fb / (Phi * Ft) > 0.0)
                {
                    Fvn = Math.Min(1.3 * Fvn - Fvn * Fb / (Phi * Ft), Fvn);
                }
                else
                {
                    Fvn = 0.0;
                }
            }
            else
            {
                // This is the ASD form of the same interaction, with Omega taking the place of 1 /
                // Phi. A non-positive result again sets Fvn to zero.
                if (1.3 * Fvn - Omega * Fvn * Fb / Ft > 0.0)
                {
                    Fvn = Math.Min(1.3 * Fvn - Omega * Fvn * Fb / Ft, Fvn);
                }
                else
                {
                    Fvn = 0.0;
                }
            }
            // The reduced stress times the bolt area, scaled by C and the identical-object count,
            // is the capacity compared with Vproj.
            double fv = Fvn * 3.1415927 * Math.Pow(m_BoltPattern.BoltDiameter, 2.0) / 4.0;
            double RnValue = NumberOfIdenticalConnObjs *  C * fv;
            if (m_CheckStandard == NAStandard.kLRFD)
            {
                AddReportLine(Prompts.Instance["JCheck_LRFD_MomentEndPlateBoltsFormula"]);
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_LRFD_MomentEndPlateBoltsFormulaVals"], Vproj, Phi, RnValue));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", Vproj, Phi * RnValue);
            }
            else
            {
                AddReportLine(Prompts.Instance["JCheck_ASD_MomentEndPlateBoltsFormula"]);
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_ASD_MomentEndPlateBoltsFormulaVals"], Vproj, RnValue, Omega));
                bRes |= m_Report.Inequality1_GR("Inequality_Force", Vproj, RnValue / Omega);
            }
            return bRes;
        }
    }
}
