/*
 * Captures an ActiveReports TextBox's text, data field, output format and summary settings as
 * plain fields, storing null strings as empty strings.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Data;

namespace AstBomReport
{
    public class fieldContentStruct
    {
        public String m_Text;
        /// <summary>
        /// Not set by the constructor, so it starts as null.
        /// </summary>
        public String m_strUserText;
        public String m_DataField;
        public String m_OutputFormat;
        public int m_SummaryFunc;
        public int m_SummaryRunning;
        public int m_SummaryType;

        public fieldContentStruct(TextBox textBox)
        {
            m_Text = "";
            m_DataField = "";
            m_OutputFormat = "";
            if (textBox.Text != null)
                m_Text = textBox.Text;
            if (textBox.DataField != null)
                m_DataField = textBox.DataField;
            if (textBox.OutputFormat != null)
                m_OutputFormat = textBox.OutputFormat;
            // The summary enum values are stored as their integer codes.
            m_SummaryFunc = (int)textBox.SummaryFunc;
            m_SummaryRunning = (int)textBox.SummaryRunning;
            m_SummaryType = (int)textBox.SummaryType;
        }
    }
}
