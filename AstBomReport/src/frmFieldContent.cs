/*
 * Dialog that decides what one report field shows: a token from the project's token table, a
 * mapping run name, or free user text, plus an optional output format. The constructor loads the
 * token rows and mappings. The Load handler fills TokenList and preselects the entry that matches
 * the incoming field. Each selection rewrites crtField and rebuilds OutputFormatList. OK finalizes
 * crtField, which the caller reads back through Field.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DSCROOTSCOMLib;

namespace AstBomReport
{
    public partial class frmFieldContent : Form
    {
        /// <summary>
        /// True for header fields; passed to the token loader, and makes OK prefix relative data
        /// fields with "//report/header/".
        /// </summary>
        bool m_bHeader;
        private fieldContentStruct crtField;
        bool m_bReadOnly;
        /// <summary>
        /// Token rows with RunName, Key, DataField, Summary* and OutputFormatTable columns; a Key
        /// of "1" marks the user-text token.
        /// </summary>
        DataRowCollection m_tokenCollection;
        DataRowCollection m_OutputFormatCollection;
        BomDbRunnameValuePair[] m_MappingList;
        /// <summary>
        /// Format strings kept parallel to OutputFormatList, so a list index is also an index into
        /// this array.
        /// </summary>
        string[] m_OutputFormats;
        public fieldContentStruct Field
        {
            get { return crtField; }
        }

		/// <summary>
		/// Tokens and mappings must be loaded here, because the Load handler and the selection
		/// handler both read them.
		/// </summary>
		public frmFieldContent(bool bHeader, fieldContentStruct fldContent, bool bReadOnly)
		{
			InitializeComponent();
			LocalizeGui();
			this.crtField = fldContent;
			m_bHeader = bHeader;
            m_bReadOnly = bReadOnly;

            BomDbAccess.LoadTokensFromAstorProject(m_bHeader, ref m_tokenCollection);
            m_MappingList = BomDbAccess.getMappingsRunNameList();
		}
		private void LocalizeGui()
		{
			labelUserText.Text = BomDbAccess.getPrompt(27081, "User Text");
			label1.Text= BomDbAccess.getPrompt(27082, "Output format");
			this.Text = BomDbAccess.getPrompt(27010, "Content of the field");

			btnOK.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_OK, "&OK");
			btnCancel.Text = BomDbAccess.getPrompt((long)DotNetRoots.Constants.ePrompts.kCmd_Cancel, "&Cancel");
		}

        /// <summary>
        /// Case-sensitive linear scan of the mapping run names.
        /// </summary>
        private bool isMappingField(string mappRunName)
        {
            foreach (BomDbRunnameValuePair oMapping in m_MappingList)
            {
                if (mappRunName == oMapping.strRunname)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The first matching mapping wins; "#" becomes "XXX" in the data field, the same rewrite
        /// Load applies when matching, so "a/b#" is stored as "a/bXXX".
        /// </summary>
        private void setValuesToMappingField(string mappRunName)
        {
            foreach (BomDbRunnameValuePair oMapping in m_MappingList)
            {
                if (mappRunName == oMapping.strRunname)
                {
                    crtField.m_Text = "_ " + mappRunName + " _";
                    crtField.m_strUserText = "";
                    crtField.m_DataField = oMapping.strValue.Replace("#", "XXX");
                    crtField.m_OutputFormat = "";
                    crtField.m_SummaryFunc = 0;
                    crtField.m_SummaryRunning = 0;
                    crtField.m_SummaryType = 0;
                    break;
                }
            }
        }

		private void TokenList_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (!m_bReadOnly)
                btnOK.Enabled = true;

			string showRunName = TokenList.Items[TokenList.SelectedIndex].ToString();

			bool bIsUserToken = false;
			string dataField = null;
            int summaryRunning = 0;
            int summaryType = 0;
            int summaryFunc = 0;
            DataRow foundRow = null;

			//first, find its DataField
			foreach(DataRow dr in this.m_tokenCollection)
			{
				if(showRunName == dr["RunName"].ToString())
				{
					// For the user-text token the summary columns are not read and stay 0.
					if(dr["Key"].ToString() == "1")
					{
						bIsUserToken = true;
						
					}
					else
					{
						if(Convert.IsDBNull(dr["DataField"])==false)
							dataField = (string)dr["DataField"];

                        // These casts require non-null integer columns for every non-user token.
                        summaryRunning = (int)dr["SummaryRunning"];
                        summaryType = (int)dr["SummaryType"];
                        summaryFunc = (int)dr["SummaryFunc"];
					}
                    foundRow = dr;
					break;
				}
			}
            
            // A name missing from the token rows is either a mapping, which returns early, or is
            // handled as user text.
            if (foundRow == null)
            {
                // Mapped fields return early, after emptying the output-format list.
                if(isMappingField(showRunName) == true)
                {
                    OutputFormatList.Items.Clear();
                    setValuesToMappingField(showRunName);
                    txtUserText.Enabled = false;
                    txtUserText.Text = "";
                    
                    return;
                }
                else
                    bIsUserToken = true;
            }
            else
            {
                
                //then, bind its OutputFormat
                string strOutputFormatTableName = foundRow["OutputFormatTable"].ToString();
                // An empty table name clears the previous token's formats, so none of them are
                // shown for this one.
                if (strOutputFormatTableName == "")
                {
                    if (this.m_OutputFormatCollection != null)
                        m_OutputFormatCollection.Clear();
                }
                else
                    m_OutputFormatCollection = BomDbAccess.LoadTokensFormatFromAstorProject(strOutputFormatTableName);
                OutputFormatList.Items.Clear();
                if (this.m_OutputFormatCollection != null)
                {
                    // The list was just cleared, so Items.Add returns 0, 1, 2… and each format
                    // lands in the matching array slot.
                    this.m_OutputFormats = new string[m_OutputFormatCollection.Count];

                    foreach (DataRow dr2 in m_OutputFormatCollection)
                    {
                        string strDisplayText = dr2["DisplayText"].ToString();
                        int itemLine = OutputFormatList.Items.Add(strDisplayText);

                        m_OutputFormats[itemLine] = dr2["OutputFormat"].ToString();

                        // Preselects the field's current format; setting SelectedIndex fires
                        // OutputFormatList_SelectedIndexChanged, which writes the same format
                        // back.
                        if (crtField.m_OutputFormat != null && crtField.m_OutputFormat.Length > 0)
                        {
                            if (dr2["OutputFormat"].ToString() == crtField.m_OutputFormat)
                                OutputFormatList.SelectedIndex = itemLine;
                        }
                    }
                }
            }

			if(bIsUserToken)
			{
				foreach(DataRow dr3 in m_tokenCollection)
				{
					if("1" == dr3["Key"].ToString())
					{
                        foundRow = dr3;
						break;
					}
				}
                if (foundRow != null)
                {
                    foreach (Object o in TokenList.Items)
                    {
                        if (foundRow["RunName"].ToString() == o.ToString())
                        {
                        
                            // have changed from "PUT YOUR OWN TEXT HERE" to the custom text
                            txtUserText.Text = crtField.m_Text;
                            break;
                        }
                    }
                }
                // The text box ends up showing m_strUserText. A null DataField with zero summaries
                // is what btnOK_Click reads as user text.
                txtUserText.Text = crtField.m_strUserText;
				crtField.m_DataField = null;
				crtField.m_SummaryFunc = 0;
				crtField.m_SummaryRunning = 0;
				crtField.m_SummaryType = 0;
			}
			else
			{
				txtUserText.Text = "";
                if (showRunName != null)
                {
				    // The "_ name _" shape is the pattern frmFieldContent_Load recognizes as a
				    // token on the next open.
				    crtField.m_Text = "_ " + showRunName  + " _";
				    crtField.m_DataField = dataField;
                    crtField.m_SummaryFunc = summaryFunc;
                    crtField.m_SummaryRunning = summaryRunning;
                    crtField.m_SummaryType = summaryType;
                }
			}
			txtUserText.Enabled = m_bReadOnly ? false : bIsUserToken;			
		}

		/// <summary>
		/// Null DataField with zero summaries takes the text box as the field text. A DataField
		/// longer than 1 character gets the header prefix when needed, for example "Qty" becomes
		/// "//report/header/Qty", plus the selected format. Any other DataField takes the text box
		/// as static text.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if(crtField.m_DataField == null)
			{
				if(crtField.m_SummaryFunc == 0 && crtField.m_SummaryRunning == 0 && crtField.m_SummaryType == 0)
				{
					crtField.m_Text = txtUserText.Text;
				}
			}
			else if(crtField.m_DataField.Length > 1)
			{
				if(m_bHeader && crtField.m_DataField.Substring(0,1) != "/")
				{
					crtField.m_DataField = "//report/header/" + crtField.m_DataField;
				}
				// An index above -1 implies m_OutputFormats was filled along with the list items.
				if(OutputFormatList.SelectedIndex > -1)  //  at least a line in OutputFormatList selected
					crtField.m_OutputFormat = m_OutputFormats[OutputFormatList.SelectedIndex].ToString();

			}
			else // it's a static token
				crtField.m_Text = txtUserText.Text;
	
		}

		private void OutputFormatList_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (!m_bReadOnly)
			    btnOK.Enabled = true;

			if(OutputFormatList.SelectedIndex > -1)  //  at least a line in OutputFormatList selected
				crtField.m_OutputFormat = m_OutputFormats[OutputFormatList.SelectedIndex].ToString();
		}

		/// <summary>
		/// Field text of the form "_ x _" selects the token whose DataField has the same last path
		/// segment; any other text is treated as static and selects the Key "1" row.
		/// </summary>
		private void frmFieldContent_Load(object sender, EventArgs e)
		{
			bool bIsUserToken = false;
			string srhDataField = "";
            bool isStaticText = false;

            // "_ x _" is at least 5 characters, so shorter text can only be static.
            if (crtField.m_Text.Length > 4)
			{
				if(crtField.m_DataField != null)
				{
					// Only the segment after the last "/" is compared, so "//report/header/Qty"
					// matches a token whose DataField is "Qty".
					if(crtField.m_DataField.LastIndexOf("/") > -1)
						srhDataField = crtField.m_DataField.Substring(crtField.m_DataField.LastIndexOf("/")+1);
					else
						srhDataField = crtField.m_DataField;
				}

				// case as "_ Field Name _", but, currently , it can't distinguish with a static text in " _ static _ "
				// like _ PROJECT _ ,a user-defined token
				if(crtField.m_Text.Substring(0,2) == "_ " && crtField.m_Text.Substring(crtField.m_Text.Length -2) == " _")
				{
					bIsUserToken = true;
				}
                else
                    isStaticText = true;
			}
            else
                isStaticText = true;

            if (isStaticText)
            {
                // Copies static text so the user-text branch of the selection handler can show it
                // in the text box.
                crtField.m_strUserText = crtField.m_Text;

            }

            foreach (DataRow dr in this.m_tokenCollection)
            {
                string tokenRunName = dr["RunName"].ToString();
                string srhDataPath = dr["DataField"].ToString();
                string srhField = "";
                if (srhDataPath.LastIndexOf("/") > -1)
                    srhField = srhDataPath.Substring(srhDataPath.LastIndexOf("/") + 1);
                else
                    srhField = srhDataPath;

                // Each matching row overrides the previous selection, so the last match stays
                // selected; every selection fires TokenList_SelectedIndexChanged.
                int itemLine = TokenList.Items.Add(tokenRunName);

                if (bIsUserToken)
                {
                    if(srhDataField == srhField)
                        TokenList.SelectedIndex = itemLine;
                }
                    
                if(isStaticText)
                {                                
                    if(dr["Key"].ToString() == "1")                     
                        TokenList.SelectedIndex = itemLine;                
                }

            }

            // Mapping names are appended after the tokens and matched by the same last-segment
            // rule.
            foreach (BomDbRunnameValuePair oMapping in m_MappingList)
            {
                string mappDataField = oMapping.strValue.Replace("#", "XXX");
                string srhMappField = "";
                if (mappDataField.LastIndexOf("/") > -1)
                    srhMappField = mappDataField.Substring(mappDataField.LastIndexOf("/") + 1);
                else
                    srhMappField = mappDataField;

                int itemLine = TokenList.Items.Add(oMapping.strRunname);

                if (bIsUserToken)
                {
                    if (srhDataField == srhMappField)
                        TokenList.SelectedIndex = itemLine;
                }
            }
		
			// The selections above fired handlers that enable OK; disabling it here keeps OK off
			// until the user changes something.
			btnOK.Enabled = false;

            // In read-only mode the handlers never enable OK, so the dialog can only be viewed.
            if (m_bReadOnly)
            {
                TokenList.Enabled = false;
                txtUserText.Enabled = false;
                OutputFormatList.Enabled = false;
            }
        }
    }
}
