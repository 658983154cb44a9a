// Stand-in for the reporting library's designer control (DataDynamics.ActiveReports.Design): the
// selection a click on the design surface makes, by the name of the section or control clicked,
// for a program that drives the designer as its user does.
namespace DataDynamics.ActiveReports.Design
{
	using System.Collections.Generic;

	public partial class Designer
	{
		/// <summary>Selects the section or control of that name as a click on it does (add: as a Ctrl+click); false when there is none.</summary>
		public bool SelectItem(string name, bool add)
		{
			object hit = m_Report.Sections[name];
			if (hit == null) hit = FindControl(name);
			if (hit == null) return false;
			List<object> items = add ? new List<object>(m_Selection.m_List) : new List<object>();
			if (!items.Contains(hit)) items.Add(hit);
			SetSelection(items);
			return true;
		}
	}
}
