// Stand-in for the reporting library: the members the bill of materials needs that the rest of
// this stand-in does not hold yet: the designer's headless use (load a layout into a report).
namespace DataDynamics.ActiveReports.Design
{
    public partial class Designer : System.Windows.Forms.UserControl
    {
        ActiveReport3 m_Report = new ActiveReport3();
        public ActiveReport3 Report { get { return m_Report; } }
        public void NewReport() { m_Report = new ActiveReport3(); }
        public void LoadReport(System.IO.Stream stream) { m_Report.LoadLayout(stream); }
    }
}
