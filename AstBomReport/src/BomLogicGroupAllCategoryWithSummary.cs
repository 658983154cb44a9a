/*
 * Turns a summary category into one subgroup per distinct item Summary text, then writes each
 * subgroup wrapped in its own <Summary> element inside the category's element. createSubGroups
 * must run before writeXml, because it moves every item out of childItems into the subgroups.
 */
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// A category of the summary templates: its items are split into one summary subgroup per
    /// distinct item Summary (the expanded summary kernel), each written inside a &lt;Summary&gt;
    /// element of the category's own.
    /// </summary>
    public class BomLogicGroupAllCategoryWithSummary : BomLogicGroupAllCategory
    {
        public BomLogicGroupAllCategoryWithSummary(LogicGroupType nType)
            : base(nType)
        {
        }

        public override void createSubGroups()
        {
            // The subgroup type follows the category: the beam, bent beam and compound beam
            // categories use the beam variant, plates use the plate variant, and every other
            // category uses the plain one.
            LogicGroupType nSubType = LogicGroupType.kCategAllWithSummaryDstv;
            if (m_nType == LogicGroupType.kCategAllWithSummaryBeams || m_nType == LogicGroupType.kCategAllWithSummaryBentBeams ||
                m_nType == LogicGroupType.kCategAllWithSummaryCompoundBeams)
                nSubType = LogicGroupType.kCategAllWithSummaryDstvBeam;
            else if (m_nType == LogicGroupType.kCategAllWithSummaryPlates)
                nSubType = LogicGroupType.kCategAllWithSummaryDstvPlate;

            // The table maps each Summary text to its subgroup, so subgroups appear in the order
            // their summaries are first met. A null Summary is treated as "", so all such items
            // share one group.
            System.Collections.Hashtable summaries = new System.Collections.Hashtable();
            for (int i = 0; i < childItems.Count; i++)
            {
                // Every child item is assumed to be a BomLogicItem; any other object makes the
                // cast throw.
                BomLogicItem item = (BomLogicItem)childItems[i];
                string strSummary = item.m_myItem.Summary ?? "";
                BomLogicGroup summaryGroup = (BomLogicGroup)summaries[strSummary];
                if (summaryGroup == null)
                {
                    summaryGroup = createGroup(nSubType);
                    summaryGroup.setNameForXml(strSummary);
                    summaries[strSummary] = summaryGroup;
                    AddSubGroup(summaryGroup);
                }
                summaryGroup.AddItem(item);
            }
            // After this the items live only in the subgroups, which is why writeXml writes groups
            // alone.
            childItems.Clear();
        }

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // A category with neither groups nor items writes no element at all.
            if (childGroups.Count == 0 && childItems.Count == 0)
                return;

            writer.WriteStartElement(m_strNameForXml);
            writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);
            // Each subgroup writes its own content inside a separate <Summary> wrapper, all
            // sharing the same units and parent summary object.
            for (int i = 0; i < childGroups.Count; i++)
            {
                writer.WriteStartElement("Summary");
                ((BomLogicGroup)childGroups[i]).writeXml(ref writer, ref bomUnits, ref ParentInfo);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
