/*
 * Reads a named material's ultimate and yield strengths from the Materials table once, when the
 * object is constructed. The object then exposes them read-only together with the name.
 */
using System;
using System.Data;

namespace NAJointDesign
{
    /// <summary>A material's ultimate and yield strengths (N/mm2), from the materials table.</summary>
    public class Material
    {
        private string m_strName;
        private double m_dfFu;
        private double m_dfFy;

        public Material(string strMaterialName)
        {
            m_strName = strMaterialName;
            // The name is passed as a query parameter, not joined into the SQL text.
            DataRow row = DbUtils.QueryRow("SELECT Fu, Fy FROM Materials WHERE Name = ?", strMaterialName);
            // A name with no row fails the construction, so a Material never exists without its
            // strengths.
            if (row == null)
                throw new ArgumentException("no material '" + strMaterialName + "' in the materials table");
            m_dfFu = Convert.ToDouble(row["Fu"]);
            m_dfFy = Convert.ToDouble(row["Fy"]);
        }

        public string MaterialName { get { return m_strName; } }
        public double Fu { get { return m_dfFu; } }
        public double Fy { get { return m_dfFy; } }
    }
}
