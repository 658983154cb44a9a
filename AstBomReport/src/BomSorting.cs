using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// The sort keys of a template: //ReportType/Sorting (items) or //ReportType/MPSorting (main
    /// parts), each &lt;Sort key="IPNum" dir="Up|Down"/&gt;. The first key's direction is the
    /// direction of the whole sort; the sort types are set when the sort strings are built.
    /// </summary>
    public class BomSorting
    {
        public string[] Sort = new string[0];
        public eSortType[] SortType = new eSortType[0];
        public eSortingDirection direction = eSortingDirection.kUp;

        public BomSorting(string templateXml, bool mainPartSorting)
        {
            if (string.IsNullOrEmpty(templateXml))
                return;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(templateXml);
            XmlNodeList keys = xmlDoc.SelectNodes(mainPartSorting ? "//ReportType/MPSorting/Sort" : "//ReportType/Sorting/Sort");
            Sort = new string[keys.Count];
            SortType = new eSortType[keys.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                XmlAttribute attr = BomUtils.FindAttributeByName(keys[i].Attributes, "key");
                Sort[i] = attr == null ? "" : attr.Value;
                attr = BomUtils.FindAttributeByName(keys[i].Attributes, "dir");
                if (i == 0 && attr != null && attr.Value == "Down")
                    direction = eSortingDirection.kDown;
            }
        }
    }
}
