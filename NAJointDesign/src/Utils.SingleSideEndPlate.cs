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

        /// <summary>Of the two points, the one farther along the direction.</summary>
        public static void getHighestPt(IPoint3d a, IPoint3d b, IVector3d direction, out IPoint3d highest)
        {
            highest = Geom.Dot(Geom.Between(a, b), direction) > 0 ? b : a;
        }

        /// <summary>
        /// How far the end plate's top edge lies below the secondary beam's top (negative: it
        /// stands above it), from the plate's vertical layout: with layout 0 the plate's top is
        /// LayoutDist above the beam's top, with layout 3 the first bolt row is LayoutDist below
        /// it and the plate's top the edge distance above that row; other layouts start at the top.
        /// </summary>
        public static void getDistPlFromUpperFl_SSEndPLate(StressModuleJoint joint, IStraightBeam main, IStraightBeam sec, ref double dfDist)
        {
            int nVertLayout = (int)getJointParameter(joint, "VertLayout", 0);
            double dfLayoutDist = (double)getJointParameter(joint, "LayoutDist", -30.0);
            double dfMinEdgeDist = roundValueUp(getDefaultDBL("C0_MinEdgeDistanceHoles") * getDefaultDBL("C401_Diameter"), 5.0);
            double dfEdgeDistance = (double)getJointParameter(joint, "EdgeDistance", dfMinEdgeDist);
            dfDist = nVertLayout == 0 ? -dfLayoutDist : nVertLayout == 3 ? dfLayoutDist - dfEdgeDistance : 0;
        }
    }
}
