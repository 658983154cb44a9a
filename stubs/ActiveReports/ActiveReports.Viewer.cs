// Stand-in for the reporting library's viewer control (DataDynamics.ActiveReports.Viewer): a toolbar to
// turn pages, a table of contents of the bookmarks, and the current page drawn plainly.
namespace DataDynamics.ActiveReports.Viewer
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using DataDynamics.ActiveReports.Document;

	public enum ViewType { Normal, MultiPage, Continuous }

	/// <summary>The page area: draws the viewer's current page.</summary>
	public partial class ReportViewer : Panel
	{
		readonly Viewer m_Viewer;
		int m_CurrentPage;

		internal ReportViewer(Viewer viewer)
		{
			m_Viewer = viewer;
			DoubleBuffered = true;
			AutoScroll = true;
		}

		/// <summary>0-based index of the page shown.</summary>
		public int CurrentPage
		{
			get { return m_CurrentPage; }
			set { m_CurrentPage = value; m_Viewer.ShowPageNumber(); Invalidate(); }
		}
		public int MultiplePageCols { get; set; }
		public int MultiplePageRows { get; set; }
		/// <summary>
		/// ViewType and the MultiplePageCols and MultiplePageRows settings are only stored in this
		/// stub: OnPaint always draws the single current page. The library's viewer uses them to
		/// lay out several pages at once in MultiPage mode.
		/// </summary>
		public ViewType ViewType { get; set; }
		/// <summary>Screen pixels per inch of paper.</summary>
		public float Zoom { get; set; } = 96;

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Document document = m_Viewer.Document;
			if (document == null || m_CurrentPage < 0 || m_CurrentPage >= document.Pages.Count) return;
			Page page = document.Pages[m_CurrentPage];
			AutoScrollMinSize = new Size((int)(page.Width * Zoom) + 20, (int)(page.Height * Zoom) + 20);
			e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			e.Graphics.DrawRectangle(Pens.Gray, 9, 9, page.Width * Zoom + 1, page.Height * Zoom + 1);
			page.Draw(e.Graphics, new RectangleF(10, 10, page.Width * Zoom, page.Height * Zoom));
		}
	}

	/// <summary>The table of contents: one entry per bookmark; choosing one shows its page.</summary>
	public partial class TableOfContents : TreeView
	{
	}

	public partial class Viewer : UserControl
	{
		Document m_Document;
		readonly ReportViewer m_ReportViewer;
		readonly TableOfContents m_TableOfContents = new TableOfContents();
		readonly ToolStrip m_Toolbar = new ToolStrip();
		readonly ToolStripLabel m_PageLabel = new ToolStripLabel();

		public Viewer()
		{
			m_ReportViewer = new ReportViewer(this);
			m_ReportViewer.Dock = DockStyle.Fill;
			m_TableOfContents.Dock = DockStyle.Left;
			m_TableOfContents.Visible = false;
			m_TableOfContents.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				if (e.Node != null && e.Node.Tag is int) m_ReportViewer.CurrentPage = (int)e.Node.Tag - 1;
			};
			m_Toolbar.Dock = DockStyle.Top;
			m_Toolbar.Items.Add(new ToolStripButton("Contents", null, delegate { m_TableOfContents.Visible = !m_TableOfContents.Visible; }));
			m_Toolbar.Items.Add(new ToolStripButton("|<", null, delegate { Turn(-int.MaxValue); }));
			m_Toolbar.Items.Add(new ToolStripButton("<", null, delegate { Turn(-1); }));
			m_Toolbar.Items.Add(m_PageLabel);
			m_Toolbar.Items.Add(new ToolStripButton(">", null, delegate { Turn(1); }));
			m_Toolbar.Items.Add(new ToolStripButton(">|", null, delegate { Turn(int.MaxValue); }));
			m_Toolbar.Items.Add(new ToolStripButton("+", null, delegate { m_ReportViewer.Zoom *= 1.25F; m_ReportViewer.Invalidate(); }));
			m_Toolbar.Items.Add(new ToolStripButton("-", null, delegate { m_ReportViewer.Zoom /= 1.25F; m_ReportViewer.Invalidate(); }));
			Controls.Add(m_ReportViewer);
			Controls.Add(m_TableOfContents);
			Controls.Add(m_Toolbar);
		}

		public Document Document
		{
			get { return m_Document; }
			set
			{
				if (m_Document != null) m_Document.Changed -= DocumentChanged;
				m_Document = value;
				if (m_Document != null) m_Document.Changed += DocumentChanged;
				DocumentChanged(this, EventArgs.Empty);
			}
		}

		public ReportViewer ReportViewer { get { return m_ReportViewer; } }
		public TableOfContents TableOfContents { get { return m_TableOfContents; } }
		public ToolStrip Toolbar { get { return m_Toolbar; } }
		/// <summary>Longest bookmark text shown in the table of contents.</summary>
		public int TabTitleLength { get; set; } = 35;

		void DocumentChanged(object sender, EventArgs e)
		{
			m_TableOfContents.Nodes.Clear();
			if (m_Document != null)
				foreach (Bookmark b in m_Document.Bookmarks)
				{
					string label = b.Label.Length > TabTitleLength ? b.Label.Substring(0, TabTitleLength) : b.Label;
					m_TableOfContents.Nodes.Add(new TreeNode(label) { Tag = b.PageNumber });
				}
			m_TableOfContents.Visible = m_TableOfContents.Nodes.Count > 0;
			m_ReportViewer.CurrentPage = 0;
		}

		void Turn(int by)
		{
			if (m_Document == null || m_Document.Pages.Count == 0) return;
			long page = (long)m_ReportViewer.CurrentPage + by;
			m_ReportViewer.CurrentPage = (int)Math.Max(0, Math.Min(m_Document.Pages.Count - 1, page));
		}

		internal void ShowPageNumber()
		{
			int count = m_Document == null ? 0 : m_Document.Pages.Count;
			m_PageLabel.Text = (count == 0 ? 0 : m_ReportViewer.CurrentPage + 1) + " / " + count;
		}
	}
}
