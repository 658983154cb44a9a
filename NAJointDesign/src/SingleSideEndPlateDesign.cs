using System;
using System.Windows.Forms;
using AstDocReport;

using AstSTEELAUTOMATIONLib;
using ASTCONTROLSLib;
using DSCROOTSCOMLib;
using DNRUtils;

using System.Runtime.InteropServices;

namespace NAJointDesign
{
    [ComVisible(true)]
    [Guid("40440161-6E9E-471c-807B-0626AB310204")]    
    public class SingleSideEndPlateDesign : INodeStressAppModule, INodeStressAppAutoConnection
    {
        private UnitFormattableString m_UnitFormattableString;

        private StressModuleJoint m_joint;
        private NAStandardDlg m_pSettingsPage;
        private TorsorsDlg m_pTorsorsPage;
        private SimpleTorsorsDlg m_SimpleTorsorsPage;
        private NAStandard m_NAStandard;
        private DesignSystem m_DesignSystem;
        private eBoltThreadCondition m_BoltThreadCondition;
        private int m_nBoltCheckMethod;
        private double m_dfMPlastic;
        private double m_dfMElastic;
        private double m_dfTRPlastic;
        private double m_dfTRElastic;
        private double m_dfVR;
        private double m_dfV;
        private double m_dfP;
        private double m_dfM;
        private double m_dfP_proj;
        private double m_dfV_proj;
        private double m_dfFEXX;
        private Material m_MainBeamMaterial;
        private Material m_SecBeamMaterial;
        private Material m_PlateMaterial;
        private int m_nDefaultUniformLoad;
        private double m_dfHoleTolerance;
        private double m_dfPlateThickness;
        private double m_dfBoltDiameter;
        private double m_dfTopCopeLength;
        private double m_dfTopCopeDepth;
        private double m_dfBottomCopeLength;
        private double m_dfBottomCopeDepth;
        private double m_dfSecBeamMinHeight;
        private double m_dfPlateClearance;
        private double m_dfPlateHeight;
        private double m_dfPlateWidth;
        private double m_dfWeldLengthOnFlange;
        private double m_dfWeldLengthOnWeb;
        private bool m_bRedoAllChecking;
        private bool m_bColumnFlange_BeamSituation;
        private double m_dfBoltFlangeDist;
        private ProfileData m_SecBeamProfileData;
        private double m_dfPlateBendingLength;
        private double m_dfDefaultWeldThickness;

        public SingleSideEndPlateDesign()
        {
            m_dfTopCopeLength = 0;
            m_dfTopCopeDepth = 0;
            m_dfBottomCopeLength = 0;
            m_dfBottomCopeDepth = 0;
            m_dfSecBeamMinHeight = 200;
                        
            m_dfFEXX = 413.685;
            m_DesignSystem = DesignSystem.Metric;
            m_NAStandard = NAStandard.LRFD;
            m_nBoltCheckMethod = 0; //MANDS method
            m_nRecalculateSimpleMaxTorsor = 0;

            m_dfMPlastic = 0.0;
            m_dfMElastic = 0.0;    			
            m_dfTRPlastic = 50;
            m_dfTRElastic = 50;
            m_dfVR = 50;
            m_dfV = 50;
            m_dfP = 0;
            m_dfM = 0;
            m_dfP_proj = 0;
            m_dfV_proj = 0;

            m_nDefaultUniformLoad = 0;
            m_BoltThreadCondition = eBoltThreadCondition.N;
            m_dfHoleTolerance = 0;
            m_dfPlateThickness = 10;
            m_dfBoltDiameter = 16;
            m_dfPlateWidth = 200;
            m_bRedoAllChecking = false;
            m_dfWeldLengthOnFlange = 0;
            m_dfWeldLengthOnWeb = 0;
            m_bColumnFlange_BeamSituation = false;
            m_dfBoltFlangeDist = 0;
            m_SecBeamProfileData = new ProfileData();
            m_dfPlateBendingLength = 0;
            m_dfDefaultWeldThickness = 0;

        }

        ~SingleSideEndPlateDesign()
        {
        }

		#region INodeStressAppModule Members

        public StressModuleJoint Joint
        {
            get
            {
                return m_joint;
            }
            set
            {
                m_joint = value;
            }
        }

        public string ModuleName
        {
            get
            {
                return "NA Design";
            }
        }

        public string Standard
        {
            get
            {
                return "Standard";
            }
            set
            {
            }
        }


		public bool DesignEngineAvailable()
		{
			return true;
		}

        public eJointStatus ExportJoint()
		{
            return default(eJointStatus);
		}


		public void FreeUserPages()
		{
            if (m_pSettingsPage != null)
            {
                m_pSettingsPage.Dispose();
                m_pSettingsPage = null;
            }
            if (m_pTorsorsPage != null)
            {
                m_pTorsorsPage.Dispose();
                m_pTorsorsPage = null;
            }
		}

		public void FreeUserTorsorsPage()
		{           
            if (m_SimpleTorsorsPage != null)
            {
                m_SimpleTorsorsPage.Dispose();
                m_SimpleTorsorsPage = null;
            }
		}

        public bool GetFeatureName(ref string FeatureName)
		{
			FeatureName = "JOINT_DESIGN_NA";
			return true;
		}

        public void InvalidFeature(int reserved)
		{
		}

        public string GetExportName()
		{
			return "";
		}

        public string GetImportName()
		{
			return "";
		}

        public string GetLastReportFilename(bool bQuickReportFilename)
        {
            if (bQuickReportFilename)
                return m_joint.GetModuleOutputFileName(this) + ".txt";
            else
                return m_joint.GetModuleOutputFileName(this)+ ".html";
        }

        public void GetProcessingModes(out bool bCheckAvailable, out bool bPresizeAvailable, out bool bImportAvailable, out bool bExportAvailable)
        {
            bCheckAvailable = true;
            bPresizeAvailable = true;
            bImportAvailable = false;
            bExportAvailable = false;
        }

        public void GetUserPages(RulePageArray pagesRet, PropertySheetData pPropSheetData)
		{
            //For single side endplate: if second beam is paralell to main beam => columm flange - beam connection
            // else beam-beam connection
            
            computeJointSituation();
            if (!m_bColumnFlange_BeamSituation)
            {
                m_pTorsorsPage = new TorsorsDlg(false);
            }
            else
            {
                m_pTorsorsPage = new TorsorsDlg(true);
            }
            m_pTorsorsPage.setJoint(this);

            RulePage rulePage = m_joint.CreateRulePage();
            rulePage.title = 88136;
            rulePage.hWnd = m_pTorsorsPage.Handle.ToInt32();

            pagesRet.Add(rulePage);		
		}

        public void GetUserSettingsPages(RulePageArray pagesSettingsRet, PropertySheetData pPropSheetData)
		{
            pPropSheetData.SheetPrompt = 88140;
            
            m_pSettingsPage = new NAStandardDlg(true);

            m_pSettingsPage.setJoint(this);

            RulePage rulePage = m_joint.CreateRulePage();
            rulePage.title = 88140;
            rulePage.hWnd = m_pSettingsPage.Handle.ToInt32();

            pagesSettingsRet.Add(rulePage);		
		}

        public void GetUserTorsorsPage(RulePage pageRet)
		{
            
            //For single side endplate: if second beam is paralell to main beam => columm flange - beam connection
            // else beam-beam connection
            
            computeJointSituation();
            if (!m_bColumnFlange_BeamSituation)
            {
                m_SimpleTorsorsPage = new SimpleTorsorsDlg(false);
            }
            else
            {
                m_SimpleTorsorsPage = new SimpleTorsorsDlg(true);
            }
            m_SimpleTorsorsPage.setJoint(this);

            pageRet.hWnd = m_SimpleTorsorsPage.Handle.ToInt32();
		}

        public eJointStatus ImportJoint()
		{
            return default(eJointStatus);
		}

        public eJointStatus CheckJoint()
		{
            eJointStatus Status = default(eJointStatus);

            // Check and presize both index InputObjects[0] and [1], so any other input count
            // returns the default status without writing a report.
            if(m_joint.InputObjects.Count!=2)
                return Status; //because we can not check here the design (produce a report)
                
            computeJointSituation();
            if (!m_bColumnFlange_BeamSituation)
            {
                Status = checkJoint4Beam_BeamSituation();
            }
            else
            {
                Status = checkJoint4ColumnFlange_BeamSituation();
            }

			return Status;
		}

        public eJointStatus PresizeJoint()
		{
            eJointStatus Status = default(eJointStatus);
            
            if(m_joint.InputObjects.Count!=2)
                return Status;

            bool bMainBeamIsColumn = false;
            DSCGEOMCOMLib.Vector3dClass vGlobalZVector = new DSCGEOMCOMLib.Vector3dClass();
            vGlobalZVector.Create(0,0,1);
            // The main beam counts as a column when its mid-section X axis lies within 0.1 of
            // global Z; this picks the gauge type and the width limit checked in
            // verifySituation4Presize.
            bMainBeamIsColumn = vGlobalZVector.IsParallelTo((DSCGEOMCOMLib.Vector3d)((IBeam)m_joint.InputObjects[0]).PhysicalCSMid.XAxis, 0.1);

            int nGaugeType = Utils.GetGaugeType4EndPlateJoints(bMainBeamIsColumn);
            bool bSituationIsCorrect = true;
            // Each pass writes a gauge set to the joint parameters and re-checks edge distance and
            // plate width. The loop stops at the first set that fits, or after the gauge type
            // passes 1, so it tries at most the types from the starting one up to 1.
            do
            {
                setGaugeValues(nGaugeType, bMainBeamIsColumn);
                bSituationIsCorrect = verifySituation4Presize(bMainBeamIsColumn);
                nGaugeType = nGaugeType + 1;
            }
            while (!bSituationIsCorrect && nGaugeType <= 1);
           
            // Loads, materials and bolt diameter must be read before SetPresizeValues, which uses
            // m_DesignSystem and m_dfBoltDiameter.
            setDefaultValues(false);
            RectangularBoltPattern BoltPattern;
            SetPresizeValues(out BoltPattern);
            
            // The situation is computed again here because SetPresizeValues rewrote the bolt
            // layout parameters that set m_dfBoltFlangeDist.
            computeJointSituation();
            if (!m_bColumnFlange_BeamSituation)
            {
                Status = presizeJoint4Beam_BeamSituation(BoltPattern);
            }
            else
            {
                Status = presizeJoint4ColumnFlange_BeamSituation(BoltPattern);
            }
			return Status;
		}

        public void ShowAutoConnectionSituationPages(bool bReadOnly)
        {
            SingleSideEndPlateParametersDlg dlg = new SingleSideEndPlateParametersDlg();
            dlg.setJoint(this, bReadOnly);
            dlg.ShowDialog();
        }

		#endregion

		#region Public Methods

        //Simple loadings needs an additional option: 

        private int m_nRecalculateSimpleMaxTorsor;
        public int RecalculateSimpleMaxTorsor {
            get { return m_nRecalculateSimpleMaxTorsor; }
            set { m_nRecalculateSimpleMaxTorsor = value; }
        }

        public double P_fl
        {
            get
            {
                // Converts the moment into a flange force couple over the distance between flange
                // centres, then adds half the projected axial force. m_dfM is multiplied by 1000
                // to match the length unit of H and tf. Example: M=100, H=300, tf=10, P_proj=20
                // gives 100000/290 + 10 ≈ 354.8.
                return m_dfM*1000 / (m_SecBeamProfileData.H-m_SecBeamProfileData.tf) + m_dfP_proj/2;
            }
        }

		#endregion

		#region Private Methods
        private UnitFormattableString GenericString
        {
            get
            {
                return m_UnitFormattableString;
            }
        }

        /// <summary>
        /// Builds the bolt pattern from the joint parameters. Rows hold the gaps between successive
        /// rows, and columns hold the gaps across the plate width. bIncreaseNumberOfRows is not
        /// read.
        /// </summary>
        private void getBoltPattern(out RectangularBoltPattern BoltPattern, bool bIncreaseNumberOfRows)
        {
            double dfBoltDiameter = m_dfBoltDiameter;

            double dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");
            double dfMinEdgeDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinEdgeDistanceHoles") * dfDefaultBoltDiameter, 5.0);
            double dfMinIntermedDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinIntermedDistanceHoles") * dfDefaultBoltDiameter, 5.0);

            // With BoltsOnGaugeLines set to 1, the centre distance comes from the main beam gauge
            // lines and the CenterDistance parameter is ignored.
            int nBoltsOnGaugeLines = (int)Utils.getJointParameter(m_joint, "BoltsOnGaugeLines", 1);
            double dfDistance = (double)Utils.getJointParameter(m_joint, "CenterDistance", 75.0);
            if (nBoltsOnGaugeLines == 1)
            {
                Utils.GetGaugeLinesDist((IBeam)m_joint.InputObjects[0], out dfDistance, false);
            }

            // NoBoltsPerSide counts bolts on one side of the centre gap, so the pattern gets twice
            // as many columns. Example: 2 per side gives 4 columns.
            int nNoBoltsPerSide = 2 * (int)Utils.getJointParameter(m_joint, "NoBoltsPerSide", 1);
            double dfIntermedDist = (double)Utils.getJointParameter(m_joint, "IntermedDist", dfMinIntermedDist);

            double dfEdgeDist1 = (double)Utils.getJointParameter(m_joint, "EdgeDist1", dfMinEdgeDist);
            double dfEdgeDist2 = (double)Utils.getJointParameter(m_joint, "EdgeDist2", dfMinEdgeDist);

            int nHorizLayout = (int)Utils.getJointParameter(m_joint, "HorizLayout", 2);
            double dfWidth;
            if (nHorizLayout == 0)
            { 
                // width = value
                dfWidth = (double)Utils.getJointParameter(m_joint, "Width", 100.0);
                // With a fixed plate width, each edge distance is half of what is left beyond the
                // secondary beam width. Example: width 200 and W 150 give 25 on each side.
                dfEdgeDist1 = (dfWidth - m_SecBeamProfileData.W) / 2;
                dfEdgeDist2 = (dfWidth - m_SecBeamProfileData.W) / 2;
            }

            int nVertLayout = (int)Utils.getJointParameter(m_joint, "VertLayout", 0);
            double dfLayoutDist = (double)Utils.getJointParameter(m_joint, "LayoutDist", -30.0);

            int nPlateHeightBy = (int)Utils.getJointParameter(m_joint, "PlateHeightBy", 0);
            double dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeight", 100.0);
            
            int nNoBoltsGr1 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr1", 2);
            int nNoBoltsGr2 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr2", 0);
            int nNoBoltsGr3 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr3", 0);

            double dfEdgeDistance = (double)Utils.getJointParameter(m_joint, "EdgeDistance", dfMinEdgeDist);
            double dfDist2FirstGr = (double)Utils.getJointParameter(m_joint, "Dist2FirstGr",30.0);
            double dfDist2SecGr = (double)Utils.getJointParameter(m_joint, "Dist2SecGr", 30.0);

            double dfSpacingGr1 = (double)Utils.getJointParameter(m_joint, "SpacingGr1", 2 * dfMinIntermedDist);
            double dfSpacingGr2 = (double)Utils.getJointParameter(m_joint, "SpacingGr2", dfMinIntermedDist);
            double dfSpacingGr3 = (double)Utils.getJointParameter(m_joint, "SpacingGr3", dfMinIntermedDist);

            double dfEndDistance = (double)Utils.getJointParameter(m_joint, "EndDistance", dfMinEdgeDist);
            
            // The row count is the sum of the three bolt groups, and the arrays below take one
            // more gap than there are rows.
            BoltPattern = new RectangularBoltPattern(m_DesignSystem, (nNoBoltsGr1 + nNoBoltsGr2 + nNoBoltsGr3), nNoBoltsPerSide, dfBoltDiameter, 2);

            int nNoRows = 0;
            int nNoCols = 0;
            // The 50-slot buffer bounds the total of all group rows plus the end gap.
            double[] arrIntermedDistRows = new double[50];

            // The first gap depends on the vertical layout. Layout 1 measures from LayoutDist;
            // otherwise it is the edge distance of the first non-empty group, or the gap to the
            // group that follows an empty one.
            if (nVertLayout == 1)
                arrIntermedDistRows[nNoRows++] = dfLayoutDist;
            else if (nNoBoltsGr1 != 0)
                arrIntermedDistRows[nNoRows++] = dfEdgeDistance;
            else if (nNoBoltsGr2 != 0)
                arrIntermedDistRows[nNoRows++] = dfDist2FirstGr;
            else
                arrIntermedDistRows[nNoRows++] = dfDist2SecGr;

            for (int i = 1; i < nNoBoltsGr1; i++)
                arrIntermedDistRows[nNoRows++] = dfSpacingGr1;

            // A gap to group 2 is added only when group 1 exists; when it does not, that gap was
            // already used as the first entry.
            if (nNoBoltsGr2 != 0 && nNoBoltsGr1 != 0)
                arrIntermedDistRows[nNoRows++] = dfDist2FirstGr;

            for (int i = 1; i < nNoBoltsGr2; i++)
                arrIntermedDistRows[nNoRows++] = dfSpacingGr2;

            if (nNoBoltsGr3 != 0)
            {
                if (nNoBoltsGr1 != 0 || nNoBoltsGr2 != 0)
                    arrIntermedDistRows[nNoRows++] = dfDist2SecGr;
            }

            for (int i = 1; i < nNoBoltsGr3; i++)
                arrIntermedDistRows[nNoRows++] = dfSpacingGr3;

            // The end distance always closes the row list, so there are nNoRows-1 bolt rows.
            arrIntermedDistRows[nNoRows++] = dfEndDistance;

            //set real positions
            if (nPlateHeightBy == 0 || nPlateHeightBy == 2)
            {
                for (int i = 0; i < nNoRows; i++)
                    BoltPattern.IntermedDistRows[i] = arrIntermedDistRows[i];
            }
            else
            {
                for (int i = nNoRows - 1; i >= 0; i--)
                    BoltPattern.IntermedDistRows[nNoRows - 1 - i] = arrIntermedDistRows[i];
            }
            // Column gaps run: edge 1, intermediate gaps on the first side, centre distance,
            // intermediate gaps on the second side, edge 2. Example with 2 per side: e1, i, d, i,
            // e2.
            BoltPattern.IntermedDistCols[nNoCols++] = dfEdgeDist1;

            for (int i = 1; i < nNoBoltsPerSide / 2; i++)
                BoltPattern.IntermedDistCols[nNoCols++] = dfIntermedDist;

            BoltPattern.IntermedDistCols[nNoCols++] = dfDistance;

            for (int i = 1; i < nNoBoltsPerSide / 2; i++)
                BoltPattern.IntermedDistCols[nNoCols++] = dfIntermedDist;

            BoltPattern.IntermedDistCols[nNoCols++] = dfEdgeDist2;

            // get parameters values
            int nSlottedPart = (int)Utils.getJointParameter(m_joint, "SlottedPart", 0);
            int nSlotDir = (int)Utils.getJointParameter(m_joint, "SlotDirection", 0);
            double dfSlotOffset = (double)Utils.getJointParameter(m_joint, "SlotOffset", 0.0);
            double dfSlotLength = (double)Utils.getJointParameter(m_joint, "SlotLength", 2 * dfDefaultBoltDiameter);

            // set hole matrix
            for (int nSide = 0; nSide < 2; nSide++)
            {
                if (((nSide == 0) && ((nSlottedPart == (int)eSlottedPartType.BasePlate)
                    || (nSlottedPart == (int)eSlottedPartType.All)))
                    || ((nSide == 1) && ((nSlottedPart == (int)eSlottedPartType.SecondaryBeamFlange)
                    || (nSlottedPart == (int)eSlottedPartType.All))))
                {
                    // A slot along the main beam direction lengthens the hole horizontally only;
                    // the other direction keeps bolt diameter plus hole tolerance.
                    if (nSlotDir == (int)eSlottedDirection.MainBeamDirection)
                    {
                        // LONG HORIZONTAL HOLES
                        BoltPattern.Hole.HorizLength[nSide] = dfSlotLength;
                        BoltPattern.Hole.VertLength[nSide] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.HorizOffset[nSide] = dfSlotOffset;
                        BoltPattern.Hole.VertOffset[nSide] = 0.0;
                    }
                    else
                    {
                        // LONG VERTICAL HOLES
                        BoltPattern.Hole.HorizLength[nSide] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.VertLength[nSide] = dfSlotLength;
                        BoltPattern.Hole.HorizOffset[nSide] = 0.0;
                        BoltPattern.Hole.VertOffset[nSide] = dfSlotOffset;
                    }
                }
                else
                {
                    // OVERSIZE HOLES
                    BoltPattern.Hole.HorizLength[nSide] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.VertLength[nSide] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.HorizOffset[nSide] = 0.0;
                    BoltPattern.Hole.VertOffset[nSide] = 0.0;
                }
            }
        }

        /// <summary>
        /// Returns the signed distances from the plate top and bottom edges to the main beam
        /// section along the main beam top direction. Both stay 0 in the column flange situation,
        /// or when the beam axis line does not cut the section.
        /// </summary>
        private void getPlateStartEndDistOffsetToMainBeam(out double Lc_edgeSTARTOffset, out double Lc_edgeENDOffset)
        {
            Lc_edgeSTARTOffset = 0;
            Lc_edgeENDOffset = 0;
            if (m_bColumnFlange_BeamSituation)
                return;
            int nVertLayout = (int)Utils.getJointParameter(m_joint, "VertLayout", 0);
            double dfLayoutDist = (double)Utils.getJointParameter(m_joint, "LayoutDist", -30);

            int nPlateHeightBy = (int)Utils.getJointParameter(m_joint, "PlateHeightBy", 0);
            double dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeight", 100.0);
                        
            IBeam mainBeam = (IBeam)(m_joint.InputObjects[0]);
            
            //Get the plate and it's positions
            int i = 0;
            // The end plate is found by its role name "Endplate"; the cast below relies on such an
            // object having been created.
            for (; i < int.Parse(m_joint.CreatedObjects.Count.ToString()); i++)
            {
                if (m_joint.CreatedObjects[i].RoleObject.Name.ToString() == "Endplate")
                    break;
            }
            IPlate plate = (IPlate)m_joint.CreatedObjects[i];
            IPlane plateUpPlane = null, plateLowPlane = null;
            IPoint3d plateTopPoint, plateBottomPoint;
            IPoint3d axisMiddlePoint;
            IVector3d profileNormal, profileLength;

            DSCGEOMCOMLib.Line3dClass lineX = new DSCGEOMCOMLib.Line3dClass();
            IAstModeler axisModeler = mainBeam.getAstModeler(eBodyContext.eProfileBasedBody);

            profileNormal = mainBeam.PhysicalCSMid.ZAxis;
            profileLength = mainBeam.PhysicalCSMid.XAxis;
            axisMiddlePoint = mainBeam.PhysicalCSMid.Origin;
            lineX.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)axisMiddlePoint, (DSCGEOMCOMLib.Vector3d)profileNormal);

            IPoint3dArray intersectPoints = axisModeler.intersectWithLine((ILine3d)lineX);
            if (intersectPoints.Count == 0)
                return;
            else
            {
                plate.getUpperAndLowerPlane(ref plateUpPlane, ref plateLowPlane);
                plateTopPoint = plateUpPlane.PointOnPlane;
                plateBottomPoint = plateLowPlane.PointOnPlane;

                DSCGEOMCOMLib.plane highestPlane = new DSCGEOMCOMLib.planeClass();
                highestPlane.CreateFromPointAndNormal((DSCGEOMCOMLib.Point3d)intersectPoints[0], (DSCGEOMCOMLib.Vector3d)profileLength);
                plateTopPoint.Project((IPlane)highestPlane, profileLength);
                plateBottomPoint.Project((IPlane)highestPlane, profileLength);
                DSCGEOMCOMLib.Vector3dClass MainBeamTopDirection = new DSCGEOMCOMLib.Vector3dClass();
                MainBeamTopDirection.Create(0, 0, 1);
                // After sorting by global Z, index 0 is the lowest section point and index 1 the
                // next. The offsets are measured from these points to the projected plate edges.
                Utils.SortPoints(ref intersectPoints, (IVector3d)MainBeamTopDirection);
 
                Lc_edgeSTARTOffset = intersectPoints[1].DistanceTo(plateTopPoint);
                Lc_edgeENDOffset = intersectPoints[0].DistanceTo(plateBottomPoint);

                intersectPoints.Add(plateTopPoint);
                intersectPoints.Add(plateBottomPoint);

                Utils.SortPoints(ref intersectPoints, (IVector3d)MainBeamTopDirection);

                // After the plate points are merged in and sorted again, a plate edge that lands
                // at the very bottom or top lies outside the section, so its offset becomes
                // negative.
                if (intersectPoints[0].DistanceTo(plateBottomPoint) <= Utils.Tolerance)
                    Lc_edgeENDOffset = Lc_edgeENDOffset * (-1);
                if (intersectPoints[intersectPoints.Count-1].DistanceTo(plateTopPoint) <= Utils.Tolerance)
                    Lc_edgeSTARTOffset = Lc_edgeSTARTOffset * (-1);
            }
            }

        /// <summary>
        /// This method will setup the values for the weld lengths
        /// </summary>
        private void getWeldLengths4Presize()
        {
            // Both lengths start from 0 because the branches below add to them.
            m_dfWeldLengthOnFlange = 0;
            m_dfWeldLengthOnWeb = 0;

            double dfDist2FirstLine = 0;
            // dfDist2FirstLine is the plate position relative to the upper flange. Negative, or
            // positive but within the flange thickness, means the plate reaches the flange; that
            // selects the first branch.
            Utils.getDistPlFromUpperFl_SSEndPLate(m_joint, ((IStraightBeam)m_joint.InputObjects[0]), ((IStraightBeam)m_joint.InputObjects[1]), ref dfDist2FirstLine);
            
            computePlateHeight4Presize();

            IBeam secBeam = (IBeam)m_joint.InputObjects[1];
            double dfBF = secBeam.getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
            double dfTF = secBeam.getProfType().getGeometricalData(eProfCommonData.eProfileFlangeThickness);
            double dfD = secBeam.getProfType().getGeometricalData(eProfCommonData.eProfileHeight);
            double dfTW = secBeam.getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);

            string strBeamType = Utils.getBeamType(secBeam);
            // bOnt stays true except for a T section whose lowest point along global Z is also its
            // first point along its own Z axis. In that case no flange weld is added for the T and
            // copes are deducted at full depth.
            bool bOnt = true;
			#region Check if we have a Ring Beam and this is at the end of the beam
			if (strBeamType == "T")
			{
                DSCGEOMCOMLib.Vector3dClass globalZVector = new DSCGEOMCOMLib.Vector3dClass();
                globalZVector.Create(0, 0, 1);
                IVector3d normZVector = secBeam.PhysicalCSMid.ZAxis;
                IPoint3d pointOnBeam = secBeam.PhysicalCSMid.Origin;
                DSCGEOMCOMLib.Line3dClass zAxisLine = new DSCGEOMCOMLib.Line3dClass();
                IAstModeler beamSecModeler = secBeam.getAstModeler(eBodyContext.eProfileBasedBody);
                zAxisLine.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)pointOnBeam, (DSCGEOMCOMLib.Vector3d)normZVector);
                IPoint3dArray intersectPoints = beamSecModeler.intersectWithLine((ILine3d)zAxisLine);
                Utils.SortPoints(ref intersectPoints, (IVector3d)globalZVector);
                if (intersectPoints.Count != 0)
                {
                    IPoint3d startPoint;
                    startPoint = intersectPoints[0];                                        
                    Utils.SortPoints(ref intersectPoints, normZVector);
                    IPoint3d endPoint = intersectPoints[0];                    
                    if (startPoint.DistanceTo(endPoint) < Utils.Tolerance)
                        bOnt = false;
                }
			}
			#endregion

			#region Distribute the welds on web, on flange or on top of the section
            // I (W), U, T and C shapes get web and flange welds split by plate position. Any other
            // shape takes the whole outer section perimeter as web weld length.
            if (strBeamType == "I" || strBeamType == "W" || strBeamType == "U" || strBeamType == "T" || strBeamType == "C")
            {
                if (dfDist2FirstLine < 0 || (dfDist2FirstLine > 0 && dfDist2FirstLine < dfTF))
                {
                    // The plate covers the full web depth, so the web weld takes the clear web
                    // height: D - 2tf for two flanges, D - tf for a T.
                    if (m_dfPlateHeight > (dfD - dfTF + Math.Abs(dfDist2FirstLine)))
                    {
                        if (strBeamType != "T")
                            m_dfWeldLengthOnWeb += dfD - 2 * dfTF ;
                        else
                            m_dfWeldLengthOnWeb += dfD - dfTF;
                        // A top cope takes its depth beyond the flange off the web weld. Without
                        // one, the top flange adds 2bf - tw + 2tf; for example, bf=150, tw=8,
                        // tf=10 give 312.
                        if (m_dfTopCopeDepth > 0 && m_dfTopCopeLength > 0)
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth - dfTF);
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth - dfTF);
                            else if (strBeamType == "T" && bOnt == false)
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth);
                        }
                        else
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                        }


                        if (m_dfBottomCopeDepth > 0 && m_dfBottomCopeLength > 0)
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfBottomCopeDepth - dfTF);
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfBottomCopeDepth - dfTF);
                            else if (strBeamType == "T" && bOnt == false)
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfBottomCopeDepth);
                        }
                        else
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                        }
                    }
                    else if (m_dfPlateHeight <= (dfD - dfTF + Math.Abs(dfDist2FirstLine)))
                    {
                        if (strBeamType != "T")
                            m_dfWeldLengthOnWeb += ((m_dfPlateHeight - Math.Abs(dfDist2FirstLine)) - dfTF);
                        else if (strBeamType == "T" && bOnt != false)
                            m_dfWeldLengthOnWeb += ((m_dfPlateHeight - Math.Abs(dfDist2FirstLine)) - dfTF);
                        else if (strBeamType == "T" && bOnt == false)
                            m_dfWeldLengthOnWeb += ((m_dfPlateHeight - Math.Abs(dfDist2FirstLine)));
                        if (m_dfTopCopeDepth > 0 && m_dfTopCopeLength > 0)
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth - dfTF);
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth - dfTF);
                            else if (strBeamType == "T" && bOnt == false)
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth);
                        }
                        else
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                        }
                        if (m_dfBottomCopeDepth > 0 && m_dfBottomCopeLength > 0)
                        {
                            // With a bottom cope, the web weld cannot exceed the web depth left
                            // between the two copes.
                            double dfMaxBottomCope = (dfD - m_dfTopCopeDepth - m_dfBottomCopeDepth);
                            if (m_dfWeldLengthOnWeb > dfMaxBottomCope)
                                m_dfWeldLengthOnWeb = dfMaxBottomCope;
                        }
                    }
                }
                else
                {
                    // Here the plate starts below the flange. dfMaxBottomCope is the web depth
                    // available from the plate top down to the bottom flange.
                    double dfMaxBottomCope = 0;
                    if (strBeamType != "T")
                        dfMaxBottomCope = dfD - dfDist2FirstLine - dfTF;
                    else if (strBeamType == "T" && bOnt != false)
                        dfMaxBottomCope = dfD - dfDist2FirstLine - dfTF;
                    else if (strBeamType == "T" && bOnt == false)
                        dfMaxBottomCope = dfD - dfDist2FirstLine;

                    if (m_dfPlateHeight <= dfMaxBottomCope)
                    {
                        m_dfWeldLengthOnWeb = m_dfPlateHeight;                        
                        if (m_dfTopCopeDepth > 0 && m_dfTopCopeLength > 0)
                        {
                            if (m_dfTopCopeDepth > dfDist2FirstLine)
                            {
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth - dfDist2FirstLine);
                            }
                        }
                        if (m_dfBottomCopeDepth > 0 && m_dfBottomCopeLength > 0)
                        {
                            double dfMaxWebWeldLength = (dfD - m_dfTopCopeDepth - m_dfBottomCopeDepth);
                            if (m_dfWeldLengthOnWeb > dfMaxWebWeldLength)
                                m_dfWeldLengthOnWeb = dfMaxWebWeldLength;
                        }
                        else
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                        }

                    }
                    else
                    {
                        m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb + dfMaxBottomCope;
                        if (m_dfTopCopeDepth > 0 && m_dfTopCopeLength > 0)
                        {
                            if (m_dfTopCopeDepth > dfDist2FirstLine)
                            {
                                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb - (m_dfTopCopeDepth - dfDist2FirstLine);
                            }
                        }
                        if (m_dfBottomCopeDepth > 0 && m_dfBottomCopeLength > 0)
                        {
                            double dfMaxWebWeldLength = (dfD - m_dfTopCopeDepth - m_dfBottomCopeDepth);
                            if (m_dfWeldLengthOnWeb > dfMaxWebWeldLength)
                                m_dfWeldLengthOnWeb = dfMaxWebWeldLength;
                        }
                        else
                        {
                            if (strBeamType != "T")
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                            else if (strBeamType == "T" && bOnt != false)
                                m_dfWeldLengthOnFlange += 2 * dfBF - dfTW + 2 * dfTF;
                        }
                    }
                }
                // The web is welded on both faces, so the one-side length is doubled.
                m_dfWeldLengthOnWeb = m_dfWeldLengthOnWeb * 2;

                // In the column flange situation, the flange weld is one flange outline, whatever
                // was added above.
                if (m_bColumnFlange_BeamSituation)
                {
                    m_dfWeldLengthOnFlange = 2 * dfBF - dfTW + 2 * dfTF;
                }
            }
            else
            {
           
                IProfType beamType = secBeam.getProfType();
				// The outer section polygon is moved into the beam XY system and then to the beam
				// end, so its perimeter is taken at the welded section.
				IAugPolygon3d augPol = beamType.getOuterAugPolygon(false, 0.0001, false, false);
				// transform into XY system
                IMatrix3d matToBeamXY = secBeam.getMatSysAsXY2Sys();
                // transform into plate system
				ICS3d beamCSEnd = secBeam.get_PhysicalCSAt(eBeamEnd.BEAM_END);
				IMatrix3d matBeamEnd = beamCSEnd.Matrix3d;
				
				augPol.TransformBy(matToBeamXY);
				augPol.TransformBy(matBeamEnd);

				m_dfWeldLengthOnWeb = augPol.Perimeter;
            }
            #endregion
        }

        /// <summary>
        /// Measures the real cope depths and lengths from the secondary beam solid at the end
        /// nearest the main beam. It also resets m_dfSecBeamMinHeight to the remaining web height
        /// and reads the plate clearance.
        /// </summary>
        private void computeCopeData()
        {
            IBeam mainBeam = (IBeam)m_joint.InputObjects[0];
            IBeam secBeam = (IBeam)m_joint.InputObjects[1];

            ICS3d plateCoordSys = null;
            ICS3d beamCoordSys = null;
            
            eBeamEnd plateSection = default(eBeamEnd);
            eBeamEnd beamSection = default(eBeamEnd);

            DSCGEOMCOMLib.plane ySectionPlane = new DSCGEOMCOMLib.planeClass();
            DSCGEOMCOMLib.plane xProjPlane = new DSCGEOMCOMLib.planeClass();
            DSCGEOMCOMLib.plane zProjPlane = new DSCGEOMCOMLib.planeClass();

            IVector3d normal, topDirection, sideDirection;
            IVector3d secVector = secBeam.PhysicalCSStart.XAxis;
            sideDirection = secBeam.PhysicalCSStart.XAxis;
            normal = secBeam.PhysicalCSStart.XAxis;


            // plateSection tells which secondary beam end meets the main beam; the shortening
            // feature at that end supplies the cut normal and origin.
            secBeam.getCutOuterCS(true, mainBeam, ref plateCoordSys, ref beamCoordSys, ref plateSection, ref beamSection, true);
            #region Opening Features

            ICS3d copeCS = secBeam.PhysicalCSStart;
            //Check for Features
            for (int nFeaturesEnum = 0; nFeaturesEnum < secBeam.getFeatures().Count; nFeaturesEnum++)
            {
                if ((int)secBeam.getFeatures()[nFeaturesEnum].Type == (int)eFeatureType.eBeamShorteningKind)
                {
                    eBeamEnd cutFeatureEnd = ((IBeamShortening)secBeam.getFeatures()[nFeaturesEnum]).BeamEnd;
                    if (cutFeatureEnd == plateSection)
                    {
                        normal = ((IBeamShortening)secBeam.getFeatures()[nFeaturesEnum]).Normal;
                        copeCS = ((IBeamShortening)secBeam.getFeatures()[nFeaturesEnum]).cs;
                    }
                }
            }

            // At the beam end the beam X axis points away from the main beam, so it is reversed
            // before stepping back from the cut.
            if (plateSection == eBeamEnd.BEAM_END)
            {
                sideDirection.Multiply(-1);
                secVector.Multiply(-1);
            }
            
            IPoint3d refPointPlane = copeCS.Origin;
            // The section plane is moved 0.001 back along the beam from the cut, so the
            // intersections hit material just inside the cut and not its boundary.
            secVector.Multiply(0.001);
            refPointPlane.Add(secVector);

            //Create the projection planes
            ySectionPlane.CreateFromPointAndNormal((DSCGEOMCOMLib.Point3d)refPointPlane, (DSCGEOMCOMLib.Vector3d)normal);
            xProjPlane.CreateFromPointAndNormal((DSCGEOMCOMLib.Point3d)secBeam.PhysicalCSMid.Origin, (DSCGEOMCOMLib.Vector3d)secBeam.PhysicalCSMid.XAxis);
            zProjPlane.CreateFromPointAndNormal((DSCGEOMCOMLib.Point3d)secBeam.PhysicalCSMid.Origin, (DSCGEOMCOMLib.Vector3d)secBeam.PhysicalCSMid.ZAxis);

            //Create the top and the bottom lines (start and end etc.)
            IPoint3d originPoint = secBeam.PhysicalCSMid.Origin;
            string strSecBeamType = Utils.getBeamType(secBeam);
            IVector3d vectorX = null;

            // For W, C and U shapes the flange line passes through the bottom centre-line
            // reference axis. Other shapes use the mid origin.
            if (strSecBeamType == "W" || strSecBeamType == "C" || strSecBeamType == "U")
            {
                secBeam.getRefAxisWCS(eProfRefAxis.BOTTOM_CL_CF_REFAXIS, ref originPoint, ref vectorX);
            }

            originPoint.Project((IPlane)ySectionPlane, normal);

            DSCGEOMCOMLib.Line3d lineZToOint = new DSCGEOMCOMLib.Line3dClass();
            DSCGEOMCOMLib.Line3d lineZOut = new DSCGEOMCOMLib.Line3dClass();


            topDirection = secBeam.PhysicalCSMid.ZAxis;
            topDirection.Project((IPlane)ySectionPlane);
            lineZToOint.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)originPoint, (DSCGEOMCOMLib.Vector3d)topDirection);
            lineZOut.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)secBeam.PhysicalCSMid.Origin, (DSCGEOMCOMLib.Vector3d)topDirection);

            IAstModeler secBeamGenericModelWeb = secBeam.getAstModeler(eBodyContext.eProfileBasedBody);
            IAstModeler secBeamGenericModelFlange = secBeam.getAstModeler(eBodyContext.eOuterProfileWODuctilityBasedBody);

            IPoint3dArray intersectwebWeb = secBeamGenericModelWeb.intersectWithLine((ILine3d)lineZOut);
            IPoint3dArray intersectPointsFlange = secBeamGenericModelFlange.intersectWithLine((ILine3d)lineZToOint);
            for (int nCount = 0; nCount < intersectwebWeb.Count; nCount++)
                intersectwebWeb[nCount].Project((IPlane)ySectionPlane, normal);

            if (intersectwebWeb.Count > 0 && intersectPointsFlange.Count > 0)
            {
                // The full web intersection span is the web height left after any copes.
                m_dfSecBeamMinHeight = intersectwebWeb[0].DistanceTo(intersectwebWeb[intersectwebWeb.Count - 1]);

                Utils.SortPoints(ref intersectwebWeb, topDirection);
                Utils.SortPoints(ref intersectPointsFlange, topDirection);

                // Cope depth is the offset between the first flange point and the first web point,
                // projected on the plane across the beam (normal X). The last points give the bottom cope.
                topDirection = intersectPointsFlange[0].Subtract(intersectwebWeb[0]);
                topDirection.Project((IPlane)xProjPlane);
                m_dfTopCopeDepth = topDirection.Length;
                topDirection = intersectPointsFlange[intersectPointsFlange.Count - 1].Subtract(intersectwebWeb[intersectwebWeb.Count - 1]);
				topDirection.Project((IPlane)xProjPlane);
				m_dfBottomCopeDepth = topDirection.Length;
			}

			//find the planes and intersect with the section 
			if (intersectPointsFlange.Count > 0)
			{
				// Cope length is the distance along the cut normal from the flange corner to the
				// web, projected on the plane along the beam (normal Z).
				lineZOut.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)intersectPointsFlange[0], (DSCGEOMCOMLib.Vector3d)normal);
				IPoint3dArray topPointsWeb = secBeamGenericModelWeb.intersectWithLine((ILine3d)lineZOut);
				if(topPointsWeb.Count > 0)
				{
					Utils.SortPoints(ref topPointsWeb, normal);
					topDirection = topPointsWeb[0].Subtract(intersectPointsFlange[0]);
					topDirection.Project((IPlane)zProjPlane);
					m_dfTopCopeLength = topDirection.Length;
				}

				lineZOut.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)intersectPointsFlange[intersectPointsFlange.Count - 1], (DSCGEOMCOMLib.Vector3d)normal);
				IPoint3dArray bottomPointsWeb = secBeamGenericModelWeb.intersectWithLine((ILine3d)lineZOut);
				if(bottomPointsWeb.Count > 0)
				{
					Utils.SortPoints(ref bottomPointsWeb, normal);
					topDirection = bottomPointsWeb[0].Subtract(intersectPointsFlange[intersectPointsFlange.Count - 1]);
					topDirection.Project((IPlane)zProjPlane);
					m_dfBottomCopeLength = topDirection.Length;
				}
			}
            #endregion

            int nTopDirection4CopeIsSameAsZAxisBeam = (int)Utils.getJointParameter(m_joint, "TopDir4CopeIsSameAsZAxisBeam", 1);

            //if this is 0, this means that the direction of TopCopeDepthDist and BottomCopeDepthDist and the direction 
            //of TopCopeLengthDist and BottomCopeLengthDist are exactly the oposite directions that Top and Bottom directions of the Z axis beam => swap the 2
            if (nTopDirection4CopeIsSameAsZAxisBeam == 0)
            {
                double dfTemp = m_dfBottomCopeLength;
                m_dfBottomCopeLength = m_dfTopCopeLength;
                m_dfTopCopeLength = dfTemp;

                dfTemp = m_dfBottomCopeDepth;
                m_dfBottomCopeDepth = m_dfTopCopeDepth;
                m_dfTopCopeDepth = dfTemp;
            }
            m_dfPlateClearance = (double)Utils.getJointParameter(m_joint, "PlateClearance", 0.0);
        }

        /// <summary>
        /// Loads settings, forces, materials and sizes for one run. With bUsedForChecking, plate
        /// size and material come from the built joint; otherwise presize defaults are used and the
        /// width is computed.
        /// </summary>
        private void setDefaultValues(bool bUsedForChecking)
        {
            string strDefaultWelding;
            int nDefautNAstandard;
            int nDefaultUFLType, nDefaultMomentType;
            // Configuration values are defaults only; each one can be overridden by module data
            // stored on the joint just below.
            Utils.getConfigurationData(out strDefaultWelding, out nDefautNAstandard, out m_nDefaultUniformLoad,
                        out nDefaultUFLType, out nDefaultMomentType, out m_nBoltCheckMethod);
            nDefautNAstandard = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultNAStandard", nDefautNAstandard);
            m_nDefaultUniformLoad = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultUniformLoad", m_nDefaultUniformLoad);
            nDefaultUFLType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "UFLType", nDefaultUFLType);
            strDefaultWelding = (string)Utils.getJointNSAModuleSpecificData(m_joint, this, "WeldElectrode", strDefaultWelding);
            int nDefaultBoltThreadCondition = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltThreadCondition", 0);
            nDefaultMomentType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "MomentType", nDefaultMomentType);
            // The bolt check method is forced to 0 even if the configuration read above returned
            // another value.
            m_nBoltCheckMethod = 0; //MANDS method


            if (nDefaultBoltThreadCondition == 0)
                m_BoltThreadCondition = eBoltThreadCondition.N;
            else
                m_BoltThreadCondition = eBoltThreadCondition.X;
            if (nDefautNAstandard == 0)
                m_NAStandard = NAStandard.LRFD;
            else
                m_NAStandard = NAStandard.ASD;
            m_DesignSystem = DesignSystem.Metric;
            Utils.getDesignSystem(m_joint, ref m_DesignSystem);
            m_dfFEXX = Utils.getFEXXValue(strDefaultWelding);

            double dfP = 0;
            double dfM = 0;
            double dfV = 0;
            Utils.computeTheEfforts(m_joint.GetJointNSAModuleLoadingCases(this),
                m_joint.UseDetailedTorsors, ref dfM, ref dfP, ref dfV, 1);

            int nValuesTaken = 1;
            nValuesTaken = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "AutomaticValues", nValuesTaken);
            // Beam uniform-load reactions and moments are always computed, but they are used only
            // when AutomaticValues is 1.
            Utils.getBeamUniformLoadEffort((IStraightBeam)m_joint.InputObjects[0], (IStraightBeam)m_joint.InputObjects[1], m_NAStandard,
                out m_dfTRPlastic, out m_dfTRElastic, out m_dfVR, out m_dfMPlastic, out m_dfMElastic);
            // Automatic mode takes the shear from the uniform-load option (1: plastic or elastic
            // per UFLType) and the moment from MomentType, and sets the axial force to 0.
            // Otherwise the forces come from the load cases.
            if (nValuesTaken == 1)
            {
                if (m_nDefaultUniformLoad == 0)
                {
                    m_dfV = m_dfVR;
                }
                else
                {
                    if (nDefaultUFLType == 0)
                    {
                        m_dfV = m_dfTRPlastic;
                    }
                    else
                    {
                        m_dfV = m_dfTRElastic;
                    }
                }

                if (nDefaultMomentType == 0)
                {
                    m_dfM = m_dfMPlastic;
                }
                else
                {
                    m_dfM = m_dfMElastic;
                }

                m_dfP = 0;
            }
            else
            {
                m_dfV = dfV;
                m_dfP = dfP;
                m_dfM = dfM;
            }
            double dfM_proj, dfV_proj, dfM_projBeamZ, dfV_projBeamZ;
            // P and V are projected onto the main beam only after they are final; the bolt, plate
            // and web checks use these projected values.
            Utils.getCombinedForcesDataAtMain((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], null,
            m_dfP, m_dfV, 0, 0, out m_dfP_proj, out m_dfV_proj, out dfM_proj, out dfV_proj, out dfM_projBeamZ, out dfV_projBeamZ);

            m_MainBeamMaterial = new Material(((IEqualPartObject)m_joint.InputObjects[0]).Material.ToString());
            m_SecBeamMaterial = new Material(((IEqualPartObject)m_joint.InputObjects[1]).Material.ToString());

            if (bUsedForChecking)
            {
                // If no created object has the role "Endplate", the plate material defaults to
                // ASTMA36.
                string strPlateMaterial = "ASTMA36";
                for (int i = 0; i < int.Parse(m_joint.CreatedObjects.Count.ToString()); i++)
                {
                    if (m_joint.CreatedObjects[i].RoleObject.Name.ToString() == "Endplate")
                    {
                        strPlateMaterial = ((IEqualPartObject)m_joint.CreatedObjects[i]).Material.ToString();
                        break;
                    }
                }
                m_PlateMaterial = new Material(strPlateMaterial);
                m_dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeightGrayed", 200.0);
                m_dfPlateWidth = (double)Utils.getJointParameter(m_joint, "PlateWidthGrayed", 200.0);
            }
            else
            {
                m_PlateMaterial = new Material(Utils.getDefaultSTR("C300_Material"));
                computePlateWidth4Presize();
            }
            m_dfDefaultWeldThickness = Utils.getDefaultDBL("C800_Thickness");
            m_dfHoleTolerance = Utils.getDefaultDBL("C401_HoleTolerance");
            // Plate thickness and bolt diameter are read last, so joint parameters written by
            // presize steps win over the defaults.
            m_dfPlateThickness = (double)Utils.getJointParameter(m_joint, "PlateThickness", Utils.getDefaultDBL("C300_Thickness"));
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", Utils.getDefaultDBL("C401_Diameter"));
            Utils.setProfileData((IBeam)m_joint.InputObjects[1], ref m_SecBeamProfileData);

        }

        /// <summary>
        /// Checks bolts for a beam-to-beam joint: geometric conditions, shear, and combined tension
        /// and shear when the projected axial force is tensile.
        /// </summary>
        eJointStatus checkBolts4Beam_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status;

            double[] rMaterialStrengths = new double[2];
            double[] rPlyThicknesses = new double[2];

            rPlyThicknesses[0] = m_dfPlateThickness;
            rPlyThicknesses[1] = getMainBeamFaceThickness();

            rMaterialStrengths[0] = m_PlateMaterial.Fu;
            rMaterialStrengths[1] = m_MainBeamMaterial.Fu;

            Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
            BoltStrengthCheck BoltStrength = new BoltStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, BoltPattern, rMaterialStrengths, rPlyThicknesses, true, 0);
            double dfDistanceBetweenPlateAndMainBeamTop = getDistBtwPlateAndMainBeamTop();
            BoltStrength.BoltVerticalTopOffset[0] = 0;
            BoltStrength.BoltVerticalTopOffset[1] = 0;
            BoltStrength.ThreadCondition = m_BoltThreadCondition;
            BoltStrength.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));

            BoltStrength.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
            #region BoltStrength.VerifyConditions && BoltStrength.Check
            // Conditions are verified with both vertical top offsets at 0. The real offset to the
            // main beam top is set only afterwards for the strength check.
            BoltStrength.VerfiyConditions = false;
            if (BoltStrength.VerifyConditions() == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;

            BoltStrength.BoltVerticalTopOffset[1] = dfDistanceBetweenPlateAndMainBeamTop;

            // A projected axial force of zero or less means compression or none, so the bolts are
            // checked for shear only.
            if (m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                BoltStrength.OnlyShearForceExists = true;
            
            if (Status == eJointStatus.JOINTSTATUS_SUCCESS)
            {
                if (BoltStrength.Check(m_dfV_proj, 0, 0, 0) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;
            }
            else
                BoltStrength.Check(m_dfV_proj, 0, 0, 0);
                                
            #endregion
            #region combined bolt strength
            // Combined forces are checked only when the projected axial force is tensile.
            if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
            {
                if (Status == eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    if (BoltStrength.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                        Status = eJointStatus.JOINTSTATUS_SUCCESS;
                    else
                        Status = eJointStatus.JOINTSTATUS_INVALID;
                }
                else
                    BoltStrength.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
            }
            #endregion

            return Status;
        }

        eJointStatus checkPlate4Beam_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;
            
            double dfMainBeamFaceThickness = getMainBeamFaceThickness();

            IProfType secBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
            double dfSecBeamHeight = secBeamProfType.getGeometricalData(eProfCommonData.eProfileHeight);
            Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
            EndPlateStrengthCheck PlateStrength = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), Report, m_NAStandard, BoltPattern, m_DesignSystem,
                                                        m_dfPlateThickness, dfMainBeamFaceThickness,
                                                        m_dfPlateHeight, m_dfPlateWidth, m_PlateMaterial, dfSecBeamHeight);
            if (PlateStrength.Check(m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;

            return Status;
        }

        eJointStatus checkCopedBeamWebStrength(JointDesignReport Report)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;
            string strMaterial = m_SecBeamMaterial.MaterialName;
            double dfPlateClearance = (double)Utils.getJointParameter(m_joint, "PlateClearance", 0.0);

            // The cope check distance is the clearance plus the plate thickness.
            dfPlateClearance += m_dfPlateThickness;

            double dfSecBeamHeight = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileHeight);
            double dfSecBeamWebThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);

            //2. test if necessary (cope not existent) and compute lSnet
            int nTopCope4SecBeam = (int)Utils.getJointParameter(m_joint, "TopCope1", 0);
            int nBottomCope4SecBeam = (int)Utils.getJointParameter(m_joint, "BottomCope1", 0);

            // Cope option values above 1 mean no rectangular cope, so the measured sizes are
            // cleared.
            if (nTopCope4SecBeam > 1)
            {
                m_dfTopCopeDepth = 0;
                m_dfTopCopeLength = 0;
            }
            if (nBottomCope4SecBeam > 1)
            {
                m_dfBottomCopeDepth = 0;
                m_dfBottomCopeLength = 0;
            }
            // The coped web check is skipped only when neither cope has both a positive depth and
            // a positive length.
            if (nTopCope4SecBeam > 1 || m_dfTopCopeDepth < 0 || Utils.Equals(m_dfTopCopeDepth, 0)
                   || m_dfTopCopeLength < 0 || Utils.Equals(m_dfTopCopeLength, 0))
            {
                if (nBottomCope4SecBeam > 1 || m_dfBottomCopeDepth < 0 || Utils.Equals(m_dfBottomCopeDepth, 0)
                   || m_dfBottomCopeLength < 0 || Utils.Equals(m_dfBottomCopeLength, 0))
                // There is no cope. No beam web strength checking.
                    return eJointStatus.JOINTSTATUS_SUCCESS;
            }
            Report.AddChapter(Prompts.Instance["JCheck_CopedBeamWebStrengthChecking"]);
            CopedBeamWebStrengthCheck BeamWebStrength = new CopedBeamWebStrengthCheck(new UnitsManager(m_joint.Units), Report, m_NAStandard, strMaterial, dfPlateClearance, m_dfTopCopeLength,
                                                    m_dfBottomCopeLength, m_dfTopCopeDepth, m_dfBottomCopeDepth,
                                                    dfSecBeamHeight, dfSecBeamWebThickness);
            BeamWebStrength.Snet = Utils.getSectionModulus((IBeam)m_joint.InputObjects[1], m_dfTopCopeDepth, m_dfBottomCopeDepth);

            if (BeamWebStrength.Check(m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;

            return Status;
        }

        eJointStatus checkWeld4Beam_BeamSituation(JointDesignReport Report)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;

            double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "Sec1Web", m_dfDefaultWeldThickness);
            double dfWeldThicknessAdditional = (double)Utils.getJointParameter(m_joint, "Sec1FlTop", m_dfDefaultWeldThickness);
            int nNo = 1;

            double[] rPlyThicknesses = new double[2];
            double[] rMaterialStrengths = new double[2];
            rPlyThicknesses[0] = m_dfPlateThickness;
            rPlyThicknesses[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);

            rMaterialStrengths[0] = m_PlateMaterial.Fu;
            rMaterialStrengths[1] = m_SecBeamMaterial.Fu;

            Report.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
            WeldStrengthCheck WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dfWeldThickness, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
            WeldStrengthSec.WeldLengthAdditional = m_dfWeldLengthOnFlange;
            WeldStrengthSec.WeldThicknessAdditional = dfWeldThicknessAdditional;
            WeldStrengthSec.doCheckMaxWeldSize = false;
            WeldStrengthSec.StrengthCheck1Obj = true;

            // The weld takes the resultant of the unprojected P and V. Example: P=30 and V=40 give
            // 50.
            double dfMaxFAtWeld = Math.Pow(m_dfP * m_dfP + m_dfV * m_dfV, 0.5);
            if (WeldStrengthSec.Check(dfMaxFAtWeld) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;
            return Status;
        }

        void checkSecondaryBeamProfile(JointDesignReport Report)
        {
            double dfSecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
            double dfSecBeamFlangeThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileFlangeThickness);
            ProfileStrengthCheck ProfileStrength = new ProfileStrengthCheck(new UnitsManager(m_joint.Units), Report, dfSecBeamWidth, dfSecBeamFlangeThickness);
            ProfileStrength.Check();
        }

        eJointStatus checkAxialLoad(JointDesignReport Report, RectangularBoltPattern BoltPattern, bool bPryingCheck)
        {
            eJointStatus Status;

            string strBoltsStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
            double dfSecBeamWebThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);

            AxialLoadCheck AxialLoadStrength = new AxialLoadCheck(new UnitsManager(m_joint.Units), Report, m_NAStandard, BoltPattern, null,
                                                m_DesignSystem, m_dfPlateThickness, m_PlateMaterial, strBoltsStandard, dfSecBeamWebThickness);

            AxialLoadStrength.PryingCheck = bPryingCheck;
            AxialLoadStrength.ObjectStrengthOnAxialLoad = false;
            AxialLoadStrength.ObjectIsPlate = true;
            if (AxialLoadStrength.Check(m_dfP_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;
            return Status;
        }

        /// <summary>
        /// A rotated main beam presents its web to the plate, so the web thickness is the bolted
        /// ply; otherwise the flange thickness is.
        /// </summary>
        double getMainBeamFaceThickness()
        {
            bool bCustomRot;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bCustomRot, true);
            if (bCustomRot)
                return ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);
            return ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileFlangeThickness);
        }

        /// <summary>
        /// Presize set-up: the database sizes for the nominal depth set the bolt diameter, group 1
        /// count and layout. Copes, bolt pattern and plate height follow in that order.
        /// </summary>
        private void SetPresizeValues(out RectangularBoltPattern BoltPattern)
        {
            double dfBoltDiameter = 0;
            double dfSecBeamHeight = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileHeight);
            double dfDepthNominal;
            int nNoBoltsTotal = 0;
            double dfHorizontalSpacing;
            dfDepthNominal = Utils.getMappedNominalDepth((IBeam)m_joint.InputObjects[1], m_DesignSystem);
            if (DbUtils.getGeneralPresizeValues(dfDepthNominal, out dfBoltDiameter, out nNoBoltsTotal, out dfHorizontalSpacing))
            {
                m_joint.SetJointParam(dfBoltDiameter, "BoltsDiameter");
                m_dfBoltDiameter = dfBoltDiameter;
                int nNoBoltsGr2 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr2", 0);
                int nNoBoltsGr3 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr3", 0);
                // Group 1 takes whatever the table total leaves after groups 2 and 3. It is
                // changed only when that remainder is positive.
                if (nNoBoltsTotal > nNoBoltsGr2 + nNoBoltsGr3)
                    m_joint.SetJointParam(nNoBoltsTotal - nNoBoltsGr2 - nNoBoltsGr3, "NoBoltsGr1");
                double dfMinEdgeDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinEdgeDistanceHoles") * Utils.getDefaultDBL("C401_Diameter"), 5.0);
                double dfEdgeDistance = (double)Utils.getJointParameter(m_joint, "EdgeDistance", dfMinEdgeDist);
                m_joint.SetJointParam(0, "VertLayout");
                m_joint.SetJointParam(0, "PlateHeightBy");
                // LayoutDist is set to the edge distance minus the table horizontal spacing,
                // consistent with VertLayout 0 just set.
                m_joint.SetJointParam(-dfHorizontalSpacing + dfEdgeDistance, "LayoutDist");
            }
            setSituationPresizeValues();
            // Situation parameters may replace the table diameter, so it is read back after
            // setSituationPresizeValues.
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", m_dfBoltDiameter);

            computeCopeData4Presize();
            // The minimum height is the section height with both presize cope depths removed.
            m_dfSecBeamMinHeight = dfSecBeamHeight - m_dfTopCopeDepth - m_dfBottomCopeDepth;

            getBoltPattern(out BoltPattern, false);

            computePlateHeight4Presize();
        }

        /// <summary>
        /// Increases the bolt diameter until the bolt checks pass or the bolt set has no larger
        /// size. On failure, diameter and group 1 count go back to their old values and the final
        /// check is rerun for the report.
        /// </summary>
        eJointStatus presizeBolts4Beam_BeamSituation(JointDesignReport Report, ref RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_INVALID;

            int nNoBolts = (int)Utils.getJointParameter(m_joint, "NoBoltsGr1", 2);
            double dfOldBoltDiameter = m_dfBoltDiameter;
            string sBoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
            string sBoltGarnitur = (string)Utils.getJointParameter(m_joint, "BoltsSet", Utils.getDefaultSTR("C401_Garnitur"));
            string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "BoltsMaterial", Utils.getDefaultSTR("C401_Material"));
            double[] rMaterialStrengths = new double[2];
            double[] rPlyThicknesses = new double[2];

            rPlyThicknesses[0] = m_dfPlateThickness;
            rPlyThicknesses[1] = getMainBeamFaceThickness();

            rMaterialStrengths[0] = m_PlateMaterial.Fu;
            rMaterialStrengths[1] = m_MainBeamMaterial.Fu;

            bool bNotMaxDiameterReached = true;


            //3. compute diamter for bolt
            //3.1 get diamters (as values)
            JointDesignReport reportPreview = new JointDesignReport(new UnitsManager(m_joint.Units));
            reportPreview.Name = Prompts.Instance["CurrentReport"];
            while (Status != eJointStatus.JOINTSTATUS_SUCCESS && bNotMaxDiameterReached != false)
            {
                getBoltPattern(out BoltPattern, false);
                reportPreview.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                BoltStrengthCheck BoltStrength = new BoltStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, BoltPattern, rMaterialStrengths, rPlyThicknesses, false, 0);
                BoltStrength.UsedForChecking = false;
                double dfDistanceBetweenPlateAndMainBeamTop = getDistBtwPlateAndMainBeamTop();
                BoltStrength.BoltVerticalTopOffset[0] = 0;
                BoltStrength.BoltVerticalTopOffset[1] = 0;
                BoltStrength.ThreadCondition = m_BoltThreadCondition;
                BoltStrength.BoltStandard = sBoltStandard;
                BoltStrength.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
                #region BoltStrength.VerifyConditions && BoltStrength.Check
                BoltStrength.VerfiyConditions = false;
                if (BoltStrength.VerifyConditions() == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                BoltStrength.BoltVerticalTopOffset[1] = dfDistanceBetweenPlateAndMainBeamTop;

                if (m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                    BoltStrength.OnlyShearForceExists = true;


                if (Status == eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    if (BoltStrength.Check(m_dfV_proj, 0, 0, 0) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                        Status = eJointStatus.JOINTSTATUS_SUCCESS;
                    else
                        Status = eJointStatus.JOINTSTATUS_INVALID;
                }
                else
                    BoltStrength.Check(m_dfV_proj, 0, 0, 0);

                #endregion
                #region bolt strength at combined effects
                if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
                {
                    if (Status == eJointStatus.JOINTSTATUS_SUCCESS)
                    {
                        if (BoltStrength.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                            Status = eJointStatus.JOINTSTATUS_SUCCESS;
                        else
                            Status = eJointStatus.JOINTSTATUS_INVALID;
                    }
                    else
                        BoltStrength.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                }
                #endregion

                if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    // The next size comes from the standard, set and material catalogue;
                    // bNotMaxDiameterReached turning false ends the loop.
                    BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(sBoltStandard, sBoltGarnitur, sBoltMaterial, m_dfBoltDiameter, out bNotMaxDiameterReached);
                    m_joint.SetJointParam(BoltPattern.BoltDiameter, "BoltsDiameter");
                    m_dfBoltDiameter = BoltPattern.BoltDiameter;
                }
            }
            if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
            {
                m_joint.SetJointParam(dfOldBoltDiameter, "BoltsDiameter");
                m_dfBoltDiameter = dfOldBoltDiameter;
                m_joint.SetJointParam(nNoBolts, "NoBoltsGr1");
                BoltPattern.BoltDiameter = m_dfBoltDiameter;
                getBoltPattern(out BoltPattern, false);
                reportPreview.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                BoltStrengthCheck BoltStrength = new BoltStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, BoltPattern, rMaterialStrengths, rPlyThicknesses, false, 0);
                BoltStrength.UsedForChecking = false;
                double dfDistanceBetweenPlateAndMainBeamTop = getDistBtwPlateAndMainBeamTop();
                BoltStrength.BoltVerticalTopOffset[0] = 0;
                BoltStrength.BoltVerticalTopOffset[1] = 0;
                BoltStrength.ThreadCondition = m_BoltThreadCondition;
                BoltStrength.BoltStandard = sBoltStandard;
                BoltStrength.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
                #region BoltStrength.VerifyConditions && BoltStrength.Check
                BoltStrength.VerfiyConditions = false;
                if (BoltStrength.VerifyConditions() == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                BoltStrength.BoltVerticalTopOffset[1] = dfDistanceBetweenPlateAndMainBeamTop;

                if (m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                    BoltStrength.OnlyShearForceExists = true;


                if (Status == eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    if (BoltStrength.Check(m_dfV_proj, 0, 0, 0) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                        Status = eJointStatus.JOINTSTATUS_SUCCESS;
                    else
                        Status = eJointStatus.JOINTSTATUS_INVALID;
                }
                else
                    BoltStrength.Check(m_dfV_proj, 0, 0, 0);

                #endregion
                #region combined bolt strength
                if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
                {
                    if (Status == eJointStatus.JOINTSTATUS_SUCCESS)
                    {
                        if (BoltStrength.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                            Status = eJointStatus.JOINTSTATUS_SUCCESS;
                        else
                            Status = eJointStatus.JOINTSTATUS_INVALID;
                    }
                    else
                        BoltStrength.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                }
                #endregion
            }
            else
            {
                m_dfBoltDiameter = BoltPattern.BoltDiameter;
                m_joint.SetJointParam(m_dfBoltDiameter, "BoltsDiameter");
            }
            Report.ConnectionCapacity.setNecessaryValuesFrom(reportPreview.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
            // AddChapter creates the slot, which is then replaced by the last preview chapter, so
            // only the final bolt result appears.
            Report.Chapter[Report.Chapter.Length - 1] = reportPreview.Chapter[reportPreview.Chapter.Length - 1];

            return Status;
        }

        /// <summary>
        /// Column flange version of the bolt presize. It uses the moment end plate check with the
        /// moment and shear bolt counts from computeBoltData4ColumnFlange_BeamSituation.
        /// </summary>
        eJointStatus presizeBolts4ColumnFlange_BeamSituation(JointDesignReport Report, ref RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_INVALID;
            int nNoBolts = (int)Utils.getJointParameter(m_joint, "NoBoltsGr1", 2);
            double dfOldBoltDiameter = m_dfBoltDiameter;
            string sBoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
            string sBoltGarnitur = (string)Utils.getJointParameter(m_joint, "BoltsSet", Utils.getDefaultSTR("C401_Garnitur"));
            string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "BoltsMaterial", Utils.getDefaultSTR("C401_Material"));
            
            bool bNotMaxDiameterReached = true;

            double[] rPlyThicknesses = new double[2];
            rPlyThicknesses[0] = m_dfPlateThickness;
            rPlyThicknesses[1] = getMainBeamFaceThickness();

            //verify the bolt edge distances
            bool bIsMainBeamRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bIsMainBeamRotated, true);

            double dfBoltDist2FlangeTop;
            int nMomentBolts, nShearBolts;
            computeBoltData4ColumnFlange_BeamSituation(out dfBoltDist2FlangeTop, out nMomentBolts, out nShearBolts);

            JointDesignReport reportPreview = new JointDesignReport(new UnitsManager(m_joint.Units));
            reportPreview.Name = Prompts.Instance["CurrentReport"];
            while (Status != eJointStatus.JOINTSTATUS_SUCCESS && bNotMaxDiameterReached != false)
            {
               
                getBoltPattern(out BoltPattern, false);

                double dfLeftOverhang = 0;
                double dfRightOverhang = 0;
                // Overhang is the free column width on each side beyond the bolt pattern width and
                // its edge distance. Example: flange width 300, pattern width 200 and ehL 40 give
                // 10.
                dfLeftOverhang = (((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth) - BoltPattern.HorizLength) / 2 - BoltPattern.ehL;
                dfRightOverhang = (((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth) - BoltPattern.HorizLength) / 2 - BoltPattern.ehR;

                reportPreview.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                BoltStrengthCheck_MomentEndPlate BoltStrength = new BoltStrengthCheck_MomentEndPlate(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, BoltPattern, rPlyThicknesses, dfBoltDist2FlangeTop, nMomentBolts, nShearBolts, m_dfBoltFlangeDist, !bIsMainBeamRotated);
                BoltStrength.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
                BoltStrength.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
                BoltStrength.BoltHorizontalRightOffset[1] = dfRightOverhang;
                BoltStrength.BoltHorizontalLeftOffset[1] = dfLeftOverhang;

                if (BoltStrength.Check(m_dfM, m_dfP_proj, m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(sBoltStandard, sBoltGarnitur, sBoltMaterial, m_dfBoltDiameter, out bNotMaxDiameterReached);
                    m_joint.SetJointParam(BoltPattern.BoltDiameter, "BoltsDiameter");
                    m_dfBoltDiameter = BoltPattern.BoltDiameter;
                }
            }
            if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
            {
                m_joint.SetJointParam(dfOldBoltDiameter, "BoltsDiameter");
                m_dfBoltDiameter = dfOldBoltDiameter;
                m_joint.SetJointParam(nNoBolts, "NoBoltsGr1");
                BoltPattern.BoltDiameter = m_dfBoltDiameter;
                getBoltPattern(out BoltPattern, false);
                double dfLeftOverhang = 0;
                double dfRightOverhang = 0;
                dfLeftOverhang = (((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth) - BoltPattern.HorizLength) / 2 - BoltPattern.ehL;
                dfRightOverhang = (((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth) - BoltPattern.HorizLength) / 2 - BoltPattern.ehR;
    
                
                reportPreview.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                BoltStrengthCheck_MomentEndPlate BoltStrength = new BoltStrengthCheck_MomentEndPlate(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units),
                                                        reportPreview, m_NAStandard, m_DesignSystem, BoltPattern, rPlyThicknesses,
                                                        dfBoltDist2FlangeTop, nMomentBolts, nShearBolts, m_dfBoltFlangeDist, !bIsMainBeamRotated);
                BoltStrength.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
                BoltStrength.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
                BoltStrength.BoltHorizontalRightOffset[1] = dfRightOverhang;
                BoltStrength.BoltHorizontalLeftOffset[1] = dfLeftOverhang;
                if (BoltStrength.Check(m_dfM, m_dfP_proj, m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;
            
            }
            else
            {
                m_dfBoltDiameter = BoltPattern.BoltDiameter;
                m_joint.SetJointParam(m_dfBoltDiameter, "BoltsDiameter");
            }
            Report.ConnectionCapacity.setNecessaryValuesFrom(reportPreview.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
            Report.Chapter[Report.Chapter.Length - 1] = reportPreview.Chapter[reportPreview.Chapter.Length - 1];

            return Status;
        }

        eJointStatus presizePlate4Beam_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = default(eJointStatus);
            double dfOldPlateThickness = m_dfPlateThickness;
            
            double dfMainBeamFaceThickness = getMainBeamFaceThickness();            

            IProfType secBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
            double dfSecBeamHeight = secBeamProfType.getGeometricalData(eProfCommonData.eProfileHeight);

            int i = 0;
            JointDesignReport reportPreview = new JointDesignReport(new UnitsManager(m_joint.Units));
            reportPreview.Name = Prompts.Instance["CurrentReport"];
            // Raises the plate thickness by 1 in metric, or by 1.5875 (1/16 inch in millimetres)
            // otherwise, for at most 10 tries. Example: starting at 10 metric, the last thickness
            // tried is 19.
            while (Status != eJointStatus.JOINTSTATUS_SUCCESS && i < 10)
            {
                reportPreview.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                EndPlateStrengthCheck PlateStrength = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, BoltPattern, m_DesignSystem,
                                                            m_dfPlateThickness, dfMainBeamFaceThickness,
                                                            m_dfPlateHeight, m_dfPlateWidth, m_PlateMaterial, dfSecBeamHeight);
                if (PlateStrength.Check(m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    if (m_DesignSystem == DesignSystem.Metric)
                        m_dfPlateThickness = m_dfPlateThickness + 1;
                    else
                        m_dfPlateThickness = m_dfPlateThickness + 1.5875;
                }
                i++;
            }
            if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
            {
                // On failure the old thickness is written back and checked again, so the report
                // shows the starting plate.
                m_joint.SetJointParam(dfOldPlateThickness, "PlateThickness");
                m_dfPlateThickness = dfOldPlateThickness;
                
                reportPreview.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                EndPlateStrengthCheck PlateStrength = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, BoltPattern, m_DesignSystem,
                                                            m_dfPlateThickness, dfMainBeamFaceThickness,
                                                            m_dfPlateHeight, m_dfPlateWidth, m_PlateMaterial, dfSecBeamHeight);
                if (PlateStrength.Check(m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

            }
            else
            {
                m_joint.SetJointParam(m_dfPlateThickness, "PlateThickness");
                // A thicker plate changes the bolt ply thickness, so the whole presize loop is run
                // again.
                if (!Utils.Equals(m_dfPlateThickness, dfOldPlateThickness))
                    m_bRedoAllChecking = true;
            }
            Report.ConnectionCapacity.setNecessaryValuesFrom(reportPreview.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
            Report.Chapter[Report.Chapter.Length - 1] = reportPreview.Chapter[reportPreview.Chapter.Length - 1];

            return Status;
        }

        eJointStatus presizePlate4ColumnFlange_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = default(eJointStatus);
            double dfOldPlateThickness = m_dfPlateThickness;
            double dfMainBeamFaceThickness = getMainBeamFaceThickness();
            
            IProfType secBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
            double dfSecBeamHeight = secBeamProfType.getGeometricalData(eProfCommonData.eProfileHeight);
            
            int i = 0;
            JointDesignReport reportPreview = new JointDesignReport(new UnitsManager(m_joint.Units));
            reportPreview.Name = Prompts.Instance["CurrentReport"];
            while (Status != eJointStatus.JOINTSTATUS_SUCCESS && i < 10)
            {
                reportPreview.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                EndPlateStrengthCheck PlateStrength = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, BoltPattern, m_DesignSystem,
                                                            m_dfPlateThickness, dfMainBeamFaceThickness,
                                                            m_dfPlateHeight, m_dfPlateWidth, m_PlateMaterial, dfSecBeamHeight);
                PlateStrength.ColumnSituation = true;
                PlateStrength.PlateBendingLength = m_dfPlateBendingLength;
                // In the column flange situation the plate is checked against the flange force
                // P_fl, not the shear.
                if (PlateStrength.Check(P_fl) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    if (m_DesignSystem == DesignSystem.Metric)
                        m_dfPlateThickness = m_dfPlateThickness + 1;
                    else
                        m_dfPlateThickness = m_dfPlateThickness + 1.5875;
                }
                i++;
            }
            if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
            {
                m_joint.SetJointParam(dfOldPlateThickness, "PlateThickness");
                m_dfPlateThickness = dfOldPlateThickness;
               
                reportPreview.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                EndPlateStrengthCheck PlateStrength = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, BoltPattern, m_DesignSystem,
                                                            m_dfPlateThickness, dfMainBeamFaceThickness,
                                                            m_dfPlateHeight, m_dfPlateWidth, m_PlateMaterial, dfSecBeamHeight);
                PlateStrength.ColumnSituation = true;
                PlateStrength.PlateBendingLength = m_dfPlateBendingLength;
                if (PlateStrength.Check(P_fl) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

            }
            else
            {
                m_joint.SetJointParam(m_dfPlateThickness, "PlateThickness");
                if (!Utils.Equals(m_dfPlateThickness, dfOldPlateThickness))
                    m_bRedoAllChecking = true;
            }
            Report.ConnectionCapacity.setNecessaryValuesFrom(reportPreview.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
            Report.Chapter[Report.Chapter.Length - 1] = reportPreview.Chapter[reportPreview.Chapter.Length - 1];
			
            return Status;
        }

        eJointStatus presizeWeld4Beam_BeamSituation(JointDesignReport Report)
        {
            eJointStatus Status = default(eJointStatus);

            // Starts from the fillet size needed for the resultant force on the web weld alone: F
            // / (φ·0.6·FEXX·cos·L) with φ=0.75 for LRFD, or the capacity divided by Ω=2 for ASD.
            double dfMinWeldThickness = Math.Pow(m_dfP * m_dfP + m_dfV * m_dfV, 0.5);

            double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "Sec1Web", m_dfDefaultWeldThickness);
            double dfWeldThicknessAdditional = (double)Utils.getJointParameter(m_joint, "Sec1FlTop", m_dfDefaultWeldThickness);
            double dfOldWeldThickness = dfWeldThickness;
            double dfOldWeldThicknessAdditional = dfWeldThicknessAdditional;

            getWeldLengths4Presize();

            int nNo = 1;
            double[] rPlyThicknesses = new double[2];
            double[] rMaterialStrengths = new double[2];

            rPlyThicknesses[0] = m_dfPlateThickness;
            rPlyThicknesses[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);

            rMaterialStrengths[0] = m_PlateMaterial.Fu;
            rMaterialStrengths[1] = m_SecBeamMaterial.Fu;

            if (m_NAStandard == NAStandard.LRFD)
            {
                double dfPhi = 0.75;
                dfMinWeldThickness = dfMinWeldThickness / (dfPhi * nNo * 0.6 * m_dfFEXX * Math.Cos(Math.PI / 4) * m_dfWeldLengthOnWeb);
            }
            else
            {
                double dfOmega = 2.0;
                dfMinWeldThickness = dfMinWeldThickness / ((double)nNo * 0.6 * m_dfFEXX * Math.Cos(Math.PI / 4) * m_dfWeldLengthOnWeb / dfOmega);
            }
            // The estimate only raises the given sizes; it never lowers them.
            if (dfWeldThickness < dfMinWeldThickness)
                dfWeldThickness = dfMinWeldThickness;
            if (dfWeldThicknessAdditional < dfMinWeldThickness)
                dfWeldThicknessAdditional = dfMinWeldThickness;

            int i=0;
            JointDesignReport reportPreview = new JointDesignReport(new UnitsManager(m_joint.Units));
            reportPreview.Name = Prompts.Instance["CurrentReport"];
            while (Status != eJointStatus.JOINTSTATUS_SUCCESS && i < 10)
            {
                reportPreview.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                WeldStrengthCheck WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dfWeldThickness, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
                WeldStrengthSec.WeldLengthAdditional = m_dfWeldLengthOnFlange;
                WeldStrengthSec.WeldThicknessAdditional = dfWeldThicknessAdditional;
                WeldStrengthSec.doCheckMaxWeldSize = false;
                WeldStrengthSec.StrengthCheck1Obj = true;

                double dfMaxFAtWeld = Math.Pow(m_dfP * m_dfP + m_dfV * m_dfV, 0.5);
                if (WeldStrengthSec.Check(dfMaxFAtWeld) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    //if weld on flange dose not pass the strength check => increment weldThicknessAdditional
                    //else increment weldThickness
                    //the pass setup will take place each 2nd pass
                    if (i % 2 == 1 && m_dfWeldLengthOnFlange > 0 && !Utils.Equals(m_dfWeldLengthOnFlange, 0))
                    {
                        if (m_DesignSystem == DesignSystem.Metric)
                            dfWeldThicknessAdditional = dfWeldThicknessAdditional + 1.0;
                        else
                            dfWeldThicknessAdditional = dfWeldThicknessAdditional + 1.5875;
                    }
                    else
                    {
                        if (m_DesignSystem == DesignSystem.Metric)
                        {
                            dfWeldThickness = dfWeldThickness + 1.0;
                        }
                        else
                        {
                            dfWeldThickness = dfWeldThickness + 1.5875;
                        }
                    }
                }
                i++;
            }
            if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
            {
                // On failure the old sizes are written back. The final check for the report still
                // passes the grown flange size.
                m_joint.SetJointParam(dfOldWeldThickness, "Sec1Web");
                m_joint.SetJointParam(dfOldWeldThicknessAdditional, "Sec1FlTop");

                reportPreview.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
                reportPreview.ConnectionCapacity.resetValues();
                WeldStrengthCheck WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dfOldWeldThickness, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
                WeldStrengthSec.WeldLengthAdditional = m_dfWeldLengthOnFlange;
                WeldStrengthSec.WeldThicknessAdditional = dfWeldThicknessAdditional;
                WeldStrengthSec.doCheckMaxWeldSize = false;
                WeldStrengthSec.StrengthCheck1Obj = true;

                double dfMaxFAtWeld = Math.Pow(m_dfP * m_dfP + m_dfV * m_dfV, 0.5);
                if (WeldStrengthSec.Check(dfMaxFAtWeld) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;
            }
            else
            {
                m_joint.SetJointParam(dfWeldThickness, "Sec1Web");
                m_joint.SetJointParam(dfWeldThicknessAdditional, "Sec1FlTop");
            }
            Report.ConnectionCapacity.setNecessaryValuesFrom(reportPreview.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
            Report.Chapter[Report.Chapter.Length - 1] = reportPreview.Chapter[reportPreview.Chapter.Length - 1];
            
            return Status;
        }

        /// <summary>
        /// Presizes either the web weld or the flange weld, chosen by bCheckWeldOnWeb, against the
        /// flange force P_fl. Only the matching size parameter is written.
        /// </summary>
        eJointStatus presizeWeld4ColumnFlange_BeamSituation(JointDesignReport Report, bool bCheckWeldOnWeb)
        {
            eJointStatus Status = default(eJointStatus);

            // The starting size estimate uses the flange force, not the P and V resultant used in
            // the beam-to-beam case.
            double dfMinWeldThickness = P_fl;

            double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "Sec1Web", m_dfDefaultWeldThickness);
            double dfWeldThicknessAdditional = (double)Utils.getJointParameter(m_joint, "Sec1FlTop", m_dfDefaultWeldThickness);
            double dfOldWeldThickness = dfWeldThickness;
            double dfOldWeldThicknessAdditional = dfWeldThicknessAdditional;

            getWeldLengths4Presize();

            int nNo = 1;
            double[] rPlyThicknesses = new double[2];
            double[] rMaterialStrengths = new double[2];

            rPlyThicknesses[0] = m_dfPlateThickness;
            if (bCheckWeldOnWeb)
                rPlyThicknesses[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);
            else
                rPlyThicknesses[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileFlangeThickness);

            rMaterialStrengths[0] = m_PlateMaterial.Fu;
            rMaterialStrengths[1] = m_SecBeamMaterial.Fu;

            if (m_NAStandard == NAStandard.LRFD)
            {
                double dfPhi = 0.75;
                dfMinWeldThickness = dfMinWeldThickness / (dfPhi * nNo * 0.6 * m_dfFEXX * Math.Cos(Math.PI / 4) * m_dfWeldLengthOnWeb);
            }
            else
            {
                double dfOmega = 2.0;
                dfMinWeldThickness = dfMinWeldThickness / ((double)nNo * 0.6 * m_dfFEXX * Math.Cos(Math.PI / 4) * m_dfWeldLengthOnWeb / dfOmega);
            }
            if (dfWeldThickness < dfMinWeldThickness)
                dfWeldThickness = dfMinWeldThickness;
            if (dfWeldThicknessAdditional < dfMinWeldThickness)
                dfWeldThicknessAdditional = dfMinWeldThickness;


            int i=0;
            JointDesignReport reportPreview = new JointDesignReport(new UnitsManager(m_joint.Units));
            reportPreview.Name = Prompts.Instance["CurrentReport"];
            while (Status != eJointStatus.JOINTSTATUS_SUCCESS && i < 10)
            {
                reportPreview.ConnectionCapacity.resetValues();
                WeldStrengthCheck WeldStrengthSec;
                if (bCheckWeldOnWeb)
                {
                    reportPreview.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);
                    WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dfWeldThickness, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
                }
                else
                {
                    reportPreview.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);
                    WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnFlange, dfWeldThicknessAdditional, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
                }
                WeldStrengthSec.doCheckMaxWeldSize = false;
                WeldStrengthSec.StrengthCheck1Obj = true;
                WeldStrengthSec.ColumnFlangeSituation = true;

                
                if (WeldStrengthSec.Check(P_fl) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
                {
                    if (bCheckWeldOnWeb)
                    {
                        if (m_DesignSystem == DesignSystem.Metric)
                            dfWeldThickness = dfWeldThickness + 1.0;
                        else
                            dfWeldThickness = dfWeldThickness + 1.5875;
                    }
                    else
                    {
                        if (m_DesignSystem == DesignSystem.Metric)
                            dfWeldThicknessAdditional = dfWeldThicknessAdditional + 1.0;
                        else
                            dfWeldThicknessAdditional = dfWeldThicknessAdditional + 1.5875;
                    }
                }
                i++;
            }
            if (Status != eJointStatus.JOINTSTATUS_SUCCESS)
            {
                if (bCheckWeldOnWeb)
                {
                    m_joint.SetJointParam(dfOldWeldThickness, "Sec1Web");
                }
                else
                {
                    m_joint.SetJointParam(dfOldWeldThicknessAdditional, "Sec1FlTop");
                }
                reportPreview.ConnectionCapacity.resetValues();
                reportPreview.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
                WeldStrengthCheck WeldStrengthSec;
                if (bCheckWeldOnWeb)
                {
                    reportPreview.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);
                    WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dfOldWeldThickness, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
                }
                else
                {
                    reportPreview.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);
                    WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), reportPreview, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnFlange, dfOldWeldThicknessAdditional, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
                }
                WeldStrengthSec.doCheckMaxWeldSize = false;
                WeldStrengthSec.StrengthCheck1Obj = true;
                WeldStrengthSec.ColumnFlangeSituation = true;

                
                if (WeldStrengthSec.Check(P_fl) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                    Status = eJointStatus.JOINTSTATUS_SUCCESS;
                else
                    Status = eJointStatus.JOINTSTATUS_INVALID;
            }
            else
            {
                if (bCheckWeldOnWeb)
                {
                    m_joint.SetJointParam(dfWeldThickness, "Sec1Web");
                }
                else
                {
                    m_joint.SetJointParam(dfWeldThicknessAdditional, "Sec1FlTop");
                }
            }
            Report.ConnectionCapacity.setNecessaryValuesFrom(reportPreview.ConnectionCapacity);
            if (bCheckWeldOnWeb)
                Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);
            else
                Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);
            Report.Chapter[Report.Chapter.Length - 1] = reportPreview.Chapter[reportPreview.Chapter.Length - 1];

            return Status;
        }

        void setSituationPresizeValues()
        {
            Utils.useSituationParameter(m_joint, "BoltsStandard");
            Utils.useSituationParameter(m_joint, "BoltsMaterial");
            Utils.useSituationParameter(m_joint, "BoltsSet");
            Utils.useSituationParameter(m_joint, "BoltsDiameter");
            Utils.useSituationParameter(m_joint, "PlateClearance");
        }

        /// <summary>
        /// Derives presize cope sizes from the cope parameters and the main beam geometry, then
        /// clamps them at 0. Cope option 0 clears a cope unless both rotation tests hold; options
        /// other than 0 or 1 always clear it.
        /// </summary>
        void computeCopeData4Presize()
        {
            int nTopCope4SecBeam = (int)Utils.getJointParameter(m_joint, "TopCope1", 0);
            int nBottomCope4SecBeam = (int)Utils.getJointParameter(m_joint, "BottomCope1", 0);
			
            IBeam mainBeam = (IBeam)m_joint.InputObjects[0];
            IBeam secondaryBeam = (IBeam)m_joint.InputObjects[1];
            double dfMainBeamHeight = mainBeam.getProfType().getGeometricalData(eProfCommonData.eProfileHeight);
            double dfMainBeamWidth = mainBeam.getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
            double dfMainBeamWebThickness = mainBeam.getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);
            double dfMainBeamFlangeThickness = mainBeam.getProfType().getGeometricalData(eProfCommonData.eProfileFlangeThickness);

            double dfPlateClearance = (double)Utils.getJointParameter(m_joint, "PlateClearance", 0.0);

            // Clearance counts from the main beam face, so the plate thickness is added.
            dfPlateClearance += m_dfPlateThickness;


            double dfSecBeamHeight = secondaryBeam.getProfType().getGeometricalData(eProfCommonData.eProfileHeight);
            double dfSecBeamFlangeThickness = secondaryBeam.getProfType().getGeometricalData(eProfCommonData.eProfileFlangeThickness);
            double dfSecBeamRootRadius = secondaryBeam.getProfType().getGeometricalData(eProfCommonData.eProfileRootRadius);

            m_dfTopCopeLength = (double)Utils.getJointParameter(m_joint, "TopCopeLength1", 5.0);
            m_dfTopCopeDepth = (double)Utils.getJointParameter(m_joint, "TopCopeDepth1", 10.0);
            m_dfBottomCopeLength = (double)Utils.getJointParameter(m_joint, "BottomCopeLength1", 5.0);
            m_dfBottomCopeDepth = (double)Utils.getJointParameter(m_joint, "BottomCopeDepth1", 10.0);

            int nTopCopeSetH4SecBeam = (int)Utils.getJointParameter(m_joint, "TopCopeSettingHoriz1", (int)RectCopeSetterHoriz.BottomPlateInFlangeCenter);
            int nTopCopeSetV4SecBeam = (int)Utils.getJointParameter(m_joint, "TopCopeSettingVert1", (int)RectCopeSetterVert.PlateOnMpInnerFace);
            int nBottomCopeSetH4SecBeam = (int)Utils.getJointParameter(m_joint, "BottomCopeSettingHoriz1", (int)RectCopeSetterHoriz.BottomPlateInFlangeCenter);
            int nBottomCopeSetV4SecBeam = (int)Utils.getJointParameter(m_joint, "BottomCopeSettingVert1", (int)RectCopeSetterVert.PlateOnMpInnerFace);

            bool bColumnFlangeBeamPhysicalConnection;
            Utils.isMainBeamRotated(mainBeam, secondaryBeam, out bColumnFlangeBeamPhysicalConnection, true);
            bool bColumnFlangeBeamLogicalConnection;
            Utils.isMainBeamRotated(secondaryBeam, mainBeam, out bColumnFlangeBeamLogicalConnection, true);

            double dfFillet4SecBeam;

            switch ((RectCopeSetterHoriz)nTopCopeSetH4SecBeam)
            {
                case RectCopeSetterHoriz.BottomPlateInFlangeCenter:
                    // BottomPlateInFlangeCenter lengthens the cope by half the main flange
                    // outstand, minus clearance. Example: width 200, tw 10, clearance 12 add 83.
                    m_dfTopCopeLength = m_dfTopCopeLength + (dfMainBeamWidth - dfMainBeamWebThickness) / 2 - dfPlateClearance;
                    break;
                case RectCopeSetterHoriz.FromPlateEdgeToColumnWeldCenter:
                    m_dfTopCopeLength = m_dfTopCopeLength - (dfMainBeamWebThickness / 2 + dfPlateClearance);
                    break;
                default:
                    break;
            }
            switch ((RectCopeSetterHoriz)nBottomCopeSetH4SecBeam)
            {
                case RectCopeSetterHoriz.BottomPlateInFlangeCenter:
                    m_dfBottomCopeLength = m_dfBottomCopeLength + (dfMainBeamWidth - dfMainBeamWebThickness) / 2 - dfPlateClearance;
                    break;
                case RectCopeSetterHoriz.FromPlateEdgeToColumnWeldCenter:
                    m_dfBottomCopeLength = m_dfBottomCopeLength - (dfMainBeamWebThickness / 2 + dfPlateClearance);
                    break;
                default:
                    break;
            }

            dfFillet4SecBeam = 0;
            // Depth settings apply only when both rotation tests hold. Otherwise the input depths
            // are kept, minus the clamps at the end.
            if (bColumnFlangeBeamPhysicalConnection && bColumnFlangeBeamLogicalConnection)
            {
                switch ((RectCopeSetterVert)nTopCopeSetV4SecBeam)
                {
                    case RectCopeSetterVert.SpInnerFace:
                        // dfFillet4SecBeam is 0 here, so it does not change the depth.
                        m_dfTopCopeDepth = m_dfTopCopeDepth - (dfMainBeamHeight - dfSecBeamHeight) / 2 - dfFillet4SecBeam;
                        break;
                    case RectCopeSetterVert.PlateOnMpInnerFace:
                        m_dfTopCopeDepth = m_dfTopCopeDepth - (dfMainBeamHeight - dfSecBeamHeight) / 2 + dfMainBeamFlangeThickness - dfFillet4SecBeam;
                        break;
                    case RectCopeSetterVert.UseInputDepth:
                        m_dfTopCopeLength = dfSecBeamFlangeThickness + dfSecBeamRootRadius;
                        break;
                    default:
                        break;
                }
                switch ((RectCopeSetterVert)nBottomCopeSetV4SecBeam)
                {
                    case RectCopeSetterVert.SpInnerFace:
                        m_dfBottomCopeDepth = m_dfBottomCopeDepth - (dfMainBeamHeight - dfSecBeamHeight) / 2 - dfFillet4SecBeam;
                        break;
                    case RectCopeSetterVert.PlateOnMpInnerFace:
                        m_dfBottomCopeDepth = m_dfBottomCopeDepth - (dfMainBeamHeight - dfSecBeamHeight) / 2 + dfMainBeamFlangeThickness - dfFillet4SecBeam;
                        break;
                    case RectCopeSetterVert.UseInputDepth:
                        m_dfBottomCopeLength = dfSecBeamFlangeThickness + dfSecBeamRootRadius;
                        break;
                    default:
                        break;
                }
            }

            if (!(bColumnFlangeBeamPhysicalConnection && bColumnFlangeBeamLogicalConnection))
            {
                if (nTopCope4SecBeam == 0)
                {
                    m_dfTopCopeLength = 0;
                    m_dfTopCopeDepth = 0;
                }
                if (nBottomCope4SecBeam == 0)
                {
                    m_dfBottomCopeLength = 0;
                    m_dfBottomCopeDepth = 0;
                }
            }

            if (nTopCope4SecBeam != 0 && nTopCope4SecBeam != 1)
            {
                m_dfTopCopeLength = 0;
                m_dfTopCopeDepth = 0;
            }
            if (nBottomCope4SecBeam != 0 && nBottomCope4SecBeam != 1)
            {
                m_dfBottomCopeLength = 0;
                m_dfBottomCopeDepth = 0;
            }
            // Adjustments can go negative when the main beam is narrower or shallower, so sizes
            // are clamped at 0.
            if (m_dfTopCopeLength < 0)
                m_dfTopCopeLength = 0;
            if (m_dfTopCopeDepth < 0)
                m_dfTopCopeDepth = 0;
            if (m_dfBottomCopeLength < 0)
                m_dfBottomCopeLength = 0;
            if (m_dfBottomCopeDepth < 0)
                m_dfBottomCopeDepth = 0;
        }

        /// <summary>
        /// Presize plate height is the sum of the row gaps. Example: one group of 3 bolts with edge
        /// 30, spacing 80 and end 30 gives 30 + 160 + 30 = 220. PlateHeightBy 2 or 3 takes the
        /// PlateHeight parameter instead.
        /// </summary>
        void computePlateHeight4Presize()
        {
            m_dfPlateHeight = 0;
            if ((int)Utils.getJointParameter(m_joint, "PlateHeightBy", 0) == 2 ||
                (int)Utils.getJointParameter(m_joint, "PlateHeightBy", 0) == 3)
            {
                m_dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeight", 100.0);
                return;
            }
            double dfDefaultSeatDistance = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinIntermedDistanceHoles"), 5.0);
            double dfMinEdgeDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinEdgeDistanceHoles") * Utils.getDefaultDBL("C401_Diameter"), 5.0);
            int nPlateHeightBy = (int)Utils.getJointParameter(m_joint, "PlateHeightBy", 0);
            int nVertLayout = (int)Utils.getJointParameter(m_joint, "VertLayout", 0);
            double dfLayoutDist = (double)Utils.getJointParameter(m_joint, "LayoutDist", -30.0);
            double dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeight", 100.0);
            //get groups numbers		
            int nNoBoltsGr1 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr1", 2); //the group number for group 1
            int nNoBoltsGr2 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr2", 0); //the group number for group 2
            int nNoBoltsGr3 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr3", 0); //the group number for group 3

            //distances
            double dfEdgeDistance = (double)Utils.getJointParameter(m_joint, "EdgeDistance", dfMinEdgeDist); //the edge distance
            double dfDist2FirstGr = (double)Utils.getJointParameter(m_joint, "Dist2FirstGr", 30.0); //distance to the next group
            double dfDist2SecGr = (double)Utils.getJointParameter(m_joint, "Dist2SecGr", 30.0); //distance to the next group

            //--spacing of each group (spacing can be differ inside a group; the parameter therefore must be set)
            double dfSpacingGr1 = (double)Utils.getJointParameter(m_joint, "SpacingGr1", 2 * dfDefaultSeatDistance);
            double dfSpacingGr2 = (double)Utils.getJointParameter(m_joint, "SpacingGr2", dfDefaultSeatDistance);
            double dfSpacingGr3 = (double)Utils.getJointParameter(m_joint, "SpacingGr3", dfDefaultSeatDistance);
            double dfEndDistance = (double)Utils.getJointParameter(m_joint, "EndDistance", dfMinEdgeDist);

            //compute from the plate bottom edge
            if (nVertLayout == 0 || nVertLayout == 2 || nVertLayout == 3)
            {
                if (nNoBoltsGr1 != 0)
                {
                    m_dfPlateHeight = m_dfPlateHeight + dfEdgeDistance + (nNoBoltsGr1 - 1) * dfSpacingGr1;
                }
                if (nNoBoltsGr2 != 0)
                {
                    m_dfPlateHeight = m_dfPlateHeight + dfDist2FirstGr + (nNoBoltsGr2 - 1) * dfSpacingGr2;
                }
                if (nNoBoltsGr3 != 0)
                {
                    m_dfPlateHeight = m_dfPlateHeight + dfDist2SecGr + (nNoBoltsGr3 - 1) * dfSpacingGr3;
                }
                m_dfPlateHeight = m_dfPlateHeight + dfEndDistance;
            }

            //compute from the last bolt
            if (nVertLayout == 1)
            {
                m_dfPlateHeight = m_dfPlateHeight + dfLayoutDist;
                if (nNoBoltsGr1 != 0)
                {
                    m_dfPlateHeight = m_dfPlateHeight + (nNoBoltsGr1 - 1) * dfSpacingGr1;
                }
                if (nNoBoltsGr2 != 0 && nNoBoltsGr1 != 0)
                {
                    m_dfPlateHeight = m_dfPlateHeight + dfDist2FirstGr + (nNoBoltsGr2 - 1) * dfSpacingGr2;
                }
                else if (nNoBoltsGr2 != 0 && nNoBoltsGr1 == 0)
                {
                    m_dfPlateHeight = m_dfPlateHeight + (nNoBoltsGr2 - 1) * dfSpacingGr2;
                }
                if (nNoBoltsGr3 != 0)
                {
                    if (nNoBoltsGr1 != 0 || nNoBoltsGr2 != 0)
                        m_dfPlateHeight = m_dfPlateHeight + dfDist2SecGr + (nNoBoltsGr3 - 1) * dfSpacingGr3;
                    else if (nNoBoltsGr1 == 0 || nNoBoltsGr2 == 0)
                        m_dfPlateHeight = m_dfPlateHeight + (nNoBoltsGr3 - 1) * dfSpacingGr3;
                }
                m_dfPlateHeight = m_dfPlateHeight + dfEndDistance;
            }
        }

        /// <summary>
        /// Sets the column flange situation when the main beam is not physically rotated and some
        /// bolt rows lie above or below the secondary beam. If the main beam is rotated, the flag
        /// keeps its previous value.
        /// </summary>
        void computeJointSituation()
        {
            IBeam mainBeam = (IBeam)m_joint.InputObjects[0];
            IBeam secBeam = (IBeam)m_joint.InputObjects[1];

            bool bColumnFlangeBeamPhysicalConnection;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bColumnFlangeBeamPhysicalConnection, true);

            bool bColumnFlangeBeamLogicalConnection;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], out bColumnFlangeBeamLogicalConnection, true);

            double dfBoltWeightCenterDist;
            int nMomentBolts, nShearBolts;
            // Called for its side effect on m_dfBoltFlangeDist; the out values are discarded.
            computeBoltData4ColumnFlange_BeamSituation(out dfBoltWeightCenterDist, out nMomentBolts, out nShearBolts);
            
            if (!bColumnFlangeBeamPhysicalConnection)
            {
                if (m_dfBoltFlangeDist > 0 && !Utils.Equals(m_dfBoltFlangeDist, 0))
                    m_bColumnFlange_BeamSituation = true;
                else
                    m_bColumnFlange_BeamSituation = false;
            }
        }

        eJointStatus checkJoint4Beam_BeamSituation()
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;
            setDefaultValues(true);
            JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
            Report.Name = Prompts.Instance["SingleSideEndPlate_ReportTitle"];
            setInputBeamData(Report);
            RectangularBoltPattern BoltPattern;
            getBoltPattern(out BoltPattern, false);
            Report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
            checkSecondaryBeamProfile(Report);



            // Copes must be measured before the weld lengths, which subtract cope depths.
            computeCopeData();
            getWeldLengths4Presize();

            Status = checkBolts4Beam_BeamSituation(Report, BoltPattern);
            if (checkPlate4Beam_BeamSituation(Report, BoltPattern) == eJointStatus.JOINTSTATUS_INVALID)
                Status = eJointStatus.JOINTSTATUS_INVALID;
            if (checkCopedBeamWebStrength(Report) == eJointStatus.JOINTSTATUS_INVALID)
                Status = eJointStatus.JOINTSTATUS_INVALID;
            if (checkWeld4Beam_BeamSituation(Report) == eJointStatus.JOINTSTATUS_INVALID)
                Status = eJointStatus.JOINTSTATUS_INVALID;
            // The axial load check with prying runs only for tensile projected force.
            if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
                if (checkAxialLoad(Report, BoltPattern, true) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;


            setConnectionCappacity(Report);
            Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
            Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            return Status;
        }

        eJointStatus checkJoint4ColumnFlange_BeamSituation()
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;
            setDefaultValues(true);

            // The column flange checks use the size of the axial force; its sign is dropped.
            m_dfP_proj = Math.Abs(m_dfP_proj);
            JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
            Report.Name = Prompts.Instance["SingleSideEndPlate_ReportTitle"];
            setInputBeamData(Report);
            RectangularBoltPattern BoltPattern;
            getBoltPattern(out BoltPattern, false);
            getWeldLengths4Presize();
            Status = checkBolts4ColumnFlange_BeamSituation(Report, BoltPattern);
            if (checkPlate4ColumnFlange_BeamSituation(Report, BoltPattern) == eJointStatus.JOINTSTATUS_INVALID)
                Status = eJointStatus.JOINTSTATUS_INVALID;
            if (checkWeld4ColumnFlange_BeamSituation(Report, true) == eJointStatus.JOINTSTATUS_INVALID)
                Status = eJointStatus.JOINTSTATUS_INVALID;
            if (checkWeld4ColumnFlange_BeamSituation(Report, false) == eJointStatus.JOINTSTATUS_INVALID)
                Status = eJointStatus.JOINTSTATUS_INVALID;
            if (checkColumn(Report) == eJointStatus.JOINTSTATUS_INVALID)
                Status = eJointStatus.JOINTSTATUS_INVALID;

            setConnectionCappacity(Report);
            Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
            Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            return Status;
        }

        eJointStatus presizeJoint4Beam_BeamSituation(RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;
            m_bRedoAllChecking = false;
            // Repeats the full presize while a plate change asks for a rerun. The report files are
            // rewritten on every pass.
            do
            {
                m_bRedoAllChecking = false;
                JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
                Report.Name = Prompts.Instance["SingleSideEndPlate_ReportTitle"];
                setInputBeamData(Report);

                Report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
                checkSecondaryBeamProfile(Report);

                Status = presizeBolts4Beam_BeamSituation(Report, ref BoltPattern);
                if (presizePlate4Beam_BeamSituation(Report, BoltPattern) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;
                if (checkCopedBeamWebStrength(Report) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;
                if (presizeWeld4Beam_BeamSituation(Report) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                setConnectionCappacity(Report);
                Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
                Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");
            }
            while (m_bRedoAllChecking);
            return Status;
        }

        eJointStatus presizeJoint4ColumnFlange_BeamSituation(RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;
            m_dfP_proj = Math.Abs(m_dfP_proj);
            m_bRedoAllChecking = false;
            do
            {
                m_bRedoAllChecking = false;
                JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
                Report.Name = Prompts.Instance["SingleSideEndPlate_ReportTitle"];
                setInputBeamData(Report);
                // The pattern is rebuilt each pass because an earlier pass may have changed the
                // bolt diameter.
                getBoltPattern(out BoltPattern, false);

                getWeldLengths4Presize();

                Status = presizeBolts4ColumnFlange_BeamSituation(Report, ref BoltPattern);
                if (presizePlate4ColumnFlange_BeamSituation(Report, BoltPattern) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;
                if (presizeWeld4ColumnFlange_BeamSituation(Report, true) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;
                if (presizeWeld4ColumnFlange_BeamSituation(Report, false) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;
                if (checkColumn(Report) == eJointStatus.JOINTSTATUS_INVALID)
                    Status = eJointStatus.JOINTSTATUS_INVALID;

                setConnectionCappacity(Report);
                Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
                Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");
            }
            while (m_bRedoAllChecking);
            return Status;
        }

        eJointStatus checkBolts4ColumnFlange_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status;
            double[] rPlyThicknesses = new double[2];

            rPlyThicknesses[0] = m_dfPlateThickness;
            rPlyThicknesses[1] = getMainBeamFaceThickness();

            bool bIsMainBeamRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bIsMainBeamRotated, true);

            double dfBoltDist2FlangeTop;
            int nMomentBolts, nShearBolts;
            computeBoltData4ColumnFlange_BeamSituation(out dfBoltDist2FlangeTop, out nMomentBolts, out nShearBolts);

            double dfLeftOverhang = 0;
            double dfRightOverhang = 0;

            dfLeftOverhang = (((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth) - BoltPattern.HorizLength) / 2 - BoltPattern.ehL;
            dfRightOverhang = (((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth) - BoltPattern.HorizLength) / 2 - BoltPattern.ehR;

            Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
            BoltStrengthCheck_MomentEndPlate BoltStrength = new BoltStrengthCheck_MomentEndPlate(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, BoltPattern, rPlyThicknesses, dfBoltDist2FlangeTop, nMomentBolts, nShearBolts, m_dfBoltFlangeDist, !bIsMainBeamRotated);
            BoltStrength.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
            BoltStrength.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
            BoltStrength.BoltHorizontalRightOffset[1] = dfRightOverhang;
            BoltStrength.BoltHorizontalLeftOffset[1] = dfLeftOverhang;
            if (BoltStrength.Check(m_dfM, m_dfP_proj, m_dfV_proj) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;

            return Status;
        }

        eJointStatus checkPlate4ColumnFlange_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;

            double dfMainBeamFaceThickness = getMainBeamFaceThickness();

            IProfType secBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
            double dfSecBeamHeight = secBeamProfType.getGeometricalData(eProfCommonData.eProfileHeight);

            Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
            EndPlateStrengthCheck PlateStrength = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), Report, m_NAStandard, BoltPattern, m_DesignSystem,
                                                        m_dfPlateThickness, dfMainBeamFaceThickness,
                                                        m_dfPlateHeight, m_dfPlateWidth, m_PlateMaterial, dfSecBeamHeight);
            PlateStrength.ColumnSituation = true;
            PlateStrength.PlateBendingLength = m_dfPlateBendingLength;
            if (PlateStrength.Check(P_fl) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;

            return Status;
        }

        eJointStatus checkColumn(JointDesignReport Report)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;
            
            // The full outer section area of the main beam is the column area for the column
            // check.
            double dfMatArea = ((IBeam)m_joint.InputObjects[0]).getProfType().getOuterAugPolygon(true, 0, true, true).Area;

            ProfileData MainBeamProfData = new ProfileData();
            ProfileData SecBeamProfData = new ProfileData();


            Utils.setProfileData((IBeam)m_joint.InputObjects[0], ref MainBeamProfData);
            Utils.setProfileData((IBeam)m_joint.InputObjects[1], ref SecBeamProfData);

            double dfSec1FlTop = (double)Utils.getJointParameter(m_joint, "Sec1FlTop", m_dfDefaultWeldThickness);

            double dfDist = computeDistBtwSecBeamAndColTop((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1]);

            Report.AddChapter(Prompts.Instance["JCheck_ColumnChecking"]);
            ColumnStrengthCheck ColumnStrength = new ColumnStrengthCheck(new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, dfMatArea, m_MainBeamMaterial, MainBeamProfData, SecBeamProfData, m_dfPlateThickness, dfSec1FlTop, dfDist);
            if (ColumnStrength.Check(P_fl) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;

            return Status;
        }

        /// <summary>
        /// Returns the shortest distance from either secondary beam end point to either end plane
        /// of the main beam.
        /// </summary>
        double computeDistBtwSecBeamAndColTop(IBeam mainBeam, IBeam secBeam)
        {
            DSCGEOMCOMLib.plane topPlane = new DSCGEOMCOMLib.planeClass();
            DSCGEOMCOMLib.plane bottomPlane = new DSCGEOMCOMLib.planeClass();

            topPlane.CreateFromPointAndNormal((DSCGEOMCOMLib.Point3d)mainBeam.PhysicalCSStart.Origin, (DSCGEOMCOMLib.Vector3d)mainBeam.PhysicalCSStart.XAxis);
            bottomPlane.CreateFromPointAndNormal((DSCGEOMCOMLib.Point3d)mainBeam.PhysicalCSEnd.Origin, (DSCGEOMCOMLib.Vector3d)mainBeam.PhysicalCSEnd.XAxis);

            double dfDist1_Top = topPlane.get_DistanceTo((DSCGEOMCOMLib.Point3d)secBeam.PhysicalCSStart.Origin);
            double dfDist2_Top = topPlane.get_DistanceTo((DSCGEOMCOMLib.Point3d)secBeam.PhysicalCSEnd.Origin);

            double dfDist1_Bottom = bottomPlane.get_DistanceTo((DSCGEOMCOMLib.Point3d)secBeam.PhysicalCSStart.Origin);
            double dfDist2_Bottom = bottomPlane.get_DistanceTo((DSCGEOMCOMLib.Point3d)secBeam.PhysicalCSEnd.Origin);


            // Math.Min of the four distances; all four are measured from planes normal to the main
            // beam axis.
            return Math.Min(Math.Min(dfDist1_Top, dfDist2_Top), Math.Min(dfDist1_Bottom, dfDist2_Bottom));
        }

        eJointStatus checkWeld4ColumnFlange_BeamSituation(JointDesignReport Report, bool bCheckWeldOnWeb)
        {
            eJointStatus Status = eJointStatus.JOINTSTATUS_SUCCESS;

            double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "Sec1Web", m_dfDefaultWeldThickness);
            double dfWeldThicknessAdditional = (double)Utils.getJointParameter(m_joint, "Sec1FlTop", m_dfDefaultWeldThickness);
            int nNo = 1;

            double[] rPlyThicknesses = new double[2];
            double[] rMaterialStrengths = new double[2];
            rPlyThicknesses[0] = m_dfPlateThickness;
            if (bCheckWeldOnWeb)
                rPlyThicknesses[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWebThickness);
            else
                rPlyThicknesses[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileFlangeThickness);

            rMaterialStrengths[0] = m_PlateMaterial.Fu;
            rMaterialStrengths[1] = m_SecBeamMaterial.Fu;

            if (bCheckWeldOnWeb)
            {
                Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);
            }
            else
            {
                Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);
            }
            WeldStrengthCheck WeldStrengthSec;
            if (bCheckWeldOnWeb)
            {
                WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dfWeldThickness, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
            }
            else
            {
                WeldStrengthSec = new WeldStrengthCheck(NAJoints.SingleSideEndPlate, new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnFlange, dfWeldThicknessAdditional, m_dfFEXX, nNo, rPlyThicknesses, rMaterialStrengths, true);
            }
            WeldStrengthSec.doCheckMaxWeldSize = false;
            WeldStrengthSec.StrengthCheck1Obj = true;
            WeldStrengthSec.ColumnFlangeSituation = true;

            if (WeldStrengthSec.Check(P_fl) == VerificationStatus.VERIFICATIONSTATUS_SUCCESS)
                Status = eJointStatus.JOINTSTATUS_SUCCESS;
            else
                Status = eJointStatus.JOINTSTATUS_INVALID;

            return Status;
        }

        /// <summary>
        /// Walks the bolt rows from the top secondary flange. dfHorizDist is the row position; rows
        /// at or above the flange (≤0) set the plate bending length, and the first row at or past
        /// the beam height sets the centre distance. The rows are then split at their mean position
        /// into moment rows and shear rows.
        /// </summary>
        void computeBoltData4ColumnFlange_BeamSituation(out double dfDistBtwWeightCenters, out int nNumberOfMomentCapableBolts, out int nNumberOfShearCapableBolts)
        {
            dfDistBtwWeightCenters = 0;
            nNumberOfMomentCapableBolts = 0;
            nNumberOfShearCapableBolts = 0;

            double dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");
            double dfMinEdgeDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinEdgeDistanceHoles") * dfDefaultBoltDiameter, 5.0);
            double dfMinIntermedDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinIntermedDistanceHoles") * dfDefaultBoltDiameter, 5.0);

            //get vertical layout and distances
            int nVertLayout = (int)Utils.getJointParameter(m_joint, "VertLayout", 0);
            double dfLayoutDist = (double)Utils.getJointParameter(m_joint, "LayoutDist", -30.0);

            //plate height by
            int nPlateHeightBy = (int)Utils.getJointParameter(m_joint, "PlateHeightBy", 0);
            double dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeight", 100.0);

            //get groups numbers		
            int nNoBoltsGr1 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr1", 2); //the group number for group 1
            int nNoBoltsGr2 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr2", 0); //the group number for group 2
            int nNoBoltsGr3 = (int)Utils.getJointParameter(m_joint, "NoBoltsGr3", 0); //the group number for group 3

            //distances
            double dfEdgeDistance = (double)Utils.getJointParameter(m_joint, "EdgeDistance", dfMinEdgeDist); //the edge distance
            double dfDist2FirstGr = (double)Utils.getJointParameter(m_joint, "Dist2FirstGr", 30.0); //distance to the next group
            double dfDist2SecGr = (double)Utils.getJointParameter(m_joint, "Dist2SecGr", 30.0); //distance to the next group

            //--spacing of each group (spacing can be differ inside a group; the parameter therefore must be set)
            double dfSpacingGr1 = (double)Utils.getJointParameter(m_joint, "SpacingGr1", 2 * dfMinIntermedDist);
            double dfSpacingGr2 = (double)Utils.getJointParameter(m_joint, "SpacingGr2", dfMinIntermedDist);
            double dfSpacingGr3 = (double)Utils.getJointParameter(m_joint, "SpacingGr3", dfMinIntermedDist);

            //beam parameters
            int nNoBoltsPerSide = (int)Utils.getJointParameter(m_joint, "NoBoltsPerSide", 1);
            double dfBeamHeight = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileHeight);

            double dfHorizDist = 0;
            double dfRowBoltVector = 0;
            double dfPlateBendingLength = 0;
            double dfRowBoltVectorMinus = 0;
            //compute values
            switch (nVertLayout)
            {
                // Layout 0 puts the first row at edge distance minus LayoutDist from the flange;
                // layout 3 uses LayoutDist directly; other layouts start at 0.
                case 0:
                    dfHorizDist = -dfLayoutDist + dfEdgeDistance;
                    break;
                case 3:
                    dfHorizDist = dfLayoutDist;
                    break;
                default:
                    dfHorizDist = 0;
                    break;
            }
            dfRowBoltVector = 0;
            dfPlateBendingLength = 0;
            dfRowBoltVectorMinus = 0;
            bool bTakeBoltsInBendingLength = false;
            bool bTakeBoltsInBendingLengthMinus = false;
            if (dfHorizDist < 0 || Utils.Equals(dfHorizDist, 0))
            {
                dfPlateBendingLength = -dfHorizDist;
                dfRowBoltVector = -dfHorizDist;
            }

            else
            {
                dfRowBoltVector = dfHorizDist + dfRowBoltVector;
                bTakeBoltsInBendingLength = true;
            }

            // Only the first row at or beyond the beam height counts, because the value is set
            // only while still 0.
            if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
            {

                if (Utils.Equals(dfDistBtwWeightCenters, 0))
                    dfDistBtwWeightCenters = dfHorizDist - dfBeamHeight;
            }
            if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
            {

                if (!bTakeBoltsInBendingLengthMinus)
                {
                    dfRowBoltVectorMinus = dfHorizDist - dfBeamHeight + dfRowBoltVectorMinus;
                    bTakeBoltsInBendingLengthMinus = true;
                }

            }
            else
                dfRowBoltVectorMinus = dfBeamHeight - dfHorizDist;

            for (int nNo = 0; nNo < nNoBoltsGr1; nNo++)
            {
                if (nNo > 0)
                    dfHorizDist = dfHorizDist + dfSpacingGr1;
                if (dfHorizDist < 0 || Utils.Equals(dfHorizDist, 0))
                {
                    dfPlateBendingLength = -dfHorizDist;
                    dfRowBoltVector = -dfHorizDist;
                }
                else
                    if(!bTakeBoltsInBendingLength)
                    {
                        dfRowBoltVector = dfHorizDist + dfRowBoltVector;
                        bTakeBoltsInBendingLength = true;
                    }

                if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
                {

                    if (Utils.Equals(dfDistBtwWeightCenters, 0))
                        dfDistBtwWeightCenters = dfHorizDist - dfBeamHeight;
                }
                if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
                {

                    if (!bTakeBoltsInBendingLengthMinus)
                    {
                        dfRowBoltVectorMinus = dfHorizDist - dfBeamHeight + dfRowBoltVectorMinus;
                        bTakeBoltsInBendingLengthMinus = true;
                    }

                }
                else
                    dfRowBoltVectorMinus = dfBeamHeight - dfHorizDist;
            }

            // The group gap is added even when a group is empty, so later positions still move by
            // it.
            dfHorizDist = dfHorizDist + dfDist2FirstGr;
            if (dfHorizDist < 0 || Utils.Equals(dfHorizDist, 0))
            {
                dfPlateBendingLength = -dfHorizDist;
                dfRowBoltVector = -dfHorizDist;
            }
            else
               if(!bTakeBoltsInBendingLength)
               {
                   dfRowBoltVector = dfHorizDist + dfRowBoltVector;
                   bTakeBoltsInBendingLength = true;
               }

            if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
            {

                if (Utils.Equals(dfDistBtwWeightCenters, 0))
                    dfDistBtwWeightCenters = dfHorizDist - dfBeamHeight;
            }
            if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
            {

                if (!bTakeBoltsInBendingLengthMinus)
                {
                    dfRowBoltVectorMinus = dfHorizDist - dfBeamHeight + dfRowBoltVectorMinus;
                    bTakeBoltsInBendingLengthMinus = true;
                }

            }
            else
                dfRowBoltVectorMinus = dfBeamHeight - dfHorizDist;

            for (int nNo = 0; nNo < nNoBoltsGr2; nNo++)
            {
                if (nNo > 0)
                    dfHorizDist = dfHorizDist + dfSpacingGr2;
                if (dfHorizDist < 0 || Utils.Equals(dfHorizDist, 0))
                {
                    dfPlateBendingLength = -dfHorizDist;
                    dfRowBoltVector = -dfHorizDist;
                }
                else
                    if(!bTakeBoltsInBendingLength)
                    {
                        dfRowBoltVector = dfHorizDist + dfRowBoltVector;
                        bTakeBoltsInBendingLength = true;
                    }
                    

                if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
                {

                    if (Utils.Equals(dfDistBtwWeightCenters, 0))
                        dfDistBtwWeightCenters = dfHorizDist - dfBeamHeight;
                }
                if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
                {

                    if (!bTakeBoltsInBendingLengthMinus)
                    {
                        dfRowBoltVectorMinus = dfHorizDist - dfBeamHeight + dfRowBoltVectorMinus;
                        bTakeBoltsInBendingLengthMinus = true;
                    }

                }
                else
                    dfRowBoltVectorMinus = dfBeamHeight - dfHorizDist;
            }

            dfHorizDist = dfHorizDist + dfDist2SecGr;
            if (dfHorizDist < 0 || Utils.Equals(dfHorizDist, 0))
            {
                dfPlateBendingLength = -dfHorizDist;
                dfRowBoltVector = -dfHorizDist;
            }
            else
               if(!bTakeBoltsInBendingLength)
               { 
                   dfRowBoltVector = dfHorizDist + dfRowBoltVector;
                   bTakeBoltsInBendingLength = true;
               }

            if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
            {

                if (Utils.Equals(dfDistBtwWeightCenters, 0))
                    dfDistBtwWeightCenters = dfHorizDist - dfBeamHeight;
            }
            if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
            {

                if (!bTakeBoltsInBendingLengthMinus)
                {
                    dfRowBoltVectorMinus = dfHorizDist - dfBeamHeight + dfRowBoltVectorMinus;
                    bTakeBoltsInBendingLengthMinus = true;
                }

            }
            else
                dfRowBoltVectorMinus = dfBeamHeight - dfHorizDist;

            for (int nNo = 0; nNo < nNoBoltsGr3; nNo++)
            {
                if (nNo > 0)
                    dfHorizDist = dfHorizDist + dfSpacingGr3;
                if (dfHorizDist < 0 || Utils.Equals(dfHorizDist, 0))
                {
                    dfPlateBendingLength = -dfHorizDist;
                    dfRowBoltVector = -dfHorizDist;
                }
                else
                    if (!bTakeBoltsInBendingLength)
                    {
                        dfRowBoltVector = dfHorizDist + dfRowBoltVector;
                        bTakeBoltsInBendingLength = true;
                    }

                if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
                {

                    if (Utils.Equals(dfDistBtwWeightCenters, 0))
                        dfDistBtwWeightCenters = dfHorizDist - dfBeamHeight;
                }
                if (dfHorizDist > dfBeamHeight || Utils.Equals(dfHorizDist, dfBeamHeight))
                {

                    if (!bTakeBoltsInBendingLengthMinus)
                    {
                        dfRowBoltVectorMinus = dfHorizDist - dfBeamHeight + dfRowBoltVectorMinus;
                        bTakeBoltsInBendingLengthMinus = true;
                    }

                }
                else
                    dfRowBoltVectorMinus = dfBeamHeight - dfHorizDist;
            }
            //***
            if (Math.Abs(dfDistBtwWeightCenters) < Utils.Tolerance || Math.Abs(dfPlateBendingLength) < Utils.Tolerance)
                m_dfBoltFlangeDist = dfPlateBendingLength + dfDistBtwWeightCenters;
            else
                 m_dfBoltFlangeDist=Math.Min(dfDistBtwWeightCenters, dfPlateBendingLength);

            // A non-negative moment takes the row distance measured from the top; a negative one
            // takes the distance measured from the bottom.
            if(m_dfM>0 || Utils.Equals(m_dfM,0))
                 m_dfPlateBendingLength=dfRowBoltVector;
            else
                  m_dfPlateBendingLength=dfRowBoltVectorMinus;

            //***
            int nNoSumForMoment = 0;
            int nNoSumForShear = 0;
            double dfRowPos = 0;
            double dfDist2FirstRow = 0;

            for (int nNo = 1; nNo < nNoBoltsGr1; nNo++)
            {
                dfRowPos = nNo * dfSpacingGr1;
                dfDist2FirstRow = dfDist2FirstRow + dfRowPos;
            }
            if (nNoBoltsGr2 > 0)
            {
                dfRowPos = dfRowPos + dfDist2FirstGr;
                dfDist2FirstRow = dfDist2FirstRow + dfRowPos;
                for (int nNo = 1; nNo < nNoBoltsGr2; nNo++)
                {
                    dfRowPos = dfRowPos + dfSpacingGr2;
                    dfDist2FirstRow = dfDist2FirstRow + dfRowPos;
                }
            }
            if (nNoBoltsGr3 > 0)
            {
                dfRowPos = dfRowPos + dfDist2SecGr;
                dfDist2FirstRow = dfDist2FirstRow + dfRowPos;
                for (int nNo = 1; nNo < nNoBoltsGr3; nNo++)
                {
                    dfRowPos = dfRowPos + dfSpacingGr3;
                    dfDist2FirstRow = dfDist2FirstRow + dfRowPos;
                }
            }
            // Mean row position. Example: one group of 3 rows at spacing 80 sums 80 + 160 = 240,
            // which divided by 3 gives 80.
            dfDist2FirstRow = dfDist2FirstRow / (nNoBoltsGr1 + nNoBoltsGr2 + nNoBoltsGr3);

            double dfMomentBoltsDistVector = 0;
            double dfShearBoltsDistVector = 0;
            dfRowPos = 0;
            for (int nNo = 0; nNo < nNoBoltsGr1; nNo++)
            {
                dfRowPos = nNo * dfSpacingGr1;
                // Rows strictly before the mean count as moment rows. In the example, only the row
                // at 0 does, and the rows at 80 and 160 are shear rows.
                if (dfRowPos < dfDist2FirstRow && !Utils.Equals(dfRowPos, dfDist2FirstRow))
                {
                    nNoSumForMoment = nNoSumForMoment + 1;
                    dfMomentBoltsDistVector = dfMomentBoltsDistVector + dfRowPos;
                }
                else
                {
                    nNoSumForShear = nNoSumForShear + 1;
                    if (nNoSumForShear == 1) dfShearBoltsDistVector = dfRowPos;
                    else dfShearBoltsDistVector = dfShearBoltsDistVector + dfRowPos;
                }
            }
            if (nNoBoltsGr2 > 0)
            {
                dfRowPos = dfRowPos + dfDist2FirstGr;
                if (dfRowPos < dfDist2FirstRow && !Utils.Equals(dfRowPos, dfDist2FirstRow))
                {
                    nNoSumForMoment = nNoSumForMoment + 1;
                    dfMomentBoltsDistVector = dfMomentBoltsDistVector + dfRowPos;
                }
                else
                {
                    nNoSumForShear = nNoSumForShear + 1;
                    if (nNoSumForShear == 1) dfShearBoltsDistVector = dfRowPos;
                    else dfShearBoltsDistVector = dfShearBoltsDistVector + dfRowPos;
                }

                for (int nNo = 1; nNo < nNoBoltsGr2; nNo++)
                {
                    dfRowPos = dfRowPos + dfSpacingGr2;
                    if (dfRowPos < dfDist2FirstRow && !Utils.Equals(dfRowPos, dfDist2FirstRow))
                    {
                        nNoSumForMoment = nNoSumForMoment + 1;
                        dfMomentBoltsDistVector = dfMomentBoltsDistVector + dfRowPos;
                    }
                    else
                    {
                        nNoSumForShear = nNoSumForShear + 1;
                        if (nNoSumForShear == 1) dfShearBoltsDistVector = dfRowPos;
                        else dfShearBoltsDistVector = dfShearBoltsDistVector + dfRowPos;
                    }
                }
            }
            if (nNoBoltsGr3 > 0)
            {
                dfRowPos = dfRowPos + dfDist2SecGr;
                if (dfRowPos < dfDist2FirstRow && !Utils.Equals(dfRowPos, dfDist2FirstRow))
                {
                    nNoSumForMoment = nNoSumForMoment + 1;
                    dfMomentBoltsDistVector = dfMomentBoltsDistVector + dfRowPos;
                }
                else
                {
                    nNoSumForShear = nNoSumForShear + 1;
                    if (nNoSumForShear == 1) dfShearBoltsDistVector = dfRowPos;
                    else dfShearBoltsDistVector = dfShearBoltsDistVector + dfRowPos;
                }
                for (int nNo = 1; nNo < nNoBoltsGr3; nNo++)
                {
                    dfRowPos = dfRowPos + dfSpacingGr3;
                    if (dfRowPos < dfDist2FirstRow && !Utils.Equals(dfRowPos, dfDist2FirstRow))
                    {
                        nNoSumForMoment = nNoSumForMoment + 1;
                        dfMomentBoltsDistVector = dfMomentBoltsDistVector + dfRowPos;
                    }
                    else
                    {
                        nNoSumForShear = nNoSumForShear + 1;
                        if (nNoSumForShear == 1) dfShearBoltsDistVector = dfRowPos;
                        else dfShearBoltsDistVector = dfShearBoltsDistVector + dfRowPos;
                    }
                }
            }

            // Each row holds two bolts per side, hence 2 × NoBoltsPerSide. A negative moment swaps
            // the roles of the row sets.
            if (m_dfM > 0 || Utils.Equals(m_dfM, 0))
            {
                nNumberOfMomentCapableBolts = 2 * nNoBoltsPerSide * nNoSumForMoment;
                nNumberOfShearCapableBolts = 2 * nNoBoltsPerSide * nNoSumForShear;
            }
            else
            {
                nNumberOfMomentCapableBolts = 2 * nNoBoltsPerSide * nNoSumForShear;
                nNumberOfShearCapableBolts = 2 * nNoBoltsPerSide * nNoSumForMoment;
            }

            if (nPlateHeightBy == 2 || nPlateHeightBy == 3)
            {
                int nMomentBolts = nNumberOfMomentCapableBolts;
                nNumberOfMomentCapableBolts = nNumberOfShearCapableBolts;
                nNumberOfShearCapableBolts = nMomentBolts;
            }

            dfMomentBoltsDistVector = dfMomentBoltsDistVector / nNoSumForMoment;
            dfShearBoltsDistVector = dfShearBoltsDistVector / nNoSumForShear;
            // Overwrites the first out value with the distance between the mean shear row and the
            // mean moment row.
            dfDistBtwWeightCenters = dfShearBoltsDistVector - dfMomentBoltsDistVector;
        }

        /// <summary>
        /// Presize plate width: a fixed Width, beam width plus both edges, or both edges plus
        /// centre distance plus intermediate gaps on each side.
        /// </summary>
        void computePlateWidth4Presize()
        {
            m_dfPlateWidth = 0;
            double dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");
            double dfMinEdgeDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinEdgeDistanceHoles") * dfDefaultBoltDiameter, 5.0);
            double dfMinIntermedDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinIntermedDistanceHoles") * dfDefaultBoltDiameter, 5.0);

            int nHorizLayout = (int)Utils.getJointParameter(m_joint, "HorizLayout", 2);
            double dfWidth = (double)Utils.getJointParameter(m_joint, "Width", 100.0);

            int nBoltsOnGaugeLines = (int)Utils.getJointParameter(m_joint, "BoltsOnGaugeLines", 1);
            double dfDistance = (double)Utils.getJointParameter(m_joint, "CenterDistance", 75.0);
            if (nBoltsOnGaugeLines == 1)
            {
                Utils.GetGaugeLinesDist((IBeam)m_joint.InputObjects[0], out dfDistance, false);
            }
            int nNoBoltsPerSide = (int)Utils.getJointParameter(m_joint, "NoBoltsPerSide", 1);
            double dfIntermedDist = (double)Utils.getJointParameter(m_joint, "IntermedDist", dfMinIntermedDist);

            double dfEdgeDist1 = (double)Utils.getJointParameter(m_joint, "EdgeDist1", dfMinEdgeDist);
            double dfEdgeDist2 = (double)Utils.getJointParameter(m_joint, "EdgeDist2", dfMinEdgeDist);

            if (nHorizLayout == 0)
            {
                m_dfPlateWidth = dfWidth;
            }
            else if (nHorizLayout == 1)
            {
                m_dfPlateWidth = dfEdgeDist1 + dfEdgeDist2 + ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfileWidth);
            }
            else
            {
                // Example: edges 35 and 35, centre 100, 2 per side with gap 70 give 35 + 35 + 100
                // + 2·70 = 310.
                m_dfPlateWidth = dfEdgeDist1 + dfEdgeDist2 + dfDistance + 2 * (nNoBoltsPerSide - 1) * dfIntermedDist;
            }
        }

        /// <summary>
        /// Creates the unit formatter used by GenericString, so it must run before any report text
        /// is formatted.
        /// </summary>
        void setInputBeamData(JointDesignReport Report)
        {
            m_UnitFormattableString = new UnitFormattableString(new UnitsManager(m_joint.Units));
            if (m_NAStandard == NAStandard.LRFD)
                Report.AddChapter(Prompts.Instance["Standard_LRFD"]);
            else
                Report.AddChapter(Prompts.Instance["Standard_ASD"]);

            string strName;
            string strNumber;


            strNumber = Utils.GetAstID(m_joint, (IBeam)m_joint.InputObjects[0]);
            strName = ((IBeam)m_joint.InputObjects[0]).getProfType().getRunname();
            Report.AddSection(GenericString.Format(Prompts.Instance["MainBeam"], strName, strNumber));


            strNumber = Utils.GetAstID(m_joint, (IBeam)m_joint.InputObjects[1]);
            strName = ((IBeam)m_joint.InputObjects[1]).getProfType().getRunname();
            Report.AddSection(GenericString.Format(Prompts.Instance["SecondaryBeam"], strName, strNumber));

            return;
           
        }

        void setGaugeValues(int nGaugeType, bool bColumnBeamSitation)
        {
            int nBoltsSetting;
            int nPairsOfBolts;
            double dfPlateThickness;
            double dfGaugeWidth;
            double dfIntermediateDist;

            // If not rotated beam then re-calculate the Bolts on gauge lines parameter
            bool bMainBeamIsRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bMainBeamIsRotated, true);
            Utils.GetGaugeValues4EndPlateJoints(nGaugeType, out dfPlateThickness, out nBoltsSetting, out dfGaugeWidth, out nPairsOfBolts, out dfIntermediateDist);
            // Gauge-line bolts on an unrotated column take the column gauge distance and are
            // limited to its line count, with at least one pair.
            if (nBoltsSetting == 1)
            {
                if (bColumnBeamSitation && !bMainBeamIsRotated)
                {
                    double dfDist;
                    Utils.GetGaugeLinesDist((IBeam)m_joint.InputObjects[0], out dfDist, false);
                    if ((dfDist > 0) && (!Utils.Equals(dfDist, 0)))
                    {
                        dfGaugeWidth = dfDist;
                    }
                    int nNoLines = Utils.getNumberOfGaugeLines((IBeam)m_joint.InputObjects[0]);
                    if (nPairsOfBolts > nNoLines)
                    {
                        if (nNoLines > 0)
                            nPairsOfBolts = nNoLines;
                        else
                            nPairsOfBolts = 1;
                    }
                }
            }

            // Set the default parameter values
            m_joint.SetJointParam(dfPlateThickness, "PlateThickness");
            m_joint.SetJointParam(dfGaugeWidth, "CenterDistance");
            m_joint.SetJointParam(nPairsOfBolts, "NoBoltsPerSide");
            m_joint.SetJointParam(nBoltsSetting, "BoltsOnGaugeLines");
            m_joint.SetJointParam(dfIntermediateDist, "IntermedDist");
            return;
        }

        /// <summary>
        /// Rejects a gauge set when the larger edge distance is below 1.75·d rounded up, or when a
        /// column main beam is narrower than the plate.
        /// </summary>
        bool verifySituation4Presize(bool bMainBeamIsColumn)
        {
            bool bSituationIsCorrect = true;

            bool bMainBeamIsRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bMainBeamIsRotated, true);
            
            // The main beam profile is loaded into m_SecBeamProfileData, so its W sets the edge
            // distances for a fixed width.
            Utils.setProfileData((IBeam)m_joint.InputObjects[0], ref m_SecBeamProfileData);
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", Utils.getDefaultDBL("C401_Diameter"));
            // Re-Calculate the Plate width
            double dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");
            double dfMinEdgeDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinEdgeDistanceHoles") * dfDefaultBoltDiameter, 5.0);
            double dfMinIntermedDist = Utils.roundValueUp(Utils.getDefaultDBL("C0_MinIntermedDistanceHoles") * dfDefaultBoltDiameter, 5.0);

            double dfDistance = (double)Utils.getJointParameter(m_joint, "CenterDistance", 75.0);

            int nNoBoltsPerSide = (int)Utils.getJointParameter(m_joint, "NoBoltsPerSide", 1);
            double dfIntermedDist = (double)Utils.getJointParameter(m_joint, "IntermedDist", dfMinIntermedDist);

            double dfEdgeDist1 = (double)Utils.getJointParameter(m_joint, "EdgeDist1", dfMinEdgeDist);
            double dfEdgeDist2 = (double)Utils.getJointParameter(m_joint, "EdgeDist2", dfMinEdgeDist);

            int nHorizLayout = (int)Utils.getJointParameter(m_joint, "HorizLayout", 2);
            double dfWidth;
            if (nHorizLayout == 0)
            { // width = value
                dfWidth = (double)Utils.getJointParameter(m_joint, "Width", 100.0);
                dfEdgeDist1 = (dfWidth - m_SecBeamProfileData.W) / 2;
                dfEdgeDist2 = (dfWidth - m_SecBeamProfileData.W) / 2;
            }
            else
            {
                dfWidth = dfEdgeDist1 + dfEdgeDist2 + dfDistance + 2 * (nNoBoltsPerSide - 1) * dfIntermedDist;
            }

            double dfMaxEdgeDist = Math.Max(dfEdgeDist1, dfEdgeDist2);

            double dfMinDistance;
            // Minimum edge distance rounds up to 5 metric or 3.175 (1/8 inch in millimetres).
            // Example: d=16 gives 28, rounded up to 30.
            if (m_DesignSystem == DesignSystem.Metric)
                dfMinDistance = Utils.roundValueUp(1.75 * m_dfBoltDiameter, 5);
            else
                dfMinDistance = Utils.roundValueUp(1.75 * m_dfBoltDiameter, 3.175);

            if (dfMinDistance > dfMaxEdgeDist && !Utils.Equals(dfMaxEdgeDist, dfMinDistance))
                bSituationIsCorrect = false;

            if (bMainBeamIsColumn)
            {
                ProfileData MainBeamProfileData = new ProfileData();
                Utils.setProfileData((IBeam)m_joint.InputObjects[0], ref MainBeamProfileData);

                double dfFormedWidth;
                // A rotated column takes the plate between its flanges, H - 2tf; otherwise the
                // plate sits on the flange width W.
                if (bMainBeamIsRotated)
                {
                    dfFormedWidth = MainBeamProfileData.H - 2 * MainBeamProfileData.tf;
                }
                else
                {
                    dfFormedWidth = MainBeamProfileData.W;
                }
                if (dfFormedWidth < dfWidth && !Utils.Equals(dfFormedWidth, dfWidth))
                    bSituationIsCorrect = false;

            }

            return bSituationIsCorrect;
        }

        void getPlateDirections(IBeam mainBeam, IBeam secBeam, out IVector3d vPlTopDir,
                                    out IVector3d vPlNorm, out IVector3d vPlSideDir)
        {
            vPlTopDir = (IVector3d)new DSCGEOMCOMLib.Vector3dClass();
            vPlNorm = (IVector3d)new DSCGEOMCOMLib.Vector3dClass();
            vPlSideDir = (IVector3d)new DSCGEOMCOMLib.Vector3dClass();

            DSCGEOMCOMLib.Vector3d vGlobalZAxis = new DSCGEOMCOMLib.Vector3dClass();
            vGlobalZAxis.Create(0, 0, 1);
            ICS3d plateCoordSys = (ICS3d)new DSCGEOMCOMLib.CS3dClass();


            IVector3d vTopDirection, vNormal, vMiddle;
            vMiddle = (IVector3d)new DSCGEOMCOMLib.Vector3dClass();
            vNormal = (IVector3d)new DSCGEOMCOMLib.Vector3dClass();
            vTopDirection = (IVector3d)new DSCGEOMCOMLib.Vector3dClass();

            ICS3d beamCSEndBeam = null, plateCoordSys1 = null;
            eBeamEnd plateSection = default(eBeamEnd);
            eBeamEnd beamSection = default(eBeamEnd);

            IPoint3d pStart = mainBeam.StartPoint;
            IPoint3d pEnd = mainBeam.EndPoint;
            // A sloped main beam takes its top direction from the end-point heights. Otherwise the
            // direction comes from the cut normal crossed with global Z.
            if (Utils.Equals(pStart.z, pEnd.z) == false)
            {
                IPoint3d beamInnerEdge, beamOuterEdge;
                vGlobalZAxis.Multiply(-1);
                Utils.getHighestPt(pStart, pEnd, (IVector3d)vGlobalZAxis,
                                   out beamInnerEdge);
                vGlobalZAxis.Multiply(-1);

                Utils.getHighestPt(pStart, pEnd, (IVector3d)vGlobalZAxis,
                                   out beamOuterEdge);
                vTopDirection = beamInnerEdge.Subtract(beamOuterEdge);

                secBeam.getCutOuterCS(true, mainBeam, ref beamCSEndBeam, ref plateCoordSys1, ref plateSection, ref beamSection, true);

                vNormal = beamCSEndBeam.ZAxis;
                vNormal.Multiply(-1);
            }
            else
            {
                vTopDirection = pEnd.Subtract(pStart);

                bool columnFlangeBeamPhysicalConnection;
                Utils.isMainBeamRotated(mainBeam, secBeam, out columnFlangeBeamPhysicalConnection, true);
                if (columnFlangeBeamPhysicalConnection)
                    vNormal = mainBeam.PhysicalCSStart.YAxis;
                else
                    vNormal = mainBeam.PhysicalCSStart.ZAxis;

                // The cut CS normal replaces the axis chosen just above.
                secBeam.getCutOuterCS(true, mainBeam, ref beamCSEndBeam, ref plateCoordSys1, ref plateSection, ref beamSection, true);

                vNormal = beamCSEndBeam.ZAxis;
                vNormal.Multiply(-1);

                bool bColumnLeftBeamOriginated = ((IVector3d)vGlobalZAxis).IsParallelWith(vNormal);
                if (!bColumnLeftBeamOriginated)
                    vTopDirection = ((IVector3d)vGlobalZAxis).CrossProduct(vNormal);
                vTopDirection.Multiply(-1);
            }


            vMiddle = vNormal.CrossProduct(vTopDirection);
            plateCoordSys.Origin = beamCSEndBeam.Origin;
            plateCoordSys.XAxis = (Vector3d)vTopDirection;
            plateCoordSys.YAxis = (Vector3d)vMiddle;
            plateCoordSys.ZAxis = (Vector3d)vNormal;



            bool bColumnFlangeBeamLogicalConnection = false;
            Utils.isMainBeamRotated(secBeam, mainBeam, out bColumnFlangeBeamLogicalConnection, true);
            // When the secondary beam is rotated relative to the main beam, the plate axes turn a
            // quarter turn about the normal.
            if (bColumnFlangeBeamLogicalConnection)
            {
                plateCoordSys.RotateCSAroundZ(-Math.PI / 2);
            }


            vPlTopDir.setFrom(plateCoordSys.XAxis);
            vPlNorm.setFrom(plateCoordSys.ZAxis);
            vPlSideDir.setFrom(plateCoordSys.YAxis);
        }

        double getDistBtwPlateAndMainBeamTop()
        {
            // Deviation Top Flange / Border
            double dfDist = 0;

            IBeam MainBeam = (IBeam)m_joint.InputObjects[0];
            IBeam SecBeam = (IBeam)m_joint.InputObjects[1];


            IVector3d plateTopDirection, plateNormal, plateSideDirection;
            getPlateDirections(MainBeam, SecBeam, out plateTopDirection, out plateNormal, out plateSideDirection);

            // A plate top direction parallel to the main beam axis returns 0.
            bool HorizontalBeam = plateTopDirection.IsParallelWith(MainBeam.PhysicalCSMid.XAxis);
            if (HorizontalBeam)
                return dfDist;


            double dfOverhang = 0;
            Utils.getDistPlFromUpperFl_SSEndPLate(m_joint, ((IStraightBeam)m_joint.InputObjects[0]),
                                                    ((IStraightBeam)m_joint.InputObjects[1]), ref dfOverhang);

            IAstModeler MainBeamTopFlange, MainBeamWeb, SecBeamModeler;
            MainBeamTopFlange = MainBeam.getAstModeler(eBodyContext.eProfileBasedBody);
            MainBeamWeb = MainBeam.getAstModeler(eBodyContext.eOuterProfileWODuctilityBasedBody);
            SecBeamModeler = SecBeam.getAstModeler(eBodyContext.eProfileBasedBody);

            ILine3d intersectingLine = (ILine3d)new DSCGEOMCOMLib.Line3dClass();
            intersectingLine.CreateFromVectorAndPoint(MainBeam.PhysicalCSMid.Origin, plateTopDirection);
            IPoint3dArray intersectionPoints = MainBeamTopFlange.intersectWithLine(intersectingLine);
            //If the point is not on the plate side, then the case distance needed will be "0"
            double dfDistFromMainBeamToCut = 0;
            if (intersectionPoints.Count > 0)
            {
                Utils.SortPoints(ref intersectionPoints, plateTopDirection);
                IPoint3d actualPoint = intersectionPoints[0];
                IPoint3d basePoint = (IPoint3d)new DSCGEOMCOMLib.Point3dClass();
                eBeamEnd secbeamSection = default(eBeamEnd);
                eBeamEnd mainBeamSection = default(eBeamEnd);
                ICS3d beamCSEndBeam = null;
                ICS3d plateCoordSys = null;
                SecBeam.getCutOuterCS(true, MainBeam, ref beamCSEndBeam, ref plateCoordSys, ref secbeamSection, ref mainBeamSection, true);

                double dfPlatethickness = (double)Utils.getJointParameter(m_joint, "PlateThickness", Utils.getDefaultDBL("C300_Thickness"));
                double dfPlateClearance = (double)Utils.getJointParameter(m_joint, "PlateClearance", 0.0);
                // The secondary beam end that meets the main beam gives the base point, which is
                // then pushed off the main beam by plate thickness plus clearance.
                if (secbeamSection == eBeamEnd.BEAM_END)
                {
                    basePoint = SecBeam.PhysicalCSEnd.Origin;
                }
                else
                {
                    basePoint = SecBeam.PhysicalCSStart.Origin;
                }

                intersectingLine = (ILine3d)new DSCGEOMCOMLib.Line3dClass();
                intersectingLine.CreateFromVectorAndPoint(basePoint, SecBeam.PhysicalCSMid.XAxis);
                intersectionPoints = MainBeamWeb.intersectWithLine(intersectingLine);
                Utils.SortPoints(ref intersectionPoints, plateNormal);
                basePoint = intersectionPoints[0];

                IVector3d tempVector = (IVector3d)new DSCGEOMCOMLib.Vector3dClass();
                tempVector.setFrom(plateNormal);
                tempVector.Normalize();
                tempVector.Multiply(dfPlatethickness + dfPlateClearance);
                basePoint.Add(tempVector);

                intersectingLine = (ILine3d)new DSCGEOMCOMLib.Line3dClass();
                intersectingLine.CreateFromVectorAndPoint(basePoint, plateTopDirection);
                intersectionPoints = SecBeamModeler.intersectWithLine(intersectingLine);
                if (intersectionPoints.Count > 0)
                {
                    Utils.SortPoints(ref intersectionPoints, plateTopDirection);
                    IPoint3d tPoint = intersectionPoints[0];

                    IPlane projPlane = (IPlane)new DSCGEOMCOMLib.planeClass();
                    projPlane.CreateFromPointAndNormal(actualPoint, plateSideDirection);
                    tPoint.Project(projPlane, plateSideDirection);
                    projPlane.CreateFromPointAndNormal(actualPoint, plateNormal);
                    tPoint.Project(projPlane, plateNormal);

                    dfDistFromMainBeamToCut = actualPoint.DistanceTo(tPoint);

                    IPoint3d highestPoint;
                    Utils.getHighestPt(actualPoint, tPoint, plateTopDirection, out highestPoint);
                    // The distance becomes negative when the secondary beam point lies above the
                    // main beam top.
                    if (Utils.Equals(highestPoint.x, tPoint.x) && Utils.Equals(highestPoint.y, tPoint.y) && Utils.Equals(highestPoint.z, tPoint.z))
                        dfDistFromMainBeamToCut = dfDistFromMainBeamToCut * (-1);
                }
            }
            dfDist = dfDistFromMainBeamToCut + dfOverhang;
            return dfDist;
        }

        void setConnectionCappacity(JointDesignReport Report)
        {
            Report.Chapter[0].AddSection(Prompts.Instance["ConnectionCapacity_Title"]);
            string capacityMessage;
            // Only positive capacities are written, each with the name of the chapter that governs
            // it.
            if (Report.ConnectionCapacity.MaxP > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxP, 0))
            {
                capacityMessage = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxP"],
                    Report.ConnectionCapacity.MaxP, Report.ConnectionCapacity.ChapterNameForMaxP);
                Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(capacityMessage, ParagraphStatus.NoStatus);
            }
            if (Report.ConnectionCapacity.MaxV > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxV, 0))
            {
                capacityMessage = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxV"],
                    Report.ConnectionCapacity.MaxV, Report.ConnectionCapacity.ChapterNameForMaxV);
                Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(capacityMessage, ParagraphStatus.NoStatus);
            }
        }
        #endregion
    }
}
