using System;

namespace NAJointDesign
{
    /// <summary>The settings the end-plate modules give a weld check.</summary>
    public partial class WeldStrengthCheck
    {
        private bool m_bCheckMaxWeldSize = true;
        private bool m_bStrengthCheck1Obj;

        /// <summary>A second weld (mm), e.g. around the flanges, that carries the load with the first.</summary>
        public double WeldLengthAdditional { get; set; }
        /// <summary>The second weld's size (mm).</summary>
        public double WeldThicknessAdditional { get; set; }

        /// <summary>Whether the size is checked against the maximum along the object's edge; end plates are welded on their face.</summary>
        public bool doCheckMaxWeldSize
        {
            get { return m_bCheckMaxWeldSize; }
            set { m_bCheckMaxWeldSize = value; }
        }

        /// <summary>The strengths are those of one connecting object, whatever the number of identical ones.</summary>
        public bool StrengthCheck1Obj
        {
            get { return m_bStrengthCheck1Obj; }
            set
            {
                m_bStrengthCheck1Obj = value;
                if (value)
                    NumberOfIdenticalConnObjs = 1;
            }
        }

        /// <summary>
        /// The load is a flange force across the welds' axis: the weld metal's strength takes the
        /// directional factor 1.0 + 0.5 sin^1.5(90°) = 1.5 (AISC J2.4).
        /// </summary>
        public bool ColumnFlangeSituation { get; set; }

        /// <summary>The second weld's throat times its length (mm2).</summary>
        private double AdditionalThroatArea
        {
            get { return WeldThicknessAdditional * Math.Cos(Math.PI / 4) * WeldLengthAdditional; }
        }

        private double DirectionalFactor
        {
            get { return ColumnFlangeSituation ? 1.5 : 1.0; }
        }
    }
}
