/*
 * Holds named attribute values in a dictionary and turns them into tokens of a DSCROOTSCOMLib
 * GenericString. The base class adds, counts and looks up values. The evaluator walks the same
 * dictionary, adds one token per key and picks each entry by the value's runtime type.
 */
namespace AstBomReport {
    public class BomLogicAttributeSet {
        protected System.Collections.Generic.Dictionary<string, object> m_Attrs;

        public BomLogicAttributeSet() {
            m_Attrs = new System.Collections.Generic.Dictionary<string, object>();
        }

        /// <summary>
        /// The first value stored under a key wins; a later add with the same key is ignored rather
        /// than throwing.
        /// </summary>
        public void AddAttr(string strKey, object data) {
            if (!m_Attrs.ContainsKey(strKey)) {
                m_Attrs.Add(strKey, data);
            }
        }

        public long Length() {
            return (m_Attrs.Count);
        }

        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public object Data(string strAtKey) {
            object oRet;
            m_Attrs.TryGetValue(strAtKey, out oRet);
            return oRet;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it affect this set.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> getDictionary() {
            return (m_Attrs);
        }
    }

    internal class BomLogicAttributeSetEvaluator : BomLogicAttributeSet {
        /// <summary>
        /// Each key becomes a token. A null value gets an empty string entry, and strings, ints,
        /// longs and doubles get matching entries. A value of any other type leaves its token
        /// without an entry.
        /// </summary>
        public void FillTokens(out DSCROOTSCOMLib.GenericString _generic) {
            _generic = new DSCROOTSCOMLib.GenericStringClass();

            foreach (System.Collections.Generic.KeyValuePair<string, object> _item in m_Attrs) {
                string token = _item.Key;
                _generic.addToken(ref token);
                object entry = _item.Value;
                if (null == entry) {
                    string empty = "";
                    _generic.sAddSEntry(ref token, ref empty, DSCROOTSCOMLib.eEntry.GS_ENTRY_ORIGINAL);
                }
                else {
                    System.Type type = entry.GetType();
                    switch (type.ToString()) {
                        case "System.String":
                            string entryString = (string)entry;
                            _generic.sAddSEntry(ref token, ref entryString, DSCROOTSCOMLib.eEntry.GS_ENTRY_ORIGINAL);
                            break;
                        case "System.Int32":
                            int entryInt = (int)entry;
                            _generic.sAddLEntry(ref token, ref entryInt, DSCROOTSCOMLib.eEntry.GS_ENTRY_ORIGINAL);
                            break;
                        case "System.Int64":
                            long entryLong = (long)entry;
                            // Long values are narrowed to int, because the only long-style entry
                            // method used here takes an int.
                            int entryLongInt = (int)entryLong;
                            _generic.sAddLEntry(ref token, ref entryLongInt, DSCROOTSCOMLib.eEntry.GS_ENTRY_ORIGINAL);
                            break;
                        case "System.Double":
                            double entryDouble = (double)entry;
                            // No criteria string is supplied for double entries.
                            string entryCrits = null;
                            _generic.sAddDEntry(ref token, ref entryDouble, DSCROOTSCOMLib.eEntry.GS_ENTRY_ORIGINAL, ref entryCrits);
                            break;
                    }
                }
            }
        }
    }
}
