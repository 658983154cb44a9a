// Stand-in for the reporting library: the engine. Run binds the XML data source (records = the nodes the
// RecordsetPattern XPath selects; a DataField is an XPath relative to the record), breaks groups on the
// group headers' DataField, fills the text boxes (OutputFormat, summaries), raises ReportStart and each
// section instance's Format, and lays the sections out on pages of the Document.
namespace DataDynamics.ActiveReports.DataSources
{
	using System.Xml;

	public partial class XMLDataSource
	{
		/// <summary>
		/// ReportRun takes the first section of each single-instance type and pairs group footers
		/// with headers in reverse order. For every group level it precomputes the first and last
		/// record of the group holding each record, so Execute and subtotals only index arrays;
		/// with no data source there is one pass over a single empty record. Execute prints group
		/// headers outer to inner where a group starts, then the detail, then footers inner to
		/// outer where a group ends. Print starts a new page when a section overruns the space
		/// above the page footer, unless the page holds only its header. Page-count boxes not
		/// running over All stay empty until the last page is added, then get the total.
		/// </summary>
		public string FileURL { get; set; }
		public string RecordsetPattern { get; set; }

		internal XmlElement LayoutElement(XmlDocument owner)
		{
			XmlElement sources = owner.CreateElement("DataSources");
			XmlElement source = owner.CreateElement("XMLDataSource");
			source.SetAttribute("FileURL", FileURL ?? "");
			source.SetAttribute("RecordsetPattern", RecordsetPattern ?? "");
			sources.AppendChild(source);
			return sources;
		}
	}
}

namespace DataDynamics.ActiveReports.Data
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Xml;
	using System.Xml.XPath;

	/// <summary>The records of an XML file: the nodes an XPath selects, and XPath values relative to each.</summary>
	public partial class XmlRecordset
	{
		readonly List<XPathNavigator> m_Records = new List<XPathNavigator>();
		readonly Dictionary<string, XPathExpression> m_Expressions = new Dictionary<string, XPathExpression>();

		public XmlRecordset(string fileURL, string recordsetPattern)
		{
			string path = fileURL;
			Uri uri;
			if (Uri.TryCreate(fileURL, UriKind.Absolute, out uri) && uri.IsFile) path = uri.LocalPath;
			XmlDocument doc = new XmlDocument();
			try
			{
				using (FileStream stream = File.OpenRead(path))
					doc.Load(stream);
			}
			catch (Exception e)
			{
				throw new ReportException("The data source " + fileURL + " cannot be read: " + e.Message, e);
			}
			XPathNodeIterator it = doc.CreateNavigator().Select(recordsetPattern);
			while (it.MoveNext()) m_Records.Add(it.Current.Clone());
		}

		public int Count { get { return m_Records.Count; } }

		/// <summary>The value of the XPath relative to record index: a node's text, or a number or string result.</summary>
		public string Evaluate(string xpath, int index)
		{
			if (index < 0 || index >= m_Records.Count || string.IsNullOrEmpty(xpath)) return "";
			XPathExpression expression;
			if (!m_Expressions.TryGetValue(xpath, out expression))
			{
				try { expression = XPathExpression.Compile(xpath); }
				catch (XPathException) { expression = null; }
				m_Expressions[xpath] = expression;
			}
			if (expression == null) return "";
			object result = m_Records[index].Evaluate(expression);
			XPathNodeIterator nodes = result as XPathNodeIterator;
			if (nodes != null) return nodes.MoveNext() ? nodes.Current.Value : "";
			if (result is double) return ((double)result).ToString(CultureInfo.InvariantCulture);
			return Convert.ToString(result, CultureInfo.InvariantCulture);
		}
	}
}

namespace DataDynamics.ActiveReports
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text.RegularExpressions;
	using DataDynamics.ActiveReports.Data;
	using DataDynamics.ActiveReports.Document;

	public partial class ActiveReport3
	{
		/// <summary>Runs the report on its data source and fills Document with the pages.</summary>
		public void Run(bool syncDocument)
		{
			if (ReportStart != null) ReportStart(this, EventArgs.Empty);
			DataSources.XMLDataSource source = DataSource as DataSources.XMLDataSource;
			XmlRecordset records = source != null && !string.IsNullOrEmpty(source.FileURL)
				? new XmlRecordset(source.FileURL, string.IsNullOrEmpty(source.RecordsetPattern) ? "/*" : source.RecordsetPattern)
				: null;
			m_Document.Clear();
			new ReportRun(this, records).Execute();
			m_Document.RaiseChanged();
		}
	}

	/// <summary>One run of a report: record order, group ranges, pages.</summary>
	internal partial class ReportRun
	{
		readonly ActiveReport3 m_Report;
		readonly XmlRecordset m_Records;
		readonly int m_Count;
		Section m_ReportHeader, m_ReportFooter, m_PageHeader, m_PageFooter, m_Detail;
		readonly List<GroupHeader> m_Groups = new List<GroupHeader>();
		readonly List<Section> m_GroupFooters = new List<Section>();
		int[][] m_GroupStart, m_GroupEnd;

		Page m_Page;
		float m_Y;
		int m_PageFirstRecord;
		readonly List<PageItem> m_PageCountItems = new List<PageItem>();

		internal ReportRun(ActiveReport3 report, XmlRecordset records)
		{
			m_Report = report;
			m_Records = records;
			m_Count = records == null ? 1 : records.Count;
			List<Section> footers = new List<Section>();
			foreach (Section s in report.Sections)
			{
				switch (s.Type)
				{
					case SectionType.ReportHeader: m_ReportHeader = m_ReportHeader ?? s; break;
					case SectionType.ReportFooter: m_ReportFooter = m_ReportFooter ?? s; break;
					case SectionType.PageHeader: m_PageHeader = m_PageHeader ?? s; break;
					case SectionType.PageFooter: m_PageFooter = m_PageFooter ?? s; break;
					case SectionType.Detail: m_Detail = m_Detail ?? s; break;
					case SectionType.GroupHeader: m_Groups.Add((GroupHeader)s); break;
					case SectionType.GroupFooter: footers.Add(s); break;
				}
			}
			// footers come innermost first: the last one closes the outermost group
			for (int level = 0; level < m_Groups.Count; level++)
				m_GroupFooters.Add(footers.Count - 1 - level >= 0 ? footers[footers.Count - 1 - level] : null);
			ComputeGroups();
		}

		string Value(string xpath, int record)
		{
			return m_Records == null ? "" : m_Records.Evaluate(xpath, record);
		}

		/// <summary>A group at a level starts where its key or an outer key changes.</summary>
		void ComputeGroups()
		{
			int levels = m_Groups.Count;
			m_GroupStart = new int[levels][];
			m_GroupEnd = new int[levels][];
			string[] previous = new string[levels];
			for (int level = 0; level < levels; level++)
			{
				m_GroupStart[level] = new int[m_Count];
				m_GroupEnd[level] = new int[m_Count];
			}
			for (int r = 0; r < m_Count; r++)
			{
				bool broken = r == 0;
				for (int level = 0; level < levels; level++)
				{
					string key = Value(m_Groups[level].DataField, r);
					broken = broken || key != previous[level];
					previous[level] = key;
					m_GroupStart[level][r] = broken ? r : m_GroupStart[level][r - 1];
				}
			}
			for (int level = 0; level < levels; level++)
				for (int r = m_Count - 1; r >= 0; r--)
					m_GroupEnd[level][r] = r == m_Count - 1 || m_GroupStart[level][r + 1] != m_GroupStart[level][r] ? r : m_GroupEnd[level][r + 1];
		}

		internal void Execute()
		{
			int levels = m_Groups.Count;
			NewPage(0);
			Print(m_ReportHeader, 0);
			if (m_Records == null || m_Count > 0)
			{
				for (int r = 0; r < m_Count; r++)
				{
					for (int level = 0; level < levels; level++)
						if (m_GroupStart[level][r] == r) Print(m_Groups[level], r);
					Print(m_Detail, r);
					for (int level = levels - 1; level >= 0; level--)
						if (m_GroupEnd[level][r] == r) Print(m_GroupFooters[level], r);
				}
			}
			Print(m_ReportFooter, m_Count - 1);
			EndPage(m_Count - 1);
			string total = m_Report.Document.Pages.Count.ToString(CultureInfo.CurrentCulture);
			foreach (PageItem item in m_PageCountItems)
				item.Text = item.PageCountFormat.Length > 0 ? ((double)m_Report.Document.Pages.Count).ToString(item.PageCountFormat, CultureInfo.CurrentCulture) : total;
		}

		float Bottom
		{
			get
			{
				PageSettings ps = m_Report.PageSettings;
				return ps.PaperHeight - ps.Margins.Bottom - (m_PageFooter != null && m_PageFooter.Visible ? m_PageFooter.Height : 0);
			}
		}

		void NewPage(int record)
		{
			m_Page = new Page(m_Report.PageSettings.PaperWidth, m_Report.PageSettings.PaperHeight);
			m_Y = m_Report.PageSettings.Margins.Top;
			m_PageFirstRecord = Math.Max(record, 0);
			if (m_PageHeader != null)
			{
				Bind(m_PageHeader, record);
				m_PageHeader.RaiseFormat();
				Place(m_PageHeader, m_Y);
				m_Y += m_PageHeader.Visible ? m_PageHeader.Height : 0;
			}
		}

		void EndPage(int record)
		{
			if (m_PageFooter != null)
			{
				Bind(m_PageFooter, record);
				m_PageFooter.RaiseFormat();
				Place(m_PageFooter, Bottom);
			}
			m_Report.Document.Pages.m_List.Add(m_Page);
		}

		void Print(Section section, int record)
		{
			if (section == null) return;
			Bind(section, record);
			section.m_PendingBookmarks.Clear();
			section.RaiseFormat();
			float height = section.Visible ? section.Height : 0;
			float top = m_Report.PageSettings.Margins.Top + (m_PageHeader != null && m_PageHeader.Visible ? m_PageHeader.Height : 0);
			if (height > 0 && m_Y + height > Bottom && m_Y > top + 0.001F)
			{
				EndPage(record);
				NewPage(record);
			}
			foreach (string label in section.m_PendingBookmarks)
				m_Report.Document.m_Bookmarks.Add(new Bookmark(label, m_Report.Document.Pages.Count + 1));
			if (height <= 0) return;
			Place(section, m_Y);
			m_Y += height;
		}

		/// <summary>Sets the text of each bound text box of the section for the record.</summary>
		void Bind(Section section, int record)
		{
			foreach (ARControl control in section.Controls)
			{
				TextBox tb = control as TextBox;
				if (tb == null) continue;
				if (tb.SummaryType != SummaryType.None)
					tb.Text = Summary(section, tb, record);
				else if (!string.IsNullOrEmpty(tb.DataField))
					tb.Text = FormatValue(Value(tb.DataField, record), tb.OutputFormat);
			}
		}

		static string FormatValue(string value, string format)
		{
			if (string.IsNullOrEmpty(format)) return value;
			double number;
			DateTime date;
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				return number.ToString(format, CultureInfo.CurrentCulture);
			if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
				return date.ToString(format, CultureInfo.CurrentCulture);
			return value;
		}

		/// <summary>The group level a SubTotal sums over: SummaryGroup, the section's own group, or the innermost.</summary>
		int SummaryLevel(Section section, TextBox tb)
		{
			if (!string.IsNullOrEmpty(tb.SummaryGroup))
				return m_Groups.FindIndex(delegate(GroupHeader g) { return g.Name == tb.SummaryGroup; });
			int own = m_Groups.IndexOf(section as GroupHeader);
			if (own < 0) own = m_GroupFooters.IndexOf(section);
			if (own >= 0) return own;
			return section.Type == SectionType.Detail ? m_Groups.Count - 1 : -1;
		}

		string Summary(Section section, TextBox tb, int record)
		{
			if (tb.SummaryType == SummaryType.PageCount)
			{
				if (tb.SummaryRunning == SummaryRunning.All)
					return FormatNumber(m_Report.Document.Pages.Count + 1, tb.OutputFormat);
				return "";  // the page total, filled in once paging ends (see Place)
			}
			int first = 0, last = m_Count - 1;
			if (m_Records != null && m_Records.Count == 0) last = -1;
			else
			{
				int level = tb.SummaryType == SummaryType.SubTotal ? SummaryLevel(section, tb) : -1;
				if (tb.SummaryType == SummaryType.PageTotal)
				{
					first = m_PageFirstRecord;
					last = record;
				}
				else if (level >= 0 && tb.SummaryRunning != SummaryRunning.All)
				{
					first = m_GroupStart[level][record];
					last = tb.SummaryRunning == SummaryRunning.Group ? record : m_GroupEnd[level][record];
				}
				else if (tb.SummaryRunning != SummaryRunning.None)
					last = record;
			}
			List<string> values = new List<string>();
			for (int r = first; r <= last; r++) values.Add(Value(tb.DataField, r));
			return FormatNumber(Aggregate(tb.SummaryFunc, values), tb.OutputFormat);
		}

		static string FormatNumber(double value, string format)
		{
			return string.IsNullOrEmpty(format) ? value.ToString(CultureInfo.CurrentCulture) : value.ToString(format, CultureInfo.CurrentCulture);
		}

		static readonly Regex LeadingNumber = new Regex(@"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?");

		static double Aggregate(SummaryFunc func, List<string> values)
		{
			bool distinct = func >= SummaryFunc.DSum;
			List<double> numbers = new List<double>();
			HashSet<string> seen = new HashSet<string>();
			int count = 0;
			foreach (string v in values)
			{
				if (string.IsNullOrEmpty(v) || (distinct && !seen.Add(v))) continue;
				count++;
				Match m = LeadingNumber.Match(v);
				if (m.Success) numbers.Add(double.Parse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture));
			}
			double sum = 0, min = double.MaxValue, max = double.MinValue;
			foreach (double d in numbers) { sum += d; min = Math.Min(min, d); max = Math.Max(max, d); }
			int n = numbers.Count;
			double mean = n > 0 ? sum / n : 0, squares = 0;
			foreach (double d in numbers) squares += (d - mean) * (d - mean);
			switch (distinct ? (SummaryFunc)(func - SummaryFunc.DSum) : func)
			{
				case SummaryFunc.Avg: return mean;
				case SummaryFunc.Count: return count;
				case SummaryFunc.Min: return n > 0 ? min : 0;
				case SummaryFunc.Max: return n > 0 ? max : 0;
				case SummaryFunc.Var: return n > 1 ? squares / (n - 1) : 0;
				case SummaryFunc.VarP: return n > 0 ? squares / n : 0;
				case SummaryFunc.StdDev: return n > 1 ? Math.Sqrt(squares / (n - 1)) : 0;
				case SummaryFunc.StdDevP: return n > 0 ? Math.Sqrt(squares / n) : 0;
				default: return sum;
			}
		}

		/// <summary>Copies the section's visible controls onto the page at the given top (inches from the paper's top).</summary>
		void Place(Section section, float top)
		{
			if (!section.Visible) return;
			float left = m_Report.PageSettings.Margins.Left;
			foreach (ARControl control in section.Controls)
			{
				if (!control.Visible) continue;
				PageItem item = new PageItem();
				item.Left = left + control.Left;
				item.Top = top + control.Top;
				item.Width = control.Width;
				item.Height = control.Height;
				Line line = control as Line;
				if (line != null)
				{
					item.Kind = "Line";
					item.Left = left + line.X1;
					item.Top = top + line.Y1;
					item.Width = line.X2 - line.X1;
					item.Height = line.Y2 - line.Y1;
				}
				else if (control is Picture)
				{
					item.Kind = "Image";
					System.Drawing.Image image = ((Picture)control).Image;
					if (image != null)
					{
						MemoryStream png = new MemoryStream();
						image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
						item.Image = png.ToArray();
					}
				}
				else if (control is Shape || control.GetType() == typeof(ARControl))
					item.Kind = "Box";
				else
				{
					item.Text = control is TextBox ? ((TextBox)control).Text : control is Label ? ((Label)control).Text : ((CheckBox)control).Text;
					using (System.Drawing.Font font = control.Font)
					{
						item.FontName = control.GetStyle("font-family") ?? font.Name;
						item.FontSize = font.Size;
						item.FontStyle = font.Style;
					}
					item.Alignment = control.Alignment;
					Border b = control.Border;
					item.Borders = new string[] { b.LeftStyle.ToString(), b.TopStyle.ToString(), b.RightStyle.ToString(), b.BottomStyle.ToString() };
					TextBox tb = control as TextBox;
					if (tb != null && tb.SummaryType == SummaryType.PageCount && tb.SummaryRunning != SummaryRunning.All)
					{
						item.PageCountFormat = tb.OutputFormat ?? "";
						m_PageCountItems.Add(item);
					}
				}
				m_Page.m_Items.Add(item);
			}
		}
	}
}
