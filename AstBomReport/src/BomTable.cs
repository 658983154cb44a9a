/*
 * Reads the bolt-set table of a model extract into a lookup keyed by each set's key attribute.
 * Every set's weight, explodable flag and components are parsed into BoltTableInfo and
 * BoltSetComponent objects. The two getters then answer by key, giving 0 or null for a key that is
 * absent.
 */
using System.Collections;
using System.Xml;

namespace AstBomReport
{
    /// <summary>
    /// The bolt-set table of the model extract: &lt;tables&gt;&lt;boltSet key weight explodable&gt;
    /// with &lt;component class="Bolt|Nut|Washer" denotation weight/&gt; children.
    /// </summary>
    internal class BomTable
    {
        readonly Hashtable m_sets = new Hashtable();

        public BomTable(XmlNode tablesNode)
        {
            if (tablesNode == null)
                return;
            // An attribute that is missing or cannot be parsed leaves the weight at 0. A set
            // counts as explodable only when the attribute is exactly "1".
            foreach (XmlNode set in tablesNode.SelectNodes("boltSet"))
            {
                BoltTableInfo info = new BoltTableInfo();
                XmlAttribute attr = BomUtils.FindAttributeByName(set.Attributes, "weight");
                if (attr != null)
                    double.TryParse(attr.Value, out info.m_weight);
                attr = BomUtils.FindAttributeByName(set.Attributes, "explodable");
                info.explodable = attr != null && attr.Value == "1";
                // Components are kept in document order, with empty strings and a weight of 0 for
                // missing attributes.
                foreach (XmlNode component in set.SelectNodes("component"))
                {
                    BoltSetComponent bsc = new BoltSetComponent();
                    attr = BomUtils.FindAttributeByName(component.Attributes, "class");
                    if (attr != null)
                        bsc.m_class = attr.Value;
                    attr = BomUtils.FindAttributeByName(component.Attributes, "denotation");
                    if (attr != null)
                        bsc.m_denotation = attr.Value;
                    attr = BomUtils.FindAttributeByName(component.Attributes, "weight");
                    if (attr != null)
                        double.TryParse(attr.Value, out bsc.m_weight);
                    info.m_components.Add(bsc);
                }
                // The key is read last: a set without a key is parsed but never stored, and a
                // repeated key replaces the earlier set.
                attr = BomUtils.FindAttributeByName(set.Attributes, "key");
                if (attr != null)
                    m_sets[attr.Value] = info;
            }
        }

        /// <summary>The weight of one set, 0 for an unknown key.</summary>
        public double getBoltSetWeight(string boltSetKey)
        {
            // Unknown and null keys both come back as null info, so the weight is 0.0.
            BoltTableInfo info = getBoltTableInfo(boltSetKey);
            return info == null ? 0.0 : info.m_weight;
        }

        /// <summary>null for an unknown key.</summary>
        public BoltTableInfo getBoltTableInfo(string boltSetKey)
        {
            // A null key is checked first because the Hashtable indexer rejects null. A missing
            // key simply yields null.
            return boltSetKey == null ? null : (BoltTableInfo)m_sets[boltSetKey];
        }
    }

    internal class BoltTableInfo
    {
        public bool explodable;
        public double m_weight;
        public ArrayList m_components = new ArrayList();
    }

    internal class BoltSetComponent
    {
        public string m_denotation = "";
        public double m_weight;
        public string m_class = "";
    }
}
