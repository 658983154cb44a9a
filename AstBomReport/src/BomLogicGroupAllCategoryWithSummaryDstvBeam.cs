/*
 * Beam variant of the summary group that adds the summed length and saw length, in distance units,
 * after the base summary elements.
 */
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    public class BomLogicGroupAllCategoryWithSummaryDstvBeam : BomLogicGroupAllCategoryWithSummaryDstv
    {
        #region Constructor

        public BomLogicGroupAllCategoryWithSummaryDstvBeam(LogicGroupType nType)
            : base(nType)
        {
            
        }
        #endregion
         public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            base.writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);

            // Written after the base call, so SLength and SSawLength follow MTotalPrice in the
            // output.
            writer.WriteElementString("SLength", bomUnits.astUnitOfDistance.getDisplayString(m_SLength, bomUnits.TrimLastZeros));
            writer.WriteElementString("SSawLength", bomUnits.astUnitOfDistance.getDisplayString(m_SSawLength, bomUnits.TrimLastZeros));

        }
    }
}
