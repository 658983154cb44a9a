/*
 * BomHeader gathers the model information of an extract's header node as name/text pairs, together
 * with the extract's path and bare file name. BomLogicHeader wraps one BomHeader: setValues stores
 * the totals that the tree computed, and writeXml then emits a single <header> element. That
 * element holds the model information, the current date and time, the file and template names, and
 * the totals. Weights and paint are formatted through the report's units, and counts are written
 * as plain integers. LogicSummaryInfo keeps a running double sum per string key and can fold a
 * child's sums into its own.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// The report header: the model information of the extract's &lt;header&gt; (each child
    /// element, by name), the extract file, the template, and the totals of the model.
    /// </summary>
    public class BomHeader
    {
        /// <summary>
        /// A list of pairs rather than a dictionary, so repeated element names are all kept and
        /// writeXml replays them in document order.
        /// </summary>
        public List<KeyValuePair<string, string>> ModelInfo = new List<KeyValuePair<string, string>>();
        public string File = "";
        public string Extract = "";
        public string Template = "";
        public int TemplateType;
        public long MainAmount;
        /// <summary>
        /// setValues always overwrites Amount, but it changes MainAmount only when a positive count
        /// is passed.
        /// </summary>
        public long Amount;
        public long AmountBolts;
        public double Weight;
        public double ExactWeight;
        public double Paint;
        public double Price;
        public int NumberOfDrawings;
        public int NumberOfMPs;
        public int NumberOfSPs;
        public int NumberOfOverviews;
        public int NumberOfDetails;

        public BomHeader(XmlNode headerNode, string modelExtractPath)
        {
            File = modelExtractPath;
            // Only the bare name survives: a path ending in Model.xml gives Model, while File
            // keeps the full path as passed.
            Extract = System.IO.Path.GetFileNameWithoutExtension(modelExtractPath);
            // With no header node, File and Extract are still set and ModelInfo stays empty.
            if (headerNode == null)
                return;
            // Text, comment and whitespace nodes are skipped. InnerText joins the text of all
            // descendants, so a nested child becomes one flat value.
            foreach (XmlNode child in headerNode.ChildNodes)
                if (child.NodeType == XmlNodeType.Element)
                    ModelInfo.Add(new KeyValuePair<string, string>(child.Name, child.InnerText));
        }
    }

    /// <summary>Writes the report's &lt;header&gt;: the model information and the totals the tree computed.</summary>
    internal class BomLogicHeader
    {
        BomHeader m_header;

        public BomLogicHeader(BomHeader header)
        {
            m_header = header;
        }

        /// <summary>
        /// Each call replaces the stored totals rather than adding to them. Price and the drawing
        /// and part counts are not touched here.
        /// </summary>
        public void setValues(double totalWeight, double totalExactWeight, long totalAmount, double totalPaint,
            long mainAmount, long amountBolts)
        {
            m_header.Weight = totalWeight;
            m_header.ExactWeight = totalExactWeight;
            m_header.Amount = totalAmount;
            m_header.Paint = totalPaint;
            m_header.AmountBolts = amountBolts;
            // Only trees with main part groups count main parts; the others keep the extract's count.
            if (mainAmount > 0)
                m_header.MainAmount = mainAmount;
        }

        public void writeXml(ref XmlTextWriter writer, ref BomUnits bomUnits, ref LogicSummaryInfo ParentInfo)
        {
            // DateTime.Now is read once, so Date, ShortDate and Time all describe the same moment.
            // They are formatted with the current culture.
            DateTime now = DateTime.Now;
            writer.WriteStartElement("header");
            // Model information comes first, under its own element names, followed by the fixed
            // elements below in this order.
            foreach (KeyValuePair<string, string> info in m_header.ModelInfo)
                writer.WriteElementString(info.Key, info.Value);
            writer.WriteElementString("Date", now.ToLongDateString());
            writer.WriteElementString("ShortDate", now.ToShortDateString());
            writer.WriteElementString("Time", now.ToShortTimeString());
            writer.WriteElementString("File", m_header.File);
            writer.WriteElementString("Extract", m_header.Extract);
            writer.WriteElementString("TemplateName", m_header.Template);
            // Weight and paint are converted and formatted by the unit objects, honouring
            // TrimLastZeros. Amounts, price and counts are written with plain ToString.
            writer.WriteElementString("Weight", bomUnits.astUnitOfWeight.getDisplayString(m_header.Weight, bomUnits.TrimLastZeros));
            writer.WriteElementString("ExactWeight", bomUnits.astUnitOfWeight.getDisplayString(m_header.ExactWeight, bomUnits.TrimLastZeros));
            writer.WriteElementString("Paint", bomUnits.astUnitOfArea.getDisplayString(m_header.Paint, bomUnits.TrimLastZeros));
            writer.WriteElementString("Amount", m_header.Amount.ToString());
            writer.WriteElementString("AmountBolts", m_header.AmountBolts.ToString());
            writer.WriteElementString("MainAmount", m_header.MainAmount.ToString());
            writer.WriteElementString("Price", m_header.Price.ToString());
            writer.WriteElementString("NumberOfDrawings", m_header.NumberOfDrawings.ToString());
            writer.WriteElementString("NumberOfDetails", m_header.NumberOfDetails.ToString());
            writer.WriteElementString("NumberOfMPs", m_header.NumberOfMPs.ToString());
            writer.WriteElementString("NumberOfSPs", m_header.NumberOfSPs.ToString());
            writer.WriteEndElement();
        }
    }

    /// <summary>Sums by key (IWeight, ITotalPaint, ...) that a child adds into its parent.</summary>
    public class LogicSummaryInfo
    {
        readonly Dictionary<string, double> m_values = new Dictionary<string, double>();

        /// <summary>
        /// TryGetValue leaves sum at 0 for a new key, so the first value is stored as is. For
        /// example, adding 2.5 and then 1.5 under "IWeight" holds 4.0.
        /// </summary>
        public void AddChildValue(string key, double value)
        {
            double sum;
            m_values.TryGetValue(key, out sum);
            m_values[key] = sum + value;
        }

        /// <summary>
        /// Each of the child's keys is added into this object's sums; the child itself is only
        /// read.
        /// </summary>
        public void AddValuesFrom(LogicSummaryInfo child)
        {
            foreach (KeyValuePair<string, double> value in child.m_values)
                AddChildValue(value.Key, value.Value);
        }
    }
}
