/*
 * Assembly-level group that exposes its totals as named tokens, evaluates template mappings
 * against them and writes the results as XML. evaluateTokens fills an evaluator through
 * fillAttributes and runs each assembly-level mapping value through the resulting GenericString.
 * It keeps the successful results in m_EvaluatedMappingAttrs and then recurses into child items
 * and groups. writeGroupAttributes writes the fixed assembly elements followed by those stored
 * results, so evaluateTokens must run before writeXml for the results to appear. writeXml wraps
 * its output in an element named m_strNameForXml only when the assembly level is present, and
 * writes only child groups.
 */
using System.Collections.Generic;
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    public class BomLogicGroupAssembly : BomLogicGroup
    {
        #region Fields
        private string m_assemblyName;
        /// <summary>
        /// Holds the results of evaluateTokens, keyed by mapping name. It is filled only there and
        /// read by writeGroupAttributes.
        /// </summary>
        private BomLogicAttributeSet m_EvaluatedMappingAttrs;
        private
        bool bXslContainsSingleparts;

        #endregion Fields

        #region Constructor

        public BomLogicGroupAssembly(LogicGroupType nType)
            : base(nType)
        {
            // Created up front so writeGroupAttributes can enumerate it even when evaluateTokens
            // never ran.
            m_EvaluatedMappingAttrs = new BomLogicAttributeSet();
            bXslContainsSingleparts = false;            
        }       
        #endregion Constructor

        #region Properties

        public string AssemblyName
        {
            get
            {
                return m_assemblyName;
            }
            set
            {
                m_assemblyName = value;
            }
        }

        public bool bGetSetXslContainsSingleparts
        {
            get
            {
                return bXslContainsSingleparts;
            }
            set
            {
                bXslContainsSingleparts = value;
            }
        }
        #endregion Properties

        #region Methods

        // methods
        public virtual void fillAttributes(
            ref BomLogicAttributeSet attrSet,
            ref BomUnits bomUnits)
        {
            // MAssembly, MTOC and MGroup all carry the assembly name. The weights are the group
            // totals, while MAPaint uses the unit paint.
            attrSet.AddAttr("MAssembly", m_assemblyName);
            attrSet.AddAttr("MAWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MAExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalExactWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("MAPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfUnitPaint, bomUnits.TrimLastZeros));
            // Amount and price are added as raw values rather than display strings.
            attrSet.AddAttr("MAAmount", m_nUnitAmount);
            attrSet.AddAttr("MAMainAmount", m_mainAmount.ToString());
            attrSet.AddAttr("MAPrice", m_dfUnitPrice);
            attrSet.AddAttr("MTOC", m_assemblyName);
            attrSet.AddAttr("MGroup", m_assemblyName);

            // Called last, once all assembly attributes are in the set.
            BomDbAccess.FillEmptyTokens(ref attrSet);
        }

        public override void evaluateTokens(string[] mappingList, ref BomUnits bomUnits)
        {
            // With no mapping list nothing is evaluated, and child items and groups are not
            // visited either.
            if (mappingList != null)
            {
                BomLogicAttributeSetEvaluator evaluator = new BomLogicAttributeSetEvaluator();
                // The evaluator is passed on as a plain attribute set, so fillAttributes adds the
                // assembly tokens to it before FillTokens produces the GenericString.
                BomLogicAttributeSet attrSet = evaluator;
                fillAttributes(ref attrSet, ref bomUnits);

                GenericString generic = null;
                evaluator.FillTokens(out generic);

                for (int i = 0; i < mappingList.Length; i++)
                {
                    int nDecision = 0;
                    object varstrResult = null;
                    // Looks up this mapping's value for the assembly level; a null result skips
                    // the mapping.
                    string strValue = TemplateMapping.FindMappingValue(mappingList[i], (int)TemplateMapping.eParameters.kAssembly);
                    if (strValue != null)
                    {
                        StringWrap sVal = new StringWrap();
                        sVal.text = strValue;
                        try
                        {
                            // create works on the wrapper and the text is read back afterwards, so
                            // the result is whatever create leaves in sVal.text.
                            generic.create(sVal);
                            varstrResult = sVal.text;
                            nDecision = 1;
                        }
                        catch (System.SystemException)
                        {

                        }
                    }

                    // Only mappings that had a value and evaluated without a SystemException are
                    // stored; the rest leave no element.
                    if (nDecision == 1)
                    {
                        // Keyed by the mapping name exactly as listed, including any # characters,
                        // which writeGroupAttributes replaces on output.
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
            // Element order here is the output order. The assembly figures come first, then
            // MGroup, MClass, MName and MTOC, all set to the assembly name.
            writer.WriteElementString("MAssembly", m_assemblyName);
            writer.WriteElementString("MAWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MAExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MAPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfUnitPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MAAmount", m_nUnitAmount.ToString());
            writer.WriteElementString("MAMainAmount", m_mainAmount.ToString());
            writer.WriteElementString("MAPrice", m_dfUnitPrice.ToString());
            writer.WriteElementString("MGroup", m_assemblyName);
            writer.WriteElementString("MClass", m_assemblyName);
            writer.WriteElementString("MName", m_assemblyName);
            writer.WriteElementString("MTOC", m_assemblyName);

            foreach (KeyValuePair<string, object> pair in m_EvaluatedMappingAttrs.getDictionary()) // replace "#" characters since they are not in the xml schema
            {
                // For example, a mapping key "A#B" is written as the element "AXXXB".
                // A value that is null would throw here.
                writer.WriteElementString(pair.Key.Replace("#", "XXX"), pair.Value.ToString());
            }

        }

        public override void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // An assembly with no children writes nothing.
            if (this.childGroups.Count == 0 && this.childItems.Count == 0)
            {
                return;
            }

            // The same condition guards the start element, the attributes and the end element,
            // which keeps the output balanced. Without the assembly level, the item-wrapped child
            // groups go straight into the caller's element.
            if (BomModelExtractRepr.isAssemblyLevelPresent())
            {
                writer.WriteStartElement(m_strNameForXml);
            }

            if (BomModelExtractRepr.isAssemblyLevelPresent())
            {
                this.writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);
            }

            // Only child groups are written, each wrapped in an item element; this method writes
            // nothing for child items.
            for (int i = 0; i < childGroups.Count; i++)
            {
                writer.WriteStartElement("item");
                BomLogicGroup group = (BomLogicGroup)(childGroups[i]);
                group.writeXml(ref writer, ref bomUnits, ref ParentInfo);
                writer.WriteEndElement();
            }

            if (BomModelExtractRepr.isAssemblyLevelPresent())
            {
                writer.WriteEndElement();
            }
        }
        #endregion Methods
    }
}
