/*
 * Reads a model extract XML file into static arrays of items, main parts, assemblies and detail
 * drawings, then turns that state into report XML. FillModelExtractRepr drives the load: it stores
 * the options, resets the item arrays, parses the header, tables, main parts and assemblies, then
 * calls FillXslProcessedModelExtract, AppendOrphanObjects and AppendUnNumberedObjects, totals the
 * header, counts drawings and ends with SortGlobalItems. Every later step, from summary naming to
 * WriteXml and the category writers, reads and often changes these shared static fields, so a fill
 * must come first. Arrays grow one slot at a time through Array.Resize, and IsItemPresent tests
 * the visibility bit mask for each kind of steel object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;

namespace AstBomReport
{
    //! BOM or ModelExtract generator
    internal static class BomModelExtractRepr
    {
        /// <summary>
        /// Built from the first tables node of the last extract that loaded; it keeps the value of
        /// an earlier call when the file is missing or fails to load.
        /// </summary>
        public static BomTable m_Table;
        /// <summary>
        /// Created from the first header node on each successful load. FillModelExtractRepr then
        /// adds the main part totals and drawing counts onto it, and WriteXml sets the template
        /// name and type on it before handing it to the tree.
        /// </summary>
        public static BomHeader Header;

        /// <summary>
        /// Bit mask of visible object kinds. IsItemPresent tests bit n for an enum value n, so
        /// setting bit 3 (value 8) makes the kind with value 3 visible.
        /// </summary>
        public static long m_VisibleItemsMask;

        /// <summary>
        /// After a load, index 0 holds a default BomAssembly that stands for parts outside any
        /// assembly. Real assemblies are appended after it only when the assembly level is on.
        /// </summary>
        public static BomAssembly[] Assemblies;
        /// <summary>
        /// Filled from mainpart nodes, then grown by placeholder main parts for assemblies, loose
        /// single parts and orphan bolts, and by split copies made while orphan bolts are
        /// regrouped.
        /// </summary>
        public static BomMainPart[] MainParts;

        /// <summary>
        /// One entry per DetailFile node. All of them are kept, but only the visible drawing kinds
        /// are counted in the header.
        /// </summary>
        public static BomDetailDrawing[] DetailDrawings;

        public static string m_XslHeapMainpartName = "StandAloneSingleParts";

        /// <summary>
        /// Set through SetTemplateName and copied into Header.Template when WriteXml runs.
        /// </summary>
        public static string m_strTemplateName;


        /// <summary>
        /// The item arrays below restart empty on each fill and grow by one slot for each item that
        /// passes its usedForList check. SortGlobalItems orders them once the fill is done.
        /// </summary>
        public static BomBeamItem[] BomBeams;
        public static BomCompoundBeamItem[] BomCompoundBeams;

        public static BomPlateItem[] BomPlates;

        public static BomBoltItem[] BomBolts;
        /// <summary>
        /// Receives on-site bolt patterns from AppendOrphanObjects and
        /// regroupAndAssignTempOrphanBolts, either as whole sets or as the sub bolts of an exploded
        /// set.
        /// </summary>
        public static BomBoltItem[] BomBoltsSite;

        public static BomBentBeamItem[] BomBentBeams;

        public static BomConnectorPatternItem[] BomConnectors;

        public static BomArticleItem[] BomArticles;

        /// <summary>
        /// Compared against both eTemplateType and eBomTemplateType values, so one integer selects
        /// structured templates, summary templates and the bolt writing mode.
        /// </summary>
        public static int m_BomTemplateType;

        /// <summary>
        /// Starts as the caller's option, but FillModelExtractRepr clears it when no assembly
        /// beyond the placeholder was added.
        /// </summary>
        private static bool m_bAssemblyLevelPresent;
        private static bool m_bIsNumPFromMP;

        /// <summary>
        /// Kernel text handed to the summary builder for beams, bent beams and compound beams. A
        /// null from the caller becomes "%IName".
        /// </summary>
        public static string m_strBeamSumName;
        /// <summary>
        /// Kernel for plate summaries. When the caller passes null it is built from the stored
        /// default, and if that yields nothing the value from an earlier fill stays.
        /// </summary>
        public static string m_strPlateSumName;

        /// <summary>
        /// Mapping values in the order of their numeric keys, or null when the caller's dictionary
        /// is empty. WriteXml passes it to the tree's token evaluation.
        /// </summary>
        public static string[] m_MappingList;

        /// <summary>
        /// Returns the value after loading, so it can be false even when the caller asked for the
        /// assembly level.
        /// </summary>
        public static bool isAssemblyLevelPresent()
        {
            return m_bAssemblyLevelPresent;
        }

        /// <summary>
        /// Structured templates (kQuabtityTakeOff and kStructuredRepr) always answer true. For
        /// every other template type the stored caller option decides.
        /// </summary>
        public static bool isNumPFromMPNum()
        {
            if( m_BomTemplateType == (int)eTemplateType.kQuabtityTakeOff || m_BomTemplateType == (int)eTemplateType.kStructuredRepr )
            {
                return true;
            }
            return m_bIsNumPFromMP;
        }

        /**
         * \brief Fill the BOM model extract \n
         * Creates the objects: for each group and as total
         * @param modelExtractName Name of the model extract used in the report
         * @param visibleItemsMask Objects added to the report registered via the "Report Composer": \n
         * - Bit 0: Beams
         * - Bit 1: Plates
         * - Bit 2: Bolts
         * - Bit 3: Connectors
         * - Bit 4: Main Parts
         * - Bit 5: Items with Num pieces (z.B. Pads)
         * - Bit 6: Items with Weight unequal 0 (z.B. Slots)
         * @param bAssemblyLevelPresent Option to use or ignore the assembly level
         * @param bIsNumPFromMP Option to consider, in the case of Single parts, the source of the Main Part number
         * @param strBeamSumName Beams summary kernel
         * @param strPlateSumName Plates summary kernel
         * @param _mappingList Mapping entries found inside the report - entry name and corresponding value read from model extract
         */
        public static void FillModelExtractRepr(string modelExtractName,
                                                long VisibleItemsMask,
                                                int templateType,
                                                bool bAssemblyLevelPresent,
                                                bool bIsNumPFromMP,
                                                string strBeamSumName,
                                                string strPlateSumName,
                                                ref Dictionary<string, object> _mappingList )
        {
            // Keys are read as the strings "0", "1" and so on up to Count - 1. Example:
            // {"0":"A","1":"B"} gives ["A","B"]. {"0":"A","5":"B"} also has Count 2, but key "1"
            // is missing, so slot 1 stays null and "B" is never read. A value that is not a string
            // makes the cast throw.
            if (_mappingList.Count > 0)
            {
                m_MappingList = new string[_mappingList.Count];
                for (int i = 0; i < _mappingList.Count; i++)
                {
                    object val;
                    _mappingList.TryGetValue(i.ToString(), out val);
                    m_MappingList[i] = (string)val;
                }
            }
            else
            {
                m_MappingList = null;
            }

                XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, Load does not fetch external DTDs or entities that the extract
            // refers to.
            xmlDoc.XmlResolver = null;

            // The options are stored before any item is built, because the item handling below and
            // IsItemPresent read these fields.
            m_VisibleItemsMask = VisibleItemsMask;
            m_BomTemplateType = templateType;
            m_bAssemblyLevelPresent = bAssemblyLevelPresent;
            m_bIsNumPFromMP = bIsNumPFromMP;

            if (strBeamSumName == null)
            {
                m_strBeamSumName = "%IName";
            }
            else
            {
                m_strBeamSumName = strBeamSumName;
            }

            // Example: a stored default of "PL %IName" is cut at its first '%' to "PL " and
            // becomes "PL %IThick". A null default, or one without '%', leaves m_strPlateSumName
            // unchanged.
            if (strPlateSumName == null)
            {
                string cName = BomDbAccess.ReadDefaultStr("C300_TypeExtern");
                if (cName != null && cName.IndexOf('%') > -1)
                {
                    cName = cName.Substring(0, cName.IndexOf('%'));
                    m_strPlateSumName = cName + "%IThick";
                }
            }
            else
            {
                m_strPlateSumName = strPlateSumName;
            }

            // The item arrays are emptied before the file check, so a missing or unreadable
            // extract leaves them empty. Header, Assemblies, MainParts, DetailDrawings and m_Table
            // keep the values of the previous fill.
            BomBentBeams = new BomBentBeamItem[0];
            BomBeams = new BomBeamItem[0];
            BomCompoundBeams = new BomCompoundBeamItem[0];

            BomPlates = new BomPlateItem[0];

            BomBolts = new BomBoltItem[0];
            BomBoltsSite = new BomBoltItem[0];

            BomArticles = new BomArticleItem[0];


            BomConnectors = new BomConnectorPatternItem[0];

            // A missing file and any load exception both end the fill quietly, with no totals,
            // sorting or drawings processed.
            if (!File.Exists(modelExtractName))
                return;

            try
            {
                xmlDoc.Load(modelExtractName);
            }
            catch
            {
                return;
            }

            // Only the first header node is used, and the file name is passed along to the header
            // object.
            XmlNodeList xmlList = xmlDoc.SelectNodes("//modelExtract/header");
            XmlNode headerNode = xmlList.Item(0);
            Header = new BomHeader(headerNode, modelExtractName);


            // The placeholder assembly at index 0 is required. FillXslProcessedModelExtract marks
            // it and names the loose single parts' main part after it, and the length test after
            // the assembly loop counts it.
            Assemblies = new BomAssembly[1];
            Assemblies[0] = new BomAssembly();

            MainParts = new BomMainPart[0];

            DetailDrawings = new BomDetailDrawing[0];

            xmlList = xmlDoc.SelectNodes("//modelExtract/tables");
            XmlNode tablesNode = xmlList[0];
            m_Table = new BomTable(tablesNode);

            // main parts without assembly
            xmlList = xmlDoc.SelectNodes("//modelExtract/parts/mainpart");
            // Top-level main parts are taken as they are, without merging. A displayRestriction of
            // 1 drops a main part from the list.
            foreach (XmlNode node1 in xmlList)
            {
                BomMainPart curMainP = new BomMainPart(node1);
                bool bNoMP = false;
                if (curMainP.displayRestriction == 1)
                {
                    bNoMP = true;
                }

                if (!bNoMP)
                {
                    Array.Resize(ref MainParts, MainParts.Length + 1);
                    MainParts.SetValue(curMainP, MainParts.Length - 1);
                }
            }

            // assembly structured main parts
            xmlList = xmlDoc.SelectNodes("//modelExtract/parts/assembly");
            // Every assembly node is parsed for its main parts, but the assembly itself is listed
            // only when the assembly level is on.
            foreach (XmlNode node2 in xmlList)
            {
                BomAssembly curAssembly = new BomAssembly(node2);

                if (isAssemblyLevelPresent())
                {
                    Array.Resize(ref Assemblies, Assemblies.Length + 1);
                    Assemblies.SetValue(curAssembly, Assemblies.Length - 1);
                }

                // main parts in assembly
                XmlNodeList xmlListMainPart = node2.SelectNodes("mainpart");
                foreach (XmlNode node3 in xmlListMainPart)
                {
                    BomMainPart curMainP = new BomMainPart(node3);

                    bool bNoMP = false;
                    if (curMainP.displayRestriction == 1)
                    {
                        bNoMP = true;
                    }

                    if (!bNoMP)
                    {
                        int nMatchIndex = -1;
                        // Without the assembly level, a main part whose Num equals one already
                        // listed is merged into it. Example: a listed "A" with Quantity 2 and an
                        // assembly's "A" with Quantity 3 end as one "A" with Quantity 5. The loop
                        // does not stop at the first hit, so the last equal Num wins.
                        if (!isAssemblyLevelPresent())
                        {
                            for (int i = 0; i < MainParts.Length; i++)
                            {
                                if (MainParts[i].Num == curMainP.Num)
                                {
                                    nMatchIndex = i;
                                }
                            }
                        }
                        else
                        {
                            // With the assembly level on, nothing is merged, and each main part
                            // keeps the name of its own assembly.
                            curMainP.AssemblyName = curAssembly.Name;
                        }

                        if (nMatchIndex == -1)
                        {
                            Array.Resize(ref MainParts, MainParts.Length + 1);
                            MainParts.SetValue(curMainP, MainParts.Length - 1);
                        }
                        else
                        {
                            MainParts[nMatchIndex].Quantity += curMainP.Quantity;
                            MainParts[nMatchIndex].XQuantity += curMainP.XQuantity;
                        }
                    }
                }
            }

            // If only the placeholder is left, no assembly was added, so the assembly level is
            // switched off for every step that follows.
            if (Assemblies.Length <= 1)
            {
                m_bAssemblyLevelPresent = false;
            }

            // if xsl proceses the modelextract file, we fill the structure with attributes of interest
            // except for the bolt sets because bom cannot access model
            FillXslProcessedModelExtract(xmlDoc);

            // fill in orphan bolt part
            AppendOrphanObjects(xmlDoc);

            AppendUnNumberedObjects(xmlDoc);
            
            // The totals are added onto whatever the BomHeader constructor set. By this point all
            // placeholders and split copies are in MainParts, so they count too.
            foreach (BomMainPart MPart in MainParts)
            {
                Header.MainAmount++;
                Header.Amount += MPart.TotalAmount;
                Header.AmountBolts += MPart.AmountBolts;
                Header.Weight += MPart.TotalWeight;
                Header.ExactWeight += MPart.TotalExactWeight;
                Header.Paint += MPart.TotalPaint;
                Header.Price += MPart.TotalPrice;
            }

            // detail drawings ------------------------------------------
            xmlList = xmlDoc.SelectNodes("//modelExtract/DerivedDocuments/Details/DetailFile");
            // Drawings are rebuilt only when the extract has DetailFile nodes. Otherwise the empty
            // array from above stays and the header counts are left unchanged.
            if (xmlList.Count > 0)
            {
                DetailDrawings = new BomDetailDrawing[xmlList.Count];
                Header.NumberOfDrawings = 0;

                bool bMainParts = IsItemPresent(eSteelObjects.kMainPartObject);
                bool bSinglePart = IsItemPresent(eSteelObjects.kSinglePartObject);
                bool bOverview = IsItemPresent(eSteelObjects.kOverView);


                for (int i = 0; i < xmlList.Count; i++)
                {
                    DetailDrawings[i] = new BomDetailDrawing(xmlList[i]);

                    // DrawingType must be an integer string, or int.Parse throws. A drawing adds
                    // its main part, single part, overview and detail counts only when its own
                    // kind is visible.
                    eDrawingType type = (eDrawingType)int.Parse(DetailDrawings[i].DrawingType);
                    if ((type == eDrawingType.kMainPart && bMainParts != false) ||
                         (type == eDrawingType.kSinglepart && bSinglePart != false) ||
                         (type == eDrawingType.kOverView && bOverview != false))
                    {
                        Header.NumberOfMPs += DetailDrawings[i].nrMainParts;
                        Header.NumberOfSPs += DetailDrawings[i].nrSingleParts;
                        Header.NumberOfOverviews += DetailDrawings[i].nrOverviews;
                        Header.NumberOfDetails += DetailDrawings[i].DetailObjects.Length;
                        Header.NumberOfDrawings++;
                    }
                }
            }

            // Replaces the counter built in the totals loop with the array length. The number is
            // the same, since that loop visits every main part once.
            Header.MainAmount = MainParts.Length;


            // Sorting comes last so that placeholders, split copies and all appended items are
            // ordered together.
            SortGlobalItems();
        }

        /// <summary>
        /// Handles parts that sit directly under parts, outside any main part or assembly. Each one
        /// is wrapped and built with main part quantity 0, and its Quantity is then forced to 1. A
        /// part without a class attribute, or with a class not listed below, is ignored.
        /// </summary>
        public static void AppendUnNumberedObjects(XmlDocument bomXml)
        {
            long nQuantity = 1;
            long nMainPartQuantity = 0;
            // AppendChild moves a node out of its current parent, so the parts are taken from a
            // clone to leave the caller's document untouched.
            XmlDocument bomXmlClone = (XmlDocument)bomXml.Clone();

            XmlNodeList partsList = bomXmlClone.SelectNodes("//modelExtract/parts/part");
            foreach (XmlNode part in partsList)
            {
                XmlAttribute refAttribute = BomUtils.FindAttributeByName(part.Attributes, "class");
                string objClass = "";
                if (refAttribute != null)
                    objClass = refAttribute.Value;

                // The wrapper gives the item constructors the same shape that FillXslSingleParts
                // passes them: an element whose child is the part node.
                XmlNode wrapper = bomXmlClone.CreateNode(XmlNodeType.Element, "part", "");
                wrapper.AppendChild(part);

                switch (objClass)
                {
                    case "Beam":
                    case "BoltingBeam":
                        {
                            // Beams are accepted when either beams or compound beams are visible.
                            // The same pair of bits guards compound beams below.
                            if (!IsItemPresent(eSteelObjects.kBeam) && !IsItemPresent(eSteelObjects.kCompoundBeam))
                                break;

                            BomBeamItem curItem = new BomBeamItem(wrapper, nMainPartQuantity);
                            // Quantity is forced to 1 after construction, whatever the part node
                            // holds.
                            curItem.Quantity = nQuantity;
                            if (curItem.usedForList())
                            {
                                Array.Resize(ref BomBeams, BomBeams.Length + 1);
                                BomBeams.SetValue(curItem, BomBeams.Length - 1);
                            }
                            break;
                        }
                    case "BentBeam":
                        {
                            if (!IsItemPresent(eSteelObjects.kBentBeam))
                                break;
                            BomBentBeamItem curBent = new BomBentBeamItem(wrapper, nMainPartQuantity);
                            curBent.Quantity = nQuantity;
                            if (curBent.usedForList())
                            {
                                Array.Resize(ref BomBentBeams, BomBentBeams.Length + 1);
                                BomBentBeams.SetValue(curBent, BomBentBeams.Length - 1);
                            }
                            break;
                        }
                    // Both class spellings, CompoundBeam and CoumpoundBeam, lead to the compound
                    // beam list.
                    case "CompoundBeam":
                    case "CoumpoundBeam":
                        {
                            if (!IsItemPresent(eSteelObjects.kBeam) && !IsItemPresent(eSteelObjects.kCompoundBeam))
                                break;
                            BomCompoundBeamItem curItem = new BomCompoundBeamItem(wrapper, nMainPartQuantity);  
                            curItem.Quantity = nQuantity;
                            if (curItem.usedForList())
                            {
                                Array.Resize(ref BomCompoundBeams, BomCompoundBeams.Length + 1);
                                BomCompoundBeams.SetValue(curItem, BomCompoundBeams.Length - 1);
                            }
                            break;
                        }
                    case "Plate":
                        {
                            if (!IsItemPresent(eSteelObjects.kPlate))
                                break;
                            BomPlateItem curPlate = new BomPlateItem(wrapper, nMainPartQuantity);
                            curPlate.Quantity = nQuantity;
                            if (curPlate.usedForList())
                            {
                                Array.Resize(ref BomPlates, BomPlates.Length + 1);
                                BomPlates.SetValue(curPlate, BomPlates.Length - 1);
                            }
                            break;
                        }
                    // Special parts become articles and are added only when articles are visible.
                    case "SpecialPart":
                        {
                            if (IsItemPresent(eSteelObjects.kArticle))
                            {
                                BomArticleItem curArticle = new BomArticleItem(wrapper, nMainPartQuantity);
                                curArticle.Quantity = nQuantity;
                                if (curArticle.usedForList())
                                {
                                    Array.Resize(ref BomArticles, BomArticles.Length + 1);
                                    BomArticles.SetValue(curArticle, BomArticles.Length - 1);
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Each item first builds its lexical sorting string. Then each array is quicksorted with a
        /// comparison object of its own item type. For an empty array the high bound passed is -1.
        /// </summary>
        public static void SortGlobalItems()
        {
            for(int i=0; i < BomBeams.Length; i++)
            {
                BomBeams[i].BuildLexSortingString();
            }
            for (int i = 0; i < BomBentBeams.Length; i++)
            {
                BomBentBeams[i].BuildLexSortingString();
            }
            for (int i = 0; i < BomCompoundBeams.Length; i++)
            {
                BomCompoundBeams[i].BuildLexSortingString();
            }
            for (int i = 0; i < BomPlates.Length; i++)
            {
                BomPlates[i].BuildLexSortingString();
            }
            for (int i = 0; i < BomArticles.Length; i++)
            {
                BomArticles[i].BuildLexSortingString();
            }

            BomItem cmpObject = new BomBeamItem();
            BomUtils.QSortBomItems(BomBeams, 0, BomBeams.Length - 1, ref cmpObject);

            cmpObject = new BomBentBeamItem();
            BomUtils.QSortBomItems(BomBentBeams, 0, BomBentBeams.Length - 1, ref cmpObject);

            cmpObject = new BomCompoundBeamItem();
            BomUtils.QSortBomItems(BomCompoundBeams, 0, BomCompoundBeams.Length - 1, ref cmpObject);

            cmpObject = new BomPlateItem();
            BomUtils.QSortBomItems(BomPlates, 0, BomPlates.Length - 1, ref cmpObject);

            cmpObject = new BomArticleItem();
            BomUtils.QSortBomItems(BomArticles, 0, BomArticles.Length - 1, ref cmpObject);

            if (MainParts.Length > 0)
            {
                for (int i = 0; i < MainParts.Length; i++)
                {
                    MainParts[i].BuildMPLexSortingString();
                }

                // The comparison object is copied from the first main part, which is why the main
                // part sort runs only when the array is not empty.
                BomMainPart cmp = new BomMainPart(MainParts[0]);
                BomUtils.QSortMainParts(MainParts, 0, MainParts.Length - 1, ref cmp);
            }

            // The assembly sort runs only when real assemblies exist beside the placeholder. It
            // covers index 0 as well, so afterwards index 0 need not hold the placeholder.
            if (Assemblies.Length > 1)
            {
                BomAssembly cmpAssemb = new BomAssembly();
                BomUtils.QSortAssemblies(Assemblies, 0, Assemblies.Length - 1, ref cmpAssemb);
            }
        }

        /// <summary>
        /// Works only for the two summary template types and returns false for all others without
        /// touching any item. Beam kinds and plates get their Summary from the kernel strings,
        /// bolts from their own fields, and connectors a fixed name.
        /// </summary>
        public static bool FillSummaryNameForGlobalObjects(ref BomUnits bomUnits)
        {
            if( 
                m_BomTemplateType != (int)eBomTemplateType.kContourPlatesAndSummary 
                    &&
                m_BomTemplateType != (int)eBomTemplateType.kPartsAndSummary
                )
            {
                return false;
            }

            for (int i = 0; i < BomBeams.Length; i++)
            {
                FindSummaryNameBeam(ref m_strBeamSumName, ref (BomBeams[i]), ref bomUnits);
            }
            for (int i = 0; i < BomBentBeams.Length; i++)
            {
                FindSummaryNameBentBeam(ref m_strBeamSumName, ref (BomBentBeams[i]), ref bomUnits);
            }
            // The compound beam is passed through a BomBeamItem local because a ref argument needs
            // a variable of exactly that type. The object itself still receives the Summary.
            for (int i = 0; i < BomCompoundBeams.Length; i++)
            {
                BomBeamItem beam = BomCompoundBeams[i]; 
                FindSummaryNameBeam(ref m_strBeamSumName, ref beam, ref bomUnits);
            }
            for (int i = 0; i < BomPlates.Length; i++)
            {
                FindSummaryNamePlate(ref m_strPlateSumName, ref (BomPlates[i]), ref bomUnits);
            }

            // The parts are joined without separators. Example: SetName "S", Standard "X",
            // Diameter 12, BoltLength 40 and empty material and coating give "SX1240".
            foreach (BomBoltItem cBolt in BomBolts)
            {
                cBolt.Summary = cBolt.SetName + cBolt.Standard + cBolt.Diameter + cBolt.BoltLength +
                                                  cBolt.MaterialName + cBolt.CoatingName;
            }
            foreach (BomBoltItem cBolt in BomBoltsSite)
            {
                cBolt.Summary = cBolt.SetName + cBolt.Standard + cBolt.Diameter + cBolt.BoltLength +
                                                  cBolt.MaterialName + cBolt.CoatingName;
            }

            // Every connector gets the same summary: the object name stored under kConnectors.
            foreach (BomConnectorPatternItem cConn in BomConnectors)
            {
                cConn.Summary = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kConnectors];
            }

            return true;
        }

        // fill node MainParts with data from modelextract file
        // xsl processed file does not hold data for main parts, hence we
        // fake it
        /*
         
        <mainpart>
		<num>                                        Mark 2</num>
		<baseObj>                         7_1_MP_13157_13458_13157_13458_0__S235J0_Varnish</baseObj>
		<baseDescr>1 MP: Mark 77in, V on W on V-Ensemble on U quantity: 1</baseDescr>
		<id>7_1_MP_13157_13458_13157_13458_0__S235J0_Var</id>
		<quantity>1</quantity>
		<xquantity>1</xquantity>
		<uweight>4.24</uweight>
		<tweight>8.48</tweight>
		<upaint>93.96</upaint>
		<tpaint>187.92</tpaint>
		<x>13</x>
		<y>13458</y>
		<z>0</z>
		<sys-length>3958.99</sys-length>
		<saw-length>3958.99</saw-length>
		<num><![CDATA[                                       56_9]]></num>
		<name><![CDATA[56<9 / L=1180 / HEA 240]]></name>
		<summary><![CDATA[56<9 / L=1180 / HEA 240]]></summary>
		<dstv><![CDATA[56<9 / L=1180 / HEA 240]]></dstv>
		<globalquantity>1</globalquantity>
		<length>3958.99</length>
		<material>S235J0</material>
		<coating>Varnish</coating>
		<uprice>0</uprice>
		<tprice>0</tprice>
		<weight>8.48</weight>
		<paint>187.92</paint>
		<globalweight>8.48</globalweight>
		<globalpaint>187.92</globalpaint>
		<weightpermetre>2.143</weightpermetre>
		<paintpermetre>47.473</paintpermetre>
		<holes>14</holes>
		<downtorem>0.35</downtorem>
		<uptorem>0.35</uptorem>
		<amount>2</amount>
		<mainmainamount>1</mainmainamount>
		<nc>Siemens.NC1.Bohr,Siemens.NC1.Bohr,Siemens.NC1.Bohr,Siemens.NC1.Bohr,Siemens.NC1.Bohr</nc>
		<role>SUPERSTRUCTURE</role>
		<prefix>____________2</prefix>
		<startprefix>____________2 (        </startprefix>
		<mainpart>
			<num>                                       56_10</num>
			<baseObj>                           7_1_SP_13157_13458_13157_13458</baseObj>
			<baseDescr>2 SP: 56<10 / L=1180 / HEA 240 quantity: 1</baseDescr>
			<id>7_1_SP_13157_13458_13157_13458</id>
			<quantity>1</quantity>
			<xquantity>1</xquantity>
			<uweight>4.24</uweight>
			<tweight>4.24</tweight>
			<upaint>93.96</upaint>
			<tpaint>93.96</tpaint>
			<x>13157</x>
			<y>13458</y>
			<z>0</z>
			<sys-length>3958.985</sys-length>
			<saw-length>3958.985</saw-length>
		</mainpart>
		<subpart>
			<sys-length>3958.99</sys-length>
			<saw-length>3958.99</saw-length>
			<num><![CDATA[                                       56_9]]></num>
			<name><![CDATA[56<9 / L=1180 / HEA 240]]></name>
			<summary><![CDATA[56<9 / L=1180 / HEA 240]]></summary>
			<dstv><![CDATA[56<9 / L=1180 / HEA 240]]></dstv>
			<globalquantity>1</globalquantity>
			<length>3958.99</length>
			<material>S235J0</material>
			<coating>Varnish</coating>
			<uprice>0</uprice>
			<tprice>0</tprice>
			<weight>4.24</weight>
			<paint>93.96</paint>
			<globalweight>4.24</globalweight>
			<globalpaint>93.96</globalpaint>
			<weightpermetre>1.0715</weightpermetre>
			<paintpermetre>23.7364</paintpermetre>
			<holes>14</holes>
			<downtorem>0.35</downtorem>
			<uptorem>0.35</uptorem>
			<amount>1</amount>
			<mainmainamount>1</mainmainamount>
			<nc>Siemens.NC1.Bohr,Siemens.NC1.Bohr,Siemens.NC1.Bohr,Siemens.NC1.Bohr,Siemens.NC1.Bohr</nc>
			<role>SUPERSTRUCTURE</role>
			<prefix>_____________9</prefix>
			<startprefix>_____________9</startprefix>
		</subpart>
	</mainpart>

         */
        public static bool FillXslProcessedModelExtract(XmlDocument bomSrcXml)
        {
            // For each assembly node, marks matching Assemblies entries as holding XSL single
            // parts, adds a placeholder main part named after the assembly, then adds the
            // assembly's singlepart items tied to that name. Loose singlepart nodes under parts
            // get one placeholder named after Assemblies[0]. Always returns true.
            XmlNodeList assemblyList = bomSrcXml.SelectNodes("//modelExtract/parts/assembly");
            foreach (XmlNode assmb in assemblyList)
            {
                BomAssembly assemb = new BomAssembly(assmb);
                // if mainparts have no assembly defined in the model, then we add the tag Xsl created for them
                foreach (BomAssembly ass in Assemblies)
                {
                    // Assemblies holds more than the placeholder only when the assembly level is
                    // on. Without it only the placeholder is searched, yet the placeholder main
                    // part below is still added.
                    if (ass.Name == assemb.Name)
                    {
                        ass.bXslContainsSingleparts = true;
                    }
                }
                // this is dummy, will not be displayed on the model, just to ensure blank description in the Num field
                BomMainPart MPart = new BomMainPart(assemb.Name);
                // Fifty spaces make a blank Num of fixed width. BasePart, AssemblyName and Id all
                // carry the assembly name, so that items tagged with that name can be matched back
                // through BasePart.
                MPart.Num = ""; for (int i = 0; i < 50; i++) MPart.Num += ' ';
                MPart.BasePart = assemb.Name;
                MPart.BasePartName = "-";
                MPart.AssemblyName = assemb.Name;
                MPart.Id = assemb.Name;
                MPart.Quantity = 1;
                MPart.XQuantity = 1;

                Array.Resize(ref MainParts, MainParts.Length + 1);
                MainParts.SetValue(MPart, MainParts.Length - 1);

                // Only direct singlepart children of this assembly are read, and they are tied to
                // the assembly name given here.
                XmlNodeList singleParts = assmb.SelectNodes("singlepart");
                FillXslSingleParts(singleParts, assemb.Name);
            }

            // singlepart without mainpart
            XmlNodeList singlePartsNoMP = bomSrcXml.SelectNodes("//modelExtract/parts/singlepart");
            // The placeholder assembly is marked whether or not loose single parts exist. Its
            // placeholder main part is added only when at least one is found.
            Assemblies[0].bXslContainsSingleparts = true;
            if (singlePartsNoMP.Count > 0)
            {
                // this is dummy, will not be displayed on the model, just to ensure blank description in the Num field
                BomMainPart XslMP = new BomMainPart(Assemblies[0].Name);
                XslMP.Num = ""; for (int i = 0; i < 50; i++) XslMP.Num += ' ';
                XslMP.BasePart = Assemblies[0].Name;
                XslMP.BasePartName = "-";
                XslMP.AssemblyName = Assemblies[0].Name;
                XslMP.Id = Assemblies[0].Name;
                XslMP.Quantity = 1;
                XslMP.XQuantity = 1;

                Array.Resize(ref MainParts, MainParts.Length + 1);
                MainParts.SetValue(XslMP, MainParts.Length - 1);

                // Loose single parts are tagged with an empty assembly name.
                FillXslSingleParts(singlePartsNoMP, "");
            }

            return true;
        }

        // Objects in a main are globally shown, we know the main because the path
        /*
			<part>
				<class>Beam</class>
				<sys-length>3864.6525</sys-length>
				<saw-length>3866.6525</saw-length>
				<sys-weight>2.0546098</sys-weight>
				<angleX1>0</angleX1>
				<angleX2>0</angleX2>
				<angleY1>0</angleY1>
				<angleY2>0</angleY2>
				<quantity>1</quantity>
				<num><![CDATA[                                       66_27]]></num>
				<name><![CDATA[56<10 / L=1180 / HEA 240]]></name>
				<summary><![CDATA[56<10 / L=1180 / HEA 240]]></summary>
				<dstv><![CDATA[56<10 / L=1180 / HEA 240]]></dstv>
				<globalquantity>1</globalquantity>
				<height>232</height>
				<flange>240</flange>
				<web>7.5</web>
				<flangethick>12</flangethick>
				<length>3864.6525</length>
				<material>S235J0</material>
				<coating>Varnish</coating>
				<uprice>0.7871107</uprice>
				<tprice>3.0411505</tprice>
				<weight>3.8654864</weight>
				<paint>93.639572</paint>
				<globalweight>3.8654864</globalweight>
				<globalpaint>93.639572</globalpaint>
				<weightpermetre>1.0546098</weightpermetre>
				<paintpermetre>24.222554</paintpermetre>
				<holes>14</holes>
				<downtorem>0.35</downtorem>
				<uptorem>0.35</uptorem>
				<radius>0</radius>
				<startprefix>___________27</startprefix>
				<mainpart>
					<num>                                        Mark 9</num>
					<baseObj>                          7_1_MP_10828_13457_1462_3768_0_S235J0_Varnish</baseObj>
					<baseDescr>9 MP: Mark 8, H on J-Ensemble quantity: 1</baseDescr>
					<id>7_1_MP_10828_13457_1462_3768_0_S235J0_Varnish</id>
					<quantity>1</quantity>
					<xquantity>1</xquantity>
					<uweight>308.256</uweight>
					<tweight>308.256</tweight>
					<upaint>7222.761</upaint>
					<tpaint>7222.761</tpaint>
					<x>10828</x>
					<y>13457</y>
					<z>1462</z>
					<sys-length>3768</sys-length>
					<saw-length>3768</saw-length>
				</mainpart>
			</part>

         */
        public static bool FillXslSingleParts(XmlNodeList singlePartsList, string assemblyName)
        {
            // Each singlepart node is typed by the class attribute of its first part child and
            // built with main part quantity 1. Items that pass usedForList carry the given
            // assembly name as MainPartId, MainPartNum and strXslAssemblyName. Unknown classes and
            // kinds that are not visible are skipped. Always returns true.
            foreach (XmlNode singlePart in singlePartsList)
            {
                XmlNodeList parts = singlePart.SelectNodes("part");

                string objClass = "";
                XmlAttribute refAttribute = BomUtils.FindAttributeByName(parts[0].Attributes, "class");
                if (refAttribute != null)
                    objClass = refAttribute.Value;

                switch (objClass)
                {
                    case "Beam":
                    case "BoltingBeam":
                        {
                            if (!IsItemPresent(eSteelObjects.kBeam) && !IsItemPresent(eSteelObjects.kCompoundBeam))
                                break;

                            BomBeamItem curBeam = new BomBeamItem(singlePart, 1);
                            // Setting MainPartId to the assembly name matches the BasePart of the
                            // placeholder main part made by the caller. That is how main part
                            // quantities and splits find these items later.
                            curBeam.MainPartId = assemblyName;
                            curBeam.MainPartNum = assemblyName;
                            curBeam.strXslAssemblyName = assemblyName;
                            if (curBeam.usedForList())
                            {
                                Array.Resize(ref BomBeams, BomBeams.Length + 1);
                                BomBeams.SetValue(curBeam, BomBeams.Length - 1);
                            }
                            break;
                        }
                    case "BentBeam":
                        {
                            if (!IsItemPresent(eSteelObjects.kBentBeam))
                                break;

                            BomBentBeamItem curBent = new BomBentBeamItem(singlePart, 1);
                            curBent.MainPartId = assemblyName;
                            curBent.MainPartNum = assemblyName;
                            curBent.strXslAssemblyName = assemblyName;
                            if (curBent.usedForList())
                            {
                                Array.Resize(ref BomBentBeams, BomBentBeams.Length + 1);
                                BomBentBeams.SetValue(curBent, BomBentBeams.Length - 1);
                            }
                            break;
                        }
                    case "CompoundBeam":
                    case "CoumpoundBeam":
                        {
                            if (!IsItemPresent(eSteelObjects.kBeam) && !IsItemPresent(eSteelObjects.kCompoundBeam))
                                break;

                            BomCompoundBeamItem curBeam = new BomCompoundBeamItem(singlePart, 1);
                            curBeam.MainPartId = assemblyName;
                            curBeam.MainPartNum = assemblyName;
                            curBeam.strXslAssemblyName = assemblyName;
                            if (curBeam.usedForList())
                            {
                                Array.Resize(ref BomCompoundBeams, BomCompoundBeams.Length + 1);
                                BomCompoundBeams.SetValue(curBeam, BomCompoundBeams.Length - 1);
                            }
                            break;
                        }
                    case "Plate":
                        {
                            if (!IsItemPresent(eSteelObjects.kPlate))
                                break;

                            BomPlateItem curPlate = new BomPlateItem(singlePart, 1);
                            curPlate.MainPartId = assemblyName;
                            curPlate.MainPartNum = assemblyName;
                            curPlate.strXslAssemblyName = assemblyName;
                            if (curPlate.usedForList())
                            {
                                Array.Resize(ref BomPlates, BomPlates.Length + 1);
                                BomPlates.SetValue(curPlate, BomPlates.Length - 1);
                            }
                            break;
                        }
                    case "SpecialPart":
                        {
                            if (IsItemPresent(eSteelObjects.kArticle))
                            {
                                BomArticleItem curArticle = new BomArticleItem(singlePart, 1);
                                curArticle.MainPartId = assemblyName;
                                curArticle.MainPartNum = assemblyName;
                                curArticle.strXslAssemblyName = assemblyName;
                                if (curArticle.usedForList())
                                {
                                    Array.Resize(ref BomArticles, BomArticles.Length + 1);
                                    BomArticles.SetValue(curArticle, BomArticles.Length - 1);
                                }
                            }
                            break;
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Same test as the first branch of isNumPFromMPNum, without the caller option.
        /// </summary>
        public static bool isTemplateStructured()
        {
            if(m_BomTemplateType==(int)eTemplateType.kQuabtityTakeOff || m_BomTemplateType==(int)eTemplateType.kStructuredRepr)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Writes the report XML to the path from BomUtils.GetProcessXMLFullPath and returns the
        /// tree that produced it. Template name and type go into Header before the tree receives
        /// it. The tree steps run in a fixed order: item values, grouping of identical children,
        /// totals, token evaluation with m_MappingList, then writing.
        /// </summary>
        public static BomLogicGroupTop WriteXml(ref BomUnits bomUnits)
        {
            LogicSummaryInfo parentInfo = new LogicSummaryInfo();
            Header.Template = m_strTemplateName;
            Header.TemplateType = m_BomTemplateType;

            // The output is written in UTF-16 (Encoding.Unicode), starting with the XML
            // declaration and a fixed comment.
            XmlTextWriter writer = new XmlTextWriter(BomUtils.GetProcessXMLFullPath(), System.Text.Encoding.Unicode);
            writer.WriteStartDocument();
            writer.WriteComment("Xml by Welvidex");

            BomLogicGroupTop tree = BomLogicGroup.createAllStructure(m_BomTemplateType);
			tree.setHeader(Header);
			tree.calculateValuesForItems();
			tree.groupIdenticalChildren();
			tree.calculateValues();
			tree.evaluateTokens(m_MappingList, ref bomUnits);
			tree.writeXml(ref writer, ref bomUnits, ref parentInfo);

            // Flush and Close finish the file before the tree is returned. parentInfo is local and
            // is dropped after writing.
            writer.Flush();
            writer.Close();
            return tree;
        }

        /// <summary>
        /// Writes one element per compound beam, named after its ItemClass. Each holds MNum, MName,
        /// MQuantity, behavior and one item element for each visible beam whose CompoundId equals
        /// the compound's Id. Nothing is written when compound beams are hidden or absent.
        /// </summary>
        static void CreateXMLDataTypeCompound(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            LogicSummaryInfo cParInfo = new LogicSummaryInfo();
            if (IsItemPresent(eSteelObjects.kCompoundBeam) && BomCompoundBeams.Length > 0)
            {
                foreach (BomCompoundBeamItem cCompBeam in BomCompoundBeams)
                {
                    writer.WriteStartElement(cCompBeam.ItemClass);
                    writer.WriteElementString("MNum", cCompBeam.Num);
                    writer.WriteElementString("MName", cCompBeam.Name);
                    writer.WriteElementString("MQuantity", cCompBeam.Quantity.ToString());
                    writer.WriteElementString("behavior", cCompBeam.behavior);
                    foreach (BomBeamItem cBeam in BomBeams)
                    {
                        // Beams with a null or empty CompoundId never match, and beams that were
                        // made invisible are left out.
                        if (cBeam.CompoundId != null && cBeam.CompoundId != "" && cBeam.bInVis == false && cBeam.CompoundId == cCompBeam.Id)
                        {
                            writer.WriteStartElement("item");
                            cBeam.WriteXml(ref writer, ref bomUnits, false, ref cParInfo);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            ParentInfo.AddValuesFrom(cParInfo);
        }


        // bolt patterns that are unassigned (pos -1 id)
        // inside the model extract, they are placed directly under parts
        public static void AppendOrphanObjects(XmlDocument xmlDoc)
        {
            // Handles on-site bolt patterns that sit directly under parts or under an assembly. It
            // returns at once when on-site bolt patterns are hidden, and adds the OrphanNodes
            // placeholder main part only when at least one such pattern exists.
            if (!IsItemPresent(eSteelObjects.kBoltPatternOnSite))
            {
                return;
            }

            // also in <assembly> node
            XmlNodeList xmlListPattern = xmlDoc.SelectNodes("//modelExtract/parts/boltPatternOnSite");
            XmlNodeList xmlListPatternNoOrigin = xmlDoc.SelectNodes("//modelExtract/parts/assembly/boltPatternOnSite");

            if (xmlListPattern.Count > 0 || xmlListPatternNoOrigin.Count > 0)
            {
                // Collects bolts that name a first connected object.
                // regroupAndAssignTempOrphanBolts later tries to move them under the main part
                // that owns that object.
                BomBoltItem[] tmpBolts = new BomBoltItem[0];

                /* Mainpart for OrphanNodes
                 * this is dummy, will not be displayed on the model, just to ensure blank description in the Num field
                 */
                // The placeholder main part for orphan bolts uses a five-space Num and the
                // BasePart "OrphanNodes". Orphan bolts point at it through MainPartId and
                // MainPartNum.
                BomMainPart MPart = new BomMainPart("-");
                MPart.Num = "     ";
                MPart.BasePart = "OrphanNodes";
                MPart.Quantity = 1;
                MPart.XQuantity = 1;

                Array.Resize(ref MainParts, MainParts.Length + 1);
                MainParts.SetValue(MPart, MainParts.Length - 1);


                // For bolt patterns anchored to an non assigned origin point (pos -1 id)
                foreach (XmlNode orphanBolt in xmlListPattern)
                {
                    // Each orphan bolt first points at the placeholder, so a bolt that finds no
                    // owner later still has a main part reference.
                    BomBoltItem curBolt = new BomBoltItem(orphanBolt, 1);
                    curBolt.MainPartId = MPart.BasePart;
                    curBolt.MainPartNum = MPart.Num;
                    if (curBolt.usedForList())
                    {
                        // With exploded bolts on and an explodable set, the sub bolts from
                        // getAllFromBoltSet take the set's place; otherwise the set itself is
                        // kept. Either way, a non-empty FirstConnObjId sends the result to
                        // tmpBolts and an empty one sends it to BomBoltsSite.
                        if( ExplodedBoltsPresent() )
                        {
                            BomBoltItem[] subBolts = curBolt.getAllFromBoltSet();
                            {
                                // for exploded bolts we just copy them to site bolts
                                if (curBolt.isExplodable())
                                {
                                    if (String.IsNullOrEmpty(curBolt.FirstConnObjId) == false)
                                    {
                                        // Example: tmpBolts holds 2 bolts and the set explodes
                                        // into 3. The array grows to 5 and the sub bolts fill
                                        // slots 2, 3 and 4.
                                        int initIndx = tmpBolts.Length;
                                        Array.Resize(ref tmpBolts, initIndx + subBolts.Length);
                                        for (int i = 0; i < subBolts.Length; i++)
                                        {
                                            tmpBolts.SetValue(subBolts[i], initIndx + i);
                                        }
                                    }
                                    else
                                    {
                                        int initIndx = BomBoltsSite.Length;
                                        Array.Resize(ref BomBoltsSite, initIndx + subBolts.Length);
                                        for (int i = 0; i < subBolts.Length; i++)
                                        {
                                            BomBoltsSite.SetValue(subBolts[i], initIndx + i);
                                        }
                                    }
                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(curBolt.FirstConnObjId) == false)
                                    {
                                        Array.Resize(ref tmpBolts, tmpBolts.Length + 1);
                                        tmpBolts.SetValue(curBolt, tmpBolts.Length - 1);
                                    }
                                    else
                                    {
                                        Array.Resize(ref BomBoltsSite, BomBoltsSite.Length + 1);
                                        BomBoltsSite.SetValue(curBolt, BomBoltsSite.Length - 1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(curBolt.FirstConnObjId) == false)
                            {
                                Array.Resize(ref tmpBolts, tmpBolts.Length + 1);
                                tmpBolts.SetValue(curBolt, tmpBolts.Length - 1);
                            }
                            else
                            {
                                Array.Resize(ref BomBoltsSite, BomBoltsSite.Length + 1);
                                BomBoltsSite.SetValue(curBolt, BomBoltsSite.Length - 1);
                            }
                        }
                    }
                }

                // Regrouping runs after the first list only. Bolts from the assembly list below
                // never enter tmpBolts.
                regroupAndAssignTempOrphanBolts(ref tmpBolts);

                // bolt patterns with no origin anchor
                foreach (XmlNode boltPattern in xmlListPatternNoOrigin)
                {
                    // Patterns under an assembly go straight to BomBoltsSite under the
                    // placeholder, whatever their FirstConnObjId, and are exploded into sub bolts
                    // when that applies.
                    BomBoltItem curBolt = new BomBoltItem(boltPattern, 1);
                    curBolt.MainPartId = MPart.BasePart;
                    curBolt.MainPartNum = MPart.Num;
                    if (curBolt.usedForList())
                    {
                        if (ExplodedBoltsPresent())
                        {
                            BomBoltItem[] subBolts = curBolt.getAllFromBoltSet();
                            {
                                // for exploded bolts we just copy them to site bolts
                                if ( curBolt.isExplodable() )
                                {
                                    int initIndx = BomBoltsSite.Length;
                                    Array.Resize(ref BomBoltsSite, initIndx + subBolts.Length);
                                    for (int i = 0; i < subBolts.Length; i++)
                                    {
                                        BomBoltsSite.SetValue(subBolts[i], initIndx + i);
                                    }
                                }
                                else
                                {
                                    Array.Resize(ref BomBoltsSite, BomBoltsSite.Length + 1);
                                    BomBoltsSite.SetValue(curBolt, BomBoltsSite.Length - 1);
                                }
                            }
                        }
                        else
                        {
                            Array.Resize(ref BomBoltsSite, BomBoltsSite.Length + 1);
                            BomBoltsSite.SetValue(curBolt, BomBoltsSite.Length - 1);
                        }
                    }
                }
            }
        }

        // bolt assigned in structure will be reassigned to the appropriate mainpart and subpart
        // the case: non assigned bolt patterns to a point that belongs to an assigned object
        private static void regroupAndAssignTempOrphanBolts(ref BomBoltItem[] tmpBolts)
        {
            // An empty tmpBolts changes nothing. Otherwise each main part collects the temporary
            // bolts whose FirstConnObjId is among its m_strEqualPartIDs and takes the bolts of the
            // first such object. It then counts how many other objects carry an equal bolt group,
            // and splits itself when fewer copies carry the bolts than its Quantity.
            if (tmpBolts.Length == 0)
            {
                return;
            }
            //list to be sure that a bolt is not assigned to more than one object
            ArrayList boltIndices = new ArrayList();
            //The resulting vector with the main parts
            for (int i = 0; i < MainParts.Length; ++i)
            {
                // The loop bound is read on every pass and MainParts can grow inside the loop, so
                // split copies appended here are visited later too.
                BomMainPart curMP = MainParts[i];
                //vector with the not assigned bolts that belong to one part
                BomBoltItem[] curTmpBolts = new BomBoltItem[0];
                foreach (BomBoltItem curBolt in tmpBolts)
                {
                    // if the object id is contained by the object id vector
                    // than all the bolts are assigned to this object => bolt is assigned
                    if (curMP.m_strEqualPartIDs.Contains(curBolt.FirstConnObjId))
                    {
                        //building the vector of not assigned bolts belonging to the same object
                        Array.Resize(ref curTmpBolts, curTmpBolts.Length + 1);
                        curTmpBolts.SetValue(curBolt, curTmpBolts.Length - 1);
                        // Records the position of each matched bolt. The list is read only at the
                        // end, where bolts that were never matched are found missing from it and
                        // appended to BomBoltsSite.
                        boltIndices.Add(Array.IndexOf(tmpBolts, curBolt));
                    }

                }
                // The first matched bolt sets the reference object. It and every bolt with the
                // same FirstConnObjId move under this main part and into BomBoltsSite.
                if (curTmpBolts.Length != 0)
                {
                    //the main part id and mp no of the part that is first in the list will be set
                    //to all other bolt patterns to be in the same main part
                    curTmpBolts[0].MainPartId = curMP.BasePart;
                    curTmpBolts[0].MainPartNum = curMP.Num;
                    //building the vector of bolt that will be assigned
                    Array.Resize(ref BomBoltsSite, BomBoltsSite.Length + 1);
                    BomBoltsSite.SetValue(curTmpBolts[0], BomBoltsSite.Length - 1);

                    // numberOfObjInBolt starts as the size of the first object's bolt group. It
                    // grows by one for each bolt of another object whose whole group is equal.
                    int numberOfObjInBolt = 1;
                    BomBoltItem[] boltsFromSameElement = new BomBoltItem[0];
                    string[] objectIds = new string[1] { curTmpBolts[0].FirstConnObjId };


                    // Both the count and the group of the first object's bolts come from this
                    // call. That group is the pattern the other objects are compared with.
                    int numberTempBolts = getNumberOfBoltsFromTheSameElement(curTmpBolts[0].FirstConnObjId, curTmpBolts, ref boltsFromSameElement);
                    numberOfObjInBolt *= numberTempBolts;

                    // assign all the objects that are in the same object group(row)
                    for (int j = 1; j < curTmpBolts.Length; j++)
                    {
                        if (curTmpBolts[0].FirstConnObjId == curTmpBolts[j].FirstConnObjId)
                        {
                            curTmpBolts[j].MainPartId = curMP.BasePart;
                            curTmpBolts[j].MainPartNum = curMP.Num;
                            //building the vector of bolt that will be assigned
                            Array.Resize(ref BomBoltsSite, BomBoltsSite.Length + 1);
                            BomBoltsSite.SetValue(curTmpBolts[j], BomBoltsSite.Length - 1);
                        }
                        else
                        {
                            BomBoltItem[] boltsFromCurrentElement = new BomBoltItem[0];
                            int numberCurrentTempBolts = getNumberOfBoltsFromTheSameElement(curTmpBolts[j].FirstConnObjId, curTmpBolts, ref boltsFromCurrentElement);
                            // A bolt on another object counts only if that object has the same
                            // number of bolts and the groups match one to one. Example: object A
                            // has bolts A1, A2 and object B has equal bolts B1, B2, in that order.
                            // The count starts at 2, and B1 and B2 each add 1, giving 4. So
                            // MPQuantity = 4 / 2 = 2, and objectIds holds A, B, B.
                            if (numberTempBolts == numberCurrentTempBolts && compareBoltGroups(boltsFromSameElement, boltsFromCurrentElement))
                            {
                                numberOfObjInBolt += 1;
                                //building the vector of different object ids for construction of bolt
                                Array.Resize(ref objectIds, objectIds.Length + 1);
                                objectIds.SetValue(curTmpBolts[j].FirstConnObjId, objectIds.Length - 1);
                            }
                        }
                    }
                    // this will give the real quantity of a assembled bolt
                    long MPQuantity = numberOfObjInBolt / numberTempBolts;

                    // if the MP has a quantity greater than 1 then it will divided in more mainparts with the same values,
                    // but calculated
                    if (MPQuantity < curMP.Quantity)
                    {
                        // From here MPQuantity means the number of copies without these bolts.
                        // Example: Quantity 5 with MPQuantity 2 gives 3. The original keeps the 2
                        // bolted copies and a new main part takes the other 3.
                        MPQuantity = curMP.Quantity - MPQuantity;
                        // The copy goes to the end of MainParts, so the outer loop later processes
                        // it as a main part of its own.
                        BomMainPart curMPNew = new BomMainPart(curMP);
                        Array.Resize(ref MainParts, MainParts.Length + 1);
                        MainParts.SetValue(curMPNew, MainParts.Length - 1);

                        // decrease the quantity and quantity X of the copied mp with the quantity of new main parts
                        curMP.m_strEqualPartIDs.Clear();

                        // the prices, weights and sst must be decreased depending of the qtuantity of the current main part
                        curMP.TotalPaint *= ((double)(curMP.Quantity - MPQuantity)) / ((double)(curMP.Quantity));
                        // Both parts scale their totals by the share each keeps, and both divide
                        // by the original Quantity, which must still be unchanged here. Example:
                        // Quantity 5, MPQuantity 3, TotalWeight 100. The original gets 100 × 2/5 =
                        // 40 and the copy 100 × 3/5 = 60.
                        curMP.TotalPrice *= ((double)(curMP.Quantity - MPQuantity)) / ((double)(curMP.Quantity));
                        curMP.TotalWeight *= ((double)(curMP.Quantity - MPQuantity)) / ((double)(curMP.Quantity));
                        curMP.TotalExactWeight *= ((double)(curMP.Quantity - MPQuantity)) / ((double)(curMP.Quantity));
                        curMP.TotalAmount = (curMP.TotalAmount * (curMP.Quantity - MPQuantity)) / curMP.Quantity;

                        curMPNew.TotalPaint *= ((double)(MPQuantity)) / ((double)(curMP.Quantity));
                        curMPNew.TotalPrice *= ((double)(MPQuantity)) / ((double)(curMP.Quantity));
                        curMPNew.TotalWeight *= ((double)(MPQuantity)) / ((double)(curMP.Quantity));
                        curMPNew.TotalExactWeight *= ((double)(MPQuantity)) / ((double)(curMP.Quantity));
                        curMPNew.TotalAmount = (curMPNew.TotalAmount * MPQuantity) / curMP.Quantity;

                        // The quantities are reduced only after both scalings, since the scale
                        // factors need the original Quantity. In the example the original ends
                        // with Quantity 2 and the copy with 3.
                        curMP.Quantity -= MPQuantity;
                        curMP.XQuantity -= MPQuantity;


                        // we decrease the quantity and quantity X of the old one with the quantity of the new mp
                        // we set the new quantity to the new mp
                        curMPNew.Quantity = MPQuantity;
                        curMPNew.XQuantity = MPQuantity;

                        // setting the new IDs for the split main parts
                        curMPNew.Id = getNewNameForSplitting(curMPNew.Id);
                        // The copy's Id and BasePart get a #Split suffix, so the copy's items,
                        // renamed in splitItemsFromMainPart, point at a distinct BasePart.
                        curMPNew.BasePart = getNewNameForSplitting(curMPNew.BasePart);

                        // call for split different vectors, to set new main part names(id+baseobj) on them
                        splitItemsFromMainPart(curMP.Quantity, MPQuantity, curMP.BasePart, curMP.Num, curMPNew.BasePart);

                        // put the different assigned object to the both vectors
                        for (int j = 0; j < objectIds.Length; j++)
                        {
                            // The original main part ends up owning exactly the object ids that
                            // carry the bolts. Those ids are removed from the copy's list where
                            // present.
                            curMP.m_strEqualPartIDs.Add(objectIds[j]);
                            if (curMPNew.m_strEqualPartIDs.Contains(objectIds[j]))
                            {
                                curMPNew.m_strEqualPartIDs.Remove(objectIds[j]);
                            }

                        }
                    }
                    else
                    {
                        // No split is needed. Each bolt of the first object's group gets
                        // MPQuantity as its main part quantity, for instance 2 when both copies
                        // carry the bolts.
                        for (int j = 0; j < boltsFromSameElement.Length; j++)
                        {
                            //to keep the proper number of the same bolt
                            boltsFromSameElement[j].m_mainPartQuantity = MPQuantity;
                        }
                    }
                }
            }

            //The vector of bolt patterns that could not be assigned
            for (int i = 0; i < tmpBolts.Length; i++)
            {
                // Bolts that matched no main part keep their placeholder reference and are
                // appended to BomBoltsSite unchanged.
                if (!boltIndices.Contains(i))
                {
                    Array.Resize(ref BomBoltsSite, BomBoltsSite.Length + 1);
                    BomBoltsSite.SetValue(tmpBolts[i], BomBoltsSite.Length - 1);
                }
            }
        }

        /// <summary>
        /// Appends every bolt with the given FirstConnObjId to the passed array and returns that
        /// array's final length. It does not clear the array first, so callers pass a new empty one
        /// to get a plain count. Example: ids X, Y, X give 2 for X.
        /// </summary>
        private static int getNumberOfBoltsFromTheSameElement(string firstConnObjId, BomBoltItem[] bolts, ref BomBoltItem[] boltsFromSameElement)
        {
            for (int i = 0; i < bolts.Length; i++)
            {
                if (firstConnObjId == bolts[i].FirstConnObjId)
                {
                    Array.Resize(ref boltsFromSameElement, boltsFromSameElement.Length + 1);
                    boltsFromSameElement.SetValue(bolts[i], boltsFromSameElement.Length - 1);
                }
            }
            return boltsFromSameElement.Length;
        }

        /// <summary>
        /// Checks that each bolt of the first group finds its own equal in the second group by
        /// isEqualTo. Matched entries of the second array are set to null so none is used twice,
        /// which changes the caller's array. Only the first group's side is checked, so equal sizes
        /// are left to the caller. An empty first group returns true. Example: [a, a] against [a,
        /// b] fails on the second a.
        /// </summary>
        private static bool compareBoltGroups(BomBoltItem[] boltGr1, BomBoltItem[] boltGr2)
        {
            bool areEqual = true;
            foreach (BomBoltItem boltGr1Item in boltGr1)
            {
                bool foundItem = false;
                for (int i = 0; i < boltGr2.Length; i++)
                {
                    if (boltGr2[i] != null && boltGr1Item.isEqualTo(boltGr2[i]))
                    {
                        boltGr2[i] = null;
                        foundItem = true;
                        break;
                    }
                }
                if (!foundItem)
                {
                    areEqual = false;
                    break;
                }
            }
            return areEqual;
        }

        // for each splitting operation, we set modified string #Split increased for the same main part(with the same base obj)
        private static string getNewNameForSplitting(string strInit)
        {
            string retVal = "";

            string strToSearch = "#Split";
            int indx = strInit.IndexOf(strToSearch);

            // An index below 1 covers both a name with no "#Split" and one with "#Split" at the
            // very start; both just get "#Split1" appended. Example: "MP7" becomes "MP7#Split1".
            if (indx < 1)
            {
                retVal = strInit + "#Split1";
            }
            else
            {
                int count = 1;

                // TryParse writes 0 into count when the suffix is not a number, so "MP7#Splitx"
                // becomes "MP7#Split1", while "MP7#Split2" becomes "MP7#Split3".
                int.TryParse(strInit.Substring(indx + strToSearch.Length), out count);

                count++;
                retVal = strInit.Substring(0, indx) + strToSearch + count.ToString();
            }

            return retVal;
        }

        /// <summary>
        /// Goes through every item array. Each item whose MainPartId and MainPartNum match the
        /// split main part keeps remainingQuantity as its main part quantity, and a copy with
        /// newQuantity, pointing at newBasePartName, is appended. Site bolts only get the remaining
        /// quantity and are not copied.
        /// </summary>
        private static void splitItemsFromMainPart(long remainingQuantity, long newQuantity, string BasePart, string Num, string newBasePartName)
        {

            // foreach reads the array the field held when the loop began. Array.Resize assigns a
            // new array to the field, so copies appended here are not visited again.
            foreach (BomBeamItem bomItem in BomBeams)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    BomBeamItem bomItemNew = new BomBeamItem(bomItem);
                    bomItem.m_mainPartQuantity = remainingQuantity;
                    bomItemNew.m_mainPartQuantity = newQuantity;
                    bomItemNew.MainPartId = newBasePartName;
                    bomItemNew.MainPartNum = Num;
                    Array.Resize(ref BomBeams, BomBeams.Length + 1);
                    BomBeams.SetValue(bomItemNew, BomBeams.Length - 1);
                }
            }


            foreach (BomBentBeamItem bomItem in BomBentBeams)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    BomBentBeamItem bomItemNew = new BomBentBeamItem(bomItem);
                    bomItem.m_mainPartQuantity = remainingQuantity;
                    bomItemNew.m_mainPartQuantity = newQuantity;
                    bomItemNew.MainPartId = newBasePartName;
                    bomItemNew.MainPartNum = Num;
                    Array.Resize(ref BomBentBeams, BomBentBeams.Length + 1);
                    BomBentBeams.SetValue(bomItemNew, BomBentBeams.Length - 1);
                }
            }

            foreach (BomCompoundBeamItem bomItem in BomCompoundBeams)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    BomCompoundBeamItem bomItemNew = new BomCompoundBeamItem(bomItem);
                    bomItem.m_mainPartQuantity = remainingQuantity;
                    bomItemNew.m_mainPartQuantity = newQuantity;
                    bomItemNew.MainPartId = newBasePartName;
                    bomItemNew.MainPartNum = Num;
                    Array.Resize(ref BomCompoundBeams, BomCompoundBeams.Length + 1);
                    BomCompoundBeams.SetValue(bomItemNew, BomCompoundBeams.Length - 1);
                }
            }

            foreach (BomPlateItem bomItem in BomPlates)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    BomPlateItem bomItemNew = new BomPlateItem(bomItem);
                    bomItem.m_mainPartQuantity = remainingQuantity;
                    bomItemNew.m_mainPartQuantity = newQuantity;
                    bomItemNew.MainPartId = newBasePartName;
                    bomItemNew.MainPartNum = Num;
                    Array.Resize(ref BomPlates, BomPlates.Length + 1);
                    BomPlates.SetValue(bomItemNew, BomPlates.Length - 1);
                }
            }

            foreach (BomArticleItem bomItem in BomArticles)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    BomArticleItem bomItemNew = new BomArticleItem(bomItem);
                    bomItem.m_mainPartQuantity = remainingQuantity;
                    bomItemNew.m_mainPartQuantity = newQuantity;
                    bomItemNew.MainPartId = newBasePartName;
                    bomItemNew.MainPartNum = Num;
                    Array.Resize(ref BomArticles, BomArticles.Length + 1);
                    BomArticles.SetValue(bomItemNew, BomArticles.Length - 1);
                }
            }

            foreach (BomConnectorPatternItem bomItem in BomConnectors)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    BomConnectorPatternItem bomItemNew = new BomConnectorPatternItem(bomItem);
                    bomItem.m_mainPartQuantity = remainingQuantity;
                    bomItemNew.m_mainPartQuantity = newQuantity;
                    bomItemNew.MainPartId = newBasePartName;
                    bomItemNew.MainPartNum = Num;
                    Array.Resize(ref BomConnectors, BomConnectors.Length + 1);
                    BomConnectors.SetValue(bomItemNew, BomConnectors.Length - 1);
                }
            }

            foreach (BomBoltItem bomItem in BomBolts)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    BomBoltItem bomItemNew = new BomBoltItem(bomItem);
                    bomItem.m_mainPartQuantity = remainingQuantity;
                    bomItemNew.m_mainPartQuantity = newQuantity;
                    bomItemNew.MainPartId = newBasePartName;
                    bomItemNew.MainPartNum = Num;
                    Array.Resize(ref BomBolts, BomBolts.Length + 1);
                    BomBolts.SetValue(bomItemNew, BomBolts.Length - 1);
                }
            }

            foreach (BomBoltItem bomItem in BomBoltsSite)
            {
                if (bomItem.MainPartId == BasePart && bomItem.MainPartNum == Num)
                {
                    bomItem.m_mainPartQuantity = remainingQuantity;
                }
            }

        }

        /// <summary>
        /// Writes one category element per non-empty visible kind, in a fixed order: beams, bent
        /// beams, compound beams, plates, connector patterns, bolts, articles. Each array's length
        /// is checked first because WriteObjectsByCategory reads the first item.
        /// </summary>
        static void CreateXMLDataType0(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            LogicSummaryInfo cParInfo = new LogicSummaryInfo();
            if (IsItemPresent(eSteelObjects.kBeam) || IsItemPresent(eSteelObjects.kCompoundBeam))
            {
                if (BomBeams.Length > 0)
                {
                    // Beams belonging to compound beams with behavior "OneBeam" are made invisible
                    // before the beams are written.
                    removeCompoundComponents(BomBeams);
                    WriteObjectsByCategory(BomBeams, ref writer, ref bomUnits, ref cParInfo);
                }
            }
            if (IsItemPresent(eSteelObjects.kBentBeam))
            {
                if (BomBentBeams.Length > 0)
                {
                    WriteObjectsByCategory(BomBentBeams, ref writer, ref bomUnits, ref cParInfo);
                }
            }
            if (IsItemPresent(eSteelObjects.kCompoundBeam) || IsItemPresent(eSteelObjects.kBeam))
            {
                if (BomCompoundBeams.Length > 0)
                {

                    WriteObjectsByCategory(BomCompoundBeams, ref writer, ref bomUnits, ref cParInfo);
                }
            }
            if (IsItemPresent(eSteelObjects.kPlate))
            {
                if (BomPlates.Length > 0)
                {
                    WriteObjectsByCategory(BomPlates, ref writer, ref bomUnits, ref cParInfo);
                }
            }
            if (IsItemPresent(eSteelObjects.kConnectorPattern))
            {
                if (BomConnectors.Length > 0)
                {
                    WriteObjectsByCategory(BomConnectors, ref writer, ref bomUnits, ref cParInfo);
                }
            }
            // For these two template types, shop and site bolts are summed and written together
            // through BomBoltItemSet. For all other types, each bolt list is written on its own
            // when its kind is visible.
            if (m_BomTemplateType == (int)eBomTemplateType.kContourPlates
                || m_BomTemplateType == (int)eBomTemplateType.kBomTestLists)
            {
                SumIdenticalBolts(BomBoltsSite);
                SumIdenticalBolts(BomBolts);
                BomBoltItemSet boltItemSet = new BomBoltItemSet(BomBoltsSite, BomBolts);
                boltItemSet.WriteObjectsByCategory(ref writer, ref bomUnits, ref cParInfo);
            }
            else
            {
                if (IsItemPresent(eSteelObjects.kBoltPattern))
                {
                    if (BomBolts.Length > 0)
                    {
                        WriteObjectsByCategory(BomBolts, ref writer, ref bomUnits, ref cParInfo);
                    }
                }
                if (IsItemPresent(eSteelObjects.kBoltPatternOnSite))
                {
                    if (BomBoltsSite.Length > 0)
                    {
                        WriteObjectsByCategory(BomBoltsSite, ref writer, ref bomUnits, ref cParInfo);
                    }
                }
            }
            if (IsItemPresent(eSteelObjects.kArticle))
            {
                if (BomArticles.Length > 0)
                {
                    WriteObjectsByCategory(BomArticles, ref writer, ref bomUnits, ref cParInfo);
                }
            }
            ParentInfo.AddValuesFrom(cParInfo);
        }

        /// <summary>
        /// Multiplies item quantities by their main part quantities, builds summary names, groups
        /// the items by Summary under new main parts, and writes them as Beams, Plates, Bolts and
        /// Connectors elements.
        /// </summary>
        static void CreateXMLDataType_Sum(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            LogicSummaryInfo cParInfo = new LogicSummaryInfo();

            // Quantities change in place. An item with Quantity 2 under a main part with Quantity
            // 3 becomes 6, and ExplicitQuantity is multiplied by XQuantity the same way. Running
            // this twice would multiply twice, and an item matched by two main parts with the same
            // BasePart is multiplied by both.
            foreach (BomMainPart curMP in MainParts)
            {
                foreach (BomItem curItem in BomBeams)
                {
                    if (curMP.BasePart == curItem.MainPartId)
                    {
                        curItem.Quantity *= curMP.Quantity;
                        curItem.ExplicitQuantity *= curMP.XQuantity;
                    }
                }
                foreach (BomItem curItem in BomCompoundBeams)
                {
                    if (curMP.BasePart == curItem.MainPartId)
                    {
                        curItem.Quantity *= curMP.Quantity;
                        curItem.ExplicitQuantity *= curMP.XQuantity;
                    }
                }
                foreach (BomItem curItem in BomPlates)
                {
                    if (curMP.BasePart == curItem.MainPartId)
                    {
                        curItem.Quantity *= curMP.Quantity;
                        curItem.ExplicitQuantity *= curMP.XQuantity;
                    }
                }
                foreach (BomItem curItem in BomArticles)
                {
                    if (curMP.BasePart == curItem.MainPartId)
                    {
                        curItem.Quantity *= curMP.Quantity;
                        curItem.ExplicitQuantity *= curMP.XQuantity;
                    }
                }
                foreach (BomItem curItem in BomBolts)
                {
                    if (curMP.BasePart == curItem.MainPartId)
                    {
                        curItem.Quantity *= curMP.Quantity;
                        curItem.ExplicitQuantity *= curMP.XQuantity;
                    }
                }
                foreach (BomItem curItem in BomBoltsSite)
                {
                    if (curMP.BasePart == curItem.MainPartId)
                    {
                        curItem.Quantity *= curMP.Quantity;
                        curItem.ExplicitQuantity *= curMP.XQuantity;
                    }
                }
            }

            // Summary names are built after the multiplication, so the quantity tokens carry the
            // multiplied values.
            for (int i = 0; i < BomBeams.Length; i++)
            {
                FindSummaryNameBeam(ref m_strBeamSumName, ref (BomBeams[i]), ref bomUnits);
            }
            for (int i = 0; i < BomBentBeams.Length; i++)
            {
                FindSummaryNameBentBeam(ref m_strBeamSumName, ref (BomBentBeams[i]), ref bomUnits);
            }
            for (int i = 0; i < BomCompoundBeams.Length; i++)
            {
                BomBeamItem beam = BomCompoundBeams[i];                
                FindSummaryNameBeam(ref m_strBeamSumName, ref beam, ref bomUnits);
            }
            for (int i = 0; i < BomPlates.Length; i++)
            {
                FindSummaryNamePlate(ref m_strPlateSumName, ref (BomPlates[i]), ref bomUnits);
            }

            foreach (BomBoltItem cBolt in BomBolts)
            {
                cBolt.Summary = cBolt.SetName + cBolt.Standard + cBolt.Diameter + cBolt.BoltLength +
                                cBolt.MaterialName + cBolt.CoatingName;
            }
            foreach (BomBoltItem cBolt in BomBoltsSite)
            {
                cBolt.Summary = cBolt.SetName + cBolt.Standard + cBolt.Diameter + cBolt.BoltLength +
                                cBolt.MaterialName + cBolt.CoatingName;
            }

            foreach (BomConnectorPatternItem cConn in BomConnectors)
            {
                cConn.Summary = BomDbAccess.SteelObjectNames[(int)eSteelObjects.kConnectors];
            }

            // One grouping main part is made per distinct Summary. Beams and bent beams share
            // BeamParts, and shop and site bolts share BoltParts. The search is linear, and an
            // item whose Summary is already present adds no new group.
            BomMainPart[] BeamParts = new BomMainPart[0];
            BomMainPart[] PlateParts = new BomMainPart[0];
            BomMainPart[] BoltParts = new BomMainPart[0];
            BomMainPart[] ConnParts = new BomMainPart[0];
            foreach (BomBeamItem curItem in BomBeams)
            {
                bool already_existing = false;
                foreach (BomMainPart curExBM in BeamParts)
                {
                    if (curExBM.BasePart == curItem.Summary)
                    {
                        already_existing = true;
                        break;
                    }
                }

                if (!already_existing)
                {
                    BomMainPart cMPart = new BomMainPart(curItem.Summary);
                    cMPart.BasePart = curItem.Summary;
                    Array.Resize(ref BeamParts, BeamParts.Length + 1);
                    BeamParts[BeamParts.Length - 1] = cMPart;
                    curItem.MainPartId = curItem.Summary;
                }
            }
            // TotalizeSubParts runs on each group once the groups for that kind exist.
            foreach (BomMainPart curMPart in BeamParts)
            {
                curMPart.TotalizeSubParts();
            }
            foreach (BomBentBeamItem curItem in BomBentBeams)
            {
                bool already_existing = false;
                foreach (BomMainPart curExBM in BeamParts)
                {
                    if (curExBM.BasePart == curItem.Summary)
                    {
                        already_existing = true;
                        break;
                    }
                }

                if (!already_existing)
                {
                    BomMainPart cMPart = new BomMainPart(curItem.Summary);
                    cMPart.BasePart = curItem.Summary;
                    Array.Resize(ref BeamParts, BeamParts.Length + 1);
                    BeamParts[BeamParts.Length - 1] = cMPart;
                    curItem.MainPartId = curItem.Summary;
                }
            }
            foreach (BomMainPart curMPart in BeamParts)
            {
                curMPart.TotalizeSubParts();
            }
            foreach (BomPlateItem curItem in BomPlates)
            {
                bool already_existing = false;
                foreach (BomMainPart curExBM in PlateParts)
                {
                    if (curExBM.BasePart == curItem.Summary)
                    {
                        already_existing = true;
                        break;
                    }
                }

                if (!already_existing)
                {
                    BomMainPart cMPart = new BomMainPart(curItem.Summary);
                    cMPart.BasePart = curItem.Summary;
                    Array.Resize(ref PlateParts, PlateParts.Length + 1);
                    PlateParts[PlateParts.Length - 1] = cMPart;
                    curItem.MainPartId = curItem.Summary;
                }
            }
            foreach (BomMainPart curMPart in PlateParts)
            {
                curMPart.TotalizeSubParts();
            }
            foreach (BomConnectorPatternItem curItem in BomConnectors)
            {
                bool already_existing = false;
                foreach (BomMainPart curExBM in ConnParts)
                {
                    if (curExBM.BasePart == curItem.Summary)
                    {
                        already_existing = true;
                        break;
                    }
                }

                if (!already_existing)
                {
                    BomMainPart cMPart = new BomMainPart(curItem.Summary);
                    cMPart.BasePart = curItem.Summary;
                    Array.Resize(ref ConnParts, ConnParts.Length + 1);
                    ConnParts[ConnParts.Length - 1] = cMPart;
                    curItem.MainPartId = curItem.Summary;
                }
            }
            foreach (BomMainPart curMPart in ConnParts)
            {
                curMPart.TotalizeSubParts();
            }
            foreach (BomBoltItem curItem in BomBolts)
            {
                bool already_existing = false;
                foreach (BomMainPart curExBM in BoltParts)
                {
                    if (curExBM.BasePart == curItem.Summary)
                    {
                        already_existing = true;
                        break;
                    }
                }

                if (!already_existing)
                {
                    BomMainPart cMPart = new BomMainPart(curItem.Summary);
                    cMPart.BasePart = curItem.Summary;
                    Array.Resize(ref BoltParts, BoltParts.Length + 1);
                    BoltParts[BoltParts.Length - 1] = cMPart;
                    curItem.MainPartId = curItem.Summary;
                }
            }
            foreach (BomBoltItem curItem in BomBoltsSite)
            {
                bool already_existing = false;
                foreach (BomMainPart curExBM in BoltParts)
                {
                    if (curExBM.BasePart == curItem.Summary)
                    {
                        already_existing = true;
                        break;
                    }
                }

                if (!already_existing)
                {
                    BomMainPart cMPart = new BomMainPart(curItem.Summary);
                    cMPart.BasePart = curItem.Summary;
                    Array.Resize(ref BoltParts, BoltParts.Length + 1);
                    BoltParts[BoltParts.Length - 1] = cMPart;
                    curItem.MainPartId = curItem.Summary;
                }
            }
            foreach (BomMainPart curMPart in BoltParts)
            {
                curMPart.TotalizeSubParts();
            }
            // The four elements are always written, empty when no group exists, and every group is
            // written in the "Summary" mode.
            writer.WriteStartElement("Beams");
            foreach (BomMainPart curMPart in BeamParts)
            {
                curMPart.WriteXml(ref writer, ref bomUnits, "Summary", ref cParInfo);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Plates");
            foreach (BomMainPart curMPart in PlateParts)
            {
                curMPart.WriteXml(ref writer, ref bomUnits, "Summary", ref cParInfo);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Bolts");
            foreach (BomMainPart curMPart in BoltParts)
            {
                curMPart.WriteXml(ref writer, ref bomUnits, "Summary", ref cParInfo);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Connectors");
            foreach (BomMainPart curMPart in ConnParts)
            {
                curMPart.WriteXml(ref writer, ref bomUnits, "Summary", ref cParInfo);
            }
            writer.WriteEndElement();

            ParentInfo.AddValuesFrom(cParInfo);
        }

        /// <summary>
        /// Resets the array to length 0 and fills it with the fixed token names: item tokens first,
        /// then main part and assembly tokens. The summary builders give the GenericString this
        /// list before adding entries with the same names.
        /// </summary>
        private static void FillStringArray(ref DSCROOTSCOMLib.StringArray astStringArray)
        {
            astStringArray.setLength(0);
            string curString = "IName";
            astStringArray.sAppend(ref curString);
            curString = "IDStV";
            astStringArray.sAppend(ref curString);
            curString = "ISawLength";
            astStringArray.sAppend(ref curString);
            curString = "ISysLength";
            astStringArray.sAppend(ref curString);
            curString = "IAngleX1";
            astStringArray.sAppend(ref curString);
            curString = "IAngleX2";
            astStringArray.sAppend(ref curString);
            curString = "IAngleY1";
            astStringArray.sAppend(ref curString);
            curString = "IAngleY2";
            astStringArray.sAppend(ref curString);
            curString = "IThick";
            astStringArray.sAppend(ref curString);
            curString = "ILength";
            astStringArray.sAppend(ref curString);
            curString = "IQuantity";
            astStringArray.sAppend(ref curString);
            curString = "IGlobalQuantity";
            astStringArray.sAppend(ref curString);
            curString = "INum";
            astStringArray.sAppend(ref curString);
            curString = "IPNum";
            astStringArray.sAppend(ref curString);
            curString = "IClass";
            astStringArray.sAppend(ref curString);
            curString = "IMaterial";
            astStringArray.sAppend(ref curString);
            curString = "ICoating";
            astStringArray.sAppend(ref curString);
            curString = "IWeight";
            astStringArray.sAppend(ref curString);
            curString = "IPaint";
            astStringArray.sAppend(ref curString);
            curString = "IGlobalWeight";
            astStringArray.sAppend(ref curString);
            curString = "IGlobalPaint";
            astStringArray.sAppend(ref curString);
            curString = "IWeightMetre";
            astStringArray.sAppend(ref curString);
            curString = "IPaintMetre";
            astStringArray.sAppend(ref curString);
            curString = "IHoles";
            astStringArray.sAppend(ref curString);
            curString = "IRadius";
            astStringArray.sAppend(ref curString);
            curString = "INc";
            astStringArray.sAppend(ref curString);
            curString = "ICommodity";
            astStringArray.sAppend(ref curString);
            curString = "IDenotation";
            astStringArray.sAppend(ref curString);
            curString = "IAnnotation";
            astStringArray.sAppend(ref curString);
            curString = "IRole";
            astStringArray.sAppend(ref curString);
            curString = "IPrice";
            astStringArray.sAppend(ref curString);
            curString = "ITotalPrice";
            astStringArray.sAppend(ref curString);
            curString = "IGlobalPrice";
            astStringArray.sAppend(ref curString);
            curString = "ISupplier";
            astStringArray.sAppend(ref curString);

            curString = "MNum";
            astStringArray.sAppend(ref curString);
            curString = "MName";
            astStringArray.sAppend(ref curString);
            curString = "SSummary";
            astStringArray.sAppend(ref curString);
            curString = "MQuantity";
            astStringArray.sAppend(ref curString);
            curString = "MUnitWeight";
            astStringArray.sAppend(ref curString);
            curString = "MUnitPaint";
            astStringArray.sAppend(ref curString);
            curString = "MTotalWeight";
            astStringArray.sAppend(ref curString);
            curString = "MTotalPaint";
            astStringArray.sAppend(ref curString);
            curString = "MX";
            astStringArray.sAppend(ref curString);
            curString = "MY";
            astStringArray.sAppend(ref curString);
            curString = "MZ";
            astStringArray.sAppend(ref curString);
            curString = "MUnitAmount";
            astStringArray.sAppend(ref curString);
            curString = "MTotalAmount";
            astStringArray.sAppend(ref curString);
            curString = "MUnitPrice";
            astStringArray.sAppend(ref curString);
            curString = "MTotalPrice";
            astStringArray.sAppend(ref curString);
            curString = "SLength";
            astStringArray.sAppend(ref curString);
            curString = "SSawLength";
            astStringArray.sAppend(ref curString);
            curString = "MAssembly";
            astStringArray.sAppend(ref curString);
            curString = "MAWeight";
            astStringArray.sAppend(ref curString);
            curString = "MAPaint";
            astStringArray.sAppend(ref curString);
            curString = "MAAmount";
            astStringArray.sAppend(ref curString);
            curString = "MAMainAmount";
            astStringArray.sAppend(ref curString);
            curString = "MAPrice";
            astStringArray.sAppend(ref curString);
        }

        /// <summary>
        /// Fills a GenericString with the beam's values under the token names, hands it the kernel,
        /// and stores the text it produces as the beam's Summary. Cosmetic defaults for distance
        /// formatting are switched off while the values are formatted and switched back on at the
        /// end.
        /// </summary>
        private static void FindSummaryNameBeam( ref string strKernel, ref BomBeamItem beam, ref BomUnits bomUnits )
        {
            bomUnits.astUnitOfDistance.setUseCosmeticDefaults(0);

            string curValue;
            string curDesc;

            // A new GenericString and StringArray are made on every call, so no entry carries over
            // from a previous item.
            DSCROOTSCOMLib.GenericString astGenericString = new DSCROOTSCOMLib.GenericString();
            DSCROOTSCOMLib.StringArray astStringArray = new DSCROOTSCOMLib.StringArray();

            FillStringArray( ref astStringArray );
            astGenericString.setStringsArray(astStringArray);

            curDesc = "IName"; astStringArray.sAppend(ref curDesc);
            astGenericString.sAddSEntry(ref curDesc, ref beam.Name);

            curDesc = "IDStV"; 
            astGenericString.sAddSEntry(ref curDesc, ref beam.DStV);

            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.SawLength, bomUnits.TrimLastZeros);
            curDesc = "ISawLength"; 
            astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.SysLength, bomUnits.TrimLastZeros);
            curDesc = "ISysLength"; 
            astGenericString.sAddSEntry(ref curDesc, ref curValue);

            curValue = bomUnits.astUnitOfAngle.getDisplayString(beam.AngleX1, bomUnits.TrimLastZeros); 
            curDesc = "IAngleX1"; 
            astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfAngle.getDisplayString(beam.AngleX2, bomUnits.TrimLastZeros); 
            curDesc = "IAngleX2"; 
            astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfAngle.getDisplayString(beam.AngleY1, bomUnits.TrimLastZeros); 
            curDesc = "IAngleY1"; 
            astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfAngle.getDisplayString(beam.AngleY2, bomUnits.TrimLastZeros); 
            curDesc = "IAngleY2"; 
            astGenericString.sAddSEntry(ref curDesc, ref curValue);

            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.Length, bomUnits.TrimLastZeros); 
            curDesc = "ILength"; 
            astGenericString.sAddSEntry(ref curDesc, ref curValue);
            // IQuantity and IGlobalQuantity both take the beam's Quantity.
            curDesc = "IQuantity"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IGlobalQuantity"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "INum"; astGenericString.sAddSEntry(ref curDesc, ref beam.Num);
            curDesc = "IPNum"; astGenericString.sAddSEntry(ref curDesc, ref beam.NumP);
            curDesc = "IClass"; astGenericString.sAddSEntry(ref curDesc, ref beam.ItemClass);
            curDesc = "IMaterial"; astGenericString.sAddSEntry(ref curDesc, ref beam.MaterialName);
            curDesc = "ICoating"; astGenericString.sAddSEntry(ref curDesc, ref beam.CoatingName);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.UnitWeight, bomUnits.TrimLastZeros);
            curDesc = "IWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(beam.UnitPaint, bomUnits.TrimLastZeros);
            curDesc = "IPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.GlobalWeight, bomUnits.TrimLastZeros);
            curDesc = "IGlobalWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(beam.GlobalPaint, bomUnits.TrimLastZeros);
            curDesc = "IGlobalPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.MetreWeight, bomUnits.TrimLastZeros);
            curDesc = "IWeightMetre"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(beam.MetrePaint, bomUnits.TrimLastZeros);
            curDesc = "IPaintMetre"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IHoles"; curValue = beam.NumHoles.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            // A straight beam always reports radius "0". Only the bent beam variant formats a real
            // radius.
            curDesc = "IRadius"; curValue = "0"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "INc"; astGenericString.sAddSEntry(ref curDesc, ref beam.NCFile);
            curDesc = "ICommodity"; astGenericString.sAddSEntry(ref curDesc, ref beam.Commodity);
            curDesc = "IDenotation"; astGenericString.sAddSEntry(ref curDesc, ref beam.Denotation);
            curDesc = "IAnnotation"; astGenericString.sAddSEntry(ref curDesc, ref beam.Annotation);
            curDesc = "IRole"; astGenericString.sAddSEntry(ref curDesc, ref beam.RoleName);
            curDesc = "IPrice"; curValue = beam.Price.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "ITotalPrice"; curValue = beam.TotalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IGlobalPrice"; curValue = beam.GlobalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "ISupplier"; astGenericString.sAddSEntry(ref curDesc, ref beam.Supplier);

            // Four external values are read, so External must hold at least four entries.
            for (int i = 1; i <= 4; i++)
            {
                curDesc = "IExternal" + i.ToString();
                astGenericString.sAddSEntry(ref curDesc, ref beam.External[i - 1]);
            }

            // The main part tokens are filled from the beam itself: an empty number and
            // coordinates, MQuantity "1", the beam kernel as MName and SSummary, and empty
            // assembly values.
            curDesc = "MNum"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MName"; astGenericString.sAddSEntry(ref curDesc, ref m_strBeamSumName);
            curDesc = "SSummary"; astGenericString.sAddSEntry(ref curDesc, ref m_strBeamSumName);
            curDesc = "MQuantity"; curValue = "1"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.UnitWeight, bomUnits.TrimLastZeros);
            curDesc = "MUnitWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.UnitPaint, bomUnits.TrimLastZeros);
            curDesc = "MUnitPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curDesc = "MTotalWeight"; curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.TotalWeight, bomUnits.TrimLastZeros); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalPaint"; curValue = bomUnits.astUnitOfArea.getDisplayString(beam.TotalPaint, bomUnits.TrimLastZeros); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MX"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MY"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MZ"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MUnitAmount"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalAmount"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MUnitPrice"; curValue = beam.Price.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalPrice"; curValue = beam.TotalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "SLength"; curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.SysLength, bomUnits.TrimLastZeros); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "SSawLength"; curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.SawLength, bomUnits.TrimLastZeros); astGenericString.sAddSEntry(ref curDesc, ref curValue);

            curValue = ""; curDesc = "MAssembly"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAAmount"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAMainAmount"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAPrice"; astGenericString.sAddSEntry(ref curDesc, ref curValue);

            // The kernel goes in through writeKernel.text, and whatever create leaves there after
            // running becomes the Summary. For example, the default kernel "%IName" is the text
            // handed in.
            DSCROOTSCOMLib.StringWrap writeKernel = new DSCROOTSCOMLib.StringWrap();
            writeKernel.text = strKernel;

            astGenericString.create(writeKernel);

            bomUnits.astUnitOfDistance.setUseCosmeticDefaults(1);

            beam.Summary = writeKernel.text;
        }

        /// <summary>
        /// Same flow as FindSummaryNameBeam, but with the bent radius as IRadius and no saw length
        /// or angle tokens. The result is also stored as MainPartId.
        /// </summary>
        private static void FindSummaryNameBentBeam(ref string strKernel, ref BomBentBeamItem beam, ref BomUnits bomUnits)
        {
            bomUnits.astUnitOfDistance.setUseCosmeticDefaults(0);

            string curValue;
            string curDesc;

            DSCROOTSCOMLib.GenericString astGenericString = new DSCROOTSCOMLib.GenericString();
            DSCROOTSCOMLib.StringArray astStringArray = new DSCROOTSCOMLib.StringArray();

            FillStringArray(ref astStringArray);
            astGenericString.setStringsArray(astStringArray);

            curDesc = "IName"; astStringArray.sAppend(ref curDesc);
            astGenericString.sAddSEntry(ref curDesc, ref beam.Name);

            curDesc = "IDStV";
            astGenericString.sAddSEntry(ref curDesc, ref beam.DStV);

            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.SysLength, bomUnits.TrimLastZeros);
            curDesc = "ISysLength";
            astGenericString.sAddSEntry(ref curDesc, ref curValue);

            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.Length, bomUnits.TrimLastZeros);
            curDesc = "ILength";
            astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IQuantity"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IGlobalQuantity"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "INum"; astGenericString.sAddSEntry(ref curDesc, ref beam.Num);
            curDesc = "IPNum"; astGenericString.sAddSEntry(ref curDesc, ref beam.NumP);
            curDesc = "IClass"; astGenericString.sAddSEntry(ref curDesc, ref beam.ItemClass);
            curDesc = "IMaterial"; astGenericString.sAddSEntry(ref curDesc, ref beam.MaterialName);
            curDesc = "ICoating"; astGenericString.sAddSEntry(ref curDesc, ref beam.CoatingName);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.UnitWeight, bomUnits.TrimLastZeros);
            curDesc = "IWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(beam.UnitPaint, bomUnits.TrimLastZeros);
            curDesc = "IPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.GlobalWeight, bomUnits.TrimLastZeros);
            curDesc = "IGlobalWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(beam.GlobalPaint, bomUnits.TrimLastZeros);
            curDesc = "IGlobalPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.MetreWeight, bomUnits.TrimLastZeros);
            curDesc = "IWeightMetre"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(beam.MetrePaint, bomUnits.TrimLastZeros);
            curDesc = "IPaintMetre"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IHoles"; curValue = beam.NumHoles.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.BentRadius, bomUnits.TrimLastZeros);
            curDesc = "IRadius"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "INc"; astGenericString.sAddSEntry(ref curDesc, ref beam.NCFile);
            curDesc = "ICommodity"; astGenericString.sAddSEntry(ref curDesc, ref beam.Commodity);
            curDesc = "IDenotation"; astGenericString.sAddSEntry(ref curDesc, ref beam.Denotation);
            curDesc = "IAnnotation"; astGenericString.sAddSEntry(ref curDesc, ref beam.Annotation);
            curDesc = "IRole"; astGenericString.sAddSEntry(ref curDesc, ref beam.RoleName);
            curDesc = "IPrice"; curValue = beam.Price.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "ITotalPrice"; curValue = beam.TotalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IGlobalPrice"; curValue = beam.GlobalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "ISupplier"; astGenericString.sAddSEntry(ref curDesc, ref beam.Supplier);

            for (int i = 1; i <= 4; i++)
            {
                curDesc = "IExternal" + i.ToString();
                astGenericString.sAddSEntry(ref curDesc, ref beam.External[i - 1]);
            }

            curDesc = "MNum"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MName"; astGenericString.sAddSEntry(ref curDesc, ref m_strBeamSumName);
            curDesc = "SSummary"; astGenericString.sAddSEntry(ref curDesc, ref m_strBeamSumName);
            curDesc = "MQuantity"; curValue = "1"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.UnitWeight, bomUnits.TrimLastZeros);
            curDesc = "MUnitWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.UnitPaint, bomUnits.TrimLastZeros);
            curDesc = "MUnitPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curDesc = "MTotalWeight"; curValue = bomUnits.astUnitOfWeight.getDisplayString(beam.TotalWeight, bomUnits.TrimLastZeros); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalPaint"; curValue = bomUnits.astUnitOfArea.getDisplayString(beam.TotalPaint, bomUnits.TrimLastZeros); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MX"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MY"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MZ"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MUnitAmount"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalAmount"; curValue = beam.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MUnitPrice"; curValue = beam.Price.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalPrice"; curValue = beam.TotalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "SLength"; curValue = bomUnits.astUnitOfDistance.getDisplayString(beam.SysLength, bomUnits.TrimLastZeros); astGenericString.sAddSEntry(ref curDesc, ref curValue);

            curValue = ""; curDesc = "MAssembly"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAAmount"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAMainAmount"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAPrice"; astGenericString.sAddSEntry(ref curDesc, ref curValue);

            DSCROOTSCOMLib.StringWrap writeKernel = new DSCROOTSCOMLib.StringWrap();
            writeKernel.text = strKernel;

            astGenericString.create(writeKernel);

            bomUnits.astUnitOfDistance.setUseCosmeticDefaults(1);

            beam.Summary = writeKernel.text;
            // Setting MainPartId to the Summary lets CreateXMLDataType_Sum group this item under
            // the main part named by the same text.
            beam.MainPartId = beam.Summary;
        }

        /// <summary>
        /// Same flow for plates, using width, thickness, both areas, contour length and
        /// GlobalQuantity as tokens and the plate kernel as MName. The result is also stored as
        /// MainPartId.
        /// </summary>
        private static void FindSummaryNamePlate( ref string strKernel, ref BomPlateItem plate, ref BomUnits bomUnits )
        {
            bomUnits.astUnitOfDistance.setUseCosmeticDefaults(0);

            string curValue;
            string curDesc;

            DSCROOTSCOMLib.GenericString astGenericString = new DSCROOTSCOMLib.GenericString();
            DSCROOTSCOMLib.StringArray astStringArray = new DSCROOTSCOMLib.StringArray();

            FillStringArray(ref astStringArray);
            astGenericString.setStringsArray(astStringArray);

            curDesc = "IName"; astGenericString.sAddSEntry(ref curDesc, ref plate.Name);
            curDesc = "IDStV"; astGenericString.sAddSEntry(ref curDesc, ref plate.DStV);

            curValue = bomUnits.astUnitOfDistance.getDisplayString(plate.Length, bomUnits.TrimLastZeros);
            curDesc = "ILength"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfDistance.getDisplayString(plate.Width, bomUnits.TrimLastZeros);
            curDesc = "IWidth"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfDistance.getDisplayString(plate.Thickness, bomUnits.TrimLastZeros);
            curDesc = "IThick"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IQuantity"; curValue = plate.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IGlobalQuantity"; curValue = plate.GlobalQuantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "INum"; astGenericString.sAddSEntry(ref curDesc, ref plate.Num);
            curDesc = "IPNum"; astGenericString.sAddSEntry(ref curDesc, ref plate.NumP);
            curDesc = "IClass"; astGenericString.sAddSEntry(ref curDesc, ref plate.ItemClass);
            curDesc = "IMaterial"; astGenericString.sAddSEntry(ref curDesc, ref plate.MaterialName);
            curDesc = "ICoating"; astGenericString.sAddSEntry(ref curDesc, ref plate.CoatingName);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(plate.UnitWeight, bomUnits.TrimLastZeros);
            curDesc = "IWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(plate.UnitPaint, bomUnits.TrimLastZeros);
            curDesc = "IPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfWeight.getDisplayString(plate.GlobalWeight, bomUnits.TrimLastZeros);
            curDesc = "IGlobalWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(plate.GlobalPaint, bomUnits.TrimLastZeros);
            curDesc = "IGlobalPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(plate.Area1, bomUnits.TrimLastZeros);
            curDesc = "IArea1"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfArea.getDisplayString(plate.Area2, bomUnits.TrimLastZeros);
            curDesc = "IArea2"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curValue = bomUnits.astUnitOfDistance.getDisplayString(plate.ContourLength, bomUnits.TrimLastZeros);
            curDesc = "IContour"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IHoles"; curValue = plate.NumHoles.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "INc"; astGenericString.sAddSEntry(ref curDesc, ref plate.NCFile);
            curDesc = "ICommodity"; astGenericString.sAddSEntry(ref curDesc, ref plate.Commodity);
            curDesc = "IDenotation"; astGenericString.sAddSEntry(ref curDesc, ref plate.Denotation);
            curDesc = "IAnnotation"; astGenericString.sAddSEntry(ref curDesc, ref plate.Annotation);
            curDesc = "IRole"; astGenericString.sAddSEntry(ref curDesc, ref plate.RoleName);
            curDesc = "IPrice"; curValue = plate.Price.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "ITotalPrice"; curValue = plate.TotalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "IGlobalPrice"; curValue = plate.GlobalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "ISupplier"; astGenericString.sAddSEntry(ref curDesc, ref plate.Supplier);

            for (int i = 1; i <= 4; i++)
            {
                curDesc = "IExternal" + i.ToString();
                astGenericString.sAddSEntry(ref curDesc, ref plate.External[i - 1]);
            }

            curDesc = "MNum"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MName"; astGenericString.sAddSEntry(ref curDesc, ref m_strPlateSumName);
            curDesc = "SSummary"; astGenericString.sAddSEntry(ref curDesc, ref m_strBeamSumName);
            curDesc = "MQuantity"; curValue = "1"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfWeight.getDisplayString(plate.UnitWeight, bomUnits.TrimLastZeros);
            curDesc = "MUnitWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfArea.getDisplayString(plate.UnitPaint, bomUnits.TrimLastZeros);
            curDesc = "MUnitPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfWeight.getDisplayString(plate.TotalWeight, bomUnits.TrimLastZeros);
            curDesc = "MTotalWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curValue = bomUnits.astUnitOfArea.getDisplayString(plate.TotalPaint, bomUnits.TrimLastZeros);
            curDesc = "MTotalPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue); 
            curDesc = "MX"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MY"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MZ"; curValue = ""; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MUnitAmount"; curValue = plate.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalAmount"; curValue = plate.Quantity.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MUnitPrice"; curValue = plate.Price.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MTotalPrice"; curValue = plate.TotalPrice.ToString(); astGenericString.sAddSEntry(ref curDesc, ref curValue);

            curValue = ""; curDesc = "MAAmount"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAMainAmount"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAssembly"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAWeight"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAPaint"; astGenericString.sAddSEntry(ref curDesc, ref curValue);
            curDesc = "MAPrice"; astGenericString.sAddSEntry(ref curDesc, ref curValue);

            DSCROOTSCOMLib.StringWrap writeKernel = new DSCROOTSCOMLib.StringWrap();
            writeKernel.text = strKernel;

            astGenericString.create(writeKernel);

            bomUnits.astUnitOfDistance.setUseCosmeticDefaults(1);

            plate.Summary = writeKernel.text;
            plate.MainPartId = plate.Summary;
        }

        /**
        * \brief Sets the template name in the model extract object
        */
        public static void SetTemplateName(string strTemplateName)
        {
            // Only stores the name. It reaches the output when WriteXml copies it into Header.
            m_strTemplateName = strTemplateName;
        }

        //! Check if object visible
        /**
         * @param obj Steel Object
         */
        public static bool IsItemPresent(eSteelObjects obj)
        {
            // The shift is done on an int, and C# masks an int shift count to its low five bits,
            // so only bits 0 to 31 of the long mask can be tested. Example: an enum value of 3
            // tests mask bit 3, value 8.
            return ((m_VisibleItemsMask & (1 << (int)obj)) != 0);
        }

        /// <summary>
        /// For each beam with a CompoundId, the first compound beam with that Id decides. Behavior
        /// "OneBeam" hides the beam, and any other behavior leaves it visible. Beams with no
        /// matching compound are left as they are.
        /// </summary>
        private static void removeCompoundComponents(BomBeamItem[] beamItems)
        {
            foreach( BomBeamItem curBeam in beamItems )
            {
                if(curBeam.CompoundId != null && curBeam.CompoundId != "")
                {
                    foreach( BomCompoundBeamItem compBeam in BomCompoundBeams)
                    {
                        if(compBeam.Id == curBeam.CompoundId)
                        {
                            if(compBeam.behavior == "OneBeam" )
                            {
                                curBeam.bInVis = true;
                            }
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes one category element named after the first item's ItemClass, holding weight,
        /// paint, amount and price totals and one item element per visible, non-hidden item. The
        /// array must not be empty, since the first item is read before anything else.
        /// </summary>
        static void WriteObjectsByCategory(BomItem[] items, ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            LogicSummaryInfo cParInfo = new LogicSummaryInfo();

            double unitWeight = 0.0;
            double unitExactWeight = 0.0;
            double unitPaint = 0.0;
            double globalWeight = 0.0;
            double globalExactWeight = 0.0;
            double globalPaint = 0.0;
            double unitPrice = 0.0;
            double globalPrice = 0.0;
            long unitQty = 0;
            long totalQty = 0;

            String strName = items[0].ItemClass;
            // Identical bolts are merged before the totals, so merged bolts count once, with their
            // summed quantity and weight.
            SumIdenticalBolts( items );
            foreach (BomItem curItem in items)
            {
                if (curItem.bInVis == false && curItem.bHideFromOutput == false )
                {
                    if(!curItem.isBolt())
                    {
                        // Non-bolt items may absorb equal parts through AddAllEqualParts, which
                        // receives the whole array.
                        curItem.AddAllEqualParts(ref items);
                    }
                    // Every total is weighted by the item's main part quantity. Example: main part
                    // quantity 3 and TotalWeight 10 add 30 to the unit weight. unitQty and
                    // totalQty are summed the same way and end up equal.
                    unitWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    unitExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    unitPaint += curItem.GetMainpartQuantity() * curItem.TotalPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.GlobalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.GlobalExactWeight;
                    globalPaint += curItem.GetMainpartQuantity() * curItem.GlobalPaint;
                    unitPrice += curItem.GetMainpartQuantity() * curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.GlobalPrice;
                    unitQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            // The same category name goes into MName, MGroup, MClass and MTOC.
            writer.WriteStartElement(strName);

            writer.WriteElementString("MName", strName);

            writer.WriteElementString("MGroup", strName);

            writer.WriteElementString("MClass", strName);

            writer.WriteElementString("MTOC", strName);
            writer.WriteElementString("MUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(unitWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(unitExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitPaint", bomUnits.astUnitOfArea.getDisplayString(unitPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalWeight", bomUnits.astUnitOfWeight.getDisplayString(globalWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(globalExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("MTotalPaint", bomUnits.astUnitOfArea.getDisplayString(globalPaint, bomUnits.TrimLastZeros));
            writer.WriteElementString("MUnitAmount", unitQty.ToString());
            writer.WriteElementString("MTotalAmount", totalQty.ToString());
            writer.WriteElementString("MUnitPrice", unitPrice.ToString());
            writer.WriteElementString("MTotalPrice", globalPrice.ToString());
            // Items write their own values into ParentInfo directly.
            foreach (BomItem curItem in items)
            {
                if (curItem.bInVis == false && curItem.bHideFromOutput == false )
                {
                    writer.WriteStartElement("item");
                    curItem.WriteXml(ref writer, ref bomUnits, false /* deprecated */, ref ParentInfo);
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();

            ParentInfo.AddValuesFrom(cParInfo);
        }

        /// <summary>
        /// Sums every visible item of all kinds into one set of totals and writes them with MName,
        /// MGroup, MClass and MTOC set to "Global", followed by the items. It opens no element of
        /// its own, so the caller must have one open.
        /// </summary>
        static void WriteObjectsGlobal(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            LogicSummaryInfo cParInfo = new LogicSummaryInfo();

            double unitWeight = 0.0;
            double unitExactWeight = 0.0;
            double unitPaint = 0.0;
            double globalWeight = 0.0;
            double globalExactWeight = 0.0;
            double globalPaint = 0.0;
            double unitPrice = 0.0;
            double globalPrice = 0.0;
            long unitQty = 0;
            long totalQty = 0;

            // Unit weight, exact weight, paint, price and quantity are added as they are. Total
            // weight, exact weight, price and quantity are multiplied by the item's main part
            // quantity first.
            foreach (BomBeamItem curItem in BomBeams)
            {
                if (curItem.bInVis == false )
                {
                    unitWeight += curItem.UnitWeight;
                    unitExactWeight += curItem.UnitExactWeight;
                    unitPaint += curItem.UnitPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    globalPaint += curItem.UnitPaint;
                    unitPrice += curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.TotalPrice;
                    unitQty += curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            foreach (BomBentBeamItem curItem in BomBentBeams)
            {
                if (curItem.bInVis == false)
                {
                    unitWeight += curItem.UnitWeight;
                    unitExactWeight += curItem.UnitExactWeight;
                    unitPaint += curItem.UnitPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    globalPaint += curItem.UnitPaint;
                    unitPrice += curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.TotalPrice;
                    unitQty += curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            foreach (BomCompoundBeamItem curItem in BomCompoundBeams)
            {
                if (curItem.bInVis == false )
                {
                    unitWeight += curItem.UnitWeight;
                    unitExactWeight += curItem.UnitExactWeight;
                    unitPaint += curItem.UnitPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    globalPaint += curItem.UnitPaint;
                    unitPrice += curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.TotalPrice;
                    unitQty += curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            foreach (BomPlateItem curItem in BomPlates)
            {
                if (curItem.bInVis == false )
                {
                    unitWeight += curItem.UnitWeight;
                    unitExactWeight += curItem.UnitExactWeight;
                    unitPaint += curItem.UnitPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    globalPaint += curItem.TotalPaint;
                    unitPrice += curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.TotalPrice;
                    unitQty += curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            foreach (BomBoltItem curItem in BomBolts)
            {
                if (curItem.bInVis == false )
                {
                    unitWeight += curItem.UnitWeight;
                    unitExactWeight += curItem.UnitExactWeight;
                    unitPaint += curItem.UnitPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    globalPaint += curItem.TotalPaint;
                    unitPrice += curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.TotalPrice;
                    unitQty += curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            foreach (BomConnectorPatternItem curItem in BomConnectors)
            {
                if (curItem.bInVis == false )
                {
                    unitWeight += curItem.UnitWeight;
                    unitExactWeight += curItem.UnitExactWeight;
                    unitPaint += curItem.UnitPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    globalPaint += curItem.TotalPaint;
                    unitPrice += curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.TotalPrice;
                    unitQty += curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            foreach (BomArticleItem curItem in BomArticles)
            {
                if (curItem.bInVis == false )
                {
                    unitWeight += curItem.UnitWeight;
                    unitExactWeight += curItem.UnitExactWeight;
                    unitPaint += curItem.UnitPaint;
                    globalWeight += curItem.GetMainpartQuantity() * curItem.TotalWeight;
                    globalExactWeight += curItem.GetMainpartQuantity() * curItem.TotalExactWeight;
                    globalPaint += curItem.TotalPaint;
                    unitPrice += curItem.Price;
                    globalPrice += curItem.GetMainpartQuantity() * curItem.TotalPrice;
                    unitQty += curItem.Quantity;
                    totalQty += curItem.GetMainpartQuantity() * curItem.Quantity;
                }
            }
            // For this template type, identical shop bolts are merged after the totals above were
            // taken, so only the item list written below reflects the merge.
            if (m_BomTemplateType == (int)eBomTemplateType.kTotalPartsProfileTypes)
            {
                SumIdenticalBolts( BomBolts );
            }

            {
                String strName = "Global";
                writer.WriteElementString("MName", strName);
                writer.WriteElementString("MGroup", strName);
                writer.WriteElementString("MClass", strName);

                writer.WriteElementString("MTOC", strName);
                writer.WriteElementString("MUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(unitWeight, bomUnits.TrimLastZeros));
                writer.WriteElementString("MUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(unitExactWeight, bomUnits.TrimLastZeros));
                writer.WriteElementString("MUnitPaint", bomUnits.astUnitOfArea.getDisplayString(unitPaint, bomUnits.TrimLastZeros));
                writer.WriteElementString("MTotalWeight", bomUnits.astUnitOfWeight.getDisplayString(globalWeight, bomUnits.TrimLastZeros));
                writer.WriteElementString("MTotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(globalExactWeight, bomUnits.TrimLastZeros));
                writer.WriteElementString("MTotalPaint", bomUnits.astUnitOfArea.getDisplayString(globalPaint, bomUnits.TrimLastZeros));
                writer.WriteElementString("MUnitAmount", unitQty.ToString());
                writer.WriteElementString("MTotalAmount", totalQty.ToString());
                writer.WriteElementString("MUnitPrice", unitPrice.ToString());
                writer.WriteElementString("MTotalPrice", globalPrice.ToString());
                foreach (BomBeamItem curItem in BomBeams)
                {
                    if (curItem.bInVis == false)
                    {
                        writer.WriteStartElement("item");
                        curItem.WriteXml(ref writer, ref bomUnits, false /* deprecated */, ref cParInfo);
                        writer.WriteEndElement();
                    }
                }
                foreach (BomBentBeamItem curItem in BomBentBeams)
                {
                    if (curItem.bInVis == false)
                    {
                        writer.WriteStartElement("item");
                        curItem.WriteXml(ref writer, ref bomUnits, false /* deprecated */, ref cParInfo);
                        writer.WriteEndElement();
                    }
                }
                foreach (BomPlateItem curItem in BomPlates)
                {
                    if (curItem.bInVis == false)
                    {
                        writer.WriteStartElement("item");
                        curItem.WriteXml(ref writer, ref bomUnits, false /* deprecated */, ref cParInfo);
                        writer.WriteEndElement();
                    }
                }
                foreach (BomBoltItem curItem in BomBolts)
                {
                    if (curItem.bInVis == false)
                    {
                        writer.WriteStartElement("item");
                        curItem.WriteXml(ref writer, ref bomUnits, false /* deprecated */, ref cParInfo);
                        writer.WriteEndElement();
                    }
                }
                foreach (BomConnectorPatternItem curItem in BomConnectors)
                {
                    if (curItem.bInVis == false)
                    {
                        writer.WriteStartElement("item");
                        curItem.WriteXml(ref writer, ref bomUnits, false /* deprecated */, ref cParInfo);
                        writer.WriteEndElement();
                    }
                }
                foreach (BomArticleItem curItem in BomArticles)
                {
                    if (curItem.bInVis == false)
                    {
                        writer.WriteStartElement("item");
                        curItem.WriteXml(ref writer, ref bomUnits, false /* deprecated */, ref cParInfo);
                        writer.WriteEndElement();
                    }
                }
                ParentInfo.AddValuesFrom(cParInfo);
            }
        }

        /// <summary>
        /// For each visible bolt, every later item with an equal set name, standard, diameter,
        /// length, material and coating is made invisible, and its quantity, weight, paint and
        /// exact weight are added to the first. Example: three equal bolts with quantities 2, 3 and
        /// 4 leave one visible bolt with quantity 9.
        /// </summary>
        static void SumIdenticalBolts( BomItem[] items )
        {
            for (int iIndex = 0; iIndex < items.Length; iIndex++)
            {
                if (items[iIndex].bInVis == false && items[iIndex].isBolt())
                {
                    for (int jIndex = iIndex + 1; jIndex < items.Length; jIndex++)
                    {
                        // Every item after a visible bolt is cast to BomBoltItem, so from that
                        // point on the array must hold only bolts, or the cast throws.
                        BomBoltItem b1 = (BomBoltItem)items[iIndex];
                        BomBoltItem b2 = (BomBoltItem)items[jIndex];

                        bool bMakeInVis = b1.SetName == b2.SetName
                            && b1.Standard == b2.Standard
                            && b1.Diameter == b2.Diameter
                            && b1.BoltLength == b2.BoltLength
                            && b1.MaterialName == b2.MaterialName
                            && b1.CoatingName == b2.CoatingName
                            ;

                        if (bMakeInVis)
                        {
                            items[jIndex].bInVis = true;
                            items[iIndex].Quantity += items[jIndex].Quantity;
                            items[iIndex].TotalWeight += items[jIndex].TotalWeight;
                            items[iIndex].TotalPaint += items[jIndex].TotalPaint;
                            items[iIndex].TotalExactWeight += items[jIndex].TotalExactWeight;
                        }
                    }
                }
            }
        }

        // in case of MAppingBolt or SMappingBolt we do not want exploded bolts
        public static bool ExplodedBoltsPresent()
        {
            // Exploded bolts are off when mapping bolts are visible and for the two summary
            // template types. Otherwise the exploded bolt bit decides.
            if(IsItemPresent(eSteelObjects.kMappingBolt))
            {
                return false;
            }
            // no need for exploded bolts for global templates
            if (m_BomTemplateType == (int)eBomTemplateType.kContourPlatesAndSummary || 
                m_BomTemplateType == (int)eBomTemplateType.kPartsAndSummary)
            {
                return false;
            }
            return IsItemPresent(eSteelObjects.kExplodedBolt);
        }

    } // BomModelExtractRepr class
} // namespace AstBomReport
