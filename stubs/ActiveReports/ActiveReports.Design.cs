// Stand-in for the reporting library's designer control (DataDynamics.ActiveReports.Design): shows the
// report's sections as bands and their controls as boxes, keeps a selection (click, Ctrl+click, a click
// on a band selects the section), moves the selection by dragging, inserts the toolbox item at a click,
// executes and queries the layout actions on the selection, previews the report on its data source, and
// loads and saves the RPX layout.
namespace DataDynamics.ActiveReports.Design
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using CheckBox = DataDynamics.ActiveReports.CheckBox;
	using Label = DataDynamics.ActiveReports.Label;
	using TextBox = DataDynamics.ActiveReports.TextBox;

	public enum DesignerAction
	{
		AlignBottoms, AlignCenter, AlignCenterHorizontal, AlignCenters, AlignJustify, AlignLeft, AlignLefts, AlignMiddles,
		AlignRight, AlignRights, AlignTops, BringToFront, DecreaseHorizSpace, DecreaseVertSpace, FormatBold, FormatBullets,
		FormatIndent, FormatItalic, FormatOutdent, FormatUnderline, IncreaseHorizSpace, IncreaseVertSpace,
		InsertGroupHeaderFooter, LaunchBorderWizard, MakeHorizSpaceEqual, MakeSameHeight, MakeSameSize, MakeSameWidth,
		MakeVertSpaceEqual, OpenReport, RemoveHorizSpace, RemoveVertSpace, ReorderGroups, SendToBack, ShowPageSetup,
		ShowScript, SizeToGrid, ToggleGrid
	}

	public enum MeasurementUnits { Inches, Centimeters }

	public partial class LayoutChangingArgs : EventArgs
	{
		public bool AllowChange { get; set; } = true;
	}
	public partial class LayoutChangedArgs : EventArgs { }
	public partial class ContextMenuOpenArgs : EventArgs
	{
		public bool Cancel { get; set; }
	}

	public delegate void LayoutChangingEventHandler(object sender, LayoutChangingArgs e);
	public delegate void LayoutChangedEventHandler(object sender, LayoutChangedArgs e);
	public delegate void SelectionChangedEventHandler();
	public delegate void StatusChangedEventHandler(object sender, EventArgs e);
	public delegate void ContextMenuOpenEventHandler(object sender, ContextMenuOpenArgs e);

	/// <summary>The selected sections and controls; the first is the one others are aligned to.</summary>
	public partial class SelectionCollection : IEnumerable
	{
		internal List<object> m_List = new List<object>();
		public int Count { get { return m_List.Count; } }
		public object this[int index] { get { return m_List[index]; } }
		public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
	}

	/// <summary>The drawing surface of the designer tab.</summary>
	internal partial class DesignSurface : Panel
	{
		internal DesignSurface() { DoubleBuffered = true; AutoScroll = true; BackColor = Color.DarkGray; }
	}

	public partial class Designer : UserControl
	{
		const int BandHeaderHeight = 18;
		ActiveReport3 m_Report = new ActiveReport3();
		readonly SelectionCollection m_Selection = new SelectionCollection();
		readonly TabControl m_Tabs = new TabControl();
		readonly DesignSurface m_Surface = new DesignSurface();
		readonly Viewer.Viewer m_Preview = new Viewer.Viewer();
		bool m_ShowGrid = true;
		float m_Zoom = 1;
		Point m_DragStart;
		bool m_Dragging;

		public Designer()
		{
			TabPage design = new TabPage("Designer");
			TabPage preview = new TabPage("Preview");
			m_Surface.Dock = DockStyle.Fill;
			m_Preview.Dock = DockStyle.Fill;
			design.Controls.Add(m_Surface);
			preview.Controls.Add(m_Preview);
			m_Tabs.TabPages.Add(design);
			m_Tabs.TabPages.Add(preview);
			m_Tabs.Dock = DockStyle.Fill;
			m_Tabs.SelectedIndexChanged += delegate { if (m_Tabs.SelectedIndex == 1) RunPreview(); };
			Controls.Add(m_Tabs);
			m_Surface.Paint += SurfacePaint;
			m_Surface.MouseDown += SurfaceMouseDown;
			m_Surface.MouseMove += SurfaceMouseMove;
			m_Surface.MouseUp += delegate { m_Dragging = false; };
			NewReport();
		}

		public ActiveReport3 Report { get { return m_Report; } }
		public SelectionCollection Selection { get { return m_Selection; } }
		public MeasurementUnits DesignUnits { get; set; }
		public bool EnableScripting { get; set; }
		public bool IsDirty { get; set; }
		public bool LockControls { get; set; }
		public bool ShowDataSourceIcon { get; set; }
		public object Toolbox { get; set; }
		/// <summary>Kind of control ("TextBox", "Label", ...) the next click in a section inserts; null = pointer.</summary>
		public object ToolBoxItem { get; set; }
		/// <summary>A property grid that shows the selection, when one is given.</summary>
		public PropertyGrid PropertyGrid { get; set; }
		public bool ReportTabsVisible
		{
			get { return m_Tabs.Visible; }
			set { m_Tabs.Visible = value; }
		}
		public float Zoom
		{
			get { return m_Zoom; }
			set { m_Zoom = value; m_Surface.Invalidate(); }
		}

		public event LayoutChangingEventHandler LayoutChanging;
		public event LayoutChangedEventHandler LayoutChanged;
		public event SelectionChangedEventHandler SelectionChanged;
		public event StatusChangedEventHandler StatusChanged;
		public event ContextMenuOpenEventHandler ContextMenuOpen;

		/// <summary>Starts an empty report with a page header, a detail and a page footer.</summary>
		public void NewReport()
		{
			ActiveReport3 report = new ActiveReport3();
			report.Sections.m_List.Add(Section.Create(report.Layout, SectionType.PageHeader, "PageHeader"));
			report.Sections.m_List.Add(Section.Create(report.Layout, SectionType.Detail, "Detail"));
			report.Sections.m_List.Add(Section.Create(report.Layout, SectionType.PageFooter, "PageFooter"));
			SetReport(report);
		}

		public void LoadReport(Stream stream)
		{
			ActiveReport3 report = new ActiveReport3();
			report.LoadLayout(stream);
			SetReport(report);
		}

		public void SaveReport(Stream stream)
		{
			m_Report.SaveLayout(stream);
		}

		void SetReport(ActiveReport3 report)
		{
			m_Report = report;
			IsDirty = false;
			SetSelection(new object[0]);
		}

		void SetSelection(IEnumerable<object> items)
		{
			m_Selection.m_List = new List<object>(items);
			if (PropertyGrid != null) PropertyGrid.SelectedObjects = m_Selection.m_List.ToArray();
			m_Surface.Invalidate();
			if (SelectionChanged != null) SelectionChanged();
			RaiseStatusChanged();
		}

		void RaiseStatusChanged()
		{
			if (StatusChanged != null) StatusChanged(this, EventArgs.Empty);
		}

		/// <summary>Asks the form whether the layout may change.</summary>
		bool MayChange()
		{
			LayoutChangingArgs args = new LayoutChangingArgs();
			if (LayoutChanging != null) LayoutChanging(this, args);
			return args.AllowChange;
		}

		void Changed()
		{
			IsDirty = true;
			if (LayoutChanged != null) LayoutChanged(this, new LayoutChangedArgs());
			m_Surface.Invalidate();
			RaiseStatusChanged();
		}

		void RunPreview()
		{
			try
			{
				MemoryStream layout = new MemoryStream();
				m_Report.SaveLayout(layout);
				layout.Position = 0;
				ActiveReport3 run = new ActiveReport3();
				run.LoadLayout(layout);
				run.DataSource = m_Report.DataSource;
				run.Run(false);
				m_Preview.Document = run.Document;
			}
			catch (ReportException e)
			{
				MessageBox.Show(e.Message);
			}
		}

		#region Drawing and mouse

		float PixelsPerInch { get { return 96 * m_Zoom; } }

		/// <summary>Each section's band: the top of its header strip and of its body, in surface pixels.</summary>
		List<KeyValuePair<Section, int>> Bands()
		{
			List<KeyValuePair<Section, int>> bands = new List<KeyValuePair<Section, int>>();
			int y = 4 + m_Surface.AutoScrollPosition.Y;
			foreach (Section s in m_Report.Sections)
			{
				bands.Add(new KeyValuePair<Section, int>(s, y));
				y += BandHeaderHeight + (int)(s.Height * PixelsPerInch);
			}
			return bands;
		}

		Rectangle ControlRectangle(ARControl c, int bodyTop)
		{
			int x0 = 4 + m_Surface.AutoScrollPosition.X;
			return new Rectangle(x0 + (int)(c.Left * PixelsPerInch), bodyTop + (int)(c.Top * PixelsPerInch),
				Math.Max(2, (int)(c.Width * PixelsPerInch)), Math.Max(2, (int)(c.Height * PixelsPerInch)));
		}

		void SurfacePaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int x0 = 4 + m_Surface.AutoScrollPosition.X;
			int width = (int)(m_Report.PrintWidth * PixelsPerInch);
			float grid = GridInches * PixelsPerInch;
			int bottom = 0;
			foreach (KeyValuePair<Section, int> band in Bands())
			{
				Section s = band.Key;
				int body = band.Value + BandHeaderHeight, height = (int)(s.Height * PixelsPerInch);
				g.FillRectangle(m_Selection.m_List.Contains(s) ? Brushes.LightSteelBlue : Brushes.Gainsboro, x0, band.Value, width, BandHeaderHeight);
				g.DrawString(s.Name + " (" + s.Type + (s is GroupHeader ? ": " + ((GroupHeader)s).DataField : "") + ")", Font, Brushes.Black, x0 + 2, band.Value + 2);
				g.FillRectangle(Brushes.White, x0, body, width, height);
				if (m_ShowGrid && grid >= 4)
					for (float gx = 0; gx < width; gx += grid)
						for (float gy = 0; gy < height; gy += grid)
							g.FillRectangle(Brushes.LightGray, x0 + gx, body + gy, 1, 1);
				foreach (ARControl c in s.Controls)
				{
					Rectangle r = ControlRectangle(c, body);
					Line line = c as Line;
					if (line != null)
						g.DrawLine(Pens.Black, x0 + line.X1 * PixelsPerInch, body + line.Y1 * PixelsPerInch, x0 + line.X2 * PixelsPerInch, body + line.Y2 * PixelsPerInch);
					else
					{
						g.DrawRectangle(c.Visible ? Pens.DimGray : Pens.LightGray, r);
						string text = c is TextBox ? (((TextBox)c).Text ?? ((TextBox)c).DataField) : c is Label ? ((Label)c).Text : c is CheckBox ? ((CheckBox)c).Text : c.Name;
						if (!string.IsNullOrEmpty(text))
							using (Font font = new Font(c.Font.FontFamily, Math.Max(1, c.Font.Size * m_Zoom), c.Font.Style))
								g.DrawString(text, font, Brushes.Black, r);
					}
					if (m_Selection.m_List.Contains(c))
						using (Pen pen = new Pen(m_Selection.m_List[0] == c ? Color.Blue : Color.RoyalBlue, 2))
							g.DrawRectangle(pen, r);
				}
				bottom = body + height - m_Surface.AutoScrollPosition.Y;
			}
			m_Surface.AutoScrollMinSize = new Size(width + 8, bottom + 8);
		}

		/// <summary>The section and the control (or null) under a point of the surface; header tells a click on the band.</summary>
		Section HitTest(Point p, out ARControl control, out bool header, out float top)
		{
			control = null;
			header = false;
			top = 0;
			foreach (KeyValuePair<Section, int> band in Bands())
			{
				int body = band.Value + BandHeaderHeight;
				if (p.Y < band.Value || p.Y >= body + (int)(band.Key.Height * PixelsPerInch)) continue;
				header = p.Y < body;
				top = (p.Y - body) / PixelsPerInch;
				for (int i = band.Key.Controls.Count - 1; i >= 0 && !header; i--)
				{
					Rectangle r = ControlRectangle(band.Key.Controls[i], body);
					r.Inflate(2, 2);
					if (r.Contains(p)) { control = band.Key.Controls[i]; break; }
				}
				return band.Key;
			}
			return null;
		}

		void SurfaceMouseDown(object sender, MouseEventArgs e)
		{
			m_Surface.Focus();
			ARControl control;
			bool header;
			float top;
			Section section = HitTest(e.Location, out control, out header, out top);
			object hit = control != null ? (object)control : section;
			if (section != null && !header && control == null && ToolBoxItem != null && e.Button == MouseButtons.Left)
			{
				InsertControl(section, ToolBoxItem.ToString(), (e.X - 4 - m_Surface.AutoScrollPosition.X) / PixelsPerInch, top);
				return;
			}
			List<object> items = new List<object>(m_Selection.m_List);
			if (hit == null) items.Clear();
			else if ((ModifierKeys & Keys.Control) != 0 && e.Button == MouseButtons.Left)
			{
				if (!items.Remove(hit)) items.Add(hit);
			}
			else if (!items.Contains(hit)) items = new List<object> { hit };
			else if (e.Button == MouseButtons.Left) { items.Remove(hit); items.Insert(0, hit); }
			SetSelection(items);
			if (e.Button == MouseButtons.Right)
			{
				ContextMenuOpenArgs args = new ContextMenuOpenArgs();
				if (ContextMenuOpen != null) ContextMenuOpen(this, args);
				if (ContextMenu != null) ContextMenu.Show(m_Surface, e.Location);
			}
			else if (control != null && !LockControls)
			{
				m_DragStart = e.Location;
				m_Dragging = MayChange();
			}
		}

		void SurfaceMouseMove(object sender, MouseEventArgs e)
		{
			if (!m_Dragging || e.Button != MouseButtons.Left) return;
			float dx = (e.X - m_DragStart.X) / PixelsPerInch, dy = (e.Y - m_DragStart.Y) / PixelsPerInch;
			if (Math.Abs(dx) < 0.02F && Math.Abs(dy) < 0.02F) return;
			foreach (ARControl c in SelectedControls())
			{
				c.Left = Math.Max(0, c.Left + dx);
				c.Top = Math.Max(0, c.Top + dy);
			}
			m_DragStart = e.Location;
			Changed();
		}

		void InsertControl(Section section, string kind, float left, float top)
		{
			if (!MayChange()) return;
			int n = 1;
			while (FindControl(kind + n) != null) n++;
			ARControl c = ARControl.Create(m_Report.Layout, kind, kind + n);
			c.Left = left;
			c.Top = top;
			if (c is TextBox) ((TextBox)c).Text = kind + n;
			else if (c is Label) ((Label)c).Text = kind + n;
			section.Controls.m_List.Add(c);
			ToolBoxItem = null;
			Changed();
			SetSelection(new object[] { c });
		}

		ARControl FindControl(string name)
		{
			foreach (Section s in m_Report.Sections)
				foreach (ARControl c in s.Controls)
					if (c.Name == name) return c;
			return null;
		}

		#endregion

		#region Actions

		float GridInches { get { return DesignUnits == MeasurementUnits.Centimeters ? 0.25F / 2.54F : 0.125F; } }

		List<ARControl> SelectedControls()
		{
			List<ARControl> list = new List<ARControl>();
			foreach (object o in m_Selection.m_List) if (o is ARControl) list.Add((ARControl)o);
			return list;
		}

		List<ARControl> SelectedTextControls()
		{
			return SelectedControls().FindAll(delegate(ARControl c) { return c is TextBox || c is Label || c is CheckBox; });
		}

		Section SectionOf(ARControl c)
		{
			foreach (Section s in m_Report.Sections) if (s.Controls.Contains(c)) return s;
			return null;
		}

		public bool QueryActionEnabled(DesignerAction action)
		{
			int controls = SelectedControls().Count;
			switch (action)
			{
				case DesignerAction.AlignLefts: case DesignerAction.AlignRights: case DesignerAction.AlignCenters:
				case DesignerAction.AlignTops: case DesignerAction.AlignBottoms: case DesignerAction.AlignMiddles:
				case DesignerAction.MakeSameWidth: case DesignerAction.MakeSameHeight: case DesignerAction.MakeSameSize:
				case DesignerAction.IncreaseHorizSpace: case DesignerAction.DecreaseHorizSpace: case DesignerAction.RemoveHorizSpace:
				case DesignerAction.IncreaseVertSpace: case DesignerAction.DecreaseVertSpace: case DesignerAction.RemoveVertSpace:
					return controls >= 2;
				case DesignerAction.MakeHorizSpaceEqual: case DesignerAction.MakeVertSpaceEqual:
					return controls >= 3;
				case DesignerAction.AlignCenterHorizontal: case DesignerAction.BringToFront: case DesignerAction.SendToBack:
				case DesignerAction.SizeToGrid: case DesignerAction.LaunchBorderWizard:
					return controls >= 1;
				case DesignerAction.FormatBold: case DesignerAction.FormatItalic: case DesignerAction.FormatUnderline:
				case DesignerAction.AlignLeft: case DesignerAction.AlignCenter: case DesignerAction.AlignRight: case DesignerAction.AlignJustify:
					return SelectedTextControls().Count >= 1;
				case DesignerAction.InsertGroupHeaderFooter: case DesignerAction.ShowPageSetup: case DesignerAction.OpenReport:
				case DesignerAction.ToggleGrid:
					return true;
				default:
					// bullets and indents belong to rich text, which the layouts have none of; scripts are off
					return false;
			}
		}

		public bool QueryActionChecked(DesignerAction action)
		{
			List<ARControl> texts = SelectedTextControls();
			ARControl first = texts.Count > 0 ? texts[0] : null;
			switch (action)
			{
				case DesignerAction.ToggleGrid: return m_ShowGrid;
				case DesignerAction.FormatBold: return first != null && first.GetStyle("font-weight") == "bold";
				case DesignerAction.FormatItalic: return first != null && first.GetStyle("font-style") == "italic";
				case DesignerAction.FormatUnderline: return first != null && first.GetStyle("text-decoration") == "underline";
				case DesignerAction.AlignLeft: return first != null && first.Alignment == "left";
				case DesignerAction.AlignCenter: return first != null && first.Alignment == "center";
				case DesignerAction.AlignRight: return first != null && first.Alignment == "right";
				case DesignerAction.AlignJustify: return first != null && first.Alignment == "justify";
				default: return false;
			}
		}

		public void ExecuteAction(DesignerAction action)
		{
			if (!QueryActionEnabled(action)) return;
			if (action == DesignerAction.ToggleGrid)
			{
				m_ShowGrid = !m_ShowGrid;
				m_Surface.Invalidate();
				RaiseStatusChanged();
				return;
			}
			if (!MayChange()) return;
			List<ARControl> sel = SelectedControls();
			ARControl p = sel.Count > 0 ? sel[0] : null;
			switch (action)
			{
				case DesignerAction.AlignLefts: foreach (ARControl c in sel) c.Left = p.Left; break;
				case DesignerAction.AlignRights: foreach (ARControl c in sel) c.Left = p.Left + p.Width - c.Width; break;
				case DesignerAction.AlignCenters: foreach (ARControl c in sel) c.Left = p.Left + (p.Width - c.Width) / 2; break;
				case DesignerAction.AlignTops: foreach (ARControl c in sel) c.Top = p.Top; break;
				case DesignerAction.AlignBottoms: foreach (ARControl c in sel) c.Top = p.Top + p.Height - c.Height; break;
				case DesignerAction.AlignMiddles: foreach (ARControl c in sel) c.Top = p.Top + (p.Height - c.Height) / 2; break;
				case DesignerAction.AlignCenterHorizontal: foreach (ARControl c in sel) c.Left = Math.Max(0, (m_Report.PrintWidth - c.Width) / 2); break;
				case DesignerAction.MakeSameWidth: foreach (ARControl c in sel) c.Width = p.Width; break;
				case DesignerAction.MakeSameHeight: foreach (ARControl c in sel) c.Height = p.Height; break;
				case DesignerAction.MakeSameSize: foreach (ARControl c in sel) { c.Width = p.Width; c.Height = p.Height; } break;
				case DesignerAction.BringToFront:
				case DesignerAction.SendToBack:
					foreach (ARControl c in sel)
					{
						List<ARControl> list = SectionOf(c).Controls.m_List;
						list.Remove(c);
						if (action == DesignerAction.BringToFront) list.Add(c); else list.Insert(0, c);
					}
					break;
				case DesignerAction.SizeToGrid:
					foreach (ARControl c in sel)
					{
						c.Left = Snap(c.Left); c.Top = Snap(c.Top);
						c.Width = Math.Max(GridInches, Snap(c.Width)); c.Height = Math.Max(GridInches, Snap(c.Height));
					}
					break;
				case DesignerAction.MakeHorizSpaceEqual: case DesignerAction.IncreaseHorizSpace:
				case DesignerAction.DecreaseHorizSpace: case DesignerAction.RemoveHorizSpace:
					Space(sel, true, action);
					break;
				case DesignerAction.MakeVertSpaceEqual: case DesignerAction.IncreaseVertSpace:
				case DesignerAction.DecreaseVertSpace: case DesignerAction.RemoveVertSpace:
					Space(sel, false, action);
					break;
				case DesignerAction.FormatBold: ToggleStyle("font-weight", "bold", action); break;
				case DesignerAction.FormatItalic: ToggleStyle("font-style", "italic", action); break;
				case DesignerAction.FormatUnderline: ToggleStyle("text-decoration", "underline", action); break;
				case DesignerAction.AlignLeft: foreach (ARControl c in SelectedTextControls()) c.SetStyle("text-align", "left"); break;
				case DesignerAction.AlignCenter: foreach (ARControl c in SelectedTextControls()) c.SetStyle("text-align", "center"); break;
				case DesignerAction.AlignRight: foreach (ARControl c in SelectedTextControls()) c.SetStyle("text-align", "right"); break;
				case DesignerAction.AlignJustify: foreach (ARControl c in SelectedTextControls()) c.SetStyle("text-align", "justify"); break;
				case DesignerAction.InsertGroupHeaderFooter: InsertGroup(); return;
				case DesignerAction.LaunchBorderWizard: if (!BorderDialog(sel)) return; break;
				case DesignerAction.ShowPageSetup: if (!PageSetupDialog()) return; break;
				case DesignerAction.OpenReport: OpenReportFile(); return;
			}
			Changed();
		}

		float Snap(float inches) { return (float)Math.Round(inches / GridInches) * GridInches; }

		void ToggleStyle(string key, string value, DesignerAction action)
		{
			string set = QueryActionChecked(action) ? null : value;
			foreach (ARControl c in SelectedTextControls()) c.SetStyle(key, set);
		}

		/// <summary>Spaces the controls, in their order along the axis, from the first one on.</summary>
		void Space(List<ARControl> sel, bool horizontal, DesignerAction action)
		{
			Func<ARControl, float> start = horizontal ? (Func<ARControl, float>)(c => c.Left) : c => c.Top;
			Func<ARControl, float> size = horizontal ? (Func<ARControl, float>)(c => c.Width) : c => c.Height;
			Action<ARControl, float> move = horizontal ? (Action<ARControl, float>)((c, v) => c.Left = v) : (c, v) => c.Top = v;
			sel.Sort((a, b) => start(a).CompareTo(start(b)));
			float total = 0;
			foreach (ARControl c in sel) total += size(c);
			ARControl last = sel[sel.Count - 1];
			float equalGap = (start(last) + size(last) - start(sel[0]) - total) / (sel.Count - 1);
			for (int i = 1; i < sel.Count; i++)
			{
				float previousEnd = start(sel[i - 1]) + size(sel[i - 1]);
				float gap = start(sel[i]) - previousEnd;
				switch (action)
				{
					case DesignerAction.MakeHorizSpaceEqual: case DesignerAction.MakeVertSpaceEqual: gap = equalGap; break;
					case DesignerAction.IncreaseHorizSpace: case DesignerAction.IncreaseVertSpace: gap += GridInches * i; break;
					case DesignerAction.DecreaseHorizSpace: case DesignerAction.DecreaseVertSpace: gap = Math.Max(0, gap - GridInches * i); break;
					default: gap = 0; break;
				}
				move(sel[i], previousEnd + gap);
			}
		}

		/// <summary>Adds a group header before the detail (inside the existing groups) and its footer after it.</summary>
		void InsertGroup()
		{
			List<Section> sections = m_Report.Sections.m_List;
			int n = 1;
			while (m_Report.Sections["GroupHeader" + n] != null || m_Report.Sections["GroupFooter" + n] != null) n++;
			int detail = sections.FindIndex(s => s.Type == SectionType.Detail);
			if (detail < 0) detail = sections.Count;
			GroupHeader header = (GroupHeader)Section.Create(m_Report.Layout, SectionType.GroupHeader, "GroupHeader" + n);
			sections.Insert(detail, header);
			sections.Insert(detail + 2 > sections.Count ? sections.Count : detail + 2, Section.Create(m_Report.Layout, SectionType.GroupFooter, "GroupFooter" + n));
			Changed();
			SetSelection(new object[] { header });
		}

		static bool ShowDialog(Form form, Control content)
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			content.Dock = DockStyle.Fill;
			form.Controls.Add(content);
			form.Controls.Add(ok);
			form.AcceptButton = ok;
			form.StartPosition = FormStartPosition.CenterParent;
			return form.ShowDialog() == DialogResult.OK;
		}

		/// <summary>Chooses the four border line styles of the selected controls.</summary>
		bool BorderDialog(List<ARControl> sel)
		{
			Border first = sel[0].Border;
			TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2 };
			string[] sides = { "Left", "Top", "Right", "Bottom" };
			BorderLineStyle[] current = { first.LeftStyle, first.TopStyle, first.RightStyle, first.BottomStyle };
			ComboBox[] boxes = new ComboBox[4];
			for (int i = 0; i < 4; i++)
			{
				boxes[i] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
				foreach (BorderLineStyle style in Enum.GetValues(typeof(BorderLineStyle))) boxes[i].Items.Add(style);
				boxes[i].SelectedItem = current[i];
				table.Controls.Add(new System.Windows.Forms.Label { Text = sides[i] });
				table.Controls.Add(boxes[i]);
			}
			if (!ShowDialog(new Form { Text = "Borders", Width = 300, Height = 220 }, table)) return false;
			foreach (ARControl c in sel)
			{
				c.Border.LeftStyle = (BorderLineStyle)boxes[0].SelectedItem;
				c.Border.TopStyle = (BorderLineStyle)boxes[1].SelectedItem;
				c.Border.RightStyle = (BorderLineStyle)boxes[2].SelectedItem;
				c.Border.BottomStyle = (BorderLineStyle)boxes[3].SelectedItem;
			}
			return true;
		}

		/// <summary>Edits paper size, orientation and margins (inches) in a property grid.</summary>
		bool PageSetupDialog()
		{
			PropertyGrid grid = new PropertyGrid { SelectedObject = m_Report.PageSettings, ToolbarVisible = false };
			return ShowDialog(new Form { Text = "Page Setup", Width = 360, Height = 360 }, grid);
		}

		void OpenReportFile()
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Report layouts (*.rpx)|*.rpx|All files (*.*)|*.*" })
			{
				if (dialog.ShowDialog() != DialogResult.OK) return;
				using (FileStream stream = File.OpenRead(dialog.FileName))
					LoadReport(stream);
				IsDirty = true;
				if (LayoutChanged != null) LayoutChanged(this, new LayoutChangedArgs());
			}
		}

		#endregion
	}
}
