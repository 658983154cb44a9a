/*
 * Builds one main-part row of a bill of materials from an XML main-part node, together with the
 * items that belong to it. The XML constructor reads the quantity, ids and proxy base part. For
 * each single part, connector pattern and bolt pattern whose kind BomModelExtractRepr reports as
 * present, it creates an item object and appends it to that class's shared static arrays.
 * TotalizeSubParts then sums every item in those arrays whose MainPartId equals BasePart, so it
 * must run after the items are appended; the constructor calls it last. WriteXml writes the row
 * with the matching items nested inside, and BuildMPLexSortingString prepares sort keys from the
 * static MPSorting.
 */
using System;
using System.Collections;
using System.Xml;

namespace AstBomReport
{
	/// <summary>
	/// Main parts share state only through the static arrays of BomModelExtractRepr and the static
	/// MPSorting. Items are tied to a main part purely by string equality of their MainPartId with
	/// BasePart. Two main parts with the same BasePart therefore total and write each other's
	/// items.
	/// </summary>
	public class BomMainPart
	{
		/// <summary>
		/// Taken from the node's "id" attribute; stays "" when the attribute is missing.
		/// </summary>
		public string Id;
		public string Num;
		/// <summary>
		/// Count of this main part, 1 by default, then overridden by the "quantity" attribute and
		/// again by an explicitQuantity element. TotalizeSubParts multiplies every item's totals by
		/// it.
		/// </summary>
		public long Quantity;
		/// <summary>
		/// After the XML constructor this always equals Quantity, because both branches of the
		/// explicitQuantity check make them equal.
		/// </summary>
		public long XQuantity; // explicit Quantity: e.g. positions
		/// <summary>
		/// Summed in TotalizeSubParts from item bolt counts; written nowhere here but used as the
		/// MTotalBoltsAmount sort key.
		/// </summary>
		public long AmountBolts;
		/// <summary>
		/// Empty after the XML and summary constructors. In structured output, only items whose
		/// strXslAssemblyName equals this value are written under the row.
		/// </summary>
		public string AssemblyName;

	  /// <summary>
	  /// Link key between this main part and its items, whose MainPartId is set to it. It is "?"
	  /// when the proxy has no basepart attribute, and for a summary row it holds the summary text.
	  /// </summary>
	  public string BasePart;
	  /// <summary>
	  /// Name of the proxy single part whose part id equals BasePart; otherwise "?".
	  /// </summary>
	  public string BasePartName;
	  /// <summary>
	  /// Class attribute of that same base single part, written as MClass. It stays null when no
	  /// match is found and in objects from the other two constructors.
	  /// </summary>
	  private string BasePartType;
	  /// <summary>
	  /// True only for rows made by the summary-text constructor; BuildMPLexSortingString then uses
	  /// BasePart instead of Num for unknown sort columns.
	  /// </summary>
	  public bool bIsCategory;
    /// <summary>
    /// Read from the "displayRestriction" attribute, 0 when absent; the value 1 makes WriteXml
    /// write nothing at all for this row.
    /// </summary>
    public int displayRestriction;

	  /// <summary>
	  /// Num values of the items added by the XML constructor, excluding blanks and this part's own
	  /// Num; duplicates are kept. Objects from the other two constructors leave it null.
	  /// </summary>
	  private ArrayList m_strAttachedParts;

	  /// <summary>
	  /// Collision sizes from the first proxy/collisionSize element; each stays 0 when its
	  /// attribute is missing. They are written as MX, MY and MZ and can serve as numeric sort
	  /// keys.
	  /// </summary>
	  public double xCollision;
	  public double yCollision;
	  public double zCollision;
  	
		/// <summary>
		/// Totals over all Quantity copies of this main part, accumulated by TotalizeSubParts.
		/// </summary>
		public double TotalWeight;
		public double TotalExactWeight;
		public double TotalPaint;
		public long   TotalAmount;

		/// <summary>
		/// Values for one copy of the main part, accumulated by TotalizeSubParts without the
		/// Quantity factor.
		/// </summary>
		public double UnitWeight;
		public double UnitPaint;
		public long   UnitAmount;
		public long   UnitTotalAmount;

		public double TotalPrice;
		public double UnitPrice;

		/// <summary>
		/// Set when a compound beam that is the base part itself has behavior "OneBeam". It then
		/// keeps plain and bent beam items out of the totals and out of the written output.
		/// </summary>
		public    bool       bBeamsAreInvisible;
		/// <summary>
		/// The proxy's own id comes first, followed by the id of each equalpart child in document
		/// order.
		/// </summary>
		public ArrayList	 m_strEqualPartIDs;

    /// <summary>
    /// One sort key per column. The XML constructor starts it as the single key Num, and
    /// BuildMPLexSortingString replaces it with one key per MPSorting.Sort entry.
    /// </summary>
    public String[] m_strMPLexSort = null;

    //--------------------------------------------------------	
    //
    //        public methods
    //
    //--------------------------------------------------------		

		public ArrayList getAttachedParts()
	  {
		  // Returns the live list, not a copy, so callers that change it change this part's
		  // attached parts.
		  return (m_strAttachedParts);
	  }

		/// <summary>
		/// Joins the attached part numbers with ", ". For example ["P1","P2","P3"] gives "P1, P2,
		/// P3", while a null or empty list gives "".
		/// </summary>
		public String getAttachedPartsString()
	  {
		  string strAttachedParts="";

      if(m_strAttachedParts == null)
        return "";

		  for(int i=0; i<m_strAttachedParts.Count; ++i)
      {
        strAttachedParts += (string)m_strAttachedParts[i];
        // The separator is added only between entries, so no trailing ", " is produced.
        if(i < m_strAttachedParts.Count-1)
          strAttachedParts += ", ";
      }
 		
		  return strAttachedParts;
	  }
  
		/// <summary>
		/// BomModelExtractRepr's item arrays must already exist, even if empty, because their
		/// Length is read when items are appended and they are iterated when totalling. Building
		/// several main parts in turn grows those shared arrays.
		/// </summary>
		public BomMainPart(XmlNode XmlMainParts)
    {
		  Id="";
		  Num="";
		  AssemblyName="";
      bIsCategory = false;
		  m_strAttachedParts			= new ArrayList();
		  m_strEqualPartIDs         = new ArrayList();

		  // The default of 1 applies when neither the quantity attribute nor explicitQuantity is
		  // given.
		  Quantity = 1;
		  XQuantity=Quantity;

		  XmlNodeList XmlMainPartList;
		  XmlAttribute XmlMainPartQuantity = BomUtils.FindAttributeByName(XmlMainParts.Attributes,"quantity");
		  if(XmlMainPartQuantity != null)
		  {
			  // Int32.Parse throws a FormatException on non-numeric text, so a bad quantity aborts
			  // construction.
			  Quantity = Int32.Parse(XmlMainPartQuantity.InnerXml);
		  }

      // explicit quantity is used for collections: this quantity has always to be used
      XmlNodeList XmlExplicitQuantityList = XmlMainParts.SelectNodes("explicitQuantity");
      if(XmlExplicitQuantityList.Count > 0)
      {
        // Example: quantity="2" with <explicitQuantity>5</explicitQuantity> gives Quantity =
        // XQuantity = 5; without the element both stay 2.
        XQuantity = Int64.Parse(XmlExplicitQuantityList[0].InnerXml);
        Quantity=XQuantity;
      }
      else
        XQuantity = Quantity;
		
	  XmlAttribute XmlMainPartAttribute;
	  XmlMainPartAttribute = BomUtils.FindAttributeByName(XmlMainParts.Attributes,"id");
		  if(XmlMainPartAttribute != null)
			  Id = XmlMainPartAttribute.InnerXml;
	  XmlMainPartAttribute = BomUtils.FindAttributeByName(XmlMainParts.Attributes,"num");
		  if(XmlMainPartAttribute != null)
			  Num = XmlMainPartAttribute.InnerXml;
      // The displayRestriction value is used only by WriteXml's early return.
      XmlMainPartAttribute = BomUtils.FindAttributeByName(XmlMainParts.Attributes,"displayRestriction");
      if(XmlMainPartAttribute != null)
        displayRestriction = Int32.Parse(XmlMainPartAttribute.InnerXml);
      else
        displayRestriction = 0;

      // These placeholders remain whenever the node has no proxy child or the lookup below finds
      // nothing.
      BasePart = "?";
      BasePartName = "?";
      XmlMainPartList = XmlMainParts.SelectNodes("proxy");
		  if(XmlMainPartList.Count > 0)
		  {
        // Only the first collisionSize element is read; further ones are ignored.
        XmlNodeList XmlCollisionSizeList = XmlMainParts.SelectNodes("proxy/collisionSize");
        if(XmlCollisionSizeList.Count > 0)
        {
          XmlAttribute XmlMainPartCollision;
          XmlMainPartCollision = BomUtils.FindAttributeByName(XmlCollisionSizeList[0].Attributes,"x");
          if(XmlMainPartCollision != null)
            xCollision = double.Parse(XmlMainPartCollision.Value);
          XmlMainPartCollision = BomUtils.FindAttributeByName(XmlCollisionSizeList[0].Attributes,"y");
          if(XmlMainPartCollision != null)
            yCollision = double.Parse(XmlMainPartCollision.Value);
          XmlMainPartCollision = BomUtils.FindAttributeByName(XmlCollisionSizeList[0].Attributes,"z");
          if(XmlMainPartCollision != null)
            zCollision = double.Parse(XmlMainPartCollision.Value);
        }


        // The base part comes from the first proxy only.
        XmlAttribute XmlMainPartBasePart = BomUtils.FindAttributeByName(XmlMainPartList[0].Attributes,"basepart");
			  if(XmlMainPartBasePart != null)
				  BasePart = XmlMainPartBasePart.Value;

        // The proxy id is added before any equalpart ids, so it is always the first entry when
        // present.
        XmlAttribute XmlMainPartIdPart = BomUtils.FindAttributeByName(XmlMainPartList[0].Attributes,"id");
        if(XmlMainPartIdPart != null)
          m_strEqualPartIDs.Add(XmlMainPartIdPart.Value);


        // Only the first part child of each singlepart is checked. If several match BasePart, the
        // last match's name and class win.
        XmlNodeList XmlSinglePartList = XmlMainParts.SelectNodes("proxy/singlepart");
        for(int count=0; count < XmlSinglePartList.Count; ++count)
        {
          XmlNodeList XmlSinglePartPartList = XmlSinglePartList[count].SelectNodes("part");
          if(XmlSinglePartPartList.Count > 0)
          {
            XmlAttribute XmlMainPartAttributeId = BomUtils.FindAttributeByName(XmlSinglePartPartList[0].Attributes,"id");
            if(XmlMainPartAttributeId != null && BasePart == XmlMainPartAttributeId.Value)
            {
              XmlAttribute XmlMainPartAttributeName = BomUtils.FindAttributeByName(XmlSinglePartPartList[0].Attributes,"name");
              if(XmlMainPartAttributeName != null)
                BasePartName = XmlMainPartAttributeName.Value;

              XmlAttribute XmlMainPartAttributeClass = BomUtils.FindAttributeByName(XmlSinglePartPartList[0].Attributes,"class");
              if(XmlMainPartAttributeClass != null)
                BasePartType = XmlMainPartAttributeClass.Value;
            }
          }
        }
      }

      // Each equalpart id is appended after the proxy id.
      XmlMainPartList = XmlMainParts.SelectNodes("equalpart");
      if(XmlMainPartList.Count > 0)
      {
        for(int count=0; count < XmlMainPartList.Count; ++count)
				{
					XmlAttribute XmlMainPartIdPart = BomUtils.FindAttributeByName(XmlMainPartList[count].Attributes,"id");
					if(XmlMainPartIdPart!= null)
						m_strEqualPartIDs.Add(XmlMainPartIdPart.Value);
        }
      }
						

      // This second pass over the same singlepart nodes creates the item objects; the first pass
      // only looked up the base part's name and class.
      XmlMainPartList = XmlMainParts.SelectNodes("proxy/singlepart");
		  foreach(XmlNode XmlMainPartsPart in XmlMainPartList)
		  {
			  XmlNodeList XmlMainPartReference = XmlMainPartsPart.SelectNodes("part");
			  // The class of the first part child selects the item kind. An unknown or missing
			  // class falls to the default case, and that single part is skipped.
			  XmlAttribute XmlPartClassAttribute = BomUtils.FindAttributeByName(XmlMainPartReference[0].Attributes,"class");
			  string strClass = "";
			  if(XmlPartClassAttribute != null)
				  strClass = XmlPartClassAttribute.Value;

			  switch(strClass)
			  {
				case "Beam":
          {
					  // Plain beams are taken when either the beam or the compound-beam kind is
					  // present.
					  if( (BomModelExtractRepr.IsItemPresent(eSteelObjects.kBeam)==true)
               || (BomModelExtractRepr.IsItemPresent(eSteelObjects.kCompoundBeam)==true))
					  {
						  // Every item is built with this main part's Quantity and then tagged
						  // with BasePart and Num so that totals and output can find it.
						  BomBeamItem BeamItem = new BomBeamItem(XmlMainPartsPart,Quantity);
						  BeamItem.MainPartId = BasePart;
                          BeamItem.MainPartNum = Num;
						  // NumP takes the main part's number only for the item that is the base
						  // part itself, and only when isNumPFromMPNum is true.
						  if( (BasePart == BeamItem.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
						  	BeamItem.NumP = Num;

						  // Only items that report usedForList are recorded as attached parts and
						  // appended to the shared array; the others are dropped.
						  if(BeamItem.usedForList() == true)
						  {
						    AddAttachedPart(BeamItem.Num,BeamItem.NumP);
							  // Appending grows the shared array by one each time, so the new item
							  // lands at the old Length index.
							  Array.Resize(ref BomModelExtractRepr.BomBeams,BomModelExtractRepr.BomBeams.Length+1);
							  BomModelExtractRepr.BomBeams.SetValue(BeamItem,BomModelExtractRepr.BomBeams.Length-1);
						  }
					  }
				  }
				  break;
				case "BentBeam":
          {
					  if(BomModelExtractRepr.IsItemPresent(eSteelObjects.kBentBeam)==true)
					  {
						  BomBentBeamItem BentBeamItem = new BomBentBeamItem(XmlMainPartsPart,Quantity);
						  BentBeamItem.MainPartId = BasePart;
                          BentBeamItem.MainPartNum = Num;
						  if( (BasePart == BentBeamItem.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
							  BentBeamItem.NumP = Num;

						  if(BentBeamItem.usedForList() == true)
						  {
						    AddAttachedPart(BentBeamItem.Num,BentBeamItem.NumP);
							  Array.Resize(ref BomModelExtractRepr.BomBentBeams,BomModelExtractRepr.BomBentBeams.Length+1);
							  BomModelExtractRepr.BomBentBeams.SetValue(BentBeamItem,BomModelExtractRepr.BomBentBeams.Length-1);
						  }
					  }
				  }
				  break;
				// Both spellings of the class name lead to the same compound-beam handling.
				case "CoumpoundBeam":
				case "CompoundBeam":
          {
					  if((BomModelExtractRepr.IsItemPresent(eSteelObjects.kBeam)==true)
               || (BomModelExtractRepr.IsItemPresent(eSteelObjects.kCompoundBeam)==true))
					  {
						  BomCompoundBeamItem CoumpoundBeamItem = new BomCompoundBeamItem(XmlMainPartsPart,Quantity);
						  CoumpoundBeamItem.MainPartId = BasePart;
                          CoumpoundBeamItem.MainPartNum = Num;
						  if( (BasePart == CoumpoundBeamItem.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
							  CoumpoundBeamItem.NumP = Num;

						  // This is the only place that sets bBeamsAreInvisible, which later hides
						  // beams in totals and output.
						  if( (BasePart == CoumpoundBeamItem.Id) && (CoumpoundBeamItem.behavior == "OneBeam"))
							  bBeamsAreInvisible = true;

						  if(CoumpoundBeamItem.usedForList() == true)
						  {
						    AddAttachedPart(CoumpoundBeamItem.Num,CoumpoundBeamItem.NumP);
							  Array.Resize(ref BomModelExtractRepr.BomCompoundBeams,BomModelExtractRepr.BomCompoundBeams.Length+1);
							  BomModelExtractRepr.BomCompoundBeams.SetValue(CoumpoundBeamItem,BomModelExtractRepr.BomCompoundBeams.Length-1);
						  }
					  }
          }
				  break;
				case "Plate":
          {
					  if(BomModelExtractRepr.IsItemPresent(eSteelObjects.kPlate)==true)
					  {
						  BomPlateItem PlateItem = new BomPlateItem(XmlMainPartsPart,Quantity);
						  PlateItem.MainPartId = BasePart;
                          PlateItem.MainPartNum = Num;
						  if( (BasePart == PlateItem.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
							  PlateItem.NumP = Num;

						  if(PlateItem.usedForList() == true)
						  {
						    AddAttachedPart(PlateItem.Num,PlateItem.NumP);
							  Array.Resize(ref BomModelExtractRepr.BomPlates,BomModelExtractRepr.BomPlates.Length+1);
							  BomModelExtractRepr.BomPlates.SetValue(PlateItem,BomModelExtractRepr.BomPlates.Length-1);
						  }
					  }
              }
				  break;
				case "SpecialPart":
          {
					  if(BomModelExtractRepr.IsItemPresent(eSteelObjects.kArticle)==true)
					  {
						  BomArticleItem PartArticle= new BomArticleItem(XmlMainPartsPart,Quantity);
						  PartArticle.MainPartId = BasePart;
                          PartArticle.MainPartNum = Num;
						  if( (BasePart == PartArticle.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
							  PartArticle.NumP = Num;

						  if(PartArticle.usedForList() == true)
						  {
						    AddAttachedPart(PartArticle.Num,PartArticle.NumP);
							  Array.Resize(ref BomModelExtractRepr.BomArticles,BomModelExtractRepr.BomArticles.Length+1);
							  BomModelExtractRepr.BomArticles.SetValue(PartArticle,BomModelExtractRepr.BomArticles.Length-1);
						  }
					  }
				  }
				  break;
				default:
					break;
			  }
		  }
		
		  // ConnectorPatterns
		  if(BomModelExtractRepr.IsItemPresent(eSteelObjects.kConnectorPattern)==true)
		  {
			  // Connector patterns are read from the proxy, one item per connectorPattern element.
			  XmlMainPartList = XmlMainParts.SelectNodes("proxy/connectorPattern");
			  foreach(XmlNode XmlMainPartsConnectorP in XmlMainPartList)
			  {
				  BomConnectorPatternItem ConnectorP = new BomConnectorPatternItem(XmlMainPartsConnectorP,Quantity);
				  ConnectorP.MainPartId = BasePart;
                  ConnectorP.MainPartNum = Num;
				  if( (BasePart == ConnectorP.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
					  ConnectorP.NumP = Num;

				  if(ConnectorP.usedForList() == true)
				  {
					AddAttachedPart(ConnectorP.Num,ConnectorP.NumP);
					Array.Resize(ref BomModelExtractRepr.BomConnectors,BomModelExtractRepr.BomConnectors.Length+1);
					BomModelExtractRepr.BomConnectors.SetValue(ConnectorP,BomModelExtractRepr.BomConnectors.Length-1);
				  }
			  }
		  }
		  // BoltPatterns
		  if(BomModelExtractRepr.IsItemPresent(eSteelObjects.kBoltPattern)==true)
		  {
			  // Proxy bolt patterns go to BomBolts; on-site patterns further down go to
			  // BomBoltsSite.
			  XmlMainPartList = XmlMainParts.SelectNodes("proxy/boltPattern");
			  foreach(XmlNode XmlMainPartsBoltP in XmlMainPartList)
			  {
				  BomBoltItem BoltP = new BomBoltItem(XmlMainPartsBoltP,Quantity);
				  BoltP.MainPartId = BasePart;
                  BoltP.MainPartNum = Num;
				  if( (BasePart == BoltP.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
					  BoltP.NumP = Num;

				  if(BoltP.usedForList() == true)
				  {
					AddAttachedPart(BoltP.Num,BoltP.NumP);

					// ShopBolt is cleared only for proxy bolt patterns; on-site patterns keep
					// whatever their constructor set.
					BoltP.ShopBolt = false;
				    if(BomModelExtractRepr.ExplodedBoltsPresent() == true)
					{
					  // When exploded bolts are present and the pattern is explodable, the bolts
					  // from getAllFromBoltSet are appended instead of the pattern itself.
					  BomBoltItem [] BoltArray= BoltP.getAllFromBoltSet();
		              //have to many bolts
			          if(BoltP.isExplodable()== true)
					  {
						int sizeOfArray = BomModelExtractRepr.BomBolts.Length;
						// Example: BomBolts holds 4 items and the set yields 3, so the array grows
						// to 7 and slots 4 to 6 receive the bolts.
						Array.Resize(ref BomModelExtractRepr.BomBolts,sizeOfArray+BoltArray.Length);

					    //now add the used bolts
						for(int count =0; count<BoltArray.Length; ++count)
					  			BomModelExtractRepr.BomBolts.SetValue(BoltArray[count],sizeOfArray+count);
					  }
					  else
					  {
						// A non-explodable pattern is appended as one item, the same as when
						// exploded bolts are not present.
						Array.Resize(ref BomModelExtractRepr.BomBolts,BomModelExtractRepr.BomBolts.Length+1);
						BomModelExtractRepr.BomBolts.SetValue(BoltP,BomModelExtractRepr.BomBolts.Length-1);
					  }
					}
					else
					{
				          Array.Resize(ref BomModelExtractRepr.BomBolts,BomModelExtractRepr.BomBolts.Length+1);
				          BomModelExtractRepr.BomBolts.SetValue(BoltP,BomModelExtractRepr.BomBolts.Length-1);
					}
				  }
			  }
		  }
		  if(BomModelExtractRepr.IsItemPresent(eSteelObjects.kBoltPatternOnSite)==true)
		  {
			  // On-site bolt patterns are direct children of the main-part node, not of the proxy.
			  XmlMainPartList = XmlMainParts.SelectNodes("boltPatternOnSite");
			  foreach(XmlNode XmlMainPartsBoltP in XmlMainPartList)
			  {
				  BomBoltItem BoltP = new BomBoltItem(XmlMainPartsBoltP,Quantity);
				  BoltP.MainPartId = BasePart;
				  BoltP.MainPartNum = Num;
				  if( (BasePart == BoltP.Id) && (BomModelExtractRepr.isNumPFromMPNum()==true))
					  BoltP.NumP = Num;
				  if(BoltP.usedForList() == true)
				  {
					AddAttachedPart(BoltP.Num,BoltP.NumP);
				    if(BomModelExtractRepr.ExplodedBoltsPresent() == true)
					{
					  BomBoltItem [] BoltArray= BoltP.getAllFromBoltSet();
		              //have to many bolts
			          if(BoltP.isExplodable()== true)
					  {
						// This is the same explode-or-append logic as for shop bolts, applied to
						// BomBoltsSite.
						int sizeOfArray = BomModelExtractRepr.BomBoltsSite.Length;
						Array.Resize(ref BomModelExtractRepr.BomBoltsSite,sizeOfArray+BoltArray.Length);

					    //now add the used bolts
						for(int count =0; count<BoltArray.Length; ++count)
					  			BomModelExtractRepr.BomBoltsSite.SetValue(BoltArray[count],sizeOfArray+count);
					  }
					  else
					  {
						Array.Resize(ref BomModelExtractRepr.BomBoltsSite,BomModelExtractRepr.BomBoltsSite.Length+1);
						BomModelExtractRepr.BomBoltsSite.SetValue(BoltP,BomModelExtractRepr.BomBoltsSite.Length-1);
					  }
					}
					else
					{
				          Array.Resize(ref BomModelExtractRepr.BomBoltsSite,BomModelExtractRepr.BomBoltsSite.Length+1);
				          BomModelExtractRepr.BomBoltsSite.SetValue(BoltP,BomModelExtractRepr.BomBoltsSite.Length-1);
					}
				  }
			  }
		  }
		  //subtract the invisible beams
		  if(bBeamsAreInvisible == true)
		  {
			  // This walks the whole shared array, so any beam or bent beam whose Id equals
			  // BasePart is flagged, not only those added here.
			  foreach(BomBeamItem oCurrentItem in BomModelExtractRepr.BomBeams)
			  {
				  if(BasePart == oCurrentItem.Id)
					  oCurrentItem.bInVis = true;
			  }
			  foreach(BomBentBeamItem oCurrentItem in BomModelExtractRepr.BomBentBeams)
			  {
				  if(BasePart == oCurrentItem.Id)
					  oCurrentItem.bInVis = true;
			  }

		  }
		  //sorting informations
      m_strMPLexSort = new string[1];
		  // Num is the only sort key until BuildMPLexSortingString is called.
		  m_strMPLexSort[0] = Num;
		  // Totalling must come last so that the items appended above are included.
		  TotalizeSubParts();
    } // end constructor

    /// <summary>
    /// Only the fields assigned below are copied. Collision sizes, displayRestriction,
    /// bBeamsAreInvisible, BasePartType and AmountBolts keep their defaults, and the attached parts
    /// list stays null, so getAttachedPartsString returns "" for the copy.
    /// </summary>
    public BomMainPart(BomMainPart src)
    {
      //Shallow copy: attablepartslist again...
      this.Id = src.Id;
      this.Num = src.Num;
      this.AssemblyName = src.AssemblyName;
      this.Quantity = src.Quantity;
      this.XQuantity = src.XQuantity;
      this.BasePart = src.BasePart;
      this.BasePartName = src.BasePartName;
      this.UnitWeight = src.UnitWeight;
      this.UnitPaint = src.UnitPaint;
      this.TotalWeight = src.TotalWeight;
      this.TotalExactWeight = src.TotalExactWeight;
      this.TotalAmount = src.TotalAmount;
      this.TotalPaint = src.TotalPaint;
      this.UnitAmount = src.UnitAmount;
      this.UnitTotalAmount = src.UnitTotalAmount;
      this.TotalPrice = src.TotalPrice;
      this.UnitPrice = src.UnitPrice;
      this.bIsCategory = src.bIsCategory;

      this.m_strEqualPartIDs = new ArrayList();
      // Clone gives the copy its own list holding the same id strings, so adding ids to one list
      // does not affect the other.
      this.m_strEqualPartIDs = (ArrayList)src.m_strEqualPartIDs.Clone();

		this.m_strMPLexSort = null;
		if(src.m_strMPLexSort != null)
		{
          // The sort keys are copied into a new array so that rebuilding keys on one object leaves
          // the other's keys unchanged.
          this.m_strMPLexSort = new string[src.m_strMPLexSort.Length];
          src.m_strMPLexSort.CopyTo(this.m_strMPLexSort,0);
	    }
    }

    /// <summary>
    /// Creates a category row labelled by strSummary, with every quantity and total at zero and no
    /// items of its own.
    /// </summary>
    public BomMainPart(string strSummary)
    {
      this.bIsCategory = true;

      this.Id = "";
      this.Num = "";
      this.AssemblyName = "";
      this.m_strEqualPartIDs = new ArrayList();
      this.Quantity = 0;
      this.XQuantity = 0;
      // The summary text serves as BasePart, so TotalizeSubParts or WriteXml would only match
      // items whose MainPartId equals that text.
      this.BasePart = strSummary;
      this.BasePartName = strSummary;
      this.UnitWeight = 0.0;
      this.UnitPaint = 0.0;
      this.TotalWeight = 0.0;
      this.TotalExactWeight = 0.0;
      this.TotalAmount = 0;
      this.TotalPaint = 0.0;
      this.UnitAmount = 0;
      this.UnitTotalAmount = 0;
      this.TotalPrice = 0.0;
      this.UnitPrice = 0.0;

      this.m_strMPLexSort = new string[1];
      // A category row's single sort key is its summary text.
      this.m_strMPLexSort[0] = this.BasePart;
    }


    /// <summary>
    /// The sums only ever grow and are never reset, so a second call doubles every total. Example
    /// for a beam with Quantity 2 and TotalWeight 10 under a main part with Quantity 3: TotalAmount
    /// += 6, TotalWeight += 60, UnitAmount += 2 and UnitWeight += 10.
    /// </summary>
    public void TotalizeSubParts()
    {
      foreach(BomBeamItem oCurrentItem in BomModelExtractRepr.BomBeams)
      {
        // Plain and bent beams count only while bBeamsAreInvisible is false; compound beams below
        // are always counted.
        if(BasePart == oCurrentItem.MainPartId && bBeamsAreInvisible == false)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
          this.TotalPrice += this.Quantity*oCurrentItem.Quantity*oCurrentItem.Price;
          // Beam kinds also add to the price totals, while plate, connector, bolt and article
          // items below add no price.
          this.UnitPrice += oCurrentItem.Quantity*oCurrentItem.Price;
          // For beam kinds the unit weight and paint take the item's TotalWeight and TotalPaint as
          // they are, without the item quantity.
          this.UnitWeight += oCurrentItem.TotalWeight;
          this.UnitPaint += oCurrentItem.TotalPaint;
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }
      foreach(BomCompoundBeamItem oCurrentItem in BomModelExtractRepr.BomCompoundBeams)
      {
        if(BasePart == oCurrentItem.MainPartId)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
          this.TotalPrice += this.Quantity*oCurrentItem.Quantity*oCurrentItem.Price;
          this.UnitPrice += oCurrentItem.Quantity*oCurrentItem.Price;
          this.UnitWeight += oCurrentItem.TotalWeight;
          this.UnitPaint += oCurrentItem.TotalPaint;
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }
      foreach(BomBentBeamItem oCurrentItem in BomModelExtractRepr.BomBentBeams)
      {
        if(BasePart == oCurrentItem.MainPartId && bBeamsAreInvisible == false)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
          this.TotalPrice += this.Quantity*oCurrentItem.Quantity*oCurrentItem.Price;
          this.UnitPrice += oCurrentItem.Quantity*oCurrentItem.Price;
          this.UnitWeight += oCurrentItem.TotalWeight;
          this.UnitPaint += oCurrentItem.TotalPaint;
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }
      foreach(BomPlateItem oCurrentItem in BomModelExtractRepr.BomPlates)
      {
        if(BasePart == oCurrentItem.MainPartId)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          // Plates and the kinds after them build unit values from the item quantity times the
          // item's unit value. For example, Quantity 2 and UnitWeight 5 add 10.
          this.UnitWeight += oCurrentItem.Quantity*oCurrentItem.UnitWeight;
          this.UnitPaint += oCurrentItem.Quantity*oCurrentItem.UnitPaint;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }
      foreach(BomConnectorPatternItem oCurrentItem in BomModelExtractRepr.BomConnectors)
      {
        if(BasePart == oCurrentItem.MainPartId)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          this.UnitWeight += oCurrentItem.Quantity*oCurrentItem.UnitWeight;
          this.UnitPaint += oCurrentItem.Quantity*oCurrentItem.UnitPaint;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
	      // Connectors add the scaled count Quantity × item Quantity to AmountBolts as well as the
	      // item's own totalNumberOfBolts. For example, 3 × 4 gives 12, plus totalNumberOfBolts.
	      this.AmountBolts += this.Quantity*oCurrentItem.Quantity;
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }
      foreach(BomBoltItem oCurrentItem in BomModelExtractRepr.BomBolts)
      {
        if(BasePart == oCurrentItem.MainPartId)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          this.UnitWeight += oCurrentItem.Quantity*oCurrentItem.UnitWeight;
          this.UnitPaint += oCurrentItem.Quantity*oCurrentItem.UnitPaint;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
	      // Shop bolts follow the same bolt-count rule as connectors.
	      this.AmountBolts += this.Quantity*oCurrentItem.Quantity;
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }

      foreach(BomBoltItem oCurrentItem in BomModelExtractRepr.BomBoltsSite)
      {
        if(BasePart == oCurrentItem.MainPartId)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          this.UnitWeight += oCurrentItem.Quantity*oCurrentItem.UnitWeight;
          this.UnitPaint += oCurrentItem.Quantity*oCurrentItem.UnitPaint;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
	      // On-site bolts follow the same bolt-count rule as connectors.
	      this.AmountBolts += this.Quantity*oCurrentItem.Quantity;
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }
      foreach(BomArticleItem oCurrentItem in BomModelExtractRepr.BomArticles)
      {
        if(BasePart == oCurrentItem.MainPartId)
        {
          this.TotalAmount += this.Quantity*oCurrentItem.Quantity;
          this.UnitWeight += oCurrentItem.Quantity*oCurrentItem.UnitWeight;
          this.UnitPaint += oCurrentItem.Quantity*oCurrentItem.UnitPaint;
          this.TotalWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalWeight;
          this.TotalExactWeight+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalExactWeight;
          this.TotalPaint+= this.Quantity*oCurrentItem.Quantity*oCurrentItem.TotalPaint;
          this.UnitAmount+=oCurrentItem.Quantity;
          this.UnitTotalAmount+=oCurrentItem.Quantity;
		  // Articles add only their totalNumberOfBolts to AmountBolts, as beams and plates do.
		  this.AmountBolts += oCurrentItem.totalNumberOfBolts;
        }
      }
    } //end totalize


		/// <summary>
		/// Writes one element named MainPartTag with the row values, then an SItem for each
		/// matching item, then MAttachedParts. Values from the written items are gathered in a
		/// local LogicSummaryInfo and added to ParentInfo once the element is closed.
		/// </summary>
		public void WriteXml(ref XmlTextWriter writer,ref BomUnits bomUnits,string MainPartTag,
			                 ref LogicSummaryInfo ParentInfo)
    {
		// A restricted row writes nothing and adds nothing to ParentInfo.
		if(displayRestriction == 1)
			return;

		//
		//Write XML one time per assembly
		//
		bool bWriteStructured = false;
		// Structured mode applies only when the tag equals the heap main-part name; it then limits
		// items to those of this row's AssemblyName.
		if(MainPartTag == BomModelExtractRepr.m_XslHeapMainpartName)
			bWriteStructured = true;

		//create helping object
		LogicSummaryInfo SummaryInfo = new LogicSummaryInfo();
		writer.WriteStartElement(MainPartTag);
		writer.WriteElementString("BasePart",BasePart);
		writer.WriteElementString("MNum",Num);
		writer.WriteElementString("MName",BasePartName);
		writer.WriteElementString("MGroup",BasePart);
		writer.WriteElementString("MClass",BasePartType);
		writer.WriteElementString("MToc",BasePart+BasePartName);
		writer.WriteElementString("SSummary",BasePart);
		writer.WriteElementString("MAssembly",AssemblyName);
		writer.WriteElementString("MQuantity",Quantity.ToString());
		// Weights, areas and distances are formatted through the unit objects in bomUnits, while
		// counts are written with plain ToString.
		writer.WriteElementString("MUnitWeight",bomUnits.astUnitOfWeight.getDisplayString(UnitWeight,bomUnits.TrimLastZeros));
		writer.WriteElementString("MUnitPaint",bomUnits.astUnitOfArea.getDisplayString(UnitPaint,bomUnits.TrimLastZeros));
		writer.WriteElementString("MTotalWeight",bomUnits.astUnitOfWeight.getDisplayString(TotalWeight,bomUnits.TrimLastZeros));
		writer.WriteElementString("MTotalExactWeight",bomUnits.astUnitOfWeight.getDisplayString(TotalExactWeight,bomUnits.TrimLastZeros));
		writer.WriteElementString("MTotalAmount",TotalAmount.ToString());
		writer.WriteElementString("MTotalPaint",bomUnits.astUnitOfArea.getDisplayString(TotalPaint,bomUnits.TrimLastZeros));
		writer.WriteElementString("MUnitAmount",UnitAmount.ToString());
		writer.WriteElementString("MUnitTotalAmount",UnitTotalAmount.ToString());
		writer.WriteElementString("MX",bomUnits.astUnitOfDistance.getDisplayString(xCollision,bomUnits.TrimLastZeros));
		writer.WriteElementString("MY",bomUnits.astUnitOfDistance.getDisplayString(yCollision,bomUnits.TrimLastZeros));
		writer.WriteElementString("MZ",bomUnits.astUnitOfDistance.getDisplayString(zCollision,bomUnits.TrimLastZeros));
		
		//Subparts
		//
		//On parameter request the assemblies are not 
	    //extracted "Top-down" but "Regional", that's the wrong order for the
		//polystructure.
		//
		//Therefor the beams have to be excluded because they are written separately.
		
		//beams
		foreach(BomBeamItem oCurrentItem in BomModelExtractRepr.BomBeams)
		{
			// Outside structured mode every item passes this filter, and writeSubPart still keeps
			// only the items whose MainPartId equals BasePart.
			if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
			{
				//exclude beams
				if(bBeamsAreInvisible == false)
					writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
			}
		}

    foreach(BomBentBeamItem oCurrentItem in BomModelExtractRepr.BomBentBeams)
    {
		if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
		{
			//exclude beams
			if(bBeamsAreInvisible == false)
				writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
		}
    }
		// Compound beams are written even when bBeamsAreInvisible is set, matching how
		// TotalizeSubParts counts them.
		foreach(BomCompoundBeamItem oCurrentItem in BomModelExtractRepr.BomCompoundBeams)
		{
			if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
			{
				writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
			}
		}
		foreach(BomPlateItem oCurrentItem in BomModelExtractRepr.BomPlates)
		{
			if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
				writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
		}
		foreach(BomConnectorPatternItem oCurrentItem in BomModelExtractRepr.BomConnectors)
		{
			if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
				writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
		}
		foreach(BomBoltItem oCurrentItem in BomModelExtractRepr.BomBolts)
		{
			if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
				writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
		}
		foreach(BomBoltItem oCurrentItem in BomModelExtractRepr.BomBoltsSite)
		{
			if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
				writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
		}
		foreach(BomArticleItem oCurrentItem in BomModelExtractRepr.BomArticles)
		{
			if(bWriteStructured == false || (oCurrentItem.strXslAssemblyName == AssemblyName))
				writeSubPart(oCurrentItem, ref writer, ref bomUnits, true, ref SummaryInfo);
		}
		//end subparts

		//attached parts
		writer.WriteElementString("MAttachedParts",getAttachedPartsString());

		writer.WriteEndElement();
		// Values are added to the parent only after the whole row is written, so a restricted row
		// contributes nothing.
		ParentInfo.AddValuesFrom(SummaryInfo);
    }//end xmlout

	/// <summary>
	/// An item is written only when its MainPartId equals this BasePart and bHideFromOutput is
	/// false. Each written item is wrapped in its own SItem element.
	/// </summary>
	private void writeSubPart(BomItem item, ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo myInfo)
		{
			if (BasePart == item.MainPartId)
			{
				if(item.bHideFromOutput==true)
					return;
				writer.WriteStartElement("SItem");
				// The item writes its own fields and adds its values to myInfo, the row's local
				// summary.
				item.WriteXml(ref writer,ref bomUnits,true,ref myInfo);
				writer.WriteEndElement();
			}
		}
	/// <summary>
	/// Blank or whitespace numbers and this part's own Num are skipped. Other duplicates are kept,
	/// so two plates numbered P5 show up as "P5, P5".
	/// </summary>
	private void AddAttachedPart(string strToAdd, string strMainPartNum)
	{
      if(strToAdd == Num)
        return;
		if(strToAdd.Trim() !="" )
			m_strAttachedParts.Add(strToAdd);
	}
  #region BuildMPLexSortingStrin  g

  /// <summary>
  /// Replaces the sort keys with one string per MPSorting.Sort column. Numeric columns use ToString
  /// in the current culture. Each call also writes the column types into the shared MPSorting, so
  /// MPSorting must be set and its SortType must be at least as long as Sort.
  /// </summary>
  public void BuildMPLexSortingString()
  {
    m_strMPLexSort = new string[MPSorting.Sort.Length];
    for(int count=0; count < MPSorting.Sort.Length; ++count)
      switch(MPSorting.Sort[count])
      {
        case "MX":
          m_strMPLexSort[count] = this.xCollision.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MY":          
          m_strMPLexSort[count] = this.yCollision.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MZ":
          m_strMPLexSort[count] = this.zCollision.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MUnitWeight":
          m_strMPLexSort[count] = this.UnitWeight.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
		case "MUnitPaint":
          m_strMPLexSort[count] = this.UnitPaint.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MUnitAmount":
          m_strMPLexSort[count] = this.UnitAmount.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MTotalWeight":
          m_strMPLexSort[count] = this.TotalWeight.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MTotalPrice":
          m_strMPLexSort[count] = this.TotalPrice.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MTotalPaint":
          m_strMPLexSort[count] = this.TotalPaint.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MTotalExactWeight":
          m_strMPLexSort[count] = this.TotalExactWeight.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MTotalBoltsAmount":
          m_strMPLexSort[count] = this.AmountBolts.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MTotalAmount":
          m_strMPLexSort[count] = this.TotalAmount.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MQuantity":
          m_strMPLexSort[count] = this.Quantity.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MPrice":
          m_strMPLexSort[count] = this.UnitPrice.ToString();
          MPSorting.SortType[count] = eSortType.kNumericOnly;
          break;
        case "MNum":
          m_strMPLexSort[count] = this.Num;
          MPSorting.SortType[count] = eSortType.kAlphaNumeric;
          break;
        case "MName":
          // MName and MAssembly leave the column's SortType as it already was.
          m_strMPLexSort[count] = this.BasePartName;
          break;
        case "MAssembly":
          m_strMPLexSort[count] = this.AssemblyName;
          break;
        default:
          // For unknown column names, a category row sorts by its summary text and leaves the type
          // untouched, while other rows sort alphanumerically by Num.
          if(this.bIsCategory==true)
          {
            m_strMPLexSort[count] = this.BasePart;
          }
          else
          {
            m_strMPLexSort[count] = this.Num;
            MPSorting.SortType[count] = eSortType.kAlphaNumeric;
            break;
          }
          break;
      }
  }

  #endregion
  #region class members
  
  /// <summary>
  /// A single sort configuration shared by every main part; BuildMPLexSortingString both reads its
  /// columns and writes their types.
  /// </summary>
  static public BomSorting MPSorting;
  #endregion
	}
}
