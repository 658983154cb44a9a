// Stand-in for the host's COM geometry type library (DSCGEOMCOMLib), the members the joint-design
// modules add: planes, projections, angles and lines from a point and a direction, with the real
// arithmetic. The AstSTEELAUTOMATIONLib point and vector interfaces get the members the modules
// call on them, implemented by the same objects.
using System;
using System.Runtime.InteropServices;

namespace DSCGEOMCOMLib
{
    public partial interface Vector3d
    {
        bool IsParallelTo(Vector3d Other, double Tolerance);
    }

    public partial class Vector3dClass
    {
        /// <summary>Parallel either way: the unit vectors differ by less than the tolerance.</summary>
        public bool IsParallelTo(Vector3d Other, double Tolerance)
        {
            var a = Geom.Unit(this);
            var b = Geom.Unit(Other);
            double same = Math.Sqrt(Math.Pow(a.x - b.x, 2) + Math.Pow(a.y - b.y, 2) + Math.Pow(a.z - b.z, 2));
            double opposite = Math.Sqrt(Math.Pow(a.x + b.x, 2) + Math.Pow(a.y + b.y, 2) + Math.Pow(a.z + b.z, 2));
            return Math.Min(same, opposite) < Tolerance;
        }
        /// <summary>Removes the component along the plane's normal.</summary>
        public void Project(AstSTEELAUTOMATIONLib.IPlane Plane)
        {
            var n = Geom.Unit(((plane)Plane).Normal);
            double d = Geom.Dot(this, n);
            Create(x - d * n.x, y - d * n.y, z - d * n.z);
        }
        /// <summary>The angle to another vector, in radians.</summary>
        public double GetAngle(AstSTEELAUTOMATIONLib.IVector3d Other)
        {
            double cos = Geom.Dot(this, Other) / (Length * Other.Length);
            return Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }
    }

    public partial class Point3dClass
    {
        /// <summary>Moves the point along the direction onto the plane.</summary>
        public void Project(AstSTEELAUTOMATIONLib.IPlane Plane, AstSTEELAUTOMATIONLib.IVector3d Direction)
        {
            var p = (plane)Plane;
            double d = Geom.Dot(Direction, p.Normal);
            if (Math.Abs(d) < 1e-12) return;
            double t = Geom.Dot(Geom.Between(this, p.PointOnPlane), p.Normal) / d;
            Create(x + t * Direction.x, y + t * Direction.y, z + t * Direction.z);
        }
        /// <summary>The vector from the other point to this one.</summary>
        public AstSTEELAUTOMATIONLib.Vector3d Subtract(AstSTEELAUTOMATIONLib.IPoint3d Other)
        {
            return (AstSTEELAUTOMATIONLib.Vector3d)Geom.Between(Other, this);
        }
    }

    /// <summary>A plane through a point with a normal.</summary>
    [ComImport, Guid("6A1D0006-0000-4000-8000-000000000006"), CoClass(typeof(planeClass))]
    public partial interface plane : AstSTEELAUTOMATIONLib.IPlane
    {
        Point3d PointOnPlane { get; }
        Vector3d Normal { get; }
        void CreateFromPointAndNormal(Point3d Point, Vector3d Normal);
    }

    public partial class planeClass : plane
    {
        public Point3d PointOnPlane { get; private set; }
        public Vector3d Normal { get; private set; }
        public void CreateFromPointAndNormal(Point3d Point, Vector3d Normal)
        {
            PointOnPlane = Geom.Copy(Point);
            this.Normal = Geom.Unit(Normal);
        }
    }

    public partial interface Line3d
    {
        /// <summary>A line through the point along the vector (the point comes first).</summary>
        void CreateFromVectorAndPoint(Point3d Point, Vector3d Direction);
    }

    public partial class Line3dClass
    {
        public void CreateFromVectorAndPoint(Point3d Point, Vector3d Direction)
        {
            Origin = Geom.Copy(Point);
            this.Direction = Geom.Unit(Direction);
        }
    }
}

namespace AstSTEELAUTOMATIONLib
{
    public partial interface IPoint3d
    {
        void Project(IPlane Plane, IVector3d Direction);
        Vector3d Subtract(IPoint3d Other);
    }

    public partial interface IVector3d
    {
        void Project(IPlane Plane);
        double GetAngle(IVector3d Other);
    }
}
