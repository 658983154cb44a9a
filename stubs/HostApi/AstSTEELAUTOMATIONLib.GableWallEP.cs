// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib), the members the gable
// wall end plate module adds: a beam's cut systems given through out arguments, points and
// polygons projected square onto a plane, and the point array made with `new Point3dArray()`.
// Only called members are here.
using System.Runtime.InteropServices;

namespace AstSTEELAUTOMATIONLib
{
    [ComImport, Guid("6A1E0201-0000-4000-8000-000000000201"), CoClass(typeof(Point3dArrayClass))]
    public interface Point3dArray : IPoint3dArray { }
    public partial class Point3dArrayClass : Point3dArray { }

    public static class BeamCutExtensions
    {
        /// <summary>IBeam.getCutOuterCS as the gable wall module calls it, with out arguments.</summary>
        public static void getCutOuterCS(this IBeam beam, bool Outer, IBeam Other, out ICS3d FirstCS, out ICS3d SecondCS, out eBeamEnd FirstEnd, out eBeamEnd SecondEnd, bool Physical)
        {
            FirstCS = SecondCS = null;
            FirstEnd = SecondEnd = eBeamEnd.eStart;
            beam.getCutOuterCS(Outer, Other, ref FirstCS, ref SecondCS, ref FirstEnd, ref SecondEnd, Physical);
        }
    }

    public partial interface IPoint3d
    {
        void orthoProject(IPlane Plane);
    }

    public partial interface IAugPolygon3d
    {
        void orthoProject(IPlane Plane);
    }

    public partial class AugPolygon3dClass
    {
        public void orthoProject(IPlane Plane)
        {
            for (int i = 0; i < Points.Count; i++) Points[i] = DSCGEOMCOMLib.Square.Onto(Points[i], (DSCGEOMCOMLib.plane)Plane);
        }
    }
}

namespace DSCGEOMCOMLib
{
    internal static class Square
    {
        /// <summary>The point moved along the plane's normal onto the plane.</summary>
        public static Point3d Onto(Point3d p, plane Plane)
        {
            double d = Geom.Dot(Geom.Between(Plane.PointOnPlane, p), Plane.Normal);
            return Geom.Point(p.x - d * Plane.Normal.x, p.y - d * Plane.Normal.y, p.z - d * Plane.Normal.z);
        }
    }

    public partial class Point3dClass
    {
        public void orthoProject(AstSTEELAUTOMATIONLib.IPlane Plane) { setFrom(Square.Onto(this, (plane)Plane)); }
    }
}
