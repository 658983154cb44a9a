/*
 * Main part group that holds one main part with its identity strings, emits its figures as tokens
 * for template mapping and writes itself as one XML element. evaluateTokens fills an evaluator
 * through fillAttributes, evaluates each main part mapping, stores the successes in
 * m_EvaluatedMappingAttrs and recurses into children. writeXml opens an element named
 * m_strNameForXml, writes the group attributes, the visible items and the child groups, then
 * closes it. Tokens take their figures from the main part object. The written elements take
 * weights, paint, price and amounts from this group's own summed fields and the assembly figures
 * from parent.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    class BomLogicGroupMp : BomLogicGroup
    {
        #region Fields
        // members
        private string m_strBasePart;
        private string m_strBasePartName;
        private string m_id;
        private string m_num;
        private string m_assembly;
        private long m_quantity;
        private BomMainPart m_myItem;
        /// <summary>
        /// Filled only by evaluateTokens and written after the fixed elements by
        /// writeGroupAttributes.
        /// </summary>
        private BomLogicAttributeSet m_EvaluatedMappingAttrs;

        #endregion Fields

        #region Constructor

        public BomLogicGroupMp(LogicGroupType nType)
            : base(nType)
        {
            // Created here so writeGroupAttributes can enumerate it even when evaluateTokens never
            // ran.
            m_EvaluatedMappingAttrs = new BomLogicAttributeSet();
            m_strBasePart = "";
            m_strBasePartName = "";
            m_id = "";
            m_num = "";
            m_assembly = "";
        }
        #endregion Constructor

        #region Properties

        public BomMainPart MainPart
        {
            get
            {
                return m_myItem;
            }
            set
            {
                m_myItem = value;
            }
        }
        public long Quantity
        {
            get
            {
                return m_quantity;
            }
            set
            {
                m_quantity = value;
                // Also sets the inherited main amount, keeping it equal to Quantity.
                m_mainAmount = value;
            }
        }
        public string Assembly
        {
            get
            {
                return m_assembly;
            }
            set
            {
                m_assembly = value;
            }
        }

        public string Num
        {
            get
            {
                return m_num;
            }
            set
            {
                m_num = value;
            }
        }

        public string BasePart
        {
            get
            {
                return m_strBasePart;
            }
            set
            {
                m_strBasePart = value;
            }
        }

        public string Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public string BasePartName
        {
            get
            {
                return m_strBasePartName;
            }
            set
            {
                m_strBasePartName = value;
            }
        }

        #endregion Properties

        #region Methods

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // A main part group with no child items or groups writes nothing, not even its
            // element.
            if (this.childGroups.Count == 0 && this.childItems.Count == 0)
            {
                return;
            }

            // Unlike the assembly group, this element is always opened, and it is closed at the
            // end of the method.
            writer.WriteStartElement(m_strNameForXml);

            this.writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);

            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)(childItems[i]);
                if (!item.m_myItem.bHideFromOutput)
                {
                    // Items are tagged SItem when the template is structured and item otherwise;
                    // hidden items are skipped.
                    if (BomModelExtractRepr.isTemplateStructured())
                    {
                        writer.WriteStartElement("SItem");
                    }
                    else
                    {
                        writer.WriteStartElement("item");
                    }
                    item.writeXml(ref writer, ref bomUnits, ref ParentInfo);
                    writer.WriteEndElement();
                }
            }

            // Child groups are written after all items, inside this element.
            for (int i = 0; i < childGroups.Count; i++)
            {
                BomLogicGroup group = (BomLogicGroup)(childGroups[i]);
                group.writeXml(ref writer, ref bomUnits, ref ParentInfo);
            }
            writer.WriteEndElement();

        }

        // methods
        public virtual void fillAttributes(
            ref BomLogicAttributeSet attrSet,
            ref BomUnits bomUnits)
        {
            // MName carries the base part name, and MNote is empty.
            attrSet.AddAttr("MName", m_strBasePartName);
            attrSet.AddAttr("MNote", "");
            // The figures from here on come from the main part object, not from this group's
            // summed fields.
            attrSet.AddAttr("MAttachedParts", m_myItem.getAttachedPartsString());
            attrSet.AddAttr("MId", m_id);
            // MGroup joins the id and the assembly with no separator; for example, id 7 and
            // assembly A1 give 7A1.
            attrSet.AddAttr("MGroup", m_id + m_assembly);
            attrSet.AddAttr("MNum", m_myItem.Num);
            // Quantity, amounts and prices go in as raw values, while weights, paint and
            // coordinates go in as display strings in the report units.
            attrSet.AddAttr("MQuantity", m_quantity);
            attrSet.AddAttr("MUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(m_myItem.UnitWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MUnitPaint", bomUnits.astUnitOfArea.getDisplayString(m_myItem.UnitPaint, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MUnitAmount", m_myItem.UnitAmount);
            attrSet.AddAttr("MTotalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_myItem.TotalWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MTotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_myItem.TotalExactWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MTotalPaint", bomUnits.astUnitOfArea.getDisplayString(m_myItem.TotalPaint, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MTotalAmount", m_myItem.TotalAmount);
            attrSet.AddAttr("MUnitPrice", m_myItem.UnitPrice);
            attrSet.AddAttr("MTotalPrice", m_myItem.TotalPrice);
            // MX, MY and MZ are the main part's collision coordinates in distance units.
            attrSet.AddAttr("MX", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.xCollision, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MY", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.yCollision, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MZ", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.zCollision, bomUnits.TrimLastZeros));
            // The token uses the main part's own assembly name, while writeGroupAttributes writes
            // the Assembly property.
            attrSet.AddAttr("MAssembly", m_myItem.AssemblyName);
            // Called once all main part attributes are in the set.
            BomDbAccess.FillEmptyTokens(ref attrSet);
        }

        public override void evaluateTokens(string[] mappingList, ref BomUnits bomUnits)
        {
            // With no mapping list nothing is evaluated, and child items and groups are not
            // visited.
            if (mappingList != null)
            {
                BomLogicAttributeSetEvaluator evaluator = new BomLogicAttributeSetEvaluator();
                // Passed on as a plain attribute set, so fillAttributes adds the main part tokens
                // before FillTokens produces the GenericString.
                BomLogicAttributeSet attrSet = evaluator;
                fillAttributes(ref attrSet, ref bomUnits);

                GenericString generic = null;
                evaluator.FillTokens(out generic);

                for (int i = 0; i < mappingList.Length; i++)
                {
                    int nDecision = 0;
                    object varstrResult = null;
                    // Asks for this mapping's value at the main part level; a null result skips
                    // the mapping.
                    string strValue = TemplateMapping.FindMappingValue(mappingList[i], (int)TemplateMapping.eParameters.kMainPart);
                    if (strValue != null)
                    {
                        StringWrap sVal = new StringWrap();
                        sVal.text = strValue;
                        try
                        {
                            // The result is read back from sVal.text after create has run on the
                            // wrapper.
                            generic.create(sVal);
                            varstrResult = sVal.text;
                            nDecision = 1;
                        }
                        catch( System.SystemException )
                        {

                        }
                    }

                    // Only mappings that were found and evaluated without a SystemException are
                    // stored.
                    if (nDecision == 1)
                    {
                        m_EvaluatedMappingAttrs.AddAttr(mappingList[i], varstrResult);
                    }
                }

                // Child items and groups evaluate the same list against their own tokens.
                for (int i = 0; i < childItems.Count; i++)
                {
                    ((BomLogicItem)childItems[i]).evaluateTokens(mappingList, ref bomUnits);
                }

                for (int i = 0; i < childGroups.Count; i++)
                {
                    ((BomLogicGroup)childGroups[i]).evaluateTokens(mappingList, ref bomUnits);
                }
            }
        }

        public override void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            string strTOC = "";
            int i;
            for (i = 0; i < childItems.Count; i++)
            {	
                strTOC += (((BomLogicItem)childItems[i]).m_myItem.Num);
                if (i < childItems.Count - 1)
                {
                    strTOC += ",";						
                }
            }

            // MTOC is the number, a hyphen and the base part name; for example, number 12 and name
            // Plate give 12-Plate.
            string strNum = m_num;
            strNum += "-"; 
            strNum += m_strBasePartName;

            // Element order here is the output order, ending with the evaluated mappings.
            writer.WriteElementString("MName", m_strBasePartName);
            writer.WriteElementString("MNote", "");
            // MClass repeats the base part name. MNum and MAssembly come from this group's Num and
            // Assembly properties rather than from the main part.
            writer.WriteElementString("MAttachedParts", m_myItem.getAttachedPartsString());
            writer.WriteElementString("MId", m_id);
            writer.WriteElementString("MGroup", m_id + m_assembly);
            writer.WriteElementString("MClass", m_strBasePartName);
            writer.WriteElementString("MTOC", strNum);
            writer.WriteElementString("MNum", m_num);
            writer.WriteElementString("MQuantity", m_quantity.ToString());
            // Weights, paint, price and amounts come from this group's summed fields.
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
            // The coordinates still come from the main part object, so MainPart must be set before
            // writing.
            writer.WriteElementString("MX", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.xCollision, bomUnits.TrimLastZeros));
            writer.WriteElementString("MY", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.yCollision, bomUnits.TrimLastZeros));
            writer.WriteElementString("MZ", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.zCollision, bomUnits.TrimLastZeros));
            writer.WriteElementString("MAssembly", m_assembly);
            // The MA elements copy the unit values of the group held in parent, so parent must be
            // set before writing.
            writer.WriteElementString("MAWeight", bomUnits.astUnitOfWeight.getDisplayString(parent.m_dfUnitWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MAExactWeight", bomUnits.astUnitOfWeight.getDisplayString(parent.m_dfUnitExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MAPaint", bomUnits.astUnitOfArea.getDisplayString(parent.m_dfUnitPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MAAmount", parent.m_nUnitAmount.ToString());
            writer.WriteElementString("MAPrice", parent.m_dfUnitPrice.ToString());

            foreach(KeyValuePair<string, object> pair in m_EvaluatedMappingAttrs.getDictionary()) // replace "#" characters since they are not in the xml schema
            {
                // Each stored mapping becomes its own element after all the fixed ones, with its
                // result's ToString as the text.
                writer.WriteElementString(pair.Key.Replace("#","XXX"), pair.Value.ToString());
            }
        }
        #endregion Methods
    }
}
