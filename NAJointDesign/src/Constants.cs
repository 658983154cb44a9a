using System;

namespace NAJointDesign
{
    /// <summary>
    /// The values of the splice joint's parameters, as the joint stores them (0 first), and the
    /// metric design system under the name the splice joint compares with.
    /// </summary>
    public static class Constants
    {
        public const DesignSystem Metric = DesignSystem.Metric;

        /// <summary>TypeOfSplice: which of the flanges and the web are spliced.</summary>
        public enum SpliceType { FlangeAndWebSplice = 0, FlangeSplice = 1, TopFlangeAndWebSplice = 2, BottomFlangeAndWebSplice = 3 }

        /// <summary>FlangePlateConnectionTypeTop/Bottom: the flange plates bolted (the first two) or welded.</summary>
        public enum FlangeSpliceConnectionType { ConnectionPlates = 0, BoltedConnectionPlates = 1, FillerWelds = 2, FullJointPenetrationWelds = 3 }

        /// <summary>WebPlateConnectionType: the web plate bolted to both beams, welded to one of them, or to both.</summary>
        public enum WebPlateConnectionType { BoltedPlate = 0, WeldedTo1stBeam = 1, WeldedTo2ndBeam = 2, WeldedPlate = 3 }

        /// <summary>WebPlateSide: a web plate on both sides of the web, or on one.</summary>
        public enum WebPlateSide { BothSides = 0, OneSide = 1 }

        /// <summary>CreateInnerPlates: inner flange plates beside the web, or none.</summary>
        public enum InnerPlatesSetting { DoNotCreateInnerPlates = 0, CreateInnerPlates = 1 }

        /// <summary>FlangeSetting, FlangeSetting4InnerPlates: the bottom flange's plates take the top flange's parameters, or their own.</summary>
        public enum FlangeSetting { TopFlange = 0, BottomFlange = 1 }

        /// <summary>BoltsFlangeSetting: the bottom flange's bolts take the top flange's parameters, or their own.</summary>
        public enum BoltsFlangeSetting { TopFlange = 0, BottomFlange = 1 }

        /// <summary>DistBoltsFlangeSetting: the bottom flange's bolt distances are the top flange's, or their own.</summary>
        public enum DistSetting_BoltsFlange { DistPointTopFlange = 0, DistPointBottomFlange = 1 }
    }
}
