// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib), the members the skewed
// clip angle adds: a beam's reference axis handed back through the point and vector interfaces.
namespace AstSTEELAUTOMATIONLib
{
    public partial interface IBeam
    {
        void getRefAxisWCS(eProfRefAxis Axis, ref IPoint3d Point, ref IVector3d Direction);
    }

    public partial class StraightBeamClass
    {
        public void getRefAxisWCS(eProfRefAxis Axis, ref IPoint3d Point, ref IVector3d Direction)
        {
            Point3d point = null;
            Vector3d direction = null;
            getRefAxisWCS(Axis, ref point, ref direction);
            Point = point;
            Direction = direction;
        }
    }
}
