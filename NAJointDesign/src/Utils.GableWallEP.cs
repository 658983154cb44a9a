using System;
using AstSTEELAUTOMATIONLib;
using Geom = DSCGEOMCOMLib.Geom;

namespace NAJointDesign
{
    /// <summary>What the gable wall end plate adds: the plate's system on the rafter and the forces across and along it.</summary>
    public static partial class Utils
    {
        /// <summary>
        /// The shear and axial force on a plate lying on the rafter's face that the beam meets: P
        /// (tension positive, along the beam) and V (down the beam's web) give P_proj across the
        /// face (tension positive) and V_proj, their resultant in the face.
        /// </summary>
        public static void getCombinedForcesForGableWallEP(IBeam beam, IBeam rafter, double dfV, double dfP, out double dfV_proj, out double dfP_proj)
        {
            getCombinedForcesDataAtMain(rafter, beam, null, dfP, dfV, 0, 0, out dfP_proj, out dfV_proj, out _, out _, out _, out _);
            dfV_proj = Math.Sqrt(Math.Max(0, dfP * dfP + dfV * dfV - dfP_proj * dfP_proj));
        }

        /// <summary>
        /// The system at the beam's top, the end on the rafter: origin on the beam's axis there, X
        /// across the rafter's face towards the rafter, Y the beam's Y axis and Z its Z axis laid
        /// into that face.
        /// </summary>
        public static void getCoordSystemForTopOfSecondary(IBeam rafter, IBeam beam, out DSCGEOMCOMLib.CS3d cs)
        {
            getSecondaryEnd(rafter, beam, out var end, out var axis);
            var xm = rafter.PhysicalCSMid.XAxis;
            double along = Geom.Dot(axis, xm);
            var x = Geom.Unit(Geom.Vector(along * xm.x - axis.x, along * xm.y - axis.y, along * xm.z - axis.z));
            DSCGEOMCOMLib.Vector3d y = beam.PhysicalCSMid.YAxis;
            double across = Geom.Dot(y, x);
            y = Geom.Unit(Geom.Vector(y.x - across * x.x, y.y - across * x.y, y.z - across * x.z));
            cs = new DSCGEOMCOMLib.CS3dClass { Origin = end, XAxis = x, YAxis = y, ZAxis = Geom.Cross(x, y) };
        }
    }
}
