/*
 * Turns one raw BomItem into a report row that carries per-piece, total and group figures, and
 * publishes that row as XML elements or as a named attribute set. createLogicItem chooses a
 * subclass from the item's steel object type, and createLogicItems does the same for a whole
 * array. Each row then needs its calls in this order: calculateQuantities, then calculateValues,
 * then optionally cumulate into another row, then evaluateTokens, then writeXml. fillAttributes
 * supplies the named values that evaluateTokens resolves mapping templates against. The results
 * are kept in m_EvaluatedMappingAttrs and written after the fixed elements by writeXml.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    /// <summary>
    /// Summary description for BomLogicItem.
    /// </summary>
    public class BomLogicItem
    {
        /// <summary>
        /// Set once in the constructor from the value createLogicItem mapped, and returned
        /// unchanged by getType.
        /// </summary>
        private LogicItemType m_nType;
        public BomItem m_myItem;
        /// <summary>
        /// Starts empty and is filled only by evaluateTokens, keyed by mapping name. writeXml emits
        /// every entry after its fixed elements.
        /// </summary>
        protected BomLogicAttributeSet m_EvaluatedMappingAttrs;

        /// <summary>
        /// Multiplier that turns the row's quantity into the group quantity in calculateQuantities.
        /// cumulate never adds to it.
        /// </summary>
        public long m_nMainPartQuantity;
        public long m_nQuantity;
        /// <summary>
        /// Zero means no explicit quantity was given; calculateQuantities then falls back to
        /// m_nQuantity.
        /// </summary>
        public long m_nExplicitQuantity;
        /// <summary>
        /// Stays 0 until calculateQuantities runs, so calling calculateValues first leaves every
        /// group figure at 0.
        /// </summary>
        public long m_nGroupQuantity;
        /// <summary>
        /// The per-piece values copied from the BomItem are the factors for the total and group
        /// figures below.
        /// </summary>
        public double m_dfWeight;
        public double m_dfExactWeight;
        public double m_dfPaint;
        /// <summary>
        /// Totals are per-piece values times m_nExplicitQuantity, set by calculateValues and summed
        /// by cumulate.
        /// </summary>
        public double m_dfTotalWeight;
        public double m_dfTotalExactWeight;
        public double m_dfTotalPaint;
        /// <summary>
        /// Group figures are per-piece values times m_nGroupQuantity.
        /// </summary>
        public double m_dfGroupWeight;
        public double m_dfGroupExactWeight;
        public double m_dfGroupPaint;
        public double m_dfPrice;
        public double m_dfTotalPrice;
        public double m_dfGroupPrice;
        /// <summary>
        /// The base class starts area and saw length at 0; a subclass may set them
        /// (BomLogicItemBeam sets m_sawLength), otherwise the matching group figure stays 0.
        /// </summary>
        public double m_length;
        public double m_area;
        public double m_sawLength;
        public double m_GroupLength;
        public double m_GroupArea;
        public double m_GroupSawLength;

        /// <summary>
        /// Copies only per-piece values and raw quantities from the item. All derived figures start
        /// at zero until calculateQuantities and calculateValues are called.
        /// </summary>
        public BomLogicItem(LogicItemType nType, BomItem bomItem)
        {
            m_nType = nType;
            m_myItem = bomItem;
            m_EvaluatedMappingAttrs = new BomLogicAttributeSet();

            m_nQuantity = bomItem.Quantity;
            m_nExplicitQuantity = bomItem.ExplicitQuantity;
            m_nMainPartQuantity = bomItem.GetMainpartQuantity();
            m_dfWeight = bomItem.UnitWeight;
            m_dfExactWeight = bomItem.UnitExactWeight;
            m_dfPaint = bomItem.UnitPaint;
            m_dfPrice = bomItem.Price;
            m_length = bomItem.Length;
            m_area = 0;
            m_sawLength = 0;
            m_nGroupQuantity = 0;
            m_dfTotalWeight = 0.0;
            m_dfTotalExactWeight = 0.0;
            m_dfGroupWeight = 0.0;
            m_dfGroupExactWeight = 0.0;
            m_dfTotalPaint = 0.0;
            m_dfGroupPaint = 0.0;
            m_dfTotalPrice = 0.0;
            m_dfGroupPrice = 0.0;
            m_GroupLength = 0;
            m_GroupArea = 0;
            m_GroupSawLength = 0;
        }

        public LogicItemType getType()
        {
            return m_nType;
        }

        public BomItem getItem()
        {
            return m_myItem;
        }

        /// <summary>
        /// Recomputes every total and group figure from the per-piece values, overwriting earlier
        /// results, including any sums made by cumulate. Example: weight 10, explicit quantity 3,
        /// group quantity 6 gives total weight 30 and group weight 60.
        /// </summary>
        public void calculateValues()
        {
            m_dfTotalWeight = m_dfWeight * m_nExplicitQuantity;
            m_dfTotalExactWeight = m_dfExactWeight * m_nExplicitQuantity;
            m_dfTotalPaint = m_dfPaint * m_nExplicitQuantity;
            m_dfTotalPrice = m_dfPrice * m_nExplicitQuantity;
            m_dfGroupWeight = m_dfWeight * m_nGroupQuantity;
            m_dfGroupExactWeight = m_dfExactWeight * m_nGroupQuantity;
            m_dfGroupPaint = m_dfPaint * m_nGroupQuantity;
            m_dfGroupPrice = m_dfPrice * m_nGroupQuantity;
            m_GroupLength = m_length * m_nGroupQuantity;
            m_GroupArea = m_area * m_nGroupQuantity;
            m_GroupSawLength = m_sawLength * m_nGroupQuantity;
        }

        /// <summary>
        /// Settles the quantity fields before calculateValues uses them. Example: Quantity 3,
        /// ExplicitQuantity 0, main part quantity 2 gives explicit quantity 3, quantity 3 and group
        /// quantity 6. With ExplicitQuantity 5 instead, quantity becomes 5 and group quantity 10.
        /// </summary>
        public virtual void calculateQuantities()
        {
            if (0 == m_nExplicitQuantity)
            {
                m_nExplicitQuantity = m_nQuantity;
            }
            m_nQuantity = m_nExplicitQuantity;
            m_nGroupQuantity = m_nQuantity * m_nMainPartQuantity;
        }

        /// <summary>
        /// Adds another row's quantities, totals and group figures into this one. Per-piece values,
        /// length, area, saw length and the main part quantity keep this row's own values. A later
        /// calculateValues call would overwrite the sums.
        /// </summary>
        public virtual void cumulate(BomLogicItem other)
        {
            m_dfTotalWeight += other.m_dfTotalWeight;
            m_dfTotalExactWeight += other.m_dfTotalExactWeight;
            m_dfTotalPaint += other.m_dfTotalPaint;
            m_dfTotalPrice += other.m_dfTotalPrice;

            m_nQuantity += other.m_nQuantity;
            m_nExplicitQuantity += other.m_nExplicitQuantity;
            m_nGroupQuantity += other.m_nGroupQuantity;
            m_dfGroupWeight += other.m_dfGroupWeight;
            m_dfGroupExactWeight += other.m_dfGroupExactWeight;
            m_dfGroupPaint += other.m_dfGroupPaint;
            m_dfGroupPrice += other.m_dfGroupPrice;
            m_GroupLength += other.m_GroupLength;
            m_GroupArea += other.m_GroupArea;
            m_GroupSawLength += other.m_GroupSawLength;
        }

        /// <summary>
        /// Writes the item's identity, descriptive fields and computed figures as child elements at
        /// the writer's current position. Subclasses call this first and then append their own
        /// elements.
        /// </summary>
        public virtual void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            writer.WriteElementString("id", m_myItem.Id);
            writer.WriteElementString("IName", m_myItem.Name);
            writer.WriteElementString("IClass", m_myItem.ItemClass);
            writer.WriteElementString("INum", m_myItem.Num);
            writer.WriteElementString("IPNum", m_myItem.NumP);
            writer.WriteElementString("IElementID", getElementIDList());
            // Writes exactly ten user attribute elements, IUserAttr1 to IUserAttr10, each possibly
            // empty.
            for (int nUser = 1; nUser <= 10; ++nUser)
            {
                string strUserName = "IUserAttr" + nUser.ToString();
                writer.WriteElementString(strUserName, getUserAttrList(nUser));
            }
            writer.WriteElementString("INc", m_myItem.NCFile);
            writer.WriteElementString("IMainPartNum", m_myItem.MainPartNum);
            writer.WriteElementString("DStV", m_myItem.DStV);
            // Length is read from the item itself rather than from m_length. Distance, area and
            // weight values pass through the unit formatter, which is given the trim flag.
            writer.WriteElementString("ILength", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.Length, bomUnits.TrimLastZeros));
            writer.WriteElementString("IMaterial", m_myItem.MaterialName);
            writer.WriteElementString("IHoles", m_myItem.NumHoles.ToString());
            writer.WriteElementString("IPaintMetre", bomUnits.astUnitOfArea.getDisplayString(m_myItem.UnitPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("IUnitPaint", bomUnits.astUnitOfArea.getDisplayString(m_myItem.UnitPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("ICoating", m_myItem.CoatingName);
            writer.WriteElementString("IAnnotation", m_myItem.Annotation);
            writer.WriteElementString("IRole", m_myItem.RoleName);
            writer.WriteElementString("ICommodity", m_myItem.Commodity);
            writer.WriteElementString("IDenotation", m_myItem.Denotation);
            writer.WriteElementString("ISupplier", m_myItem.Supplier);
            writer.WriteElementString("IQuantity", m_nQuantity.ToString());
            writer.WriteElementString("IGlobalQuantity", m_nGroupQuantity.ToString());
            writer.WriteElementString("IWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("ITotalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("ITotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IGlobalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfGroupWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IGlobalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfGroupExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("ITotalPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfTotalPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("IPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("IGlobalPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfGroupPaint, bomUnits.TrimLastZeros));
            // Prices are written as plain double.ToString text with no unit formatting, so the
            // current culture decides the decimal separator.
            writer.WriteElementString("IPrice", m_dfPrice.ToString());
            writer.WriteElementString("ITotalPrice", m_dfTotalPrice.ToString());
            writer.WriteElementString("IGlobalPrice", m_dfGroupPrice.ToString());
            writer.WriteElementString("IExternal1", m_myItem.External[0]);
            writer.WriteElementString("IExternal2", m_myItem.External[1]);
            writer.WriteElementString("IExternal3", m_myItem.External[2]);
            writer.WriteElementString("IExternal4", m_myItem.External[3]);
            writer.WriteElementString("ICoatingOutside", m_myItem.coatingOutside);
            writer.WriteElementString("ICoatingInside", m_myItem.coatingInside);
            writer.WriteElementString("INumberOfBolts", m_myItem.unitNumberOfBolts.ToString());

			// Appends the results of evaluateTokens. '#' is replaced because XML element names
			// cannot contain it.
			foreach (KeyValuePair<string, object> kvp in m_EvaluatedMappingAttrs.getDictionary())
			{
				writer.WriteElementString(kvp.Key.Replace("#", "XXX"), kvp.Value.ToString());
			}
        }


        /// <summary>
        /// Fills the set with values named like writeXml's elements, so mapping templates can refer
        /// to them. IExactWeight and the External and coating fields are not included.
        /// </summary>
        public virtual void fillAttributes(ref BomLogicAttributeSet attrSet, ref BomUnits bomUnits)
        {
            attrSet.AddAttr("id", m_myItem.Id);
            attrSet.AddAttr("IName", m_myItem.Name);
            attrSet.AddAttr("IClass", m_myItem.ItemClass);
            attrSet.AddAttr("INum", m_myItem.Num);
            attrSet.AddAttr("IPNum", m_myItem.NumP);
            attrSet.AddAttr("IElementID", getElementIDList());
            for (int nUser = 1; nUser <= 10; ++nUser)
            {
                string strUserName = "IUserAttr" + nUser.ToString();
                attrSet.AddAttr(strUserName, getUserAttrList(nUser));
            }
            attrSet.AddAttr("INc", m_myItem.NCFile);
            attrSet.AddAttr("IMainPartNum", m_myItem.MainPartNum);
            attrSet.AddAttr("DStV", m_myItem.DStV);
            attrSet.AddAttr("ILength", bomUnits.astUnitOfDistance.getDisplayString(m_myItem.Length, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IMaterial", m_myItem.MaterialName);
            // Counts and prices go in as boxed numbers, unlike the formatted strings used for the
            // other measures.
            attrSet.AddAttr("IHoles", (object)m_myItem.NumHoles);
            attrSet.AddAttr("IPaintMetre", bomUnits.astUnitOfArea.getDisplayString(m_myItem.UnitPaint, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IUnitPaint", bomUnits.astUnitOfArea.getDisplayString(m_myItem.UnitPaint, bomUnits.TrimLastZeros));
            attrSet.AddAttr("ICoating", m_myItem.CoatingName);
            attrSet.AddAttr("IAnnotation", m_myItem.Annotation);
            attrSet.AddAttr("IRole", m_myItem.RoleName);
            attrSet.AddAttr("ICommodity", m_myItem.Commodity);
            attrSet.AddAttr("IDenotation", m_myItem.Denotation);
            attrSet.AddAttr("ISupplier", m_myItem.Supplier);
            attrSet.AddAttr("IQuantity", (object)m_nQuantity);
            attrSet.AddAttr("IGlobalQuantity", (object)m_nGroupQuantity);
            attrSet.AddAttr("IWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfExactWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("ITotalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("ITotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalExactWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IGlobalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfGroupWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IGlobalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfGroupExactWeight, bomUnits.TrimLastZeros));
            attrSet.AddAttr("ITotalPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfTotalPaint, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfPaint, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IGlobalPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfGroupPaint, bomUnits.TrimLastZeros));
            attrSet.AddAttr("IPrice", (object)m_dfPrice);
            attrSet.AddAttr("ITotalPrice", (object)m_dfTotalPrice);
            attrSet.AddAttr("IGlobalPrice", (object)m_dfGroupPrice);
        }


        /// <summary>
        /// For each mapping name it looks up a template, evaluates it against this row's attributes
        /// and stores the text if evaluation succeeds. The totals must already be calculated,
        /// because fillAttributes reads them. A null list leaves m_EvaluatedMappingAttrs unchanged.
        /// </summary>
        public virtual void evaluateTokens(string[] mappingList, ref BomUnits bomUnits)
        {
            if(null == mappingList)
                return;

            BomLogicAttributeSetEvaluator setEvaluator = new BomLogicAttributeSetEvaluator();
			
			// A ref argument must have exactly the parameter's type, so the evaluator is passed
			// through a base-typed variable; both names refer to the same object.
			BomLogicAttributeSet attrSet = setEvaluator;
			fillAttributes(ref attrSet, ref bomUnits);

            GenericString generic;
            setEvaluator.FillTokens(out generic);

			for (int i = 0; i < mappingList.Length; i++)
			{
				int nEvalResult = 0;
				object oResult = null;

				// A name with no template value is skipped and adds nothing to the stored
				// attributes.
				string sMapping = TemplateMapping.FindMappingValue(mappingList[i], 0);
				if (null != sMapping)
				{
					StringWrap wrapIn = new StringWrapClass();
                    wrapIn.text = sMapping;
					try
					{
						// create rewrites wrapIn.text in place, and the rewritten text becomes the
						// result. Any SystemException, COM errors included, is swallowed and the
						// mapping is left out.
						generic.create(wrapIn);
						oResult = wrapIn.text;
						nEvalResult = 1;
					}
					catch (System.SystemException)
					{
					}
				}

				// Only successful evaluations are stored, under the mapping name as given.
				if (nEvalResult == 1)
				{
					m_EvaluatedMappingAttrs.AddAttr(mappingList[i], oResult);
				}
			}
        }


		/// <summary>
		/// Joins the item's element IDs with the configured separator, placed only between entries.
		/// Example: "A", "B", "C" with "-" gives "A-B-C". A null array gives an empty string.
		/// </summary>
		public string getElementIDList()
		{
			string sRes = "";

			// The separator is read again from the defaults on each call.
			string sMainpartSeparator = BomDbAccess.ReadDefaultStr("C40_MainpartMarkSeparator");

			if (null != m_myItem.m_ElementID)
			{
				for (int i = 0; i < m_myItem.m_ElementID.Length; i++)
				{
					sRes += m_myItem.m_ElementID[i];
					if (i < (m_myItem.m_ElementID.Length - 1))
					{
						sRes += sMainpartSeparator;
					}
				}
			}

			return sRes;
		}


        /// <summary>
        /// Joins the values of user attribute idx (1-based) with the same separator as element IDs.
        /// It returns an empty string when the list is missing, shorter than idx, or holds null at
        /// that slot.
        /// </summary>
        public string getUserAttrList(int idx)
        {
            string sRes = "";
			if (null != m_myItem.m_userAttr && m_myItem.m_userAttr.Count >= idx)
			{
				string sMainpartSeparator = BomDbAccess.ReadDefaultStr("C40_MainpartMarkSeparator");
				// Each slot of m_userAttr is expected to hold a string array; any other non-null
				// type makes this cast throw InvalidCastException.
				string[] sUserAttrValues = (string[])(m_myItem.m_userAttr[idx - 1]);
				if (null != sUserAttrValues)
				{
					for (int i = 0; i < sUserAttrValues.Length; i++)
					{
						sRes += sUserAttrValues[i];
						if (i < (sUserAttrValues.Length - 1))
						{
							sRes += sMainpartSeparator;
						}
					}
				}
			}

            return sRes;
        }

        /// <summary>
        /// Works in two stages: the item's steel object type is mapped to a LogicItemType, then
        /// that type chooses the subclass to construct. Types with no mapping, kExplodedBolt
        /// included, return null.
        /// </summary>
        public static BomLogicItem createLogicItem(BomItem bomItem)
        {
            BomLogicItem newItem = null;

            LogicItemType nType = LogicItemType.kUnknown;

            switch (bomItem.getType())
            {
                case eSteelObjects.kArticle:
                    nType = LogicItemType.kArticle;
                    break;

                case eSteelObjects.kBeam:
                    nType = LogicItemType.kBeam;
                    break;

                case eSteelObjects.kBentBeam:
                    nType = LogicItemType.kBeamBent;
                    break;

                case eSteelObjects.kCompoundBeam:
                    nType = LogicItemType.kBeamCompound;
                    break;

                // A bolt pattern is treated as a shop bolt, the same as an individual shop bolt.
                case eSteelObjects.kBoltPattern:
                    nType = LogicItemType.kBoltShop;
                    break;

                case eSteelObjects.kBoltPatternOnSite:
                    nType = LogicItemType.kBoltSite;
                    break;

                case eSteelObjects.kConnectorPattern:
                    nType = LogicItemType.kConnectorPattern;
                    break;

                case eSteelObjects.kPlate:
                    nType = LogicItemType.kPlate;
                    break;

                case eSteelObjects.kDetailDrawing:
                    nType = LogicItemType.kDetailDrawing;
                    break;

                case eSteelObjects.kDetail:
                    nType = LogicItemType.kDetail;
                    break;

                // Nuts, bolts and washers must be BomBoltItem instances; the ShopBolt flag decides
                // between the shop and site rows.
                case eSteelObjects.kNut:
                case eSteelObjects.kBolt:
                case eSteelObjects.kWasher:
                    {
                        BomBoltItem bolt = (BomBoltItem)bomItem;
                        if (bolt.ShopBolt)
                        {
                            nType = LogicItemType.kBoltShop;
                        }
                        else
                        {
                            nType = LogicItemType.kBoltSite;
                        }
                    }
                    break;

                case eSteelObjects.kExplodedBolt:
                    break;
            }
            
            if (LogicItemType.kUnknown != nType)
            {
                switch (nType)
                {
                    case LogicItemType.kArticle:
                        newItem = new BomLogicItemArticle(nType, bomItem);
                        break;

                    case LogicItemType.kBeam:
                        newItem = new BomLogicItemBeam(nType, bomItem);
                        break;

                    case LogicItemType.kBeamBent:
                        newItem = new BomLogicItemBeamBent(nType, bomItem);
                        break;

                    case LogicItemType.kBeamCompound:
                        newItem = new BomLogicItemBeamCompound(nType, bomItem);
                        break;

                    case LogicItemType.kBoltShop:
                        newItem = new BomLogicItemBoltShop(nType, bomItem);
                        break;

                    case LogicItemType.kBoltSite:
                        newItem = new BomLogicItemBoltSite(nType, bomItem);
                        break;

                    case LogicItemType.kConnectorPattern:
                        newItem = new BomLogicItemConnectorPattern(nType, bomItem);
                        break;

                    case LogicItemType.kPlate:
                        newItem = new BomLogicItemPlate(nType, bomItem);
                        break;

                    case LogicItemType.kDetailDrawing:
                        newItem = new BomLogicItemDetailDrawing(nType, bomItem);
                        break;

                    case LogicItemType.kDetail:
                        newItem = new BomLogicItemDetail(nType, bomItem);
                        break;
                }
            }

            return newItem;
        }

        /// <summary>
        /// The result has one entry per input, at the same index, including null entries for
        /// unmapped types, so callers must check for null. A null input array throws.
        /// </summary>
        public static BomLogicItem[] createLogicItems(BomItem[] bomItems)
        {
            BomLogicItem[] newItems = new BomLogicItem[0];

            for (int i = 0; i < bomItems.Length; ++i)
            {
                Array.Resize(ref newItems, newItems.Length + 1);
                newItems[newItems.Length - 1] = BomLogicItem.createLogicItem(bomItems[i]);
            }

            return newItems;
        }
    }
}
