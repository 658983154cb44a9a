// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib): joints with their
// roles, beams with a body, and the geometry interfaces that extend DSCGEOMCOMLib's. Model objects
// are plain data that HostApi.ModelFile loads from a model file. Only called members are here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AstSTEELAUTOMATIONLib
{
    /// <summary>
    /// Gives joints, roles, beams and a line-against-body query as plain objects, with many enum
    /// names sharing one number so that each module's spelling means the same value. A joint keeps
    /// every role it creates in creation order, and a role keeps one int per attribute code in a
    /// dictionary. A beam's local axes come from Start, End and Up. Its modeler meets a line with
    /// the beam's box by the slab method, cuts out the stretch inside each notch box, and returns
    /// each remaining stretch as its entry point, followed by its exit point unless the stretch is
    /// shorter than 1e-9.
    /// </summary>
    public enum eClassType { eClassBeam = 1, eClassBoltGroup = 2, eClassWeld = 3 }

    /// <summary>Every attribute code the project names; a role stores one int for each.</summary>
    public enum eAttributeCodes
    {
        eAttribBeamClipBeamClipType,
        eAttribWeldShape,
        eAttribWeldPreparation,
        eAttribWeldModifiers,
        Param1_Own,
        Param1_Value,
        Param1_Limit,
        Param2_Own,
        Param2_Value,
        Param2_Limit,
        Param3_Own,
        Param3_Value,
        Param3_Limit,
        Param4_Own,
        Param4_Value,
        Param4_Limit,
        Param5_Own,
        Param5_Value,
        Param5_Limit,
        Param6_Own,
        Param6_Value,
        Param6_Limit,
        Param7_Own,
        Param7_Value,
        Param7_Limit,
        Param8_Own,
        Param8_Value,
        Param8_Limit,
        Param9_Own,
        Param9_Value,
        Param9_Limit,
        Param10_Own,
        Param10_Value,
        Param10_Limit,
        Param11_Own,
        Param11_Value,
        Param11_Limit,
        Param12_Own,
        Param12_Value,
        Param12_Limit,
        Param13_Own,
        Param13_Value,
        Param13_Limit,
        Param14_Own,
        Param14_Value,
        Param14_Limit,
        Param15_Own,
        Param15_Value,
        Param15_Limit,
        Param16_Own,
        Param16_Value,
        Param16_Limit,
        Param17_Own,
        Param17_Value,
        Param17_Limit,
        Param18_Own,
        Param18_Value,
        Param18_Limit,
        Param19_Own,
        Param19_Value,
        Param19_Limit,
        Param20_Own,
        Param20_Value,
        Param20_Limit,
        Param21_Own,
        Param21_Value,
        Param21_Limit,
        Param22_Own,
        Param22_Value,
        Param22_Limit,
        Param23_Own,
        Param23_Value,
        Param23_Limit,
        Param24_Own,
        Param24_Value,
        Param24_Limit,
        Param25_Own,
        Param25_Value,
        Param25_Limit,
        Param26_Own,
        Param26_Value,
        Param26_Limit,
        Param27_Own,
        Param27_Value,
        Param27_Limit,
        Param28_Own,
        Param28_Value,
        Param28_Limit,
        Param29_Own,
        Param29_Value,
        Param29_Limit,
        Param30_Own,
        Param30_Value,
        Param30_Limit,
        Param31_Own,
        Param31_Value,
        Param31_Limit,
        Param32_Own,
        Param32_Value,
        Param32_Limit,
        Param33_Own,
        Param33_Value,
        Param33_Limit,
        Param34_Own,
        Param34_Value,
        Param34_Limit,
        Param35_Own,
        Param35_Value,
        Param35_Limit,
        Param36_Own,
        Param36_Value,
        Param36_Limit,
        Param37_Own,
        Param37_Value,
        Param37_Limit,
        Param38_Own,
        Param38_Value,
        Param38_Limit,
        Param39_Own,
        Param39_Value,
        Param39_Limit,
        Param40_Own,
        Param40_Value,
        Param40_Limit,
        Param41_Own,
        Param41_Value,
        Param41_Limit,
        Param42_Own,
        Param42_Value,
        Param42_Limit,
        Param43_Own,
        Param43_Value,
        Param43_Limit,
        Param44_Own,
        Param44_Value,
        Param44_Limit,
        Param45_Own,
        Param45_Value,
        Param45_Limit,
        Param46_Own,
        Param46_Value,
        Param46_Limit,
        Param47_Own,
        Param47_Value,
        Param47_Limit,
        Param48_Own,
        Param48_Value,
        Param48_Limit,
        Param49_Own,
        Param49_Value,
        Param49_Limit,
        Param50_Own,
        Param50_Value,
        Param50_Limit,
        Param51_Own,
        Param51_Value,
        Param51_Limit,
        Param52_Own,
        Param52_Value,
        Param52_Limit,
        Param53_Own,
        Param53_Value,
        Param53_Limit,
        Param54_Own,
        Param54_Value,
        Param54_Limit,
        Param55_Own,
        Param55_Value,
        Param55_Limit,
        Param56_Own,
        Param56_Value,
        Param56_Limit,
        Param57_Own,
        Param57_Value,
        Param57_Limit,
        Param58_Own,
        Param58_Value,
        Param58_Limit,
        Param59_Own,
        Param59_Value,
        Param59_Limit,
        Param60_Own,
        Param60_Value,
        Param60_Limit,
        Param61_Own,
        Param61_Value,
        Param61_Limit,
        Param62_Own,
        Param62_Value,
        Param62_Limit,
        Param63_Own,
        Param63_Value,
        Param63_Limit,
        Param64_Own,
        Param64_Value,
        Param64_Limit,
        Param65_Own,
        Param65_Value,
        Param65_Limit,
        Param66_Own,
        Param66_Value,
        Param66_Limit,
        Param67_Own,
        Param67_Value,
        Param67_Limit,
        Param68_Own,
        Param68_Value,
        Param68_Limit,
        Param69_Own,
        Param69_Value,
        Param69_Limit,
        Param70_Own,
        Param70_Value,
        Param70_Limit,
        Param71_Own,
        Param71_Value,
        Param71_Limit,
        Param72_Own,
        Param72_Value,
        Param72_Limit,
        Param73_Own,
        Param73_Value,
        Param73_Limit,
        Param74_Own,
        Param74_Value,
        Param74_Limit,
        Param75_Own,
        Param75_Value,
        Param75_Limit,
        Param76_Own,
        Param76_Value,
        Param76_Limit,
        Line1_FL_Pt,
        Line1_FL_Vec,
        Line1_Start_Pt,
        Line1_End_Pt,
        Line2_FL_Pt,
        Line2_FL_Vec,
        Line2_Start_Pt,
        Line2_End_Pt,
        Line3_FL_Pt,
        Line3_FL_Vec,
        Line3_Start_Pt,
        Line3_End_Pt,
        Line4_FL_Pt,
        Line4_FL_Vec,
        Line4_Start_Pt,
        Line4_End_Pt,
        Plane1_Cent_Pt,
        Plane1_Cent_Vec,
        Plane1_Rot_Vec,
        Plane1_Param,
        Plane1_Param_2,
        Plane2_Cent_Pt,
        Plane2_Cent_Vec,
        Plane2_Rot_Vec,
        Plane2_Param,
        Plane2_Param_2,
        Plane3_Cent_Pt,
        Plane3_Cent_Vec,
        Plane3_Rot_Vec,
        Plane3_Param,
        Plane3_Param_2,
        Plane4_Cent_Pt,
        Plane4_Cent_Vec,
        Plane4_Rot_Vec,
        Plane4_Param,
        Plane4_Param_2,
        Shape1_Mide_Pt,
        Shape1_Mide_Vec,
        Shape1_Rot_Vec,
        Shape2_Mide_Pt,
        Shape2_Mide_Vec,
        Shape2_Rot_Vec,
        Shape3_Mide_Pt,
        Shape3_Mide_Vec,
        Shape3_Rot_Vec,
        Shape4_Mide_Pt,
        Shape4_Mide_Vec,
        Shape4_Rot_Vec,
        User1_Pt,
        User1_Vec,
        User1_Param,
        User2_Pt,
        User2_Vec,
        User2_Param,
        User3_Pt,
        User3_Vec,
        User3_Param,
        User4_Pt,
        User4_Vec,
        User4_Param,
        User5_Pt,
        User5_Vec,
        User5_Param,
        User6_Pt,
        User6_Vec,
        User6_Param,
        User7_Pt,
        User7_Vec,
        User7_Param,
        User8_Pt,
        User8_Vec,
        User8_Param,
        User9_Pt,
        User9_Vec,
        User9_Param,
        User10_Pt,
        User10_Vec,
        User10_Param,
        Own_Code1,
        Own_Code1_Value,
        Own_Code2,
        Own_Code2_Value,
        Centre_Plane_Id,
        Primary_Angle_Id,
        Flange_Ht_Id,
        N_O_Bolts_A,
        N_O_Bolts_B,
        Br_Type1,
        Br_Type2,
        Br_Type3,
        Br_Type4,
        Br_Type5,
        Br_Type6,
        Br_Type7,
        Br_Type8,
        Br_Type9,
        Br_Type10,
        Jo1_Cent,
        Br1_Signum,
        Br2_Signum,
        Br3_Signum,
        Br4_Signum,
        Br5_Signum,
        Br6_Signum,
        Br7_Signum,
        Br8_Signum,
        Br9_Signum,
        Br10_Signum,
        eAttribBoltType,
        eAttribBoltGrade,
        eAttribBoltDiameter,
        eAttribBoltAssembly,
        eAttribBeamProfile,
        eAttribBeamMaterial,
        eAttribBeamCoating
    }

    /// <summary>A joint's state after a design module ran; each module spells the three states its own way.</summary>
    public enum eJointStatus
    {
        eJointUndefined = 0, IDPL_STATUS_NOTDONE = 0, eJDS_NoResult = 0, JS_NO_STATUS = 0, eJntStatusNoProcessing = 0,
        eJointAccepted = 1, IDPL_STATUS_OK = 1, JOINTSTATUS_SUCCESS = 1, eJDS_OK = 1, JS_CHECKED_OK = 1, eJntStatusBeingProcessed = 1,
        eJointRejected = 2, IDPL_STATUS_ERROR = 2, JOINTSTATUS_INVALID = 2, eJDS_Fail = 2, JS_NOT_CHECKED = 2, eJntStatusFailed = 2,
    }

    /// <summary>A section's dimensions, under every spelling the modules use.</summary>
    public enum eProfCommonData
    {
        eProfHeight = 0, PROFCD_H = 0, ePFCD_Depth = 0, eProfH = 0, eProfileHeight = 0,
        eProfWidth = 1, PROFCD_W = 1, ePFCD_Width = 1, eProfB = 1, eProfileWidth = 1, eProfReferenceHeight = 1,
        eProfWeb = 2, PROFCD_tw = 2, ePFCD_WebThickness = 2, eProfTW = 2, eProfileWebThickness = 2,
        eProfFlange = 3, PROFCD_tf = 3, ePFCD_FlangeThickness = 3, eProfTF = 3, eProfileFlangeThickness = 3,
        eProfRootRadius = 4, PROFCD_r = 4, eProfileRootRadius = 4,
    }

    public enum eBeamEnd { eStart = 0, eBeamEnd_1 = 0, eBeamEnd_2 = 1, END_END = 1, BEAM_END = 1 }
    public enum eFeatureType { eOtherFeature = 0, eBeamShorteningFeature = 1, BEAMSHORTENING_FEATURE = 1, eBeamShorteningKind = 1 }
    public enum eProfRefAxis { eProfAxisWeb = 0, profref_Web = 0, BOTTOM_CL_CF_REFAXIS = 1 }

    public enum eBeamClipNotches { eNoNotches = 0 }
    public enum eWeldShape { eTeeWeldType = 1 }
    public enum eWeldPreparation { eMachined = 2 }
    public enum eWeldModifiers { eFillet = 1 }

    /// <summary>Bodies the host can give for a beam. The stand-in's body is the same for each.</summary>
    public enum eBodyContext
    {
        kNormal = 0,
        eCntxtPhysicalBeamCollision = 1,
        eCntxtIsolatedBeamCollision = 2,
        BODYCTXT_INNERMOLD = 3,
        BODYCTXT_OUTERMOLD = 4,
        eBodyContextCombinedJointCutting = 5,
        eBodyContextGlobal = 6,
        eBodyContextOuter = 7,
        eBodyContext_Coat = 8,
        eBodyContext_SimplePart = 9,
        eOuterProfileWODuctilityBasedBody = 10,
        eProfileBasedBody = 11,
    }

    [ComImport, Guid("6A1E0001-0000-4000-8000-000000000001"), CoClass(typeof(RoleClass))]
    public interface Role : IRole
    {
        new string Name { get; set; }
        eClassType ClassType { get; set; }
        int get_Attribute(eAttributeCodes Code);
        void set_Attribute(eAttributeCodes Code, int Value);
    }

    public class RoleClass : Role
    {
        /// <summary>The codes written so far, in the order they were first written.</summary>
        public readonly Dictionary<eAttributeCodes, int> Attributes = new Dictionary<eAttributeCodes, int>();
        public string Name { get; set; }
        public eClassType ClassType { get; set; }
        /// <summary>A code never written reads 0.</summary>
        public int get_Attribute(eAttributeCodes Code) { return Attributes.TryGetValue(Code, out int v) ? v : 0; }
        public void set_Attribute(eAttributeCodes Code, int Value) { Attributes[Code] = Value; }
    }

    [ComImport, Guid("6A1E0002-0000-4000-8000-000000000002"), CoClass(typeof(JointClass))]
    public interface Joint
    {
        string Name { get; set; }
        Role CreateRole(string RoleName);
    }

    public class JointClass : Joint
    {
        public readonly List<Role> Roles = new List<Role>();
        public string Name { get; set; }
        public Role CreateRole(string RoleName)
        {
            var role = new RoleClass { Name = RoleName };
            Roles.Add(role);
            return role;
        }
    }

    [ComImport, Guid("6A1E0003-0000-4000-8000-000000000003")]
    public partial interface IPoint3d : DSCGEOMCOMLib.Point3d { }
    [ComImport, Guid("6A1E0004-0000-4000-8000-000000000004"), CoClass(typeof(DSCGEOMCOMLib.Point3dClass))]
    public interface Point3d : IPoint3d { }
    [ComImport, Guid("6A1E0005-0000-4000-8000-000000000005")]
    public partial interface IVector3d : DSCGEOMCOMLib.Vector3d { }
    [ComImport, Guid("6A1E0006-0000-4000-8000-000000000006"), CoClass(typeof(DSCGEOMCOMLib.Vector3dClass))]
    public interface Vector3d : IVector3d { }
    [ComImport, Guid("6A1E0007-0000-4000-8000-000000000007")]
    public partial interface ILine3d { }

    [ComImport, Guid("6A1E0008-0000-4000-8000-000000000008")]
    public partial interface IPoint3dArray
    {
        int Count { get; }
        Point3d this[int Index] { get; }
    }

    public partial class Point3dArrayClass : List<Point3d>, IPoint3dArray { }

    [ComImport, Guid("6A1E0009-0000-4000-8000-000000000009")]
    public interface IAstModeler
    {
        IPoint3dArray intersectWithLine(ILine3d Line);
    }

    [ComImport, Guid("6A1E000A-0000-4000-8000-00000000000A"), CoClass(typeof(StraightBeamClass))]
    public interface StraightBeam : IStraightBeam { }

    /// <summary>
    /// A straight beam from Start to End. Its local X runs along the beam, Z is the section's
    /// height direction and Y its width; the body is the section's bounding box (Height by
    /// Width, centred on the axis) extruded along the beam.
    /// </summary>
    public partial class StraightBeamClass : StraightBeam
    {
        public string Id, ProfileName = "", Material = "";
        public double Height, Width;
        public DSCGEOMCOMLib.Point3d Start = DSCGEOMCOMLib.Geom.Point(0, 0, 0), End = DSCGEOMCOMLib.Geom.Point(1, 0, 0);
        public DSCGEOMCOMLib.Vector3d Up = DSCGEOMCOMLib.Geom.Vector(0, 0, 1);

        public DSCGEOMCOMLib.Vector3d LocalX { get { return DSCGEOMCOMLib.Geom.Unit(DSCGEOMCOMLib.Geom.Between(Start, End)); } }
        public DSCGEOMCOMLib.Vector3d LocalY { get { return DSCGEOMCOMLib.Geom.Unit(DSCGEOMCOMLib.Geom.Cross(Up, LocalX)); } }
        public DSCGEOMCOMLib.Vector3d LocalZ { get { return DSCGEOMCOMLib.Geom.Cross(LocalX, LocalY); } }
        public double Length { get { return Start.DistanceTo(End); } }

        public IAstModeler getAstModeler(eBodyContext Context) { return new BoxModeler(this); }
    }

    /// <summary>Meets a line with a beam's box body (slab method); gives entry and exit points.</summary>
    public partial class BoxModeler : IAstModeler
    {
        readonly StraightBeamClass beam;
        public BoxModeler(StraightBeamClass Beam) { beam = Beam; }

        public IPoint3dArray intersectWithLine(ILine3d Line)
        {
            var line = (DSCGEOMCOMLib.Line3d)Line;
            var result = new Point3dArrayClass();
            if (!Slab(line, new[] { 0.0, -beam.Width / 2, -beam.Height / 2 }, new[] { beam.Length, beam.Width / 2, beam.Height / 2 }, out double tMin, out double tMax))
                return result;
            // The body is the box less its copes: each cope's stretch of the line is cut out.
            var pieces = new List<double[]> { new[] { tMin, tMax } };
            foreach (var notch in beam.Notches)
            {
                if (!Slab(line, notch[0], notch[1], out double a, out double b)) continue;
                var kept = new List<double[]>();
                foreach (var piece in pieces)
                {
                    if (b <= piece[0] + 1e-9 || a >= piece[1] - 1e-9) { kept.Add(piece); continue; }
                    if (a > piece[0] + 1e-9) kept.Add(new[] { piece[0], a });
                    if (b < piece[1] - 1e-9) kept.Add(new[] { b, piece[1] });
                }
                pieces = kept;
            }
            foreach (var piece in pieces)
            {
                result.Add((Point3d)DSCGEOMCOMLib.Geom.Along(line.Origin, line.Direction, piece[0]));
                if (piece[1] - piece[0] > 1e-9) result.Add((Point3d)DSCGEOMCOMLib.Geom.Along(line.Origin, line.Direction, piece[1]));
            }
            return result;
        }

        /// <summary>Meets the line with a box given in the beam's local axes (from its start point).</summary>
        bool Slab(DSCGEOMCOMLib.Line3d line, double[] lo, double[] hi, out double tMin, out double tMax)
        {
            var axes = new[] { beam.LocalX, beam.LocalY, beam.LocalZ };
            var rel = DSCGEOMCOMLib.Geom.Between(beam.Start, line.Origin);
            tMin = double.NegativeInfinity; tMax = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                double p = DSCGEOMCOMLib.Geom.Dot(rel, axes[i]), d = DSCGEOMCOMLib.Geom.Dot(line.Direction, axes[i]);
                if (Math.Abs(d) < 1e-12)
                {
                    if (p < lo[i] - 1e-9 || p > hi[i] + 1e-9) return false;
                    continue;
                }
                double t1 = (lo[i] - p) / d, t2 = (hi[i] - p) / d;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            return tMin <= tMax + 1e-9;
        }
    }
}
