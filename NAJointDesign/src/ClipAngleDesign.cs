/*
 * Designs and checks a clip-angle connection that joins a secondary beam to a main beam, and it is
 * exposed to a host steel-modelling application as a COM module. The host sets Joint, asks for
 * dialog pages and processing modes, then calls CheckJoint or PresizeJoint. Both paths first fill
 * shared member fields from configuration, joint parameters, loads and beam geometry. They then
 * build bolt patterns for each beam and pass them to separate check objects, and each check writes
 * a chapter into one design report. Presizing also writes the chosen bolt diameter, rows, gauges
 * and weld sizes back into the joint parameters. Both paths end by writing a short text report and
 * a detailed HTML report.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace NAJointDesign
{
	/// <summary>
	/// A COM-visible module class with a fixed GUID, so the host can create it and reach it through
	/// the two automation interfaces. Its private fields hold the state of one design run. That
	/// state is filled step by step, so the member methods must run in the order that CheckJoint
	/// and doJointPresize use.
	/// </summary>
	[ComVisible(true), Guid("8DFBB489-C50E-4eba-95B7-525DD14248A4")]
	public class ClipAngleDesign:AstSTEELAUTOMATIONLib.INodeStressAppModule, AstSTEELAUTOMATIONLib.INodeStressAppAutoConnection
	{

        #region Private members

        /// <summary>
        /// Set only by setInputBeamData and read through GenericString. It stays null until a
        /// report has been started, so setConnectionCappacity must run after setInputBeamData.
        /// </summary>
        private UnitFormattableString m_UnitFormattableString;

        /// <summary>
        /// The joint supplied by the host. Every design method dereferences it without a null test,
        /// and it expects InputObjects[0] to be the main beam and InputObjects[1] the secondary
        /// beam.
        /// </summary>
        private AstSTEELAUTOMATIONLib.StressModuleJoint m_joint;

       //Pages
        private NAStandardDlg m_pSettingsPage;
        /// <summary>
        /// Kept so that FreeUserPages can dispose the pages that GetUserSettingsPages and
        /// GetUserPages created.
        /// </summary>
        private TorsorsDlg m_pTorsorsPage;
		/// <summary>
		/// Created by GetUserTorsorsPage and disposed only by FreeUserTorsorsPage, not by
		/// FreeUserPages.
		/// </summary>
		private SimpleTorsorsDlg m_SimpleTorsorsPage;

        /// <summary>
        /// Design standard, unit system and thread condition. setDefaultValues rebuilds all three
        /// on each run, so the constructor values matter only before the first run.
        /// </summary>
        private NAStandard m_NAStandard;
        private DesignSystem m_DesignSystem;
        private eBoltThreadCondition m_BoltThreadCondition;

        /// <summary>
        /// Read from the module data in setDefaultValues and passed as UseElasticMethod, but only
        /// to bolt checks on the secondary beam.
        /// </summary>
        private int m_nBoltCheckMethod;

        /// <summary>
        /// Reactions from the beam uniform load, one computed plastically and one elastically. They
        /// are only candidates for m_dfV when shear values are automatic.
        /// </summary>
        private double m_dfTRPlastic;
        private double m_dfTRElastic;
        private double m_dfVR;
        /// <summary>
        /// Shear and axial force chosen for the design. They are used directly on the secondary
        /// side and as the resultant sqrt(V² + P²) in the weld checks.
        /// </summary>
        private double m_dfV;
        private double m_dfP;

        /// <summary>
        /// The forces projected onto the main beam by getCombinedForcesDataAtMain. Most checks use
        /// these. A positive m_dfP_proj turns on the axial-load and combined-force checks.
        /// </summary>
        private double m_dfV_proj;
        private double m_dfP_proj;

        /// <summary>
        /// Filled from the weld electrode in setDefaultValues and used in the weld checks and in
        /// the weld-size estimate of presizeWeld.
        /// </summary>
        private double m_dfFEXX;

        /// <summary>
        /// Reachable only through the RecalculateSimpleMaxTorsor property; no design method here
        /// reads it.
        /// </summary>
        private int m_nRecalculateSimpleMaxTorsor;
        /// <summary>
        /// Set by setDefaultValues. When shear values are automatic, 0 selects m_dfVR as shear, and
        /// any other value selects one of the uniform-load reactions.
        /// </summary>
        private int m_nDefaultUniformLoad;

        /// <summary>
        /// Thickness and leg lengths of the angle, filled by getAngleData. The LongLegSide
        /// parameter decides which leg lies against which beam.
        /// </summary>
        private double m_dfAngleThickness;
        private double m_dfAngleLength;
        private double m_dfLegLengthOnMain;
        private double m_dfLegLengthOnSec;

        /// <summary>
        /// Cope lengths and depths at the connected end of the secondary beam. computeCopeData
        /// measures them while checking and computeCopeData4Presize derives them from parameters
        /// while presizing. They feed the bolt offsets on the secondary beam and the coped-web
        /// check.
        /// </summary>
        private double m_dfTopCopeLength;
        private double m_dfTopCopeDepth;
        private double m_dfBottomCopeLength;
        private double m_dfBottomCopeDepth;
        /// <summary>
        /// The smallest web height left at the connection. computeCopeData measures it only when
        /// its intersections find points, and SetPresizeValues computes it, so otherwise it keeps
        /// its earlier value.
        /// </summary>
        private double m_dfSecBeamMinHeight;

        /// <summary>
        /// Built from the material names of the two beams and of the angle in setDefaultValues.
        /// Their Fu and Fy values feed the bolt, angle and weld checks.
        /// </summary>
        private Material m_MainBeamMaterial;
        private Material m_SecBeamMaterial;
        private Material m_AngleMaterial;

        /// <summary>
        /// Bolt hole, bolt, stagger and cut-back values set from defaults and joint parameters in
        /// setDefaultValues. Presizing can later change m_dfBoltDiameter.
        /// </summary>
        private double m_dfHoleTolerance;
        private double m_dfBoltDiameter;
		private int m_nBoltStagger;
        /// <summary>
        /// Cut-back of the angle, used as a negative horizontal bolt offset on the secondary beam,
        /// as a reduction of weld length on the secondary leg, and in cope geometry.
        /// </summary>
        private double m_dfCutBack;

        #endregion

        #region Construction/Destruction

		/// <summary>
		/// Sets starting values so the object is usable before any run. setDefaultValues overwrites
		/// the standard, the forces, the material data and the bolt settings, and
		/// computeAngleLength and the cope routines overwrite the geometry.
		/// </summary>
		public ClipAngleDesign()
		{
            m_DesignSystem = DesignSystem.Metric;
            m_NAStandard = NAStandard.LRFD;


            m_dfFEXX = 413.685;
            
            m_dfTRPlastic = 50;
            m_dfTRElastic = 50;
            m_dfVR = 50;
            m_dfV = 50;
            m_dfP = 0;

            m_dfV_proj = 50;
            m_dfP_proj = 0;

            m_nRecalculateSimpleMaxTorsor = 0;
            m_nDefaultUniformLoad = 0;


            m_dfTopCopeLength = 0;
            m_dfTopCopeDepth = 0;
            m_dfBottomCopeLength = 0;
            m_dfBottomCopeDepth = 0;

            // This 200 survives into a check when computeCopeData finds no intersection points on
            // a freshly created object.
            m_dfSecBeamMinHeight = 200;

            m_dfAngleLength = 200;

            m_BoltThreadCondition = eBoltThreadCondition.N;

            m_dfHoleTolerance = 0;
            m_dfBoltDiameter = 16;
            m_nBoltStagger = 0;
            m_dfCutBack = 10;

            m_nBoltCheckMethod = 0;
        }
        ~ClipAngleDesign()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The host assigns the joint here before it calls any page or design method.
        /// </summary>
        public AstSTEELAUTOMATIONLib.StressModuleJoint Joint
            {
                get{return m_joint;}
                set{m_joint = value;}
            }
        // the name that the module exposes to Connection Vision to identify itself
        public string ModuleName
            {
                get{return "NA Design";}
            }
        // the name of the standard used for design and verification e.g. AISC/CSA
        public string Standard
            {
                get{return "Standard";}
                set{;}
            }

        /// <summary>
        /// A plain pass-through to m_nRecalculateSimpleMaxTorsor, with no validation.
        /// </summary>
        public int RecalculateSimpleMaxTorsor
            {
                get{ return m_nRecalculateSimpleMaxTorsor;}
                set{m_nRecalculateSimpleMaxTorsor = value;}
            }

        /// <summary>
        /// Returns the formatter created by the latest setInputBeamData call. It is null before
        /// that call.
        /// </summary>
        private UnitFormattableString GenericString
            {
                get{return m_UnitFormattableString;}
            }

        #endregion

        #region The INodeStressAppModule interface

        // Tests to see whether design engine licensed and available
        public bool DesignEngineAvailable()
        {
            // Returns true with no licence or availability test.
            return true;
        }
        // exports the joint
        public AstSTEELAUTOMATIONLib.eJointStatus ExportJoint()
        {
            // Returns undefined; GetProcessingModes reports export as unavailable, so the host is
            // not expected to rely on this result.
            return AstSTEELAUTOMATIONLib.eJointStatus.eJointUndefined;
        }
        // called when CV closes the dialog - allows us to tidy up
        public void FreeUserPages()
        {
            // Each page is disposed and its field set to null, so a second call does nothing. The
            // simple torsors page is left alone and needs FreeUserTorsorsPage.
            if ( m_pSettingsPage != null)
            {
                m_pSettingsPage.Dispose();
                m_pSettingsPage = null;
            }
            if ( m_pTorsorsPage != null ) 
            {
                m_pTorsorsPage.Dispose();
                m_pTorsorsPage=null;
            }
        }
		/// <summary>
		/// Disposes the page made by GetUserTorsorsPage and clears the field, so repeated calls are
		/// harmless.
		/// </summary>
		public void FreeUserTorsorsPage()
		{
			if(m_SimpleTorsorsPage != null)
			{
				m_SimpleTorsorsPage.Dispose();
				m_SimpleTorsorsPage = null;
			}
		}

        // the name of the licensed feature
        public bool GetFeatureName(ref string FeatureName)
        {
            // Always reports success with a fixed feature string for the host's licensing check.
            FeatureName = "JOINT_DESIGN_NA";
            return true;
        }
        // called when the feature is no longer valid
        public void InvalidFeature(int reserved)
        {

        }
        // the file name for export - obsolete method
        public string GetExportName()
        {
            return "";
        }
        // the name CV uses to create the file for import - actually obsolete
        public string GetImportName()
        {
            return "";
        }
        /// <summary>
        /// Builds the same names that CheckJoint and doJointPresize use when they write reports:
        /// the module output name plus ".txt" for the short report or ".html" for the detailed one.
        /// </summary>
        public string GetLastReportFilename(bool bQuickReportFilename)
        {
            if (bQuickReportFilename)
                return m_joint.GetModuleOutputFileName(this) + ".txt";
            else
                return m_joint.GetModuleOutputFileName(this) + ".html";
        }
        // tells CV what processing modes are available to this module
        public void GetProcessingModes(out bool bCheckAvailable,
									out bool bPresizeAvailable,
									out bool bImportAvailable,
									out bool bExportAvailable)
        {
            // Check and presize match CheckJoint and PresizeJoint; import and export are off,
            // which matches ImportJoint and ExportJoint returning undefined.
            bCheckAvailable = true;
            bPresizeAvailable = true;
            bImportAvailable = false;
            bExportAvailable = false;
        }

        // CV calls this routine to retrieve the tabs required for the design dialog
        public void GetUserPages(AstSTEELAUTOMATIONLib.RulePageArray pagesRet, AstSTEELAUTOMATIONLib.PropertySheetData pPropSheetData)
        {
            // Each call makes a new torsors dialog bound to this module and hands its window
            // handle, cast to int, to a rule page created by the joint. The dialog stays in the
            // field until FreeUserPages disposes it.
            m_pTorsorsPage = new TorsorsDlg(false);
            m_pTorsorsPage.setJoint(this);
            AstSTEELAUTOMATIONLib.RulePage page = m_joint.CreateRulePage();
            // The title is a numeric prompt identifier that the host resolves, not a literal
            // string.
            page.title = 88136;
            page.hWnd = (int)m_pTorsorsPage.Handle;
            pagesRet.Add(page);
        }
        // CV calls this routine to retrieve the tabs required for the settings dialog
        public void GetUserSettingsPages(AstSTEELAUTOMATIONLib.RulePageArray pagesSettingsRet, AstSTEELAUTOMATIONLib.PropertySheetData pPropSheetData)
        {
            // The sheet prompt and the page title use the same numeric identifier. The settings
            // dialog is kept in m_pSettingsPage until FreeUserPages.
            pPropSheetData.SheetPrompt = 88140;
            m_pSettingsPage = new NAStandardDlg(false);
            m_pSettingsPage.setJoint(this);
            AstSTEELAUTOMATIONLib.RulePage uspage = m_joint.CreateRulePage();
            uspage.title = 88140;
            uspage.hWnd = (int)m_pSettingsPage.Handle;
            pagesSettingsRet.Add(uspage);
       }
		public void GetUserTorsorsPage(AstSTEELAUTOMATIONLib.RulePage pageRet)
		{
			// Unlike the other page methods, this fills a page that the caller supplies and sets
			// no title.
			m_SimpleTorsorsPage = new SimpleTorsorsDlg(false);
			m_SimpleTorsorsPage.setJoint(this);
			pageRet.hWnd = (int)m_SimpleTorsorsPage.Handle;
		}
        // called by CV if that's a module required function
        public AstSTEELAUTOMATIONLib.eJointStatus ImportJoint()
        {
            return AstSTEELAUTOMATIONLib.eJointStatus.eJointUndefined;
        }
        // performs checking only function, tests existing member sizes in their presetn situation
        public AstSTEELAUTOMATIONLib.eJointStatus CheckJoint()
        {
            // Accepts only a joint with exactly two input objects; with any other count it returns
            // undefined before touching the report or the fields.
            AstSTEELAUTOMATIONLib.eJointStatus status = AstSTEELAUTOMATIONLib.eJointStatus.eJointUndefined;

            if (m_joint.InputObjects.Count != 2)
                return status;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;

            //set the exprssions values
            setDefaultValues(true);

            // A new report per check, so results from earlier runs never mix. Chapters follow in
            // the order the checks below are called.
            JointDesignReport designReport = new JointDesignReport(new UnitsManager(m_joint.Units));
            designReport.Name = Prompts.Instance["ClipAngle_ReportTitle"];

            //setting the input data
            setInputBeamData(designReport);

            //checking the profile of secondary beam
            designReport.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
            // The profile check only writes report content; its result never changes status.
            checkSecondaryBeamProfile(designReport);


            //computing the cope data
            computeCopeData();
            //computung the angle length
            computeAngleLength();

            // The cope and angle-length routines just above must run first: the bolt-row offset on
            // the secondary beam subtracts m_dfTopCopeDepth, and the angle checks use
            // m_dfAngleLength.
            RectangularBoltPattern BoltPatternOnMain;
            getBoltPatternOnMainBeam(out BoltPatternOnMain);
            int nWeldedAt = (int )Utils.getJointParameter(m_joint,"WeldedAt",0);//0 = bolted on both beams, 1 = welded to main beam, 2 = welded to secondary beam, 3 = welded to both
            // Bolts on the main beam are checked only when the angles are not welded to it, that
            // is WeldedAt 0 or 2. A rejection marks the joint but the later checks still run, so
            // every chapter reaches the report.
            if(nWeldedAt == 0 || nWeldedAt == 2)
                if(checkBoltsOnMain(designReport, BoltPatternOnMain)== AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            RectangularBoltPattern BoltPatternOnSec;
            getBoltPatternOnSecBeam(out BoltPatternOnSec);
            // Bolts on the secondary beam are checked only for WeldedAt 0 or 1; a welded secondary
            // side skips this check.
            if(nWeldedAt == 0 || nWeldedAt == 1)
                if(checkBoltsOnSec(designReport, BoltPatternOnSec) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                    status =AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            // Angle checks run for every welding option. The bCut flag inside each method decides
            // whether holes weaken that leg.
            if(checkAngleOnMain(designReport, BoltPatternOnMain) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 
            if(checkAngleOnSec(designReport, BoltPatternOnSec) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            // Web checks on the secondary beam. The coped-web check may add no chapter when there
            // is no cope.
            if(checkBeam(designReport, BoltPatternOnSec) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 
            if(checkCopedBeamWebStrength(designReport) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            // Weld checks mirror the bolt checks: the main side is welded for 1 or 3 and the
            // secondary side for 2 or 3.
            if(nWeldedAt == 1 || nWeldedAt == 3)
                if(checkWeldOnMain(designReport) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 
            if(nWeldedAt == 2 || nWeldedAt == 3)
                if(checkWeldOnSec(designReport) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            // These flags tell the axial-load check which legs are bolted; a leg welded to its
            // beam clears its flag.
            bool bAngleBoltedOnSecBeam, bAngleBoltedOnMainBeam;
            bAngleBoltedOnSecBeam = true;
            bAngleBoltedOnMainBeam = true;
            if(nWeldedAt == 1 || nWeldedAt == 3)
                bAngleBoltedOnMainBeam = false;
            if(nWeldedAt == 2 || nWeldedAt == 3)
                bAngleBoltedOnSecBeam = false;

            // The axial check runs only for a tension-side projected axial force, meaning strictly
            // positive and not equal to zero within Utils.Equals tolerance.
            if(m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj,0))
                if(checkAxialLoad(designReport, BoltPatternOnMain, BoltPatternOnSec, bAngleBoltedOnMainBeam, bAngleBoltedOnSecBeam) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            // The capacity summary reads values that the earlier checks stored in the report, so
            // it must follow all of them.
            setConnectionCappacity(designReport);

            // Both files are written under the joint's module output name, which
            // GetLastReportFilename rebuilds for the host.
            designReport.GenerateShortReport( m_joint.GetModuleOutputFileName(this) + ".txt");
            designReport.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            return status;
        }


        // Performs the JOINT PRESIZING routine
        public AstSTEELAUTOMATIONLib.eJointStatus PresizeJoint()
        {
            //JOINT PRESIZING

            AstSTEELAUTOMATIONLib.eJointStatus status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;

            // Like CheckJoint, presizing needs exactly two input objects; otherwise nothing is
            // changed and undefined is returned.
            if (m_joint.InputObjects.Count != 2)
                return AstSTEELAUTOMATIONLib.eJointStatus.eJointUndefined;

            bool bMainBeamHasToBeColumn = false;
            // The main beam counts as a column when its mid-section X axis is parallel to global Z
            // within a tolerance of 0.1. That choice sets the starting gauge type and the
            // workspace test in verifySituation4Presize.
            DSCGEOMCOMLib.Vector3d VectZ = new DSCGEOMCOMLib.Vector3dClass();
            VectZ.Create(0,0,1);
            bMainBeamHasToBeColumn = VectZ.IsParallelTo( ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[0])).PhysicalCSMid.XAxis, 0.1);

            // Utils supplies the first gauge type to try. The loop below moves on to the next type
            // number until a situation fits.
            int nType = Utils.GetGaugeType4ClipAngles(bMainBeamHasToBeColumn);
				
            bool bJointIsVerifed = true ;
            // Each pass writes a gauge set into the joint parameters and then tests whether it
            // fits. For example, a start type of 0 tries 0, 1 and 2 at most. If none fits, the
            // last set written stays in the joint and presizing goes on with it.
            do{
                setGaugeValues(nType, bMainBeamHasToBeColumn);
                bJointIsVerifed = verifySituation4Presize(bMainBeamHasToBeColumn);
                nType++;
            }while(bJointIsVerifed == false && nType <= 2);


            // Only the result of doJointPresize is returned; the loop above affects it only
            // through the joint parameters it wrote.
            status = doJointPresize();

            return status;
        }

		public void ShowAutoConnectionSituationPages(bool bReadOnly)
		{
			// Shows the parameters dialog modally; bReadOnly is forwarded so the dialog can block
			// edits.
			ClipAngleParametersDlg pageDlg = new ClipAngleParametersDlg();
			pageDlg.setJoint(this, bReadOnly);
			pageDlg.ShowDialog();
		}

        #endregion

        #region Private methods
        /// <summary>
        /// The thickness the angle's bolts bear on in the main beam: its web when the main beam is
        /// rotated, otherwise its flange.
        /// </summary>
        private double getMainBeamBearingThickness()
        {
            bool bIsRotated;
            Utils.isMainBeamRotated((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0],(AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1], out bIsRotated, true);
            if(bIsRotated)
                return ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[0])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
            else
                return ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[0])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfFlange);
        }
        /// <summary>
        /// Checks the bolts through the angle and the main beam. Index 0 of the thickness and Fu
        /// arrays is the angle and index 1 is the main beam's bearing part. Conditions are verified
        /// first, then shear alone, then combined shear and tension when the projected axial force
        /// is positive. A failed step still runs the later checks so their sections reach the
        /// report, but it keeps the status rejected.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkBoltsOnMain(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status;

            double[] dfFus = new double[2];
            double[] dfThicknesses = new double[2];

            dfThicknesses[0] = m_dfAngleThickness;
            dfThicknesses[1] = getMainBeamBearingThickness();
            dfFus[0] = m_AngleMaterial.Fu;
            dfFus[1] = m_MainBeamMaterial.Fu;


            Report.AddChapter(Prompts.Instance["JCheck_BoltCheckingOnMain"]);

            //To make an object of type BoltStrengthCheck
            BoltStrengthCheck pcheck = new BoltStrengthCheck(
                                                            NAJoints.ClipAngle,
                                                            new UnitsManager(m_joint.Units),
                                                            Report,
                                                            m_NAStandard,
                                                            m_DesignSystem,
                                                            BoltPattern,
                                                            dfFus,
                                                            dfThicknesses,
                                                            true,
                                                            0
                                                            );
            
            // A NoAngles value of 0 means a pair of angles, and any other value means one angle.
            // The same mapping appears in every check in this class.
            pcheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;

            // All offsets are zero while the conditions are verified. The vertical offset of the
            // beam ply is set only after VerifyConditions, so only the strength checks see it.
            pcheck.BoltVerticalTopOffset[0] = 0;
            pcheck.BoltVerticalTopOffset[1] = 0;
            pcheck.BoltHorizontalLeftOffset[0] = 0;
            pcheck.BoltHorizontalLeftOffset[1] = 0;
            pcheck.ThreadCondition =m_BoltThreadCondition;
            pcheck.BoltStandard = (string )Utils.getJointParameter(m_joint,"BoltsStandard",Utils.getDefaultSTR("C401_Norm"));
            // VerfiyConditions is set before VerifyConditions is called; the check object reads it
            // then.
            pcheck.VerfiyConditions = false;
            if(pcheck.VerifyConditions() == VERIFY_CONDITIONS_ERC.VCE_OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;



            // From here the check uses the real vertical distance from the beam top to the first
            // bolt row, from getBoltRowsStartDistOffsetToBeam.
            pcheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, true);
            // On the main side the shear-only switch follows the projected axial force. Zero or
            // compression counts as shear only.
            if(m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                pcheck.OnlyShearForceExists = true;


            // When the conditions already failed, Check is still called for its report output, but
            // its result is ignored so the rejection stands.
            if(status == AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted){
                {
                    if(pcheck.Check(m_dfV_proj, 0, 0, 0) == VerifyStatus.OK)
                        status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                    else
                        status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
                }
            }
            else
            {
                pcheck.Check(m_dfV_proj, 0, 0, 0);
            }
            // Combined shear and tension are checked only for a positive projected axial force. As
            // above, a prior rejection cannot be undone here.
            if(m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj,0))
            {
                if(status == AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted){
                    if(pcheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerifyStatus.OK)
                        status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                    else
                        status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
                }
                else
                {
                    pcheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                }
            }

            return status;
        }
        /// <summary>
        /// Checks the bolts through the angle and the secondary beam web. Unlike the main side, it
        /// uses the load angle at the secondary beam, the unprojected forces, the cut-back as a
        /// horizontal offset and the configured elastic or plastic method. It makes a single Check
        /// call with no separate condition step.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkBoltsOnSec(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status;

            double[] dfFus = new double[2];
            double[] dfThicknesses = new double[2];

            
            // Index 0 is the angle thickness and index 1 the secondary web thickness, matching the
            // Fu order below.
            dfThicknesses[0] = m_dfAngleThickness;
            dfThicknesses[1]  = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);

            
            dfFus[0] = m_AngleMaterial.Fu;
            dfFus[1]  = m_SecBeamMaterial.Fu;

            double dfLoadAngle = 0;
            int nAlign = (int)Utils.getJointParameter(m_joint, "AlignToSlope", 0);
            // The load angle on the secondary side depends on whether the connection follows the
            // beam slope (AlignToSlope not 0).
            if(nAlign == 0)
                Utils.getCombinedForcesAngleAtSecondary((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0],(AstSTEELAUTOMATIONLib.IBeam) m_joint.InputObjects[1], false, m_dfP, m_dfV, out dfLoadAngle);
            else
                Utils.getCombinedForcesAngleAtSecondary((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0],(AstSTEELAUTOMATIONLib.IBeam) m_joint.InputObjects[1], true, m_dfP, m_dfV, out dfLoadAngle);

            Report.AddChapter(Prompts.Instance["JCheck_BoltCheckingOnSecondary"]);

            //To make an object of type BoltStrengthCheck
            BoltStrengthCheck pcheck = new BoltStrengthCheck(
                                                                NAJoints.ClipAngle,
                                                                new UnitsManager(m_joint.Units),
                                                                Report,
                                                                m_NAStandard,
                                                                m_DesignSystem,
                                                                BoltPattern,
                                                                dfFus,
                                                                dfThicknesses,
                                                                false,
                                                                dfLoadAngle
                                                            );
            
            pcheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;


            pcheck.BoltVerticalTopOffset[0] = 0;
            // The vertical offset already includes the top cope depth, because the bolt rows are
            // measured from the coped top edge.
            pcheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, false);
            pcheck.BoltHorizontalLeftOffset[0] = 0;
            // The bolt group starts at the angle's edge, and that edge sits the cut-back away from
            // the beam end, so the offset is negative.
            pcheck.BoltHorizontalLeftOffset[1] = -m_dfCutBack;
            pcheck.ThreadCondition = m_BoltThreadCondition;
            pcheck.BoltStandard = (string )Utils.getJointParameter(m_joint,"BoltsStandard",Utils.getDefaultSTR("C401_Norm"));
            // Only bolt checks on the secondary side receive this method setting.
            pcheck.UseElasticMethod = m_nBoltCheckMethod;

            // Here the unprojected axial force decides shear-only, so a zero or compressive m_dfP
            // is treated as pure shear.
            if(m_dfP < 0 || Utils.Equals(m_dfP, 0))
                pcheck.OnlyShearForceExists = true;

            // The first argument is the resultant of shear and axial force: V = 30 and P = 40 give
            // 50, and V = 50 with P = 0 gives 50. The projected values and the raw shear follow
            // it.
            if(	pcheck.Check(
							Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP),
							m_dfP_proj,
							m_dfV_proj,
							m_dfV
							) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

            return status;
        }
        /// <summary>
        /// Checks the leg against the main beam under the projected shear, using the angle's Fu and
        /// Fy, the main beam height and the angle length. One angle or two are passed on from
        /// NoAngles.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkAngleOnMain(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;

            double dfFu = 0;
            double dfFy = 0;
            
            dfFu  = m_AngleMaterial.Fu;
            dfFy = m_AngleMaterial.Fy;

            double dfMainBeamHeight = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[0])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight);

            // bCut stays true while the main leg is bolted; welding to the main beam (WeldedAt 1
            // or 3) turns it off, so no holes weaken that leg.
            bool bCut = true;
            int nWeldedAt = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);
            if(nWeldedAt == 1 || nWeldedAt == 3)
                bCut = false;

            Report.AddChapter(Prompts.Instance["JCheck_AngleCheckingOnMainBeam"]);

            AngleStrengthCheck pcheck = new AngleStrengthCheck(new UnitsManager(m_joint.Units),
                                                                Report,
                                                                m_NAStandard, 
                                                                BoltPattern,
                                                                m_DesignSystem,
                                                                m_dfAngleThickness,
                                                                dfMainBeamHeight,
                                                                bCut, 
                                                                m_dfAngleLength, 
                                                                dfFu,
                                                                dfFy,
                                                                true);

			
            // With two angles the check object takes the shear as shared between them.
            pcheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;

            
            if(pcheck.Check(m_dfV_proj) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

            return status;
        }
        /// <summary>
        /// Same check as checkAngleOnMain for the leg on the secondary beam. It passes the
        /// secondary beam height, clears bCut for WeldedAt 2 or 3, and passes false as the last
        /// argument.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkAngleOnSec(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            
            double dfFu = 0;
            double dfFy = 0;
            
            dfFu  = m_AngleMaterial.Fu;
            dfFy = m_AngleMaterial.Fy;

            double dfSecondaryBeamHeight = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight);
            
            // The leg on the secondary beam has holes unless it is welded there (WeldedAt 2 or 3).
            bool bCut = true;
            int nWeldedAt = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);
            if(nWeldedAt == 2 || nWeldedAt == 3)
                bCut = false;

            Report.AddChapter(Prompts.Instance["JCheck_AngleCheckingOnSecBeam"]);

            AngleStrengthCheck pcheck = new AngleStrengthCheck(new UnitsManager(m_joint.Units),
                                                                Report,
																m_NAStandard,
                                                                BoltPattern,
                                                                m_DesignSystem,
                                                                m_dfAngleThickness,
                                                                dfSecondaryBeamHeight,
                                                                bCut, 
                                                                m_dfAngleLength, 
                                                                dfFu,
                                                                dfFy,
                                                                false);

			
            pcheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;

            
            if(pcheck.Check(m_dfV_proj) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

            return status;
        }
        /// <summary>
        /// Loads every setting and force a run needs, in a fixed order. It reads configuration
        /// defaults, then per-joint module data that overrides them, then the design system,
        /// electrode and loads. After that it computes the projected forces and reads the angle
        /// section, the materials and the bolt parameters. bUsedForChecking decides whether the
        /// angle material is read from existing angle objects or from the default.
        /// </summary>
        private void setDefaultValues(bool bUsedForChecking)
        {
            string strElectrode;
            int nNAStandard, nULFType, nBoltThread,  nMomentType, nBoltCheckMethod;

            // m_nDefaultUniformLoad is written straight from configuration here and may be
            // overridden two lines later from the joint's module data.
            Utils.getConfigurationData(out strElectrode, out nNAStandard, out m_nDefaultUniformLoad, out nULFType, out nMomentType, out nBoltCheckMethod);

            // Each value falls back to its configuration value when the joint stores none for this
            // module.
            nNAStandard = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultNAStandard", nNAStandard);
            m_nDefaultUniformLoad = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultUniformLoad", m_nDefaultUniformLoad);
			nULFType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "UFLType", nULFType);

            strElectrode = (string)Utils.getJointNSAModuleSpecificData(m_joint, this,"WeldElectrode",strElectrode);
            // Unlike the other settings, the thread condition has no configured value and
            // defaults to 0.
            nBoltThread = (int)Utils.getJointNSAModuleSpecificData(m_joint, this,"BoltThreadCondition",0);
            nMomentType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this,"MomentType",nMomentType);

            nBoltCheckMethod = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltCheckMethod", nBoltCheckMethod);
            // Thread condition 0 becomes N and any other value X; standard 0 becomes LRFD and any
            // other value ASD.
            m_nBoltCheckMethod = nBoltCheckMethod;

            //set the bolt thread condition
            if(nBoltThread == 0)
                m_BoltThreadCondition = eBoltThreadCondition.N;
            else
                m_BoltThreadCondition = eBoltThreadCondition.X;

            //set the NA standard
            if(nNAStandard == 0)
                m_NAStandard = NAStandard.LRFD;
            else
                m_NAStandard = NAStandard.ASD;

            // Starts from metric; getDesignSystem may switch the value through its ref argument.
            m_DesignSystem = DesignSystem.Metric;
			Utils.getDesignSystem(m_joint, ref m_DesignSystem);

            // The electrode name chosen above decides m_dfFEXX, so a joint-level WeldElectrode
            // overrides the configured one.
            m_dfFEXX = Utils.getFEXXValue(strElectrode) ;

            // The 50s are only fallbacks passed by reference. computeTheEfforts replaces them from
            // the joint's load cases, and dfP and dfV are used below only when automatic values
            // are off.
            double dfM = 50, dfP = 50, dfV = 50;
            Utils.computeTheEfforts(m_joint.GetJointNSAModuleLoadingCases(this), m_joint.UseDetailedTorsors,
                                    ref dfM, ref dfP, ref dfV, 1);
            // AutomaticValues defaults to 1 here, so automatic shear is used unless the joint sets
            // it to another value.
            int nShearAutomaticValue = 1;
            nShearAutomaticValue = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "AutomaticValues", nShearAutomaticValue);

            // Uniform-load reactions of the secondary beam are computed on every run, even when
            // they are not chosen, and they overwrite m_dfTRPlastic, m_dfTRElastic and m_dfVR.
            double dfMPlastic, dfMElastic;

            //set the design loads
            Utils.getBeamUniformLoadEffort((AstSTEELAUTOMATIONLib.IStraightBeam)m_joint.InputObjects[0], (AstSTEELAUTOMATIONLib.IStraightBeam)m_joint.InputObjects[1], m_NAStandard,
                out m_dfTRPlastic, out m_dfTRElastic, out m_dfVR, out dfMPlastic, out dfMElastic);

            // Automatic mode ignores the load cases. With DefaultUniformLoad 0 it uses m_dfVR.
            // Otherwise UFLType 0 picks the plastic reaction and any other value the elastic one,
            // and the axial force is forced to 0. Manual mode takes V and P from the load cases.
            if(1 == nShearAutomaticValue)
            {
                if(m_nDefaultUniformLoad == 0)
                    m_dfV = m_dfVR;
                else if(nULFType == 0)
                    m_dfV = m_dfTRPlastic;
                else
                    m_dfV = m_dfTRElastic;
                m_dfP = 0;
            }
            else
            {
                m_dfV = dfV;
                m_dfP = dfP;
            }

            double dfP2, dfV2, dfAngleInPlan, dfAngleInElevation;
            // Projects the chosen P and V onto the main beam to get m_dfP_proj and m_dfV_proj. The
            // other outputs are kept only in locals.
            Utils.getCombinedForcesDataAtMain((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0],(AstSTEELAUTOMATIONLib.IBeam) m_joint.InputObjects[1], null, m_dfP, m_dfV, 0, 0, out m_dfP_proj, out m_dfV_proj, out dfP2, out dfV2, out dfAngleInPlan, out dfAngleInElevation);
            
            

           
            //get the angle size
            getAngleData();

            //get the main beam material
            m_MainBeamMaterial = new Material(((AstSTEELAUTOMATIONLib.IEqualPartObject)m_joint.InputObjects[0]).Material.ToString());

            //get the secondary beam material
            m_SecBeamMaterial = new Material(((AstSTEELAUTOMATIONLib.IEqualPartObject)m_joint.InputObjects[1]).Material.ToString());

            //get the angle material
            if(bUsedForChecking)
            {
                // For checking, the material of the first created object with role Angle_Cleat#1
                // or Angle_Cleat#2 is used; ASTMA36 is kept when no such object exists.
                string strMaterial = "ASTMA36";
                for(int i = 0; i < m_joint.CreatedObjects.Count; i++)
                    if(m_joint.CreatedObjects[i].RoleObject.Name.ToString() == "Angle_Cleat#1" || m_joint.CreatedObjects[i].RoleObject.Name.ToString() == "Angle_Cleat#2")
                    {
                        strMaterial=((AstSTEELAUTOMATIONLib.IEqualPartObject)m_joint.CreatedObjects[i]).Material.ToString();
                        break;
                    }
                m_AngleMaterial = new Material(strMaterial);
            }
            else
            {
                // Presizing has no angle objects to read yet, so the configured default angle
                // material is used.
                m_AngleMaterial = new Material(Utils.getDefaultSTR("C200_Material"));
            }

            // Hole tolerance comes only from the defaults, never from a joint parameter, and it
            // widens every standard hole by this amount.
            m_dfHoleTolerance = Utils.getDefaultDBL("C401_HoleTolerance");

            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter",Utils.getDefaultDBL("C401_Diameter"));
            m_nBoltStagger = (int)Utils.getJointParameter(m_joint, "BoltsStagger",0);
            // Unit-dependent defaults pick the first value in metric and the second, in
            // millimetres derived from inches, otherwise: the cut-back falls back to 10 or 0.5 ×
            // 25.4 = 12.7.
            m_dfCutBack = (double)Utils.getJointParameter(m_joint, "CutBack", Utils.getUnitDependentValue(m_joint, 10.0, 0.5*25.4));
        }
        /// <summary>
        /// Adds the profile strength results of the secondary beam's flange width and thickness to
        /// the report; it returns nothing.
        /// </summary>
        private void checkSecondaryBeamProfile(JointDesignReport Report)
        {
            //get the geometric data of the beam
            double dfFlangeWidth = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWidth);
            double dfFlangeThickness = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfFlange);

            ProfileStrengthCheck pCheck = new ProfileStrengthCheck(new UnitsManager(m_joint.Units), Report, dfFlangeWidth, dfFlangeThickness);
            pCheck.Check();
        }
        /// <summary>
        /// Builds the bolt pattern on the main beam leg from joint parameters. It sets the rows of
        /// group 1 and group 2, the columns, the edge and end distances, and the hole sizes for
        /// both plies. When the leg is welded it zeroes nv and nh. The pattern always has two
        /// plies, matching the two-element thickness and Fu arrays in the checks.
        /// </summary>
        private void getBoltPatternOnMainBeam(out RectangularBoltPattern BoltPattern)
        {
            double dfBoltDia = m_dfBoltDiameter;
            double dfHorizBackMark = (double)Utils.getJointParameter(m_joint, "MainHorizBackMark",Utils.getUnitDependentValue(m_joint, 100.0, 4.0*25.4));

            // With HorizSetOutMain 1, the default, the back mark is measured across the secondary
            // web and split between the two sides. For example, a mark of 100 and a web of 8 give
            // (100 − 8) / 2 = 46.
            if(1 == (int)Utils.getJointParameter(m_joint, "HorizSetOutMain",1))
                dfHorizBackMark = (dfHorizBackMark - ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb)) / 2.0; 

            int nNoBoltsMainHoriz = (int)Utils.getJointParameter(m_joint, "NoBoltsMainHoriz",1);
            double dfVertEdgeDist = (double)Utils.getJointParameter(m_joint, "VertEdgeDist",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));
            double dfVertDistToFirstGr = (double)Utils.getJointParameter(m_joint, "VertDistToFirstGr",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            double dfMainHorizSpacing = (double)Utils.getJointParameter(m_joint, "MainHorizSpacing",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));
            int nVertNoBoltsGr1 = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1",3);
            // Stagger option 3 removes one row from group 1 on the main side only; the secondary
            // pattern uses option 4 for the same thing.
            if(m_nBoltStagger == 3)
                nVertNoBoltsGr1--;

            double dfVertSpacingGr1 = (double)Utils.getJointParameter(m_joint, "VertSpacingGr1",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            int nVertNoBoltsGr2 = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr2",0);
            double dfVertSpacingGr2 = (double)Utils.getJointParameter(m_joint, "VertSpacingGr2",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            double dfVertEndDist = (double)Utils.getJointParameter(m_joint, "VertEndDist",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));

            // Whatever the leg leaves past the last column. For example, a leg of 89, a back mark
            // of 46 and 2 columns at 50 give 89 − 46 − 50 = −7. The value is not clamped.
            double dfLenghtOfLastCol = m_dfLegLengthOnMain - dfHorizBackMark - dfMainHorizSpacing * (nNoBoltsMainHoriz - 1);

            // MainSlottedParts picks the slotted plies: 1 slots ply 1, 2 slots ply 0, 3 slots
            // both, and 0 slots none.
            int nSlotted = (int)Utils.getJointParameter(m_joint, "MainSlottedParts",0);
            int nSlotDirection = (int)Utils.getJointParameter(m_joint, "MainSlotDirection",0);
            double dfSlotOffset = (double)Utils.getJointParameter(m_joint, "MainSlotOffset",0.0);
            double dfSlotLength = (double)Utils.getJointParameter(m_joint, "MainSlotLength", Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));

            
            // Rows are group 1 plus group 2. Group 1 is already reduced by the stagger option
            // above.
            BoltPattern = new RectangularBoltPattern(m_DesignSystem, nVertNoBoltsGr1 + nVertNoBoltsGr2, nNoBoltsMainHoriz, dfBoltDia, 2);
			BoltPattern.evT = dfVertEdgeDist;
		
			// IntermedDistRows[i] holds the gap before row i. Indices 1 to n1−1 get group-1
			// spacing, index n1 the gap to group 2, and the last index the end distance. For
			// example, 3 rows and no group 2 give [1] = [2] = 75 and [3] = 50.
			int i;
			for(i = 1; i < nVertNoBoltsGr1; i++)
				BoltPattern.IntermedDistRows[i] = dfVertSpacingGr1; 
			if(nVertNoBoltsGr2 > 0)
			{
				BoltPattern.IntermedDistRows[nVertNoBoltsGr1] = dfVertDistToFirstGr; 
				for(i = 1; i < nVertNoBoltsGr2; i++)
					BoltPattern.IntermedDistRows[nVertNoBoltsGr1 + i] = dfVertSpacingGr2; 
			}
			BoltPattern.IntermedDistRows[nVertNoBoltsGr1 + nVertNoBoltsGr2] = dfVertEndDist; 


			// The columns follow the same scheme: [1..n−1] get the horizontal spacing and [n] the
			// leftover leg length computed above.
			BoltPattern.ehL = dfHorizBackMark;
			for(i = 1; i < nNoBoltsMainHoriz; i++)
				BoltPattern.IntermedDistCols[i] = dfMainHorizSpacing; 
			BoltPattern.IntermedDistCols[nNoBoltsMainHoriz] = dfLenghtOfLastCol;

			// Ply 0 matches the angle and ply 1 the beam in the thickness arrays the checks pass.
			for(i = 0; i < 2; i++)
			{
                // The test groups as (ply 0 and option 2 or 3) or (ply 1 and option 1 or 3), so
                // option 3 slots both plies.
                if( i == 0 && (nSlotted == 2 || nSlotted == 3) || i == 1 && (nSlotted == 1 || nSlotted == 3) )
                {
                    // Direction 0 makes a horizontal slot with the slot length and offset along
                    // the width. Any other value makes a vertical slot with the same values along
                    // the height. The other dimension stays the bolt diameter plus tolerance.
                    if(nSlotDirection == 0)
                    {
                        BoltPattern.Hole.HorizLength[i] = dfSlotLength;
                        BoltPattern.Hole.VertLength[i] = dfBoltDia + m_dfHoleTolerance;
                        BoltPattern.Hole.HorizOffset[i] = dfSlotOffset;
                        BoltPattern.Hole.VertOffset[i] = 0;
                    }
                    else
                    {
                        BoltPattern.Hole.HorizLength[i] = dfBoltDia + m_dfHoleTolerance;
                        BoltPattern.Hole.VertLength[i] = dfSlotLength;
                        BoltPattern.Hole.HorizOffset[i] = 0;
                        BoltPattern.Hole.VertOffset[i] = dfSlotOffset;
                    }
                }
                else
                {
                    // A standard round hole is the bolt diameter plus the hole tolerance in both
                    // directions, with no offset.
                    BoltPattern.Hole.HorizLength[i] = dfBoltDia + m_dfHoleTolerance;
                    BoltPattern.Hole.VertLength[i] = dfBoltDia + m_dfHoleTolerance;
                    BoltPattern.Hole.HorizOffset[i] = 0;
                    BoltPattern.Hole.VertOffset[i] = 0;
                }
			}

            int nWeldAt;
            nWeldAt = (int)Utils.getJointParameter(m_joint,"WeldedAt",0);//0 = bolted on both beams, 1 = welded to main beam, 2 = welded to secondary beam, 3 = welded to both
            // When the angles are welded to the main beam, only nv and nh are set to 0. Rows,
            // columns and holes filled above stay in the returned pattern.
            if(nWeldAt == 1 || nWeldAt == 3)//if the angles are welded on the main
            {
                BoltPattern.nv = 0;
                BoltPattern.nh = 0;
            }
        }

        /// <summary>
        /// Builds the secondary-side pattern the same way as getBoltPatternOnMainBeam. It differs
        /// in its parameter names and defaults, adds the cut-back to the back mark when
        /// HorizSetOutSec is 1, uses stagger option 4, and zeroes nv and nh for WeldedAt 2 or 3.
        /// </summary>
        private void getBoltPatternOnSecBeam(out RectangularBoltPattern BoltPattern)
        {
            double dfBoltDia = m_dfBoltDiameter;
            // The back mark defaults to 65 in metric or 2.5 × 25.4 otherwise. HorizSetOutSec
            // defaults to 0 here, while the main side's set-out defaults to 1.
            double dfHorizBackMark = (double)Utils.getJointParameter(m_joint, "SecHorizBackMark", Utils.getUnitDependentValue(m_joint, 65.0, 2.5*25.4));

            //the first bolt column is not to the edge of the flange, if "HorizSetOutSec" is on
            if(1 == (int)Utils.getJointParameter(m_joint, "HorizSetOutSec",0)) 
                dfHorizBackMark += m_dfCutBack;

            int nNoBoltsSecHoriz = (int)Utils.getJointParameter(m_joint, "NoBoltsSecHoriz",1);
            double dfVertEdgeDist = (double)Utils.getJointParameter(m_joint, "VertEdgeDist",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));
            double dfVertDistToFirstGr = (double)Utils.getJointParameter(m_joint, "VertDistToFirstGr",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));
            double dfSecHorizSpacing = (double)Utils.getJointParameter(m_joint, "SecHorizSpacing",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            int nVertNoBoltsGr1 = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1",3);
            // Stagger option 4 drops one row of group 1 on the secondary side only.
            if(m_nBoltStagger == 4)
                nVertNoBoltsGr1--;

            double dfVertSpacingGr1 = (double)Utils.getJointParameter(m_joint, "VertSpacingGr1",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            int nVertNoBoltsGr2 = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr2",0);
            double dfVertSpacingGr2 = (double)Utils.getJointParameter(m_joint, "VertSpacingGr2",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            double dfVertEndDist = (double)Utils.getJointParameter(m_joint, "VertEndDist",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));

            // The last column length uses the secondary leg and the back mark after any cut-back
            // was added. For example, a leg of 89, a mark of 65 + 10 and one column give 14.
            double dfLenghtOfLastCol = m_dfLegLengthOnSec  - dfHorizBackMark - dfSecHorizSpacing * (nNoBoltsSecHoriz - 1);

           
            int nSlotted = (int)Utils.getJointParameter(m_joint, "SecSlottedParts",0);
            int nSlotDirection = (int)Utils.getJointParameter(m_joint, "SecSlotDirection",0);
            double dfSlotOffset = (double)Utils.getJointParameter(m_joint, "SecSlotOffset",0.0);
            double dfSlotLength = (double)Utils.getJointParameter(m_joint, "SecSlotLength", Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));


            
            BoltPattern = new RectangularBoltPattern(m_DesignSystem, nVertNoBoltsGr1 + nVertNoBoltsGr2, nNoBoltsSecHoriz, dfBoltDia, 2);
			BoltPattern.evT = dfVertEdgeDist;
		
			int i;
			for(i = 1; i < nVertNoBoltsGr1; i++)
				BoltPattern.IntermedDistRows[i] = dfVertSpacingGr1; 
			if(nVertNoBoltsGr2 > 0)
			{
				BoltPattern.IntermedDistRows[nVertNoBoltsGr1] = dfVertDistToFirstGr; 
				for(i = 1; i < nVertNoBoltsGr2; i++)
					BoltPattern.IntermedDistRows[nVertNoBoltsGr1 + i] = dfVertSpacingGr2; 
			}
			BoltPattern.IntermedDistRows[nVertNoBoltsGr1 + nVertNoBoltsGr2] = dfVertEndDist; 


			BoltPattern.ehL = dfHorizBackMark;
			for(i = 1; i < nNoBoltsSecHoriz; i++)
				BoltPattern.IntermedDistCols[i] = dfSecHorizSpacing; 
			BoltPattern.IntermedDistCols[nNoBoltsSecHoriz] = dfLenghtOfLastCol; 

			
			for(i = 0; i < 2; i++)
			{
                if( i == 0 && (nSlotted == 2 || nSlotted == 3) || i == 1 && (nSlotted == 1 || nSlotted == 3) )
                {
                    if(nSlotDirection == 0)
                    {
                        BoltPattern.Hole.HorizLength[i] = dfSlotLength;
                        BoltPattern.Hole.VertLength[i] = dfBoltDia + m_dfHoleTolerance;
                        BoltPattern.Hole.HorizOffset[i] = dfSlotOffset;
                        BoltPattern.Hole.VertOffset[i] = 0;
                    }
                    else
                    {
                        BoltPattern.Hole.HorizLength[i] = dfBoltDia + m_dfHoleTolerance;
                        BoltPattern.Hole.VertLength[i] = dfSlotLength;
                        BoltPattern.Hole.HorizOffset[i] = 0;
                        BoltPattern.Hole.VertOffset[i] = dfSlotOffset;
                    }
                }
                else
                {
                    BoltPattern.Hole.HorizLength[i] = dfBoltDia + m_dfHoleTolerance;
                    BoltPattern.Hole.VertLength[i] = dfBoltDia + m_dfHoleTolerance;
                    BoltPattern.Hole.HorizOffset[i] = 0;
                    BoltPattern.Hole.VertOffset[i] = 0;
                }
			}

            int nWeldAt;
            nWeldAt = (int)Utils.getJointParameter(m_joint,"WeldedAt",0);//0 = bolted on both beams, 1 = welded to main beam, 2 = welded to secondary beam, 3 = welded to both
            if(nWeldAt == 2 || nWeldAt == 3)//if the angles are welded on the secondary
            {
                BoltPattern.nv = 0;
                BoltPattern.nh = 0;
            }
        }
        /// <summary>
        /// Reads the angle section, starting from the configured default section name split into
        /// type and size. AngleType and AngleSize parameters override either part, so a joint may
        /// set just one. It then builds the profile and reads its thickness and both leg lengths.
        /// </summary>
        private void getAngleData()
        {
            string strAngleType, strAngleSize;
            // The default name holds type and size together; splitBeamsInternalName separates them
            // before the joint overrides apply.
            string strAngleInternalName = Utils.getDefaultSTR("C0_HyperSectionW");
			Utils.splitBeamsInternalName(strAngleInternalName, out strAngleType, out strAngleSize);
            strAngleType = (string)Utils.getJointParameter(m_joint, "AngleType", strAngleType);
            strAngleSize = (string)Utils.getJointParameter(m_joint, "AngleSize", strAngleSize);

            DSCPROFILESACCESSCOMLib.ProfType AngleProfType = new DSCPROFILESACCESSCOMLib.ProfTypeClass();
            AngleProfType.createProfType(strAngleType , strAngleSize);
            // The angle thickness is read as the profile's flange value.
            m_dfAngleThickness = AngleProfType.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.eProfFlange);
            
            // LongLegSide 1 puts the profile's height leg on the main beam and its
            // reference-height leg on the secondary beam; any other value swaps them.
            if((int)Utils.getJointParameter(m_joint, "LongLegSide",0) == 1)
            {
                m_dfLegLengthOnMain = AngleProfType.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.eProfHeight);
                m_dfLegLengthOnSec = AngleProfType.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.eProfReferenceHeight);
            }
            else
            {
                m_dfLegLengthOnSec = AngleProfType.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.eProfHeight);
                m_dfLegLengthOnMain = AngleProfType.getGeometricalData(DSCPROFILESACCESSCOMLib.eProfCommonData.eProfReferenceHeight);
            }
        }
        /// <summary>
        /// Checks the secondary beam web against the bolts under the projected shear, using the web
        /// thickness, the angle thickness, the smallest web height and the beam material. It uses
        /// the same offsets as the secondary bolt check.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkBeam(JointDesignReport Report, RectangularBoltPattern BoltPattern)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status;

            double dfWebThickness = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);

            // Punching shear is checked only where the angle is bolted to the secondary web;
            // welding there (WeldedAt 2 or 3) turns it off.
            bool bPunchingShearCheck = true;
            int nWeldedAt = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);
            if(nWeldedAt == 2 || nWeldedAt == 3)
                bPunchingShearCheck = false;

            Report.AddChapter(Prompts.Instance["JCheck_BeamChecking"]);
            BeamStrengthCheck pCheck = new BeamStrengthCheck(   NAJoints.ClipAngle, 
                                                                new UnitsManager(m_joint.Units), 
                                                                Report,
                                                                m_NAStandard, 
                                                                BoltPattern, 
                                                                m_DesignSystem,
                                                                dfWebThickness,
                                                                m_dfAngleThickness, 
                                                                m_dfSecBeamMinHeight, 
                                                                m_SecBeamMaterial,
                                                                bPunchingShearCheck);

            // The vertical offset already subtracts the top cope depth, so the cope data must be
            // current before this call.
            pCheck.BoltVerticalTopOffset = getBoltRowsStartDistOffsetToBeam(BoltPattern, false);
            pCheck.BoltHorizontalLeftOffset = -m_dfCutBack;

            if(pCheck.Check(m_dfV_proj) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
            return status;
        }
        /// <summary>
        /// Checks the secondary web at the cope under the projected shear. Before deciding anything
        /// it zeroes the cope fields for any cope flag above 1, which also changes what later code
        /// reads. When neither end has a positive length and depth, it returns accepted without
        /// adding a chapter.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkCopedBeamWebStrength(JointDesignReport Report)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status;

            string strBeamMaterial = m_SecBeamMaterial.MaterialName;

            double dfBeamHeight = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight);
            double dfWebThickness = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);

            int nTopCope = (int)Utils.getJointParameter(m_joint,"TopCope",0);
            int nBottomCope = (int)Utils.getJointParameter(m_joint,"BottomCope",0);

            // These assignments change the shared cope fields, not local copies, so later users in
            // the same run see zeros as well.
            if(nTopCope > 1)
            {
                m_dfTopCopeDepth = 0;
                m_dfTopCopeLength = 0;
            }
            if(nBottomCope > 1)
            {
                m_dfBottomCopeDepth = 0;
                m_dfBottomCopeLength = 0;
            }
            // An end counts as uncoped when its flag is above 1 or its depth or length is zero or
            // negative. Only both ends uncoped skip the check; a single real cope runs it with the
            // other end's values as they are.
            if((nTopCope > 1 || m_dfTopCopeDepth < 0 || Utils.Equals(m_dfTopCopeDepth,0) || m_dfTopCopeLength < 0 || Utils.Equals(m_dfTopCopeLength,0)) &&
               (nBottomCope > 1 || m_dfBottomCopeDepth < 0 || Utils.Equals(m_dfBottomCopeDepth,0) || m_dfBottomCopeLength < 0 || Utils.Equals(m_dfBottomCopeLength,0)))
            {
                //if there is no cope then it is OK
                return AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            }


            Report.AddChapter(Prompts.Instance["JCheck_CopedBeamWebStrengthChecking"]);

            CopedBeamWebStrengthCheck pCheck = new CopedBeamWebStrengthCheck(
                                                                new UnitsManager(m_joint.Units),
                                                                Report,
                                                                m_NAStandard,
                                                                strBeamMaterial,
                                                                m_dfCutBack,
                                                                m_dfTopCopeLength,
                                                                m_dfBottomCopeLength,
                                                                m_dfTopCopeDepth,
                                                                m_dfBottomCopeDepth,
                                                                dfBeamHeight,
                                                                dfWebThickness
                                                                );
            
            // The net section modulus is computed from the secondary beam with both cope depths
            // removed, and the check uses it.
            pCheck.Snet = Utils.getSectionModulus(((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])), m_dfTopCopeDepth, m_dfBottomCopeDepth);

            if(pCheck.Check(m_dfV_proj) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;


            return status;
        }
        /// <summary>
        /// Checks the weld of the angle on the main beam with weld layout 1 and the resultant of V
        /// and P. The weld size comes from WeldSizeMain or the default. The plies are the angle and
        /// the main beam web, with their Fu values in the same order.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkWeldOnMain(JointDesignReport Report)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status;

            double dfWeldSize = (double)Utils.getJointParameter(m_joint, "WeldSizeMain",Utils.getDefaultDBL("C800_Thickness"));
            // The weld runs along the angle length and returns along both horizontal legs. For
            // example, 200 + 2 × 89 = 378.
            double dfLength = m_dfAngleLength + 2 * m_dfLegLengthOnMain;
            int nWeldLayout = 1;

            double[] dfThicknesses = new double[2];
            double[] dfFus = new double[2];
            dfThicknesses[0] = m_dfAngleThickness;
            dfThicknesses[1] = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[0])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
            dfFus[0] = m_AngleMaterial.Fu;
            dfFus[1] = m_MainBeamMaterial.Fu;

            Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnMain"]);
            WeldStrengthCheck pCheck = new WeldStrengthCheck(
                                                        NAJoints.ClipAngle,
                                                        new UnitsManager(m_joint.Units),
                                                        Report,
                                                        m_NAStandard,
                                                        m_DesignSystem,
                                                        dfLength,
                                                        dfWeldSize,
                                                        m_dfFEXX,
                                                        nWeldLayout,
                                                        dfThicknesses,
                                                        dfFus,
                                                        false
                                                        );

            pCheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;
			
            // Welds carry the resultant of the unprojected forces; V = 30 and P = 40 give 50.
            if(pCheck.Check(Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP)) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

            return status;
        }
         /// <summary>
         /// Weld check on the secondary web. It differs from the main side in its weld length, its
         /// web and material, and its bWebWeld flag, which is set when there are two angles.
         /// </summary>
         private AstSTEELAUTOMATIONLib.eJointStatus checkWeldOnSec(JointDesignReport Report)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status;

            double dfWeldSize = (double)Utils.getJointParameter(m_joint,"WeldSizeSec",Utils.getDefaultDBL("C800_Thickness"));
            // Each horizontal return loses the cut-back. For example, 200 + 2 × (89 − 10) = 358.
            double dfLength = m_dfAngleLength + 2 * (m_dfLegLengthOnSec - m_dfCutBack);
            int nWeldLayout = 1;

            double[] dfThicknesses = new double[2];
            double[] dfFus = new double[2];
            dfThicknesses[0] = m_dfAngleThickness;
            dfThicknesses[1] = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
            dfFus[0] = m_AngleMaterial.Fu;
            dfFus[1] = m_SecBeamMaterial.Fu;

            int nNumberOfAngles = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;
            bool bWebWeld = false; //if this flag is false then the stregth will be checked based on an average acting on ecah weld
            if(nNumberOfAngles == 2)
                bWebWeld = true;
            Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnSecondary"]);
            WeldStrengthCheck pCheck = new WeldStrengthCheck(
                                                        NAJoints.ClipAngle,
                                                        new UnitsManager(m_joint.Units),
                                                        Report,
                                                        m_NAStandard,
                                                        m_DesignSystem,
                                                        dfLength,
                                                        dfWeldSize,
                                                        m_dfFEXX,
                                                        nWeldLayout,
                                                        dfThicknesses,
                                                        dfFus,
                                                        bWebWeld
                                                        );

            pCheck.NumberOfIdenticalConnObjs = nNumberOfAngles;

            if(pCheck.Check(Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP)) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

            return status;
        }
        /// <summary>
        /// Runs the axial-load check with both bolt patterns, the angle thickness and material, the
        /// bolt standard and the secondary web thickness, against the projected axial force.
        /// Callers pass whether the main leg is bolted as bPryingChck and whether the secondary leg
        /// is bolted as bAngleStrengthOnAxialLoad.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus checkAxialLoad(JointDesignReport Report, RectangularBoltPattern BoltPatternOnMain, RectangularBoltPattern BoltPatternOnSec, bool bPryingChck, bool bAngleStrengthOnAxialLoad)
        {
           
            AstSTEELAUTOMATIONLib.eJointStatus status;
            double dfSecBeamWebThickness = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
            string strBoltStandard = (string )Utils.getJointParameter(m_joint,"BoltsStandard",Utils.getDefaultSTR("C401_Norm"));
            AxialLoadCheck pCheck = new AxialLoadCheck(
                                                                new UnitsManager(m_joint.Units),
                                                                Report,
                                                                m_NAStandard, 
                                                                BoltPatternOnMain, 
                                                                BoltPatternOnSec, 
                                                                m_DesignSystem,
                                                                m_dfAngleThickness, 
                                                                m_AngleMaterial,
                                                                strBoltStandard,
                                                                dfSecBeamWebThickness
                                                             );

            // These flags must be set before Check, since the check object reads them there.
            pCheck.PryingCheck = bPryingChck;
            pCheck.ObjectStrengthOnAxialLoad = bAngleStrengthOnAxialLoad;
			pCheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;

            if(pCheck.Check(m_dfP_proj) == VerifyStatus.OK)
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
            else
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

            return status;
        }
        /// <summary>
        /// Measures the cope depths, the cope lengths and the smallest web height from the
        /// secondary beam's solids. It places a plane at the cut end, slightly inside the beam, and
        /// projects a web point and a mid-axis line onto it. It then intersects lines with the
        /// physical-collision and isolated-collision bodies and measures the gaps between the
        /// extreme points. Results that cannot be measured keep their earlier values.
        /// </summary>
        private void computeCopeData()
        {
            AstSTEELAUTOMATIONLib.IBeam   mainBeam = (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0];
            AstSTEELAUTOMATIONLib.IBeam  secondaryBeam = (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1];

			
            AstSTEELAUTOMATIONLib.ICS3d copeCS = null;
            AstSTEELAUTOMATIONLib.ICS3d copeCS2 = null;
            AstSTEELAUTOMATIONLib.eBeamEnd AppliedEnd = default(AstSTEELAUTOMATIONLib.eBeamEnd);
            AstSTEELAUTOMATIONLib.eBeamEnd AppliedEnd2 = default(AstSTEELAUTOMATIONLib.eBeamEnd);
            
            DSCGEOMCOMLib.plane zPlane = new DSCGEOMCOMLib.planeClass();
            DSCGEOMCOMLib.plane yPlane = new DSCGEOMCOMLib.planeClass();
            DSCGEOMCOMLib.plane xPlane = new DSCGEOMCOMLib.planeClass();
            AstSTEELAUTOMATIONLib.Vector3d Normal;

            AstSTEELAUTOMATIONLib.Vector3d SecBeamXAxis = secondaryBeam.PhysicalCSStart.XAxis;
            AstSTEELAUTOMATIONLib.Vector3d XPointingVect = secondaryBeam.PhysicalCSStart.XAxis;
            AstSTEELAUTOMATIONLib.Vector3d TopDirOfCopeVect = secondaryBeam.PhysicalCSStart.XAxis;

            AstSTEELAUTOMATIONLib.ICS3d cs = secondaryBeam.PhysicalCSStart;
            // Finds which end of the secondary beam is cut against the main beam; AppliedEnd then
            // picks the matching shortening feature.
            secondaryBeam.getCutOuterCS(true, mainBeam, ref copeCS, ref copeCS2, ref AppliedEnd, ref AppliedEnd2, true);
            int i=0;
            // Among shortening features at the applied end, the last one in the list sets the
            // cope's top direction and the coordinate system. With none, the start coordinate
            // system and its X axis remain.
            for(i=0; i<secondaryBeam.getFeatures().Count; i++)
            {
                if (secondaryBeam.getFeatures()[i].Type == AstSTEELAUTOMATIONLib.eFeatureType.eBeamShorteningFeature)
                {
                    if (((AstSTEELAUTOMATIONLib.IBeamShortening )( secondaryBeam.getFeatures()[i])).BeamEnd == AppliedEnd)
                    {
                        TopDirOfCopeVect = ((AstSTEELAUTOMATIONLib.IBeamShortening )( secondaryBeam.getFeatures()[i])).Normal;
                        cs = ((AstSTEELAUTOMATIONLib.IBeamShortening )( secondaryBeam.getFeatures()[i])).cs;
                    }
                }
            }
            // At end 2 both X-based vectors are reversed, so they point from the cut into the beam
            // for either end.
            if(AppliedEnd == AstSTEELAUTOMATIONLib.eBeamEnd.eBeamEnd_2)
            {
                XPointingVect.Multiply(-1);
                SecBeamXAxis.Multiply(-1);
            }
            AstSTEELAUTOMATIONLib.Point3d TopPoint = cs.Origin;
            // The plane is moved 0.001 from the cut origin into the beam, along the axis pointing
            // away from the joint, so the intersections stay inside the beam body.
            SecBeamXAxis.Multiply(0.001);
            TopPoint.Add(SecBeamXAxis);
            // zPlane is the cut plane moved slightly inward. yPlane is normal to the beam axis and
            // xPlane normal to its Z axis, both through the mid origin, and they later keep only
            // one component of the measured gaps.
            zPlane.CreateFromPointAndNormal(TopPoint,TopDirOfCopeVect);
            yPlane.CreateFromPointAndNormal(secondaryBeam.PhysicalCSMid.Origin,secondaryBeam.PhysicalCSMid.XAxis);
            xPlane.CreateFromPointAndNormal(secondaryBeam.PhysicalCSMid.Origin,secondaryBeam.PhysicalCSMid.ZAxis);

            AstSTEELAUTOMATIONLib.Vector3d vectNoExist = null;
            AstSTEELAUTOMATIONLib.Point3d SecBeamCenterPoint = secondaryBeam.PhysicalCSMid.Origin; 
            string strBeamType = Utils.getBeamType(secondaryBeam);
            // For W, C and U sections the web reference axis point replaces the mid-section origin
            // as the point the vertical line passes through.
            if(strBeamType == "W" || strBeamType == "C" || strBeamType =="U")
            {
                secondaryBeam.getRefAxisWCS(AstSTEELAUTOMATIONLib.eProfRefAxis.eProfAxisWeb, ref SecBeamCenterPoint, ref vectNoExist);
            }

            // Projects that point along the beam axis onto the cut plane, so the vertical line
            // below lies in the end section.
            SecBeamCenterPoint.Project(zPlane, XPointingVect);

            DSCGEOMCOMLib.Line3d zAxis = new DSCGEOMCOMLib.Line3dClass();
            DSCGEOMCOMLib.Line3d xAxis = new DSCGEOMCOMLib.Line3dClass();

            // The beam's Z axis, flattened into the cut plane, is the direction of both vertical
            // lines: one through the projected web point and one through the mid origin.
            Normal = secondaryBeam.PhysicalCSMid.ZAxis;
            Normal.Project(zPlane);
            zAxis.CreateFromVectorAndPoint(SecBeamCenterPoint,Normal);
            xAxis.CreateFromVectorAndPoint(secondaryBeam.PhysicalCSMid.Origin,Normal);



            AstSTEELAUTOMATIONLib.IAstModeler IsolatedModeler;
            // The physical-collision body is intersected along the mid-origin line and the
            // isolated-collision body along the web line. The physical hits are then projected
            // onto the cut plane so the two sets of points lie together.
            AstSTEELAUTOMATIONLib.IAstModeler PhysicalModeler = secondaryBeam.getAstModeler(AstSTEELAUTOMATIONLib.eBodyContext.eCntxtPhysicalBeamCollision);
            IsolatedModeler = secondaryBeam.getAstModeler(AstSTEELAUTOMATIONLib.eBodyContext.eCntxtIsolatedBeamCollision);

            AstSTEELAUTOMATIONLib.IPoint3dArray xpoints = PhysicalModeler.intersectWithLine(xAxis);
            AstSTEELAUTOMATIONLib.IPoint3dArray zpoints = IsolatedModeler.intersectWithLine(zAxis);
            // Only the physical-body hits are projected here; the isolated-body hits already lie
            // on a line inside the cut plane.
            for (i = 0; i < xpoints.Count; i++)
                xpoints[i].Project(zPlane, XPointingVect) ;

            // Needs hits on both bodies. If either set is empty, the depths and the smallest web
            // height keep the values from before this call.
            if (zpoints.Count > 0 && xpoints.Count>0)
            {
                m_dfSecBeamMinHeight = zpoints[0].DistanceTo(zpoints[zpoints.Count - 1]);
                Utils.SortPoints(ref zpoints, Normal);
                Utils.SortPoints(ref xpoints, Normal);
                // After both sets are sorted along the vertical direction, the gap between the
                // first points gives the top cope depth and the gap between the last points the
                // bottom depth. Each gap is projected into yPlane first.
                Normal = xpoints[0].Subtract(zpoints[0]);
                Normal.Project(yPlane);
                m_dfTopCopeDepth = Normal.Length ;
                Normal = xpoints[xpoints.Count - 1].Subtract(zpoints[zpoints.Count - 1]);
                Normal.Project(yPlane);
                m_dfBottomCopeDepth = Normal.Length ;
            }

            // For each extreme physical point, a line along the beam axis is cut against the
            // physical body. The distance to the nearest hit, projected into xPlane, becomes the
            // top or bottom cope length. Lengths with no hit keep earlier values.
            if (xpoints.Count>0)
            {
                zAxis.CreateFromVectorAndPoint(xpoints[0], XPointingVect);
                AstSTEELAUTOMATIONLib.IPoint3dArray xpoints1 = PhysicalModeler.intersectWithLine(zAxis);
                if (xpoints1.Count > 0)
                {
                    Utils.SortPoints(ref xpoints1, XPointingVect);
                    Normal = xpoints1[0].Subtract(xpoints[0]);
                    Normal.Project(xPlane);
                    m_dfTopCopeLength = Normal.Length ;
                }
                zAxis.CreateFromVectorAndPoint(xpoints[xpoints.Count - 1], XPointingVect);                
                xpoints1 = PhysicalModeler.intersectWithLine(zAxis);
                if (xpoints1.Count > 0)
                {
                    Utils.SortPoints(ref xpoints1, XPointingVect);
                    Normal = xpoints1[0].Subtract(xpoints[xpoints.Count - 1]);
                    Normal.Project(xPlane);
                    m_dfBottomCopeLength = Normal.Length ;
                }

            }
            
            // When the parameter is 0, the cope's top direction is opposite to the beam's Z axis,
            // so top and bottom values are swapped, lengths and depths alike.
            if((int)(Utils.getJointParameter(m_joint, "TopDir4CopeIsSameAsZAxisBeam",1)) == 0)
            {
                double value = m_dfBottomCopeLength;
                m_dfBottomCopeLength = m_dfTopCopeLength;
                m_dfTopCopeLength = value;
                value = m_dfBottomCopeDepth;
                m_dfBottomCopeDepth = m_dfTopCopeDepth;
                m_dfTopCopeDepth = value;
            }

        }

        /// <summary>
        /// Returns the vertical distance from the beam's top reference to the first bolt row.
        /// VertSetOut selects the rule: 0 uses the set-out distance, 1 subtracts evT from it, and 2
        /// centres group 1 on the beam height. Any other value leaves 0 before the side
        /// adjustments. The row count is the VertNoBoltsGr1 parameter, without the stagger
        /// reduction.
        /// </summary>
        private double getBoltRowsStartDistOffsetToBeam(RectangularBoltPattern BoltPattern, bool bMainBeam)
        {
            double dfOffset = 0;

            int nNumberOfBoltRowsInGr1 = (int)Utils.getJointParameter(m_joint,"VertNoBoltsGr1", 3); 
            int nVertSetOut = (int)Utils.getJointParameter(m_joint,"VertSetOut",0);
            double dfVertSetOutDist = (double)Utils.getJointParameter(m_joint,"VertSetOutDist",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            
            // On the main beam the offset is measured on the main beam's height and then shifted
            // by the level difference between the two beam tops.
            if(bMainBeam)
            {
                switch(nVertSetOut)
                {
                    case 0:
                        dfOffset = dfVertSetOutDist;
                        break;
                    case 1:
                        dfOffset = dfVertSetOutDist - BoltPattern.evT;
                        break;
                    case 2:
                        // Centring example: a height of 300, sv 75, 3 rows and evT 50 give 150 −
                        // 75 − 50 = 25.
                        dfOffset = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight)/2 - BoltPattern.sv * (nNumberOfBoltRowsInGr1 - 1)/2 - BoltPattern.evT;
                        break;
                }

                dfOffset += Utils.getOffsetDistBtwSecBeamTopAndMainBeamTop((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0], (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1], m_dfCutBack);
            }
            else
            {
                // On the secondary beam each rule also subtracts the top cope depth, because the
                // bolts are measured from the coped top edge. For example, rule 0 with 75 and a 30
                // cope gives 45.
                switch(nVertSetOut)
                {
                    case 0:
                        dfOffset = dfVertSetOutDist - m_dfTopCopeDepth;
                        break;
                    case 1:
                        dfOffset = dfVertSetOutDist - BoltPattern.evT - m_dfTopCopeDepth;
                        break;
                    case 2:
                        dfOffset = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight)/2 - BoltPattern.sv * (nNumberOfBoltRowsInGr1 - 1)/2 - BoltPattern.evT - m_dfTopCopeDepth;
                        break;
               }
           }

            return dfOffset;
        }

        /// <summary>
        /// Prepares presizing from the secondary beam's nominal depth. A table lookup may set the
        /// bolt diameter, the rows of group 1 and the vertical set-out in the joint. Situation
        /// parameters are then applied, the diameter re-read and the presize cope data computed.
        /// Finally the smallest web height is derived and both bolt patterns built from the updated
        /// parameters.
        /// </summary>
        private void SetPresizeValues(out RectangularBoltPattern BoltPatternOnMain, out RectangularBoltPattern BoltPatternOnSec)
        {
            double dfBoltDia=0;
            double dfHeight = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[1])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight);

            int nRows;
            double dfVertSetOutDist;
            int nBoltRows = 0;
            double dfNominalDepth = Utils.getMappedNominalDepth((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1], m_DesignSystem);
            // When the lookup succeeds, the table's total row count is split so that group 1 takes
            // what group 2 leaves. For example, 4 rows with 1 in group 2 gives 3. The set-out mode
            // is forced to 1.
            if(DbUtils.getGeneralPresizeValues(dfNominalDepth, out dfBoltDia, out nBoltRows, out dfVertSetOutDist))
            {
                m_joint.SetJointParam(dfBoltDia,"BoltsDiameter");
                m_dfBoltDiameter = dfBoltDia;
                int nVertNoBoltsGr2 = (int)Utils.getJointParameter(m_joint,"VertNoBoltsGr2",0);
                nRows = nBoltRows - nVertNoBoltsGr2;
                m_joint.SetJointParam(nRows,"VertNoBoltsGr1");
                m_joint.SetJointParam(1,"VertSetOut");
                m_joint.SetJointParam(dfVertSetOutDist,"VertSetOutDist");
            }

            // Situation parameters are applied after the table values and may change what the
            // table wrote, so the diameter is read again next.
            setSituationPresizeValues();

            // The member value is only the fallback, used when the joint holds no BoltsDiameter.
            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint,"BoltsDiameter", m_dfBoltDiameter);

            computeCopeData4Presize();

            // In presizing the smallest web height is the section height less both presize cope
            // depths. For example, 400 − 30 − 0 = 370.
            m_dfSecBeamMinHeight = dfHeight - m_dfTopCopeDepth - m_dfBottomCopeDepth;
           
            getBoltPatternOnMainBeam(out BoltPatternOnMain);
            getBoltPatternOnSecBeam(out BoltPatternOnSec);
        }
        /// <summary>
        /// Tries bolt diameters upward until the bolts on one side pass. Each pass rebuilds the
        /// pattern from joint parameters and repeats the same steps as the matching check method.
        /// When every available diameter fails, it restores the starting diameter and rows and
        /// re-runs that case for the report. Only the last attempt's chapter and capacity values
        /// reach Report.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus presizeBolts(JointDesignReport Report, ref RectangularBoltPattern BoltPattern, bool bBoltsOnMain)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

            double[] dfThicknesses = new double[2];
            double[] dfFus = new double[2];

            // Prompt keys for the chapter title, chosen by side; the same key titles every attempt
            // and the final chapter copied into Report.
            string strChapterName = "JCheck_BoltCheckingOnMain";
            if(!bBoltsOnMain)
                strChapterName = "JCheck_BoltCheckingOnSecondary";

            // The starting row count and diameter are saved so a failed search can put them back
            // in the joint.
            int nNumberOfRows = (int)Utils.getJointParameter(m_joint,"VertNoBoltsGr1",3); 
            double dfStartBoltDia = m_dfBoltDiameter;
            string strStartStandard = (string )Utils.getJointParameter(m_joint,"BoltsStandard",Utils.getDefaultSTR("C401_Norm"));
            string strStartSet = (string )Utils.getJointParameter(m_joint,"BoltsSet",Utils.getDefaultSTR("C401_Garnitur"));
            string strStartMaterial = (string )Utils.getJointParameter(m_joint,"BoltsMaterial",Utils.getDefaultSTR("C401_Material"));
            int nAlign = (int)Utils.getJointParameter(m_joint, "AlignToSlope", 0);

            dfThicknesses[0] = m_dfAngleThickness;
            dfThicknesses[1] = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
            // On the main beam the second ply is the bearing part: web or flange, depending on
            // rotation. On the secondary beam it is the web.
            if(bBoltsOnMain)
                dfThicknesses[1] = getMainBeamBearingThickness();
            dfFus[0] = m_AngleMaterial.Fu;
            if(bBoltsOnMain)
                dfFus[1] = m_MainBeamMaterial.Fu;
            else
                dfFus[1] = m_SecBeamMaterial.Fu;

            bool bContinue = true;
            //calculate the load angle
            double dfLoadAngle = 0;
            // The load angle is computed only for the secondary side; main-side attempts keep 0.
            if(!bBoltsOnMain)
            {
                if(nAlign == 0)
                    Utils.getCombinedForcesAngleAtSecondary((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0],(AstSTEELAUTOMATIONLib.IBeam) m_joint.InputObjects[1], false, m_dfP, m_dfV, out dfLoadAngle);
                else
                    Utils.getCombinedForcesAngleAtSecondary((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0],(AstSTEELAUTOMATIONLib.IBeam) m_joint.InputObjects[1], true,  m_dfP, m_dfV, out dfLoadAngle);
            }
           
            // Attempts go into a separate report, one chapter each, so failed tries never enter
            // the design report.
            JointDesignReport CurReport = new JointDesignReport(new UnitsManager(m_joint.Units));
            CurReport.Name = Prompts.Instance["CurrentReport"];
            // The loop ends on acceptance, or when getNextAvailableBoltDiameter reports there is
            // no larger diameter to try.
            while(status != AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted && bContinue != false)
            {

                // Rebuilding the pattern picks up the new m_dfBoltDiameter set at the end of the
                // previous attempt, because the pattern builders read that field.
                if(bBoltsOnMain)
                    getBoltPatternOnMainBeam(out BoltPattern);
                else
                    getBoltPatternOnSecBeam(out BoltPattern);
                
                CurReport.AddChapter(Prompts.Instance[strChapterName]);
                CurReport.ConnectionCapacity.resetValues();


            //To make an object of type BoltStrengthCheck
            BoltStrengthCheck pcheck = new BoltStrengthCheck(
                                                                NAJoints.ClipAngle,
                                                                new UnitsManager(m_joint.Units),
                                                                CurReport,
                                                                m_NAStandard,
                                                                m_DesignSystem,
                                                                BoltPattern,
                                                                dfFus,
                                                                dfThicknesses,
                                                                bBoltsOnMain,
                                                                dfLoadAngle
                                                            );

            
            // Marks the check object as used for presizing, not checking, before any verification
            // runs.
            pcheck.UsedForChecking = false;
            

            pcheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;

            // These settings repeat checkBoltsOnMain and checkBoltsOnSec for the side being sized,
            // so presize and check judge bolts the same way.
            pcheck.BoltVerticalTopOffset[0] = 0;
            if(!bBoltsOnMain)
                pcheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);
            else
                pcheck.BoltVerticalTopOffset[1] = 0;
            pcheck.BoltHorizontalLeftOffset[0] = 0;
            if(bBoltsOnMain)
                pcheck.BoltHorizontalLeftOffset[1] = 0;
            else
            {
                pcheck.BoltHorizontalLeftOffset[1] = -m_dfCutBack;
                pcheck.UseElasticMethod = m_nBoltCheckMethod;
            }
            pcheck.ThreadCondition = m_BoltThreadCondition;
            pcheck.BoltStandard = strStartStandard;
                
            if(!bBoltsOnMain)
            {
                if(m_dfP < 0 || Utils.Equals(m_dfP,0))
                    pcheck.OnlyShearForceExists = true;
            }
            else
            {
                if(m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
                    pcheck.OnlyShearForceExists = true;
            }
            

            // Main-side order matches checkBoltsOnMain: conditions with zero offsets first, then
            // the real offset, then shear, then combined forces for a positive projected axial
            // force.
            if(bBoltsOnMain)
            {
                pcheck.VerfiyConditions = false;
                if(pcheck.VerifyConditions() == VERIFY_CONDITIONS_ERC.VCE_OK)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                else
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

                // The real vertical offset is set only after the conditions were verified with 0,
                // as in checkBoltsOnMain.
                pcheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);

                if(status == AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted)
                {
                    if(pcheck.Check(m_dfV_proj, 0, 0, 0) == VerifyStatus.OK)
                        status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                    else
                        status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
                }
                else
                {
                    pcheck.Check(m_dfV_proj, 0, 0, 0);
                }
            
                if(m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj,0))
                {
                    if(status == AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted)
                    {
                        if(pcheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerifyStatus.OK)
                            status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                        else
                            status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
                    }
                    else
                    {
                        pcheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
                    }
                }
            }
            else
            {
				// The secondary side uses a single Check with the resultant, as in
				// checkBoltsOnSec.
				if(	pcheck.Check(
					Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP),
					m_dfP_proj,
					m_dfV_proj,
					m_dfV
					) == VerifyStatus.OK)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                else
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
            }
            // After a failure the next diameter up is stored in the pattern, the joint parameter
            // and the member field, so the next pass builds with it. bContinue becomes false when
            // there is none.
            if(status != AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted)
            {
                BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(strStartStandard, strStartSet, strStartMaterial, m_dfBoltDiameter, out bContinue);
                m_joint.SetJointParam(BoltPattern.BoltDiameter,"BoltsDiameter");
                m_dfBoltDiameter = BoltPattern.BoltDiameter;
            }
        }

            // The search failed, so the starting diameter and row count go back into the joint.
            // The case is checked once more so the report describes what remains in the model.
            if(status != AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted)
            {
                m_joint.SetJointParam(dfStartBoltDia,"BoltsDiameter");
                m_dfBoltDiameter = dfStartBoltDia;
                m_joint.SetJointParam(nNumberOfRows,"VertNoBoltsGr1");
                BoltPattern.BoltDiameter  = dfStartBoltDia;
                
                if(bBoltsOnMain)
                    getBoltPatternOnMainBeam(out BoltPattern);
                else
                    getBoltPatternOnSecBeam(out BoltPattern);
                
                CurReport.AddChapter(Prompts.Instance[strChapterName]);
                CurReport.ConnectionCapacity.resetValues();

				//To make an object of type BoltStrengthCheck
				BoltStrengthCheck pcheck = new BoltStrengthCheck(
																	NAJoints.ClipAngle,
																	new UnitsManager(m_joint.Units),
																	CurReport,
																	m_NAStandard,
																	m_DesignSystem,
																	BoltPattern,
																	dfFus,
																	dfThicknesses,
																	bBoltsOnMain,
																	dfLoadAngle
																	);

				pcheck.UsedForChecking = false;


				pcheck.NumberOfIdenticalConnObjs = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;

				pcheck.BoltVerticalTopOffset[0] = 0;
				if(!bBoltsOnMain)
					pcheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);
				else
					pcheck.BoltVerticalTopOffset[1] = 0;
				pcheck.BoltHorizontalLeftOffset[0] = 0;
				if(bBoltsOnMain)
					pcheck.BoltHorizontalLeftOffset[1] = 0;
				else
				{
					pcheck.BoltHorizontalLeftOffset[1] = -m_dfCutBack;
					pcheck.UseElasticMethod = m_nBoltCheckMethod;
				}
				pcheck.ThreadCondition = m_BoltThreadCondition;
				pcheck.BoltStandard = strStartStandard;
                
				if(!bBoltsOnMain)
				{
					if(m_dfP < 0 || Utils.Equals(m_dfP,0))
						pcheck.OnlyShearForceExists = true;
				}
				else
				{
					if(m_dfP_proj < 0 || Utils.Equals(m_dfP_proj, 0))
						pcheck.OnlyShearForceExists = true;
				}
			

				if(bBoltsOnMain)
				{
					pcheck.VerfiyConditions = false;
					if(pcheck.VerifyConditions() == VERIFY_CONDITIONS_ERC.VCE_OK)
						status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
					else
						status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

					pcheck.BoltVerticalTopOffset[1] = getBoltRowsStartDistOffsetToBeam(BoltPattern, bBoltsOnMain);

					if(status == AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted)
					{
						if(pcheck.Check(m_dfV_proj, 0, 0, 0) == VerifyStatus.OK)
							status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
						else
							status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
					}
					else
					{
						pcheck.Check(m_dfV_proj, 0, 0, 0);
					}
            
					if(m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj,0))
					{
						if(status == AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted)
						{
							if(pcheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj) == VerifyStatus.OK)
								status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
							else
								status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
						}
						else
						{
							pcheck.BoltStrengthVerificationAtCombinedForces(m_dfP_proj, m_dfV_proj);
						}
					}
				}
				else
				{
					if(	pcheck.Check(
						Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP),
						m_dfP_proj,
						m_dfV_proj,
						m_dfV
						) == VerifyStatus.OK)
						status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
					else
						status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
				}
            }
            else
            {
                // On success the accepted diameter is kept and written to the joint, so later
                // checks and the model use it.
                m_dfBoltDiameter = BoltPattern.BoltDiameter;
                m_joint.SetJointParam(m_dfBoltDiameter,"BoltsDiameter");
            }

            
            // Only the capacity values of the final attempt are carried over, after CurReport's
            // capacity was reset at the start of that attempt.
            Report.ConnectionCapacity.setNecessaryValuesFrom(CurReport.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance[strChapterName]);
            // A chapter is added to Report and then replaced by the last chapter of CurReport, so
            // Report gets only the final attempt.
            Report.Chapter[Report.Chapter.Length - 1] = CurReport.Chapter[CurReport.Chapter.Length - 1];

            return status;
        }

        /// <summary>
        /// Finds a fillet weld size that passes, starting at the larger of the given size and a
        /// size estimated from the resultant force. It tries up to 10 sizes in fixed steps. If none
        /// passes, it rechecks and stores the given size; otherwise it stores the size that passed.
        /// The final chapter and capacity are copied into Report as in presizeBolts.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus presizeWeld(JointDesignReport Report, bool bWeldOnMain)
        {
            AstSTEELAUTOMATIONLib.eJointStatus status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;
            // The given size is the default weld thickness unless the joint's WeldSizeMain or
            // WeldSizeSec overrides it below.
            double dfWeldSource = Utils.getDefaultDBL("C800_Thickness");
            double dfWeldSize;

            double dfLength;
            // Weld lengths match checkWeldOnMain and checkWeldOnSec: angle length plus two legs,
            // less the cut-back on the secondary side.
            if(bWeldOnMain)
                dfLength = m_dfAngleLength + 2 * m_dfLegLengthOnMain;
            else
                dfLength = m_dfAngleLength + 2 * (m_dfLegLengthOnSec - m_dfCutBack);

            int nWeldLayout = 1;

            double[] dfThicknesses = new double[2];
            double[] dfFus = new double[2];
            // bWebWeld is set only for a weld on the secondary beam with two angles, as in
            // checkWeldOnSec.
            bool bWebWeld = false;

            int nNumberOfAngles = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;

            string strChapterName;
            if(bWeldOnMain)
            {
                dfThicknesses[0] = m_dfAngleThickness;
                dfThicknesses[1] = ((AstSTEELAUTOMATIONLib.IBeam)(m_joint.InputObjects[0])).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
                dfFus[0] = m_AngleMaterial.Fu;
                dfFus[1] = m_MainBeamMaterial.Fu;
                strChapterName = "JCheck_WeldCheckingOnMain";
                dfWeldSource = (double)Utils.getJointParameter(m_joint, "WeldSizeMain",dfWeldSource);
            }
            else
            {
                dfThicknesses[0] = m_dfAngleThickness;
                dfThicknesses[1] = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
                dfFus[0] = m_AngleMaterial.Fu;
                dfFus[1] = m_SecBeamMaterial.Fu;


                strChapterName = "JCheck_WeldCheckingOnSecondary";
                dfWeldSource = (double)Utils.getJointParameter(m_joint, "WeldSizeSec",dfWeldSource);
                if(nNumberOfAngles == 2)
                    bWebWeld = true;
            }

            dfWeldSize = dfWeldSource;

            double dfBN = 0;

            double dfPhi;
            // The estimate divides the resultant by the weld strength per unit size along the
            // length. LRFD multiplies by 0.75 and ASD divides by 2.
            if(m_NAStandard == NAStandard.LRFD)
            {
                dfPhi =0.75;
                // LRFD example with a resultant of 100000, FEXX 400 and length 400: 0.75 × 0.6 ×
                // 400 × 0.7071 × 400 ≈ 50911, so the size needed is 100000 / 50911 ≈ 1.96.
                dfBN = Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP) / (dfPhi * nWeldLayout * 0.6 * m_dfFEXX * Math.Cos(45 * Math.PI / 180) * dfLength);//since the AWS says that they are actually transfferd on a plane with a 45 degree angle
            }
            else
            {
                double dfOmega  = 2;
                dfBN = Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP) / (nWeldLayout * 0.6 * m_dfFEXX * Math.Cos(45 * Math.PI / 180) * dfLength / dfOmega);//since the AWS says that they are actually transfferd on a plane with a 45 degree angle
            }

            // The estimate only raises the start size and never lowers it. In the same ASD example
            // the divisor is 0.6 × 400 × 0.7071 × 400 / 2 ≈ 33941, so 2.95 would replace a smaller
            // start.
            if(dfWeldSize < dfBN)
                dfWeldSize = dfBN;

            int i=0;
            JointDesignReport CurReport = new JointDesignReport(new UnitsManager(m_joint.Units));
            CurReport.Name = Prompts.Instance["CurrentReport"];
            // At most 10 tries. A metric start of 5 tries 5, 6 and so on up to 14. The size is
            // increased even after the tenth failure, but it is then no longer used.
            while(status != AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted && i < 10)
            {
                CurReport.AddChapter(Prompts.Instance[strChapterName]);
                CurReport.ConnectionCapacity.resetValues();
                WeldStrengthCheck pCheck = new WeldStrengthCheck(
                                                            NAJoints.ClipAngle,
                                                            new UnitsManager(m_joint.Units),
                                                            CurReport,
                                                            m_NAStandard,
                                                            m_DesignSystem,
                                                            dfLength,
                                                            dfWeldSize,
                                                            m_dfFEXX,
                                                            nWeldLayout,
                                                            dfThicknesses,
                                                            dfFus,
                                                            bWebWeld
                                                            );
                pCheck.NumberOfIdenticalConnObjs =nNumberOfAngles;
                if(pCheck.Check(Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP)) == VerifyStatus.OK)
				    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                else
                {
					// The step is 1 in metric and 1.5875 in the other system.
					if (m_DesignSystem == DesignSystem.Metric) 		dfWeldSize = dfWeldSize + 1;
					else 		dfWeldSize = dfWeldSize + 1.5875;
                }
                ++i;
            }


            // After 10 failures the original size, not the last one tried, is checked again for
            // the report and written back to the joint.
            if(status != AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted)
            {
                CurReport.AddChapter(Prompts.Instance[strChapterName]);
                CurReport.ConnectionCapacity.resetValues();
                WeldStrengthCheck pCheck = new WeldStrengthCheck(
                                                            NAJoints.ClipAngle,
                                                            new UnitsManager(m_joint.Units),
                                                            CurReport,
                                                            m_NAStandard,
                                                            m_DesignSystem,
                                                            dfLength,
                                                            dfWeldSource,
                                                            m_dfFEXX,
                                                            nWeldLayout,
                                                            dfThicknesses,
                                                            dfFus,
                                                            bWebWeld
                                                            );
                pCheck.NumberOfIdenticalConnObjs =nNumberOfAngles;
                if(pCheck.Check(Math.Sqrt(m_dfV * m_dfV + m_dfP * m_dfP)) == VerifyStatus.OK)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;
                else
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected;

                // The result goes to the joint parameter for the side that was sized.
                if(bWeldOnMain)
                    m_joint.SetJointParam(dfWeldSource, "WeldSizeMain");
                else
                    m_joint.SetJointParam(dfWeldSource, "WeldSizeSec");
            }
            else
            {
                if(bWeldOnMain)
                    m_joint.SetJointParam(dfWeldSize, "WeldSizeMain");
                else
                    m_joint.SetJointParam(dfWeldSize, "WeldSizeSec");
            }
            
            // As in presizeBolts, only the last chapter and its capacity values from CurReport
            // reach the design report.
            Report.ConnectionCapacity.setNecessaryValuesFrom(CurReport.ConnectionCapacity);
            Report.AddChapter(Prompts.Instance[strChapterName]);
            Report.Chapter[Report.Chapter.Length - 1] = CurReport.Chapter[CurReport.Chapter.Length - 1];

            return status;
        }
        /// <summary>
        /// Derives presize cope lengths and depths from parameters instead of measuring solids. It
        /// starts from the stored lengths and depths, adjusts lengths by the main beam flange
        /// width, web and cut-back, and adjusts depths only when both beams count as rotated. It
        /// then zeroes copes that are turned off and clamps negative results to 0.
        /// </summary>
        private void computeCopeData4Presize()
        {
            int nTopCope = (int)Utils.getJointParameter(m_joint,"TopCope",0);
            int nBottomCope = (int)Utils.getJointParameter(m_joint,"BottomCope",0);

            AstSTEELAUTOMATIONLib.IBeam   mainBeam = (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0];
            AstSTEELAUTOMATIONLib.IBeam  secondaryBeam = (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1];

            double dfMainH = mainBeam.getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight);
            double dfMainB = mainBeam.getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWidth);
            double dfMainw = mainBeam.getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
            double dfMainFlange = mainBeam.getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfFlange);

            double dfSecH = secondaryBeam.getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfHeight);
            double dfSecFlange = secondaryBeam.getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfFlange);
            double dfSecRoot = secondaryBeam.getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfRootRadius);
            
            // Parameter defaults are 5 for lengths and 10 for depths. The setting modes below may
            // add to them or replace them.
            m_dfTopCopeLength = (double)Utils.getJointParameter(m_joint,"TopCopeLength",5.0);
            m_dfTopCopeDepth = (double)Utils.getJointParameter(m_joint,"TopCopeDepth",10.0);
            m_dfBottomCopeLength = (double)Utils.getJointParameter(m_joint,"BottomCopeLength",5.0);
            m_dfBottomCopeDepth = (double)Utils.getJointParameter(m_joint,"BottomCopeDepth",10.0);

            int nTopCopeSetting4Length = (int)Utils.getJointParameter(m_joint,"TopCopeSetting4Length", 1);
            int nTopCopeSetting4Depth = (int)Utils.getJointParameter(m_joint,"TopCopeSetting4Depth", 1);
            int nBottomCopeSetting4Length = (int)Utils.getJointParameter(m_joint,"BottomCopeSetting4Length", 1);
            int nBottomCopeSetting4Depth = (int)Utils.getJointParameter(m_joint,"BottomCopeSetting4Depth", 1);

            // The same rotation test is called twice with the beam roles swapped; only both true
            // enables the depth adjustments below.
            bool bMainBeamIsRotated;
            Utils.isMainBeamRotated(mainBeam, secondaryBeam, out bMainBeamIsRotated, true);

            bool bSecBeamIsRotated;
            Utils.isMainBeamRotated(secondaryBeam, mainBeam, out bSecBeamIsRotated, true);

            // The tolerance is fixed at 0 here, so it never changes the depth formulas.
            double dfVertAngleTolerance = 0.0;
            // Length mode 1 adds the flange overhang beside the web minus the cut-back, and mode 2
            // subtracts half the web plus the cut-back. Example with a width of 200, a web of 10,
            // a cut-back of 10 and a base of 5: mode 1 gives 5 + 95 − 10 = 90, and mode 2 gives 5
            // − 15 = −10, which is later clamped to 0.
            switch(nTopCopeSetting4Length)
            {
                case 1:
                    m_dfTopCopeLength += (dfMainB - dfMainw) / 2 - m_dfCutBack;
                    break;
                case 2:
                    m_dfTopCopeLength -= dfMainw / 2 + m_dfCutBack;
                    break;
            }


            switch(nBottomCopeSetting4Length)
            {
                case 1:
                    m_dfBottomCopeLength += (dfMainB - dfMainw) / 2 - m_dfCutBack;
                    break;
                case 2:
                    m_dfBottomCopeLength -= dfMainw / 2 + m_dfCutBack;
                    break;
            }
            
            // With both beams rotated, depth mode 0 adds half the height difference with its sign
            // reversed, and mode 1 adds the main flange to that. Mode 3 replaces the depth with
            // the secondary flange plus root radius. Other modes keep the parameter value.
            if(bMainBeamIsRotated == true)
            {
                if(bSecBeamIsRotated == true)
                {
                    switch(nTopCopeSetting4Depth)
                    {
                        case 0:
                            m_dfTopCopeDepth += -(dfMainH - dfSecH) / 2 - dfVertAngleTolerance;
                            break;
                        case 1:
                            m_dfTopCopeDepth += -(dfMainH - dfSecH) / 2 + dfMainFlange - dfVertAngleTolerance;
                            break;
                        case 3:
                            m_dfTopCopeDepth = dfSecFlange + dfSecRoot;
                            break;
                    }
                }
            }

            if(bMainBeamIsRotated == true)
            {
                if(bSecBeamIsRotated == true)
                {
                    switch(nBottomCopeSetting4Depth)
                    {
                        case 0:
                            m_dfBottomCopeDepth += -(dfMainH - dfSecH) / 2 - dfVertAngleTolerance;
                            break;
                        case 1:
                            m_dfBottomCopeDepth += -(dfMainH - dfSecH) / 2 + dfMainFlange - dfVertAngleTolerance;
                            break;
                        case 3:
                            m_dfBottomCopeDepth = dfSecFlange + dfSecRoot;
                            break;
                    }
                }
            }

            
            // A cope flag of 0 clears that end unless both beams are rotated. With both rotated,
            // flag 0 keeps the derived values.
            if(bMainBeamIsRotated == false || (bMainBeamIsRotated == true && bSecBeamIsRotated == false))
            {
                if(nTopCope  == 0)
                {
                    m_dfTopCopeLength = 0;
                    m_dfTopCopeDepth = 0;
                }
                if(nBottomCope == 0)
                {
                    m_dfBottomCopeLength = 0;
                    m_dfBottomCopeDepth = 0;
                }
            }

            // Flag values other than 0 or 1 always clear that end, whatever the rotation.
            if(nTopCope != 0 && nTopCope != 1)
            {
                m_dfTopCopeLength = 0;
                m_dfTopCopeDepth = 0;
            }
            if(nBottomCope != 0 && nBottomCope != 1)
            {
                m_dfBottomCopeLength = 0;
                m_dfBottomCopeDepth = 0;
            }
            // Any negative result from the formulas above, such as the mode 2 length example, ends
            // at 0.
            if(m_dfTopCopeLength < 0)
                m_dfTopCopeLength = 0;
            if(m_dfTopCopeDepth < 0)
                m_dfTopCopeDepth = 0;
            if(m_dfBottomCopeLength < 0)
                m_dfBottomCopeLength = 0;
            if(m_dfBottomCopeDepth < 0)
                m_dfBottomCopeDepth = 0;

        }

        /// <summary>
        /// Applies the situation's values for bolts, number of angles, long-leg side, welding
        /// option, stagger and cut-back to the joint. SetPresizeValues calls it after the table
        /// lookup, so these values can replace what the lookup wrote.
        /// </summary>
        private void setSituationPresizeValues()
        {
            Utils.useSituationParameter(m_joint, "BoltsStandard");
            Utils.useSituationParameter(m_joint, "BoltsMaterial" );
            Utils.useSituationParameter(m_joint, "BoltsSet" );
            Utils.useSituationParameter(m_joint, "BoltsDiameter" );

            Utils.useSituationParameter(m_joint, "NoAngles" );
            Utils.useSituationParameter(m_joint, "LongLegSide"  );
            Utils.useSituationParameter(m_joint, "WeldedAt" );
			Utils.useSituationParameter(m_joint, "BoltsStagger");
            Utils.useSituationParameter(m_joint, "CutBack");
		}
        /// <summary>
        /// Sets the angle length from the vertical bolt layout: end distance, then each non-empty
        /// group's spacings with its lead distance, plus half a spacing per group for stagger
        /// options 1 and 2. Defaults in metric give 50 + 2 × 75 + 50 = 250, and stagger 1 adds 37.5
        /// for 287.5. The row count is read before any stagger reduction.
        /// </summary>
        private void computeAngleLength()
        {
            double dfVertEdgeDist = (double)Utils.getJointParameter(m_joint, "VertEdgeDist",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));
            double dfVertDistToFirstGr = (double)Utils.getJointParameter(m_joint, "VertDistToFirstGr",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            int nMainVertNoBoltsGr1 = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr1",3);
            double dfVertSpacingGr1 = (double)Utils.getJointParameter(m_joint, "VertSpacingGr1",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            int nMainVertNoBoltsGr2 = (int)Utils.getJointParameter(m_joint, "VertNoBoltsGr2",0);
            double dfVertSpacingGr2 = (double)Utils.getJointParameter(m_joint, "VertSpacingGr2",Utils.getUnitDependentValue(m_joint, 75.0, 3.0*25.4));
            double dfVertEndDist = (double)Utils.getJointParameter(m_joint, "VertEndDist",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));

            // The end distance is always included, even when both groups are empty.
            m_dfAngleLength = dfVertEndDist;
            if(nMainVertNoBoltsGr1 > 0)
                m_dfAngleLength += (nMainVertNoBoltsGr1 - 1) * dfVertSpacingGr1 + dfVertEdgeDist;
            if(nMainVertNoBoltsGr2 > 0)
                m_dfAngleLength += (nMainVertNoBoltsGr2 - 1) * dfVertSpacingGr2 + dfVertDistToFirstGr;

            // Only options 1 and 2 lengthen the angle. Options 3 and 4 instead remove a row in the
            // pattern builders.
            if(m_nBoltStagger == 1 || m_nBoltStagger == 2)
            {
                if(nMainVertNoBoltsGr1 > 0)
                    m_dfAngleLength += dfVertSpacingGr1/2;
                if(nMainVertNoBoltsGr2 > 0)
                    m_dfAngleLength += dfVertSpacingGr2/2;
            }
        }

        /// <summary>
        /// Writes one gauge set into the joint: angle type and size, long-leg side, welding option,
        /// back marks, column counts and spacings. For an unrotated column with the shared back
        /// mark flag, it takes the column's gauge distance and caps the column count at its gauge
        /// lines. It halves the main back mark when only one angle is used.
        /// </summary>
        private void setGaugeValues(int nGaugeType, bool bColumnBeamSitation)
        {
            string strAngleType, strAngleSize;
            int nAngleLongLegSide, nWeldedAt, nHorizBackMarkIsSameOnBothBeams, nHorizNoBolts, nNoBolt2Horiz;
            double dfHorizBackMark, dfSecHorizBackMark, dfHorizSpacing, dfSpacing2Horiz;
            
            // GetGaugeValues4ClipAngles supplies every value for the given type, and the four set
            // next are written unchanged.
            Utils.GetGaugeValues4ClipAngles(nGaugeType, out strAngleType, out strAngleSize, out nAngleLongLegSide, out nWeldedAt, out nHorizBackMarkIsSameOnBothBeams, out dfHorizBackMark, out dfSecHorizBackMark , out nHorizNoBolts, out nNoBolt2Horiz, out dfHorizSpacing, out dfSpacing2Horiz);
            m_joint.SetJointParam(strAngleType,"AngleType");
            m_joint.SetJointParam(strAngleSize,"AngleSize");
            m_joint.SetJointParam(nAngleLongLegSide,"LongLegSide");
            m_joint.SetJointParam(nWeldedAt, "WeldedAt");

            bool bBeamIsRotated;
            Utils.isMainBeamRotated((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0], (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1], out bBeamIsRotated, true);

            // Applies only when the gauge set shares its back mark, the main beam is a column and
            // it is not rotated.
            if(nHorizBackMarkIsSameOnBothBeams == 1 && bColumnBeamSitation && (!bBeamIsRotated))//column
            {
                double dfHorizSeOff;
                Utils.GetGaugeLinesDist((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0], out dfHorizSeOff, false);
                if(dfHorizSeOff > 0 && !Utils.Equals(dfHorizSeOff,0))
                    dfHorizBackMark = dfHorizSeOff;
                
                // The column count is capped at the column's gauge line count. For example, 3
                // requested with 2 lines gives 2, and 0 lines gives 1.
                int nNoBoltsMainHoriz = Utils.getNumberOfGaugeLines((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0]);
                if(nHorizNoBolts > nNoBoltsMainHoriz)
                {
                    if(nNoBoltsMainHoriz > 0)
                        nHorizNoBolts = nNoBoltsMainHoriz;
                    else
                        nHorizNoBolts = 1;
                }
            }
            
            // Two angles keep the full back mark with set-out 1, so getBoltPatternOnMainBeam later
            // splits it across the web. One angle stores half of it with set-out 0. For example,
            // 100 becomes 50.
            int nAngles = ((int )Utils.getJointParameter(m_joint,"NoAngles",0) == 0 ) ? 2 : 1;
            if(nAngles == 2)
            {
                m_joint.SetJointParam(dfHorizBackMark,"MainHorizBackMark");
                m_joint.SetJointParam(1,"HorizSetOutMain");
            }
            else
            {
                dfHorizBackMark *= 0.5;
                m_joint.SetJointParam(dfHorizBackMark,"MainHorizBackMark");
                m_joint.SetJointParam(0,"HorizSetOutMain");
            }
            
            // The secondary set-out is always cleared, so the secondary back mark is used as
            // given, with no cut-back added.
            m_joint.SetJointParam(dfSecHorizBackMark,"SecHorizBackMark");
            m_joint.SetJointParam(0,"HorizSetOutSec");
            m_joint.SetJointParam(nHorizNoBolts,"NoBoltsMainHoriz");
            m_joint.SetJointParam(nNoBolt2Horiz,"NoBoltsSecHoriz");
            m_joint.SetJointParam(dfHorizSpacing,"MainHorizSpacing");
            m_joint.SetJointParam(dfSpacing2Horiz,"SecHorizSpacing");
        }



        /// <summary>
        /// Runs presizing after the gauge loop. It loads the settings, prepares the presize values
        /// and patterns, then sizes the bolts and welds by welding option and runs the same angle,
        /// beam, cope and axial checks as CheckJoint. It writes both reports and returns rejected
        /// if any step rejected.
        /// </summary>
        private AstSTEELAUTOMATIONLib.eJointStatus doJointPresize()
        {
            AstSTEELAUTOMATIONLib.eJointStatus status = AstSTEELAUTOMATIONLib.eJointStatus.eJointAccepted;

            //set the default values
            setDefaultValues(false);

            //take presize values
            RectangularBoltPattern BoltPatternOnMain, BoltPatternOnSec;
            // Must follow setDefaultValues, because it uses the design system and the materials
            // that setDefaultValues sets. The bolt patterns it builds are used by the checks
            // below.
            SetPresizeValues(out BoltPatternOnMain, out BoltPatternOnSec);

            // Runs after SetPresizeValues, because that may have rewritten VertNoBoltsGr1, which
            // the length is based on.
            computeAngleLength();

            JointDesignReport designReport = new JointDesignReport(new UnitsManager(m_joint.Units));
            designReport.Name = Prompts.Instance["ClipAngle_ReportTitle"];

            setInputBeamData(designReport);

            designReport.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);
            checkSecondaryBeamProfile(designReport);

            // The bolted sides are sized instead of just checked, and presizeBolts updates the
            // passed patterns by reference for the later checks.
            int nConnectedTo = (int)Utils.getJointParameter(m_joint, "WeldedAt", 0);
            //0 = two angles, 1 = angles welded to main beam, 2 angles welded to sec, 3 angles are welded to both beams
            if(nConnectedTo == 0 || nConnectedTo == 2)
                if(presizeBolts(designReport, ref BoltPatternOnMain, true) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            if(nConnectedTo == 0 || nConnectedTo == 1)
                if(presizeBolts(designReport, ref BoltPatternOnSec, false) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
                   status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            if(checkAngleOnMain(designReport, BoltPatternOnMain) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
               status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 
            if(checkAngleOnSec(designReport, BoltPatternOnSec) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
                status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            if(checkBeam(designReport, BoltPatternOnSec) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
               status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 
            if(checkCopedBeamWebStrength(designReport) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
               status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            if(nConnectedTo == 1 || nConnectedTo == 3)
                if(presizeWeld(designReport, true) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 
            if(nConnectedTo == 2 || nConnectedTo == 3)
                if(presizeWeld(designReport, false) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected) 
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            bool bAngleBoltedOnSecBeam, bAngleBoltedOnMainBeam;
            bAngleBoltedOnSecBeam = true;
            bAngleBoltedOnMainBeam = true;
            if(nConnectedTo == 1 || nConnectedTo == 3)
                bAngleBoltedOnMainBeam = false;
            if(nConnectedTo == 2 || nConnectedTo == 3)
                bAngleBoltedOnSecBeam = false;
            
            // The axial check uses the patterns as they stand after bolt presizing.
            if(m_dfP_proj > 0 && !Utils.Equals(m_dfP_proj,0))
                if(checkAxialLoad(designReport, BoltPatternOnMain, BoltPatternOnSec, bAngleBoltedOnMainBeam, bAngleBoltedOnSecBeam) == AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected)
                    status = AstSTEELAUTOMATIONLib.eJointStatus.eJointRejected; 

            setConnectionCappacity(designReport);

			designReport.GenerateShortReport( m_joint.GetModuleOutputFileName(this) + ".txt");
            designReport.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            return status;
        }
        /// <summary>
        /// Starts a report. It creates the unit formatter that later formatting needs and adds the
        /// first chapter, named after the LRFD or ASD standard. Under that chapter it adds one
        /// section each for the main and the secondary beam with profile name and identifier.
        /// setConnectionCappacity later adds to this first chapter.
        /// </summary>
        private void setInputBeamData(JointDesignReport Report)
        {

            m_UnitFormattableString = new UnitFormattableString(new UnitsManager(m_joint.Units));

            // This is the first chapter added, so it becomes Chapter[0], where the capacity
            // summary is placed later.
            if(m_NAStandard == NAStandard.LRFD)
                Report.AddChapter( Prompts.Instance["Standard_LRFD"] );
            else
                Report.AddChapter( Prompts.Instance["Standard_ASD"] );

            string strBeamName = "";
            string strAstID = "";


            strAstID = Utils.GetAstID(m_joint, (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0]);
            strBeamName = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0]).getProfType().getRunname(); 
            
            Report.AddSection(GenericString.Format(Prompts.Instance["MainBeam"],strBeamName,strAstID));

            strAstID = Utils.GetAstID(m_joint, (AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1]);
            strBeamName = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1]).getProfType().getRunname(); 
            
            Report.AddSection(GenericString.Format(Prompts.Instance["SecondaryBeam"],strBeamName,strAstID));
        }
        /// <summary>
        /// Tests whether the gauge set now in the joint fits, without sizing anything. The free
        /// part of the main leg past the last bolt column must be at least the minimum edge
        /// distance. For a column main beam, the space between its flanges or across its width must
        /// also hold two main legs and the secondary web. Values equal within tolerance pass.
        /// </summary>
        private bool verifySituation4Presize(bool bMainBeamIsColumn)
        {
            bool bRet = true;

            //get the angle size
            getAngleData();

            m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", Utils.getDefaultDBL("C401_Diameter"));

            double dfWebThickness = ((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(AstSTEELAUTOMATIONLib.eProfCommonData.eProfWeb);
            //first condition: the free length of the main leg must hold the minimum edge distance
            double dfHorizBackMark = (double)Utils.getJointParameter(m_joint, "MainHorizBackMark",Utils.getUnitDependentValue(m_joint, 100.0, 4.0*25.4));

            // The same back mark split as in getBoltPatternOnMainBeam, so the test matches the
            // pattern that will be built.
            if(1 == (int)Utils.getJointParameter(m_joint, "HorizSetOutMain",1))
                dfHorizBackMark = (dfHorizBackMark - dfWebThickness) / 2; 

            int nNoBoltsMainHoriz = (int)Utils.getJointParameter(m_joint, "NoBoltsMainHoriz",1);
            double dfMainHorizSpacing = (double)Utils.getJointParameter(m_joint, "MainHorizSpacing",Utils.getUnitDependentValue(m_joint, 50.0, 2.0*25.4));
            // The same leftover leg as dfLenghtOfLastCol in the main pattern builder.
            double dfMainBeamWorkSpace = m_dfLegLengthOnMain - dfHorizBackMark - dfMainHorizSpacing * (nNoBoltsMainHoriz - 1);
            double dfMinDist;
			// The minimum is 1.75 times the bolt diameter, rounded up to a step of 5 in metric or
			// 3.175 otherwise. For example, a diameter of 20 gives 35, and a diameter of 22 gives
			// 38.5, rounded to 40.
			if (m_DesignSystem == DesignSystem.Metric)
                dfMinDist = Utils.roundValueUp(1.75 * m_dfBoltDiameter, 5.0);
			else  //imperial
                dfMinDist = Utils.roundValueUp(1.75 * m_dfBoltDiameter, 3.175);
            // Fails only when the minimum exceeds the free length and the two are not equal within
            // tolerance.
            if(dfMinDist > dfMainBeamWorkSpace && !Utils.Equals(dfMainBeamWorkSpace,dfMinDist))
                bRet = false;

            //second condition: the column workspace must hold both legs and the web
            if(bMainBeamIsColumn)
            {
                double dfWorkspaceWidth;

                // Rotation decides which dimension of the column bounds the angles: the clear
                // depth between flanges when rotated, the flange width otherwise.
                bool bIsRotated;
				Utils.isMainBeamRotated((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0],(AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[1], out bIsRotated, true);

                ProfileData pData = new ProfileData();
                Utils.setProfileData((AstSTEELAUTOMATIONLib.IBeam)m_joint.InputObjects[0], ref pData);
                if(bIsRotated)
                    dfWorkspaceWidth = pData.H - 2 * pData.tf;
                else
                    dfWorkspaceWidth = pData.W;
                	
                // For example, a width of 250, legs of 102 and a web of 8 need 212, so the test
                // passes; legs of 127 need 262 and fail.
                if(dfWorkspaceWidth < 2*m_dfLegLengthOnMain + dfWebThickness && !Utils.Equals(dfWorkspaceWidth,2*m_dfLegLengthOnMain + dfWebThickness))
                    bRet = false;
            }
			
            return bRet;
        }
        /// <summary>
        /// Adds a capacity section to the first chapter and a paragraph for each of MaxP and MaxV
        /// that is positive, naming the chapter that produced each value. It relies on
        /// setInputBeamData having created both the formatter and Chapter[0].
        /// </summary>
        private void setConnectionCappacity(JointDesignReport Report)
        {
            Report.Chapter[0].AddSection( Prompts.Instance["ConnectionCapacity_Title"] );
            
            string strMessage;
            // Values of zero or less, or values equal to zero within tolerance, produce no
            // paragraph, so the section can stay empty.
            if(Report.ConnectionCapacity.MaxP > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxP, 0))
            {
                strMessage = GenericString.Format( Prompts.Instance["ConnectionCapacity_MaxP"],Report.ConnectionCapacity.MaxP,Report.ConnectionCapacity.ChapterNameForMaxP);
                Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(strMessage, STATUS.PARAGRAPH_NORMAL);
            }
            if(Report.ConnectionCapacity.MaxV > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxV, 0))
            {
                strMessage = GenericString.Format( Prompts.Instance["ConnectionCapacity_MaxV"],Report.ConnectionCapacity.MaxV,Report.ConnectionCapacity.ChapterNameForMaxV);
                Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(strMessage, STATUS.PARAGRAPH_NORMAL);
            }
        }

        #endregion
	}
}
