using System;

namespace NAJointDesign
{
    /// <summary>The axial check of an end plate bolted across its face.</summary>
    public partial class AxialLoadCheck
    {
        /// <summary>
        /// The bolts go through a plate welded to the beam's web instead of an angle's leg: the
        /// prying lever b runs from the bolt to the web face, (gauge - tw) / 2, and a to the plate's edge.
        /// </summary>
        public bool ObjectIsPlate { get; set; }

        /// <summary>The prying distances b (bolt to the face of the part in tension) and a (bolt to the edge).</summary>
        private void getPryingDistances(RectangularBoltPattern pattern, double t, out double b, out double a)
        {
            if (ObjectIsPlate)
            {
                b = (pattern.IntermedDistCols[pattern.nh / 2] - m_dfSecWebThickness) / 2;
                a = pattern.ehL;
            }
            else
            {
                b = pattern.ehL - t / 2 + AngularCoefficient;
                a = pattern.ehR;
            }
        }
    }
}
