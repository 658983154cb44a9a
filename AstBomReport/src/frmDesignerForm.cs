/*
 * Hosts an ActiveReports designer for editing report templates that are loaded from and saved to a
 * database, next to a tree of stored templates grouped by location, category and report type.
 * Selecting a template node builds a BomTemplate, loads its layout into ardMain with the
 * ReportType element stripped, and binds an XML data source; saving reverses this by copying the
 * stored ReportType element back into the designer's layout XML. Every designer selection change
 * refreshes the layout toolbar mode, the property grid and the custom context menu. Handlers share
 * m_BomTemplate, a dirty flag that edits set and a successful save clears, and a read-only rule
 * for kAdvance templates without advanced editing, enforced through m_AllowChangesInDesigner and
 * disabled controls. The dialog ends through Use, which encodes key and location into nKeyToUse,
 * or through OK, Cancel or closing, each passing a save prompt in FormClosing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Design;
using System.Collections;
using System.Xml;
using System.IO;
using DotNetRoots;
namespace AstBomReport
{
	/// <summary>
	/// Summary description for frmDesignerForm.
	/// </summary>
	public class frmDesignerForm : System.Windows.Forms.Form
	{
		#region members
		/// <summary>
		/// Template currently shown in the designer. It is replaced on each template selection in
		/// the tree and when the report-content dialog returns a modified copy; every read-only
		/// check on the form looks at its Location.
		/// </summary>
		BomTemplate m_BomTemplate;
        /// <summary>
        /// Result handed back by the Use button: template key times 16 plus the location number, or
        /// -1 until Use is pressed. Example: key 25 at location 2 gives 402, which decodes as 402 /
        /// 16 = 25 and 402 % 16 = 2.
        /// </summary>
        public int nKeyToUse;
		/// <summary>
		/// Set by edits, layout changes and dialogs; cleared only after a save that returns 1 or
		/// after a fresh template load. SaveTemplateIfModified prompts only while it is true.
		/// </summary>
		bool m_bTemplateIsDirty;
		/// <summary>
		/// True only when the registry mode reads "1"; only then may kAdvance templates be edited,
		/// saved, renamed or deleted.
		/// </summary>
		bool m_AdvanceEdit;
		/// <summary>
		/// Read by ardMain_LayoutChanging to allow or veto every designer edit; false after a
		/// failed load or for a read-only kAdvance template.
		/// </summary>
		bool m_AllowChangesInDesigner;
		/// <summary>
		/// Title text built by UpdateMainWindowName, also used as the caption of the save prompt.
		/// </summary>
		string m_strWindowName;
		/// <summary>
		/// Header text of the key column, captured in the constructor before LocalizeGui replaces
		/// it and reused when ReportList_BeforeSelect re-adds that column.
		/// </summary>
		string m_strKeyName;
		/// <summary>
		/// Last import file path; seeded from application settings and written back to them only in
		/// btnOk_Click.
		/// </summary>
		string m_strPathImport;
		/// <summary>
		/// Designer context menu, refilled on every selection change with only the entries that
		/// apply.
		/// </summary>
		private ContextMenu m_ContextMenu;
		private MenuItem m_MenuContent;
		private MenuItem m_MenuBorders;
		private MenuItem m_MenuSorting;
		private MenuItem m_MenuInsertGroup;
		/// <summary>
		/// Group-by submenu holding the current-selection and Other entries; built once in
		/// ardMain_Load.
		/// </summary>
		private MenuItem m_GroupByMenu;
		private MenuItem m_GroupByCurrentMenu;
		private MenuItem m_GroupByOtherMenu;
		/// <summary>
		/// When true, the next ReportList_AfterSelect clears it and releases one count of the
		/// process-specific named semaphore.
		/// </summary>
		bool m_bReleaseSemaphore;
		/// <summary>
		/// Licence string taken from the initial template and passed to every later BomTemplate and
		/// to the import and export dialogs.
		/// </summary>
		string m_strLicence;
		/// <summary>
		/// Holds the last value mapped by getActionFromString; it persists between calls, so an
		/// unmatched tag returns the previous mapping.
		/// </summary>
		DesignerAction result;
		#endregion

		#region controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton tbbIncreaseVertSpace;
		private System.Windows.Forms.ToolBarButton tbbMakeVertSpaceEqual;
		private System.Windows.Forms.ToolBarButton tbbRemoveVertSpace;
		private System.Windows.Forms.ToolBarButton tbbDecreaseVertSpace;
		private System.Windows.Forms.ToolBarButton tbbDecreaseHorizSpace;
		private System.Windows.Forms.ToolBarButton tbbIncreaseHorizSpace;
		private System.Windows.Forms.ToolBarButton tbbLine5;
		private System.Windows.Forms.ToolBarButton tbbRemoveHorizSpace;
		private System.Windows.Forms.ToolBarButton tbbLine6;
		private System.Windows.Forms.ToolBarButton fieldContent;
		private System.Windows.Forms.ToolBarButton tbbSendToBack;
		private System.Windows.Forms.Panel pnlPropertiesMain;
		private System.Windows.Forms.Panel pnlProperties;
		private System.Windows.Forms.TreeView ReportList;
		private System.Windows.Forms.ImageList imgLayout;
		private System.Windows.Forms.Splitter sptProperties;
		private System.Windows.Forms.Panel pnlReportContents;
		private System.Windows.Forms.PropertyGrid pgMain;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.Panel pnlTools;
		private System.Windows.Forms.ToolBar tlbARToolbox;
		private System.Windows.Forms.ToolBarButton tbbPointer;
		private System.Windows.Forms.ToolBarButton tbbLabel;
		private System.Windows.Forms.ToolBarButton tbbTextBox;
		private System.Windows.Forms.ToolBarButton tbbCheckBox;
		private System.Windows.Forms.ToolBarButton tbbPicture;
		private System.Windows.Forms.ToolBarButton tbbShape;
		private System.Windows.Forms.ToolBarButton tbbLine;
		private System.Windows.Forms.ToolBarButton tbbRichTextBox;
		private System.Windows.Forms.ToolBarButton tbbSubreport;
		private System.Windows.Forms.ToolBarButton tbbPageBreak;
		private System.Windows.Forms.ToolBarButton tbbBarcode;
		private System.Windows.Forms.ToolBarButton tbbChart;
		private System.Windows.Forms.ImageList imgToolbox;
		private System.Windows.Forms.ToolBar tlbTemplateProp;
		private System.Windows.Forms.ToolBarButton saveTemplate;
		private System.Windows.Forms.ToolBarButton copyTemplate;
		private System.Windows.Forms.ToolBarButton templateUnits;
		private System.Windows.Forms.ToolBarButton pageSetup;
		private System.Windows.Forms.ToolBarButton reportContent;
		private System.Windows.Forms.ToolBarButton toolImport;
		private System.Windows.Forms.ToolBarButton toolExport;
		private System.Windows.Forms.ToolBarButton toolBarSeparator;
		private System.Windows.Forms.ToolBarButton btnZoomIn;
		private System.Windows.Forms.ToolBarButton zoomOut;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button btnUse;
		private System.Windows.Forms.ListView listTemplates;
		private System.Windows.Forms.ColumnHeader name;
		private System.Windows.Forms.ColumnHeader key;
		private DataDynamics.ActiveReports.Design.Designer ardMain;
		private System.Windows.Forms.ToolBarButton tbbCenterVert;
		private System.Windows.Forms.ToolBarButton tbbCenterHoriz;
		private System.Windows.Forms.ToolBarButton tbbBringToFront;
		private System.Windows.Forms.ToolBarButton tbbLine7;
		private System.Windows.Forms.ToolBarButton tbbMakeHorizSpaceEqual;
		private System.Windows.Forms.ToolBarButton tbbLine2;
		private System.Windows.Forms.ToolBarButton tbbAlignRights;
		private System.Windows.Forms.ToolBarButton tbbAlignLefts;
		private System.Windows.Forms.ToolBarButton tbbLine1;
		private System.Windows.Forms.ToolBarButton tbbAlignCenters;
		private System.Windows.Forms.ToolBarButton tbbAlignTops;
		private System.Windows.Forms.ToolBarButton tbbMakeSameHeight;
		private System.Windows.Forms.ToolBarButton tbbSizeToGrid;
		private System.Windows.Forms.ToolBarButton tbbLine4;
		private System.Windows.Forms.ToolBarButton tbbMakeSameSize;
		private System.Windows.Forms.ToolBarButton tbbAlignBottoms;
		private System.Windows.Forms.ToolBarButton tbbAlignMiddles;
		private System.Windows.Forms.ToolBarButton tbbMakeSameWidth;
		private System.Windows.Forms.ToolBarButton tbbLine3;
		private System.Windows.Forms.ToolBarButton tbbAlignToGrid;
		private System.Windows.Forms.ToolBarButton toolBarButton21;
		private System.Windows.Forms.ToolBarButton toolBarButton20;
		private System.Windows.Forms.ToolBarButton toolBarButton23;
		private System.Windows.Forms.ToolBarButton toolBarButton22;
		private System.Windows.Forms.ToolBarButton toolBarButton19;
		private System.Windows.Forms.ToolBarButton toolBarButton24;
		private System.Windows.Forms.ToolBarButton toolBarButton30;
		private System.Windows.Forms.ToolBarButton toolBarButton29;
		private System.Windows.Forms.ToolBarButton toolBarButton32;
		private System.Windows.Forms.ToolBarButton toolBarButton31;
		private System.Windows.Forms.ToolBarButton toolBarButton26;
		private System.Windows.Forms.ToolBarButton toolBarButton25;
		private System.Windows.Forms.ToolBarButton toolBarButton28;
		private System.Windows.Forms.ToolBarButton toolBarButton27;
		private System.Windows.Forms.MenuItem mnuSaveLayout;
		private System.Windows.Forms.MenuItem mnuPageSetup;
		private System.Windows.Forms.MenuItem mnuSep2;
		private System.Windows.Forms.MenuItem mnuSep3;
		private System.Windows.Forms.MenuItem menuUnitsOfTemplate;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuReportContent;
		private System.Windows.Forms.ToolBar tlbReport;
		private System.Windows.Forms.ToolBarButton tbbLine8;
		private System.Windows.Forms.ToolBarButton tbbViewGrid;
		private System.Windows.Forms.ToolBarButton tbbLine9;
		private System.Windows.Forms.ToolBarButton tbbBold;
		private System.Windows.Forms.ToolBarButton tbbItalic;
		private System.Windows.Forms.ToolBarButton tbbUnderline;
		private System.Windows.Forms.ToolBarButton tbbLine10;
		private System.Windows.Forms.ToolBarButton tbbAlignLeft;
		private System.Windows.Forms.ToolBarButton tbbCenter;
		private System.Windows.Forms.ToolBarButton tbbAlignRight;
		private System.Windows.Forms.ToolBarButton tbbJustify;
		private System.Windows.Forms.ToolBarButton tbbLine11;
		private System.Windows.Forms.ToolBarButton tbbBullets;
		private System.Windows.Forms.ToolBarButton tbbDecreaseIndent;
		private System.Windows.Forms.ToolBarButton tbbIncreaseIndent;
		private System.Windows.Forms.ImageList imgReport;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuCopyTemplate;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.ToolBarButton toolBarButton33;
		private System.Windows.Forms.ToolBar tlbLayout;
		private System.Windows.Forms.ToolBarButton toolBarButton39;
		private System.Windows.Forms.ToolBarButton toolBarButton38;
		private System.Windows.Forms.ToolBarButton toolBarButton41;
		private System.Windows.Forms.ToolBarButton toolBarButton40;
		private System.Windows.Forms.ToolBarButton toolBarButton35;
		private System.Windows.Forms.ToolBarButton toolBarButton34;
		private System.Windows.Forms.ToolBarButton toolBarButton37;
		private System.Windows.Forms.ToolBarButton toolBarButton36;
		private System.Windows.Forms.ToolBarButton toolBarButton47;
		private System.Windows.Forms.ToolBarButton toolBarButton46;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ToolBarButton toolBarButton48;
		private System.Windows.Forms.ToolBarButton toolBarButton43;
		private System.Windows.Forms.ToolBarButton toolBarButton42;
		private System.Windows.Forms.ToolBarButton toolBarButton45;
		private System.Windows.Forms.ToolBarButton toolBarButton44;
		private System.Windows.Forms.ToolBarButton deleteTemplate;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuImportTemplates;
		private System.Windows.Forms.MenuItem menuExportTemplates;
		private System.Windows.Forms.ContextMenuStrip treeMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem templateUnitsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem reportContentsToolStripMenuItem;
		private System.Windows.Forms.ToolBarButton btnSelectXSLFile;
		#endregion

		#region Constructors/Destructors
		/// <summary>
		/// Layout toolbar state chosen by selChangeLayoutToolbar from the selection count and
		/// applied by setModes.
		/// </summary>
		protected enum ToolbarMode
		{
			SingleControl = 0,
			TwoControls = 1,
			MultiControls = 2,
			NoControls = 3
		}

		/// <summary>
		/// Takes the template to open first; its licence is kept for every template loaded later.
		/// Designer units are set to centimeters before any report is loaded. The key column header
		/// is read before LocalizeGui runs, so m_strKeyName keeps the header text set in
		/// InitializeComponent. The template itself is loaded only after the Load event fills the
		/// tree.
		/// </summary>
		public frmDesignerForm(BomTemplate tTemplate)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.m_strLicence = tTemplate.Licence;
			m_AdvanceEdit = false;
			this.m_BomTemplate = tTemplate;
			this.nKeyToUse = -1;
			m_strKeyName = this.listTemplates.Columns[1].Text;
			m_AllowChangesInDesigner = true;
			this.ardMain.DesignUnits = MeasurementUnits.Centimeters;
			// Any registry mode other than exactly "1" leaves kAdvance templates read-only.
			if (RegistryUtility.DSCMode == "1")
				this.m_AdvanceEdit = true;
			m_strPathImport = AstBomReport.Properties.Settings.Default.PathImport;

			LocalizeGui();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose, not on the
			// finalizer path.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Runs on every designer selection change; each of the four refreshes reads
		/// ardMain.Selection afresh, so their order does not matter.
		/// </summary>
		private void ardMain_SelectionChanged()
		{
			selChangeReportToolbar();
			selChangeLayoutToolbar();
			selChangePropGrid();
			selChangeMenuItems();
		}

		/// <summary>
		/// Rebuilds the designer context menu from the selection. With nothing selected only
		/// Sorting and Insert group remain; Content needs exactly one control whose type name
		/// contains TextBox; Borders needs a TextBox or Label; a read-only kAdvance template keeps
		/// at most Content. The group-by checkmarks are reset to the current-selection entry on
		/// each call.
		/// </summary>
		private void selChangeMenuItems()
		{
			bool bContent = true;
			bool bBorders = true;
			bool bSorting = true;
			bool bGroups = true;
			this.m_GroupByOtherMenu.Checked = false;
			this.m_GroupByCurrentMenu.Checked = true;

			int nSelCount = this.ardMain.Selection.Count;
			if (nSelCount == 0)
			{
				bBorders = false;
				bContent = false;
			}
			else
			{
				if (nSelCount != 1)
				{
					bContent = false;
				}
				// With several controls selected only the first one's type decides Borders, since
				// Content is already off.
				string csType = Convert.ToString(this.ardMain.Selection[0].GetType(), System.Globalization.CultureInfo.CurrentCulture);
				if (csType.IndexOf("TextBox") == -1)
				{
					bContent = false;
				}

				if (csType.IndexOf("TextBox") == -1 && csType.IndexOf("Label") == -1)
				{
					bBorders = false;
				}

				if (this.m_BomTemplate.Location == eReportLocation.kAdvance && !m_AdvanceEdit)
				{
					bBorders = false;
					bSorting = false;
					bGroups = false;
				}
			}
			// The menu is cleared and refilled in a fixed order, Content, Borders, Sorting, Insert
			// group, then reassigned to the designer.
			m_ContextMenu.MenuItems.Clear();
			if (bContent)
				m_ContextMenu.MenuItems.Add(m_MenuContent);
			if (bBorders)
				m_ContextMenu.MenuItems.Add(m_MenuBorders);
			if (bSorting)
				m_ContextMenu.MenuItems.Add(m_MenuSorting);
			if (bGroups)
				m_ContextMenu.MenuItems.Add(m_MenuInsertGroup);
			this.ardMain.ContextMenu = m_ContextMenu;
		}

		/// <summary>
		/// Returns the 1-based position of the selected group header among the report's GroupHeader
		/// sections, counted from the top. Example: sections ReportHeader, GroupHeader1,
		/// GroupHeader2, Detail with GroupHeader2 selected give 2. Returns -1 when the first
		/// selected item is not a group header or is not found. Needs a non-empty selection, as
		/// Selection[0] is read without a check.
		/// </summary>
		private int getImbricationDepthOfCurrentGroup()
		{
			int nDepth = 0;
			string csType = Convert.ToString(this.ardMain.Selection[0].GetType(), System.Globalization.CultureInfo.CurrentCulture);
			if (csType.IndexOf("GroupHeader") == -1)
			{
				return -1;
			}

			GroupHeader groupHeader = (GroupHeader)ardMain.Selection[0];
			foreach (Section sec in ardMain.Report.Sections)
			{
				if (sec.Type == SectionType.GroupHeader)
					nDepth++;
				if (sec == groupHeader)
					return nDepth;
			}
			return -1;
		}
		/// <summary>
		/// Walks the selection and gathers the distinct font names, point sizes and class names of
		/// TextBox, Label and CheckBox controls into local lists. The substring test uses &gt; 0
		/// because the full type name starts with the namespace; types whose name merely contains
		/// those words pass the test but match no case of the exact-name switch.
		/// </summary>
		private void selChangeReportToolbar()
		{
			ArrayList fonts = new ArrayList();
			ArrayList sizes = new ArrayList();
			ArrayList classes = new ArrayList();

			string fontName = null;
			string pointSize = null;
			string textBoxClass = null;

			int nSelCount = this.ardMain.Selection.Count;

			for (int i = 0; i < nSelCount; i++)
			{
				string csType = Convert.ToString(this.ardMain.Selection[i].GetType(), System.Globalization.CultureInfo.CurrentCulture);
				if (csType.IndexOf("TextBox") > 0
					|| csType.IndexOf("CheckBox") > 0
					|| csType.IndexOf("Label") > 0)
				{
					switch (csType)
					{
						case "DataDynamics.ActiveReports.TextBox":

							fontName = ((DataDynamics.ActiveReports.TextBox)this.ardMain.Selection[i]).Font.Name.ToString(System.Globalization.CultureInfo.CurrentCulture);
							pointSize = ((DataDynamics.ActiveReports.TextBox)this.ardMain.Selection[i]).Font.Size.ToString(System.Globalization.CultureInfo.CurrentCulture);
							textBoxClass = ((DataDynamics.ActiveReports.TextBox)this.ardMain.Selection[i]).ClassName.ToString(System.Globalization.CultureInfo.CurrentCulture);
							if (!fonts.Contains(fontName))
								fonts.Add(fontName);

							if (!sizes.Contains(pointSize))
								sizes.Add(pointSize);

							if (!(classes.Contains(textBoxClass)))
								classes.Add(textBoxClass);

							break;


						case "DataDynamics.ActiveReports.Label":

							fontName = ((DataDynamics.ActiveReports.Label)this.ardMain.Selection[i]).Font.Name.ToString(System.Globalization.CultureInfo.CurrentCulture);
							pointSize = ((DataDynamics.ActiveReports.Label)this.ardMain.Selection[i]).Font.Size.ToString(System.Globalization.CultureInfo.CurrentCulture);
							textBoxClass = ((DataDynamics.ActiveReports.Label)this.ardMain.Selection[i]).ClassName.ToString(System.Globalization.CultureInfo.CurrentCulture);

							if (!fonts.Contains(fontName))
								fonts.Add(fontName);

							if (!sizes.Contains(pointSize))
								sizes.Add(pointSize);

							if (!(classes.Contains(textBoxClass)))
								classes.Add(textBoxClass);

							break;
						case "DataDynamics.ActiveReports.CheckBox":

							fontName = ((DataDynamics.ActiveReports.CheckBox)this.ardMain.Selection[i]).Font.Name.ToString(System.Globalization.CultureInfo.CurrentCulture);
							pointSize = ((DataDynamics.ActiveReports.CheckBox)this.ardMain.Selection[i]).Font.Size.ToString(System.Globalization.CultureInfo.CurrentCulture);
							textBoxClass = ((DataDynamics.ActiveReports.CheckBox)this.ardMain.Selection[i]).ClassName.ToString(System.Globalization.CultureInfo.CurrentCulture);
							if (!fonts.Contains(fontName))
								fonts.Add(fontName);

							if (!sizes.Contains(pointSize))
								sizes.Add(pointSize);

							if (!(classes.Contains(textBoxClass)))
								classes.Add(textBoxClass);

							break;
					}
				}
			}
		}

		/// <summary>
		/// Maps the selection count to a toolbar mode: 0 gives NoControls, 2 TwoControls, more than
		/// 2 MultiControls. A single item counts as SingleControl only when its base type is
		/// neither Section nor Object, so a single selected section leaves the previous mode in
		/// place.
		/// </summary>
		private void selChangeLayoutToolbar()
		{
			int nSelCount = this.ardMain.Selection.Count;

			if (nSelCount == 0)
			{
				setModes(ToolbarMode.NoControls);
			}
			else if (nSelCount == 1 &&
				this.ardMain.Selection[0].GetType().BaseType.ToString() != "DataDynamics.ActiveReports.Section" &&
				this.ardMain.Selection[0].GetType().BaseType.ToString() != "System.Object")
			{
				setModes(ToolbarMode.SingleControl);
			}
			else if (nSelCount == 2)
			{
				setModes(ToolbarMode.TwoControls);
			}
			else if (nSelCount > 2)
			{
				setModes(ToolbarMode.MultiControls);
			}
		}

		/// <summary>
		/// Hands the whole selection to the property grid so a multi-selection shows the shared
		/// properties; an empty selection yields an empty array and clears the grid.
		/// </summary>
		private void selChangePropGrid()
		{
			int nSelCount = this.ardMain.Selection.Count;
			object[] arrAll = new object[nSelCount];
			for (int i = 0; i < this.ardMain.Selection.Count; i++)
			{
				arrAll.SetValue(this.ardMain.Selection[i], i);
			}
			this.pgMain.SelectedObjects = arrAll;
		}

		/// <summary>
		/// The button Tag is used directly as the designer's toolbox item name; Pointer clears it
		/// to return to selection mode, and Content is ignored here.
		/// </summary>
		private void tlbARToolbox_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag.ToString() != "Pointer")
			{
				if (e.Button.Tag.ToString() == "Content")
				{
					return;
				}
				else
					this.ardMain.ToolBoxItem = e.Button.Tag.ToString();
			}
			else
				this.ardMain.ToolBoxItem = null;
		}

		/// <summary>
		/// Every report toolbar click is dispatched by its Tag string.
		/// </summary>
		private void tlbReport_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			executeReportAction(e.Button.Tag.ToString());
		}

		/// <summary>
		/// Runs the designer action for a report toolbar tag. Formatting and group reordering mark
		/// the template dirty; EditScript and ViewGrid do not, as they leave the layout unchanged.
		/// Unknown tags do nothing.
		/// </summary>
		private void executeReportAction(string action)
		{
			switch (action)
			{
				case "Bold":
					this.ardMain.ExecuteAction(DesignerAction.FormatBold);
					m_bTemplateIsDirty = true;
					break;

				case "Italic":
					this.ardMain.ExecuteAction(DesignerAction.FormatItalic);
					m_bTemplateIsDirty = true;
					break;

				case "Underline":
					this.ardMain.ExecuteAction(DesignerAction.FormatUnderline);
					m_bTemplateIsDirty = true;
					break;

				case "Bullets":
					this.ardMain.ExecuteAction(DesignerAction.FormatBullets);
					m_bTemplateIsDirty = true;
					break;

				case "IncreaseIndent":
					this.ardMain.ExecuteAction(DesignerAction.FormatIndent);
					m_bTemplateIsDirty = true;
					break;

				case "DecreaseIndent":
					this.ardMain.ExecuteAction(DesignerAction.FormatOutdent);
					m_bTemplateIsDirty = true;
					break;

				case "EditScript":
					this.ardMain.ExecuteAction(DesignerAction.ShowScript);
					break;
				case "ReorderGroups":
					this.ardMain.ExecuteAction(DesignerAction.ReorderGroups);
					m_bTemplateIsDirty = true;
					break;

				case "ViewGrid":
					this.ardMain.ExecuteAction(DesignerAction.ToggleGrid);
					break;

				// The four alignment buttons behave as one group: Left is forced pushed and the
				// other three released.
				case "AlignLeft":
					this.ardMain.ExecuteAction(DesignerAction.AlignLeft);
					if (!this.tbbAlignLeft.Pushed)
					{
						this.tbbAlignLeft.Pushed = true;
					}
					this.tbbCenter.Pushed = false;
					this.tbbAlignRight.Pushed = false;
					this.tbbJustify.Pushed = false;
					m_bTemplateIsDirty = true;
					break;

				// Left serves as the fallback: if Center is not pushed after the click, Left is
				// pushed, so releasing Center shows left alignment.
				case "Center":
					this.ardMain.ExecuteAction(DesignerAction.AlignCenter);
					this.tbbAlignLeft.Pushed = !this.tbbCenter.Pushed;
					this.tbbAlignRight.Pushed = false;
					this.tbbJustify.Pushed = false;
					m_bTemplateIsDirty = true;
					break;

				// Same fallback as Center, for right alignment.
				case "AlignRight":
					this.ardMain.ExecuteAction(DesignerAction.AlignRight);
					this.tbbAlignLeft.Pushed = !this.tbbAlignRight.Pushed;
					this.tbbCenter.Pushed = false;
					this.tbbJustify.Pushed = false;
					m_bTemplateIsDirty = true;
					break;

				// Same fallback as Center, for justified text.
				case "Justify":
					this.ardMain.ExecuteAction(DesignerAction.AlignJustify);
					this.tbbAlignLeft.Pushed = !this.tbbJustify.Pushed;
					this.tbbCenter.Pushed = false;
					this.tbbAlignRight.Pushed = false;
					m_bTemplateIsDirty = true;
					break;
			}
		}

		/// <summary>
		/// Whenever the designer reports a status change, every tagged report toolbar button is
		/// re-synced with the enabled and checked state of its designer action; buttons without a
		/// Tag are skipped.
		/// </summary>
		private void ardMain_StatusChanged(object sender, System.EventArgs e)
		{
			for (int i = 0; i < this.tlbReport.Buttons.Count; i++)
			{
				ToolBarButton button = this.tlbReport.Buttons[i];

				if (button.Tag != null)
				{
					setStatus(button.Tag.ToString(), button);
				}
			}
		}

		/// <summary>
		/// Both properties come from the designer, so the button state follows the current
		/// selection rather than the last click.
		/// </summary>
		private void setStatus(string action, ToolBarButton toolButton)
		{
			DesignerAction actionCommand = getActionFromString(action);

			toolButton.Enabled = this.ardMain.QueryActionEnabled(actionCommand);
			toolButton.Pushed = this.ardMain.QueryActionChecked(actionCommand);
		}

		/// <summary>
		/// Translates a report toolbar tag to its DesignerAction using the same names as
		/// executeReportAction; the two switches must stay in step when a button is added.
		/// </summary>
		private DesignerAction getActionFromString(string action)
		{
			switch (action)
			{
				case "Bold":
					result = DesignerAction.FormatBold;
					break;
				case "Italic":
					result = DesignerAction.FormatItalic;
					break;
				case "Underline":
					result = DesignerAction.FormatUnderline;
					break;
				case "Bullets":
					result = DesignerAction.FormatBullets;
					break;
				case "IncreaseIndent":
					result = DesignerAction.FormatIndent;
					break;
				case "DecreaseIndent":
					result = DesignerAction.FormatOutdent;
					break;
				case "EditScript":
					result = DesignerAction.ShowScript;
					break;
				case "ReorderGroups":
					result = DesignerAction.ReorderGroups;
					break;
				case "ViewGrid":
					result = DesignerAction.ToggleGrid;
					break;
				case "AlignLeft":
					result = DesignerAction.AlignLeft;
					break;
				case "Center":
					result = DesignerAction.AlignCenter;
					break;
				case "AlignRight":
					result = DesignerAction.AlignRight;
					break;
				case "Justify":
					result = DesignerAction.AlignJustify;
					break;
			}
			return result;
		}

		/// <summary>
		/// Toolbars start in NoControls mode. FillReportList may reselect the current template,
		/// which fires ReportList_AfterSelect and loads it; the dirty flag is cleared after that so
		/// the initial load does not count as an edit.
		/// </summary>
		private void frmDesignerForm_Load(object sender, System.EventArgs e)
		{
			setModes(ToolbarMode.NoControls);

			FillReportList();
			m_bTemplateIsDirty = false;

			this.ardMain.Focus();
		}

		/// <summary>
		/// Enables the layout buttons allowed for a mode, with layout suspended so all changes
		/// apply in one pass. In NoControls only tbbCenterVert stays on; its tag AdjustBomOnDrawing
		/// runs DevTestConversion on the whole report. SingleControl allows field content, grid
		/// snapping, centering and z-order; TwoControls adds alignment, same-size and space
		/// removal; MultiControls also enables the spacing buttons.
		/// </summary>
		private void setModes(ToolbarMode tbModes)
		{
			this.SuspendLayout();
			switch (tbModes)
			{
				case frmDesignerForm.ToolbarMode.MultiControls:
					this.fieldContent.Enabled = false;
					this.tbbAlignBottoms.Enabled = true;
					this.tbbAlignCenters.Enabled = true;
					this.tbbAlignLefts.Enabled = true;
					this.tbbAlignMiddles.Enabled = true;
					this.tbbAlignRights.Enabled = true;
					this.tbbAlignToGrid.Enabled = true;
					this.tbbAlignTops.Enabled = true;
					this.tbbBringToFront.Enabled = true;
					this.tbbCenterHoriz.Enabled = true;
					this.tbbCenterVert.Enabled = true;
					this.tbbDecreaseHorizSpace.Enabled = true;
					this.tbbDecreaseVertSpace.Enabled = true;
					this.tbbIncreaseHorizSpace.Enabled = true;
					this.tbbIncreaseVertSpace.Enabled = true;
					this.tbbMakeHorizSpaceEqual.Enabled = true;
					this.tbbMakeSameHeight.Enabled = true;
					this.tbbMakeSameSize.Enabled = true;
					this.tbbMakeSameWidth.Enabled = true;
					this.tbbMakeVertSpaceEqual.Enabled = true;
					this.tbbRemoveHorizSpace.Enabled = true;
					this.tbbRemoveVertSpace.Enabled = true;
					this.tbbSendToBack.Enabled = true;
					this.tbbSizeToGrid.Enabled = true;
					break;

				case frmDesignerForm.ToolbarMode.TwoControls:
					this.fieldContent.Enabled = false;
					this.tbbAlignBottoms.Enabled = true;
					this.tbbAlignCenters.Enabled = true;
					this.tbbAlignLefts.Enabled = true;
					this.tbbAlignMiddles.Enabled = true;
					this.tbbAlignRights.Enabled = true;
					this.tbbAlignToGrid.Enabled = true;
					this.tbbAlignTops.Enabled = true;
					this.tbbBringToFront.Enabled = true;
					this.tbbCenterHoriz.Enabled = true;
					this.tbbCenterVert.Enabled = true;
					this.tbbDecreaseHorizSpace.Enabled = false;
					this.tbbDecreaseVertSpace.Enabled = false;
					this.tbbIncreaseHorizSpace.Enabled = false;
					this.tbbIncreaseVertSpace.Enabled = false;
					this.tbbMakeHorizSpaceEqual.Enabled = false;
					this.tbbMakeSameHeight.Enabled = true;
					this.tbbMakeSameSize.Enabled = true;
					this.tbbMakeSameWidth.Enabled = true;
					this.tbbMakeVertSpaceEqual.Enabled = false;
					this.tbbRemoveHorizSpace.Enabled = true;
					this.tbbRemoveVertSpace.Enabled = true;
					this.tbbSendToBack.Enabled = true;
					this.tbbSizeToGrid.Enabled = true;
					break;

				case frmDesignerForm.ToolbarMode.SingleControl:
					this.fieldContent.Enabled = true;
					this.tbbAlignBottoms.Enabled = false;
					this.tbbAlignCenters.Enabled = false;
					this.tbbAlignLefts.Enabled = false;
					this.tbbAlignMiddles.Enabled = false;
					this.tbbAlignRights.Enabled = false;
					this.tbbAlignToGrid.Enabled = true;
					this.tbbAlignTops.Enabled = false;
					this.tbbBringToFront.Enabled = true;
					this.tbbCenterHoriz.Enabled = true;
					this.tbbCenterVert.Enabled = true;
					this.tbbDecreaseHorizSpace.Enabled = false;
					this.tbbDecreaseVertSpace.Enabled = false;
					this.tbbIncreaseHorizSpace.Enabled = false;
					this.tbbIncreaseVertSpace.Enabled = false;
					this.tbbMakeHorizSpaceEqual.Enabled = false;
					this.tbbMakeSameHeight.Enabled = false;
					this.tbbMakeSameSize.Enabled = false;
					this.tbbMakeSameWidth.Enabled = false;
					this.tbbMakeVertSpaceEqual.Enabled = false;
					this.tbbRemoveHorizSpace.Enabled = false;
					this.tbbRemoveVertSpace.Enabled = false;
					this.tbbSendToBack.Enabled = true;
					this.tbbSizeToGrid.Enabled = true;
					break;

				case frmDesignerForm.ToolbarMode.NoControls:
					this.fieldContent.Enabled = false;
					this.tbbAlignBottoms.Enabled = false;
					this.tbbAlignCenters.Enabled = false;
					this.tbbAlignLefts.Enabled = false;
					this.tbbAlignMiddles.Enabled = false;
					this.tbbAlignRights.Enabled = false;
					this.tbbAlignToGrid.Enabled = false;
					this.tbbAlignTops.Enabled = false;
					this.tbbBringToFront.Enabled = false;
					this.tbbCenterHoriz.Enabled = false;
					this.tbbCenterVert.Enabled = true;
					this.tbbDecreaseHorizSpace.Enabled = false;
					this.tbbDecreaseVertSpace.Enabled = false;
					this.tbbIncreaseHorizSpace.Enabled = false;
					this.tbbIncreaseVertSpace.Enabled = false;
					this.tbbMakeHorizSpaceEqual.Enabled = false;
					this.tbbMakeSameHeight.Enabled = false;
					this.tbbMakeSameSize.Enabled = false;
					this.tbbMakeSameWidth.Enabled = false;
					this.tbbMakeVertSpaceEqual.Enabled = false;
					this.tbbRemoveHorizSpace.Enabled = false;
					this.tbbRemoveVertSpace.Enabled = false;
					this.tbbSendToBack.Enabled = false;
					this.tbbSizeToGrid.Enabled = false;
					break;
			}
			this.ResumeLayout();
		}
		#endregion

		#region GUI methods

		/// <summary>
		/// Replaces captions and tooltips with texts from BomDbAccess.getPrompt, keyed by prompt id
		/// with the literal passed as default. Several controls share one id, for example
		/// kTemplateCopy for the copy command in the toolbar, the File menu and the tree menu, so
		/// their texts stay consistent.
		/// </summary>
		private void LocalizeGui()
		{
			/* Text der Designer-Gui */
			this.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateEditorTitle, "TemplateEditor");

			// ListTemplates Gui
			this.listTemplates.Columns[0].Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kName, "Name");
			this.listTemplates.Columns[1].Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateKey, "Template Key");
			this.btnUse.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kUse, "&Use");
			this.button1.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kCmd_Cancel, "&Cancel");
			this.btnOk.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kCmd_OK, "&OK");

			/* Toolbar: Toolbuttons der Report-Toolbar*/
			this.tbbViewGrid.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kViewGrid, "View Grid ?");
			this.tbbBold.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kBold, "Bold");
			this.tbbItalic.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kItalic, "Italic");
			this.tbbUnderline.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kUnderline, "Underline");
			this.tbbAlignLeft.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignLeft, "Align left");
			this.tbbCenter.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kCenter, "Center");
			this.tbbAlignRight.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignRight, "Align right");
			this.tbbJustify.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kJustify, "Justify");
			this.tbbBullets.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kBullets, "Bullets");
			this.tbbDecreaseIndent.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kDecreaseIndent, "Decrease indent");
			this.tbbIncreaseIndent.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kIncreaseIndent, "Increase indent");

			/* Toolbar: Toolbuttons der Layout-Toolbar */
			this.tbbAlignToGrid.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignToGrid, "Align to grid");
			this.tbbAlignLefts.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignLefts, "Align lefts");
			this.tbbAlignRights.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignRights, "Align rights");
			this.tbbAlignCenters.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignCenters, "Align centers");
			this.tbbAlignTops.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignTops, "Align tops");
			this.tbbAlignMiddles.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignMiddles, "Align middles");
			this.tbbAlignBottoms.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAlignBottoms, "Align bottoms");
			this.tbbMakeSameWidth.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMakeSameWidth, "Make same width");
			this.tbbSizeToGrid.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kSizeToGrid, "Size to grid");
			this.tbbMakeSameHeight.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMakeSameHeight, "Make same height");
			this.tbbMakeSameSize.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMakeSameSize, "Make same size");
			this.tbbMakeHorizSpaceEqual.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMakeHorizSpaceEqual, "Make horizontal space equal");
			this.tbbIncreaseHorizSpace.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kIncreaseHorizSpace, "Increase horizontal space");
			this.tbbDecreaseHorizSpace.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kDecreaseHorizSpace, "Decrease horizontal space");
			this.tbbRemoveHorizSpace.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kRemoveHorizSpace, "Remove horizontal space");
			this.tbbMakeVertSpaceEqual.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMakeVertSpaceEqual, "Make vertical space equal");
			this.tbbRemoveVertSpace.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kRemoveVertSpace, "Remove vertical space");
			this.tbbIncreaseVertSpace.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kIncreaseVertSpace, "Increase vertical space");
			this.tbbDecreaseVertSpace.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kDecreaseVertSpace, "Decrease vertical space");
			this.tbbCenterHoriz.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kCenterHoriz, "Center horizontal");
			// This button carries the AdjustBomOnDrawing tag, so it gets that prompt rather than a
			// centering text.
			this.tbbCenterVert.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAdjustBomOnDrawing, "Adjust Bom on drawing");
			this.tbbBringToFront.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kBringToFront, "Bring to front");
			this.tbbSendToBack.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kSendToBack, "Send to back");
			this.fieldContent.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kEditJobProperties, "Field content");

			/* Tempalte-Toolbar*/
			this.saveTemplate.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateSave, "Save template");
			this.copyTemplate.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateCopy, "Copy template");
			this.templateUnits.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_EditUnits, "Units of template");
			this.pageSetup.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_PageSetup, "Page setup");
			this.reportContent.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_ReportContains, "Report contains..");
			this.toolImport.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateImport, "Import templates");
			this.toolExport.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateExport, "Export templates");
			this.btnZoomIn.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kZoomIn, "Zoom in");
			this.zoomOut.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kZoomOut, "Zoom out");
			this.deleteTemplate.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateDelete, "Delete template");
			this.btnSelectXSLFile.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kSelectXSLFile, "Select XSL-file");

			/* Tool-Toolbar: Toolbuttons in der Toolbox*/
			this.tbbPointer.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kToolPointer, "Pointer");
			this.tbbLabel.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kToolLabel, "Label");
			this.tbbTextBox.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kToolTextBox, "Textbox");
			this.tbbCheckBox.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kToolCheckBox, "Checkbox");
			this.tbbPicture.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kToolPicture, "Picture");
			this.tbbShape.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kToolShape, "Shape");
			this.tbbBarcode.ToolTipText = BomDbAccess.getPrompt((long)Constants.ePrompts.kToolBarcode, "Barcode");

			/* menue File   */
			this.mnuFile.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_File, "File");
			this.mnuSaveLayout.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateSave, "Save Template");
			this.mnuCopyTemplate.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateCopy, "Copy Template");
			this.mnuPageSetup.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_PageSetup, "Page Setup");
			this.mnuExit.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kCmdExit, "Exit");

			/* menue Edit   */
			this.menuItem1.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kEdit, "Edit");
			this.menuUnitsOfTemplate.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_EditUnits, "Units of Template");
			this.mnuReportContent.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_ReportContains, "Report Content");
			this.menuImportTemplates.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateImport, "Import Template");
			this.menuExportTemplates.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateExport, "Export Template");

			// contents of the context menu of the treeview
			this.copyToolStripMenuItem.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateCopy, "Copy template");
			this.renameToolStripMenuItem.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateRename, "Rename template");
			this.deleteToolStripMenuItem.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateDelete, "Delete template");
			this.templateUnitsToolStripMenuItem.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_EditUnits, "Units of template");
			this.pageSetupToolStripMenuItem.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_PageSetup, "Page setup");
			this.reportContentsToolStripMenuItem.Text = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_ReportContains, "Report contains..");
		}

		/// <summary>
		/// Layout toolbar clicks go through the shared executeLayoutAction; untagged buttons do
		/// nothing.
		/// </summary>
		private void tlbLayout_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag != null)
			{
				executeLayoutAction(e.Button.Tag.ToString(), e);
			}
			else
				return;
		}

		/// <summary>
		/// Dispatcher for both the layout toolbar and the template toolbar; the button tag selects
		/// either a designer action or a template command. The click args are passed along so
		/// ReportContent can use the button rectangle. Unknown tags do nothing.
		/// </summary>
		private void executeLayoutAction(string actionTool, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch (actionTool)
			{
				case "CenterHoriz":
					this.ardMain.ExecuteAction(DesignerAction.AlignCenterHorizontal);
					break;

				case "BringToFront":
					this.ardMain.ExecuteAction(DesignerAction.BringToFront);
					break;

				case "AlignLefts":
					this.ardMain.ExecuteAction(DesignerAction.AlignLefts);
					break;

				case "AlignRights":
					this.ardMain.ExecuteAction(DesignerAction.AlignRights);
					break;

				case "AlignCenters":
					this.ardMain.ExecuteAction(DesignerAction.AlignCenters);
					break;

				case "AlignTops":
					this.ardMain.ExecuteAction(DesignerAction.AlignTops);
					break;

				case "AlignMiddles":
					this.ardMain.ExecuteAction(DesignerAction.AlignMiddles);
					break;

				case "AlignBottoms":
					this.ardMain.ExecuteAction(DesignerAction.AlignBottoms);
					break;

				case "MakeSameWidth":
					this.ardMain.ExecuteAction(DesignerAction.MakeSameWidth);
					break;

				case "MakeSameHeight":
					this.ardMain.ExecuteAction(DesignerAction.MakeSameHeight);
					break;

				case "MakeSameSize":
					this.ardMain.ExecuteAction(DesignerAction.MakeSameSize);
					break;

				case "SendToBack":
					this.ardMain.ExecuteAction(DesignerAction.SendToBack);
					break;

				case "MakeHorizSpaceEqual":
					this.ardMain.ExecuteAction(DesignerAction.MakeHorizSpaceEqual);
					break;

				case "IncreaseHorizSpace":
					this.ardMain.ExecuteAction(DesignerAction.IncreaseHorizSpace);
					break;

				case "DecreaseHorizSpace":
					this.ardMain.ExecuteAction(DesignerAction.DecreaseHorizSpace);
					break;

				case "MakeVertSpaceEqual":
					this.ardMain.ExecuteAction(DesignerAction.MakeVertSpaceEqual);
					break;

				case "IncreaseVertSpace":
					this.ardMain.ExecuteAction(DesignerAction.IncreaseVertSpace);
					break;

				case "DecreaseVertSpace":
					this.ardMain.ExecuteAction(DesignerAction.DecreaseVertSpace);
					break;

				case "RemoveHorizSpace":
					this.ardMain.ExecuteAction(DesignerAction.RemoveHorizSpace);
					break;

				case "RemoveVertSpace":
					this.ardMain.ExecuteAction(DesignerAction.RemoveVertSpace);
					break;

				case "SizeToGrid":
					this.ardMain.ExecuteAction(DesignerAction.SizeToGrid);
					break;

				case "TemplateUnits":
					editTemplateUnits();
					break;

				case "AdjustBomOnDrawing":
					DevTestConversion();
					break;

				// Page setup applies only when a template node is selected; the template is
				// flagged dirty whether or not the dialog changed anything.
				case "PageSetup":
					if (this.ReportList.SelectedNode == null)
						return;
					if (this.ReportList.SelectedNode.Level != (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
						return;
					{
						float oldWidth = this.ardMain.Report.PageSettings.PaperWidth;
						this.ardMain.ExecuteAction(DesignerAction.ShowPageSetup);
						float newWidth = this.ardMain.Report.PageSettings.PaperWidth;
						m_bTemplateIsDirty = true;
					}

					break;

				case "SaveTemplate":
					writeTemplateToDatabase();
					break;

				case "CopyTemplate":
					copyTemplateToDatabase();
					break;

				case "DeleteTemplate":
					deleteTemplateFromDatabase();
					break;

				case "ReportContent":
					editReportContent(e.Button.Rectangle.Location);
					break;

				case "ExportTemplates":
					exportTemplates();
					break;

				case "ImportTemplates":
					importTemplates();
					break;

				// Zoom rises in steps of 0.5 up to 8.0: from 7.5 one step reaches 8.0, while from
				// 8.0 the next step would give 8.5 and is refused.
				case "ZoomIn":
					{
						float oldZoom = ardMain.Zoom;
						if ((oldZoom + 0.5) > 8.0)
						{
							return;
						}
						ardMain.Zoom += 0.5f;
						break;
					}

				// Zoom falls in steps of 0.5 but never below 0.9: from 1.5 it goes to 1.0, while
				// from 1.0 the step would give 0.5 and is refused.
				case "ZoomOut":
					{
						float oldZoom = ardMain.Zoom;
						if ((oldZoom - 0.5) < 0.9f)
						{
							return;
						}
						ardMain.Zoom -= 0.5f;
						break;
					}
				// Runs the same handler as the context menu Content entry; null sender and args
				// are enough since onFieldContent reads only the selection.
				case "SingleFieldContent":
					onFieldContent(null, null);
					break;
				case "SelectXSLFile":
					onSelectXSLFile();
					break;
			}
		}

		/// <summary>
		/// Opens the XSL file selector, whose second argument is false for a kAdvance template
		/// without advanced editing and true otherwise. The template changes and is flagged dirty
		/// only when the dialog returns OK with a different file name.
		/// </summary>
		private void onSelectXSLFile()
		{
			bool accessOk = this.m_BomTemplate.Location == eReportLocation.kAdvance && !this.m_AdvanceEdit;
			var frm = new frmSelectXSLFile(this.m_BomTemplate.XSLFileName, !accessOk);
			if (frm.ShowDialog() == DialogResult.OK && frm.XSLFileName != this.m_BomTemplate.XSLFileName)
			{
				m_BomTemplate.setNewXSLFile(frm.XSLFileName);
				this.m_bTemplateIsDirty = true;
			}
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Opens a report file through the designer's own action; no template state or dirty flag
		/// is touched.
		/// </summary>
		private void mnuLoadLayout_Click(object sender, System.EventArgs e)
		{
			this.ardMain.ExecuteAction(DesignerAction.OpenReport);
			string sDummy = DesignerAction.OpenReport.ToString();
		}

		private void mnuSaveLayout_Click(object sender, System.EventArgs e)
		{
			writeTemplateToDatabase();
		}

		private void mnuPageSetup_Click(object sender, System.EventArgs e)
		{
			// Runs the designer page setup directly, without the template-node check or dirty flag
			// of the toolbar path.
			this.ardMain.ExecuteAction(DesignerAction.ShowPageSetup);
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			// beendet den designer
			this.Close();
		}



		/// <summary>
		/// Builds the designer context menu entries once, when the designer loads, with localized
		/// texts; selChangeMenuItems later picks which of them to show. All group-by entries share
		/// onChangeTemplateGrouping, which acts only for the Other entry.
		/// </summary>
		private void ardMain_Load(object sender, System.EventArgs e)
		{
			m_ContextMenu = new ContextMenu();
			string menuText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_Content, "Content");
			m_MenuContent = new MenuItem(menuText, new EventHandler(this.onFieldContent));
			menuText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_Borders, "Borders");
			m_MenuBorders = new MenuItem(menuText, new EventHandler(this.onClk));
			menuText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_Sorting, "Sorting");
			m_MenuSorting = new MenuItem(menuText, new EventHandler(this.onSorting));
			menuText = BomDbAccess.getPrompt((long)Constants.ePrompts.kMnu_InsGroupHeader, "Insert GroupHeader/Footer");
			m_MenuInsertGroup = new MenuItem(menuText, new EventHandler(this.onAddGroupHeader));

			menuText = BomDbAccess.getPrompt((long)Constants.ePrompts.kGroupBy, "Group by");
			m_GroupByMenu = new MenuItem(menuText, new EventHandler(this.onChangeTemplateGrouping));


			// The Tag marks this entry; onChangeTemplateGrouping replaces its caption with the run
			// name of the grouping chosen.
			m_GroupByCurrentMenu = new MenuItem("CurrentSelection", new EventHandler(onChangeTemplateGrouping)); //Text will be set on dynamically
			this.m_GroupByCurrentMenu.Tag = "CurrentSelection";

			menuText = BomDbAccess.getPrompt((long)Constants.ePrompts.kOther, "Other");
			m_GroupByOtherMenu = new MenuItem(menuText, new EventHandler(onChangeTemplateGrouping));

			this.m_GroupByMenu.MenuItems.Add(m_GroupByCurrentMenu);
			this.m_GroupByMenu.MenuItems.Add(m_GroupByOtherMenu);
		}

		/// <summary>
		/// Edits text, data field, output format and summary settings of a single selected TextBox
		/// through frmFieldContent; any other selection returns at once. The field counts as a
		/// header field when it sits in the report or page header or footer; sections absent from
		/// the report are looked up as null and skipped. Values are written back only on OK, then
		/// the property grid is refreshed.
		/// </summary>
		private void onFieldContent(object sender, System.EventArgs e)
		{
			if (1 != this.ardMain.Selection.Count) return;
			if (this.ardMain.Selection[0].GetType().ToString() != "DataDynamics.ActiveReports.TextBox")
				return;
			DataDynamics.ActiveReports.TextBox t = (DataDynamics.ActiveReports.TextBox) this.ardMain.Selection[0];
			bool isHeaderField = false;
			if (!isHeaderField && ardMain.Report.Sections["ReportHeader"] != null)
				isHeaderField = this.ardMain.Report.Sections["ReportHeader"].Controls.Contains(t);
			if (!isHeaderField && ardMain.Report.Sections["ReportFooter"] != null)
				isHeaderField = this.ardMain.Report.Sections["ReportFooter"].Controls.Contains(t);
			if (!isHeaderField && ardMain.Report.Sections["PageHeader"] != null)
				isHeaderField = this.ardMain.Report.Sections["PageHeader"].Controls.Contains(t);
			if (!isHeaderField && ardMain.Report.Sections["PageFooter"] != null)
				isHeaderField = this.ardMain.Report.Sections["PageFooter"].Controls.Contains(t);
			fieldContentStruct fs = new fieldContentStruct(t);
			// An Advance template counts as manager mode only when advanced editing is off.
			bool bIsManager = m_BomTemplate.Location == eReportLocation.kAdvance && !m_AdvanceEdit;
			frmFieldContent frm = new frmFieldContent(isHeaderField, fs, bIsManager);
			if (System.Windows.Forms.DialogResult.OK == frm.ShowDialog(this))
			{
				t.Text = frm.Field.m_Text;
				t.DataField = frm.Field.m_DataField;
				t.OutputFormat = frm.Field.m_OutputFormat;
				// The dialog's summary values are plain numbers cast to the designer's summary
				// enums, so their numbering must match those enums.
				t.SummaryType = (SummaryType)frm.Field.m_SummaryType;
				t.SummaryRunning = (SummaryRunning)frm.Field.m_SummaryRunning;
				t.SummaryFunc = (SummaryFunc)frm.Field.m_SummaryFunc;
				m_bTemplateIsDirty = true;
				pgMain.Refresh();
			}
		}

		/// <summary>
		/// Runs the designer border wizard for a TextBox or Label and compares the border's string
		/// form before and after, so a cancelled or unchanged wizard leaves the dirty flag alone.
		/// Needs a non-empty selection; only the first item is checked.
		/// </summary>
		private void onClk(object sender, System.EventArgs e)
		{
			int nSelCount = this.ardMain.Selection.Count;
			string csType = Convert.ToString(this.ardMain.Selection[0].GetType(), System.Globalization.CultureInfo.CurrentCulture);
			if (csType.IndexOf("TextBox") > 0 || csType.IndexOf("Label") > 0)
			{
				string oldBorder = ((ARControl)this.ardMain.Selection[0]).Border.ToString();
				this.ardMain.ExecuteAction(DesignerAction.LaunchBorderWizard);
				string newBorder = ((ARControl)this.ardMain.Selection[0]).Border.ToString();
				if (oldBorder != newBorder)
					m_bTemplateIsDirty = true;
			}
		}

		private void onAddGroupHeader(object sender, System.EventArgs e)
		{
			// Inserts a group header and footer pair through the designer action.
			this.ardMain.ExecuteAction(DesignerAction.InsertGroupHeaderFooter);
		}

		/// <summary>
		/// Handles all group-by entries but acts only for Other. It passes the tokens
		/// getTokensFromDetailSection returns in badTokens to frmTemplateGrouping, and on OK with a
		/// non-empty token stores it as the selected GroupHeader's DataField. The first selected
		/// item must be a GroupHeader, as it is cast without a check.
		/// </summary>
		private void onChangeTemplateGrouping(object sender, System.EventArgs e)
		{
			string csType = Convert.ToString(sender.GetType(), System.Globalization.CultureInfo.CurrentCulture);
			if (csType.IndexOf("MenuItem") == -1)
				return;

			if ((MenuItem)sender != m_GroupByOtherMenu)
				return;

			string[] badTokens = new string[0];
			this.m_BomTemplate.getTokensFromDetailSection(ref badTokens);

			frmTemplateGrouping frm = new frmTemplateGrouping(badTokens);
			if (DialogResult.OK == frm.ShowDialog() && !(string.IsNullOrEmpty(frm.TokenData)))
			{
				GroupHeader group = (GroupHeader)this.ardMain.Selection[0];
				string newToken = frm.TokenData;
				m_GroupByCurrentMenu.Text = frm.TokenRunName;
				m_GroupByCurrentMenu.Visible = true;
				// A token containing ../MA gets ../../ prepended, so ../MA becomes ../../../MA;
				// other tokens are stored unchanged.
				if (newToken.IndexOf(@"../MA") > -1)
					newToken = @"../../" + newToken;
				group.DataField = newToken;
				this.selChangePropGrid();
				m_bTemplateIsDirty = true;
			}
		}
		/// <summary>
		/// Opens the sorting dialog for the section of the current selection, backed by a node in
		/// the template XML. No selection, or a control found in no section, means Detail. Detail
		/// uses ReportType/Sorting and sections whose name starts with GroupHead use
		/// ReportType/MPSorting; an absent node is created and written to the template at once.
		/// Other sections get no node and no XML update.
		/// </summary>
		private void onSorting(object sender, System.EventArgs e)
		{
			XmlDocument doc = new XmlDocument();
			// With the resolver set to null, external resources referenced by the stored XML are
			// not resolved while loading.
			doc.XmlResolver = null;
			doc.LoadXml(this.m_BomTemplate.getTemplate().Xml);
			XmlNode sortingNode = null;

			string sectionName = "Detail";
			if (this.ardMain.Selection.Count == 0)
			{
				// nothing selected: the Detail section is used
			}
			else if (this.ardMain.Selection[0].GetType().BaseType.ToString() != "DataDynamics.ActiveReports.Section")
			{
				ARControl control = (ARControl)this.ardMain.Selection[0];
				foreach (Section sec in this.ardMain.Report.Sections)
				{
					if (sec.Controls.Contains(control))
					{
						sectionName = sec.Name;
						break;
					}
				}
			}
			else
			{
				sectionName = ((Section)this.ardMain.Selection[0]).Name;
			}
			bool doXmlDocumentUpdate = true;
			if (sectionName == "Detail")
			{
				if (doc.SelectNodes("//ReportType/Sorting").Count > 0)
				{
					sortingNode = doc.SelectNodes("//ReportType/Sorting")[0];
				}
				else
				{
					sortingNode = doc.CreateNode(XmlNodeType.Element, "Sorting", "");
					// The new Sorting node is appended under the first ReportType element, so the
					// template XML must contain one.
					doc.SelectNodes("//ReportType")[0].AppendChild(sortingNode);
					this.m_BomTemplate.getTemplate().Xml = doc.InnerXml;
					m_bTemplateIsDirty = true;
				}
			}
			else if (sectionName.StartsWith("GroupHead"))
			{
				if (doc.SelectNodes("//ReportType/MPSorting").Count > 0)
				{
					sortingNode = doc.SelectNodes("//ReportType/MPSorting")[0];
				}
				else
				{
					sortingNode = doc.CreateNode(XmlNodeType.Element, "MPSorting", "");
					doc.SelectNodes("//ReportType")[0].AppendChild(sortingNode);
					this.m_BomTemplate.getTemplate().Xml = doc.InnerXml;
					m_bTemplateIsDirty = true;
				}
			}
			else
			{
				doXmlDocumentUpdate = false;
			}
			// The dialog receives the section's controls, the sorting node (null for other
			// sections), whether the section is Detail, and whether XML updates apply.
			frmSorting frm = new frmSorting(this.ardMain.Report.Sections[sectionName].Controls, sortingNode, sectionName == "Detail", doXmlDocumentUpdate);
			if (frm.ShowDialog() == DialogResult.OK)
				if (doXmlDocumentUpdate)
				{
					// sortingNode belongs to doc, so whatever the dialog changed in it is captured
					// when doc.InnerXml is stored on OK.
					this.m_BomTemplate.getTemplate().Xml = doc.InnerXml;
					m_bTemplateIsDirty = true;
				}
		}

		private void ardMain_LayoutChanged(object sender, LayoutChangedArgs e)
		{
			// Any layout change reported by the designer marks the template dirty.
			m_bTemplateIsDirty = true;
		}

		/// <summary>
		/// Offers to save with a Cancel option; Cancel keeps the form open. The template is
		/// recorded as location number, slash, key, for example 2/57, even when closing is
		/// cancelled.
		/// </summary>
		private void frmDesignerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool closeNow = SaveTemplateIfModified(MessageBoxButtons.YesNoCancel);
			if (closeNow == false)
				e.Cancel = true;
			RegistryUtility.LastOpenTemplate = ((int)m_BomTemplate.Location).ToString() + "/" + m_BomTemplate.TemplateKey.ToString();
		}

		/// <summary>
		/// Returns false only when the user cancels. Read-only kAdvance templates are never offered
		/// for saving. Yes saves and No discards; with YesNo buttons the result is always true,
		/// which is how template switching and import call it.
		/// </summary>
		private bool SaveTemplateIfModified(MessageBoxButtons buttons)
		{
			bool retVal = true;
			if (this.m_BomTemplate.Location == eReportLocation.kAdvance && !m_AdvanceEdit)
			{
				return true;
			}

			if (m_bTemplateIsDirty)
			{
				DialogResult result;
				string s = BomDbAccess.getPrompt((long)Constants.ePrompts.kSaveTemplate, "Do you want to save template");
				s += " '" + m_BomTemplate.getTemplate().sRunName + "' ?";
				result = MessageBox.Show(s, m_strWindowName, buttons, MessageBoxIcon.Question);

				// Saving the template is optional
				switch (result)
				{
					case DialogResult.Yes:
						writeTemplateToDatabase();
						retVal = true;
						break;

					case DialogResult.No:
						retVal = true;
						break;

					case DialogResult.Cancel:
						retVal = false;
						break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Copies the current template under a new name to the location chosen in frmCloneTemplate.
		/// Key and section ids of the object from getTemplate are set to -1 and the new name
		/// applied before SaveTemplate; on a return of 1 the form takes the destination location
		/// and rebuilds the tree. Returns -1 without a selected template node or when cancelled,
		/// otherwise SaveTemplate's result.
		/// </summary>
		private int copyTemplateToDatabase()
		{
			int retVal = -1;
			if (this.ReportList.SelectedNode == null)
				return -1;
			if (this.ReportList.SelectedNode.Level != (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
				return -1;

			// The proposed name is "Copy of " plus the current run name; the dialog also receives
			// the advanced-edit flag.
			frmCloneTemplate cloneTemplate = new frmCloneTemplate("Copy of " + m_BomTemplate.getTemplate().sRunName, m_AdvanceEdit);
			if (cloneTemplate.ShowDialog() == DialogResult.OK)
			{
				// Save the template first to save any overridden resource strings	
				if (m_bTemplateIsDirty)
				{
					writeTemplateToDatabase();
				}
				// now copy the template
				this.m_BomTemplate.getTemplate().Key = -1;
				this.m_BomTemplate.getTemplate().Data = -1;
				this.m_BomTemplate.getTemplate().PageHeader = -1;
				this.m_BomTemplate.getTemplate().PageFooter = -1;
				this.m_BomTemplate.getTemplate().ReportFooter = -1;
				this.m_BomTemplate.getTemplate().ReportHeader = -1;
				this.m_BomTemplate.getTemplate().sRunName = cloneTemplate.getTemplateName();
				retVal = BomDbAccess.SaveTemplate(cloneTemplate.getDestinationDSN(), this.m_BomTemplate.getTemplate());
				if (retVal == 1)
				{
					this.m_BomTemplate.Location = cloneTemplate.getDestinationDSN();
					FillReportList();
				}
			}
			return retVal;
		}

		/// <summary>
		/// Deletes the current template after a Yes/No prompt whose default button is No. Requires
		/// a selected template-level node and a positive key. The record removed is identified by
		/// m_BomTemplate's location and key, after which the tree is rebuilt. Returns true only
		/// when the removal call was made.
		/// </summary>
		private bool deleteTemplateFromDatabase()
		{
			if (ReportList.SelectedNode == null)
				return false;
			if (m_BomTemplate.TemplateKey <= 0 || this.ReportList.SelectedNode.Level != (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
				return false;
			string sMessageFormat = BomDbAccess.getPrompt((long)Constants.ePrompts.kDeleteTemplate, "Do you want to delete template");
			sMessageFormat += " " + this.m_BomTemplate.TemplateKey.ToString() + " " + m_BomTemplate.getTemplate().sRunName + " ?";
			DialogResult dr = MessageBox.Show(sMessageFormat, m_BomTemplate.getTemplate().sRunName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (dr == DialogResult.No)
				return false;

			int key = -1;
			TreeNode selectedNode = this.ReportList.SelectedNode;
			if (selectedNode != null)
			{
				int.TryParse((string)selectedNode.Tag, out key);

				BomDbAccess.RemoveTemplateFromDatabase(m_BomTemplate.Location, this.m_BomTemplate.TemplateKey);

				FillReportList();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Serializes the designer layout, copies the template's stored ReportType element into it
		/// and saves the combined XML with BomDbAccess.SaveTemplate. Returns -1 for a read-only
		/// kAdvance template, otherwise SaveTemplate's result; only a result of 1 clears the dirty
		/// flag.
		/// </summary>
		private int writeTemplateToDatabase()
		{
			if (this.m_BomTemplate.Location == eReportLocation.kAdvance && !m_AdvanceEdit)
				return -1;

			MemoryStream stream = new MemoryStream();
			this.ardMain.SaveReport(stream);

			XmlDocument xmlTemplateTocloneFrom = new XmlDocument();
			XmlDocument cloneReport = new XmlDocument();
			xmlTemplateTocloneFrom.XmlResolver = null;
			cloneReport.XmlResolver = null;


			xmlTemplateTocloneFrom.LoadXml(this.m_BomTemplate.getTemplate().Xml);

			// Parsing starts at byte 2 of the saved stream, skipping its first two bytes.
			stream.Seek(2, SeekOrigin.Begin);
			cloneReport.Load(stream);


			XmlNode newNode;
			// ReportType is stripped when a template is loaded into the designer, so it is copied
			// from the stored XML into a new element appended under the layout document's last
			// child.
			if (xmlTemplateTocloneFrom.SelectNodes("//ReportType").Count > 0)
			{
				newNode = cloneReport.CreateNode(XmlNodeType.Element, "ReportType", "");
				newNode.InnerXml = xmlTemplateTocloneFrom.SelectNodes("//ReportType")[0].InnerXml;
				cloneReport.LastChild.AppendChild(newNode);
			}
			// The content of the first DataSources element is cleared before the XML is stored.
			if (cloneReport.SelectNodes("//DataSources").Count > 0)
				cloneReport.SelectNodes("//DataSources").Item(0).RemoveAll();

			this.m_BomTemplate.getTemplate().Xml = cloneReport.InnerXml;
			int nRetVal = BomDbAccess.SaveTemplate(this.m_BomTemplate.Location, this.m_BomTemplate.getTemplate());
			if (1 == nRetVal)
			{
				this.m_bTemplateIsDirty = false;
			}
			stream.Close();
			return nRetVal;
		}

		private void pgMain_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Loads the template behind a selected template node, with the tree disabled and a wait
		/// cursor meanwhile. The location comes from the root ancestor's position cast to
		/// eReportLocation; FillReportList adds roots in the order kAdvance, kUser, kProject, and
		/// an unknown position falls back to kProject. Pending edits of the previous template are
		/// offered for saving with Yes/No, and its model directory and name carry over into the new
		/// BomTemplate.
		/// </summary>
		private void ReportList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.m_AllowChangesInDesigner = true;
			this.ReportList.Enabled = false;
			this.ReportList.Cursor = Cursors.WaitCursor;
			eReportLocation newSelectedLocation;
			TreeNode selectedNode = this.ReportList.SelectedNode;
			if (selectedNode != null && selectedNode.Level == (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
			{
				// The node Name holds the template id set by FillReportListByDbLevel; a
				// non-numeric name would throw here.
				int key = int.Parse(selectedNode.Name);

				TreeNode parentNode = selectedNode.Parent;
				TreeNode grandParentNode = null;

				// A template node always has ancestors, so this climb leaves grandParentNode at
				// its root.
				while (parentNode != null)
				{
					grandParentNode = parentNode;
					parentNode = parentNode.Parent;
				}

				switch ((eReportLocation)grandParentNode.Index)
				{
					case (eReportLocation.kAdvance):
						newSelectedLocation = eReportLocation.kAdvance;
						break;

					case (eReportLocation.kUser):
						newSelectedLocation = eReportLocation.kUser;
						break;

					case (eReportLocation.kProject):
						newSelectedLocation = eReportLocation.kProject;
						break;

					default:
						newSelectedLocation = eReportLocation.kProject;
						break;
				}
				this.SaveTemplateIfModified(MessageBoxButtons.YesNo);

				// zuerst alte werte des jobs temporaer halten
				string sOldModelDir = "";
				string sOldModelName = "";
				if (this.m_BomTemplate != null)
				{
					sOldModelDir = this.m_BomTemplate.ModelDirectory;
					sOldModelName = this.m_BomTemplate.ModelName
;
				}
				// dann erst die daten des neuen templates holen
				this.m_BomTemplate = new BomTemplate(key, newSelectedLocation, -1, sOldModelDir, sOldModelName, 0, this.m_strLicence);

				// nun sicherstellen dass die daten des neuen templates schoen initialisiert sind
				if (this.m_BomTemplate.isValid())
				{
					// Only the layout part goes to the designer, encoded as UTF-16 for its stream
					// loader; writeTemplateToDatabase restores ReportType from the stored XML when
					// saving.
					string Xml = BomTemplate.getTemplateXmlWithoutReportType(this.m_BomTemplate.getTemplate().Xml);
					byte[] stringData = System.Text.Encoding.Unicode.GetBytes(Xml);
					MemoryStream oStream = new MemoryStream(stringData);
					bool bLoadFailed = false;
					try
					{
						this.ardMain.NewReport();
						this.ardMain.LoadReport(oStream);
						// After loading, the model extract is processed and an XML data source
						// pointing at the processed file, with the template's recordset pattern,
						// is bound to the report.
						this.m_BomTemplate.ProcessModelExtract(BomDbAccess.saveExtractExample());
						string bomPath = BomUtils.GetProcessXMLFullPath();
						DataDynamics.ActiveReports.DataSources.XMLDataSource dataSource = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
						dataSource.FileURL = bomPath;
						dataSource.RecordsetPattern = m_BomTemplate.RecordsetPattern;
						this.ardMain.Report.DataSource = dataSource;
					}
					catch (ReportException re)
					{
						// A ReportException is shown and edits are vetoed; the enablement below is
						// skipped, so toolbars keep their previous state.
						MessageBox.Show(re.Message);
						this.m_AllowChangesInDesigner = false;
						bLoadFailed = true;
					}
					if (!bLoadFailed)
					{
						m_bTemplateIsDirty = false;
						// A kAdvance template without advanced editing opens read-only: save,
						// delete, page setup, content and the edit toolbars are disabled or
						// hidden, and m_AllowChangesInDesigner vetoes layout edits. Otherwise all
						// of them are restored, including the units entries.
						if ((eReportLocation)grandParentNode.Index == eReportLocation.kAdvance && !this.m_AdvanceEdit)
						{
							this.mnuSaveLayout.Enabled = false;
							this.saveTemplate.Visible = false;
							this.deleteTemplate.Visible = false;
							this.mnuPageSetup.Enabled = false;
							this.mnuReportContent.Enabled = false;
							this.tlbReport.Enabled = false;
							this.tlbLayout.Enabled = false;
							this.pageSetup.Visible = false;
							this.reportContent.Visible = false;
							this.tlbARToolbox.Enabled = false;
							m_AllowChangesInDesigner = false;
						}
						else
						{
							this.mnuSaveLayout.Enabled = true;
							this.saveTemplate.Visible = true;
							this.deleteTemplate.Visible = true;
							this.menuUnitsOfTemplate.Enabled = true;
							this.mnuPageSetup.Enabled = true;
							this.mnuReportContent.Enabled = true;
							this.tlbReport.Enabled = true;
							this.tlbLayout.Enabled = true;
							this.templateUnits.Visible = true;
							this.pageSetup.Visible = true;
							this.reportContent.Visible = true;
							this.tlbARToolbox.Enabled = true;
							m_AllowChangesInDesigner = true;
						}
						// Use becomes available after any successful load.
						this.btnUse.Enabled = true;
					}
				}
				else
				{
					// An invalid template leaves a report with no sections.
					this.ardMain.Report.Sections.Clear();
				}
			}

			UpdateMainWindowName();
			this.ReportList.Enabled = true;
			this.ReportList.Cursor = Cursors.Default;
			this.ReportList.Focus();
			// When requested, one count of the semaphore named after this process is released, for
			// example BOMDESIGNERSEMAPHORE_4711 for process 4711; any failure to open or release
			// it is swallowed.
			if (m_bReleaseSemaphore)
			{
				m_bReleaseSemaphore = false;
				try
				{
					Semaphore sm4free = Semaphore.OpenExisting("BOMDESIGNERSEMAPHORE_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
					if (sm4free != null)
					{
						sm4free.Release(1);
						sm4free.Close();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Runs before every tree selection and switches the right pane: template nodes show the
		/// designer, other levels show listTemplates filled from the database with the property
		/// grid disabled. The key column is removed first and re-added only for the level that
		/// lists templates, whose items carry the key as second subitem and the location in Tag;
		/// listTemplates_SelectedIndexChanged relies on that subitem to enable Use.
		/// </summary>
		private void ReportList_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (this.listTemplates.Columns.Count > 1)
				this.listTemplates.Columns.RemoveAt(1);
			this.listTemplates.Items.Clear();
			this.btnUse.Enabled = false;


			switch (e.Node.Level)
			{
				case (int)BomTemplate.eTreeviewStructure.eLevelTemplate:
					this.listTemplates.Visible = false;
					this.ardMain.Visible = true;
					this.ardMain.Dock = DockStyle.Fill;
					this.pgMain.Enabled = true;
					break;

				case (int)BomTemplate.eTreeviewStructure.eLevelSortingGroup:
					int nDbPath = 0;
					// The location tag sits on the root two levels up; the node's own Tag is the
					// report type id.
					int.TryParse((string)e.Node.Parent.Parent.Tag, out nDbPath);
					this.ardMain.Visible = false;
					this.listTemplates.Visible = true;
					this.listTemplates.Dock = DockStyle.Fill;
					ColumnHeader column = new ColumnHeader();
					// name the column first
					column.Text = this.m_strKeyName;
					this.listTemplates.Columns.Add(column);
					int nCat = 0;
					int.TryParse((string)e.Node.Tag, out nCat);
					BomDbKeyNamePair[] templates = BomDbAccess.GetTemplatesByType((eReportLocation)nDbPath, nCat);
					foreach (BomDbKeyNamePair template in templates)
					{
						ListViewItem item = this.listTemplates.Items.Add(template.Name, (int)Constants.eIcons.kIconTemplate);
						item.Tag = nDbPath.ToString();
						item.SubItems.Add(template.id.ToString());
					}
					this.pgMain.Enabled = false;
					break;

				case (int)BomTemplate.eTreeviewStructure.eLevelType:
					int dbPath1 = 0;
					// The location tag sits on the parent root; the node's own Tag is the category
					// id.
					int.TryParse((string)e.Node.Parent.Tag, out dbPath1);
					this.ardMain.Visible = false;
					this.listTemplates.Visible = true;
					this.listTemplates.Dock = DockStyle.Fill;
					int categoryKey = 0;
					int.TryParse((string)e.Node.Tag, out categoryKey);
					BomDbKeyNamePair[] cats = BomDbAccess.GetReportTypesByCategory((eReportLocation)dbPath1, categoryKey);
					foreach (BomDbKeyNamePair s in cats)
						this.listTemplates.Items.Add(s.Name, (int)Constants.eIcons.kIconReport);
					this.pgMain.Enabled = false;
					break;

				case (int)BomTemplate.eTreeviewStructure.eLevelCategory:
					int nLocation = 0;
					// The node's Tag is read as the location number, as FillReportList sets it on
					// root nodes.
					int.TryParse((string)e.Node.Tag, out nLocation);
					this.ardMain.Visible = false;
					this.listTemplates.Visible = true;
					this.listTemplates.Dock = DockStyle.Fill;
					int dbPath = 0;
					int.TryParse((string)e.Node.Tag, out dbPath);
					BomDbKeyNamePair[] catNames = BomDbAccess.GetReportCategories((eReportLocation)nLocation);
					foreach (BomDbKeyNamePair s in catNames)
						this.listTemplates.Items.Add(s.Name, (int)Constants.eIcons.kIconReport);
					this.pgMain.Enabled = false;
					break;
			}
		}

		/// <summary>
		/// Builds the title from the localized editor title plus " : name - key" when a template
		/// node is selected, e.g. TemplateEditor : Parts list - 12. The result is also kept as the
		/// save prompt caption.
		/// </summary>
		private void UpdateMainWindowName()
		{
			string mykFormText = BomDbAccess.getPrompt((long)Constants.ePrompts.kTemplateEditorTitle, "TemplateEditor");
			int nLevel = 0;
			if (this.ReportList.SelectedNode != null)
				nLevel = this.ReportList.SelectedNode.Level;
			if (m_BomTemplate != null && nLevel == (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
			{
				mykFormText = mykFormText + " : " + m_BomTemplate.getTemplate().sRunName + " - " + m_BomTemplate.getTemplate().Key.ToString();
			}
			m_strWindowName = mykFormText;
			this.Text = m_strWindowName;
		}

		/// <summary>
		/// Rebuilds the whole tree from the database with one root per location: kAdvance and kUser
		/// always, kProject only when BomDbAccess has a project. Each root's Tag holds its location
		/// number as text, which ReportList_BeforeSelect parses.
		/// </summary>
		private void FillReportList()
		{
			this.ReportList.Nodes.Clear();

			string sRootText = BomDbAccess.getPrompt((long)Constants.ePrompts.kAdvanceTemplates, "Advance templates");
			TreeNode remoteNode = this.ReportList.Nodes.Add(sRootText);
			remoteNode.ImageIndex = (int)Constants.eIcons.kIconAdvanceReport;
			remoteNode.SelectedImageIndex = (int)Constants.eIcons.kIconAdvanceReport;
			remoteNode.Tag = ((int)eReportLocation.kAdvance).ToString();
			FillReportListByDbLevel(eReportLocation.kAdvance, ref remoteNode);


			sRootText = BomDbAccess.getPrompt((long)Constants.ePrompts.kUserTemplates, "User templates");
			TreeNode userNode = this.ReportList.Nodes.Add(sRootText);
			userNode.ImageIndex = (int)Constants.eIcons.kIconAdvanceReport;
			userNode.SelectedImageIndex = (int)Constants.eIcons.kIconAdvanceReport;
			userNode.Tag = ((int)eReportLocation.kUser).ToString();
			FillReportListByDbLevel(eReportLocation.kUser, ref userNode);

			if (BomDbAccess.m_project != null)
			{
				sRootText = BomDbAccess.getPrompt((long)Constants.ePrompts.kProjectTemplates, "Project templates");
				TreeNode projNode = this.ReportList.Nodes.Add(sRootText);
				projNode.ImageIndex = (int)Constants.eIcons.kIconAdvanceReport;
				projNode.SelectedImageIndex = (int)Constants.eIcons.kIconAdvanceReport;
				projNode.Tag = ((int)eReportLocation.kProject).ToString();
				FillReportListByDbLevel(eReportLocation.kProject, ref projNode);
			}
		}

		/// <summary>
		/// Adds category, report type and template nodes below a location root, using the ids as
		/// text for both node name and Tag; ReportList_AfterSelect parses the template node name as
		/// its key. The node matching the current template's key and location is selected, which
		/// raises the tree's select events and reloads that template.
		/// </summary>
		private void FillReportListByDbLevel(eReportLocation currLevel, ref TreeNode node)
		{
			BomDbKeyNamePair[] cats = BomDbAccess.GetReportCategories(currLevel);
			foreach (BomDbKeyNamePair cat in cats)
			{
				if (cat.id == (long)Constants.eReportCategories.kSortingGroupKey) continue; // sortierung wird hier nicht gebraucht, da an dieser stelle nur die sammel-reports dargestellt werden sollen
				TreeNode catNode = node.Nodes.Add(cat.id.ToString(), cat.Name, (int)Constants.eIcons.kIconReport, (int)Constants.eIcons.kIconReport);
				catNode.Tag = cat.id.ToString();
				BomDbKeyNamePair[] reps = BomDbAccess.GetReportTypesByCategory(currLevel, cat.id);
				foreach (BomDbKeyNamePair rep in reps)
				{
					TreeNode typeNode = catNode.Nodes.Add(rep.id.ToString(), rep.Name, (int)Constants.eIcons.kIconReport, (int)Constants.eIcons.kIconReport);
					typeNode.Tag = rep.id.ToString();
					BomDbKeyNamePair[] templates = BomDbAccess.GetTemplatesByType(currLevel, rep.id);
					foreach (BomDbKeyNamePair templ in templates)
					{
						TreeNode templNode = typeNode.Nodes.Add(templ.id.ToString(), templ.Name, (int)Constants.eIcons.kIconTemplate, (int)Constants.eIcons.kIconTemplate);
						templNode.Tag = templ.id.ToString();
						if (m_BomTemplate.isValid() && m_BomTemplate.TemplateKey == templ.id && m_BomTemplate.Location == currLevel)
						{
							this.ReportList.SelectedNode = templNode;
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens frmReportContent for the selected template; on OK with changes the dialog's
		/// template object replaces m_BomTemplate and the template is flagged dirty.
		/// </summary>
		private void editReportContent(System.Drawing.Point pt)
		{
			if (this.ReportList.SelectedNode == null)
				return;
			if (this.ReportList.SelectedNode.Level != (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
				return;

			frmReportContent frm = new frmReportContent(this.m_BomTemplate);
			if (DialogResult.OK == frm.ShowDialog())
				if (frm.TemplateIsDirty)
				{
					m_bTemplateIsDirty = true;
					this.m_BomTemplate = frm.bomTemplate;
				}
		}

		/// <summary>
		/// Shows the units dialog modally, writes the units into the first ReportType element of
		/// the template XML and stores the XML back. The template is flagged dirty whatever the
		/// user did in the dialog.
		/// </summary>
		private void editTemplateUnits()
		{
			if (this.ReportList.SelectedNode == null)
				return;
			if (this.ReportList.SelectedNode.Level != (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
				return;

			this.m_BomTemplate.m_BomUnits.astUnitsManager.doModalWithCaption("Units of template");

			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.LoadXml(this.m_BomTemplate.getTemplate().Xml);
			XmlNodeList reportTypes = xml.SelectNodes(@"//ReportType");
			XmlNode reportType = reportTypes[0];
			m_BomTemplate.m_BomUnits.writeUnits(reportType);
			this.m_BomTemplate.getTemplate().Xml = xml.InnerXml;
			m_bTemplateIsDirty = true;
		}

		#endregion

		#region actions

		/// <summary>
		/// Template toolbar clicks use the same dispatcher as the layout toolbar, so tags must be
		/// unique across both bars.
		/// </summary>
		private void tlbTemplateProp_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag != null)
			{
				executeLayoutAction(e.Button.Tag.ToString(), e);
			}
			else
				return;
		}

		private void mnuCopyTemplate_Click(object sender, System.EventArgs e)
		{
			copyTemplateToDatabase();
		}

		private void menuUnitsOfTemplate_Click(object sender, System.EventArgs e)
		{
			editTemplateUnits();
		}

		private void mnuReportContent_Click(object sender, System.EventArgs e)
		{
			editReportContent(this.tlbTemplateProp.Location);
		}

		private void menuImportTemplates_Click(object sender, System.EventArgs e)
		{
			importTemplates();
		}

		/// <summary>
		/// Offers to save pending edits, then asks for an export file, starting from the last used
		/// path. The chosen path is remembered before the import dialog runs, and the tree is
		/// rebuilt only when that dialog returns OK.
		/// </summary>
		private void importTemplates()
		{
			this.SaveTemplateIfModified(MessageBoxButtons.YesNo);
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.FileName = m_strPathImport;
			ofd.Filter = "Advance exports (*.temp)|*.temp|All files (*.*)|*.*";
			DialogResult res;
			res = ofd.ShowDialog();
			if (res != DialogResult.OK)
				return;

			m_strPathImport = ofd.FileName;
			frmImportTemplates frm = new frmImportTemplates(m_strPathImport, m_AdvanceEdit, m_strLicence);
			res = frm.ShowDialog();
			if (res == DialogResult.OK)
				FillReportList();
		}

		private void exportTemplates()
		{
			// The export dialog receives the current template's model directory and name, the root
			// nodes of the tree and the licence.
			frmExportTemplates frm = new frmExportTemplates(this.m_BomTemplate.ModelDirectory, this.m_BomTemplate.ModelName, this.ReportList.Nodes, m_strLicence);
			frm.ShowDialog();
		}

		private void menuExportTemplates_Click(object sender, System.EventArgs e)
		{
			exportTemplates();
		}

		/// <summary>
		/// Use is enabled only for items with a key subitem, which only the template listing in
		/// ReportList_BeforeSelect adds.
		/// </summary>
		private void listTemplates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.listTemplates.SelectedItems.Count > 0 && this.listTemplates.SelectedItems[0].SubItems.Count > 1)
			{
				this.btnUse.Enabled = true;
			}
			else
			{
				this.btnUse.Enabled = false;
			}
		}

		/// <summary>
		/// Encodes the chosen template for the caller: from the visible list the key and location
		/// come from the selected item, otherwise from the loaded template. Ends with
		/// DialogResult.Yes, distinct from the OK and Cancel buttons, and still passes the save
		/// prompt in FormClosing.
		/// </summary>
		private void btnUse_Click(object sender, System.EventArgs e)
		{
            this.nKeyToUse = -1;
			int nLocation = 0;
			string selectedKey;
			// falls listTemplates sichtbar ist, dann wurden _evtl_ gerade verschiedene templates ohne auswahl gewechselt !
			if (this.listTemplates.Visible)
			{
				// Key holen
				// Das Ausgewaehlte Element ist hier das aktuell gewaehlte template in einer leider sichtbaren Liste
				selectedKey = this.listTemplates.SelectedItems[0].SubItems[1].Text;
				// Position 0 der SubItems enthält den Template Namen, Position 1 enthält den Key
				int.TryParse(selectedKey, out this.nKeyToUse);
				// Location holen
				string selectedLocation = (string)this.listTemplates.SelectedItems[0].Tag;
				int.TryParse(selectedLocation, out nLocation);
			}
			else
			{
				// Hier wurden nur die Gravistick-optionen veraendert. Also muss alles von m_bomTemplate uebernommen werden.
				selectedKey = this.m_BomTemplate.TemplateKey.ToString();
				this.nKeyToUse = this.m_BomTemplate.TemplateKey;
				nLocation = (int)this.m_BomTemplate.Location;
			}

			// Worked example: key 25 at location 2 gives 25 * 16 + 2 = 402. The encoding holds
			// only while the location value stays below 16.
			this.nKeyToUse = this.nKeyToUse * 16; // 4 Bit frei machen
			this.nKeyToUse += nLocation; // Nummer vom DB-Level drin unterbringen

			this.DialogResult = DialogResult.Yes;
			this.Close();
		}

		/// <summary>
		/// Runs doCosmeticsOnReport on the current layout and reloads the result into the designer.
		/// The whole saved buffer from index 0 is decoded as UTF-16 and its first character dropped
		/// before the cosmetics step; ReportType is stripped again before loading. A
		/// ReportException is shown and the designer keeps whatever NewReport left.
		/// </summary>
		private void DevTestConversion()
		{
			MemoryStream stream = new MemoryStream();
			this.ardMain.SaveReport(stream);

			stream.Seek(2, SeekOrigin.Begin);
			System.Text.UnicodeEncoding enc = new System.Text.UnicodeEncoding();
			string converted = enc.GetString(stream.GetBuffer(), 0, (int)stream.Length);

			string cosmeticLayout = this.m_BomTemplate.doCosmeticsOnReport(converted.Substring(1));

			System.Text.Encoding.Unicode.GetBytes(cosmeticLayout);
			byte[] s = System.Text.Encoding.Unicode.GetBytes(BomTemplate.getTemplateXmlWithoutReportType(cosmeticLayout));
			System.IO.MemoryStream ostream = new System.IO.MemoryStream(s);
			try
			{
				this.ardMain.NewReport();
				ardMain.LoadReport(ostream);
			}
			catch (ReportException re)
			{
				MessageBox.Show(re.Message);
				ostream.Close();
				return;
			}
			ostream.Close();
		}
		#endregion

		#region Other Events
		/// <summary>
		/// Central veto for designer edits: every layout change is allowed or refused by
		/// m_AllowChangesInDesigner.
		/// </summary>
		private void ardMain_LayoutChanging(object sender, LayoutChangingArgs e)
		{
			e.AllowChange = m_AllowChangesInDesigner;
		}

		/// <summary>
		/// Suppresses the designer's built-in context menu and attaches the one selChangeMenuItems
		/// built.
		/// </summary>
		private void ardMain_ContextMenuOpen(object sender, ContextMenuOpenArgs e)
		{
			e.Cancel = true;
			this.ardMain.ContextMenu = m_ContextMenu;


		}

		private void pgMain_Leave(object sender, System.EventArgs e)
		{
			// Leaving the grid always re-enables it; pgMain_Enter decides again on the next entry.
			this.pgMain.Enabled = true;
		}

		/// <summary>
		/// The property grid is disabled on entry for a read-only kAdvance template.
		/// </summary>
		private void pgMain_Enter(object sender, System.EventArgs e)
		{
			if (!m_AdvanceEdit && this.m_BomTemplate.Location == eReportLocation.kAdvance)
			{
				this.pgMain.Enabled = false;
				return;
			}
			this.pgMain.Enabled = true;
		}

		/// <summary>
		/// Cancel still passes through FormClosing, so pending edits are offered for saving.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Turns the selected GroupHeader's DataField into a display name. A path containing
		/// ../MGroup is replaced by ../MName, then cut after the first character of its last ../,
		/// so ../MName becomes ./MName and ../../Abc becomes ./Abc. The raw DataField goes to
		/// groupingXPath and the result is always kBomOkay. The first selected item must be a
		/// GroupHeader.
		/// </summary>
		private int getGroupingOfCurrentSection(ref string groupingRunname, ref string groupingXPath)
		{
			GroupHeader currentSection = (GroupHeader)this.ardMain.Selection[0];
			string fullXPath = currentSection.DataField;
			if (fullXPath != null)
			{
				if (fullXPath.IndexOf("../MGroup") > -1)
					fullXPath = "../MName";
				// find the relative part
				int nLastRelativeXPath = fullXPath.LastIndexOf("../");
				if (nLastRelativeXPath > -1)
					fullXPath = fullXPath.Substring(nLastRelativeXPath + 1);
			}

			System.Data.DataRowCollection tokens = null;
			BomDbAccess.LoadTokensFromAstorProject(false, ref tokens);

			groupingRunname = BomDbAccess.GetTokenDisplayString(fullXPath, ref tokens);
			groupingXPath = currentSection.DataField;
			return (int)Constants.eBomResult.kBomOkay;
		}

		/// <summary>
		/// Saves the template, which returns -1 without saving for a read-only kAdvance template,
		/// persists the import path to the application settings and ends with OK; FormClosing then
		/// prompts only if the dirty flag is still set.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			writeTemplateToDatabase();
			AstBomReport.Properties.Settings.Default.PathImport = m_strPathImport;
			AstBomReport.Properties.Settings.Default.Save();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		/// <summary>
		/// When the node is clicked with a right mouse button, the context menu must be opened
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ReportList_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			// The menu opens only on a right click on the template-level node that is already
			// selected, so it always refers to the loaded template. For a read-only kAdvance
			// template rename, delete, page setup and report contents are disabled; copy and units
			// stay available.
			if (MouseButtons.Right == e.Button && BomTemplate.eTreeviewStructure.eLevelTemplate == (BomTemplate.eTreeviewStructure)e.Node.Level
				&& ReportList.SelectedNode == e.Node)
			{
				this.deleteToolStripMenuItem.Enabled = true;
				this.renameToolStripMenuItem.Enabled = true;
				this.pageSetupToolStripMenuItem.Enabled = true;
				this.reportContentsToolStripMenuItem.Enabled = true;
				if (this.m_BomTemplate.isValid() && this.m_BomTemplate.Location == eReportLocation.kAdvance && !this.m_AdvanceEdit)
				{
					this.renameToolStripMenuItem.Enabled = false;
					this.deleteToolStripMenuItem.Enabled = false;
					this.pageSetupToolStripMenuItem.Enabled = false;
					this.reportContentsToolStripMenuItem.Enabled = false;
				}
				this.treeMenuStrip.Show(this.ReportList, e.Location);
			}
		}

		private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.copyTemplateToDatabase();
		}

		private void renameToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.renameTemplate();
		}

		/// <summary>
		/// Renames the current template at its own location: the new name is stored with
		/// SaveTemplate and the tree rebuilt on a return of 1. Returns -1 without a template node
		/// or when the dialog is cancelled, otherwise SaveTemplate's result.
		/// </summary>
		private int renameTemplate()
		{
			int retVal = -1;
			if (this.ReportList.SelectedNode == null)
				return -1;
			if (this.ReportList.SelectedNode.Level != (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
				return -1;

			frmRenameTemplate renameTemplate = new frmRenameTemplate(this.m_BomTemplate.Location, this.m_BomTemplate.getTemplate().sRunName);
			if (renameTemplate.ShowDialog() == DialogResult.OK)
			{
				// first save the current template if it is modified
				if (m_bTemplateIsDirty)
				{
					writeTemplateToDatabase();
				}
				// now rename the template and save it with the new name
				this.m_BomTemplate.getTemplate().sRunName = renameTemplate.RunName;
				retVal = BomDbAccess.SaveTemplate(this.m_BomTemplate.Location, this.m_BomTemplate.getTemplate());
				if (retVal == 1)
				{
					FillReportList();
				}
			}
			return retVal;
		}

		private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.deleteTemplateFromDatabase();
		}

		private void templateUnitsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.editTemplateUnits();
		}

		/// <summary>
		/// Same steps as the PageSetup toolbar case: template nodes only, and flagged dirty after
		/// the dialog whatever its outcome.
		/// </summary>
		private void pageSetupToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.ReportList.SelectedNode == null)
				return;
			if (this.ReportList.SelectedNode.Level != (int)BomTemplate.eTreeviewStructure.eLevelTemplate)
				return;
			{
				float oldWidth = this.ardMain.Report.PageSettings.PaperWidth;
				this.ardMain.ExecuteAction(DesignerAction.ShowPageSetup);
				float newWidth = this.ardMain.Report.PageSettings.PaperWidth;
				m_bTemplateIsDirty = true;
			}
		}

		private void reportContentsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			editReportContent(this.treeMenuStrip.Location);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDesignerForm));
			this.tbbIncreaseVertSpace = new System.Windows.Forms.ToolBarButton();
			this.tbbMakeVertSpaceEqual = new System.Windows.Forms.ToolBarButton();
			this.tbbRemoveVertSpace = new System.Windows.Forms.ToolBarButton();
			this.tbbDecreaseVertSpace = new System.Windows.Forms.ToolBarButton();
			this.tbbDecreaseHorizSpace = new System.Windows.Forms.ToolBarButton();
			this.tbbIncreaseHorizSpace = new System.Windows.Forms.ToolBarButton();
			this.tbbLine5 = new System.Windows.Forms.ToolBarButton();
			this.tbbRemoveHorizSpace = new System.Windows.Forms.ToolBarButton();
			this.tbbLine6 = new System.Windows.Forms.ToolBarButton();
			this.fieldContent = new System.Windows.Forms.ToolBarButton();
			this.tbbSendToBack = new System.Windows.Forms.ToolBarButton();
			this.pnlPropertiesMain = new System.Windows.Forms.Panel();
			this.pnlProperties = new System.Windows.Forms.Panel();
			this.ReportList = new System.Windows.Forms.TreeView();
			this.imgLayout = new System.Windows.Forms.ImageList(this.components);
			this.sptProperties = new System.Windows.Forms.Splitter();
			this.pnlReportContents = new System.Windows.Forms.Panel();
			this.pgMain = new System.Windows.Forms.PropertyGrid();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.pnlTools = new System.Windows.Forms.Panel();
			this.tlbARToolbox = new System.Windows.Forms.ToolBar();
			this.tbbPointer = new System.Windows.Forms.ToolBarButton();
			this.tbbLabel = new System.Windows.Forms.ToolBarButton();
			this.tbbTextBox = new System.Windows.Forms.ToolBarButton();
			this.tbbCheckBox = new System.Windows.Forms.ToolBarButton();
			this.tbbPicture = new System.Windows.Forms.ToolBarButton();
			this.tbbShape = new System.Windows.Forms.ToolBarButton();
			this.tbbLine = new System.Windows.Forms.ToolBarButton();
			this.tbbRichTextBox = new System.Windows.Forms.ToolBarButton();
			this.tbbSubreport = new System.Windows.Forms.ToolBarButton();
			this.tbbPageBreak = new System.Windows.Forms.ToolBarButton();
			this.tbbBarcode = new System.Windows.Forms.ToolBarButton();
			this.tbbChart = new System.Windows.Forms.ToolBarButton();
			this.imgToolbox = new System.Windows.Forms.ImageList(this.components);
			this.tlbTemplateProp = new System.Windows.Forms.ToolBar();
			this.saveTemplate = new System.Windows.Forms.ToolBarButton();
			this.copyTemplate = new System.Windows.Forms.ToolBarButton();
			this.deleteTemplate = new System.Windows.Forms.ToolBarButton();
			this.templateUnits = new System.Windows.Forms.ToolBarButton();
			this.pageSetup = new System.Windows.Forms.ToolBarButton();
			this.reportContent = new System.Windows.Forms.ToolBarButton();
			this.toolImport = new System.Windows.Forms.ToolBarButton();
			this.toolExport = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeparator = new System.Windows.Forms.ToolBarButton();
			this.btnZoomIn = new System.Windows.Forms.ToolBarButton();
			this.zoomOut = new System.Windows.Forms.ToolBarButton();
			this.btnSelectXSLFile = new System.Windows.Forms.ToolBarButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.btnUse = new System.Windows.Forms.Button();
			this.listTemplates = new System.Windows.Forms.ListView();
			this.name = new System.Windows.Forms.ColumnHeader();
			this.key = new System.Windows.Forms.ColumnHeader();
			this.ardMain = new DataDynamics.ActiveReports.Design.Designer();
			this.tbbCenterVert = new System.Windows.Forms.ToolBarButton();
			this.tbbCenterHoriz = new System.Windows.Forms.ToolBarButton();
			this.tbbBringToFront = new System.Windows.Forms.ToolBarButton();
			this.tbbLine7 = new System.Windows.Forms.ToolBarButton();
			this.tbbMakeHorizSpaceEqual = new System.Windows.Forms.ToolBarButton();
			this.tbbLine2 = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignRights = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignLefts = new System.Windows.Forms.ToolBarButton();
			this.tbbLine1 = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignCenters = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignTops = new System.Windows.Forms.ToolBarButton();
			this.tbbMakeSameHeight = new System.Windows.Forms.ToolBarButton();
			this.tbbSizeToGrid = new System.Windows.Forms.ToolBarButton();
			this.tbbLine4 = new System.Windows.Forms.ToolBarButton();
			this.tbbMakeSameSize = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignBottoms = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignMiddles = new System.Windows.Forms.ToolBarButton();
			this.tbbMakeSameWidth = new System.Windows.Forms.ToolBarButton();
			this.tbbLine3 = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignToGrid = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton21 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton20 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton23 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton22 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton19 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton24 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton30 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton29 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton32 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton31 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton26 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton25 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton28 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton27 = new System.Windows.Forms.ToolBarButton();
			this.mnuSaveLayout = new System.Windows.Forms.MenuItem();
			this.mnuPageSetup = new System.Windows.Forms.MenuItem();
			this.mnuSep2 = new System.Windows.Forms.MenuItem();
			this.mnuSep3 = new System.Windows.Forms.MenuItem();
			this.menuUnitsOfTemplate = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuReportContent = new System.Windows.Forms.MenuItem();
			this.tlbReport = new System.Windows.Forms.ToolBar();
			this.tbbLine8 = new System.Windows.Forms.ToolBarButton();
			this.tbbViewGrid = new System.Windows.Forms.ToolBarButton();
			this.tbbLine9 = new System.Windows.Forms.ToolBarButton();
			this.tbbBold = new System.Windows.Forms.ToolBarButton();
			this.tbbItalic = new System.Windows.Forms.ToolBarButton();
			this.tbbUnderline = new System.Windows.Forms.ToolBarButton();
			this.tbbLine10 = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignLeft = new System.Windows.Forms.ToolBarButton();
			this.tbbCenter = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignRight = new System.Windows.Forms.ToolBarButton();
			this.tbbJustify = new System.Windows.Forms.ToolBarButton();
			this.tbbLine11 = new System.Windows.Forms.ToolBarButton();
			this.tbbBullets = new System.Windows.Forms.ToolBarButton();
			this.tbbDecreaseIndent = new System.Windows.Forms.ToolBarButton();
			this.tbbIncreaseIndent = new System.Windows.Forms.ToolBarButton();
			this.imgReport = new System.Windows.Forms.ImageList(this.components);
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuCopyTemplate = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuImportTemplates = new System.Windows.Forms.MenuItem();
			this.menuExportTemplates = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
			this.toolBarButton33 = new System.Windows.Forms.ToolBarButton();
			this.tlbLayout = new System.Windows.Forms.ToolBar();
			this.toolBarButton39 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton38 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton41 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton40 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton35 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton34 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton37 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton36 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton47 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton46 = new System.Windows.Forms.ToolBarButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.toolBarButton48 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton43 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton42 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton45 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton44 = new System.Windows.Forms.ToolBarButton();
			this.treeMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.templateUnitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.reportContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlPropertiesMain.SuspendLayout();
			this.pnlProperties.SuspendLayout();
			this.pnlReportContents.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.pnlTools.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.treeMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbbIncreaseVertSpace
			// 
			resources.ApplyResources(this.tbbIncreaseVertSpace, "tbbIncreaseVertSpace");
			this.tbbIncreaseVertSpace.Name = "tbbIncreaseVertSpace";
			this.tbbIncreaseVertSpace.Tag = "IncreaseVertSpace";
			// 
			// tbbMakeVertSpaceEqual
			// 
			resources.ApplyResources(this.tbbMakeVertSpaceEqual, "tbbMakeVertSpaceEqual");
			this.tbbMakeVertSpaceEqual.Name = "tbbMakeVertSpaceEqual";
			this.tbbMakeVertSpaceEqual.Tag = "MakeVertSpaceEqual";
			// 
			// tbbRemoveVertSpace
			// 
			resources.ApplyResources(this.tbbRemoveVertSpace, "tbbRemoveVertSpace");
			this.tbbRemoveVertSpace.Name = "tbbRemoveVertSpace";
			this.tbbRemoveVertSpace.Tag = "RemoveVertSpace";
			// 
			// tbbDecreaseVertSpace
			// 
			resources.ApplyResources(this.tbbDecreaseVertSpace, "tbbDecreaseVertSpace");
			this.tbbDecreaseVertSpace.Name = "tbbDecreaseVertSpace";
			this.tbbDecreaseVertSpace.Tag = "DecreaseVertSpace";
			// 
			// tbbDecreaseHorizSpace
			// 
			resources.ApplyResources(this.tbbDecreaseHorizSpace, "tbbDecreaseHorizSpace");
			this.tbbDecreaseHorizSpace.Name = "tbbDecreaseHorizSpace";
			this.tbbDecreaseHorizSpace.Tag = "DecreaseHorizSpace";
			// 
			// tbbIncreaseHorizSpace
			// 
			resources.ApplyResources(this.tbbIncreaseHorizSpace, "tbbIncreaseHorizSpace");
			this.tbbIncreaseHorizSpace.Name = "tbbIncreaseHorizSpace";
			this.tbbIncreaseHorizSpace.Tag = "IncreaseHorizSpace";
			// 
			// tbbLine5
			// 
			this.tbbLine5.Name = "tbbLine5";
			this.tbbLine5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbRemoveHorizSpace
			// 
			resources.ApplyResources(this.tbbRemoveHorizSpace, "tbbRemoveHorizSpace");
			this.tbbRemoveHorizSpace.Name = "tbbRemoveHorizSpace";
			this.tbbRemoveHorizSpace.Tag = "RemoveHorizSpace";
			// 
			// tbbLine6
			// 
			this.tbbLine6.Name = "tbbLine6";
			this.tbbLine6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// fieldContent
			// 
			resources.ApplyResources(this.fieldContent, "fieldContent");
			this.fieldContent.Name = "fieldContent";
			this.fieldContent.Tag = "SingleFieldContent";
			// 
			// tbbSendToBack
			// 
			resources.ApplyResources(this.tbbSendToBack, "tbbSendToBack");
			this.tbbSendToBack.Name = "tbbSendToBack";
			this.tbbSendToBack.Tag = "SendToBack";
			// 
			// pnlPropertiesMain
			// 
			this.pnlPropertiesMain.Controls.Add(this.pnlProperties);
			this.pnlPropertiesMain.Controls.Add(this.sptProperties);
			this.pnlPropertiesMain.Controls.Add(this.pnlReportContents);
			resources.ApplyResources(this.pnlPropertiesMain, "pnlPropertiesMain");
			this.pnlPropertiesMain.Name = "pnlPropertiesMain";
			// 
			// pnlProperties
			// 
			this.pnlProperties.Controls.Add(this.ReportList);
			resources.ApplyResources(this.pnlProperties, "pnlProperties");
			this.pnlProperties.Name = "pnlProperties";
			// 
			// ReportList
			// 
			resources.ApplyResources(this.ReportList, "ReportList");
			this.ReportList.HideSelection = false;
			this.ReportList.ImageList = this.imgLayout;
			this.ReportList.Name = "ReportList";
			this.ReportList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ReportList_AfterSelect);
			this.ReportList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ReportList_NodeMouseClick);
			this.ReportList.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.ReportList_BeforeSelect);
			// 
			// imgLayout
			// 
			this.imgLayout.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLayout.ImageStream")));
			this.imgLayout.TransparentColor = System.Drawing.Color.Transparent;
			this.imgLayout.Images.SetKeyName(0, "");
			this.imgLayout.Images.SetKeyName(1, "");
			this.imgLayout.Images.SetKeyName(2, "");
			this.imgLayout.Images.SetKeyName(3, "");
			this.imgLayout.Images.SetKeyName(4, "");
			this.imgLayout.Images.SetKeyName(5, "");
			this.imgLayout.Images.SetKeyName(6, "");
			this.imgLayout.Images.SetKeyName(7, "");
			this.imgLayout.Images.SetKeyName(8, "");
			this.imgLayout.Images.SetKeyName(9, "");
			this.imgLayout.Images.SetKeyName(10, "");
			this.imgLayout.Images.SetKeyName(11, "");
			this.imgLayout.Images.SetKeyName(12, "");
			this.imgLayout.Images.SetKeyName(13, "");
			this.imgLayout.Images.SetKeyName(14, "");
			this.imgLayout.Images.SetKeyName(15, "");
			this.imgLayout.Images.SetKeyName(16, "");
			this.imgLayout.Images.SetKeyName(17, "");
			this.imgLayout.Images.SetKeyName(18, "");
			this.imgLayout.Images.SetKeyName(19, "");
			this.imgLayout.Images.SetKeyName(20, "");
			this.imgLayout.Images.SetKeyName(21, "");
			this.imgLayout.Images.SetKeyName(22, "");
			this.imgLayout.Images.SetKeyName(23, "");
			this.imgLayout.Images.SetKeyName(24, "");
			this.imgLayout.Images.SetKeyName(25, "");
			this.imgLayout.Images.SetKeyName(26, "");
			this.imgLayout.Images.SetKeyName(27, "");
			this.imgLayout.Images.SetKeyName(28, "");
			this.imgLayout.Images.SetKeyName(29, "");
			this.imgLayout.Images.SetKeyName(30, "");
			this.imgLayout.Images.SetKeyName(31, "");
			this.imgLayout.Images.SetKeyName(32, "");
			this.imgLayout.Images.SetKeyName(33, "");
			this.imgLayout.Images.SetKeyName(34, "");
			this.imgLayout.Images.SetKeyName(35, "");
			this.imgLayout.Images.SetKeyName(36, "fcontent.bmp");
			this.imgLayout.Images.SetKeyName(37, "tlb_btndel.bmp");
			this.imgLayout.Images.SetKeyName(38, "XSL.bmp");
			// 
			// sptProperties
			// 
			resources.ApplyResources(this.sptProperties, "sptProperties");
			this.sptProperties.Name = "sptProperties";
			this.sptProperties.TabStop = false;
			// 
			// pnlReportContents
			// 
			this.pnlReportContents.Controls.Add(this.pgMain);
			resources.ApplyResources(this.pnlReportContents, "pnlReportContents");
			this.pnlReportContents.Name = "pnlReportContents";
			// 
			// pgMain
			// 
			resources.ApplyResources(this.pgMain, "pgMain");
			this.pgMain.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgMain.Name = "pgMain";
			this.pgMain.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.pgMain.Enter += new System.EventHandler(this.pgMain_Enter);
			this.pgMain.Leave += new System.EventHandler(this.pgMain_Leave);
			// 
			// splitContainer2
			// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.pnlPropertiesMain);
			this.splitContainer2.Panel1.Controls.Add(this.pnlTools);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.btnOk);
			this.splitContainer2.Panel2.Controls.Add(this.button1);
			this.splitContainer2.Panel2.Controls.Add(this.btnUse);
			this.splitContainer2.Panel2.Controls.Add(this.listTemplates);
			this.splitContainer2.Panel2.Controls.Add(this.ardMain);
			// 
			// pnlTools
			// 
			this.pnlTools.Controls.Add(this.tlbARToolbox);
			this.pnlTools.Controls.Add(this.tlbTemplateProp);
			resources.ApplyResources(this.pnlTools, "pnlTools");
			this.pnlTools.Name = "pnlTools";
			// 
			// tlbARToolbox
			// 
			resources.ApplyResources(this.tlbARToolbox, "tlbARToolbox");
			this.tlbARToolbox.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
															this.tbbPointer,															this.tbbLabel,															this.tbbTextBox,															this.tbbCheckBox,															this.tbbPicture,															this.tbbShape,															this.tbbLine,															this.tbbRichTextBox,															this.tbbSubreport,															this.tbbPageBreak,															this.tbbBarcode,															this.tbbChart});
			this.tlbARToolbox.ImageList = this.imgToolbox;
			this.tlbARToolbox.Name = "tlbARToolbox";
			this.tlbARToolbox.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbARToolbox_ButtonClick);
			// 
			// tbbPointer
			// 
			resources.ApplyResources(this.tbbPointer, "tbbPointer");
			// 
			// tbbLabel
			// 
			resources.ApplyResources(this.tbbLabel, "tbbLabel");
			// 
			// tbbTextBox
			// 
			resources.ApplyResources(this.tbbTextBox, "tbbTextBox");
			// 
			// tbbCheckBox
			// 
			resources.ApplyResources(this.tbbCheckBox, "tbbCheckBox");
			// 
			// tbbPicture
			// 
			resources.ApplyResources(this.tbbPicture, "tbbPicture");
			// 
			// tbbShape
			// 
			resources.ApplyResources(this.tbbShape, "tbbShape");
			// 
			// tbbLine
			// 
			resources.ApplyResources(this.tbbLine, "tbbLine");
			// 
			// tbbRichTextBox
			// 
			resources.ApplyResources(this.tbbRichTextBox, "tbbRichTextBox");
			// 
			// tbbSubreport
			// 
			resources.ApplyResources(this.tbbSubreport, "tbbSubreport");
			// 
			// tbbPageBreak
			// 
			resources.ApplyResources(this.tbbPageBreak, "tbbPageBreak");
			// 
			// tbbBarcode
			// 
			resources.ApplyResources(this.tbbBarcode, "tbbBarcode");
			// 
			// tbbChart
			// 
			resources.ApplyResources(this.tbbChart, "tbbChart");
			// 
			// imgToolbox
			// 
			this.imgToolbox.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgToolbox.ImageStream")));
			this.imgToolbox.TransparentColor = System.Drawing.Color.Transparent;
			this.imgToolbox.Images.SetKeyName(0, "");
			this.imgToolbox.Images.SetKeyName(1, "");
			this.imgToolbox.Images.SetKeyName(2, "");
			this.imgToolbox.Images.SetKeyName(3, "");
			this.imgToolbox.Images.SetKeyName(4, "");
			this.imgToolbox.Images.SetKeyName(5, "");
			this.imgToolbox.Images.SetKeyName(6, "");
			this.imgToolbox.Images.SetKeyName(7, "");
			this.imgToolbox.Images.SetKeyName(8, "");
			this.imgToolbox.Images.SetKeyName(9, "");
			this.imgToolbox.Images.SetKeyName(10, "");
			this.imgToolbox.Images.SetKeyName(11, "");
			// 
			// tlbTemplateProp
			// 
			resources.ApplyResources(this.tlbTemplateProp, "tlbTemplateProp");
			this.tlbTemplateProp.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
															this.saveTemplate,															this.copyTemplate,															this.deleteTemplate,															this.templateUnits,															this.pageSetup,															this.reportContent,															this.toolImport,															this.toolExport,															this.toolBarSeparator,															this.btnZoomIn,															this.zoomOut,															this.btnSelectXSLFile});
			this.tlbTemplateProp.ImageList = this.imgLayout;
			this.tlbTemplateProp.Name = "tlbTemplateProp";
			this.tlbTemplateProp.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbTemplateProp_ButtonClick);
			// 
			// saveTemplate
			// 
			resources.ApplyResources(this.saveTemplate, "saveTemplate");
			// 
			// copyTemplate
			// 
			resources.ApplyResources(this.copyTemplate, "copyTemplate");
			// 
			// deleteTemplate
			// 
			resources.ApplyResources(this.deleteTemplate, "deleteTemplate");
			// 
			// templateUnits
			// 
			resources.ApplyResources(this.templateUnits, "templateUnits");
			// 
			// pageSetup
			// 
			resources.ApplyResources(this.pageSetup, "pageSetup");
			// 
			// reportContent
			// 
			resources.ApplyResources(this.reportContent, "reportContent");
			// 
			// toolImport
			// 
			resources.ApplyResources(this.toolImport, "toolImport");
			// 
			// toolExport
			// 
			resources.ApplyResources(this.toolExport, "toolExport");
			// 
			// toolBarSeparator
			// 
			resources.ApplyResources(this.toolBarSeparator, "toolBarSeparator");
			// 
			// btnZoomIn
			// 
			resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
			// 
			// zoomOut
			// 
			resources.ApplyResources(this.zoomOut, "zoomOut");
			// 
			// btnSelectXSLFile
			// 
			resources.ApplyResources(this.btnSelectXSLFile, "btnSelectXSLFile");
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// btnUse
			// 
			resources.ApplyResources(this.btnUse, "btnUse");
			this.btnUse.Name = "btnUse";
			this.btnUse.UseVisualStyleBackColor = true;
			this.btnUse.Click += new System.EventHandler(this.btnUse_Click);
			// 
			// listTemplates
			// 
			this.listTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
															this.name,															this.key});
			this.listTemplates.FullRowSelect = true;
			resources.ApplyResources(this.listTemplates, "listTemplates");
			this.listTemplates.Name = "listTemplates";
			this.listTemplates.SmallImageList = this.imgLayout;
			this.listTemplates.UseCompatibleStateImageBehavior = false;
			this.listTemplates.View = System.Windows.Forms.View.Details;
			this.listTemplates.SelectedIndexChanged += new System.EventHandler(this.listTemplates_SelectedIndexChanged);
			// 
			// name
			// 
			resources.ApplyResources(this.name, "name");
			// 
			// key
			// 
			resources.ApplyResources(this.key, "key");
			// 
			// ardMain
			// 
			resources.ApplyResources(this.ardMain, "ardMain");
			this.ardMain.EnableScripting = false;
			this.ardMain.IsDirty = false;
			this.ardMain.LockControls = false;
			this.ardMain.Name = "ardMain";
			this.ardMain.PropertyGrid = null;
			this.ardMain.ReportTabsVisible = true;
			this.ardMain.ShowDataSourceIcon = false;
			this.ardMain.Toolbox = null;
			this.ardMain.ToolBoxItem = null;
			this.ardMain.LayoutChanging += new DataDynamics.ActiveReports.Design.LayoutChangingEventHandler(this.ardMain_LayoutChanging);
			this.ardMain.SelectionChanged += new DataDynamics.ActiveReports.Design.SelectionChangedEventHandler(this.ardMain_SelectionChanged);
			this.ardMain.Load += new System.EventHandler(this.ardMain_Load);
			this.ardMain.StatusChanged += new DataDynamics.ActiveReports.Design.StatusChangedEventHandler(this.ardMain_StatusChanged);
			this.ardMain.ContextMenuOpen += new DataDynamics.ActiveReports.Design.ContextMenuOpenEventHandler(this.ardMain_ContextMenuOpen);
			this.ardMain.LayoutChanged += new DataDynamics.ActiveReports.Design.LayoutChangedEventHandler(this.ardMain_LayoutChanged);
			// 
			// tbbCenterVert
			// 
			resources.ApplyResources(this.tbbCenterVert, "tbbCenterVert");
			this.tbbCenterVert.Name = "tbbCenterVert";
			this.tbbCenterVert.Tag = "AdjustBomOnDrawing";
			// 
			// tbbCenterHoriz
			// 
			resources.ApplyResources(this.tbbCenterHoriz, "tbbCenterHoriz");
			this.tbbCenterHoriz.Name = "tbbCenterHoriz";
			this.tbbCenterHoriz.Tag = "CenterHoriz";
			// 
			// tbbBringToFront
			// 
			resources.ApplyResources(this.tbbBringToFront, "tbbBringToFront");
			this.tbbBringToFront.Name = "tbbBringToFront";
			this.tbbBringToFront.Tag = "BringToFront";
			// 
			// tbbLine7
			// 
			this.tbbLine7.Name = "tbbLine7";
			this.tbbLine7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbMakeHorizSpaceEqual
			// 
			resources.ApplyResources(this.tbbMakeHorizSpaceEqual, "tbbMakeHorizSpaceEqual");
			this.tbbMakeHorizSpaceEqual.Name = "tbbMakeHorizSpaceEqual";
			this.tbbMakeHorizSpaceEqual.Tag = "MakeHorizSpaceEqual";
			// 
			// tbbLine2
			// 
			this.tbbLine2.Name = "tbbLine2";
			this.tbbLine2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbAlignRights
			// 
			resources.ApplyResources(this.tbbAlignRights, "tbbAlignRights");
			this.tbbAlignRights.Name = "tbbAlignRights";
			this.tbbAlignRights.Tag = "AlignRights";
			// 
			// tbbAlignLefts
			// 
			resources.ApplyResources(this.tbbAlignLefts, "tbbAlignLefts");
			this.tbbAlignLefts.Name = "tbbAlignLefts";
			this.tbbAlignLefts.Tag = "AlignLefts";
			// 
			// tbbLine1
			// 
			this.tbbLine1.Name = "tbbLine1";
			this.tbbLine1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbAlignCenters
			// 
			resources.ApplyResources(this.tbbAlignCenters, "tbbAlignCenters");
			this.tbbAlignCenters.Name = "tbbAlignCenters";
			this.tbbAlignCenters.Tag = "AlignCenters";
			// 
			// tbbAlignTops
			// 
			resources.ApplyResources(this.tbbAlignTops, "tbbAlignTops");
			this.tbbAlignTops.Name = "tbbAlignTops";
			this.tbbAlignTops.Tag = "AlignTops";
			// 
			// tbbMakeSameHeight
			// 
			resources.ApplyResources(this.tbbMakeSameHeight, "tbbMakeSameHeight");
			this.tbbMakeSameHeight.Name = "tbbMakeSameHeight";
			this.tbbMakeSameHeight.Tag = "MakeSameHeight";
			// 
			// tbbSizeToGrid
			// 
			resources.ApplyResources(this.tbbSizeToGrid, "tbbSizeToGrid");
			this.tbbSizeToGrid.Name = "tbbSizeToGrid";
			this.tbbSizeToGrid.Tag = "SizeToGrid";
			// 
			// tbbLine4
			// 
			this.tbbLine4.Name = "tbbLine4";
			this.tbbLine4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbMakeSameSize
			// 
			resources.ApplyResources(this.tbbMakeSameSize, "tbbMakeSameSize");
			this.tbbMakeSameSize.Name = "tbbMakeSameSize";
			this.tbbMakeSameSize.Tag = "MakeSameSize";
			// 
			// tbbAlignBottoms
			// 
			resources.ApplyResources(this.tbbAlignBottoms, "tbbAlignBottoms");
			this.tbbAlignBottoms.Name = "tbbAlignBottoms";
			this.tbbAlignBottoms.Tag = "AlignBottoms";
			// 
			// tbbAlignMiddles
			// 
			resources.ApplyResources(this.tbbAlignMiddles, "tbbAlignMiddles");
			this.tbbAlignMiddles.Name = "tbbAlignMiddles";
			this.tbbAlignMiddles.Tag = "AlignMiddles";
			// 
			// tbbMakeSameWidth
			// 
			resources.ApplyResources(this.tbbMakeSameWidth, "tbbMakeSameWidth");
			this.tbbMakeSameWidth.Name = "tbbMakeSameWidth";
			this.tbbMakeSameWidth.Tag = "MakeSameWidth";
			// 
			// tbbLine3
			// 
			this.tbbLine3.Name = "tbbLine3";
			this.tbbLine3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbAlignToGrid
			// 
			resources.ApplyResources(this.tbbAlignToGrid, "tbbAlignToGrid");
			this.tbbAlignToGrid.Name = "tbbAlignToGrid";
			this.tbbAlignToGrid.Tag = "AlignToGrid";
			// 
			// toolBarButton21
			// 
			this.toolBarButton21.Name = "toolBarButton21";
			// 
			// toolBarButton20
			// 
			this.toolBarButton20.Name = "toolBarButton20";
			// 
			// toolBarButton23
			// 
			this.toolBarButton23.Name = "toolBarButton23";
			// 
			// toolBarButton22
			// 
			this.toolBarButton22.Name = "toolBarButton22";
			// 
			// toolBarButton19
			// 
			this.toolBarButton19.Name = "toolBarButton19";
			// 
			// toolBarButton24
			// 
			this.toolBarButton24.Name = "toolBarButton24";
			// 
			// toolBarButton30
			// 
			this.toolBarButton30.Name = "toolBarButton30";
			// 
			// toolBarButton29
			// 
			this.toolBarButton29.Name = "toolBarButton29";
			// 
			// toolBarButton32
			// 
			this.toolBarButton32.Name = "toolBarButton32";
			// 
			// toolBarButton31
			// 
			this.toolBarButton31.Name = "toolBarButton31";
			// 
			// toolBarButton26
			// 
			this.toolBarButton26.Name = "toolBarButton26";
			// 
			// toolBarButton25
			// 
			this.toolBarButton25.Name = "toolBarButton25";
			// 
			// toolBarButton28
			// 
			this.toolBarButton28.Name = "toolBarButton28";
			// 
			// toolBarButton27
			// 
			this.toolBarButton27.Name = "toolBarButton27";
			// 
			// mnuSaveLayout
			// 
			this.mnuSaveLayout.Index = 0;
			resources.ApplyResources(this.mnuSaveLayout, "mnuSaveLayout");
			this.mnuSaveLayout.Click += new System.EventHandler(this.mnuSaveLayout_Click);
			// 
			// mnuPageSetup
			// 
			this.mnuPageSetup.Index = 6;
			resources.ApplyResources(this.mnuPageSetup, "mnuPageSetup");
			this.mnuPageSetup.Click += new System.EventHandler(this.mnuPageSetup_Click);
			// 
			// mnuSep2
			// 
			this.mnuSep2.Index = 5;
			resources.ApplyResources(this.mnuSep2, "mnuSep2");
			// 
			// mnuSep3
			// 
			this.mnuSep3.Index = 7;
			resources.ApplyResources(this.mnuSep3, "mnuSep3");
			// 
			// menuUnitsOfTemplate
			// 
			this.menuUnitsOfTemplate.Index = 0;
			resources.ApplyResources(this.menuUnitsOfTemplate, "menuUnitsOfTemplate");
			this.menuUnitsOfTemplate.Click += new System.EventHandler(this.menuUnitsOfTemplate_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
															this.menuUnitsOfTemplate,															this.mnuReportContent});
			resources.ApplyResources(this.menuItem1, "menuItem1");
			// 
			// mnuReportContent
			// 
			this.mnuReportContent.Index = 1;
			resources.ApplyResources(this.mnuReportContent, "mnuReportContent");
			this.mnuReportContent.Click += new System.EventHandler(this.mnuReportContent_Click);
			// 
			// tlbReport
			// 
			resources.ApplyResources(this.tlbReport, "tlbReport");
			this.tlbReport.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
															this.tbbLine8,															this.tbbViewGrid,															this.tbbLine9,															this.tbbBold,															this.tbbItalic,															this.tbbUnderline,															this.tbbLine10,															this.tbbAlignLeft,															this.tbbCenter,															this.tbbAlignRight,															this.tbbJustify,															this.tbbLine11,															this.tbbBullets,															this.tbbDecreaseIndent,															this.tbbIncreaseIndent});
			this.tlbReport.ImageList = this.imgReport;
			this.tlbReport.Name = "tlbReport";
			this.tlbReport.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbReport_ButtonClick);
			// 
			// tbbLine8
			// 
			resources.ApplyResources(this.tbbLine8, "tbbLine8");
			// 
			// tbbViewGrid
			// 
			resources.ApplyResources(this.tbbViewGrid, "tbbViewGrid");
			// 
			// tbbLine9
			// 
			resources.ApplyResources(this.tbbLine9, "tbbLine9");
			// 
			// tbbBold
			// 
			resources.ApplyResources(this.tbbBold, "tbbBold");
			// 
			// tbbItalic
			// 
			resources.ApplyResources(this.tbbItalic, "tbbItalic");
			// 
			// tbbUnderline
			// 
			resources.ApplyResources(this.tbbUnderline, "tbbUnderline");
			// 
			// tbbLine10
			// 
			resources.ApplyResources(this.tbbLine10, "tbbLine10");
			// 
			// tbbAlignLeft
			// 
			resources.ApplyResources(this.tbbAlignLeft, "tbbAlignLeft");
			// 
			// tbbCenter
			// 
			resources.ApplyResources(this.tbbCenter, "tbbCenter");
			// 
			// tbbAlignRight
			// 
			resources.ApplyResources(this.tbbAlignRight, "tbbAlignRight");
			// 
			// tbbJustify
			// 
			resources.ApplyResources(this.tbbJustify, "tbbJustify");
			// 
			// tbbLine11
			// 
			resources.ApplyResources(this.tbbLine11, "tbbLine11");
			// 
			// tbbBullets
			// 
			resources.ApplyResources(this.tbbBullets, "tbbBullets");
			// 
			// tbbDecreaseIndent
			// 
			resources.ApplyResources(this.tbbDecreaseIndent, "tbbDecreaseIndent");
			// 
			// tbbIncreaseIndent
			// 
			resources.ApplyResources(this.tbbIncreaseIndent, "tbbIncreaseIndent");
			// 
			// imgReport
			// 
			this.imgReport.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgReport.ImageStream")));
			this.imgReport.TransparentColor = System.Drawing.Color.Transparent;
			this.imgReport.Images.SetKeyName(0, "");
			this.imgReport.Images.SetKeyName(1, "");
			this.imgReport.Images.SetKeyName(2, "");
			this.imgReport.Images.SetKeyName(3, "");
			this.imgReport.Images.SetKeyName(4, "");
			this.imgReport.Images.SetKeyName(5, "");
			this.imgReport.Images.SetKeyName(6, "");
			this.imgReport.Images.SetKeyName(7, "");
			this.imgReport.Images.SetKeyName(8, "");
			this.imgReport.Images.SetKeyName(9, "");
			this.imgReport.Images.SetKeyName(10, "");
			this.imgReport.Images.SetKeyName(11, "");
			this.imgReport.Images.SetKeyName(12, "");
			this.imgReport.Images.SetKeyName(13, "App.ico");
			this.imgReport.Images.SetKeyName(14, "rpx.ico");
			this.imgReport.Images.SetKeyName(15, "export.bmp");
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
															this.mnuSaveLayout,															this.mnuCopyTemplate,															this.menuItem3,															this.menuImportTemplates,															this.menuExportTemplates,															this.mnuSep2,															this.mnuPageSetup,															this.mnuSep3,															this.mnuExit});
			resources.ApplyResources(this.mnuFile, "mnuFile");
			// 
			// mnuCopyTemplate
			// 
			this.mnuCopyTemplate.Index = 1;
			resources.ApplyResources(this.mnuCopyTemplate, "mnuCopyTemplate");
			this.mnuCopyTemplate.Click += new System.EventHandler(this.mnuCopyTemplate_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			resources.ApplyResources(this.menuItem3, "menuItem3");
			// 
			// menuImportTemplates
			// 
			this.menuImportTemplates.Index = 3;
			resources.ApplyResources(this.menuImportTemplates, "menuImportTemplates");
			this.menuImportTemplates.Click += new System.EventHandler(this.menuImportTemplates_Click);
			// 
			// menuExportTemplates
			// 
			this.menuExportTemplates.Index = 4;
			resources.ApplyResources(this.menuExportTemplates, "menuExportTemplates");
			this.menuExportTemplates.Click += new System.EventHandler(this.menuExportTemplates_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 8;
			resources.ApplyResources(this.mnuExit, "mnuExit");
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
															this.mnuFile,															this.menuItem1});
			// 
			// toolBarButton33
			// 
			this.toolBarButton33.Name = "toolBarButton33";
			// 
			// tlbLayout
			// 
			resources.ApplyResources(this.tlbLayout, "tlbLayout");
			this.tlbLayout.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
															this.tbbAlignToGrid,															this.tbbLine1,															this.tbbAlignLefts,															this.tbbAlignCenters,															this.tbbAlignRights,															this.tbbLine2,															this.tbbAlignTops,															this.tbbAlignMiddles,															this.tbbAlignBottoms,															this.tbbLine3,															this.tbbMakeSameWidth,															this.tbbSizeToGrid,															this.tbbMakeSameHeight,															this.tbbMakeSameSize,															this.tbbLine4,															this.tbbMakeHorizSpaceEqual,															this.tbbIncreaseHorizSpace,															this.tbbDecreaseHorizSpace,															this.tbbRemoveHorizSpace,															this.tbbLine5,															this.tbbMakeVertSpaceEqual,															this.tbbIncreaseVertSpace,															this.tbbDecreaseVertSpace,															this.tbbRemoveVertSpace,															this.tbbLine6,															this.tbbCenterHoriz,															this.tbbCenterVert,															this.tbbLine7,															this.tbbBringToFront,															this.tbbSendToBack,															this.fieldContent});
			this.tlbLayout.ImageList = this.imgLayout;
			this.tlbLayout.Name = "tlbLayout";
			this.tlbLayout.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbLayout_ButtonClick);
			// 
			// toolBarButton39
			// 
			this.toolBarButton39.Name = "toolBarButton39";
			// 
			// toolBarButton38
			// 
			this.toolBarButton38.Name = "toolBarButton38";
			// 
			// toolBarButton41
			// 
			this.toolBarButton41.Name = "toolBarButton41";
			// 
			// toolBarButton40
			// 
			this.toolBarButton40.Name = "toolBarButton40";
			// 
			// toolBarButton35
			// 
			this.toolBarButton35.Name = "toolBarButton35";
			// 
			// toolBarButton34
			// 
			this.toolBarButton34.Name = "toolBarButton34";
			// 
			// toolBarButton37
			// 
			this.toolBarButton37.Name = "toolBarButton37";
			// 
			// toolBarButton36
			// 
			this.toolBarButton36.Name = "toolBarButton36";
			// 
			// toolBarButton47
			// 
			this.toolBarButton47.Name = "toolBarButton47";
			// 
			// toolBarButton46
			// 
			this.toolBarButton46.Name = "toolBarButton46";
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.tlbLayout);
			this.splitContainer1.Panel1.Controls.Add(this.tlbReport);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			// 
			// toolBarButton48
			// 
			this.toolBarButton48.Name = "toolBarButton48";
			// 
			// toolBarButton43
			// 
			this.toolBarButton43.Name = "toolBarButton43";
			// 
			// toolBarButton42
			// 
			this.toolBarButton42.Name = "toolBarButton42";
			// 
			// toolBarButton45
			// 
			this.toolBarButton45.Name = "toolBarButton45";
			// 
			// toolBarButton44
			// 
			this.toolBarButton44.Name = "toolBarButton44";
			// 
			// treeMenuStrip
			// 
			this.treeMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
															this.copyToolStripMenuItem,															this.renameToolStripMenuItem,															this.deleteToolStripMenuItem,															this.toolStripSeparator1,															this.templateUnitsToolStripMenuItem,															this.toolStripSeparator2,															this.pageSetupToolStripMenuItem,															this.toolStripSeparator3,															this.reportContentsToolStripMenuItem});
			this.treeMenuStrip.Name = "treeMenuStrip";
			this.treeMenuStrip.ShowImageMargin = false;
			resources.ApplyResources(this.treeMenuStrip, "treeMenuStrip");
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// renameToolStripMenuItem
			// 
			this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
			this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// templateUnitsToolStripMenuItem
			// 
			this.templateUnitsToolStripMenuItem.Name = "templateUnitsToolStripMenuItem";
			resources.ApplyResources(this.templateUnitsToolStripMenuItem, "templateUnitsToolStripMenuItem");
			this.templateUnitsToolStripMenuItem.Click += new System.EventHandler(this.templateUnitsToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// pageSetupToolStripMenuItem
			// 
			this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
			resources.ApplyResources(this.pageSetupToolStripMenuItem, "pageSetupToolStripMenuItem");
			this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// reportContentsToolStripMenuItem
			// 
			this.reportContentsToolStripMenuItem.Name = "reportContentsToolStripMenuItem";
			resources.ApplyResources(this.reportContentsToolStripMenuItem, "reportContentsToolStripMenuItem");
			this.reportContentsToolStripMenuItem.Click += new System.EventHandler(this.reportContentsToolStripMenuItem_Click);
			// 
			// frmDesignerForm
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.splitContainer1);
			this.Menu = this.mnuMain;
			this.Name = "frmDesignerForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDesignerForm_FormClosing);
			this.Load += new System.EventHandler(this.frmDesignerForm_Load);
			this.pnlPropertiesMain.ResumeLayout(false);
			this.pnlProperties.ResumeLayout(false);
			this.pnlReportContents.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.pnlTools.ResumeLayout(false);
			this.pnlTools.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.treeMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion


	}
}
