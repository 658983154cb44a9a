/*
 * Base BOM item that reads one part entry from a BOM XML node, keeps its identifiers, quantities,
 * weights, paint and attributes, and writes them out as report elements. The XML constructor reads
 * counts and per-piece values first and derives the Global values from them. AddAllEqualParts then
 * folds equal-numbered items into one. WriteXml scales by the mainpart quantity and feeds most
 * numeric values into a summary that is merged into the caller's totals. BuildLexSortingString
 * turns the fields named by the shared static sorting setup into per-item sort keys. Subclasses
 * set the type tag and add their own fields and output.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;


namespace AstBomReport
{
    /// <summary>
    /// this is the base item of this object library
    /// 
    /// the class has three construkores:
    /// -no params needed
    /// -params from a xml node
    /// -copyconstructor
    /// </summary>
    public class BomItem
    {
        /// <summary>
        /// Stays kLast until a derived constructor sets the real object type; the copy constructor
        /// carries it over.
        /// </summary>
        public eSteelObjects m_nType = eSteelObjects.kLast;
        public long m_mainPartQuantity = 0; //!< quantity of parent mainpart
        public string Id = "";				//!< mainpart-id
        public string CompoundId = "";		//!< compound-id of beam
        public string Num = "";				//!< item number
        public string ItemClass = "";		//!< eg. Mainpart, Caps, ...
        public string NumP = "";			//!< single part number
        protected string NumS = "";			//!< all lower case
        public string NCFile = "";			//!< nc1 file name
        /// <summary>
        /// After the XML constructor this equals Quantity unless an explicitQuantity element
        /// supplies its own value.
        /// </summary>
        public long ExplicitQuantity = 0;
        public long NumHoles = 0;
        public long Quantity = 0;			//!< quantity of all equal parts
        public long XQuantity = 0;
        public string MainPartId = "";		//!< mainpart-if of the single part
        public string MainPartNum = "";		//!< mainpart if and change number of the single part
        protected long DStVIndex = 0;
        public string Summary = "";
        public string Name = "";			//!< eg. Dummy for Caps
        public string DStV = "";			//!< single part: DStV profile key
        protected string PartId = "";
        protected string Type = "";
        protected string MaterialKey = "";
        public string MaterialName = "";	//!< single part: material name
        protected string RoleKey = "";
        public string RoleName = "";		//!< single part: role name
        public string DrawingName = "";
        protected string CoatingKey = "";
        public string CoatingName = "";		//!< single part: coating name
        public string Annotation = "";		//!< signum
        public string Commodity = "";		//!< steel grade
        public string Denotation = "";
        public string Supplier = "";
        /// <summary>
        /// Set from the displayRestriction attribute; usedForList uses it to leave the item out.
        /// </summary>
        public bool bHideFromOutput = false;
        /// <summary>
        /// Set by AddAllEqualParts on items whose counts were merged into another item with the
        /// same Num.
        /// </summary>
        public bool bInVis = false;
        /// <summary>
        /// Holds up to four external names by position; slots without a matching externalName node
        /// stay null.
        /// </summary>
        public string[] External = new string[4];
        protected string[] EqualParts;
        public double Length = 0;			//!< length of the single part
        /// <summary>
        /// The XML constructor sets this equal to UnitWeight; the multiplication by Quantity goes
        /// into GlobalWeight instead.
        /// </summary>
        public double TotalWeight = 0;		//!< weight of the total single part(all pices)
        public double TotalExactWeight = 0;	//!< exact weight of the total single part(all pices)
        public double TotalPaint = 0;		//!< paint of the total single part(all pices)
        public double UnitWeight = 0;		//!< weight of the single part(only one pice)
        public double UnitExactWeight = 0;	//!< exact weight of the single part(only one pice)
        public double UnitPaint = 0;		//!< paint of only one single part
        public double GlobalWeight = 0;
        public double GlobalExactWeight = 0;
        public double GlobalPaint = 0;
        /// <summary>
        /// Starts equal to Quantity and grows when equal parts are merged.
        /// </summary>
        public double GlobalQuantity = 0;	//!< all quantities together
        public double Price = 0;
        public double TotalPrice = 0;
        public double GlobalPrice = 0;
        public string coatingOutside = "";
        public string coatingInside = "";
        public long unitNumberOfBolts = 0;
        public long totalNumberOfBolts = 0;
        public string strXslAssemblyName = "";
        /// <summary>
        /// Shared by all items: BuildLexSortingString reads its Sort keys and also writes their
        /// SortType entries, so it must be set before any item builds its keys.
        /// </summary>
        public static BomSorting sorting;
        /// <summary>
        /// One key per entry of sorting.Sort, in the same order; keys the switch does not know
        /// leave null.
        /// </summary>
        public string[] strLexSort;
        public string[] m_ElementID;
        /// <summary>
        /// One entry per UserAttribute1 to UserAttribute10, in that order, each a string array of
        /// all matching node texts or null when none exist.
        /// </summary>
        public System.Collections.ArrayList m_userAttr = new System.Collections.ArrayList();

        /// <summary>
        /// default const
        /// </summary>
        public BomItem()
        {
        }//!BomItem

        /// <summary>
        /// create it from xml
        /// </summary>
        /// <param name="XmlSrc">xml-node</param>
        /// <param name="mainPartQuantity"></param>
        public BomItem(XmlNode XmlSrc, long mainPartQuantity)
        {
            // Stored as given, zero included; GetMainpartQuantity later treats zero as one.
            m_mainPartQuantity = mainPartQuantity;

            XmlNodeList nlXMLNodePartList;
            XmlAttribute attrTemp;

            nlXMLNodePartList = XmlSrc.SelectNodes("part");
            // Identity attributes come only from the first part child; further part children are
            // ignored here.
            if (nlXMLNodePartList.Count > 0)
            {
                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "id");
                if (attrTemp != null)
                {
                    Id = attrTemp.Value;
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "CompoundId");
                if (attrTemp != null)
                {
                    CompoundId = attrTemp.Value;
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "name");
                if (attrTemp != null)
                {
                    Name = attrTemp.Value;
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "displayRestriction");
                if (attrTemp != null)
                {
                    // Only the exact value "1" hides the item; any other value shows it, and an
                    // absent attribute keeps it visible.
                    bHideFromOutput = attrTemp.Value == "1";
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "dstvName");
                if (attrTemp != null)
                {
                    DStV = attrTemp.Value;
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "class");
                if (attrTemp != null)
                {
                    ItemClass = attrTemp.Value;
                }
            }

            // num and quantity are read from the item node itself, not from its part child.
            attrTemp = BomUtils.FindAttributeByName(XmlSrc.Attributes, "num");
            if (attrTemp != null)
            {
                Num = attrTemp.Value;
            }
            // The single part number is taken from the same num attribute.
            NumP = Num;

            attrTemp = BomUtils.FindAttributeByName(XmlSrc.Attributes, "quantity");
            if (attrTemp != null)
            {
                // A value that is not a whole number leaves Quantity at zero, which also zeroes
                // the totals derived from it below.
                long.TryParse(attrTemp.Value, out Quantity);
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("explicitQuantity");
            if (nlXMLNodePartList.Count > 0)
            {
                long.TryParse(nlXMLNodePartList.Item(0).InnerText, out ExplicitQuantity);
            }
            else
            {
                // Without an explicitQuantity element the explicit count mirrors the parsed
                // quantity, e.g. quantity 4 gives ExplicitQuantity 4; an element with unparsable
                // text gives zero.
                ExplicitQuantity = Quantity;
            }

            GlobalQuantity = Quantity;

            // Text fields take the first matching child's text and stay empty when the child is
            // missing.
            nlXMLNodePartList = XmlSrc.SelectNodes("part/denotation");
            if (nlXMLNodePartList.Count > 0)
            {
                Denotation = nlXMLNodePartList.Item(0).InnerText;
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/annotation");
            if (nlXMLNodePartList.Count > 0)
            {
                Annotation = nlXMLNodePartList.Item(0).InnerText;
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/commodity");
            if (nlXMLNodePartList.Count > 0)
            {
                Commodity = nlXMLNodePartList.Item(0).InnerText;
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/numberOfBolts");
            if (nlXMLNodePartList.Count > 0)
            {
                long.TryParse(nlXMLNodePartList.Item(0).InnerText, out unitNumberOfBolts);
            }
            // Bolts per piece times pieces, e.g. 6 bolts and quantity 4 give 24; a missing
            // numberOfBolts keeps both at zero.
            totalNumberOfBolts = unitNumberOfBolts * Quantity;

            nlXMLNodePartList = XmlSrc.SelectNodes("part/coatingInside");
            if (nlXMLNodePartList.Count > 0)
            {
                coatingInside = nlXMLNodePartList.Item(0).InnerText;
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/coatingOutside");
            if (nlXMLNodePartList.Count > 0)
            {
                coatingOutside = nlXMLNodePartList.Item(0).InnerText;
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/length");
            if (nlXMLNodePartList.Count > 0)
            {
                // Length and paint area are parsed from InnerXml, weights from InnerText; for
                // plain numeric content both give the same text, and a non-number leaves the value
                // at zero.
                double.TryParse(nlXMLNodePartList.Item(0).InnerXml, out Length);
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/paintArea");
            if (nlXMLNodePartList.Count > 0)
            {
                double.TryParse(nlXMLNodePartList.Item(0).InnerXml, out UnitPaint);
            }
            // TotalPaint is the per-piece area as well; only GlobalPaint below is multiplied by
            // the quantity.
            TotalPaint = UnitPaint;

            nlXMLNodePartList = XmlSrc.SelectNodes("part/externalName");
            if (nlXMLNodePartList.Count > 0)
            {
                // At most four externalName nodes are read, matching the size of External; extra
                // nodes are ignored, and a node without a name attribute leaves its slot null.
                int nNumExternalNames = 4;
                if (nlXMLNodePartList.Count < nNumExternalNames)
                {
                    nNumExternalNames = nlXMLNodePartList.Count;
                }
                for (int iExternal = 0; iExternal < nNumExternalNames; iExternal++)
                {
                    attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(iExternal).Attributes, "name");
                    if (attrTemp != null)
                    {
                        External[iExternal] = attrTemp.Value;
                    }
                }
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/weight");
            if (nlXMLNodePartList.Count > 0)
            {
                // Text that is not a number leaves UnitWeight at zero, which then also becomes the
                // exact-weight fallback below.
                double.TryParse(nlXMLNodePartList.Item(0).InnerText, out UnitWeight);
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/exactWeight");
            if (nlXMLNodePartList.Count > 0)
            {
                double.TryParse(nlXMLNodePartList.Item(0).InnerText, out UnitExactWeight);
            }
            else
            {
                // Without an exactWeight element the exact weight falls back to the plain weight,
                // so both weight columns agree.
                UnitExactWeight = UnitWeight;
            }
            TotalWeight = UnitWeight;
            TotalExactWeight = UnitExactWeight;

            // Example: UnitWeight 12.5 and Quantity 4 give GlobalWeight 50; WriteXml later
            // multiplies this again by the mainpart quantity.
            GlobalWeight = TotalWeight * Quantity;
            GlobalExactWeight = TotalExactWeight * Quantity;
            GlobalPaint = TotalPaint * Quantity;

            // Material, coating and role each keep a key and a display name from the first
            // matching node; only the names are written by WriteXml.
            nlXMLNodePartList = XmlSrc.SelectNodes("part/material");
            if (nlXMLNodePartList.Count > 0)
            {
                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "key");
                if (attrTemp != null)
                {
                    MaterialKey = attrTemp.Value;
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "name");
                if (attrTemp != null)
                {
                    MaterialName = attrTemp.Value;
                }
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/coating");
            if (nlXMLNodePartList.Count > 0)
            {
                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "key");
                if (attrTemp != null)
                {
                    CoatingKey = attrTemp.Value;
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "name");
                if (attrTemp != null)
                {
                    CoatingName = attrTemp.Value;
                }
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/role");
            if (nlXMLNodePartList.Count > 0)
            {
                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "key");
                if (attrTemp != null)
                {
                    RoleKey = attrTemp.Value;
                }

                attrTemp = BomUtils.FindAttributeByName(nlXMLNodePartList.Item(0).Attributes, "name");
                if (attrTemp != null)
                {
                    RoleName = attrTemp.Value;
                }
            }

            nlXMLNodePartList = XmlSrc.SelectNodes("part/ElementID");
            if (nlXMLNodePartList.Count > 0)
            {
                // Every ElementID child is kept in document order; without any, m_ElementID stays
                // null.
                m_ElementID = new string[nlXMLNodePartList.Count];
                for (int nElement = 0; nElement < nlXMLNodePartList.Count; nElement++)
                {
					m_ElementID[nElement] = nlXMLNodePartList.Item(nElement).InnerText;
                }
            }

            // Always adds exactly ten entries, so index 0 of m_userAttr corresponds to
            // UserAttribute1 and index 9 to UserAttribute10.
            for (int iUserAttr = 1; iUserAttr <= 10; iUserAttr++)
            {
                string[] userAttr = null;
                string strXpath = "part/UserAttribute";
                // Builds the paths part/UserAttribute1 through part/UserAttribute10.
                strXpath += iUserAttr.ToString();
                nlXMLNodePartList = XmlSrc.SelectNodes(strXpath);
                if (nlXMLNodePartList.Count > 0)
                {
                    userAttr = new string[nlXMLNodePartList.Count];
                    for (int nAttr = 0; nAttr < nlXMLNodePartList.Count; nAttr++)
                    {
                        userAttr[nAttr] = nlXMLNodePartList.Item(nAttr).InnerText;
                    }
                }
                // Adding null for an absent attribute keeps the later attributes at their fixed
                // positions.
                m_userAttr.Add(userAttr);
            }
        }//!BomItem(XmlNode, long)

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="src">the other object</param>
        public BomItem(BomItem src)
        {
            // Copies the scalar fields one by one; the arrays below get new storage, so later
            // edits to one item's arrays do not affect the other.
            m_nType                     = src.m_nType;
            m_mainPartQuantity          = src.m_mainPartQuantity;
            ExplicitQuantity            = src.ExplicitQuantity;
            NumHoles                    = src.NumHoles;
            DStVIndex                   = src.DStVIndex;
            Id                          = src.Id;
            CompoundId                  = src.CompoundId;
            Num                         = src.Num;
            ItemClass                   = src.ItemClass;
            NumP                        = src.NumP;
            NumS                        = src.NumS;
            NCFile                      = src.NCFile;
            Quantity                    = src.Quantity;
            XQuantity                   = src.XQuantity;
            MainPartId                  = src.MainPartId;
            MainPartNum                 = src.MainPartNum;
            Summary                     = src.Summary;
            Name                        = src.Name;
            DStV                        = src.DStV;
            PartId                      = src.PartId;
            Type                        = src.Type;
            MaterialKey                 = src.MaterialKey;
            MaterialName                = src.MaterialName;
            RoleKey                     = src.RoleKey;
            RoleName                    = src.RoleName;
            DrawingName                 = src.DrawingName;
            CoatingKey                  = src.CoatingKey;
            CoatingName                 = src.CoatingName;
            Annotation                  = src.Annotation;
            Commodity                   = src.Commodity;
            Denotation                  = src.Denotation;
            Supplier                    = src.Supplier;
            strXslAssemblyName          = src.strXslAssemblyName;
            bHideFromOutput             = src.bHideFromOutput;
            bInVis                      = src.bInVis;
            External = new string[4];
            // The target always has four slots; CopyTo places the source names at the same
            // positions.
            src.External.CopyTo(this.External, 0);
            // EqualParts, strLexSort and m_ElementID are copied only when the source has them and
            // stay null otherwise.
            EqualParts = null;
            if (src.EqualParts != null)
            {
                EqualParts = new string[src.EqualParts.Length];
                src.EqualParts.CopyTo(this.EqualParts, 0);
            }
            Length                      = src.Length;
            TotalWeight                 = src.TotalWeight;
            TotalExactWeight            = src.TotalExactWeight;
            TotalPaint                  = src.TotalPaint;
            UnitWeight                  = src.UnitWeight;
            UnitExactWeight             = src.UnitExactWeight;
            UnitPaint                   = src.UnitPaint;
            GlobalWeight                = src.GlobalWeight;
            GlobalExactWeight           = src.GlobalExactWeight;
            GlobalPaint                 = src.GlobalPaint;
            GlobalQuantity              = src.GlobalQuantity;
            Price                       = src.Price;
            TotalPrice                  = src.TotalPrice;
            GlobalPrice                 = src.GlobalPrice;
            coatingOutside              = src.coatingOutside;
            coatingInside               = src.coatingInside;
            unitNumberOfBolts           = src.unitNumberOfBolts;
            totalNumberOfBolts          = src.totalNumberOfBolts;
            strLexSort = null;
            if (src.strLexSort != null)
            {
                strLexSort = new string[src.strLexSort.Length];
                src.strLexSort.CopyTo(this.strLexSort, 0);
            }
            m_ElementID = null;
            if (src.m_ElementID != null)
            {
                m_ElementID = new string[src.m_ElementID.Length];
                src.m_ElementID.CopyTo(this.m_ElementID, 0);
            }
            m_userAttr = new System.Collections.ArrayList();
            // The list itself is new, but GetRange copies references, so both items share the same
            // inner string arrays.
            m_userAttr.AddRange(src.m_userAttr.GetRange(0, src.m_userAttr.Count));
        }//! BomItem(BomItem)

        /// <summary>
        /// returns true if this object is a bolt object
        /// </summary>
        /// <returns>true: bolt, false:not a bolt</returns>
        public bool isBolt()
        {
            // Five type tags count as bolt objects: both bolt pattern tags, bolts, nuts and
            // washers.
            return m_nType == eSteelObjects.kBoltPattern ||
                m_nType == eSteelObjects.kBoltPatternOnSite ||
                m_nType == eSteelObjects.kBolt ||
                m_nType == eSteelObjects.kNut ||
                m_nType == eSteelObjects.kWasher;
        }//!isBolt

        public eSteelObjects getType() {
            return m_nType;
        }//!getType

        /// <summary>
        /// returns m_mainPartQuantity but null replaced by 1
        /// </summary>
        /// <returns></returns>
        public long GetMainpartQuantity()
        {
            // A zero mainpart quantity, the default when none was given, becomes 1 so that
            // multiplications in WriteXml keep the item's own values; e.g. 0 gives 1 and 3 gives
            // 3.
            if (m_mainPartQuantity == 0)
            {
                return 1;
            }

            return m_mainPartQuantity;
        }//!GetMainpartQuantity

        #region Lexicographical sorting
        /// <summary>
        /// Build a lexicographical sorting string from 'sorting'
        /// </summary>
        public void BuildLexSortingString()
        {
            // Rebuilds the keys from scratch on each call, one slot per sort key; BomItem.sorting
            // must already be set because it is static and shared.
            strLexSort = new string[BomItem.sorting.Sort.Length];
            for (int i = 0; i < BomItem.sorting.Sort.Length; i++)
            {
                string strSort = BomItem.sorting.Sort[i];

                // Keys not listed here leave their slot null.
                switch (strSort)
                {
                    case "IPNum":
                        strLexSort[i] = this.NumP;
                        // Several cases also record the comparison kind in the shared SortType
                        // array; every item writes the same kind for a given key, so the result
                        // does not depend on item order.
                        BomItem.sorting.SortType[i] = eSortType.kAlphaNumeric;
                        break;
                    case "INum":
                        strLexSort[i] = this.Num;
                        BomItem.sorting.SortType[i] = eSortType.kAlphaNumeric;
                        break;
                    case "IMainPartNum":
                        strLexSort[i] = this.MainPartNum;
                        BomItem.sorting.SortType[i] = eSortType.kAlphaNumeric;
                        break;
                    case "IWeight":
                        // TotalWeight, Quantity, Length and GlobalWeight are turned into text with
                        // ToString and tagged kNumericOnly for the comparison.
                        strLexSort[i] = this.TotalWeight.ToString();
                        BomItem.sorting.SortType[i] = eSortType.kNumericOnly;
                        break;
                    case "IQuantity":
                        strLexSort[i] = this.Quantity.ToString();
                        BomItem.sorting.SortType[i] = eSortType.kNumericOnly;
                        break;
                    case "IName":
                        // Name, material, drawing name, change date, drawing type, title and the
                        // external names leave SortType untouched, keeping whatever kind it
                        // already had.
                        strLexSort[i] = this.Name;
                        break;
                    case "ILength":
                        strLexSort[i] = this.Length.ToString();
                        BomItem.sorting.SortType[i] = eSortType.kNumericOnly;
                        break;
                    case "IMaterial":
                        strLexSort[i] = this.MaterialName;
                        break;
                    case "IGlobalWeight":
                        strLexSort[i] = this.GlobalWeight.ToString();
                        BomItem.sorting.SortType[i] = eSortType.kNumericOnly;
                        break;
                    case "DDrawingNumber":
                    case "../DDrawingNumber":
                        // Both drawing-number keys cast this item to BomDetailDrawing, so they
                        // only work on such items; any other item throws InvalidCastException.
                        strLexSort[i] = ((BomDetailDrawing)this).DrawingNumber;
                        BomItem.sorting.SortType[i] = eSortType.kAlphaNumeric;
                        break;
                    case "DDrawingName":
                        strLexSort[i] = DrawingName;
                        break;
                    case "DDetailedObject":
                        // The detail-object keys cast this item to BomDetailObject and throw
                        // InvalidCastException for other item types.
                        BomDetailObject bomDetailObject = (BomDetailObject)this;
                        // The single part number is preferred; the mainpart number is used only
                        // when the single part number is null, so an empty one is still used.
                        strLexSort[i] = (bomDetailObject.ObjectSPNum != null) ? bomDetailObject.ObjectSPNum : bomDetailObject.ObjectMPNum;
                        BomItem.sorting.SortType[i] = eSortType.kAlphaNumeric;
                        break;
                    case "DDetailChangedOn":
                        bomDetailObject = (BomDetailObject)this;
                        strLexSort[i] = bomDetailObject.ChangedOn;
                        break;
                    case "DDetailedObjectType":
                        bomDetailObject = (BomDetailObject)this;
                        strLexSort[i] = bomDetailObject.DrawingTypeName;
                        break;
                    case "DDetailTitle":
                        bomDetailObject = (BomDetailObject)this;
                        strLexSort[i] = bomDetailObject.Title;
                        break;
                    // Positions 0 to 3 of External map to IExternal1 to IExternal4; an unset slot
                    // gives a null key.
                    case "IExternal1":
                        strLexSort[i] = External[0];
                        break;
                    case "IExternal2":
                        strLexSort[i] = External[1];
                        break;
                    case "IExternal3":
                        strLexSort[i] = External[2];
                        break;
                    case "IExternal4":
                        strLexSort[i] = External[3];
                        break;
                    case "IStandard":
                        // Only kBoltPattern items are cast to BomBoltItem; every other type gets
                        // an empty key rather than null.
                        if (this.m_nType == eSteelObjects.kBoltPattern)
                            strLexSort[i] = ((BomBoltItem)this).Standard;
                        else
                            strLexSort[i] = "";
                        break;
                }
            }
        }//!BuildLexSortingString
        #endregion

        /// <summary>
        /// if true this object can be added to a list/liste
        /// </summary>
        /// <returns></returns>
        public virtual bool usedForList()
        {
            // Visible unless the XML set displayRestriction to 1 or the flag was changed later;
            // BomBeamItem widens this for compound beams.
            return !bHideFromOutput;
        }//!usedForList

        /// <summary>
        /// add this function because some objects do not store there equal-parts in eaual-parts-list
        /// 
        /// setup in derived classes
        /// </summary>
        /// <param name="parts">used to modifay parts</param>
        public virtual void AddAllEqualParts(ref BomItem[] parts)
        {
            // Folds every other item with the same Num into this one and hides that item via
            // bInVis, so only this item carries the combined counts.
            foreach (BomItem item in parts)
            {
                // Reference comparison, so an item never adds itself, while a separate copy with
                // the same values is still merged.
                if(this == item)
                    continue;//don't update ourselfs

                // Equality is decided only by Num, compared exactly; items with an empty Num are
                // merged with each other as well.
                if (this.Num != item.Num)
                    continue;//only update equal parts

                item.bInVis = true;

                // Only counts and Global values are summed, and the Unit and Total values stay per
                // piece; e.g. quantities 4 and 2 with GlobalWeight 50 and 25 give Quantity 6 and
                // GlobalWeight 75.
                this.Quantity += item.Quantity;
                this.XQuantity += item.XQuantity;
                this.ExplicitQuantity += item.ExplicitQuantity;
                this.GlobalWeight += item.GlobalWeight;
                this.GlobalExactWeight += item.GlobalExactWeight;
                this.GlobalPaint += item.GlobalPaint;
                this.GlobalQuantity += item.GlobalQuantity;
            }
        }//!AddAllEqualParts

        public virtual void WriteXml(ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo ParentInfo)
        {
            // Collects this item's numeric values so the parent can total them once the item is
            // written.
            LogicSummaryInfo currentSummaryInfo = new LogicSummaryInfo();

            // Elements are written in a fixed order into whatever element the caller has open;
            // this method writes no start or end element of its own.
            writer.WriteElementString("id", Id);
            writer.WriteElementString("IName", Name);
            writer.WriteElementString("IClass", ItemClass);
            writer.WriteElementString("INum", Num);
            writer.WriteElementString("IPNum", NumP);
            writer.WriteElementString("INc", NCFile);
            // In flat output the stored Quantity itself is multiplied, so the written value, the
            // summary and any later call see the scaled count; e.g. 4 pieces in a mainpart of
            // quantity 3 become 12. Structured output keeps the per-mainpart count.
            if (!isStructured)
            {
                // multiply with the mainpart's quantity
                this.Quantity *= GetMainpartQuantity();
            }
            writer.WriteElementString("IQuantity", Quantity.ToString());
            // The summary receives the count after any scaling above.
            currentSummaryInfo.AddChildValue("IQuantity", this.Quantity);

            writer.WriteElementString("IMainPartNum", MainPartNum);

            writer.WriteElementString("DStV", DStV);

            writer.WriteElementString("ILength", bomUnits.astUnitOfDistance.getDisplayString(Length, bomUnits.TrimLastZeros));

            writer.WriteElementString("IMaterial", MaterialName);

            writer.WriteElementString("IHoles", NumHoles.ToString());

            // IWeight and ITotalWeight both carry TotalWeight, which after the XML constructor
            // equals the per-piece weight.
            writer.WriteElementString("IWeight", bomUnits.astUnitOfWeight.getDisplayString(TotalWeight, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IWeight", this.TotalWeight);

            writer.WriteElementString("ITotalWeight", bomUnits.astUnitOfWeight.getDisplayString(TotalWeight, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("ITotalWeight", this.TotalWeight);

            writer.WriteElementString("ITotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(TotalExactWeight, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("ITotalExactWeight", this.TotalExactWeight);

            writer.WriteElementString("ITotalPaint", bomUnits.astUnitOfArea.getDisplayString(TotalPaint, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("ITotalPaint", this.TotalPaint);

            writer.WriteElementString("IUnitWeight", bomUnits.astUnitOfWeight.getDisplayString(UnitWeight, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IUnitWeight", this.UnitWeight);

            writer.WriteElementString("IUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString(UnitExactWeight, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IUnitExactWeight", this.UnitExactWeight);

            // IPaint, IPaintMetre and IUnitPaint all write UnitPaint; only IPaintMetre is left out
            // of the summary.
            writer.WriteElementString("IPaint", bomUnits.astUnitOfArea.getDisplayString(UnitPaint, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IPaint", this.UnitPaint);

            writer.WriteElementString("IPaintMetre", bomUnits.astUnitOfArea.getDisplayString(UnitPaint, bomUnits.TrimLastZeros));

            writer.WriteElementString("IUnitPaint", bomUnits.astUnitOfArea.getDisplayString(UnitPaint, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IUnitPaint", this.UnitPaint);

            // The Global values are scaled by the mainpart quantity in both flat and structured
            // output and stored back, e.g. GlobalWeight 50 with mainpart quantity 3 becomes 150.
            this.GlobalWeight = this.GlobalWeight * GetMainpartQuantity();
            this.GlobalExactWeight = this.GlobalExactWeight * GetMainpartQuantity();
            this.GlobalPaint = this.GlobalPaint * GetMainpartQuantity();
            this.GlobalPrice = this.GlobalPrice * GetMainpartQuantity();
            writer.WriteElementString("IGlobalWeight", bomUnits.astUnitOfWeight.getDisplayString(GlobalWeight, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IGlobalWeight", this.GlobalWeight);

            writer.WriteElementString("IGlobalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(GlobalExactWeight, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IGlobalExactWeight", this.GlobalExactWeight);

            writer.WriteElementString("IGlobalPaint", bomUnits.astUnitOfArea.getDisplayString(GlobalPaint, bomUnits.TrimLastZeros));
            currentSummaryInfo.AddChildValue("IGlobalPaint", this.GlobalPaint);

            // GlobalQuantity is not scaled, unlike the Global weight, paint and price values
            // above.
            writer.WriteElementString("IGlobalQuantity", GlobalQuantity.ToString());
            currentSummaryInfo.AddChildValue("IGlobalQuantity", this.GlobalQuantity);

            writer.WriteElementString("ICoating", CoatingName);

            writer.WriteElementString("IAnnotation", Annotation);

            writer.WriteElementString("IRole", RoleName);

            writer.WriteElementString("ICommodity", Commodity);

            writer.WriteElementString("IDenotation", Denotation);

            // Prices are written with plain ToString and no unit conversion.
            writer.WriteElementString("IPrice", Price.ToString());
            currentSummaryInfo.AddChildValue("IPrice", this.Price);

            writer.WriteElementString("ITotalPrice", TotalPrice.ToString());
            currentSummaryInfo.AddChildValue("ITotalPrice", this.TotalPrice);

            writer.WriteElementString("IGlobalPrice", GlobalPrice.ToString());
            currentSummaryInfo.AddChildValue("IGlobalPrice", this.GlobalPrice);

            writer.WriteElementString("ISupplier", Supplier);

            // The parent receives all of this item's values in one merge at the end.
            ParentInfo.AddValuesFrom(currentSummaryInfo);
        }//! WriteXml
    }//!class BomItem
}
