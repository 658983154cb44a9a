using System;

namespace NAJointDesign
{
    /// <summary>The end plates' welds: the web's weld with the flanges' of another size, against the plate alone or under the flange force.</summary>
    public partial class WeldStrengthCheck
    {
        /// <summary>The length (mm) of a second weld of another size (the flanges' beside the web's).</summary>
        public double WeldLengthAdditional { get; set; }
        /// <summary>The size (mm) of the second weld.</summary>
        public double WeldThicknessAdditional { get; set; }
        /// <summary>Whether the size is checked against the maximum along the object's edge.</summary>
        public bool doCheckMaxWeldSize { get; set; }
        /// <summary>Only the first object's base metal (the plate, which every weld meets) is checked.</summary>
        public bool StrengthCheck1Obj { get; set; }
        /// <summary>The weld carries the flange force across its length: transverse loading, 1.5 times the strength (AISC J2.4).</summary>
        public bool ColumnFlangeSituation { get; set; }

        private double AdditionalThroatLength { get { return WeldThicknessAdditional * Math.Cos(Math.PI / 4) * WeldLengthAdditional; } }
        private double DirectionalStrengthFactor { get { return ColumnFlangeSituation ? 1.5 : 1.0; } }
    }
}
