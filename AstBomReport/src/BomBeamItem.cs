/*
 * A beam BOM item: on top of the base item's fields it reads section, system and saw lengths, four
 * angles and weight per metre from the part node. It appends those as extra elements after the
 * base item's output. A beam with a compound id stays listable even when marked hidden.
 */
using System.Xml;
using System.Windows.Forms;

namespace AstBomReport
{
    public class BomBeamItem : BomItem
    {
        /// <summary>
        /// Section key and name come from the part/section node's attributes and stay empty when
        /// that node is missing.
        /// </summary>
        private string SectionKey = "";
        private string SectionName = "";
        public double SysLength = 0;
        public double SawLength = 0;
        public double AngleX1 = 0;
        public double AngleY1 = 0;
        public double AngleX2 = 0;
        public double AngleY2 = 0;
        public double Radius = 0;
        public double MetreWeight = 0;		//! beam only
        public double MetrePaint = 0;		//! beam only

        public BomBeamItem()
        {
            m_nType = eSteelObjects.kBeam;
            External = new string[4];
        }

        public BomBeamItem(XmlNode XmlSrc, long mainPartQuantity)
            : base(XmlSrc, mainPartQuantity)
        {
            m_nType = eSteelObjects.kBeam;

            Radius = 0;
            MetreWeight = 0;
            MetrePaint = 0;
            SectionKey = "";
            SectionName = "";

            // Only the first section node is used; a missing key or name attribute leaves that
            // value empty.
            if (XmlSrc.SelectNodes("part/section").Count > 0)
            {
                XmlAttribute attr = BomUtils.FindAttributeByName(XmlSrc.SelectNodes("part/section").Item(0).Attributes, "key");
                if (attr != null)
                {
                    SectionKey = attr.Value;
                }

                XmlAttribute attrName = BomUtils.FindAttributeByName(XmlSrc.SelectNodes("part/section").Item(0).Attributes, "name");
                if (attrName != null)
                {
                    SectionName = attrName.Value;
                }
            }

            if (XmlSrc.SelectNodes("part/sysLength").Count > 0)
            {
                // Unlike the base constructor's TryParse, double.Parse throws a FormatException on
                // text that is not a number in the current culture, so a malformed length, angle
                // or weight aborts construction.
                SysLength = double.Parse(XmlSrc.SelectNodes("part/sysLength").Item(0).InnerText);
            }

            if (XmlSrc.SelectNodes("part/sawLength").Count > 0)
            {
                SawLength = double.Parse(XmlSrc.SelectNodes("part/sawLength").Item(0).InnerText);
            }

            // Each angle is read independently; any missing one stays zero.
            if (XmlSrc.SelectNodes("part/angleX1").Count > 0)
            {
                AngleX1 = double.Parse(XmlSrc.SelectNodes("part/angleX1").Item(0).InnerText);
            }

            if (XmlSrc.SelectNodes("part/angleY1").Count > 0)
            {
                AngleY1 = double.Parse(XmlSrc.SelectNodes("part/angleY1").Item(0).InnerText);
            }

            if (XmlSrc.SelectNodes("part/angleX2").Count > 0)
            {
                AngleX2 = double.Parse(XmlSrc.SelectNodes("part/angleX2").Item(0).InnerText);
            }
            
            if (XmlSrc.SelectNodes("part/angleY2").Count > 0)
            {
                AngleY2 = double.Parse(XmlSrc.SelectNodes("part/angleY2").Item(0).InnerText);
            }

            if (XmlSrc.SelectNodes("part/weightPerMeter").Count > 0)
            {
                MetreWeight = double.Parse(XmlSrc.SelectNodes("part/weightPerMeter").Item(0).InnerText);
            }
        }//! BomBeamItem(XmlNode)

        public BomBeamItem(BomBeamItem src) : base(src)
        {
            // Copies the beam-specific values after the base copy constructor has copied the
            // common fields.
            SectionKey		= src.SectionKey;
            SectionName		= src.SectionName;
            SysLength		= src.SysLength;
            SawLength		= src.SawLength;
            AngleX1			= src.AngleX1;
            AngleY1			= src.AngleY1;
            AngleX2			= src.AngleX2;
            AngleY2			= src.AngleY2;
            Radius			= src.Radius;
            MetreWeight		= src.MetreWeight;
            MetrePaint		= src.MetrePaint;
        }//! BomBeamItem(BomBeamItem)

        public override bool usedForList()
        {
            // Starts from the base rule: visible unless displayRestriction hid it.
            bool retval = !bHideFromOutput;
            // A non-empty CompoundId overrides the hidden flag, so such a beam is always listed.
            if (CompoundId != null &&
                CompoundId != "")
            {
                // we have to Add Compound beams
                retval = true;
            }
            return retval;
        }//!usedForList

        public override void WriteXml(ref XmlTextWriter writer, ref BomUnits bomUnits, bool isStructured, ref LogicSummaryInfo ParentInfo)
        {
            LogicSummaryInfo currentSummaryInfo = new LogicSummaryInfo();
            // The base elements are written first into the same open element; the beam elements
            // below follow them.
            base.WriteXml(ref writer, ref bomUnits, isStructured, ref currentSummaryInfo);

            // Lengths and radius go through the distance unit, weight per metre through the weight
            // unit and paint per metre through the area unit, while the four angles are written
            // with plain ToString and no unit conversion.
            writer.WriteElementString("ISysLength", bomUnits.astUnitOfDistance.getDisplayString(SysLength, bomUnits.TrimLastZeros));
            writer.WriteElementString("ISawLength", bomUnits.astUnitOfDistance.getDisplayString(SawLength, bomUnits.TrimLastZeros));
            writer.WriteElementString("IAngleX1", AngleX1.ToString());
            writer.WriteElementString("IAngleY1", AngleY1.ToString());
            writer.WriteElementString("IAngleX2", AngleX2.ToString());
            writer.WriteElementString("IAngleY2", AngleY2.ToString());
            writer.WriteElementString("IRadius", bomUnits.astUnitOfDistance.getDisplayString(Radius, bomUnits.TrimLastZeros));
            writer.WriteElementString("IWeightMetre", bomUnits.astUnitOfWeight.getDisplayString(MetreWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("IMetrePaint", bomUnits.astUnitOfArea.getDisplayString(MetrePaint, bomUnits.TrimLastZeros));

            // Only the base values reached currentSummaryInfo; the beam-specific elements add
            // nothing to the parent totals.
            ParentInfo.AddValuesFrom(currentSummaryInfo);
        }//!WriteXml
    }//! class BomBeamItem
}
