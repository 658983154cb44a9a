// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib), the members the single
// side end plate module adds: planes and lines made through the I-interfaces, vector products,
// coordinate systems that are set, turned and given as matrices, a beam's system at an end, and a
// section's outline polygon with its perimeter and area. Only called members are here.
using System;
using System.Collections.Generic;
using Geom = DSCGEOMCOMLib.Geom;

namespace AstSTEELAUTOMATIONLib
{
    public partial interface IPlane
    {
        IPoint3d PointOnPlane { get; }
        void CreateFromPointAndNormal(IPoint3d Point, IVector3d Normal);
    }

    public partial interface ILine3d
    {
        void CreateFromVectorAndPoint(IPoint3d Point, IVector3d Direction);
    }

    public partial interface IPoint3dArray
    {
        void Add(IPoint3d Point);
    }

    public partial class Point3dArrayClass
    {
        void IPoint3dArray.Add(IPoint3d Point) { Add((Point3d)Point); }
    }

    public partial interface IVector3d
    {
        bool IsParallelWith(DSCGEOMCOMLib.Vector3d Other);
        IVector3d CrossProduct(IVector3d Other);
    }

    /// <summary>A plate's two faces (not given by the stand-in's created objects).</summary>
    public partial interface IPlate
    {
        void getUpperAndLowerPlane(ref IPlane Upper, ref IPlane Lower);
    }

    /// <summary>A rigid transformation: the rotation's rows and the translation.</summary>
    public partial interface IMatrix3d
    {
        DSCGEOMCOMLib.Point3d Apply(DSCGEOMCOMLib.Point3d Point);
    }

    public class Matrix3dClass : IMatrix3d
    {
        readonly double[,] m = new double[3, 4];

        /// <summary>The matrix taking a system's local coordinates to the world's.</summary>
        public Matrix3dClass(DSCGEOMCOMLib.Point3d Origin, DSCGEOMCOMLib.Vector3d X, DSCGEOMCOMLib.Vector3d Y, DSCGEOMCOMLib.Vector3d Z)
        {
            var axes = new[] { X, Y, Z };
            for (int j = 0; j < 3; j++)
            {
                m[0, j] = axes[j].x; m[1, j] = axes[j].y; m[2, j] = axes[j].z;
            }
            m[0, 3] = Origin.x; m[1, 3] = Origin.y; m[2, 3] = Origin.z;
        }

        public DSCGEOMCOMLib.Point3d Apply(DSCGEOMCOMLib.Point3d p)
        {
            return Geom.Point(m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3],
                m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3],
                m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3]);
        }
    }

    public partial interface ICS3d
    {
        IMatrix3d Matrix3d { get; }
        void RotateCSAroundZ(double Angle);
    }

    public partial class CS3dClass
    {
        public IMatrix3d Matrix3d { get { return new Matrix3dClass(origin, XAxis, YAxis, ZAxis); } }
        /// <summary>Turns X and Y about Z by the angle (radians).</summary>
        public void RotateCSAroundZ(double Angle)
        {
            DSCGEOMCOMLib.Vector3d x0 = XAxis, y0 = YAxis;
            double c = Math.Cos(Angle), s = Math.Sin(Angle);
            x = Geom.Vector(c * x0.x + s * y0.x, c * x0.y + s * y0.y, c * x0.z + s * y0.z);
            y = Geom.Vector(c * y0.x - s * x0.x, c * y0.y - s * x0.y, c * y0.z - s * x0.z);
        }
    }

    /// <summary>A closed polygon in space.</summary>
    public partial interface IAugPolygon3d
    {
        double Perimeter { get; }
        double Area { get; }
        void TransformBy(IMatrix3d Matrix);
    }

    public partial class AugPolygon3dClass : IAugPolygon3d
    {
        public readonly List<DSCGEOMCOMLib.Point3d> Points = new List<DSCGEOMCOMLib.Point3d>();

        public double Perimeter
        {
            get
            {
                double length = 0;
                for (int i = 0; i < Points.Count; i++) length += Points[i].DistanceTo(Points[(i + 1) % Points.Count]);
                return length;
            }
        }

        /// <summary>Half the length of the sum of the edges' cross products (the polygon is plane).</summary>
        public double Area
        {
            get
            {
                var sum = Geom.Vector(0, 0, 0);
                for (int i = 0; i < Points.Count; i++)
                {
                    var c = Geom.Cross(Geom.Between(Geom.Point(0, 0, 0), Points[i]), Geom.Between(Geom.Point(0, 0, 0), Points[(i + 1) % Points.Count]));
                    sum = Geom.Vector(sum.x + c.x, sum.y + c.y, sum.z + c.z);
                }
                return sum.Length / 2;
            }
        }

        public void TransformBy(IMatrix3d Matrix)
        {
            for (int i = 0; i < Points.Count; i++) Points[i] = Matrix.Apply(Points[i]);
        }
    }

    public partial interface IProfType
    {
        /// <summary>The section's outline in the XY plane (X across the width, Y up the height, centred).</summary>
        IAugPolygon3d getOuterAugPolygon(bool WithHoles, double Tolerance, bool Simplified, bool Outer);
    }

    public partial interface IBeam
    {
        ICS3d get_PhysicalCSAt(eBeamEnd End);
        /// <summary>The matrix taking a section drawn in the XY plane to the beam's start system.</summary>
        IMatrix3d getMatSysAsXY2Sys();
    }

    public partial class StraightBeamClass
    {
        /// <summary>A cut face's system at one end: origin on the axis, Z its outward normal (out of the beam), X down the web.</summary>
        ICS3d CutCS(bool atEnd)
        {
            ICS3d cs = atEnd ? PhysicalCSEnd : PhysicalCSStart;
            var outward = cs.XAxis;
            if (!atEnd) outward.Multiply(-1);
            return new CS3dClass(cs.Origin, cs.ZAxis, Geom.Cross(outward, cs.ZAxis), outward);
        }

        public ICS3d get_PhysicalCSAt(eBeamEnd End) { return End == eBeamEnd.BEAM_END ? PhysicalCSEnd : PhysicalCSStart; }

        // The section's X runs along the system's Y (across), its Y up the web, against Z.
        public IMatrix3d getMatSysAsXY2Sys() { return new Matrix3dClass(Geom.Point(0, 0, 0), Geom.Vector(0, 1, 0), Geom.Vector(0, 0, -1), Geom.Vector(1, 0, 0)); }

    }
}

namespace DSCGEOMCOMLib
{
    public partial interface plane
    {
        /// <summary>The distance of the point from the plane.</summary>
        double get_DistanceTo(Point3d Point);
    }

    public partial class planeClass : AstSTEELAUTOMATIONLib.IPlane
    {
        public double get_DistanceTo(Point3d Point) { return Math.Abs(Geom.Dot(Geom.Between(PointOnPlane, Point), Normal)); }
        AstSTEELAUTOMATIONLib.IPoint3d AstSTEELAUTOMATIONLib.IPlane.PointOnPlane { get { return (AstSTEELAUTOMATIONLib.IPoint3d)Geom.Copy(PointOnPlane); } }
        void AstSTEELAUTOMATIONLib.IPlane.CreateFromPointAndNormal(AstSTEELAUTOMATIONLib.IPoint3d Point, AstSTEELAUTOMATIONLib.IVector3d Normal) { CreateFromPointAndNormal(Point, Normal); }
    }

    public partial class Line3dClass
    {
        void AstSTEELAUTOMATIONLib.ILine3d.CreateFromVectorAndPoint(AstSTEELAUTOMATIONLib.IPoint3d Point, AstSTEELAUTOMATIONLib.IVector3d Direction) { CreateFromVectorAndPoint(Point, Direction); }
    }

    public partial class Vector3dClass
    {
        public bool IsParallelWith(Vector3d Other) { return IsParallelTo(Other, 1e-6); }
        public AstSTEELAUTOMATIONLib.IVector3d CrossProduct(AstSTEELAUTOMATIONLib.IVector3d Other) { return (AstSTEELAUTOMATIONLib.IVector3d)Geom.Cross(this, Other); }
    }

    /// <summary>A system made by the module and set axis by axis; it serves the automation library's interface too.</summary>
    public partial class CS3dClass : AstSTEELAUTOMATIONLib.ICS3d
    {
        AstSTEELAUTOMATIONLib.Point3d AstSTEELAUTOMATIONLib.ICS3d.Origin { get { return (AstSTEELAUTOMATIONLib.Point3d)Geom.Copy(Origin); } set { Origin = Geom.Copy(value); } }
        AstSTEELAUTOMATIONLib.Vector3d AstSTEELAUTOMATIONLib.ICS3d.XAxis { get { return (AstSTEELAUTOMATIONLib.Vector3d)Geom.Unit(XAxis); } set { XAxis = Geom.Unit(value); } }
        AstSTEELAUTOMATIONLib.Vector3d AstSTEELAUTOMATIONLib.ICS3d.YAxis { get { return (AstSTEELAUTOMATIONLib.Vector3d)Geom.Unit(YAxis); } set { YAxis = Geom.Unit(value); } }
        AstSTEELAUTOMATIONLib.Vector3d AstSTEELAUTOMATIONLib.ICS3d.ZAxis { get { return (AstSTEELAUTOMATIONLib.Vector3d)Geom.Unit(ZAxis); } set { ZAxis = Geom.Unit(value); } }
        AstSTEELAUTOMATIONLib.IMatrix3d AstSTEELAUTOMATIONLib.ICS3d.Matrix3d { get { return new AstSTEELAUTOMATIONLib.Matrix3dClass(Origin, XAxis, YAxis, ZAxis); } }
        /// <summary>Turns X and Y about Z by the angle (radians).</summary>
        void AstSTEELAUTOMATIONLib.ICS3d.RotateCSAroundZ(double Angle)
        {
            Vector3d x0 = XAxis, y0 = YAxis;
            double c = Math.Cos(Angle), s = Math.Sin(Angle);
            XAxis = Geom.Vector(c * x0.x + s * y0.x, c * x0.y + s * y0.y, c * x0.z + s * y0.z);
            YAxis = Geom.Vector(c * y0.x - s * x0.x, c * y0.y - s * x0.y, c * y0.z - s * x0.z);
        }
    }
}

namespace DSCPROFILESACCESSCOMLib
{
    public partial class ProfTypeClass
    {
        /// <summary>An I section's outline with its four root fillets (as 8-sided arcs), or an angle's two legs.</summary>
        public AstSTEELAUTOMATIONLib.IAugPolygon3d getOuterAugPolygon(bool WithHoles, double Tolerance, bool Simplified, bool Outer)
        {
            double H = data[0], W = data[1], tw = data[2], tf = data[3], r = data[4];
            var polygon = new AstSTEELAUTOMATIONLib.AugPolygon3dClass();
            void Add(double u, double v) { polygon.Points.Add(DSCGEOMCOMLib.Geom.Point(u, v, 0)); }
            void Arc(double cu, double cv, double from, double to)
            {
                for (int i = 0; i <= 8; i++)
                {
                    double a = (from + (to - from) * i / 8) * Math.PI / 180;
                    Add(cu + r * Math.Cos(a), cv + r * Math.Sin(a));
                }
            }
            if (Name.StartsWith("L"))
            {
                Add(0, 0); Add(W, 0); Add(W, tf); Add(tw, tf); Add(tw, H); Add(0, H);
                return polygon;
            }
            Add(-W / 2, -H / 2); Add(W / 2, -H / 2); Add(W / 2, -H / 2 + tf);
            Arc(tw / 2 + r, -H / 2 + tf + r, 270, 180);
            Arc(tw / 2 + r, H / 2 - tf - r, 180, 90);
            Add(W / 2, H / 2 - tf); Add(W / 2, H / 2); Add(-W / 2, H / 2); Add(-W / 2, H / 2 - tf);
            Arc(-tw / 2 - r, H / 2 - tf - r, 90, 0);
            Arc(-tw / 2 - r, -H / 2 + tf + r, 0, -90);
            Add(-W / 2, -H / 2 + tf);
            return polygon;
        }
    }
}
