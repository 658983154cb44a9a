/*
 * Builds a plate item from an extract node: the base reads the common fields, and five plate
 * dimensions are then read from part child elements, each defaulting to 0. The copy constructor
 * duplicates the base fields and then these five.
 */
using System.Xml;

namespace AstBomReport
{
    /// <summary>A plate: the item fields plus part/width, thickness, area1, area2 and contourLength.</summary>
    internal class BomPlateItem : BomItem
    {
        public double Width = 0;
        public double Thickness = 0;
        public double Area1 = 0;
        public double Area2 = 0;
        public double ContourLength = 0;

        public BomPlateItem()
        {
            // Only the type is set here; all dimensions stay 0.
            m_nType = eSteelObjects.kPlate;
        }

        public BomPlateItem(XmlNode XmlSrc, long mainPartQuantity)
            : base(XmlSrc, mainPartQuantity)
        {
            m_nType = eSteelObjects.kPlate;
            // The paths are relative to the item node, so <part><width>120</width></part> gives a
            // Width of 120.
            Width = ReadDouble(XmlSrc, "part/width");
            Thickness = ReadDouble(XmlSrc, "part/thickness");
            Area1 = ReadDouble(XmlSrc, "part/area1");
            Area2 = ReadDouble(XmlSrc, "part/area2");
            ContourLength = ReadDouble(XmlSrc, "part/contourLength");
        }

        public BomPlateItem(BomPlateItem src) : base(src)
        {
            Width = src.Width;
            Thickness = src.Thickness;
            Area1 = src.Area1;
            Area2 = src.Area2;
            ContourLength = src.ContourLength;
        }

        /// <summary>
        /// Only the first matching node is used. A missing node, or text that double.TryParse
        /// rejects under the current culture, yields 0.
        /// </summary>
        static double ReadDouble(XmlNode XmlSrc, string path)
        {
            double value = 0;
            XmlNodeList nodes = XmlSrc.SelectNodes(path);
            if (nodes.Count > 0)
                double.TryParse(nodes.Item(0).InnerText, out value);
            return value;
        }
    }
}
