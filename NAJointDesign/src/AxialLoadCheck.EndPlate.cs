using System;

namespace NAJointDesign
{
    /// <summary>An end plate under axial tension: the plate bends between the web and the bolt lines either side of it.</summary>
    public partial class AxialLoadCheck
    {
        /// <summary>The bolts are in a plate welded to the secondary web, not in an angle's leg.</summary>
        public bool ObjectIsPlate { get; set; }

        /// <summary>b from the bolt line to the face of the web: half the middle gauge less half the web.</summary>
        private double PlateBoltToWeb(RectangularBoltPattern pattern)
        {
            return (pattern.IntermedDistCols[pattern.nh / 2] - m_dfSecWebThickness) / 2;
        }
    }
}
