/*
 * Builds bill-of-materials items for bent beams, bolt patterns, compound beams, connector patterns
 * and drawing details, mostly by reading their values from XML nodes. Each XML-reading constructor
 * takes only the first match of each child path it reads, and a value that is missing or fails to
 * parse keeps its default or becomes zero. Copy constructors carry over the class's own fields on
 * top of base(src). Each WriteXml writes elements inside an element the caller has already opened,
 * collects numeric values in a fresh LogicSummaryInfo and merges it into the caller's ParentInfo.
 * Bolt items look up weights and component lists in the shared BomModelExtractRepr.m_Table, and
 * BomBoltItemSet collects workshop and site bolts under one category element with weighted totals.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using DSCROOTSCOMLib;

namespace AstBomReport
{
	/// <summary>
	/// Bent-beam item: the base constructor handles the shared data, and this class adds the
	/// section reference, system length, bend radius and weight per metre, all read from the node's
	/// part child. MetrePaint is set to 0 and is not read from the XML.
	/// </summary>
	internal class BomBentBeamItem : BomItem
	{
		//section reference
		private string SectionKey = ""; 
		private string SectionName = ""; 
	
		/// <summary>
		/// Raw model value; it is converted to display units only in WriteXml through
		/// astUnitOfDistance.
		/// </summary>
		public double SysLength; 
		public double BentRadius; 

		//weight/metre
		public double MetreWeight; 

		//paint/metre 
		public double MetrePaint; 
		
		public BomBentBeamItem()
		{
			m_nType = eSteelObjects.kBentBeam;
			// Four slots, which matches the four external names the bolt parser copies at most.
			External = new string[4];
		}
		
		/// <summary>
		/// Runs after the base constructor, so the fields reset below override anything the base
		/// left in them; each path is evaluated against XmlSrc, and only its first matching node is
		/// used.
		/// </summary>
		public BomBentBeamItem(XmlNode XmlSrc, long mainPartQuantity) : base(XmlSrc, mainPartQuantity)
		{
			m_nType = eSteelObjects.kBentBeam;
			
			//local attributes
			BentRadius = 0;
			MetreWeight = 0;
			MetrePaint = 0;
			SectionKey = "";
			SectionName = "";

			//section
			if ( XmlSrc.SelectNodes( "part/section" ).Count > 0 )
			{
				// Only the first part/section node counts, and a missing key or name attribute
				// leaves the field as "".
				XmlAttribute attrSec = BomUtils.FindAttributeByName( XmlSrc.SelectNodes( "part/section" ).Item( 0 ).Attributes, "key" );
				if( attrSec != null)
				{
					SectionKey = attrSec.Value;
				}
				XmlAttribute attrSecName = BomUtils.FindAttributeByName( XmlSrc.SelectNodes( "part/section" ).Item( 0 ).Attributes, "name" );
				if( attrSecName != null)
				{
					SectionName = attrSecName.Value;
				}
			}

			if( XmlSrc.SelectNodes( "part/sysLength" ).Count > 0 )
			{
				// double.TryParse sets SysLength to 0 when the text cannot be parsed and uses the
				// current culture, so malformed text reads as 0 and does not throw.
				double.TryParse( XmlSrc.SelectNodes( "part/sysLength" ).Item( 0 ).InnerText,out SysLength);
			}
			if( XmlSrc.SelectNodes( "part/bentRadius" ).Count > 0 )
			{
				double.TryParse( XmlSrc.SelectNodes( "part/bentRadius" ).Item( 0 ).InnerText,out BentRadius);
			}
			if( XmlSrc.SelectNodes( "part/weightPerMeter" ).Count > 0 )
			{
				double.TryParse( XmlSrc.SelectNodes( "part/weightPerMeter" ).Item( 0 ).InnerText,out MetreWeight);
			}
		}
		
		/// <summary>
		/// Copies the bent-beam fields after base(src) has run; MetrePaint is copied even though
		/// the XML constructor never fills it.
		/// </summary>
		public BomBentBeamItem(BomBentBeamItem src) : base( src )
		{
			this.SectionKey	= src.SectionKey;
			this.SectionName = src.SectionName;
			
		    this.SysLength = src.SysLength;
			this.BentRadius = src.BentRadius;

			this.MetreWeight = src.MetreWeight;
			this.MetrePaint = src.MetrePaint;
		}
		
		
		/// <summary>
		/// The base output comes first and collects its numbers in myInfo. The four bent-beam
		/// elements are then appended as display strings only, without being added to myInfo, so
		/// ParentInfo receives just the base values.
		/// </summary>
		public override void WriteXml( ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo ParentInfo  )
		{
			LogicSummaryInfo myInfo = new LogicSummaryInfo();
			base.WriteXml( ref writer, ref bomUnits, isStructured, ref myInfo );
			writer.WriteElementString( "ISysLength", bomUnits.astUnitOfDistance.getDisplayString( SysLength, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "IRadius", bomUnits.astUnitOfDistance.getDisplayString( BentRadius, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "IWeightMetre", bomUnits.astUnitOfWeight.getDisplayString( MetreWeight, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "IMetrePaint", bomUnits.astUnitOfArea.getDisplayString( MetrePaint, bomUnits.TrimLastZeros ) );
			ParentInfo.AddValuesFrom(myInfo );

		}
	}
	
	
	
	/// <summary>
	/// Bolt-pattern item: it is filled field by field from XML, weighted by a bolt-table lookup,
	/// can be expanded into bolt, nut and washer items, and is written with both unit-formatted and
	/// summary values.
	/// </summary>
	public class BomBoltItem : BomItem
	{
		//set reference
		private string BoltTableKey = ""; 
		private string SetKey = ""; 
		/// <summary>
		/// Display name of the set element; it is compared in isEqualTo and written as ISet.
		/// </summary>
		public string SetName = ""; 

		//standard reference
		private string StandardKey = ""; 
		public string Standard = ""; 

		//bolt props
		public double Diameter;
		public double Radius;
		public string NameBolt = "";
		/// <summary>
		/// Nut and washer items produced by getAllFromBoltSet carry -1 here, so they have no real
		/// length.
		/// </summary>
		public double BoltLength;
		public double FitLength;
		public bool ShopBolt;
		
		/* 
		 * This is the id of the first plate with the same gage line as the bolts
		 */
		public string FirstConnObjId = ""; 

		/*
		 * hole tolerances
		 */
		private double FitLengthIncrement;
		private double HoleTolerance;

		/// <summary>
		/// Parsed from mountLocation; in this class it is used only by the copy constructor and
		/// isEqualTo.
		/// </summary>
		private long MountLocation;

		
		public BomBoltItem()
		{
			m_nType = eSteelObjects.kBoltPattern;
		}
		
		/// <summary>
		/// No XML is passed to the base, so every field this item needs, including Id, Name and
		/// material, is read here directly from attributes and child elements.
		/// </summary>
		public BomBoltItem(XmlNode XmlSrc, long mainPartQuantity)
		{
			m_nType = eSteelObjects.kBoltPattern;
			m_mainPartQuantity = mainPartQuantity;
			
			// Set to true for every bolt built from XML; no attribute or element changes it here.
			ShopBolt = true;
			XmlAttribute attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "id" );
			if (attr != null)
				Id = attr.Value;

			//name
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "name" );
			if (attr != null)
				Name = attr.Value;

			//name of the set
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "nameBolt" );
			if (attr != null)
				NameBolt = attr.InnerXml;

			//class
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "class" );
			if (attr != null)
				ItemClass = attr.Value;

			//set
			XmlNodeList nodeList = XmlSrc.SelectNodes( "set" );
			if( nodeList.Count > 0 )
			{
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "key" );
				if (attr != null)
					SetKey = attr.Value;
				
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "name" );
				if (attr != null)
					SetName = attr.Value;
			}
			
			//set key
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "setKey" );
			// The bolt-table key comes from the setKey attribute. It is separate from SetKey,
			// which comes from the set element, and it is what drives the weight lookup and
			// isExplodable and getAllFromBoltSet.
			if (attr != null)
				BoltTableKey = attr.Value;

			//standard
			nodeList = XmlSrc.SelectNodes( "standard" );
			if( nodeList.Count > 0 )
			{
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "key" );
				if (attr != null)
					StandardKey = attr.Value;
				
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "name" );
				if (attr != null)
					Standard = attr.Value;
			}

			//material
			nodeList = XmlSrc.SelectNodes( "material" );
			if( nodeList.Count > 0 )
			{
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "key" );
				if (attr != null)
					MaterialKey = attr.Value;
				
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "name" );
				if (attr != null)
					MaterialName = attr.Value;
			}

			//coating
			nodeList = XmlSrc.SelectNodes( "coating" );
			if( nodeList.Count > 0 )
			{
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "key" );
				if (attr != null)
					CoatingKey = attr.Value;
				
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "name" );
				if (attr != null)
					CoatingName = attr.Value;
			}

			//annotation
			nodeList = XmlSrc.SelectNodes( "annotation" );
			if( nodeList.Count > 0 )
				Annotation = nodeList.Item( 0 ).InnerXml.ToString();

            //diameter
			nodeList = XmlSrc.SelectNodes( "diameter" );
			if( nodeList.Count > 0 )
				double.TryParse( nodeList.Item( 0 ).InnerXml,out Diameter);
			// This runs whether or not diameter was present, e.g. a diameter of 20 gives a radius
			// of 10, and a missing diameter gives 0.
			Radius = Diameter/2;

			//length
			nodeList = XmlSrc.SelectNodes( "boltLength" );
			if( nodeList.Count > 0 )
				double.TryParse(nodeList.Item(0).InnerXml,out BoltLength);

			//FitLength
			nodeList = XmlSrc.SelectNodes( "fitLength" );
			if( nodeList.Count > 0 )
				double.TryParse(nodeList.Item(0).InnerXml,out FitLength);

			//FitLengthIncrement
			nodeList = XmlSrc.SelectNodes( "fitLengthIncrement" );
			if( nodeList.Count > 0 )
				double.TryParse(nodeList.Item(0).InnerXml,out FitLengthIncrement);
			
			//holeTolerance
			nodeList = XmlSrc.SelectNodes( "holeTolerance" );
			if( nodeList.Count > 0 )
				double.TryParse(nodeList.Item(0).InnerXml,out HoleTolerance);

			//mountLocation
			nodeList = XmlSrc.SelectNodes( "mountLocation" );
			if( nodeList.Count > 0 )
				long.TryParse(nodeList.Item(0).InnerXml,out MountLocation);

			//quantity
			nodeList = XmlSrc.SelectNodes( "numBolts" );
			if( nodeList.Count > 0 )
				long.TryParse(	nodeList.Item( 0 ).InnerXml, out Quantity );

			//explicit quantity
			nodeList = XmlSrc.SelectNodes( "explicitQuantity" );
			// This must follow the numBolts parse, because the fallback copies Quantity, e.g.
			// numBolts 12 without explicitQuantity gives ExplicitQuantity 12.
			if( nodeList.Count > 0 )
				long.TryParse(	nodeList.Item( 0 ).InnerXml, out ExplicitQuantity );
			else
				ExplicitQuantity = Quantity;

			//external name
			nodeList = XmlSrc.SelectNodes( "externalName" );
			if( nodeList.Count > 0 )
			{
				// Copies at most four names, e.g. six externalName nodes fill slots 0 to 3 and the
				// rest are ignored; a node without a name attribute stores "".
				int eMax = 4;
				if( nodeList.Count < eMax ) eMax = nodeList.Count;
				for( int e = 0; e < eMax; e ++ )
				{
					attr = BomUtils.FindAttributeByName( nodeList.Item( e ).Attributes, "name" );
					string tmpAttr = "";
					if (attr != null)
						tmpAttr = attr.Value;
					External[e] = tmpAttr;
				}
			}

			this.bHideFromOutput = false;
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "displayRestriction" );
			if (attr != null)
				bHideFromOutput = ( attr.Value == "1" ) ;

			//FirstConnObjId
			nodeList = XmlSrc.SelectNodes( "firstConnObjId" );
			if( nodeList.Count > 0 )
				FirstConnObjId = nodeList.Item( 0 ).InnerXml;
			
			// unitweight
			UnitWeight = BomModelExtractRepr.m_Table.getBoltSetWeight( BoltTableKey );
			TotalWeight = ( (double) Quantity) * UnitWeight;

			// GlobalWeight starts equal to TotalWeight for a freshly parsed pattern.
			GlobalWeight = TotalWeight;
		}
		
		/// <summary>
		/// Copies the bolt-specific fields, including the private keys, on top of base(src).
		/// </summary>
		public BomBoltItem(BomBoltItem src) : base( src )
		{
			this.SetName	= src.SetName;
			this.Standard	= src.Standard;
			this.NameBolt	= src.NameBolt;
			this.Diameter	= src.Diameter;
			this.Radius		= src.Radius;
			this.BoltLength = src.BoltLength;
			this.FitLength = src.FitLength;
			this.ShopBolt	= src.ShopBolt;
			this.BoltTableKey = src.BoltTableKey;
			this.SetKey = src.SetKey;
			this.StandardKey = src.StandardKey;
			this.FirstConnObjId = src.FirstConnObjId;
			this.FitLengthIncrement = src.FitLengthIncrement;
			this.HoleTolerance = src.HoleTolerance;
			this.MountLocation = src.MountLocation;
		}
		
		/// <summary>
		/// Returns false when the bolt table has no entry for BoltTableKey, so unknown sets are
		/// never expanded.
		/// </summary>
		public bool isExplodable()
		{
			BoltTableInfo boltTableInfo = BomModelExtractRepr.m_Table.getBoltTableInfo( BoltTableKey );
			if( boltTableInfo == null ) 
				return false;

			return boltTableInfo.explodable;
		}
		
		/// <summary>
		/// Returns one item per component of the set's table entry, or an empty array when there is
		/// no entry. Each item is a clone of this pattern with the component's denotation and
		/// weight, and its type is switched by component class.
		/// </summary>
		public BomBoltItem[] getAllFromBoltSet()
		{
			BomBoltItem[] newBoltItems = new BomBoltItem[0];
			BoltTableInfo boltTableInfo = BomModelExtractRepr.m_Table.getBoltTableInfo(BoltTableKey);
			if(boltTableInfo!=null)
			{
				int size = boltTableInfo.m_components.Count;
				// create array
				newBoltItems = new BomBoltItem[size];
				// fill with data
				for(int i=0;i<size;i++)
				{
					BoltSetComponent bsc = (BoltSetComponent) boltTableInfo.m_components[i];
					// MemberwiseClone copies field references. External is replaced just below, so
					// the clones do not share this pattern's array and writing External[0] does
					// not touch it.
					BomBoltItem treeItem = ( BomBoltItem ) MemberwiseClone();

                    // attributes
					treeItem.Name	= bsc.m_denotation;
					treeItem.Denotation	= bsc.m_denotation;
					treeItem.UnitWeight	= bsc.m_weight;

					// other stuff
					treeItem.TotalWeight = ( (double) treeItem.Quantity ) * treeItem.UnitWeight;
					treeItem.GlobalWeight = treeItem.TotalWeight;
					treeItem.External = new string[ 4 ];
					treeItem.External[ 0 ] = External[ 0 ];
					treeItem.External[ 1 ] = External[ 1 ];
					treeItem.External[ 2 ] = External[ 2 ];
					treeItem.External[ 3 ] = External[ 3 ];

					// The match is exact and case-sensitive; a component of any other class keeps
					// the cloned kBoltPattern type and the pattern's length and standard, and only
					// its name, weights and External array change.
					if( bsc.m_class == "Bolt" )
					{
						treeItem.m_nType = eSteelObjects.kBolt;
						treeItem.BoltLength = BoltLength;
						treeItem.StandardKey = StandardKey;
						treeItem.Standard = Standard;
						// Slot 0 takes the component denotation, and slots 1 to 3 keep the
						// pattern's external names.
						treeItem.External[ 0 ] = bsc.m_denotation;
					}
					else if( bsc.m_class == "Nut" )
					{
						treeItem.m_nType = eSteelObjects.kNut;
						// -1 marks that a nut has no length; WriteXml still formats it as a
						// distance under ILength.
						treeItem.BoltLength = -1;
						// null means that there is no item xml for this bolt
						treeItem.StandardKey = null;
						treeItem.Standard = null;
						treeItem.External[ 0 ] = bsc.m_denotation;
					}
					else if( bsc.m_class == "Washer" )
					{
						treeItem.m_nType = eSteelObjects.kWasher;
						treeItem.BoltLength = -1;
						// null means that there is no item xml for this bolt
						treeItem.StandardKey = null;
						treeItem.Standard = null;
						treeItem.External[ 0 ] = bsc.m_denotation;
					}

					newBoltItems[i] = treeItem;
				}
			}
			return newBoltItems;
		}
		/// <summary>
		/// Writes name, class, set, standard and dimensions as display strings, and writes quantity
		/// and weights while also adding them to myInfo. The caller must have opened the enclosing
		/// item element.
		/// </summary>
		public override void  WriteXml(ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo ParentInfo)
		{
			LogicSummaryInfo myInfo = new LogicSummaryInfo();
			writer.WriteElementString( "IName", Name );
			writer.WriteElementString( "IClass", ItemClass );
			writer.WriteElementString( "ISet", SetName );
			writer.WriteElementString( "IStandard", Standard );
			writer.WriteElementString( "IDiameter", bomUnits.astUnitOfDistance.getDisplayString( Diameter, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "ILength", bomUnits.astUnitOfDistance.getDisplayString( BoltLength, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "IRadius", bomUnits.astUnitOfDistance.getDisplayString( Radius, bomUnits.TrimLastZeros ) );

			// Quantity is multiplied in place, e.g. 5 bolts under a main part of quantity 3
			// becomes 15 and stays 15 on the object. A second unstructured write would scale it
			// again.
			if( !isStructured )
				 Quantity *= GetMainpartQuantity();

			writer.WriteElementString( "IQuantity", Quantity.ToString());
			myInfo.AddChildValue("IQuantity",Quantity);
			
			//Weight of 1 unit in kg
			writer.WriteElementString( "IWeight", bomUnits.astUnitOfWeight.getDisplayString( UnitWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IWeight",UnitWeight);

			// Weight of all units in kg
			writer.WriteElementString( "ITotalWeight", bomUnits.astUnitOfWeight.getDisplayString( TotalWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("ITotalWeight",TotalWeight);

			// Weight of all units in kg
			writer.WriteElementString( "ITotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString( TotalExactWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("ITotalExactWeight",TotalExactWeight);
			
			//Weight of 1 unit in kg
			writer.WriteElementString( "IUnitWeight", bomUnits.astUnitOfWeight.getDisplayString( UnitWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IUnitWeight",UnitWeight);

			// Weight of all units in kg
			writer.WriteElementString( "IUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString( UnitExactWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IUnitExactWeight",UnitExactWeight);
						
			writer.WriteElementString( "IGlobalWeight", bomUnits.astUnitOfWeight.getDisplayString(GlobalWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IGlobalWeight",GlobalWeight);

			writer.WriteElementString( "IGlobalExactWeight", bomUnits.astUnitOfWeight.getDisplayString(GlobalExactWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IGlobalExactWeight",GlobalExactWeight);

			//scalar surface in qm
			writer.WriteElementString( "IGlobalPaint", bomUnits.astUnitOfArea.getDisplayString( GlobalPaint, bomUnits.TrimLastZeros ) ) ;
			myInfo.AddChildValue("IGlobalPaint",GlobalPaint);

			writer.WriteElementString( "IGlobalQuantity", GlobalQuantity.ToString());
			myInfo.AddChildValue("IGlobalQuantity",GlobalQuantity);

			ParentInfo.AddValuesFrom(myInfo );
		}

		/// <summary>
		/// Two patterns count as equal when every listed set, standard, size, key and mount field
		/// matches. Quantity, Id, FitLength, FitLengthIncrement, HoleTolerance, FirstConnObjId,
		/// material and coating are not compared, and the doubles must match exactly.
		/// </summary>
		public bool isEqualTo(BomBoltItem bolt)
		{
			bool isEqual = true;
			if( 
				SetName != bolt.SetName ||
				Standard != bolt.Standard ||
				NameBolt != bolt.NameBolt ||
				Diameter != bolt.Diameter ||
				Radius != bolt.Radius ||
				BoltLength != bolt.BoltLength ||
				ShopBolt != bolt.ShopBolt ||
				BoltTableKey != bolt.BoltTableKey ||
				SetKey != bolt.SetKey ||
				StandardKey != bolt.StandardKey ||
				MountLocation != bolt.MountLocation
			  )
				isEqual = false;
			return isEqual;

		}
	}

	/// <summary>
	/// Combines workshop and site bolt patterns into one list and writes them as a single category
	/// element, with totals weighted by each item's main-part quantity followed by one item element
	/// per visible bolt.
	/// </summary>
	internal class BomBoltItemSet
	{
		//member variables
		private BomBoltItem[] allBolts; //all bolts, sorted by itemclass


		//constructor 
		public BomBoltItemSet(
			BomBoltItem[] BomBoltsSite, 
			BomBoltItem[] BomBolts)
		{
			// Starting empty means the category writer returns without output when neither group
			// is added.
			allBolts = new BomBoltItem[0];

			// Bolts in workshop
			if (BomModelExtractRepr.IsItemPresent(eSteelObjects.kBoltPattern)&&BomBolts.Length>0)
			{
				// Workshop bolts are added only when bolt patterns are a selected item kind; the
				// array grows by one for each bolt, in input order.
				for(int i=0; i<BomBolts.Length; i++)
				{				
					Array.Resize(ref allBolts, allBolts.Length+1);
					allBolts.SetValue( ( BomBoltItem ) BomBolts.GetValue( i ), allBolts.Length-1 );
				}				
			}

			// Bolts on site
			if (BomModelExtractRepr.IsItemPresent(eSteelObjects.kBoltPatternOnSite)&&BomBoltsSite.Length>0)
			{
				// Site bolts are appended after all workshop bolts and depend on their own item
				// kind.
				for(int i=0; i<BomBoltsSite.Length; i++)
				{
					Array.Resize(ref allBolts, allBolts.Length+1);
					allBolts.SetValue( ( BomBoltItem) BomBoltsSite.GetValue(i), allBolts.Length-1 );
				}
			}
		}

		//write all objects by category to the xmlfile
		public void WriteObjectsByCategory(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
		{
			LogicSummaryInfo myInfo = new LogicSummaryInfo();

			// Returns before writing anything and before merging myInfo, so ParentInfo is
			// untouched when there are no bolts.
			if( allBolts.Length == 0 ) 
				return;
			
			double	totalWeight = 0.0,
				totalExactWeight = 0.0,
				totalPaint = 0.0,
				overallWeight = 0.0,
				overallExactWeight = 0.0,
				overallPaint = 0.0,
				totalPrice = 0.0,
				overallPrice = 0.0;
			long totalQ = 0, totalAmount = 0;
			
			// The category name is the ItemClass of the first stored bolt, visible or not, and it
			// becomes the element name and the M* labels.
			string cat = ((BomBoltItem) allBolts.GetValue( 0 )).ItemClass;
			foreach( BomItem currItem in allBolts )
			{
				// Invisible bolts add nothing to the totals and are also skipped in the item loop
				// below.
				if( ( (BomBoltItem) currItem ).bInVis == false )
				{
					// Every total is weighted by the main-part quantity, e.g. TotalWeight 2.0 with
					// main-part quantity 3 adds 6.0, and Quantity 4 adds 12 to totalQ.
					totalWeight += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).TotalWeight;
					totalExactWeight += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).TotalExactWeight;
					totalPaint += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).TotalPaint;
					overallWeight += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).GlobalWeight;
					overallExactWeight += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).GlobalExactWeight;
					overallPaint += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).GlobalPaint;
					totalPrice += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).Price;
					overallPrice += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).GlobalPrice;
					totalQ += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).Quantity;
					totalAmount += ( ( BomBoltItem ) currItem ).GetMainpartQuantity() * ( ( BomBoltItem ) currItem ).Quantity;
				}
				
			}
			
			writer.WriteStartElement( cat );
			writer.WriteElementString( "MName", cat);
			writer.WriteElementString( "MGroup", cat);
			writer.WriteElementString( "MClass", cat);
			writer.WriteElementString( "MTOC", cat);
			writer.WriteElementString( "MUnitWeight", bomUnits.astUnitOfWeight.getDisplayString( totalWeight, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "MUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString( totalExactWeight, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "MUnitPaint", bomUnits.astUnitOfArea.getDisplayString( totalPaint, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "MTotalWeight", bomUnits.astUnitOfWeight.getDisplayString( overallWeight, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "MTotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString( overallExactWeight, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "MTotalPaint", bomUnits.astUnitOfArea.getDisplayString( overallPaint, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "MUnitAmount", ""+totalQ);
			writer.WriteElementString( "MTotalAmount", ""+totalAmount);
			// Prices are written with default number formatting and are not passed through a unit
			// display string.
			writer.WriteElementString( "MUnitPrice", ""+totalPrice);
			writer.WriteElementString( "MTotalPrice", ""+overallPrice);
			
			foreach (BomBoltItem currItem in allBolts)
			{
				if(!currItem.bInVis)
				{					
					writer.WriteStartElement( "item" );
					// NumP takes the item's Num before it is written.
					currItem.NumP = currItem.Num;
					
					// Passing false makes each WriteXml scale the bolt's own Quantity by its
					// main-part quantity. The totals above are computed first, so they use the
					// unscaled Quantity.
					currItem.WriteXml(ref writer, ref bomUnits, false, ref myInfo );
					
					writer.WriteEndElement();
				}
			}
			
			// Closes the category element; myInfo has collected the child values of every visible
			// bolt and is merged into ParentInfo.
			writer.WriteEndElement();
			ParentInfo.AddValuesFrom(myInfo);
		}
	}
	

	// ===========================================================================================
	// Compound Beam
	// ===========================================================================================
	public class BomCompoundBeamItem : BomBeamItem
	{
		/// <summary>
		/// Compound-beam item: it adds the behavior attribute of the first part element to the beam
		/// data. Its visibility in lists also depends on which beam kinds are selected.
		/// </summary>
		public string behavior;

		public BomCompoundBeamItem()
		{
			m_nType = eSteelObjects.kCompoundBeam;
			External = new string[4];
		}
		
		/// <summary>
		/// behavior stays null when there is no part element or no behavior attribute.
		/// </summary>
		public BomCompoundBeamItem(XmlNode XmlSrc, long mainPartQuantity) : base(XmlSrc, mainPartQuantity)
		{
			m_nType = eSteelObjects.kCompoundBeam;
			
			//behavior
			XmlNodeList nodeList = XmlSrc.SelectNodes( "part" );
			if( nodeList.Count > 0 )
			{
				XmlAttribute attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "behavior" );
				if( attr != null )
					this.behavior = attr.Value;
			}
		}
		
		public BomCompoundBeamItem(BomCompoundBeamItem src) : base( src )
		{
			this.behavior = src.behavior;
		}

		/// <summary>
		/// Hidden items are never listed. Otherwise the item is dropped only when compound beams
		/// are not selected, plain beams are selected and behavior is "Separated", e.g. with only
		/// beams selected a "Separated" compound beam is left out of the list.
		/// </summary>
		public override bool usedForList()
		{
			bool retVal = !bHideFromOutput;
			if( BomModelExtractRepr.IsItemPresent( eSteelObjects.kCompoundBeam ) == false && BomModelExtractRepr.IsItemPresent( eSteelObjects.kBeam ) && behavior == "Separated" )
				retVal = false;
			return retVal;
		}    

		/// <summary>
		/// Writes the beam output through the base class and then the behavior element; behavior is
		/// text and is not added to myInfo.
		/// </summary>
		public override void  WriteXml(ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo ParentInfo)
		{
			LogicSummaryInfo myInfo = new LogicSummaryInfo();
			base.WriteXml( ref writer, ref bomUnits, isStructured, ref myInfo );
			writer.WriteElementString( "behavior", behavior );
			ParentInfo.AddValuesFrom(myInfo );
		}
		

	} 

	/// <summary>
	/// Connector-pattern item: it is filled directly from XML like a bolt pattern, but it takes its
	/// unit weight from a weight element rather than from the bolt table.
	/// </summary>
	internal class BomConnectorPatternItem:BomItem
	{
		// Connector Props
		public double Diameter;
		public double Radius;
		public double BoltLength;

        // Standard reference
        public string StandardKey = "";

		public BomConnectorPatternItem()
		{
			m_nType = eSteelObjects.kConnectorPattern;
		}

		/// <summary>
		/// No XML is passed to the base, so id, name, class, DStV name, standard key, diameter,
		/// material, display restriction, length, count and weight are all read here.
		/// </summary>
		public BomConnectorPatternItem(XmlNode XmlSrc, long mainPartQuantity)
		{
			m_nType = eSteelObjects.kConnectorPattern;
			m_mainPartQuantity = mainPartQuantity;
			
			XmlAttribute attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "id" );
			if (attr != null)
				Id = attr.Value;

			//name
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "name" );
			if (attr != null)
				Name = attr.Value;

			//class
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "class" );
			if (attr != null)
				ItemClass = attr.Value;

			// DStV / CAD name
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "dstvName" );
			if (attr != null)
				DStV = attr.Value;

            //standard
            XmlNodeList nodeList = XmlSrc.SelectNodes( "standard" );
            if( nodeList.Count > 0 )
            {
                attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "key" );
                if (attr != null)
                    StandardKey = attr.Value;
            }

			//diameter
			nodeList = XmlSrc.SelectNodes( "diameter" );
			if( nodeList.Count > 0 )
				double.TryParse( nodeList.Item( 0 ).InnerXml,out Diameter);
			// As for bolts, this is computed even without a diameter element, e.g. 16 gives 8, and
			// no diameter gives 0.
			Radius = Diameter / 2.0;

			//material
			nodeList = XmlSrc.SelectNodes( "material" );
			if( nodeList.Count > 0 )
			{
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "key" );
				if (attr != null)
					MaterialKey = attr.Value;
				
				attr = BomUtils.FindAttributeByName( nodeList.Item( 0 ).Attributes, "name" );
				if (attr != null)
					MaterialName = attr.Value;
			}

			this.bHideFromOutput = false;
			attr = BomUtils.FindAttributeByName( XmlSrc.Attributes, "displayRestriction" );
			if (attr != null)
				bHideFromOutput = ( attr.Value == "1" ) ;

			//length
			nodeList = XmlSrc.SelectNodes( "boltLength" );
			if( nodeList.Count > 0 )
				double.TryParse(nodeList.Item(0).InnerXml, out BoltLength);

			//quantity
			nodeList = XmlSrc.SelectNodes( "numBolts" );
			if( nodeList.Count > 0 )
				long.TryParse(	nodeList.Item(0).InnerXml, out Quantity);

            //weight
			nodeList = XmlSrc.SelectNodes( "weight" );
			if( nodeList.Count > 0 )
				double.TryParse(nodeList.Item(0).InnerXml, out UnitWeight);

			// Each connector counts as one unit, e.g. 6 connectors at 0.3 give TotalWeight 1.8,
			// which is also the starting GlobalWeight.
			TotalWeight = ((double) Quantity) * UnitWeight;
			GlobalWeight = TotalWeight;
		}
		
		public BomConnectorPatternItem(BomConnectorPatternItem src) : base( src )
		{
			this.StandardKey = src.StandardKey;
			this.Diameter	= src.Diameter;
			this.Radius		= src.Radius;
			this.BoltLength = src.BoltLength;
		}
		
		/// <summary>
		/// Writes the standard key, not a standard name, under IStandard. The material name is
		/// written last and is not added to myInfo.
		/// </summary>
		public override void  WriteXml(ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo ParentInfo)
		{
			LogicSummaryInfo myInfo = new LogicSummaryInfo();
			writer.WriteElementString( "id", Id );
			writer.WriteElementString( "IName", Name );
			writer.WriteElementString( "IClass", ItemClass );
			writer.WriteElementString( "DStV", DStV );
			writer.WriteElementString( "IStandard", StandardKey );
			writer.WriteElementString( "IDiameter", bomUnits.astUnitOfDistance.getDisplayString( Diameter, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "ILength", bomUnits.astUnitOfDistance.getDisplayString( BoltLength, bomUnits.TrimLastZeros ) );
			writer.WriteElementString( "IRadius", bomUnits.astUnitOfDistance.getDisplayString( Radius, bomUnits.TrimLastZeros ) );
			
			// Same in-place scaling as for bolts: the stored Quantity keeps the multiplied value
			// after an unstructured write.
			if ( !isStructured )
				Quantity *= GetMainpartQuantity();

			writer.WriteElementString( "IQuantity", Quantity.ToString() );
			myInfo.AddChildValue("IQuantity",Quantity);

			//Weight of 1 unit in kg
			writer.WriteElementString( "IWeight", bomUnits.astUnitOfWeight.getDisplayString( UnitWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IWeight",UnitWeight);

			// Weight of all units in kg
			writer.WriteElementString( "ITotalWeight", bomUnits.astUnitOfWeight.getDisplayString( TotalWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("ITotalWeight",TotalWeight);

			// Weight of all units in kg
			writer.WriteElementString( "ITotalExactWeight", bomUnits.astUnitOfWeight.getDisplayString( TotalExactWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("ITotalExactWeight",TotalExactWeight);

			//Weight of 1 unit in kg
			writer.WriteElementString( "IUnitWeight", bomUnits.astUnitOfWeight.getDisplayString( UnitWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IUnitWeight",UnitWeight);

			// Weight of all units in kg
			writer.WriteElementString( "IUnitExactWeight", bomUnits.astUnitOfWeight.getDisplayString( UnitExactWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IUnitExactWeight",UnitExactWeight);

			writer.WriteElementString( "IGlobalWeight", bomUnits.astUnitOfWeight.getDisplayString( GlobalWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IGlobalWeight",GlobalWeight);
			writer.WriteElementString( "IGlobalExactWeight", bomUnits.astUnitOfWeight.getDisplayString( GlobalExactWeight, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IGlobalExactWeight",GlobalExactWeight);
			//scalar surface in qm
			writer.WriteElementString( "IGlobalPaint", bomUnits.astUnitOfArea.getDisplayString( GlobalPaint, bomUnits.TrimLastZeros ) );
			myInfo.AddChildValue("IGlobalPaint",GlobalPaint);
			writer.WriteElementString( "IGlobalQuantity", GlobalQuantity.ToString() );
			myInfo.AddChildValue("IGlobalQuantity",GlobalQuantity);
			//material
			writer.WriteElementString( "IMaterial", MaterialName );

			ParentInfo.AddValuesFrom(myInfo );

		}

	}

	// ===========================================================================================
	// Detail
	// ===========================================================================================
	public class BomDetailObject : BomItem
	{

		//scale of detailed drawing
		public string DetailScale;
		//title of detailed drawing
		public string Title;
		//current status of drawing
		public string Status;
		//date of changes
		public string ChangedOn;
		//name of the detail as saved in the *.axf File.
		public string DetailName;
		//details could be default details or custom details (user drawn details)
		public eDrawingType DrawingType;
		//name of drawing type
		public string DrawingTypeName;
		//name of style
		public string DrawingStyle;
		//only custom details have a selection
		public string ProcessName;
		//if its an subuilding drowing, this is the name of the parent building
		public string ParentDrawingName;
		//mp of object
		public string ObjectMPNum;
		//sp of object
		public string ObjectSPNum;

		/// <summary>
		/// Sets only the item type to kDetail; every drawing field stays null until the caller
		/// assigns it, since nothing here reads XML.
		/// </summary>
		public BomDetailObject()
		{
			m_nType = eSteelObjects.kDetail;
		}
	}
}
