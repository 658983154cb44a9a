using AstSTEELAUTOMATIONLib;
using Point3d = DSCGEOMCOMLib.Point3d;
using Vector3d = DSCGEOMCOMLib.Vector3d;

namespace ASBaseLibrary
{
    /// <summary>A line given by a direction and a point on it, cast against beams.</summary>
    public class Axis
    {
        readonly Vector3d m_Direction;
        readonly Point3d m_Point;

        public Axis() : this(ConstructionHelpers.XAxis, ConstructionHelpers.ConstructPoint3d(0, 0, 0))
        {
        }

        public Axis(Vector3d Direction, Point3d Point)
        {
            m_Direction = ConstructionHelpers.ConstructVector3d(Direction);
            m_Point = ConstructionHelpers.ConstructPoint3d(Point);
        }

        public bool IntersectWithBeam(StraightBeam Beam, ref Point3d IntersectionPoint)
        {
            return IntersectWithBeam(Beam, ref IntersectionPoint, eBodyContext.kNormal, true, false);
        }

        /// <summary>
        /// Sets IntersectionPoint where the axis meets the beam's body in the given context and
        /// returns true, or returns false and leaves it as it was when they do not meet.
        /// ForwardOnly keeps to the axis direction from its point; Farthest takes the last
        /// crossing instead of the nearest.
        /// </summary>
        public bool IntersectWithBeam(StraightBeam Beam, ref Point3d IntersectionPoint, eBodyContext Context, bool ForwardOnly, bool Farthest)
        {
            var Line = ConstructionHelpers.ConstructLine3d(m_Point, ConstructionHelpers.ConstructPoint3d(m_Point.x + m_Direction.x, m_Point.y + m_Direction.y, m_Point.z + m_Direction.z));
            var Modeler = (IAstModeler)Beam.getAstModeler(Context);
            var Points = Modeler.intersectWithLine(Line);
            Point3d Found = null;
            double FoundDistance = 0;
            for (int i = 0; i < Points.Count; i++)
            {
                Point3d Candidate = Points[i];
                double Along = (Candidate.x - m_Point.x) * m_Direction.x + (Candidate.y - m_Point.y) * m_Direction.y + (Candidate.z - m_Point.z) * m_Direction.z;
                if (ForwardOnly && Along < -1e-9)
                    continue;
                double Distance = m_Point.DistanceTo(Candidate);
                if (Found == null || (Farthest ? Distance > FoundDistance : Distance < FoundDistance))
                {
                    Found = Candidate;
                    FoundDistance = Distance;
                }
            }
            if (Found == null)
                return false;
            if (IntersectionPoint == null)
                IntersectionPoint = ConstructionHelpers.ConstructPoint3d(Found);
            else
                IntersectionPoint.setFrom(Found);
            return true;
        }
    }
}
