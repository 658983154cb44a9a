/*
 * Drawing group that adds MGroup, set to the drawing file name, to the base drawing elements.
 */
using System.Xml;

namespace AstBomReport
{
    public class BomLogicGroupDetailDrawingWithMGroup : BomLogicGroupDetailDrawing
    {
        #region Constructor

        public BomLogicGroupDetailDrawingWithMGroup(LogicGroupType nType)
            : base(nType)
        {
        }

        #endregion

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // Written before the base call, so MGroup precedes all the drawing elements.
            writer.WriteElementString("MGroup", m_myItem.FileName);
            base.writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);
           
        }
    }
}
