/*
 * Checks or presizes a skewed clip-angle joint between a main member (input object 0) and a
 * secondary member (input object 1), and writes a short text report and a detailed HTML report.
 * CheckJoint reads loads, materials and settings through setDefaultValues, measures the copes on
 * the secondary member's modelled body, and builds a bolt pattern for each angle leg from joint
 * parameters. It then runs the profile, bolt, angle, beam, coped-web, weld and axial-load checks
 * that the WeldedAt parameter calls for, and folds every error into one status. PresizeJoint first
 * steps through gauge presets until verifySituation4Presize accepts one. doJointPresize then sizes
 * bolts and welds, writes them back to the joint, and runs the same remaining checks. Most helpers
 * read and write the shared m_ fields, so setDefaultValues must run before any geometry or check
 * that uses materials, loads, bolt data or the cut back.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using AstSTEELAUTOMATIONLib;

using ASTCONTROLSLib;
using DSCPROFILESACCESSCOMLib;
using AstDocReport;
using DSCGEOMCOMLib;

using IVector3d = AstSTEELAUTOMATIONLib.IVector3d;
using IPoint3d = AstSTEELAUTOMATIONLib.IPoint3d;
using ICS3d = AstSTEELAUTOMATIONLib.ICS3d;
using IPlane = AstSTEELAUTOMATIONLib.IPlane;
using ILine3d = AstSTEELAUTOMATIONLib.ILine3d;
using IProfType = AstSTEELAUTOMATIONLib.IProfType;
using eProfCommonData = AstSTEELAUTOMATIONLib.eProfCommonData;
using Point3d = AstSTEELAUTOMATIONLib.Point3d;
using Vector3d = AstSTEELAUTOMATIONLib.Vector3d;

namespace NAJointDesign
{
    /// <summary>
    /// Exposed to COM under a fixed class identifier. The class serves as both the stress module
    /// and the auto-connection module through the two interfaces it implements.
    /// </summary>
    [ComVisible(true), Guid("C620A08B-3B3C-451e-B4E9-2D04B256A9DE")]
    public class ClipAngleSkewedDesign : INodeStressAppModule, INodeStressAppAutoConnection
    {
        #region Class Definition

        #region Integration in ASD's Architecture

        // ASD's Interface properties/methods /////////////////////////////////////////

		// Interface properties that require implementation:

        // Joint:			Must supports the get methods, in order to be able to receive/pass the joint data.
        // ModuleName:		Must supports the get methods, in order to be passed on to the design engine.


        #region Joint

        private StressModuleJoint m_joint;

        /// <summary>
        /// The host sets this joint. Every check reads its input objects, parameters and units, and
        /// most methods cast InputObjects[0] and InputObjects[1] to IBeam, so it must be set before
        /// any design entry point runs.
        /// </summary>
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

        #endregion

        #region ModuleName

        /// <summary>
        /// Returns a fixed name. No method in this class reads it.
        /// </summary>
        public string ModuleName
        {
            get
            {
                return "NA Design";
            }
        }

        #endregion

        #region Standard

        /// <summary>
        /// The getter returns fixed text and the setter discards its value. The standard actually
        /// used comes from setDefaultValues, which reads configuration and module data into
        /// m_NAStandard.
        /// </summary>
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

        #endregion

        #endregion

        #region Class member variables

        // UserPages ///////////////////////////////////////////////////////////////

        private NAStandardDlg m_pSettingsPage = null;
        /// <summary>
        /// Created by GetUserPages. FreeUserPages disposes it together with the settings page.
        /// </summary>
        private TorsorsDlg m_pTorsorsPage = null;
        /// <summary>
        /// Created by GetUserTorsorsPage. Only FreeUserTorsorsPage disposes it, independently of
        /// the other two dialogs.
        /// </summary>
        private SimpleTorsorsDlg m_SimpleTorsorsPage = null;

        // New settings
        private int m_nRecalculateSimpleMaxTorsor;

        // Class constructor, destructor /////////////////////////////////////////////

        public ClipAngleSkewedDesign()
        {
            // No method here branches on this flag; it is only stored and returned through
            // RecalculateSimpleMaxTorsor.
            m_nRecalculateSimpleMaxTorsor = 0;

            // These leg, thickness, length and cut back figures are starting values only.
            // getAngleData, computeAngleLength and setDefaultValues overwrite them from joint
            // parameters before any check uses them. Cope sizes and loads start at zero, so an
            // object that has not read a joint yet has neither copes nor load.
            m_dfLegLengthOnMain = 75.0;
            m_dfLegLengthOnSec = 75.0;
            m_dfAngleThickness = 10.0;
            m_dfAngleLength = 50.0;
            m_dfTopCopeLength = 0.0;
            m_dfTopCopeDepth = 0.0;
            m_dfBottomCopeLength = 0.0;
            m_dfBottomCopeDepth = 0.0;
            m_dfP = 0.0;
            m_dfV = 0.0;
            m_dfP_proj = 0.0;
            m_dfV_proj = 0.0;
            m_dfCutBack = 10.0;
            m_nBoltCheckMethod = 0;
        }

        /// <summary>
        /// The finalizer is empty. The dialogs are released only through FreeUserPages and
        /// FreeUserTorsorsPage.
        /// </summary>
        ~ClipAngleSkewedDesign()
        {
        }

        #endregion

        #region Class properties

        // Returns the recalculate setting, defining if the automatic torsors are calculated before the use connection design evaluation

        public int RecalculateSimpleMaxTorsor
        {
            // Plain storage. The getter and setter add no validation, so any integer is accepted.
            get
            {
                return m_nRecalculateSimpleMaxTorsor;
            }
            set
            {
                m_nRecalculateSimpleMaxTorsor = value;
            }
        }

        #endregion

        #region Class internal storage data

        /// <summary>
        /// setDefaultValues sets this to LRFD when the configured standard id is zero and to ASD
        /// otherwise. Every check receives it, and presizeWeld picks its resistance formula by it.
        /// </summary>
        private NAStandard m_NAStandard;
        /// <summary>
        /// Set to Metric in setDefaultValues, then handed to Utils.getDesignSystem, which may
        /// replace it. presizeWeld picks its size step by it and verifySituation4Presize picks its
        /// rounding step by it.
        /// </summary>
        private DesignSystem m_DesignSystem;
        /// <summary>
        /// N when the BoltThreadCondition module value is zero, X for any other value. Every bolt
        /// check receives it.
        /// </summary>
        private eBoltThreadCondition m_BoltThreadCondition;
        /// <summary>
        /// Comes from configuration, overridden by module data. It reaches UseElasticMethod only in
        /// the secondary-side bolt checks.
        /// </summary>
        private int m_nBoltCheckMethod;

        /// <summary>
        /// Filled by Utils.getBeamUniformLoadEffort in setDefaultValues. When automatic loading is
        /// on, one of these three becomes the shear m_dfV, chosen by DefaultUniformLoad and
        /// UFLType.
        /// </summary>
        private double m_dfTRPlastic;
        private double m_dfTRElastic;
        private double m_dfVR;
        /// <summary>
        /// Derived from the configured weld electrode name by Utils.getFEXXValue. Both weld checks
        /// and the size estimate in presizeWeld use it.
        /// </summary>
        private double m_dfFEXX;
        private double m_dfHoleTolerance;
        private double m_dfBoltDiameter;
        /// <summary>
        /// Axial force and shear chosen in setDefaultValues: either a member resistance as shear
        /// with zero axial force, or T and N from the loading cases. Weld checks and secondary bolt
        /// checks use the resultant sqrt(V² + P²).
        /// </summary>
        private double m_dfP;
        private double m_dfV;
        /// <summary>
        /// Projections of m_dfP and m_dfV at the main member, from
        /// Utils.getCombinedForcesDataAtMain. A positive m_dfP_proj that is not within tolerance of
        /// zero switches on the combined-force bolt check and the axial-load check. Otherwise bolt
        /// checks are told that only shear exists.
        /// </summary>
        private double m_dfP_proj;
        private double m_dfV_proj;

        /// <summary>
        /// Built from material names in setDefaultValues. Their Fu values feed bearing and weld
        /// checks, and the angle's Fu and Fy feed the angle checks.
        /// </summary>
        private Material m_MainBeamMaterial;
        private Material m_SecBeamMaterial;
        private Material m_AngleMaterial;

        /// <summary>
        /// Zero makes automatic shear use m_dfVR. Any other value uses a uniform-load value,
        /// plastic or elastic according to UFLType.
        /// </summary>
        private int m_nDefaultUniformLoad;
        /// <summary>
        /// Read from BoltsStagger. Value 3 drops one row from the first group of the main pattern,
        /// and value 4 drops one from the secondary pattern. Values 1 and 2 lengthen a computed
        /// angle length by half a spacing per group.
        /// </summary>
        private int m_nBoltStagger;

        /// <summary>
        /// Clear web height of the secondary member. CheckJoint measures it on the modelled body in
        /// computeCopeData. Presize computes it as profile height minus both cope depths. checkBeam
        /// uses it.
        /// </summary>
        private double m_dfSecBeamMinHeight;
        /// <summary>
        /// Set by computeCopeData from the body, or by computeCopeData4Presize from parameters. The
        /// secondary bolt row offset subtracts the top depth. checkCopedBeamWebStrength may zero a
        /// pair of these fields, and that change stays in the fields.
        /// </summary>
        private double m_dfTopCopeLength;
        private double m_dfTopCopeDepth;
        private double m_dfBottomCopeLength;
        private double m_dfBottomCopeDepth;

        /// <summary>
        /// Read by getAngleData, or taken from a gauge preset written by setGaugeValues. They bound
        /// the last-column edge distance in the bolt patterns and set the weld lengths.
        /// </summary>
        private double m_dfLegLengthOnMain;
        private double m_dfLegLengthOnSec;
        /// <summary>
        /// Either the positive AngleLength parameter or a length that computeAngleLength sums from
        /// the bolt row layout. Angle and weld checks use it.
        /// </summary>
        private double m_dfAngleLength;
        private double m_dfAngleThickness;

        /// <summary>
        /// Created in setInputBeamData and returned by GenericString. setConnectionCappacity
        /// formats through it, so setInputBeamData must run before the capacity summary.
        /// </summary>
        private UnitFormattableString m_UnitFormattableString;

        /// <summary>
        /// Distance the angle is cut back from the secondary member end. It shifts the secondary
        /// bolt offsets and back mark, shortens the cope lengths and the secondary weld length, and
        /// is passed to the coped-web check.
        /// </summary>
        private double m_dfCutBack;

        #endregion

        #endregion

        #region Class interface functions

        /// <summary>
        /// Always true; no condition is tested.
        /// </summary>
        public bool DesignEngineAvailable()
        {
            return true;
        }

        /// <summary>
        /// GetProcessingModes disables export and import, so both ExportJoint and ImportJoint only
        /// report not done.
        /// </summary>
        public eJointStatus ExportJoint()
        {
            return eJointStatus.IDPL_STATUS_NOTDONE;
        }

        /// <summary>
        /// Disposes the loads and settings dialogs and clears the fields. A second call finds them
        /// null and does nothing.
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

        /// <summary>
        /// Releases only the simple-loads dialog created by GetUserTorsorsPage and leaves the other
        /// two alone.
        /// </summary>
        public void FreeUserTorsorsPage()
        {
            if (m_SimpleTorsorsPage != null)
            {
                m_SimpleTorsorsPage.Dispose();
                m_SimpleTorsorsPage = null;
            }
        }

        /// <summary>
        /// The name is returned through the ref argument, and the true result reports that a name
        /// was supplied.
        /// </summary>
        public bool GetFeatureName(ref string FeatureName)
        {
            FeatureName = "JOINT_DESIGN_NA";
            return true;
        }

        /// <summary>
        /// Ignores the notification; no field changes.
        /// </summary>
        public void InvalidFeature(int reserved)
        {
        }

        /// <summary>
        /// Empty names go with the disabled import and export modes.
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
        /// Both names share the base that the joint gives for this module. The .txt name is the
        /// short report and the .html name the detailed report, the same names CheckJoint and
        /// doJointPresize write.
        /// </summary>
        public string GetLastReportFilename(bool bQuickReportFilename)
        {
            if (bQuickReportFilename == true)
            {
                return m_joint.GetModuleOutputFileName(this) + ".txt";
            }
            else
            {
                return m_joint.GetModuleOutputFileName(this) + ".html";
            }
        }

        /// <summary>
        /// Check and presize are offered; import and export are not.
        /// </summary>
        public void GetProcessingModes(out bool bCheckAvailable, out bool bPresizeAvailable, out bool bImportAvailable, out bool bExportAvailable)
        {
            bCheckAvailable = true;
            bPresizeAvailable = true;
            bImportAvailable = false;
            bExportAvailable = false;
        }

        /// <summary>
        /// Creates the loads dialog, hands it this module, and registers its native window handle
        /// as a new rule page in the returned array. The dialog stays in m_pTorsorsPage until
        /// FreeUserPages disposes it.
        /// </summary>
        public void GetUserPages(RulePageArray pagesRet, PropertySheetData pPropSheetData)
        {
            m_pTorsorsPage = new TorsorsDlg(false);

            m_pTorsorsPage.setJoint(this);

            RulePage pPage = m_joint.CreateRulePage();
            pPage.title = 88136;

            // Reading Handle makes WinForms create the control's window if it does not exist yet.
            // The host embeds the dialog through this integer handle.
            pPage.hWnd = (int)m_pTorsorsPage.Handle;

            pagesRet.Add(pPage);
        }

        /// <summary>
        /// Sets the sheet prompt and adds the settings dialog as a rule page in the same way as
        /// GetUserPages. The dialog stays in m_pSettingsPage for FreeUserPages.
        /// </summary>
        public void GetUserSettingsPages(RulePageArray pagesSettingsRet, PropertySheetData pPropSheetData)
        {
            pPropSheetData.SheetPrompt = 88140;
            m_pSettingsPage = new NAStandardDlg(false);
            
            m_pSettingsPage.setJoint(this);

            RulePage pPage = m_joint.CreateRulePage();
            pPage.title = 88140;

            pPage.hWnd = (int)m_pSettingsPage.Handle;

            pagesSettingsRet.Add(pPage);
        }

        /// <summary>
        /// Unlike the other two page methods, this one does not create a RulePage. It only fills
        /// the handle of the page the caller supplies.
        /// </summary>
        public void GetUserTorsorsPage(RulePage pageRet)
        {
            m_SimpleTorsorsPage = new SimpleTorsorsDlg(false);

            m_SimpleTorsorsPage.setJoint(this);

            pageRet.hWnd = (int)m_SimpleTorsorsPage.Handle;
        }

        public eJointStatus ImportJoint()
        {
            return eJointStatus.IDPL_STATUS_NOTDONE;
        }

        /// <summary>
        /// Checks an existing joint. Anything other than exactly two input objects returns not done
        /// before any field changes. Every sub-check runs even after an earlier one fails, so the
        /// report covers every item. A failure sets the status to error, and nothing sets it back
        /// to OK.
        /// </summary>
        public eJointStatus CheckJoint()
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            // Index 0 is the main member and index 1 the secondary member everywhere in this
            // class, so the count must be exactly two.
            if (m_joint.InputObjects.Count != 2)
            {
                return eJointStatus.IDPL_STATUS_NOTDONE;
            }

            status = eJointStatus.IDPL_STATUS_OK;

            // true makes setDefaultValues take the angle material from the created cleat object
            // instead of the default setting. It must run first because it fills loads, materials,
            // bolt diameter, stagger and cut back for everything below.
            setDefaultValues(true);

            JointDesignReport report = new JointDesignReport(new UnitsManager(m_joint.Units));

            report.Name = Prompts.Instance["ClipAngleSkewed_ReportTitle"];

            // Adds the standard chapter and the member names, and creates the formatter that
            // setConnectionCappacity needs at the end.
            setInputBeamData(report);

            report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
            checkSecondaryBeamProfile(report);

            // Here the copes are measured from the modelled body, unlike in presize. They must be
            // known before the secondary row offset, the beam check and the coped-web check use
            // them. The angle length follows from parameters.
            computeCopeData();
            computeAngleLength();

            RectangularBoltPattern BoltPatternOnMain;
            // The main pattern is built even when the main leg is welded, because the angle and
            // axial checks take it. In that case its nv and nh are zero.
            getBoltPatternOnMainBeam(out BoltPatternOnMain);

            // Read from the conditions below: WeldedAt 0 checks bolts on both legs, 1 welds the
            // main leg, 2 welds the secondary leg, and 3 welds both. The default is 0.
            int nWelded = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);

            if (nWelded == 0 || nWelded == 2)
            {
                if (checkBoltsOnMain(report, BoltPatternOnMain) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            RectangularBoltPattern BoltPatternOnSec;
            getBoltPatternOnSecBeam(out BoltPatternOnSec);

            if (nWelded == 0 || nWelded == 1)
            {
                if (checkBoltsOnSec(report, BoltPatternOnSec) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            // The angle checks run for every WeldedAt value. A welded leg gets a pattern whose nv
            // and nh are zero, and its net section cut is switched off.
            if (checkAngleOnMain(report, BoltPatternOnMain) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            if (checkAngleOnSec(report, BoltPatternOnSec) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            // Takes the secondary pattern. Punching shear is off when the secondary leg is welded.
            if (checkBeam(report, BoltPatternOnSec) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            // Returns OK without adding a chapter when neither cope has both a positive depth and
            // a positive length.
            if (checkCopedBeamWebStrength(report) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            if (nWelded == 1 || nWelded == 3)
            {
                if (checkWeldOnMain(report) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            if (nWelded == 2 || nWelded == 3)
            {
                if (checkWeldOnSec(report) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            // These flags feed only the axial check. The bolt (prying) part is skipped when the
            // main leg is welded, and the angle's axial strength is skipped when the secondary leg
            // is welded.
            bool bCheckBolts = true;
            bool bAngleStrengthOnAxialLoad = true;

            if (nWelded == 1 || nWelded == 3)
            {
                bCheckBolts = false;
            }

            if (nWelded == 2 || nWelded == 3)
            {
                bAngleStrengthOnAxialLoad = false;
            }

            // Only a positive projected axial force that Utils.Equals does not treat as zero
            // triggers the axial-load check.
            if (m_dfP_proj > 0.0 && Utils.Equals(m_dfP_proj, 0.0) == false)
            {
                if (checkAxialLoad(report, BoltPatternOnMain, BoltPatternOnSec, bCheckBolts, bAngleStrengthOnAxialLoad) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            // Written last, after every check has recorded its values in
            // Report.ConnectionCapacity.
            setConnectionCappacity(report);

            // File names match those GetLastReportFilename returns.
            report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
            report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            return status;
        }

        /// <summary>
        /// Picks a gauge preset, then presizes. Starting at the type Utils.GetGaugeType4ClipAngles
        /// gives, it writes a preset and tests it, and moves to the next type while the test fails
        /// and the type is at most 2. Example: start 0, both 0 and 1 rejected, 2 accepted, so the
        /// loop stops after three passes. If every preset fails, the last one written stays in the
        /// joint and doJointPresize still runs.
        /// </summary>
        public eJointStatus PresizeJoint()
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_OK;

            if (m_joint.InputObjects.Count != 2)
            {
                return eJointStatus.IDPL_STATUS_NOTDONE;
            }

            bool bMainBeamIsColumn = false;
            Vector3d vGlobalZAxis = new Vector3dClass();
            vGlobalZAxis.Create(0.0, 0.0, 1.0);
            // The main member counts as a column when its mid-section x axis is parallel to global
            // Z within tolerance 0.1.
            bMainBeamIsColumn = vGlobalZAxis.IsParallelTo(((IBeam)m_joint.InputObjects[0]).PhysicalCSMid.XAxis, 0.1);

            int nGaugeType = Utils.GetGaugeType4ClipAngles(bMainBeamIsColumn);
            bool bRes = true;

            do
            {
                setGaugeValues(nGaugeType, bMainBeamIsColumn);

                bRes = verifySituation4Presize(bMainBeamIsColumn);

                // The type is incremented after each test, so a start of 2 gives exactly one try
                // whatever the result.
                nGaugeType++;
            } while (bRes == false && nGaugeType <= 2);

            // The status comes only from doJointPresize. A rejected preset does not by itself make
            // the result an error.
            status = doJointPresize();

            return status;
        }

        /// <summary>
        /// Follows the same sequence as CheckJoint, with two differences. Bolt and weld checks are
        /// replaced by presize loops that write the bolt diameter and weld sizes back to the joint.
        /// Copes come from parameters through SetPresizeValues instead of from the body.
        /// </summary>
        private eJointStatus doJointPresize()
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_OK;

            // false takes the angle material from the default C200_Material setting instead of
            // searching the created objects.
            setDefaultValues(false);

            RectangularBoltPattern BoltPatternOnMain, BoltPatternOnSec;
            // Writes the general presize values to the joint, computes copes from parameters and
            // builds both patterns. presizeBolts rebuilds a pattern through its ref argument, so
            // the patterns that reach the later checks are the ones presizeBolts ends with.
            SetPresizeValues(out BoltPatternOnMain, out BoltPatternOnSec);

            // Runs after SetPresizeValues, so a first-group row count written there is already
            // part of the computed length.
            computeAngleLength();

            JointDesignReport report = new JointDesignReport(new UnitsManager(m_joint.Units));

            report.Name = Prompts.Instance["ClipAngleSkewed_ReportTitle"];

            setInputBeamData(report);

            report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
            checkSecondaryBeamProfile(report);

            // Same WeldedAt meaning as in CheckJoint: bolts are presized only on bolted legs and
            // welds only on welded legs.
            int nWelded = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);

            if (nWelded == 0 || nWelded == 2)
            {
                if (presizeBolts(report, ref BoltPatternOnMain, true) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            if (nWelded == 0 || nWelded == 1)
            {
                if (presizeBolts(report, ref BoltPatternOnSec, false) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            // The angle, beam and coped-web checks are the same calls as in CheckJoint, applied to
            // the presized patterns.
            if (checkAngleOnMain(report, BoltPatternOnMain) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            if (checkAngleOnSec(report, BoltPatternOnSec) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            if (checkBeam(report, BoltPatternOnSec) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            if (checkCopedBeamWebStrength(report) == eJointStatus.IDPL_STATUS_ERROR)
            {
                status = eJointStatus.IDPL_STATUS_ERROR;
            }

            if (nWelded == 1 || nWelded == 3)
            {
                if (presizeWeld(report, true) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            if (nWelded == 2 || nWelded == 3)
            {
                if (presizeWeld(report, false) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            bool bCheckBolts = true;
            bool bAngleStrengthOnAxialLoad = true;

            if (nWelded == 1 || nWelded == 3)
            {
                bCheckBolts = false;
            }

            if (nWelded == 2 || nWelded == 3)
            {
                bAngleStrengthOnAxialLoad = false;
            }

            // The same positive-projection rule as CheckJoint decides whether the axial-load check
            // runs.
            if (m_dfP_proj > 0.0 && Utils.Equals(m_dfP_proj, 0.0) == false)
            {
                if (checkAxialLoad(report, BoltPatternOnMain, BoltPatternOnSec, bCheckBolts, bAngleStrengthOnAxialLoad) == eJointStatus.IDPL_STATUS_ERROR)
                {
                    status = eJointStatus.IDPL_STATUS_ERROR;
                }
            }

            setConnectionCappacity(report);

            report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
            report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            return status;
        }

        /// <summary>
        /// Opens the modal parameter dialog for this module and passes bReadOnly on to it. The call
        /// returns when the dialog closes.
        /// </summary>
        public void ShowAutoConnectionSituationPages(bool bReadOnly)
        {
            ClipAngleSkewedParametersDlg ClipAngleSkewedParamsDlgToEdit = new ClipAngleSkewedParametersDlg();
            ClipAngleSkewedParamsDlgToEdit.setJoint(this, bReadOnly);
            ClipAngleSkewedParamsDlgToEdit.ShowDialog();
        }

        #endregion

        #region Private class functions

        /// <summary>
        /// Null until setInputBeamData creates the formatter.
        /// </summary>
        private UnitFormattableString GenericString
        {
            get
            {
                return m_UnitFormattableString;
            }
        }

        /// <summary>
        /// Returns the skew between the members' mid-section x axes. dAngleLeft is the angle
        /// GetAngle reports, dAngleRight is π minus it, and the result is the smaller of the two.
        /// NoAngles 1 keeps only the left side and returns it; 2 keeps only the right side; any
        /// other value keeps both. Example: axes 60° apart give left 60°, right 120° and result
        /// 60°. With NoAngles 2 the result is 120° and left is zero.
        /// </summary>
        private double getAngles(out double dAngleLeft, out double dAngleRight)
        {
            double dAngle = 0.0;
            dAngleLeft = 0.0;
            dAngleRight = 0.0;
            IBeam MainBeam = (IBeam)m_joint.InputObjects[0];
            IBeam SecBeam = (IBeam)m_joint.InputObjects[1];
            IVector3d vMainBeamX = MainBeam.PhysicalCSMid.XAxis;
            IVector3d vSecBeamX = SecBeam.PhysicalCSMid.XAxis;

            dAngleLeft = vMainBeamX.GetAngle(vSecBeamX);
            // 3.1415927 serves as π everywhere in this class.
            dAngleRight = 3.1415927 - dAngleLeft;

            dAngle = Math.Min(dAngleLeft, dAngleRight);
            // NoAngles is read only to pick a side here. Callers treat a value of 0 as two angles.
            int nAngleOrientation = (int)Utils.getJointParameter(m_joint, "NoAngles", 0);

            if (nAngleOrientation == 1)
            {
                dAngleRight = 0.0;
                dAngle = dAngleLeft;
            }
            else if (nAngleOrientation == 2)
            {
                dAngleLeft = 0.0;
                dAngle = dAngleRight;
            }

            return dAngle;
        }

        /// <summary>
        /// The thickness the angle's bolts bear on in the main member: its web when the main member
        /// is rotated, else its flange.
        /// </summary>
        private double getMainBeamBearingThickness()
        {
            bool bIsRotated;
            // The final true argument is passed on unchanged. Here and in setGaugeValues,
            // verifySituation4Presize and computeCopeData4Presize, the main member is the first
            // argument.
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bIsRotated, true);

            if (bIsRotated == true)
            {
                return ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);
            }
            else
            {
                return ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tf);
            }
        }

        /// <summary>
        /// Checks bolts through the angle and the main member for the projected shear. Conditions
        /// are verified first, then the shear check runs. When the projected axial force is
        /// positive, the combined-force check follows. Each step runs even after a failure so the
        /// report is complete, but a failed step keeps the status at error.
        /// </summary>
        private eJointStatus checkBoltsOnMain(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status;

            // Bearing pairs: index 0 is the angle and index 1 the main member part, using the
            // angle's Fu and the main member's Fu.
            double[] dfFn = new double[2];
            double[] dfThickn = new double[2];

            // Index 0 is the angle and index 1 is the main member part the bolts bear on.
            dfThickn[0] = m_dfAngleThickness;
            dfThickn[1] = getMainBeamBearingThickness();

            dfFn[0] = m_AngleMaterial.Fu;
            dfFn[1] = m_MainBeamMaterial.Fu;

            Report.AddChapter(Prompts.Instance["JCheck_BoltCheckingOnMain"]);

            BoltStrengthCheck boltCheck = new BoltStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), Report,
                                                                m_NAStandard, m_DesignSystem, BoltPattern, dfFn, dfThickn, true, 0.0);
            // NoAngles 0 means two identical angles; any other value means one. The same rule is
            // used everywhere below.
            boltCheck.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1);
            boltCheck.BoltVerticalTopOffset[0] = 0.0;
            boltCheck.BoltVerticalTopOffset[1] = 0.0;
            boltCheck.BoltHorizontalLeftOffset[0] = 0.0;
            boltCheck.BoltHorizontalLeftOffset[1] = 0.0;
            boltCheck.ThreadCondition = m_BoltThreadCondition;
            boltCheck.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));

            //should do this because the call of the function Check bellow must not perform all operations
            boltCheck.VerfiyConditions = false;
            // The condition result alone decides whether the later check results may still set the
            // status or only add to the report.
            status = (boltCheck.VerifyConditions() == VERIFY_CONDITIONS_ERC.VCE_OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
            // The vertical offset to the member is set only after VerifyConditions, so the
            // condition check runs with a zero offset and the strength checks run with the real
            // offset.
            boltCheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, true);

            // Without a positive projected axial force the check is told that only shear acts.
            if (m_dfP_proj < 0.0 || Utils.Equals(m_dfP_proj, 0.0))
            {
                boltCheck.OnlyShearForceExists = true;
            }

            //preform check at combined forces
            if (status == eJointStatus.IDPL_STATUS_OK)
            {
                status = (boltCheck.Check(m_dfV_proj, 0.0, 0.0, 0.0) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
            }
            else
            {
                // Runs even though the conditions failed, so its results still reach the report.
                // The status stays error.
                boltCheck.Check(m_dfV_proj, 0.0, 0.0, 0.0);
            }

            //only if P_proj > 0 
            if (m_dfP_proj > 0.0 && Utils.Equals(m_dfP_proj, 0.0) == false)
            {
                // The combined check receives the projected axial force and shear. Its result
                // counts only if everything before it passed.
                if (status == eJointStatus.IDPL_STATUS_OK)
                {
                    status = (boltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                }
                else
                {
                    boltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                }
            }

            return status;
        }

        /// <summary>
        /// Checks bolts through the angle and the secondary web in one call with the resultant
        /// sqrt(V² + P²), the projected forces and V. Example: V 30 and P 40 give a resultant of
        /// 50. Unlike the main side, it has no separate condition step.
        /// </summary>
        private eJointStatus checkBoltsOnSec(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status;

            double[] dfFn = new double[2];
            double[] dfThickn = new double[2];

            // Index 1 is the secondary web, with the secondary member's Fu.
            dfThickn[0] = m_dfAngleThickness;
            dfThickn[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);

            dfFn[0] = m_AngleMaterial.Fu;
            dfFn[1] = m_SecBeamMaterial.Fu;

            double dfAngle = 0.0;
            // AlignToSlope 0 passes false to Utils.getCombinedForcesAngleAtSecondary; any other
            // value passes true. The angle it returns goes to the check.
            int nAlignToSlope = (int)Utils.getJointParameter(m_joint, "AlignToSlope", 0);

            if (nAlignToSlope == 0)
            {
                Utils.getCombinedForcesAngleAtSecondary((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1],
                                                        false, m_dfP, m_dfV, out dfAngle);
            }
            else
            {
                Utils.getCombinedForcesAngleAtSecondary((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1],
                                                        true, m_dfP, m_dfV, out dfAngle);
            }

            Report.AddChapter(Prompts.Instance["JCheck_BoltCheckingOnSecondary"]);

            BoltStrengthCheck boltCheck = new BoltStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), Report,
                                                                m_NAStandard, m_DesignSystem, BoltPattern, dfFn, dfThickn, false, dfAngle);
            boltCheck.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1);
            boltCheck.BoltVerticalTopOffset[0] = 0.0;
            boltCheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, false);
            boltCheck.BoltHorizontalLeftOffset[0] = 0.0;

            double dAngleLeft = 0.0;
            double dAngleRight = 0.0;
            double dAngle = 0.0;

            dAngle = getAngles(out dAngleLeft, out dAngleRight);
            // The cut back is measured along the skew: offset = −cutback / sin(angle), with the
            // angle from getAngles. Example: cut back 10 at 30° gives sin 0.5 and an offset of
            // −20; at 90° the offset is −10.
            boltCheck.BoltHorizontalLeftOffset[1] = -1.0 * (m_dfCutBack * (1.0 / Math.Sin(dAngle)));

            boltCheck.ThreadCondition = m_BoltThreadCondition;
            boltCheck.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
            // The bolt check method setting is applied only to secondary-side bolts.
            boltCheck.UseElasticMethod = m_nBoltCheckMethod;

            // Same rule as the main side: no positive projected axial force means shear only.
            if (m_dfP_proj < 0.0 || Utils.Equals(m_dfP_proj, 0.0))
            {
                boltCheck.OnlyShearForceExists = true;
            }

            //preform check at combined forces
            status = (boltCheck.Check(System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP)), m_dfP_proj, m_dfV_proj, m_dfV) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Checks the main leg of the angle for the projected shear, using the angle's thickness,
        /// length, Fu and Fy and the bolt pattern. The final true argument selects the main leg.
        /// </summary>
        private eJointStatus checkAngleOnMain(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            double dfSigmaU = 0.0;
            double dfSigmaY = 0.0;

            // The ultimate strength and yield come from the angle's own material.
            dfSigmaU = m_AngleMaterial.Fu;
            dfSigmaY = m_AngleMaterial.Fy;

            // The full profile height of the main member is passed as the support profile height.
            double dfMainBeamHeight = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H);
            bool bNetSectionCut = true;
            int nWelded = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);

            // A welded main side means the angle is welded rather than bolted against the main
            // member, so it has no holes there and the net section cut is switched off.
            if (nWelded == 1 || nWelded == 3)
            {
                bNetSectionCut = false;
            }

            // The chapter is added before the check so the check's output lands under it.
            Report.AddChapter(Prompts.Instance["JCheck_AngleCheckingOnMainBeam"]);

            AngleStrengthCheck angleCheck = new AngleStrengthCheck(new UnitsManager(m_joint.Units), Report,
                                    m_NAStandard, BoltPattern, m_DesignSystem, m_dfAngleThickness, dfMainBeamHeight,
                                    bNetSectionCut, m_dfAngleLength, dfSigmaU, dfSigmaY, true);
            angleCheck.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1);

            // Only the projected shear goes to the angle checks; axial force is handled in
            // checkAxialLoad.
            status = (angleCheck.Check(m_dfV_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Mirrors checkAngleOnMain for the secondary leg: it takes the secondary member height,
        /// switches the net section cut off when WeldedAt is 2 or 3, and passes false as the final
        /// flag.
        /// </summary>
        private eJointStatus checkAngleOnSec(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            double dfSigmaU = 0.0;
            double dfSigmaY = 0.0;

            dfSigmaU = m_AngleMaterial.Fu;
            dfSigmaY = m_AngleMaterial.Fy;

            double dfSecBeamHeight = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H);
            bool bNetSectionCut = true;
            int nWelded = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);

            // A welded secondary leg has no holes in it, so the net section is not reduced.
            if (nWelded == 2 || nWelded == 3)
            {
                bNetSectionCut = false;
            }

            Report.AddChapter(Prompts.Instance["JCheck_AngleCheckingOnSecBeam"]);

            AngleStrengthCheck angleCheck = new AngleStrengthCheck(new UnitsManager(m_joint.Units), Report,
                                    m_NAStandard, BoltPattern, m_DesignSystem, m_dfAngleThickness, dfSecBeamHeight,
                                    bNetSectionCut, m_dfAngleLength, dfSigmaU, dfSigmaY, false);
            angleCheck.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1);

            status = (angleCheck.Check(m_dfV_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Checks the secondary web at the bolts, using the clear height m_dfSecBeamMinHeight, the
        /// web and angle thicknesses and the secondary material. Cope data must therefore be
        /// computed first.
        /// </summary>
        private eJointStatus checkBeam(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            // The secondary web is the part checked here.
            double dfWebThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);
            bool bPunchingShearCheck = true;
            int nWelded = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);

            // Punching shear is checked only when the secondary leg is bolted.
            if (nWelded == 2 || nWelded == 3)
            {
                bPunchingShearCheck = false;
            }

            Report.AddChapter(Prompts.Instance["JCheck_BeamChecking"]);

            BeamStrengthCheck beamCheck = new BeamStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), Report,
                                    m_NAStandard, BoltPattern, m_DesignSystem, dfWebThickness, m_dfAngleThickness,
                                    m_dfSecBeamMinHeight, m_SecBeamMaterial, bPunchingShearCheck);

            // Places the pattern from the member top, with the top cope depth taken off by
            // getBoltRowsStartDistOffsetToBeam.
            beamCheck.BoltVerticalTopOffset = getBoltRowsStartDistOffsetToBeam(BoltPattern, false);
            // Here the cut back is used as it is, without the 1/sin skew factor the secondary bolt
            // checks apply.
            beamCheck.BoltHorizontalLeftOffset = -m_dfCutBack;

            status = (beamCheck.Check(m_dfV_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Checks the web of a coped secondary member for the projected shear. TopCope or
        /// BottomCope values above 1 zero that cope's stored depth and length, and the zeroing
        /// stays in the fields. When neither cope has a positive depth and a positive length, the
        /// method returns OK with no chapter. Example: top depth 0, bottom 40 deep by 100 long; the
        /// top fails the test and the bottom passes, so the check runs with a zero top cope.
        /// </summary>
        private eJointStatus checkCopedBeamWebStrength(JointDesignReport Report)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            // The material goes to the check by name.
            string strBeamMaterial = m_SecBeamMaterial.MaterialName;
            double dfBeamHeigth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H);
            double dfWebThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);

            // Only values above 1 are acted on here; 0 and 1 keep the measured copes.
            int nTopCope = (int)Utils.getJointParameter(m_joint, "TopCope", 0);
            int nBottomCope = (int)Utils.getJointParameter(m_joint, "BottomCope", 0);

            if(nTopCope > 1)
            {
                m_dfTopCopeDepth = 0.0;
                m_dfTopCopeLength = 0.0;
            }

            if (nBottomCope > 1)
            {
                m_dfBottomCopeDepth = 0.0;
                m_dfBottomCopeLength = 0.0;
            }

            // Both conditions must hold for the skip: the top cope is absent or degenerate, and so
            // is the bottom cope.
            if( nTopCope > 1 ||
                m_dfTopCopeDepth < 0.0 || Utils.Equals(m_dfTopCopeDepth, 0.0) ||
                m_dfTopCopeLength < 0.0 || Utils.Equals(m_dfTopCopeLength, 0.0))
            {
                if( nBottomCope > 1 ||
                    m_dfBottomCopeDepth < 0.0 || Utils.Equals(m_dfBottomCopeDepth, 0.0) || 
                    m_dfBottomCopeLength < 0.0 || Utils.Equals(m_dfBottomCopeLength, 0.0))
                {
                    return eJointStatus.IDPL_STATUS_OK;
                }
            }

            Report.AddChapter(Prompts.Instance["JCheck_CopedBeamWebStrengthChecking"]);

            // Receives the cut back, both cope lengths and depths, the full height and the web
            // thickness.
            CopedBeamWebStrengthCheck copedBeamWebCheck = 
            new CopedBeamWebStrengthCheck(new UnitsManager(m_joint.Units), Report, 
                                                    m_NAStandard, strBeamMaterial,
                                                    m_dfCutBack,m_dfTopCopeLength, m_dfBottomCopeLength,
                                                    m_dfTopCopeDepth, m_dfBottomCopeDepth, 
                                                    dfBeamHeigth, dfWebThickness);

            // The net section modulus comes from Utils for the secondary section with both cope
            // depths removed.
            copedBeamWebCheck.Snet = Utils.getSectionModulus((IBeam)m_joint.InputObjects[1], m_dfTopCopeDepth, m_dfBottomCopeDepth);

            status = (copedBeamWebCheck.Check(m_dfV_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Checks the weld of the angle to the main member for the resultant sqrt(V² + P²). The
        /// weld length is the angle length plus twice the main leg length: length 250 with 75 legs
        /// gives 400. The second looped thickness is the main web.
        /// </summary>
        private eJointStatus checkWeldOnMain(JointDesignReport Report)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            // Falls back to the default C800_Thickness setting when WeldSizeMain is absent.
            double dfWeldSize = (double)Utils.getJointParameter(m_joint, "WeldSizeMain", Utils.getDefaultDBL("C800_Thickness"));
            // One weld line of that length; the count of identical angles goes to
            // NumberOfIdenticalConnObjs.
            double dfLengh = m_dfAngleLength + 2.0 * m_dfLegLengthOnMain;
            int nNumberOfWelds = 1;
            double[] dfFu = new double[2];
            double[] dfLoopedThickness = new double[2];

            dfLoopedThickness[0] = m_dfAngleThickness;
            dfLoopedThickness[1] = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);
            dfFu[0] = m_AngleMaterial.Fu;
            dfFu[1] = m_MainBeamMaterial.Fu;

            Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnMain"]);

            WeldStrengthCheck weldCheck = new WeldStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units),
                Report, m_NAStandard, m_DesignSystem, dfLengh, dfWeldSize, m_dfFEXX, nNumberOfWelds, dfLoopedThickness, dfFu, false);
            weldCheck.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1);

            // Uses the full resultant, not the projections.
            status = (weldCheck.Check(System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP))) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Checks the weld of the angle to the secondary web for the resultant. Each leg loses the
        /// cut back: 250 + 2 × (75 − 10) = 380. The web weld option is on only for two angles.
        /// </summary>
        private eJointStatus checkWeldOnSec(JointDesignReport Report)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            double dfWeldSize = (double)Utils.getJointParameter(m_joint, "WeldSizeSec", Utils.getDefaultDBL("C800_Thickness"));
            // The cut back shortens the welded leg on each side.
            double dfLengh = m_dfAngleLength + 2.0 * (m_dfLegLengthOnSec - m_dfCutBack);
            int nNumberOfWelds = 1;
            double[] dfFu = new double[2];
            double[] dfLoopedThickness = new double[2];

            dfLoopedThickness[0] = m_dfAngleThickness;
            dfLoopedThickness[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);
            dfFu[0] = m_AngleMaterial.Fu;
            dfFu[1] = m_SecBeamMaterial.Fu;

            bool bWebWeld = false;
            int nNoAngles = (int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1;

            // The web weld model is requested only when two angles share the load.
            if (nNoAngles == 2)
            {
                bWebWeld = true;
            }

            // The chapter is added before the check so the check's output lands under it.
            Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnSecondary"]);

            WeldStrengthCheck weldCheck = new WeldStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), 
                Report, m_NAStandard, m_DesignSystem, dfLengh, dfWeldSize, m_dfFEXX, nNumberOfWelds, dfLoopedThickness, dfFu, bWebWeld);
            weldCheck.NumberOfIdenticalConnObjs = nNoAngles;

            status = (weldCheck.Check(System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP))) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Checks the angles for the projected axial force. It builds an angular coefficient from
        /// the skew: tan of the chosen angle times half the angle thickness, with a sign. The
        /// coefficient is zero when the left angle equals π/2 within tolerance, or when no angle
        /// below 85° is found.
        /// </summary>
        private eJointStatus checkAxialLoad(JointDesignReport Report, RectangularBoltPattern BoltPatternOnMain, RectangularBoltPattern BoltPatternOnSec, bool bPryingChck, bool bAngleStrengthOnAxialLoad)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;

            string strBoltsStandard;
            double dfSecBeamWebThickness;

            // Passed to the check as a name.
            strBoltsStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));

            double dAngularCoefficient = 0.0;
            double dAngleRight, dAngleLeft;

            // Only the two side angles are needed; the returned minimum is not used.
            getAngles(out dAngleLeft, out dAngleRight);

            // A square joint, within tolerance, has no angular term.
            if (Utils.Equals(dAngleLeft, 3.1415927 / 2.0) == true)
            {
                dAngularCoefficient = 0.0;
            }
            else
            {
                int NoAngles = (int)Utils.getJointParameter(m_joint, "NoAngles", 0);
                // One angle on the left side (NoAngles 1). Example: left 60° and thickness 10 give
                // tan 60° × 5 ≈ 8.66, negated to −8.66. Left 120° uses π − 120° = 60° and stays
                // +8.66. Left 88° or 92° exceeds the 85° limit and gives 0.
                if (NoAngles == 1)
                {
                    // Only a skew whose deviation side is under 85° counts, so tan stays finite.
                    if (dAngleLeft > 3.1415927 / 2.0 && Utils.Equals(dAngleLeft, 3.1415927 / 2.0) == false && (3.1415927 - dAngleLeft) < (85.0 * 3.1415927 / 180))
                    {
                        dAngularCoefficient = Math.Tan(3.1415927 - dAngleLeft);
                    }
                    else if (dAngleLeft < 3.1415927 / 2.0 && Utils.Equals(dAngleLeft, 3.1415927 / 2.0) == false && dAngleLeft < (85 * 3.1415927 / 180))
                    {
                        dAngularCoefficient = Math.Tan(dAngleLeft);
                    }

                    // The magnitude is taken before the sign is decided, so the sign depends only
                    // on the side of π/2.
                    dAngularCoefficient = Math.Abs(dAngularCoefficient * m_dfAngleThickness / 2.0);

                    // Acute angles give a negative coefficient and obtuse angles a positive one.
                    if (dAngleLeft < 3.1415927 / 2.0 && Utils.Equals(dAngleLeft, 3.1415927 / 2.0) == false && dAngleLeft < (85 * 3.1415927 / 180))
                    {
                        dAngularCoefficient *= (-1.0);
                    }

                }
                else if (NoAngles == 2)
                {
                    // One angle on the right side (NoAngles 2), using the same rule on
                    // dAngleRight. getAngles has zeroed the left angle in this case.
                    if (dAngleRight > 3.1415927 / 2.0 && Utils.Equals(dAngleRight, 3.1415927 / 2.0) == false && (3.1415927 - dAngleRight) < (85.0 * 3.1415927 / 180))
                    {
                        dAngularCoefficient = Math.Tan(3.1415927 - dAngleRight);
                    }
                    else if (dAngleRight < 3.1415927 / 2.0 && Utils.Equals(dAngleRight, 3.1415927 / 2.0) == false && dAngleRight < (85 * 3.1415927 / 180))
                    {
                        dAngularCoefficient = Math.Tan(dAngleRight);
                    }

                    dAngularCoefficient = Math.Abs(dAngularCoefficient * m_dfAngleThickness / 2.0);

                    if (dAngleRight < 3.1415927 / 2.0 && Utils.Equals(dAngleRight, 3.1415927 / 2.0) == false && dAngleRight < (85 * 3.1415927 / 180))
                    {
                        dAngularCoefficient *= (-1.0);
                    }
                }
                else
                {
                    // Two angles: the first side below 85° sets the tangent, and the result is
                    // always non-positive. Example: left 60°, right 120° gives −8.66 with
                    // thickness 10. Left 120°, right 60° gives the same through the right side.
                    if (dAngleLeft < 3.1415927 / 2.0 && Utils.Equals(dAngleLeft, 3.1415927 / 2.0) == false && dAngleLeft < (85 * 3.1415927 / 180))
                    {
                        dAngularCoefficient = Math.Tan(dAngleLeft);
                    }
                    else if (dAngleRight < 3.1415927 / 2.0 && Utils.Equals(dAngleRight, 3.1415927 / 2.0) == false && dAngleRight < (85 * 3.1415927 / 180))
                    {
                        dAngularCoefficient = Math.Tan(dAngleRight);
                    }

                    dAngularCoefficient = -1.0 * (Math.Abs(dAngularCoefficient) * m_dfAngleThickness / 2.0);
                }
            }


            // The secondary web thickness goes to the check as a separate argument.
            dfSecBeamWebThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);

            AxialLoadCheck axialLoadCheck = new AxialLoadCheck(new UnitsManager(m_joint.Units), Report, 
                m_NAStandard, BoltPatternOnMain, BoltPatternOnSec, m_DesignSystem, m_dfAngleThickness,
                m_AngleMaterial, strBoltsStandard, dfSecBeamWebThickness);

            // Receives CheckJoint's bCheckBolts, so prying is skipped when the main leg is welded.
            axialLoadCheck.PryingCheck = bPryingChck;
            axialLoadCheck.ObjectStrengthOnAxialLoad = bAngleStrengthOnAxialLoad;
            axialLoadCheck.AngularCoefficient = dAngularCoefficient;

            // Only NoAngles 0 sets two identical angles; other values keep the check's own
            // default.
            if ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0)
            {
                axialLoadCheck.NumberOfIdenticalConnObjs = 2;
            }

            // The check uses only the projected axial force.
            status = (axialLoadCheck.Check(m_dfP_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

            return status;
        }

        /// <summary>
        /// Builds the main-leg pattern from joint parameters with unit-dependent defaults. It holds
        /// two row groups, a column count, a back mark and slot data, and zeroes nv and nh when the
        /// main leg is welded.
        /// </summary>
        private void getBoltPatternOnMainBeam(out RectangularBoltPattern BoltPattern)
        {
            double dfAngleLeft, dfAngleRight;
            double dfAngle = getAngles(out dfAngleLeft, out dfAngleRight);

            double dfBoltDiameter = m_dfBoltDiameter;

            // MainHorizBackMark falls back to a unit-dependent default.
            double dfHorizBackMark = (double)Utils.getJointParameter(m_joint, "MainHorizBackMark", Utils.getUnitDependentValue(m_joint, 100.0, 101.6));
            // With HorizSetOutMain 1, the parameter spans both angles. The secondary web width
            // along the skew (tw / sin) is taken off and the rest halved. Example: 100 with tw 8
            // at 90° gives (100 − 8) / 2 = 46; at 30° it gives (100 − 16) / 2 = 42.
            if(1 == (int)Utils.getJointParameter(m_joint, "HorizSetOutMain", 1))
            {
                dfHorizBackMark -= ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw) * (1.0 / Math.Sin(dfAngle));
                dfHorizBackMark *= 0.5;
            }

            // A nonzero clearance is also taken off along the skew: a clearance of 5 at 30°
            // removes 10.
            double dfSecClearance = (double)Utils.getJointParameter(m_joint, "SecClearance", 0.0);
            if (Utils.Equals(dfSecClearance, 0.0) == false)
            {
                dfHorizBackMark -= (dfSecClearance / Math.Sin(dfAngle));
            }

            // The remaining distances all come from parameters, with defaults chosen by
            // Utils.getUnitDependentValue.
            int nNumberOfColumns = (int)Utils.getJointParameter(m_joint, "NoBoltsMainHoriz", 1);
            double dfVerticalEdge = (double)Utils.getJointParameter(m_joint, "VertEdgeDist", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));
            double dfDistFromFirstToSecGr = (double)Utils.getJointParameter(m_joint, "VertDistToFirstGr", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            double dfHorizSpacing = (double)Utils.getJointParameter(m_joint, "MainHorizSpacing", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));
            int nFirstGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1", 3);
            // Stagger 3 drops one row from the first group on this side only.
            if (m_nBoltStagger == 3)
            {
                nFirstGrNoRows--;
            }
            double dfFirstGrSpac = (double)Utils.getJointParameter(m_joint, "VertSpacingGr1", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            int nSecGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr2", 0);
            double dfSecGrSpac = (double)Utils.getJointParameter(m_joint, "VertSpacingGr2", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            double dfVertEndDist = (double)Utils.getJointParameter(m_joint, "VertEndDist", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));
            // The edge from the last column to the leg tip. Example: leg 100, back mark 46, two
            // columns 30 apart give 100 − 46 − 30 = 24.
            double dfLastColEdgeDist = m_dfLegLengthOnMain - dfHorizBackMark - (dfHorizSpacing * (nNumberOfColumns - 1));

            // MainSlottedParts and MainSlotDirection decide hole shapes in the loop below.
            int nSlottedParts = (int)Utils.getJointParameter(m_joint, "MainSlottedParts", 0);
            int nSlotDirection = (int)Utils.getJointParameter(m_joint, "MainSlotDirection", 0);
            double dfSlotOffset = (double)Utils.getJointParameter(m_joint, "MainSlotOffset", 0.0);
            double dfSlotLength = (double)Utils.getJointParameter(m_joint, "MainSlotLength", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));

            // The row count is both groups added together, after any stagger reduction. The column
            // count is NoBoltsMainHoriz.
            BoltPattern = new RectangularBoltPattern(m_DesignSystem,
                                    (nFirstGrNoRows + nSecGrNoRows), nNumberOfColumns, dfBoltDiameter, 2);
            // The top edge distance goes into evT, not into the row distance list.
            BoltPattern.evT = dfVerticalEdge;

            // Entries 1 to rows − 1 take spacings, and entry rows takes the end distance; entry 0
            // is not written. Example with 3 + 2 rows: [1] and [2] get the first spacing, [3] the
            // gap between groups, [4] the second spacing and [5] the end distance.
            int i;
            for (i = 1; i < nFirstGrNoRows; i++)
            {
                BoltPattern.IntermedDistRows[i] = dfFirstGrSpac;
            }

            // The second group is optional. With none, the end distance follows the first group
            // directly.
            if (nSecGrNoRows > 0)
            {
                BoltPattern.IntermedDistRows[nFirstGrNoRows] = dfDistFromFirstToSecGr;

                for (i = 1; i < nSecGrNoRows; i++)
                {
                    BoltPattern.IntermedDistRows[nFirstGrNoRows + i] = dfSecGrSpac;
                }
            }
            BoltPattern.IntermedDistRows[nFirstGrNoRows + nSecGrNoRows] = dfVertEndDist;

            // ehL takes the back mark. The column list follows the row scheme and ends with the
            // last-column edge distance.
            BoltPattern.ehL = dfHorizBackMark;

            for (i = 1; i < nNumberOfColumns; i++)
            {
                BoltPattern.IntermedDistCols[i] = dfHorizSpacing;
            }
            BoltPattern.IntermedDistCols[nNumberOfColumns] = dfLastColEdgeDist;

            int j;
            // Hole index 0 is slotted when SlottedParts is 2 or 3, and index 1 when it is 1 or 3,
            // so 3 slots both. Slot direction 0 makes the slot horizontal; any other value makes
            // it vertical. The other dimension is the diameter plus the hole tolerance.
            for (j = 0; j < 2; j++)
            {
                if ((j == 0 && (nSlottedParts == 2 || nSlottedParts == 3)) || (j == 1 && (nSlottedParts == 1 || nSlottedParts == 3)))
                {
                    if (nSlotDirection == 0)
                    {
                        BoltPattern.Hole.HorizLength[j] = dfSlotLength;
                        BoltPattern.Hole.VertLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.HorizOffset[j] = dfSlotOffset;
                        BoltPattern.Hole.VertOffset[j] = 0.0;
                    }
                    else
                    {
                        BoltPattern.Hole.HorizLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.VertLength[j] = dfSlotLength;
                        BoltPattern.Hole.HorizOffset[j] = 0.0;
                        BoltPattern.Hole.VertOffset[j] = dfSlotOffset;
                    }
                }
                else
                {
                    BoltPattern.Hole.HorizLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.VertLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.HorizOffset[j] = 0.0;
                    BoltPattern.Hole.VertOffset[j] = 0.0;
                }
            }

            // A welded main leg keeps its dimensions, but nv and nh are zeroed. The pattern is
            // still returned because the angle and axial checks take it.
            int nWelded = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);
            if (nWelded == 1 || nWelded == 3)
            {
                BoltPattern.nv = 0;
                BoltPattern.nh = 0;
            }
        }

        /// <summary>
        /// Builds the secondary-leg pattern with the same row, column and hole scheme as the main
        /// pattern, using the secondary parameters. There is no skew correction on the back mark.
        /// Stagger 4 drops a row, and WeldedAt 2 or 3 zeroes nv and nh.
        /// </summary>
        private void getBoltPatternOnSecBeam(out RectangularBoltPattern BoltPattern)
        {
            double dfBoltDiameter = m_dfBoltDiameter;

            // The default back mark and spacing differ from the main side, and so does the default
            // gap between groups.
            double dfHorizBackMark = (double)Utils.getJointParameter(m_joint, "SecHorizBackMark", Utils.getUnitDependentValue(m_joint, 65.0, 63.5));
            // HorizSetOutSec 1 adds the cut back: 65 + 10 = 75. The default 0 leaves the parameter
            // as it is.
            if (1 == (int)Utils.getJointParameter(m_joint, "HorizSetOutSec", 0))
            {
                dfHorizBackMark += m_dfCutBack;
            }
            int nNumberOfColumns = (int)Utils.getJointParameter(m_joint, "NoBoltsSecHoriz", 1);
            double dfVerticalEdge = (double)Utils.getJointParameter(m_joint, "VertEdgeDist", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));
            double dfDistFromFirstToSecGr = (double)Utils.getJointParameter(m_joint, "VertDistToFirstGr", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));
            double dfHorizSpacing = (double)Utils.getJointParameter(m_joint, "SecHorizSpacing", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            int nFirstGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1", 3);
            // Stagger 4 drops one first-group row on this side only.
            if (m_nBoltStagger == 4)
            {
                nFirstGrNoRows--;
            }
            double dfFirstGrSpac = (double)Utils.getJointParameter(m_joint, "VertSpacingGr1", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            int nSecGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr2", 0);
            double dfSecGrSpac = (double)Utils.getJointParameter(m_joint, "VertSpacingGr2", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            double dfVertEndDist = (double)Utils.getJointParameter(m_joint, "VertEndDist", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));
            // Example: leg 75, back mark 65 and one column leave 10 to the leg tip.
            double dfLastColEdgeDist = m_dfLegLengthOnSec - dfHorizBackMark - (dfHorizSpacing * (nNumberOfColumns - 1));

            int nSlottedParts = (int)Utils.getJointParameter(m_joint, "SecSlottedParts", 0);
            int nSlotDirection = (int)Utils.getJointParameter(m_joint, "SecSlotDirection", 0);
            double dfSlotOffset = (double)Utils.getJointParameter(m_joint, "SecSlotOffset", 0.0);
            double dfSlotLength = (double)Utils.getJointParameter(m_joint, "SecSlotLength", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));

            BoltPattern = new RectangularBoltPattern(m_DesignSystem,
                (nFirstGrNoRows + nSecGrNoRows), nNumberOfColumns, dfBoltDiameter, 2);
            BoltPattern.evT = dfVerticalEdge;

            int i;
            for (i = 1; i < nFirstGrNoRows; i++)
            {
                BoltPattern.IntermedDistRows[i] = dfFirstGrSpac;
            }

            if (nSecGrNoRows > 0)
            {
                BoltPattern.IntermedDistRows[nFirstGrNoRows] = dfDistFromFirstToSecGr;

                for (i = 1; i < nSecGrNoRows; i++)
                {
                    BoltPattern.IntermedDistRows[nFirstGrNoRows + i] = dfSecGrSpac;
                }
            }
            BoltPattern.IntermedDistRows[nFirstGrNoRows + nSecGrNoRows] = dfVertEndDist;

            BoltPattern.ehL = dfHorizBackMark;

            for (i = 1; i < nNumberOfColumns; i++)
            {
                BoltPattern.IntermedDistCols[i] = dfHorizSpacing;
            }
            BoltPattern.IntermedDistCols[nNumberOfColumns] = dfLastColEdgeDist;

            int j;
            for (j = 0; j < 2; j++)
            {
                if ((j == 0 && (nSlottedParts == 2 || nSlottedParts == 3)) || (j == 1 && (nSlottedParts == 1 || nSlottedParts == 3)))
                {
                    if (nSlotDirection == 0)
                    {
                        BoltPattern.Hole.HorizLength[j] = dfSlotLength;
                        BoltPattern.Hole.VertLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.HorizOffset[j] = dfSlotOffset;
                        BoltPattern.Hole.VertOffset[j] = 0.0;
                    }
                    else
                    {
                        BoltPattern.Hole.HorizLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                        BoltPattern.Hole.VertLength[j] = dfSlotLength;
                        BoltPattern.Hole.HorizOffset[j] = 0.0;
                        BoltPattern.Hole.VertOffset[j] = dfSlotOffset;
                    }
                }
                else
                {
                    BoltPattern.Hole.HorizLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.VertLength[j] = dfBoltDiameter + m_dfHoleTolerance;
                    BoltPattern.Hole.HorizOffset[j] = 0.0;
                    BoltPattern.Hole.VertOffset[j] = 0.0;
                }
            }

            int nWelded = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);
            // A welded secondary leg zeroes nv and nh but keeps the dimensions for the angle, beam
            // and axial checks.
            if (nWelded == 2 || nWelded == 3)
            {
                BoltPattern.nv = 0;
                BoltPattern.nh = 0;
            }
        }

        /// <summary>
        /// Reads leg lengths and thickness from the joint with unit-dependent defaults. Both
        /// setDefaultValues and verifySituation4Presize call it; the latter calls it right after
        /// setGaugeValues has written new values.
        /// </summary>
        private void getAngleData()
        {
            m_dfLegLengthOnMain = (double)Utils.getJointParameter(m_joint, "MainLegLength", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            m_dfLegLengthOnSec = (double)Utils.getJointParameter(m_joint, "SecLegLength", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
            m_dfAngleThickness = (double)Utils.getJointParameter(m_joint, "AngleThickness", Utils.getUnitDependentValue(m_joint, 10.0, 12.7));
        }

        /// <summary>
        /// A positive AngleLength parameter wins. Below 1e-6 the length is summed from the bolt
        /// layout. Example with the defaults: 3 rows 75 apart, edge 50, end 50, no second group
        /// gives 50 + 2 × 75 + 50 = 250. Stagger 1 or 2 adds 37.5, for 287.5.
        /// </summary>
        private void computeAngleLength()
        {
            m_dfAngleLength = (double)Utils.getJointParameter(m_joint, "AngleLength", 0.0);

            // The threshold treats zero and negative parameters as not set.
            if (m_dfAngleLength < 0.000001)
            {
                double dfVertEdgeDist = (double)Utils.getJointParameter(m_joint, "VertEdgeDist", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));
                double dfDistFromFirstToSecGr = (double)Utils.getJointParameter(m_joint, "VertDistToFirstGr", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
                int nFirstGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1", 3);
                double dfFirstGrSpac = (double)Utils.getJointParameter(m_joint, "VertSpacingGr1", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
                int nSecGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr2", 0);
                double dfSecGrSpac = (double)Utils.getJointParameter(m_joint, "VertSpacingGr2", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));
                double dfVertEndDist = (double)Utils.getJointParameter(m_joint, "VertEndDist", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));

                // The end distance is counted whether or not any group has rows.
                m_dfAngleLength = dfVertEndDist;
                // A group adds its spacings plus its leading distance only when it has rows: the
                // edge distance for the first group, the gap for the second.
                if (nFirstGrNoRows > 0)
                {
                    m_dfAngleLength += (nFirstGrNoRows - 1) * dfFirstGrSpac + dfVertEdgeDist;
                }

                if (nSecGrNoRows > 0)
                {
                    m_dfAngleLength += (nSecGrNoRows - 1) * dfSecGrSpac + dfDistFromFirstToSecGr;
                }

                // Stagger 1 and 2 add half a spacing for each non-empty group. Stagger 3 and 4
                // drop a row in the patterns instead and do not change this length.
                if (m_nBoltStagger == 1 || m_nBoltStagger == 2)
                {
                    if (nFirstGrNoRows > 0)
                    {
                        m_dfAngleLength += dfFirstGrSpac / 2;
                    }

                    if (nSecGrNoRows > 0)
                    {
                        m_dfAngleLength += dfSecGrSpac / 2;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first bolt row's vertical offset from the member. VertSetOut 0 takes the
        /// set-out distance as is, 1 subtracts evT, 2 centres the first group on the member height,
        /// and other values leave 0. The main side then adds the offset between the two members'
        /// tops. The secondary side subtracts the top cope depth.
        /// </summary>
        private double getBoltRowsStartDistOffsetToBeam(RectangularBoltPattern BoltPattern, bool bMainBeam)
        {
            double dfBoltRowsStartDistOffsetToBeam = 0.0;
            // Only the first group's row count enters the centring in case 2.
            int nFirstGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1", 3);
            int nSetOut = (int)Utils.getJointParameter(m_joint, "VertSetOut", 0);
            double dfSetOutDist = (double)Utils.getJointParameter(m_joint, "VertSetOutDist", Utils.getUnitDependentValue(m_joint, 75.0, 76.2));

            // The main side measures from the main member and adds the top-to-top offset
            // afterwards.
            if (bMainBeam == true)
            {
                switch (nSetOut)
                {
                    case 0:
                        dfBoltRowsStartDistOffsetToBeam = dfSetOutDist;
                        break;
                    case 1:
                        dfBoltRowsStartDistOffsetToBeam = dfSetOutDist - BoltPattern.evT;
                        break;
                    case 2:
                        // Centring example with H 400, sv 75, 3 rows and evT 50: 200 − 75 − 50 =
                        // 75.
                        dfBoltRowsStartDistOffsetToBeam = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H) / 2.0 - (BoltPattern.sv * (nFirstGrNoRows - 1) / 2.0) - BoltPattern.evT;
                        break;
                    default:
                        break;
                }

                // Also applied when VertSetOut matches no case, so the offset is then just the
                // distance between the tops.
                dfBoltRowsStartDistOffsetToBeam += Utils.getOffsetDistBtwSecBeamTopAndMainBeamTop((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], m_dfCutBack);
            }
            else
            {

                // Example for the secondary side with set-out 1, distance 75, evT 50 and top cope
                // 20: 75 − 50 − 20 = 5.
                switch (nSetOut)
                {
                    case 0:
                        dfBoltRowsStartDistOffsetToBeam = dfSetOutDist - m_dfTopCopeDepth;
                        break;
                    case 1:
                        dfBoltRowsStartDistOffsetToBeam = dfSetOutDist - BoltPattern.evT - m_dfTopCopeDepth;
                        break;
                    case 2:
                        // Same centring, measured on the secondary member height and reduced by
                        // the top cope.
                        dfBoltRowsStartDistOffsetToBeam = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H) / 2.0 - (BoltPattern.sv * (nFirstGrNoRows - 1) / 2) - BoltPattern.evT - m_dfTopCopeDepth;
                        break;
                    default:
                        break;
                }
            }

            return dfBoltRowsStartDistOffsetToBeam;
        }

        /// <summary>
        /// Checks the secondary profile from its flange width and thickness. The result only goes
        /// to the report and does not affect the status.
        /// </summary>
        private void checkSecondaryBeamProfile(JointDesignReport Report)
        {
            double dfW = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_W);
            double dfTF = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tf);

            ProfileStrengthCheck profileCheck = new ProfileStrengthCheck(new UnitsManager(m_joint.Units), Report, dfW, dfTF);

            // The return value is not used.
            profileCheck.Check();
        }

        /// <summary>
        /// Measures the top and bottom cope depth and length and the clear web height of the
        /// secondary member. It intersects probe lines with the member's modelled inner and outer
        /// bodies near the end joined to the main member. When an intersection array is empty, the
        /// matching fields keep their previous values.
        /// </summary>
        private void computeCopeData()
        {
            IBeam MainBeam = (IBeam)m_joint.InputObjects[0];
            IBeam SecBeam = (IBeam)m_joint.InputObjects[1];

            ICS3d SecBeamTopOuterCS, SecBeamBottomOuterCS;
            eBeamEnd SecBeamTopEnd, SecBeamBottomEnd;
            SecBeamTopOuterCS = null;
            SecBeamBottomOuterCS = null;
            SecBeamTopEnd = default(eBeamEnd);
            SecBeamBottomEnd = default(eBeamEnd);

            // firstPlane lies at the cut face, secondPlane passes through the mid origin normal to
            // x, and thirdPlane passes through the mid origin normal to z.
            plane firstPlane = new planeClass();
            plane secondPlane = new planeClass();
            plane thirdPlane = new planeClass();

            ICS3d CSNewTop;

            IVector3d vNewTopNormal, vSecBeamYAxis;

            // Both vectors start as the start-section x axis and are flipped below when the joined
            // end is the far end.
            IVector3d vSecBeamXAxis = SecBeam.PhysicalCSStart.XAxis;
            IVector3d vSecBeamXAxisBottom = SecBeam.PhysicalCSStart.XAxis;
            vNewTopNormal = SecBeam.PhysicalCSStart.XAxis;
            CSNewTop = SecBeam.PhysicalCSStart;

            // Tells which end of the secondary member faces the main member. That end drives the
            // feature search and the axis flip.
            SecBeam.getCutOuterCS(true, MainBeam, ref SecBeamTopOuterCS, ref SecBeamBottomOuterCS, ref SecBeamTopEnd, ref SecBeamBottomEnd, true);

            // A shortening on the joined end gives the actual cut face, and its normal and
            // coordinate system replace the start section. If several match, the last one in the
            // list wins.
            for (int i = 0; i < SecBeam.getFeatures().Count; i++)
            {
                if ((int)SecBeam.getFeatures()[i].Type == (int)eFeatureType.BEAMSHORTENING_FEATURE)
                {
                    eBeamEnd CurrentEnd = ((IBeamShortening)SecBeam.getFeatures()[i]).BeamEnd;
                    if (CurrentEnd == SecBeamTopEnd)
                    {
                        vNewTopNormal = ((IBeamShortening)SecBeam.getFeatures()[i]).Normal;
                        CSNewTop = ((IBeamShortening)SecBeam.getFeatures()[i]).cs;
                    }
                }
            }

            // At the far end the axes are reversed, so the same steps below work from either end.
            if (SecBeamTopEnd == eBeamEnd.END_END)
            {
                vSecBeamXAxisBottom.Multiply(-1.0);
                vSecBeamXAxis.Multiply(-1.0);
            }

            IPoint3d pPoint = CSNewTop.Origin;
            // The origin is stepped 0.001 into the beam, along the axis pointing away from the
            // joint, so the section plane lies just inside the material. A plane exactly on the
            // cut face could miss the body.
            vSecBeamXAxis.Multiply(0.001);
            pPoint.Add(vSecBeamXAxis);
            // The plane through the stepped point with the cut normal is where the end-face
            // measurements are taken.
            firstPlane.CreateFromPointAndNormal((Point3d)pPoint, (Vector3d)vNewTopNormal);
            // secondPlane measures depths without any component along the member; thirdPlane does
            // the same for lengths.
            secondPlane.CreateFromPointAndNormal(SecBeam.PhysicalCSMid.Origin, SecBeam.PhysicalCSMid.XAxis);
            thirdPlane.CreateFromPointAndNormal(SecBeam.PhysicalCSMid.Origin, SecBeam.PhysicalCSMid.ZAxis);

            IPoint3d BeamCenter;
            BeamCenter = SecBeam.PhysicalCSMid.Origin;

            string strBeamType = Utils.getBeamType(SecBeam);
            IVector3d vDummy = null;
            // For W, C and U profiles the centre point is replaced by a point on the web reference
            // axis, so the probe runs through the web.
            if (strBeamType == "W" || strBeamType == "C" || strBeamType == "U")
            {
                SecBeam.getRefAxisWCS(eProfRefAxis.profref_Web, ref BeamCenter, ref vDummy);
            }

            // Projecting along the member axis puts the probe point on the cut plane.
            BeamCenter.Project((IPlane)firstPlane, vSecBeamXAxisBottom);
            Line3d firstLine = new Line3dClass();
            Line3d secondLine = new Line3dClass();

            // The member's z axis, flattened into the cut plane, is the vertical direction for
            // both probe lines.
            vSecBeamYAxis = SecBeam.PhysicalCSMid.ZAxis;
            vSecBeamYAxis.Project((IPlane)firstPlane);

            firstLine.CreateFromVectorAndPoint((Point3d)BeamCenter, (Vector3d)vSecBeamYAxis);
            secondLine.CreateFromVectorAndPoint(SecBeam.PhysicalCSMid.Origin, (Vector3d)vSecBeamYAxis);

            // The inner body gives the full section depth at mid-length, and the outer body gives
            // the material left at the end face.
            IAstModeler InnerModeler = SecBeam.getAstModeler(eBodyContext.BODYCTXT_INNERMOLD);
            IAstModeler OuterModeler = SecBeam.getAstModeler(eBodyContext.BODYCTXT_OUTERMOLD);

            // The mid-section line meets the full depth. The end-face line meets only the depth
            // left after coping, so differences at each extreme give the cope depths.
            IPoint3dArray TopPoints = InnerModeler.intersectWithLine((ILine3d)secondLine);
            IPoint3dArray BottomPoints = OuterModeler.intersectWithLine((ILine3d)firstLine);

            // Full-depth points are moved onto the cut plane so their differences with the
            // end-face points lie in that plane.
            for (int i = 0; i < TopPoints.Count; i++)
            {
                TopPoints[i].Project((IPlane)firstPlane, vSecBeamXAxisBottom);
            }

            // Needs hits on both bodies; otherwise depths and clear height stay unchanged.
            if (BottomPoints.Count > 0 && TopPoints.Count > 0)
            {
                // Clear height is the distance between the first and last end-face hits, taken
                // before sorting.
                m_dfSecBeamMinHeight = (BottomPoints[BottomPoints.Count - 1]).DistanceTo((BottomPoints[0]));

                // Once both arrays are sorted along the vertical direction, equal indices pair up
                // one extreme each: index 0 gives one cope depth and the last index the other.
                Utils.SortPoints(ref BottomPoints, vSecBeamYAxis);
                Utils.SortPoints(ref TopPoints, vSecBeamYAxis);

                // Depth = full-depth point minus end-face point, projected onto the plane normal
                // to the member axis. Example: 420 versus 390 gives a cope depth of 30.
                vSecBeamYAxis = (TopPoints[0]).Subtract(BottomPoints[0]);
                vSecBeamYAxis.Project((IPlane)secondPlane);
                m_dfTopCopeDepth = vSecBeamYAxis.Length;

                vSecBeamYAxis = (TopPoints[TopPoints.Count - 1]).Subtract(BottomPoints[BottomPoints.Count - 1]);
                vSecBeamYAxis.Project((IPlane)secondPlane);

                m_dfBottomCopeDepth = vSecBeamYAxis.Length;
            }

            // Cope lengths: from each extreme full-depth point, a line along the member axis meets
            // the outer body. The first hit after sorting marks where material starts, and its
            // distance projected on thirdPlane is the length.
            if (TopPoints.Count > 0)
            {
                // firstLine is reused here for a new line along the member axis.
                firstLine.CreateFromVectorAndPoint(TopPoints[0], (Vector3d)vSecBeamXAxisBottom);
                IPoint3dArray TopModelerIntersPoints = OuterModeler.intersectWithLine((ILine3d)firstLine);

                if (TopModelerIntersPoints.Count > 0)
                {
                    Utils.SortPoints(ref TopModelerIntersPoints, vSecBeamXAxisBottom);
                    vSecBeamYAxis = (TopModelerIntersPoints[0]).Subtract((TopPoints[0]));
                    vSecBeamYAxis.Project((IPlane)thirdPlane);
                    m_dfTopCopeLength = vSecBeamYAxis.Length;
                }

                // Same measurement at the other extreme, stored as the bottom cope length.
                firstLine.CreateFromVectorAndPoint(TopPoints[TopPoints.Count - 1], (Vector3d)vSecBeamXAxisBottom);
                IPoint3dArray BottomModelerIntersPoints = OuterModeler.intersectWithLine((ILine3d)firstLine);

                if (BottomModelerIntersPoints.Count > 0)
                {
                    Utils.SortPoints(ref BottomModelerIntersPoints, vSecBeamXAxisBottom);
                    vSecBeamYAxis = (BottomModelerIntersPoints[0]).Subtract(TopPoints[TopPoints.Count - 1]);
                    vSecBeamYAxis.Project((IPlane)thirdPlane);
                    m_dfBottomCopeLength = vSecBeamYAxis.Length;
                }
            }

            // When the parameter says the top direction differs from the member z axis, top and
            // bottom values swap, depths as well as lengths.
            if ((int)Utils.getJointParameter(m_joint, "TopDir4CopeIsSameAsZAxisBeam", 1) == 0)
            {
                double dfTmp = m_dfBottomCopeLength;
                m_dfBottomCopeLength = m_dfTopCopeLength;
                m_dfTopCopeLength = dfTmp;

                dfTmp = m_dfBottomCopeDepth;
                m_dfBottomCopeDepth = m_dfTopCopeDepth;
                m_dfTopCopeDepth = dfTmp;
            }
        }

        /// <summary>
        /// Reads configuration, then overrides it with module data stored on the joint. From these
        /// it derives the standard, design system and weld strength, picks and projects the loads,
        /// and reads materials, bolt data and cut back. m_NAStandard is set before the uniform-load
        /// resistances are read because that call takes it.
        /// </summary>
        private void setDefaultValues(bool bUsedForChecking)
        {
            string strWeldElectrode;
            int nNAStandardIDL;
            int nUFLType;
            int nMomentType;
            int nBoltThreadCondition;

            // Configuration supplies the electrode, standard id, uniform-load choice and type, a
            // moment type and the bolt check method.
            Utils.getConfigurationData(out strWeldElectrode,
                out nNAStandardIDL, out m_nDefaultUniformLoad,
                out nUFLType, out nMomentType, out m_nBoltCheckMethod);

            // Each module value falls back to the configuration value just read. Only
            // BoltThreadCondition falls back to a constant 0.
            nNAStandardIDL = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultNAStandard", nNAStandardIDL);
            m_nDefaultUniformLoad = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultUniformLoad", m_nDefaultUniformLoad);
            nUFLType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "UFLType", nUFLType);

            strWeldElectrode = (string)Utils.getJointNSAModuleSpecificData(m_joint, this, "WeldElectrode", strWeldElectrode);

            nBoltThreadCondition = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltThreadCondition", 0);
            m_nBoltCheckMethod = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltCheckMethod", m_nBoltCheckMethod);


            // Zero selects condition N and any other value selects X.
            if (nBoltThreadCondition == 0)
            {
                m_BoltThreadCondition = eBoltThreadCondition.N;
            }
            else
            {
                m_BoltThreadCondition = eBoltThreadCondition.X;
            }

            // Zero selects LRFD and any other id selects ASD.
            if (nNAStandardIDL == 0)
            {
                m_NAStandard = NAStandard.LRFD;
            }
            else
            {
                m_NAStandard = NAStandard.ASD;
            }

            // Metric stays in force if Utils.getDesignSystem leaves the ref argument unchanged.
            m_DesignSystem = DesignSystem.Metric;

            Utils.getDesignSystem(m_joint, ref m_DesignSystem);

            // Depends on the electrode name after its module override.
            m_dfFEXX = Utils.getFEXXValue(strWeldElectrode);

            // Each effort keeps 50 if no loading case with exactly three efforts is found.
            double dfEffM = 50.0, dfEffN = 50.0, dfEffT = 50.0;

            computeTheEfforts(ref dfEffM, ref dfEffN, ref dfEffT);

            // AutomaticValues 1, the default, uses a member resistance as shear with zero axial
            // force. Any other value takes T as shear and N as axial force from the loading cases
            // and ignores M.
            int nAutomaticLoadingCase = 1;

            nAutomaticLoadingCase = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "AutomaticValues", nAutomaticLoadingCase);

            double dfMPlastic, dfMElastic;

            // Always read, even when the loading-case efforts are used below.
            Utils.getBeamUniformLoadEffort((IStraightBeam)m_joint.InputObjects[0], (IStraightBeam)m_joint.InputObjects[1],
                                        m_NAStandard, out m_dfTRPlastic, out m_dfTRElastic, out m_dfVR, out dfMPlastic, out dfMElastic);

            // DefaultUniformLoad 0 takes m_dfVR. Otherwise UFLType 0 takes the plastic value and
            // any other value the elastic one.
            if (1 == nAutomaticLoadingCase)
            {
                if (m_nDefaultUniformLoad == 0)
                {
                    m_dfV = m_dfVR;
                }
                else
                {
                    if (nUFLType == 0)
                    {
                        m_dfV = m_dfTRPlastic;
                    }
                    else
                    {
                        m_dfV = m_dfTRElastic;
                    }
                }

                m_dfP = 0.0;
            }
            else
            {
                m_dfV = dfEffT;
                m_dfP = dfEffN;
            }

            double dfAngleInPlan; double dfAngleInElevation;
            double dfP2, dfV2;
            // Only the projections at the main member are kept; the second pair and both angles
            // are discarded.
            Utils.getCombinedForcesDataAtMain((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1],
                                     null, m_dfP, m_dfV, 0.0, 0.0, out m_dfP_proj, out m_dfV_proj, out dfP2, out dfV2, out dfAngleInPlan, out dfAngleInElevation);

            // Leg lengths and thickness are read after the loads; nothing above uses them.
            getAngleData();

            // Member materials are built from each member's material name.
            m_MainBeamMaterial = new Material(((IEqualPartObject)m_joint.InputObjects[0]).Material.ToString());
            m_SecBeamMaterial = new Material(((IEqualPartObject)m_joint.InputObjects[1]).Material.ToString());

            // For checking, the angle material is taken from the first created object whose role
            // name is one of the two cleat names. If none matches, it is "ASTMA36".
            if (bUsedForChecking == true)
            {
                string strAngleMaterial = "ASTMA36";

                for (int index = 0; index < m_joint.CreatedObjects.Count; index++)
                {
                    // Matching stops at the first hit.
                    if (((IRole)m_joint.CreatedObjects[index].RoleObject).Name.ToString() == "FoldedCleat#1" ||
                        ((IRole)m_joint.CreatedObjects[index].RoleObject).Name.ToString() == "Angle_Cleat#2")
                    {
                        strAngleMaterial = ((IEqualPartObject)m_joint.CreatedObjects[index]).Material.ToString();
                        break;
                    }
                }

                m_AngleMaterial = new Material(strAngleMaterial);
            }
            else
            {
                m_AngleMaterial = new Material(Utils.getDefaultSTR("C200_Material"));
            }

            // The bolt diameter, stagger and cut back are read last. computeAngleLength and the
            // bolt patterns rely on them being set here.
            m_dfHoleTolerance = Utils.getDefaultDBL("C401_HoleTolerance");
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", Utils.getDefaultDBL("C401_Diameter"));
            m_nBoltStagger = (int)Utils.getJointParameter(m_joint, "BoltsStagger", 0);
            m_dfCutBack = (double)Utils.getJointParameter(m_joint, "CutBack", Utils.getUnitDependentValue(m_joint, 10.0, 12.7));
        }

        /// <summary>
        /// Sets cope sizes for presize from parameters and member dimensions instead of measuring a
        /// body. Results are clamped to zero and may be stretched along the skew.
        /// </summary>
        private void computeCopeData4Presize()
        {
            double dfMainBeamFlangeThickness = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tf);
            double dfMainBeamWebThickness = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);
            double dfMainBeamWidth = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_W);

            double dfMainBeamHeight = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H);

            double dfSecBeamWidth = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_W);
            double dfSecBeamRootRadius = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_r);
            double dfSecBeamFlangeThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tf);
            double dfSecBeamHeight = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H);

            // Raw parameter values, to which the settings below add or subtract offsets.
            m_dfTopCopeLength = (double)Utils.getJointParameter(m_joint, "TopCopeLength", 5.0);
            m_dfTopCopeDepth = (double)Utils.getJointParameter(m_joint, "TopCopeDepth", 10.0);
            m_dfBottomCopeLength = (double)Utils.getJointParameter(m_joint, "BottomCopeLength", 5.0);
            m_dfBottomCopeDepth = (double)Utils.getJointParameter(m_joint, "BottomCopeDepth", 10.0);

            // Setting values: 1 by default; 0 leaves a length unchanged.
            int nTopCopeLengthSetting = (int)Utils.getJointParameter(m_joint, "TopCopeSetting4Length", 1);
            int nTopCopeDepthSetting = (int)Utils.getJointParameter(m_joint, "TopCopeSetting4Depth", 1);

            int nBottomCopeLengthSetting = (int)Utils.getJointParameter(m_joint, "BottomCopeSetting4Length", 1);
            int nBottomCopeDepthSetting = (int)Utils.getJointParameter(m_joint, "BottomCopeSetting4Depth", 1);

            // Both directions are asked: main relative to secondary, and secondary relative to
            // main.
            bool bMainBeamIsRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bMainBeamIsRotated, true);

            bool bSecBeamIsRotated;
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[1], (IBeam)m_joint.InputObjects[0], out bSecBeamIsRotated, true);

            double dfOffsetForCope = 0.0;

            // Length setting 1 adds the main flange outstand and takes off the cut back; 2 takes
            // off half the main web and the cut back. Example: W 200, tw 10, cut back 10, base 5.
            // Setting 1 gives 5 + 95 − 10 = 90; setting 2 gives 5 − 5 − 10 = −10, later clamped to
            // 0.
            switch (nTopCopeLengthSetting)
            {
                case 1:
                    m_dfTopCopeLength += (dfMainBeamWidth - dfMainBeamWebThickness) / 2.0 - m_dfCutBack;
                    break;
                case 2:
                    m_dfTopCopeLength -= dfMainBeamWebThickness / 2.0 + m_dfCutBack;
                    break;
            }

            // The bottom length follows the same rules with its own setting.
            switch (nBottomCopeLengthSetting)
            {
                case 1:
                    m_dfBottomCopeLength += (dfMainBeamWidth - dfMainBeamWebThickness) / 2.0 - m_dfCutBack;
                    break;
                case 2:
                    m_dfBottomCopeLength -= dfMainBeamWebThickness / 2.0 + m_dfCutBack;
                    break;
            }

            dfOffsetForCope = 0.0;

            // Depth settings take effect only when both members are rotated. Setting 0 aligns with
            // the main beam face, setting 1 with its flange underside, and setting 3 sets the depth
            // to the flange plus root radius.
            if (bMainBeamIsRotated == true)
            {
                if (bMainBeamIsRotated == false || (bMainBeamIsRotated == true && bSecBeamIsRotated == true))
                {
                    // Example: main H 300, secondary H 400, main tf 15, base depth 10. Setting 0
                    // gives 10 + 50 = 60, and setting 1 gives 10 + 50 + 15 = 75.
                    switch (nTopCopeDepthSetting)
                    {
                        case 0:
                            m_dfTopCopeDepth += -(dfMainBeamHeight - dfSecBeamHeight) / 2.0 - dfOffsetForCope;
                            break;
                        case 1:
                            m_dfTopCopeDepth += -(dfMainBeamHeight - dfSecBeamHeight) / 2 + dfMainBeamFlangeThickness - dfOffsetForCope;
                            break;
                        case 3:
                            m_dfTopCopeDepth = dfSecBeamFlangeThickness + dfSecBeamRootRadius;
                            break;
                    }
                }
            }

            if (bMainBeamIsRotated == true)
            {
                if (bMainBeamIsRotated == false || (bMainBeamIsRotated == true && bSecBeamIsRotated == true))
                {
                    switch (nBottomCopeDepthSetting)
                    {
                        case 0:
                            m_dfBottomCopeDepth += -(dfMainBeamHeight - dfSecBeamHeight) / 2.0 - dfOffsetForCope;
                            break;
                        case 1:
                            m_dfBottomCopeDepth += -(dfMainBeamHeight - dfSecBeamHeight) / 2.0 + dfMainBeamFlangeThickness - dfOffsetForCope;
                            break;
                        case 3:
                            m_dfBottomCopeDepth = dfSecBeamFlangeThickness + dfSecBeamRootRadius;
                            break;
                    }
                }
            }

            // TopCope and BottomCope decide below which copes survive.
            int nTopCope = (int)Utils.getJointParameter(m_joint, "TopCope", 0);
            int nBottomCope = (int)Utils.getJointParameter(m_joint, "BottomCope", 0);

            // When the members are not both rotated, a TopCope or BottomCope of 0 removes that
            // cope.
            if (bMainBeamIsRotated == false || (bMainBeamIsRotated == true && bSecBeamIsRotated == false))
            {
                if (nTopCope == 0)
                {
                    m_dfTopCopeLength = 0.0;
                    m_dfTopCopeDepth = 0.0;
                }

                if (nBottomCope == 0)
                {
                    m_dfBottomCopeLength = 0.0;
                    m_dfBottomCopeDepth = 0.0;
                }
            }

            // Any TopCope or BottomCope value other than 0 and 1 removes that cope in every case.
            if (nTopCope != 0 && nTopCope != 1)
            {
                m_dfTopCopeLength = 0.0;
                m_dfTopCopeDepth = 0.0;
            }

            if (nBottomCope != 0 && nBottomCope != 1)
            {
                m_dfBottomCopeLength = 0.0;
                m_dfBottomCopeDepth = 0.0;
            }

            // Negative results from the offsets above are clamped to zero.
            if (m_dfTopCopeLength < 0.0)
            {
                m_dfTopCopeLength = 0.0;
            }

            if (m_dfTopCopeDepth < 0.0)
            {
                m_dfTopCopeDepth = 0.0;
            }

            if (m_dfBottomCopeLength < 0.0)
            {
                m_dfBottomCopeLength = 0.0;
            }

            if (m_dfBottomCopeDepth < 0.0)
            {
                m_dfBottomCopeDepth = 0.0;
            }

            // CopeAlignment 1 stretches each existing cope along the skew: length / sin + half the
            // secondary width / tan. Example: length 90, width 200 at 60° gives 90 × 1.1547 + 100
            // × 0.5774 ≈ 161.7.
            int nCopeAlignment = (int)Utils.getJointParameter(m_joint, "CopeAlignment", 0);
            if(nCopeAlignment == 1)
            {
                double dAngleRight;
                double dAngleLeft;
                double dAngle = getAngles(out dAngleLeft, out dAngleRight);

                if(m_dfTopCopeLength > 0.000001 && m_dfTopCopeDepth > 0.000001)
                {
                    // A cope is stretched only when both its length and depth exceed 1e-6, so a
                    // removed cope stays zero.
                    m_dfTopCopeLength = m_dfTopCopeLength * (1.0 / System.Math.Sin(dAngle)) + (dfSecBeamWidth / 2.0) * (1.0 / System.Math.Tan(dAngle));
                }

                if (m_dfBottomCopeLength > 0.000001 && m_dfBottomCopeDepth > 0.000001)
                {
                    m_dfBottomCopeLength = m_dfBottomCopeLength * (1.0 / System.Math.Sin(dAngle)) + (dfSecBeamWidth / 2.0) * (1.0 / System.Math.Tan(dAngle));
                }
            }
        }

        /// <summary>
        /// Passes eight parameter names to Utils.useSituationParameter. It runs between writing the
        /// general presize values and reading BoltsDiameter back, so whatever it leaves in these
        /// parameters is what the patterns are built from.
        /// </summary>
        private void setSituationPresizeValues()
        {
            Utils.useSituationParameter(m_joint, "BoltsStandard");
            Utils.useSituationParameter(m_joint, "BoltsMaterial");
            Utils.useSituationParameter(m_joint, "BoltsSet");
            Utils.useSituationParameter(m_joint, "BoltsDiameter");
            Utils.useSituationParameter(m_joint, "NoAngles");
            Utils.useSituationParameter(m_joint, "WeldedAt");
            Utils.useSituationParameter(m_joint, "BoltsStagger");
            Utils.useSituationParameter(m_joint, "CutBack");
        }

        /// <summary>
        /// Writes general presize values for the secondary member's mapped nominal depth when the
        /// lookup finds them. It then computes copes from parameters, sets the clear height, and
        /// builds both patterns.
        /// </summary>
        private void SetPresizeValues(out RectangularBoltPattern BoltPatternOnMain, out RectangularBoltPattern BoltPatternOnSec)
        {
            double dfGeneralBoltDim;
            // The depth is mapped in the current design system before the lookup.
            double dfMappedDepth = Utils.getMappedNominalDepth((IBeam)m_joint.InputObjects[1], m_DesignSystem);
            int nNoOfBolts;
            double dfGeneralSetoutDist;
            // On a hit it writes the diameter, the first-group rows (total minus second-group
            // rows), set-out mode 1 and the set-out distance. Example: 5 bolts with 2 in group 2
            // writes 3 first-group rows.
            if (true == DbUtils.getGeneralPresizeValues(dfMappedDepth, out dfGeneralBoltDim, out nNoOfBolts, out dfGeneralSetoutDist))
            {
                m_joint.SetJointParam(dfGeneralBoltDim, "BoltsDiameter");
                m_dfBoltDiameter = dfGeneralBoltDim;

                int nSecGrNoRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr2", 0);
                // The second group's row count is kept as it is.
                m_joint.SetJointParam(nNoOfBolts - nSecGrNoRows, "VertNoBoltsGr1");

                m_joint.SetJointParam(1, "VertSetOut");

                m_joint.SetJointParam(dfGeneralSetoutDist, "VertSetOutDist");
            }

            setSituationPresizeValues();

            // Read back so the joint parameter wins. Without a lookup hit, the value from
            // setDefaultValues stays unless the parameter holds another.
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", m_dfBoltDiameter);

            // Copes must exist before the clear height and the secondary row offsets below use
            // them.
            computeCopeData4Presize();

            // Clear height is the profile height minus both cope depths: 400 − 30 − 0 = 370.
            m_dfSecBeamMinHeight = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_H) - m_dfTopCopeDepth - m_dfBottomCopeDepth;

            // Both patterns use the m_dfBoltDiameter just read.
            getBoltPatternOnMainBeam(out BoltPatternOnMain);

            getBoltPatternOnSecBeam(out BoltPatternOnSec);
        }

        /// <summary>
        /// Increases the bolt diameter until the bolt check on one leg passes or no larger size is
        /// available. The status starts as error so the loop runs at least once. Each pass rebuilds
        /// the pattern from the joint, so the new diameter takes effect. The final pattern is
        /// handed back through the ref argument.
        /// </summary>
        private eJointStatus presizeBolts(JointDesignReport Report, ref RectangularBoltPattern BoltPattern, bool bBoltsOnMain)
        {
            // Starting from error makes the while loop run at least once.
            eJointStatus status = eJointStatus.IDPL_STATUS_ERROR;

            double[] dfFu = new double[2];
            double[] dfThickn = new double[2];

            // The chapter key follows bBoltsOnMain.
            string strChapterTitle = "JCheck_BoltCheckingOnMain";

            if (bBoltsOnMain == false)
            {
                strChapterTitle = "JCheck_BoltCheckingOnSecondary";
            }

            // The starting row count and diameter are kept for restoring after a search that fails
            // throughout.
            int nNumberOfRows = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1", 3);
            double dfBoltDiameter = m_dfBoltDiameter;
            string strBoltsSTandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
            string strBoltsSet = (string)Utils.getJointParameter(m_joint, "BoltsSet", Utils.getDefaultSTR("C401_Garnitur"));
            string strBoltsMaterial = (string)Utils.getJointParameter(m_joint, "BoltsMaterial", Utils.getDefaultSTR("C401_Material"));

            // Index 1 starts as the secondary web; the main side replaces it with the main bearing
            // thickness and the main member's Fu.
            dfThickn[0] = m_dfAngleThickness;
            dfThickn[1] = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);
            dfFu[0] = m_AngleMaterial.Fu;

            if (bBoltsOnMain == true)
            {
                dfFu[1] = m_MainBeamMaterial.Fu;
                dfThickn[1] = getMainBeamBearingThickness();
            }
            else
            {
                dfFu[1] = m_SecBeamMaterial.Fu;
            }

            double dfAngle = 0.0;
            // The secondary bolts' offset takes the cut back along the skew, as checkBoltsOnSec does.
            double dAngleLeft, dAngleRight;
            int nAlignToSlope;
            // The force angle is needed only on the secondary side. On the main side dfAngle stays
            // zero, as in checkBoltsOnMain.
            if (bBoltsOnMain == false)
            {
                nAlignToSlope = (int)Utils.getJointParameter(m_joint, "AlignToSlope", 0);
                if (nAlignToSlope == 0)
                {
                    Utils.getCombinedForcesAngleAtSecondary((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1],
                                                            false, m_dfP, m_dfV, out dfAngle);
                }
                else
                {
                    Utils.getCombinedForcesAngleAtSecondary((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1],
                                                            true, m_dfP, m_dfV, out dfAngle);
                }
            }

            // Cleared by Utils.getNextAvailableBoltDiameter when no larger size exists, which ends
            // the loop after that pass.
            bool bChangeBoltDiameter = true;
            // Tries are written to a scratch report. Only its last chapter and capacity values are
            // copied to Report at the end, so failed tries stay out of the final report.
            JointDesignReport currentReport = new JointDesignReport(new UnitsManager(m_joint.Units));
            currentReport.Name = Prompts.Instance["CurrentReport"];

            //bolt diameter presizing
            while (status != eJointStatus.IDPL_STATUS_OK && bChangeBoltDiameter != false)
            {
                // The pattern builders read m_dfBoltDiameter, which the previous failed pass
                // increased.
                if (bBoltsOnMain == true)
                {
                    getBoltPatternOnMainBeam(out BoltPattern);
                }
                else
                {
                    getBoltPatternOnSecBeam(out BoltPattern);
                }

                // Each try adds a chapter and resets the capacity values, so only the latest try
                // counts.
                currentReport.AddChapter(Prompts.Instance[strChapterTitle]);
                currentReport.ConnectionCapacity.resetValues();

                BoltStrengthCheck boltCheck = new BoltStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), currentReport,
                                                                    m_NAStandard, m_DesignSystem, BoltPattern, dfFu, dfThickn, bBoltsOnMain, dfAngle);
                // Marks the check as a presize run rather than a check of a finished joint.
                boltCheck.UsedForChecking = false;
                boltCheck.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1);
                boltCheck.BoltVerticalTopOffset[0] = 0.0;

                if (bBoltsOnMain == false)
                {
                    boltCheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);
                }
                else
                {
                    boltCheck.BoltVerticalTopOffset[1] = 0.0;
                }

                boltCheck.BoltHorizontalLeftOffset[0] = 0.0;

                if (bBoltsOnMain == true)
                {
                    boltCheck.BoltHorizontalLeftOffset[1] = 0.0;
                }
                else
                {
                    boltCheck.BoltHorizontalLeftOffset[1] = -1.0 * (m_dfCutBack * (1.0 / Math.Sin(getAngles(out dAngleLeft, out dAngleRight))));
                    boltCheck.UseElasticMethod = m_nBoltCheckMethod;
                }

                boltCheck.ThreadCondition = m_BoltThreadCondition;
                boltCheck.BoltStandard = strBoltsSTandard;

                // The main branch repeats checkBoltsOnMain: conditions first, then the row offset,
                // shear, and the combined check for positive projected axial force.
                if (bBoltsOnMain == true)
                {
                    if (m_dfP_proj < 0.0 || Utils.Equals(m_dfP_proj, 0.0))
                    {
                        boltCheck.OnlyShearForceExists = true;
                    }
                    //should do this because the call of the function Check bellow must not perform all operations
                    boltCheck.VerfiyConditions = false;
                    status = (boltCheck.VerifyConditions() == VERIFY_CONDITIONS_ERC.VCE_OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                    boltCheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);

                    //preform check at combined forces
                    if (status == eJointStatus.IDPL_STATUS_OK)
                    {
                        status = (boltCheck.Check(m_dfV_proj, 0.0, 0.0, 0.0) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                    }
                    else
                    {
                        boltCheck.Check(m_dfV_proj, 0.0, 0.0, 0.0);
                    }

                    //only if P_proj > 0 
                    if (m_dfP_proj > 0.0 && Utils.Equals(m_dfP_proj, 0.0) == false)
                    {
                        if (status == eJointStatus.IDPL_STATUS_OK)
                        {
                            status = (boltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                        }
                        else
                        {
                            boltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                        }
                    }
                }
                else
                {
                    // The secondary branch repeats checkBoltsOnSec: one call with the resultant
                    // and the projections.
                    if (m_dfP_proj < 0.0 || Utils.Equals(m_dfP_proj, 0.0))
                    {
                        boltCheck.OnlyShearForceExists = true;
                    }
                    //preform check at combined forces
                    status = (boltCheck.Check(System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP)), m_dfP_proj, m_dfV_proj, m_dfV) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                }

                // After a failure the next available size for the standard, set and material is
                // asked for and written both to the joint and to the field.
                if (status != eJointStatus.IDPL_STATUS_OK)
                {
                    // The next size is looked up from m_dfBoltDiameter, which the previous pass
                    // updated, so the sizes climb one step per pass.
                    BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(strBoltsSTandard, strBoltsSet, strBoltsMaterial, m_dfBoltDiameter, out bChangeBoltDiameter);
                    m_joint.SetJointParam(BoltPattern.BoltDiameter, "BoltsDiameter");
                    m_dfBoltDiameter = BoltPattern.BoltDiameter;
                }
            }

            //the calculation with biggest bolt diameter was unsuccesfull, so it is returning to the initial value and should be changed manually
            if (status != eJointStatus.IDPL_STATUS_OK)
            {
                // Restores the starting diameter and row count. The repeat check below then runs
                // on the restored pattern, so the copied chapter shows the starting layout rather
                // than the largest diameter tried.
                m_joint.SetJointParam(dfBoltDiameter, "BoltsDiameter");
                m_dfBoltDiameter = dfBoltDiameter;
                m_joint.SetJointParam(nNumberOfRows, "VertNoBoltsGr1");
                BoltPattern.BoltDiameter = dfBoltDiameter;

                // The pattern is rebuilt from the restored field so the repeat check sees the
                // starting diameter.
                if (bBoltsOnMain == true)
                {
                    getBoltPatternOnMainBeam(out BoltPattern);
                }
                else
                {
                    getBoltPatternOnSecBeam(out BoltPattern);
                }

                // The repeat check adds its own chapter; that chapter is the one copied to Report.
                currentReport.AddChapter(Prompts.Instance[strChapterTitle]);
                currentReport.ConnectionCapacity.resetValues();

                BoltStrengthCheck boltCheck = new BoltStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), currentReport,
                                                                    m_NAStandard, m_DesignSystem, BoltPattern, dfFu, dfThickn, bBoltsOnMain, dfAngle);
                boltCheck.UsedForChecking = false;
                boltCheck.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1);
                boltCheck.BoltVerticalTopOffset[0] = 0.0;
                if (bBoltsOnMain == false)
                {
                    boltCheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);
                }
                else
                {
                    boltCheck.BoltVerticalTopOffset[1] = 0.0;
                }

                boltCheck.BoltHorizontalLeftOffset[0] = 0.0;
                if (bBoltsOnMain == true)
                {
                    boltCheck.BoltHorizontalLeftOffset[1] = 0.0;
                }
                else
                {
                    boltCheck.BoltHorizontalLeftOffset[1] = -1.0 * (m_dfCutBack * (1.0 / Math.Sin(getAngles(out dAngleLeft, out dAngleRight))));
                    boltCheck.UseElasticMethod = m_nBoltCheckMethod;
                }

                boltCheck.ThreadCondition = m_BoltThreadCondition;
                boltCheck.BoltStandard = strBoltsSTandard;

                if (bBoltsOnMain == true)
                {
                    if (m_dfP_proj < 0.0 || Utils.Equals(m_dfP_proj, 0.0))
                    {
                        boltCheck.OnlyShearForceExists = true;
                    }
                    //should do this because the call of the function Check bellow must not perform all operations
                    boltCheck.VerfiyConditions = false;
                    status = (boltCheck.VerifyConditions() == VERIFY_CONDITIONS_ERC.VCE_OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                    boltCheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);

                    //preform check at combined forces
                    if (status == eJointStatus.IDPL_STATUS_OK)
                    {
                        status = (boltCheck.Check(m_dfV_proj, 0.0, 0.0, 0.0) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                    }
                    else
                    {
                        boltCheck.Check(m_dfV_proj, 0.0, 0.0, 0.0);
                    }

                    //only if P_proj > 0 
                    if (m_dfP_proj > 0.0 && Utils.Equals(m_dfP_proj, 0.0) == false)
                    {
                        if (status == eJointStatus.IDPL_STATUS_OK)
                        {
                            status = (boltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                        }
                        else
                        {
                            boltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                        }
                    }
                }
                else
                {
                    if (m_dfP_proj < 0.0 || Utils.Equals(m_dfP_proj, 0.0))
                    {
                        boltCheck.OnlyShearForceExists = true;
                    }
                    //preform check at combined forces
                    status = (boltCheck.Check(System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP)), m_dfP_proj, m_dfV_proj, m_dfV) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                }
            }
            else
            {
                // On success the last tried diameter is kept in the field and written to the
                // joint.
                m_dfBoltDiameter = BoltPattern.BoltDiameter;
                m_joint.SetJointParam(m_dfBoltDiameter, "BoltsDiameter");
            }

            // Capacity values are merged from the scratch report, then a chapter is added to
            // Report and replaced by the scratch report's last chapter, so Report gains one bolt
            // chapter.
            Report.ConnectionCapacity.setNecessaryValuesFrom(currentReport.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance[strChapterTitle]);
            Report.Chapter[Report.Chapter.Length - 1] = currentReport.Chapter[currentReport.Chapter.Length - 1];

            return status;
        }

        /// <summary>
        /// Sizes the weld on one leg. It starts from the default or stored size, raises it at once
        /// to an estimate from the load, then grows it in fixed steps for up to ten tries. A
        /// passing size is written to the joint; if none passes, the starting size is written
        /// instead.
        /// </summary>
        private eJointStatus presizeWeld(JointDesignReport Report, bool bWeldOnMain)
        {
            eJointStatus status = eJointStatus.IDPL_STATUS_NOTDONE;
            // The default C800_Thickness setting, replaced below by the stored WeldSize parameter
            // for the chosen leg when it exists.
            double dfWeldSize = Utils.getDefaultDBL("C800_Thickness");

            double dfLengh;
            // Same lengths as the weld checks: angle length plus twice the main leg, or plus twice
            // the secondary leg less the cut back.
            if (bWeldOnMain)
            {
                dfLengh = m_dfAngleLength + 2.0 * m_dfLegLengthOnMain;
            }
            else
            {
                dfLengh = m_dfAngleLength + 2.0 * (m_dfLegLengthOnSec - m_dfCutBack);
            }

            int nNumberOfWelds = 1;
            double[] dfFu = new double[2];
            double[] dfLoopedThickness = new double[2];

            dfLoopedThickness[0] = m_dfAngleThickness;
            // The looped thickness is the web of the member on the chosen side.
            dfLoopedThickness[1] = ((IBeam)m_joint.InputObjects[bWeldOnMain ? 0 : 1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);

            int nNumberOfIdenticalConnObjs;
            // NoAngles 0 means two identical angles.
            nNumberOfIdenticalConnObjs = (int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1;

            bool bWebWeld = false;
            string strReportTitle;

            // Materials, report title and stored size all follow the chosen leg.
            if (bWeldOnMain == true)
            {
                dfFu[0] = m_AngleMaterial.Fu;
                dfFu[1] = m_MainBeamMaterial.Fu;
                strReportTitle = "JCheck_WeldCheckingOnMain";
                dfWeldSize = (double)Utils.getJointParameter(m_joint, "WeldSizeMain", dfWeldSize);
            }
            else
            {
                dfFu[0] = m_AngleMaterial.Fu;
                dfFu[1] = m_SecBeamMaterial.Fu;
                strReportTitle = "JCheck_WeldCheckingOnSecondary";
                dfWeldSize = (double)Utils.getJointParameter(m_joint, "WeldSizeSec", dfWeldSize);

                // The web weld option is used only on the secondary side with two angles, as in
                // checkWeldOnSec.
                if (nNumberOfIdenticalConnObjs == 2)
                {
                    bWebWeld = true;
                }
            }

            //presizing for the required throat, practicly allow small welds pass a check
            double dfThroat = dfWeldSize;
            // dfThroat keeps the starting size, which is written back if no try passes.
            double dfAppliedLoad = 0.0;

            // The estimate divides the resultant by the capacity per unit size: φ · n · 0.60 ·
            // FEXX · cos45° · L with φ 0.75 for LRFD, or without φ and divided by Ω 2.00 for ASD.
            // Example LRFD: resultant 100000, FEXX 480, L 350 gives a denominator of about 53458
            // and a size of about 1.87.
            if (m_NAStandard == NAStandard.LRFD)
            {
                double dfPhi = 0.75;
                dfAppliedLoad = System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP)) / (dfPhi * nNumberOfWelds * 0.60 * m_dfFEXX * System.Math.Cos(45.0 * Math.PI / 180.0) * dfLengh);
            }
            else
            {
                double dfOmega = 2.00;
                dfAppliedLoad = System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP)) / (nNumberOfWelds * 0.60 * m_dfFEXX * System.Math.Cos(45.0 * Math.PI / 180.0) * dfLengh / dfOmega);
            }

            // The estimate only raises the size and never lowers the default.
            if (dfWeldSize < dfAppliedLoad)
            {
                dfWeldSize = dfAppliedLoad;
            }

            // The try counter caps the loop at ten passes.
            int nCounter = 0;
            JointDesignReport currentReport = new JointDesignReport(new UnitsManager(m_joint.Units));
            currentReport.Name = Prompts.Instance["CurrentReport"];

            // Each pass adds a chapter to the scratch report and resets its capacity values, as
            // presizeBolts does.
            while (status != eJointStatus.IDPL_STATUS_OK && nCounter < 10)
            {
                currentReport.AddChapter(Prompts.Instance[strReportTitle]);
                currentReport.ConnectionCapacity.resetValues();
                WeldStrengthCheck weldCheck = new WeldStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), currentReport, m_NAStandard, m_DesignSystem, dfLengh, dfWeldSize, m_dfFEXX, nNumberOfWelds, dfLoopedThickness, dfFu, bWebWeld);
                weldCheck.NumberOfIdenticalConnObjs = nNumberOfIdenticalConnObjs;

                status = (weldCheck.Check(System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP))) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);
                if (status != eJointStatus.IDPL_STATUS_OK)
                {
                    // A failure adds 1 in the metric system or 1/16 × 25.4 otherwise. Over ten
                    // tries the size can grow by up to ten steps.
                    if (m_DesignSystem == DesignSystem.Metric)
                    {
                        dfWeldSize++;
                    }
                    else
                    {
                        dfWeldSize += 1.0 / 16.0 * 25.4;
                    }
                }

                nCounter++;
            }

            if (status != eJointStatus.IDPL_STATUS_OK)
            {   //make once more the check with the desired weld size
                // After ten failures the last size is checked once more for the report, but the
                // joint receives the starting size, not the last one tried.
                currentReport.AddChapter(Prompts.Instance[strReportTitle]);
                currentReport.ConnectionCapacity.resetValues();
                WeldStrengthCheck weldCheck = new WeldStrengthCheck(NAJoints.ClipAngleSkewed, new UnitsManager(m_joint.Units), currentReport, m_NAStandard, m_DesignSystem, dfLengh, dfWeldSize, m_dfFEXX, nNumberOfWelds, dfLoopedThickness, dfFu, bWebWeld);
                weldCheck.NumberOfIdenticalConnObjs = nNumberOfIdenticalConnObjs;

                status = (weldCheck.Check(System.Math.Sqrt((m_dfV * m_dfV) + (m_dfP * m_dfP))) == VerifyStatus.OK ? eJointStatus.IDPL_STATUS_OK : eJointStatus.IDPL_STATUS_ERROR);

                // The stored size goes to the parameter of the chosen leg.
                if (bWeldOnMain == true)
                {
                    m_joint.SetJointParam(dfThroat, "WeldSizeMain");
                }
                else
                {
                    m_joint.SetJointParam(dfThroat, "WeldSizeSec");
                }
            }
            else
            {
                // On success the passing size is stored.
                if (bWeldOnMain == true)
                {
                    m_joint.SetJointParam(dfWeldSize, "WeldSizeMain");
                }
                else
                {
                    m_joint.SetJointParam(dfWeldSize, "WeldSizeSec");
                }
            }

            // Same merging as presizeBolts: capacity values are copied, then the last scratch
            // chapter replaces the chapter just added.
            Report.ConnectionCapacity.setNecessaryValuesFrom(currentReport.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance[strReportTitle]);
            Report.Chapter[Report.Chapter.Length - 1] = currentReport.Chapter[currentReport.Chapter.Length - 1];

            return status;
        }

        /// <summary>
        /// Fills M, N and T from the joint's loading cases. The first pass takes the case named
        /// SimpleMaxTorsor. When detailed torsors are used, a second pass then takes every other
        /// case, so the last other case with three efforts wins. Cases without exactly three
        /// efforts are skipped. An exception ends its pass and keeps the values found so far.
        /// </summary>
        private void computeTheEfforts(ref double dfEffM, ref double dfEffN, ref double dfEffT)
        {
            // Read before either pass and decides whether the second pass reads anything.
            bool bUsedetailedtorsors = m_joint.UseDetailedTorsors;
            IJointLoadingCases LoadingCasesList = m_joint.GetJointNSAModuleLoadingCases(this);

            try
            {
                // A null or empty list leaves the incoming values, 50 each from setDefaultValues.
                if (LoadingCasesList != null && LoadingCasesList.Count > 0)
                {
                    for (int index = 0; index < LoadingCasesList.Count; index++)
                    {
                        IJointLoadingCase CurrentLoadingCase = (IJointLoadingCase)LoadingCasesList[index];
                        IJointEfforts CurrentEffortsList = CurrentLoadingCase.JointEfforts;

                        string strCurrentLdCaseName = CurrentLoadingCase.Name;
                        string strToCompareLdCaseName = "SimpleMaxTorsor";

                        // The name must match exactly.
                        if (CurrentEffortsList != null && strCurrentLdCaseName == strToCompareLdCaseName)
                        {
                            if (CurrentEffortsList.Count == 3)
                            {
                                // Efforts are read by position: index 0 goes to M, 1 to N and 2 to
                                // T.
                                dfEffM = (double)((IJointEffort)CurrentEffortsList[0]).value;
                                dfEffN = (double)((IJointEffort)CurrentEffortsList[1]).value;
                                dfEffT = (double)((IJointEffort)CurrentEffortsList[2]).value;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Runs even when the first pass threw.
            try
            {
                LoadingCasesList = m_joint.GetJointNSAModuleLoadingCases(this);

                // Without detailed torsors only the SimpleMaxTorsor values from the first pass
                // remain.
                if (bUsedetailedtorsors == true)
                {
                    if (LoadingCasesList != null && LoadingCasesList.Count > 0)
                    {
                        for (int index = 0; index < LoadingCasesList.Count; index++)
                        {
                            IJointLoadingCase CurrentLoadingCase = (IJointLoadingCase)LoadingCasesList[index];
                            IJointEfforts CurrentEffortsList = CurrentLoadingCase.JointEfforts;

                            string strCurrentLdCaseName = CurrentLoadingCase.Name;
                            string strToCompareLdCaseName = "SimpleMaxTorsor";

                            // Every case other than SimpleMaxTorsor overwrites the values in turn.
                            if (CurrentEffortsList != null && strCurrentLdCaseName != strToCompareLdCaseName)
                            {
                                if (CurrentEffortsList.Count == 3)
                                {
                                    dfEffM = (double)((IJointEffort)CurrentEffortsList[0]).value;
                                    dfEffN = (double)((IJointEffort)CurrentEffortsList[1]).value;
                                    dfEffT = (double)((IJointEffort)CurrentEffortsList[2]).value;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the formatter that GenericString returns, adds a chapter naming the standard,
        /// and adds one section for each member's profile run name and id. It must run before
        /// setConnectionCappacity.
        /// </summary>
        private void setInputBeamData(JointDesignReport Report)
        {
            // Built for the joint's units; every later formatting call uses it.
            m_UnitFormattableString = new UnitFormattableString(new UnitsManager(m_joint.Units));

            if (m_NAStandard == NAStandard.LRFD)
            {
                Report.AddChapter(Prompts.Instance["Standard_LRFD"]);
            }
            else
            {
                Report.AddChapter(Prompts.Instance["Standard_ASD"]);
            }

            // The same two variables are reused for the main and the secondary member.
            string strBeamType = "";
            string strBeamName = "";

            strBeamName = Utils.GetAstID(m_joint, (IBeam)m_joint.InputObjects[0]);
            strBeamType = ((IBeam)m_joint.InputObjects[0]).getProfType().getRunname();

            Report.AddSection(GenericString.Format(Prompts.Instance["MainBeam"], strBeamType, strBeamName));

            strBeamName = Utils.GetAstID(m_joint, (IBeam)m_joint.InputObjects[1]);
            strBeamType = ((IBeam)m_joint.InputObjects[1]).getProfType().getRunname();

            Report.AddSection(GenericString.Format(Prompts.Instance["SecondaryBeam"], strBeamType, strBeamName));
        }

        /// <summary>
        /// Writes one gauge preset to the joint: WeldedAt, back marks with their set-out modes,
        /// bolt columns, spacings, angle thickness and leg lengths. Of the fields, only
        /// m_dfAngleThickness changes.
        /// </summary>
        private void setGaugeValues(int nGaugeType, bool bColumnBeamSitation)
        {
            string strAngleType;
            string strAngleSize;
            int nLegOrientation;
            int nWeldedAt;
            int nBackMarkSameOnBothBeams;
            double dfMainHorizBackMarkDist;
            double dfSecHorizBackMarkDist;
            int nMainNoBoltsHoriz;
            int nSecNoBoltsHoriz;
            double dfHorizSpacingMain;
            double dfHorizSpacingSec;
            // All preset values come from Utils for the given gauge type.
            Utils.GetGaugeValues4ClipAngles(nGaugeType, out strAngleType, out strAngleSize,
                                                out nLegOrientation,
                                                out nWeldedAt, out nBackMarkSameOnBothBeams,
                                                out dfMainHorizBackMarkDist, out dfSecHorizBackMarkDist,
                                                out nMainNoBoltsHoriz, out nSecNoBoltsHoriz,
                                                out dfHorizSpacingMain, out dfHorizSpacingSec);

            // WeldedAt is overwritten by the preset, so the presize checks follow the preset's
            // welding.
            m_joint.SetJointParam(nWeldedAt, "WeldedAt");

            bool bIsRotated;
            // Decides whether the column's gauge lines apply below.
            Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bIsRotated, true);

            // When the preset wants the same back mark on both members and a column is not
            // rotated, the back mark follows the column's gauge line distance if that distance is
            // positive.
            if (nBackMarkSameOnBothBeams == 1)
            {
                if (bColumnBeamSitation == true && bIsRotated == false)
                {
                    double dfDistToOptGaugeLine;
                    Utils.GetGaugeLinesDist((IBeam)m_joint.InputObjects[0], out dfDistToOptGaugeLine, false);
                    if (dfDistToOptGaugeLine > 0.0 && Utils.Equals(dfDistToOptGaugeLine, 0.0) == false)
                    {
                        dfMainHorizBackMarkDist = dfDistToOptGaugeLine;
                    }

                    // Bolt columns are capped at the column's number of gauge lines, or at 1 when
                    // it has none.
                    int nTotalNoGaugeLines = Utils.getNumberOfGaugeLines((IBeam)m_joint.InputObjects[0]);

                    if (nMainNoBoltsHoriz > nTotalNoGaugeLines)
                    {
                        if (nTotalNoGaugeLines > 0)
                        {
                            nMainNoBoltsHoriz = nTotalNoGaugeLines;
                        }
                        else
                        {
                            nMainNoBoltsHoriz = 1;
                        }
                    }
                }
            }


            // With two angles the back mark is stored as a total with set-out 1, which
            // getBoltPatternOnMainBeam later reduces by the web and halves. With one angle half is
            // stored with set-out 0. Example: 100 is stored as 100 or as 50.
            int nNumberOfIdenticalConnObjs = (int)Utils.getJointParameter(m_joint, "NoAngles", 0) == 0 ? 2 : 1;

            if (nNumberOfIdenticalConnObjs == 2)
            {
                m_joint.SetJointParam(dfMainHorizBackMarkDist, "MainHorizBackMark");
                m_joint.SetJointParam(1, "HorizSetOutMain");
            }
            else
            {
                dfMainHorizBackMarkDist *= 0.5;
                m_joint.SetJointParam(dfMainHorizBackMarkDist, "MainHorizBackMark");
                m_joint.SetJointParam(0, "HorizSetOutMain");
            }

            // The secondary back mark is always stored with set-out 0, so no cut back is added to
            // it.
            m_joint.SetJointParam(dfSecHorizBackMarkDist, "SecHorizBackMark");
            m_joint.SetJointParam(0, "HorizSetOutSec");


            // Column counts and spacings go to the joint unchanged.
            m_joint.SetJointParam(nMainNoBoltsHoriz, "NoBoltsMainHoriz");
            m_joint.SetJointParam(nSecNoBoltsHoriz, "NoBoltsSecHoriz");

            m_joint.SetJointParam(dfHorizSpacingMain, "MainHorizSpacing");
            m_joint.SetJointParam(dfHorizSpacingSec, "SecHorizSpacing");


            // A profile object for the preset's angle type and size supplies the angle dimensions.
            ProfType ProfileToGetAnglesFrom = new ProfType();
            ProfileToGetAnglesFrom.createProfType(strAngleType, strAngleSize);

            // The angle thickness is taken as the profile's tf and written both to the field and
            // to the joint.
            m_dfAngleThickness = ProfileToGetAnglesFrom.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.PROFCD_tf);
            m_joint.SetJointParam(m_dfAngleThickness, "AngleThickness");
            // Leg orientation 1 puts the profile's H on the main leg and W on the secondary leg;
            // any other value does the reverse.
            if (nLegOrientation == 1)
            {
                m_joint.SetJointParam(ProfileToGetAnglesFrom.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.PROFCD_H), "MainLegLength");
                m_joint.SetJointParam(ProfileToGetAnglesFrom.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.PROFCD_W), "SecLegLength");
            }
            else
            {
                m_joint.SetJointParam(ProfileToGetAnglesFrom.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.PROFCD_W), "MainLegLength");
                m_joint.SetJointParam(ProfileToGetAnglesFrom.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.PROFCD_H), "SecLegLength");
            }
        }

        /// <summary>
        /// Accepts a preset when the main leg leaves enough edge distance past the last bolt column
        /// and, for a column, when two legs plus the secondary web fit into the main member's
        /// available dimension.
        /// </summary>
        private bool verifySituation4Presize(bool bMainBeamIsColumn)
        {
            bool bSituationIsOk = true;

            // Reads the leg lengths setGaugeValues has just written.
            getAngleData();
            double dAngleRight;
            double dAngleLeft;
            double dAngle = getAngles(out dAngleLeft, out dAngleRight);

            // The bolt diameter is read again because the required edge distance depends on it.
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", Utils.getDefaultDBL("C401_Diameter"));

            // The web thickness of the secondary member (index 1): the web the two angles straddle.
            double dfSecBeamWebThickness = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.PROFCD_tw);
            // Same back mark rule as getBoltPatternOnMainBeam, but without the clearance.
            double dfMainHorizBackMarkDist = (double)Utils.getJointParameter(m_joint, "MainHorizBackMark", Utils.getUnitDependentValue(m_joint, 100.0, 101.6));
            if (1 == (int)Utils.getJointParameter(m_joint, "HorizSetOutMain", 1))
            {
                dfMainHorizBackMarkDist -= dfSecBeamWebThickness * (1.0 / Math.Sin(dAngle));
                dfMainHorizBackMarkDist *= 0.5;
            }

            int nMainNoBoltsHoriz = (int)Utils.getJointParameter(m_joint, "NoBoltsMainHoriz", 1);
            double dfHorizSpacingMain = (double)Utils.getJointParameter(m_joint, "MainHorizSpacing", Utils.getUnitDependentValue(m_joint, 50.0, 50.8));

            // Remaining edge distance. Example: leg 100, back mark 46 and one column leave 54.
            double dfMainBeamSideDistance = m_dfLegLengthOnMain - dfMainHorizBackMarkDist - dfHorizSpacingMain * (nMainNoBoltsHoriz - 1);

            double dfCalculatedBoltSideDistances;

            // The required distance is 1.75 diameters passed to Utils.roundValueUp, with step 5 in
            // the metric system or 3.175 otherwise. Example: a diameter of 20 gives 35.
            if (m_DesignSystem == DesignSystem.Metric)
            {
                dfCalculatedBoltSideDistances = Utils.roundValueUp(1.75 * m_dfBoltDiameter, 5.0);
            }
            else
            {
                dfCalculatedBoltSideDistances = Utils.roundValueUp(1.75 * m_dfBoltDiameter, 3.175);
            }

            // A distance equal to the requirement within tolerance is accepted.
            if (dfCalculatedBoltSideDistances > dfMainBeamSideDistance && Utils.Equals(dfMainBeamSideDistance, dfCalculatedBoltSideDistances) == false)
            {
                bSituationIsOk = false;
            }

            // The fit test applies only when the main member is a column.
            if (bMainBeamIsColumn == true)
            {
                double dfBeamDim;
                bool bIsRotated;
                Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[0], (IBeam)m_joint.InputObjects[1], out bIsRotated, true);

                ProfileData BeamData = new ProfileData();
                Utils.setProfileData((IBeam)m_joint.InputObjects[0], ref BeamData);

                // A rotated column is measured as H − 2 × tf, otherwise as its width W. Example: H
                // 300 and tf 15 give 270, which must hold 2 × 100 + 8 = 208.
                if (bIsRotated == true)
                {
                    dfBeamDim = BeamData.H - 2 * BeamData.tf;
                }
                else
                {
                    dfBeamDim = BeamData.W;
                }

                // Equality within tolerance passes; only a strictly smaller dimension rejects the
                // preset.
                if (dfBeamDim < (2.0 * m_dfLegLengthOnMain) + dfSecBeamWebThickness && Utils.Equals(dfBeamDim, (2.0 * m_dfLegLengthOnMain) + dfSecBeamWebThickness) == false)
                {
                    bSituationIsOk = false;
                }
            }

            return bSituationIsOk;
        }

        /// <summary>
        /// Appends a capacity section to the first chapter. It adds one line for the maximum P and
        /// one for the maximum V when each is positive and not within tolerance of zero, each
        /// naming the chapter that produced it.
        /// </summary>
        private void setConnectionCappacity(JointDesignReport Report)
        {
            // The paragraphs below go to the section just added, which is the last section of
            // chapter 0.
            Report.Chapter[0].AddSection(Prompts.Instance["ConnectionCapacity_Title"]);
            // A value of zero, or within tolerance of it, adds no line.
            if (Report.ConnectionCapacity.MaxP > 0.0 && Utils.Equals(Report.ConnectionCapacity.MaxP, 0.0) == false)
            {
                string strTextToDisplay = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxP"],
                                                            Report.ConnectionCapacity.MaxP, Report.ConnectionCapacity.ChapterNameForMaxP);
                Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(strTextToDisplay);
            }

            if (Report.ConnectionCapacity.MaxV > 0.0 && Utils.Equals(Report.ConnectionCapacity.MaxV, 0.0) == false)
            {
                string strTextToDisplay = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxV"],
                                                            Report.ConnectionCapacity.MaxV, Report.ConnectionCapacity.ChapterNameForMaxV);
                Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(strTextToDisplay);
            }
        }

        #endregion

    }
}
