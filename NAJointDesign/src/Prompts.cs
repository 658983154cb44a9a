using System;
using System.Collections.Generic;
using System.IO;

namespace NAJointDesign
{
    /// <summary>The texts of the reports by key, from the plain resource Prompts.txt (key, a tab, the text).</summary>
    public class Prompts
    {
        private static Prompts m_Instance;
        private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

        private Prompts()
        {
            using (var stream = typeof(Prompts).Assembly.GetManifestResourceStream("NAJointDesign.Prompts.txt"))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0 && !line.StartsWith("#"))
                        m_Texts[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                }
            }
        }

        public static Prompts Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new Prompts();
                return m_Instance;
            }
        }

        /// <summary>The text for the key; a key without a text is shown as itself, in brackets.</summary>
        public string this[string key]
        {
            get { return m_Texts.TryGetValue(key, out string text) ? text : "[" + key + "]"; }
        }
    }
}
