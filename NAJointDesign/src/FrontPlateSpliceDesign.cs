/*
 * Checks and presizes a bolted end plate splice between the joint's two input beams for a host
 * joint-design application. CheckJoint and PresizeJoint first call computeJointSituation, which
 * lays out the bolt rows and decides whether they reach beyond the beam height; that flag selects
 * the plain beam path or the column-flange path. Each path runs bolt, plate and weld checks per
 * side and appends chapters to one JointDesignReport, which is written as .txt and .html.
 * setDefaultValues fills the shared fields (forces, materials, plate size, bolt diameter) that
 * every check reads, so it must run before them. Presize raises sizes and writes them back as
 * joint parameters.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>
    /// Exposed to COM under a fixed GUID so the host can create the module. The public members
    /// below implement both host interfaces, and every check works on the joint assigned through
    /// Joint.
    /// </summary>
    [
        ComVisibleAttribute(true),
        Guid("F65A9690-77D6-4408-964E-9FEB899D6E76")
    ]	
	public class FrontPlateSpliceDesign : INodeStressAppModule, INodeStressAppAutoConnection
	{		
		/// <summary>
		/// Only seeds the fields. Fields not set here, such as the bolt diameter, plate thickness
		/// and materials, keep their default zero or null until setDefaultValues or a presize step
		/// fills them.
		/// </summary>
		public FrontPlateSpliceDesign() 
        {
			// Metric and LRFD are starting values only; setDefaultValues replaces both from
			// configuration and joint data.
			m_DesignSystem = DesignSystem.Metric;
			m_NAStandard = NAStandard.LRFD;
			m_nRecalculateSimpleMaxTorsor = 0;
			
			m_dfHoleTolerance = 0.0;
			m_dfPlateHeight = 0.0;
			m_dfPlateWidth = 0.0;
			m_nBoltCheckMethod = 0;
			m_dfV = 0.0;
			m_dfP = 0.0;			
			m_bRedoAllChecking = false;
			m_bColumnFlange_BeamSituation = false;
			m_dfPlateBendingLength0 = 0.0;
			m_dfPlateBendingLength1 = 0.0;
            m_dfBoltFlangeDist = 0.0;
            m_dfMPlastic = 0.0;
            m_dfMElastic = 0.0;
            m_dfTRPlastic = 0.0;
            m_dfTRElastic = 0.0;
            m_dfVR = 0.0;
		}

		// Dtor
		~FrontPlateSpliceDesign() 
		{}

		#region [MEMBER VARIABLES] ***********************************************************************************


		/// <summary>
		/// Host joint. It supplies the two input beams, the created objects, the parameters, the
		/// units and the output file base name. Set it through Joint before any check, page or
		/// presize call.
		/// </summary>
		private StressModuleJoint		                    m_joint;

		/// <summary>
		/// Dialog pages handed to the host by window handle. FreeUserPages disposes the first two,
		/// and FreeUserTorsorsPage disposes the simple torsors page.
		/// </summary>
		private NAStandardDlg				            	m_pSettingsPage;
		private TorsorsDlg				                	m_pTorsorsPage;
        private SimpleTorsorsDlg                            m_SimpleTorsorsPage;

		/// <summary>
		/// Design standard and unit system. setDefaultValues resets both. They decide the
		/// resistance factors and the size step used in presize.
		/// </summary>
		private NAStandard					                m_NAStandard;
		private DesignSystem				                m_DesignSystem;
		 
        /// <summary>
        /// Thread condition given to every bolt check. setDefaultValues maps the stored integer to
        /// N when it matches N and to X otherwise.
        /// </summary>
        private eBoltThreadCondition						m_BoltThreadCondition;
		/// <summary>
		/// Filled from configuration by setDefaultValues, which then forces it to zero.
		/// </summary>
		private int											m_nBoltCheckMethod;
		/// <summary>
		/// Only stored and returned through RecalculateSimpleMaxTorsor.
		/// </summary>
		private int                                         m_nRecalculateSimpleMaxTorsor;

        //parameters
		private double                                      m_dfBoltDiameter;
		/// <summary>
		/// Added to the bolt diameter to size the holes in getBoltPattern. Taken from the
		/// configuration default in setDefaultValues.
		/// </summary>
		private double                                      m_dfHoleTolerance;

		/// <summary>
		/// Uniform-load efforts from Utils.getBeamUniformLoadEffort. After setDefaultValues they
		/// hold the result of its second call, the one with the beams in reversed order.
		/// </summary>
		private double					                    m_dfMPlastic; 			//effort from M
		private double					                    m_dfMElastic; 
		private double					                    m_dfTRPlastic; 			//effort from T
		private double					                    m_dfTRElastic; 
		private double					                    m_dfVR;					//effort from V
		
		/// <summary>
		/// Design shear, axial force and moment read by the checks. With automatic values, P is
		/// zero and V and M come from the uniform-load efforts; otherwise all three come from the
		/// loading cases.
		/// </summary>
		private double					                    m_dfV; 
		private double					                    m_dfP; 
        private double                                      m_dfM;

		/// <summary>
		/// Electrode strength derived from the weld electrode category. Used in every weld check
		/// and in the minimum weld size formula.
		/// </summary>
		private double					                    m_dfFEXX;
		
		/// <summary>
		/// Beam and end plate materials per side, with index 0 for side 0. Plate materials come
		/// from the created end plates when checking and from the configured default when
		/// presizing.
		/// </summary>
		private Material					                m_BeamMaterial0;
		private Material					                m_BeamMaterial1;
        private Material                                    m_PlateMaterial0;
        private Material                                    m_PlateMaterial1;
                
		/// <summary>
		/// Selects whether automatic V comes from the shear resistance or from the uniform-load
		/// efforts. Read in setDefaultValues.
		/// </summary>
		private int										    m_nDefaultUniformLoad;

        /// <summary>
        /// Plate sizes shared by the bolt layout and the plate checks. Presize raises the thickness
        /// in place and writes it back as a joint parameter.
        /// </summary>
        private double                                      m_dfPlateThickness;
        private double                                      m_dfPlateHeight;
        private double                                      m_dfPlateWidth;
        /// <summary>
        /// Distance handed to the moment end plate bolt check. computeJointSituation sets it only
        /// when it flags the column-flange situation; otherwise it keeps its previous value.
        /// </summary>
        private double                                      m_dfBoltFlangeDist;

		/// <summary>
		/// Set by plate presize when it changes the thickness. This makes the presize driver run
		/// the whole pass again with the new plate.
		/// </summary>
		private bool									    m_bRedoAllChecking;

		/// <summary>
		/// Chosen by computeJointSituation. True selects the column-flange path for checks, presize
		/// and dialogs.
		/// </summary>
		private bool									    m_bColumnFlange_BeamSituation;

        /// <summary>
        /// Bending length of the plate per side, from getPlateBendingLength. Read only by the
        /// column-flange plate checks.
        /// </summary>
        private double                                      m_dfPlateBendingLength0;
        private double                                      m_dfPlateBendingLength1;

		/// <summary>
		/// Formatter for report text. setInputBeamData creates it, so GenericString returns null
		/// before that call.
		/// </summary>
		private UnitFormattableString m_UnitFormattableString;

		#endregion // MEMBER VARIABLES


		#region [PUBLIC METHODS] **************************************************************************************

		public StressModuleJoint Joint
		{
			get { return m_joint; }
			set { m_joint = value; }
		}

		/// <summary>
		/// Fixed module name reported to the host.
		/// </summary>
		public string ModuleName
		{ 
			get 
			{ 
                return "NA Design";
			} 
		}
		

		/// <summary>
		/// The getter returns a fixed string and the setter discards its value, so assignments have
		/// no effect.
		/// </summary>
		public string Standard
		{
			get { return "Standard"; }	// IDesignCodeVerification interface
			set { }
		}

		public bool DesignEngineAvailable()
		{
			return true;
		}
				
		/// <summary>
		/// Export is not offered: GetProcessingModes reports it as unavailable, and this returns
		/// NoResult.
		/// </summary>
		public eJointStatus ExportJoint()
		{
			
            return eJointStatus.eJDS_NoResult;
		}
		
		/// <summary>
		/// Disposes and clears the torsors and settings pages so that the next Get call builds
		/// fresh ones. The simple torsors page is released separately by FreeUserTorsorsPage.
		/// </summary>
		public void FreeUserPages()
		{
			if(m_pSettingsPage != null)
			{
				m_pSettingsPage.Dispose();
				m_pSettingsPage = null;
			}
			
			if(m_pTorsorsPage != null)
			{
				m_pTorsorsPage.Dispose();
				m_pTorsorsPage = null;
			}
		}

		public void FreeUserTorsorsPage()
		{
			if(m_SimpleTorsorsPage != null)
			{
				m_SimpleTorsorsPage.Dispose();
				m_SimpleTorsorsPage = null;
			}		
		}
		
        /// <summary>
        /// Reports a fixed feature name and returns true.
        /// </summary>
        public bool GetFeatureName(ref string FeatureName)
        {
            FeatureName = "JOINT_DESIGN_NA";
            return true;
        }
		
		public void InvalidFeature(int reserved)
		{}
		
		public string GetExportName()
		{
			return "";
		}
		
		public string GetImportName()
		{
			return "";	
		}

		/// <summary>
		/// Quick reports are the .txt file and detailed reports the .html file. These are the same
		/// names that the check and presize paths write under the host's base name.
		/// </summary>
		public string GetLastReportFilename(bool bQuickReportFilename)
		{
			if ( bQuickReportFilename == true )
                return m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".txt";

			return m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".html";		
		}
		
		/// <summary>
		/// Check and presize are offered. Import and export are not, which matches the stubs that
		/// return NoResult.
		/// </summary>
		public void GetProcessingModes(out bool bCheckAvailable, out bool bPresizeAvailable, out bool bImportAvailable, out bool bExportAvailable)
		{
			bCheckAvailable = true;
			bPresizeAvailable = true;
			bImportAvailable = false;
			bExportAvailable = false;
		}
		
		/// <summary>
		/// The joint situation is computed before the dialog is built because the dialog takes the
		/// column-flange flag in its constructor. The rule page carries the dialog's window handle
		/// to the host.
		/// </summary>
		public void GetUserPages(RulePageArray pagesRet, PropertySheetData pPropSheetData)
		{
			computeJointSituation();

			if(!m_bColumnFlange_BeamSituation)
				m_pTorsorsPage = new TorsorsDlg(false);
			else
				m_pTorsorsPage = new TorsorsDlg(true);
			
			m_pTorsorsPage.setJoint(this);

			RulePage page = m_joint.CreateRulePage();
			page.title = 88136;
			page.hWnd = m_pTorsorsPage.Handle.ToInt32();

			pagesRet.Add(page);
		}
		
		/// <summary>
		/// Settings are edited in an NAStandardDlg whose handle is wrapped in a new rule page. The
		/// sheet prompt and the page title share the same id.
		/// </summary>
		public void GetUserSettingsPages(RulePageArray pagesSettingsRet, PropertySheetData pPropSheetData)
		{			
			pPropSheetData.SheetPrompt = 88140;

			m_pSettingsPage = new NAStandardDlg(true);
			m_pSettingsPage.setJoint(this);

			RulePage page = m_joint.CreateRulePage();
			page.title = 88140;
			page.hWnd = m_pSettingsPage.Handle.ToInt32();

			pagesSettingsRet.Add(page);
		}

		/// <summary>
		/// Same as GetUserPages, except it fills the page the host passes in instead of adding a
		/// new page to an array.
		/// </summary>
		public void GetUserTorsorsPage(RulePage pageRet)
		{
			computeJointSituation();

			if(!m_bColumnFlange_BeamSituation)
				m_SimpleTorsorsPage = new SimpleTorsorsDlg(false);
			else
				m_SimpleTorsorsPage = new SimpleTorsorsDlg(true);
			
			m_SimpleTorsorsPage.setJoint(this);	
			pageRet.hWnd = m_SimpleTorsorsPage.Handle.ToInt32();
		}
		
		public eJointStatus ImportJoint()
		{

            return eJointStatus.eJDS_NoResult;
		}
		
		/// <summary>
		/// Needs exactly two input objects and returns NoResult otherwise. The situation flag then
		/// selects one of two check paths, and their result is Fail if any single check failed.
		/// </summary>
		public eJointStatus CheckJoint()
		{	
			eJointStatus hr = eJointStatus.eJDS_OK;	
            
            if(m_joint.InputObjects.Count != 2)
                return eJointStatus.eJDS_NoResult;

			computeJointSituation();
			if(!m_bColumnFlange_BeamSituation)
				hr = checkJoint4Beam_BeamSituation();
			else
				hr = checkJoint4ColumnFlange_BeamSituation();

			return hr;
		}

		/// <summary>
		/// Presize works in this order: pick gauge values that leave enough edge distance, read
		/// forces and defaults, write table-based bolt values, and only then decide the situation.
		/// The decision comes last because it depends on the bolt rows just written.
		/// </summary>
		public eJointStatus PresizeJoint()
		{
			eJointStatus hr = eJointStatus.eJDS_OK;	
            
            if(m_joint.InputObjects.Count != 2)
                return eJointStatus.eJDS_NoResult;

			// Gauge types are tried upward from the starting type until one passes the edge check
			// or type 1 has been tried. Example: starting at 0, a failing type 0 leads to type 1;
			// if type 1 fails too, the loop ends with type 1's values in place. A start of 1 or
			// more gives a single pass.
			int nType = Utils.GetGaugeType4EndPlateJoints(false);
			bool bPresizeBestSolutionFound = true;
			do
			{
				setGaugeValues(nType);
				bPresizeBestSolutionFound = verifySituation4Presize();
				nType++;
			}while(!bPresizeBestSolutionFound && nType <= 1);
			// Runs after the gauge values are written so that it reads the plate thickness they
			// set. False selects the default plate material instead of the materials of created
			// plates.
			setDefaultValues(false);

			RectangularBoltPattern BoltPattern;
			// Writes the table bolt diameter, first start distance and row count into the joint
			// and returns a pattern built from them.
			SetPresizeValues(out BoltPattern);

			computeJointSituation();
			if(!m_bColumnFlange_BeamSituation)
				hr = presizeJoint4Beam_BeamSituation(BoltPattern);
			else
				hr = presizeJoint4ColumnFlange_BeamSituation(BoltPattern);

            return hr;
		}

		/// <summary>
		/// Shows the parameters dialog modally and passes bReadOnly on to it.
		/// </summary>
		public void ShowAutoConnectionSituationPages(bool bReadOnly)
		{
			FrontPlateSpliceParametersDlg Dlg = new FrontPlateSpliceParametersDlg();
			Dlg.setJoint(this, bReadOnly);
			Dlg.ShowDialog();
		}

		public int RecalculateSimpleMaxTorsor
		{ 
			get { return m_nRecalculateSimpleMaxTorsor; } 
			set { m_nRecalculateSimpleMaxTorsor = value; } 
		}

		/// <summary>
		/// Returns the formatter created by setInputBeamData; it is null before the first report is
		/// started.
		/// </summary>
		private UnitFormattableString GenericString
		{
			get { return m_UnitFormattableString; }
		}
		#endregion // [PUBLIC METHODS]


		#region [PRIVATE METHODS] *************************************************************************************
		
		/// <summary>
		/// Checks both sides with one bolt pattern. Each side adds bolt, profile, plate and weld
		/// chapters, plus an axial chapter when P is tensile. A failure does not stop the later
		/// checks, so the report lists every check while the status keeps Fail.
		/// </summary>
		private eJointStatus checkJoint4Beam_BeamSituation()
		{	
			eJointStatus hr = eJointStatus.eJDS_OK;	

			// True takes the plate materials from the joint's created end plates, so checking uses
			// the materials of the modeled plates.
			setDefaultValues(true);

			JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
			Report.Name = Prompts.Instance["FrontPlateSplice_ReportTitle"];

			setInputBeamData(Report);

			RectangularBoltPattern BoltPattern;
			getBoltPattern(out BoltPattern, false);

			// Side 1 is reported under the LEFT title and side 0 under the RIGHT title.
			for(int nSide = 0; nSide < 2; nSide++)
			{
				if(nSide == 1)
					Report.AddChapter(Prompts.Instance["LEFT_SideCheck_Title"]);
				else
					Report.AddChapter(Prompts.Instance["RIGHT_SideCheck_Title"]);

				if(checkBolts4Beam_BeamSituation(Report, BoltPattern, nSide) == eJointStatus.eJDS_Fail)
					hr = eJointStatus.eJDS_Fail;

				Report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);

				checkSecondaryBeamProfile(Report, nSide);

				if(checkPlate4Beam_BeamSituation(Report, BoltPattern, nSide) == eJointStatus.eJDS_Fail)
					hr = eJointStatus.eJDS_Fail;
                
				if(checkWeld4Beam_BeamSituation(Report, nSide) == eJointStatus.eJDS_Fail)
					hr = eJointStatus.eJDS_Fail;
			
				// The axial check runs only when P is above zero beyond tolerance; zero or
				// negative P skips it.
				if(m_dfP > 0.0 && !Utils.Equals(m_dfP, 0.0))
				{
					if(checkAxialLoad(Report, BoltPattern, true, nSide) == eJointStatus.eJDS_Fail)
						hr = eJointStatus.eJDS_Fail;
				}
			}
		
			// Capacity lines go into chapter 0 after all checks because they summarize values
			// gathered in ConnectionCapacity while the checks ran.
			setConnectionCappacity(Report);  
 
			// Both files share the base name from the host, which is the same base that
			// GetLastReportFilename returns.
			Report.GenerateShortReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".txt" );
			Report.GenerateDetailedReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".html" );

			return hr;
		}
		
		/// <summary>
		/// Checks the bolts with the side's plate as the only connected ply: one thickness and that
		/// plate's Fu. Shear is checked first. With tensile P the combined check also runs, even
		/// after a shear failure, so its chapter appears, but it cannot turn a Fail back to OK.
		/// </summary>
		private eJointStatus checkBolts4Beam_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_OK;			
			double[] dfTensileStrengths = new double[1];
			double[] dtwps = new double[1];

			dtwps[0] = m_dfPlateThickness;
			if(nSide == 0)
				dfTensileStrengths[0] = m_PlateMaterial0.Fu;
			else
				dfTensileStrengths[0] = m_PlateMaterial1.Fu;

			Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
			BoltStrengthCheck BoltCheck = new BoltStrengthCheck(NAJoints.FrontPlateSplice,
																new UnitsManager(m_joint.Units),	
																Report,
																m_NAStandard,
																m_DesignSystem,
																BoltPattern,
																dfTensileStrengths,
																dtwps, 
																false,
                                                                0.0);

			// The bolt rows are taken without a vertical top offset in this path.
			BoltCheck.BoltVerticalTopOffset[0] = 0.0;
			BoltCheck.ThreadCondition = m_BoltThreadCondition;
			// Bolt standard from the joint parameter, with the configured default as fallback.
			BoltCheck.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
			BoltCheck.NumberOfIdenticalConnObjs = 1;

			// With no tension beyond tolerance, the bolt check is told that only shear acts.
			if(m_dfP < 0.0 || Utils.Equals(m_dfP, 0.0))
				BoltCheck.OnlyShearForceExists = true;

			// Width of the beam on this side, taken from its profile.
			BoltCheck.SecBeamWidth = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);

  
			// Only V goes into the first check; the other three force arguments are zero.
			if(BoltCheck.Check(m_dfV, 0, 0, 0) == CheckState.kOK)
				hr = eJointStatus.eJDS_OK;
			else
				hr = eJointStatus.eJDS_Fail;
			
			if(m_dfP > 0.0 && !Utils.Equals(m_dfP, 0.0))
			{
				if(hr == eJointStatus.eJDS_OK)
					hr = (BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP, m_dfV) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail);
				else
					BoltCheck.BoltStrengthVerificationAtCombinedForces(m_dfP, m_dfV);
			}

			return hr;
		}

		/// <summary>
		/// Side 0 takes the face thickness of beam 0 measured against beam 1, and the depth of beam
		/// 1. Side 1 mirrors this. Each side uses its own plate material, and only V loads the
		/// plate.
		/// </summary>
		private eJointStatus checkPlate4Beam_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_OK;		

			if(nSide == 0)
			{
				double mainBeamFaceThickness = getMainBeamFaceThickness(0, 1);
				IProfType SecBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
				double dfSecBeamProfDepth = SecBeamProfType.getGeometricalData(eProfCommonData.ePFCD_Depth);

				Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);		
				EndPlateStrengthCheck EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
																				Report,
																				m_NAStandard,
																				BoltPattern,
																				m_DesignSystem,
																				m_dfPlateThickness,
																				mainBeamFaceThickness,
																				m_dfPlateHeight,
																				m_dfPlateWidth,
																				m_PlateMaterial0,
																				dfSecBeamProfDepth);
			
				// Any result other than kOK from the plate check counts as Fail.
				if(EndPlateCheck.Check(m_dfV) == CheckState.kOK)
					hr = eJointStatus.eJDS_OK;
				else
					hr = eJointStatus.eJDS_Fail;
			}
			else
			{
				double mainBeamFaceThickness = getMainBeamFaceThickness(1, 0);
				IProfType SecBeamProfType = ((IBeam)m_joint.InputObjects[0]).getProfType();
				double dfSecBeamProfDepth = SecBeamProfType.getGeometricalData(eProfCommonData.ePFCD_Depth);

				Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
				EndPlateStrengthCheck EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
																				Report,
																				m_NAStandard,
																				BoltPattern,
																				m_DesignSystem,
																				m_dfPlateThickness,
																				mainBeamFaceThickness,
																				m_dfPlateHeight,
																				m_dfPlateWidth,
																				m_PlateMaterial1,
																				dfSecBeamProfDepth);

				if(EndPlateCheck.Check(m_dfV) == CheckState.kOK)
					hr = eJointStatus.eJDS_OK;
				else
					hr = eJointStatus.eJDS_Fail;
			}

			return hr;
		}

		/// <summary>
		/// Checks the web weld as the main weld, with the flange weld length and size passed as
		/// additional values. The load is the resultant of P and V.
		/// </summary>
		private eJointStatus checkWeld4Beam_BeamSituation(JointDesignReport Report, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_OK;		

			double dfWeldThicknessAtWeb = (double)Utils.getJointParameter(m_joint, "WeldThickAtWeb", Utils.getDefaultDBL("C800_Thickness"));
			double dfWeldThicknessAtFlange = (double)Utils.getJointParameter(m_joint, "WeldThickAtFlange", Utils.getDefaultDBL("C800_Thickness"));
			
			int nPlateNumber = 1;
			// Two plies: the plate thickness and the beam web thickness, with the Fu of this
			// side's plate and beam in the same order.
			double[] dtwps = new double[2];
			double[] mWps = new double[2];

			dtwps[0] = m_dfPlateThickness;
			dtwps[1] = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_WebThickness);

			if(nSide == 0)
			{
				mWps[0] = m_PlateMaterial0.Fu;
				mWps[1] = m_BeamMaterial0.Fu;
			}
			else
			{
				mWps[0] = m_PlateMaterial1.Fu;
				mWps[1] = m_BeamMaterial1.Fu;
			}

			double dfWeldLengthOnFlange, dfWeldLengthOnWeb;
			// The lengths depend on the beam of this side, its profile type and the plate type;
			// see getWeldLengths4Presize.
			getWeldLengths4Presize(out dfWeldLengthOnFlange, out dfWeldLengthOnWeb, nSide);

			Report.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);	
			WeldStrengthCheck WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
																new UnitsManager(m_joint.Units),
																Report,
																m_NAStandard,
																m_DesignSystem,
																dfWeldLengthOnWeb,
																dfWeldThicknessAtWeb,
																m_dfFEXX,
																nPlateNumber,
																dtwps,
																mWps, 
																true);

			WeldCheck.WeldLengthAdditional = dfWeldLengthOnFlange;
			WeldCheck.WeldThicknessAdditional = dfWeldThicknessAtFlange;
			// Only strength is checked here; the maximum weld size check is turned off.
			WeldCheck.doCheckMaxWeldSize = false;
			WeldCheck.StrengthCheck1Obj = true;

			double dfPlateLoad = 0.0;

			// Resultant of both forces. Example: P 30 and V 40 give sqrt(900 + 1600) = 50.
			dfPlateLoad = Math.Pow(m_dfP*m_dfP + m_dfV*m_dfV, 0.5);

			if(WeldCheck.Check(dfPlateLoad) == CheckState.kOK)
				hr = eJointStatus.eJDS_OK;
			else
				hr = eJointStatus.eJDS_Fail;

			return hr;
		}

		/// <summary>
		/// Adds a profile chapter built from the beam's flange width and thickness. Its result does
		/// not affect the returned status.
		/// </summary>
		private void checkSecondaryBeamProfile(JointDesignReport Report, int nSide)
		{
			double dfWidth = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);
			double dfThickness = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_FlangeThickness);

			ProfileStrengthCheck ProfileCheck = new ProfileStrengthCheck(new UnitsManager(m_joint.Units),
																		 Report,
																		 dfWidth,
																		 dfThickness);
			ProfileCheck.Check();
		}
		
		/// <summary>
		/// Checks P on this side's plate, with prying as requested; both callers pass true. The
		/// beam web thickness goes in the weld thickness position, and the bolt standard comes from
		/// the joint.
		/// </summary>
		private eJointStatus checkAxialLoad(JointDesignReport Report, RectangularBoltPattern BoltPattern, bool bPryingCheck, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_OK;			
			
			string sBoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
			
			AxialLoadCheck AxialCheck;
			
			// Web thickness of this side's beam, handed to the axial check as the weld thickness.
			double dfWeldThickness = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_WebThickness);

			if(nSide == 0)
				AxialCheck = new AxialLoadCheck(new UnitsManager(m_joint.Units),
												Report,
												m_NAStandard,
												BoltPattern,
												null,
												m_DesignSystem,
												m_dfPlateThickness, 
												m_PlateMaterial0,
												sBoltStandard,
												dfWeldThickness);
			else
				AxialCheck = new AxialLoadCheck(new UnitsManager(m_joint.Units),
												Report,
												m_NAStandard,
												BoltPattern,
												null,
												m_DesignSystem,
												m_dfPlateThickness,
                                                m_PlateMaterial1,
												sBoltStandard,
												dfWeldThickness);
			

			//Calculate the force on the plate
			double dfPlateLoad = m_dfP;

			// The plate is marked as the checked object, and the object-strength part of the axial
			// check is switched off.
			AxialCheck.PryingCheck = bPryingCheck;
			AxialCheck.ObjectStrengthOnAxialLoad = false;
			AxialCheck.ObjectIsPlate = true;
			
			if(AxialCheck.Check(dfPlateLoad) == CheckState.kOK)
				hr = eJointStatus.eJDS_OK;
			else
				hr = eJointStatus.eJDS_Fail;

			return hr;
		}
#endregion // [PRIVATE METHODS]


#region [PRESIZE PRIVATE METHODS] ************************************************************************************
		
		/// <summary>
		/// Repeats a full pass while plate presize reports a changed thickness. Each pass starts a
		/// new report and writes the report files again. The bolt pattern passed by reference is
		/// replaced by bolt presize and then used by the plate and axial checks of the same side
		/// and by the next side.
		/// </summary>
		private eJointStatus presizeJoint4Beam_BeamSituation(RectangularBoltPattern BoltPattern)
		{
			eJointStatus rv = eJointStatus.eJDS_OK;			

			m_bRedoAllChecking = true;
			while(m_bRedoAllChecking)
			{
				// Cleared at the start of each pass. Only a plate presize that changes the
				// thickness sets it again, so the loop stops after a pass that leaves the
				// thickness as it found it.
				m_bRedoAllChecking = false;
				// The returned status reflects only the last pass.
				rv = eJointStatus.eJDS_OK;	
				JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
				Report.Name = Prompts.Instance["FrontPlateSplice_ReportTitle"];

				// Starts each pass with the standard chapter and the beam sections, as in plain
				// checking.
				setInputBeamData(Report);
				for(int nSide = 0; nSide < 2; nSide++)
				{
					if(nSide == 1)
						Report.AddChapter(Prompts.Instance["LEFT_SideCheck_Title"]);
					else
						Report.AddChapter(Prompts.Instance["RIGHT_SideCheck_Title"]);

					//Bolt presize
					if(presizeBolts4Beam_BeamSituation(Report, ref BoltPattern, nSide) == eJointStatus.eJDS_Fail)	
						rv = eJointStatus.eJDS_Fail;
					
					Report.AddChapter(Prompts.Instance["ProfileStrengthCheck"]);

					//Check secondary beam depth
					checkSecondaryBeamProfile(Report, nSide);		

					//Plate presize
					if(presizePlate4Beam_BeamSituation(Report, BoltPattern, nSide) == eJointStatus.eJDS_Fail)	
						rv = eJointStatus.eJDS_Fail;

					//Weld presize
					if(presizeWeld4Beam_BeamSituation(Report, nSide) == eJointStatus.eJDS_Fail)	
						rv = eJointStatus.eJDS_Fail;

					if(m_dfP > 0.0 && !Utils.Equals(m_dfP, 0.0))
					{
						// As in checking, the axial check is added only for tensile P and uses the
						// pattern left by bolt presize.
						if(checkAxialLoad(Report, BoltPattern, true, nSide) == eJointStatus.eJDS_Fail)
							rv = eJointStatus.eJDS_Fail;
					}
				}				
							
				setConnectionCappacity(Report);  
 
				Report.GenerateShortReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".txt" );
				Report.GenerateDetailedReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".html" );
			}

			return rv;
		}
		
		/// <summary>
		/// Tries bolt diameters upward until the side passes or the series has no larger size. Each
		/// try is reported in a scratch report, and only its final chapter is copied to Report, so
		/// earlier failed tries do not appear. On success the diameter is kept in the field and the
		/// joint. On exhaustion, the old diameter and first-group row count are restored and
		/// checked again for the report.
		/// </summary>
		private eJointStatus presizeBolts4Beam_BeamSituation(JointDesignReport Report, ref RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_Fail;	
			
			double[] dfTensileStrengths = new double[1];
			double[] dtwps = new double[1];
			
			//create bolt set parameters initial values:

			//-------- bolt standard portion
			
			int oldNoLinesGr1 = (int)Utils.getJointParameter(m_joint, "NoLinesGr1", 2);
			// Original values to restore if no diameter in the series passes.
			double oldBoltDiameter = m_dfBoltDiameter;
			string oldBoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
			string sBoltSet = (string)Utils.getJointParameter(m_joint, "BoltsSet", Utils.getDefaultSTR("C401_Garnitur"));
			string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "BoltsMaterial", Utils.getDefaultSTR("C401_Material"));
			bool bBoltSeriesAvailable = true;	
			//--------

			//-------- wps portion
			dtwps[0] = m_dfPlateThickness;
			
			if(nSide == 0)
			{
				dfTensileStrengths[0] = m_PlateMaterial0.Fu;
			}
			else
			{
				dfTensileStrengths[0] = m_PlateMaterial1.Fu;
			}

			//--------

			double dfV = m_dfV;
			double dfP = m_dfP;
			
			// Scratch report that collects one chapter per try. Its capacity values are reset
			// before each try, so they describe only the latest attempt.
			JointDesignReport TempReport = new JointDesignReport(new UnitsManager(m_joint.Units));
			TempReport.Name = Prompts.Instance["CurrentReport"];

			// Stops when a check passes or getNextAvailableBoltDiameter reports no further size.
			while(hr != eJointStatus.eJDS_OK && bBoltSeriesAvailable != false)
			{
				// The pattern is rebuilt from m_dfBoltDiameter on each try, so a new diameter
				// takes effect through that field.
				getBoltPattern(out BoltPattern, false);

				TempReport.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
				
				TempReport.ConnectionCapacity.resetValues();
				BoltStrengthCheck BoltCheck = new BoltStrengthCheck(NAJoints.FrontPlateSplice,
																	new UnitsManager(m_joint.Units),	
																	TempReport,
																	m_NAStandard,
																	m_DesignSystem,
																	BoltPattern,
																	dfTensileStrengths,
																	dtwps,
																	false,
                                                                    0.0);

				BoltCheck.UsedForChecking = false;
				BoltCheck.BoltVerticalTopOffset[0] = 0.0;
				
				BoltCheck.ThreadCondition = m_BoltThreadCondition;
				// The standard captured before the loop is kept for every try; only the diameter
				// changes.
				BoltCheck.BoltStandard = oldBoltStandard;
				BoltCheck.NumberOfIdenticalConnObjs = 1;

				if(dfP < 0.0 || Utils.Equals(dfP, 0.0))
					BoltCheck.OnlyShearForceExists = true;

				BoltCheck.SecBeamWidth = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);
				
				//Shear force presize
				hr = (BoltCheck.Check(dfV, 0, 0, 0) == CheckState.kOK) ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;

				// As in checkBolts4Beam_BeamSituation, the combined check runs for tensile P but
				// can only keep a Fail.
				if(dfP > 0.0 && !Utils.Equals(dfP, 0.0))
				{
					if(hr == eJointStatus.eJDS_OK)
						hr = (BoltCheck.BoltStrengthVerificationAtCombinedForces(dfP, dfV) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail);
					else
						BoltCheck.BoltStrengthVerificationAtCombinedForces(dfP, dfV);
				}

				if(hr != eJointStatus.eJDS_OK)
				{					
					
					// Next size above the current diameter in the chosen standard, set and
					// material.
					BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(oldBoltStandard, sBoltSet, sBoltMaterial, m_dfBoltDiameter, out bBoltSeriesAvailable);

					// Written to the joint and to the field so that the next try uses it.
					m_joint.SetJointParam(BoltPattern.BoltDiameter, "BoltsDiameter");
					m_dfBoltDiameter = BoltPattern.BoltDiameter;
				}
			}

			if(hr != eJointStatus.eJDS_OK)
			{
				// Restores the original diameter and first-group row count. A fresh pattern is
				// then built and checked once more so that the report shows the original design.
				m_joint.SetJointParam(oldBoltDiameter, "BoltsDiameter");
				m_dfBoltDiameter = oldBoltDiameter;
				m_joint.SetJointParam(oldNoLinesGr1, "NoLinesGr1");

				BoltPattern.BoltDiameter = m_dfBoltDiameter;
				getBoltPattern(out BoltPattern, false);

				TempReport.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
				TempReport.ConnectionCapacity.resetValues();
				BoltStrengthCheck BoltCheck = new BoltStrengthCheck(NAJoints.FrontPlateSplice,
																	new UnitsManager(m_joint.Units),
																	TempReport,
																	m_NAStandard,
																	m_DesignSystem,
																	BoltPattern,
																	dfTensileStrengths,
																	dtwps,
																	false,
                                                                    0.0);
								
				BoltCheck.UsedForChecking = false;
				BoltCheck.BoltVerticalTopOffset[0] = 0.0;
				BoltCheck.ThreadCondition = m_BoltThreadCondition;
				BoltCheck.BoltStandard = oldBoltStandard;
				BoltCheck.NumberOfIdenticalConnObjs = 1;

				if(dfP < 0.0 || Utils.Equals(dfP, 0.0))
					BoltCheck.OnlyShearForceExists = true;

				BoltCheck.SecBeamWidth = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);
				hr = (BoltCheck.Check(dfV, 0, 0, 0) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail);
				
				if(dfP > 0.0 && !Utils.Equals(dfP, 0.0))
				{
					if(hr == eJointStatus.eJDS_OK)
						hr = (BoltCheck.BoltStrengthVerificationAtCombinedForces(dfP, dfV) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail);
					else
						BoltCheck.BoltStrengthVerificationAtCombinedForces(dfP, dfV);
				}
			}
			else
			{
				// Keeps the passing diameter in the field and in the joint.
				m_dfBoltDiameter = BoltPattern.BoltDiameter;
				m_joint.SetJointParam(m_dfBoltDiameter, "BoltsDiameter");
			}
			
			// Capacity values and the last scratch chapter move into the main report. The chapter
			// added here is a slot that the copy overwrites.
			Report.ConnectionCapacity.setNecessaryValuesFrom(TempReport.ConnectionCapacity);
			Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
			Report.Chapter[Report.Chapter.Length-1] = TempReport.Chapter[TempReport.Chapter.Length-1];
			return hr;
		}

		/// <summary>
		/// Raises the plate thickness one step per failing check, for at most ten checks. Example:
		/// in metric, starting at 10 and failing at 10, 11 and 12, a pass at 13 leaves 13 in the
		/// field and the joint and requests a new pass. If all ten checks fail, the old thickness
		/// is restored and checked once more for the report.
		/// </summary>
		private eJointStatus presizePlate4Beam_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_NoResult;	

			double dfOldPlateThickness = m_dfPlateThickness;
			double mainBeamFaceThickness;
            double dfV = m_dfV;
            IProfType SecBeamProfType;

			if(nSide == 0)
			{
				mainBeamFaceThickness = getMainBeamFaceThickness(0, 1);
				SecBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
			}
			else
			{
				mainBeamFaceThickness = getMainBeamFaceThickness(1, 0);
				SecBeamProfType = ((IBeam)m_joint.InputObjects[0]).getProfType();
			}

			double dfSecBeamProfDepth = SecBeamProfType.getGeometricalData(eProfCommonData.ePFCD_Depth);

			// One scratch chapter per attempt; only the last one reaches Report.
			JointDesignReport TempReport = new JointDesignReport(new UnitsManager(m_joint.Units));
			TempReport.Name = Prompts.Instance["CurrentReport"];

			EndPlateStrengthCheck EndPlateCheck;
			int i;
			// Ten attempts at most, so the thickness can rise by up to ten steps before the search
			// gives up.
			for(i = 0; hr != eJointStatus.eJDS_OK && i < 10; i++)
			{
				TempReport.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);		
				TempReport.ConnectionCapacity.resetValues();
				if(nSide == 0)
					EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
															  TempReport,
															  m_NAStandard,
															  BoltPattern,
															  m_DesignSystem,
															  m_dfPlateThickness,
															  mainBeamFaceThickness,
															  m_dfPlateHeight,
															  m_dfPlateWidth,
															  m_PlateMaterial0,
                                                              dfSecBeamProfDepth);
				else
					EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
															  TempReport,
															  m_NAStandard,
															  BoltPattern,
															  m_DesignSystem,
															  m_dfPlateThickness,
															  mainBeamFaceThickness,
															  m_dfPlateHeight,
															  m_dfPlateWidth,
															  m_PlateMaterial1,
                                                              dfSecBeamProfDepth);
				// In the beam path, only V loads the plate.
				hr = (EndPlateCheck.Check(dfV) == CheckState.kOK) ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
                if(hr != eJointStatus.eJDS_OK)
                {
					// The step is 1.0 in metric units and 1.5875 otherwise.
					if((int)m_DesignSystem == (int)DesignSystem.Metric)
						m_dfPlateThickness += 1.0;
					else
						m_dfPlateThickness += 1.5875;
                }
			}

			// The field was raised in place, so it is reset together with the joint parameter
			// before the final report check.
			if(hr != eJointStatus.eJDS_OK)
			{
                m_joint.SetJointParam(dfOldPlateThickness, "PlateThickness");
				m_dfPlateThickness = dfOldPlateThickness;


				TempReport.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
				TempReport.ConnectionCapacity.resetValues();
				if(nSide == 0)
					EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
															  TempReport,
															  m_NAStandard,
															  BoltPattern,
															  m_DesignSystem,
															  m_dfPlateThickness,
															  mainBeamFaceThickness,
															  m_dfPlateHeight,
															  m_dfPlateWidth,
															  m_PlateMaterial0,
                                                              dfSecBeamProfDepth);
				else
					EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
															  TempReport,
															  m_NAStandard,
															  BoltPattern,
															  m_DesignSystem,
															  m_dfPlateThickness,
															  mainBeamFaceThickness,
															  m_dfPlateHeight,
															  m_dfPlateWidth,
															  m_PlateMaterial1,
                                                              dfSecBeamProfDepth);


				hr = (EndPlateCheck.Check(dfV) == CheckState.kOK) ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
			}
			else
			{
				m_joint.SetJointParam(m_dfPlateThickness, "PlateThickness");
				// Any change from the starting thickness makes the driver redo all checks, because
				// the bolt and weld plies of both sides use the plate thickness.
				if(!Utils.Equals(m_dfPlateThickness, dfOldPlateThickness))
					m_bRedoAllChecking = true;
			}

			// Same transfer as in bolt presize: capacity values plus the last scratch chapter.
			Report.ConnectionCapacity.setNecessaryValuesFrom(TempReport.ConnectionCapacity);
			Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
			Report.Chapter[Report.Chapter.Length-1] = TempReport.Chapter[TempReport.Chapter.Length-1];
			return hr;
		}
		
		/// <summary>
		/// Sizes the web and flange welds for the resultant of P and V. The current sizes are first
		/// raised to a minimum derived from V. Up to ten checks then follow, raising one weld by a
		/// step after each failure. If none passes, the joint parameters go back to the starting
		/// sizes and a final check is reported.
		/// </summary>
		private eJointStatus presizeWeld4Beam_BeamSituation(JointDesignReport Report, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_NoResult;	

			double dfWeldThicknessAtWeb = (double)Utils.getJointParameter(m_joint, "WeldThickAtWeb", Utils.getDefaultDBL("C800_Thickness"));
			double dfWeldThicknessAtFlange = (double)Utils.getJointParameter(m_joint, "WeldThickAtFlange", Utils.getDefaultDBL("C800_Thickness"));
			double dfOldWeldThicknessAtWeb = dfWeldThicknessAtWeb;
			double dfOldWeldThicknessAtFlange = dfWeldThicknessAtFlange;

			double dfWeldLengthOnFlange, dfWeldLengthOnWeb;
			getWeldLengths4Presize(out dfWeldLengthOnFlange, out dfWeldLengthOnWeb, nSide);

			double dfPlateLoad;
				
			// Same resultant as in checking: P 30 and V 40 give 50.
			dfPlateLoad = Math.Pow(m_dfP*m_dfP + m_dfV*m_dfV, 0.5);

			double dfV = m_dfV;

			int nPlateNumber = 1;		
			
			double[] dtwps = new double[2];
			double[] mWps = new double[2];

			dtwps[0] = m_dfPlateThickness;
			dtwps[1] = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_WebThickness);

			if(nSide == 0)
			{
				mWps[0] = m_PlateMaterial0.Fu;
				mWps[1] = m_BeamMaterial0.Fu;
			}
			else
			{
				mWps[0] = m_PlateMaterial1.Fu;
				mWps[1] = m_BeamMaterial1.Fu;
			}

			double teta = 0.0;
			double dfWw1Min = 0.0;
			double phyW;
			if(m_NAStandard == NAStandard.LRFD)
			{
				phyW = 0.75;
				teta = 45.0;
				// Minimum web weld size from V: V / (0.75 · plates · 0.6 · FEXX · cos 45° · web
				// length). Example: FEXX 400, web length 100 and V 12728 give about 1.0.
				dfWw1Min = dfV/(phyW*nPlateNumber*0.6*m_dfFEXX*Math.Cos(teta*Math.PI/180.0)*dfWeldLengthOnWeb); //l415(49) page 3-68
			}
			else
			{
				double OmegaW = 2.0;
				teta = 45.0;
				// ASD form with a factor of 2 dividing the capacity. With the same numbers, V
				// 12728 gives about 1.5.
				dfWw1Min = dfV/(nPlateNumber*0.6*m_dfFEXX*Math.Cos(teta*Math.PI/180.0)*dfWeldLengthOnWeb/OmegaW); //l415(32) page 3-62
			}

			// Both sizes are lifted to that minimum; sizes already larger are kept.
			if(dfWeldThicknessAtWeb < dfWw1Min)
				dfWeldThicknessAtWeb = dfWw1Min;
			if(dfWeldThicknessAtFlange < dfWw1Min)
				dfWeldThicknessAtFlange = dfWw1Min;

			// Scratch report for the attempts, as in plate presize.
			JointDesignReport TempReport = new JointDesignReport(new UnitsManager(m_joint.Units));
			TempReport.Name = Prompts.Instance["CurrentReport"];

			WeldStrengthCheck WeldCheck;
			int i;
			for(i = 0; hr != eJointStatus.eJDS_OK && i < 10; i++)
			{
				TempReport.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);	
				TempReport.ConnectionCapacity.resetValues();
				WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
												  new UnitsManager(m_joint.Units),
												  TempReport,
												  m_NAStandard,
												  m_DesignSystem,
												  dfWeldLengthOnWeb,
												  dfWeldThicknessAtWeb,
												  m_dfFEXX,
												  nPlateNumber,
												  dtwps,
												  mWps, 
												  true);

				WeldCheck.WeldLengthAdditional = dfWeldLengthOnFlange;
				WeldCheck.WeldThicknessAdditional = dfWeldThicknessAtFlange;
			
				WeldCheck.doCheckMaxWeldSize = false;
				WeldCheck.StrengthCheck1Obj = true;

				// The flange weld rides along as the additional weld, so one check covers both
				// sizes.
				hr = WeldCheck.Check(dfPlateLoad) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
                if(hr != eJointStatus.eJDS_OK)
                {
					// Failures alternate: odd attempts raise the flange weld when a flange length
					// exists, and all other attempts raise the web weld. Example: attempts 0, 1
					// and 2 raise web, flange, web. With no flange length, every step goes to the
					// web.
					if(i%2 == 1 &&  (dfWeldLengthOnFlange > 0.0) && !Utils.Equals(dfWeldLengthOnFlange, 0.0))
					{
						if((int)m_DesignSystem == (int)DesignSystem.Metric)
							dfWeldThicknessAtFlange += 1.0;
                        else
							dfWeldThicknessAtFlange += 1.5875;
					}
					else
					{
						if((int)m_DesignSystem == (int)DesignSystem.Metric)
							dfWeldThicknessAtWeb += 1.0;
						else
							dfWeldThicknessAtWeb += 1.5875;
					}
                }
			}

			if(hr != eJointStatus.eJDS_OK)
			{
				// The joint parameters go back to the sizes read at the start before the report
				// check.
				m_joint.SetJointParam(dfOldWeldThicknessAtWeb, "WeldThickAtWeb");
				m_joint.SetJointParam(dfOldWeldThicknessAtFlange, "WeldThickAtFlange");

				TempReport.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
				TempReport.ConnectionCapacity.resetValues();
				WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
												  new UnitsManager(m_joint.Units),
												  TempReport,
												  m_NAStandard,
												  m_DesignSystem,
												  dfWeldLengthOnWeb,
												  dfOldWeldThicknessAtWeb,
												  m_dfFEXX,
												  nPlateNumber,
												  dtwps,
												  mWps, 
												  true);
				
				WeldCheck.WeldLengthAdditional = dfWeldLengthOnFlange;
				WeldCheck.WeldThicknessAdditional = dfWeldThicknessAtFlange;
				WeldCheck.doCheckMaxWeldSize = false;
				WeldCheck.StrengthCheck1Obj = true;
				
				hr = WeldCheck.Check(dfPlateLoad) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
			}
			else
			{
				// On success both sizes are written back, including one that was only lifted to
				// the minimum.
				m_joint.SetJointParam(dfWeldThicknessAtWeb, "WeldThickAtWeb");
				m_joint.SetJointParam(dfWeldThicknessAtFlange, "WeldThickAtFlange");
			}

			Report.ConnectionCapacity.setNecessaryValuesFrom(TempReport.ConnectionCapacity);
			Report.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);
			Report.Chapter[Report.Chapter.Length-1] = TempReport.Chapter[TempReport.Chapter.Length-1];
			return hr;
		}		

		/// <summary>
		/// Column-flange check path. Bending lengths for both sides come from the shared pattern
		/// before the loop. Each side then checks bolts, the plate, the web weld and the flange
		/// weld. This path adds no profile or axial chapter.
		/// </summary>
		private eJointStatus checkJoint4ColumnFlange_BeamSituation()
		{	
			eJointStatus hr = eJointStatus.eJDS_OK;	
			
			setDefaultValues(true);

			JointDesignReport Report = new JointDesignReport(new UnitsManager(m_joint.Units));
			Report.Name = Prompts.Instance["FrontPlateSplice_ReportTitle"];

			setInputBeamData(Report);

			//Bolt and Plate check for beam situation:
			RectangularBoltPattern BoltPattern;
			getBoltPattern(out BoltPattern, false);
            // Both lengths are computed once here because the pattern does not change during
            // checking.
            m_dfPlateBendingLength0 = getPlateBendingLength(BoltPattern, 0);
            m_dfPlateBendingLength1 = getPlateBendingLength(BoltPattern, 1);

			for(int nSide = 0; nSide < 2; nSide++)
			{
				if(nSide == 1)
					Report.AddChapter(Prompts.Instance["LEFT_SideCheck_Title"]);
				else
					Report.AddChapter(Prompts.Instance["RIGHT_SideCheck_Title"]);

				if(checkBolts4ColumnFlange_BeamSituation(Report, BoltPattern, nSide) == eJointStatus.eJDS_Fail)
					hr = eJointStatus.eJDS_Fail;
				
				if(checkPlate4ColumnFlange_BeamSituation(Report, BoltPattern, nSide) == eJointStatus.eJDS_Fail)
					hr = eJointStatus.eJDS_Fail;
			
                // Weld check for beam situation:
				if(checkWeld4ColumnFlange_BeamSituation(Report, true, nSide) == eJointStatus.eJDS_Fail)
					hr = eJointStatus.eJDS_Fail;         
				// The flange weld is checked after the web weld of the same side and adds its own
				// chapter.
				if(checkWeld4ColumnFlange_BeamSituation(Report, false, nSide) == eJointStatus.eJDS_Fail)
					hr = eJointStatus.eJDS_Fail;         
			}
		
			setConnectionCappacity(Report);  
 
			Report.GenerateShortReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".txt" );
			Report.GenerateDetailedReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".html" );
			
			return hr;
		}

		/// <summary>
		/// Checks the bolts as a moment end plate. Rows toward the top resist moment and the rest
		/// resist shear, with the lever arm between their centers taken from
		/// computeBoltData4ColumnFlange_BeamSituation. Both plies are the plate, and M, P and V go
		/// to the check together.
		/// </summary>
		private eJointStatus checkBolts4ColumnFlange_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr;			
			
			double[] dtwps = new double[2];
			dtwps[0] = m_dfPlateThickness;
			dtwps[1] = m_dfPlateThickness;
			
			double dfDistBtwWeightCenters;
			int nNumberOfMomentCapableBolts, nNumberOfShearCapableBolts;
			// Counts come back in bolts, not rows, and the distance is the lever arm between the
			// two group centers.
			computeBoltData4ColumnFlange_BeamSituation(BoltPattern,
														out dfDistBtwWeightCenters, 
														out nNumberOfMomentCapableBolts,
														out nNumberOfShearCapableBolts);


			Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);

			BoltStrengthCheck_MomentEndPlate BoltCheck = new BoltStrengthCheck_MomentEndPlate(NAJoints.FrontPlateSplice,
																							new UnitsManager(m_joint.Units),
																							Report,
																							m_NAStandard,
																							m_DesignSystem,
																							BoltPattern,
																							dtwps,
																							dfDistBtwWeightCenters,
																							nNumberOfMomentCapableBolts,
																							nNumberOfShearCapableBolts,
																							m_dfBoltFlangeDist,
                                                                                            false);
							
			BoltCheck.BoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));			
			BoltCheck.SecBeamWidth = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);

			// All three forces are checked at once. m_dfBoltFlangeDist comes from the last
			// computeJointSituation call.
			if(BoltCheck.Check(m_dfM, m_dfP, m_dfV) == CheckState.kOK)
				hr = eJointStatus.eJDS_OK;
			else
				hr = eJointStatus.eJDS_Fail;

			return hr;
		}

		/// <summary>
		/// Checks the plate against the flange force from
		/// computePlateForcesColumnFlange_BeamSituation, using the side's bending length. The face
		/// thickness indices are the reverse of the beam path: side 0 measures beam 1 against beam
		/// 0.
		/// </summary>
		private eJointStatus checkPlate4ColumnFlange_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_OK;		

            IProfType SecBeamProfType;
            double mainBeamFaceThickness;
			if(nSide == 0)
            {
				mainBeamFaceThickness = getMainBeamFaceThickness(1, 0);
				SecBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
            }
			else
            {
				mainBeamFaceThickness = getMainBeamFaceThickness(0, 1);
				SecBeamProfType = ((IBeam)m_joint.InputObjects[0]).getProfType();
            }

			double dfSecBeamProfDepth = SecBeamProfType.getGeometricalData(eProfCommonData.ePFCD_Depth);

			Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);		
			EndPlateStrengthCheck EndPlateCheck;

			double dfPlateForce4Checking; //l415(64)
			// The same flange force is used for the plate and for both welds of this side.
			dfPlateForce4Checking = computePlateForcesColumnFlange_BeamSituation(nSide);

			if(nSide == 0)
            {
				EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
														  Report,
														  m_NAStandard,
														  BoltPattern,
														  m_DesignSystem,
														  m_dfPlateThickness,
														  mainBeamFaceThickness,
														  m_dfPlateHeight,
														  m_dfPlateWidth,
														  m_PlateMaterial0,
                                                          dfSecBeamProfDepth);

				EndPlateCheck.ColumnSituation = true;
				// The bending length must already be set by the caller, as the check paths do
				// before their loops.
				EndPlateCheck.PlateBendingLength = m_dfPlateBendingLength0;

				if(EndPlateCheck.Check(dfPlateForce4Checking) == CheckState.kOK)
					hr = eJointStatus.eJDS_OK;
				else
					hr = eJointStatus.eJDS_Fail;
			}
			else
            {
				EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
														  Report,
														  m_NAStandard,
														  BoltPattern,
														  m_DesignSystem,
														  m_dfPlateThickness,
														  mainBeamFaceThickness,
														  m_dfPlateHeight,
														  m_dfPlateWidth,
														  m_PlateMaterial1,
                                                          dfSecBeamProfDepth);

				EndPlateCheck.ColumnSituation = true;
				EndPlateCheck.PlateBendingLength = m_dfPlateBendingLength1;

				if(EndPlateCheck.Check(dfPlateForce4Checking) == CheckState.kOK)
					hr = eJointStatus.eJDS_OK;
				else
					hr = eJointStatus.eJDS_Fail;
            }

			return hr;
		}

		/// <summary>
		/// Checks one weld per call, chosen by bCheckWeldOnWeb: either the web weld against the web
		/// thickness or the flange weld against the flange thickness. Both are loaded by the flange
		/// force of this side.
		/// </summary>
		private eJointStatus checkWeld4ColumnFlange_BeamSituation(JointDesignReport Report, bool bCheckWeldOnWeb, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_OK;		

			double dfWeldThicknessAtWeb = (double)Utils.getJointParameter(m_joint, "WeldThickAtWeb", Utils.getDefaultDBL("C800_Thickness"));
			double dfWeldThicknessAtFlange = (double)Utils.getJointParameter(m_joint, "WeldThickAtFlange", Utils.getDefaultDBL("C800_Thickness"));
			
			int nPlateNumber = 1;
			double[] dtwps = new double[2];
			double[] mWps = new double[2];

			dtwps[0] = m_dfPlateThickness;
            // The second ply follows the weld being checked.
            if(bCheckWeldOnWeb)
			    dtwps[1] = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_WebThickness);
            else
			    dtwps[1] = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_FlangeThickness);

			if(nSide == 0)
			{
				mWps[0] = m_PlateMaterial0.Fu;
				mWps[1] = m_BeamMaterial0.Fu;
			}
			else
			{
				mWps[0] = m_PlateMaterial1.Fu;
				mWps[1] = m_BeamMaterial1.Fu;
			}

			if(bCheckWeldOnWeb)
				Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);
			else
				Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);

			double dfWeldLengthOnFlange, dfWeldLengthOnWeb;
			// Both lengths are computed, and only the one matching the checked weld is used.
			getWeldLengths4Presize(out dfWeldLengthOnFlange, out dfWeldLengthOnWeb, nSide);
			WeldStrengthCheck WeldCheck;
			if(bCheckWeldOnWeb)
			{
				WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
																new UnitsManager(m_joint.Units),
																Report,
																m_NAStandard,
																m_DesignSystem,
																dfWeldLengthOnWeb,
																dfWeldThicknessAtWeb,
																m_dfFEXX,
																nPlateNumber,
																dtwps,
																mWps, 
																true);

			}
			else
			{
				WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
																new UnitsManager(m_joint.Units),
																Report,
																m_NAStandard,
																m_DesignSystem,
																dfWeldLengthOnFlange,
				                                                dfWeldThicknessAtFlange,
																m_dfFEXX,
																nPlateNumber,
																dtwps,
																mWps, 
																true);					
			}

            double dfPlateForce4Checking;//l415(64)[7.6.e.ii pg.372]
            dfPlateForce4Checking = computePlateForcesColumnFlange_BeamSituation(nSide);

			WeldCheck.doCheckMaxWeldSize = false;
			WeldCheck.StrengthCheck1Obj = true;
			// Tells the weld check it is loaded by the column-flange force rather than the
			// resultant used in the beam path.
			WeldCheck.ColumnFlangeSituation = true;
			if(WeldCheck.Check(dfPlateForce4Checking) == CheckState.kOK)
				hr = eJointStatus.eJDS_OK;
			else
				hr = eJointStatus.eJDS_Fail;

			return hr;
		}
		
		/// <summary>
		/// Column-flange presize driver. Each pass rebuilds the pattern from the joint and then,
		/// per side: presizes the bolts, recomputes both bending lengths from the possibly changed
		/// pattern, and presizes the plate and the two welds. The pass repeats while plate presize
		/// changes the thickness, and each pass writes the report files again.
		/// </summary>
		private eJointStatus presizeJoint4ColumnFlange_BeamSituation(RectangularBoltPattern BoltPattern)
		{
			eJointStatus rv = eJointStatus.eJDS_OK;			
			
			m_bRedoAllChecking = false;
			do
			{
				m_bRedoAllChecking = false;
				rv = eJointStatus.eJDS_OK;	
				// Despite its name, this is the report that is generated as the final output of
				// the pass.
				JointDesignReport TempReport = new JointDesignReport(new UnitsManager(m_joint.Units));
				TempReport.Name = Prompts.Instance["FrontPlateSplice_ReportTitle"];

				setInputBeamData(TempReport);
				
				// The pattern passed in is replaced, so each pass starts from the joint's current
				// parameters.
				getBoltPattern(out BoltPattern, false);

				for(int nSide = 0; nSide < 2; nSide++)
				{
					if(nSide == 1)
						TempReport.AddChapter(Prompts.Instance["LEFT_SideCheck_Title"]);
					else
						TempReport.AddChapter(Prompts.Instance["RIGHT_SideCheck_Title"]);

					//Bolt presize
					if(presizeBolts4ColumnFlange_BeamSituation(TempReport, ref BoltPattern, nSide) == eJointStatus.eJDS_Fail)
						rv = eJointStatus.eJDS_Fail;
				
					//Plate presize
					m_dfPlateBendingLength0 = getPlateBendingLength(BoltPattern, 0);
					// Both lengths are refreshed after each side's bolt presize because a restore
					// there can change the row count.
					m_dfPlateBendingLength1 = getPlateBendingLength(BoltPattern, 1);
					if(presizePlate4ColumnFlange_BeamSituation(TempReport, BoltPattern, nSide) == eJointStatus.eJDS_Fail)
						rv = eJointStatus.eJDS_Fail;

					//Weld presize
					if(presizeWeld4ColumnFlange_BeamSituation(TempReport, true, nSide) == eJointStatus.eJDS_Fail)
						rv = eJointStatus.eJDS_Fail;
					
					// The flange weld is presized after the web weld, and each call reads the weld
					// sizes from the joint afresh.
					if(presizeWeld4ColumnFlange_BeamSituation(TempReport, false, nSide) == eJointStatus.eJDS_Fail)
						rv = eJointStatus.eJDS_Fail;
				}
			
            	setConnectionCappacity(TempReport);  
 
				TempReport.GenerateShortReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".txt" );
				TempReport.GenerateDetailedReport( m_joint.GetModuleOutputFileName((INodeStressAppModule)this) + ".html" );

			}while(  m_bRedoAllChecking );

			return rv;
		}

		/// <summary>
		/// Moment end plate version of bolt presize, with the same diameter stepping, restore and
		/// report transfer as the beam path. The moment and shear bolt counts and the lever arm are
		/// computed once from the incoming pattern; the loop changes only the diameter, which does
		/// not enter the row distances.
		/// </summary>
		private eJointStatus presizeBolts4ColumnFlange_BeamSituation(JointDesignReport Report, ref RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_Fail;	
			int oldNoLinesGr1 = (int)Utils.getJointParameter(m_joint, "NoLinesGr1", 2);		
			double oldBoltDiameter = m_dfBoltDiameter;
			string oldBoltStandard = (string)Utils.getJointParameter(m_joint, "BoltsStandard", Utils.getDefaultSTR("C401_Norm"));
			string sBoltSet = (string)Utils.getJointParameter(m_joint, "BoltsSet", Utils.getDefaultSTR("C401_Garnitur"));
			string sBoltMaterial = (string)Utils.getJointParameter(m_joint, "BoltsMaterial", Utils.getDefaultSTR("C401_Material"));
			bool bBoltSeriesAvailable = true;	

			double[] dtwps = new double[2];
			dtwps[0] = m_dfPlateThickness;
			dtwps[1] = m_dfPlateThickness;

			// Taken once, since the beam does not change between tries.
			double dfSecBeamWidth = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);

			double dfDistBtwWeightCenters;
			int nNumberOfMomentCapableBolts, nNumberOfShearCapableBolts;
			computeBoltData4ColumnFlange_BeamSituation(BoltPattern,
														out dfDistBtwWeightCenters, 
														out nNumberOfMomentCapableBolts,
														out nNumberOfShearCapableBolts);

			JointDesignReport TempReport = new JointDesignReport(new UnitsManager(m_joint.Units));
			TempReport.Name = Prompts.Instance["CurrentReport"];

			// Stops when a check passes or the bolt series has no larger size.
			while(hr != eJointStatus.eJDS_OK && bBoltSeriesAvailable != false)
			{
				getBoltPattern(out BoltPattern, false);

				TempReport.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
				TempReport.ConnectionCapacity.resetValues();
				BoltStrengthCheck_MomentEndPlate BoltCheck = new BoltStrengthCheck_MomentEndPlate(NAJoints.FrontPlateSplice,
																								new UnitsManager(m_joint.Units),
																								TempReport,
																								m_NAStandard,
																								m_DesignSystem,
																								BoltPattern,
																								dtwps,
																								dfDistBtwWeightCenters,
																								nNumberOfMomentCapableBolts,
																								nNumberOfShearCapableBolts,
																								m_dfBoltFlangeDist,
                                                                                                false);

				BoltCheck.BoltStandard = oldBoltStandard;
				BoltCheck.SecBeamWidth = dfSecBeamWidth;
				
				// M, P and V are checked together on each try.
				hr = (BoltCheck.Check(m_dfM, m_dfP, m_dfV) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail);

				if(hr != eJointStatus.eJDS_OK)
				{					
					
					// Next size in the series; it is stored in the joint and in the field so that
					// the rebuilt pattern uses it.
					BoltPattern.BoltDiameter = Utils.getNextAvailableBoltDiameter(oldBoltStandard, sBoltSet, sBoltMaterial, m_dfBoltDiameter, out bBoltSeriesAvailable);

					m_joint.SetJointParam(BoltPattern.BoltDiameter, "BoltsDiameter");
					m_dfBoltDiameter = BoltPattern.BoltDiameter;
				}
			}

			if(hr != eJointStatus.eJDS_OK)
			{
				// Restores the original diameter and row count, then checks once more for the
				// report.
				m_joint.SetJointParam(oldBoltDiameter, "BoltsDiameter");
				m_dfBoltDiameter = oldBoltDiameter;
				m_joint.SetJointParam(oldNoLinesGr1, "NoLinesGr1");								

				BoltPattern.BoltDiameter = m_dfBoltDiameter;
				getBoltPattern(out BoltPattern, false);

				TempReport.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
				TempReport.ConnectionCapacity.resetValues();
				BoltStrengthCheck_MomentEndPlate BoltCheck = new BoltStrengthCheck_MomentEndPlate(NAJoints.FrontPlateSplice,
																								new UnitsManager(m_joint.Units),
																								TempReport,
																								m_NAStandard,
																								m_DesignSystem,
																								BoltPattern,
																								dtwps,
																								dfDistBtwWeightCenters,
																								nNumberOfMomentCapableBolts,
																								nNumberOfShearCapableBolts,
																								m_dfBoltFlangeDist,
                                                                                                false);

				BoltCheck.BoltStandard = oldBoltStandard;
				BoltCheck.SecBeamWidth = dfSecBeamWidth;
				
				hr = (BoltCheck.Check(m_dfM, m_dfP, m_dfV) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail);
			}
			else
			{
				// Keeps the passing diameter in the field and in the joint.
				m_dfBoltDiameter = BoltPattern.BoltDiameter;
				m_joint.SetJointParam(m_dfBoltDiameter, "BoltsDiameter");
			}

			Report.ConnectionCapacity.setNecessaryValuesFrom(TempReport.ConnectionCapacity);
			Report.AddChapter(Prompts.Instance["JCheck_BoltChecking"]);
			Report.Chapter[Report.Chapter.Length-1] = TempReport.Chapter[TempReport.Chapter.Length-1];
			return hr;
		}

		/// <summary>
		/// Same stepping as plate presize in the beam path, but loaded by the flange force of this
		/// side, with the column situation and the side's bending length set on the check.
		/// </summary>
		private eJointStatus presizePlate4ColumnFlange_BeamSituation(JointDesignReport Report, RectangularBoltPattern BoltPattern, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_NoResult;	

			double dfOldPlateThickness = m_dfPlateThickness;
			double mainBeamFaceThickness, dfSecBeamProfDepth;
			IProfType SecBeamProfType;

			//Force computation
			double dfPlateLoad;
			// Computed once; it depends on M, P and beam geometry, not on the plate thickness.
			dfPlateLoad = computePlateForcesColumnFlange_BeamSituation(nSide);
			
			Material mWp;
			if(nSide == 0)
			{
				mWp = m_PlateMaterial0;
				SecBeamProfType = ((IBeam)m_joint.InputObjects[1]).getProfType();
				mainBeamFaceThickness = getMainBeamFaceThickness(1, 0);
			}
			else
			{
				mWp = m_PlateMaterial1;
				SecBeamProfType = ((IBeam)m_joint.InputObjects[0]).getProfType();				
				mainBeamFaceThickness = getMainBeamFaceThickness(0, 1);
			}

			dfSecBeamProfDepth = SecBeamProfType.getGeometricalData(eProfCommonData.ePFCD_Depth);

			JointDesignReport TempReport = new JointDesignReport(new UnitsManager(m_joint.Units));
			TempReport.Name = Prompts.Instance["CurrentReport"];
			// At most ten attempts, each adding one step to the thickness after a failure.
			for(int i = 0; hr != eJointStatus.eJDS_OK && i < 10; i++)
			{
				TempReport.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);		
				TempReport.ConnectionCapacity.resetValues();
				EndPlateStrengthCheck EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
																				TempReport,
																				m_NAStandard,
																				BoltPattern,
																				m_DesignSystem,
																				m_dfPlateThickness,
																				mainBeamFaceThickness,
																				m_dfPlateHeight,
																				m_dfPlateWidth,
																				mWp,
                                                                                dfSecBeamProfDepth);

				// The column situation and bending length are set on every attempt because each
				// attempt builds a new check object.
				EndPlateCheck.ColumnSituation = true;
				if(nSide == 0)
					EndPlateCheck.PlateBendingLength = m_dfPlateBendingLength0;
				else
					EndPlateCheck.PlateBendingLength = m_dfPlateBendingLength1;

				hr = (EndPlateCheck.Check(dfPlateLoad) == CheckState.kOK) ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
                if(hr != eJointStatus.eJDS_OK)
                {
					if((int)m_DesignSystem == (int)DesignSystem.Metric)
						m_dfPlateThickness += 1.0;
					else
						m_dfPlateThickness += 1.5875;
                }
			}

			if(hr != eJointStatus.eJDS_OK)
			{
				// The field was raised in place, so it is reset along with the joint parameter.
				m_joint.SetJointParam(dfOldPlateThickness, "PlateThickness");
				m_dfPlateThickness = dfOldPlateThickness;
				TempReport.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);		
				TempReport.ConnectionCapacity.resetValues();
				EndPlateStrengthCheck EndPlateCheck = new EndPlateStrengthCheck(new UnitsManager(m_joint.Units),
																				TempReport,
																				m_NAStandard,
																				BoltPattern,
																				m_DesignSystem,
																				m_dfPlateThickness,
																				mainBeamFaceThickness,
																				m_dfPlateHeight,
																				m_dfPlateWidth,
																				mWp,
                                                                                dfSecBeamProfDepth);
				EndPlateCheck.ColumnSituation = true;
				if(nSide == 0)
					EndPlateCheck.PlateBendingLength = m_dfPlateBendingLength0;
				else
					EndPlateCheck.PlateBendingLength = m_dfPlateBendingLength1;

				hr = EndPlateCheck.Check(dfPlateLoad) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
			}
			else
			{
				// A changed thickness requests a new pass of the whole driver.
				m_joint.SetJointParam(m_dfPlateThickness, "PlateThickness");
				if(!Utils.Equals(m_dfPlateThickness, dfOldPlateThickness))
					m_bRedoAllChecking = true;
			}

			Report.ConnectionCapacity.setNecessaryValuesFrom(TempReport.ConnectionCapacity);
			Report.AddChapter(Prompts.Instance["JCheck_PlateChecking"]);
			Report.Chapter[Report.Chapter.Length-1] = TempReport.Chapter[TempReport.Chapter.Length-1];
			return hr;
		}
		
		/// <summary>
		/// Presizes one weld per call. The minimum from V lifts both local sizes, but after
		/// failures only the weld being checked is raised, and only its joint parameter is written
		/// or restored.
		/// </summary>
		private eJointStatus presizeWeld4ColumnFlange_BeamSituation(JointDesignReport Report, bool bCheckWeldOnWeb, int nSide)
		{
			eJointStatus hr = eJointStatus.eJDS_NoResult;	

			double dfWeldThicknessAtWeb = (double)Utils.getJointParameter(m_joint, "WeldThickAtWeb", Utils.getDefaultDBL("C800_Thickness"));
			double dfWeldThicknessAtFlange = (double)Utils.getJointParameter(m_joint, "WeldThickAtFlange", Utils.getDefaultDBL("C800_Thickness"));
			double dfOldWeldThicknessAtWeb = dfWeldThicknessAtWeb;
			double dfOldWeldThicknessAtFlange = dfWeldThicknessAtFlange;
			
			double dfPlateLoad;
			// Flange force of this side; it stays fixed across the attempts.
			dfPlateLoad = computePlateForcesColumnFlange_BeamSituation(nSide);

			double dfWeldLengthOnFlange, dfWeldLengthOnWeb;
			getWeldLengths4Presize(out dfWeldLengthOnFlange, out dfWeldLengthOnWeb, nSide);
				
			int nPlateNumber = 1;		
			
			double[] dtwps = new double[2];
			double[] mWps = new double[2];

			dtwps[0] = m_dfPlateThickness;
            if(bCheckWeldOnWeb)
			    dtwps[1] = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_WebThickness);
            else
			    dtwps[1] = ((IBeam)m_joint.InputObjects[nSide]).getProfType().getGeometricalData(eProfCommonData.ePFCD_FlangeThickness);

			if(nSide == 0)
			{
				mWps[0] = m_PlateMaterial0.Fu;
				mWps[1] = m_BeamMaterial0.Fu;
			}
			else
			{
				mWps[0] = m_PlateMaterial1.Fu;
				mWps[1] = m_BeamMaterial1.Fu;
			}

			double dfWw1Min = 0.0;
			double phyW;
			if(m_NAStandard == NAStandard.LRFD)
			{
				phyW = 0.75;
				// Same minimum as in the beam path, with cos(π/4) in place of cos 45°.
				dfWw1Min = m_dfV/(phyW*nPlateNumber*0.6*m_dfFEXX*Math.Cos(Math.PI/4)*dfWeldLengthOnWeb); //l415(49) page 3-68
			}
			else
			{
				double OmegaW = 2.0;
				dfWw1Min = m_dfV/(nPlateNumber*0.6*m_dfFEXX*Math.Cos(Math.PI/4)*dfWeldLengthOnWeb/OmegaW); //l415(32) page 3-62
			}

			if(dfWeldThicknessAtWeb < dfWw1Min)
				dfWeldThicknessAtWeb = dfWw1Min;
			if(dfWeldThicknessAtFlange < dfWw1Min)
				dfWeldThicknessAtFlange = dfWw1Min;

			JointDesignReport TempReport = new JointDesignReport(new UnitsManager(m_joint.Units));
			TempReport.Name = Prompts.Instance["CurrentReport"];

			int i;
			// At most ten attempts.
			for(i = 0; hr != eJointStatus.eJDS_OK && i < 10; i++)
			{
				TempReport.ConnectionCapacity.resetValues();

				WeldStrengthCheck WeldCheck;
				if(bCheckWeldOnWeb)
				{
					TempReport.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);	
					WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
													  new UnitsManager(m_joint.Units),
													  TempReport,
													  m_NAStandard,
													  m_DesignSystem,
													  dfWeldLengthOnWeb,
													  dfWeldThicknessAtWeb,
													  m_dfFEXX,
													  nPlateNumber,
													  dtwps,
													  mWps, 
													  true);
				}
				else
				{
					TempReport.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);	
					WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
													  new UnitsManager(m_joint.Units),
													  TempReport,
													  m_NAStandard,
													  m_DesignSystem,
													  dfWeldLengthOnFlange,
													  dfWeldThicknessAtFlange,
													  m_dfFEXX,
													  nPlateNumber,
													  dtwps,
													  mWps, 
													  true);
				}

				WeldCheck.doCheckMaxWeldSize = false;
				WeldCheck.StrengthCheck1Obj = true;
				WeldCheck.ColumnFlangeSituation = true;
			
				hr = WeldCheck.Check(dfPlateLoad) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
                if(hr != eJointStatus.eJDS_OK)
                {
					// Only the weld being checked is raised, by 1.0 in metric units and 1.5875
					// otherwise.
					if(!bCheckWeldOnWeb)
					{
						if((int)m_DesignSystem == (int)DesignSystem.Metric)
							dfWeldThicknessAtFlange += 1.0;
                        else
							dfWeldThicknessAtFlange += 1.5875;
					}
					else
					{
						if((int)m_DesignSystem == (int)DesignSystem.Metric)
							dfWeldThicknessAtWeb += 1.0;
						else
							dfWeldThicknessAtWeb += 1.5875;
					}
                }
			}

			if(hr != eJointStatus.eJDS_OK)
			{
				// Only the checked weld's parameter is restored; the other weld keeps whatever its
				// own call set.
				if(bCheckWeldOnWeb)
					m_joint.SetJointParam(dfOldWeldThicknessAtWeb, "WeldThickAtWeb");
				else
					m_joint.SetJointParam(dfOldWeldThicknessAtFlange, "WeldThickAtFlange");

				TempReport.ConnectionCapacity.resetValues();
				// On failure the scratch report gets a general weld chapter followed by the web or
				// flange chapter. Only that last chapter is copied to Report.
				TempReport.AddChapter(Prompts.Instance["JCheck_WeldChecking"]);	
				WeldStrengthCheck WeldCheck;
				if(bCheckWeldOnWeb)
				{
					TempReport.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);	
					WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
													  new UnitsManager(m_joint.Units),
													  TempReport,
													  m_NAStandard,
													  m_DesignSystem,
													  dfWeldLengthOnWeb,
													  dfOldWeldThicknessAtWeb,
													  m_dfFEXX,
													  nPlateNumber,
													  dtwps,
													  mWps, 
													  true);
				}
				else
				{
					TempReport.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);	
					WeldCheck = new WeldStrengthCheck(NAJoints.FrontPlateSplice,
													  new UnitsManager(m_joint.Units),
													  TempReport,
													  m_NAStandard,
													  m_DesignSystem,
													  dfWeldLengthOnFlange,
													  dfOldWeldThicknessAtFlange,
													  m_dfFEXX,
													  nPlateNumber,
													  dtwps,
													  mWps, 
													  true);
				}
				
				WeldCheck.doCheckMaxWeldSize = false;
				WeldCheck.StrengthCheck1Obj = true;
				WeldCheck.ColumnFlangeSituation = true;
				hr = WeldCheck.Check(dfPlateLoad) == CheckState.kOK ? eJointStatus.eJDS_OK : eJointStatus.eJDS_Fail;
			}
			else
			{
				// On success only the checked weld's size is written to the joint.
				if(bCheckWeldOnWeb)
					m_joint.SetJointParam(dfWeldThicknessAtWeb, "WeldThickAtWeb");
				else
					m_joint.SetJointParam(dfWeldThicknessAtFlange, "WeldThickAtFlange");
			}

			Report.ConnectionCapacity.setNecessaryValuesFrom(TempReport.ConnectionCapacity);
			// The slot chapter carries the web or flange title, matching the copied chapter.
			if(bCheckWeldOnWeb)
				Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnWeb"]);
			else
				Report.AddChapter(Prompts.Instance["JCheck_WeldCheckingOnFlange"]);
			Report.Chapter[Report.Chapter.Length-1] = TempReport.Chapter[TempReport.Chapter.Length-1];
			return hr;
		}

		private double computePlateForcesColumnFlange_BeamSituation(int nIndex)
		{
			IBeam bm = (IBeam)m_joint.InputObjects[nIndex];

			double dfProfileDepth = bm.getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);
			double dfFlangeThickness = bm.getProfType().getGeometricalData(eProfCommonData.ePFCD_FlangeThickness);
			// Measured height along global Z, which can differ from the profile depth when the
			// beam is turned. Example: height 200, depth 400 and flange 20 scale the flange to 10.
			double dfBeamHeightAccordingToPlateDir = computeBeamHeightAccordingToPlateDir(nIndex);
			double dfScaledFlangeThickness = dfFlangeThickness * (dfBeamHeightAccordingToPlateDir / dfProfileDepth);

			double dfLeverArm = 0.0;
			// Type letter from Utils; it picks the lever arm rule below.
			string sType = Utils.getBeamType(bm);
			if(sType != "T" && sType != "W")
				dfLeverArm = dfBeamHeightAccordingToPlateDir - 2.0 * (dfScaledFlangeThickness / 2.0);
			else
				dfLeverArm = dfBeamHeightAccordingToPlateDir - dfScaledFlangeThickness / 2.0;

			return m_dfM * 1000.0 / dfLeverArm + m_dfP / 2.0;
		}
		
		/// <summary>
		/// Flags the column-flange situation when the bolt rows do not fit the height of beam 0
		/// along the plate direction. It measures the span between the first and last rows and a
		/// start distance. The flag is set when the span, or the span plus the start distance,
		/// exceeds that height, or when the start distance is negative.
		/// </summary>
		private void computeJointSituation()
		{
			m_bColumnFlange_BeamSituation = false;
			RectangularBoltPattern BoltPattern;
			getBoltPattern(out BoltPattern, false);

			// The default bolt diameter, not the current one, sets the default start distance.
			double dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");

			double dfSecBeamProfDepth = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);
            // The default start distance is three default bolt diameters, rounded up with a
            // unit-dependent step. The default row spacing leaves that distance at the top and
            // bottom of beam 0.
            double dfDefaultStartDist = Utils.roundValueUp(3 * dfDefaultBoltDiameter,Utils.getUnitDependentValue(m_joint,5,6.35));
			double dfDefaultRowSpacing = dfSecBeamProfDepth - (2 * dfDefaultStartDist);

			// Layout parameters, read with the same defaults that getBoltPattern uses.
			int nDistToPrevBolt = (int)Utils.getJointParameter(m_joint, "DistToPrevBolt", 1);
			int nCenterGr1 = (int)Utils.getJointParameter(m_joint, "CenterGr1", 0);
			int nNoLinesGr1 = (int)Utils.getJointParameter(m_joint, "NoLinesGr1", 2);
			int nNoLinesGr2 = (int)Utils.getJointParameter(m_joint, "NoLinesGr2", 0);
			int nNoLinesGr3 = (int)Utils.getJointParameter(m_joint, "NoLinesGr3", 0);
			double dfStartDist1 = (double)Utils.getJointParameter(m_joint, "VertStartDistGr1", dfDefaultStartDist);
			double dfStartDist2 = (double)Utils.getJointParameter(m_joint, "VertStartDistGr2", dfDefaultStartDist);
			double dfStartDist3 = (double)Utils.getJointParameter(m_joint, "VertStartDistGr3", dfDefaultStartDist);
			double dfRowSpacingGr1 = (double)Utils.getJointParameter(m_joint, "VertIntermDistGr1", dfDefaultRowSpacing);
			double mainBeamHeight = computeBeamHeightAccordingToPlateDir(0);

			// A centered first group takes its start distance from the beam height. Example:
			// height 400 with three rows at 100 gives 400 - 200 = 200.
			if(nCenterGr1 == 1 && nNoLinesGr1 != 0)
				dfStartDist1 = mainBeamHeight - (nNoLinesGr1 - 1) * dfRowSpacingGr1;

			double dfValueBetweenSecBeamEdgeAndColumnFlange = 0.0;
			// With distances measured from the previous row, the start distance of the first group
			// that has rows is used.
			if(nDistToPrevBolt == 1)//first bolt row offset
            {	
				if(nNoLinesGr1 != 0)
					dfValueBetweenSecBeamEdgeAndColumnFlange = dfStartDist1;
				else if(nNoLinesGr2 != 0)
					dfValueBetweenSecBeamEdgeAndColumnFlange = dfStartDist2;
				else
					dfValueBetweenSecBeamEdgeAndColumnFlange = dfStartDist3;
            }
			else
			{
				// the smalest one should be considered: l415(68), page 
				dfValueBetweenSecBeamEdgeAndColumnFlange = double.MaxValue;
				// Otherwise the start of the first group that has rows is compared with MaxValue.
				// With no rows at all it stays MaxValue, so the sum below exceeds the height and
				// the situation is flagged.
				if(nNoLinesGr1 != 0)
					dfValueBetweenSecBeamEdgeAndColumnFlange = Math.Min(dfStartDist1, dfValueBetweenSecBeamEdgeAndColumnFlange);
                else
				{
					if(nNoLinesGr2 != 0)
						dfValueBetweenSecBeamEdgeAndColumnFlange = Math.Min(dfStartDist2, dfValueBetweenSecBeamEdgeAndColumnFlange);
					else if(nNoLinesGr3 != 0)
						dfValueBetweenSecBeamEdgeAndColumnFlange = Math.Min(dfStartDist3, dfValueBetweenSecBeamEdgeAndColumnFlange);
				}
			}

			//Compute distance from the bolt nearest to the column flange to column flange
			double dfPlateMiddleToMinBoltSpace = 0.0;
			// Skips the first and last entries, which run from the plate edges to the outer rows,
			// so the sum is the span between the first and last rows.
			for(int i = 1; i < BoltPattern.IntermedDistRows.Length - 1; i++)
				dfPlateMiddleToMinBoltSpace += BoltPattern.IntermedDistRows[i];

			// Any one of the three conditions is enough to flag the situation.
			if(
                dfPlateMiddleToMinBoltSpace > mainBeamHeight || (dfPlateMiddleToMinBoltSpace + dfValueBetweenSecBeamEdgeAndColumnFlange) > mainBeamHeight ||
                (
				dfValueBetweenSecBeamEdgeAndColumnFlange < 0.0
				)
			  )
			{
				// Example: height 400, span 200 and start 250 give 450, which exceeds 400, so the
				// situation is flagged. The flange distance is then min(250, |400 - 200| / 2) =
				// 100.
				m_dfBoltFlangeDist = Math.Min(Math.Abs(dfValueBetweenSecBeamEdgeAndColumnFlange), Math.Abs((mainBeamHeight-dfPlateMiddleToMinBoltSpace)/2));
				m_bColumnFlange_BeamSituation = true;
			}
		}
		
		/// <summary>
		/// Builds the rectangular bolt pattern from joint parameters: the total rows of all three
		/// groups, twice NoBoltsPerSide bolts per row, and m_dfBoltDiameter. Row entries run from
		/// the top plate edge to the first row, between rows, and from the last row to the bottom
		/// edge, so they sum to the plate height. Column entries are the two edge offsets with the
		/// gauge and horizontal spacings between them.
		/// </summary>
		private void getBoltPattern(out RectangularBoltPattern BoltPattern, bool bIncreaseNumberOfRows)
		{	
			double dfBoltDiameter = m_dfBoltDiameter;
			double dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");
			// Depth and width of beam 0 drive the default spacing and the type 1 column offsets.
			double dfSecBeamProfDepth = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);
			double dfSecBeamProfWidth = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);
			double dfDefaultStartDist = Utils.roundValueUp(3 * dfDefaultBoltDiameter,Utils.getUnitDependentValue(m_joint,5,6.35));
			double dfDefaultRowSpacing = dfSecBeamProfDepth - (2 * dfDefaultStartDist);

			// The default spacing has a floor of 40. Example: depth 100 with start 40 would give
			// 20, which becomes 40.
			if(dfDefaultRowSpacing < 40.0)
				dfDefaultRowSpacing = 40.0;

			int nNoLinesGr1 = (int)Utils.getJointParameter(m_joint, "NoLinesGr1", 2);
			int nNoLinesGr2 = (int)Utils.getJointParameter(m_joint, "NoLinesGr2", 0);
			int nNoLinesGr3 = (int)Utils.getJointParameter(m_joint, "NoLinesGr3", 0);

			// Start distances and spacings of all three groups, each defaulting to the values
			// derived above.
			double dfStartDist1 = (double)Utils.getJointParameter(m_joint, "VertStartDistGr1", dfDefaultStartDist);
			double dfStartDist2 = (double)Utils.getJointParameter(m_joint, "VertStartDistGr2", dfDefaultStartDist);
			double dfStartDist3 = (double)Utils.getJointParameter(m_joint, "VertStartDistGr3", dfDefaultStartDist);

			double dfRowSpacingGr1 = (double)Utils.getJointParameter(m_joint, "VertIntermDistGr1", dfDefaultRowSpacing);
			double dfRowSpacingGr2 = (double)Utils.getJointParameter(m_joint, "VertIntermDistGr2", dfDefaultRowSpacing);
			double dfRowSpacingGr3 = (double)Utils.getJointParameter(m_joint, "VertIntermDistGr3", dfDefaultRowSpacing);

			// Bolts per row is twice the per-side parameter; 2 per side gives 4.
			int nNoBoltsPerSide = 2 * (int)Utils.getJointParameter(m_joint, "NoBoltsPerSide", 1);
			int nDistToPrevBolt = (int)Utils.getJointParameter(m_joint, "DistToPrevBolt", 1);
			int nCenterGr1 = (int)Utils.getJointParameter(m_joint, "CenterGr1", 0);
			int nBoltDistFrom = (int)Utils.getJointParameter(m_joint, "BoltDistFrom", 0);
			// Gauge between the two inner columns and spacing between neighboring columns, with
			// 120 and 50 as defaults.
			double dfGaugeDist = (double)Utils.getJointParameter(m_joint, "GaugeDist", 120.0);
			double dfHorizIntermDist = (double)Utils.getJointParameter(m_joint, "HorizIntermDist", 50.0);
            int nPlateType = (int)Utils.getJointParameter(m_joint, "PlateType", 0);
			double dfProjTop = (double)Utils.getJointParameter(m_joint, "ProjTop", 15.0);
			double dfProjLeft = (double)Utils.getJointParameter(m_joint, "ProjLeft", 15.0);
			double dfProjRight = (double)Utils.getJointParameter(m_joint, "ProjRight", 15.0);

			BoltPattern = new RectangularBoltPattern(m_DesignSystem, nNoLinesGr1+nNoLinesGr2+nNoLinesGr3, nNoBoltsPerSide, dfBoltDiameter, 2);

			int nCounter = 0;
			// The buffer holds the row distances plus the closing edge entry, so more than 19 rows
			// in total would overrun it.
			double[] dfTemp = new double[20];
			
			// Mode one: each group's start distance is measured from the previous row. Example:
			// Gr1 with two rows, start 40, spacing 100, ProjTop 15 and plate height 200 gives 55,
			// 100 and a closing 45. A pattern with no rows also takes this branch and yields a
			// single entry equal to the plate height.
			if(nDistToPrevBolt == 1 || (nNoLinesGr1 == 0 && nNoLinesGr2 == 0 && nNoLinesGr3 == 0))
			{
				// Centered first group: its rows sit in the middle of the plate, shifted down by
				// ProjTop.
				double dfPlateHeigthTemp = (nNoLinesGr1 - 1) * dfRowSpacingGr1;
				if(nCenterGr1 == 0 && nNoLinesGr1 > 0)
					dfTemp[nCounter++] = dfStartDist1 + dfProjTop;
				else if(nNoLinesGr1 > 0)
					dfTemp[nCounter++] = (m_dfPlateHeight - dfPlateHeigthTemp)/2 + dfProjTop;
							
				for(int i = 0; i < nNoLinesGr1-1; i++)
					dfTemp[nCounter++] = dfRowSpacingGr1;

				if(nNoLinesGr2 > 0)
				{
					dfTemp[nCounter++] = dfStartDist2;
					for(int i = 0; i < nNoLinesGr2-1; i++)
						dfTemp[nCounter++] = dfRowSpacingGr2;
				}
				if(nNoLinesGr3 > 0)
				{
					dfTemp[nCounter++] = dfStartDist3;
					for(int i = 0; i < nNoLinesGr3-1; i++)
						dfTemp[nCounter++] = dfRowSpacingGr3;
				}

				dfPlateHeigthTemp = 0.0;
				for(int i = 0; i < nCounter; i++)
					dfPlateHeigthTemp += dfTemp[i];
			
				// The closing entry makes the entries sum to the plate height.
				dfTemp[nCounter++] = m_dfPlateHeight - dfPlateHeigthTemp;
			}
			else
			{
				// Mode two: every group start is measured from the plate top plus ProjTop. The
				// absolute positions are sorted and turned back into gaps, and unused slots hold
				// MaxValue so that they sort last. Example: Gr1 rows at 55 and 155 and one Gr2 row
				// with start 80 at 95 sort to 55, 95, 155, giving 55, 40, 60 and a closing 45 for
				// height 200.
				double[] dfTemp1 = new double[30];
				int i;
				for(i = 0; i < 30; i++)
					dfTemp1[i] = double.MaxValue;

				double currentDist = 0.0;
				double dfPlateHeigthTemp = (nNoLinesGr1 - 1) * dfRowSpacingGr1;
				if(nCenterGr1 == 0 && nNoLinesGr1 > 0)
				{
					dfTemp1[nCounter++] = dfStartDist1 + dfProjTop;
					currentDist = dfTemp1[0];
				}
				else if(nNoLinesGr1 > 0)
				{
					dfTemp1[nCounter++] = (m_dfPlateHeight - dfPlateHeigthTemp)/2 + dfProjTop;
					currentDist = dfTemp1[0];
				}
							
				for(i = 0; i < nNoLinesGr1-1; i++)
				{
					dfTemp1[nCounter++] = dfRowSpacingGr1 + currentDist;
					currentDist += dfRowSpacingGr1;
				}

				if(nNoLinesGr2 > 0)
				{
					dfTemp1[nCounter++] = dfStartDist2 + dfProjTop;
					currentDist = dfStartDist2 + dfProjTop;
					for(i = 0; i < nNoLinesGr2-1; i++)
					{
						dfTemp1[nCounter++] = dfRowSpacingGr2 + currentDist;
						currentDist += dfRowSpacingGr2;
					}
				}
				if(nNoLinesGr3 > 0)
				{
					dfTemp1[nCounter++] = dfStartDist3 + dfProjTop;
					currentDist = dfStartDist3 + dfProjTop;
					for(i = 0; i < nNoLinesGr3-1; i++)
					{
						dfTemp1[nCounter++] = dfRowSpacingGr3 + currentDist;
						currentDist += dfRowSpacingGr3;
                    }
				}

				Array.Sort(dfTemp1);

				dfTemp[0] = dfTemp1[0];
				for(i = 1; i < nCounter; i++)
					dfTemp[i] = dfTemp1[i] - dfTemp1[i-1];

				// At least one row exists here, because the case with no rows goes through the
				// first branch.
				dfTemp[nCounter] = m_dfPlateHeight - dfTemp1[nCounter-1];
				nCounter++;
			}

			for(int i = 0; i < nCounter; i++)
				BoltPattern.IntermedDistRows[i] = dfTemp[i];

			// BoltDistFrom 1 reverses the entries, so the layout is measured from the other plate
			// edge.
			if(nBoltDistFrom == 1)
				Array.Reverse(BoltPattern.IntermedDistRows, 0, BoltPattern.IntermedDistRows.Length);


			// Span between the outer columns: the gauge plus (bolts per row - 2) horizontal
			// spacings. Example: 4 per row, gauge 120 and spacing 50 give 220; a plate width of
			// 260 then leaves 20 at each edge.
			double dfIntermDist = dfGaugeDist + ((2*nNoBoltsPerSide/2)-2)*dfHorizIntermDist;
			double dfPlateWidthOffset = 0.0;
			double dfPlateWidthOffset1 = 0.0;
			// Types other than 1 center the columns on the plate width, recomputed here. Type 1
			// centers them on the width of beam 0 and adds the left and right projections.
			if(nPlateType != 1)
			{
				computePlateWidth4Presize();
				dfPlateWidthOffset = (m_dfPlateWidth - dfIntermDist)/2;
				dfPlateWidthOffset1 = dfPlateWidthOffset;
			}
			else
			{
				// The edge offsets can differ here when the two projections differ.
				dfPlateWidthOffset = (dfSecBeamProfWidth - dfIntermDist)/2 + dfProjLeft;
                dfPlateWidthOffset1 = (dfSecBeamProfWidth - dfIntermDist)/2 + dfProjRight;
			}

			BoltPattern.ehL = dfPlateWidthOffset;
			BoltPattern.ehR = dfPlateWidthOffset1;

			nCounter = 0;
			// Column entries in order: left edge, spacings, gauge, spacings, right edge. With 4
			// per row: 20, 50, 120, 50, 20.
			BoltPattern.IntermedDistCols[nCounter++] = dfPlateWidthOffset;//first column
			for(int i = 1; i < nNoBoltsPerSide/2; i++)
				BoltPattern.IntermedDistCols[nCounter++] = dfHorizIntermDist;

			BoltPattern.IntermedDistCols[nCounter++] = dfGaugeDist;

			for(int i = 1; i < nNoBoltsPerSide/2; i++)
				BoltPattern.IntermedDistCols[nCounter++] = dfHorizIntermDist;

			BoltPattern.IntermedDistCols[nCounter++] = dfPlateWidthOffset1;//last column

			for(int j = 0; j < 2; j++)
			{
				// Both hole entries are round holes of diameter plus tolerance, with no offset.
				BoltPattern.Hole.HorizLength[j] = dfBoltDiameter + m_dfHoleTolerance;
				BoltPattern.Hole.VertLength[j] = dfBoltDiameter + m_dfHoleTolerance;

				BoltPattern.Hole.HorizOffset[j] = 0.0;
				BoltPattern.Hole.VertOffset[j] = 0.0;
			}
		}
		
		/// <summary>
		/// Splits the rows into a moment group from the top and a shear group from the bottom for
		/// the moment end plate check. The split point is the mean distance of all rows from the
		/// first row. The lever arm is the span minus each group's center offset from its outer
		/// row. Counts are returned in bolts, that is, rows times bolts per row.
		/// </summary>
		private void computeBoltData4ColumnFlange_BeamSituation(RectangularBoltPattern BoltPattern,
																out double dfDistBtwWeightCenters, 
																out int nNumberOfMomentCapableBolts,
																out int nNumberOfShearCapableBolts)
		{
			dfDistBtwWeightCenters = 0.0;
			nNumberOfMomentCapableBolts = 0;
			nNumberOfShearCapableBolts = 0;
			
			double[] dfTemp = new double[20];
			// Entries are rows plus one, so this is the row count.
			int nRowNumber = BoltPattern.IntermedDistRows.Length - 1;

			double dfTotalDist = 0.0;
			int i;
			for(i = 1; i < BoltPattern.IntermedDistRows.Length-1; i++)
			{
				// dfTemp receives only the gaps between rows; the two edge entries are left out.
				dfTemp[i-1] = BoltPattern.IntermedDistRows[i];
				dfTotalDist += BoltPattern.IntermedDistRows[i];
			}

			double dfHalfHeight = 0.0;
			double dfCurrentDist = 0.0;
			for(i = 0; i < nRowNumber-1; i++)
			{
				// Adds each row's distance from the first row; the first row itself adds zero.
				dfHalfHeight += dfTemp[i] + dfCurrentDist;
				dfCurrentDist += dfTemp[i];
			}

			// Mean row distance from the first row. Example: four rows 100 apart give (0 + 100 +
			// 200 + 300) / 4 = 150.
			dfHalfHeight /= nRowNumber;

			// l415(70)
			double dfWeightCenter1 = 0.0;
			double dfPrevWeightCenter1 = 0.0;
			bool bRowOnMiddle = false;
			dfCurrentDist = 0.0;
			for(i = 0; i < nRowNumber-1; i++)
			{
				dfPrevWeightCenter1 = dfWeightCenter1;
				// Running sum of distances from the first row for the rows taken so far.
				dfWeightCenter1 += dfTemp[i] + dfCurrentDist;
				dfCurrentDist += dfTemp[i];
				// Rows are added to the moment group up to the first row at or beyond that
				// average. A row exactly on it is left out of the moment group and removed from
				// the shear count.
				if(dfCurrentDist > dfHalfHeight || Utils.Equals(dfCurrentDist, dfHalfHeight))
				{
					dfWeightCenter1 = dfPrevWeightCenter1;
					nNumberOfMomentCapableBolts = i + 1;
					if(!Utils.Equals(dfCurrentDist, dfHalfHeight))
						break;

					bRowOnMiddle = true;
					break;
				}
			}

			// Example continued: the rows at 0 and 100 form the moment group, with center 50. With
			// three rows 100 apart, the mean of 100 falls on the middle row, which goes to neither
			// group.
			dfWeightCenter1 /= nNumberOfMomentCapableBolts;

			// l415(71)
			double dfWeightCenter2 = 0.0;
			dfCurrentDist = 0.0;
			// Rows not in the moment group are shear rows, less the middle row when one sits
			// exactly on the mean.
			nNumberOfShearCapableBolts = nRowNumber - nNumberOfMomentCapableBolts;
			if(bRowOnMiddle)
				nNumberOfShearCapableBolts = nNumberOfShearCapableBolts - 1;

			// Walks the gaps from the bottom to place the shear group center, measured from the
			// last row.
			for(i = nRowNumber-2; i >= nRowNumber-nNumberOfShearCapableBolts; i--)
			{
				dfWeightCenter2 += dfTemp[i] + dfCurrentDist;
				dfCurrentDist += dfTemp[i];
			}

			dfWeightCenter2 /= nNumberOfShearCapableBolts;

			// Example: span 300 minus 50 and 50 gives a lever arm of 200. With one bolt per side,
			// that is 4 moment bolts and 4 shear bolts.
			dfDistBtwWeightCenters = dfTotalDist - dfWeightCenter1 - dfWeightCenter2;

			// Bolts per row, read as twice the per-side parameter, as in getBoltPattern.
			int nBoltsPerRow = (int)Utils.getJointParameter(m_joint, "NoBoltsPerSide", 1) * 2;
			nNumberOfMomentCapableBolts = nNumberOfMomentCapableBolts * nBoltsPerRow;
			nNumberOfShearCapableBolts = nNumberOfShearCapableBolts * nBoltsPerRow;
		}		

		/// <summary>
		/// Finds the plate bending length from the projection past the outer rows. It works from
		/// the top, unless M is negative, and then from the bottom. It subtracts edge gaps from the
		/// projection until a gap exceeds what remains; that gap is the length, and a bottom result
		/// replaces a top one. For side 1 with unequal beam heights, the projections are reduced by
		/// half the height difference.
		/// </summary>
		private double getPlateBendingLength(RectangularBoltPattern BoltPattern, int nSide)
		{
            double dfPlateBendingLength = 0.0;
			int nCounter = 0;

            double dfMainBeamHeight = computeBeamHeightAccordingToPlateDir(0);
            double dfSecBeamHeight = computeBeamHeightAccordingToPlateDir(1);

            double dfOffset = 0.0;
            // Example: heights 400 and 300 give an offset of 50 on side 1.
            if(nSide != 0 && !Utils.Equals(dfMainBeamHeight, dfSecBeamHeight))
                dfOffset = (dfMainBeamHeight - dfSecBeamHeight)/2.0;

			bool bUseProjections4TopOffset = true;
			if(m_dfM < 0.0)
				bUseProjections4TopOffset = false;

			if(bUseProjections4TopOffset)
			{
				// Starts with the top edge entry against ProjTop. If no gap exceeds the remaining
				// projection, the length stays 0.
				double currentDistPosition1 = BoltPattern.IntermedDistRows[0];
				double currentDistPosition2 = (double)Utils.getJointParameter(m_joint, "ProjTop", 15.0) - dfOffset;

				for(nCounter = 1; nCounter < BoltPattern.IntermedDistRows.Length - 1; nCounter++)
				{
					if(currentDistPosition1 > currentDistPosition2)
					{
						dfPlateBendingLength = currentDistPosition1;
						break;
					}
					else
					{
						currentDistPosition2 -= currentDistPosition1;
						currentDistPosition1 = BoltPattern.IntermedDistRows[nCounter];
					}
				}
			}

			// Bottom walk; its loop runs only when there are at least four entries. Example:
			// entries 55, 100, 100, 45 with both projections 15: the top gives 55, the bottom
			// gives 45 > 15, and 45 is returned.
			double currentDistPosition11 = BoltPattern.IntermedDistRows[BoltPattern.IntermedDistRows.Length - 1];
			double currentDistPosition21 = (double)Utils.getJointParameter(m_joint, "ProjBottom", 15.0) - dfOffset;

			// Walks upward from the second-to-last entry; the first entry is never reached from
			// this side.
			for(int nCounter1 = BoltPattern.IntermedDistRows.Length - 2; nCounter1 > 1; nCounter1--)
			{
				if(currentDistPosition11 > currentDistPosition21)
				{
					dfPlateBendingLength = currentDistPosition11;
					break;
				}
				else
				{
					currentDistPosition21 -= currentDistPosition11;
				    currentDistPosition11 = BoltPattern.IntermedDistRows[nCounter1];
				}
			}

            return dfPlateBendingLength;
		}

		/// <summary>
		/// Weld lengths on the flange and web of the side's beam. For I, W, U, T and C profiles the
		/// result depends on the plate type, the projections and, for T, whether the web sits on
		/// the flange axis. The web length is doubled at the end. Other profiles get the perimeter
		/// of the profile outline as web length and no flange length.
		/// </summary>
		private void getWeldLengths4Presize(out double dWeldLengthOnFlange,
											out double dWeldLengthOnWeb,
											int nSide)
		{
			dWeldLengthOnFlange = 0.0;
			dWeldLengthOnWeb = 0.0;
			IBeam bm = ((IBeam)m_joint.InputObjects[nSide]);

			double dfProfileFlangeWidth = bm.getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);
			double dfProfileFlangeHeight = bm.getProfType().getGeometricalData(eProfCommonData.ePFCD_FlangeThickness);

			double dfBeamHeightAccordingToPlateDir = computeBeamHeightAccordingToPlateDir(nSide);

			double dfProfileWebHeight = bm.getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);
			double dfProfileWebWidth = bm.getProfType().getGeometricalData(eProfCommonData.ePFCD_WebThickness);

			// An int held as double; only the value 1 selects the projection branch below.
			double dfType = (int)Utils.getJointParameter(m_joint, "PlateType", 0);			
			double dfProjTop = (double)Utils.getJointParameter(m_joint, "ProjTop", 15.0);
			double dfProjBottom = (double)Utils.getJointParameter(m_joint, "ProjBottom", 15.0);
			
			string sType = Utils.getBeamType(bm);

			bool bTBeamWebIsCenteredToFlange = true; //for T profile
			// For T profiles, intersects the coated body with a line along the beam's Z axis
			// through its mid origin. If the first point after sorting by global Z coincides with
			// the first point after sorting along that axis, the web is treated as not centered on
			// the flange.
			if(sType == "T")
			{
				ICS3d pConnCS = bm.PhysicalCSMid;
				IVector3d ptNorm = pConnCS.ZAxis;
				IPoint3d ptOrigin = pConnCS.Origin;

				DSCGEOMCOMLib.Vector3d vecGlobalZ = new DSCGEOMCOMLib.Vector3d();
				vecGlobalZ.Create(0.0, 0.0, 1.0);

				DSCGEOMCOMLib.Line3d rLn = new DSCGEOMCOMLib.Line3d();
				rLn.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)ptOrigin, (DSCGEOMCOMLib.Vector3d)ptNorm);

				IAstModeler Modeler = bm.getAstModeler(eBodyContext.eBodyContext_Coat);

				// With no intersection points, the T web stays treated as centered.
				IPoint3dArray dataPoints = Modeler.intersectWithLine((ILine3d)rLn); 
				Utils.SortPoints(ref dataPoints, (IVector3d)vecGlobalZ);
				if(dataPoints.Count > 0)
				{
					IPoint3d pointA = dataPoints[0];
					Utils.SortPoints(ref dataPoints, ptNorm);
					IPoint3d pointB = dataPoints[0];

					if(pointA.DistanceTo(pointB) < 1.0E-6)
						bTBeamWebIsCenteredToFlange = false;
				}
			}

			if(sType == "I" || sType == "W" || sType == "U" || sType == "T" || sType == "C")
			{
				// Plate type 1 handles projections. The top projection check fails only when the
				// projection is negative by at least the flange thickness.
				if(dfType == 1)					
				{
					//no projections exist for column flange situation
					if(dfProjTop > -1E-6 || Math.Abs(dfProjTop) < dfProfileFlangeHeight)
					{
						// Both projections clear: the web length is the measured height minus two
						// flange thicknesses (one for T). The full flange length is added, except
						// for a T whose web is off the flange axis.
						if(dfProjBottom > -1E-6 || ( (sType == "T") && (!bTBeamWebIsCenteredToFlange) ) || Math.Abs(dfProjBottom) < dfProfileFlangeHeight)
						{
							if(sType != "T")
								dWeldLengthOnWeb += dfBeamHeightAccordingToPlateDir - (2 * dfProfileFlangeHeight);
							else
								dWeldLengthOnWeb += dfBeamHeightAccordingToPlateDir - (dfProfileFlangeHeight);

							if( (sType != "T") || !((sType == "T") && (!bTBeamWebIsCenteredToFlange)) )
							{ 
								dWeldLengthOnFlange += 2*dfProfileFlangeWidth - dfProfileWebWidth + 2*dfProfileFlangeHeight;
							}
						}
						else
                        {
							// The bottom projection cuts into the beam: the web length is the
							// plate height minus that cut, and minus one flange unless it is an
							// off-axis T. A non-positive result falls back to the height minus two
							// flanges.
							if( (sType != "T") || ((sType == "T") && (bTBeamWebIsCenteredToFlange)) )
								dWeldLengthOnWeb += m_dfPlateHeight - Math.Abs(dfProjBottom) - dfProfileFlangeHeight; 
							else
								dWeldLengthOnWeb += m_dfPlateHeight - Math.Abs(dfProjBottom);

							if( (dWeldLengthOnWeb < 0) || Utils.Equals(dWeldLengthOnWeb, 0.0) )
                                dWeldLengthOnWeb += dfBeamHeightAccordingToPlateDir - (2*dfProfileFlangeHeight);
                        }
					}
					else
                    {
						// The top projection cuts into the beam by at least the flange thickness:
						// the web length is the measured height minus ProjTop, and minus one
						// flange except for a centered T.
						double dfTemp = 0.0;
						if( (sType != "T") || ((sType == "T") && (!bTBeamWebIsCenteredToFlange)) )
							dfTemp += dfBeamHeightAccordingToPlateDir - dfProjTop - dfProfileFlangeHeight;
						else
							dfTemp += dfBeamHeightAccordingToPlateDir - dfProjTop;

						// With zero projections, a plate no taller than that height sets the web
						// length to the plate height.
						if(m_dfPlateHeight <= dfTemp && Utils.Equals(dfProjTop, 0.0) && Utils.Equals(dfProjBottom, 0.0))
							dWeldLengthOnWeb = m_dfPlateHeight;
						else
						{
							dWeldLengthOnWeb += dfTemp;

							// The flange length is added only when the bottom projection does not
							// cut through the flange.
							if((sType != "T") || !((sType == "T") && (!bTBeamWebIsCenteredToFlange)))
							{ 
								if(dfProjBottom > -1E-6 || Math.Abs(dfProjBottom) < dfProfileFlangeHeight)
								{
									dWeldLengthOnFlange += 2*dfProfileFlangeWidth - dfProfileWebWidth + 2*dfProfileFlangeHeight;
								}
							}
						}
					}
				}
				else					
				{
					// Other plate types: the web length is the plate height minus two flanges, or,
					// for an off-axis T, the plate height minus both projections and one flange.
					// The flange length is added in either case. Example: width 200, web 10 and
					// flange 15 give 400 - 10 + 30 = 420.
					if((sType != "T") || ((sType == "T") && (bTBeamWebIsCenteredToFlange)))
						dWeldLengthOnWeb += m_dfPlateHeight - (2*dfProfileFlangeHeight);
					else
						dWeldLengthOnWeb += m_dfPlateHeight - dfProjTop - dfProjBottom - dfProfileFlangeHeight;

					dWeldLengthOnFlange += 2*dfProfileFlangeWidth - dfProfileWebWidth + 2*dfProfileFlangeHeight;
				}
				// In the column-flange situation the full flange length replaces whatever the
				// branches above computed.
				if(m_bColumnFlange_BeamSituation)
				{
					dWeldLengthOnFlange = 2*dfProfileFlangeWidth - dfProfileWebWidth + 2*dfProfileFlangeHeight;
				}
				// Doubled for all five profile types.
				dWeldLengthOnWeb = dWeldLengthOnWeb * 2.0;
			}
			else
			{
				// Other shapes: the outline is moved into the beam's physical start system, and
				// its perimeter becomes the web length.
				IProfType pProf = bm.getProfType(); 
                ICS3d csPhysicalStart = bm.get_PhysicalCSAt(eBeamEnd.eStart);
                IMatrix3d matSys2PhysStart = csPhysicalStart.Matrix3d;
                IAugPolygon3d pPolyOuter = pProf.getOuterAugPolygon(false, 0.0001, false, false);
                IMatrix3d matSys2XY = bm.getMatSysAsXY2Sys(); //SI matrix converting Y axis into X Axis
                pPolyOuter.TransformBy(matSys2XY);
                pPolyOuter.TransformBy(matSys2PhysStart);
				dWeldLengthOnWeb = pPolyOuter.Perimeter;
			}
		}

		/// <summary>
		/// Loads the settings and forces shared by all checks: configuration values overridden by
		/// joint-specific data, then the standard, design system, electrode strength, design
		/// forces, materials, plate sizes, hole tolerance, plate thickness and bolt diameter.
		/// Checks and presize call it before anything that reads those fields.
		/// </summary>
		private void setDefaultValues(bool bUsedForChecking)
		{
            string sElectrodeCategory;
			int nDefaultNAStandard, nDefaultUFLType, nDefaultMomentType, nBoltThreadCondition;

			Utils.getConfigurationData(out sElectrodeCategory, out nDefaultNAStandard, out m_nDefaultUniformLoad, out nDefaultUFLType, out nDefaultMomentType, out m_nBoltCheckMethod);
			
			// Each joint-specific value is read with the configured value passed as its fallback.
			nDefaultNAStandard = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultNAStandard", nDefaultNAStandard);			
			m_nDefaultUniformLoad = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "DefaultUniformLoad", m_nDefaultUniformLoad);			
			nDefaultUFLType = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "UFLType", nDefaultUFLType);
			sElectrodeCategory = (string)Utils.getJointNSAModuleSpecificData(m_joint, this, "WeldElectrode", sElectrodeCategory);			
			// The thread condition has no configuration source here; 0 is its fallback.
			nBoltThreadCondition = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "BoltThreadCondition", 0);
			m_nBoltCheckMethod = 0;

			// Any stored value other than N maps to X; in the same way, any standard other than
			// LRFD becomes ASD.
			m_BoltThreadCondition = (nBoltThreadCondition == (int)eBoltThreadCondition.N ? 
									eBoltThreadCondition.N : eBoltThreadCondition.X);

			m_NAStandard = (nDefaultNAStandard == (int)NAStandard.LRFD ? NAStandard.LRFD : NAStandard.ASD);
			m_DesignSystem = DesignSystem.Metric;

			// Metric is set first and then passed by reference, so the joint's setting can replace
			// it.
			Utils.getDesignSystem(m_joint, ref m_DesignSystem);
			m_dfFEXX = Utils.getFEXXValue(sElectrodeCategory);

			double dfAxialForce = 0.0;
			double dfShearForce = 0.0; 
			double dfMomentAtConnection = 0.0;
			int nUniformLoad = 1;
			// Manual forces are read from the module's loading cases and used only when automatic
			// values are off.
			Utils.computeTheEfforts(m_joint.GetJointNSAModuleLoadingCases(this), m_joint.UseDetailedTorsors, ref dfMomentAtConnection, ref dfAxialForce, ref dfShearForce, nUniformLoad);

			// Automatic values are on unless the joint stores something other than 1.
			int nAutomaticValues = 1;
			nAutomaticValues = (int)Utils.getJointNSAModuleSpecificData(m_joint, this, "AutomaticValues", nAutomaticValues);

			// Called twice with the beams swapped. The first results are kept in locals, the
			// second stay in the fields, and automatic mode compares the two.
			Utils.getBeamUniformLoadEffort((IStraightBeam)m_joint.InputObjects[0],
										   (IStraightBeam)m_joint.InputObjects[1],
							               m_NAStandard,
										   out m_dfTRPlastic,
										   out m_dfTRElastic,
										   out m_dfVR,
										   out m_dfMPlastic,
										   out m_dfMElastic);

			double dfVR = m_dfVR;
			double dfTRPlastic = m_dfTRPlastic;
			double dfTRElastic = m_dfTRElastic;
			
			double dfMPlastic = m_dfMPlastic;
			double dfMElastic = m_dfMElastic;

            
			Utils.getBeamUniformLoadEffort((IStraightBeam)m_joint.InputObjects[1],
										    (IStraightBeam)m_joint.InputObjects[0],
							                m_NAStandard,
										    out m_dfTRPlastic,
										    out m_dfTRElastic,
										    out m_dfVR,
										    out m_dfMPlastic,
										    out m_dfMElastic);

			bool bFirstCallSmaller = false;
			// With automatic values, V is the smaller of the two beams' shears, and M comes from
			// the beam that gave that smaller shear. P is zero.
			if(1 == nAutomaticValues)
			{
				// Example: shear 80 from the first call and 60 from the second give V 60. Since 80
				// is not below 60, M comes from the second call; equal shears also take M from the
				// second call.
				m_dfP = 0.0;
				if(m_nDefaultUniformLoad == 0)
				{
					m_dfV = Math.Min(m_dfVR, dfVR); 
					bFirstCallSmaller = (dfVR < m_dfVR);
				}
				else
				{
					if(nDefaultUFLType == 0)
					{
						m_dfV = Math.Min(m_dfTRPlastic, dfTRPlastic);
						bFirstCallSmaller = (dfTRPlastic < m_dfTRPlastic);
					}
					else
					{
						m_dfV = Math.Min(m_dfTRElastic, dfTRElastic);
						bFirstCallSmaller = (dfTRElastic < m_dfTRElastic);
					}
				}
				
				if(nDefaultUFLType == 0)
				{
					if(bFirstCallSmaller == true)
						m_dfM = dfMPlastic; 				
					else
						m_dfM = m_dfMPlastic;
				}
				else
				{
					if(bFirstCallSmaller == true)
						m_dfM = dfMElastic; 				
					else
						m_dfM = m_dfMElastic;
				}
			}
			else
			{
				m_dfV = dfShearForce; 
				m_dfP = dfAxialForce; 
				m_dfM = dfMomentAtConnection;
			}

			// Beam materials come from the model objects by name.
			m_BeamMaterial0 = new Material(((IEqualPartObject)m_joint.InputObjects[0]).Material.ToString());
			m_BeamMaterial1 = new Material(((IEqualPartObject)m_joint.InputObjects[1]).Material.ToString());
			
			if(bUsedForChecking)
			{
				// Default used when a plate role is not found. The scan stops once both roles
				// Endplate#1 and Endplate#2 have been found.
				string strPlateMaterial0 = "ASTMA36";
				string strPlateMaterial1 = "ASTMA36";
				int nCount = 0;
				for(int i = 0; i < m_joint.CreatedObjects.Count; i++)
				{
					if( ((IRole)m_joint.CreatedObjects[i].RoleObject).Name.ToString() == "Endplate#1")
					{
						strPlateMaterial0 = ((IEqualPartObject)m_joint.CreatedObjects[i]).Material.ToString();
						nCount++;
					}
					else if( ((IRole)m_joint.CreatedObjects[i].RoleObject).Name.ToString() == "Endplate#2")
					{
						strPlateMaterial1 = ((IEqualPartObject)m_joint.CreatedObjects[i]).Material.ToString();
						nCount++;
					}
					
					if(nCount == 2)
						break;
				}

				// A role found more than once keeps the last material seen before both roles were
				// counted.
				m_PlateMaterial0 = new Material(strPlateMaterial0);
				m_PlateMaterial1 = new Material(strPlateMaterial1);
			}
			else
			{
                // Presize uses the configured default material for both plates.
                m_PlateMaterial0 = new Material(Utils.getDefaultSTR("C300_Material"));
                m_PlateMaterial1 = new Material(Utils.getDefaultSTR("C300_Material"));
			}

			// Plate height and width are set before the thickness and diameter reads;
			// getBoltPattern needs the height.
			computePlateHeight4Presize();
			computePlateWidth4Presize();

			// The hole tolerance comes from configuration only, not from the joint.
			m_dfHoleTolerance = Utils.getDefaultDBL("C401_HoleTolerance");

			// Joint values win over configuration defaults. In presize this reads the thickness
			// that setGaugeValues wrote.
			m_dfPlateThickness = (double)Utils.getJointParameter(m_joint, "PlateThickness", Utils.getDefaultDBL("C300_Thickness"));
			m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", Utils.getDefaultDBL("C401_Diameter"));
		}

		/// <summary>
		/// Applies Utils.useSituationParameter to the four bolt parameters. It is called after the
		/// table values are written and before the diameter is read back.
		/// </summary>
		private void setSituationPresizeValues()
		{
			Utils.useSituationParameter(m_joint, "BoltsStandard");
			Utils.useSituationParameter(m_joint, "BoltsMaterial");
			Utils.useSituationParameter(m_joint, "BoltsSet");
			Utils.useSituationParameter(m_joint, "BoltsDiameter");
		}

		/// <summary>
		/// Sets table-based starting bolt values for presize from the nominal depth of the
		/// shallower beam, then rebuilds the pattern and the plate height.
		/// </summary>
		private void SetPresizeValues(out RectangularBoltPattern BoltPattern)
		{
			double dfBoltDiameter = 0.0;

			double dfVertSetOutDist, dfNominalDepth;
			int nBoltRows;

			// Profile depths decide which beam supplies the nominal depth.
			double mainBeamHeight = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);
			double secBeamHeight = ((IBeam)m_joint.InputObjects[1]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);

			int nNoLinesGr1 = 0;

			// Beam 1 is used only when it is strictly shallower; equal depths use beam 0.
			if(secBeamHeight < mainBeamHeight)
				dfNominalDepth = Utils.getMappedNominalDepth(((IBeam)m_joint.InputObjects[1]), m_DesignSystem);
			else
				dfNominalDepth = Utils.getMappedNominalDepth(((IBeam)m_joint.InputObjects[0]), m_DesignSystem);

			// When a table entry exists: writes the diameter and the first start distance, and
			// sets centering and the reference edge to 0.
			if(DbUtils.getGeneralPresizeValues(dfNominalDepth, out dfBoltDiameter, out nBoltRows, out dfVertSetOutDist))
			{
				m_joint.SetJointParam(dfBoltDiameter, "BoltsDiameter");
				m_joint.SetJointParam(dfVertSetOutDist, "VertStartDistGr1");
				m_joint.SetJointParam(0, "CenterGr1");
				m_joint.SetJointParam(0, "BoltDistFrom");
				m_dfBoltDiameter = dfBoltDiameter;

				int nNoLinesGr2 = (int)Utils.getJointParameter(m_joint, "NoLinesGr2", 0);
				int nNoLinesGr3 = (int)Utils.getJointParameter(m_joint, "NoLinesGr3", 0);

				// The first group gets the table rows not taken by groups 2 and 3. Example: 5
				// table rows with 2 in group 2 give 3. With 2 table rows and 2 in group 2, nothing
				// is written and the old count stays.
				if(nBoltRows > nNoLinesGr2 + nNoLinesGr3)
					nNoLinesGr1 = nBoltRows - (nNoLinesGr2 + nNoLinesGr3);
				
				if(nNoLinesGr1 != 0)
					m_joint.SetJointParam(nNoLinesGr1, "NoLinesGr1");
			}
			
			setSituationPresizeValues();
			// Re-read after useSituationParameter, with the table diameter as fallback.
			m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", m_dfBoltDiameter);
			getBoltPattern(out BoltPattern, false);
			
			computePlateHeight4Presize();
		}

		/// <summary>
		/// Type 0 takes the PlateHeight parameter, whose default is the depth of beam 0 plus 30.
		/// Other types use the measured height of beam 0 plus both projections, for example 300 +
		/// 15 + 15 = 330.
		/// </summary>
		private void computePlateHeight4Presize()
		{
			int nType = (int)Utils.getJointParameter(m_joint, "PlateType", 0);
			double secBeamHeight = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);
			double dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeight", secBeamHeight + 30.0);

			double dfProjTop = (double)Utils.getJointParameter(m_joint, "ProjTop", 15.0);
			double dfProjBottom = (double)Utils.getJointParameter(m_joint, "ProjBottom", 15.0);

			if(nType == 0)
				m_dfPlateHeight = dfPlateHeight;
			else
			{
				//plate type = partial depth:
				secBeamHeight = computeBeamHeightAccordingToPlateDir(0);
				m_dfPlateHeight = secBeamHeight + dfProjTop + dfProjBottom;
			}
        }

		/// <summary>
		/// Types 0, 2 and 3 take the PlateWidth parameter, whose default is the width of beam 0
		/// plus 30. Any other type uses that width plus both side projections.
		/// </summary>
		private void computePlateWidth4Presize()
		{
			int nPlateType = (int)Utils.getJointParameter(m_joint, "PlateType", 0);
			double secBeamWidth = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);
			double dfPlateWidth = (double)Utils.getJointParameter(m_joint, "PlateWidth", secBeamWidth + 30.0);

			double dfProjLeft = (double)Utils.getJointParameter(m_joint, "ProjLeft", 15.0);
			double dfProjRight = (double)Utils.getJointParameter(m_joint, "ProjRight", 15.0);

			switch(nPlateType)
			{
			case 0:
			case 2:
			case 3:
				m_dfPlateWidth = dfPlateWidth;
				break;
			default:
				m_dfPlateWidth = secBeamWidth + dfProjLeft + dfProjRight;
				break;
			}
		}

        /// <summary>
        /// Height of a beam as seen along global Z. A vertical line through the mid origin of its
        /// physical system is intersected with the simple body, and the distance between the first
        /// and last points replaces the profile depth. With fewer than two points the depth is
        /// kept.
        /// </summary>
        private double computeBeamHeightAccordingToPlateDir(int nIndex)
		{
			double dfBeamHeightAccordingToPlateDir = ((IBeam)m_joint.InputObjects[nIndex]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);

			//Compute realoffset according to plate direction:
			
			//1.calculate [0] beam web for axis x
			IBeam bmMain = ((IBeam)m_joint.InputObjects[nIndex]);

			DSCGEOMCOMLib.Vector3d vecGlobalZ = new DSCGEOMCOMLib.Vector3d();
			vecGlobalZ.Create(0.0, 0.0, 1.0);

			// Origin of the physical system at mid length, through which the vertical line passes.
			IPoint3d ptOriginMain = bmMain.PhysicalCSMid.Origin;

			DSCGEOMCOMLib.Line3d rLnMain = new DSCGEOMCOMLib.Line3d();
			rLnMain.CreateFromVectorAndPoint((DSCGEOMCOMLib.Point3d)ptOriginMain, vecGlobalZ);
			IAstModeler ModelerMain = bmMain.getAstModeler(eBodyContext.eBodyContext_SimplePart);
			IPoint3dArray dataPointsMain = ModelerMain.intersectWithLine((ILine3d)rLnMain); 
		
			if(dataPointsMain.Count > 1)
				dfBeamHeightAccordingToPlateDir = dataPointsMain[0].DistanceTo((IPoint3d)dataPointsMain[dataPointsMain.Count-1]);

			return dfBeamHeightAccordingToPlateDir;
		}

		/// <summary>
		/// Returns the plate overhang above beam 0 plus a side offset. For side 1 with unequal
		/// heights, the offset is zero or the full height difference, depending on physical offsets
		/// or relative position, or half the difference when the secondary cut end lies along the
		/// main beam's X axis.
		/// </summary>
		private double getBoltRowsStartDistOffset2Beam(int nSide)
		{
			double rv = 0.0;

			double dfMainBeamHeight = computeBeamHeightAccordingToPlateDir(0);
			double dfSecBeamHeight = computeBeamHeightAccordingToPlateDir(1);

			double dfOffsetY = 0.0;
			if(nSide != 0 && !Utils.Equals(dfMainBeamHeight, dfSecBeamHeight))
			{
				IVector3d MainBeamOffset = ((IBeam)m_joint.InputObjects[0]).GetCurrentSys2Phys3dOffset();
				IVector3d SecBeamOffset = ((IBeam)m_joint.InputObjects[1]).GetCurrentSys2Phys3dOffset();

				// Nonzero physical offsets decide by their Z signs: a negative Z on either beam
				// gives 0, otherwise the full difference.
				if(!Utils.Equals(MainBeamOffset.Length, 0.0) || !Utils.Equals(SecBeamOffset.Length, 0.0))
				{
	                if(MainBeamOffset.z < 0.0 || SecBeamOffset.z < 0.0)
						dfOffsetY = 0.0;
					else
						dfOffsetY = dfMainBeamHeight - dfSecBeamHeight;
				}
				else
				{
					IBeam MainBeam = ((IBeam)m_joint.InputObjects[0]);
					IBeam SecBeam = ((IBeam)m_joint.InputObjects[1]);

					ICS3d pPhysCSEnd = null;
					ICS3d pOtherPhysCSEnd = null;
					eBeamEnd nBeamEnd = new eBeamEnd();
					eBeamEnd nBeamOtherEnd = new eBeamEnd();
					// Cut ends of the secondary beam at the end connected to the main beam.
					SecBeam.getCutMiterCS((int)SecBeam.getConnectedEnd(MainBeam), MainBeam, ref pPhysCSEnd, ref pOtherPhysCSEnd, ref nBeamEnd, ref nBeamOtherEnd);

					IPoint3d pPhysicalMiddleOrigin = pPhysCSEnd.Origin;
					IVector3d xv =  MainBeam.getSysCSMid().XAxis;
					IPoint3d ptSysCSMidOrigin = MainBeam.getSysCSMid().Origin;
					IVector3d resultTempV = pPhysicalMiddleOrigin.Subtract(ptSysCSMidOrigin);

					// A cut origin lying along the main beam's X axis, within 0.001, centers the
					// smaller beam, giving half the difference.
					if(resultTempV.IsParallelTo(xv, 0.001))
						dfOffsetY = (dfMainBeamHeight - dfSecBeamHeight)/2;
					else 
					{
						// Otherwise the sign of the Z difference between the mid origins chooses
						// between 0 and the full difference.
						IVector3d resultTempV1 = MainBeam.PhysicalCSMid.Origin.Subtract(((IBeam)m_joint.InputObjects[1]).PhysicalCSMid.Origin);
						if(resultTempV1.z < 0.0)
							dfOffsetY = 0.0;
						else 
							dfOffsetY = dfMainBeamHeight - dfSecBeamHeight;
					}	
				}
			}

			int nPlateType = (int)Utils.getJointParameter(m_joint, "PlateType", 0);
			double md_Depth = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Depth);
			double dfPlateHeight = (double)Utils.getJointParameter(m_joint, "PlateHeight", (md_Depth + 30.0));
			double dfProjTop = (double)Utils.getJointParameter(m_joint, "ProjTop", 15.0);

			// Type 0: half the plate's extra height, for example (430 - 400) / 2 = 15. Other
			// types: ProjTop.
			if(nPlateType == 0)
				rv = (dfPlateHeight-md_Depth)/2 + dfOffsetY;
			else
				rv = dfProjTop + dfOffsetY;

			return rv;
		}

		/// <summary>
		/// Web thickness when Utils reports the first beam as rotated against the second; flange
		/// thickness otherwise.
		/// </summary>
		private double getMainBeamFaceThickness(int mainBeamIndex, int secBeamIndex)
		{
			bool isMainBeamRotated;
			Utils.isMainBeamRotated((IBeam)m_joint.InputObjects[mainBeamIndex], (IBeam)m_joint.InputObjects[secBeamIndex], out isMainBeamRotated, true);
			if(isMainBeamRotated)
                return ((IBeam)(m_joint.InputObjects[mainBeamIndex])).getProfType().getGeometricalData(eProfCommonData.ePFCD_WebThickness);
			else
				return ((IBeam)(m_joint.InputObjects[mainBeamIndex])).getProfType().getGeometricalData(eProfCommonData.ePFCD_FlangeThickness);
		}

		/// <summary>
		/// Writes the plate thickness, gauge, bolts per side and horizontal spacing of a gauge type
		/// into the joint.
		/// </summary>
		private void setGaugeValues(int nGaugeType)
		{
			int nNoBoltsPerSide, nColumnGauges;
			double dfPlateThickness, dfGaugeDistance, dfHorizSpacing;
			Utils.GetGaugeValues4EndPlateJoints(nGaugeType, out dfPlateThickness, out nColumnGauges, out dfGaugeDistance, out nNoBoltsPerSide, out dfHorizSpacing);

			m_joint.SetJointParam(dfPlateThickness, "PlateThickness");
			m_joint.SetJointParam(dfGaugeDistance, "GaugeDist");
			m_joint.SetJointParam(nNoBoltsPerSide, "NoBoltsPerSide");
			m_joint.SetJointParam(dfHorizSpacing, "HorizIntermDist");
		}

		/// <summary>
		/// Edge check for the gauge values currently in the joint: the larger edge offset must
		/// reach 1.75 bolt diameters, rounded up. Example: diameter 20 gives about 35. Width 230,
		/// gauge 120 and one bolt per side give offsets of 55, which passes; width 150 gives 15,
		/// which fails.
		/// </summary>
		private bool verifySituation4Presize()
		{
			bool rv = true;

			double dfDefaultBoltDiameter = Utils.getDefaultDBL("C401_Diameter");
			double dfSecBeamProfWidth = ((IBeam)m_joint.InputObjects[0]).getProfType().getGeometricalData(eProfCommonData.ePFCD_Width);

			m_dfBoltDiameter = (double)Utils.getJointParameter(m_joint, "BoltsDiameter", dfDefaultBoltDiameter);
			
			// The span below counts horizontal spacings from the per-side parameter, not from the
			// doubled per-row count.
			int nPresetNoBoltsPerSide = (int)Utils.getJointParameter(m_joint, "NoBoltsPerSide", 1);
			double dfPresetHorizSpacing4BoltLine, dfPresetGaugeDist;
			dfPresetGaugeDist = (double)Utils.getJointParameter(m_joint, "GaugeDist", 120.0);
			dfPresetHorizSpacing4BoltLine = (double)Utils.getJointParameter(m_joint, "HorizIntermDist", 50.0);
			
			// Span of the bolt columns: 2(n - 1) spacings plus the gauge, the same span that
			// getBoltPattern lays out.
			double dfTotalBoltLineDist = ((2*(nPresetNoBoltsPerSide-1))*dfPresetHorizSpacing4BoltLine + dfPresetGaugeDist);

			int nPlateType = (int)Utils.getJointParameter(m_joint, "PlateType", 0);
			// Width fallback matches computePlateWidth4Presize.
			double dfPresetPlateWidth = (double)Utils.getJointParameter(m_joint, "PlateWidth", dfSecBeamProfWidth + 30.0);

			double edgeOffsetL;
			double edgeOffsetR;

			switch(nPlateType)
			{
				case 0:
				case 2:
				case 3:
					edgeOffsetL = (dfPresetPlateWidth - dfTotalBoltLineDist)/2;
					edgeOffsetR = edgeOffsetL;
					break;
				default:
					edgeOffsetL = (dfSecBeamProfWidth - dfTotalBoltLineDist)/2 + (double)Utils.getJointParameter(m_joint, "ProjLeft", 15.0);
					edgeOffsetR = (dfSecBeamProfWidth - dfTotalBoltLineDist)/2 + (double)Utils.getJointParameter(m_joint, "ProjRight", 15.0);
					break;
			}

			double computedEdgeThreshold;
			// m_DesignSystem here is whatever was set before; in PresizeJoint this runs ahead of
			// setDefaultValues. The rounding step is 5 in metric and 3.175 otherwise.
			if(m_DesignSystem == DesignSystem.Metric)
			    computedEdgeThreshold = Utils.roundValueUp((1.75*m_dfBoltDiameter), 5);
			else
			    computedEdgeThreshold = Utils.roundValueUp((1.75*m_dfBoltDiameter), 3.175);

			// A larger edge offset equal to the threshold within tolerance still passes.
			if( (computedEdgeThreshold > Math.Max(edgeOffsetL, edgeOffsetR)) && !Utils.Equals(Math.Max(edgeOffsetL, edgeOffsetR), computedEdgeThreshold) )
			{
				rv = false;
			} 
			

			return rv;		
		}
#endregion // [PRESIZE PRIVATE METHODS]

#region [IMPLEMENTATION CODE] *************************************************************************************

		/// <summary>
		/// Starts a report: creates the formatter that GenericString returns, adds the standard
		/// chapter, and adds a section for each beam with its profile name and id.
		/// </summary>
		private void setInputBeamData(JointDesignReport Report)
		{
			m_UnitFormattableString = new UnitFormattableString(new UnitsManager(m_joint.Units));
			
			if(m_NAStandard == NAStandard.LRFD)
				Report.AddChapter(Prompts.Instance["Standard_LRFD"]);
			else
				Report.AddChapter(Prompts.Instance["Standard_ASD"]);

			string sAstID = "";
			string sShape = "";

            // Beam 0 is listed first, and beam 1 follows in the same form.
            sAstID = Utils.GetAstID(m_joint, (IBeam)m_joint.InputObjects[0]);
			sShape = ((IBeam)m_joint.InputObjects[0]).getProfType().getRunname();
			Report.AddSection(GenericString.Format(Prompts.Instance["SecondaryBeam1"],sShape, sAstID));

            sAstID = Utils.GetAstID(m_joint, (IBeam)m_joint.InputObjects[1]);
			sShape = ((IBeam)m_joint.InputObjects[1]).getProfType().getRunname();
			Report.AddSection(GenericString.Format(Prompts.Instance["SecondaryBeam2"],sShape, sAstID));
		}	

		/// <summary>
		/// Adds a capacity section to chapter 0 with the MaxP and MaxV recorded in
		/// ConnectionCapacity and the chapter named for each.
		/// </summary>
		private void setConnectionCappacity(JointDesignReport Report)
		{
			Report.Chapter[0].AddSection(Prompts.Instance["ConnectionCapacity_Title"]);
			string s;
			// Capacity lines are written only for positive values beyond tolerance, as plain lines.
			if(Report.ConnectionCapacity.MaxP > 0.0 && !Utils.Equals(Report.ConnectionCapacity.MaxP, 0.0))
			{
				// Each line goes into the capacity section just added, which is the last section
				// of chapter 0.
				s = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxP"],Report.ConnectionCapacity.MaxP, Report.ConnectionCapacity.ChapterNameForMaxP);
				Report.Chapter[0].Section[Report.Chapter[0].Section.Length-1].AddParagraph(s, AstDocReport.ParagraphStatus.NoStatus);
			}

			if(Report.ConnectionCapacity.MaxV > 0.0 && !Utils.Equals(Report.ConnectionCapacity.MaxV, 0.0))
			{
				s = GenericString.Format(Prompts.Instance["ConnectionCapacity_MaxV"],Report.ConnectionCapacity.MaxV, Report.ConnectionCapacity.ChapterNameForMaxV);
				Report.Chapter[0].Section[Report.Chapter[0].Section.Length-1].AddParagraph(s, AstDocReport.ParagraphStatus.NoStatus);
			}
		}
#endregion // [IMPLEMENTATION CODE]
	}
}
