/*
 * Checks or presizes a bolted end plate that joins the joint's two input beams, and writes a short
 * text report and a detailed HTML report. CheckJoint and PresizeJoint both begin with
 * setDefaultValues, which loads the standard, materials and design forces into the fields. They
 * then build the bolt pattern from joint parameters and run the profile, bolt, plate and weld
 * checks, plus an axial-load check when the projected axial force is positive; each check adds a
 * chapter to one JointDesignReport. Presizing differs in three ways: the bolt, plate and weld
 * steps retry larger sizes on a scratch report, they write the accepted values back to the joint,
 * and a plate change makes PresizeJoint repeat the pass through m_bRedoAllChecking. Geometry
 * helpers measure the members at the cut plane and share the results through fields such as
 * m_dBeamX/m_dBeamY and m_dPlateLength/m_dPlateWidth. For that reason getBoltPattern must run
 * before any code that reads those fields.
 */
using System;
using AstSTEELAUTOMATIONLib;   //Advance Steel object library
using DSCGEOMCOMLib;
using DSCPROFILESACCESSCOMLib;
using DSCROOTSCOMLib;
using System.Windows.Forms;
using AstDocReport;
using System.Resources;
using eProfCommonData = AstSTEELAUTOMATIONLib.eProfCommonData;
using Vector3d = AstSTEELAUTOMATIONLib.Vector3d;

namespace NAJointDesign
{
    /// <summary>
    /// Gives the class a fixed COM class identifier and makes it visible to COM clients, which
    /// reach it through the two module interfaces it implements; changing the GUID changes the
    /// identity clients create it by.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("E14CC046-9BFD-4994-991F-C2BF6943559E")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GableWallEPDesign : INodeStressAppModule, INodeStressAppAutoConnection
    {
        #region Class member variables
        /// <summary>
        /// Formatter for report text, created in setInputBeamData and read through GenericString;
        /// it stays null until setInputBeamData has run, so setConnectionCappacity must come after
        /// it in a pass.
        /// </summary>
        private UnitFormattableString m_UnitFormattableString;
        /// <summary>
        /// Host joint, set through Joint. Input object 0 is the member the plate is bolted against,
        /// and its face thickness is the second ply in the bolt check; input object 1 is the
        /// secondary beam that carries the plate. The geometry and check methods cast both entries
        /// to IBeam, which is why CheckJoint and PresizeJoint return early unless there are exactly
        /// two inputs.
        /// </summary>
        private StressModuleJoint m_joint = null;
        /// <summary>
        /// Dialogs handed to the host as property pages; each is created by its Get...Pages method
        /// and disposed and set to null by FreeUserPages.
        /// </summary>
        private NAStandardDlg   m_pSettingsPage = null;
        private TorsorsDlg      m_pTorsorsPage = null;
        /// <summary>
        /// Created by GetUserTorsorsPage and released separately by FreeUserTorsorsPage, not by
        /// FreeUserPages.
        /// </summary>
        private SimpleTorsorsDlg m_SimpleTorsorsPage = null;
       
        /// <summary>
        /// Standard, unit system, thread condition and weld electrode strength are overwritten by
        /// setDefaultValues at the start of each check or presize; the constructor values hold only
        /// before that.
        /// </summary>
        private NAStandard m_NAStandard;
        private DesignSystem m_DesignSystem;
        private eBoltThreadCondition  m_BoltThreadCondition;
        private double m_dfFEXX;
        /// <summary>
        /// setDefaultValues first reads a configured value into this field and then sets it to 0.
        /// </summary>
        private int    m_nBoltCheckMethod;
        
        /// <summary>
        /// Uniform-load resistances returned by Utils.getBeamUniformLoadEffort; setDefaultValues
        /// picks the design shear m_dfV and moment m_dfM from them when automatic values are on.
        /// </summary>
        private double m_dfMPlastic;
        private double m_dfMElastic;
        private double m_dfTRPlastic;
        private double m_dfTRElastic;
        private double m_dfVR;
        /// <summary>
        /// Design shear, axial force and moment chosen by setDefaultValues; the weld check and weld
        /// presizing use V and P directly through their resultant.
        /// </summary>
        private double m_dfV;
        private double m_dfP;
        private double m_dfM;

        /// <summary>
        /// Shear and axial force as returned by Utils.getCombinedForcesForGableWallEP; the bolt,
        /// plate and axial checks use this pair, and a positive P_proj switches on the
        /// combined-force bolt check and the axial-load check.
        /// </summary>
        private double m_dfP_proj;
        private double m_dfV_proj;

        /// <summary>
        /// Materials built from the two input objects and the end plate; their Fu values feed the
        /// bolt bearing and the weld base-metal strengths.
        /// </summary>
        private Material m_MainBeamMaterial;
        private Material m_SecBeamMaterial;
        private Material m_PlateMaterial;

        private int    m_nRecalculateSimpleMaxTorsor;
        /// <summary>
        /// DefaultUniformLoad option: 0 takes the shear from m_dfVR, any other value takes it from
        /// a uniform-load resistance chosen by the UFL type.
        /// </summary>
        private int    m_nDefaultUniformLoad;
        
        /// <summary>
        /// Added to the bolt diameter for each non-slotted hole dimension in getBoltPattern; it is
        /// set by setDefaultValues, which must therefore run before the pattern is built.
        /// </summary>
        private double m_dfHoleTolerance;
        
        /// <summary>
        /// Set to true only by presizePlate when it settles on a different plate thickness;
        /// PresizeJoint loops while it is true so that the bolt checks, which use the plate
        /// thickness as a ply, see the new value.
        /// </summary>
        private bool   m_bRedoAllChecking;

        /// <summary>
        /// Fallback weld size used when the joint holds no weld thickness parameter.
        /// </summary>
        private double m_dfDefaultWeldThickness;

        /// <summary>
        /// Current plate thickness; presizePlate raises it in steps and writes it to the
        /// PlateThickness parameter.
        /// </summary>
        private double m_dfPlateThickness;
        /// <summary>
        /// Plate outline from the last getBoltPattern call, equal to the sums of its edge distances
        /// and bolt spacings; checkPlate, presizePlate and getWeldLength read these.
        /// </summary>
        private double m_dPlateLength;
        private double m_dPlateWidth;
        /// <summary>
        /// Section extents of input object 1 measured at its cut plane, set by
        /// getMainBeamProfileDataAtShorteningPlane when PlateLayout is 2. Other layouts leave the
        /// previous values in place, and getPlateXOffsetToBeam and getWeldLength read them for
        /// layout 2.
        /// </summary>
        private double m_dBeamX;
        private double m_dBeamY;

        /// <summary>
        /// Weld lengths from getWeldLength, kept as fields so that presizeWeld's thickness estimate
        /// and each WeldStrengthCheck share them.
        /// </summary>
        private double m_dfWeldLengthOnFlange;
        private double m_dfWeldLengthOnWeb;
        
        /// <summary>
        /// Bolt diameter being tried; presizeBolts advances it and keeps the joint's BoltDiameter
        /// parameter in step.
        /// </summary>
        private double m_dfBoltDiameter;
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Gives the force, geometry and design-setting fields starting values, most of which
        /// setDefaultValues replaces before any check; the 8 and 16 match the fallbacks used when
        /// PlateThickness and BoltDiameter are read from the joint.
        /// </summary>
        public GableWallEPDesign()
        {
            m_dfFEXX = 413.685; // default value for E70 weld electrode
            m_DesignSystem = DesignSystem.Metric; // default value for design system
            m_NAStandard = NAStandard.LRFD; // default value for design system
            m_nBoltCheckMethod = 0; // default value for bolt check mothod
            
            m_nRecalculateSimpleMaxTorsor = 0;

            m_dfMPlastic = 0;
            m_dfMElastic = 0;
            m_dfTRPlastic = 50;
            m_dfTRElastic = 50;
            m_dfVR = 50;

            m_dfV = 50;
            m_dfP = 0;
            m_dfM = 0;

            m_dfP_proj = 0;
            m_dfV_proj = 0;

            m_dPlateLength = 0;
            m_dPlateWidth = 0;
            m_dBeamX = 0;
            m_dBeamY = 0;

            m_dfWeldLengthOnFlange = 0;
            m_dfWeldLengthOnWeb = 0;
            
            m_dfPlateThickness = 8;

            m_dfBoltDiameter = 16;
        }
        ~GableWallEPDesign()
        {
        }
        #endregion

        #region INodeStressModule Members
        /// <summary>
        /// Must be set by the host before any member that reads m_joint is called.
        /// </summary>
        public StressModuleJoint Joint
        {
            get { return m_joint; }
            set { m_joint = value; }
        }
        public string ModuleName
        {
            get { return "NA Design"; }
        }
        public string Standard
        {
            get { return "Standard"; }
            set { }
        }
        /// <summary>
        /// Reports the design engine as always present.
        /// </summary>
        public bool DesignEngineAvailable()
        {
            return true;
        }
        /// <summary>
        /// Export is not offered, so this returns the no-processing status, matching
        /// bExportAvailable = false in GetProcessingModes.
        /// </summary>
        public eJointStatus ExportJoint()
        {
            return eJointStatus.eJntStatusNoProcessing;
        }
        /// <summary>
        /// Disposes the pages made by GetUserPages and GetUserSettingsPages and clears the fields,
        /// so a second call finds null and does nothing.
        /// </summary>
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
        /// <summary>
        /// Returns a fixed feature key and reports success.
        /// </summary>
        public bool GetFeatureName(ref string FeatureName)
        {
            FeatureName = "JOINT_DESIGN_NA";
            return true;
        }
        public void InvalidFeature(int reserved)
        {
        }
        /// <summary>
        /// No import or export file names, consistent with those modes being off.
        /// </summary>
        public string GetExportName()
        {
            return "";
        }
        public string GetImportName()
        {
            return "";
        }
        /// <summary>
        /// Builds the report path from the same module output name that CheckJoint and PresizeJoint
        /// write to: true gives the short text report, false the detailed HTML report.
        /// </summary>
        public string GetLastReportFilename(bool bQuickReportFilename)
        {
            if (bQuickReportFilename)   //txt file
                return m_joint.GetModuleOutputFileName(this) + ".txt";
            else
                return m_joint.GetModuleOutputFileName(this) + ".html";
        }
        /// <summary>
        /// Only checking and presizing are offered to the host.
        /// </summary>
        public void GetProcessingModes(out bool bCheckAvailable, out bool bPresizeAvailable, out bool bImportAvailable, out bool bExportAvailable)
        {
            bCheckAvailable = true;
            bPresizeAvailable = true;
            bImportAvailable = false;
            bExportAvailable = false;
        }
        /// <summary>
        /// Creates a fresh torsors dialog bound to this module and hands its window handle to the
        /// host inside a new rule page; the dialog lives until FreeUserPages.
        /// </summary>
        public void GetUserPages(RulePageArray pagesRet, PropertySheetData pPropSheetData)
        {
            m_pTorsorsPage = new TorsorsDlg(false);
            m_pTorsorsPage.setJoint(this);
            RulePage page = m_joint.CreateRulePage();
            page.title = 88136;
            page.hWnd = (int)m_pTorsorsPage.Handle;
            pagesRet.Add(page);
        }
        public void GetUserSettingsPages(RulePageArray pagesSettingsRet, PropertySheetData pPropSheetData)
        {
            pPropSheetData.SheetPrompt = 88140;     // DesignParameters...

            // Settings dialog for the design parameters, bound to this module and freed by
            // FreeUserPages.
            m_pSettingsPage = new NAStandardDlg(true);
            m_pSettingsPage.setJoint(this);
            RulePage page = m_joint.CreateRulePage();
            page.title = 88140;
            page.hWnd = (int)m_pSettingsPage.Handle;
            pagesSettingsRet.Add(page);
        }
        /// <summary>
        /// Puts the simple torsors dialog into the page the host supplies instead of adding a new
        /// page.
        /// </summary>
        public void GetUserTorsorsPage(RulePage pageRet)
        {
            m_SimpleTorsorsPage = new SimpleTorsorsDlg(false);
            m_SimpleTorsorsPage.setJoint(this);
            pageRet.hWnd = (int)m_SimpleTorsorsPage.Handle;
        }
        public eJointStatus ImportJoint()
        {
            return eJointStatus.eJntStatusNoProcessing;
        }
        /// <summary>
        /// Runs the checks once against the current joint parameters without changing them.
        /// checkBolts sets the status, and the later checks can only lower it to Failed, so the
        /// result stays BeingProcessed only when bolts, plate, weld and, if it runs, axial load all
        /// pass. Failing checks do not stop the later ones, so the report covers every part.
        /// </summary>
        public eJointStatus CheckJoint()
        {
            eJointStatus status = eJointStatus.eJntStatusNoProcessing;

            // Returns before any other work unless there are exactly two input objects, since the
            // rest of the code indexes InputObjects[0] and [1].
            if(m_joint.InputObjects.Count!=2)
                return eJointStatus.eJntStatusNoProcessing;

            status = eJointStatus.eJntStatusBeingProcessed;

            // true makes setDefaultValues take the plate material from the existing end plate
            // object.
            setDefaultValues(true);

            JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
            Report.Name = Prompts.Instance["GableWallEP_ReportTitle"];

            // Must come before the checks: it creates the formatter that setConnectionCappacity
            // uses and adds the standard chapter that becomes Chapter[0], where the capacity
            // section is written.
            setInputBeamData(Report);

            RectangularBoltPattern BoltPattern;
            // Builds the pattern from joint parameters and also sets m_dPlateLength and
            // m_dPlateWidth and, for layout 2, m_dBeamX and m_dBeamY, which checkPlate and
            // checkWeld read.
            getBoltPattern(out BoltPattern, false);

            Report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
            checkSecondaryBeamProfile(Report);

            // The bolt result is assigned rather than combined, which is why the bolt check comes
            // first among the checks that set the status.
            status = checkBolts(Report, BoltPattern);

            if (checkPlate(Report, BoltPattern) == eJointStatus.eJntStatusFailed)
                status = eJointStatus.eJntStatusFailed;

            if (checkWeld(Report) == eJointStatus.eJntStatusFailed)
                status = eJointStatus.eJntStatusFailed;

            // The axial-load check runs only for a clearly positive projected axial force; the
            // Utils.Equals test drops tiny positive values within its tolerance.
            if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
                if (checkAxialLoad(Report, BoltPattern, true) == eJointStatus.eJntStatusFailed)
                    status = eJointStatus.eJntStatusFailed;

            // Runs last so that ConnectionCapacity holds the values collected by all the checks
            // before it.
            setConnectionCappacity(Report);

            // Writes both reports under the module output name; GetLastReportFilename returns
            // these paths.
            Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
            Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            return status;
        }
        /// <summary>
        /// Works like CheckJoint, except that bolts, plate and welds are sized upward until they
        /// pass and the chosen values are written back to the joint.
        /// </summary>
        public eJointStatus PresizeJoint()
        {
            eJointStatus status = eJointStatus.eJntStatusNoProcessing;
            
            if (m_joint.InputObjects.Count != 2)
                return eJointStatus.eJntStatusNoProcessing;

            status = eJointStatus.eJntStatusBeingProcessed;
            
            // false selects the default plate material instead of reading it from the existing end
            // plate.
            setDefaultValues(false);

            RectangularBoltPattern BoltPattern;
            // Applies the table and situation bolt values, then builds the starting pattern.
            SetPresizeValues(out BoltPattern);

            do
            {
                // The flag must be cleared before each pass. Only presizePlate sets it to true, so
                // without this reset a previous pass or run could force an extra pass.
                m_bRedoAllChecking = false;
                // A fresh report on each pass; later passes overwrite the files written by earlier
                // ones, so the saved reports describe the final sizes.
                JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
                Report.Name = Prompts.Instance["GableWallEP_ReportTitle"];
                
                setInputBeamData(Report);

                Report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
                checkSecondaryBeamProfile(Report);


                // presizeBolts may replace BoltPattern with one built for a larger diameter; the
                // plate and axial checks below use that replacement.
                status = presizeBolts(Report, ref BoltPattern);

                // If this raises the plate thickness it sets m_bRedoAllChecking, because the bolt
                // ply thickness above was taken before the change.
                if (presizePlate(Report, BoltPattern) == eJointStatus.eJntStatusFailed)
                    status = eJointStatus.eJntStatusFailed;

                if (presizeWeld(Report) == eJointStatus.eJntStatusFailed)
                    status = eJointStatus.eJntStatusFailed;

                if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
                    if (checkAxialLoad(Report, BoltPattern, true) == eJointStatus.eJntStatusFailed)
                        status = eJointStatus.eJntStatusFailed;

                setConnectionCappacity(Report);

                Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
                Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            } while (m_bRedoAllChecking);
            
            return status;
        }
        #endregion

        #region INodeStressModuleAutoConnection Members
        /// <summary>
        /// Opens the parameter dialog modally for this joint and passes bReadOnly to it.
        /// </summary>
        public void ShowAutoConnectionSituationPages(bool bReadOnly)
        {
            GableWallEPParametersDlg dlg = new GableWallEPParametersDlg();
            dlg.setJoint(this, bReadOnly);
            dlg.ShowDialog();
        }
        #endregion

        public  int RecalculateSimpleMaxTorsor 
        {
            get {return m_nRecalculateSimpleMaxTorsor;}
            set {m_nRecalculateSimpleMaxTorsor = value;}
        }

        /// <summary>
        /// Short accessor for the formatter; it is null until setInputBeamData runs.
        /// </summary>
        private UnitFormattableString GenericString
        {
            get { return m_UnitFormattableString; }
        }

        /// <summary>
        /// Rebuilds the bolt pattern from joint parameters and derives the plate outline from it.
        /// IntermedDistCols holds nY+1 values (an edge, then nY-1 spacings, then an edge) and
        /// IntermedDistRows holds nX+1. The local dfIntermedDistCols holds IntermediateDistanceX
        /// and fills the row distances, while dfIntermedDistRows fills the columns. The plate
        /// length and width are the sums of the two arrays.
        /// </summary>
        private void getBoltPattern(out RectangularBoltPattern BoltPattern, bool bIncreaseNumberOfRows)
        {
            // Reset first because the loops near the end add onto these fields.
            m_dPlateLength = 0;
            m_dPlateWidth = 0;

            int  nPlateLayout              =   (int)Utils.getJointParameter(m_joint, "PlateLayout", 2);
            double dfProj1                 =   (double)Utils.getJointParameter(m_joint, "Projection1", (double)0);
            double dfProj2                 =   (double)Utils.getJointParameter(m_joint, "Projection2", (double)0);
            double dfProj3                 =   (double)Utils.getJointParameter(m_joint, "Projection3", (double)0);
            double dfProj4                 =   (double)Utils.getJointParameter(m_joint, "Projection4", (double)0);
            double dfPlateLength           =   (double)Utils.getJointParameter(m_joint, "PlateLength", (double)10);
            double dfPlateWidth            =   (double)Utils.getJointParameter(m_joint, "PlateWidth", (double)10);
            int  nOnGaugeLine              =   (int)Utils.getJointParameter(m_joint, "OnGaugeLine", 1);
            int  nNumberOfBoltsInX         =   (int)Utils.getJointParameter(m_joint, "NumberOfBoltsInX", 2);
            int  nNumberOfBoltsInY         =   (int)Utils.getJointParameter(m_joint, "NumberOfBoltsInY", 2);
            double       dfIntermedDistCols      =   (double)Utils.getJointParameter(m_joint, "IntermediateDistanceX", (double)75);
            double DistColsDefaultValue = (double)35;
            // Only the default for IntermediateDistanceY changes: with OnGaugeLine 1 it becomes
            // the gauge distance of input object 0, otherwise it is 35; an explicit parameter
            // still wins.
            if(nOnGaugeLine==1)
                Utils.GetGaugeLinesDist((IBeam)(m_joint.InputObjects[0]), out DistColsDefaultValue, false);
            double       dfIntermedDistRows      =   (double)Utils.getJointParameter(m_joint, "IntermediateDistanceY", DistColsDefaultValue);
            double       dfOffset                =   (double)Utils.getJointParameter(m_joint, "Offset", (double)0);
            double       dfBoltDiameter          =   (double)Utils.getJointParameter(m_joint, "BoltDiameter", (double)16);
            int  nSlottedPart              =   (int)Utils.getJointParameter(m_joint, "SlottedPart", 0);
            int  nSlotDirection            =   (int)Utils.getJointParameter(m_joint, "SlotDirection", 0);
            double dfSlotOffset            =   (double)Utils.getJointParameter(m_joint, "SlotOffset", (double)0);   
            // The default slot length is twice the bolt diameter, for example 32 for a 16 bolt.
            double dfSlotLength            =   (double)Utils.getJointParameter(m_joint, "SlotLength", 2.0 * dfBoltDiameter);   

            BoltPattern = new RectangularBoltPattern(m_DesignSystem, nNumberOfBoltsInX, nNumberOfBoltsInY, dfBoltDiameter, 2);

            // Layout 0: the edge distances are the projections themselves. Offset shifts the
            // pattern along the length by taking from the first row edge and giving the same
            // amount to the last, so the plate length does not change.
            if (nPlateLayout == 0)
            {
                BoltPattern.IntermedDistCols[0] = dfProj4;
                for (int iCol = 1; iCol < nNumberOfBoltsInY; iCol++)
                    BoltPattern.IntermedDistCols[iCol] = dfIntermedDistRows;
                BoltPattern.IntermedDistCols[nNumberOfBoltsInY] = dfProj3;

                BoltPattern.IntermedDistRows[0] = dfProj2 - dfOffset;
                for (int iRow = 1; iRow < nNumberOfBoltsInX; iRow++)
                    BoltPattern.IntermedDistRows[iRow] = dfIntermedDistCols;
                BoltPattern.IntermedDistRows[nNumberOfBoltsInX] = dfProj1 + dfOffset;
            }
            else if (nPlateLayout == 1)
            {
                // Layout 1: the plate size is given and the bolts are centred. Example: width 200
                // with two columns at 100 gives edges of (200-100)/2 = 50, so the columns are [50,
                // 100, 50]. Length 300 with three rows at 75 and Offset 10 gives (300-150)/2 = 75,
                // so the rows are [65, 75, 75, 85], which still sum to 300.
                double boltProjectionWidth = (dfPlateWidth - (nNumberOfBoltsInY - 1) * dfIntermedDistRows) / 2;
                double boltProjectionLength = (dfPlateLength - (nNumberOfBoltsInX - 1) * dfIntermedDistCols) / 2;

                BoltPattern.IntermedDistCols[0] = boltProjectionWidth;
                for (int iCol = 1; iCol < nNumberOfBoltsInY; iCol++)
                    BoltPattern.IntermedDistCols[iCol] = dfIntermedDistRows;
                BoltPattern.IntermedDistCols[nNumberOfBoltsInY] = boltProjectionWidth;

                BoltPattern.IntermedDistRows[0] = boltProjectionLength - dfOffset;
                for (int iRow = 1; iRow < nNumberOfBoltsInX; iRow++)
                    BoltPattern.IntermedDistRows[iRow] = dfIntermedDistCols;
                BoltPattern.IntermedDistRows[nNumberOfBoltsInX] = boltProjectionLength + dfOffset;
            }
            else
            {
                // Layout 2: the plate follows the measured section of input object 1 plus
                // projections on both sides. Example: m_dBeamY 150, two columns at 90 and
                // Projection1 10 give edges of (150-90)/2 + 10 = 40, for a width of 170. If the
                // measurement finds too few points, m_dBeamX and m_dBeamY stay 0 and each edge is
                // the projection minus half the spacings.
                getMainBeamProfileDataAtShorteningPlane((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0]);
                double boltProjectionWidth = (m_dBeamY - (nNumberOfBoltsInY - 1) * dfIntermedDistRows) / 2 + dfProj1;
                double boltProjectionLength = (m_dBeamX - (nNumberOfBoltsInX - 1) * dfIntermedDistCols) / 2 + dfProj2;

                BoltPattern.IntermedDistCols[0] = boltProjectionWidth;
                for (int iCol = 1; iCol < nNumberOfBoltsInY; iCol++)
                    BoltPattern.IntermedDistCols[iCol] = dfIntermedDistRows;
                BoltPattern.IntermedDistCols[nNumberOfBoltsInY] = boltProjectionWidth;

                BoltPattern.IntermedDistRows[0] = boltProjectionLength - dfOffset;
                for (int iRow = 1; iRow < nNumberOfBoltsInX; iRow++)
                    BoltPattern.IntermedDistRows[iRow] = dfIntermedDistCols;
                BoltPattern.IntermedDistRows[nNumberOfBoltsInX] = boltProjectionLength + dfOffset;
            }

            // Plate length and width are the totals of the edge and spacing entries; the loops run
            // up to nX and nY inclusive so that the far edge is counted.
            for (int iRowIndex = 0; iRowIndex <= nNumberOfBoltsInX; iRowIndex++)
                m_dPlateLength += BoltPattern.IntermedDistRows[iRowIndex];

            for (int iColIndex = 0; iColIndex <= nNumberOfBoltsInY; iColIndex++)
                m_dPlateWidth += BoltPattern.IntermedDistCols[iColIndex];

            // Sets the hole shapes for indices 0 and 1: SlottedPart 1 slots index 0, 2 slots index
            // 1, 3 slots both, and other values slot neither. Example with diameter 16 and
            // tolerance 2: a round hole is 18 by 18, and a horizontal slot of default length is 32
            // long by 18 high.
            for (int iIndex = 0; iIndex < 2; iIndex++)
            {
                if (iIndex == 0 && (nSlottedPart == 1 || nSlottedPart == 3)
                    || iIndex == 1 && (nSlottedPart == 2 || nSlottedPart == 3))
                {
                    // SlotDirection 0 lengthens the hole horizontally and any other value
                    // lengthens it vertically; the slot offset follows the long direction.
                    if (nSlotDirection == 0)
                    {
                        // = X, horizontal
                        BoltPattern.Hole.HorizLength[iIndex] = dfSlotLength;
                        BoltPattern.Hole.VertLength[iIndex] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.HorizOffset[iIndex] = dfSlotOffset;
                        BoltPattern.Hole.VertOffset[iIndex] = 0;
                    }
                    else
                    {
                        // -, vertical
                        BoltPattern.Hole.HorizLength[iIndex] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.VertLength[iIndex] = dfSlotLength;
                        BoltPattern.Hole.HorizOffset[iIndex] = 0;
                        BoltPattern.Hole.VertOffset[iIndex] = dfSlotOffset;
                    }
                }
                else
                {
                    BoltPattern.Hole.HorizLength[iIndex] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.VertLength[iIndex] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.HorizOffset[iIndex] = 0;
                    BoltPattern.Hole.VertOffset[iIndex] = 0;
                }
            }
        }
        /// <summary>
        /// Measures the section of the beam argument (input object 1 at the call site) as it
        /// appears on its cut plane against the other member. Lines through the mid coordinate
        /// system along its Y and Z axes are intersected with the body, and the first and last hits
        /// give the two extents. These are projected along the beam axis onto the cut plane, so a
        /// skewed cut reads wider: a 300 depth across a cut tilted 30° gives about 346. The pair is
        /// then assigned to m_dBeamX and m_dBeamY in an order set by isMainBeamRotated.
        /// </summary>
        private void getMainBeamProfileDataAtShorteningPlane(IBeam beam, IBeam rafter)
        {
            // Cleared first so that an early return below leaves zeros instead of values from an
            // earlier joint.
            m_dBeamX = 0;
            m_dBeamY = 0;
            ICS3d beamCS, rafterCS;
            eBeamEnd beamEnd, rafterEnd;
           
            // Only beamCS is used: its origin and Z axis define the plane in which the extents are
            // measured.
            beam.getCutOuterCS(false, rafter, out beamCS, out rafterCS, out beamEnd, out rafterEnd, true);
            plane shorteningPlane = new plane();
            shorteningPlane.CreateFromPointAndNormal(beamCS.Origin, beamCS.ZAxis);
            
            IPoint3d p1, p2, p3, p4;
            IAstModeler beamModeler = beam.getAstModeler(eBodyContext.eBodyContextGlobal);
            
            Line3d line = new Line3d();
            line.CreateFromVectorAndPoint(beam.PhysicalCSMid.Origin, beam.PhysicalCSMid.YAxis);

            IPoint3dArray points = beamModeler.intersectWithLine(line);
            // Fewer than two hits means the line missed the body, and the method returns with zero
            // extents.
            if (points.Count > 1)
            {
                p3 = points[0];
                p4 = points[points.Count - 1];
            }
            else
                return;

            line.CreateFromVectorAndPoint(beam.PhysicalCSMid.Origin, beam.PhysicalCSMid.ZAxis);
            points = beamModeler.intersectWithLine(line);
            if (points.Count > 1)
            {
                p1 = points[0];
                p2 = points[points.Count - 1];
            }
            else
                return;

            p1.Project(shorteningPlane,beam.PhysicalCSMid.XAxis);
            p2.Project(shorteningPlane,beam.PhysicalCSMid.XAxis);
            p3.Project(shorteningPlane,beam.PhysicalCSMid.XAxis);
            p4.Project(shorteningPlane,beam.PhysicalCSMid.XAxis);

            // XDist spans the hits along the Y axis and YDist the hits along the Z axis.
            double XDist = p3.DistanceTo(p4);
            double YDist = p1.DistanceTo(p2);

            bool bRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], out bRotated, true);

            // The rotation flag decides which measured extent is the plate-length direction X and
            // which is the width direction Y.
            if (bRotated)
            {//X,Y
                m_dBeamX = XDist;
                m_dBeamY = YDist;
            }
            else
            {//Y,X
                m_dBeamX = YDist;
                m_dBeamY = XDist;
            }
        }
        /// <summary>
        /// Finds how far the plate extends past the ends of the rafter argument along its length,
        /// and whether the rows must be reversed. The rafter's two end hits and the plate's two
        /// ends are projected and then sorted along oCheckDir. If the rafter ends are the outermost
        /// points, the plate lies within the rafter and all outputs keep their defaults. Otherwise
        /// dOffsetX is the overhang, bBoltBearing4BeamNeeded becomes true and
        /// bInvertRowsInBoltPattern tells the callers to reverse the row distances.
        /// </summary>
        private void getPlateXOffsetToBeam(IBeam beam, IBeam rafter, bool bUsedForPresize, out double dOffsetX, out bool bBoltBearing4BeamNeeded, out bool bInvertRowsInBoltPattern)
        {
            // These defaults mean no overhang, no edge bearing check on the beam and no row
            // reversal; the early returns below leave them unchanged.
            bBoltBearing4BeamNeeded = false;
            bInvertRowsInBoltPattern = false;
            dOffsetX = 0;

            Vector3d oCheckDir = new Vector3d();
            CS3d csTmp;
            ICS3d beamCS, rafterCS;
            eBeamEnd beamEnd, rafterEnd;
           
            // The sorting direction oCheckDir comes from this top-of-secondary system: its Y axis
            // when the cut Z axis is parallel to that axis, otherwise its reversed Z axis.
            Utils.getCoordSystemForTopOfSecondary(rafter, beam, out csTmp);

            rafter.getCutOuterCS(true, beam, out beamCS, out rafterCS, out beamEnd, out rafterEnd, true);

            bool bSameDirection = beamCS.ZAxis.IsParallelWith(csTmp.YAxis);
            if (bSameDirection)
                oCheckDir.setFrom(csTmp.YAxis);
            else
            {
                oCheckDir.setFrom(csTmp.ZAxis);
                oCheckDir.Multiply(-1);
            }

            // The cut plane comes from the beam side of the beam-to-rafter cut; points are later
            // projected onto it along the beam axis.
            beam.getCutOuterCS(true, rafter, out beamCS, out rafterCS, out beamEnd, out rafterEnd, true);

            plane shorteningPlane = new plane();
            shorteningPlane.CreateFromPointAndNormal(beamCS.Origin, beamCS.ZAxis);

            IAstModeler rafterModeler = rafter.getAstModeler(eBodyContext.eBodyContextOuter);

            ILine3d line = new Line3d();
            // A line along the rafter's own axis meets its outer body at the rafter's ends; after
            // sorting along oCheckDir, the first and last hits are its two ends in that direction.
            line.CreateFromVectorAndPoint(rafter.PhysicalCSMid.Origin, rafter.PhysicalCSMid.XAxis);

            IPoint3dArray points = rafterModeler.intersectWithLine(line);
            Utils.SortPoints(ref points, oCheckDir);
          
            // No hits leaves nothing to measure; with a single hit, p0 and p2 are the same point.
            if (points.Count < 1)
                return;

            IPoint3d p0 = points[0];
            IPoint3d p2 = points[points.Count - 1];
            IVector3d dir = beam.PhysicalCSMid.XAxis;

            p0.Project(shorteningPlane,dir);
            p2.Project(shorteningPlane,dir);

            int  nPlateLayout              =   (int)Utils.getJointParameter(m_joint, "PlateLayout", 2);
            double dfProj1                 =   (double)Utils.getJointParameter(m_joint, "Projection1", (double)0);
            double dfProj2                 =   (double)Utils.getJointParameter(m_joint, "Projection2", (double)0);
            double dfPlateLength           =   (double)Utils.getJointParameter(m_joint, "PlateLength", (double)10);
            int  nNumberOfBoltsInX         =   (int)Utils.getJointParameter(m_joint, "NumberOfBoltsInX", 2);
            double       dfIntermedDistCols      =   (double)Utils.getJointParameter(m_joint, "IntermediateDistanceX", (double)75);
            double       dfOffset                =   (double)Utils.getJointParameter(m_joint, "Offset", (double)0);

            // Span between the outer bolt rows; for example, 3 rows at 75 give 150.
            double dConstX = (nNumberOfBoltsInX-1)*dfIntermedDistCols;

            IPoint3d boltBegPnt = beam.PhysicalCSMid.Origin;
            IPoint3d boltEndPnt = beam.PhysicalCSMid.Origin;

            double dDist1=0;
            double dDist2=0;
            // Plate ends are measured from the beam's mid origin. Layout 0 uses half the span plus
            // the projections and Offset: span 150, Projection2 40 and Offset 10 give dDist1 = 75
            // + 40 - 10 = 105. Layout 1 uses half the plate length each way. Layout 2 uses half of
            // m_dBeamX plus Projection2 each way, so it relies on the values left by the last
            // getBoltPattern.
            if (nPlateLayout == 0)
            {
                dDist1 = dConstX/2 + dfProj2 - dfOffset;
                dDist2 = -(dConstX/2 + dfProj1 + dfOffset);
            }
            else
            if (nPlateLayout == 1)
            {
                dDist1 = dfPlateLength/2;
                dDist2 = -dfPlateLength/2;
            }
            else
            {
                dDist1 = m_dBeamX/2 + dfProj2;
                dDist2 = -(m_dBeamX/2 + dfProj2);
            }

            // Both ends start at the mid origin and move along -oCheckDir by dDist1 and dDist2;
            // because dDist2 is negative, the end point lands on the opposite side.
            Vector3d oCheckDirTmp = new Vector3d();
            oCheckDirTmp.setFrom(oCheckDir);
            oCheckDirTmp.Project(shorteningPlane);
            oCheckDirTmp.Normalize();
            oCheckDirTmp.Multiply(-dDist1);
            boltBegPnt.Add(oCheckDirTmp);

            oCheckDirTmp.setFrom(oCheckDir);
            oCheckDirTmp.Normalize();
            oCheckDirTmp.Multiply(-dDist2);
            boltEndPnt.Add(oCheckDirTmp);

            boltBegPnt.Project(shorteningPlane, dir);
            boltEndPnt.Project(shorteningPlane, dir);

            IVector3d boltBearDir = new Vector3d();
            bool bRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], out bRotated, true);

            // The bearing plane passes through the beam's mid origin, with its normal along the
            // beam's Z axis when rotated and its Y axis otherwise; projecting the four points onto
            // it removes their component along that normal before they are compared.
            if (bRotated)
            {
                boltBearDir.setFrom(beam.PhysicalCSMid.ZAxis);
            }
            else
            {
                boltBearDir.setFrom(beam.PhysicalCSMid.YAxis);
            }

            plane boltBearPlane = new plane();
            boltBearPlane.CreateFromPointAndNormal(beam.PhysicalCSMid.Origin, boltBearDir);

            int nVerticalSawCut = (int)Utils.getJointParameter(m_joint, "VerticalSawCut", 0);
            // Only when presizing with VerticalSawCut 1: the upper rafter end p2 is replaced by
            // the last hit on the beam's combined-cut body along its Z axis (its Y axis when
            // rotated), so the overhang is measured to that edge instead.
            if (bUsedForPresize && nVerticalSawCut == 1)
            {
                IVector3d beamDir = new Vector3d();
                if (bRotated)
                {
                    beamDir.setFrom(beam.PhysicalCSMid.YAxis);
                }
                else
                {
                    beamDir.setFrom(beam.PhysicalCSMid.ZAxis);
                }

                IAstModeler beamModeler = beam.getAstModeler(eBodyContext.eBodyContextCombinedJointCutting);
                line.CreateFromVectorAndPoint(beam.PhysicalCSMid.Origin,beamDir);
                points = beamModeler.intersectWithLine(line);
                if (points.Count > 1)
                {
                    Utils.SortPoints(ref points, oCheckDir);
                    p2.setFrom(points[points.Count - 1]);
                    p2.orthoProject(shorteningPlane);
                }
            }

            p0.orthoProject(boltBearPlane);
            p2.orthoProject(boltBearPlane);
            boltBegPnt.orthoProject(boltBearPlane);
            boltEndPnt.orthoProject(boltBearPlane);

            IPoint3dArray pointsInBearDir = new Point3dArray();
            pointsInBearDir.Add(p0);
            pointsInBearDir.Add(p2);

            // The rafter ends are sorted first so that p0 is the lower and p2 the upper one along
            // oCheckDir; the plate ends are then added and all four are sorted.
            Utils.SortPoints(ref pointsInBearDir, oCheckDir);

            p0.setFrom(pointsInBearDir[0]);
            p2.setFrom(pointsInBearDir[1]);
           
            pointsInBearDir.Add(boltBegPnt);
            pointsInBearDir.Add(boltEndPnt);

            Utils.SortPoints(ref pointsInBearDir, oCheckDir);

            // dDist11 is zero when the lower rafter end is the outermost of the four points, and
            // dDist22 is zero when the upper end is.
            double dDist11 = p0.DistanceTo(pointsInBearDir[0]);
            double dDist22 = p2.DistanceTo(pointsInBearDir[pointsInBearDir.Count - 1]);

            // Both distances within 0.001 of zero means the plate lies within the rafter's extent,
            // so no offset and no beam edge bearing apply.
            if (!(Math.Abs(dDist11) > 0.001) && !(Math.Abs(dDist22) > 0.001))
                return;

            // If the lower end is outermost, the overhang is past the upper end and is measured
            // from p2 to the plate end; otherwise it runs from p0 back to the plate start.
            // Example: a plate end 20 beyond p2 gives dOffsetX 20, which the bolt checks apply as
            // a top offset of -20.
            if (Math.Abs(dDist11) < 0.001)
                dOffsetX = p2.DistanceTo(boltEndPnt);
            else
                dOffsetX = p0.DistanceTo(boltBegPnt);

            // With a vertical saw cut, the rows are reversed when the parallel test against the
            // new rafter-side cut axis disagrees with bSameDirection; without a saw cut, they are
            // reversed when the overhang is at the upper end.
            if (nVerticalSawCut == 1)
            {
                rafter.getCutOuterCS(false, beam, out beamCS, out rafterCS, out beamEnd, out rafterEnd, true);
                bInvertRowsInBoltPattern = bSameDirection != oCheckDir.IsParallelWith(beamCS.ZAxis);
            }
            else
            {
                if (Math.Abs(dDist11) < 0.001) 
                    bInvertRowsInBoltPattern = true;
            }
            
            bBoltBearing4BeamNeeded = true;
        }
        /// <summary>
        /// Estimates the web and flange weld lengths on the end plate by comparing the plate's
        /// reach above and below the section centre with half the section size. The reaches dXtop
        /// and dXbot follow the same layout rules as the plate, and the thicknesses are scaled by
        /// 1/cos of the skew between the members. When both halves reach the section edge, the full
        /// outline is welded. When both fall short, only a web weld along the plate height is used.
        /// In the mixed case, each half is capped at r/2 minus the flange thickness.
        /// </summary>
        private void getWeldLength(IBeam beam, IBeam rafter, bool bUsedForPresize, out double dLw_flange, out double dLw_web)
        {
            dLw_flange = 0;
            dLw_web = 0;

            ICS3d beamCS, rafterCS;
            eBeamEnd beamEnd, rafterEnd;

            beam.getCutOuterCS(false, rafter, out beamCS, out rafterCS, out beamEnd, out rafterEnd, true);

            plane shorteningPlane = new plane();
            shorteningPlane.CreateFromPointAndNormal(beamCS.Origin, beamCS.ZAxis);

            int  nPlateLayout            =   (int)Utils.getJointParameter(m_joint, "PlateLayout", 2);
            double dfOffset               =   (double)Utils.getJointParameter(m_joint, "Offset", (double)0);
            double dfProj1                =   (double)Utils.getJointParameter(m_joint, "Projection1", (double)0);
            double dfProj2                =   (double)Utils.getJointParameter(m_joint, "Projection2", (double)0);
            double dfProj3                =   (double)Utils.getJointParameter(m_joint, "Projection3", (double)0);
            double dfProj4                =   (double)Utils.getJointParameter(m_joint, "Projection4", (double)0);
            double dfPlateLength          =   (double)Utils.getJointParameter(m_joint, "PlateLength", (double)10);
            int  nNumberOfBoltsInX        =   (int)Utils.getJointParameter(m_joint, "NumberOfBoltsInX", 2);
            int  nNumberOfBoltsInY        =   (int)Utils.getJointParameter(m_joint, "NumberOfBoltsInY", 2);
            double       dfIntermedDistCols     =   (double)Utils.getJointParameter(m_joint, "IntermediateDistanceX", (double)75);
        
            // Same gauge-line default for the Y spacing as in getBoltPattern, so both methods see
            // the same column spacing.
            int nOnGaugeLine = 1;

            nOnGaugeLine = (int)Utils.getJointParameter(m_joint, "OnGaugeLine", nOnGaugeLine);

            double DistColsDefaultValue = (double)35;
            if (nOnGaugeLine == 1)
                Utils.GetGaugeLinesDist((IBeam)(m_joint.InputObjects[0]), out DistColsDefaultValue, false);

            double       dfIntermedDistRows     =   (double)Utils.getJointParameter(m_joint, "IntermediateDistanceY", DistColsDefaultValue);
            
            IProfType beamProfile = beam.getProfType();
                        
            double h = 0;
            double b = 0;
            double t = 0;
            double r = 0;
            h = beamProfile.getGeometricalData(eProfCommonData.eProfH);
            b = beamProfile.getGeometricalData(eProfCommonData.eProfB);
            t = beamProfile.getGeometricalData(eProfCommonData.eProfTF);
            r = beamProfile.getGeometricalData(eProfCommonData.eProfH);
            
            string sBeamType = Utils.getBeamType(beam);
            // Skew factor: the angle between the two member axes minus 90°, so square members give
            // cos 1. Example: 100° gives 10° and cos ≈ 0.985, which turns t = 10 into about 10.15.
            double dAngleBetvReferenceBeam = rafter.PhysicalCSMid.XAxis.GetAngle(beam.PhysicalCSMid.XAxis);
            dAngleBetvReferenceBeam -= (Math.PI / 2);
            double dcos = Math.Abs(Math.Cos(dAngleBetvReferenceBeam));

            // Parallel axes give cos 0, so the factor falls back to 1 to avoid dividing by zero.
            if (dcos < 0.000001) dcos = 1;

            bool bRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], out bRotated, true);

            // = X, -  0 - trap; 1 - plate 2 - bolt pattern
            // = Y, - 0 - trap;  1 - plate; 2 - bolt pattern
            if (!bRotated)
            {
                // Not rotated: the plate runs along the section depth, and dXtop and dXbot are its
                // reach above and below the centre, compared with h/2.
                double XPlateLength = (nNumberOfBoltsInX - 1) * dfIntermedDistCols; 
                double dXbot = 0;
                double dXtop = 0;

                if (nPlateLayout == 0)
                {
                    dXtop = XPlateLength / 2 + dfProj2 - dfOffset;
                    dXbot = XPlateLength / 2 + dfProj1 + dfOffset;
                }
                else if (nPlateLayout == 1)
                {// plate fit
                    dXtop = dfPlateLength / 2;
                    dXbot = dfPlateLength / 2;
                }
                else
                {// rafter fit
                    dXtop = m_dBeamX / 2 + dfProj2;
                    dXbot = m_dBeamX / 2 + dfProj2;
                }

                t = t * (1 / dcos);
                r = r * (1 / dcos);

                if ((dXtop > h / 2 || Math.Abs(dXtop - h / 2) < 0.0001) && (dXbot > h / 2 || Math.Abs(dXbot - h / 2) < 0.0001))
                {
                    if (sBeamType != "I")
                    {
                        IAugPolygon3d polyg = beamProfile.getOuterAugPolygon(true, 0.0001, false, false);
                        polyg.orthoProject(shorteningPlane);
                        dLw_web = polyg.Perimeter;
                    }
                    else
                    {
                        dLw_web = 2 * (r - 2 * t);
                        dLw_flange = 2 * (2 * h - b + 2 * t);
                    }
                }
                else if (dXtop < h / 2 && dXbot < h / 2)
                {
                    dLw_web = 2 * (dXtop + dXbot);
                }
                else
                {
                    if (sBeamType == "I")
                        dLw_flange = 2 * h - b + 2 * t;

                    if (sBeamType != "I")
                        t = 0;

                    if (dXtop > r / 2)
                        dLw_web += (r / 2 - t);
                    else
                        dLw_web += dXtop;

                    if (dXbot > r / 2)
                        dLw_web += (r / 2 - t);
                    else
                        dLw_web += dXbot;
                    dLw_web = dLw_web*2;
                }
            }
            else
            {
                // Rotated with layout 0: the reach uses the Y spacing and Projection3/Projection4
                // and is compared with b/2, since the plate runs across the width.
                if (nPlateLayout == 0)
                {
                    double XPlateLength = (nNumberOfBoltsInY - 1) * dfIntermedDistRows; 
                    double dXbot = (XPlateLength / 2 + dfProj3);
                    double dXtop = (XPlateLength / 2 + dfProj4);

                    t = t * (1 / dcos);
                    b = b * (1 / dcos);

                    if ((dXtop > b / 2 || Math.Abs(dXtop - b / 2) < 0.0001) && (dXbot > b / 2 || Math.Abs(dXbot - b / 2) < 0.0001))
                    {
                        if (sBeamType != "I")
                        {
                            IAugPolygon3d polyg = beamProfile.getOuterAugPolygon(true, 0.0001, false, false);
                            polyg.orthoProject(shorteningPlane);
                            dLw_web = polyg.Perimeter;
                        }
                        else
                        {
                            dLw_web = 2 * (r - 2 * t);
                            dLw_flange = 2 * (2 * h - b + 2 * t);
                        }
                    }
                    else if (dXtop < b / 2 && dXbot < b / 2)
                    {
                        dLw_web = 2 * (dXtop + dXbot);
                    }
                    else
                    {
                        if (sBeamType == "I")
                            dLw_flange = 2 * h - b + 2 * t;

                        if (sBeamType != "I")
                            t = 0;

                        if (dXtop > r / 2)
                            dLw_web += (r / 2 - t);
                        else
                            dLw_web += dXtop;

                        if (dXbot > r / 2)
                            dLw_web += (r / 2 - t);
                        else
                            dLw_web += dXbot;
                        dLw_web = dLw_web*2;
                    }
                }
                else
                {
                    // Rotated with any other layout: the reach is half of m_dPlateWidth from the
                    // last getBoltPattern call, compared with h/2.
                    double XPlateLength = (m_dPlateWidth / 2); 
                    double dXbot = XPlateLength;
                    double dXtop = XPlateLength;

                    t = t * (1 / dcos);
                    b = b * (1 / dcos);

                    if ((dXtop > h / 2 || Math.Abs(dXtop - h / 2) < 0.0001) && (dXbot > h / 2 || Math.Abs(dXbot - h / 2) < 0.0001))
                    {
                        if (sBeamType != "I")
                        {
                            IAugPolygon3d polyg = beamProfile.getOuterAugPolygon(true, 0.0001, false, false);
                            polyg.orthoProject(shorteningPlane);
                            dLw_web = polyg.Perimeter;
                        }
                        else
                        {
                            dLw_web = 2 * (r - 2 * t);
                            dLw_flange = 2 * (2 * h - b + 2 * t);
                        }
                    }
                    else if (dXtop < h / 2 && dXbot < h / 2)
                    {
                        dLw_web = 2 * (dXtop + dXbot);
                    }
                    else
                    {
                        if (sBeamType == "I")
                            dLw_flange = 2 * h - b + 2 * t;

                        if (sBeamType != "I")
                            t = 0;

                        if (dXtop > r / 2)
                            dLw_web += (r / 2 - t);
                        else
                            dLw_web += dXtop;

                        if (dXbot > r / 2)
                            dLw_web += (r / 2 - t);
                        else
                            dLw_web += dXbot;
                        dLw_web = dLw_web * 2;
                    }
                }
            }
        }

        #region Checking, Presizing
        /// <summary>
        /// Checks the bolt group in shear, and in combined shear and tension when the projected
        /// axial force is positive. The plies are the plate [0] and the main member's bearing face
        /// [1]. VerifyConditions runs with zero top offsets; before Check runs, ply 1's top offset
        /// is set to minus the overhang. Once a step fails, the later steps still run to fill the
        /// report but no longer change the status.
        /// </summary>
        private eJointStatus checkBolts(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status;
            
            double[] dPieceThickness = new double[2];
            double[] dPieceUltStrength = new double[2];

            dPieceThickness[0] = m_dfPlateThickness;
            dPieceThickness[1] = getMainBeamFaceThickness();

            dPieceUltStrength[0] = m_PlateMaterial.Fu;
            dPieceUltStrength[1] = m_MainBeamMaterial.Fu;

            double dSecBeamXOffsetFromMain = 0;
            bool bBoltBearing4BeamNeeded;
            bool bInvertIntermedDistRows;

            // When the overhang is at the other end, the row distances are reversed in place; for
            // example, [65, 75, 75, 85] becomes [85, 75, 75, 65].
            getPlateXOffsetToBeam((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], false, out dSecBeamXOffsetFromMain, out bBoltBearing4BeamNeeded, out bInvertIntermedDistRows);
            if (bInvertIntermedDistRows)
                Array.Reverse(BoltPattern.IntermedDistRows, 0, BoltPattern.IntermedDistRows.Length);

            Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
            BoltStrengthCheck BoltCheck = new BoltStrengthCheck(NAJoints.GableWallEndPlate, new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, BoltPattern, dPieceUltStrength, dPieceThickness, true, 0.0);
            BoltCheck.BoltVerticalTopOffset[0] = 0;
            BoltCheck.BoltVerticalTopOffset[1] = 0;

            BoltCheck.ThreadCondition = m_BoltThreadCondition;
            BoltCheck.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltType", Utils.getDefaultSTR("C401_Norm"));
            BoltCheck.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfB);
            BoltCheck.VerfiyConditions = false;

            // Status after the geometric conditions; Check and the combined check below update it
            // only while it is still BeingProcessed.
            status = (BoltCheck.VerifyConditions() == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;

            BoltCheck.BoltVerticalTopOffset[1] = -dSecBeamXOffsetFromMain;
            BoltCheck.SkipBoltEdgeDistanceBearing4Beam = false;
            // When the plate lies within the rafter, the edge-distance bearing check on the beam
            // is skipped.
            if (!bBoltBearing4BeamNeeded)
                BoltCheck.SkipBoltEdgeDistanceBearing4Beam = true;

            // A projected axial force that is zero or negative is treated as pure shear.
            if (m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                BoltCheck.OnlyShearForceExists = true;

            if (status == eJointStatus.eJntStatusBeingProcessed)
                status = (BoltCheck.Check(m_dfV_proj, 0, 0, 0) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
            else
                BoltCheck.Check(m_dfV_proj, 0, 0, 0);

            if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
            {
                if (status == eJointStatus.eJntStatusBeingProcessed)
                    status = (BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
                else
                    BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
            }

            return status;
        }
        /// <summary>
        /// Tries larger bolt diameters until the bolt checks pass, working on a scratch report.
        /// Each attempt rebuilds the pattern from the joint so that the new BoltDiameter parameter
        /// takes effect, recomputes the overhang and reversal, and runs the same steps as
        /// checkBolts. The loop ends on a pass or when no further size is found. On a final
        /// failure, the original diameter and bolt count are restored and checked once more so the
        /// report shows them.
        /// </summary>
        private eJointStatus presizeBolts(JointDesignReport Report, ref RectangularBoltPattern BoltPattern)
        {
            // Starts as Failed so that the loop body runs at least once.
            eJointStatus status = eJointStatus.eJntStatusFailed;
            
            double[] dPieceThickness = new double[2];
            double[] dPieceUltStrength = new double[2];

            // Read before the loop so that the restore branch can write back the starting row
            // count.
            int nNumberOfBoltsInX = (int)Utils.getJointParameter(m_joint, "NumberOfBoltsInX", 2);
            double dOldBoltDiameter = m_dfBoltDiameter;
            string sBoltType = (string)Utils.getJointParameter(m_joint, "BoltType", Utils.getDefaultSTR("C401_Norm"));
            string sBoltAssembly = (string)Utils.getJointParameter(m_joint, "BoltAssembly", Utils.getDefaultSTR("C401_Garnitur"));
            string sBoltGrade = (string)Utils.getJointParameter(m_joint, "BoltGrade", Utils.getDefaultSTR("C401_Material"));
            
            dPieceThickness[0] = m_dfPlateThickness;
            dPieceThickness[1] = getMainBeamFaceThickness();

            dPieceUltStrength[0] = m_PlateMaterial.Fu;
            dPieceUltStrength[1] = m_MainBeamMaterial.Fu;

            bool bFound = true;
            // Scratch report that gathers one bolt chapter per attempt; only its last chapter and
            // its capacities are moved to Report at the end.
            JointDesignReport Report2 = new JointDesignReport(new UnitsManager(m_joint.Units));
            Report2.Name = Prompts.Instance["CurrentReport"];

            while (status != eJointStatus.eJntStatusBeingProcessed && bFound != false)
            {
                getBoltPattern(out BoltPattern, false);

                Report2.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
                Report2.ConnectionCapacity.resetValues();
               
                double dSecBeamXOffsetFromMain = 0;
                bool bBoltBearing4BeamNeeded;
                bool bInvertIntermedDistRows;
 
                getPlateXOffsetToBeam((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], true, out dSecBeamXOffsetFromMain, out bBoltBearing4BeamNeeded, out bInvertIntermedDistRows);
                if (bInvertIntermedDistRows)
                    Array.Reverse(BoltPattern.IntermedDistRows, 0, BoltPattern.IntermedDistRows.Length);

                BoltStrengthCheck BoltCheck = new BoltStrengthCheck(NAJoints.GableWallEndPlate, new UnitsManager(m_joint.Units), Report2, m_NAStandard, m_DesignSystem, BoltPattern, dPieceUltStrength, dPieceThickness, false, 0.0);
                BoltCheck.UsedForChecking = false;
                BoltCheck.BoltVerticalTopOffset[0] = 0;
                BoltCheck.BoltVerticalTopOffset[1] = 0;
                
                BoltCheck.ThreadCondition = m_BoltThreadCondition;
                BoltCheck.BoltStandard = sBoltType;
                BoltCheck.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfB);
                BoltCheck.VerfiyConditions = false;

                status = (BoltCheck.VerifyConditions() == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;

                BoltCheck.BoltVerticalTopOffset[1] = -dSecBeamXOffsetFromMain;
                // Unlike checkBolts, a plate lying within the rafter is handled here by reducing
                // the connected objects to 1.
                if (!bBoltBearing4BeamNeeded)
                    BoltCheck.NumberOfConnObjs = 1;

                if (m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                    BoltCheck.OnlyShearForceExists = true;

                if (status == eJointStatus.eJntStatusBeingProcessed)
                    status = (BoltCheck.Check(m_dfV_proj, 0, 0, 0) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
                else
                    BoltCheck.Check(m_dfV_proj, 0, 0, 0);

                if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
                {
                    if (status == eJointStatus.eJntStatusBeingProcessed)
                        status = (BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
                    else
                        BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                }
                    
                if (status != eJointStatus.eJntStatusBeingProcessed)
                {

                    // The candidate goes into the joint parameter because getBoltPattern reads
                    // BoltDiameter from there on the next attempt.
                    BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(sBoltType, sBoltAssembly, sBoltGrade, m_dfBoltDiameter, out bFound);
                    m_joint.SetJointParam(BoltPattern.BoltDiameter, "BoltDiameter");
                    m_dfBoltDiameter = BoltPattern.BoltDiameter;
                }
            }// (status != .eJntStatusBeingProcessed && bFound != false 

            // No diameter passed: the starting diameter and row count are put back, then the
            // pattern is rebuilt and rechecked so that Report2's last chapter describes the
            // original design.
            if (status != eJointStatus.eJntStatusBeingProcessed)
            {
                m_joint.SetJointParam(dOldBoltDiameter, "BoltDiameter");
                m_dfBoltDiameter = dOldBoltDiameter;
                m_joint.SetJointParam(nNumberOfBoltsInX, "NumberOfBoltsInX");

                BoltPattern.BoltDiameter = m_dfBoltDiameter;

                getBoltPattern(out BoltPattern, false);

                Report2.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
                Report2.ConnectionCapacity.resetValues();

                double dSecBeamXOffsetFromMain = 0;
                bool bBoltBearing4BeamNeeded;
                bool bInvertIntermedDistRows;

                getPlateXOffsetToBeam((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], true, out dSecBeamXOffsetFromMain, out bBoltBearing4BeamNeeded, out bInvertIntermedDistRows);
                if (bInvertIntermedDistRows)
                    Array.Reverse(BoltPattern.IntermedDistRows, 0, BoltPattern.IntermedDistRows.Length);
                
                BoltStrengthCheck BoltCheck = new BoltStrengthCheck(NAJoints.GableWallEndPlate, new UnitsManager(m_joint.Units), Report2, m_NAStandard, m_DesignSystem, BoltPattern, dPieceUltStrength, dPieceThickness, false, 0.0);
                BoltCheck.UsedForChecking = false;
                BoltCheck.BoltVerticalTopOffset[0] = 0;
                BoltCheck.BoltVerticalTopOffset[1] = 0;                
                BoltCheck.ThreadCondition = m_BoltThreadCondition;
                BoltCheck.BoltStandard = sBoltType;
                BoltCheck.SecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfB);
                BoltCheck.VerfiyConditions = false;

                status = (BoltCheck.VerifyConditions() == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;

                BoltCheck.BoltVerticalTopOffset[1] = -dSecBeamXOffsetFromMain;
                if (!bBoltBearing4BeamNeeded)
                    BoltCheck.NumberOfConnObjs = 1;

                if (m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                    BoltCheck.OnlyShearForceExists = true;

                if (status == eJointStatus.eJntStatusBeingProcessed)
                    status = (BoltCheck.Check(m_dfV_proj, 0, 0, 0) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
                else
                    BoltCheck.Check(m_dfV_proj, 0, 0, 0);

                if (m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj, 0))
                {
                    if (status == eJointStatus.eJntStatusBeingProcessed)
                        status = (BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
                    else
                        BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                }
            }
            else
            {
                // Success: the passing diameter is kept in the field and in the joint.
                m_dfBoltDiameter = BoltPattern.BoltDiameter;
                m_joint.SetJointParam(m_dfBoltDiameter, "BoltDiameter");
            }

            // Copies the capacities from the scratch report, then appends a chapter and replaces
            // it with Report2's last one, so Report gets a single bolt chapter.
            Report.ConnectionCapacity.setNecessaryValuesFrom(Report2.ConnectionCapacity);

            Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
            Report.Chapter[Report.Chapter.Length - 1] = Report2.Chapter[Report2.Chapter.Length - 1];
            return status;

        }

        /// <summary>
        /// Checks the end plate under the projected shear, using the current thickness, the outline
        /// computed by getBoltPattern and the main member's face thickness; dfProfileDepth is the
        /// secondary section's H or B depending on the rotation.
        /// </summary>
        private eJointStatus checkPlate(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status = eJointStatus.eJntStatusNoProcessing;
            
            double dfMainBeamFaceThickness = getMainBeamFaceThickness();
            IProfType beamProfile = ((IBeam)m_joint.InputObjects[1]).getProfType();

            double dfProfileDepth;
            bool bRotated;
            // The argument order here is the reverse of the geometry helpers, and dfProfileDepth is the
            // secondary beam's depth or width accordingly.
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bRotated, true);
            if (bRotated)
                dfProfileDepth = beamProfile.getGeometricalData(eProfCommonData.eProfH);
            else
                dfProfileDepth = beamProfile.getGeometricalData(eProfCommonData.eProfB);

            Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
            EndPlateStrengthCheck PlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), Report, m_NAStandard, BoltPattern,
                                                                            m_DesignSystem, m_dfPlateThickness, dfMainBeamFaceThickness,
                                                                            m_dPlateLength, m_dPlateWidth, m_PlateMaterial, dfProfileDepth);

            status = (PlateCheck.Check(m_dfV_proj) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;

            return status;
        }
        /// <summary>
        /// Raises the plate thickness by 1 in metric mode, or by 1.5875 otherwise, for up to 10
        /// attempts until the plate check passes. Example: 8 that fails three times passes at 11;
        /// this is written to PlateThickness and, because it differs from 8, sets
        /// m_bRedoAllChecking. If all 10 attempts fail, the starting thickness is restored and
        /// rechecked for the report.
        /// </summary>
        private eJointStatus presizePlate(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status = eJointStatus.eJntStatusNoProcessing;

            double dOldPlateThickness = m_dfPlateThickness;
          
            double dfMainBeamFaceThickness = getMainBeamFaceThickness();
            
            IProfType beamProfile = ((IBeam)m_joint.InputObjects[1]).getProfType();
            double dfProfileDepth;
            bool bRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bRotated, true);
            if (bRotated)
                dfProfileDepth = beamProfile.getGeometricalData(eProfCommonData.eProfH);
            else
                dfProfileDepth = beamProfile.getGeometricalData(eProfCommonData.eProfB);

            JointDesignReport Report2 = new JointDesignReport(new UnitsManager(m_joint.Units));
            Report2.Name = Prompts.Instance["CurrentReport"];

            // The loop stops early on a pass; each failed attempt raises the thickness for the
            // next one, so after 10 failures the field is 10 steps up before the restore below.
            for (int iIndex = 0; status != eJointStatus.eJntStatusBeingProcessed && iIndex < 10; iIndex++)
            {
                Report2.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
                Report2.ConnectionCapacity.resetValues();

                EndPlateStrengthCheck PlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units), Report2, m_NAStandard, BoltPattern,
                                                                                                            m_DesignSystem, m_dfPlateThickness, dfMainBeamFaceThickness,
                                                                                                            m_dPlateLength, m_dPlateWidth, m_PlateMaterial, dfProfileDepth);

                status = (PlateCheck.Check(m_dfV_proj) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;

                if (status != eJointStatus.eJntStatusBeingProcessed)
                {
                    if (m_DesignSystem == DesignSystem.Metric)
                        m_dfPlateThickness += 1;
                    else
                        m_dfPlateThickness += 1.5875;
                }
            }

            if (status != eJointStatus.eJntStatusBeingProcessed)
            {
                m_joint.SetJointParam(dOldPlateThickness, "PlateThickness");
                m_dfPlateThickness = dOldPlateThickness;
                
                Report2.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
                Report2.ConnectionCapacity.resetValues();
                EndPlateStrengthCheck PlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),Report2, m_NAStandard, BoltPattern, m_DesignSystem,
                                                    m_dfPlateThickness, dfMainBeamFaceThickness, 
                                                    m_dPlateLength, m_dPlateWidth, 
                                                    m_PlateMaterial,dfProfileDepth);
                status = (PlateCheck.Check(m_dfV_proj) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
            }
            else
            {
                m_joint.SetJointParam(m_dfPlateThickness, "PlateThickness");
                // Only a real change makes PresizeJoint repeat; a pass that keeps the same
                // thickness, or a failure, leaves the flag false.
                if(!Utils.Equals(m_dfPlateThickness,dOldPlateThickness))
                    m_bRedoAllChecking = true;
            }

            Report.ConnectionCapacity.setNecessaryValuesFrom(Report2.ConnectionCapacity);

            Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
            Report.Chapter[Report.Chapter.Length - 1] = Report2.Chapter[Report2.Chapter.Length - 1];

            return status;
        }

        /// <summary>
        /// Checks the plate-to-beam welds, with the web weld as the main line and the flange weld
        /// as the additional one, using the lengths getWeldLength stores in the fields. The ply
        /// thicknesses are the plate and the secondary flange. The load is the resultant of the
        /// unprojected m_dfP and m_dfV; for example, P 30 and V 40 give 50.
        /// </summary>
        private eJointStatus checkWeld(JointDesignReport Report)
        {
            eJointStatus status = eJointStatus.eJntStatusNoProcessing;
            
            double dWeldThicknessWeb  = (double)Utils.getJointParameter(m_joint, "WeldThicknessEndPlateWeb", m_dfDefaultWeldThickness);
            // The top-flange thickness stands for the flange weld; presizeWeld writes the same
            // value to the top and bottom parameters.
            double dWeldThicknessFlange   = (double)Utils.getJointParameter(m_joint, "WeldThicknessEndPlateFlangeTop", m_dfDefaultWeldThickness);

            int nWeldNumberOfPasses = 1;
            double[] dfElementThickness = new double[2];
            double[] dfUltStrength = new double[2];

            getWeldLength((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], false, out m_dfWeldLengthOnFlange, out m_dfWeldLengthOnWeb);

            dfElementThickness[0] = m_dfPlateThickness;
            dfElementThickness[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfTF);
            dfUltStrength[0] = m_PlateMaterial.Fu;
            dfUltStrength[1] = m_SecBeamMaterial.Fu;

            double dfForce = 0;

            Report.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
            WeldStrengthCheck WeldCheck = new WeldStrengthCheck(NAJoints.GableWallEndPlate, new UnitsManager(m_joint.Units), Report, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dWeldThicknessWeb, m_dfFEXX, nWeldNumberOfPasses, dfElementThickness, dfUltStrength, true);
            WeldCheck.WeldLengthAdditional = m_dfWeldLengthOnFlange;
            WeldCheck.WeldThicknessAdditional = dWeldThicknessFlange;
            WeldCheck.doCheckMaxWeldSize = false;
            WeldCheck.StrengthCheck1Obj = true;
            dfForce = Math.Pow(m_dfP* m_dfP + m_dfV * m_dfV, 0.5);
            status = (WeldCheck.Check(dfForce) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;

            return status;
        }
        /// <summary>
        /// Sizes the web and flange welds: it starts from the larger of the current value and an
        /// estimated minimum, then raises the sizes in alternating steps for up to 10 attempts,
        /// storing them on a pass or restoring the old parameters otherwise.
        /// </summary>
        private eJointStatus presizeWeld(JointDesignReport Report)
        {
            eJointStatus status = eJointStatus.eJntStatusNoProcessing;
            double dfForce = System.Math.Pow(m_dfP * m_dfP + m_dfV * m_dfV, 0.5);
            
            double dOldWeldThicknessWeb = (double)Utils.getJointParameter(m_joint, "WeldThicknessEndPlateWeb", m_dfDefaultWeldThickness);
            double dOldWeldThicknessFlange = (double)Utils.getJointParameter(m_joint, "WeldThicknessEndPlateFlangeTop", m_dfDefaultWeldThickness);
            double dWeldThicknessWeb = dOldWeldThicknessWeb;
            double dWeldThicknessFlange = dOldWeldThicknessFlange;
            
            getWeldLength((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], true, out m_dfWeldLengthOnFlange, out m_dfWeldLengthOnWeb);

            int nWeldNumberOfPasses = 1;
            double[] dfElementThickness = new double[2];
            double[] dfUltStrength = new double[2];

            dfElementThickness[0] = m_dfPlateThickness;
            dfElementThickness[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfTF);
            dfUltStrength[0] = m_PlateMaterial.Fu;
            dfUltStrength[1] = m_SecBeamMaterial.Fu;
                        
            // The minimum is the resultant force divided by the web weld capacity per unit size;
            // LRFD multiplies that capacity by 0.75 and ASD divides it by 2.0. Example for LRFD:
            // force 100000, FEXX 413.685 and web length 400 give 0.75 × 0.6 × 413.685 × 0.7071 ×
            // 400 ≈ 52650 per unit, so about 1.9.
            double dMinimalWeldThickness = 0;
            double dScaleCoeff;
            if (m_NAStandard == NAStandard.LRFD)
            {
                dScaleCoeff = 0.75;
                dMinimalWeldThickness = dfForce / (dScaleCoeff * nWeldNumberOfPasses * 0.6 * m_dfFEXX * Math.Cos(Math.PI / 4) * m_dfWeldLengthOnWeb);
            }
            else
            {
                dScaleCoeff = 2.0;
                dMinimalWeldThickness = dfForce / (nWeldNumberOfPasses * 0.6 * m_dfFEXX * Math.Cos(Math.PI / 4) * m_dfWeldLengthOnWeb / dScaleCoeff);
            }

            // Both sizes are only raised here, and the flange uses the same web-based minimum.
            if (dWeldThicknessWeb < dMinimalWeldThickness)
                dWeldThicknessWeb = dMinimalWeldThickness;
            if (dWeldThicknessFlange < dMinimalWeldThickness)
                dWeldThicknessFlange = dMinimalWeldThickness;

            int iIndex = 0;
            JointDesignReport Report2 = new JointDesignReport(new UnitsManager(m_joint.Units));
            Report2.Name = Prompts.Instance["CurrentReport"];

            for (; status != eJointStatus.eJntStatusBeingProcessed && iIndex < 10; iIndex++)
            {
                Report2.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
                Report2.ConnectionCapacity.resetValues();
                WeldStrengthCheck WeldCheck = new WeldStrengthCheck(NAJoints.GableWallEndPlate, new UnitsManager(m_joint.Units), Report2, m_NAStandard, m_DesignSystem, 
                                                                                    m_dfWeldLengthOnWeb, dWeldThicknessWeb, m_dfFEXX, nWeldNumberOfPasses, 
                                                                                    dfElementThickness, dfUltStrength, true);

                WeldCheck.WeldLengthAdditional = m_dfWeldLengthOnFlange;
                WeldCheck.WeldThicknessAdditional = dWeldThicknessFlange;
                WeldCheck.doCheckMaxWeldSize = false;
                WeldCheck.StrengthCheck1Obj = true;
                status = (WeldCheck.Check(dfForce) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
                
                if (status != eJointStatus.eJntStatusBeingProcessed)
                {
                    // On odd-numbered attempts the flange weld grows if there is one; otherwise
                    // the web weld grows. Example: failures at attempts 0, 1 and 2 raise the web,
                    // then the flange, then the web. With no flange weld, every step goes to the
                    // web.
                    if ((iIndex % 2 == 1) && (m_dfWeldLengthOnFlange > 0 && !Utils.Equals(m_dfWeldLengthOnFlange, 0)))
                    {
                        if (m_DesignSystem == DesignSystem.Metric)
                            dWeldThicknessFlange += 1;
                        else
                            dWeldThicknessFlange += 1.5875;
                    }
                    else
                    {
                        if (m_DesignSystem == DesignSystem.Metric)
                            dWeldThicknessWeb += 1;
                        else
                            dWeldThicknessWeb += 1.5875;
                    }
                }
            }

            // No pass: the joint's weld parameters are restored, with the bottom flange getting
            // the old top value, and the welds are checked once more for the report.
            if (status != eJointStatus.eJntStatusBeingProcessed)
            {
                m_joint.SetJointParam(dOldWeldThicknessWeb, "WeldThicknessEndPlateWeb");
                m_joint.SetJointParam(dOldWeldThicknessFlange, "WeldThicknessEndPlateFlangeTop");
                m_joint.SetJointParam(dOldWeldThicknessFlange, "WeldThicknessEndPlateFlangeBottom");
                
                Report2.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
                Report2.ConnectionCapacity.resetValues();
                WeldStrengthCheck WeldCheck = new WeldStrengthCheck(NAJoints.GableWallEndPlate, new UnitsManager(m_joint.Units), Report2, m_NAStandard, m_DesignSystem, m_dfWeldLengthOnWeb, dOldWeldThicknessWeb, m_dfFEXX, nWeldNumberOfPasses, dfElementThickness, dfUltStrength, true);
                WeldCheck.WeldLengthAdditional = m_dfWeldLengthOnFlange;
                WeldCheck.WeldThicknessAdditional = dWeldThicknessFlange;
                WeldCheck.doCheckMaxWeldSize = false;
                WeldCheck.StrengthCheck1Obj = true;
                status = (WeldCheck.Check(dfForce) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;
            }
            else
            {
                // Pass: the sizes are stored, and the bottom flange parameter gets the top value.
                m_joint.SetJointParam(dWeldThicknessWeb, "WeldThicknessEndPlateWeb");
                m_joint.SetJointParam(dWeldThicknessFlange, "WeldThicknessEndPlateFlangeTop");
                m_joint.SetJointParam(dWeldThicknessFlange, "WeldThicknessEndPlateFlangeBottom");
            }

            Report.ConnectionCapacity.setNecessaryValuesFrom(Report2.ConnectionCapacity);
            
            Report.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
            Report.Chapter[Report.Chapter.Length - 1] = Report2.Chapter[Report2.Chapter.Length - 1];
            return status;
        }

        /// <summary>
        /// Checks the plate and bolts under the projected axial force, including prying when
        /// bPryingCheck is set; both callers in this class pass true and call it only when
        /// m_dfP_proj is positive.
        /// </summary>
        private eJointStatus checkAxialLoad(JointDesignReport Report, RectangularBoltPattern BoltPattern, bool bPryingCheck)
        {
            eJointStatus status = eJointStatus.eJntStatusNoProcessing;

            string sBoltType = (string)Utils.getJointParameter(m_joint, "BoltType", Utils.getDefaultSTR("C401_Norm"));
            double dSecondaryBeamFlangeThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfTF);
            
            AxialLoadCheck AxialLoadCheck = new AxialLoadCheck(new UnitsManager(m_joint.Units), Report, m_NAStandard, BoltPattern, null, m_DesignSystem, 
                                                                                    m_dfPlateThickness, m_PlateMaterial, sBoltType, dSecondaryBeamFlangeThickness);
            AxialLoadCheck.PryingCheck = bPryingCheck;
            AxialLoadCheck.ObjectStrengthOnAxialLoad = false;
            AxialLoadCheck.ObjectIsPlate = true;
            status = (AxialLoadCheck.Check(m_dfP_proj) == CheckState.kOK) ? eJointStatus.eJntStatusBeingProcessed : eJointStatus.eJntStatusFailed;

            return status;
        }

        /// <summary>
        /// Adds the check of the secondary beam's width and flange thickness to the report; its
        /// result does not affect the status the callers return.
        /// </summary>
        private void checkSecondaryBeamProfile(JointDesignReport Report)
        {
            double dfProfileWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfB);
            double dfFlangeThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.eProfTF);
            ProfileStrengthCheck ProfileCheck = new ProfileStrengthCheck(new UnitsManager(m_joint.Units), Report, dfProfileWidth, dfFlangeThickness);
            ProfileCheck.Check();
        }

        /// <summary>
        /// Thickness of the face of input object 0 that the plate bears against: its flange when
        /// rotated, otherwise its web. It serves as ply 1 in the bolt checks and as the face
        /// thickness in the plate checks.
        /// </summary>
        private double getMainBeamFaceThickness()
        {
            bool bRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bRotated, true);
            if (bRotated)
                return ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfTF);
            else
                return ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.eProfTW);
        }
        #endregion
        #region Set Part
        /// <summary>
        /// Loads the per-run settings and forces before each check or presize. Configuration
        /// defaults are read first and then overridden by values stored on the joint for this
        /// module. After that the standard, unit system, electrode strength, design forces,
        /// projected forces, materials and starting sizes are set. bUsedForChecking decides where
        /// the plate material comes from.
        /// </summary>
        private void setDefaultValues(bool bUsedForChecking)
        {
            string strDefaultWelding;
            int nDefaultNAStandard, nDefaultUFLType, nDefaultBoltThreadCondition, nDefaultMomentType;
            
            Utils.getConfigurationData(out strDefaultWelding, out nDefaultNAStandard, out m_nDefaultUniformLoad, out nDefaultUFLType, out nDefaultMomentType, out m_nBoltCheckMethod);

            nDefaultNAStandard = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultNAStandard", nDefaultNAStandard);
            m_nDefaultUniformLoad = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultUniformLoad", m_nDefaultUniformLoad);
            nDefaultUFLType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "UFLType", nDefaultUFLType);
            strDefaultWelding = (string)Utils.getJointNSAModuleSpecificData(m_joint, this, "WeldElectrode", strDefaultWelding);

            nDefaultBoltThreadCondition = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltThreadCondition", 0);
            nDefaultMomentType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "MomentType", nDefaultMomentType);
            m_nBoltCheckMethod = 0;

            // Thread condition 0 selects N and any other value selects X; likewise, standard 0
            // selects LRFD and anything else selects ASD.
            if (nDefaultBoltThreadCondition == 0)
                m_BoltThreadCondition = eBoltThreadCondition.N;
            else
                m_BoltThreadCondition = eBoltThreadCondition.X;

            if (nDefaultNAStandard == 0)
                m_NAStandard = NAStandard.LRFD;
            else
                m_NAStandard = NAStandard.ASD;

            // Metric is set before the call, which receives the value by ref and may change it.
            m_DesignSystem = DesignSystem.Metric;
            Utils.getDesignSystem(m_joint, ref m_DesignSystem);

            m_dfFEXX = Utils.getFEXXValue(strDefaultWelding);
            
            double dfMoment = 0;
            double dfAxialForce = 0;
            double dfShearReaction = 0;
            
            // Forces from the joint's loading cases; they are used only when AutomaticValues is
            // not 1.
            Utils.computeTheEfforts(m_joint.GetJointNSAModuleLoadingCases(this), m_joint.UseDetailedTorsors, ref dfMoment, ref dfAxialForce, ref dfShearReaction, 1);
            int iDefaultLoadingOption = 1;

            iDefaultLoadingOption = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "AutomaticValues", iDefaultLoadingOption);

            Utils.getBeamUniformLoadEffort((IStraightBeam)m_joint.InputObjects[0], (IStraightBeam)m_joint.InputObjects[1], m_NAStandard, out m_dfTRPlastic, out m_dfTRElastic, out m_dfVR, out m_dfMPlastic, out m_dfMElastic);
           
            // Automatic values: the shear comes from m_dfVR when DefaultUniformLoad is 0,
            // otherwise from the plastic (UFLType 0) or elastic uniform-load resistance. The
            // moment is chosen by MomentType in the same way, and the axial force is 0.
            if (iDefaultLoadingOption == 1)
            {
                if (m_nDefaultUniformLoad == 0)
                    m_dfV = m_dfVR;
                else 
                    if (nDefaultUFLType == 0) m_dfV = m_dfTRPlastic;
                    else m_dfV = m_dfTRElastic;

                if (nDefaultMomentType == 0) m_dfM = m_dfMPlastic;
                else m_dfM = m_dfMElastic;

                m_dfP = 0;
            }
            else
            {
                m_dfV = dfShearReaction;
                m_dfP = dfAxialForce;
                m_dfM = dfMoment;
            }

            // Derives the projected pair from V and P for the two beams; the bolt, plate and axial
            // checks use that pair instead of V and P.
            Utils.getCombinedForcesForGableWallEP((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], m_dfV, m_dfP, out m_dfV_proj, out m_dfP_proj);

            m_MainBeamMaterial = new Material(((IEqualPartObject)m_joint.InputObjects[0]).Material.ToString());
            m_SecBeamMaterial = new Material(((IEqualPartObject)m_joint.InputObjects[1]).Material.ToString());

            // Checking uses the material of the first created object whose role is Endplate, or
            // ASTMA36 if there is none; presizing uses the configured default plate material.
            if (bUsedForChecking)
            {
                String sEndplateMaterial = "ASTMA36";
                for (int i = 0; i < int.Parse(m_joint.CreatedObjects.Count.ToString()); i++)
                {
                    if (m_joint.CreatedObjects[i].RoleObject.Name.ToString() == "Endplate")
                    {
                        sEndplateMaterial = ((IEqualPartObject)m_joint.CreatedObjects[i]).Material.ToString();
                        break;
                    }
                }

                m_PlateMaterial = new Material(sEndplateMaterial);
            }
            else
            {
                m_PlateMaterial = new Material(Utils.getDefaultSTR("C300_Material"));
            }

            m_dfDefaultWeldThickness = Utils.getDefaultDBL("C800_Thickness");

            m_dfHoleTolerance = Utils.getDefaultDBL("C401_HoleTolerance");
            
            // Read from the current joint parameters, so sizes written by an earlier presize
            // become the starting point.
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltDiameter", Utils.getDefaultDBL("C401_Diameter"));

            m_dfPlateThickness = (double)Utils.getJointParameter(m_joint, "PlateThickness", (double)8);            
        }
        /// <summary>
        /// Seeds presizing from a table keyed by the secondary beam's mapped nominal depth. If a
        /// row is found, its diameter is written to the joint and NumberOfBoltsInX is raised to the
        /// table count but not lowered: a table count of 4 raises a current 3 to 4, while a current
        /// 5 stays 5. Situation parameters are applied afterwards, the diameter field is re-read
        /// from the joint, and the pattern is built.
        /// </summary>
        private void SetPresizeValues(out RectangularBoltPattern BoltPattern)
        {
            double dBoltDiameter = 0;

            int iNumOfBolts = 0;
            double dNominalDepth = Utils.getMappedNominalDepth((IBeam)m_joint.InputObjects[1], m_DesignSystem);
            double dVertSetOutDist;
            if (DbUtils.getGeneralPresizeValues(dNominalDepth, out dBoltDiameter, out iNumOfBolts, out dVertSetOutDist))
            {
                m_joint.SetJointParam(dBoltDiameter, "BoltDiameter");
                m_dfBoltDiameter = dBoltDiameter;

                int currentNumOfBolts = (int)Utils.getJointParameter(m_joint, "NumberOfBoltsInX", 2);
                if (iNumOfBolts > currentNumOfBolts)
                    m_joint.SetJointParam(iNumOfBolts, "NumberOfBoltsInX");
            }

            setSituationPresizeValues();
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltDiameter", m_dfBoltDiameter);
            getBoltPattern(out BoltPattern, false);
        }
        /// <summary>
        /// Runs after the table values in SetPresizeValues, so whatever it leaves in the bolt
        /// parameters, BoltDiameter included, is what the re-read picks up.
        /// </summary>
        private void setSituationPresizeValues()
        {
            //bolt type
            Utils.useSituationParameter(m_joint, "BoltType");
            //bolt grade
            Utils.useSituationParameter(m_joint, "BoltGrade");
            //bolt assembly
            Utils.useSituationParameter(m_joint, "BoltAssembly");
            //bolt diameter
            Utils.useSituationParameter(m_joint, "BoltDiameter");
        }

        /// <summary>
        /// Starts the report: creates the formatter, adds the standard chapter (Chapter[0], later
        /// used for capacities), and adds sections naming input 0 as the rafter and input 1 as the
        /// beam, each with its profile name and ID.
        /// </summary>
        private void setInputBeamData(JointDesignReport Report)
        {
            m_UnitFormattableString = new UnitFormattableString(new UnitsManager(m_joint.Units));

            if (m_NAStandard == NAStandard.LRFD)
                Report.AddChapter(Prompts.Instance["Standard_LRFD"]);
            else
                Report.AddChapter(Prompts.Instance["Standard_ASD"]);

            String sName = "";
            String sID = "";
            
            sID = Utils.GetAstID(m_joint,(IBeam)m_joint.InputObjects[0] );
            sName = ((IBeam)m_joint.InputObjects[0]).getProfType().getRunname();

            Report.AddSection(GenericString.Format(Prompts.Instance["Rafter"], sName, sID));

            sID = Utils.GetAstID(m_joint, (IBeam)m_joint.InputObjects[1]);
            sName = ((IBeam)m_joint.InputObjects[1]).getProfType().getRunname();

            Report.AddSection(GenericString.Format(Prompts.Instance["Beam"], sName, sID));
        }
        #endregion

        /// <summary>
        /// Adds a capacity section to the first chapter, plus one paragraph for the maximum axial
        /// capacity and one for the maximum shear capacity when each is clearly positive, naming
        /// the chapter that governs it; both paragraphs go into the section just added.
        /// </summary>
        private void setConnectionCappacity(JointDesignReport Report)
        {
            Report.Chapter[0].AddSection(Prompts.Instance["ConnectionCapacity_Title"]);

            if (Report.ConnectionCapacity.MaxP > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxP, 0))
            {
                string sParagraph = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxP"], Report.ConnectionCapacity.MaxP, Report.ConnectionCapacity.ChapterNameForMaxP);
                ((Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1])).AddParagraph(sParagraph);
            }
            
            if (Report.ConnectionCapacity.MaxV > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxV, 0))
            {
                string sParagraph = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxV"], Report.ConnectionCapacity.MaxV, Report.ConnectionCapacity.ChapterNameForMaxV);
                ((Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1])).AddParagraph(sParagraph);
            }
        }
    }
} // NAJointDesign
