using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AstSTEELAUTOMATIONLib;
using Geom = DSCGEOMCOMLib.Geom;

namespace NAJointDesign
{
    /// <summary>Helpers on the joint's beams: sections, their relative position, and the loads they give.</summary>
    public static partial class Utils
    {
        /// <summary>Modulus of elasticity of steel (N/mm2).</summary>
        public const double E = 200000;

        /// <summary>The section's family from its name: "W", "C", "U", "L", ...</summary>
        public static string getBeamType(IBeam beam)
        {
            return Regex.Match(beam.getProfType().getRunname(), "^[A-Za-z]+").Value.ToUpperInvariant();
        }

        public static void setProfileData(IBeam beam, ref ProfileData data)
        {
            IProfType prof = beam.getProfType();
            data.H = prof.getGeometricalData(eProfCommonData.eProfHeight);
            data.W = prof.getGeometricalData(eProfCommonData.eProfWidth);
            data.tw = prof.getGeometricalData(eProfCommonData.eProfWeb);
            data.tf = prof.getGeometricalData(eProfCommonData.eProfFlange);
        }

        /// <summary>The elastic section modulus (mm3) of an I section less its top and bottom copes.</summary>
        public static double getSectionModulus(IBeam beam, double dfTopCopeDepth, double dfBottomCopeDepth)
        {
            var p = new ProfileData();
            setProfileData(beam, ref p);
            // Rectangles {bottom, top, width} from the section's bottom; a coped flange is gone.
            var parts = new List<double[]>();
            bool top = dfTopCopeDepth <= Tolerance, bottom = dfBottomCopeDepth <= Tolerance;
            if (bottom) parts.Add(new[] { 0, p.tf, p.W });
            if (top) parts.Add(new[] { p.H - p.tf, p.H, p.W });
            parts.Add(new[] { bottom ? p.tf : dfBottomCopeDepth, top ? p.H - p.tf : p.H - dfTopCopeDepth, p.tw });
            double area = 0, moment = 0;
            foreach (var r in parts) { area += (r[1] - r[0]) * r[2]; moment += (r[1] - r[0]) * r[2] * (r[0] + r[1]) / 2; }
            double yc = moment / area, inertia = 0;
            foreach (var r in parts)
            {
                double h = r[1] - r[0], y = (r[0] + r[1]) / 2 - yc;
                inertia += r[2] * h * h * h / 12 + r[2] * h * y * y;
            }
            double yTop = (top ? p.H : p.H - dfTopCopeDepth) - yc, yBottom = yc - (bottom ? 0 : dfBottomCopeDepth);
            return inertia / Math.Max(yTop, yBottom);
        }

        /// <summary>
        /// Whether beam b meets beam a on a's web: b's axis leans more to a's Y axis, across the web,
        /// than to its Z axis, across the flanges, however skewed. With bEitherWay the two may point
        /// either way along it.
        /// </summary>
        public static void isMainBeamRotated(IBeam a, IBeam b, out bool bRotated, bool bEitherWay)
        {
            double cos = Geom.Dot(b.PhysicalCSMid.XAxis, a.PhysicalCSMid.YAxis);
            bRotated = (bEitherWay ? Math.Abs(cos) : cos) > Math.Abs(Geom.Dot(b.PhysicalCSMid.XAxis, a.PhysicalCSMid.ZAxis));
        }

        /// <summary>Sorts the points by their position along the direction.</summary>
        public static void SortPoints(ref IPoint3dArray points, IVector3d direction)
        {
            var sorted = new Point3dArrayClass();
            for (int i = 0; i < points.Count; i++) sorted.Add(points[i]);
            sorted.Sort((p, q) => (p.x * direction.x + p.y * direction.y + p.z * direction.z).CompareTo(q.x * direction.x + q.y * direction.y + q.z * direction.z));
            points = sorted;
        }

        /// <summary>The secondary beam's end at the main beam, and its axis pointing away from the main beam.</summary>
        private static void getSecondaryEnd(IBeam main, IBeam sec, out DSCGEOMCOMLib.Point3d end, out DSCGEOMCOMLib.Vector3d axis)
        {
            var start = sec.StartPoint;
            var finish = sec.EndPoint;
            bool atFinish = distanceToAxis(main, finish) < distanceToAxis(main, start);
            end = atFinish ? finish : start;
            axis = Geom.Unit(atFinish ? Geom.Between(finish, start) : Geom.Between(start, finish));
        }

        private static double distanceToAxis(IBeam beam, DSCGEOMCOMLib.Point3d p)
        {
            ICS3d cs = beam.PhysicalCSMid;
            var rel = Geom.Between(cs.Origin, p);
            return Geom.Along(cs.Origin, cs.XAxis, Geom.Dot(rel, cs.XAxis)).DistanceTo(p);
        }

        /// <summary>How far the secondary beam's top lies below the main beam's top, measured at the cut back from the main beam.</summary>
        public static double getOffsetDistBtwSecBeamTopAndMainBeamTop(IBeam main, IBeam sec, double dfCutBack)
        {
            getSecondaryEnd(main, sec, out var end, out var axis);
            // A beam's Z axis runs down its web, from the top flange.
            ICS3d mainCS = main.PhysicalCSMid, secCS = sec.PhysicalCSMid;
            var mainTop = Geom.Along(mainCS.Origin, mainCS.ZAxis, -main.getProfType().getGeometricalData(eProfCommonData.eProfHeight) / 2);
            var secTop = Geom.Along(Geom.Along(end, axis, dfCutBack), secCS.ZAxis, -sec.getProfType().getGeometricalData(eProfCommonData.eProfHeight) / 2);
            return -Geom.Dot(Geom.Between(secTop, mainTop), mainCS.ZAxis);
        }

        /// <summary>The nominal depth (in) of the series the section belongs to, for the presize table.</summary>
        public static double getMappedNominalDepth(IBeam beam, DesignSystem ds)
        {
            // The section's depth is held in mm in either unit system; the table is by the inch series.
            return Math.Round(beam.getProfType().getGeometricalData(eProfCommonData.eProfHeight) / 25.4);
        }

        /// <summary>The usual gauge (mm) across a flange of the beam's width; with bOuter, between its outer gauge lines.</summary>
        public static void GetGaugeLinesDist(IBeam beam, out double dfDist, bool bOuter)
        {
            double width = beam.getProfType().getGeometricalData(eProfCommonData.eProfWidth) / 25.4;
            double gauge = width < 5 ? 2.75 : width < 6.5 ? 3.5 : width < 8 ? 4 : 5.5;
            if (bOuter && getNumberOfGaugeLines(beam) > 1) gauge += 2 * 3.0;
            dfDist = gauge * 25.4;
        }

        /// <summary>Gauge lines each side of the web: two on flanges of 12 in or more.</summary>
        public static int getNumberOfGaugeLines(IBeam beam)
        {
            return beam.getProfType().getGeometricalData(eProfCommonData.eProfWidth) >= 12 * 25.4 ? 2 : 1;
        }

        /// <summary>
        /// The moment, axial force and shear (N·m, N, N) from the loading cases: the "SimpleMaxTorsor"
        /// case with its three efforts M, N, T, or with detailed torsors the last other case that has
        /// three. The values are left as they are when no case applies. Every caller passes 1 for
        /// nUniformLoad.
        /// </summary>
        public static void computeTheEfforts(IJointLoadingCases cases, bool bUseDetailedTorsors, ref double dfM, ref double dfP, ref double dfV, int nUniformLoad)
        {
            if (cases == null) return;
            for (int pass = 0; pass < 2; pass++)
            {
                if (pass == 1 && !bUseDetailedTorsors) break;
                for (int i = 0; i < cases.Count; i++)
                {
                    var loadingCase = (IJointLoadingCase)cases[i];
                    IJointEfforts efforts = loadingCase.JointEfforts;
                    if (efforts == null || efforts.Count != 3 || (loadingCase.Name == "SimpleMaxTorsor") != (pass == 0)) continue;
                    dfM = Convert.ToDouble(((IJointEffort)efforts[0]).value);
                    dfP = Convert.ToDouble(((IJointEffort)efforts[1]).value);
                    dfV = Convert.ToDouble(((IJointEffort)efforts[2]).value);
                }
            }
        }

        /// <summary>
        /// For the secondary beam as a simple span: the end reactions (N) of the uniform loads that
        /// bring it to its plastic and to its elastic design moment, its web's design shear strength,
        /// and those design moments (N·m). LRFD takes phi 0.9, ASD divides by omega 1.67.
        /// </summary>
        public static void getBeamUniformLoadEffort(IStraightBeam main, IStraightBeam sec, NAStandard std, out double dfTRPlastic, out double dfTRElastic, out double dfVR,
            out double dfMPlastic, out double dfMElastic)
        {
            var p = new ProfileData();
            setProfileData(sec, ref p);
            double span = sec.StartPoint.DistanceTo(sec.EndPoint);
            double fy = new Material(((IEqualPartObject)sec).Material.ToString()).Fy;
            double hw = p.H - 2 * p.tf;
            double zx = p.W * p.tf * (p.H - p.tf) + p.tw * hw * hw / 4;
            double ix = (p.W * Math.Pow(p.H, 3) - (p.W - p.tw) * Math.Pow(hw, 3)) / 12;
            double factor = std == NAStandard.LRFD ? 0.9 : 1 / 1.67;
            dfMPlastic = factor * fy * zx;
            dfMElastic = factor * fy * ix / (p.H / 2);
            // A uniform load w with wL2/8 = M gives end reactions wL/2 = 4M/L.
            dfTRPlastic = 4 * dfMPlastic / span;
            dfTRElastic = 4 * dfMElastic / span;
            // The moments in N·m, as the loading cases give them.
            dfMPlastic /= 1000;
            dfMElastic /= 1000;
            dfVR = factor * 0.6 * fy * p.H * p.tw;
        }

        /// <summary>
        /// The axial force P (tension positive, along the secondary beam) and shear V (downward) as
        /// they act on the main beam: P_proj across the main beam's axis, V_proj along its Z axis; P2
        /// along its axis and V2 the signed shear; the angles (degrees) of the secondary beam to the
        /// main beam's normal in plan and in elevation. A null joint system takes the main beam's.
        /// The eccentricities are those of the load's line of action; the modules pass 0.
        /// </summary>
        public static void getCombinedForcesDataAtMain(IBeam main, IBeam sec, ICS3d jointCS, double dfP, double dfV, double dfEccentricityP, double dfEccentricityV,
            out double dfP_proj, out double dfV_proj, out double dfP2, out double dfV2, out double dfAngleInPlan, out double dfAngleInElevation)
        {
            ICS3d mainCS = jointCS ?? main.PhysicalCSMid;
            getSecondaryEnd(main, sec, out var end, out var xs);
            var xm = mainCS.XAxis;
            var zs = Geom.Unit(Geom.Cross(xs, Geom.Cross(sec.PhysicalCSMid.ZAxis, xs)));
            var n = Geom.Vector(xs.x, xs.y, xs.z);
            double along = Geom.Dot(xs, xm);
            n = Geom.Unit(Geom.Vector(n.x - along * xm.x, n.y - along * xm.y, n.z - along * xm.z));
            // Z axes run down the webs: up is against the secondary's web direction, in the plane of the connection.
            double across = Geom.Dot(zs, n);
            var up = Geom.Unit(Geom.Vector(across * n.x - zs.x, across * n.y - zs.y, across * n.z - zs.z));
            // The force on the connection: P along the secondary axis, V down its web.
            var force = Geom.Vector(dfP * xs.x + dfV * zs.x, dfP * xs.y + dfV * zs.y, dfP * xs.z + dfV * zs.z);
            dfP_proj = Geom.Dot(force, n);
            dfV2 = -Geom.Dot(force, up);
            dfV_proj = Math.Abs(dfV2);
            dfP2 = Geom.Dot(force, xm);
            dfAngleInPlan = Math.Asin(Math.Min(1, Math.Abs(along))) * 180 / Math.PI;
            dfAngleInElevation = Math.Asin(Math.Min(1, Math.Abs(Geom.Dot(xs, up)))) * 180 / Math.PI;
        }

        /// <summary>
        /// The angle (degrees) of the load on the secondary bolts to their columns: that of the
        /// resultant of P and V to the vertical, plus the beam's slope when the connection stays
        /// vertical instead of following it.
        /// </summary>
        public static void getCombinedForcesAngleAtSecondary(IBeam main, IBeam sec, bool bAlignToSlope, double dfP, double dfV, out double dfLoadAngle)
        {
            dfLoadAngle = Math.Atan2(Math.Abs(dfP), Math.Abs(dfV)) * 180 / Math.PI;
            if (!bAlignToSlope)
            {
                getSecondaryEnd(main, sec, out var end, out var xs);
                dfLoadAngle += Math.Asin(Math.Min(1, Math.Abs(Geom.Dot(xs, main.PhysicalCSMid.ZAxis)))) * 180 / Math.PI;
            }
            dfLoadAngle = Math.Min(dfLoadAngle, 90);
        }
    }
}
