/*
 * Builds the report item for one detail drawing from its DetailFile element in the model extract.
 * Each attribute is copied into a field as text, and the three counts are parsed as integers.
 * Every child detail element becomes a BomDetailObject whose parent is this drawing's file name.
 * Missing attributes read as empty strings through Read, so a sparse element still yields a fully
 * filled object.
 */
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// A detail drawing of the extract: &lt;DetailFile name type typeName issueDate revisionMark
    /// revisionDate location number prototype date updateStatus nrMainParts nrSingleParts
    /// nrOverviews&gt; with one &lt;detail name title scale status changedOn type typeName style
    /// process parent mpNum spNum/&gt; per detailed object.
    /// </summary>
    public class BomDetailDrawing : BomItem
    {
        public string FileName;
        public string DrawingType;
        public string DrawingTypeName;
        public string IssueDate;
        public string RevisionMark;
        public string RevisionDate;
        public string FileLocation;
        public string DrawingNumber;
        public string PrototypeName;
        public string FileDate;
        public string UpdateStatus;
        public int nrMainParts;
        public int nrSingleParts;
        public int nrOverviews;
        public BomDetailObject[] DetailObjects;

        public BomDetailDrawing(XmlNode DetailFile)
        {
            m_nType = eSteelObjects.kDetailDrawing;
            FileName = Read(DetailFile, "name");
            Name = FileName;
            DrawingType = Read(DetailFile, "type");
            DrawingTypeName = Read(DetailFile, "typeName");
            IssueDate = Read(DetailFile, "issueDate");
            RevisionMark = Read(DetailFile, "revisionMark");
            RevisionDate = Read(DetailFile, "revisionDate");
            FileLocation = Read(DetailFile, "location");
            DrawingNumber = Read(DetailFile, "number");
            PrototypeName = Read(DetailFile, "prototype");
            FileDate = Read(DetailFile, "date");
            UpdateStatus = Read(DetailFile, "updateStatus");
            // TryParse leaves a count at 0 when the attribute is absent or not an integer, so ""
            // or "n/a" both give 0.
            int.TryParse(Read(DetailFile, "nrMainParts"), out nrMainParts);
            int.TryParse(Read(DetailFile, "nrSingleParts"), out nrSingleParts);
            int.TryParse(Read(DetailFile, "nrOverviews"), out nrOverviews);
            // The drawing counts as one item, both as Quantity and ExplicitQuantity; each detail
            // below does the same.
            Quantity = ExplicitQuantity = 1;

            // SelectNodes("detail") takes only direct children named detail, and the array keeps
            // their document order.
            XmlNodeList details = DetailFile.SelectNodes("detail");
            DetailObjects = new BomDetailObject[details.Count];
            for (int i = 0; i < details.Count; i++)
            {
                BomDetailObject detail = new BomDetailObject();
                detail.DetailName = Read(details[i], "name");
                detail.Name = detail.DetailName;
                detail.Title = Read(details[i], "title");
                detail.DetailScale = Read(details[i], "scale");
                detail.Status = Read(details[i], "status");
                detail.ChangedOn = Read(details[i], "changedOn");
                int type;
                // An absent or non-numeric type parses as 0 before the cast; "1" gives kMainPart
                // and "3" gives kOverview.
                int.TryParse(Read(details[i], "type"), out type);
                detail.DrawingType = (eDrawingType)type;
                detail.DrawingTypeName = Read(details[i], "typeName");
                detail.DrawingStyle = Read(details[i], "style");
                detail.ProcessName = Read(details[i], "process");
                // The parent is taken from this drawing's name attribute, not from anything on the
                // detail element.
                detail.ParentDrawingName = FileName;
                detail.ObjectMPNum = Read(details[i], "mpNum");
                detail.ObjectSPNum = Read(details[i], "spNum");
                detail.Quantity = detail.ExplicitQuantity = 1;
                DetailObjects[i] = detail;
            }
        }

        /// <summary>
        /// Returns the named attribute's value, or "" when FindAttributeByName gives null, so no
        /// field ends up null.
        /// </summary>
        static string Read(XmlNode node, string name)
        {
            XmlAttribute attr = BomUtils.FindAttributeByName(node.Attributes, name);
            return attr == null ? "" : attr.Value;
        }
    }
}
