/*
 * Checks whether a straight rail is hit at nearly the same distance along a coordinate system's Y
 * axis from two probe points spaced along its Z axis, by casting an axis at the rail from each
 * point and comparing the distances.
 */
namespace WelleLin
{
	using System;

	using ASBaseLibrary;
	using AstSTEELAUTOMATIONLib;
	using DSCGEOMCOMLib;
	using Point3d = DSCGEOMCOMLib.Point3d;
	using Vector3d = DSCGEOMCOMLib.Vector3d;

	public partial class TalvedexSideRailAntiSag : SideAntiSagBase2, _TalvedexSideRailAntiSag
	{
		private bool CheckRailFlange(CS3d thisCS, StraightBeam thisRail, Point3d refPoint, double dist, double EPS = 3)
		{
			double d1, d2;
			Point3d intPt = new Point3dClass();
			Axis thisAxis;
			Point3d newRefPt;
			Vector3d thisVect = new Vector3dClass();
			newRefPt = new Point3dClass();
			thisAxis = new Axis();

			thisAxis = new Axis(thisCS.YAxis, refPoint);
			thisAxis.IntersectWithBeam(thisRail, ref intPt);
			d1 = refPoint.DistanceTo(intPt);

			// The second probe point is refPoint shifted dist along the normalized Z axis, so dist
			// 50 puts it 50 units away.
			newRefPt.setFrom(refPoint);
			thisVect.setFrom(thisCS.ZAxis);
			thisVect.Normalize();
			thisVect.Multiply(dist);
			newRefPt.Add(thisVect);

			thisAxis = new Axis(thisCS.YAxis, newRefPt);
			thisAxis.IntersectWithBeam(thisRail, ref intPt);
			d2 = newRefPt.DistanceTo(intPt);

			// Passes only if the two hit distances differ by less than EPS: d1 40 and d2 42 pass
			// with the default of 3, while 40 and 45 fail.
			if (Math.Abs(d1 - d2) < EPS) {
				return true;
			}
			return false;
		}
	}
}
