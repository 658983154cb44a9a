/*
 * Checks and presizes a beam splice between two straight beams, using flange plates, web plates,
 * bolts and welds. CheckJoint verifies the sizes stored on the joint. PresizeJoint steps up bolt
 * diameters, plate thicknesses and weld sizes, trying to make each check pass. Both entry points
 * first call setDefaultValues, which loads loads, materials, profile data and defaults into fields
 * that every check reads. They then call setInputBeamData to open the report, run per-part
 * routines for the top flange, bottom flange and web of each beam according to the splice type,
 * and finally write a short text report and a detailed HTML report. Each part routine builds a
 * RectangularBoltPattern from joint parameters and passes it to bolt, plate, beam and weld
 * strength checks. The presize routines try sizes on a scratch report, store accepted sizes with
 * SetJointParam, and copy only the final chapter into the real report; second-beam routines can
 * make the whole presize pass repeat.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace NAJointDesign
{
	using System;
	using System.Windows.Forms;
	using AstSTEELAUTOMATIONLib;
	using SystemModule;
	using System.Runtime.InteropServices;
	using AstDocReport;
	using DSCPROFILESACCESSCOMLib;
	using DSCGEOMCOMLib;



	/// <summary>
	/// The ComVisible attribute and the fixed Guid let COM clients create this class by that class
	/// identifier. The two interfaces are the members the host calls: module identification, pages,
	/// check and presize, plus the auto-connection situation dialog.
	/// </summary>
	[ComVisible(true), Guid("2DA8FBB2-1C5D-4289-9137-C021D26B0C1B")]
	public class SpliceJointDesign : AstSTEELAUTOMATIONLib.INodeStressAppModule, AstSTEELAUTOMATIONLib.INodeStressAppAutoConnection
	//=============================================================================
	{
		/// <summary>
		/// Unit-aware formatter that setInputBeamData creates from the joint's units. It stays null
		/// until that call, so anything that formats through GenericString, such as
		/// setConnectionCappacity, must run after setInputBeamData within a pass.
		/// </summary>
		private UnitFormattableString m_UnitFormattableString;

        /// <summary>
        /// Host joint that supplies the two input beams, the parameters, the created objects and
        /// the output file base name. It must be assigned through Joint before any check, presize
        /// or page method runs, because those methods use it directly.
        /// </summary>
        private AstSTEELAUTOMATIONLib.StressModuleJoint m_joint;
		/// <summary>
		/// GetUserSettingsPages and GetUserPages create the settings and torsors dialogs, and
		/// FreeUserPages releases them. The simple torsors dialog has its own pair of methods,
		/// GetUserTorsorsPage and FreeUserTorsorsPage.
		/// </summary>
		private NAStandardDlg m_pSettingsPage;
		private TorsorsDlg m_pTorsorsPage;
		private SimpleTorsorsDlg m_SimpleTorsorsPage;

		// Joint Input Data
		private NAStandard m_NAStandard;
		/// <summary>
		/// Metric or imperial. It selects the presize step (1.0, or 1/16 inch expressed as 0.0625 ×
		/// 25.4 = 1.5875) and the width of the band used in computeData4WebWeldCheck (1 or 25.4).
		/// </summary>
		private DesignSystem m_DesignSystem;
		/// <summary>
		/// Only two states are possible. setDefaultValues maps the stored value N to N and every
		/// other value to X.
		/// </summary>
		private eBoltThreadCondition m_BoltThreadCondition;
		/// <summary>
		/// Read from configuration and then from joint-specific data. It is handed to the web bolt
		/// checks as UseElasticMethod; the flange bolt checks do not use it.
		/// </summary>
		private int m_nBoltCheckMethod;

		/// <summary>
		/// Shear demand used by every web check. In automatic mode it is the smaller of the two
		/// capacities setDefaultValues derives from the beams; otherwise it is the load-case shear
		/// force.
		/// </summary>
		private double m_dfRequiredStrength;
		/// <summary>
		/// Axial demand. It is zero in automatic mode, and otherwise the load-case axial force. It
		/// enters P_fl as half its value and goes in full to the web bolt and web weld checks.
		/// </summary>
		private double m_dfRequiredAxialLoad;
		/// <summary>
		/// Major-axis moment demand. It is the main term of P_fl, so it drives every flange check.
		/// </summary>
		private double m_dfRequiredMoment;
		
		/// <summary>
		/// Plastic and elastic moment and uniform-load capacities plus shear capacity from
		/// getBeamUniformLoadEffort. After setDefaultValues these fields hold the second call's
		/// results (beam 1 first). The first call's results exist only as locals in that method.
		/// </summary>
		private double m_dfMPlastic;
		private double m_dfMElastic;
		private double m_dfTRPlastic;
		private double m_dfTRElastic;
		private double m_dfVR;

		/// <summary>
		/// Weld electrode strength passed to every weld check. setDefaultValues replaces the
		/// constructor value with Utils.getFEXXValue for the configured or joint-stored electrode.
		/// </summary>
		private double m_dfFEXX;

		/// <summary>
		/// Materials of input beam 0, input beam 1 and the splice plates. Their Fu values fill the
		/// tensile-strength arrays handed to the bolt and weld checks, where index 0 is always the
		/// plate.
		/// </summary>
		private Material m_MainBeamMaterial;
		private Material m_SecBeamMaterial;
		private Material m_PlateMaterial;

		
		private int m_nRecalculateSimpleMaxTorsor;
		/// <summary>
		/// Selects the basis of the automatic required strength. A value of 0 uses the shear
		/// capacity VR; any other value uses the uniform-load capacity TR, plastic or elastic
		/// according to UFLType.
		/// </summary>
		private int m_nDefaultUniformLoad;
		/// <summary>
		/// Loop flag for PresizeJoint. It is cleared at the start of each pass and set when a
		/// second-beam part raises a bolt diameter or plate thickness the main-beam part shares, so
		/// the pass repeats with the raised values.
		/// </summary>
		private bool m_bRedoAllChecking;

		/// <summary>
		/// Section dimensions (H, W, tw, tf) of beam 0 and beam 1, refreshed by setDefaultValues.
		/// Beam 0's dimensions also set most default plate sizes, including the defaults used by
		/// several second-beam routines.
		/// </summary>
		private ProfileData m_MainBeamProfileData;
		private ProfileData m_SecBeamProfileData;

		/// <summary>
		/// Fallbacks for joint parameters that have no stored value. setDefaultValues reloads them
		/// from the defaults store on every call, so the constructor values only hold until the
		/// first check or presize.
		/// </summary>
		private double m_dfDefaultPlateThickness;
		private double m_dfDefaultWeldThickness;
		private string m_sDefaultBoltStandard;
		private string m_sDefaultBoltSet;
		private string m_sDefaultBoltMaterial;		
		private double m_dfDefaultBoltDiameter;
		/// <summary>
		/// Added to the bolt diameter to get every hole length in the bolt patterns. For example,
		/// diameter 20 and tolerance 2 give holes of 22 in both directions.
		/// </summary>
		private double m_dfHoleTolerance;

		/// <summary>
		/// Sets starting values. setDefaultValues overwrites most of them, including the loads,
		/// capacities, standard, design system and defaults, at the start of every CheckJoint and
		/// PresizeJoint.
		/// </summary>
		public SpliceJointDesign()
		{
			m_dfFEXX = 413.685;
			m_DesignSystem = DesignSystem.Metric;
			m_NAStandard = NAStandard.LRFD;
			m_nRecalculateSimpleMaxTorsor = 0;
			m_dfRequiredStrength = 50;
			m_dfRequiredAxialLoad = 0;
			m_dfRequiredMoment = 0;
			
			m_nDefaultUniformLoad = 0;
			m_BoltThreadCondition = eBoltThreadCondition.N;
			m_bRedoAllChecking = false;
			
			m_dfDefaultPlateThickness = 10;
			m_MainBeamProfileData = new ProfileData();
			m_SecBeamProfileData = new ProfileData();
			m_dfDefaultWeldThickness = 4;
			m_dfDefaultBoltDiameter = 16;
			m_dfHoleTolerance = 0;

			m_dfMPlastic = 0;
			m_dfMElastic = 0;
			m_dfTRPlastic = 50;
			m_dfTRElastic = 50;
			m_dfVR = 50;
			m_nBoltCheckMethod = 0;

       	}

		~SpliceJointDesign()
		{
		}

		//-----------------------------------------------------------------------------------
#region Properties

        public AstSTEELAUTOMATIONLib.StressModuleJoint Joint
		{
			get {return m_joint;}
			set {m_joint = value;}
		}


		///<summary>
		/// Implements the INodeStressAppModule.ModuleName property.
		/// Returns the name, always the same, of the module, which will appear in the : Make Joint Design or :Check Joint Design sub-menu.
		///</summary>
		public string ModuleName{get {return "NA Design";}}

		///<summary>
		/// Implements the INodeStressAppModule.Standard property.
		///</summary>
		public string Standard{get {return "Standard";} set {}}
#endregion

        //-----------------------------------------------------------------------------------
        #region Part of INodeStressAppModule (and INodeStressAppModuleEx)

        /*
        Functions: DesignEngineAvailable, ExportJoint, FreeUserPages, FreeUserTorsorsPage,
                    GetFeatureName, GetLastReportFilename, GetProcessingModes, GetUserPages,
                    GetUserSettingsPages, GetUserTorsorsPage, ImportJoint, InvalidFeature, PresizeJoint

         */

        #region Ignored Functions
        public bool DesignEngineAvailable()
        {
            return true;
        }


        /// <summary>
        /// GetProcessingModes reports export as unavailable, so this only returns the neutral
        /// status.
        /// </summary>
        public AstSTEELAUTOMATIONLib.eJointStatus ExportJoint()
        {
            return AstSTEELAUTOMATIONLib.eJointStatus.JS_NO_STATUS;
        }

        public void FreeUserPages()
        {
            // Each page is disposed and its field cleared. A repeated call, or a call before the
            // pages exist, therefore does nothing for that page.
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
			// Same dispose-and-clear rule for the simple torsors page, which GetUserTorsorsPage
			// creates.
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
        #endregion

        public string GetExportName()
        {
            return "";
        }

        public string GetImportName()
        {
            return "";
        }


        /// <summary>
        /// The names come from the same base that CheckJoint and PresizeJoint use when writing
        /// reports, so the host receives the files just produced: .txt for the short report and
        /// .html for the detailed one.
        /// </summary>
        public string GetLastReportFilename(bool bQuickReportFilename)
        {
            if (bQuickReportFilename)
                return m_joint.GetModuleOutputFileName(this) + ".txt";
            else
                return m_joint.GetModuleOutputFileName(this) + ".html";
        }

        /// <summary>
        /// Only checking and presizing are offered. Import and export are switched off, which
        /// matches ImportJoint and ExportJoint returning JS_NO_STATUS.
        /// </summary>
        public void GetProcessingModes(out bool bCheckAvailable, out bool bPresizeAvailable, out bool bImportAvailable, out bool bExportAvailable)
        {
            bCheckAvailable = true;
            bPresizeAvailable = true;
            bImportAvailable = false;
            bExportAvailable = false;
        }

        public void GetUserPages(AstSTEELAUTOMATIONLib.RulePageArray pagesRet, AstSTEELAUTOMATIONLib.PropertySheetData pPropSheetData)
        //-----------------------------------------------------------------------------------
        {
			// Only FlangeAndWebSplice and FlangeSplice pass true to the dialog. These are the
			// types for which CheckJoint checks both flanges. Top-flange-and-web,
			// bottom-flange-and-web and any other value pass false.
			int nTypeOfSplice = (int)Utils.getJointParameter(m_joint, "TypeOfSplice", (int)Constants.SpliceType.FlangeAndWebSplice);
			if ((nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice) || (nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice))
				m_pTorsorsPage = new TorsorsDlg (true);
			else
				m_pTorsorsPage = new TorsorsDlg (false);

            // The dialog is linked to this module before its window handle is taken and handed to
            // the host.
            m_pTorsorsPage.setJoint(this);

            // Reading Handle forces the WinForms control to create its window if it has none yet.
            // The rule page carries that handle as an int, together with a numeric title
            // identifier.
            RulePage pPage = m_joint.CreateRulePage();

            pPage.title = 88136;
            pPage.hWnd = (int)m_pTorsorsPage.Handle;

            pagesRet.Add(pPage);
        }


        /// <summary>
        /// Fills the host's settings sheet with one page built on NAStandardDlg. The sheet prompt
        /// and the page title both use the same numeric identifier.
        /// </summary>
        public void GetUserSettingsPages(AstSTEELAUTOMATIONLib.RulePageArray pagesSettingsRet, AstSTEELAUTOMATIONLib.PropertySheetData pPropSheetData)
        //-----------------------------------------------------------------------------------
        {
            pPropSheetData.SheetPrompt = 88140;

            // A new dialog is created on every call and replaces the field. FreeUserPages disposes
            // whichever instance the field holds at that time.
            m_pSettingsPage = new NAStandardDlg(true);
            m_pSettingsPage.setJoint(this);
            RulePage pPage = m_joint.CreateRulePage();

            pPage.title = 88140;
            pPage.hWnd = (int)m_pSettingsPage.Handle;

            pagesSettingsRet.Add(pPage);
        }

		public void GetUserTorsorsPage(AstSTEELAUTOMATIONLib.RulePage pageRet)
		{
			// Uses the same splice-type rule as GetUserPages: true only for FlangeAndWebSplice and
			// FlangeSplice.
			int nTypeOfSplice = (int)Utils.getJointParameter(m_joint, "TypeOfSplice", (int)Constants.SpliceType.FlangeAndWebSplice);
			if ((nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice) || (nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice))
				m_SimpleTorsorsPage = new SimpleTorsorsDlg (true);
			else
				m_SimpleTorsorsPage = new SimpleTorsorsDlg (false);

			m_SimpleTorsorsPage.setJoint(this);

			// Unlike GetUserPages, the host supplies the rule page here. Only its window handle is
			// filled in.
			pageRet.hWnd = (int)m_SimpleTorsorsPage.Handle;
		}



        public AstSTEELAUTOMATIONLib.eJointStatus ImportJoint()
        {
            return AstSTEELAUTOMATIONLib.eJointStatus.JS_NO_STATUS;
        }

        /// <summary>
        /// Verifies the sizes stored on the joint without changing them. It runs the part checks
        /// chosen by the splice type, then writes both reports and returns the combined status.
        /// </summary>
        public AstSTEELAUTOMATIONLib.eJointStatus CheckJoint()
        //-----------------------------------------------------------------------------------
        {
            // Starts as OK. Any part check that returns JS_NOT_CHECKED downgrades it. Parts
            // returning JS_NO_STATUS, which welded flange parts do when everything passes, leave
            // it unchanged.
            eJointStatus Status = eJointStatus.JS_CHECKED_OK;
            // With anything other than exactly two input objects, the method returns OK at once,
            // without reading defaults or writing reports. PresizeJoint returns JS_NO_STATUS in
            // the same case.
            if (m_joint.InputObjects.Count != 2 )
                return Status;

            // Must run first, because it loads materials, profile data, demands and defaults into
            // the fields every part check reads. Passing true makes the plate material come from
            // the first created object whose role is Endplate.
            setDefaultValues(true); //used for checking
            // Read once. It decides which of the six part checks run below, with
            // FlangeAndWebSplice supplied as the default.
            int nTypeOfSplice = (int)Utils.getJointParameter(m_joint, "TypeOfSplice", (int)Constants.SpliceType.FlangeAndWebSplice);

            // One report per run. setInputBeamData adds its first chapter, which later also
            // receives the connection capacity section.
            JointDesignReport Report = new JointDesignReport(
                                                new UnitsManager(
                                                    m_joint.Units));
            Report.Name = Prompts.Instance["SpliceJoint_ReportTitle"];
            // Must come before the part checks. It creates the formatter that
            // setConnectionCappacity uses and adds chapter 0, which setConnectionCappacity writes
            // into.
            setInputBeamData(Report);

            // The top flange of beam 0 is checked for FlangeAndWeb, Flange and TopFlangeAndWeb
            // splices. The bottom flange is checked for FlangeAndWeb, Flange and
            // BottomFlangeAndWeb. A TopFlangeAndWeb splice therefore skips both bottom-flange
            // checks.
            if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                || nTypeOfSplice == (int)Constants.SpliceType.TopFlangeAndWebSplice)
            {
                if (checkJoint_MainFlTop(Report) == eJointStatus.JS_NOT_CHECKED)
                    Status = eJointStatus.JS_NOT_CHECKED;
            }
            if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                || nTypeOfSplice == (int)Constants.SpliceType.BottomFlangeAndWebSplice)
            {
                if (checkJoint_MainFlBottom(Report) == eJointStatus.JS_NOT_CHECKED)
                    Status = eJointStatus.JS_NOT_CHECKED;
            }
 

            // The second beam's flanges follow the same type rules as the first beam's. The call
            // order (beam 0 top and bottom, then beam 1 top and bottom, then the webs) fixes the
            // chapter order in the report.
            if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                || nTypeOfSplice == (int)Constants.SpliceType.TopFlangeAndWebSplice)
            {
                if (checkJoint_SecFlTop(Report) == eJointStatus.JS_NOT_CHECKED)
                    Status = eJointStatus.JS_NOT_CHECKED;
            }
            if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                || nTypeOfSplice == (int)Constants.SpliceType.BottomFlangeAndWebSplice)
            {
                if (checkJoint_SecFlBottom(Report) == eJointStatus.JS_NOT_CHECKED)
                    Status = eJointStatus.JS_NOT_CHECKED;
            }


            // Every type except FlangeSplice includes web plates, so both web sides are checked
            // for those types.
            if (nTypeOfSplice != (int)Constants.SpliceType.FlangeSplice)
            {
                if (checkJoint_MainWeb(Report) == eJointStatus.JS_NOT_CHECKED)
                    Status = eJointStatus.JS_NOT_CHECKED;
            }
            if (nTypeOfSplice != (int)Constants.SpliceType.FlangeSplice)
            {
                if (checkJoint_SecWeb(Report) == eJointStatus.JS_NOT_CHECKED)
                    Status = eJointStatus.JS_NOT_CHECKED;
            }

            // Runs after all parts, so the report's ConnectionCapacity holds the maximum values
            // gathered by all the checks.
            setConnectionCappacity(Report);

            // Both files share the module output base name, which is also the base
            // GetLastReportFilename returns.
            Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
            Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");
            return Status;
        }

        /// <summary>
        /// Sizes the joint in passes. Each part routine enlarges bolt diameters, plate thicknesses
        /// and weld sizes and writes them back to the joint. A pass repeats while a second-beam
        /// routine has changed a shared value.
        /// </summary>
        public AstSTEELAUTOMATIONLib.eJointStatus PresizeJoint()
        //-----------------------------------------------------------------------------------
        {
            AstSTEELAUTOMATIONLib.eJointStatus Status = AstSTEELAUTOMATIONLib.eJointStatus.JS_CHECKED_OK;
            // Two input objects are required. Otherwise nothing is sized and JS_NO_STATUS is
            // returned.
            if (m_joint.InputObjects.Count != 2)
                return AstSTEELAUTOMATIONLib.eJointStatus.JS_NO_STATUS;

            // Passing false takes the plate material from the C300_Material default instead of
            // from an existing Endplate object, because presizing may run before plates exist.
            setDefaultValues(false); //set false if this function is used for auto-presize
            // Writes table-based bolt diameters, the web row count and the web plate position to
            // the joint before the first pass. It depends on m_DesignSystem, which
            // setDefaultValues has just set.
            SetPresizeValues();
            

            // Read once, outside the loop. The presize routines store sizes but never the splice
            // type, so every pass covers the same parts.
            int nTypeOfSplice = (int)Utils.getJointParameter(m_joint, "TypeOfSplice", (int)Constants.SpliceType.FlangeAndWebSplice);
            // Every pass reruns all parts with a fresh report. Because each routine reads its
            // starting sizes from the joint, a pass that follows a second-beam increase sees the
            // raised bolt diameter or plate thickness in the first-beam routines as well.
            do
            {
                m_bRedoAllChecking = false;
                // Reset on each pass, so the value returned describes only the final pass.
                Status = AstSTEELAUTOMATIONLib.eJointStatus.JS_CHECKED_OK;
                JointDesignReport Report = new JointDesignReport(
                    new UnitsManager(
                    m_joint.Units));
                Report.Name = Prompts.Instance["SpliceJoint_ReportTitle"];
                setInputBeamData(Report);

                if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.TopFlangeAndWebSplice)
                {
                    if (presizeJoint_MainFlTop(Report) == eJointStatus.JS_NOT_CHECKED)
                        Status = eJointStatus.JS_NOT_CHECKED;
                }
                if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.BottomFlangeAndWebSplice)
                {
                    if (presizeJoint_MainFlBottom(Report) == eJointStatus.JS_NOT_CHECKED)
                        Status = eJointStatus.JS_NOT_CHECKED;
                }

                if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.TopFlangeAndWebSplice)
                {
                    if (presizeJoint_SecFlTop(Report) == eJointStatus.JS_NOT_CHECKED)
                        Status = eJointStatus.JS_NOT_CHECKED;
                }
                if (nTypeOfSplice == (int)Constants.SpliceType.FlangeAndWebSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.FlangeSplice
                    || nTypeOfSplice == (int)Constants.SpliceType.BottomFlangeAndWebSplice)
                {
                    if (presizeJoint_SecFlBottom(Report) == eJointStatus.JS_NOT_CHECKED)
                        Status = eJointStatus.JS_NOT_CHECKED;
                }

                if (nTypeOfSplice != (int)Constants.SpliceType.FlangeSplice)
                {
                    if (presizeJoint_MainWeb(Report) == eJointStatus.JS_NOT_CHECKED)
                        Status = eJointStatus.JS_NOT_CHECKED;
                }
                if (nTypeOfSplice != (int)Constants.SpliceType.FlangeSplice)
                {
                    if (presizeJoint_SecWeb(Report) == eJointStatus.JS_NOT_CHECKED)
                        Status = eJointStatus.JS_NOT_CHECKED;
                }

                // Runs after all parts of the pass, with the capacities each routine merged into
                // this pass's report.
                setConnectionCappacity(Report);

                Report.GenerateShortReport(m_joint.GetModuleOutputFileName(this) + ".txt");
                Report.GenerateDetailedReport(m_joint.GetModuleOutputFileName(this) + ".html");

            } while (m_bRedoAllChecking);
            return Status;
        }
        
        #endregion

        /// <summary>
        /// Shows the splice parameters dialog modally. The dialog receives this module and the
        /// read-only flag.
        /// </summary>
        public void ShowAutoConnectionSituationPages(bool bReadOnly)
        {
            SpliceJointParametersDlg dlg = new SpliceJointParametersDlg();
            dlg.setJoint(this, bReadOnly);
            dlg.ShowDialog();
        }

		

        public int RecalculateSimpleMaxTorsor
		{
			get {return m_nRecalculateSimpleMaxTorsor;}
			set {m_nRecalculateSimpleMaxTorsor = value;} 
		}
		/// <summary>
		/// Flange force: the moment times 1000, divided by beam 0's depth H, plus half the axial
		/// load. For example, moment 150, H 500 and axial load 40 give 150·1000/500 + 20 = 320. It
		/// is the only demand given to the flange bolt, plate, block tension and weld checks.
		/// </summary>
		public double P_fl
		{
			get {return (m_dfRequiredMoment*1000)/(m_MainBeamProfileData.H) + m_dfRequiredAxialLoad/2;}
		}
        #region Internal Properties
        /// <summary>
        /// Returns the formatter built by setInputBeamData. It is null before the first such call.
        /// </summary>
        private UnitFormattableString GenericString
        {
            get { return m_UnitFormattableString; }
        }
        #endregion

		/// <summary>
		/// Loads every input the checks share. It reads configuration, then joint-specific
		/// overrides, then the design system and electrode, then demands derived from the beams or
		/// from the load cases, then materials, profiles and defaults. CheckJoint and PresizeJoint
		/// call it at their start.
		/// </summary>
		private void setDefaultValues(bool bUsedForChecking)
		{
			string  sElectrode;
			int		nConfigNAStandard;
			int		nUniformLoadType;
			int		nMomentType;

			// Configuration values are read first. Each is then overridden by module-specific data
			// stored on the joint, with the configuration value supplied as the default.
			Utils.getConfigurationData(out sElectrode, out nConfigNAStandard, out m_nDefaultUniformLoad, out nUniformLoadType, out nMomentType, out m_nBoltCheckMethod);

			int nDefaultNAStandard =(int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultNAStandard", nConfigNAStandard);
			m_nDefaultUniformLoad = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultUniformLoad", m_nDefaultUniformLoad);
			nUniformLoadType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "UFLType", nUniformLoadType); //0 == "PlasticFLType"; 1 elasticFLType
			sElectrode = (string)Utils.getJointNSAModuleSpecificData(m_joint, this, "WeldElectrode", sElectrode);
			int nDefaultThreadCondition = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltThreadCondition", 0);
			nMomentType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "MomentType", nMomentType);
			m_nBoltCheckMethod = (int) Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltCheckMethod", m_nBoltCheckMethod);

			// Only the stored value equal to N selects N. Every other value, including unexpected
			// ones, selects X.
			if (nDefaultThreadCondition == (int)eBoltThreadCondition.N)
				m_BoltThreadCondition = eBoltThreadCondition.N;
			else
				m_BoltThreadCondition = eBoltThreadCondition.X;

			// In the same way, only the LRFD value selects LRFD, and anything else is treated as
			// ASD. The standard chosen here is also passed to getBeamUniformLoadEffort below.
			if (nDefaultNAStandard == (int)NAStandard.LRFD)
				m_NAStandard = NAStandard.LRFD;
			else
				m_NAStandard = NAStandard.ASD;

			// Reset to metric before getDesignSystem, so metric remains if that call leaves the
			// value unchanged.
			m_DesignSystem = DesignSystem.Metric;
			Utils.getDesignSystem(m_joint, ref m_DesignSystem);

			m_dfFEXX = Utils.getFEXXValue(sElectrode);

			double dfAxialForce = 0.0;
			double dfMomentOnMajorAxis = 0.0;
			double dfDesignShearForce = 0.0;

			// Combines the module's loading cases into moment, axial force and shear force. These
			// are used only when AutomaticValues is not 1.
			Utils.computeTheEfforts(m_joint.GetJointNSAModuleLoadingCases(this), m_joint.UseDetailedTorsors, ref dfMomentOnMajorAxis, ref dfAxialForce, ref dfDesignShearForce, 1);

			// AutomaticValues starts at 1. Unless the joint stores another value, demands are
			// derived from the beams' own capacities rather than from the load cases.
			int nAutomaticValues = 1;
			nAutomaticValues = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "AutomaticValues", nAutomaticValues);

			// Capacities are computed twice, once with beam 0 first and once with beam 1 first.
			// The first results are copied into the dfOld locals because the second call writes
			// the same fields.
			Utils.getBeamUniformLoadEffort((AstSTEELAUTOMATIONLib.IStraightBeam)(object)m_joint.InputObjects[0], (AstSTEELAUTOMATIONLib.IStraightBeam)(object)m_joint.InputObjects[1], m_NAStandard, out m_dfTRPlastic, out m_dfTRElastic, out m_dfVR, out m_dfMPlastic, out m_dfMElastic);

			double dfOldVR = m_dfVR;
			double dfOldTRP = m_dfTRPlastic;
			double dfOldTRE = m_dfTRElastic;
			double dfOldMP = m_dfMPlastic;
			double dfOldME = m_dfMElastic;

			Utils.getBeamUniformLoadEffort((AstSTEELAUTOMATIONLib.IStraightBeam)(object)m_joint.InputObjects[1], (AstSTEELAUTOMATIONLib.IStraightBeam)(object)m_joint.InputObjects[0], m_NAStandard, out m_dfTRPlastic, out m_dfTRElastic, out m_dfVR, out m_dfMPlastic, out m_dfMElastic);

			// True when the first ordering (beam 0 first) gives the smaller governing value. The
			// moment is then taken from that ordering too, so strength and moment come from the
			// same ordering.
			bool bIncompatibleBeam = false;

			if (nAutomaticValues == 1)
			{
				// Example: VR 180 from the first ordering and 150 from the second give a required
				// strength of 150. bIncompatibleBeam is false, so the moment comes from the second
				// ordering's fields. Equal values also count as not incompatible.
				if (m_nDefaultUniformLoad == 0)
				{
					m_dfRequiredStrength = System.Math.Min(m_dfVR, dfOldVR);
					bIncompatibleBeam = dfOldVR < m_dfVR;
				}
				else if (nUniformLoadType == 0)
				{
					m_dfRequiredStrength = System.Math.Min(m_dfTRPlastic, dfOldTRP);
					bIncompatibleBeam = dfOldTRP < m_dfTRPlastic;
				}
				else
				{
					m_dfRequiredStrength = System.Math.Min(m_dfTRElastic, dfOldTRE);
					bIncompatibleBeam = dfOldTRE < m_dfTRElastic;
				}

				// MomentType 0 selects the plastic moment. Any other value selects the elastic
				// moment, taken from the same ordering chosen above.
				if (nMomentType == 0)
				{
					if (bIncompatibleBeam)
						m_dfRequiredMoment = dfOldMP;
					else
						m_dfRequiredMoment = m_dfMPlastic;
				}
				else
				{
					if (bIncompatibleBeam)
						m_dfRequiredMoment = dfOldME;
					else
						m_dfRequiredMoment = m_dfMElastic;
				}
				// Automatic mode designs for shear and moment only. The axial load is forced to
				// zero, so P_fl reduces to the moment term.
				m_dfRequiredAxialLoad = 0.0;
			}
			else
			{
				// Manual mode uses the load-case results from computeTheEfforts directly.
				m_dfRequiredStrength = dfDesignShearForce;
				m_dfRequiredAxialLoad = dfAxialForce;
				m_dfRequiredMoment = dfMomentOnMajorAxis;
			}



			//============================
  
            m_MainBeamMaterial = new Material(((AstSTEELAUTOMATIONLib.IEqualPartObject)(object)m_joint.InputObjects[0]).Material.ToString());
            // Both beam materials are built from the material names of input objects 0 and 1, in
            // that order. The order matters because every check treats index 0 as the main beam.
            m_SecBeamMaterial = new Material(((AstSTEELAUTOMATIONLib.IEqualPartObject)(object)m_joint.InputObjects[1]).Material.ToString());

			// Checking reads the plate material from the first created object whose role is
			// Endplate and keeps ASTMA36 if none matches. Presizing uses the default plate
			// material.
			if (bUsedForChecking)
			{
				string  sPlateMaterial = "ASTMA36";
				// The created-object count is converted through its string form to an int to give
				// the loop bound.
				for(int i=0;i<int.Parse(m_joint.CreatedObjects.Count.ToString());i++)
				{
                    if (((AstSTEELAUTOMATIONLib.IRole)m_joint.CreatedObjects[i].RoleObject).Name.ToString() == "Endplate")
					{
						sPlateMaterial = ((AstSTEELAUTOMATIONLib.IEqualPartObject)(object)m_joint.CreatedObjects[i]).Material.ToString();
						break;
					}
				}
				m_PlateMaterial = new Material(sPlateMaterial);
			}
			else
			{
                m_PlateMaterial = new Material(Utils.getDefaultSTR("C300_Material"));
			}


			// Profile dimensions of both beams are refreshed here. Later methods read these fields
			// without fetching them again.
			Utils.setProfileData((AstSTEELAUTOMATIONLib.IBeam)(object)(m_joint.InputObjects[0]), ref m_MainBeamProfileData);
			Utils.setProfileData((AstSTEELAUTOMATIONLib.IBeam)(object)(m_joint.InputObjects[1]), ref m_SecBeamProfileData);

			// Defaults are reloaded on every call, so a change in the defaults store takes effect
			// on the next check or presize.
			m_dfDefaultPlateThickness = Utils.getDefaultDBL("C300_Thickness");
			m_dfDefaultWeldThickness = Utils.getDefaultDBL("C800_Thickness");
			m_sDefaultBoltStandard = Utils.getDefaultSTR("C401_Norm");
			m_sDefaultBoltSet = Utils.getDefaultSTR("C401_Garnitur");
			m_sDefaultBoltMaterial = Utils.getDefaultSTR("C401_Material");
			m_dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");
			m_dfHoleTolerance = Utils.getDefaultDBL("C401_HoleTolerance");
		}

        /// <summary>
        /// Runs the bolt strength check for one web side, with the plate and beam web as the two
        /// connected parts. It adds a chapter named by sChapterName to Report and returns OK only
        /// when the check returns kOK.
        /// </summary>
        private eJointStatus checkBoltsOnWeb(JointDesignReport Report,
                                                RectangularBoltPattern BoltPattern,
                                                bool bMainBeam,
                                                string sChapterName,
                                                string sBoltStandard,
                                                double dfPlateThickness)
        {
            eJointStatus Status;

            // Index 0 is the splice plate and index 1 the beam web, each paired with its own Fu.
            // The two-element size matches the part count of 2 used by getBoltPattern_MainWeb and
            // getBoltPattern_SecWeb.
            double[] dfThickness = new double[2];
            double[] dfTensileStrenghts = new double[2];

            dfThickness[0] = dfPlateThickness;
            dfTensileStrenghts[0] = m_PlateMaterial.Fu;
            if (bMainBeam)
            {
                dfThickness[1] = m_MainBeamProfileData.tw;
                dfTensileStrenghts[1] = m_MainBeamMaterial.Fu;
            }
            else
            {
                dfThickness[1] = m_SecBeamProfileData.tw;
                dfTensileStrenghts[1] = m_SecBeamMaterial.Fu;
            }
            // Web plates on both sides count as two identical connecting objects; a plate on one
            // side counts as one.
            int nNumIdenticalConnectingObjs = ((int)Utils.getJointParameter(m_joint, "WebPlateSide", (int)Constants.WebPlateSide.BothSides) == (int)Constants.WebPlateSide.BothSides) ? 2 : 1;

            Report.AddChapter(Prompts.Instance[sChapterName]);
            // The check is built with the joint's units, the report, the standard, the design
            // system, the pattern and the per-part strengths and thicknesses. It writes its
            // results into the chapter just added.
            BoltStrengthCheck Check = new BoltStrengthCheck(NAJoints.SpliceJoint,
                                                new UnitsManager(
                                                    m_joint.Units),
                                                Report,
                                                m_NAStandard,
                                                m_DesignSystem,
                                                BoltPattern,
                                                dfTensileStrenghts,
                                                dfThickness,
                                                false,
                                                0);

            Check.ThreadCondition = m_BoltThreadCondition;
            Check.BoltStandard = sBoltStandard;
            Check.NumberOfIdenticalConnObjs = nNumIdenticalConnectingObjs;
            // Only the beam-web entry, index 1, gets the vertical offset. That offset depends on
            // the web plate alignment and on both beam depths, as computed by
            // getVerticalTopOffset.
            Check.BoltVerticalTopOffset[1] = getVerticalTopOffset(bMainBeam);
            Check.UseElasticMethod = m_nBoltCheckMethod;



            // The shear demand is passed in three positions together with the axial load. Any
            // result other than kOK fails this part.
            if (Check.Check(m_dfRequiredStrength, m_dfRequiredAxialLoad,
                                m_dfRequiredStrength,
                                m_dfRequiredStrength) == CheckState.kOK)
                Status = eJointStatus.JS_CHECKED_OK;
            else
                Status = eJointStatus.JS_NOT_CHECKED;			//Bolt doesn't work

            return Status;
        }

        /// <summary>
        /// Checks the web splice plate under the shear demand alone. It uses the plate thickness,
        /// the web thickness of the chosen beam and the plate height, and adds its own chapter.
        /// </summary>
        private eJointStatus checkPlateOnWeb(JointDesignReport Report,
                                        RectangularBoltPattern BoltPattern,
                                        bool bMainBeam,
                                        string sChapterName,
                                        double dfPlateThickness,
                                        double dfPlateHeight)
        {
            eJointStatus Status = eJointStatus.JS_CHECKED_OK;

            double dfWeb_tw;
            if (bMainBeam)
            {
                dfWeb_tw = m_MainBeamProfileData.tw;
            }
            else
            {
                dfWeb_tw = m_SecBeamProfileData.tw;
            }

            // Each check opens its own chapter. The presize routines rely on this: they copy the
            // last chapter of their scratch report into the real one.
            Report.AddChapter(Prompts.Instance[sChapterName]);
            PlateStrengthCheck Check = new PlateStrengthCheck(
                                        new UnitsManager(
                                            m_joint.Units),
                                        Report,
                                        m_NAStandard,
                                        BoltPattern,
                                        m_DesignSystem,
                                        dfPlateThickness,
                                        dfWeb_tw,
                                        dfPlateHeight,
                                        m_PlateMaterial);
            // Same rule as the web bolt check: plates on both sides count twice.
            Check.NumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "WebPlateSide", (int)Constants.WebPlateSide.BothSides) == (int)Constants.WebPlateSide.BothSides) ? 2 : 1;

            // Only the shear demand is tested for the web plate.
            if (Check.Check(m_dfRequiredStrength) == CheckState.kOK)
                Status = eJointStatus.JS_CHECKED_OK;
            else
                Status = eJointStatus.JS_NOT_CHECKED;

            return Status;
        }
        /// <summary>
        /// Checks the beam web of the chosen beam at the bolt group, with block shear rupture
        /// enabled or disabled by the caller. It adds a chapter and returns OK only on kOK.
        /// </summary>
        private eJointStatus checkBeamOnWeb(JointDesignReport Report,
                                            RectangularBoltPattern BoltPattern,
                                            bool bMainBeam,
                                            string sChapterName,
											bool bCheckBlockShearRuptureStrength)
		{
			eJointStatus Status = eJointStatus.JS_CHECKED_OK;
			
			double dfWeb_H;
			double dfWeb_tw;
			// The plate thickness is read from the joint, not passed in. Presize must therefore
			// store the sized web plate thickness before calling this, and presizeJoint_MainWeb
			// and presizeJoint_SecWeb do so.
			double dfPlateThickness = (double)Utils.getJointParameter(m_joint, "ThicknessWebPlate", m_dfDefaultPlateThickness);
			if (bMainBeam)
			{
				dfWeb_tw = m_MainBeamProfileData.tw;
				dfWeb_H = m_MainBeamProfileData.H;
			}
			else
			{
				dfWeb_tw = m_SecBeamProfileData.tw;
				dfWeb_H = m_SecBeamProfileData.H;
			}


			Report.AddChapter(Prompts.Instance[sChapterName]);
            BeamStrengthCheck Check;
			// The two branches differ only in the material. The web thickness and depth were
			// already chosen above.
			if (bMainBeam)
			{
				Check = new BeamStrengthCheck(NAJoints.SpliceJoint,
											new UnitsManager(
												m_joint.Units),
											Report,
											m_NAStandard,
											BoltPattern,
											m_DesignSystem,
											dfWeb_tw,
											dfPlateThickness,
											dfWeb_H,
                                            m_MainBeamMaterial,
                                            bCheckBlockShearRuptureStrength);
			}
			else
			{
				Check = new BeamStrengthCheck(NAJoints.SpliceJoint,
											new UnitsManager(
												m_joint.Units),
											Report,
											m_NAStandard,
											BoltPattern,
											m_DesignSystem,
											dfWeb_tw,
											dfPlateThickness,
											dfWeb_H,
                                            m_SecBeamMaterial,
                                            bCheckBlockShearRuptureStrength);
			}
			// On the beam check the vertical offset is a single value, set from the same alignment
			// rules as the web bolt check.
			Check.BoltVerticalTopOffset = getVerticalTopOffset(bMainBeam);
			
			if (Check.Check(m_dfRequiredStrength) == CheckState.kOK)
				Status = eJointStatus.JS_CHECKED_OK;			
			else
				Status = eJointStatus.JS_NOT_CHECKED;
			
			return Status;
		}

        /// <summary>
        /// Runs three weld tests for the web plate of one beam: minimum size, maximum size, and
        /// elastic-method strength. It also supplies the polar moment, eccentricity and radial
        /// distances computed from the plate length and width.
        /// </summary>
        private eJointStatus checkWeldOnWeb(JointDesignReport Report,
            bool bUsedForChecking,
            bool bMainBeam,
            string sChapterName,
            double dfWeldThick,
            double dfPlateThick,
            double dfPlateWidth,
            double dfPlateLength)
		{
			eJointStatus Status = eJointStatus.JS_CHECKED_OK;
			
			// The weld length given to the check is the WidthWebPlate parameter, whose default is
			// 0.7 × beam 0's H. The dfPlateWidth argument is used only for the polygon data below.
			double dfWebPlateWidth = (double)Utils.getJointParameter(m_joint, "WidthWebPlate", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.H, 5, 0));
			int nNumIdenticalConnectingObjs = ((int)Utils.getJointParameter(m_joint, "WebPlateSide", (int)Constants.WebPlateSide.BothSides) == (int)Constants.WebPlateSide.BothSides) ? 2 : 1;
			double[] dfThickness = new double[2];
			double[] dfTensileStrenghts = new double[2];
			
			dfThickness[0] = dfPlateThick;
			dfTensileStrenghts[0] = m_PlateMaterial.Fu;
			if (bMainBeam)
			{
				dfThickness[1] = m_MainBeamProfileData.tw;
				dfTensileStrenghts[1] = m_MainBeamMaterial.Fu;
			}
			else
			{
				dfThickness[1] = m_SecBeamProfileData.tw;
				dfTensileStrenghts[1] = m_SecBeamMaterial.Fu;
			}
			double dfIp = 0;
			double dfe = 0;
			double dfcx = 0;
			double dfcy = 0;
			// Fills the polar moment, eccentricity and the two radial distances from the plate
			// length and width. They are set on the check before any test runs.
			computeData4WebWeldCheck(dfPlateLength, dfPlateWidth, ref dfIp, ref dfe, ref dfcx, ref dfcy);
			
			// Computed the same way as nNumIdenticalConnectingObjs. A two-sided plate also sets
			// bCreatedByTopFlange for the check.
			int nNumberOfIdenticalConnObjs = ((int)Utils.getJointParameter(m_joint, "WebPlateSide", (int)Constants.WebPlateSide.BothSides) == (int)Constants.WebPlateSide.BothSides) ? 2 : 1;
			bool bCreatedByTopFlange = false;
			if (nNumberOfIdenticalConnObjs == 2)
				bCreatedByTopFlange = true;
			
			Report.AddChapter(Prompts.Instance[sChapterName]);
			WeldStrengthCheck Check = new WeldStrengthCheck(NAJoints.SpliceJoint,
				new UnitsManager(m_joint.Units),
				Report,
				m_NAStandard,
				m_DesignSystem,
				dfWebPlateWidth,
				dfWeldThick,
				m_dfFEXX,
				nNumIdenticalConnectingObjs,
				dfThickness,
				dfTensileStrenghts,
				bCreatedByTopFlange);
			
			Check.Ip = dfIp;
			Check.e = dfe;
			Check.cx = dfcx;
			Check.cy = dfcy;
			Check.NumberOfIdenticalConnObjs = nNumberOfIdenticalConnObjs;
			// All three tests always run in this order. A failure in any of them leaves the status
			// as not checked, and a later pass cannot restore it.
			if (Check.CheckMinWeldSize() == CheckState.kOK)
				Status = eJointStatus.JS_CHECKED_OK;
			else
				Status = eJointStatus.JS_NOT_CHECKED;
			if (Check.CheckMaxWeldSize() != CheckState.kOK)
				Status = eJointStatus.JS_NOT_CHECKED;
			
			if (Check.CheckWeldStrength_ElasticMethod(m_dfRequiredAxialLoad, m_dfRequiredStrength) != CheckState.kOK)
				Status = eJointStatus.JS_NOT_CHECKED;
			
			return Status;
		}

		/// <summary>
		/// Checks the top flange of beam 0. It reads the top flange parameters, runs the bolt check
		/// for bolted types, the plate check always, block tension for bolted types, and the weld
		/// check for welded types.
		/// </summary>
		private eJointStatus checkJoint_MainFlTop(JointDesignReport Report)
		{
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			// Offsets are returned per connected part. Index 1 centres the bolt group across beam
			// 0's flange, and the last index holds the inner plate's offsets when inner plates
			// exist.
			getBoltPattern_MainFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;

			// Any CreateInnerPlates value other than DoNotCreateInnerPlates switches inner plates
			// on.
			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			double dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsTopFlangePlate1stBeam", m_dfDefaultWeldThickness);
			double dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
			string sStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
			int nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
			// Defaults scale with beam 0's flange width W: inner plate width 0.4 W, outer plate
			// width 0.7 W and length 1.5 W. The gauge default is three times the default bolt
			// diameter.
			double dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
            double dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));

            dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
			dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength1stBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			// The inner plate length is the outer plate length plus the inner plate's distance
			// from the edge.
			dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamTop", 0.0);
			
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);
			double dfAddThick = dfThickness;
			// Outer weld length: twice the plate length less the gap, plus the plate width. For
			// length 300, gap 5 and width 140 that is 2·295 + 140 = 730. The inner figure applies
			// the same formula to the inner plate and doubles it; for inner length 300 and width
			// 80 it is 2·(590 + 80) = 1340.
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			// Without inner plates, all inner sizes drop to zero, and so does the additional weld
			// thickness. The plate and weld checks then see only the outer plate.
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}
            
			// Bolted types (ConnectionPlates and BoltedConnectionPlates) run the bolt check, whose
			// result starts the status. Other types set the pattern's nh and nv to zero before the
			// plate check and switch off block shear.
			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				Status = checkBoltsOnFlange(Report, BoltPattern,
					true/*bMainBeam*/, 
					true/*bTop*/, 
					"JCheck_BoltCheckingOnMainFlangeTop", 
					bCreateInnerPlates, 
					dfThickness, 
					dfInnerPlateThick, 
					sStandard, 
					dfOffsetX, 
					dfOffsetY);
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}

			// The plate check always runs. A failure overrides whatever the bolt check returned.
			if (checkPlateOnFlange(Report, BoltPattern,
				true/*bMainBeam*/, 
				"JCheck_PlateCheckingOnMainFlangeTop", 
				dfThickness, 
				dfPlateWidth, 
				dfInnerPlateThick, 
                dfInnerPlateWidth,
                dfGaugeDist) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;

			// Block tension of the flange is checked only for the bolted types, using the pattern
			// built above.
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_MainBeamCheckingOnFlangeTop", 
					dfThickness,
					bCheckBlockShearRuptureStrength)  == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			// Welds are checked for FillerWelds and FullJointPenetrationWelds. bUsedForChecking is
			// true, so existing weld objects on the joint are inspected to count identical
			// connections.
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{

				if (checkWeldOnFlange(Report, 
					true, 
					true, 
					true/*bMainBeam*/, 
					"JCheck_WeldCheckingOnMainFlangeTop", 
					dfThickness, 
					dfWeldThickness, 
					dfAddWidth, 
					dfAddThick, 
					dfInnerAddWidth) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			// For welded types the result stays JS_NO_STATUS unless a check fails, and CheckJoint
			// leaves its own status unchanged in that case.
			return Status;

		}

        /// <summary>
        /// Checks the bottom flange of beam 0. It follows the same sequence as the top flange, but
        /// three settings decide whether each group of values comes from the top or the bottom
        /// parameters.
        /// </summary>
        private eJointStatus checkJoint_MainFlBottom(JointDesignReport Report)
        {			
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			getBoltPattern_MainFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			// FlangeSetting chooses the plate thickness, connection type, gauge, width and length.
			// FlangeSetting4InnerPlates chooses the inner plates, and BoltsFlangeSetting the bolt
			// standard. Each defaults to the top flange, so a joint without these settings reuses
			// the top values.
			int nFlangeSetting = (int)Utils.getJointParameter(m_joint, "FlangeSetting", (int)Constants.FlangeSetting.TopFlange);
			int nFlangeSetting4InnerPlates = (int)Utils.getJointParameter(m_joint, "FlangeSetting4InnerPlates", (int)Constants.FlangeSetting.TopFlange);
			int nBoltsFlangeSetting = (int)Utils.getJointParameter(m_joint, "BoltsFlangeSetting", (int)Constants.BoltsFlangeSetting.TopFlange);
			// The weld size is always read from the bottom-flange parameter, whatever
			// FlangeSetting says.
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsBottomFlangePlate1stBeam", m_dfDefaultWeldThickness);

			double dfThickness = 0;
			int nConnectionType = 0;
			double dfGaugeDist = 0;
			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }
			else
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessBottom", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeBottom", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
                dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistBottom", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }

			double dfInnerPlateThick;
			double dfInnerPlateWidth;
			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessBottom", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthBottom", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			}

			// The bolt standard follows BoltsFlangeSetting, the same setting
			// getBoltPattern_MainFlangeBottom uses for the diameter and counts.
			string sStandard = "";
			if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
				sStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
			else
				sStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardBottom", m_sDefaultBoltStandard);


			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength1stBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthBottom", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength1stBeamBottom", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamTop", 0.0);
			else
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamBottom", 0.0);
			
			// The gap and the weld-length formulas are the same as in checkJoint_MainFlTop. For
			// example, length 300, gap 5 and width 140 again give an outer weld length of 730.
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);
			double dfAddThick = dfThickness;
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}
            
			bool bCheckBlockShearRuptureStrength = true;
			// Same order as the top flange: bolts, plate, block tension, then welds. Each step
			// adds a chapter with a bottom-flange name.
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				Status = checkBoltsOnFlange(Report, BoltPattern,
					true/*bMainBeam*/, 
					true/*bTop*/, 
					"JCheck_BoltCheckingOnMainFlangeBottom", 
					bCreateInnerPlates, 
					dfThickness, 
					dfInnerPlateThick, 
					sStandard, 
					dfOffsetX, 
					dfOffsetY);
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}

			if (checkPlateOnFlange(Report, BoltPattern,
				true/*bMainBeam*/, 
				"JCheck_PlateCheckingOnMainFlangeBottom", 
				dfThickness, 
				dfPlateWidth, 
				dfInnerPlateThick, 
                dfInnerPlateWidth,
                dfGaugeDist) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;

			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_MainBeamCheckingOnFlangeBottom", 
					dfThickness,
					bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{
				// bConnectionOnTop false makes checkWeldOnFlange look for the bottom-flange weld
				// role of beam 0.
				if (checkWeldOnFlange(Report, 
					true, 
					false, 
					true/*bMainBeam*/, 
					"JCheck_WeldCheckingOnMainFlangeBottom", 
					dfThickness, 
					dfWeldThickness, 
					dfAddWidth, 
					dfAddThick, 
					dfInnerAddWidth) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			return Status;


        }

        /// <summary>
        /// Checks the top flange of beam 1. It uses the 2ndBeam parameter names, GapTo2ndBeam, and
        /// beam 1's flange thickness and material in the checks. Default plate sizes still scale
        /// with beam 0's flange width.
        /// </summary>
        private eJointStatus checkJoint_SecFlTop(JointDesignReport Report)
        {
			eJointStatus Status = eJointStatus.JS_NO_STATUS;
			
			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			// The bolt pattern's group offset is centred on beam 1's flange width, not beam 0's.
			getBoltPattern_SecFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			double dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsTopFlangePlate2ndBeam", m_dfDefaultWeldThickness);
			double dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
			string sStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
			int nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);			
			double dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			double dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
           
			dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
			dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength2ndBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamTop", 0.0);
			
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);
			double dfAddThick = dfThickness;
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}

			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				Status = checkBoltsOnFlange(Report, BoltPattern,
												  false/*bMainBeam*/, 
												  true/*bTop*/, 
												  "JCheck_BoltCheckingOnSecFlangeTop", 
												  bCreateInnerPlates, 
												  dfThickness, 
												  dfInnerPlateThick, 
												  sStandard, 
												  dfOffsetX, 
												  dfOffsetY);
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}

			if (checkPlateOnFlange(Report, BoltPattern,
								false/*bMainBeam*/, 
								"JCheck_PlateCheckingOnSecFlangeTop", 
								dfThickness, 
								dfPlateWidth, 
								dfInnerPlateThick, 
                                dfInnerPlateWidth,
                                dfGaugeDist) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;

			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
									false/*bMainBeam*/, 
									"JCheck_SecBeamCheckingOnFlangeTop", 
									dfThickness,
									bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{
				if (checkWeldOnFlange(Report, 
									true, 
									true, 
									false, 
									"JCheck_WeldCheckingOnSecFlangeTop", 
									dfThickness, 
									dfWeldThickness, 
									dfAddWidth, 
									dfAddThick, 
									dfInnerAddWidth) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			return Status;
        }

        /// <summary>
        /// Checks the bottom flange of beam 1. It follows checkJoint_MainFlBottom with the 2ndBeam
        /// parameter names and beam 1's flange data.
        /// </summary>
        private eJointStatus checkJoint_SecFlBottom(JointDesignReport Report)
        {
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			// Diameter, counts and distances are chosen by the same three settings as for beam 0's
			// bottom flange.
			getBoltPattern_SecFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			int nFlangeSetting = (int)Utils.getJointParameter(m_joint, "FlangeSetting", (int)Constants.FlangeSetting.TopFlange);
			int nFlangeSetting4InnerPlates = (int)Utils.getJointParameter(m_joint, "FlangeSetting4InnerPlates", (int)Constants.FlangeSetting.TopFlange);
			int nBoltsFlangeSetting = (int)Utils.getJointParameter(m_joint, "BoltsFlangeSetting", (int)Constants.BoltsFlangeSetting.TopFlange);
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsBottomFlangePlate2ndBeam", m_dfDefaultWeldThickness);

			double dfThickness = 0;
			int nConnectionType = 0;
			double dfGaugeDist = 0;
			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }
			else
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessBottom", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeBottom", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
                dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistBottom", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }

			double dfInnerPlateThick;
			double dfInnerPlateWidth;
			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessBottom", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthBottom", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			}

			string sStandard = "";
			if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
				sStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
			else
				sStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardBottom", m_sDefaultBoltStandard);


			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength2ndBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthBottom", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength2ndBeamBottom", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamTop", 0.0);
			else
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamBottom", 0.0);
			
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);
			double dfAddThick = dfThickness;
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}

			//Bolt check
			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				Status = checkBoltsOnFlange(Report, BoltPattern,
					false/*bMainBeam*/, 
					true/*bTop*/, 
					"JCheck_BoltCheckingOnSecFlangeBottom", 
					bCreateInnerPlates, 
					dfThickness, 
					dfInnerPlateThick, 
					sStandard, 
					dfOffsetX, 
					dfOffsetY);
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}

			if (checkPlateOnFlange(Report, BoltPattern,
				false/*bMainBeam*/, 
				"JCheck_PlateCheckingOnSecFlangeBottom", 
				dfThickness, 
				dfPlateWidth, 
				dfInnerPlateThick, 
                dfInnerPlateWidth,
                dfGaugeDist) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;

			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
					false/*bMainBeam*/, 
					"JCheck_SecBeamCheckingOnFlangeBottom", 
					dfThickness,
					bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{
				if (checkWeldOnFlange(Report, 
					true, 
					false, 
					false, 
					"JCheck_WeldCheckingOnSecFlangeBottom", 
					dfThickness, 
					dfWeldThickness, 
					dfAddWidth, 
					dfAddThick, 
					dfInnerAddWidth) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			return Status;
        }

		/// <summary>
		/// Checks the web side of beam 0: web bolts and block shear when this side is bolted, the
		/// web plate and beam web always, and the weld when this side is welded.
		/// </summary>
		private eJointStatus checkJoint_MainWeb(JointDesignReport Report)
		{
			eJointStatus Status = eJointStatus.JS_CHECKED_OK;
			RectangularBoltPattern BoltPattern;
			getBoltPattern_MainWeb(out BoltPattern);

			// For beam 0, the bolts are checked with BoltedPlate or WeldedTo2ndBeam, and the weld
			// with WeldedTo1stBeam or WeldedPlate.
			int nConnectionType = (int)Utils.getJointParameter(m_joint, "WebPlateConnectionType", (int)Constants.WebPlateConnectionType.BoltedPlate);
			//Plate parameters
			string sStandard = (string)Utils.getJointParameter(m_joint, "WebBoltsStandard", m_sDefaultBoltStandard);
			double dfThickness = (double)Utils.getJointParameter(m_joint, "ThicknessWebPlate", m_dfDefaultPlateThickness);	
			
			//Beam Parameters
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsWebPlate1stBeam", m_dfDefaultWeldThickness);
			// Defaults scale with beam 0's clear web depth H − 2·tf: width 0.7 times and length
			// 1.5 times that depth. For H 400 and tf 15 the base is 370.
			double dfPlateWidth = (double)Utils.getJointParameter(m_joint, "WidthWebPlate", Utils.roundValueUp(m_joint, 0.7 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));	//h1
			double dfPlateLength = (double)Utils.getJointParameter(m_joint, "LengthWebPlate1stBeam", Utils.roundValueUp(m_joint, 1.5 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));//L1
			// The length handed to the weld check is the plate length minus the gap. For example,
			// 555 with the default gap 5 gives 550.
			dfPlateLength -= (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);

			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.WebPlateConnectionType.BoltedPlate) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo2ndBeam))
			{
				Status = checkBoltsOnWeb(Report,
										 BoltPattern,
										 true/*bMainBeam*/, 
										 "JCheck_BoltCheckingOnMainWeb",
										 sStandard,
										 dfThickness);
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}
			
			if (checkPlateOnWeb(Report,
								BoltPattern,
								true/*bMainBeam*/, 
								"JCheck_PlateCheckingOnMainWeb",
								dfThickness,
								dfPlateWidth) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;
			
			// The beam web check runs for every connection type. Block shear is switched off when
			// this side is welded.
			if (checkBeamOnWeb(Report,
				BoltPattern,
				true/*bMainBeam*/, 
				"JCheck_MainBeamCheckingOnWeb",
				 bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;

			// This is the same set of types that disables the bolt check above, so each side is
			// either bolted or welded.
			if ((nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo1stBeam) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedPlate))
			{
				if (checkWeldOnWeb(Report,
					true,
					true/*bMainBeam*/, 
					"JCheck_WeldCheckingOnMainWeb",
					dfWeldThickness,
					dfThickness,
					dfPlateWidth,
					dfPlateLength) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			return Status;
		}

		/// <summary>
		/// Checks the web side of beam 1 with the connection-type rules mirrored: bolts for
		/// BoltedPlate or WeldedTo1stBeam, welds for WeldedTo2ndBeam or WeldedPlate.
		/// </summary>
		private eJointStatus checkJoint_SecWeb(JointDesignReport Report)
		{
			eJointStatus Status = eJointStatus.JS_CHECKED_OK;
			RectangularBoltPattern BoltPattern;
			getBoltPattern_SecWeb(out BoltPattern);

			// The plate width and length defaults still come from beam 0's clear web depth. Only
			// the length parameter and the gap are the 2ndBeam ones.
			int nConnectionType = (int)Utils.getJointParameter(m_joint, "WebPlateConnectionType", (int)Constants.WebPlateConnectionType.BoltedPlate);
			//Plate parameters
			string sStandard = (string)Utils.getJointParameter(m_joint, "WebBoltsStandard", m_sDefaultBoltStandard);
			double dfThickness = (double)Utils.getJointParameter(m_joint, "ThicknessWebPlate", m_dfDefaultPlateThickness);		//P1

			//Beam Parameters
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsWebPlate2ndBeam", m_dfDefaultWeldThickness);
			double dfPlateWidth = (double)Utils.getJointParameter(m_joint, "WidthWebPlate", Utils.roundValueUp(m_joint, 0.7 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));	//h1
			double dfPlateLength = (double)Utils.getJointParameter(m_joint, "LengthWebPlate2ndBeam", Utils.roundValueUp(m_joint, 1.5 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));	//L1
			dfPlateLength -= (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);

			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.WebPlateConnectionType.BoltedPlate) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo1stBeam))
			{
				Status = checkBoltsOnWeb(Report,
										 BoltPattern,
										 false/*bMainBeam*/, 
										 "JCheck_BoltCheckingOnSecWeb",
										 sStandard,
										 dfThickness);
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}

			if (checkPlateOnWeb(Report,
								BoltPattern,
								false/*bMainBeam*/, 
								"JCheck_PlateCheckingOnSecWeb",
								dfThickness,
								dfPlateWidth) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;
			
			if (checkBeamOnWeb(Report,
				BoltPattern,
				false/*bMainBeam*/, 
				"JCheck_SecBeamCheckingOnWeb",
				bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
				Status = eJointStatus.JS_NOT_CHECKED;

			if ((nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo2ndBeam) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedPlate))
			{
				if (checkWeldOnWeb(Report,
					true,
					false/*bMainBeam*/, 
					"JCheck_WeldCheckingOnSecWeb",
					dfWeldThickness,
					dfThickness,
					dfPlateWidth,
					dfPlateLength) == eJointStatus.JS_NOT_CHECKED)
					Status = eJointStatus.JS_NOT_CHECKED;
			}

			return Status;
		}

		/// <summary>
		/// Builds the web bolt pattern on beam 0 from joint parameters: rows of bolts down the web
		/// and columns along the beam, with two connected parts.
		/// </summary>
		private void getBoltPattern_MainWeb(out RectangularBoltPattern BoltPattern)
		{
			//Bolt pattern
			double dfDiameter = (double)Utils.getJointParameter(m_joint, "WebBoltsDiameter", m_dfDefaultBoltDiameter);	

			//Beam Parameters
			double dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "WebBoltsPlaneDist1stBeam", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));//p1
			// Every distance default is a multiple of the bolt diameter (2d or 3d). When presize
			// raises the diameter and rebuilds this pattern, every spacing still at its default
			// follows the new size.
			double dfZInterDistH = (double)Utils.getJointParameter(m_joint, "WebBoltsIntermDist1stBeam", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));//Z1
			double dfZDistH = (double)Utils.getJointParameter(m_joint, "WebBoltsEdgeDist1stBeam", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));//z10

			int nColNr = (int)Utils.getJointParameter(m_joint, "WebBoltsNoCols1stBeam", 2);
			// The distance from the splice plane is reduced by GapTo1stBeam. For example, 35 with
			// gap 5 becomes 30.
			dfVerticalPlaneDist -= (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);

			//Plate parameters
			double dfZDistV = (double)Utils.getJointParameter(m_joint, "WebBoltsEdgeDistFromEdges", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));	//z
			double dfZInterDistV = (double)Utils.getJointParameter(m_joint, "WebBoltsIntermDist", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));		//Z2
			double dfZEndgDistV = (double)Utils.getJointParameter(m_joint, "WebBoltsEdgeDistFromEdges", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));	//z2

			// The row count defaults to 2, and SetPresizeValues may overwrite it from the presize
			// table.
			int nRowNr = (int)Utils.getJointParameter(m_joint, "WebBoltsNoRows", 2);

			// The last argument, 2, is the number of connected parts (plate and web). It matches
			// the two-element arrays in checkBoltsOnWeb and the hole loop below.
			BoltPattern = new RectangularBoltPattern(m_DesignSystem,
				nRowNr,
				nColNr,
				dfDiameter,
				2);

			// evT is the first row's edge distance. Slots 1 to nRowNr−1 get the row spacing and
			// slot nRowNr the closing edge distance. With 3 rows, slots 1 and 2 hold the spacing
			// and slot 3 the edge distance.
			BoltPattern.evT = dfZDistV;
			for (int ii = 1; ii < nRowNr; ii++)
			{
				BoltPattern.IntermedDistRows[ii] = dfZInterDistV;
			}
			BoltPattern.IntermedDistRows[nRowNr] = dfZEndgDistV;
			// Columns use the same layout, with ehL as the first distance. For 2 columns, slot 1
			// holds the column spacing and slot 2 the edge distance.
			BoltPattern.ehL = dfVerticalPlaneDist;
			for (int ii = 1; ii < nColNr; ii++)
			{
				BoltPattern.IntermedDistCols[ii] = dfZInterDistH;
			}	
			BoltPattern.IntermedDistCols[nColNr] = dfZDistH;
			// Holes in both parts have the same horizontal and vertical length, the diameter plus
			// the tolerance, with no offset.
			for (int ii = 0; ii < 2; ii++) 
			{
				BoltPattern.Hole.HorizLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.VertLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.HorizOffset[ii] = 0;
				BoltPattern.Hole.VertOffset[ii] = 0;
			}
		}

		/// <summary>
		/// Same construction as getBoltPattern_MainWeb, with the 2ndBeam distances and column count
		/// and GapTo2ndBeam. The rows, diameter and vertical distances are shared with beam 0.
		/// </summary>
		private void getBoltPattern_SecWeb(out RectangularBoltPattern BoltPattern)
		{
			//Bolt pattern
			double dfDiameter = (double)Utils.getJointParameter(m_joint, "WebBoltsDiameter", m_dfDefaultBoltDiameter);	
			
			//Beam Parameters
			double dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "WebBoltsPlaneDist2ndBeam", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));//p2
			double dfZInterDistH = (double)Utils.getJointParameter(m_joint, "WebBoltsIntermDist2ndBeam", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));//Z3
			double dfZDistH = (double)Utils.getJointParameter(m_joint, "WebBoltsEdgeDist2ndBeam", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));//z10

			
			int nColNr = (int)Utils.getJointParameter(m_joint, "WebBoltsNoCols2ndBeam", 2);

			dfVerticalPlaneDist -= (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);

			//Plate parameters
			double dfZDistV = (double)Utils.getJointParameter(m_joint, "WebBoltsEdgeDistFromEdges", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));	//z
			double dfZInterDistV = (double)Utils.getJointParameter(m_joint, "WebBoltsIntermDist", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));		//Z2
			double dfZEndgDistV = (double)Utils.getJointParameter(m_joint, "WebBoltsEdgeDistFromEdges", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));	//z2

			int nRowNr = (int)Utils.getJointParameter(m_joint, "WebBoltsNoRows", 2);
			
            BoltPattern = new RectangularBoltPattern(m_DesignSystem,
                                                            nRowNr,
                                                            nColNr,
                                                            dfDiameter,
                                                            2);
            BoltPattern.evT = dfZDistV;
			for (int ii = 1; ii < nRowNr; ii++)
			{
				BoltPattern.IntermedDistRows[ii] = dfZInterDistV;
			}
			BoltPattern.IntermedDistRows[nRowNr] = dfZEndgDistV;
			BoltPattern.ehL = dfVerticalPlaneDist;
			for (int ii = 1; ii < nColNr; ii++)
			{
				BoltPattern.IntermedDistCols[ii] = dfZInterDistH;
			}	
			BoltPattern.IntermedDistCols[nColNr] = dfZDistH;
			
			for (int ii = 0; ii < 2; ii++) 
			{
				BoltPattern.Hole.HorizLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.VertLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.HorizOffset[ii] = 0;
				BoltPattern.Hole.VertOffset[ii] = 0;
			}
		}

		/// <summary>
		/// Builds the top-flange bolt pattern on beam 0. Rows lie across the flange, split around
		/// the gauge, and columns lie along the beam. The method also returns per-part offsets,
		/// including the inner plate when there is one.
		/// </summary>
		private void getBoltPattern_MainFlangeTop(out RectangularBoltPattern BoltPattern,
										              out double[] HorizOffset,
														out double[] VertOffset)
		{
			// Accumulates the row spacings across the flange. At the end it is used to centre the
			// group on the flange width.
			double dfMaxInnerDist = 0.0;
			//Bolt pattern
			double dfDiameter = (double)Utils.getJointParameter(m_joint, "FlangeBoltsDiameterTop", m_dfDefaultBoltDiameter);
            
			//Beam Parameters
			double dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsPlaneDist1stBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			double dfHorInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDist1stBeamTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
			double dfHorDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEdgeDist1stBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			int nColNr = (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoCols1stBeamTop", 2);

			double dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));

			//Plate parameters
			double dfVerticalEndgDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			double dfVertInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
			double dfVerticalDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			// The stored row count covers half the flange, so it is doubled. A stored value of 1
			// gives two rows, separated by the gauge.
			int nRowNr = 2 * (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoRowsTop", 1);

            dfVerticalPlaneDist -= (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			// Inner plates add a third connected part, so the pattern, hole arrays and offset
			// arrays get three entries.
			int nNoOfConnectingObjs = (bCreateInnerPlates) ? 3 : 2;

			BoltPattern = new RectangularBoltPattern(m_DesignSystem,
				nRowNr,
				nColNr,
				dfDiameter,
				nNoOfConnectingObjs);

			BoltPattern.evT = dfVerticalDist;
			// Example with 2 rows per half (nRowNr 4), spacing 50 and gauge 80: slot 1 is 50, slot
			// 2 is 80, slot 3 is 50 and slot 4 is the end distance, so dfMaxInnerDist is 180.
			for (int ii = 1; ii < (nRowNr / 2); ii++) 
			{
				dfMaxInnerDist += dfVertInterDist;
				BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
			}
			BoltPattern.IntermedDistRows[(nRowNr / 2)] = dfGaugeDist;
			dfMaxInnerDist += dfGaugeDist;

			for (int ii = ((nRowNr / 2) + 1); ii < nRowNr; ii++) 
			{
				BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
				dfMaxInnerDist += dfVertInterDist;
			}
			BoltPattern.IntermedDistRows[nRowNr] = dfVerticalEndgDist;
			BoltPattern.ehL = dfVerticalPlaneDist;
			for (int ii = 1; ii < nColNr; ii++) 
			{
				BoltPattern.IntermedDistCols[ii] = dfHorInterDist;
			}
			BoltPattern.IntermedDistCols[nColNr] = dfHorDist;

			// All offsets start at zero for every part; only the entries set below differ.
			HorizOffset = new double[nNoOfConnectingObjs];
			VertOffset = new double[nNoOfConnectingObjs];
			for (int ii = 0; ii < nNoOfConnectingObjs; ii++) 
			{
				BoltPattern.Hole.HorizLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.VertLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.HorizOffset[ii] = 0;
				BoltPattern.Hole.VertOffset[ii] = 0;
				HorizOffset[ii] = 0;
				VertOffset[ii] = 0;
			}
			
			// The inner plate, which is the last part, gets its horizontal and vertical distances
			// from the edge.
			if (bCreateInnerPlates) 
			{
				HorizOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamTop", 0.0);
				VertOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdgeTop", 0.0);
			}
			// Centres the bolt group on beam 0's flange. For W 200 and dfMaxInnerDist 180 the
			// offset is 10. Only index 1, the beam flange, is shifted this way.
			VertOffset[1] = (m_MainBeamProfileData.W - dfMaxInnerDist) / 2;
		}

		/// <summary>
		/// Same construction as getBoltPattern_MainFlangeTop, with the 2ndBeam distances, column
		/// count and gap. The group is centred on beam 1's flange width.
		/// </summary>
		private void getBoltPattern_SecFlangeTop(out RectangularBoltPattern BoltPattern,
												  out double[] HorizOffset,
												  out double[] VertOffset)
		{
			double dfMaxInnerDist = 0.0;
			//Bolt pattern
			double dfDiameter = (double)Utils.getJointParameter(m_joint, "FlangeBoltsDiameterTop", m_dfDefaultBoltDiameter);
			
			//Beam Parameters
			double dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsPlaneDist2ndBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			double dfHorInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDist2ndBeamTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
			double dfHorDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEdgeDist2ndBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			int nColNr = (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoCols2ndBeamTop", 2);
			
			double dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
			
			//Plate parameters
			double dfVerticalEndgDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			double dfVertInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
			double dfVerticalDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			int nRowNr = 2 * (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoRowsTop", 1);

			dfVerticalPlaneDist -= (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);
			
			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			int nNoOfConnectingObjs = (bCreateInnerPlates) ? 3 : 2;

			BoltPattern = new RectangularBoltPattern(m_DesignSystem,
				nRowNr,
				nColNr,
				dfDiameter,
				nNoOfConnectingObjs);
			
			BoltPattern.evT = dfVerticalDist;
			for (int ii = 1; ii < (nRowNr / 2); ii++) 
			{
				dfMaxInnerDist += dfVertInterDist;
				BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
			}
			BoltPattern.IntermedDistRows[(nRowNr / 2)] = dfGaugeDist;
			dfMaxInnerDist += dfGaugeDist;
			
			for (int ii = ((nRowNr / 2) + 1); ii < nRowNr; ii++) 
			{
				BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
				dfMaxInnerDist += dfVertInterDist;
			}
			BoltPattern.IntermedDistRows[nRowNr] = dfVerticalEndgDist;
			BoltPattern.ehL = dfVerticalPlaneDist;
			for (int ii = 1; ii < nColNr; ii++) 
			{
				BoltPattern.IntermedDistCols[ii] = dfHorInterDist;
			}
			BoltPattern.IntermedDistCols[nColNr] = dfHorDist;
			
			HorizOffset = new double[nNoOfConnectingObjs];
			VertOffset = new double[nNoOfConnectingObjs];
			
			for (int ii = 0; ii < nNoOfConnectingObjs; ii++) 
			{
				BoltPattern.Hole.HorizLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.VertLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.HorizOffset[ii] = 0;
				BoltPattern.Hole.VertOffset[ii] = 0;
				HorizOffset[ii] = 0;
				VertOffset[ii] = 0;
			}
			
			if (bCreateInnerPlates) 
			{
				HorizOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamTop", 0.0);
				VertOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdgeTop", 0.0);
			}
			// Uses beam 1's W, so with W 220 and the same spacings as the example above the offset
			// is (220 − 180)/2 = 20.
			VertOffset[1] = (m_SecBeamProfileData.W - dfMaxInnerDist) / 2;
		}

		/// <summary>
		/// Builds beam 0's bottom-flange bolt pattern. Values come from the top or the bottom
		/// parameters according to three independent settings; the construction then matches the
		/// top-flange pattern.
		/// </summary>
		private void getBoltPattern_MainFlangeBottom(out RectangularBoltPattern BoltPattern,
                                                        out double[] HorizOffset,
														out double[] VertOffset)
		{
			double dfMaxInnerDist = 0.0;
			//Bolt pattern
			double dfDiameter;
			//Beam Parameters
			double dfVerticalPlaneDist;
			double dfHorInterDist;
			double dfHorDist;
			double dfGaugeDist;
			int nColNr;
			//Plate parameters
			double dfVerticalEndgDist;
			double dfVertInterDist;
			double dfVerticalDist;
			int nRowNr;

			// BoltsFlangeSetting chooses the diameter and the row and column counts.
			// DistBoltsFlangeSetting chooses all distances, and FlangeSetting4InnerPlates chooses
			// the inner-plate offsets. The diameter and the distances can therefore come from
			// different flanges.
			int nBoltsFlangeSetting = (int)Utils.getJointParameter(m_joint, "BoltsFlangeSetting", (int)Constants.BoltsFlangeSetting.TopFlange);
			int nDistSetting = (int)Utils.getJointParameter(m_joint, "DistBoltsFlangeSetting", (int)Constants.DistSetting_BoltsFlange.DistPointTopFlange);
			int nFlangeSetting = (int)Utils.getJointParameter(m_joint, "FlangeSetting4InnerPlates", (int)Constants.FlangeSetting.TopFlange);

			if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
			{
				dfDiameter = (double)Utils.getJointParameter(m_joint, "FlangeBoltsDiameterTop", m_dfDefaultBoltDiameter);

				nColNr = (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoCols1stBeamTop", 2);
				nRowNr = 2 * (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoRowsTop", 1);
			}
			else
			{
				dfDiameter = (double)Utils.getJointParameter(m_joint, "FlangeBoltsDiameterBottom", m_dfDefaultBoltDiameter);

				nColNr = (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoCols1stBeamBottom", 2);
				nRowNr = 2 * (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoRowsBottom", 1);
			}

			if (nDistSetting == (int)Constants.DistSetting_BoltsFlange.DistPointTopFlange)
			{
				dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsPlaneDist1stBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfHorInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDist1stBeamTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfHorDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEdgeDist1stBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalEndgDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfVertInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			}
			else
			{
				dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsPlaneDist1stBeamBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfHorInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDist1stBeamBottom", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfHorDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEdgeDist1stBeamBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistBottom", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalEndgDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfVertInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDistBottom", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			}	

            dfVerticalPlaneDist -= (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			int nNoOfConnectingObjs = (bCreateInnerPlates) ? 3 : 2;


			BoltPattern = new RectangularBoltPattern(m_DesignSystem,
				nRowNr,
				nColNr,
				dfDiameter,
				nNoOfConnectingObjs);

			// From here on the construction is the same as getBoltPattern_MainFlangeTop: doubled
			// rows around the gauge, columns from ehL, holes of diameter plus tolerance, and the
			// group centred on beam 0's flange width.
			BoltPattern.evT = dfVerticalDist;
			for (int ii = 1; ii < (nRowNr / 2); ii++) 
			{
				dfMaxInnerDist += dfVertInterDist;
				BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
			}
			BoltPattern.IntermedDistRows[(nRowNr / 2)] = dfGaugeDist;
			dfMaxInnerDist += dfGaugeDist;

			for (int ii = ((nRowNr / 2) + 1); ii < nRowNr; ii++) 
			{
				BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
				dfMaxInnerDist += dfVertInterDist;
			}
			BoltPattern.IntermedDistRows[nRowNr] = dfVerticalEndgDist;
			BoltPattern.ehL = dfVerticalPlaneDist;
			for (int ii = 1; ii < nColNr; ii++) 
			{
				BoltPattern.IntermedDistCols[ii] = dfHorInterDist;
			}
			BoltPattern.IntermedDistCols[nColNr] = dfHorDist;

			HorizOffset = new double[nNoOfConnectingObjs];
			VertOffset = new double[nNoOfConnectingObjs];
			for (int ii = 0; ii < nNoOfConnectingObjs; ii++) 
			{
				BoltPattern.Hole.HorizLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.VertLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.HorizOffset[ii] = 0;
				BoltPattern.Hole.VertOffset[ii] = 0;
				HorizOffset[ii] = 0;
				VertOffset[ii] = 0;
			}

			if (bCreateInnerPlates)
			{
				if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
				{
					HorizOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamTop", 0.0);
					VertOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdgeTop", 0.0);
				}
				else
				{
					HorizOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamBottom", 0.0);
					VertOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdgeBottom", 0.0);
				}
			}
			VertOffset[1] = (m_MainBeamProfileData.W - dfMaxInnerDist) / 2;
		}

		/// <summary>
		/// Same as getBoltPattern_MainFlangeBottom, but with the 2ndBeam counts and distances,
		/// GapTo2ndBeam, and centring on beam 1's flange width.
		/// </summary>
		private void getBoltPattern_SecFlangeBottom(out RectangularBoltPattern BoltPattern,
                                                        out double[] HorizOffset,
														out double[] VertOffset)
		{
			double dfMaxInnerDist = 0.0;
			//Bolt pattern
			double dfDiameter;
			//Beam Parameters
			double dfVerticalPlaneDist;
			double dfHorInterDist;
			double dfHorDist;
			double dfGaugeDist;
			int nColNr;
			//Plate parameters
			double dfVerticalEndgDist;
			double dfVertInterDist;
			double dfVerticalDist;
			int nRowNr;

			int nBoltsFlangeSetting = (int)Utils.getJointParameter(m_joint, "BoltsFlangeSetting", (int)Constants.BoltsFlangeSetting.TopFlange);
			int nDistSetting = (int)Utils.getJointParameter(m_joint, "DistBoltsFlangeSetting", (int)Constants.DistSetting_BoltsFlange.DistPointTopFlange);
			int nFlangeSetting = (int)Utils.getJointParameter(m_joint, "FlangeSetting4InnerPlates", (int)Constants.FlangeSetting.TopFlange);

			if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
			{
				dfDiameter = (double)Utils.getJointParameter(m_joint, "FlangeBoltsDiameterTop", m_dfDefaultBoltDiameter);

				nColNr = (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoCols2ndBeamTop", 2);
				nRowNr = 2 * (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoRowsTop", 1);
			}
			else
			{
				dfDiameter = (double)Utils.getJointParameter(m_joint, "FlangeBoltsDiameterBottom", m_dfDefaultBoltDiameter);

				nColNr = (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoCols2ndBeamBottom", 2);
				nRowNr = 2 * (int)Utils.getJointParameter(m_joint, "FlangeBoltsNoRowsBottom", 1);
			}

			if (nDistSetting == (int)Constants.DistSetting_BoltsFlange.DistPointTopFlange)
			{
				dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsPlaneDist2ndBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfHorInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDist2ndBeamTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfHorDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEdgeDist2ndBeamTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalEndgDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfVertInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDistTop", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesTop", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			}
			else
			{
				dfVerticalPlaneDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsPlaneDist2ndBeamBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfHorInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDist2ndBeamBottom", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfHorDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEdgeDist2ndBeamBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistBottom", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalEndgDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
				dfVertInterDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsIntermDistBottom", Utils.roundValueUp(m_joint, 3 * dfDiameter, 5, 0));
				dfVerticalDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsEndgeDistFromEdgesBottom", Utils.roundValueUp(m_joint, 2 * dfDiameter, 5, 0));
			}
			dfVerticalPlaneDist -= (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			int nNoOfConnectingObjs = (bCreateInnerPlates) ? 3 : 2;


			BoltPattern = new RectangularBoltPattern(m_DesignSystem,
				nRowNr,
				nColNr,
				dfDiameter,
				nNoOfConnectingObjs);
			
			//Bolt pattern
            BoltPattern.evT = dfVerticalDist;
            for (int ii = 1; ii < (nRowNr / 2); ii++)
            {
                dfMaxInnerDist += dfVertInterDist;
                BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
            }
            BoltPattern.IntermedDistRows[(nRowNr / 2)] = dfGaugeDist;
            dfMaxInnerDist += dfGaugeDist;

            for (int ii = ((nRowNr / 2) + 1); ii < nRowNr; ii++)
            {
                BoltPattern.IntermedDistRows[ii] = dfVertInterDist;
                dfMaxInnerDist += dfVertInterDist;
            }
            BoltPattern.IntermedDistRows[nRowNr] = dfVerticalEndgDist;
            BoltPattern.ehL = dfVerticalPlaneDist;
            for (int ii = 1; ii < nColNr; ii++)
            {
                BoltPattern.IntermedDistCols[ii] = dfHorInterDist;
            }
            BoltPattern.IntermedDistCols[nColNr] = dfHorDist;

			HorizOffset = new double[nNoOfConnectingObjs];
			VertOffset = new double[nNoOfConnectingObjs];
			for (int ii = 0; ii < nNoOfConnectingObjs; ii++) 
			{
				BoltPattern.Hole.HorizLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.VertLength[ii] = dfDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.HorizOffset[ii] = 0;
				BoltPattern.Hole.VertOffset[ii] = 0;
				HorizOffset[ii] = 0;
				VertOffset[ii] = 0;
			}
			
			if (bCreateInnerPlates) 
			{
				if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
				{
					HorizOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamTop", 0.0);
					VertOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdgeTop", 0.0);
				}
				else
				{
					HorizOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamBottom", 0.0);
					VertOffset[nNoOfConnectingObjs - 1] = (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdgeBottom", 0.0);
				}
			}
			VertOffset[1] = (m_SecBeamProfileData.W - dfMaxInnerDist) / 2;
		}

        /// <summary>
        /// Runs the bolt strength check for one flange connection under P_fl. The parts are the
        /// outer plate, the beam flange and, when inner plates exist, the inner plate. The offsets
        /// come from the matching getBoltPattern method.
        /// </summary>
        private eJointStatus checkBoltsOnFlange(JointDesignReport Report,
                                                RectangularBoltPattern BoltPattern,
                                                bool bMainBeam,
                                                bool bTop,
                                                string sChapterName,
                                                bool bCreateInnerPlates,
                                                double dPlateThick,
                                                double dInnerPlateThick,
                                                string sBoltStandard,
                                                double[] HorizOffset,
                                                double[] VertOffset)
        {			
			eJointStatus Status;
			
			// The arrays hold two entries (outer plate, beam flange) or three when inner plates
			// exist, in which case the third is the inner plate with the plate material's Fu. This
			// order must match the offset arrays built by the getBoltPattern methods.
			double[] dfThickness;
			double[] dfTensileStrenghts;
			if (bCreateInnerPlates)
			{
				dfThickness = new double[3];
				dfTensileStrenghts = new double[3];
			}
			else
			{
				dfThickness = new double[2];
				dfTensileStrenghts = new double[2];
			}

			dfThickness[0] = dPlateThick;
			dfTensileStrenghts[0] = m_PlateMaterial.Fu;
			if (bMainBeam)
			{
				dfThickness[1] = m_MainBeamProfileData.tf;
				dfTensileStrenghts[1] = m_MainBeamMaterial.Fu;
			}
			else
			{
				dfThickness[1] = m_SecBeamProfileData.tf;
				dfTensileStrenghts[1] = m_SecBeamMaterial.Fu;
			}
			if (bCreateInnerPlates)
			{
				dfThickness[2] = dInnerPlateThick;
				dfTensileStrenghts[2] = m_PlateMaterial.Fu;
			}

			Report.AddChapter(Prompts.Instance[sChapterName]);
			BoltStrengthCheck Check = new BoltStrengthCheck(	NAJoints.SpliceJoint,
				new UnitsManager(
				m_joint.Units),
				Report,
				m_NAStandard,
				m_DesignSystem,
				BoltPattern,
				dfTensileStrenghts,
				dfThickness,
				true,
				0);
			Check.ThreadCondition = m_BoltThreadCondition;
			Check.BoltStandard = sBoltStandard;
			// With inner plates, the identical-object count is 2 and the horizontal offsets are
			// passed. Without inner plates, neither property is set.
			if (bCreateInnerPlates) 
			{
				Check.NumberOfIdenticalConnObjs = 2;
				Check.BoltHorizontalLeftOffset = HorizOffset;
			}
			// The vertical offsets are always passed. Index 1 holds the centring offset computed
			// from the flange width.
			Check.BoltVerticalTopOffset = VertOffset;

			
			// Flange bolts carry only P_fl; the other three demand arguments are zero.
			if (Check.Check(P_fl, 0, 0, 0) == CheckState.kOK)
				Status = eJointStatus.JS_CHECKED_OK;
			else
				Status = eJointStatus.JS_NOT_CHECKED;			//Bolt doesn't work
			
			return Status;
		}

        /// <summary>
        /// Checks the outer flange plate under P_fl. The inner plate's thickness and height and the
        /// gauge between the central bolt rows are passed as extra properties; they are zero for
        /// the inner plate when none exists.
        /// </summary>
        private eJointStatus checkPlateOnFlange(JointDesignReport Report,
                                                RectangularBoltPattern BoltPattern,
                                                bool bMainBeam,
                                                string sChapterName,
                                                double dfPlateThickness,
                                                double dfPlateHeight,
                                                double dfAddPlateThick,
                                                double dfAddPlateHeight,
                                                double dfDistBtwCenterBolts)
        {
			eJointStatus Status = eJointStatus.JS_CHECKED_OK;
			double dfFlange_tf;
			if (bMainBeam)
			{
				dfFlange_tf = m_MainBeamProfileData.tf;
			}
			else
			{
				dfFlange_tf = m_SecBeamProfileData.tf;
			}
			
			Report.AddChapter(Prompts.Instance[sChapterName]);
			// The constructor receives the outer plate thickness and height, the flange thickness
			// of the chosen beam, and the plate material.
			PlateStrengthCheck_FlangeSplice Check = new PlateStrengthCheck_FlangeSplice(
				new UnitsManager(
				m_joint.Units),
				Report,
				m_NAStandard,
				BoltPattern,
				m_DesignSystem,
				dfPlateThickness,
				dfFlange_tf,
				dfPlateHeight,
				m_PlateMaterial);
			Check.AddPlateThickness = dfAddPlateThick;
			Check.AddPlateHeight = dfAddPlateHeight;
			Check.DistBtwCenterBolts = dfDistBtwCenterBolts;

			// The demand is P_fl, the same flange force used by the bolt and weld checks.
			if (Check.Check(P_fl) == CheckState.kOK)
				Status = eJointStatus.JS_CHECKED_OK;
			else
				Status = eJointStatus.JS_NOT_CHECKED;
			
			return Status;
		}

        /// <summary>
        /// Checks only block tension rupture of the flange against P_fl. Flange thickness and flange
        /// width are passed as the check's geometry.
        /// </summary>
        private eJointStatus checkBeamOnFlange(JointDesignReport Report,
                                                RectangularBoltPattern BoltPattern,
                                                bool bMainBeam,
                                                string sChapterName,
                                                double dfPlateThickness,
                                                bool bCheckBlockShearRuptureStrength)
        {
			eJointStatus Status = eJointStatus.JS_CHECKED_OK;
			
			double dfFlangeWidth;
			double dfFlange_tf;
			// The flange thickness and width come from the beam selected by bMainBeam, and so does
			// the material passed below.
			if (bMainBeam)
			{
				dfFlange_tf = m_MainBeamProfileData.tf;
				dfFlangeWidth = m_MainBeamProfileData.W;
			}
			else
			{
				dfFlange_tf = m_SecBeamProfileData.tf;
				dfFlangeWidth = m_SecBeamProfileData.W;
			}
			Report.AddChapter(Prompts.Instance[sChapterName]);
			BeamStrengthCheck Check;
			if (bMainBeam)
			{
				Check = new BeamStrengthCheck(NAJoints.SpliceJoint,
					new UnitsManager(
					m_joint.Units),
					Report,
					m_NAStandard,
					BoltPattern,
					m_DesignSystem,
					dfFlange_tf,
					dfPlateThickness,
					dfFlangeWidth,
                    m_MainBeamMaterial,
                    bCheckBlockShearRuptureStrength);
			}
			else
			{
				Check = new BeamStrengthCheck(NAJoints.SpliceJoint,
					new UnitsManager(
					m_joint.Units),
					Report,
					m_NAStandard,
					BoltPattern,
					m_DesignSystem,
					dfFlange_tf,
					dfPlateThickness,
					dfFlangeWidth,
                    m_SecBeamMaterial,
                    bCheckBlockShearRuptureStrength);
			}
			// A section heading is added inside the chapter opened above, before the block tension
			// result is written.
			Report.AddSection(Prompts.Instance["JCheck_BlockTensionRuptureStrength"]);
			if (Check.Check_BlockTensionRuptureStrength(P_fl) == CheckState.kOK)
				Status = eJointStatus.JS_CHECKED_OK;
			else
				Status = eJointStatus.JS_NOT_CHECKED;

			return Status;
		}

        /// <summary>
        /// Checks the flange plate welds under P_fl. In checking mode it inspects the joint's
        /// existing weld objects to count identical connections. Inner plates add weld length and
        /// thickness.
        /// </summary>
        private eJointStatus checkWeldOnFlange(JointDesignReport Report,
                                                bool bUsedForChecking,
                                                bool bConnectionOnTop,
                                                bool bMainBeam,
                                                string sChapterName,
                                                double dfPlateThick,
                                                double dfWeldThick,
                                                double dfWeldLength,
                                                double dfAddWeldThick,
                                                double dfAddWeldLength)
        {
			eJointStatus Status = eJointStatus.JS_CHECKED_OK;
			
			int nNoIdenticalConnObjs = 1;
			// -1 means no matching weld object was found. It is replaced only when
			// bUsedForChecking is true, so presize always keeps one identical object for the
			// constructor.
			int nCreatedByTopFlange = -1;
			
			double[] dfThickness = new double[2];
			double[] dfTensileStrenghts = new double[2];
			
			
			dfThickness[0] = dfPlateThick;
			dfTensileStrenghts[0] = m_PlateMaterial.Fu;
			if (bMainBeam)
			{
				dfThickness[1] = m_MainBeamProfileData.tf;
				dfTensileStrenghts[1] = m_MainBeamMaterial.Fu;
			}
			else
			{
				dfThickness[1] = m_SecBeamProfileData.tf;
				dfTensileStrenghts[1] = m_SecBeamMaterial.Fu;
			}
			
			if (bUsedForChecking)
			{
				// Role names select the weld: Weld#5 for the top and Weld#1 for the bottom of beam
				// 0, Weld#6 for the top and Weld#2 for the bottom of beam 1. The first match ends
				// the search.
				for(int i=0;i<int.Parse(m_joint.CreatedObjects.Count.ToString());i++)
				{
					if (bMainBeam)
					{
						if (((((AstSTEELAUTOMATIONLib.IRole)m_joint.CreatedObjects[i].RoleObject).Name.ToString() == "Weld#5") && bConnectionOnTop)
							|| (((AstSTEELAUTOMATIONLib.IRole)m_joint.CreatedObjects[i].RoleObject).Name.ToString() == "Weld#1") && !bConnectionOnTop)
						{
							// The result of IsCombiWelding is stored. Any value other than -1
							// raises the identical-object count passed to the constructor to 2.
							nCreatedByTopFlange = ((AstSTEELAUTOMATIONLib.IWeld)(object)m_joint.CreatedObjects[i]).IsCombiWelding();
							break;
						}
					}
					else
					{
						if (((((AstSTEELAUTOMATIONLib.IRole)m_joint.CreatedObjects[i].RoleObject).Name.ToString() == "Weld#6") && bConnectionOnTop)
							|| (((AstSTEELAUTOMATIONLib.IRole)m_joint.CreatedObjects[i].RoleObject).Name.ToString() == "Weld#2") && !bConnectionOnTop)
						{
							nCreatedByTopFlange = ((AstSTEELAUTOMATIONLib.IWeld)(object)m_joint.CreatedObjects[i]).IsCombiWelding();
							break;
						}
					}
				}
			}
			if (nCreatedByTopFlange != -1)
			nNoIdenticalConnObjs = 2;
			
			Report.AddChapter(Prompts.Instance[sChapterName]);

			// Here bCreatedByTopFlange only reflects whether inner plates are on. It is
			// independent of the weld objects found above.
			int nInnerPlatesSetting = (int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates);
			bool bCreatedByTopFlange = false;
			if (nInnerPlatesSetting != (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates)
				bCreatedByTopFlange = true;
			
			
			WeldStrengthCheck Check = new WeldStrengthCheck(NAJoints.SpliceJoint,
															new UnitsManager(
															m_joint.Units),
															Report,
															m_NAStandard,
															m_DesignSystem,
															dfWeldLength,
															dfWeldThick,
															m_dfFEXX,
															nNoIdenticalConnObjs,
															dfThickness,
															dfTensileStrenghts,
															bCreatedByTopFlange);
			// The additional weld length and thickness describe the inner plates. Both are zero
			// when inner plates are off, as set by the callers.
			Check.WeldLengthAdditional = dfAddWeldLength;
			Check.WeldThicknessAdditional = dfAddWeldThick;
			// After construction the property is set to 1 without inner plates and 3 with them.
			if (nInnerPlatesSetting == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates)
				Check.NumberOfIdenticalConnObjs = 1;
			else
				Check.NumberOfIdenticalConnObjs = 3;
			
			// The demand is P_fl. A failure covers both weld size and weld strength, as the
			// existing comment says.
			if (Check.Check(P_fl) == CheckState.kOK)
				Status = eJointStatus.JS_CHECKED_OK;
			else
				Status = eJointStatus.JS_NOT_CHECKED;			//Weld Thickness or Weld Strength doesn't work
			
			return Status;
		}

		/// <summary>
		/// Presizes beam 0's top flange. It raises the bolt diameter until the bolt check passes,
		/// raises the plate thickness in up to 10 steps, checks block tension, then raises the weld
		/// size in up to 10 steps. Accepted sizes are stored on the joint.
		/// </summary>
		private eJointStatus presizeJoint_MainFlTop(JointDesignReport Report)
		{
			// mainStatus collects the part's overall result. Status holds the result of the
			// sub-check currently being sized.
			eJointStatus mainStatus = eJointStatus.JS_NO_STATUS;
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			// Scratch report: every trial check writes a chapter here. Only the last chapter is
			// copied into Report, so failed trials never appear in the final output.
			JointDesignReport FakeReport = new JointDesignReport(
				new UnitsManager(
				m_joint.Units));
			FakeReport.Name = Prompts.Instance["CurrentReport"];
			// The pattern is built from the current joint parameters, so it starts from the
			// diameter stored by SetPresizeValues or by an earlier pass.
			getBoltPattern_MainFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsTopFlangePlate1stBeam", m_dfDefaultWeldThickness);
			double dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
			double dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
			string sBoltStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
			string sBoltSet = (string)Utils.getJointParameter(m_joint, "FlangeBoltsSetTop", m_sDefaultBoltSet);
			string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "FlangeBoltsMaterialTop", m_sDefaultBoltMaterial);
			int nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
			double dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			double dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            
			dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
			dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength1stBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamTop", 0.0);
			
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);
			double dfAddThick = dfThickness;
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}
			
			
			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				// Kept so the joint can be restored if no available diameter passes.
				double dfOldBoltDiameter = BoltPattern.BoltDiameter;

				bool bLoop = true;
				do
				{
					// Capacity values are cleared before each trial, so the values merged into
					// Report reflect only the final trial.
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						true/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnMainFlangeTop", 
						bCreateInnerPlates, dfThickness, dfInnerPlateThick, 
						sBoltStandard, 
						dfOffsetX, dfOffsetY);
					if (Status == eJointStatus.JS_NOT_CHECKED)
					{
						// Moves to the next available diameter for this standard, set and
						// material. The loop ends when getNextAvailableBoltDiameter returns false
						// through bLoop, or when a check passes.
						BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(
							sBoltStandard, 
							sBoltSet,
							sBoltMaterial, 
							BoltPattern.BoltDiameter,
							out bLoop);
						// The diameter must be written first. getBoltPattern_MainFlangeTop
						// rebuilds the pattern from joint parameters, so the new size and its
						// diameter-based default spacings only appear if the joint already holds
						// the new diameter.
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
						getBoltPattern_MainFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
					}

				} while ((Status == eJointStatus.JS_NOT_CHECKED) && (bLoop == true));


				// No diameter passed, so the original diameter is written back and checked again.
				// This keeps the reported chapter and capacities consistent with the stored value.
				if (Status == eJointStatus.JS_NOT_CHECKED)
				{
					FakeReport.ConnectionCapacity.resetValues();
					BoltPattern.BoltDiameter = dfOldBoltDiameter;
					m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
					getBoltPattern_MainFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						true/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnMainFlangeTop", 
						bCreateInnerPlates, dfThickness, dfInnerPlateThick, 
						sBoltStandard, 
						dfOffsetX, dfOffsetY);
				}				

				// Merges the capacities, then replaces Report's newly added chapter with the
				// scratch report's last chapter object.
				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];			
			}
			else
			{
				// Welded connections have no bolts. The pattern is emptied and block shear is
				// switched off, and Status stays JS_NO_STATUS.
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}
			
			mainStatus = Status;

			Status = eJointStatus.JS_NO_STATUS;
			// Plate thickness loop: up to 10 trials, adding 1.0 in metric or 1.5875 otherwise.
			// Starting at 10 and passing at 12, the trials are 10, 11 and 12, and 12 is stored.
			double dfOldThick2 = dfThickness;
			int ii = 0;
			while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
			{
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_PlateCheckingOnMainFlangeTop", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					if ((int)m_DesignSystem == (int)Constants.Metric)
						dfThickness += 1.0;
					else
						dfThickness += 0.0625 * 25.4;
				}
				ii++;
			}
			// If all ten trials fail, the thickness goes back to its starting value and is checked
			// again, so the report matches what is stored.
			if (Status != eJointStatus.JS_CHECKED_OK)
			{
				FakeReport.ConnectionCapacity.resetValues();
                dfThickness = dfOldThick2;
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_PlateCheckingOnMainFlangeTop", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
			}
			// Stored before checkBeamOnFlange and the weld loop, both of which use the sized
			// dfThickness.
			m_joint.SetJointParam(dfThickness, "FlangePlateThicknessTop");
			
			Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
			Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
			Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
			
			if (Status == eJointStatus.JS_NOT_CHECKED)
				mainStatus = Status;
			
			// Block tension is only checked, not sized, and it writes straight into Report.
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_MainBeamCheckingOnFlangeTop", 
					dfThickness, 
					bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
					mainStatus = eJointStatus.JS_NOT_CHECKED;
			}
			// The weld size follows the same scheme as the plate: up to 10 increments, a revert to
			// the start value if all fail, and then the value is stored in
			// WeldsTopFlangePlate1stBeam.
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{				
				Status = eJointStatus.JS_NO_STATUS;
				double dfOldWeldThickness1Top = dfWeldThickness;
				ii = 0;
				while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
				{
                    FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnFlange(FakeReport, false,
							true/*bConnectionOnTop*/, 
							true/*bMainBeam*/, 
							"JCheck_WeldCheckingOnMainFlangeTop", 
							dfThickness, 
							dfWeldThickness, 
							dfAddWidth, 
							dfAddThick, 
							dfInnerAddWidth);
					if (Status != eJointStatus.JS_CHECKED_OK)
					{
						if ((int)m_DesignSystem == (int)Constants.Metric)
							dfWeldThickness += 1.0;
						else
							dfWeldThickness += 0.0625 * 25.4;
					}
					ii++;
				}
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					FakeReport.ConnectionCapacity.resetValues();
                    dfWeldThickness = dfOldWeldThickness1Top;
                    Status = checkWeldOnFlange(FakeReport, false,
						true/*bConnectionOnTop*/, 
						true/*bMainBeam*/, 
						"JCheck_WeldCheckingOnMainFlangeTop", 
						dfThickness, 
						dfWeldThickness, 
						dfAddWidth, 
						dfAddThick, 
						dfInnerAddWidth);
				}
				
				m_joint.SetJointParam(dfWeldThickness, "WeldsTopFlangePlate1stBeam");

				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				
				if (Status == eJointStatus.JS_NOT_CHECKED)
					mainStatus = Status;
			}
			
			// mainStatus starts from the bolt result (JS_NO_STATUS for welded types) and is
			// downgraded by any later step that fails.
			return mainStatus;
		}
		
		/// <summary>
		/// Presizes beam 0's bottom flange with the same scheme as presizeJoint_MainFlTop.
		/// Parameters are chosen by FlangeSetting, FlangeSetting4InnerPlates and
		/// BoltsFlangeSetting.
		/// </summary>
		private eJointStatus presizeJoint_MainFlBottom(JointDesignReport Report)
		{
			eJointStatus mainStatus = eJointStatus.JS_NO_STATUS;
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			JointDesignReport FakeReport = new JointDesignReport(
                new UnitsManager(
				m_joint.Units));
			FakeReport.Name = Prompts.Instance["CurrentReport"];
			getBoltPattern_MainFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsBottomFlangePlate1stBeam", m_dfDefaultWeldThickness);
			double dfThickness;
			int nConnectionType;
			double dfGaugeDist;
			double dfInnerPlateThick;
			double dfInnerPlateWidth;

			int nFlangeSetting = (int)Utils.getJointParameter(m_joint, "FlangeSetting", (int)Constants.FlangeSetting.TopFlange);
			int nFlangeSetting4InnerPlates = (int)Utils.getJointParameter(m_joint, "FlangeSetting4InnerPlates", (int)Constants.FlangeSetting.TopFlange);
			int nBoltsFlangeSetting = (int)Utils.getJointParameter(m_joint, "BoltsFlangeSetting", (int)Constants.BoltsFlangeSetting.TopFlange);

			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }
			else
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessBottom", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeBottom", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
                dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistBottom", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }

			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessBottom", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthBottom", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			}

			string sBoltStandard = "";
			string sBoltSet = "";
			string sBoltMaterial = "";
			if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
			{
				sBoltStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
				sBoltSet = (string)Utils.getJointParameter(m_joint, "FlangeBoltsSetTop", m_sDefaultBoltSet);
				sBoltMaterial = (string)Utils.getJointParameter(m_joint, "FlangeBoltsMaterialTop", m_sDefaultBoltMaterial);
			}
			else
			{
				sBoltStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardBottom", m_sDefaultBoltStandard);
				sBoltSet = (string)Utils.getJointParameter(m_joint, "FlangeBoltsSetBottom", m_sDefaultBoltSet);
				sBoltMaterial = (string)Utils.getJointParameter(m_joint, "FlangeBoltsMaterialBottom", m_sDefaultBoltMaterial);
			}
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;
			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength1stBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthBottom", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength1stBeamBottom", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamTop", 0.0);
			else
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge1stBeamBottom", 0.0);
			
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);
			double dfAddThick = dfThickness;
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}
			
			
			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				double dfOldBoltDiameter = BoltPattern.BoltDiameter;

				bool bLoop = true;
				do
				{	
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						true/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnMainFlangeBottom", 
						bCreateInnerPlates, 
						dfThickness, 
						dfInnerPlateThick, 
						sBoltStandard, 
						dfOffsetX, 
						dfOffsetY);
					if (Status == eJointStatus.JS_NOT_CHECKED)
					{
						BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(	sBoltStandard, 
							sBoltSet,
							sBoltMaterial, 
							BoltPattern.BoltDiameter,
							out bLoop);
                        // The parameter written must be the one getBoltPattern_MainFlangeBottom
                        // reads for the diameter. Both choose top or bottom through
                        // BoltsFlangeSetting, so the rebuilt pattern sees the new size.
                        if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
                        {
                            m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
                        }
                        else
                        {
                            m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterBottom");
                        }
						getBoltPattern_MainFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
					}
					
				} while((Status == eJointStatus.JS_NOT_CHECKED) && (bLoop == true));

				
				if (Status == eJointStatus.JS_NOT_CHECKED)
				{
					BoltPattern.BoltDiameter = dfOldBoltDiameter;
					if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
					{
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
					}
					else
					{
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterBottom");
					}

					getBoltPattern_MainFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
					FakeReport.ConnectionCapacity.resetValues();
					
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						true/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnMainFlangeBottom", 
						bCreateInnerPlates, 
						dfThickness, 
						dfInnerPlateThick, 
						sBoltStandard, 
						dfOffsetX, 
						dfOffsetY);
				}				

				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];			
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}
			mainStatus = Status;

			Status = eJointStatus.JS_NO_STATUS;
			double dfOldThickness1 = dfThickness;
			int ii = 0;
			while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
			{
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_PlateCheckingOnMainFlangeBottom", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					if ((int)m_DesignSystem == (int)Constants.Metric)
						dfThickness += 1.0;
					else
						dfThickness += 0.0625 * 25.4;
				}
				ii++;
			}
			if (Status != eJointStatus.JS_CHECKED_OK)
			{
				dfThickness = dfOldThickness1;
				FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_PlateCheckingOnMainFlangeBottom", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
			}
			
            Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
            Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
            Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];

			// The thickness is stored in the parameter FlangeSetting read it from, after the
			// chapter has been copied into Report.
			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
				m_joint.SetJointParam(dfThickness, "FlangePlateThicknessTop");
			else
				m_joint.SetJointParam(dfThickness, "FlangePlateThicknessBottom");
			
			if (Status == eJointStatus.JS_NOT_CHECKED)
				mainStatus = Status;
			
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
									true/*bMainBeam*/, 
									"JCheck_MainBeamCheckingOnFlangeBottom", 
									dfThickness, 
									bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
					mainStatus = eJointStatus.JS_NOT_CHECKED;
			}
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{
				Status = eJointStatus.JS_NO_STATUS;
				double dfOldWeldThickness1Bot = dfWeldThickness;
				ii = 0;
				while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
				{
					FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnFlange(FakeReport, false,
						false/*bConnectionOnTop*/, 
						true/*bMainBeam*/, 
						"JCheck_WeldCheckingOnMainFlangeBottom", 
						dfThickness, 
						dfWeldThickness, 
						dfAddWidth, 
						dfAddThick, 
						dfInnerAddWidth);
					if (Status != eJointStatus.JS_CHECKED_OK)
					{
						if ((int)m_DesignSystem == (int)Constants.Metric)
							dfWeldThickness += 1.0;
						else
							dfWeldThickness += 0.0625 * 25.4;
					}
					ii++;
				}
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					dfWeldThickness = dfOldWeldThickness1Bot;
					FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnFlange(FakeReport, false,
						false/*bConnectionOnTop*/, 
						true/*bMainBeam*/, 
						"JCheck_WeldCheckingOnMainFlangeBottom", 
						dfThickness, 
						dfWeldThickness, 
						dfAddWidth, 
						dfAddThick, 
						dfInnerAddWidth);
				}
				
				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				
				m_joint.SetJointParam(dfWeldThickness, "WeldsBottomFlangePlate1stBeam");
				
				if (Status == eJointStatus.JS_NOT_CHECKED)
					mainStatus = Status;
			}
			
			return mainStatus;
		}

		/// <summary>
		/// Presizes beam 1's top flange with the same scheme as presizeJoint_MainFlTop. It also
		/// sets m_bRedoAllChecking whenever it changes a value that beam 0's top flange reads too.
		/// </summary>
		private eJointStatus presizeJoint_SecFlTop(JointDesignReport Report)
		{
			eJointStatus mainStatus = eJointStatus.JS_NO_STATUS;
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			JointDesignReport FakeReport = new JointDesignReport(
                new UnitsManager(
				m_joint.Units));
			FakeReport.Name = Prompts.Instance["CurrentReport"];
			getBoltPattern_SecFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;

			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsTopFlangePlate2ndBeam", m_dfDefaultWeldThickness);
			double dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
			double dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
			string sBoltStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
			string sBoltSet = (string)Utils.getJointParameter(m_joint, "FlangeBoltsSetTop", m_sDefaultBoltSet);
			string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "FlangeBoltsMaterialTop", m_sDefaultBoltMaterial);
			int nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);			
			// The default inner plate width here uses beam 1's flange width. The outer plate
			// defaults still use beam 0's.
			double dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_SecBeamProfileData.W, 5, 0));
			double dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            
			dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
			dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength2ndBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamTop", 0.0);
			
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);
			double dfAddThick = dfThickness;
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}
			
    			
			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				double dfOldBoltDiameter = BoltPattern.BoltDiameter;

				bool bLoop = true;
				do
				{
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						false/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnSecFlangeTop", 
						bCreateInnerPlates, 
						dfThickness, 
						dfInnerPlateThick, 
                        sBoltStandard,
						dfOffsetX, 
						dfOffsetY);
					if (Status == eJointStatus.JS_NOT_CHECKED)
					{
						BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(	sBoltStandard, 
                            sBoltSet,
							sBoltMaterial, 
							BoltPattern.BoltDiameter,
							out bLoop);
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
						getBoltPattern_SecFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
					}
					
				} while((Status == eJointStatus.JS_NOT_CHECKED) && (bLoop == true));
				// A passing bolt check at a changed diameter sets the redo flag.
				// FlangeBoltsDiameterTop is also read by beam 0's top flange, which has already
				// run in this pass. The flag is evaluated before the restore below, so a series in
				// which no diameter passes does not set it.
				m_bRedoAllChecking |= Status != eJointStatus.JS_NOT_CHECKED && !Utils.Equals(BoltPattern.BoltDiameter, dfOldBoltDiameter);
				

				if (Status == eJointStatus.JS_NOT_CHECKED)
				{
					BoltPattern.BoltDiameter = dfOldBoltDiameter;
					m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
					getBoltPattern_SecFlangeTop(out BoltPattern, out dfOffsetX, out dfOffsetY);
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						false/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnSecFlangeTop", 
						bCreateInnerPlates, 
						dfThickness, 
						dfInnerPlateThick, 
                        sBoltStandard,
						dfOffsetX, 
						dfOffsetY);
				}				

				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];			
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}
			mainStatus = Status;

			Status = eJointStatus.JS_NO_STATUS;
			double dfOldThickness2 = dfThickness;
			int ii = 0;
			while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
			{
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					false/*bMainBeam*/, 
					"JCheck_PlateCheckingOnSecFlangeTop", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					if ((int)m_DesignSystem == (int)Constants.Metric)
						dfThickness += 1.0;
					else
						dfThickness += 0.0625 * 25.4;
				}
				ii++;
			}
			if (Status != eJointStatus.JS_CHECKED_OK)
			{
				dfThickness = dfOldThickness2;
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					false/*bMainBeam*/, 
					"JCheck_PlateCheckingOnSecFlangeTop", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
			}
			// A changed thickness also sets the flag, because FlangePlateThicknessTop is shared
			// with beam 0's top flange. The check runs after the possible revert, so ten failed
			// trials leave the flag untouched.
			m_bRedoAllChecking |= !Utils.Equals(dfThickness, dfOldThickness2);
			m_joint.SetJointParam(dfThickness, "FlangePlateThicknessTop");
			
            Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
            Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
            Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];

			if (Status == eJointStatus.JS_NOT_CHECKED)
				mainStatus = Status;
			
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
									false/*bMainBeam*/, 
									"JCheck_SecBeamCheckingOnFlangeTop", 
									dfThickness, 
									bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
					mainStatus = eJointStatus.JS_NOT_CHECKED;
			}
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{
				Status = eJointStatus.JS_NO_STATUS;
				double dfOldWeldThickness2Top = dfWeldThickness;
				ii = 0;
				while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
				{
					FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnFlange(FakeReport, false,
						true/*bConnectionOnTop*/, 
						false/*bMainBeam*/, 
						"JCheck_WeldCheckingOnSecFlangeTop", 
						dfThickness, 
						dfWeldThickness, 
						dfAddWidth, 
						dfAddThick, 
						dfInnerAddWidth);
					if (Status != eJointStatus.JS_CHECKED_OK)
					{
						if ((int)m_DesignSystem == (int)Constants.Metric)
							dfWeldThickness += 1.0;
						else
							dfWeldThickness += 0.0625 * 25.4;
					}
					ii++;
				}
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					dfWeldThickness = dfOldWeldThickness2Top;
					FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnFlange(FakeReport,  false,
						true/*bConnectionOnTop*/, 
						false/*bMainBeam*/, 
						"JCheck_WeldCheckingOnSecFlangeTop", 
						dfThickness, 
						dfWeldThickness, 
						dfAddWidth, 
						dfAddThick, 
						dfInnerAddWidth);
				}
				
				m_joint.SetJointParam(dfWeldThickness, "WeldsTopFlangePlate2ndBeam");

				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				
				if (Status == eJointStatus.JS_NOT_CHECKED)
					mainStatus = Status;
			}
			
			return mainStatus;
		}
		
		/// <summary>
		/// Presizes beam 1's bottom flange. It follows presizeJoint_MainFlBottom with the 2ndBeam
		/// names and sets the redo flag on changed bolt diameters and plate thicknesses.
		/// </summary>
		private eJointStatus presizeJoint_SecFlBottom(JointDesignReport Report)
		{
			eJointStatus mainStatus = eJointStatus.JS_NO_STATUS;
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			double[] dfOffsetX;
			double[] dfOffsetY;
			RectangularBoltPattern BoltPattern;
			JointDesignReport FakeReport = new JointDesignReport(
                new UnitsManager(
				m_joint.Units));
			FakeReport.Name = Prompts.Instance["CurrentReport"];
			getBoltPattern_SecFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
			
			bool bCreateInnerPlates = ((int)Utils.getJointParameter(m_joint, "CreateInnerPlates", (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) == (int)Constants.InnerPlatesSetting.DoNotCreateInnerPlates) ? false : true;
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsBottomFlangePlate2ndBeam", m_dfDefaultWeldThickness);
			double dfThickness;
			int nConnectionType;
			double dfGaugeDist;
			double dfInnerPlateThick;
			double dfInnerPlateWidth;

			int nFlangeSetting = (int)Utils.getJointParameter(m_joint, "FlangeSetting", (int)Constants.FlangeSetting.TopFlange);
			int nFlangeSetting4InnerPlates = (int)Utils.getJointParameter(m_joint, "FlangeSetting4InnerPlates", (int)Constants.FlangeSetting.TopFlange);
			int nBoltsFlangeSetting = (int)Utils.getJointParameter(m_joint, "BoltsFlangeSetting", (int)Constants.BoltsFlangeSetting.TopFlange);

			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessTop", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeTop", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
				dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistTop", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }
			else
			{
				dfThickness = (double)Utils.getJointParameter(m_joint, "FlangePlateThicknessBottom", m_dfDefaultPlateThickness);
				nConnectionType = (int)Utils.getJointParameter(m_joint, "FlangePlateConnectionTypeBottom", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds);
                dfGaugeDist = (double)Utils.getJointParameter(m_joint, "FlangeBoltsGaugeDistBottom", Utils.roundValueUp(m_joint, 3 * m_dfDefaultBoltDiameter, 5, 0));
            }


			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessTop", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthTop", Utils.roundValueUp(m_joint, 0.4 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfInnerPlateThick = (double)Utils.getJointParameter(m_joint, "InnerPlatesThicknessBottom", m_dfDefaultPlateThickness);
				dfInnerPlateWidth = (double)Utils.getJointParameter(m_joint, "InnerPlatesWidthBottom", Utils.roundValueUp(m_joint, 0.4 * m_SecBeamProfileData.W, 5, 0));
			}

			string sBoltStandard="";
			string sBoltSet="";
			string sBoltMaterial="";
			if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
			{
				sBoltStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardTop", m_sDefaultBoltStandard);
				sBoltSet = (string)Utils.getJointParameter(m_joint, "FlangeBoltsSetTop", m_sDefaultBoltSet);
				sBoltMaterial = (string)Utils.getJointParameter(m_joint, "FlangeBoltsMaterialTop", m_sDefaultBoltMaterial);
			}
			else
			{
				sBoltStandard = (string)Utils.getJointParameter(m_joint, "FlangeBoltsStandardBottom", m_sDefaultBoltStandard);
				sBoltSet = (string)Utils.getJointParameter(m_joint, "FlangeBoltsSetBottom", m_sDefaultBoltSet);
				sBoltMaterial = (string)Utils.getJointParameter(m_joint, "FlangeBoltsMaterialBottom", m_sDefaultBoltMaterial);
			}
			
			double dfPlateWidth;
			double dfPlateLength;
			double dfInnerPlateLength;
			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthTop", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength2ndBeamTop", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			else
			{
				dfPlateWidth = (double)Utils.getJointParameter(m_joint, "FlangePlateWidthBottom", Utils.roundValueUp(m_joint, 0.7 * m_MainBeamProfileData.W, 5, 0));
				dfPlateLength = (double)Utils.getJointParameter(m_joint, "FlangePlateLength2ndBeamBottom", Utils.roundValueUp(m_joint, 1.5 * m_MainBeamProfileData.W, 5, 0));
			}
			if (nFlangeSetting4InnerPlates == (int)Constants.FlangeSetting.TopFlange)
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamTop", 0.0);
			else
				dfInnerPlateLength = dfPlateLength + (double)Utils.getJointParameter(m_joint, "InnerPlatesDistFromEdge2ndBeamBottom", 0.0);
			
			double dfGap = (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);
			double dfAddThick = dfThickness;
			double dfAddWidth = 2 * (dfPlateLength - dfGap) + dfPlateWidth;
			double dfInnerAddWidth = 2 * (2 * (dfInnerPlateLength - dfGap) + dfInnerPlateWidth);
			if (!bCreateInnerPlates)
			{
				dfInnerPlateThick = 0.0;
				dfInnerPlateWidth = 0.0;
				dfInnerAddWidth = 0.0;
				dfAddThick = 0.0;
			}
			
			//Bolt check			
			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				double dfOldBoltDiameter = BoltPattern.BoltDiameter;

				bool bLoop = true;
				do
				{
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						false/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnSecFlangeBottom", 
						bCreateInnerPlates, 
						dfThickness, 
						dfInnerPlateThick, 
						sBoltStandard, 
						dfOffsetX, 
						dfOffsetY);
					if (Status == eJointStatus.JS_NOT_CHECKED)
					{
						BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(	sBoltStandard, 
							sBoltSet,
							sBoltMaterial, 
							BoltPattern.BoltDiameter,
							out bLoop);
                        if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
                        {
                            m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
                        }
                        else
                        {
                            m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterBottom");
                        }
						getBoltPattern_SecFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
					}
					
				} while((Status == eJointStatus.JS_NOT_CHECKED) && (bLoop == true));				
				// A raised diameter that passes sets the redo flag. Beam 0's bottom flange reads
				// the same top or bottom diameter parameter through BoltsFlangeSetting.
				m_bRedoAllChecking |= Status != eJointStatus.JS_NOT_CHECKED && !Utils.Equals(BoltPattern.BoltDiameter, dfOldBoltDiameter);

				if (Status == eJointStatus.JS_NOT_CHECKED)
				{
					BoltPattern.BoltDiameter = dfOldBoltDiameter;
					if (nBoltsFlangeSetting == (int)Constants.BoltsFlangeSetting.TopFlange)
					{
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterTop");
					}
					else
					{
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "FlangeBoltsDiameterBottom");
					}					
					getBoltPattern_SecFlangeBottom(out BoltPattern, out dfOffsetX, out dfOffsetY);
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnFlange(FakeReport, BoltPattern,
						false/*bMainBeam*/, 
						true/*bTop*/, 
						"JCheck_BoltCheckingOnSecFlangeBottom", 
						bCreateInnerPlates, 
						dfThickness, 
						dfInnerPlateThick, 
						sBoltStandard, 
						dfOffsetX, 
						dfOffsetY);
				}				

				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];			
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}

			mainStatus = Status;

			Status = eJointStatus.JS_NO_STATUS;
			double dfOldThickness3 = dfThickness;
			int ii = 0;
			while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
			{
				FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					false/*bMainBeam*/, 
					"JCheck_PlateCheckingOnSecFlangeBottom", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					if ((int)m_DesignSystem == (int)Constants.Metric)
						dfThickness += 1.0;
					else
						dfThickness += 0.0625 * 25.4;
				}
				ii++;
			}
			if (Status != eJointStatus.JS_CHECKED_OK)
			{
				dfThickness = dfOldThickness3;
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnFlange(FakeReport, BoltPattern,
					false/*bMainBeam*/, 
					"JCheck_PlateCheckingOnSecFlangeBottom", 
					dfThickness, 
					dfPlateWidth, 
					dfInnerPlateThick, 
                    dfInnerPlateWidth,
                    dfGaugeDist);
			}

            Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
            Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
            Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];

			
			// The thickness parameter chosen by FlangeSetting is shared with beam 0's bottom
			// flange, so any change sets the redo flag before the value is stored.
			m_bRedoAllChecking |= !Utils.Equals(dfThickness, dfOldThickness3);
			if (nFlangeSetting == (int)Constants.FlangeSetting.TopFlange)
				m_joint.SetJointParam(dfThickness, "FlangePlateThicknessTop");
			else
				m_joint.SetJointParam(dfThickness, "FlangePlateThicknessBottom");
			
			if (Status == eJointStatus.JS_NOT_CHECKED)
				mainStatus = Status;
			
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.ConnectionPlates) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.BoltedConnectionPlates))
			{
				if (checkBeamOnFlange(Report, BoltPattern,
									false/*bMainBeam*/, 
									"JCheck_SecBeamCheckingOnFlangeBottom", 
									dfThickness, 
									bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
					mainStatus = eJointStatus.JS_NOT_CHECKED;
			}
			if ((nConnectionType == (int)Constants.FlangeSpliceConnectionType.FillerWelds) || (nConnectionType == (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds))
			{
				Status = eJointStatus.JS_NO_STATUS;
				double dfOldWedlThickness2Bot = dfWeldThickness;
				ii = 0;
				while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
				{
                    FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnFlange(FakeReport, false ,
						false/*bConnectionOnTop*/, 
						false/*bMainBeam*/, 
						"JCheck_WeldCheckingOnSecFlangeBottom", 
						dfThickness, 
						dfWeldThickness, 
						dfAddWidth, 
						dfAddThick, 
						dfInnerAddWidth);
					if (Status != eJointStatus.JS_CHECKED_OK)
					{
						if ((int)m_DesignSystem == (int)Constants.Metric)
							dfWeldThickness += 1.0;
						else
							dfWeldThickness += 0.0625 * 25.4;
					}
					ii++;
				}
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
                    dfWeldThickness = dfOldWedlThickness2Bot;
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkWeldOnFlange(FakeReport,  false,
						false/*bConnectionOnTop*/, 
						false/*bMainBeam*/, 
						"JCheck_WeldCheckingOnSecFlangeBottom", 
						dfThickness, 
						dfWeldThickness, 
						dfAddWidth, 
						dfAddThick, 
						dfInnerAddWidth);
				}
				
				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				
				m_joint.SetJointParam(dfWeldThickness, "WeldsBottomFlangePlate2ndBeam");
				
				if (Status == eJointStatus.JS_NOT_CHECKED)
					mainStatus = Status;
			}
			
			return mainStatus;
		}
		
		/// <summary>
		/// Presizes beam 0's web side: the web bolt diameter when bolted, the web plate thickness,
		/// a check of the beam web, and the weld size when welded. It stores each accepted size on
		/// the joint.
		/// </summary>
		private eJointStatus presizeJoint_MainWeb(JointDesignReport Report)
		{
			eJointStatus mainStatus = eJointStatus.JS_NO_STATUS;
			eJointStatus Status = eJointStatus.JS_NO_STATUS;

			RectangularBoltPattern BoltPattern;
			getBoltPattern_MainWeb(out BoltPattern);

			JointDesignReport FakeReport = new JointDesignReport(
				new UnitsManager(
				m_joint.Units));
			FakeReport.Name = Prompts.Instance["CurrentReport"];

			int nConnectionType = (int)Utils.getJointParameter(m_joint, "WebPlateConnectionType", (int)Constants.WebPlateConnectionType.BoltedPlate);
			//Plate parameters
			string sStandard = (string)Utils.getJointParameter(m_joint, "WebBoltsStandard", m_sDefaultBoltStandard);
			string sBoltSet = (string)Utils.getJointParameter(m_joint, "WebBoltsSet", m_sDefaultBoltSet);
			string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "WebBoltsMaterial", m_sDefaultBoltMaterial);
			double dfThickness = (double)Utils.getJointParameter(m_joint, "ThicknessWebPlate", m_dfDefaultPlateThickness);	
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsWebPlate1stBeam", m_dfDefaultWeldThickness);

			double dfPlateWidth = (double)Utils.getJointParameter(m_joint, "WidthWebPlate", Utils.roundValueUp(m_joint, 0.7 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));	//h1
			double dfPlateLength = (double)Utils.getJointParameter(m_joint, "LengthWebPlate1stBeam", Utils.roundValueUp(m_joint, 1.5 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));//L1
			dfPlateLength -= (double)Utils.getJointParameter(m_joint, "GapTo1stBeam", 5.0);

			bool bCheckBlockShearRuptureStrength = true;
			// Bolts are sized only when this side is bolted, using the same diameter-stepping loop
			// as the flanges but with WebBoltsDiameter.
			if ((nConnectionType == (int)Constants.WebPlateConnectionType.BoltedPlate) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo2ndBeam))
			{
				bool bLoop = true;
				double dfOldBoltDiameter = BoltPattern.BoltDiameter;
				do
				{					
					//Bolt pattern
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnWeb(FakeReport,
						BoltPattern,
						true/*bMainBeam*/, 
						"JCheck_BoltCheckingOnMainWeb",
						sStandard,
						dfThickness);
					if (Status == eJointStatus.JS_NOT_CHECKED)
					{
						BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(	sStandard, 
							sBoltSet,
							sBoltMaterial, 
							BoltPattern.BoltDiameter,
							out bLoop);
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "WebBoltsDiameter");
						getBoltPattern_MainWeb(out BoltPattern);
					}
				} while((Status == eJointStatus.JS_NOT_CHECKED) && (bLoop == true));
				
				// The loop can only end with a failure when bLoop is false, so this branch
				// restores the original diameter exactly when every available size failed.
				if ((Status == eJointStatus.JS_NOT_CHECKED)&&(!bLoop))
				{
					BoltPattern.BoltDiameter = dfOldBoltDiameter;
					m_joint.SetJointParam(BoltPattern.BoltDiameter, "WebBoltsDiameter");
					getBoltPattern_MainWeb(out BoltPattern);
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnWeb(FakeReport,
						BoltPattern,
						true/*bMainBeam*/, 
						"JCheck_BoltCheckingOnMainWeb",
						sStandard,
						dfThickness);
				}
				
				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				// For a bolted side, mainStatus starts from the bolt result. For a welded side it
				// stays JS_NO_STATUS until a later step fails.
				mainStatus = Status;				
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}

			double dfOldThickness1Main = dfThickness;

			Status = eJointStatus.JS_NO_STATUS;		
			int ii = 0;
			while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
			{
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnWeb(FakeReport,
					BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_PlateCheckingOnMainWeb",
					dfThickness,
					dfPlateWidth);
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					if ((int)m_DesignSystem == (int)Constants.Metric)
						dfThickness += 1.0;
					else
						dfThickness += 0.0625 * 25.4;
				}
				ii++;
			}
			if (Status != eJointStatus.JS_CHECKED_OK)
			{
				dfThickness = dfOldThickness1Main;
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnWeb(FakeReport,
					BoltPattern,
					true/*bMainBeam*/, 
					"JCheck_PlateCheckingOnMainWeb",
					dfThickness,
					dfPlateWidth);
			}
			
			Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
			Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
			Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];

            // Stored before checkBeamOnWeb, which reads ThicknessWebPlate from the joint rather
            // than taking the thickness as an argument.
            m_joint.SetJointParam(dfThickness,
					"ThicknessWebPlate");
			if ((Status != eJointStatus.JS_CHECKED_OK) && 
				(Status != eJointStatus.JS_NO_STATUS))
				mainStatus = Status;
			

			if (checkBeamOnWeb(Report,
									BoltPattern,
									true/*bMainBeam*/, 
									"JCheck_MainBeamCheckingOnWeb",
									bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
			{
				mainStatus = eJointStatus.JS_NOT_CHECKED;
			}
			
			// The weld size loop runs only when beam 0's side is welded, and stores its result in
			// WeldsWebPlate1stBeam.
			if ((nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo1stBeam) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedPlate))
			{
				double dfOldWeldThickness1Main = dfWeldThickness;
				Status = eJointStatus.JS_NO_STATUS;
				ii = 0;
				while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
				{
					FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnWeb(FakeReport,
						false, 
						true/*bMainBeam*/, 
						"JCheck_WeldCheckingOnMainWeb",
						dfWeldThickness,
						dfThickness,
						dfPlateWidth,
						dfPlateLength);
					if (Status != eJointStatus.JS_CHECKED_OK)
					{
						if ((int)m_DesignSystem == (int)Constants.Metric)
							dfWeldThickness += 1.0;
						else
							dfWeldThickness += 0.0625 * 25.4;
					}
					ii++;
				}
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					dfWeldThickness = dfOldWeldThickness1Main;
					FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnWeb(FakeReport,
						false, 
						true/*bMainBeam*/, 
						"JCheck_WeldCheckingOnMainWeb",
						dfWeldThickness,
						dfThickness,
						dfPlateWidth,
						dfPlateLength);
				}
				
				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				m_joint.SetJointParam(dfWeldThickness,"WeldsWebPlate1stBeam");
				if (Status == eJointStatus.JS_NOT_CHECKED )
					mainStatus = Status;
			}

			return mainStatus;
		}

		/// <summary>
		/// Presizes the second beam's web side.
		/// </summary>
		private eJointStatus presizeJoint_SecWeb(JointDesignReport Report)
		{
			// Presize runs in the same order as presizeJoint_MainWeb. In addition, the redo flag
			// is set on changes to the shared web bolt diameter and web plate thickness.
			eJointStatus mainStatus = eJointStatus.JS_NO_STATUS;
			eJointStatus Status = eJointStatus.JS_NO_STATUS;
			
			RectangularBoltPattern BoltPattern;
			getBoltPattern_SecWeb(out BoltPattern);
			JointDesignReport FakeReport = new JointDesignReport(
                new UnitsManager(
				m_joint.Units));
			FakeReport.Name = Prompts.Instance["CurrentReport"];

			int nConnectionType = (int)Utils.getJointParameter(m_joint, "WebPlateConnectionType", (int)Constants.WebPlateConnectionType.BoltedPlate);
			//Plate parameters
			string sStandard = (string)Utils.getJointParameter(m_joint, "WebBoltsStandard", m_sDefaultBoltStandard);
			string sBoltSet = (string)Utils.getJointParameter(m_joint, "WebBoltsSet", m_sDefaultBoltSet);
			string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "WebBoltsMaterial", m_sDefaultBoltMaterial);
			double dfThickness = (double)Utils.getJointParameter(m_joint, "ThicknessWebPlate", m_dfDefaultPlateThickness);		//P1
			double dfWeldThickness = (double)Utils.getJointParameter(m_joint, "WeldsWebPlate2ndBeam", m_dfDefaultWeldThickness);
			
			double dfPlateWidth = (double)Utils.getJointParameter(m_joint, "WidthWebPlate", Utils.roundValueUp(m_joint, 0.7 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));	//h1
			double dfPlateLength = (double)Utils.getJointParameter(m_joint, "LengthWebPlate2ndBeam", Utils.roundValueUp(m_joint, 1.5 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));	//L1
			dfPlateLength -= (double)Utils.getJointParameter(m_joint, "GapTo2ndBeam", 5.0);

			bool bCheckBlockShearRuptureStrength = true;
			if ((nConnectionType == (int)Constants.WebPlateConnectionType.BoltedPlate) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo1stBeam))
			{
				bool bLoop = true;
				double dfOldBoltDiameter = BoltPattern.BoltDiameter;
				do
				{						
					//Bolt pattern
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnWeb(FakeReport, 
						BoltPattern,
						false/*bMainBeam*/, 
						"JCheck_BoltCheckingOnSecWeb",
						sStandard,
						dfThickness);
					if (Status == eJointStatus.JS_NOT_CHECKED)
					{
						BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(	sStandard, 
							sBoltSet,
							sBoltMaterial, 
							BoltPattern.BoltDiameter,
							out bLoop);
						m_joint.SetJointParam(BoltPattern.BoltDiameter, "WebBoltsDiameter");
						getBoltPattern_SecWeb(out BoltPattern);
					}
				} while((Status == eJointStatus.JS_NOT_CHECKED) && (bLoop == true));					
				// WebBoltsDiameter is also used for beam 0's web bolts, so a raised size that
				// passes sets the redo flag.
				m_bRedoAllChecking |= Status != eJointStatus.JS_NOT_CHECKED && !Utils.Equals(BoltPattern.BoltDiameter, dfOldBoltDiameter);
				
				if ((Status == eJointStatus.JS_NOT_CHECKED) && (!bLoop))
				{
					BoltPattern.BoltDiameter = dfOldBoltDiameter;
					m_joint.SetJointParam(BoltPattern.BoltDiameter, "WebBoltsDiameter");
					getBoltPattern_SecWeb(out BoltPattern);
					FakeReport.ConnectionCapacity.resetValues();
					Status = checkBoltsOnWeb(FakeReport, 
						BoltPattern,
						false/*bMainBeam*/, 
						"JCheck_BoltCheckingOnSecWeb",
						sStandard,
						dfThickness);
				}
				
				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				mainStatus = Status;
			}
			else
			{
				BoltPattern.nh = 0;
				BoltPattern.nv = 0;
				bCheckBlockShearRuptureStrength = false;
			}
			double dfOldThickness1 = dfThickness;
			
			Status = eJointStatus.JS_NO_STATUS;			
			int ii = 0;
			while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
			{
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnWeb(FakeReport, 
					BoltPattern,
					false/*bMainBeam*/, 
					"JCheck_PlateCheckingOnSecWeb",
					dfThickness,
					dfPlateWidth);
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					if ((int)m_DesignSystem == (int)Constants.Metric)
						dfThickness += 1.0;
					else
						dfThickness += 0.0625 * 25.4;
				}
				ii++;
			}
			if (Status != eJointStatus.JS_CHECKED_OK)
			{
				dfThickness = dfOldThickness1;
                FakeReport.ConnectionCapacity.resetValues();
                Status = checkPlateOnWeb(FakeReport, 
					BoltPattern,
					false/*bMainBeam*/, 
					"JCheck_PlateCheckingOnSecWeb",
					dfThickness,
					dfPlateWidth);
			}
			
			Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
			Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
			Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];

			// ThicknessWebPlate is also used by beam 0's web, so a changed thickness sets the
			// flag, after the possible revert.
			m_bRedoAllChecking |= !Utils.Equals(dfThickness, dfOldThickness1);
			m_joint.SetJointParam(
				dfThickness, 
				"ThicknessWebPlate");
			
			if (Status == eJointStatus.JS_NOT_CHECKED)
				mainStatus = Status;
			
			if (checkBeamOnWeb(
				Report,
				BoltPattern,
				false/*bMainBeam*/, 
				"JCheck_SecBeamCheckingOnWeb",
				bCheckBlockShearRuptureStrength) == eJointStatus.JS_NOT_CHECKED)
			{
				mainStatus = eJointStatus.JS_NOT_CHECKED;
			}
			
			if ((nConnectionType == (int)Constants.WebPlateConnectionType.WeldedTo2ndBeam) || (nConnectionType == (int)Constants.WebPlateConnectionType.WeldedPlate))
			{
				double dfOldWeldThickness = dfWeldThickness;
				Status = eJointStatus.JS_NO_STATUS;
				ii = 0;
				while (Status != eJointStatus.JS_CHECKED_OK && ii < 10)
				{
					FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnWeb(FakeReport, 
						false, 
						false/*bMainBeam*/, 
						"JCheck_WeldCheckingOnSecWeb",
						dfWeldThickness,
						dfThickness,
						dfPlateWidth,
						dfPlateLength);
					if (Status != eJointStatus.JS_CHECKED_OK)
					{
						if ((int)m_DesignSystem == (int)Constants.Metric)
							dfWeldThickness += 1.0;
						else
							dfWeldThickness += 0.0625 * 25.4;
					}
					ii++;
				}
				if (Status != eJointStatus.JS_CHECKED_OK)
				{
					dfWeldThickness = dfOldWeldThickness;
                    FakeReport.ConnectionCapacity.resetValues();
                    Status = checkWeldOnWeb(FakeReport, 
						false, 
						false/*bMainBeam*/, 
						"JCheck_WeldCheckingOnSecWeb",
						dfWeldThickness,
						dfThickness,
						dfPlateWidth,
						dfPlateLength);
				}
				
				Report.ConnectionCapacity.setNecessaryValuesFrom(FakeReport.ConnectionCapacity);
				Report.AddChapter(FakeReport.Chapter[FakeReport.Chapter.Length - 1].Name);
				Report.Chapter[Report.Chapter.Length - 1] = FakeReport.Chapter[FakeReport.Chapter.Length - 1];
				m_joint.SetJointParam(dfWeldThickness,"WeldsWebPlate2ndBeam");
				if (Status == eJointStatus.JS_NOT_CHECKED )
					mainStatus = Status;
			}

			
			return mainStatus;
		}

		/// <summary>
		/// Computes the section data for the web weld check. The x origin is placed two-thirds
		/// along the plate length, the radial distances are 2/3·L and W/2, the eccentricity equals
		/// the x distance, and the polar moment comes from a thin outline polygon.
		/// </summary>
		private void computeData4WebWeldCheck(double dfPlateLength,
			double dfPlateWidth, 
			ref double dfPolarMoment,
			ref double dfEccentricity, 
			ref double dfRadialDistanceOnX,
			ref double dfRadialDistanceOnY)
		{
			// Example: L 300 and W 200 give cx 200, cy 100 and e 200. The polygon then spans x
			// from −200 to 100.
			dfRadialDistanceOnX = dfPlateLength * 2 / 3;
			dfRadialDistanceOnY = dfPlateWidth / 2;
			dfEccentricity = dfRadialDistanceOnX;
			
			DSCGEOMCOMLib.AugPolygon3d Poly4Ix = new DSCGEOMCOMLib.AugPolygon3dClass();

			double dfIx;	//Major
			double dfIy;	//minor																	
			double dfPolar;	
			
			// Width of the band traced by the polygon: 1 for metric and 25.4 for imperial.
			double dfUnitConversionFactor = 1.0;
			if (m_DesignSystem == DesignSystem.Imperial)
				dfUnitConversionFactor = 25.4;

			DSCGEOMCOMLib.Point3d Point1 = new DSCGEOMCOMLib.Point3dClass();
			DSCGEOMCOMLib.Point3d Point2 = new DSCGEOMCOMLib.Point3dClass();
			DSCGEOMCOMLib.Point3d Point3 = new DSCGEOMCOMLib.Point3dClass();
			DSCGEOMCOMLib.Point3d Point4 = new DSCGEOMCOMLib.Point3dClass();
			DSCGEOMCOMLib.Point3d Point5 = new DSCGEOMCOMLib.Point3dClass();
			DSCGEOMCOMLib.Point3d Point6 = new DSCGEOMCOMLib.Point3dClass();
			DSCGEOMCOMLib.Point3d Point7 = new DSCGEOMCOMLib.Point3dClass();
			DSCGEOMCOMLib.Point3d Point8 = new DSCGEOMCOMLib.Point3dClass();
			// Points 1 to 4 trace the outer edge and points 5 to 8 the inner edge of a band one
			// factor wide, running along the top, the far end and the bottom. The side at x = −cx
			// stays open. The y extent uses cy/2, a quarter of the plate width; with W 200 that is
			// ±50.
			Point1.Create(-dfRadialDistanceOnX, dfRadialDistanceOnY / 2 + dfUnitConversionFactor, 0);
			Point2.Create(dfPlateLength + dfUnitConversionFactor - dfRadialDistanceOnX, dfRadialDistanceOnY / 2 + dfUnitConversionFactor, 0);
			Point3.Create(dfPlateLength + dfUnitConversionFactor - dfRadialDistanceOnX, -dfRadialDistanceOnY / 2 - dfUnitConversionFactor, 0);
			Point4.Create(-dfRadialDistanceOnX, -dfRadialDistanceOnY / 2 - dfUnitConversionFactor, 0);
			Point5.Create(-dfRadialDistanceOnX, -dfRadialDistanceOnY / 2, 0);
			Point6.Create(dfPlateLength - dfRadialDistanceOnX, -dfRadialDistanceOnY / 2, 0);
			Point7.Create(dfPlateLength - dfRadialDistanceOnX, dfRadialDistanceOnY / 2, 0);
			Point8.Create(-dfRadialDistanceOnX, dfRadialDistanceOnY / 2, 0);
			
			Poly4Ix.AppendVertex(Point1);
			Poly4Ix.AppendVertex(Point2);
			Poly4Ix.AppendVertex(Point3);
			Poly4Ix.AppendVertex(Point4);
			Poly4Ix.AppendVertex(Point5);
			Poly4Ix.AppendVertex(Point6);
			Poly4Ix.AppendVertex(Point7);
			Poly4Ix.AppendVertex(Point8);
			// The first out value goes to dfIy and the second to dfIx. Only their sum is returned
			// as the polar moment, so this order does not change the result. Point1 is reused as
			// the fourth out argument.
			Poly4Ix.GetMomentsOfInertia(out dfIy, out dfIx, out dfPolar, out Point1);
			dfPolarMoment = dfIx + dfIy;
		}

		/// <summary>
		/// Opens the report with the standard chapter and one section per input beam. It also
		/// creates the unit formatter behind GenericString.
		/// </summary>
		private void setInputBeamData(JointDesignReport Report)
		{
			// Recreated on every call, so formatting always follows the joint's current units.
			m_UnitFormattableString = new UnitFormattableString(new UnitsManager(m_joint.Units));

			// The first chapter names the design standard. setConnectionCappacity later appends
			// its section to this chapter.
			if (m_NAStandard == NAStandard.LRFD)
				Report.AddChapter(Prompts.Instance["Standard_LRFD"]);
			else
				Report.AddChapter(Prompts.Instance["Standard_ASD"]);

			string sProfileName = "";
			string sAstID = "";

			// One section per input beam, beam 0 then beam 1, each with the profile name and the
			// identifier from Utils.GetAstID.
			sAstID = Utils.GetAstID(m_joint, (AstSTEELAUTOMATIONLib.IBeam)(object)m_joint.InputObjects[0]);
			sProfileName = ((AstSTEELAUTOMATIONLib.IBeam)(object)m_joint.InputObjects[0]).getProfType().getRunname();
			Report.AddSection(GenericString.Format(Prompts.Instance["SecondaryBeam1"], new object[] { sProfileName, sAstID }));

			sAstID = Utils.GetAstID(m_joint, (AstSTEELAUTOMATIONLib.IBeam)(object)m_joint.InputObjects[1]);
			sProfileName = ((AstSTEELAUTOMATIONLib.IBeam)(object)m_joint.InputObjects[1]).getProfType().getRunname();
			Report.AddSection(GenericString.Format(Prompts.Instance["SecondaryBeam2"], new object[] { sProfileName, sAstID }));
		}

		/// <summary>
		/// Seeds presize from a table keyed by beam 0's nominal depth, then applies the situation
		/// parameters. PresizeJoint calls it once, before the first pass.
		/// </summary>
		private void SetPresizeValues()
		{
			double dfBoltDiameter = 0.0;
			double dfNominalDepth;
			double dfDistFromTop;
			int nNoOfRows = 0;

			// When the lookup finds an entry, one diameter goes to the web bolts and to both
			// flange bolt groups, along with the web row count. WebPlateAlignment 2 with
			// DistanceRelation 1 makes getVerticalTopOffset return DistWebPlateFromTop minus the
			// edge distance for beam 0.
			dfNominalDepth = Utils.getMappedNominalDepth((AstSTEELAUTOMATIONLib.IBeam)(object)m_joint.InputObjects[0], m_DesignSystem);
			if (DbUtils.getGeneralPresizeValues(dfNominalDepth, out dfBoltDiameter, out nNoOfRows, out dfDistFromTop))
			{
				m_joint.SetJointParam(dfBoltDiameter, "WebBoltsDiameter");
				m_joint.SetJointParam(dfBoltDiameter, "FlangeBoltsDiameterTop");
				m_joint.SetJointParam(dfBoltDiameter, "FlangeBoltsDiameterBottom");
				m_joint.SetJointParam(nNoOfRows, "WebBoltsNoRows");
				m_joint.SetJointParam(2, "WebPlateAlignment");
				m_joint.SetJointParam(1, "DistanceRelation");
				m_joint.SetJointParam(dfDistFromTop, "DistWebPlateFromTop");
			}
			// Runs whether or not the lookup found an entry, and after the writes above.
			setSituationPresizeValues();
		}

		/// <summary>
		/// Calls Utils.useSituationParameter for 18 names: the standard, material, set and diameter
		/// of the web bolts and of both flange bolt groups, the splice type, the three connection
		/// types, and both gaps.
		/// </summary>
		private void setSituationPresizeValues()
		{
			Utils.useSituationParameter(m_joint, "WebBoltsStandard");
			Utils.useSituationParameter(m_joint, "WebBoltsMaterial");
			Utils.useSituationParameter(m_joint, "WebBoltsSet");
			Utils.useSituationParameter(m_joint, "WebBoltsDiameter");
			Utils.useSituationParameter(m_joint, "FlangeBoltsStandardTop");
			Utils.useSituationParameter(m_joint, "FlangeBoltsMaterialTop");
			Utils.useSituationParameter(m_joint, "FlangeBoltsSetTop");
			Utils.useSituationParameter(m_joint, "FlangeBoltsDiameterTop");
			Utils.useSituationParameter(m_joint, "FlangeBoltsStandardBottom");
			Utils.useSituationParameter(m_joint, "FlangeBoltsMaterialBottom");
			Utils.useSituationParameter(m_joint, "FlangeBoltsSetBottom");
			Utils.useSituationParameter(m_joint, "FlangeBoltsDiameterBottom");
			Utils.useSituationParameter(m_joint, "TypeOfSplice");
			Utils.useSituationParameter(m_joint, "WebPlateConnectionType");
			Utils.useSituationParameter(m_joint, "FlangePlateConnectionTypeTop");
			Utils.useSituationParameter(m_joint, "FlangePlateConnectionTypeBottom");
			Utils.useSituationParameter(m_joint, "GapTo1stBeam");
			Utils.useSituationParameter(m_joint, "GapTo2ndBeam");
		}

		/// <summary>
		/// Returns the vertical offset of the web bolt group for the chosen beam. It is based on
		/// WebPlateAlignment, DistanceRelation, DistWebPlateFromTop, the web plate width and the
		/// two beam depths.
		/// </summary>
		private double getVerticalTopOffset(bool bMainBeam)
		{
			double dfOffset = 0.0;
			int nWebPlateAlignment = (int)Utils.getJointParameter(m_joint, "WebPlateAlignment", 2);
			int nDistanceRelation = (int)Utils.getJointParameter(m_joint, "DistanceRelation", 0);
			double dfDistFromTop = (double)Utils.getJointParameter(m_joint, "DistWebPlateFromTop", Utils.roundValueUp(m_joint, 2 * m_dfDefaultBoltDiameter, 5, 0));
			double dfEdgeDist = (double)Utils.getJointParameter(m_joint, "WebBoltsEdgeDistFromEdges", Utils.roundValueUp(m_joint, 2 * m_dfDefaultBoltDiameter, 5, 0));
			// Half the depth difference of the two beams. For example, main H 500 and second H 400
			// give 50.
			double dfHeightDiff = System.Math.Abs(m_MainBeamProfileData.H / 2 - m_SecBeamProfileData.H / 2);
			double dfPlateWidth = (double)Utils.getJointParameter(m_joint, "WidthWebPlate", Utils.roundValueUp(m_joint, 0.7 * (m_MainBeamProfileData.H - 2 * m_MainBeamProfileData.tf), 5, 0));

			if (bMainBeam)
			{
				// Alignments 0 and 1 use H/2 − plate width/2 + distance with beam 0's or beam 1's
				// depth. Alignments 2 and 3 measure the distance from the top of beam 0 or beam 1.
				// For the other beam, the half-depth difference is added or subtracted. Any other
				// value leaves the offset at 0.
				switch (nWebPlateAlignment)
				{
					case 0:
						// Example: main H 500, plate width 300 and distance 10 give 250 − 150 + 10
						// = 110.
						dfOffset = m_MainBeamProfileData.H / 2 - dfPlateWidth / 2 + dfDistFromTop;
						break;
					case 1:
						dfOffset = m_SecBeamProfileData.H / 2 - dfPlateWidth / 2 + dfDistFromTop + dfHeightDiff;
						break;
					case 2:
						// DistanceRelation 0 uses the distance as it is. Any other value subtracts
						// the bolt edge distance; for example, 60 with edge distance 35 gives 25.
						if (nDistanceRelation == 0)
							dfOffset = dfDistFromTop;
						else
							dfOffset = dfDistFromTop - dfEdgeDist;
						break;
					case 3:
						if (nDistanceRelation == 0)
							dfOffset = dfDistFromTop + dfHeightDiff;
						else
							dfOffset = dfDistFromTop - dfEdgeDist + dfHeightDiff;
						break;
				}
			}
			else
			{
				switch (nWebPlateAlignment)
				{
					case 0:
						dfOffset = m_MainBeamProfileData.H / 2 - dfPlateWidth / 2 + dfDistFromTop - dfHeightDiff;
						break;
					case 1:
						dfOffset = m_SecBeamProfileData.H / 2 - dfPlateWidth / 2 + dfDistFromTop;
						break;
					case 2:
						if (nDistanceRelation == 0)
							dfOffset = dfDistFromTop - dfHeightDiff;
						else
							dfOffset = dfDistFromTop - dfEdgeDist - dfHeightDiff;
						break;
					case 3:
						if (nDistanceRelation == 0)
							dfOffset = dfDistFromTop;
						else
							dfOffset = dfDistFromTop - dfEdgeDist;
						break;
				}
			}
			return dfOffset;
		}

		/// <summary>
		/// Adds a capacity section to the report's first chapter and writes the maximum P and V
		/// gathered by the checks, each with the chapter name where it arose.
		/// </summary>
		private void setConnectionCappacity(JointDesignReport Report)
		{
			// Writes into chapter 0, which setInputBeamData created. The new section is the last
			// one, so the paragraphs below are placed in it.
			Report.Chapter[0].AddSection(Prompts.Instance["ConnectionCapacity_Title"]);
			string sMaxP;
			string sMaxV;

			// A value is reported only when it is positive and Utils.Equals does not treat it as
			// equal to 0.0. With no positive maximum, the section stays empty.
			if (Report.ConnectionCapacity.MaxP > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxP, 0.0))
			{
				sMaxP = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxP"],
					new object[] { Report.ConnectionCapacity.MaxP, Report.ConnectionCapacity.ChapterNameForMaxP });
				Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(sMaxP, default(AstDocReport.ParagraphStatus));
			}
			if (Report.ConnectionCapacity.MaxV > 0 && !Utils.Equals(Report.ConnectionCapacity.MaxV, 0.0))
			{
				sMaxV = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxV"],
					new object[] { Report.ConnectionCapacity.MaxV, Report.ConnectionCapacity.ChapterNameForMaxV });
				Report.Chapter[0].Section[Report.Chapter[0].Section.Length - 1].AddParagraph(sMaxV, default(AstDocReport.ParagraphStatus));
			}
		}


        }
    }
