/*
 * Builds and processes a tree of bill-of-materials report groups. createAllStructure reads the
 * static collections of BomModelExtractRepr and, depending on the template type, hangs category,
 * assembly, main-part, compound-beam or drawing groups under one top group, each one made by the
 * createGroup factory. groupIdenticalChildren then walks the tree bottom-up, dropping, sorting,
 * merging and sub-grouping items through virtual hooks that subclasses override.
 * calculateValuesForItems asks every item for its quantities and values, and calculateValues adds
 * item and subgroup figures into each group's totals. writeXml and evaluateTokens recurse in the
 * same way, items before subgroups, so the XML nests like the tree.
 */
using System;
using System.Collections;
using System.Xml;
using DSCROOTSCOMLib;

namespace AstBomReport
{
    /// <summary>
    /// Base node of the report tree. It holds child groups and logic items, the names used in XML
    /// output, and running totals that the summing methods here only add to. Subclasses change
    /// grouping, equality and output by overriding the virtual hooks.
    /// </summary>
    public class BomLogicGroup
    {
        /// <summary>
        /// Subgroups in insertion order. Every traversal here handles them after this group's own
        /// items, except in calculateValuesForItems, where they are processed first.
        /// </summary>
        protected ArrayList childGroups;
        /// <summary>
        /// Public, so outside code can add to or remove from it directly, bypassing AddItem.
        /// </summary>
        public ArrayList childItems;
        /// <summary>
        /// Set only by AddSubGroup on the child being added; a root or detached group keeps null.
        /// </summary>
        protected BomLogicGroup parent;

        /// <summary>
        /// Chosen at construction. It picks the default names, decides whether paint is written for
        /// the plain bolt category, and lets the top group be written even when it is empty.
        /// </summary>
        protected LogicGroupType m_nType;
        /// <summary>
        /// Element name that writeXml opens for this group. It stays null for any type the
        /// constructor's switch does not list, unless setNameForXml sets it.
        /// </summary>
        protected string m_strNameForXml;
        /// <summary>
        /// Value written into the MName, MGroup, MClass and MTOC elements. The compound-beam
        /// template replaces it with the compound's name.
        /// </summary>
        protected string m_strClassName;

        /// <summary>
        /// Unit* weight and paint fields receive the items' Total* values in addChildrenValues,
        /// plus the subgroups' Unit* values.
        /// </summary>
        public double m_dfUnitWeight;
        public double m_dfUnitExactWeight;
        public double m_dfUnitPaint;
        /// <summary>
        /// Total* weight and paint fields receive the items' Group* values, plus the subgroups'
        /// Total* values.
        /// </summary>
        public double m_dfTotalWeight;
        public double m_dfTotalExactWeight;
        public double m_dfTotalPaint;
        /// <summary>
        /// Unit price adds item m_dfTotalPrice and total price adds item m_dfGroupPrice. Both are
        /// written with plain ToString, without unit conversion.
        /// </summary>
        public double m_dfUnitPrice;
        public double m_dfTotalPrice;
        /// <summary>
        /// Unit amount adds item m_nQuantity and total amount adds item m_nGroupQuantity.
        /// </summary>
        public long m_nUnitAmount;
        public long m_nTotalAmount;
        /// <summary>
        /// Sums of item group length, group area and group saw length, written by the DSTV summary
        /// subclasses rather than by writeGroupAttributes here.
        /// </summary>
        public double m_SLength;
        public double m_SArea;
        public double m_SSawLength;
        /// <summary>
        /// In this class it only grows through addGroupsValues; addChildrenValues leaves it
        /// unchanged.
        /// </summary>
        public long m_mainAmount;
        /// <summary>
        /// Sum of totalNumberOfBolts over the underlying items, written as MTotalBoltsAmount.
        /// </summary>
        public long m_nAmountBolts;

        //--------------------------------------------------------------
        public BomLogicGroup(LogicGroupType nType)
        {
            // Both lists exist from the start, so the add and traversal methods never need to
            // check them for null.
            childGroups = new ArrayList();
            childItems = new ArrayList();

            parent = null;
            m_nType = nType;

            // Default XML and class names. Category types take their class name from
            // BomDbAccess.SteelObjectNames, indexed by the matching eSteelObjects value; fixed
            // kinds such as the top group, assembly and main part use a literal for both names.
            switch (m_nType)
            {
                case LogicGroupType.kTopGroup:
                    m_strNameForXml = m_strClassName = "report";
                    break;

                case LogicGroupType.kCategAll:
                    m_strNameForXml = m_strClassName = "Global";
                    break;
                case LogicGroupType.kCategAllBeams:
                    m_strNameForXml = "Beams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kBeams];
                    break;
                case LogicGroupType.kCategAllBentBeams:
                    m_strNameForXml = "BentBeams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kBentBeams];
                    break;
                case LogicGroupType.kCategAllCompoundBeams:
                    m_strNameForXml = "CompoundBeams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kCompoundBeams];
                    break;
                case LogicGroupType.kCategAllPlates:
                    m_strNameForXml = "Plates";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kPlates];
                    break;
                case LogicGroupType.kCategAllBolts:
                    m_strNameForXml = "Bolts";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kBolt];
                    break;
                case LogicGroupType.kCategAllArticles:
                    m_strNameForXml = "Articles";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kArticels];
                    break;
                case LogicGroupType.kCategAllConnectorPatterns:
                    m_strNameForXml = "ConnectorPatterns";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kConnectors];
                    break;
                case LogicGroupType.kAssembly:
                    m_strNameForXml = m_strClassName = "Assembly";
                    break;
                case LogicGroupType.kMainPart:
                    m_strNameForXml = m_strClassName = "MainPart";
                    break;
                // The with-summary categories reuse the same XML element names as the plain
                // categories, except bolts and connectors, which get their own names.
                case LogicGroupType.kCategAllWithSummaryBeams:
                    m_strNameForXml = "Beams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kBeams];
                    break;
                case LogicGroupType.kCategAllWithSummaryBentBeams:
                    m_strNameForXml = "BentBeams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kBentBeams];
                    break;
                case LogicGroupType.kCategAllWithSummaryCompoundBeams:
                    m_strNameForXml = "CompoundBeams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kCompoundBeams];
                    break;
                case LogicGroupType.kCategAllWithSummaryPlates:
                    m_strNameForXml = "Plates";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kPlates];
                    break;
                // Plain bolts write an element named Bolts, while the summary bolt category writes
                // BoltPaterns; XML consumers depend on these names as they stand.
                case LogicGroupType.kCategAllWithSummaryBolts:
                    m_strNameForXml = "BoltPaterns";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kBolt];
                    break;
                case LogicGroupType.kCategAllWithSummaryArticles:
                    m_strNameForXml = "Articles";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kArticels];
                    break;
                case LogicGroupType.kCategAllWithSummaryConnectors:
                    m_strNameForXml = "Connectors";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kConnectors];
                    break;
                // Dstv is a literal name, while its beam and plate children take the shared Beams
                // and Plates names.
                case LogicGroupType.kCategAllWithSummaryDstv:
                    m_strNameForXml = m_strClassName = "Dstv";
                    break;
                case LogicGroupType.kCategAllWithSummaryDstvBeam:
                    m_strNameForXml = "Beams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kBeams];
                    break;
                case LogicGroupType.kCategAllWithSummaryDstvPlate:
                    m_strNameForXml = "Plates";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kPlates];
                    break;
                case LogicGroupType.kCategCompoundBeam:
                    m_strNameForXml = "CompoundBeams";
                    m_strClassName = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kCompoundBeams];
                    break;
                // All five drawing types share the name Drawing. Callers such as
                // createAllStructure rename the containers with setNameForXml when they need
                // distinct elements.
                case LogicGroupType.kCategDetailDrawing:
                case LogicGroupType.kCategDetailDrawingsForObject:
                case LogicGroupType.kCategDetailDrawingWithMGroup:
                case LogicGroupType.kCategDetailDrawingWithSections:
                case LogicGroupType.kCategAllDetails:
                    m_strNameForXml = m_strClassName = "Drawing";
                    break;
            }

            // Every total starts at zero, and the summing methods only add to it, so each call to
            // calculateValues adds its figures on top of what is already there.
            m_dfUnitWeight = 0.0;
            m_dfUnitExactWeight = 0.0;
            m_dfUnitPaint = 0.0;
            m_dfTotalWeight = 0.0;
            m_dfTotalExactWeight = 0.0;
            m_dfTotalPaint = 0.0;
            m_dfUnitPrice = 0.0;
            m_dfTotalPrice = 0.0;
            m_nUnitAmount = 0;
            m_nTotalAmount = 0;

            m_SLength = 0;
            m_SArea = 0;
            m_SSawLength = 0;
            m_mainAmount = 0;
            m_nAmountBolts = 0;
        }

        //--------------------------------------------------------------
        public void AddSubGroup(BomLogicGroup childGroup)
        {
            // Neither duplicates nor an existing parent are checked. A group added twice is
            // traversed, summed and written twice, and its parent ends up as the last group that
            // took it.
            childGroups.Add(childGroup);
            childGroup.parent = this;
        }

        //--------------------------------------------------------------
        public void AddItem(BomLogicItem item)
        {
            // No null or duplicate check; a null item would fail later, when the loops cast and
            // dereference it.
            childItems.Add(item);
        }

        //--------------------------------------------------------------
        public void AddItems(BomLogicItem[] items)
        {
            // A null array throws on Length. An empty array adds nothing.
            for (int i = 0; i < items.Length; i++)
                childItems.Add(items[i]);
        }

        //--------------------------------------------------------------
        public ArrayList getGroups()
        {
            // Returns the live list, not a copy, so changes made by the caller alter this group.
            return this.childGroups;
        }

        //--------------------------------------------------------------
        public ArrayList getItems()
        {
            // Same live list as the public childItems field.
            return this.childItems;
        }

        //--------------------------------------------------------------
        public void setNameForXml(string name)
        {
            // Overrides the constructor's default element name; createAllStructure uses it to name
            // the three detail containers.
            m_strNameForXml = name;
        }

        //--------------------------------------------------------------
        public void setNameForClass(string name)
        {
            // Changes only the value written into the four M* name elements, not the element name.
            m_strClassName = name;
        }

        //--------------------------------------------------------------
        public void sortItems()
        {
            // Every item first rebuilds its lexical sort key, so the quicksort that follows
            // compares current keys. The range passed is 0 to Count - 1, so an empty list gives 0
            // to -1.
            for (int i = 0; i < childItems.Count; i++)
            {
                ((BomLogicItem)childItems[i]).m_myItem.BuildLexSortingString();
            }
            // Sorts childItems in place; groupIdenticalChildren calls this before
            // cummulateIdenticalItems, which reads the items' strLexSort arrays.
            BomUtils.QSortBomLogicItems(childItems, 0, childItems.Count - 1);

        }

        //--------------------------------------------------------------
        public void cummulateIdenticalItems()
        {
            // Pairwise merge: for each i, every later j that itemsAreEqual calls equal is folded
            // into item i and removed. Example: [A, B, A2] with A equal to A2; at i=0 the index
            // j=2 matches, A takes A2's figures, and the list becomes [A, B].
            for (int i = 0; i < childItems.Count - 1; i++)
                for (int j = i + 1; j < childItems.Count; j++)
                {
                    BomLogicItem item1 = (BomLogicItem)childItems[i];
                    BomLogicItem item2 = (BomLogicItem)childItems[j];

                    if (itemsAreEqual(item1, item2))
                    {
                        item1.cumulate(item2);
                        childItems.RemoveAt(j);
                        // After RemoveAt the next element moves down to index j, so stepping j
                        // back makes the loop test that element instead of skipping it.
                        j--;
                    }
                }
        }

        //--------------------------------------------------------------
        public void setGroupingMembersForItems()
        {
            // Calls the virtual per-item hook once for every item, in list order.
            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];

                // The item is passed by ref from a local variable, so if an override assigns a
                // different object, childItems still holds the original.
                setGroupingMembersForItem(ref item);
            }
        }

        //--------------------------------------------------------------
        public void addGroupsValues()
        {
            // Each subgroup first recomputes its own totals through calculateValues, which
            // recurses down the tree; its fifteen total fields are then added into this group's
            // fields.
            for (int i = 0; i < childGroups.Count; i++)
            {
                BomLogicGroup group = (BomLogicGroup)childGroups[i];
                group.calculateValues();
                m_dfUnitWeight += group.m_dfUnitWeight;
                m_dfUnitExactWeight += group.m_dfUnitExactWeight;
                m_dfUnitPaint += group.m_dfUnitPaint;
                m_dfTotalWeight += group.m_dfTotalWeight;
                m_dfTotalExactWeight += group.m_dfTotalExactWeight;
                m_dfTotalPaint += group.m_dfTotalPaint;
                m_dfUnitPrice += group.m_dfUnitPrice;
                m_dfTotalPrice += group.m_dfTotalPrice;
                m_nUnitAmount += group.m_nUnitAmount;
                m_nTotalAmount += group.m_nTotalAmount;

                m_SLength += group.m_SLength;
                m_SArea += group.m_SArea;
                m_SSawLength += group.m_SSawLength;
                m_mainAmount += group.m_mainAmount;
                m_nAmountBolts += group.m_nAmountBolts;
            }
        }

        //--------------------------------------------------------------
        public void calculateValuesForItems()
        {
            // Child groups are handled first, so item values in the whole subtree are ready before
            // this level. Then, in order, quantities are computed for this group's items and their
            // values.
            for (int i = 0; i < childGroups.Count; i++)
            {
                BomLogicGroup group = (BomLogicGroup)childGroups[i];

                group.calculateValuesForItems();
            }

            // Quantities must exist before item.calculateValues runs, so these two loops keep this
            // order.
            calculateQuantitiesForItems();

            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];

                item.calculateValues();
            }
        }

        //--------------------------------------------------------------
        public virtual string getPositionNumberToTestIfEqual(BomLogicItem item)
        {
            // Default key for item equality is the item's NumP position number; subclasses can
            // return a different key.
            return item.m_myItem.NumP;
        }

        //--------------------------------------------------------------
        public bool itemsAreEqual(BomLogicItem item1, BomLogicItem item2)
        {
            // Returns false unless a rule below proves the two items identical.
            bool bIsEqual = false;

            // Two bolts are compared only by their attributes. A bolt paired with a non-bolt goes
            // to the position-number path.
            if (item1.m_myItem.isBolt() && item2.m_myItem.isBolt())
            {
                BomBoltItem bolt1 = (BomBoltItem)item1.m_myItem;
                BomBoltItem bolt2 = (BomBoltItem)item2.m_myItem;

                // All seven fields must match exactly, with string and value equality. Position
                // numbers are not compared for bolts.
                bIsEqual = ((bolt1.Name == bolt2.Name) &&
                    (bolt1.SetName == bolt2.SetName) &&
                    (bolt1.Standard == bolt2.Standard) &&
                    (bolt1.Diameter == bolt2.Diameter) &&
                    (bolt1.BoltLength == bolt2.BoltLength) &&
                    (bolt1.MaterialName == bolt2.MaterialName) &&
                    (bolt1.CoatingName == bolt2.CoatingName));
            }
            else
            {
                // Keys come from the virtual getter, so a subclass's choice of key changes which
                // items merge.
                string strPosNumber1 = getPositionNumberToTestIfEqual(item1);
                string strPosNumber2 = getPositionNumberToTestIfEqual(item2);

                // A non-empty key on both sides settles the result. If either one is null or
                // empty, the lexical keys decide instead.
                if (strPosNumber1 != null && strPosNumber2 != null && strPosNumber1.Length > 0 && strPosNumber2.Length > 0)
                {
                    // CompareTo on strings compares with the current culture, not by ordinal.
                    if (strPosNumber1.CompareTo(strPosNumber2) == 0)
                    {
                        bIsEqual = true;
                    }
                }
                else  // let the lexsorting do the job
                {
                    // testing symbols of lexinumber ,but not for compounds, since the mainpart number could be the same but the compounds can differ
                    string[] lex1 = item1.m_myItem.strLexSort;
                    string[] lex2 = item2.m_myItem.strLexSort;

                    // Walks lex1's length, indexing lex2 at the same positions. Positions where
                    // either side is null or empty are skipped, any compared mismatch makes the
                    // result false, and at least one compared match is needed for true. Example:
                    // {"HEA","200",""} against {"HEA","200","S235"} gives true, because the third
                    // slot is skipped.
                    if (lex1 != null && lex2 != null)
                    {
                        for (int i = 0; i < lex1.Length; i++)
                        {
                            if ((lex1[i] != null && lex2[i] != null) && (lex1[i] != "" && lex2[i] != ""))
                                if (lex1[i] == lex2[i])
                                {
                                    bIsEqual = true;
                                }
                                else
                                {
                                    bIsEqual = false;
                                    break;
                                }
                        }
                    }
                }
            }

            // If both arrays are null, or every slot was skipped, the result stays false.
            return bIsEqual;
        }

        //--------------------------------------------------------------
        public void groupIdenticalChildren()
        {
            // Post-order: subgroups are finished first, so their own sub-grouping is done before
            // this level changes its items.
            for (int i = 0; i < childGroups.Count; i++)
            {
                ((BomLogicGroup)childGroups[i]).groupIdenticalChildren();
            }

            // Filtering comes first, so dropped compound members are never sorted or merged.
            removeUnnecessaryItems();

            // Grouping members are set before sorting, since subclasses may use them for sort keys
            // or equality.
            setGroupingMembersForItems();

            // Sorting builds the lexical keys that itemsAreEqual reads in the next step.
            sortItems();

            // Merging happens before createSubGroups, so any subgroups are built from
            // already-merged items.
            cummulateIdenticalItems();

            createSubGroups();
        }

        //--------------------------------------------------------------
        public virtual void removeUnnecessaryItems()
        {
            // hashtable from compoundbeams will give the behavior
            Hashtable compoundBeamTable = new Hashtable();

            // Maps each compound beam Id to its behavior string from the whole model, not just
            // from this group.
            foreach (BomCompoundBeamItem cbi in BomModelExtractRepr.BomCompoundBeams)
            {
                // Only the first compound seen with a given Id is kept; the null check keeps
                // Hashtable.Add from throwing on a repeated key.
                if (compoundBeamTable[cbi.Id] == null)
                    compoundBeamTable.Add(cbi.Id, cbi.behavior);
            }

            // if the behavior of the compound is single beams, remove the compound beams!
            for (int irunner = 0; irunner < childItems.Count; irunner++)
            {
                BomLogicItem item = (BomLogicItem)childItems[irunner];

                // Only kBeam items are checked, so plates, bolts and other kinds always stay.
                if (item.getType() == LogicItemType.kBeam)// only for beams
                {
                    BomLogicItemBeam beamLogicItem = (BomLogicItemBeam)item;
                    if (beamLogicItem.m_myItem.CompoundId != null && beamLogicItem.m_myItem.CompoundId != "")
                    {
                        string compBehavior = (string)compoundBeamTable[beamLogicItem.m_myItem.CompoundId];
                        // A beam whose compound's behavior is OneBeam is removed; a beam with no
                        // compound, or an Id missing from the table, stays.
                        if (compBehavior != null && compBehavior == "OneBeam")
                        {
                            childItems.RemoveAt(irunner);
                            // Steps back so the element that slid into this index after removal is
                            // tested too.
                            irunner--;
                        }
                    }
                }
            }
        }

        //--------------------------------------------------------------
        public virtual void createSubGroups()
        {
            //nothing to do
        }

        //--------------------------------------------------------------
        public virtual bool itemShouldBeRemoved(ref BomLogicItem item)
        {
            // Default keeps every item.
            return false;
        }

        //--------------------------------------------------------------
        public virtual void setGroupingMembersForItem(ref BomLogicItem item)
        {
            //nothing to do
        }

        //--------------------------------------------------------------
        public virtual void calculateQuantitiesForItems()
        {
            // Default asks every own item, in list order, to compute its quantities.
            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];

                item.calculateQuantities();
            }
        }

        //--------------------------------------------------------------
        public virtual void addChildrenValues()
        {
            // Item totals feed the group's unit fields and item group figures feed the group's
            // totals. Example: an item with m_dfTotalWeight 12.5 and m_dfGroupWeight 25.0 adds
            // 12.5 to m_dfUnitWeight and 25.0 to m_dfTotalWeight.
            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];
                // globals
                m_dfUnitWeight += item.m_dfTotalWeight;
                m_dfUnitExactWeight += item.m_dfTotalExactWeight;
                m_dfUnitPaint += item.m_dfTotalPaint;
                // pieces in group
                m_dfTotalWeight += item.m_dfGroupWeight;
                m_dfTotalExactWeight += item.m_dfGroupExactWeight;
                m_dfTotalPaint += item.m_dfGroupPaint;
                // price
                m_dfUnitPrice += item.m_dfTotalPrice;
                m_dfTotalPrice += item.m_dfGroupPrice;
                // amounts
                m_nUnitAmount += item.m_nQuantity;
                m_nTotalAmount += item.m_nGroupQuantity;
                // DSTV Summary
                m_SLength += item.m_GroupLength;
                m_SArea += item.m_GroupArea;
                m_SSawLength += item.m_GroupSawLength;
                // Read from the underlying BomItem, not the logic item, so it counts bolts as the
                // model item reports them.
                m_nAmountBolts += item.m_myItem.totalNumberOfBolts;
            }
        }

        //--------------------------------------------------------------
        public virtual void calculateValues()
        {
            // Subgroups are summed first, then own items. Hidden items are counted too, since
            // neither sum checks bHideFromOutput.
            addGroupsValues();

            addChildrenValues();
        }

        //--------------------------------------------------------------
        public virtual void writeGroupAttributes(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // The same class name fills all four name elements; subclasses override this method to
            // write different values.
            writer.WriteElementString("MName", m_strClassName);
            writer.WriteElementString("MGroup", m_strClassName);
            writer.WriteElementString("MClass", m_strClassName);
            writer.WriteElementString("MTOC", m_strClassName); // can be set from with specialized version;

            // Weights go through the weight unit's display formatting, honouring the TrimLastZeros
            // setting.
            writer.WriteElementString("MUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfUnitWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfUnitExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_dfTotalExactWeight, bomUnits.TrimLastZeros));

            // Paint is left out only for the plain kCategAllBolts category; the summary bolt group
            // still writes it.
            if (m_nType != LogicGroupType.kCategAllBolts)
            {
                writer.WriteElementString("MUnitPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfUnitPaint, bomUnits.TrimLastZeros));
                writer.WriteElementString("MTotalPaint", bomUnits.astUnitOfArea.getDisplayString(m_dfTotalPaint, bomUnits.TrimLastZeros));
            }
            // Counts and prices use default ToString, so prices follow the current culture's
            // number format and are not unit-converted.
            writer.WriteElementString("MUnitAmount", m_nUnitAmount.ToString());
            writer.WriteElementString("MTotalAmount", m_nTotalAmount.ToString());
            writer.WriteElementString("MUnitPrice", m_dfUnitPrice.ToString());
            writer.WriteElementString("MTotalPrice", m_dfTotalPrice.ToString());
            writer.WriteElementString("MTotalBoltsAmount", m_nAmountBolts.ToString());
        }

        //--------------------------------------------------------------
        public virtual void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits,
                                        ref LogicSummaryInfo ParentInfo)
        {
            // Empty groups write nothing at all, not even an empty element, except the top group,
            // which always appears.
            if (m_nType != LogicGroupType.kTopGroup && childGroups.Count == 0 && childItems.Count == 0)
                return;

            // Element name comes from m_strNameForXml; the group's attributes are written as child
            // elements, before any item.
            writer.WriteStartElement(m_strNameForXml);

            writeGroupAttributes(ref writer, ref bomUnits, ref ParentInfo);

            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];

                // Hidden items are left out of the XML, but their figures are still part of this
                // group's totals.
                if (!item.m_myItem.bHideFromOutput)
                {
                    writer.WriteStartElement("item");
                    item.writeXml(ref writer, ref bomUnits, ref ParentInfo);
                    writer.WriteEndElement();
                }
            }

            // Subgroups are written after all items, each nested inside this element.
            for (int i = 0; i < childGroups.Count; i++)
                ((BomLogicGroup)childGroups[i]).writeXml(ref writer, ref bomUnits, ref ParentInfo);

            writer.WriteEndElement();

        }

        //--------------------------------------------------------------
        public virtual void evaluateTokens(string[] mappingList, ref BomUnits bomUnits)
        {
            // A null mapping list stops here, so neither items nor subgroups are evaluated.
            if (mappingList == null)
                return;

            for (int i = 0; i < childItems.Count; i++)
            {
                BomLogicItem item = (BomLogicItem)childItems[i];
                item.evaluateTokens(mappingList, ref bomUnits);
            }

            // Subgroups are evaluated recursively after this group's own items.
            for (int i = 0; i < childGroups.Count; i++)
            {
                ((BomLogicGroup)childGroups[i]).evaluateTokens(mappingList, ref bomUnits);
            }

        }

        //--------------------------------------------------------------
        public static BomLogicGroup createGroup(LogicGroupType nGroupType)
        {
            // Factory mapping each group type to its concrete subclass. createAllStructure's
            // downcasts rely on this mapping staying as it is.
            BomLogicGroup group;

            switch (nGroupType)
            {
                case LogicGroupType.kTopGroup:
                    group = new BomLogicGroupTop(nGroupType);
                    break;

                case LogicGroupType.kCategAll:
                    group = new BomLogicGroupAllCategoryGlobal(nGroupType);
                    break;

                case LogicGroupType.kCategAllBeams:
                case LogicGroupType.kCategAllBentBeams:
                case LogicGroupType.kCategAllCompoundBeams:
                case LogicGroupType.kCategAllPlates:
                case LogicGroupType.kCategAllArticles:
                    group = new BomLogicGroupAllCategory(nGroupType);
                    break;

                case LogicGroupType.kCategAllBolts:
                    group = new BomLogicGroupAllCategoryBolts(nGroupType);
                    break;

                case LogicGroupType.kCategAllConnectorPatterns:
                    group = new BomLogicGroupAllCategory(nGroupType);
                    break;

                case LogicGroupType.kAssembly:
                    group = new BomLogicGroupAssembly(nGroupType);
                    break;

                case LogicGroupType.kMainPart:
                    group = new BomLogicGroupMp(nGroupType);
                    break;

                case LogicGroupType.kCategAllWithSummaryBeams:
                case LogicGroupType.kCategAllWithSummaryBentBeams:
                case LogicGroupType.kCategAllWithSummaryCompoundBeams:
                case LogicGroupType.kCategAllWithSummaryPlates:
                case LogicGroupType.kCategAllWithSummaryBolts:
                case LogicGroupType.kCategAllWithSummaryArticles:
                case LogicGroupType.kCategAllWithSummaryConnectors:
                    group = new BomLogicGroupAllCategoryWithSummary(nGroupType);
                    break;
               case LogicGroupType.kCategAllWithSummaryDstv:
                   group = new BomLogicGroupAllCategoryWithSummaryDstv(nGroupType);
                    break;

               case LogicGroupType.kCategAllWithSummaryDstvBeam:
                   group = new BomLogicGroupAllCategoryWithSummaryDstvBeam(nGroupType);
                   break;
               case LogicGroupType.kCategAllWithSummaryDstvPlate:
                   group = new BomLogicGroupAllCategoryWithSummaryDstvPlate(nGroupType);
                   break;

                case LogicGroupType.kCategCompoundBeam:
                   group = new BomLogicGroupCompoundBeam(nGroupType);
                    break;

                case LogicGroupType.kCategDetailDrawing:
                   group = new BomLogicGroupDetailDrawing(nGroupType);
                    break;

                case LogicGroupType.kCategDetailDrawingWithMGroup:
                   group = new BomLogicGroupDetailDrawingWithMGroup(nGroupType);
                    break;
                case LogicGroupType.kCategDetailDrawingWithSections:
                   group = new BomLogicGroupDetailDrawingWithSections(nGroupType);
                    break;
                case LogicGroupType.kCategAllDetails:
                   group = new BomLogicGroupAllDetails(nGroupType);
                    break;
                case LogicGroupType.kCategDetailDrawingsForObject:
                   group = new BomLogicGroupDetailDrawingsForObject(nGroupType);
                    break;

                // Any unlisted type returns null; callers that downcast or dereference the result
                // would fail.
                default:
                    group = null;
                    break;
            }

            return group;
        }


        //--------------------------------------------------------------
        public static BomLogicGroupTop createAllStructure(int nBomTemplateType)
        {
            // top group for all cases 
            BomLogicGroupTop top = (BomLogicGroupTop)createGroup(LogicGroupType.kTopGroup);

            // CompoundBeam Group
            if ((int)eBomTemplateType.kCompoundBeamsByPrevParts == nBomTemplateType)
            {
                // for each not separated compound beam create a new group
                foreach (BomCompoundBeamItem item in BomModelExtractRepr.BomCompoundBeams)
                {
                    // Every compound beam except the Separated ones gets its own group under the
                    // top group, named after the compound and holding its member beams.
                    if (item.behavior != "Separated")
                    {
                        // The cast holds because createGroup maps kCategCompoundBeam to
                        // BomLogicGroupCompoundBeam.
                        BomLogicGroupCompoundBeam compoundBeamGroup = (BomLogicGroupCompoundBeam)createGroup(LogicGroupType.kCategCompoundBeam);
                        compoundBeamGroup.setNameForClass(item.Name);
                        compoundBeamGroup.CompoundBeam = item;

                        // now set all beams/profiles of the compoundbeam in this group
                        foreach (BomBeamItem beam in BomModelExtractRepr.BomBeams)
                        {
                            // A beam joins this compound's group only when its CompoundId equals
                            // the compound's Id; beams with no compound are left out.
                            if (beam.CompoundId != null && beam.CompoundId != "")
                            {
                                if (beam.CompoundId == item.Id)
                                {
                                    // transfer hide-attribute
                                    beam.bHideFromOutput = item.bHideFromOutput;
                                    // The hide flag is written onto the shared BomBeamItem itself,
                                    // so later uses of the same model beam see the compound's
                                    // value.
                                    compoundBeamGroup.AddItem(BomLogicItem.createLogicItem(beam));
                                }
                            }
                        }
                        // A compound with no matching beams still gets a group, which writeXml
                        // later skips as empty.
                        top.AddSubGroup(compoundBeamGroup);
                    }
                }
            }

            // Detail Drawing Groups
            else if ((int)eBomTemplateType.kDetailDrawingsByType == nBomTemplateType)
            {
                // check for the different types
                bool checkMainpart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kMainPartObject);
                // The three flags decide which drawing kinds are used; a drawing of a kind whose
                // flag is false is skipped.
                bool checkSinglepart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kSinglePartObject);
                bool checkOverview = BomModelExtractRepr.IsItemPresent(eSteelObjects.kOverView);

                foreach (BomDetailDrawing detailDrawing in BomModelExtractRepr.DetailDrawings)
                {
                    // DrawingType is a string parsed with int.Parse, which throws FormatException
                    // on non-numeric text.
                    if ((int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kMainPart && checkMainpart != false)
                        || (int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kSinglepart && checkSinglepart != false)
                        || (int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kOverview && checkOverview != false))
                    {
                        // create a group for this drawing
                        BomLogicGroupDetailDrawing group = (BomLogicGroupDetailDrawing)createGroup(LogicGroupType.kCategDetailDrawing);
                        // One group per qualifying drawing, with the drawing itself as the only
                        // item.
                        group.DetailDrawing = detailDrawing;

                        // add the drawing itself as items
                        group.AddItem(BomLogicItem.createLogicItem(detailDrawing));

                        // add this group to the top group
                        top.AddSubGroup(group);
                    }
                }
            }
            else if ((int)eBomTemplateType.kDetailDrawingsByTypeWithDetailItems == nBomTemplateType)
            {
                // check for the different types
                bool checkMainpart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kMainPartObject);
                // Same filter as above, but each group holds the drawing's detail objects instead
                // of the drawing.
                bool checkSinglepart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kSinglePartObject);
                bool checkOverview = BomModelExtractRepr.IsItemPresent(eSteelObjects.kOverView);

                foreach (BomDetailDrawing detailDrawing in BomModelExtractRepr.DetailDrawings)
                {
                    if ((int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kMainPart && checkMainpart != false)
                        || (int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kSinglepart && checkSinglepart != false)
                        || (int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kOverview && checkOverview != false))
                    {
                        // create a group for this drawing
                        BomLogicGroupDetailDrawingWithMGroup group = (BomLogicGroupDetailDrawingWithMGroup)createGroup(LogicGroupType.kCategDetailDrawingWithMGroup);
                        // Group type is WithMGroup, which createGroup maps to
                        // BomLogicGroupDetailDrawingWithMGroup.
                        group.DetailDrawing = detailDrawing;

                        // add the detail objects of the drawing as items
                        group.AddItems(BomLogicItem.createLogicItems(detailDrawing.DetailObjects));

                        // add this group to the top group
                        top.AddSubGroup(group);
                    }
                }
            }
            else if ((int)eBomTemplateType.kAllDetailObjects == nBomTemplateType)
            {
                // check for the different types
                bool checkMainpart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kMainPartObject);
                // Builds three containers, Mainparts, Singleparts and Overviews, each holding one
                // subgroup per matching detail object.
                bool checkSinglepart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kSinglePartObject);
                bool checkOverview = BomModelExtractRepr.IsItemPresent(eSteelObjects.kOverView);

                // create the three groups
                BomLogicGroupAllDetails groupMainparts = (BomLogicGroupAllDetails)createGroup(LogicGroupType.kCategAllDetails);
                // All three containers share one group type, so setNameForXml gives them distinct
                // element names.
                groupMainparts.setNameForXml("Mainparts");

                foreach (BomDetailDrawing detailDrawing in BomModelExtractRepr.DetailDrawings)
                {
                    foreach (BomDetailObject bdo in detailDrawing.DetailObjects)
                    {
                        // Here the filter is each detail object's own DrawingType, an enum
                        // compared directly, not the drawing's parsed string.
                        if (bdo.DrawingType == eDrawingType.kMainPart)
                        {
                            if (checkMainpart == true)
                            {
                                // One subgroup per object, not per drawing: a drawing with two
                                // main-part objects gives two subgroups pointing to the same
                                // DetailDrawing.
                                BomLogicGroupDetailDrawingWithSections groupWithItems = (BomLogicGroupDetailDrawingWithSections)createGroup(LogicGroupType.kCategDetailDrawingWithSections);
                                groupWithItems.DetailDrawing = detailDrawing;

                                // add the detail object as item
                                groupWithItems.AddItem(BomLogicItem.createLogicItem(bdo));

                                // add this group to the all group
                                groupMainparts.AddSubGroup(groupWithItems);
                            }
                        }
                    }
                }

                // add all to top group
                top.AddSubGroup(groupMainparts);

                // Same pattern for single parts, collected in a second pass over all drawings.
                BomLogicGroupAllDetails groupSingleparts = (BomLogicGroupAllDetails)createGroup(LogicGroupType.kCategAllDetails);
                groupSingleparts.setNameForXml("Singleparts");

                foreach (BomDetailDrawing detailDrawing in BomModelExtractRepr.DetailDrawings)
                {
                    foreach (BomDetailObject bdo in detailDrawing.DetailObjects)
                    {
                        if (bdo.DrawingType == eDrawingType.kSinglepart)
                        {
                            if (checkSinglepart == true)
                            {
                                BomLogicGroupDetailDrawingWithSections groupWithItems = (BomLogicGroupDetailDrawingWithSections)createGroup(LogicGroupType.kCategDetailDrawingWithSections);
                                groupWithItems.DetailDrawing = detailDrawing;

                                // add the detail object as item
                                groupWithItems.AddItem(BomLogicItem.createLogicItem(bdo));

                                // add this group to the all group
                                groupSingleparts.AddSubGroup(groupWithItems);
                            }
                        }
                    }
                }

                // add all to top group
                top.AddSubGroup(groupSingleparts);

                // Same pattern for overviews. A container whose flag is false stays empty and is
                // still added to the top group.
                BomLogicGroupAllDetails groupOverviews = (BomLogicGroupAllDetails)createGroup(LogicGroupType.kCategAllDetails);
                groupOverviews.setNameForXml("Overviews");

                foreach (BomDetailDrawing detailDrawing in BomModelExtractRepr.DetailDrawings)
                {
                    foreach (BomDetailObject bdo in detailDrawing.DetailObjects)
                    {
                        if (bdo.DrawingType == eDrawingType.kOverview)
                        {
                            if (checkOverview == true)
                            {
                                BomLogicGroupDetailDrawingWithSections groupWithItems = (BomLogicGroupDetailDrawingWithSections)createGroup(LogicGroupType.kCategDetailDrawingWithSections);
                                groupWithItems.DetailDrawing = detailDrawing;

                                // add the detail object as item
                                groupWithItems.AddItem(BomLogicItem.createLogicItem(bdo));

                                // add this group to the all group
                                groupOverviews.AddSubGroup(groupWithItems);
                            }
                        }
                    }
                }

                // add all to top group
                top.AddSubGroup(groupOverviews);
            }
            else if ((int)eBomTemplateType.kDetailObjectsWithoutDetailDrawings == nBomTemplateType)
            {
                // check for the different types
                bool checkMainpart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kMainPartObject);
                bool checkSinglepart = BomModelExtractRepr.IsItemPresent(eSteelObjects.kSinglePartObject);
                bool checkOverview = BomModelExtractRepr.IsItemPresent(eSteelObjects.kOverView);

                // Detail objects from every qualifying drawing are collected into this single flat
                // group, with no per-drawing subgroups.
                BomLogicGroupDetailDrawingsForObject groupDetailObj = (BomLogicGroupDetailDrawingsForObject)createGroup(LogicGroupType.kCategDetailDrawingsForObject);

                foreach (BomDetailDrawing detailDrawing in BomModelExtractRepr.DetailDrawings)
                {
                    if ((int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kMainPart && checkMainpart != false)
                        || (int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kSinglepart && checkSinglepart != false)
                        || (int.Parse(detailDrawing.DrawingType) == (int)eDrawingType.kOverview && checkOverview != false))
                    {

                        // Objects keep the order of their drawings within DetailDrawings.
                        groupDetailObj.AddItems(BomLogicItem.createLogicItems(detailDrawing.DetailObjects));
                    }
                }
                top.AddSubGroup(groupDetailObj);
            }

            //  steel/contour plates         /   PART-lists or beam-lists AND Summary
            else if ((int)eBomTemplateType.kContourPlatesAndSummary == nBomTemplateType ||
                     (int)eBomTemplateType.kPartsAndSummary == nBomTemplateType)
            {
                // Summary templates: beams, compound beams and bent beams share one beam group,
                // while plates, articles, bolts and connectors each get their own.
                BomLogicGroup allWithSummaryBeams = createGroup(LogicGroupType.kCategAllWithSummaryBeams);
                allWithSummaryBeams.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBeams));
                allWithSummaryBeams.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomCompoundBeams));
                allWithSummaryBeams.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBentBeams));
                top.AddSubGroup(allWithSummaryBeams);

                BomLogicGroup allWithSummaryPlates = createGroup(LogicGroupType.kCategAllWithSummaryPlates);
                allWithSummaryPlates.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomPlates));
                top.AddSubGroup(allWithSummaryPlates);

                BomLogicGroup allWithSummaryArticles = createGroup(LogicGroupType.kCategAllWithSummaryArticles);
                allWithSummaryArticles.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomArticles));
                top.AddSubGroup(allWithSummaryArticles);

                // Both bolt lists, BomBolts and BomBoltsSite, go into the same summary bolt group.
                BomLogicGroup allWithSummaryBolts = createGroup(LogicGroupType.kCategAllWithSummaryBolts);
                allWithSummaryBolts.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBolts));
                allWithSummaryBolts.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBoltsSite));
                top.AddSubGroup(allWithSummaryBolts);

                BomLogicGroup allWithSummaryConnectors = createGroup(LogicGroupType.kCategAllWithSummaryConnectors);
                allWithSummaryConnectors.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomConnectors));
                top.AddSubGroup(allWithSummaryConnectors);
            }

            // articles by prev/assemblies        / PART-list and SUMMARY by Assemblies
            else if ((int)eBomTemplateType.kArticlesByPrevPartsOrSingleParts == nBomTemplateType ||
                     (int)eBomTemplateType.kPartsAndSummaryByAssemblies == nBomTemplateType)
            {
                //Separate items which has no mainPart
                ArrayList lostItems = new ArrayList();

                // Pools every item kind into one list that each main part scans. Items are never
                // removed from it, so an item matching several main parts is added to each of
                // them.
                lostItems.AddRange(BomModelExtractRepr.BomBeams);
                lostItems.AddRange(BomModelExtractRepr.BomBentBeams);
                lostItems.AddRange(BomModelExtractRepr.BomCompoundBeams);
                lostItems.AddRange(BomModelExtractRepr.BomPlates);
                lostItems.AddRange(BomModelExtractRepr.BomBolts);
                lostItems.AddRange(BomModelExtractRepr.BomBoltsSite);
                lostItems.AddRange(BomModelExtractRepr.BomArticles);
                lostItems.AddRange(BomModelExtractRepr.BomConnectors);

                // if one or more assemblies exists
                if (BomModelExtractRepr.Assemblies.Length > 0)
                {
                    // If the first assembly has an empty name, the named assemblies from index 1
                    // on are done first and the unnamed one is done in a second pass, so its group
                    // comes last under the top group.
                    bool bLastPass = false;
                    int nMinId = 0;
                    int nMaxId = BomModelExtractRepr.Assemblies.Length;
                    // group all items not assigned to an assembly in this special group!
                    if (BomModelExtractRepr.Assemblies[0].Name == "")
                    {
                        // Skips index 0 in the first pass.
                        nMinId = 1;
                    }
                    else
                    {
                        // no empty name-assembly, a single pass is enough
                        bLastPass = true;
                    }
                    do
                    {
                        // adjust variables
                        if (nMinId == 0 && nMaxId == 1)
                        {
                            // Only true in the second pass, or when a single pass covers index 0
                            // alone, so the do-while ends after that pass.
                            bLastPass = true;
                        }
                        // for every assembly we create a group for all mainparts and for every part/bolt/article a subgroup
                        for (int i = nMinId; i < nMaxId; i++)
                        {
                            // Trace with three assemblies, the first unnamed: pass one handles
                            // indices 1 and 2; pass two resets the range to 0..1 and handles index
                            // 0.
                            BomAssembly astAssembly = BomModelExtractRepr.Assemblies[i];

                            BomLogicGroupAssembly assemblyGroup = (BomLogicGroupAssembly)createGroup(LogicGroupType.kAssembly);
                            assemblyGroup.AssemblyName = astAssembly.Name;
                            assemblyGroup.bGetSetXslContainsSingleparts = astAssembly.bXslContainsSingleparts;

                            for (int mpIndex = 0; mpIndex < BomModelExtractRepr.MainParts.Length; mpIndex++)
                            {
                                BomMainPart mp = BomModelExtractRepr.MainParts[mpIndex];

                                // Main parts are matched to the assembly by name; each match
                                // becomes a main-part group.
                                if (mp.AssemblyName == astAssembly.Name)
                                {
                                    BomLogicGroupMp mpGroup = (BomLogicGroupMp)createGroup(LogicGroupType.kMainPart);
                                    mpGroup.BasePart = mp.BasePart;
                                    mpGroup.BasePartName = mp.BasePartName;
                                    mpGroup.Id = mp.Id;
                                    mpGroup.Num = mp.Num;
                                    mpGroup.Assembly = astAssembly.Name;
                                    mpGroup.Quantity = mp.XQuantity;
                                    mpGroup.MainPart = mp;

                                    // using main pp every part has to be decided that it belongs to the assembly.
                                    foreach (BomItem item in lostItems)
                                    {
                                        // An item belongs to this main part when its MainPartId
                                        // equals the group's BasePart; an item matching no main
                                        // part does not appear in this template.
                                        if (mpGroup.BasePart == item.MainPartId)
                                        {
                                            // Bolts with a first connected object are added only
                                            // when that object is listed in the main part's
                                            // m_strEqualPartIDs.
                                            if (item.isBolt() && (!string.IsNullOrEmpty(((BomBoltItem)item).FirstConnObjId)))
                                            {
                                                if (mpGroup.MainPart.m_strEqualPartIDs.Contains(((BomBoltItem)item).FirstConnObjId))
                                                {
                                                    // get the type of item and create it!
                                                    mpGroup.AddItem(BomLogicItem.createLogicItem(item));
                                                }
                                            }
                                            else
                                            {
                                                // get the type of item and create it!
                                                mpGroup.AddItem(BomLogicItem.createLogicItem(item));
                                            }
                                        }
                                    }
                                    // A main-part group is added even if no items matched it;
                                    // writeXml skips it when it is empty.
                                    assemblyGroup.AddSubGroup(mpGroup);
                                }
                            }
                            top.AddSubGroup(assemblyGroup);
                        }

                        // Sets up the second pass to cover only index 0; on the last pass these
                        // values are never used again.
                        nMinId = 0;
                        nMaxId = 1;
                    }
                    while (!bLastPass);
                }
            }

            // Lists of same profiles    / PART-list without assemblies
            else if ((int)eBomTemplateType.kTotalPartsProfileTypes == nBomTemplateType ||
                     (int)eBomTemplateType.kPartsByProfileTypes == nBomTemplateType)
            {
                // GroupByMainPartNumber is true only for kPartsByProfileTypes; the total-parts
                // template uses the same group with it false.
                BomLogicGroup allGlobals = createGroup(LogicGroupType.kCategAll);
                // tell group what behavior it should use
                ((BomLogicGroupAllCategoryGlobal)allGlobals).GroupByMainPartNumber = (int)eBomTemplateType.kPartsByProfileTypes == nBomTemplateType;
                allGlobals.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBeams));
                allGlobals.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBentBeams));
                allGlobals.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomCompoundBeams));
                allGlobals.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomPlates));
                allGlobals.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBolts));
                allGlobals.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBoltsSite));
                allGlobals.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomArticles));
                top.AddSubGroup(allGlobals);
            }

            // steel/contour plate lists     / Several grouped lists for beams/plates/articles/bolts/connectors
            else if ((int)eBomTemplateType.kContourPlates == nBomTemplateType ||
                     (int)eBomTemplateType.kBomTestLists == nBomTemplateType)
            {
                // Plain and compound beams share the beam group, while bent beams get their own
                // group.
                BomLogicGroup allBeams = createGroup(LogicGroupType.kCategAllBeams);
                allBeams.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBeams));
                allBeams.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomCompoundBeams));

                top.AddSubGroup(allBeams);

                BomLogicGroup allBentBeams = createGroup(LogicGroupType.kCategAllBentBeams);
                allBentBeams.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBentBeams));
                top.AddSubGroup(allBentBeams);

                BomLogicGroup allPlates = createGroup(LogicGroupType.kCategAllPlates);
                allPlates.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomPlates));
                top.AddSubGroup(allPlates);

                // kCategAllBolts maps to the bolt subclass, and writeGroupAttributes omits paint
                // for this type.
                BomLogicGroup allBolts = createGroup(LogicGroupType.kCategAllBolts);
                allBolts.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBolts));
                allBolts.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomBoltsSite));
                top.AddSubGroup(allBolts);

                BomLogicGroup allConnectorPatterns = createGroup(LogicGroupType.kCategAllConnectorPatterns);
                allConnectorPatterns.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomConnectors));
                top.AddSubGroup(allConnectorPatterns);

                BomLogicGroup allArticles = createGroup(LogicGroupType.kCategAllArticles);
                allArticles.AddItems(BomLogicItem.createLogicItems(BomModelExtractRepr.BomArticles));
                top.AddSubGroup(allArticles);
            }



            // A template type that matches no branch returns the top group with no subgroups.
            return top;
        }
    }
}
