/*
 * Drawing group whose only attribute is MTOC with the class name. It skips the base call, so no
 * drawing data is written and the drawing need not be set.
 */
using System.Xml;

namespace AstBomReport
{
    public class BomLogicGroupDetailDrawingsForObject : BomLogicGroupDetailDrawing
    {
        #region Constructor

        public BomLogicGroupDetailDrawingsForObject(LogicGroupType nType)
            :base(nType)
        {
            
        }
       
        #endregion

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
         {
             writer.WriteElementString("MTOC", m_strClassName);
         }
    }
}
