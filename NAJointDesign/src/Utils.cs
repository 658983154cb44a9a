using System;
using System.Data;
using System.Globalization;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    /// <summary>Helpers the design modules share: joint parameters, settings, defaults and table lookups.</summary>
    public static partial class Utils
    {
        /// <summary>Lengths (mm) and forces (N) this close are taken as equal.</summary>
        public const double Tolerance = 1e-6;

        public static bool Equals(double a, double b)
        {
            return Math.Abs(a - b) < Tolerance;
        }

        public static double MinDoubleValue(double[] values)
        {
            double min = double.MaxValue;
            foreach (double value in values) min = Math.Min(min, value);
            return min;
        }

        /// <summary>Rounds up to a multiple of the step: 28 by 5 gives 30.</summary>
        public static double roundValueUp(double value, double step)
        {
            return Math.Ceiling(value / step - Tolerance) * step;
        }

        /// <summary>A value as the type of the default, which callers unbox to.</summary>
        private static object asTypeOf(object value, object defaultValue)
        {
            if (value == null) return defaultValue;
            if (defaultValue == null) return value;
            return Convert.ChangeType(value, defaultValue.GetType(), CultureInfo.InvariantCulture);
        }

        /// <summary>A joint parameter, or the default when the joint has none; given as the default's type.</summary>
        public static object getJointParameter(StressModuleJoint joint, string name, object defaultValue)
        {
            return asTypeOf(joint.GetJointParam(name), defaultValue);
        }

        /// <summary>A setting the module stored for the joint, or the default; given as the default's type.</summary>
        public static object getJointNSAModuleSpecificData(StressModuleJoint joint, INodeStressAppModule module, string name, object defaultValue)
        {
            return asTypeOf(joint.GetJointNSAModuleSpecificData(module, name), defaultValue);
        }

        /// <summary>Takes the value chosen in the situation dialog as the joint parameter, when one was chosen.</summary>
        public static void useSituationParameter(StressModuleJoint joint, string name)
        {
            object value = joint.GetSituationParam(name);
            if (value != null)
                joint.SetJointParam(value, name);
        }

        public static void getDesignSystem(StressModuleJoint joint, ref DesignSystem ds)
        {
            ds = joint.Units != null && joint.Units.Imperial ? DesignSystem.Imperial : DesignSystem.Metric;
        }

        /// <summary>The metric or the imperial value (both in mm) by the joint's unit system.</summary>
        public static double getUnitDependentValue(StressModuleJoint joint, double dfMetricValue, double dfImperialValue)
        {
            DesignSystem ds = DesignSystem.Metric;
            getDesignSystem(joint, ref ds);
            return ds == DesignSystem.Metric ? dfMetricValue : dfImperialValue;
        }

        public static string getDefaultSTR(string key)
        {
            DataRow row = DbUtils.QueryRow("SELECT Value FROM Defaults WHERE Name = ?", key);
            if (row == null)
                throw new ArgumentException("no default '" + key + "' in the defaults table");
            return row["Value"].ToString();
        }

        public static double getDefaultDBL(string key)
        {
            return double.Parse(getDefaultSTR(key), CultureInfo.InvariantCulture);
        }

        /// <summary>The configured starting values of the module settings.</summary>
        public static void getConfigurationData(out string strElectrode, out int nNAStandard, out int nDefaultUniformLoad, out int nUFLType, out int nMomentType, out int nBoltCheckMethod)
        {
            strElectrode = getDefaultSTR("WeldElectrode");
            nNAStandard = (int)getDefaultDBL("DefaultNAStandard");
            nDefaultUniformLoad = (int)getDefaultDBL("DefaultUniformLoad");
            nUFLType = (int)getDefaultDBL("UFLType");
            nMomentType = (int)getDefaultDBL("MomentType");
            nBoltCheckMethod = (int)getDefaultDBL("BoltCheckMethod");
        }

        public static double getFEXXValue(string strElectrode)
        {
            DataRow row = DbUtils.QueryRow("SELECT FEXX FROM Electrodes WHERE Name = ?", strElectrode);
            if (row == null)
                throw new ArgumentException("no electrode '" + strElectrode + "' in the electrodes table");
            return Convert.ToDouble(row["FEXX"]);
        }

        private static DataRow getBoltStresses(string strBoltStandard, eBoltThreadCondition threadCondition)
        {
            DataRow row = DbUtils.QueryRow("SELECT Fnv, Fnt FROM BoltStresses WHERE Standard = ? AND ThreadCondition = ?", strBoltStandard, threadCondition.ToString());
            if (row == null)
                throw new ArgumentException("no bolt standard '" + strBoltStandard + "' in the bolt stresses table");
            return row;
        }

        public static void GetNominalShearStressFor(string strBoltStandard, eBoltThreadCondition threadCondition, out double dfFnv)
        {
            dfFnv = Convert.ToDouble(getBoltStresses(strBoltStandard, threadCondition)["Fnv"]);
        }

        public static void getBoltTensileStress(string strBoltStandard, out double dfFnt)
        {
            dfFnt = Convert.ToDouble(getBoltStresses(strBoltStandard, eBoltThreadCondition.N)["Fnt"]);
        }

        /// <summary>The next larger diameter of the standard, set and material; found is false (and the diameter kept) when there is none.</summary>
        public static double getNextAvailableBoltDiameter(string strStandard, string strSet, string strMaterial, double dfDiameter, out bool bFound)
        {
            DataRow row = DbUtils.QueryRow("SELECT MIN(Diameter) AS Diameter FROM BoltDiameters WHERE Standard = ? AND BoltSet = ? AND Material = ? AND Diameter > ?",
                strStandard, strSet, strMaterial, dfDiameter + Tolerance);
            bFound = row != null && row["Diameter"] != DBNull.Value;
            return bFound ? Convert.ToDouble(row["Diameter"]) : dfDiameter;
        }

        /// <summary>The gauge type to start from: 1 for a column, 0 for a girder.</summary>
        public static int GetGaugeType4ClipAngles(bool bMainBeamIsColumn)
        {
            return bMainBeamIsColumn ? 1 : 0;
        }

        public static void GetGaugeValues4ClipAngles(int nGaugeType, out string strAngleType, out string strAngleSize, out int nLongLegSide, out int nWeldedAt,
            out int nBackMarkSameOnBothBeams, out double dfMainBackMark, out double dfSecBackMark, out int nNoBoltsMainHoriz, out int nNoBoltsSecHoriz,
            out double dfMainHorizSpacing, out double dfSecHorizSpacing)
        {
            DataRow row = DbUtils.QueryRow("SELECT * FROM ClipAngleGauges WHERE GaugeType = ?", nGaugeType);
            if (row == null)
                throw new ArgumentException("no gauge type " + nGaugeType + " in the clip-angle gauge table");
            strAngleType = row["AngleType"].ToString();
            strAngleSize = row["AngleSize"].ToString();
            nLongLegSide = Convert.ToInt32(row["LongLegSide"]);
            nWeldedAt = Convert.ToInt32(row["WeldedAt"]);
            nBackMarkSameOnBothBeams = Convert.ToInt32(row["BackMarkSameOnBothBeams"]);
            dfMainBackMark = Convert.ToDouble(row["MainBackMark"]);
            dfSecBackMark = Convert.ToDouble(row["SecBackMark"]);
            nNoBoltsMainHoriz = Convert.ToInt32(row["NoBoltsMainHoriz"]);
            nNoBoltsSecHoriz = Convert.ToInt32(row["NoBoltsSecHoriz"]);
            dfMainHorizSpacing = Convert.ToDouble(row["MainHorizSpacing"]);
            dfSecHorizSpacing = Convert.ToDouble(row["SecHorizSpacing"]);
        }

        /// <summary>Splits a section's internal name "type#size".</summary>
        public static void splitBeamsInternalName(string strInternalName, out string strType, out string strSize)
        {
            int hash = strInternalName.IndexOf('#');
            strType = hash < 0 ? "" : strInternalName.Substring(0, hash);
            strSize = strInternalName.Substring(hash + 1);
        }

        public static string GetAstID(StressModuleJoint joint, IBeam beam)
        {
            return beam.Handle;
        }
    }
}
