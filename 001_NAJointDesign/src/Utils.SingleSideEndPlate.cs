using System;
using System.Data;
using AstSTEELAUTOMATIONLib;
using Geom = DSCGEOMCOMLib.Geom;

namespace NAJointDesign
{
    /// <summary>What the end-plate modules add: the end-plate gauge table and the plate's place on the beams.</summary>
    public static partial class Utils
    {
        /// <summary>The gauge type to start from: 1 for a column, 0 for a girder.</summary>
        public static int GetGaugeType4EndPlateJoints(bool bMainBeamIsColumn)
        {
            return bMainBeamIsColumn ? 1 : 0;
        }

        public static void GetGaugeValues4EndPlateJoints(int nGaugeType, out double dfPlateThickness, out int nBoltsOnGaugeLines, out double dfGaugeWidth,
            out int nPairsOfBolts, out double dfIntermedDist)
        {
            DataRow row = DbUtils.QueryRow("SELECT * FROM EndPlateGauges WHERE GaugeType = ?", nGaugeType);
            if (row == null)
                throw new ArgumentException("no gauge type " + nGaugeType + " in the end-plate gauge table");
            dfPlateThickness = Convert.ToDouble(row["PlateThickness"]);
            nBoltsOnGaugeLines = Convert.ToInt32(row["BoltsOnGaugeLines"]);
            dfGaugeWidth = Convert.ToDouble(row["GaugeWidth"]);
            nPairsOfBolts = Convert.ToInt32(row["PairsOfBolts"]);
            dfIntermedDist = Convert.ToDouble(row["IntermedDist"]);
        }
    }
}
