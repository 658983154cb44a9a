/*
 * Group for one compound beam whose child items are summed into it. calculateQuantitiesForItems
 * first multiplies each item's main part quantity by the beam's ExplicitQuantity and then runs the
 * base step. addChildrenValues sums the items into per-beam unit values and overall totals, and
 * writeGroupAttributes writes the beam's identity together with those sums. The CompoundBeam
 * property must be set before these three methods run, since each of them reads it.
 */
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    public class BomLogicGroupCompoundBeam : BomLogicGroup
    {
        #region Fields

        private BomCompoundBeamItem m_myItem;        

        #endregion Fields

        #region Constructor

        public BomLogicGroupCompoundBeam(LogicGroupType nType)
            : base(nType)
        {            
        }        
        #endregion

        #region Properties

        public BomCompoundBeamItem CompoundBeam
        {
            get { return m_myItem; }
            set { m_myItem = value; }
        }
        #endregion Properties

        #region Methods

        public override void addChildrenValues()
        {
            for (int i = 0; i < childItems.Count; i++)
            {	
                BomLogicItem item = (BomLogicItem)childItems[i];                
                // Each unit value divides an item's total by the beam's ExplicitQuantity, so that
                // value must be nonzero. Example: item total weights 40 and 20 with
                // ExplicitQuantity 2 add 30 to the unit weight.
                m_dfUnitWeight += item.m_dfTotalWeight / m_myItem.ExplicitQuantity;
                m_dfUnitExactWeight += item.m_dfTotalExactWeight / m_myItem.ExplicitQuantity;
                m_dfUnitPaint += item.m_dfTotalPaint / m_myItem.ExplicitQuantity;
                m_dfUnitPrice += item.m_dfTotalPrice / m_myItem.ExplicitQuantity;
                // The unit amount adds the item quantities as they are, with no division.
                m_nUnitAmount += item.m_nQuantity;

                // Totals add the items' group figures, not the item totals used for the unit
                // values above.
                m_dfTotalWeight += item.m_dfGroupWeight;
                m_dfTotalExactWeight += item.m_dfGroupExactWeight;
                m_dfTotalPaint += item.m_dfGroupPaint;
                m_dfTotalPrice += item.m_dfGroupPrice;
                m_nTotalAmount += item.m_nGroupQuantity;

                // Length, area and saw length are summed here, but this class's
                // writeGroupAttributes does not write them.
                m_SLength += item.m_GroupLength;
                m_SArea += item.m_GroupArea;
                m_SSawLength += item.m_GroupSawLength;
            }            
        }

        public override void calculateQuantitiesForItems()
        {
            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];
                // Scaled before the base call, so the base step sees the per-beam count. Example:
                // main part quantity 2 with ExplicitQuantity 3 becomes 6.
                item.m_nMainPartQuantity *= m_myItem.ExplicitQuantity;
            }

            base.calculateQuantitiesForItems();
        }

        /// <summary>
        /// Empty override, so no child items are removed from a compound beam group.
        /// </summary>
        public override void removeUnnecessaryItems()
        {
            
        }

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            writer.WriteElementString("MName", m_strClassName);
            writer.WriteElementString("MNote", "");
            writer.WriteElementString("MId", m_myItem.MainPartId);
            writer.WriteElementString("MGroup", m_myItem.Id);
            writer.WriteElementString("MClass", m_strClassName);
            // MTOC joins the beam number and the class name with a hyphen; for example, number 12
            // and class Beam give 12-Beam.
            string strTOC = m_myItem.Num;
            strTOC += "-";
            strTOC += m_strClassName;
            writer.WriteElementString("MTOC", strTOC);
            writer.WriteElementString("MNum", m_myItem.Num);
            // Example: ExplicitQuantity 3 and main part quantity 2 write 6.
            writer.WriteElementString("MQuantity", (m_myItem.ExplicitQuantity * m_myItem.GetMainpartQuantity()).ToString());


            writer.WriteElementString("MUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfUnitWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfUnitExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfUnitPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitAmount", m_nUnitAmount.ToString());
            writer.WriteElementString("MTotalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfTotalPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalAmount", m_nTotalAmount.ToString());
            writer.WriteElementString("MUnitPrice", m_dfUnitPrice.ToString());
            writer.WriteElementString("MTotalPrice", m_dfTotalPrice.ToString());
        }
        #endregion Methods
    }
}
