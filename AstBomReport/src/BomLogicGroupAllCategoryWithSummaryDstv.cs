/*
 * Summary group that scales quantities like the category group and writes its XML as a flat run of
 * summary elements, item elements and nested groups. writeXml skips empty groups and writes
 * writeGroupAttributes straight into the element the caller has open. It then writes each visible
 * item inside its own item element, followed by each child group. The beam and plate subclasses
 * extend writeGroupAttributes, so their extra elements come after these summary elements.
 */
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    public class BomLogicGroupAllCategoryWithSummaryDstv : BomLogicGroup
    {
        // constructor
        public BomLogicGroupAllCategoryWithSummaryDstv(LogicGroupType nType)
            : base(nType)
        {
            
        }

        public override void calculateQuantitiesForItems()
        {
            base.calculateQuantitiesForItems();
            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];
                // Example: quantity 2 with main part quantity 3 becomes 6.
                item.m_nExplicitQuantity *= item.m_nMainPartQuantity;
                item.m_nQuantity *= item.m_nMainPartQuantity;
            }            
        }

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // MName, SSummary, MGroup and MTOC all carry m_strNameForXml, and MNote is written
            // empty.
            writer.WriteElementString("MName", m_strNameForXml);
            writer.WriteElementString("MNote", "");
            writer.WriteElementString("SSummary", m_strNameForXml);
            writer.WriteElementString("MGroup", m_strNameForXml);
            writer.WriteElementString("MClass", m_strClassName);
            writer.WriteElementString("MTOC", m_strNameForXml);
            // Weights and paint are formatted as display strings by the unit objects, using
            // TrimLastZeros. Amounts and prices use plain ToString.
            writer.WriteElementString("MUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfUnitWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfUnitExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfUnitPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfTotalPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitAmount", m_nUnitAmount.ToString());
            writer.WriteElementString("MTotalAmount", m_nTotalAmount.ToString());
            writer.WriteElementString("MUnitPrice", m_dfUnitPrice.ToString());
            writer.WriteElementString("MTotalPrice", m_dfTotalPrice.ToString());

        }

        // methods
        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // A group with no child items or groups writes nothing at all, not even its summary
            // elements.
            if (this.childGroups.Count == 0 && this.childItems.Count == 0)
            {
                return;
            }

            // No start element is opened here, so these elements become children of whatever
            // element the caller has open.
            this.writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);

            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)(childItems[i]);
                // Hidden items are skipped, and each remaining item is wrapped in its own item
                // element.
                if (!item.m_myItem.bHideFromOutput)
                {
                    writer.WriteStartElement("item");
                    item.writeXml(ref writer, ref bomUnits, ref ParentInfo);
                    writer.WriteEndElement();
                }
            }

            for (int i = 0; i < childGroups.Count; i++)
            {
                // Child groups come after all items and write their own structure.
                BomLogicGroup group = (BomLogicGroup)(childGroups[i]);
                group.writeXml(ref writer, ref bomUnits, ref ParentInfo);
            }
        }
    }
}
