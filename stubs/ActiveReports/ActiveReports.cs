// Stand-in for the reporting library (DataDynamics.ActiveReports): the report object model over the
// RPX layout XML. A layout is <ActiveReportsLayout PrintWidth=..> with <Sections><Section Type= Name=
// Height= [DataField=]><Control Type= Name= DataField= Tag= Left= Top= Width= Height= Visible= Text=
// OutputFormat= SummaryType= SummaryRunning= SummaryFunc= SummaryGroup= Style= .../></Section></Sections>,
// <PageSettings LeftMargin= RightMargin= TopMargin= BottomMargin= PaperWidth= PaperHeight=
// PaperKind=|PaperSize= Orientation=/> and any other elements (DataSources, Script, ...), which are kept
// as they are. Sizes are twips in the XML and inches in the properties. Control types: AR.Field
// (TextBox), AR.Label, AR.CheckBox, AR.Line (X1 Y1 X2 Y2), AR.Picture, AR.Shape.
namespace DataDynamics.ActiveReports
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Xml;

	public enum SectionType { ReportHeader, ReportFooter, PageHeader, PageFooter, Detail, GroupHeader, GroupFooter }
	public enum SummaryType { None = 0, GrandTotal = 1, PageTotal = 2, SubTotal = 3, PageCount = 4 }
	public enum SummaryRunning { None = 0, Group = 1, All = 2 }
	public enum SummaryFunc { Sum = 0, Avg = 1, Count = 2, Min = 3, Max = 4, Var = 5, VarP = 6, StdDev = 7, StdDevP = 8,
		DSum = 9, DAvg = 10, DCount = 11, DVar = 12, DVarP = 13, DStdDev = 14, DStdDevP = 15 }
	public enum BorderLineStyle { None = 0, Solid, Dash, Dot, DashDot, DashDotDot, Double, ThickSolid, ThickDash, ThickDot,
		ThickDashDot, ThickDashDotDot, ThickDouble, ExtraThickSolid, Transparent }

	public partial class ReportException : Exception
	{
		public ReportException(string message) : base(message) { }
		public ReportException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>Reads and writes the attributes of one layout element; sizes are twips in the XML.</summary>
	public abstract partial class LayoutElement
	{
		internal XmlElement m_Element;

		internal LayoutElement(XmlElement element) { m_Element = element; }

		internal string Get(string name)
		{
			return m_Element.HasAttribute(name) ? m_Element.GetAttribute(name) : null;
		}
		internal void Set(string name, string value)
		{
			if (value == null) m_Element.RemoveAttribute(name);
			else m_Element.SetAttribute(name, value);
		}
		internal float GetInches(string name, float defaultInches)
		{
			double twips;
			string s = Get(name);
			if (s == null || !double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out twips))
				return defaultInches;
			return (float)(twips / 1440.0);
		}
		internal void SetInches(string name, float inches)
		{
			Set(name, Math.Round(inches * 1440.0, 2).ToString(CultureInfo.InvariantCulture));
		}
		internal int GetInt(string name)
		{
			int n;
			string s = Get(name);
			return s != null && int.TryParse(s, out n) ? n : 0;
		}
		/// <summary>An enum value written by name or number.</summary>
		internal T GetEnum<T>(string name) where T : struct
		{
			T v;
			string s = Get(name);
			return s != null && Enum.TryParse<T>(s, true, out v) ? v : default(T);
		}
	}

	/// <summary>The ActiveReportsLayout element itself.</summary>
	internal sealed partial class LayoutRoot : LayoutElement
	{
		internal LayoutRoot(XmlElement element) : base(element) { }
	}

	/// <summary>The layout's "a: b; c: d;" Style attribute.</summary>
	internal static class StyleText
	{
		internal static Dictionary<string, string> Parse(string style)
		{
			Dictionary<string, string> d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (style == null) return d;
			foreach (string part in style.Split(';'))
			{
				int colon = part.IndexOf(':');
				if (colon > 0) d[part.Substring(0, colon).Trim()] = part.Substring(colon + 1).Trim();
			}
			return d;
		}
		internal static string Write(Dictionary<string, string> d)
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in d) sb.Append(kv.Key).Append(": ").Append(kv.Value).Append("; ");
			return sb.ToString().TrimEnd();
		}
	}

	public partial class Border
	{
		ARControl m_Control;
		internal Border(ARControl control) { m_Control = control; }
		public BorderLineStyle BottomStyle { get { return m_Control.GetEnum<BorderLineStyle>("Border.BottomStyle"); } set { m_Control.Set("Border.BottomStyle", value.ToString()); } }
		public BorderLineStyle TopStyle { get { return m_Control.GetEnum<BorderLineStyle>("Border.TopStyle"); } set { m_Control.Set("Border.TopStyle", value.ToString()); } }
		public BorderLineStyle LeftStyle { get { return m_Control.GetEnum<BorderLineStyle>("Border.LeftStyle"); } set { m_Control.Set("Border.LeftStyle", value.ToString()); } }
		public BorderLineStyle RightStyle { get { return m_Control.GetEnum<BorderLineStyle>("Border.RightStyle"); } set { m_Control.Set("Border.RightStyle", value.ToString()); } }
		public override string ToString()
		{
			return "Left=" + LeftStyle + " Top=" + TopStyle + " Right=" + RightStyle + " Bottom=" + BottomStyle;
		}
	}

	/// <summary>Base of every report control; ToString is left as it is (callers compare type names).</summary>
	public partial class ARControl : LayoutElement
	{
		internal ARControl(XmlElement element) : base(element) { }

		public string Name { get { return Get("Name"); } set { Set("Name", value); } }
		public string DataField { get { return Get("DataField"); } set { Set("DataField", value); } }
		public object Tag { get { return Get("Tag"); } set { Set("Tag", value == null ? null : value.ToString()); } }
		public virtual float Left { get { return GetInches("Left", 0); } set { SetInches("Left", value); } }
		public virtual float Top { get { return GetInches("Top", 0); } set { SetInches("Top", value); } }
		public virtual float Width { get { return GetInches("Width", 1); } set { SetInches("Width", value); } }
		public virtual float Height { get { return GetInches("Height", 0.2F); } set { SetInches("Height", value); } }
		public bool Visible
		{
			get { string v = Get("Visible"); return v == null || !(v == "0" || string.Equals(v, "False", StringComparison.OrdinalIgnoreCase)); }
			set { Set("Visible", value ? "1" : "0"); }
		}
		public Border Border { get { return new Border(this); } }
		public string ClassName { get { return Get("ClassName") ?? "Normal"; } set { Set("ClassName", value); } }

		public System.Drawing.Font Font
		{
			get
			{
				Dictionary<string, string> style = StyleText.Parse(Get("Style"));
				string family, size, weight, fontStyle, decoration;
				float points = 10;
				if (style.TryGetValue("font-size", out size))
					float.TryParse(size.Replace("pt", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out points);
				System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
				if (style.TryGetValue("font-weight", out weight) && weight == "bold") fs |= System.Drawing.FontStyle.Bold;
				if (style.TryGetValue("font-style", out fontStyle) && fontStyle == "italic") fs |= System.Drawing.FontStyle.Italic;
				if (style.TryGetValue("text-decoration", out decoration) && decoration.Contains("underline")) fs |= System.Drawing.FontStyle.Underline;
				if (!style.TryGetValue("font-family", out family)) family = "Arial";
				return new System.Drawing.Font(family, points > 0 ? points : 10, fs);
			}
		}

		/// <summary>The text-align of the Style: left, center, right or justify.</summary>
		internal string Alignment
		{
			get { string a; return StyleText.Parse(Get("Style")).TryGetValue("text-align", out a) ? a : "left"; }
		}
		internal string GetStyle(string key)
		{
			string v; return StyleText.Parse(Get("Style")).TryGetValue(key, out v) ? v : null;
		}
		internal void SetStyle(string key, string value)
		{
			Dictionary<string, string> style = StyleText.Parse(Get("Style"));
			if (value == null) style.Remove(key); else style[key] = value;
			Set("Style", StyleText.Write(style));
		}

		/// <summary>Makes the control of the class a layout element's Type names.</summary>
		internal static ARControl FromElement(XmlElement element)
		{
			switch (element.GetAttribute("Type"))
			{
				case "AR.Field": return new TextBox(element);
				case "AR.Label": return new Label(element);
				case "AR.CheckBox": return new CheckBox(element);
				case "AR.Line": return new Line(element);
				case "AR.Picture": case "AR.Image": return new Picture(element);
				case "AR.Shape": return new Shape(element);
				default: return new ARControl(element);
			}
		}

		/// <summary>A new control of the toolbox's kind ("TextBox", "Label", ...) in the given layout document.</summary>
		internal static ARControl Create(XmlDocument owner, string kind, string name)
		{
			string type = "AR." + kind;
			if (kind == "TextBox" || kind == "Field") type = "AR.Field";
			XmlElement e = owner.CreateElement("Control");
			e.SetAttribute("Type", type);
			e.SetAttribute("Name", name);
			ARControl c = FromElement(e);
			c.Left = 0; c.Top = 0; c.Width = 1; c.Height = 0.2F;
			return c;
		}
	}

	public partial class TextBox : ARControl
	{
		internal TextBox(XmlElement element) : base(element) { }
		public string Text { get { return Get("Text"); } set { Set("Text", value); } }
		public string OutputFormat { get { return Get("OutputFormat"); } set { Set("OutputFormat", value); } }
		public SummaryType SummaryType { get { return GetEnum<SummaryType>("SummaryType"); } set { Set("SummaryType", ((int)value).ToString()); } }
		public SummaryRunning SummaryRunning { get { return GetEnum<SummaryRunning>("SummaryRunning"); } set { Set("SummaryRunning", ((int)value).ToString()); } }
		public SummaryFunc SummaryFunc { get { return GetEnum<SummaryFunc>("SummaryFunc"); } set { Set("SummaryFunc", ((int)value).ToString()); } }
		/// <summary>Name of the group header whose group a SubTotal sums; empty means the enclosing group.</summary>
		public string SummaryGroup { get { return Get("SummaryGroup"); } set { Set("SummaryGroup", value); } }
	}

	public partial class Label : ARControl
	{
		internal Label(XmlElement element) : base(element) { }
		public string Text { get { return Get("Caption") ?? Get("Text"); } set { Set(Get("Caption") != null ? "Caption" : "Text", value); } }
	}

	public partial class CheckBox : ARControl
	{
		internal CheckBox(XmlElement element) : base(element) { }
		public string Text { get { return Get("Text"); } set { Set("Text", value); } }
		public bool Checked { get { return Get("Checked") == "1" || Get("Checked") == "True"; } set { Set("Checked", value ? "1" : "0"); } }
	}

	public partial class Picture : ARControl
	{
		internal Picture(XmlElement element) : base(element) { }
		public System.Drawing.Image Image { get; set; }
	}

	public partial class Shape : ARControl
	{
		internal Shape(XmlElement element) : base(element) { }
	}

	public partial class Line : ARControl
	{
		internal Line(XmlElement element) : base(element) { }
		public float X1 { get { return GetInches("X1", 0); } set { SetInches("X1", value); } }
		public float Y1 { get { return GetInches("Y1", 0); } set { SetInches("Y1", value); } }
		public float X2 { get { return GetInches("X2", 0); } set { SetInches("X2", value); } }
		public float Y2 { get { return GetInches("Y2", 0); } set { SetInches("Y2", value); } }
		public override float Left { get { return Math.Min(X1, X2); } set { float d = value - Left; X1 += d; X2 += d; } }
		public override float Top { get { return Math.Min(Y1, Y2); } set { float d = value - Top; Y1 += d; Y2 += d; } }
		public override float Width { get { return Math.Abs(X2 - X1); } set { if (X2 >= X1) X2 = X1 + value; else X1 = X2 + value; } }
		public override float Height { get { return Math.Abs(Y2 - Y1); } set { if (Y2 >= Y1) Y2 = Y1 + value; else Y1 = Y2 + value; } }
	}

	public partial class ControlCollection : IEnumerable
	{
		internal List<ARControl> m_List = new List<ARControl>();
		public int Count { get { return m_List.Count; } }
		public ARControl this[int index] { get { return m_List[index]; } }
		public bool Contains(ARControl control) { return m_List.Contains(control); }
		public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
	}

	/// <summary>Base of every section (sections derive from it directly).</summary>
	public partial class Section : LayoutElement
	{
		readonly ControlCollection m_Controls = new ControlCollection();
		readonly SectionType m_Type;
		/// <summary>Bookmarks added by the Format handlers of the instance being formatted.</summary>
		internal List<string> m_PendingBookmarks = new List<string>();

		internal Section(XmlElement element, SectionType type) : base(element)
		{
			m_Type = type;
			foreach (XmlNode n in element.SelectNodes("Control")) m_Controls.m_List.Add(ARControl.FromElement((XmlElement)n));
		}

		public SectionType Type { get { return m_Type; } }
		public string Name { get { return Get("Name"); } set { Set("Name", value); } }
		public float Height { get { return GetInches("Height", 0.25F); } set { SetInches("Height", value); } }
		public bool Visible
		{
			get { string v = Get("Visible"); return v == null || !(v == "0" || string.Equals(v, "False", StringComparison.OrdinalIgnoreCase)); }
			set { Set("Visible", value ? "1" : "0"); }
		}
		public ControlCollection Controls { get { return m_Controls; } }
		public event EventHandler Format;

		/// <summary>Adds a table-of-contents entry pointing at the page this section instance prints on.</summary>
		public void AddBookmark(string label) { m_PendingBookmarks.Add(label); }

		internal void RaiseFormat() { if (Format != null) Format(this, EventArgs.Empty); }

		internal static Section FromElement(XmlElement element)
		{
			SectionType type;
			if (!Enum.TryParse<SectionType>(element.GetAttribute("Type"), true, out type))
				throw new ReportException("Unknown section type \"" + element.GetAttribute("Type") + "\"");
			switch (type)
			{
				case SectionType.ReportHeader: return new ReportHeader(element);
				case SectionType.ReportFooter: return new ReportFooter(element);
				case SectionType.PageHeader: return new PageHeader(element);
				case SectionType.PageFooter: return new PageFooter(element);
				case SectionType.GroupHeader: return new GroupHeader(element);
				case SectionType.GroupFooter: return new GroupFooter(element);
				default: return new Detail(element);
			}
		}

		/// <summary>A new empty section of the given type in the given layout document.</summary>
		internal static Section Create(XmlDocument owner, SectionType type, string name)
		{
			XmlElement e = owner.CreateElement("Section");
			e.SetAttribute("Type", type.ToString());
			e.SetAttribute("Name", name);
			e.SetAttribute("Height", "360");
			return FromElement(e);
		}
	}

	public partial class ReportHeader : Section { internal ReportHeader(XmlElement e) : base(e, SectionType.ReportHeader) { } }
	public partial class ReportFooter : Section { internal ReportFooter(XmlElement e) : base(e, SectionType.ReportFooter) { } }
	public partial class PageHeader : Section { internal PageHeader(XmlElement e) : base(e, SectionType.PageHeader) { } }
	public partial class PageFooter : Section { internal PageFooter(XmlElement e) : base(e, SectionType.PageFooter) { } }
	public partial class Detail : Section { internal Detail(XmlElement e) : base(e, SectionType.Detail) { } }
	public partial class GroupFooter : Section { internal GroupFooter(XmlElement e) : base(e, SectionType.GroupFooter) { } }
	public partial class GroupHeader : Section
	{
		internal GroupHeader(XmlElement e) : base(e, SectionType.GroupHeader) { }
		/// <summary>XPath, relative to the record, whose value change starts a new group.</summary>
		public string DataField { get { return Get("DataField"); } set { Set("DataField", value); } }
	}

	public partial class SectionCollection : IEnumerable
	{
		internal List<Section> m_List = new List<Section>();
		public int Count { get { return m_List.Count; } }
		public Section this[int index] { get { return m_List[index]; } }
		/// <summary>The section of that name, or null.</summary>
		public Section this[string name]
		{
			get { return m_List.Find(delegate(Section s) { return s.Name == name; }); }
		}
		public void RemoveAt(int index) { m_List.RemoveAt(index); }
		public void Clear() { m_List.Clear(); }
		public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
	}

	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public partial class Margins : LayoutElement
	{
		internal Margins(XmlElement element) : base(element) { }
		public float Left { get { return GetInches("LeftMargin", 1); } set { SetInches("LeftMargin", value); } }
		public float Right { get { return GetInches("RightMargin", 1); } set { SetInches("RightMargin", value); } }
		public float Top { get { return GetInches("TopMargin", 1); } set { SetInches("TopMargin", value); } }
		public float Bottom { get { return GetInches("BottomMargin", 1); } set { SetInches("BottomMargin", value); } }
	}

	/// <summary>The layout's PageSettings element; paper sizes in inches (defaults: letter, 1 inch margins).</summary>
	public partial class PageSettings : LayoutElement
	{
		internal PageSettings(XmlElement element) : base(element) { }
		public DataDynamics.ActiveReports.Document.PageOrientation Orientation
		{
			get { return GetEnum<DataDynamics.ActiveReports.Document.PageOrientation>("Orientation"); }
			set { Set("Orientation", ((int)value).ToString()); }
		}
		public float PaperHeight { get { return GetInches("PaperHeight", 11); } set { SetInches("PaperHeight", value); } }
		public float PaperWidth { get { return GetInches("PaperWidth", 8.5F); } set { SetInches("PaperWidth", value); } }
		public System.Drawing.Printing.PaperKind PaperKind
		{
			get
			{
				if (Get("PaperKind") != null) return GetEnum<System.Drawing.Printing.PaperKind>("PaperKind");
				return Get("PaperSize") != null ? (System.Drawing.Printing.PaperKind)GetInt("PaperSize") : System.Drawing.Printing.PaperKind.Letter;
			}
			set { Set("PaperSize", null); Set("PaperKind", value.ToString()); }
		}
		public Margins Margins { get { return new Margins(m_Element); } }
	}

	public partial class ActiveReport3 : IDisposable
	{
		XmlDocument m_Layout;
		SectionCollection m_Sections = new SectionCollection();
		PageSettings m_PageSettings;
		DataDynamics.ActiveReports.Document.Document m_Document = new DataDynamics.ActiveReports.Document.Document("ARNet Document");
		string m_License;

		public ActiveReport3()
		{
			m_Layout = new XmlDocument();
			m_Layout.LoadXml("<ActiveReportsLayout Version=\"3.1\" PrintWidth=\"9360\"><Sections /><PageSettings /></ActiveReportsLayout>");
			Attach();
		}

		public SectionCollection Sections { get { return m_Sections; } }
		public PageSettings PageSettings { get { return m_PageSettings; } }
		public DataDynamics.ActiveReports.Document.Document Document { get { return m_Document; } }
		public object DataSource { get; set; }
		public event EventHandler ReportStart;

		/// <summary>Width of the printed area in inches.</summary>
		public float PrintWidth
		{
			get { return new LayoutRoot(m_Layout.DocumentElement).GetInches("PrintWidth", 6.5F); }
			set { new LayoutRoot(m_Layout.DocumentElement).SetInches("PrintWidth", value); }
		}

		public void SetLicense(string license) { m_License = license; }

		/// <summary>Reads an RPX layout: UTF-16LE with or without a byte-order mark, or UTF-8.</summary>
		public void LoadLayout(Stream stream)
		{
			MemoryStream copy = new MemoryStream();
			stream.CopyTo(copy);
			byte[] bytes = copy.ToArray();
			string text;
			if (bytes.Length >= 2 && bytes[0] == 0xFF && bytes[1] == 0xFE) text = Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2);
			else if (bytes.Length >= 2 && bytes[1] == 0) text = Encoding.Unicode.GetString(bytes);
			else text = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
			XmlDocument layout = new XmlDocument();
			try
			{
				layout.LoadXml(text.TrimEnd('\0'));
			}
			catch (XmlException e)
			{
				throw new ReportException("The report layout cannot be read: " + e.Message, e);
			}
			if (layout.DocumentElement == null || layout.DocumentElement.Name != "ActiveReportsLayout")
				throw new ReportException("The report layout has no ActiveReportsLayout element");
			m_Layout = layout;
			Attach();
		}

		/// <summary>Writes the RPX layout as UTF-16 with its 2-byte byte-order mark.</summary>
		public void SaveLayout(Stream stream)
		{
			XmlDocument output = LayoutDocument();
			byte[] bytes = Encoding.Unicode.GetBytes(output.OuterXml);
			stream.Write(new byte[] { 0xFF, 0xFE }, 0, 2);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>The layout as it now stands: the sections and controls in their present order.</summary>
		internal XmlDocument LayoutDocument()
		{
			XmlDocument output = new XmlDocument();
			output.AppendChild(output.CreateXmlDeclaration("1.0", "utf-16", null));
			XmlElement root = (XmlElement)output.ImportNode(m_Layout.DocumentElement, false);
			output.AppendChild(root);
			DataSources.XMLDataSource source = DataSource as DataSources.XMLDataSource;
			bool sectionsWritten = false, sourceWritten = false;
			foreach (XmlNode child in m_Layout.DocumentElement.ChildNodes)
			{
				if (child.Name == "Sections")
				{
					root.AppendChild(SectionsElement(output));
					sectionsWritten = true;
				}
				else if (child.Name == "DataSources" && source != null)
				{
					root.AppendChild(source.LayoutElement(output));
					sourceWritten = true;
				}
				else
					root.AppendChild(output.ImportNode(child, true));
			}
			if (!sectionsWritten) root.AppendChild(SectionsElement(output));
			if (!sourceWritten && source != null) root.AppendChild(source.LayoutElement(output));
			return output;
		}

		XmlElement SectionsElement(XmlDocument output)
		{
			XmlElement sections = output.CreateElement("Sections");
			foreach (Section s in m_Sections)
			{
				XmlElement section = (XmlElement)output.ImportNode(s.m_Element, true);
				foreach (XmlNode c in section.SelectNodes("Control")) section.RemoveChild(c);
				foreach (ARControl c in s.Controls) section.AppendChild(output.ImportNode(c.m_Element, true));
				sections.AppendChild(section);
			}
			return sections;
		}

		/// <summary>Builds the sections, controls and page settings over the layout document.</summary>
		void Attach()
		{
			m_Sections = new SectionCollection();
			foreach (XmlNode n in m_Layout.DocumentElement.SelectNodes("Sections/Section"))
			{
				m_Sections.m_List.Add(Section.FromElement((XmlElement)n));
			}
			XmlElement pageSettings = (XmlElement)m_Layout.DocumentElement.SelectSingleNode("PageSettings");
			if (pageSettings == null)
				pageSettings = (XmlElement)m_Layout.DocumentElement.AppendChild(m_Layout.CreateElement("PageSettings"));
			m_PageSettings = new PageSettings(pageSettings);
			XmlElement dataSource = (XmlElement)m_Layout.DocumentElement.SelectSingleNode("DataSources/XMLDataSource");
			if (dataSource != null && dataSource.GetAttribute("FileURL").Length > 0)
			{
				DataSources.XMLDataSource xml = new DataSources.XMLDataSource();
				xml.FileURL = dataSource.GetAttribute("FileURL");
				xml.RecordsetPattern = dataSource.GetAttribute("RecordsetPattern");
				DataSource = xml;
			}
		}

		/// <summary>The document the new sections and controls of the designer belong to.</summary>
		internal XmlDocument Layout { get { return m_Layout; } }

		/// <summary>
		/// Dispose does nothing in this stub, unlike the library's report, which frees the report's
		/// resources here.
		/// </summary>
		public void Dispose() { }
	}
}
