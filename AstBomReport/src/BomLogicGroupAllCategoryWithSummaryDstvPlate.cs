/*
 * Plate variant of the summary group that appends the summed area, in area units, as SArea after
 * all base summary elements.
 */
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    public class BomLogicGroupAllCategoryWithSummaryDstvPlate : BomLogicGroupAllCategoryWithSummaryDstv
    {
        // constructor
        public BomLogicGroupAllCategoryWithSummaryDstvPlate(LogicGroupType nType)
            : base(nType)
        {
            
        }

         public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);
            // Comes after the base call, so it follows MTotalPrice.
            writer.WriteElementString("SArea", bomUnits.astUnitOfArea.getDisplayString(m_SArea, bomUnits.TrimLastZeros));
        }
    }
}
