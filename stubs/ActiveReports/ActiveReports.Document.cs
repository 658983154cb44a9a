// Stand-in for the reporting library (DataDynamics.ActiveReports.Document): the pages a run makes, their
// drawing, and .rdf files in the stand-in's own plain XML format (<ReportDocument><Page Width Height>
// <Item Kind Left Top Width Height ...>text</Item></Page><Bookmark Label Page/></ReportDocument>, inches).
namespace DataDynamics.ActiveReports.Document
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// Holds the pages of a run as lists of PageItem records placed in inches, draws them, and
	/// writes and reads them with their bookmarks. Page.Draw scales by the smaller of the width and
	/// height ratios so the page keeps its shape: an 8.5 by 11 inch page in an 850 by 850 pixel
	/// rectangle gets scale 77.27 and is drawn 656.8 pixels wide. Save writes floats with the
	/// round-trip "R" format, and Load parses them back invariantly, reading a missing or bad
	/// number as 0. Load clears the pages and bookmarks only after the root element checks out,
	/// then raises Changed.
	/// </summary>
	public enum PageOrientation { Default = 0, Portrait = 1, Landscape = 2 }
	public enum RdfFormat { AR20, ARNet }

	public partial class Printer
	{
		public string PrinterName { get; set; }
		public System.Drawing.Printing.PaperSize PaperSize { get; set; }
	}

	/// <summary>One thing drawn on a page: a text, a line, a box or an image; positions in inches.</summary>
	public partial class PageItem
	{
		public string Kind = "Text";
		public float Left, Top, Width, Height;
		public string Text;
		public string FontName = "Arial";
		public float FontSize = 10;
		public FontStyle FontStyle;
		public string Alignment = "left";
		/// <summary>Left, top, right and bottom border styles (names of BorderLineStyle).</summary>
		public string[] Borders = { "None", "None", "None", "None" };
		public byte[] Image;
		/// <summary>Set for a page-count summary whose text is the page total, filled once paging ends.</summary>
		internal string PageCountFormat;
	}

	public partial class Page
	{
		internal List<PageItem> m_Items = new List<PageItem>();
		internal Page(float width, float height) { Width = width; Height = height; }
		/// <summary>Paper width and height in inches.</summary>
		public float Width { get; internal set; }
		public float Height { get; internal set; }
		public IList<PageItem> Items { get { return m_Items; } }

		/// <summary>Draws the page scaled into the rectangle.</summary>
		public void Draw(Graphics graphics, RectangleF bounds)
		{
			float scale = Math.Min(bounds.Width / Width, bounds.Height / Height);
			graphics.FillRectangle(Brushes.White, bounds.X, bounds.Y, Width * scale, Height * scale);
			foreach (PageItem item in m_Items)
			{
				RectangleF r = new RectangleF(bounds.X + item.Left * scale, bounds.Y + item.Top * scale, item.Width * scale, item.Height * scale);
				switch (item.Kind)
				{
					case "Line":
						graphics.DrawLine(Pens.Black, r.Left, r.Top, r.Left + item.Width * scale, r.Top + item.Height * scale);
						break;
					case "Box":
						graphics.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
						break;
					case "Image":
						if (item.Image != null)
							using (Image image = System.Drawing.Image.FromStream(new MemoryStream(item.Image)))
								graphics.DrawImage(image, r);
						break;
					default:
						DrawBorders(graphics, item, r);
						if (string.IsNullOrEmpty(item.Text)) break;
						float size = Math.Max(item.FontSize / 72F * scale, 0.5F);
						using (Font font = new Font(item.FontName, size, item.FontStyle, GraphicsUnit.Pixel))
						using (StringFormat format = new StringFormat())
						{
							format.Alignment = item.Alignment == "right" ? StringAlignment.Far
								: item.Alignment == "center" ? StringAlignment.Center : StringAlignment.Near;
							graphics.DrawString(item.Text, font, Brushes.Black, r, format);
						}
						break;
				}
			}
		}

		static void DrawBorders(Graphics graphics, PageItem item, RectangleF r)
		{
			if (item.Borders[0] != "None" && item.Borders[0] != "Transparent") graphics.DrawLine(Pens.Black, r.Left, r.Top, r.Left, r.Bottom);
			if (item.Borders[1] != "None" && item.Borders[1] != "Transparent") graphics.DrawLine(Pens.Black, r.Left, r.Top, r.Right, r.Top);
			if (item.Borders[2] != "None" && item.Borders[2] != "Transparent") graphics.DrawLine(Pens.Black, r.Right, r.Top, r.Right, r.Bottom);
			if (item.Borders[3] != "None" && item.Borders[3] != "Transparent") graphics.DrawLine(Pens.Black, r.Left, r.Bottom, r.Right, r.Bottom);
		}

		/// <summary>The page's texts, line by line (items of nearly the same top share a line), left to right.</summary>
		internal List<List<PageItem>> TextLines()
		{
			List<PageItem> texts = m_Items.FindAll(delegate(PageItem i) { return i.Kind == "Text" && !string.IsNullOrEmpty(i.Text); });
			texts.Sort(delegate(PageItem a, PageItem b) { return a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left); });
			List<List<PageItem>> lines = new List<List<PageItem>>();
			foreach (PageItem item in texts)
			{
				if (lines.Count == 0 || item.Top - lines[lines.Count - 1][0].Top > 0.05F) lines.Add(new List<PageItem>());
				lines[lines.Count - 1].Add(item);
			}
			foreach (List<PageItem> line in lines) line.Sort(delegate(PageItem a, PageItem b) { return a.Left.CompareTo(b.Left); });
			return lines;
		}
	}

	public partial class PagesCollection : IEnumerable
	{
		internal List<Page> m_List = new List<Page>();
		public int Count { get { return m_List.Count; } }
		public Page this[int index] { get { return m_List[index]; } }
		public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
	}

	public partial class Bookmark
	{
		internal Bookmark(string label, int pageNumber) { Label = label; PageNumber = pageNumber; }
		public string Label { get; private set; }
		/// <summary>1-based page number.</summary>
		public int PageNumber { get; private set; }
	}

	public partial class Document
	{
		PagesCollection m_Pages = new PagesCollection();
		internal List<Bookmark> m_Bookmarks = new List<Bookmark>();
		Printer m_Printer = new Printer();

		public Document(string name) { Name = name; }

		public string Name { get; set; }
		public PagesCollection Pages { get { return m_Pages; } }
		public IList<Bookmark> Bookmarks { get { return m_Bookmarks; } }
		public Printer Printer { get { return m_Printer; } }

		/// <summary>Raised when the pages change (a run ends or a file is loaded), for the viewer.</summary>
		internal event EventHandler Changed;

		internal void Clear()
		{
			m_Pages = new PagesCollection();
			m_Bookmarks.Clear();
		}

		internal void RaiseChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

		/// <summary>Writes the document as an .rdf file (both formats are the stand-in's own XML).</summary>
		public void Save(string fileName, RdfFormat format)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ReportDocument");
			doc.AppendChild(root);
			root.SetAttribute("Name", Name ?? "");
			root.SetAttribute("Format", format.ToString());
			foreach (Page page in m_Pages)
			{
				XmlElement p = doc.CreateElement("Page");
				p.SetAttribute("Width", Number(page.Width));
				p.SetAttribute("Height", Number(page.Height));
				foreach (PageItem item in page.m_Items)
				{
					XmlElement e = doc.CreateElement("Item");
					e.SetAttribute("Kind", item.Kind);
					e.SetAttribute("Left", Number(item.Left));
					e.SetAttribute("Top", Number(item.Top));
					e.SetAttribute("Width", Number(item.Width));
					e.SetAttribute("Height", Number(item.Height));
					e.SetAttribute("Font", item.FontName);
					e.SetAttribute("Size", Number(item.FontSize));
					e.SetAttribute("Style", ((int)item.FontStyle).ToString(CultureInfo.InvariantCulture));
					e.SetAttribute("Align", item.Alignment);
					e.SetAttribute("Borders", string.Join(",", item.Borders));
					if (item.Image != null) e.SetAttribute("Image", Convert.ToBase64String(item.Image));
					e.InnerText = item.Text ?? "";
					p.AppendChild(e);
				}
				root.AppendChild(p);
			}
			foreach (Bookmark b in m_Bookmarks)
			{
				XmlElement e = doc.CreateElement("Bookmark");
				e.SetAttribute("Label", b.Label);
				e.SetAttribute("Page", b.PageNumber.ToString(CultureInfo.InvariantCulture));
				root.AppendChild(e);
			}
			using (FileStream stream = File.Create(fileName))
				doc.Save(stream);
		}

		/// <summary>Reads an .rdf file written by Save, replacing the pages.</summary>
		public void Load(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				using (FileStream stream = File.OpenRead(fileName))
					doc.Load(stream);
			}
			catch (XmlException e)
			{
				throw new ReportException("Not a report document: " + fileName, e);
			}
			if (doc.DocumentElement == null || doc.DocumentElement.Name != "ReportDocument")
				throw new ReportException("Not a report document: " + fileName);
			Clear();
			Name = doc.DocumentElement.GetAttribute("Name");
			foreach (XmlElement p in doc.DocumentElement.SelectNodes("Page"))
			{
				Page page = new Page(Parse(p, "Width"), Parse(p, "Height"));
				foreach (XmlElement e in p.SelectNodes("Item"))
				{
					PageItem item = new PageItem();
					item.Kind = e.GetAttribute("Kind");
					item.Left = Parse(e, "Left");
					item.Top = Parse(e, "Top");
					item.Width = Parse(e, "Width");
					item.Height = Parse(e, "Height");
					item.FontName = e.GetAttribute("Font");
					item.FontSize = Parse(e, "Size");
					item.FontStyle = (FontStyle)(int)Parse(e, "Style");
					item.Alignment = e.GetAttribute("Align");
					item.Borders = e.GetAttribute("Borders").Split(',');
					if (e.HasAttribute("Image")) item.Image = Convert.FromBase64String(e.GetAttribute("Image"));
					item.Text = e.InnerText;
					page.m_Items.Add(item);
				}
				m_Pages.m_List.Add(page);
			}
			foreach (XmlElement b in doc.DocumentElement.SelectNodes("Bookmark"))
				m_Bookmarks.Add(new Bookmark(b.GetAttribute("Label"), (int)Parse(b, "Page")));
			RaiseChanged();
		}

		static string Number(float value) { return value.ToString("R", CultureInfo.InvariantCulture); }
		static float Parse(XmlElement e, string name)
		{
			float v;
			float.TryParse(e.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out v);
			return v;
		}
	}
}
