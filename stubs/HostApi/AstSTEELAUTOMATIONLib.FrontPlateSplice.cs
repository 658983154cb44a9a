// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib), the members the
// front-plate splice module adds: a beam's systems at its ends and its connected end, the matrix
// of a coordinate system, and a section's outer outline as a polygon that can be moved by such
// matrices and measured. The real arithmetic; a stand-in beam's system line is its physical axis.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Geom = DSCGEOMCOMLib.Geom;

namespace AstSTEELAUTOMATIONLib
{
    /// <summary>A 4x4 transformation: a rotation (rows 0-2, columns 0-2) and a translation (column 3).</summary>
    [ComImport, Guid("6A1E0201-0000-4000-8000-000000000201"), CoClass(typeof(Matrix3dClass))]
    public interface IMatrix3d
    {
        double get_Element(int Row, int Column);
    }

    public class Matrix3dClass : IMatrix3d
    {
        readonly double[,] m = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        /// <summary>The matrix taking a system's local coordinates to the coordinates it is given in.</summary>
        public Matrix3dClass(DSCGEOMCOMLib.Vector3d X, DSCGEOMCOMLib.Vector3d Y, DSCGEOMCOMLib.Vector3d Z, DSCGEOMCOMLib.Point3d Origin)
        {
            var columns = new[] { new[] { X.x, X.y, X.z }, new[] { Y.x, Y.y, Y.z }, new[] { Z.x, Z.y, Z.z }, new[] { Origin.x, Origin.y, Origin.z } };
            for (int column = 0; column < 4; column++)
                for (int row = 0; row < 3; row++)
                    m[row, column] = columns[column][row];
        }

        public double get_Element(int Row, int Column) { return m[Row, Column]; }
    }

    /// <summary>A closed polygon of points.</summary>
    [ComImport, Guid("6A1E0202-0000-4000-8000-000000000202"), CoClass(typeof(ProfilePolygonClass))]
    public interface IAugPolygon3d
    {
        void TransformBy(IMatrix3d Matrix);
        double Perimeter { get; }
    }

    public class ProfilePolygonClass : IAugPolygon3d
    {
        public readonly List<DSCGEOMCOMLib.Point3d> Vertices = new List<DSCGEOMCOMLib.Point3d>();

        public void TransformBy(IMatrix3d Matrix)
        {
            foreach (var p in Vertices)
            {
                double[] q = new double[3];
                for (int row = 0; row < 3; row++)
                    q[row] = Matrix.get_Element(row, 0) * p.x + Matrix.get_Element(row, 1) * p.y + Matrix.get_Element(row, 2) * p.z + Matrix.get_Element(row, 3);
                p.Create(q[0], q[1], q[2]);
            }
        }

        public double Perimeter
        {
            get
            {
                double length = 0;
                for (int i = 0; i < Vertices.Count; i++)
                    length += Vertices[i].DistanceTo(Vertices[(i + 1) % Vertices.Count]);
                return length;
            }
        }
    }

    public partial interface ICS3d
    {
        IMatrix3d Matrix3d { get; }
    }

    public partial class CS3dClass
    {
        public IMatrix3d Matrix3d { get { return new Matrix3dClass(XAxis, YAxis, ZAxis, Origin); } }
    }

    public partial interface IProfType
    {
        /// <summary>The section's outer outline in its own plane: x across the width, y up the height, centred.</summary>
        IAugPolygon3d getOuterAugPolygon(bool WithHoles, double Tolerance, bool Simplified, bool Closed);
    }

    public partial interface IBeam
    {
        ICS3d get_PhysicalCSAt(eBeamEnd End);
        /// <summary>The matrix taking a section drawn in XY (getOuterAugPolygon) into the beam's system at its start: x across, y up, z along.</summary>
        IMatrix3d getMatSysAsXY2Sys();
        /// <summary>The offset from the beam's system line to its physical axis.</summary>
        Vector3d GetCurrentSys2Phys3dOffset();
        /// <summary>The end of this beam nearer the other beam's axis.</summary>
        eBeamEnd getConnectedEnd(IBeam Other);
        void getCutMiterCS(int End, IBeam Other, ref ICS3d CS, ref ICS3d OtherCS, ref eBeamEnd BeamEnd, ref eBeamEnd OtherEnd);
        ICS3d getSysCSMid();
    }

    public partial class StraightBeamClass
    {
        public ICS3d get_PhysicalCSAt(eBeamEnd End) { return End == eBeamEnd.eStart ? PhysicalCSStart : PhysicalCSEnd; }

        public IMatrix3d getMatSysAsXY2Sys()
        {
            // The physical Z axis runs down the web, so the section's y (up) is -Z; x is -Y to keep the system right-handed.
            return new Matrix3dClass(Geom.Vector(0, -1, 0), Geom.Vector(0, 0, -1), Geom.Vector(1, 0, 0), Geom.Point(0, 0, 0));
        }

        public Vector3d GetCurrentSys2Phys3dOffset() { return (Vector3d)Geom.Vector(0, 0, 0); }

        public eBeamEnd getConnectedEnd(IBeam Other)
        {
            var other = (StraightBeamClass)Other;
            return other.DistanceToAxis(End) < other.DistanceToAxis(Start) ? eBeamEnd.eBeamEnd_2 : eBeamEnd.eStart;
        }

        /// <summary>The systems at this beam's given end and at the other beam's end nearer this one.</summary>
        public void getCutMiterCS(int End, IBeam Other, ref ICS3d CS, ref ICS3d OtherCS, ref eBeamEnd BeamEnd, ref eBeamEnd OtherEnd)
        {
            BeamEnd = (eBeamEnd)End;
            CS = get_PhysicalCSAt(BeamEnd);
            OtherEnd = Other.getConnectedEnd(this);
            OtherCS = Other.get_PhysicalCSAt(OtherEnd);
        }

        public ICS3d getSysCSMid() { return PhysicalCSMid; }
    }
}

namespace DSCPROFILESACCESSCOMLib
{
    public partial class ProfTypeClass
    {
        /// <summary>An angle's L outline (legs along +x and +y from the heel), else an I section's outline.</summary>
        public AstSTEELAUTOMATIONLib.IAugPolygon3d getOuterAugPolygon(bool WithHoles, double Tolerance, bool Simplified, bool Closed)
        {
            double h = data[0], w = data[1], tw = data[2], tf = data[3];
            double[] xy = Name.StartsWith("L")
                ? new[] { 0, 0, w, 0, w, tf, tw, tf, tw, h, 0, h }
                : new[] { -w / 2, -h / 2, w / 2, -h / 2, w / 2, -h / 2 + tf, tw / 2, -h / 2 + tf, tw / 2, h / 2 - tf, w / 2, h / 2 - tf,
                    w / 2, h / 2, -w / 2, h / 2, -w / 2, h / 2 - tf, -tw / 2, h / 2 - tf, -tw / 2, -h / 2 + tf, -w / 2, -h / 2 + tf };
            var polygon = new AstSTEELAUTOMATIONLib.ProfilePolygonClass();
            for (int i = 0; i < xy.Length; i += 2)
                polygon.Vertices.Add(DSCGEOMCOMLib.Geom.Point(xy[i], xy[i + 1], 0));
            return polygon;
        }
    }
}
