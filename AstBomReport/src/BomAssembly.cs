/*
 * Represents one assembly of the report and writes it as an Assembly element. Its item children
 * come from the shared mainpart list, or from one heap mainpart built from the name when the XSL
 * works with single parts. Summary values of everything written are gathered locally and then
 * added to the caller's totals.
 */
using System.Xml;
using DSCROOTSCOMLib;


namespace AstBomReport
{
    class BomAssembly
    {
        public string Name;
        public bool bXslContainsSingleparts;

        public BomAssembly()
        {
            Name = "";
        }//!BomAssembly

        public BomAssembly(XmlNode node)
        {
            Name = "";
            // The name stays empty when the node has no name attribute.
            XmlAttribute attr = BomUtils.FindAttributeByName(node.Attributes, "name");
            if (attr != null)
            {
                Name = attr.InnerXml;
            }
            bXslContainsSingleparts = false;
        }//!BomAssembly

        public void WriteXml(ref System.Xml.XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // An unnamed assembly is written only when it is the sole assembly; among several it
            // produces no output and adds nothing to the totals.
            if (Name == "" &&
                BomModelExtractRepr.Assemblies.Length > 1)
            {
                return;
            }
            LogicSummaryInfo currentSummaryInfo = new LogicSummaryInfo();
            writer.WriteStartElement("Assembly");
            writer.WriteElementString("MGroup", Name);
            writer.WriteElementString("MAssembly", Name);

            if (bXslContainsSingleparts)
            {
                BomMainPart mainPart = new BomMainPart(Name);
                writer.WriteStartElement("item");
                mainPart.WriteXml(ref writer, ref bomUnits, BomModelExtractRepr.m_XslHeapMainpartName, ref currentSummaryInfo);
                writer.WriteEndElement();
            }
            else
            {
                foreach (BomMainPart mainPart in BomModelExtractRepr.MainParts)
                {
                    // Mainparts are matched by exact, case-sensitive string comparison, so a
                    // mainpart whose AssemblyName differs in case or spacing is left out.
                    if (this.Name == mainPart.AssemblyName)
                    {
                        writer.WriteStartElement("item");
                        mainPart.WriteXml(ref writer, ref bomUnits, "MainPart", ref currentSummaryInfo);
                        writer.WriteEndElement();
                    }
                }
            }
            writer.WriteEndElement();
            ParentInfo.AddValuesFrom(currentSummaryInfo);
        }//! WriteXml
    }//! class BomAssembly
}
