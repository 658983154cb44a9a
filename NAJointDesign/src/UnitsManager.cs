using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace NAJointDesign
{
    /// <summary>The joint's units: converts values held in mm, N and N/mm2 to the units the model shows.</summary>
    public class UnitsManager
    {
        private AstSTEELAUTOMATIONLib.IUnits m_Units;

        public UnitsManager(AstSTEELAUTOMATIONLib.IUnits units)
        {
            m_Units = units ?? new AstSTEELAUTOMATIONLib.UnitsClass(false);
        }

        public bool Imperial { get { return m_Units.Imperial; } }

        /// <summary>A value with its unit; kind L is a length, A an area, Z a section modulus, F a force, S a stress.</summary>
        public string Format(double value, string kind)
        {
            switch (kind)
            {
                case "L": return Number(value / m_Units.LengthFactor) + " " + m_Units.LengthUnit;
                case "A": return Number(value / (m_Units.LengthFactor * m_Units.LengthFactor)) + " " + m_Units.LengthUnit + "2";
                case "F": return Number(value / m_Units.ForceFactor) + " " + m_Units.ForceUnit;
                case "S": return Number(value / m_Units.StressFactor) + " " + m_Units.StressUnit;
                case "Z": return Number(value / Math.Pow(m_Units.LengthFactor, 3)) + " " + m_Units.LengthUnit + "3";
            }
            return Number(value);
        }

        static string Number(double value)
        {
            return value.ToString(Math.Abs(value) >= 1000 ? "0.#" : "0.###", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Fills a prompt's placeholders: {n:L}, {n:A}, {n:Z}, {n:F}, {n:S} take a value in the joint's units, {n} a plain value.</summary>
    public class UnitFormattableString
    {
        private UnitsManager m_UnitsManager;

        public UnitFormattableString(UnitsManager UM)
        {
            m_UnitsManager = UM;
        }

        public string Format(string format, params object[] args)
        {
            return Regex.Replace(format, @"\{(\d+)(?::([LAZFS]))?\}", m =>
            {
                int index = int.Parse(m.Groups[1].Value);
                if (index >= args.Length) return m.Value;
                object arg = args[index];
                if (arg is double || arg is int || arg is float)
                    return m_UnitsManager.Format(Convert.ToDouble(arg), m.Groups[2].Value);
                return Convert.ToString(arg, CultureInfo.InvariantCulture);
            });
        }
    }
}
