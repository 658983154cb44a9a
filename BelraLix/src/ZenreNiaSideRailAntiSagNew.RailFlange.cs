/*
 * Compares how far a rail lies along the Y axis from two points. CheckRailFlange measures the
 * Y-direction hit distance from a reference point, repeats this from that point shifted by dist
 * along Z, and checks whether the two distances match.
 */
using System;
using DSCGEOMCOMLib;
using AstSTEELAUTOMATIONLib;
using ASBaseLibrary;
using System.Windows.Forms;
using Point3d = DSCGEOMCOMLib.Point3d;
using Vector3d = DSCGEOMCOMLib.Vector3d;
using ZenreNiaSideRailAntiSag;

namespace BelraLix
{
    public partial class ZenreNiaSideRailAntiSagNew : SideAntiSagBase2, _ZenreNiaSideRailAntiSagNew
    {
        /// <summary>
        /// Example: distances of 50 and 52 differ by 2, which is below the default EPS of 3, so the
        /// result is true; distances of 50 and 60 give false.
        /// </summary>
        bool CheckRailFlange(CS3d thisCS, StraightBeam thisRail, Point3d refPoint, double dist, double EPS = 3)
        {
            double dist1, dist2;
            Point3d intPt = new Point3d();
            Axis thisAxis;
            Point3d newRefPt;
            Vector3d zOffset;
            newRefPt = new Point3d ();
            thisAxis = new Axis ();
            // Distance to Web
            thisAxis = new Axis(thisCS.YAxis, refPoint);
            thisAxis.IntersectWithBeam(thisRail, ref intPt, eBodyContext.kNormal, true, false);
            dist1 = refPoint.DistanceTo(intPt);
            newRefPt.setFrom(refPoint);
            zOffset = new Vector3d();
            // Normalizing first makes the shift exactly dist, whatever the length of the Z axis.
            zOffset.setFrom(thisCS.ZAxis);
            zOffset.Normalize();
            zOffset.Multiply(dist);
            newRefPt.Add(zOffset);
            thisAxis = new Axis(thisCS.YAxis, newRefPt);
            // This call reuses intPt, so dist1 has to be read before it runs.
            thisAxis.IntersectWithBeam(thisRail, ref intPt, eBodyContext.kNormal, true, false);
            dist2 = newRefPt.DistanceTo(intPt);
            if (Math.Abs(dist1 - dist2) < EPS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
