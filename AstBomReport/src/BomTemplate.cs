namespace AstBomReport
{
	using System;
	using System.Windows.Forms;
	using DSCROOTSCOMLib;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.DataSources;
	using DataDynamics.ActiveReports.Design;
	using DataDynamics.ActiveReports.Document;
	using DataDynamics.SpreadBuilder;
	using System.Xml;
	using System.IO;
	using TextBox = DataDynamics.ActiveReports.TextBox;
	
	public class BomTemplate : IDisposable
	{
		public enum eTreeviewStructure { eLevelCategory = 0, eLevelType = 1, eLevelSortingGroup = 2, eLevelTemplate = 3 }
		const double EPS = 0.1f;
		private ActiveReport3 rpt = new ActiveReport3();
		//extensions - begin
		string  m_RdfFilePath;
		string	m_strModelName;
		string	m_strModelDirectory;
		eReportLocation m_Location;
		Template m_Template = new Template();
		SubTemplate tmpSubTemplate = new SubTemplate();
		int				m_nCounter;
		long			m_lOperation;
		public BomUnits	m_BomUnits = new BomUnits();
		ModelExtract    m_ModelExtract = new ModelExtract();
		//extensions - end

		//mega-extensions - improved BOM Repr - begin
		
		int		m_nLevels = 1;
		int		m_nStartLevel = 1 ;
		int		m_nTemplateType = 1;
		bool	m_bAssemblyLevelPresent = true;
		string	m_strSumBeam = "%IName";
		string	m_strSumPate = BomDbAccess.DefaultSumPlate;
		string	m_strXSL = "";
		int		m_nTemplateCategory = 1;
		bool	m_bUseIPNumFromMp = false;
		System.Collections.Generic.Dictionary<string, object>
				m_TemplateMappings = new System.Collections.Generic.Dictionary<string, object>();
		public int	m_nPresentItemMask = 0;	// this is just cached from the template xml

		public int TemplateKey
		{
			get
			{
				return m_Template.Key;
			}
		}
		public string RdfFilePath
		{
			get
			{
				return m_RdfFilePath;
			}
			set
			{
				m_RdfFilePath = value;
			}
		}
		public string ModelName
		{
			get
			{
				return m_strModelName;
			}
		}
		public string ModelDirectory
		{
			get
			{
				return m_strModelDirectory;
			}
		}
		public eReportLocation Location 
		{ 
			get 
			{
				return m_Location;
			}
			set
			{
				m_Location = value;
			}
		} 
		public BomLogicGroupTop m_LogicGroupTop = null;
		DataDynamics.SpreadBuilder.Workbook m_sbExcel = null;
		int m_CurrLine = 0;
		double[] m_colsPositions = null;
		bool disposed = false;
		string m_strLicence = "";
		public BomTemplate(int nTemplateKey, eReportLocation _Location, int lExtract, 
			string strDirectory, string strName, long lOperation, string strLicence)
		{

			m_strLicence = strLicence;
			if (-1 == nTemplateKey)
			{
				BomDbKeyNamePair [] templates = BomDbAccess.GetTemplatesByType(
					_Location,
					3);
				if (0 == templates.Length)
				{
					return;
				}
				nTemplateKey = templates[0].id;
			}
			
		// extensions - begin
			if (strName.EndsWith(".dwg", System.StringComparison.InvariantCultureIgnoreCase))
				// does it end with '*.dwg' ? If does remove it
				strName = strName.Remove(strName.Length - 4);
			m_strModelName = strName;
			m_strModelDirectory = strDirectory;
			m_Location = _Location;
			m_lOperation = lOperation;
			if (false == LoadTemplate(nTemplateKey, _Location))
			{
				return;
			}

			m_BomUnits.ReadUnits(m_Template.Xml);
			BomItem.sorting = new BomSorting(m_Template.Xml, false);
			BomMainPart.MPSorting = new BomSorting(m_Template.Xml, true);
			readReportTypeInfo();
			if (-1 != lExtract)
			{
				BomDbAccess.getModelExtractByKey(lExtract, m_ModelExtract);
			}

		//extensions - end
		}
		public string Licence
		{
			get
			{
				return m_strLicence;
			}
		}
		public bool ProcessModelExtract(string _extractFilePath)
		{
			bool bSuccessful = false;

			if (System.IO.File.Exists(_extractFilePath))
			{
				if (false == String.IsNullOrEmpty(m_strXSL))
				{
					string strTransormedXmlPath = TransformXSL(_extractFilePath, m_strXSL);
					if (System.IO.File.Exists(strTransormedXmlPath))
					{
						_extractFilePath = strTransormedXmlPath;
					}
				}
				readTemplateMappings();
				BomModelExtractRepr.FillModelExtractRepr(_extractFilePath, m_nPresentItemMask, m_nTemplateType,
					m_bAssemblyLevelPresent, m_bUseIPNumFromMp, m_strSumBeam, m_strSumPate, 
					ref m_TemplateMappings);
                BomModelExtractRepr.FillSummaryNameForGlobalObjects(ref m_BomUnits);
				BomModelExtractRepr.SetTemplateName(m_Template.sRunName);
				m_LogicGroupTop = BomModelExtractRepr.WriteXml(ref m_BomUnits);
				bSuccessful = true;
			}
			return bSuccessful;
		}
		void readReportTypeInfo()
		{
			if (false == this.isValid())
			{
				return;
			}

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(m_Template.Xml);

			// Read the 'StartLevel' for the template
			XmlNodeList xnl = xmlDoc.SelectNodes("//StartLevel");
			if (xnl.Count != 0)
			{
				m_nStartLevel = System.Int32.Parse(xnl[0].InnerXml);
			}

			// Read the type for the template
			xnl = xmlDoc.SelectNodes("//Type");
			if (xnl.Count != 0)
			{
				m_nTemplateType = System.Int32.Parse(xnl[0].InnerXml);
			}

			if (m_nTemplateType == (int)eTemplateType.kQuabtityTakeOff ||
				m_nTemplateType == (int)eTemplateType.kStructuredRepr)
			{
				if (m_nStartLevel == (int)eStartLevel.kMainparts)
				{
					m_bAssemblyLevelPresent = false;
				}
			}

			// Read SumBeam value
			xnl = xmlDoc.SelectNodes("//SumBeam");
			if (xnl.Count != 0)
			{
				m_strSumBeam = xnl[0].InnerXml;
			}

			// Read SumPlate value
			xnl = xmlDoc.SelectNodes("//SumPlate");
			if (xnl.Count != 0)
			{
				m_strSumPate = xnl[0].InnerXml;
			}
			else
			{
				//if SumPlate dows not exists, get default value of TypeExtern propery..
				//if it has, say, '%OLength' we don't need anything after %,
				//so SumPlate will be like '<TypeExtern before %>%IThick'
				string strTypeExtern = BomDbAccess.ReadDefaultStr("C300_TypeExtern");
				if (strTypeExtern != null && strTypeExtern.IndexOf('%') > -1)
				{
					strTypeExtern = strTypeExtern.Substring(0, strTypeExtern.IndexOf('%'));
					m_strSumPate = strTypeExtern + "%IThick";
				}
			}
			
			//store SteelObject names from the template
			if (0 == BomDbAccess.SteelObjectNames.Length)
			{
				xnl = xmlDoc.SelectNodes("//ObjectNames/Object");
				if (xnl.Count > 0)
				{
					BomDbAccess.SteelObjectNames = new string[(int)eSteelObjects.kLast];
					for (int i = 0; i < xnl.Count; i++)
					{
						XmlAttribute attr = BomUtils.FindAttributeByName(
							xnl[i].Attributes, "name");
						if (attr != null)
						{
							BomDbAccess.SteelObjectNames[i] = attr.InnerXml;
						}
					}
				}
			}
			//if "ipnum" is used - we know that the report is old one
			//so the value is got from CFT_MainPart model extract
			xnl = xmlDoc.SelectNodes("//NodesD");
			foreach (XmlNode xnode in xnl)
			{
				XmlNodeList xnl1 = xnode.SelectNodes("Key");
				foreach (XmlNode xnode1 in xnl1)
				{
					if (xnode1.InnerXml.Length > 0)
					{
						if (xnode1.InnerXml.ToUpper() == "IPNUM")
						{
							m_bUseIPNumFromMp = true;
						}
					}
				}
			}

			// Read 'XSL' value
			xnl = xmlDoc.SelectNodes("//XSL");
			if (xnl.Count != 0)
			{
				m_strXSL = xnl[0].InnerXml;
			}

			// Read m_nPresentItemMask value
			xnl = xmlDoc.SelectNodes("//VisibleItems");
			if (xnl.Count != 0)
			{
				m_nPresentItemMask = System.Int32.Parse(xnl[0].InnerXml);
			}
		}
		private bool LoadTemplate(int nTemplateKey, eReportLocation _Location)
		{
			BomDbAccess.getTemplateByKey(_Location, nTemplateKey, ref m_Template);
			if (m_Template.Category == -1 && m_Template.Key != -1)
			{
				m_Template.Key = -1;
				return false;
			}
			m_nTemplateCategory = BomDbAccess.getTemplateCategory(m_Location, m_Template.Category);
			if (-1 != m_Template.ReportHeader)
			{
				int nId = BomDbAccess.FindNewTemplateKey(m_Location, m_Template.Key);
				if (-1 == nId)
				{
					if (-1 == this.ImportTemplateXmlSeparatedDefinition())
					{
						return false;
					}
				}
				else
				{
					BomDbAccess.getTemplateByKey(m_Location, nId, ref m_Template);
				}
			}
			return isValid();
		}
		string TransformXSL(string modelExtractPath, string strXSL)
		{
			XsltUtils xslt = new XsltUtils();
			xslt.searchPath = RegistryUtility.XSLTPath;
			string strXmlResult = System.IO.Path.GetDirectoryName(modelExtractPath) + 
				@"\TemporaryXML.xml";
			try
			{
				xslt.transform(modelExtractPath, strXSL, strXmlResult);
			}
			catch (System.Exception)
			{
				System.IO.File.Delete(strXmlResult);
			}
			if (System.Runtime.InteropServices.Marshal.IsComObject(xslt)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xslt);
			return strXmlResult;
		}
		public Template getTemplate()
		{
			return m_Template;
		}
		//extensions - end
		//static extensions - begin
		public static string getTemplateXmlWithoutReportType(string strOrigXml)
		{
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.LoadXml(strOrigXml);
			XmlNodeList xnl = XmlDoc.SelectNodes("//ActiveReportsLayout");
			foreach (XmlNode xn in xnl)
			{
				XmlNodeList xnl1 = xn.SelectNodes("//ReportType");
				foreach (XmlNode xn1 in xnl1)
				{
					xn.RemoveChild(xn1);
				}
			}
			{
				XmlNodeList xnl2 = XmlDoc.SelectNodes("//Property");
				foreach (XmlNode xn2 in xnl2)
				{
					foreach (XmlAttribute attr in xn2.Attributes)
					{
						if (attr.Value == "ScriptLanguage")
						{
							XmlNode xn3 = xn2.ParentNode;
							xn3.RemoveChild(xn2);
						}
					}
				}
				XmlNodeList xnl3 = XmlDoc.SelectNodes("//Script");
				foreach (XmlNode xn3 in xnl3)
				{
					XmlNode xn4 = xn3.ParentNode;
					xn4.RemoveChild(xn3);
				}
			}
			return XmlDoc.InnerXml;
		}
		//static extensions - end
		//extensions - begin
		public ModelExtract getModelExtract()
		{
			return m_ModelExtract;
		}
		bool removeZeroWidthControls(ref ActiveReport3 ar)
		{
			bool bChanged = false;
			int nSectionsCount = ar.Sections.Count;
			for (int nCount = 0; nCount < nSectionsCount; nCount++)
			{
				int nSectionControlsCount = ar.Sections[nCount].Controls.Count;
				for (int nControlCount = 0; nControlCount < nSectionControlsCount; nControlCount++)
				{
					ARControl arc = ar.Sections[nCount].Controls[nControlCount];
	
					if ("DataDynamics.ActiveReports.TextBox" == arc.ToString())
					{
						TextBox tb = (TextBox)arc;
						if (tb.Width <= 0.04)
						{
							tb.Width = 1.1F; // must be 1.1
							tb.Visible = false;
							bChanged = true;
						}
					}
					else if ("DataDynamics.ActiveReports.Line" == arc.ToString())
					{
						DataDynamics.ActiveReports.Line line = (DataDynamics.ActiveReports.Line)arc;
						double diff = Math.Abs(line.Y1 - line.Y2);
						if ((diff > 0) && (diff < EPS))
						{
							line.Y1 = line.Y2;
							bChanged = true;
						}
					}
				}
			}
			return bChanged;
		}
		public void ShowBom (eModelExtractOptions _option)
		{
			string strFile = ModelDirectory + "\\" + ModelName + "\\Extracts\\DetailDwgExtract.xml";
			switch (_option)
			{
				case eModelExtractOptions.kUseFromDb:
					strFile = m_strModelDirectory + "\\" + m_strModelName + "\\Extracts\\" +
						m_ModelExtract.sFilenameOrURL;
					break;
				case eModelExtractOptions.kUseExtractExample:
					strFile = BomDbAccess.saveExtractExample();
					break;
			}
			
			ProcessModelExtract(strFile);

			double	CarriageLength = 10.0;
			string strTempl = getTemplateXmlWithoutReportType(m_Template.Xml);
			byte[] bTempl = System.Text.Encoding.Unicode.GetBytes( strTempl);
			MemoryStream strBuff = new MemoryStream(bTempl);
			rpt = new ActiveReport3();
			ActiveReport3 testrpt = new ActiveReport3();
			try
			{
				rpt.LoadLayout(strBuff);
				MemoryStream strTest = new MemoryStream(bTempl);
				testrpt.LoadLayout(strTest);
				//test element
				string strItemPattern = "//item";
				if (BomModelExtractRepr.isTemplateStructured())  // extensions
				{
					strItemPattern = "//SItem";
				}
				XMLDataSource xmlDS = new XMLDataSource();
				xmlDS.FileURL = BomUtils.GetProcessXMLFullPath(); // extensions
				xmlDS.RecordsetPattern = strItemPattern; // extensions
				rpt.DataSource = xmlDS;
				//one report section with no assembly level
				if (BomModelExtractRepr.isAssemblyLevelPresent() == false)
				{
					int nGroupHeaderSectionsCount = 0;

					foreach (Section sect in rpt.Sections)
					{
						if (sect.Type == SectionType.GroupHeader)
						{
							++nGroupHeaderSectionsCount;
						}
					}

					if (nGroupHeaderSectionsCount > 1)
					{
						bool bPreserve = false;

						int nGroupHeaderIndex = 0;
						for (nGroupHeaderIndex = 0; nGroupHeaderIndex < rpt.Sections.Count; nGroupHeaderIndex++)
						{
							if (rpt.Sections[nGroupHeaderIndex].Type == SectionType.GroupHeader)
							{
								if (bPreserve == true)
								{
									// remove 'assembly group header'
									rpt.Sections.RemoveAt(nGroupHeaderIndex);
									break;
								}
								else
								{
									bPreserve = true; // preserve the first
								}
							}

						}
						int nGroupFooterIndex = nGroupHeaderIndex;

						//we've removed 'assembly group header', so remove 'assembly group footer'
						for (nGroupFooterIndex = nGroupHeaderIndex; nGroupFooterIndex < rpt.Sections.Count; nGroupFooterIndex++)
						{
							if (rpt.Sections[nGroupFooterIndex].Type == SectionType.GroupFooter)
							{
								rpt.Sections.RemoveAt(nGroupFooterIndex);
								break;
							}
						}
					}
				}
				{
					int nGroupsCount = 0;
					int nGroupIndex = -1;

					for (int nSectionIndex = 0; nSectionIndex < rpt.Sections.Count; nSectionIndex++)
					{
						//needed to insert the datafields in the detail section
						if (rpt.Sections[nSectionIndex].Type == SectionType.GroupHeader)
						{
							nGroupsCount++;
							if (-1 == nGroupIndex)
							{
								nGroupIndex = nSectionIndex;
							}
						}
					}
					if ((nGroupsCount > 1) && (-1 != nGroupIndex))
					{
						GroupHeader curGroupHeader = (GroupHeader)rpt.Sections[nGroupIndex];
						String ss = curGroupHeader.DataField;
						if (null != ss)
						{
							if (BomModelExtractRepr.isAssemblyLevelPresent())
							{
								curGroupHeader.DataField = "../../../MAssembly";
								foreach (ARControl arC in rpt.Sections[nGroupIndex].Controls)
								{
									String curDataField = arC.DataField;
									if (null != curDataField)
									{
										if (-1 == curDataField.IndexOf("../../"))
										{
											if (-1 != curDataField.IndexOf(".."))
											{
												arC.DataField = "../../" + arC.DataField;
											}
										}
									}
								}
							}
						}
					}
					if ((1 == nGroupsCount) && (-1 != nGroupIndex))
					{
						GroupHeader curGroupHeader = (GroupHeader)rpt.Sections[nGroupIndex];
						String ss = curGroupHeader.DataField;
						if (null != ss)
						{
							curGroupHeader.DataField = "../MGroup";
							foreach (ARControl arC in rpt.Sections[nGroupIndex].Controls)
							{
								String curDataField = arC.DataField;
								if (null != curDataField)
								{
									if (-1 != curDataField.IndexOf("../../../"))
									{
										arC.DataField = arC.DataField.Substring(6);
									}
								}
							}
						}
						for (int nSectionIndex = 0; nSectionIndex < rpt.Sections.Count; nSectionIndex++)
						{
							if (rpt.Sections[nSectionIndex].Type == SectionType.GroupFooter)
							{
								foreach (ARControl arC in rpt.Sections[nSectionIndex].Controls)
								{
									String curDataField = arC.DataField;
									if (null != curDataField)
									{
										if (-1 != curDataField.IndexOf("../../../"))
										{
											arC.DataField = arC.DataField.Substring(6);
										}
									}
								}
							}
						}
					}

				}

				this.removeZeroWidthControls(ref rpt);
				m_colsPositions = new double[0];
					
				rpt.ReportStart +=new System.EventHandler(ReportStartFnc);
				if (m_lOperation == BomUtils.kExcel) 
				{
					m_sbExcel = new Workbook();
					m_sbExcel.Sheets.AddNew(); 
				}
				foreach(Section sect in rpt.Sections)
				{
					switch(sect.Type)
					{
						case SectionType.ReportHeader:
							UpdateSectionColPositions(sect);
							sect.Format +=new System.EventHandler(FormatReportHeader);
							break;
						case SectionType.ReportFooter:
							UpdateSectionColPositions(sect);
							sect.Format +=new System.EventHandler(FormatReportFooter);
                            break;
						case SectionType.PageHeader:
							UpdateSectionColPositions(sect);
							sect.Format +=new System.EventHandler(FormatPageHeader);
							break;
						case SectionType.PageFooter:
							UpdateSectionColPositions(sect);
							sect.Format +=new System.EventHandler(FormatPageFooter);
							break;
						case SectionType.Detail:
							if (0 == sect.Controls.Count)
								sect.Height = 0.0F;
							else 
							{
								sect.Format +=new System.EventHandler(FormatDetail);
								UpdateSectionColPositions(sect);
							}
							break;
						case SectionType.GroupHeader:
							UpdateSectionColPositions(sect);
							sect.Format +=new System.EventHandler(FormatGroupHeader);
							break;
						case SectionType.GroupFooter:
							UpdateSectionColPositions(sect);
							sect.Format +=new System.EventHandler(FormatGroupFooter);
							break;
					}
				}
								
				if (m_lOperation == BomUtils.kExcel)
				{
					for (int nCount = 0; nCount < m_colsPositions.Length-2; nCount++)
					{
						int wdth = (int)((m_colsPositions[nCount+1]-m_colsPositions[nCount])*1440);
						m_sbExcel.Sheets[0].Columns((short)nCount).Width = wdth;
					}
				}
				
				rpt.Document.Printer.PrinterName = "";
				if (m_lOperation == BomUtils.kPrintPreview)
				{
					if (rpt.PageSettings.Orientation == PageOrientation.Landscape)
					{
						CarriageLength = 25.4 * rpt.PageSettings.PaperHeight;
					}
					else
					{
						CarriageLength = 25.4 * rpt.PageSettings.PaperWidth;
					}
					rpt.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Custom;
					rpt.Document.Printer.PaperSize = new System.Drawing.Printing.PaperSize("VeryBigPageSize", 10000, 10000);
					rpt.PageSettings.PaperHeight = 100.0F;
					rpt.PageSettings.PaperWidth = 100.0F;
					rpt.PrintWidth = rpt.PageSettings.PaperWidth - rpt.PageSettings.Margins.Left- rpt.PageSettings.Margins.Right; 
				}
					
				rpt.SetLicense(this.m_strLicence);
				rpt.Run(false);}
			catch (DataDynamics.ActiveReports.ReportException ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				strBuff.Close();
				return;
			}
			switch (m_lOperation)
			{
				case BomUtils.kGRprintTc:
					System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
					System.Drawing.Graphics g = frm.CreateGraphics();
					System.IntPtr ptrHdc = g.GetHdc();
					for (int nFileCount = 0; nFileCount < 100; nFileCount++)
					{
						string strTempFile = BomUtils.GetGrWmfTempFullPath(nFileCount);
                		if (!System.IO.File.Exists(strTempFile))
						{
							break;
						}
						else
						{
							System.IO.File.Delete(strTempFile);
						}
					}
					for (int nPage = 0; nPage < rpt.Document.Pages.Count; nPage++)
					{
						string strFileName = BomUtils.GetGrWmfTempFullPath(nPage);
						System.Drawing.Imaging.Metafile mt = new System.Drawing.Imaging.Metafile(strFileName, ptrHdc);
						System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(mt);
						System.Drawing.RectangleF rc = new System.Drawing.RectangleF( 0, 0,
							rpt.Document.Pages[nPage].Width * 1000.0F,
							rpt.Document.Pages[nPage].Height * 1000.0F);
						string strTmp = ((int)CarriageLength).ToString();
						while (strTmp.Length < 4)
						{
							strTmp = strTmp.Insert(0, "0");
						}
						strTmp = strTmp.Insert(0, "GRTC");
						byte[] bTmp = new System.Text.ASCIIEncoding().GetBytes(strTmp.ToCharArray());
						try { gr.AddMetafileComment(bTmp); } catch (System.NotImplementedException) { } // Mono adds no metafile comments
						rpt.Document.Pages[nPage].Draw(gr, rc);
	
						mt.Dispose();
						gr.Dispose();
						if (0 == new System.IO.FileInfo(strFileName).Length) // Mono records metafiles without writing them
							rpt.Document.Pages[nPage].SaveWmf(strFileName, bTmp);
					}
					g.ReleaseHdc(ptrHdc);
					g.Dispose(); frm.Dispose();
					break;
				case BomUtils.kSaveRdf:
					if ((null != RdfFilePath) && (RdfFilePath.Length > 0))
					{
						rpt.Document.Save(RdfFilePath, RdfFormat.AR20);							
					}
					break;
				case BomUtils.kExcel:
					//Export do directory of model where BOM is started (e.g. c:\bom)
					string strDirectory = m_strModelDirectory + "\\";
					if (m_strModelName.IndexOf(".") > -1)
						strDirectory += m_strModelName.Substring(0, m_strModelName.IndexOf('.'));
					else
						strDirectory += m_strModelName;
					strDirectory += "\\BOM\\";

					String strExcelReportToSave = strDirectory + "XlsExport";
					int n = 0;
					for (n = 1; n < 1000; n++)
					{
						strExcelReportToSave = strDirectory + "XlsExport" + n.ToString() + ".xls";
						if (!System.IO.File.Exists(strExcelReportToSave))
						{
							break;
						}
					}
					if (1000 != n) // can't overwrite files, quit
					{
						try
						{
							m_sbExcel.Save(strExcelReportToSave); // Save as an Excel 97 workbook

							string strMessage1 = BomDbAccess.getPrompt(27111, "Spreadsheet has been saved to");
							string strMessage2 = BomDbAccess.getPrompt(27099, "Report export");
							MessageBox.Show(strMessage1 + " " + strExcelReportToSave, strMessage2, 
								MessageBoxButtons.OK);                          
						}
						catch
						{
							MessageBox.Show(strExcelReportToSave + " is already open !", "Error", 
								MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
					}
					break;
				case BomUtils.kHtmlExport: // extension
					//Export to directory of model where BOM is started (e.g. c:\bom)
					strDirectory = m_strModelDirectory + "\\";
					if (m_strModelName.IndexOf(".") > -1)
						strDirectory += m_strModelName.Substring(0, m_strModelName.IndexOf('.'));
					else
						strDirectory += m_strModelName;
					strDirectory += "\\BOM\\";

					String strHtmlReportToSave = strDirectory + "HtmlExport";
					n = 0;
					for (n = 1; n < 1000; n++)
					{
						strHtmlReportToSave = strDirectory + "HtmlExport" + n.ToString() + ".html";
						if (!System.IO.File.Exists(strHtmlReportToSave))
						{
							break;
						}
					}
					if (1000 == n) // can't overwrite files, quit
					{
						return;
					}
					DataDynamics.ActiveReports.Export.Html.HtmlExport htmlExport =
				        new DataDynamics.ActiveReports.Export.Html.HtmlExport();
					htmlExport.Export(rpt.Document, strHtmlReportToSave);
					break;
				case BomUtils.kTextExport: // extension
					//Export to directory of model where BOM is started (e.g. c:\bom)
					strDirectory = m_strModelDirectory + "\\";
					if (m_strModelName.IndexOf(".") > -1)
						strDirectory += m_strModelName.Substring(0, m_strModelName.IndexOf('.'));
					else
						strDirectory += m_strModelName;
					strDirectory += "\\BOM\\";

					String strTextReportToSave = strDirectory + "TextExport_" + TemplateKey.ToString();
					n = 0;
					for (n = 1; n < 1000; n++)
					{
						strTextReportToSave = strDirectory + "TextExport_" + TemplateKey.ToString()
							+ "_" + n.ToString() + ".txt";
						if (!System.IO.File.Exists(strTextReportToSave))
						{
							break;
						}
					}
					if (1000 == n) // can't overwrite files, quit
					{
						return;
					}

					DataDynamics.ActiveReports.Export.Text.TextExport txtExport =
					new DataDynamics.ActiveReports.Export.Text.TextExport();
					txtExport.Export(rpt.Document, strTextReportToSave);

					break;
				default:
					frmViewerForm frm1 = new frmViewerForm(ModelDirectory, this);

					frm1.viewer1.Document = rpt.Document;

					frm1.Text = m_Template.sRunName;
					frm1.ShowDialog();
					break;
			}

			strBuff.Close();
		}

		private void ReportStartFnc(object sender, System.EventArgs eArgs)
		{
			if (rpt.PageSettings.Orientation == PageOrientation.Landscape)
			{
				float t = rpt.PageSettings.PaperWidth;
				rpt.PageSettings.PaperWidth = rpt.PageSettings.PaperHeight;
				rpt.PageSettings.PaperHeight = t;
			}
			else
			{
				rpt.PrintWidth = rpt.PageSettings.PaperWidth - 
					(rpt.PageSettings.Margins.Left + rpt.PageSettings.Margins.Right); 
			}
		}
		private void FormatDetail(object sender, System.EventArgs eArgs)
		{
			PrintToSpreadBuilder((Section)sender, eArgs);
		}
		private void PrintToSpreadBuilder(Section senderSection, System.EventArgs eArgs)
		{
			if (m_lOperation != BomUtils.kExcel) return;
			double[] lines = GetSectionLinesPositions(senderSection);
			for (int i = 0; i < senderSection.Controls.Count; i++)
			{
				int iLine = 0;
				for (int iTmp = 0; iTmp < lines.Length; iTmp++)
				{ 
					if (Math.Abs(senderSection.Controls[i].Top - lines[iTmp]) <= EPS)
					{
						iLine = iTmp;
						break;
					}
				}
				int iCol = -1;
				for (int iTmp = 0; iTmp < m_colsPositions.Length; iTmp++)
				{ 
					if (Math.Abs(senderSection.Controls[i].Left - m_colsPositions[iTmp]) <= EPS)
					{
						iCol = iTmp;
						break;
					}
				}
				if (-1 == iCol)
				{ 
					for (int m = 0; m < m_colsPositions.Length; m++)
					{ 
						if (senderSection.Controls[i].Left < m_colsPositions[m])
						{
							iCol = m;
							break;
						}
					}
					if (-1 == iCol)
					{
						iCol = m_colsPositions.Length;
					}
					Array.Resize(ref m_colsPositions, m_colsPositions.Length + 1);
					if (m_colsPositions.Length > 1)
					{
						for (int k = m_colsPositions.Length - 2; k >= iCol; k--)
						{
							m_colsPositions[k+1] = m_colsPositions[k];
						}
					}
					m_colsPositions[iCol] = senderSection.Controls[i].Left;
				}
				String ss = senderSection.Controls[i].GetType().ToString();
				if (ss.IndexOf("TextBox") > -1)
				{
					TextBox tb = (TextBox) senderSection.Controls[i];
					if (tb.Text != null)
					{
						if ((tb.Visible) && (tb.Width > EPS) && (tb.Text.Length > 0))
						{
							m_sbExcel.Sheets[0].Cell(iLine + m_CurrLine, iCol).SetValue(tb.Text);
						}
					}
					m_sbExcel.Sheets[0].Cell(iLine + m_CurrLine, iCol).FontName = tb.Font.Name;
					m_sbExcel.Sheets[0].Cell(iLine + m_CurrLine, iCol).FontSize = tb.Font.Size;
					m_sbExcel.Sheets[0].Cell(iLine + m_CurrLine, iCol).FontBold = tb.Font.Bold;
				}
			}
			m_CurrLine += lines.Length;
		}
		private double[] GetSectionLinesPositions(Section senderSection)
		{
			double[] lines = new double[0];
			for (int i = 0; i < senderSection.Controls.Count; i++)
			{
				bool bNewItem = true;
				for (int j = 0; j < lines.Length; j++)
				{
					if (Math.Abs(senderSection.Controls[i].Top - lines[j]) <= EPS)
					{
						bNewItem = false;
						break;
					}
				}

				if (true == bNewItem)
				{
					int iIndex = 0;
					if (lines.Length > 0)
					{
						iIndex = lines.Length;
					}

					for (int j = 0; j < lines.Length; j++)
					{
						if (lines[j] > senderSection.Controls[i].Top)
						{
							iIndex = j;
							break;
						}
					}
					Array.Resize(ref lines, lines.Length + 1);
					if (lines.Length > 1)
					{
						for (int k = lines.Length - 2; k >= iIndex; k--)
						{
							lines[k+1] = lines[k];
						}
					}
					lines[iIndex] = senderSection.Controls[i].Top;
				}

			}
			return lines;
		}
		private void UpdateSectionColPositions(Section senderSection)
		{
			double[] colsPositionsTmp = m_colsPositions;
			for (int i = 0; i < senderSection.Controls.Count; i++)
			{
				bool bNewItem = true;
				for (int j = 0; j < colsPositionsTmp.Length; j++)
				{
					if (Math.Abs(senderSection.Controls[i].Left - colsPositionsTmp[j]) <= EPS)
					{
						bNewItem = false;
						break;
					}
				}

				if (true == bNewItem)
				{
					int iIndex = 0;
					if (colsPositionsTmp.Length > 0)
					{
						iIndex = colsPositionsTmp.Length;
					}

					for (int j = 0; j < colsPositionsTmp.Length; j++)
					{
						if (colsPositionsTmp[j] > senderSection.Controls[i].Left)
						{
							iIndex = j;
							break;
						}
					}
					Array.Resize(ref colsPositionsTmp, colsPositionsTmp.Length + 1);
					if (colsPositionsTmp.Length > 1)
					{
						for (int k = colsPositionsTmp.Length - 2; k >= iIndex; k--)
						{
							colsPositionsTmp[k+1] = colsPositionsTmp[k];
						}
					}
					colsPositionsTmp[iIndex] = senderSection.Controls[i].Left;
				}

			}
			m_colsPositions = colsPositionsTmp;
		}
		private void FormatReportHeader(object sender, System.EventArgs eArgs)
		{
			ReportHeader rh = (ReportHeader) sender;
			foreach (ARControl arC in rh.Controls)
			{
				string sType = arC.GetType().ToString();
				if (sType.IndexOf("Picture") >= 0)
				{
					//this control is a picture
					Picture pic = (Picture)arC;
					//try to load image, the filename is in tag property of the picture control
					string strLocalPath = (string)arC.Tag;
					if (((null != strLocalPath)) && (strLocalPath.Length > 0))
					{
						try
						{
							pic.Image = new System.Drawing.Bitmap(strLocalPath);
						}
						catch
						{
							//do nothing, at this stage just set null image
						}
					}
				}
			}
			PrintToSpreadBuilder((Section)sender, eArgs);
		}
		private void FormatReportFooter(object sender, System.EventArgs eArgs)
		{
			PrintToSpreadBuilder((Section)sender, eArgs);
		}
		private void FormatPageHeader(object sender, System.EventArgs eArgs)
		{
			PrintToSpreadBuilder((Section)sender, eArgs);
		}
		private void FormatPageFooter(object sender, System.EventArgs eArgs)
		{
			PrintToSpreadBuilder((Section)sender, eArgs);
		}
		
		public void FormatGroupHeader(object sender, System.EventArgs eArgs)
		{
			String strBookmarkName = "";
			Section gh = (Section)sender;
			foreach (ARControl arC in gh.Controls)
			{
				if (arC is TextBox)
				{
					TextBox tb = (TextBox)arC;
					if (tb.DataField != null)
					{
						if ((tb.DataField.IndexOf("MNum") > -1) || (tb.DataField.IndexOf("MName") > -1) ||
							(tb.DataField.IndexOf("AssMain") > -1) || (tb.DataField.IndexOf("MAssembly") > -1) ||
							(tb.DataField.IndexOf("SSummary") > -1))
						{
							if (0 == strBookmarkName.Length)
							{
								strBookmarkName += tb.Text;
							}
							else
							{
								strBookmarkName = strBookmarkName + " - " + tb.Text;
							}
						}
					}
				}
			}
			if (strBookmarkName.Length > 0)
			{
				gh.AddBookmark(strBookmarkName);
			}

			PrintToSpreadBuilder((Section)sender, eArgs);
		}
		public void FormatGroupFooter(object sender, System.EventArgs eArgs)
		{
			PrintToSpreadBuilder((Section)sender, eArgs);
		}

		public bool isValid()
		{
			return ((null != m_Template.Xml) && (m_Template.Xml.Length > 0));
		}

		void readLevelInfo()
		{
			if (false == this.isValid())
			{
				return;
			}
			string[] oneLevelNext, twoLevelsNext;
			string[] delimeterString = {"<NodesD>"};
			oneLevelNext = m_Template.Xml.Split( delimeterString,
				System.StringSplitOptions.None);
			if (oneLevelNext.Length > 0)
			{
				m_nLevels = oneLevelNext.Length - 1;
			}

			delimeterString[0] = "<SubLevels>";
			oneLevelNext = m_Template.Xml.Split( delimeterString,
				System.StringSplitOptions.None);
			if (oneLevelNext.Length > 1)
			{
				delimeterString[0] = "</SubLevels>";
				twoLevelsNext = oneLevelNext[1].Split( delimeterString,
					System.StringSplitOptions.None);
				if (twoLevelsNext.Length > 0)
				{
					if (twoLevelsNext[0] == "0")
					{
						m_nLevels = 1;
					}
				}
			}

			delimeterString[0] = "<StartLevel>";
			oneLevelNext = m_Template.Xml.Split( delimeterString,
				System.StringSplitOptions.None);
			string strTemp = oneLevelNext[1];
			delimeterString[0] = "</StartLevel>";

			twoLevelsNext = strTemp.Split( delimeterString,
				System.StringSplitOptions.None);
			if (twoLevelsNext[0] == "2")
			{
				m_nStartLevel = (int)eStartLevel.kMainparts;
			}
		}
		
		string getOldReportHeaderDef()
		{
			string head = null;
			if (0 != BomDbAccess.getSubTemplateByKey(m_Location, 
				m_Template.ReportHeader, tmpSubTemplate) && 
				tmpSubTemplate.Xml.Length > 0)
			{
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"Detail\"", "\"ReportHeader\"");
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"detail\"", "\"ReportHeader\"");
				string[] sections;
				string[] delimeterString = {"</Sections>"};
				sections = tmpSubTemplate.Xml.Split( delimeterString,
					System.StringSplitOptions.None);
				head = UpdateOldTokens(sections[0]);
			}
			return head;
		}
		string getOldPageHeaderDef()
		{
			string pgHeader = null;
			if (0 != BomDbAccess.getSubTemplateByKey(m_Location, 
				m_Template.PageHeader, tmpSubTemplate) && 
				tmpSubTemplate.Xml.Length != 0)
			{
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"Detail\"", "\"PageHeader\"");
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"detail\"", "\"PageHeader\"");
				string[] pgHeaderTmp;
				string[] delimeterString = {"<Sections>"};
				if ((pgHeaderTmp = tmpSubTemplate.Xml.Split( delimeterString,
					System.StringSplitOptions.None)).Length > 1)
				{
					string[] pgHeaderTmp2;
					delimeterString[0] = "</Sections>";
					pgHeaderTmp2 = pgHeaderTmp[1].Split( delimeterString,
						System.StringSplitOptions.None);
					pgHeader = UpdateOldTokens(pgHeaderTmp2[0]);
				}
				else
				{
					pgHeader = UpdateOldTokens(pgHeaderTmp[0]);
				}
			}
			return pgHeader;
		}
		string getOldDetailDef()
		{
			string det = null;
			if (0 != BomDbAccess.getSubTemplateByKey(m_Location, 
				m_Template.Data, tmpSubTemplate) && 
				tmpSubTemplate.Xml.Length != 0)
			{
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"GroupKeepTogether", "DataField=\"../MGroup\" GroupKeepTogether");
				string[] detailTmp, detailTmp2;
				string[] delimeterString = {"<Sections>"};
				detailTmp = tmpSubTemplate.Xml.Split( delimeterString,
					System.StringSplitOptions.None);
				delimeterString[0] = "</Sections>";
				detailTmp2 = detailTmp[1].Split( delimeterString,
					System.StringSplitOptions.None);
				string tmp = detailTmp2[0];
				if (m_nStartLevel == (int)eStartLevel.kMainparts)
				{
					delimeterString[0] = "<<<reportlevel>>>";
					string[] reportlevel = tmpSubTemplate.Xml.Split( delimeterString,
						System.StringSplitOptions.None);
					string tmp1;
					tmp1 = reportlevel[1];
					delimeterString[0] = "<Sections>";
					string[] tmp2;
					tmp2 = tmp1.Split( delimeterString, System.StringSplitOptions.None);
					string tmp3;
					tmp3 = tmp2[1];
					delimeterString[0] = "</Sections>";
					string[] tmp4;
					tmp4 = tmp3.Split( delimeterString, System.StringSplitOptions.None);
					tmp = tmp4[0];
				}
				if ((m_nStartLevel == 1) && (m_nLevels == 2))
				{
					delimeterString[0] = "<<<reportlevel>>>";
					string[] reportlevel = tmpSubTemplate.Xml.Split( delimeterString,
						System.StringSplitOptions.None);
					string tmp2;
					tmp2 = reportlevel[1];
					string tmp3;
					delimeterString[0] = "<Sections>";
					tmp3 = tmp2.Split( delimeterString, System.StringSplitOptions.None)[1];
					string tmp4;
					delimeterString[0] = "</Sections>";
					tmp4 = tmp3.Split( delimeterString, System.StringSplitOptions.None)[0];
					delimeterString[0] = "<Section";
					string[] tmp6;
					tmp6 = tmp.Split( delimeterString, System.StringSplitOptions.None);
					tmp = "<Section " + tmp6[1] + tmp4 + "<Section " + tmp6[3];
				}
				det = UpdateOldTokens(tmp);
			}
			return det;
		}
		string getOldPageFooterDef()
		{
			string pgFooter = null;
			if (0 != BomDbAccess.getSubTemplateByKey(m_Location, 
				m_Template.PageFooter, tmpSubTemplate) && 
				tmpSubTemplate.Xml.Length != 0)
			{
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"Detail\"", "\"PageFooter\"");
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"detail\"", "\"PageFooter\"");
				string[] pgFooterTmp, pgFooterTmp2;
				string[] delimeterString = {"<Sections>"};
				pgFooterTmp = tmpSubTemplate.Xml.Split( delimeterString,
					System.StringSplitOptions.None);
				delimeterString[0] = "</Sections>";
				pgFooterTmp2 = pgFooterTmp[1].Split( delimeterString,
					System.StringSplitOptions.None);
				pgFooter = UpdateOldTokens(pgFooterTmp2[0]);
			}
			return pgFooter;
		}
		string getOldReportFooterDef()
		{
			string footer = null;
			if (0 != BomDbAccess.getSubTemplateByKey(m_Location, 
				m_Template.ReportFooter, tmpSubTemplate) && 
				tmpSubTemplate.Xml.Length != 0)
			{
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"Detail\"", "\"ReportFooter\"");
				tmpSubTemplate.Xml = tmpSubTemplate.Xml.Replace(
					"\"detail\"", "\"ReportFooter\"");
				string[] footerTmp, footerTmp2;
				string[] delimeterString = {"<Sections>"};
				footerTmp = tmpSubTemplate.Xml.Split( delimeterString,
					System.StringSplitOptions.None);

				delimeterString[0] = "</ActiveReportsLayout>";
				footerTmp2 = footerTmp[1].Split( delimeterString,
					System.StringSplitOptions.None);
				footer = UpdateOldTokens(footerTmp2[0]);
			}
			return footer;
		}
		string getReportTypeDef()
		{
			string reportTypeDef = null;
			if (this.isValid())
			{
				string[] reportTypeTmp;
				string[] delimeterString = {"<?xml version=\"1.0\" ?>"};
				reportTypeTmp = m_Template.Xml.Split( delimeterString, 
					System.StringSplitOptions.None);
				reportTypeDef = reportTypeTmp[reportTypeTmp.Length - 1];
			}
			return reportTypeDef;
		}
		void RenameReportSections(ref string strReportDef)
		{
			int n = 0, index;
			while (strReportDef.IndexOf("Name=\"GroupHeader\"") > -1)
			{
				n++;
				index = strReportDef.IndexOf("Name=\"GroupHeader\"");
				strReportDef = strReportDef.Substring(0, index) +
					"Name=\"GroupHeade" + n + "\"" +
					strReportDef.Substring(index + 18);
			}
			for (; n > 0; n--)
			{
				if (strReportDef.IndexOf("Name=\"GroupFooter\"") > -1)
				{
					index = strReportDef.IndexOf("Name=\"GroupFooter\"");
					strReportDef = strReportDef.Substring(0, index) +
						"Name=\"GroupFoote" + n + "\"" +
						strReportDef.Substring(index + 18);
				}
			}
		}
		void WriteRpxFile(string strOldTemplateDefinition)
		{
			using (FileStream fs = System.IO.File.Create(
				System.IO.Path.GetTempPath() + Properties.Settings.Default.RpxFileName))
			{
				// Encode and write the new template definition to file
				Byte[] info = new System.Text.UnicodeEncoding().GetBytes(strOldTemplateDefinition);
				fs.Write(info, 0, info.Length);
				fs.Close();
			}
		}
		protected int ImportTemplateXmlSeparatedDefinition()
		{
			try
			{
				readLevelInfo();

				string strReportHeaderTmp = getOldReportHeaderDef();
				string strPageHeaderTmp = getOldPageHeaderDef();
				string strDetailTmp = getOldDetailDef();
				string strPageFooterTmp = getOldPageFooterDef();
				string strReportFooterTmp = getOldReportFooterDef();
				string strPageSettings = ImportPageSettingsTag();
				string strReportTypeTmp = getReportTypeDef();

				string strTmp =
					strReportHeaderTmp +
					strPageHeaderTmp +
					strDetailTmp +
					strPageFooterTmp +
					strReportFooterTmp + 
					strPageSettings +
					strReportTypeTmp +
					"</ActiveReportsLayout>";

				ImportSortingFromDetailSection(ref strTmp);
				ConvertFieldsToAdvance(ref strTmp);

				RenameReportSections(ref strTmp);

				WriteRpxFile(strTmp);
                upgradeReport(ref strTmp);

				m_Template.Xml = strTmp;
				m_Template.ReportHeader = -1;
				m_Template.PageHeader = -1;
				m_Template.PageFooter = -1;
				m_Template.ReportFooter = -1;
				m_Template.Data = m_Template.Key;
				m_Template.Key = -1;
				// NOTE: m_Template.sRunName is a key in cash.
				// When user load the template from
				// db d.2gr is bad but when user load the template into dialog window
				// ("Add new template" dialog window) d.2gr is different up to 4-6 pixels.
				// It seems that it uses template loaded before so to give user
				// right thing we need to modify its name. Please do not remove the code below!
				m_Template.sRunName = m_Template.sRunName + ' ';

				if (this.isValid())
					BomDbAccess.SaveTemplate(m_Location, m_Template);
			}
			catch (System.SystemException)
			{
			}
			return m_Template.Key;
		}

		private string UpdateOldTokens(string src)
		{
			src = src.Replace(@"DataField=""Weight""",
				@"DataField=""//report/header/Weight""");
			src = src.Replace(@"DataField=""ExactWeight""",
				@"DataField=""//report/header/ExactWeight""");
			src = src.Replace(@"DataField=""Paint""",
				@"DataField=""//report/header/Paint""");
			src = src.Replace(@"DataField=""Amount""",
				@"DataField=""//report/header/Amount""");
			src = src.Replace(@"DataField=""AmountBolts""",
				@"DataField=""//report/header/AmountBolts""");
			src = src.Replace(@"DataField=""MainAmount""",
				@"DataField=""//report/header/MainAmount""");
			src = src.Replace(@"DataField=""Date""",
				@"DataField=""//report/header/Date""");
			src = src.Replace(@"DataField=""Time""",
				@"DataField=""//report/header/Time""");
			src = src.Replace(@"DataField=""File""",
				@"DataField=""//report/header/File""");
			src = src.Replace(@"DataField=""Extract""",
				@"DataField=""//report/header/Extract""");
			src = src.Replace(@"DataField=""Name""",
				@"DataField=""//report/header/Name""");
			src = src.Replace(@"DataField=""Number""",
				@"DataField=""//report/header/Number""");
			src = src.Replace(@"DataField=""Client""",
				@"DataField=""//report/header/Client""");
			src = src.Replace(@"DataField=""Building""",
				@"DataField=""//report/header/Building""");
			src = src.Replace(@"DataField=""BuildingLocation""",
				@"DataField=""//report/header/BuildingLocation""");
			src = src.Replace(@"DataField=""Contractor""",
				@"DataField=""//report/header/Contractor""");
			src = src.Replace(@"DataField=""OrderDate""",
				@"DataField=""//report/header/OrderDate""");
			src = src.Replace(@"DataField=""Designer""",
				@"DataField=""//report/header/Designer""");
			src = src.Replace(@"DataField=""ConstructionDate""",
				@"DataField=""//report/header/ConstructionDate""");
			src = src.Replace(@"DataField=""Detailer""",
				@"DataField=""//report/header/Detailer""");
			src = src.Replace(@"DataField=""Update""",
				@"DataField=""//report/header/Update""");
			src = src.Replace(@"DataField=""Price""",
				@"DataField=""//report/header/Price""");
			src = src.Replace(@"DataField=""ShortDate""",
				@"DataField=""//report/header/ShortDate""");
			src = src.Replace(@"DataField=""TemplateName""",
				@"DataField=""//report/header/TemplateName""");
			src = src.Replace(@"DataField=""NumberOfDrawings""",
				@"DataField=""//report/header/NumberOfDrawings""");
			src = src.Replace(@"DataField=""NumberOfDetails""",
				@"DataField=""//report/header/NumberOfDetails""");
			src = src.Replace(@"DataField=""NumberOfMPs""",
				@"DataField=""//report/header/NumberOfMPs""");
			src = src.Replace(@"DataField=""NumberOfSPs""",
				@"DataField=""//report/header/NumberOfSPs""");
			src = src.Replace("mm/dd/yy", "MM/dd/yy");
			src = src.Replace("mm/dd/yyyy", "MM/dd/yyyy");
			src = src.Replace("dd-mmm-yy", "dd-MMM-yy");
			src = src.Replace("dd-mmm-yyyy", "dd-MMM-yyyy");
			src = src.Replace("dd/mm/yy", "dd/MM/yy");
			src = src.Replace("dd/mm/yyyy", "dd/MM/yyyy");
			src = src.Replace("dd.mm.yy", "dd.MM.yy");
			src = src.Replace("dd.mm.yyyy", "dd.MM.yyyy");
			src = src.Replace("mm.dd.yy", "MM.dd.yy");
			src = src.Replace("mm.dd.yyyy", "MM.dd.yyyy");
			int nIndex = -1;
			nIndex = src.IndexOf("Name=\"Field"); 
			while (nIndex >= 0)
			{
				m_nCounter++;
				src = src.Insert(nIndex + 9, m_nCounter.ToString());
				nIndex = src.IndexOf("Name=\"Field");
			}
			return src;
		}
		private void ImportSortingFromDetailSection(ref string text)
		{
			XmlAttribute attr;

			XmlDocument xmlDoc = new XmlDocument();
			XmlNodeList xnl;
			String tmpXml = text;

			xmlDoc.LoadXml(text);
			xnl = xmlDoc.SelectNodes("//Section");
			for (int i = 0; i < xnl.Count; i++)
			{
				attr = BomUtils.FindAttributeByName(xnl[i].Attributes, "Type");
				if (attr.InnerXml != "Detail")
				{
					continue;
				}
				XmlNodeList xnl1 = xnl[i].SelectNodes("Control");
				for (int j = 0; j < xnl1.Count; j++)
				{
					attr = BomUtils.FindAttributeByName(xnl1[j].Attributes, "Name");
					if (null == attr || attr.InnerXml != "FLDSORTING")
					{
						continue;
					}
					attr = BomUtils.FindAttributeByName(xnl1[j].Attributes, "Tag");
					if (null == attr)
					{
						continue;
					}
					string strSorting = attr.InnerXml;
					if (0 == strSorting.Length)
						continue;
					string strTmpSorting = "";
					string strDir = "Down";
					string[] strSort;
					strSort = strSorting.Split(',');
					foreach (string sub_key in strSort)
					{
						string tmp = sub_key.Replace(",", "");
						int index = 0;
						if (tmp.IndexOf('U') >= 0)
						{
							strDir = "Up";
						}
						tmp = tmp.Substring(0, tmp.Length - 1);
						Int32.TryParse(tmp, out index);
						if (index <= 0)
						{
							continue;
						}
						attr = BomUtils.FindAttributeByName(xnl1[index - 1].Attributes, 
							"DataField");
						if (attr == null || attr.InnerText.IndexOf("XXX") != -1)
						{
							continue;
						}
						strTmpSorting += "<Sort key=\"" + attr.InnerText + 
							"\" dir=\"" + strDir + "\"/>";
					}
					if (strTmpSorting.Length <= 1)
					{
						continue;
					}
					XmlNodeList sortingTag = xmlDoc.SelectNodes("//Sorting");
					if (sortingTag.Count > 0)
					{
						sortingTag[0].InnerXml = strTmpSorting;
						for (int k = 1; k < sortingTag.Count; k++)
						{
							sortingTag[k].ParentNode.RemoveChild(sortingTag[k]);
						}
						tmpXml = xmlDoc.InnerXml;
					}
				}
			}
			text = tmpXml;
		}
		private void ConvertFieldsToAdvance(ref string text)
		{
			XmlAttribute attr;
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.LoadXml(text);
			XmlNodeList xnl = XmlDoc.SelectNodes("//Section");
			for (int i = 0; i < xnl.Count; i++)
			{
				XmlAttribute attrHeight = BomUtils.FindAttributeByName(xnl[i].Attributes, "Height");
				XmlAttribute attrType = BomUtils.FindAttributeByName(xnl[i].Attributes, "Type");
				if (attrHeight != null && attrType != null)
				{
					attrHeight.InnerXml = (attrHeight.InnerXml.Split(new string[] { @".", @"," }, 
						StringSplitOptions.None))[0];
				}
			}
			for (int i = 0; i < xnl.Count; i++)
			{
				attr = BomUtils.FindAttributeByName(xnl[i].Attributes, "Height");
				XmlAttribute attrType = BomUtils.FindAttributeByName(xnl[i].Attributes, "Type");
				if (attr != null && attrType != null)
				{
					Int32 height = 0;
					Int32.TryParse(attr.InnerXml, out height);
					if ((attrType.InnerXml == "GroupHeader") && (height < 50))
					{
						Int32 dif = 1;
						for (int j = i + 1; j < xnl.Count; j++)
						{
							XmlAttribute attrType1 = BomUtils.FindAttributeByName(xnl[j].Attributes,
								"Type");
							if (attrType1 == null) continue;
							if (attrType1.InnerXml == "GroupHeader") dif++;
							if (attrType1.InnerXml == "GroupFooter") dif--;
							if (dif == 0)
							{
								XmlAttribute attr1 = BomUtils.FindAttributeByName(xnl[j].Attributes,
									"Height");
								if (attr1 == null) 
								{
									xnl[i].ParentNode.RemoveChild(xnl[i]);
									xnl[j].ParentNode.RemoveChild(xnl[j]);
								}
								else
								{
									Int32 height1 = 0;
									Int32.TryParse(attr1.InnerXml, out height1);
									if (height1 < 50)
									{
										xnl[i].ParentNode.RemoveChild(xnl[i]);
										xnl[j].ParentNode.RemoveChild(xnl[j]);
									}
								}
								break;
							}
						}
					}
				}
				XmlNodeList XNL2 = xnl[i].SelectNodes("Control");
				for (int j = 0; j < XNL2.Count; j++)
				{
					XmlAttribute attrCtlHeight = BomUtils.FindAttributeByName(XNL2[j].Attributes, "Height");
					if (null != attrCtlHeight)
					{
						Double ht;
						ht = 0;
						Double.TryParse(attrCtlHeight.Value, out ht);
						if (ht < 10.0)
						{
							// controls lower than 10 are dropped
							xnl[i].RemoveChild(XNL2[j]);
							continue;
						}
					}

					attr = BomUtils.FindAttributeByName(XNL2[j].Attributes, "Width");

					if (attr != null)
					{
						Double fWidth = Double.Parse(attr.InnerXml);
						if (fWidth >= 100000)
						{
							xnl[i].RemoveChild(XNL2[j]);
							continue;
						}
					}

					attr = BomUtils.FindAttributeByName(XNL2[j].Attributes, "Visible");
					
					if (attr != null)
					{
						attr.Value = "1";
					}
					
				}
			}
			text = XmlDoc.InnerXml;
		}
		private string ImportPageSettingsTag()
		{
			XmlDocument XmlDoc = new XmlDocument();
			string strPageSettingsTag = "<PageSettings ";
			XmlDoc.LoadXml(m_Template.Xml);
			string[] delimeterString = {@".", @","};
			XmlNodeList xnl = XmlDoc.SelectNodes("//NewPage");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				strPageSettingsTag += "NewPage=\"" + strTmp + "\" ";
			}
            
			xnl = XmlDoc.SelectNodes("//UMargin");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				strPageSettingsTag += "TopMargin=\"" + strTmp + "\" ";
			}
			xnl = XmlDoc.SelectNodes("//DMargin");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				strPageSettingsTag += "BottomMargin=\"" + strTmp + "\" ";
			}
			xnl = XmlDoc.SelectNodes("//LMargin");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				strPageSettingsTag += "LeftMargin=\"" + strTmp + "\" ";
			}
			xnl = XmlDoc.SelectNodes("//RMargin");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				strPageSettingsTag += "RightMargin=\"" + strTmp + "\" ";
			}

			int nPaperHeight = 0;
			xnl = XmlDoc.SelectNodes("//PaperHeight");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				Int32.TryParse(strTmp, out nPaperHeight);
				strPageSettingsTag += "PaperHeight=\"" + strTmp + "\" ";
			}

			int nPaperWidth = 0;
			xnl = XmlDoc.SelectNodes("//PaperWidth");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				Int32.TryParse(strTmp, out nPaperWidth);
				strPageSettingsTag += "PaperWidth=\"" + strTmp + "\" ";
			}
			xnl = XmlDoc.SelectNodes("//PrintWidth");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				strPageSettingsTag += "PrintWidth=\"" + strTmp + "\" ";
			}
            
			int nPageSize = 0;
			xnl = XmlDoc.SelectNodes("//tPageSize");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				if (strTmp == "255" || strTmp == "256")
				{
					nPageSize = 256;
					strPageSettingsTag += "PaperKind=\"Custom\" ";
				}
				else
				{
					Int32.TryParse(strTmp, out nPageSize);
					strPageSettingsTag += "PaperSize=\"" + strTmp + "\" ";
				}
			}
			else
			{
				xnl = XmlDoc.SelectNodes("//PageSize");
				if (xnl.Count > 0)
				{
					string strTmp = xnl.Item(0).InnerXml;
					strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
					if (strTmp == "255" || strTmp == "256")
					{
						nPageSize = 256;
						strPageSettingsTag += "PaperKind=\"Custom\" ";
					}
					else
					{
						Int32.TryParse(strTmp, out nPageSize);
						strPageSettingsTag += "PaperSize=\"" + strTmp + "\" ";
					}
				}
			}
			int nOrientation = 1;
			xnl = XmlDoc.SelectNodes("//tOrientation");
			if (xnl.Count > 0)
			{
				string strTmp = xnl.Item(0).InnerXml;
				strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
				Int32.TryParse(strTmp, out nOrientation);
			}
			else
			{
				xnl = XmlDoc.SelectNodes("//Orientation");
				if (xnl.Count > 0)
				{
					string strTmp = xnl.Item(0).InnerXml;
					strTmp = strTmp.Split(delimeterString, StringSplitOptions.None)[0];
					Int32.TryParse(strTmp, out nOrientation);
				}
			}
			if (nPaperHeight < nPaperWidth)
			{
				nOrientation = 2;
			}
			strPageSettingsTag += "Orientation=\"" + nOrientation.ToString() + "\" ";
			strPageSettingsTag += "/>";

			return strPageSettingsTag;
		}

		private void upgradeReport(ref string oldDefinition)
		{
			oldDefinition = oldDefinition.Replace(" ScriptLang=\"VBScript\"", "");
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.LoadXml(oldDefinition);
			XmlNode node = null;
			XmlNodeList xnl = XmlDoc.SelectNodes("//ActiveReportsLayout");
			//remove report type
			foreach (XmlNode xn in xnl)
			{
				XmlNodeList xnl1 = xn.SelectNodes("//ReportType");
				foreach (XmlNode xn1 in xnl1)
				{
					node = xn.RemoveChild(xn1);
				}
			}
			{
				//remove unwanted script
				XmlNodeList xnl1;
				xnl1 = XmlDoc.SelectNodes("//Property");
				foreach (XmlNode xn1 in xnl1)
				{
					foreach (XmlAttribute attr in xn1.Attributes)
					{
						if (attr.Value == "ScriptLanguage")
						{
							XmlNode xn2 = xn1.ParentNode;
							xn2.RemoveChild(xn1);
						}
					}
				}
				xnl1 = XmlDoc.SelectNodes("//Script");
				foreach (XmlNode xn1 in xnl1)
				{
					XmlNode xn2 = xn1.ParentNode;
					xn2.RemoveChild(xn1);
				}
			}

			byte[] bTempl = System.Text.Encoding.Unicode.GetBytes(XmlDoc.InnerXml);
			MemoryStream strBuff = new MemoryStream(bTempl);
			Designer des = new Designer();
			try
			{
				des.NewReport();
				des.LoadReport(strBuff);
			}
			catch
			{
				strBuff.Close();
				return;
			}
			rpt = des.Report;
			if (m_nTemplateCategory != (int)TemplateCategory.kStructuredRpx)
			{
				foreach (Section sect in rpt.Sections)
				{
					float height = 0;
					foreach (ARControl arC in sect.Controls)
					{
						if (arC.Top + arC.Height > height)
						{
							height = arC.Top + arC.Height;
						}
					}

					if (height > sect.Height && sect.Type != SectionType.Detail)
					{
						sect.Height = height*1.05F;
					}
				}
			}
			else
			{
				//do cosmetics with rpx;
				int nSectionsCount = rpt.Sections.Count;

				ControlDesc[] rects = new ControlDesc[0];
				ARControl[] artxt = new ARControl[0];
				for (int nCount = 0; nCount < nSectionsCount; nCount++)
				{
					int nSectionControlsCount = rpt.Sections[nCount].Controls.Count;
					for (int nControlCount = 0; nControlCount < nSectionControlsCount; nControlCount++)
					{
						ARControl arc = rpt.Sections[nCount].Controls[nControlCount];

						if ("DataDynamics.ActiveReports.TextBox" == arc.ToString())
						{
							Array.Resize(ref artxt, artxt.Length + 1);
							Array.Resize(ref rects, rects.Length + 1);
							artxt[artxt.Length - 1] = arc;
							float h, l, t, w;
							h = arc.Height;
							l = arc.Left;
							t = arc.Top;
							w = arc.Width;
							rects[rects.Length - 1].dfBottom = t + h;
							rects[rects.Length - 1].dfTop	= t;
							rects[rects.Length - 1].dfLeft  = l;
							rects[rects.Length - 1].dfRight = l + w;
						}
					}
				}
				float ll = 10000;
				for (int g1 = 0; g1 < rects.Length; g1++)
				{
					for (int g2 = g1 + 1; g2 < rects.Length; g2++)
					{
						if (Math.Abs(rects[g1].dfLeft - rects[g2].dfLeft) < EPS)
						{
							rects[g2].dfLeft = rects[g1].dfLeft;
						}
						if (Math.Abs(rects[g1].dfRight - rects[g2].dfRight) < EPS)
						{
							rects[g2].dfRight = rects[g1].dfRight;
						}
					}
				}
				for (int g1 = 0; g1 < rects.Length; g1++)
				{
					for (int g2 = g1 + 1; g2 < rects.Length; g2++)
					{
						if (Math.Abs(rects[g1].dfRight - rects[g2].dfLeft) < EPS)
						{
							rects[g2].dfLeft = rects[g1].dfRight;
						}
						if (Math.Abs(rects[g1].dfLeft - rects[g2].dfRight) < EPS)
						{
							rects[g1].dfLeft = rects[g2].dfRight;
						}
					}
				}
				for (int g1 = 0; g1 < rects.Length; g1++)
				{
					if (rects[g1].dfLeft < ll)
					{
						ll = rects[g1].dfLeft;
					}
				}

				for (int g1 = 0; g1 < artxt.Length; g1++)
				{
					rects[g1].dfLeft = rects[g1].dfLeft - ll;
					rects[g1].dfRight = rects[g1].dfRight - ll;
					if ((rects[g1].dfBottom - rects[g1].dfTop) > 0)
					{
						artxt[g1].Height = rects[g1].dfBottom - rects[g1].dfTop;
					}
					artxt[g1].Left = rects[g1].dfLeft;
					artxt[g1].Top = rects[g1].dfTop;
					if ((rects[g1].dfRight - rects[g1].dfLeft) > 0)
					{
						artxt[g1].Width = rects[g1].dfRight - rects[g1].dfLeft;
					}
					if (artxt[g1].Border.BottomStyle != BorderLineStyle.Transparent)
					{
						artxt[g1].Border.BottomStyle = BorderLineStyle.Solid;
					}
					if (artxt[g1].Border.TopStyle != BorderLineStyle.Transparent)
					{
						artxt[g1].Border.TopStyle = BorderLineStyle.Solid;
					}
					if (artxt[g1].Border.LeftStyle != BorderLineStyle.Transparent)
					{
						artxt[g1].Border.LeftStyle = BorderLineStyle.Solid;
					}
					if (artxt[g1].Border.RightStyle != BorderLineStyle.Transparent)
					{
						artxt[g1].Border.RightStyle = BorderLineStyle.Solid;
					}
				}
				foreach (Section sect in rpt.Sections)
				{
					int nSectionControlsCount = sect.Controls.Count;
					float hmin = 10000;
					float hmax = 0;
					rects = new ControlDesc[0];
					for (int nCount = 0; nCount < nSectionControlsCount; nCount++)
					{
						float h, l, t, w;
						h = 0;
						l = 0;
						t = 0;
						w = 0;
						ARControl arc = sect.Controls[nCount];
						if ("DataDynamics.ActiveReports.TextBox" == arc.ToString())
						{
							h = arc.Height;
							l = arc.Left;
							t = arc.Top;
							w = arc.Width;
							Array.Resize(ref rects, rects.Length + 1);
							rects[rects.Length - 1].dfBottom = t + h;
							rects[rects.Length - 1].dfTop	= t;
							rects[rects.Length - 1].dfLeft  = l;
							rects[rects.Length - 1].dfRight = l + w;
						}
					}
					for (int g1 = 0; g1 < rects.Length; g1++)
					{
						for (int g2 = g1 + 1; g2 < rects.Length; g2++)
						{
							if (Math.Abs(rects[g1].dfTop - rects[g2].dfTop) < EPS)
							{
								rects[g2].dfTop = rects[g1].dfTop;
							}
							if (Math.Abs(rects[g1].dfBottom - rects[g2].dfBottom) < EPS)
							{
								rects[g2].dfBottom = rects[g1].dfBottom;
							}
						}
					}
					for (int g1 = 0; g1 < rects.Length; g1++)
					{
						if (rects[g1].dfTop < hmin)
						{
							hmin = rects[g1].dfTop;
						}
						if (rects[g1].dfBottom > hmax)
						{
							hmax = rects[g1].dfBottom;
						}
					}
					int j = 0;
					for (int nCount = 0; nCount < sect.Controls.Count; nCount++)
					{
						ARControl arC = sect.Controls[nCount];
						if ("DataDynamics.ActiveReports.TextBox" == arC.ToString())
						{
							rects[j].dfTop = rects[j].dfTop - hmin;
							rects[j].dfBottom = rects[j].dfBottom - hmin;

							arC.Height = rects[j].dfBottom - rects[j].dfTop;
							arC.Left = rects[j].dfLeft;
							arC.Top = rects[j].dfTop;
							arC.Width = rects[j].dfRight - rects[j].dfLeft;
							j++;
						}
					}


					if ((hmax - hmin) >= 0)
					{
						sect.Height = hmax - hmin;
					}
					else
					{
						sect.Height = 0;
					}

				}
			}

			strBuff.Close();
			MemoryStream ms = new MemoryStream();
			rpt.SaveLayout(ms);
			ms.Seek(2, SeekOrigin.Begin);
			XmlDoc.Load(ms);
			if (null != node)
			{
				XmlDoc.LastChild.AppendChild(node);
			}
			ms.Close();
			oldDefinition = XmlDoc.InnerXml;
		}

		public string doCosmeticsOnReport(string oldDefinition)
		{
			if (m_nTemplateCategory != (int)TemplateCategory.kStructuredRpx)
			{
				return oldDefinition;
			}

			byte[] bTempl = System.Text.Encoding.Unicode.GetBytes(
				getTemplateXmlWithoutReportType(oldDefinition));
			MemoryStream strBuff = new MemoryStream(bTempl);
			rpt = new ActiveReport3();
			try
			{
				rpt.LoadLayout(strBuff);
			}
			catch
			{
				strBuff.Close();
				return null;
			}

			// collect the text boxes of the whole report
			ControlDesc[] boxes = new ControlDesc[0];
			ARControl[] textBoxes = new ARControl[0];
			int nSectionsCount = rpt.Sections.Count;
			for (int nSection = 0; nSection < nSectionsCount; nSection++)
			{
				for (int nControl = 0; nControl < rpt.Sections[nSection].Controls.Count; nControl++)
				{
					ARControl arc = rpt.Sections[nSection].Controls[nControl];
					if ("DataDynamics.ActiveReports.TextBox" != arc.ToString())
					{
						continue;
					}
					Array.Resize(ref textBoxes, textBoxes.Length + 1);
					Array.Resize(ref boxes, boxes.Length + 1);
					textBoxes[textBoxes.Length - 1] = arc;
					float top = arc.Top;
					float left = arc.Left;
					boxes[boxes.Length - 1].dfBottom = top + arc.Height;
					boxes[boxes.Length - 1].dfTop = top;
					boxes[boxes.Length - 1].dfLeft = left;
					boxes[boxes.Length - 1].dfRight = left + arc.Width;
				}
			}

			// snap column edges that are close to each other
			for (int first = 0; first < boxes.Length; first++)
			{
				for (int second = first + 1; second < boxes.Length; second++)
				{
					if (Math.Abs(boxes[first].dfLeft - boxes[second].dfLeft) < EPS)
					{
						boxes[second].dfLeft = boxes[first].dfLeft;
					}
					if (Math.Abs(boxes[first].dfRight - boxes[second].dfRight) < EPS)
					{
						boxes[second].dfRight = boxes[first].dfRight;
					}
				}
			}
			for (int first = 0; first < boxes.Length; first++)
			{
				for (int second = first + 1; second < boxes.Length; second++)
				{
					if (Math.Abs(boxes[first].dfRight - boxes[second].dfLeft) < EPS)
					{
						boxes[second].dfLeft = boxes[first].dfRight;
					}
					if (Math.Abs(boxes[first].dfLeft - boxes[second].dfRight) < EPS)
					{
						boxes[first].dfLeft = boxes[second].dfRight;
					}
				}
			}

			float minLeft = 10000;
			for (int index = 0; index < boxes.Length; index++)
			{
				if (boxes[index].dfLeft < minLeft)
				{
					minLeft = boxes[index].dfLeft;
				}
			}

			// shift everything to the left edge and draw solid borders
			for (int index = 0; index < textBoxes.Length; index++)
			{
				boxes[index].dfLeft = boxes[index].dfLeft - minLeft;
				boxes[index].dfRight = boxes[index].dfRight - minLeft;
				if ((boxes[index].dfBottom - boxes[index].dfTop) > 0)
				{
					textBoxes[index].Height = boxes[index].dfBottom - boxes[index].dfTop;
				}
				textBoxes[index].Left = boxes[index].dfLeft;
				textBoxes[index].Top = boxes[index].dfTop;
				if ((boxes[index].dfRight - boxes[index].dfLeft) > 0)
				{
					textBoxes[index].Width = boxes[index].dfRight - boxes[index].dfLeft;
				}
				if (textBoxes[index].Border.BottomStyle != BorderLineStyle.Transparent)
				{
					textBoxes[index].Border.BottomStyle = BorderLineStyle.Solid;
				}
				if (textBoxes[index].Border.TopStyle != BorderLineStyle.Transparent)
				{
					textBoxes[index].Border.TopStyle = BorderLineStyle.Solid;
				}
				if (textBoxes[index].Border.LeftStyle != BorderLineStyle.Transparent)
				{
					textBoxes[index].Border.LeftStyle = BorderLineStyle.Solid;
				}
				if (textBoxes[index].Border.RightStyle != BorderLineStyle.Transparent)
				{
					textBoxes[index].Border.RightStyle = BorderLineStyle.Solid;
				}
			}

			// snap rows inside each section and shrink the section
			foreach (Section sect in rpt.Sections)
			{
				int nControlsCount = sect.Controls.Count;
				float maxBottom = 0;
				float minTop = 10000;
				boxes = new ControlDesc[0];
				for (int nControl = 0; nControl < nControlsCount; nControl++)
				{
					ARControl arc = sect.Controls[nControl];
					if ("DataDynamics.ActiveReports.TextBox" != arc.ToString())
					{
						continue;
					}
					float top = arc.Top;
					float left = arc.Left;
					Array.Resize(ref boxes, boxes.Length + 1);
					boxes[boxes.Length - 1].dfBottom = top + arc.Height;
					boxes[boxes.Length - 1].dfTop = top;
					boxes[boxes.Length - 1].dfLeft = left;
					boxes[boxes.Length - 1].dfRight = left + arc.Width;
				}
				for (int first = 0; first < boxes.Length; first++)
				{
					for (int second = first + 1; second < boxes.Length; second++)
					{
						if (Math.Abs(boxes[first].dfTop - boxes[second].dfTop) < EPS)
						{
							boxes[second].dfTop = boxes[first].dfTop;
						}
						if (Math.Abs(boxes[first].dfBottom - boxes[second].dfBottom) < EPS)
						{
							boxes[second].dfBottom = boxes[first].dfBottom;
						}
					}
				}
				for (int index = 0; index < boxes.Length; index++)
				{
					if (boxes[index].dfTop < minTop)
					{
						minTop = boxes[index].dfTop;
					}
					if (boxes[index].dfBottom > maxBottom)
					{
						maxBottom = boxes[index].dfBottom;
					}
				}
				int nBox = 0;
				for (int nControl = 0; nControl < sect.Controls.Count; nControl++)
				{
					ARControl arc = sect.Controls[nControl];
					if ("DataDynamics.ActiveReports.TextBox" != arc.ToString())
					{
						continue;
					}
					boxes[nBox].dfTop = boxes[nBox].dfTop - minTop;
					boxes[nBox].dfBottom = boxes[nBox].dfBottom - minTop;
					arc.Height = boxes[nBox].dfBottom - boxes[nBox].dfTop;
					arc.Left = boxes[nBox].dfLeft;
					arc.Top = boxes[nBox].dfTop;
					arc.Width = boxes[nBox].dfRight - boxes[nBox].dfLeft;
					nBox++;
				}
				if ((maxBottom - minTop) >= 0)
				{
					sect.Height = maxBottom - minTop;
				}
				else
				{
					sect.Height = 0;
				}
			}

			MemoryStream ms = new MemoryStream();
			rpt.SaveLayout(ms);
			XmlDocument newDoc = new XmlDocument();
			ms.Seek(2, SeekOrigin.Begin);
			newDoc.Load(ms);

			// keep the report type of the original definition
			XmlDocument oldDoc = new XmlDocument();
			oldDoc.LoadXml(oldDefinition);
			XmlNodeList reportTypes = oldDoc.SelectNodes("//ReportType");
			if (reportTypes.Count > 0)
			{
				XmlNode reportType = newDoc.CreateNode("element", "ReportType", "");
				reportType.InnerXml = reportTypes[0].InnerXml;
				newDoc.LastChild.AppendChild(reportType);
			}
			strBuff.Close();
			ms.Close();
			return newDoc.InnerXml;
		}
		public bool IsItemPresent(eSteelObjects obj)
		{  
			return ((m_nPresentItemMask & (1 << (int)obj)) != 0);
		}
		public string RecordsetPattern
		{
			get
			{
				if ((m_nTemplateType == (int)eTemplateType.kQuabtityTakeOff) ||
					(m_nTemplateType == (int)eTemplateType.kStructuredRepr))
				{
					return "//SItem";
				}
				else
				{
					return "//item";
				}
			}
		}

		public void readTemplateMappings()
		{
            if (false == this.isValid())
            {
                return;
            }

            string strTemplateReportPart = getTemplateXmlWithoutReportType(m_Template.Xml);
			byte[] bTempl = System.Text.Encoding.Unicode.GetBytes(strTemplateReportPart);
			MemoryStream strBuff = new MemoryStream(bTempl);
			rpt = new ActiveReport3();
			try
			{
				rpt.LoadLayout(strBuff);
			}
			catch (System.SystemException)
			{
				strBuff.Close();
				return;
			}

			int nSectionsCount = 0;
			int nIndex = 0;

			nSectionsCount = rpt.Sections.Count;
			for (int nCount = 0; nCount < nSectionsCount; nCount++)
			{
				int nSectionControlsCount = rpt.Sections[nCount].Controls.Count;
				for (int nControlCount = 0; nControlCount < nSectionControlsCount; nControlCount++)
				{
					ARControl arc = rpt.Sections[nCount].Controls[nControlCount]; 
					if (null != arc.DataField)
					{
						int i = arc.DataField.IndexOf(@"XXX", System.StringComparison.InvariantCultureIgnoreCase);
						if (i != -1)
						{
							string comparand = arc.DataField.Substring(i);
							comparand = comparand.Replace("XXX", "#");
							string strTempMapping = TemplateMapping.FindMappingValue(comparand,
									(int)TemplateMapping.eParameters.kID);
							if ((strTempMapping.Length > 0) &&
								(!m_TemplateMappings.ContainsValue(comparand)))
							{
								m_TemplateMappings.Add(nIndex.ToString(), comparand);
								nIndex++;
							}
						}
					}
				}
			}
			strBuff.Close();
			return;
		}

		//Implement IDisposable.
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	
		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if(!this.disposed)
			{
				// If disposing equals true, release all memory.
				if(disposing)
				{
					rpt.Dispose();
					if (System.Runtime.InteropServices.Marshal.IsComObject(m_ModelExtract)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ModelExtract);
					if (System.Runtime.InteropServices.Marshal.IsComObject(m_Template)) System.Runtime.InteropServices.Marshal.ReleaseComObject(m_Template);
				}
			}
			disposed = true;
		}
	
		// This Finalize method will run only if the
		// Dispose method does not get called.
		~BomTemplate()
		{
			Dispose(false);
		}

		public static bool newBomWasCreated(ref BomLogicGroupTop LogicGroupTop,
			long nOperation, ref ActiveReport3 report)
		{
			bool bSuccessful = true;

#if _DEBUG
			MessageBox.Show("DebugAttach");
#endif
			// Read all the tokens in the report definition
			string[] tokens = new string[0] ;
			bSuccessful &= getTokens(ref report, ref tokens);

			// Read all the objects obtained from the XML file
			string[] objectIds = new string[0];
			if (bSuccessful)
			{
				BomLogicGroup root = LogicGroupTop;
				if (-1 != BomUtils.kPrintPreview)
				{
					bSuccessful &= getObjectIds(ref root, ref objectIds);
				}
			}
			return bSuccessful;
		}

		public static bool getTokens(ref ActiveReport3 report, ref string[] foundTokens)
		{
			bool bFound = false;
			int nSectionsCount = report.Sections.Count;
			for (int nCount = 0; nCount < nSectionsCount; nCount++)
			{
				int nSectionControlsCount = report.Sections[nCount].Controls.Count;
				for (int nControlCount = 0; nControlCount < nSectionControlsCount; nControlCount++)
				{
					ARControl arc = report.Sections[nCount].Controls[nControlCount];
					if ("DataDynamics.ActiveReports.TextBox" == arc.ToString())
					{
						TextBox tb = (TextBox)arc;
						string curToken = tb.Text;

						// Check if its a BOM token (begins with an '_' character)
						if (false == System.String.IsNullOrEmpty(curToken) && 
							'_' == curToken[0])
						{
							Array.Resize(ref foundTokens, foundTokens.Length + 1);
							foundTokens[foundTokens.Length - 1] = curToken;
							bFound = true;
						}
					}
				}
			}
			return bFound;
		}
		public bool getTokensFromDetailSection(ref string[] detailTokens)
		{
			bool bFound = false;
			int nSectionsCount = rpt.Sections.Count;
			for (int nCount = 0; nCount < nSectionsCount; nCount++)
			{
				if (rpt.Sections[nCount].Type == SectionType.Detail)
				{
					int nSectionControlsCount = rpt.Sections[nCount].Controls.Count;
					for (int nControlCount = 0; nControlCount < nSectionControlsCount; nControlCount++)
					{
						ARControl arc = rpt.Sections[nCount].Controls[nControlCount];
						if ("DataDynamics.ActiveReports.TextBox" == arc.ToString())
						{
							TextBox tb = (TextBox)arc;
							string curToken = tb.Text;
							String token_start = "_ ";
							String token_end = " _";
							// Check if its a BOM token (begins with an '_' character)
							if (curToken != null && curToken.StartsWith(token_start) && curToken.EndsWith(token_end)) 
							{
								Array.Resize(ref detailTokens, detailTokens.Length + 1);
								detailTokens[detailTokens.Length - 1] = curToken.Substring(token_start.Length,curToken.Length-2*token_start.Length);
								bFound = true;
							}
						}
					}
				}
			}
			return bFound;
		}
		public static bool getObjectIds(ref BomLogicGroup LogicGroupTop, ref string[] objectIds)
		{
			int nCount = 0;
			//getting the items
			System.Collections.ArrayList items = LogicGroupTop.getItems();
			//Loop throw the list
			for (nCount = 0; nCount < items.Count; nCount++)
			{
				BomLogicItem liItem = (BomLogicItem)items[nCount];
				BomItem item = liItem.getItem();
				Array.Resize(ref objectIds, objectIds.Length + 1);
				objectIds[objectIds.Length - 1] = item.Id;
			}

			//getting the subgroups
			System.Collections.ArrayList groups = LogicGroupTop.getGroups();
			//Loop throw the list
			for (nCount = 0; nCount < groups.Count; nCount++)
			{
				BomLogicGroup lgGroup = (BomLogicGroup)groups[nCount];
				getObjectIds(ref lgGroup, ref objectIds);
			}
			return true;
		}
		public void setNewXSLFile(string strXSLFileName)
		{
			m_strXSL = strXSLFileName;
			XmlDocument XmlDoc = new XmlDocument();
			XmlDoc.LoadXml(m_Template.Xml);
			XmlNodeList xnl = XmlDoc.SelectNodes("//XSL");
			if (0 != xnl.Count)
			{
				xnl[0].InnerXml = m_strXSL;
				m_Template.Xml = XmlDoc.InnerXml;
			}
		}
		public string XSLFileName
		{
			get
			{
				return m_strXSL;
			}
		}
	}
}
