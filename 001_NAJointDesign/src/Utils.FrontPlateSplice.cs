using System;
using System.Data;

namespace NAJointDesign
{
    public static partial class Utils
    {
        /// <summary>The end-plate gauge type to start from: 1 for a column, 0 for a girder or a splice.</summary>
        public static int GetGaugeType4EndPlateJoints(bool bMainBeamIsColumn)
        {
            return bMainBeamIsColumn ? 1 : 0;
        }

        /// <summary>The end plate's thickness and bolt layout for a gauge type, from the end-plate gauge table.</summary>
        public static void GetGaugeValues4EndPlateJoints(int nGaugeType, out double dfPlateThickness, out int nColumnGauges, out double dfGaugeDist,
            out int nBoltsPerSide, out double dfHorizSpacing)
        {
            DataRow row = DbUtils.QueryRow("SELECT * FROM EndPlateGauges WHERE GaugeType = ?", nGaugeType);
            if (row == null)
                throw new ArgumentException("no gauge type " + nGaugeType + " in the end-plate gauge table");
            dfPlateThickness = Convert.ToDouble(row["PlateThickness"]);
            nColumnGauges = Convert.ToInt32(row["ColumnGauges"]);
            dfGaugeDist = Convert.ToDouble(row["GaugeDist"]);
            nBoltsPerSide = Convert.ToInt32(row["BoltsPerSide"]);
            dfHorizSpacing = Convert.ToDouble(row["HorizSpacing"]);
        }
    }
}
