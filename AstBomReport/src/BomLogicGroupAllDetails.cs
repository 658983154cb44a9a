/*
 * Group that writes no summary elements of its own, because its writeGroupAttributes override is
 * empty.
 */
using System.Xml;

namespace AstBomReport
{
    public class BomLogicGroupAllDetails : BomLogicGroup
    {
        #region Constructor

        public BomLogicGroupAllDetails(LogicGroupType nType)
            : base(nType)
        {
        }
        #endregion

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            
        }
    
    }
}
