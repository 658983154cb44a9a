// Stand-in for the host's COM geometry type library (DSCGEOMCOMLib): points, vectors, lines,
// line segments and coordinate systems, doing the real arithmetic. Only the members the project
// calls are here. Each COM type is an interface with a CoClass, as an imported type library is
// shaped, so that both `new Point3d()` and `new Point3dClass()` compile.
using System;
using System.Runtime.InteropServices;

namespace DSCGEOMCOMLib
{
    [ComImport, Guid("6A1D0001-0000-4000-8000-000000000001"), CoClass(typeof(Point3dClass))]
    public interface Point3d
    {
        double x { get; set; }
        double y { get; set; }
        double z { get; set; }
        void Create(double X, double Y, double Z);
        void setFrom(Point3d Source);
        double DistanceTo(Point3d Other);
        void Add(Vector3d Offset);
    }

    public partial class Point3dClass : AstSTEELAUTOMATIONLib.Point3d
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        public void Create(double X, double Y, double Z) { x = X; y = Y; z = Z; }
        public void setFrom(Point3d Source) { Create(Source.x, Source.y, Source.z); }
        public double DistanceTo(Point3d Other)
        {
            double dx = Other.x - x, dy = Other.y - y, dz = Other.z - z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        public void Add(Vector3d Offset) { x += Offset.x; y += Offset.y; z += Offset.z; }
        public override string ToString() { return FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})"); }
    }

    [ComImport, Guid("6A1D0002-0000-4000-8000-000000000002"), CoClass(typeof(Vector3dClass))]
    public partial interface Vector3d
    {
        double x { get; set; }
        double y { get; set; }
        double z { get; set; }
        double Length { get; }
        void Create(double X, double Y, double Z);
        void setFrom(Vector3d Source);
        void Normalize();
        void Multiply(double Factor);
    }

    public partial class Vector3dClass : AstSTEELAUTOMATIONLib.Vector3d
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        public double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }
        public void Create(double X, double Y, double Z) { x = X; y = Y; z = Z; }
        public void setFrom(Vector3d Source) { Create(Source.x, Source.y, Source.z); }
        public void Normalize()
        {
            double length = Length;
            if (length > 0) Multiply(1 / length);
        }
        public void Multiply(double Factor) { x *= Factor; y *= Factor; z *= Factor; }
        public override string ToString() { return FormattableString.Invariant($"[{x:0.###}, {y:0.###}, {z:0.###}]"); }
    }

    /// <summary>An unbounded line: a point on it and its direction.</summary>
    [ComImport, Guid("6A1D0003-0000-4000-8000-000000000003"), CoClass(typeof(Line3dClass))]
    public partial interface Line3d : AstSTEELAUTOMATIONLib.ILine3d
    {
        Point3d Origin { get; }
        Vector3d Direction { get; }
        void CreateFromPoints(Point3d StartPoint, Point3d EndPoint);
    }

    public partial class Line3dClass : Line3d
    {
        public Point3d Origin { get; private set; }
        public Vector3d Direction { get; private set; }
        public void CreateFromPoints(Point3d StartPoint, Point3d EndPoint)
        {
            Origin = Geom.Copy(StartPoint);
            Direction = Geom.Between(StartPoint, EndPoint);
            Direction.Normalize();
        }
        public override string ToString() { return "line through " + Origin + " along " + Direction; }
    }

    /// <summary>A bounded segment between two points.</summary>
    [ComImport, Guid("6A1D0004-0000-4000-8000-000000000004"), CoClass(typeof(LineSeg3dClass))]
    public interface LineSeg3d
    {
        Point3d StartPoint { get; }
        Point3d EndPoint { get; }
        double Length { get; }
    }

    public class LineSeg3dClass : LineSeg3d
    {
        public Point3d StartPoint { get; private set; }
        public Point3d EndPoint { get; private set; }
        public double Length { get { return StartPoint.DistanceTo(EndPoint); } }
        // Reached late-bound by name only.
        public void CreateFromPoints_2(Point3d Start, Point3d End)
        {
            StartPoint = Geom.Copy(Start);
            EndPoint = Geom.Copy(End);
        }
        public override string ToString() { return "segment " + StartPoint + " - " + EndPoint; }
    }

    /// <summary>A coordinate system: an origin and three axes.</summary>
    [ComImport, Guid("6A1D0005-0000-4000-8000-000000000005"), CoClass(typeof(CS3dClass))]
    public interface CS3d
    {
        Point3d Origin { get; }
        Vector3d XAxis { get; }
        Vector3d YAxis { get; }
        Vector3d ZAxis { get; }
    }

    public partial class CS3dClass : CS3d
    {
        public Point3d Origin { get; set; } = Geom.Point(0, 0, 0);
        public Vector3d XAxis { get; set; } = Geom.Vector(1, 0, 0);
        public Vector3d YAxis { get; set; } = Geom.Vector(0, 1, 0);
        public Vector3d ZAxis { get; set; } = Geom.Vector(0, 0, 1);
    }

    /// <summary>Vector arithmetic the stand-in shares between its types.</summary>
    public static class Geom
    {
        public static Point3d Point(double x, double y, double z) { var p = new Point3dClass(); p.Create(x, y, z); return p; }
        public static Vector3d Vector(double x, double y, double z) { var v = new Vector3dClass(); v.Create(x, y, z); return v; }
        public static Point3d Copy(Point3d p) { return Point(p.x, p.y, p.z); }
        public static Vector3d Between(Point3d from, Point3d to) { return Vector(to.x - from.x, to.y - from.y, to.z - from.z); }
        public static double Dot(Vector3d a, Vector3d b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3d Cross(Vector3d a, Vector3d b)
        {
            return Vector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
        public static Vector3d Unit(Vector3d v) { var u = Vector(v.x, v.y, v.z); u.Normalize(); return u; }
        public static Point3d Along(Point3d p, Vector3d v, double t) { return Point(p.x + v.x * t, p.y + v.y * t, p.z + v.z * t); }
    }
}
