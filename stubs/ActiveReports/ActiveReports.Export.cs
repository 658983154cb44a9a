// Stand-in for the reporting library's export filters (DataDynamics.ActiveReports.Export.Html/.Text) and
// its spreadsheet writer (DataDynamics.SpreadBuilder), which hands on to NPOI for the Excel 97 file.
namespace DataDynamics.ActiveReports.Export.Html
{
	using System.Globalization;
	using System.IO;
	using System.Net;
	using System.Text;
	using DataDynamics.ActiveReports.Document;

	/// <summary>Writes the document as one HTML file: each page a box, each text at its place.</summary>
	public partial class HtmlExport
	{
		public void Export(DataDynamics.ActiveReports.Document.Document document, string fileName)
		{
			StringBuilder html = new StringBuilder();
			html.Append("<html><head><meta charset=\"utf-8\"><title>").Append(WebUtility.HtmlEncode(document.Name)).Append("</title></head><body>\n");
			foreach (Page page in document.Pages)
			{
				html.AppendFormat(CultureInfo.InvariantCulture,
					"<div style=\"position:relative;width:{0}in;height:{1}in;border:1px solid #888;margin:8px\">\n", page.Width, page.Height);
				// Only lines and texts are written in this stub; boxes and images are dropped,
				// while the library's HTML export writes them too.
				foreach (PageItem item in page.Items)
				{
					// Every line becomes a horizontal rule across its width here, so vertical or
					// slanted lines lose their shape.
					if (item.Kind == "Line")
						html.AppendFormat(CultureInfo.InvariantCulture,
							"<div style=\"position:absolute;left:{0}in;top:{1}in;width:{2}in;height:{3}in;border-top:1px solid black\"></div>\n",
							item.Left, item.Top, System.Math.Max(item.Width, 0.01F), System.Math.Max(item.Height, 0));
					else if (item.Kind == "Text" && !string.IsNullOrEmpty(item.Text))
						html.AppendFormat(CultureInfo.InvariantCulture,
							"<div style=\"position:absolute;left:{0}in;top:{1}in;width:{2}in;height:{3}in;font-family:{4};font-size:{5}pt;text-align:{6}{7}\">{8}</div>\n",
							item.Left, item.Top, item.Width, item.Height, item.FontName, item.FontSize, item.Alignment,
							(item.FontStyle & System.Drawing.FontStyle.Bold) != 0 ? ";font-weight:bold" : "", WebUtility.HtmlEncode(item.Text));
				}
				html.Append("</div>\n");
			}
			html.Append("</body></html>\n");
			File.WriteAllText(fileName, html.ToString(), new UTF8Encoding(false));
		}
	}
}

namespace DataDynamics.ActiveReports.Export.Text
{
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using DataDynamics.ActiveReports.Document;

	/// <summary>Writes the document's texts line by line, each at its column (10 characters an inch).</summary>
	public partial class TextExport
	{
		public void Export(DataDynamics.ActiveReports.Document.Document document, string fileName)
		{
			StringBuilder text = new StringBuilder();
			for (int p = 0; p < document.Pages.Count; p++)
			{
				if (p > 0) text.Append('\f').AppendLine();
				foreach (List<PageItem> line in document.Pages[p].TextLines())
				{
					StringBuilder row = new StringBuilder();
					foreach (PageItem item in line)
					{
						int column = (int)System.Math.Round(item.Left * 10);
						if (row.Length < column) row.Append(' ', column - row.Length);
						else if (row.Length > 0) row.Append(' ');
						row.Append(item.Text.Replace("\r", "").Replace('\n', ' '));
					}
					text.AppendLine(row.ToString());
				}
			}
			File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
		}
	}
}

namespace DataDynamics.SpreadBuilder
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using NPOI.HSSF.UserModel;
	using NPOI.SS.UserModel;

	/// <summary>A workbook saved as an Excel 97 (.xls) file.</summary>
	public partial class Workbook
	{
		readonly HSSFWorkbook m_Workbook = new HSSFWorkbook();
		readonly Sheets m_Sheets;

		public Workbook() { m_Sheets = new Sheets(this); }
		public Sheets Sheets { get { return m_Sheets; } }
		internal HSSFWorkbook Book { get { return m_Workbook; } }

		public void Save(string fileName)
		{
			using (FileStream stream = File.Create(fileName))
				m_Workbook.Write(stream);
		}
	}

	public partial class Sheets
	{
		readonly Workbook m_Book;
		readonly List<Worksheet> m_List = new List<Worksheet>();
		internal Sheets(Workbook book) { m_Book = book; }
		public int Count { get { return m_List.Count; } }
		public Worksheet this[int index] { get { return m_List[index]; } }
		public Worksheet AddNew()
		{
			Worksheet sheet = new Worksheet(m_Book, m_Book.Book.CreateSheet("Sheet" + (m_List.Count + 1)));
			m_List.Add(sheet);
			return sheet;
		}
	}

	public partial class Worksheet
	{
		readonly Workbook m_Book;
		readonly ISheet m_Sheet;
		internal Worksheet(Workbook book, ISheet sheet) { m_Book = book; m_Sheet = sheet; }

		public Column Columns(short index) { return new Column(m_Sheet, index); }

		public Cell Cell(int row, int column)
		{
			IRow r = m_Sheet.GetRow(row) ?? m_Sheet.CreateRow(row);
			return new Cell(m_Book, r.GetCell(column) ?? r.CreateCell(column));
		}
	}

	public partial class Column
	{
		readonly ISheet m_Sheet;
		readonly short m_Index;
		internal Column(ISheet sheet, short index) { m_Sheet = sheet; m_Index = index; }
		/// <summary>Width in twips.</summary>
		public int Width
		{
			get { return (int)(m_Sheet.GetColumnWidth(m_Index) * 1440 / (256 * 14)); }
			// Excel widths are 1/256 of a character; a character is about 1/14 inch wide
			set { m_Sheet.SetColumnWidth(m_Index, Math.Min(255 * 256, Math.Max(0, value * 256 * 14 / 1440))); }
		}
	}

	public partial class Cell
	{
		readonly Workbook m_Book;
		readonly ICell m_Cell;
		internal Cell(Workbook book, ICell cell) { m_Book = book; m_Cell = cell; }

		/// <summary>Numbers are written as numbers, everything else as text.</summary>
		public void SetValue(object value)
		{
			double number;
			if (value is double || value is int || value is float || value is long || value is decimal)
				m_Cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			else if (value is string && double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				m_Cell.SetCellValue(number);
			else
				m_Cell.SetCellValue(Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		public string FontName { get { return CellFont().FontName; } set { SetFont(value, FontSize, FontBold); } }
		public float FontSize { get { return (float)CellFont().FontHeightInPoints; } set { SetFont(FontName, value, FontBold); } }
		public bool FontBold { get { return CellFont().IsBold; } set { SetFont(FontName, FontSize, value); } }

		IFont CellFont() { return m_Cell.CellStyle.GetFont(m_Book.Book); }

		/// <summary>Gives the cell a style with that font, sharing fonts and styles across the workbook.</summary>
		void SetFont(string name, float size, bool bold)
		{
			HSSFWorkbook book = m_Book.Book;
			IFont font = book.FindFont(bold, 0, (short)(size * 20), name, false, false, FontSuperScript.None, 0);
			if (font == null)
			{
				font = book.CreateFont();
				font.FontName = name;
				font.FontHeightInPoints = size;
				font.IsBold = bold;
			}
			for (int i = 0; i < book.NumCellStyles; i++)
			{
				ICellStyle existing = book.GetCellStyleAt(i);
				if (existing.FontIndex == font.Index) { m_Cell.CellStyle = existing; return; }
			}
			ICellStyle style = book.CreateCellStyle();
			style.SetFont(font);
			m_Cell.CellStyle = style;
		}
	}
}
