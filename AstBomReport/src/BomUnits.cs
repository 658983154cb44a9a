/*
 * Loads six measurement units (length, weight, weight per distance, area per distance, angle,
 * area) from a report layout XML string into DSCROOTSCOMLib Unit objects, registers them with a
 * UnitsManager, and later writes the manager's current keys back into a layout node. ReadUnits
 * creates every COM object and must run before writeUnits, which uses astUnitsManager and the unit
 * fields. Each unit is described by three integers: type, repre and prec. A missing element or a
 * type of 0 falls back to per-unit defaults supplied by ReadUnits. The constructor separately
 * reads the trailing-zero setting exposed through TrimLastZeros.
 */
using System;
using System.Xml;

namespace AstBomReport
{
    public class BomUnits
    {
        public DSCROOTSCOMLib.Unit astUnitOfDistance;
        public DSCROOTSCOMLib.Unit astUnitOfWeight;
        public DSCROOTSCOMLib.Unit astUnitOfWeightPerDistance;        
        public DSCROOTSCOMLib.Unit astUnitOfAreaPerDistance;
        public DSCROOTSCOMLib.Unit astUnitOfAngle;
        public DSCROOTSCOMLib.Unit astUnitOfArea;
        public DSCROOTSCOMLib.Unit astUnit;
        public DSCROOTSCOMLib.UnitsManager astUnitsManager;
        public DSCROOTSCOMLib.GenericString astGenericString;
        int m_nSuppressLastZeros = 1;
        public BomUnits()
        {
            // Replaces the initial 1 with the stored default named C0_BOMSuppressLastZeros;
            // TrimLastZeros returns this value unchanged.
            m_nSuppressLastZeros = BomDbAccess.ReadDefaultINT("C0_BOMSuppressLastZeros");
        }
        /// <summary>
        /// Sets keys on the caller's unit object in place. The XML string is parsed again on every
        /// call, and only the first node matching unitXMLPath is used.
        /// </summary>
        private void setUnits(string configUnitsString, DSCROOTSCOMLib.Unit unit, string unitXMLPath, int typeDefault,
            int repreDefault, int precDefault)
        {
            XmlDocument unitDoc = new XmlDocument();
            unitDoc.LoadXml(configUnitsString);
            XmlNodeList unitList = unitDoc.SelectNodes(unitXMLPath);
            if (unitList.Count > 0)
            {
                XmlNode unitNode = unitList.Item(0);
                // The type attribute must exist and hold an integer: FindAttributeByName returns
                // null when it is absent, and Int32.Parse throws on non-numeric text.
                XmlAttribute workingAttr = BomUtils.FindAttributeByName(unitNode.Attributes, "type");
                int type = Int32.Parse(workingAttr.Value);
                int repre = 0;
                int prec = 0;
                if (type == 0) // no units speciefied in config report file - setting default
                {
                    // A type of 0 ignores any repre and prec in the node, and all three keys come
                    // from the defaults; for example, UnitLength with type 0 gets 3, 3, 3.
                    type = typeDefault;
                    repre = repreDefault;
                    prec = precDefault;
                }
                else
                {
                    // For a non-zero type, repre and prec are read from the node and must likewise
                    // be present and numeric.
                    workingAttr = BomUtils.FindAttributeByName(unitNode.Attributes, "repre");
                    repre = Int32.Parse(workingAttr.Value);
                    workingAttr = BomUtils.FindAttributeByName(unitNode.Attributes, "prec");
                    prec = Int32.Parse(workingAttr.Value);
                }
                unit.setKeys(type, repre, prec);
                // Both branches end with setUseCosmeticDefaults(1), so every unit handled here
                // gets that flag whichever source its keys came from.
                unit.setUseCosmeticDefaults(1);
            }
            else // no units speciefied in config report file - setting default
            {
                unit.setKeys(typeDefault, repreDefault, precDefault);
                unit.setUseCosmeticDefaults(1);
            }
        }
        /// <summary>
        /// Creates fresh COM objects on every call, so units from an earlier call are replaced
        /// rather than updated.
        /// </summary>
        public void ReadUnits(string configUnitsString)
		{
            astUnitOfDistance = new DSCROOTSCOMLib.Unit();
            astUnitOfWeight = new DSCROOTSCOMLib.Unit();
            astUnitOfWeightPerDistance = new DSCROOTSCOMLib.Unit();
            astUnitOfAreaPerDistance = new DSCROOTSCOMLib.Unit();
            astUnitOfAngle = new DSCROOTSCOMLib.Unit();
            astUnitOfArea = new DSCROOTSCOMLib.Unit();
            astUnit = new DSCROOTSCOMLib.Unit();
            astUnitsManager = new DSCROOTSCOMLib.UnitsManager();
            astGenericString = new DSCROOTSCOMLib.GenericString();

            astUnitsManager.UseRegionalSettings = 1; // use default model units

            // The six units passed to setUnits below get the same flag as the manager before their
            // keys are set.
            astUnitOfDistance.UseRegionalSettings = 1;
            astUnitOfWeight.UseRegionalSettings = 1;
            astUnitOfAngle.UseRegionalSettings = 1;
            astUnitOfArea.UseRegionalSettings = 1;
            astUnitOfWeightPerDistance.UseRegionalSettings = 1;
            astUnitOfAreaPerDistance.UseRegionalSettings = 1;
            
            // Each call pairs a layout element with the fallback type, repre and prec used when
            // the element is missing or its type is 0.
            setUnits(configUnitsString, astUnitOfDistance, "//ActiveReportsLayout/ReportType/UnitLength",
                3, 3, 3);
            setUnits(configUnitsString, astUnitOfWeight, "//ActiveReportsLayout/ReportType/UnitWeight",
                1002, 1009, 111);
            setUnits(configUnitsString, astUnitOfWeightPerDistance, "//ActiveReportsLayout/ReportType/UnitWeightPerDistance",
                4001, 3, 2);
            setUnits(configUnitsString, astUnitOfAreaPerDistance, "//ActiveReportsLayout/ReportType/UnitAreaPerDistance",
                4100, 3, 2);
            setUnits(configUnitsString, astUnitOfAngle, "//ActiveReportsLayout/ReportType/UnitAngle",
                2006, 2006, 82);
            setUnits(configUnitsString, astUnitOfArea, "//ActiveReportsLayout/ReportType/UnitArea",
                3005, 3003, 204);
        

            // Each unit is handed to the manager and then refilled from it by the matching get
            // call, so the field ends up holding what the manager reports back.
            astUnitsManager.setUnitOfDistance(astUnitOfDistance);
            astUnitsManager.getUnitOfDistance(astUnitOfDistance);
            astUnitsManager.setUnitOfWeight(astUnitOfWeight);
            astUnitsManager.getUnitOfWeight(astUnitOfWeight);
            astUnitsManager.setUnitOfWeightPerDistance(astUnitOfWeightPerDistance);
            astUnitsManager.getUnitOfWeightPerDistance(astUnitOfWeightPerDistance);
            astUnitsManager.setUnitOfAreaPerDistance(astUnitOfAreaPerDistance);
            astUnitsManager.getUnitOfAreaPerDistance(astUnitOfAreaPerDistance);
            astUnitsManager.setUnitOfAngle(astUnitOfAngle);
            astUnitsManager.getUnitOfAngle(astUnitOfAngle);
            astUnitsManager.setUnitOfArea(astUnitOfArea);
            astUnitsManager.getUnitOfArea(astUnitOfArea);
		}
        /// <summary>
        /// First refreshes all six units from the manager, then looks for child elements of
        /// xmlUnits by name. Each element found gets its type, repre and prec attributes rewritten,
        /// and missing elements are skipped without error.
        /// </summary>
        public void writeUnits(XmlNode xmlUnits)
        {
            astUnitsManager.getUnitOfDistance(astUnitOfDistance);
            astUnitsManager.getUnitOfWeight(astUnitOfWeight);
            astUnitsManager.getUnitOfAngle(astUnitOfAngle);
            astUnitsManager.getUnitOfArea(astUnitOfArea);
            astUnitsManager.getUnitOfWeightPerDistance(astUnitOfWeightPerDistance);
            astUnitsManager.getUnitOfAreaPerDistance(astUnitOfAreaPerDistance);
            
            // The relative path matches only direct children named UnitLength, and only the first
            // match is written; the same holds for the other five names below.
            XmlNodeList unitList = xmlUnits.SelectNodes("UnitLength");
            
            if (unitList.Count > 0)
            {
                putUnit(unitList[0], astUnitOfDistance);
            }
            
            unitList = xmlUnits.SelectNodes("UnitWeight");
            if (unitList.Count > 0)
            {
                putUnit(unitList[0], astUnitOfWeight);
            }
            
            unitList = xmlUnits.SelectNodes("UnitWeightPerDistance");

            if (unitList.Count > 0)
            {
                putUnit(unitList[0], astUnitOfWeightPerDistance);
            }
            unitList = xmlUnits.SelectNodes("UnitAreaPerDistance");

            if (unitList.Count > 0)
            {
                putUnit(unitList[0], astUnitOfAreaPerDistance);
            }
            unitList = xmlUnits.SelectNodes("UnitAngle");
            if (unitList.Count > 0)
            {
                putUnit(unitList[0], astUnitOfAngle);
            }
            unitList = xmlUnits.SelectNodes("UnitArea");
            if (unitList.Count > 0)
            {
                putUnit(unitList[0], astUnitOfArea);
            }
        }
        /// <summary>
        /// The parameter shadows the astUnit field. Writes the unit's three keys as decimal strings
        /// into existing attributes of unitNode; none are created, so type, repre and prec must all
        /// already be present.
        /// </summary>
        private void putUnit(XmlNode unitNode, DSCROOTSCOMLib.Unit astUnit)
        {
            int type;
            int repre;
            int prec;
            astUnit.getKeys(out type, out repre, out prec);
            XmlAttribute unitAttribute = BomUtils.FindAttributeByName(unitNode.Attributes, "type");
            unitAttribute.InnerText = type.ToString();
            unitAttribute = BomUtils.FindAttributeByName(unitNode.Attributes, "repre");
            unitAttribute.InnerText = repre.ToString();
            unitAttribute = BomUtils.FindAttributeByName(unitNode.Attributes, "prec");
            unitAttribute.InnerText = prec.ToString();
        }
        /// <summary>
        /// Returns the value read by the constructor; nothing in this class changes it afterwards.
        /// </summary>
        public int TrimLastZeros
        {
            get { return m_nSuppressLastZeros; }
        }
    }
}
