/*
 * Drawing group that follows the base drawing elements with MName and MGroup, both set to the
 * drawing type name.
 */
using System.Xml;

namespace AstBomReport
{
    public class BomLogicGroupDetailDrawingWithSections : BomLogicGroupDetailDrawing
    {
        #region Constructor

        public BomLogicGroupDetailDrawingWithSections(LogicGroupType nType)
            : base(nType)
        {
            
        }
        #endregion

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);
            // Written after the base call, so these elements come after MTOC.
            writer.WriteElementString("MName", m_myItem.DrawingTypeName);
            writer.WriteElementString("MGroup", m_myItem.DrawingTypeName);
        }
    }
}
