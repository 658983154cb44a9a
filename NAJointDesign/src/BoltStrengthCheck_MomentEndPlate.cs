/*
 * Checks the bolts of a bolted end-plate or splice joint against spacing, edge-distance and
 * strength limits, and writes each rule and its values into a JointDesignReport as it goes. Check
 * runs VerifyConditions, which calls VerifyEdgeDistances partway through, and then runs
 * VerifyBolts. Check ORs the CheckState of every inequality into one result, so a flag raised by
 * any step stays set. Geometry, bolt counts and the lever arm come from the constructor. Bolt
 * standard, thread condition, SecBeamWidth, the only-shear flag and the offset arrays are set
 * through properties and are read only when Check runs.
 */
using System;
using System.Linq;

namespace NAJointDesign
{
    public class BoltStrengthCheck_MomentEndPlate
    {
        private NAJoints                m_NAJoint;
        private UnitFormattableString   m_UnitFormattableString;
        private NAStandard              m_CheckStandard;
        private JointDesignReport       m_Report;
        private eBoltThreadCondition    m_ThreadCondition;
        private DesignSystem            m_DesignSystem;

        private RectangularBoltPattern  m_BoltPattern;

        /// <summary>
        /// Needs at least two entries, because indices 0 and 1 are both read; the smaller of the
        /// two sets the thickness-based maximum bolt spacing.
        /// </summary>
        private double[]    m_ConnObjThickness;
        private string      m_sBoltStandard;

        private int     m_nNumberOfMomentCapableBolts;
        private int     m_nNumberOfShearCapableBolts;

        /// <summary>
        /// Lever arm dm, read when the moment is turned into tension per moment bolt in
        /// VerifyBolts.
        /// </summary>
        private double  m_dfDistBtwWightCenters;
        private double  m_dfSecBeamWidth;
        /// <summary>
        /// Measured bolt-to-flange distance, checked against the diameter-based minimum in
        /// VerifyConditions.
        /// </summary>
        private double  m_dfBoltFlangeDist;

        /// <summary>
        /// When true and the diameter matches one of three listed sizes, VerifyEdgeDistances uses a
        /// fixed minimum edge distance instead of the 1.75·d rule.
        /// </summary>
        private bool    m_bOnlyShearForceExists;

        private double[]    m_BoltHorizontalLeftOffset;
        private double[]    m_BoltHorizontalRightOffset;
        
        /// <summary>
        /// Enables the extra beam-side edge-distance check for end-plate joints.
        /// </summary>
        private bool    m_bVerifyBoltsOnColumn;

        /// <summary>
        /// For each rule it adds the prompt text and then one Inequality1_GR call, so the report
        /// order follows the code order. Minimum checks pass the limit first and the measured value
        /// second, while maximum checks pass the measured value first and the limit second.
        /// </summary>
        private CheckState VerifyConditions()
        {
            const double criticalBoltDia = 24.0;
            CheckState retVal = CheckState.kOK;
            AddReportSection(Prompts.Instance["Conditions"]);
            double minBoltFlangeDist, minRowCols, maxRowRowsColsThicknessBased;
            if (m_DesignSystem == DesignSystem.SI)
            {
                // Up to and including 24 mm the minimum flange distance is d + 10, so d = 20 gives
                // 30; larger bolts use a flat 20.
                minBoltFlangeDist = (m_BoltPattern.BoltDiameter < criticalBoltDia || Utils.Equals(m_BoltPattern.BoltDiameter, criticalBoltDia))
                    ? m_BoltPattern.BoltDiameter + 10.0 
                    : 20.0;

                // Minimum spacing starts from three diameters, so d = 22 gives 66, which is handed
                // to Utils.roundValueUp with a step of 5.
                minRowCols = Utils.roundValueUp(3.0 * m_BoltPattern.BoltDiameter, 5.0);
                // Maximum spacing is 24 times the thinner ply, capped at 305; thicknesses 10 and
                // 15 give min(305, 240) = 240.
                maxRowRowsColsThicknessBased = Math.Min(305.0, 
                    24.0 * Math.Min(m_ConnObjThickness[0], m_ConnObjThickness[1]));
            }
            else
            {
                // Same rules with inch sizes written in millimetres: 25.4 is 1 in, and 12.7,
                // 19.05, 3.175 and 304.8 are 1/2 in, 3/4 in, 1/8 in and 12 in.
                minBoltFlangeDist = (m_BoltPattern.BoltDiameter < 25.4 || Utils.Equals(m_BoltPattern.BoltDiameter, 25.4))
                    ? m_BoltPattern.BoltDiameter + 12.7 
                    : 19.05;

                minRowCols = Utils.roundValueUp(3.0 * m_BoltPattern.BoltDiameter, 3.175);
                maxRowRowsColsThicknessBased = Math.Min(304.8,  
                    24.0 * Math.Min(m_ConnObjThickness[0], m_ConnObjThickness[1]));
            }
            AddReportLine(Prompts.Instance["Conditions_Bolts_MinFlangeDist"]);
            retVal |= m_Report.Inequality1_GR("Inequality_Distance", minBoltFlangeDist, m_dfBoltFlangeDist);
            AddReportLine(Prompts.Instance["Conditions_Bolts_GaugeDistance"]);
            // The gauge is the column spacing at index nh/2 of IntermedDistCols, compared with
            // SecBeamWidth, which stays 0 unless the property is set.
            retVal |= m_Report.Inequality1_GR("Inequality_Distance", m_BoltPattern.IntermedDistCols[m_BoltPattern.nh / 2], SecBeamWidth);
            // Edge-distance rules run here, so their lines land between the gauge and spacing
            // checks in the report.
            retVal |= VerifyEdgeDistances();
            AddReportLine(Prompts.Instance["Conditions_Bolts_MinSpacing1"]);
            AddReportLine(Prompts.Instance["Conditions_Bolts_MinSpacing2"]);
            // If either spacing is zero or less, the larger of the two is checked, so sh = 0 and
            // sv = 80 checks 80; otherwise the tighter spacing is checked.
            if(m_BoltPattern.sh <= 0.0 || m_BoltPattern.sv <= 0.0)
                retVal |= m_Report.Inequality1_GR("Inequality_Distance", minRowCols, Math.Max(m_BoltPattern.sh, m_BoltPattern.sv));
            else
                retVal |= m_Report.Inequality1_GR("Inequality_Distance", minRowCols, Math.Min(m_BoltPattern.sh, m_BoltPattern.sv));
            AddReportLine(Prompts.Instance["Conditions_Bolts_MaxSpacing1"]);
            AddReportLine(Prompts.Instance["Conditions_Bolts_MaxSpacing2"]);
            // Only the larger spacing is compared with the maximum.
            retVal |= m_Report.Inequality1_GR("Inequality_Distance", Math.Max(m_BoltPattern.sh, m_BoltPattern.sv), maxRowRowsColsThicknessBased);
            return retVal;
        }
        /// <summary>
        /// frt is the tensile stress in each moment bolt and lowers the shear those bolts may
        /// carry; V is then compared with the summed capacity of both bolt groups.
        /// </summary>
        private CheckState VerifyBolts(double M, double P, double V)
        {
            double phi = 0.75;
            double omega = 2.0;
            CheckState retVal = CheckState.kOK;
            // The moment, scaled by 1000, is divided by dm·nM, an equal share of P is added, and
            // the sum is divided by the area π·d²/4. Example: M = 100, dm = 400, nM = 4, P = 20, d
            // = 20 gives (62.5 + 5) / 314.16 ≈ 0.215. For positive M, a zero dm or nM makes frt
            // infinite or NaN, which fails the positive test below and sets fvrnv to 0.
            double frt = ((M * 1000.0) / (dm * nM) + (P / nM)) / (3.1415927 * 
                Math.Pow(m_BoltPattern.BoltDiameter, 2.0) / 4.0);
            // fv depends on the bolt standard and thread condition properties, as they stand when
            // Check runs.
            double fv = getNominalShearStress(m_CheckStandard);
            double ft;
            double Rn, fvrnv, Rnt, PcShear, PcMoment, PcTotal;
            // ft, the tensile stress for the bolt standard, feeds only the interaction terms
            // below.
            Utils.getBoltTensileStress(m_sBoltStandard, out ft);
            // Rn is the full shear capacity of one bolt; with d = 20 the area is 314.16, so fv =
            // 372 gives about 116,870.
            Rn = fv * 3.1415927 * Math.Pow(m_BoltPattern.BoltDiameter, 2.0) / 4.0;
            // Both branches below overwrite this starting value.
            fvrnv = fv;
	        if(m_CheckStandard == NAStandard.kLRFD)
            {
		        // Reduced shear strength of a bolt that also carries tension, 1.3*fv minus a term
		        // growing with frt, capped at fv. If the expression is not positive, fvrnv
		        // is zero. Example: fv=372, ft=620, frt=310 gives 1.3*372 -
		        // 372*310/465 = 483.6 - 248 = 235.6, below fv, so 235.6 is used.
		        if (1.3 * fv - fv * frt / (phi * ft) > 0.0)
			        fvrnv = System.Math.Min(1.3 * fv - fv * frt / ( phi * ft), fv);
		        else
			        fvrnv = 0.0;
            }
	        else
            {
		        // Same interaction in allowable-stress form, with omega standing for the
		        // safety factor in place of phi. Example: fv=372, ft=620, frt=155
		        // gives 483.6 - 2*372*155/620 = 483.6 - 186 = 297.6.
		        if (1.3 * fv - omega * fv * frt / ft > 0.0)
			        fvrnv = System.Math.Min(1.3 * fv - omega * fv * frt / ft, fv);
		        else
			        fvrnv = 0.0;

            }
	        // Rnt uses the same area as Rn with the reduced stress, so it never exceeds Rn when fv
	        // is not negative.
	        Rnt = fvrnv * 3.1415927 * Math.Pow(m_BoltPattern.BoltDiameter, 2.0) / 4.0;
	        // Shear-only bolts (nV) take the full Rn, while moment bolts (nM) take only the
	        // reduced Rnt. The two groups are summed in PcTotal.
	        PcShear = nV * Rn;
	        PcMoment = nM * Rnt;
            PcTotal = PcShear + PcMoment;
	        if(m_CheckStandard == NAStandard.kLRFD)
            {
                AddReportLine(Prompts.Instance["JCheck_LRFD_MomentEndPlateBoltsFormula"]);
                // The object array order must match the prompt's placeholders: V, phi, PcTotal
                // here, but V, PcTotal, omega in the ASD branch.
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_LRFD_MomentEndPlateBoltsFormulaVals"],
                    new object[] { V, phi, PcTotal }));
                // The strength form compares V against phi (0.75) times the summed
                // capacity.
                retVal |= m_Report.Inequality1_GR("Inequality_Force", V, phi * PcTotal);                
            }
	        else
            {
                AddReportLine(Prompts.Instance["JCheck_ASD_MomentEndPlateBoltsFormula"]);
                AddReportLine(GenericString.Format(Prompts.Instance["JCheck_ASD_MomentEndPlateBoltsFormulaVals"],
                    new object[] { V, PcTotal, omega }));
                // The allowable form divides the summed capacity by omega (2.0) instead.
                retVal |= m_Report.Inequality1_GR("Inequality_Force", V, PcTotal / omega);                
            }
        
            // Only the final strength comparison changes retVal here; the formula lines are report
            // text.
            return retVal;
        }

        /// <summary>
        /// Takes fv from Utils.GetNominalShearStressFor using the current bolt standard and thread
        /// condition.
        /// </summary>
        private double getNominalShearStress(NAStandard CheckStandard)
        {
            double fv = 0.0;
            Utils.GetNominalShearStressFor(m_sBoltStandard, m_ThreadCondition, out fv);
            return fv;
        }

        /// <summary>
        /// Formats prompt values through the UnitFormattableString built from the UnitsManager in
        /// the constructor.
        /// </summary>
        private UnitFormattableString GenericString
        {
            get { return m_UnitFormattableString; }
        }

        /// <summary>
        /// Forwards to the report; headings and paragraphs appear in the order the checks call
        /// these helpers.
        /// </summary>
        private void AddReportSection(string Line)
        {
            m_Report.AddSection(Line);
        }
        private void AddReportLine(string Line)
        {
            m_Report.AddParagraph(Line);
        }

        /// <summary>
        /// Picks edge-distance limits for the design system, then checks them per joint type; the
        /// result is ORed into VerifyConditions.
        /// </summary>
        private CheckState VerifyEdgeDistances()
        {
            CheckState retVal = CheckState.kOK;
            double minEdgeDist;
            double maxEdgeDist;
            double maxEdgeDist2;
            if (m_DesignSystem == DesignSystem.SI)
            {
                // For shear-only joints with 20, 22 or 24 mm bolts the minimum is a flat 30; other
                // cases use 1.75·d, so d = 16 gives 28 before Utils.roundValueUp with step 5.
                if(OnlyShearForceExists && (Utils.Equals(m_BoltPattern.BoltDiameter, 20) 
                    || Utils.Equals(m_BoltPattern.BoltDiameter, 22) || Utils.Equals(m_BoltPattern.BoltDiameter, 24)))
                {
                    minEdgeDist = 30.0;
                }
                else
                {
                    minEdgeDist = Utils.roundValueUp(1.75 * m_BoltPattern.BoltDiameter, 5.0);
                }
                // Maximum edge distance is 12 times a ply thickness capped at 150; index 0 bounds
                // the connecting object and index 1 the beam side, so t = 10 gives 120.
                maxEdgeDist = Math.Min(150.0, 12.0 * m_ConnObjThickness[0]);
                maxEdgeDist2 = Math.Min(150.0, 12.0 * m_ConnObjThickness[1]);
            }
            else
            {
                // 19.05, 22.225 and 25.4 are 3/4, 7/8 and 1 in bolts, with a flat 31.75 (1 1/4 in)
                // minimum and a 152.4 (6 in) cap.
                if (OnlyShearForceExists && (Utils.Equals(m_BoltPattern.BoltDiameter, 19.05) 
                    || Utils.Equals(m_BoltPattern.BoltDiameter, 22.225) || Utils.Equals(m_BoltPattern.BoltDiameter, 25.4)))
                {
                    minEdgeDist = 31.75;
                }
                else
                {
                    minEdgeDist = Utils.roundValueUp(1.75 * m_BoltPattern.BoltDiameter, 3.175);
                }
                maxEdgeDist = Math.Min(152.4, 12.0 * m_ConnObjThickness[0]);
                maxEdgeDist2 = Math.Min(152.4, 12.0 * m_ConnObjThickness[1]);
            }            
            // Joint types with no case here add no edge-distance lines and return kOK.
            switch (m_NAJoint)
            {
                // A splice checks the smallest of its four edge distances against the minimum and
                // the largest against maxEdgeDist.
                case NAJoints.FrontPlateSplice:
                    AddReportLine(Prompts.Instance["Conditions_Bolts_OnConnectingObject"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                    retVal |= m_Report.Inequality1_GR("Inequality_Distance", 
                        minEdgeDist, Math.Min(Math.Min(m_BoltPattern.ehL, m_BoltPattern.ehR), Math.Min(m_BoltPattern.evT, m_BoltPattern.evB)));
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                    retVal |= m_Report.Inequality1_GR("Inequality_Distance", 
                        Math.Max(Math.Max(m_BoltPattern.ehL, m_BoltPattern.ehR),Math.Max(m_BoltPattern.evT, m_BoltPattern.evB)), 
                        maxEdgeDist);
                    break;
                case NAJoints.SingleSideEndPlate:
                case NAJoints.MomentEndPlate:
                    // The beam-side check uses only the horizontal edges, each plus index 1 of its
                    // offset array, and bounds them with maxEdgeDist2 from the second thickness.
                    if (m_bVerifyBoltsOnColumn)
                    {
                        AddReportLine(Prompts.Instance["Conditions_Bolts_OnBeam"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                        retVal |= m_Report.Inequality1_GR("Inequality_Distance",
                            minEdgeDist, Math.Min(m_BoltPattern.ehL + BoltHorizontalLeftOffset[1], m_BoltPattern.ehR + BoltHorizontalRightOffset[1]));
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                        AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                        retVal |= m_Report.Inequality1_GR("Inequality_Distance",
                            Math.Max(m_BoltPattern.ehL + BoltHorizontalLeftOffset[1], m_BoltPattern.ehR + BoltHorizontalRightOffset[1]),
                            maxEdgeDist2);
                    }
                    // End plates then run the same four-edge checks on the connecting object as
                    // the splice case.
                    AddReportLine(Prompts.Instance["Conditions_Bolts_OnConnectingObject"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MinEdgeDist2"]);
                    retVal |= m_Report.Inequality1_GR("Inequality_Distance",
                        minEdgeDist, Math.Min(Math.Min(m_BoltPattern.ehL, m_BoltPattern.ehR), Math.Min(m_BoltPattern.evT, m_BoltPattern.evB)));
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist1"]);
                    AddReportLine(Prompts.Instance["Conditions_Bolts_MaxEdgeDist2"]);
                    retVal |= m_Report.Inequality1_GR("Inequality_Distance",
                        Math.Max(Math.Max(m_BoltPattern.ehL, m_BoltPattern.ehR), Math.Max(m_BoltPattern.evT, m_BoltPattern.evB)),
                        maxEdgeDist);
                    break;
                // Gable wall end plates skip edge-distance checks.
                case NAJoints.GableWallEndPlate:
                    break;
            }
            return retVal;
        }
    

        /// <summary>
        /// Bolt standard starts at the A325 string, SecBeamWidth at 0, the only-shear flag at false
        /// and both offset arrays at two zeros, and ThreadCondition keeps its enum default.
        /// Thicknesses is stored as the caller's array, so later changes to it show up in the
        /// check.
        /// </summary>
        public BoltStrengthCheck_MomentEndPlate(NAJoints _NAJoint, UnitsManager UM, 
            JointDesignReport Report, NAStandard CheckStandard, DesignSystem designSystem, 
            RectangularBoltPattern boltPattern, double[] Thicknesses, double dfDistBtwWeightCenters, 
            int nNumberOfMomentCapableBolts, int nNumberOfShearCapableBolts, double dfBoltFlangeDist, bool bVerifyBoltsOnColumn)
        {
            m_Report                        = Report;
            m_UnitFormattableString         = new UnitFormattableString(UM);
            m_CheckStandard                 = CheckStandard;
            m_DesignSystem                  = designSystem;
            m_BoltPattern                   = boltPattern;
            m_ConnObjThickness              = Thicknesses;
            m_sBoltStandard                 = "ASTM A325";
            m_nNumberOfMomentCapableBolts   = nNumberOfMomentCapableBolts;
            m_nNumberOfShearCapableBolts    = nNumberOfShearCapableBolts;
            m_dfDistBtwWightCenters         = dfDistBtwWeightCenters;
            m_dfSecBeamWidth                = 0.0;
            m_dfBoltFlangeDist              = dfBoltFlangeDist;
            m_bOnlyShearForceExists         = false;
            m_BoltHorizontalLeftOffset      = new double[2];
            m_BoltHorizontalRightOffset     = new double[2];
            m_bVerifyBoltsOnColumn          = bVerifyBoltsOnColumn;
            m_NAJoint                       = _NAJoint;
        }

        /// <summary>
        /// Runs the geometry conditions first, then opens the bolt-checking section and runs the
        /// strength check; the returned state is the OR of both.
        /// </summary>
        public CheckState Check(double M, double P, double V)
        {
            CheckState retVal;
            retVal = CheckState.kOK;
            retVal |= VerifyConditions();
            AddReportSection(Prompts.Instance["JCheck_BoltChecking"]);
            retVal |= VerifyBolts(M, P, V);
            return retVal;
        }
        public string BoltStandard
        {
            get { return m_sBoltStandard; }
            set { m_sBoltStandard = value; }
        }
        public eBoltThreadCondition ThreadCondition
        {
            get { return m_ThreadCondition; }
            set { m_ThreadCondition = value; }
        }
        /// <summary>
        /// nM and nV replace the counts given to the constructor; nM is a divisor in frt.
        /// </summary>
        public int nM
        {
            get { return m_nNumberOfMomentCapableBolts; }
            set { m_nNumberOfMomentCapableBolts = value; }
        }
        public int nV
        {
            get { return m_nNumberOfShearCapableBolts; }
            set { m_nNumberOfShearCapableBolts = value; }
        }

        /// <summary>
        /// Lever arm read by VerifyBolts.
        /// </summary>
        public double dm
        {
            get { return m_dfDistBtwWightCenters; }
            set { m_dfDistBtwWightCenters = value; }
        }

        public double SecBeamWidth
        {
            get { return m_dfSecBeamWidth; }
            set { m_dfSecBeamWidth = value; }
        }

        public bool OnlyShearForceExists
        {
            get { return m_bOnlyShearForceExists; }
            set { m_bOnlyShearForceExists = value; }
        }

        /// <summary>
        /// Replaces the array outright; VerifyEdgeDistances reads index 1, so a new array needs at
        /// least two elements.
        /// </summary>
        public double[] BoltHorizontalLeftOffset
        {
            get { return m_BoltHorizontalLeftOffset; }
            set { m_BoltHorizontalLeftOffset = value; }
        }

        public double[] BoltHorizontalRightOffset
        {
            get { return m_BoltHorizontalRightOffset; }
            set { m_BoltHorizontalRightOffset = value; }
        }
    }
}
