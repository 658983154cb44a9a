/*
 * Shows an ActiveReports document that comes either from an .rdf file on disk or from a report
 * built for a BomTemplate. The m_template field picks the mode: when it is null the constructor's
 * path is the file to show, otherwise it is the folder that holds the model. Saving writes the
 * document as rdf and, in template mode, also records a Report row in the project, creating the
 * template there if it is missing. Opening a file sets m_template to null, switching to file mode.
 * Closing in template mode asks to save until a save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using DSCROOTSCOMLib;

namespace AstBomReport
{
	public partial class frmViewerForm : Form
	{
		string m_currentDir;
		string m_strRdfFullPathName;
		string m_RdfViewerName;
		BomTemplate m_template;
		/// <summary>
		/// Set only after Document.Save succeeds; FormClosing skips its prompt once this is true.
		/// </summary>
		bool m_bReportSaved;

		/// <summary>
		/// With no template, currentDir is taken as the full path of an rdf file.
		/// </summary>
		public frmViewerForm(string currentDir, BomTemplate template)
		{
			InitializeComponent();
			LocalizeGui();
			m_template = template;
			m_bReportSaved = false;

			if(m_template == null)
			{
				m_strRdfFullPathName = currentDir;
				m_currentDir = null;
			}
			else
			{
				m_currentDir = currentDir;
				m_strRdfFullPathName = null;
			}
			UpdateWindowName();
		}

		private void LocalizeGui()
		{
			m_RdfViewerName = BomDbAccess.getPrompt(27084, "Rdf Viewer");
            toolStripExport.Text = BomDbAccess.getPrompt(24120, "Export");
			toolStripButtonSave.Text = BomDbAccess.getPrompt(27106, "Save");
			toolStripButtonOpen.Text = BomDbAccess.getPrompt(27105, "Open");

		}
		/// <summary>
		/// In file mode with no path there is nothing to save or export, so both buttons are
		/// disabled.
		/// </summary>
		private void UpdateWindowName()
		{
			if(m_template == null)
			{
                if (String.IsNullOrEmpty(m_strRdfFullPathName))
                {
				    Text = m_RdfViewerName;
                    toolStripButtonSave.Enabled = false;
                    toolStripExport.Enabled = false;
                    return;
				}
                Text = m_RdfViewerName + " - [" + m_strRdfFullPathName + "]";
                toolStripButtonSave.Enabled = true;
                toolStripExport.Enabled = true;
			}
			else
            {
                this.Text = this.m_RdfViewerName + " - [" + m_template.getTemplate().sRunName + "]";
                this.toolStripButtonSave.Enabled = true;
                this.toolStripExport.Enabled = true;
            }
		}

		/// <summary>
		/// Load errors are swallowed and the viewer stays empty.
		/// </summary>
		private void ViewerForm_Load(object sender, EventArgs e)
		{
			if(m_template == null && !String.IsNullOrEmpty(m_strRdfFullPathName))
			{
				try
				{
					viewer1.Document.Load(m_strRdfFullPathName);
				}
				catch
				{
				}
			}
		}

        /// <summary>
        /// Template mode: currentDir "C:\p" with ModelName "Plant.mdb" gives "C:\p\Plant\BOM". File
        /// mode returns the rdf file path itself.
        /// </summary>
        public string getBomDirectory()
        {
            if (m_template == null)
                return m_strRdfFullPathName;
            
            {
                string bomdir = m_currentDir + "\\" + m_template.ModelName;
                if (bomdir.EndsWith(".mdb"))
                    bomdir = bomdir.Remove(bomdir.Length - 4);
                bomdir += "\\BOM";

                return bomdir;
            }
        }

		private void frmViewerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(m_template == null || m_bReportSaved == true)
				return;

			string caption = BomDbAccess.getPrompt(27084, "Rfd Viewer");
			string txtquestion = BomDbAccess.getPrompt(27110, "Do you want to save the report ?");

			// Yes saves and the form then closes even if the save dialog was dismissed; No closes;
			// Cancel keeps the form open.
			DialogResult result = MessageBox.Show(txtquestion, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

			switch(result)
			{
				case DialogResult.Yes: 
					SaveReport();
					break;
				case DialogResult.Cancel:
					e.Cancel = true;
					break;
			} 
		}

		private void SaveReport()
		{
			SaveFileDialog mySaveFileDialog = new SaveFileDialog();
			mySaveFileDialog.FileName = getBomDirectory() + "\\Report.rdf";
			mySaveFileDialog.Filter = "rdf (*.rdf)|*.rdf";


			if(mySaveFileDialog.ShowDialog(this) != DialogResult.OK)
				return;
			string fileFullName = mySaveFileDialog.FileName;
			try
			{			
				viewer1.Document.Save(fileFullName, DataDynamics.ActiveReports.Document.RdfFormat.ARNet);

				this.m_bReportSaved = true;
                
                // Only the file name part of strDestFile reaches the database record (see
                // SaveReportToDatabase).
                string strDestFile = fileFullName;
                string strFileDir = Path.GetDirectoryName(fileFullName);
                if (strFileDir != getBomDirectory())
                {
                    strDestFile = getBomDirectory() + "\\" + Path.GetFileName(fileFullName);
                }

                if (m_template != null)
                    SaveReportToDatabase(strDestFile);
				this.m_strRdfFullPathName = fileFullName;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString(), ex.Source);
			}

			UpdateWindowName();
		}

		/// <summary>
		/// Does nothing without a model extract. An extract key of -1 is stored as 0. The template
		/// is looked up by run name among the project templates.
		/// </summary>
		private void SaveReportToDatabase(string strFullPathFileName)
		{
			Report oReport = new ReportClass();
			oReport.Key = -1;

            if (m_template.getModelExtract() == null)
            {
                return;
            }
			oReport.ModelExtract = m_template.getModelExtract().Key;
			if(oReport.ModelExtract == -1)
			{
				oReport.ModelExtract = 0; 
			}

			Template currentTemplate = new TemplateClass();
			currentTemplate.Key = -1;


			BomDbKeyNamePair[] oTemplates = BomDbAccess.GetTemplatesList(eReportLocation.kProject);

			int templateKey = -1;
			bool bTemplateFound = false;
			foreach(BomDbKeyNamePair p in oTemplates)
			{
				if(p.Name == m_template.getTemplate().sRunName)
				{
					bTemplateFound = true;
					templateKey = p.id;
					break;
				}
			}

			if(!bTemplateFound)
			{
				// Key and Data are reset to -1 before SaveTemplate, and the Key read back
				// afterwards is used as the report's template.
				int reportType = BomDbAccess.saveReportTypeToProject(m_template.Location, m_template.getTemplate().Key);
				m_template.getTemplate().Key = -1;
				m_template.getTemplate().Data = -1;
				m_template.getTemplate().Category = reportType;
				BomDbAccess.SaveTemplate(eReportLocation.kProject, m_template.getTemplate());
				templateKey = m_template.getTemplate().Key;
			}

			oReport.Template = templateKey;
			oReport.sFilenameOrURL = strFullPathFileName;
			{
				string strFileName = strFullPathFileName.Substring(strFullPathFileName.LastIndexOf('\\') + 1);

				oReport.sRunName = strFileName;
				oReport.sFilenameOrURL = strFileName;
			}

			oReport.Status = 1;

			oReport.Date = System.DateTime.Now;

			int countResult=0;
			oReport.Save(BomDbAccess.m_project, ref countResult);
		}

		public DataDynamics.ActiveReports.Document.Document GetReportDoc
		{
			get { return viewer1.Document; }
		}

		private void lblExport_Click(object sender, EventArgs e)
		{
			
			frmExport dlgexport = new frmExport();
			dlgexport.ParentFrm = this;
			dlgexport.ShowDialog();
		}

        /// <summary>
        /// The export dialog gets this form as its parent.
        /// </summary>
        private void toolStripExport_Click(object sender, EventArgs e)
        {
            frmExport dlgexport = new frmExport();
            dlgexport.ParentFrm = this;
            dlgexport.ShowDialog();
        }

		private void toolStripButtonOpen_Click(object sender, EventArgs e)
		{
			OpenFileDialog myOpenFileDialog = new OpenFileDialog();
			myOpenFileDialog.FileName = getBomDirectory() + "\\report.rdf";
			myOpenFileDialog.Filter = "rdf (*.rdf)|*.rdf";


			if(myOpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					string fileRdfName = myOpenFileDialog.FileName;
					// The path and mode change only after Load succeeds, so a failed open leaves
					// the current state as it was.
					this.viewer1.Document.Load(fileRdfName);
					this.viewer1.Update();
					this.m_strRdfFullPathName = fileRdfName;
					this.m_template = null; // set template to null, so, an opened rdf file won't be saved to the database
					UpdateWindowName();

				}
				catch
				{}
			}
		}

		private void toolStripButtonSave_Click(object sender, EventArgs e)
		{
			SaveReport();
		}

	}
}
