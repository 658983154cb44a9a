// Stand-in for the host's report-document library (AstDocReport): the status a report paragraph
// carries, which the joint-design reports write next to each line.
namespace AstDocReport
{
    public enum ParagraphStatus { NoStatus = 0, eOK = 1, eFail = 2 }
}
