using System;

namespace NAJointDesign
{
    /// <summary>The hole of each connected object (index 0 the angle or plate, 1 the beam): its size and offset.</summary>
    public class BoltHole
    {
        public double[] HorizLength, VertLength, HorizOffset, VertOffset;

        public BoltHole(int nConnectedObjects)
        {
            HorizLength = new double[nConnectedObjects];
            VertLength = new double[nConnectedObjects];
            HorizOffset = new double[nConnectedObjects];
            VertOffset = new double[nConnectedObjects];
        }
    }

    /// <summary>
    /// Bolts in rows and columns. IntermedDistRows holds the top edge distance, the spacings
    /// between rows and the bottom edge distance (nv + 1 values); IntermedDistCols the same across.
    /// </summary>
    public class RectangularBoltPattern
    {
        private DesignSystem m_DesignSystem;

        public RectangularBoltPattern(DesignSystem ds, int nRows, int nCols, double dfBoltDiameter, int nConnectedObjects)
        {
            m_DesignSystem = ds;
            nv = nRows;
            nh = nCols;
            BoltDiameter = dfBoltDiameter;
            IntermedDistRows = new double[Math.Max(nRows, 1) + 1];
            IntermedDistCols = new double[Math.Max(nCols, 1) + 1];
            Hole = new BoltHole(nConnectedObjects);
        }

        public double BoltDiameter { get; set; }
        /// <summary>Number of rows (vertical) and columns (horizontal); 0 where the leg is welded.</summary>
        public int nv { get; set; }
        public int nh { get; set; }
        public double[] IntermedDistRows { get; private set; }
        public double[] IntermedDistCols { get; private set; }
        public BoltHole Hole { get; private set; }

        public double evT { get { return IntermedDistRows[0]; } set { IntermedDistRows[0] = value; } }
        public double evB { get { return IntermedDistRows[IntermedDistRows.Length - 1]; } }
        public double ehL { get { return IntermedDistCols[0]; } set { IntermedDistCols[0] = value; } }
        public double ehR { get { return IntermedDistCols[IntermedDistCols.Length - 1]; } set { IntermedDistCols[IntermedDistCols.Length - 1] = value; } }
        /// <summary>The row spacing (of the first group), 0 for a single row.</summary>
        public double sv { get { return nv > 1 ? IntermedDistRows[1] : 0; } }
        /// <summary>The column spacing, 0 for a single column.</summary>
        public double sh { get { return nh > 1 ? IntermedDistCols[1] : 0; } }

        /// <summary>The distance from the first column of bolts to the last.</summary>
        public double HorizLength
        {
            get
            {
                double length = 0;
                for (int i = 1; i < nh; i++) length += IntermedDistCols[i];
                return length;
            }
        }

        /// <summary>The distance from the first row of bolts to the last.</summary>
        public double VertLength
        {
            get
            {
                double length = 0;
                for (int i = 1; i < nv; i++) length += IntermedDistRows[i];
                return length;
            }
        }
    }
}
