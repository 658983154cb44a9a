// Stand-in for the host's automation type library (AstSTEELAUTOMATIONLib), the part that joint-design
// modules use: the module interfaces the host drives, the joint it hands them (input beams, created
// objects with roles and materials, units, joint parameters, per-module settings, loading cases),
// beams with coordinate systems, profiles, features and bodies, and the host's property pages.
// Model objects are plain data that HostApi.ModelFile loads; only called members are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace AstSTEELAUTOMATIONLib
{
    /// <summary>A design module as the host drives it.</summary>
    public partial interface INodeStressAppModule
    {
        StressModuleJoint Joint { get; set; }
        string ModuleName { get; }
        string Standard { get; set; }
        bool DesignEngineAvailable();
        eJointStatus ExportJoint();
        eJointStatus ImportJoint();
        eJointStatus CheckJoint();
        eJointStatus PresizeJoint();
        void FreeUserPages();
        void FreeUserTorsorsPage();
        bool GetFeatureName(ref string FeatureName);
        void InvalidFeature(int reserved);
        string GetExportName();
        string GetImportName();
        string GetLastReportFilename(bool bQuickReportFilename);
        void GetProcessingModes(out bool bCheckAvailable, out bool bPresizeAvailable, out bool bImportAvailable, out bool bExportAvailable);
        void GetUserPages(RulePageArray pagesRet, PropertySheetData pPropSheetData);
        void GetUserSettingsPages(RulePageArray pagesSettingsRet, PropertySheetData pPropSheetData);
        void GetUserTorsorsPage(RulePage pageRet);
    }

    public partial interface INodeStressAppAutoConnection
    {
        void ShowAutoConnectionSituationPages(bool bReadOnly);
    }

    /// <summary>A page of the host's property sheet: a prompt number for its title and the window shown in it.</summary>
    [ComImport, Guid("6A1E0101-0000-4000-8000-000000000101"), CoClass(typeof(RulePageClass))]
    public interface RulePage
    {
        int title { get; set; }
        int hWnd { get; set; }
    }
    public class RulePageClass : RulePage
    {
        public int title { get; set; }
        public int hWnd { get; set; }
    }

    [ComImport, Guid("6A1E0102-0000-4000-8000-000000000102"), CoClass(typeof(RulePageArrayClass))]
    public interface RulePageArray
    {
        void Add(RulePage Page);
    }
    public class RulePageArrayClass : List<RulePage>, RulePageArray { }

    [ComImport, Guid("6A1E0103-0000-4000-8000-000000000103"), CoClass(typeof(PropertySheetDataClass))]
    public interface PropertySheetData
    {
        int SheetPrompt { get; set; }
    }
    public class PropertySheetDataClass : PropertySheetData
    {
        public int SheetPrompt { get; set; }
    }

    /// <summary>The model's units: the name and size (in mm, N, N/mm2) of the unit each kind of value is shown in.</summary>
    public partial interface IUnits
    {
        bool Imperial { get; }
        string LengthUnit { get; }
        double LengthFactor { get; }
        string ForceUnit { get; }
        double ForceFactor { get; }
        string StressUnit { get; }
        double StressFactor { get; }
    }
    public class UnitsClass : IUnits
    {
        public UnitsClass(bool imperial) { Imperial = imperial; }
        public bool Imperial { get; }
        public string LengthUnit { get { return Imperial ? "in" : "mm"; } }
        public double LengthFactor { get { return Imperial ? 25.4 : 1.0; } }
        public string ForceUnit { get { return Imperial ? "kips" : "kN"; } }
        public double ForceFactor { get { return Imperial ? 4448.2216 : 1000.0; } }
        public string StressUnit { get { return Imperial ? "ksi" : "MPa"; } }
        public double StressFactor { get { return Imperial ? 6.894757 : 1.0; } }
    }

    public partial interface IAstObjectsArr
    {
        int Count { get; }
        object this[int Index] { get; }
    }
    public class AstObjectsArrClass : List<object>, IAstObjectsArr { }

    public partial interface IRole { string Name { get; } }

    /// <summary>An object the joint created, with the role it plays.</summary>
    public partial interface IAstObject { Role RoleObject { get; } }
    public partial interface IEqualPartObject { object Material { get; } }

    public class CreatedObjectClass : IAstObject, IEqualPartObject
    {
        public Role RoleObject { get; set; }
        public object Material { get; set; }
    }

    public partial interface ICreatedObjectsArr
    {
        int Count { get; }
        IAstObject this[int Index] { get; }
    }
    public class CreatedObjectsArrClass : List<IAstObject>, ICreatedObjectsArr { }

    public partial interface IJointEffort { object value { get; set; } }
    public partial interface IJointEfforts
    {
        int Count { get; }
        object this[int Index] { get; }
    }
    public partial interface IJointLoadingCase
    {
        string Name { get; }
        IJointEfforts JointEfforts { get; }
    }
    public partial interface IJointLoadingCases
    {
        int Count { get; }
        object this[int Index] { get; }
    }
    public class JointEffortClass : IJointEffort { public object value { get; set; } }
    public class JointEffortsClass : List<object>, IJointEfforts { }
    public class JointLoadingCaseClass : IJointLoadingCase
    {
        public string Name { get; set; }
        public IJointEfforts JointEfforts { get; set; } = new JointEffortsClass();
    }
    public class JointLoadingCasesClass : List<object>, IJointLoadingCases { }

    /// <summary>The joint the host hands a design module.</summary>
    [ComImport, Guid("6A1E0104-0000-4000-8000-000000000104"), CoClass(typeof(StressModuleJointClass))]
    public partial interface StressModuleJoint
    {
        IAstObjectsArr InputObjects { get; }
        ICreatedObjectsArr CreatedObjects { get; }
        IUnits Units { get; }
        bool UseDetailedTorsors { get; }
        string GetModuleOutputFileName(INodeStressAppModule Module);
        RulePage CreateRulePage();
        void SetJointParam(object Value, string Name);
        /// <summary>A joint parameter, or null when the joint has none of that name.</summary>
        object GetJointParam(string Name);
        /// <summary>A value chosen in the situation dialog, or null.</summary>
        object GetSituationParam(string Name);
        void SetSituationParam(object Value, string Name);
        /// <summary>A setting the module stored for this joint, or null.</summary>
        object GetJointNSAModuleSpecificData(INodeStressAppModule Module, string Name);
        void SetJointNSAModuleSpecificData(INodeStressAppModule Module, string Name, object Value);
        IJointLoadingCases GetJointNSAModuleLoadingCases(INodeStressAppModule Module);
    }

    public class StressModuleJointClass : StressModuleJoint
    {
        public string Name = "";
        /// <summary>The folder reports go to and their base name; the folder defaults to one under the system's temp folder.</summary>
        public string OutputFolder = Path.Combine(Path.GetTempPath(), "JointDesign"), OutputName = "";
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public readonly Dictionary<string, object> Situation = new Dictionary<string, object>();
        public readonly Dictionary<string, object> ModuleSettings = new Dictionary<string, object>();
        /// <summary>Parameters set by SetJointParam, in the order first set.</summary>
        public readonly List<string> Written = new List<string>();
        public readonly JointLoadingCasesClass LoadingCases = new JointLoadingCasesClass();
        public readonly AstObjectsArrClass Inputs = new AstObjectsArrClass();
        public readonly CreatedObjectsArrClass Created = new CreatedObjectsArrClass();

        public IAstObjectsArr InputObjects { get { return Inputs; } }
        public ICreatedObjectsArr CreatedObjects { get { return Created; } }
        public IUnits Units { get; set; } = new UnitsClass(false);
        public bool UseDetailedTorsors { get; set; }

        public string GetModuleOutputFileName(INodeStressAppModule Module)
        {
            Directory.CreateDirectory(OutputFolder);
            string name = OutputName != "" ? OutputName : Name + "_" + Module.GetType().Name;
            return Path.Combine(OutputFolder, name);
        }
        public RulePage CreateRulePage() { return new RulePageClass(); }
        public void SetJointParam(object Value, string Name)
        {
            if (!Written.Contains(Name)) Written.Add(Name);
            Parameters[Name] = Value;
        }
        public object GetJointParam(string Name) { return Parameters.TryGetValue(Name, out object v) ? v : null; }
        public object GetSituationParam(string Name) { return Situation.TryGetValue(Name, out object v) ? v : null; }
        public void SetSituationParam(object Value, string Name) { Situation[Name] = Value; }
        // The stand-in keeps one set of settings: the host stores them for the module's kind.
        public object GetJointNSAModuleSpecificData(INodeStressAppModule Module, string Name)
        {
            return ModuleSettings.TryGetValue(Name, out object v) ? v : null;
        }
        public void SetJointNSAModuleSpecificData(INodeStressAppModule Module, string Name, object Value) { ModuleSettings[Name] = Value; }
        public IJointLoadingCases GetJointNSAModuleLoadingCases(INodeStressAppModule Module) { return LoadingCases; }
    }

    /// <summary>A coordinate system whose members give fresh copies, as the host's do.</summary>
    public partial interface ICS3d
    {
        Point3d Origin { get; set; }
        Vector3d XAxis { get; set; }
        Vector3d YAxis { get; set; }
        Vector3d ZAxis { get; set; }
    }
    public partial class CS3dClass : ICS3d
    {
        DSCGEOMCOMLib.Point3d origin;
        DSCGEOMCOMLib.Vector3d x, y, z;
        public CS3dClass(DSCGEOMCOMLib.Point3d Origin, DSCGEOMCOMLib.Vector3d X, DSCGEOMCOMLib.Vector3d Y, DSCGEOMCOMLib.Vector3d Z) { origin = Origin; x = X; y = Y; z = Z; }
        public Point3d Origin { get { return (Point3d)DSCGEOMCOMLib.Geom.Copy(origin); } set { origin = DSCGEOMCOMLib.Geom.Copy(value); } }
        public Vector3d XAxis { get { return (Vector3d)DSCGEOMCOMLib.Geom.Unit(x); } set { x = DSCGEOMCOMLib.Geom.Unit(value); } }
        public Vector3d YAxis { get { return (Vector3d)DSCGEOMCOMLib.Geom.Unit(y); } set { y = DSCGEOMCOMLib.Geom.Unit(value); } }
        public Vector3d ZAxis { get { return (Vector3d)DSCGEOMCOMLib.Geom.Unit(z); } set { z = DSCGEOMCOMLib.Geom.Unit(value); } }
    }

    public partial interface IPlane { }

    public partial interface IProfType
    {
        double getGeometricalData(eProfCommonData Data);
        string getRunname();
    }

    public partial interface IFeature { eFeatureType Type { get; } }
    public partial interface IFeatures
    {
        int Count { get; }
        IFeature this[int Index] { get; }
    }
    public class FeaturesClass : List<IFeature>, IFeatures { }

    /// <summary>A cut at one end of a beam: the end, the cut plane's normal and a system on the cut.</summary>
    public partial interface IBeamShortening : IFeature
    {
        eBeamEnd BeamEnd { get; }
        Vector3d Normal { get; }
        ICS3d cs { get; }
    }
    public class BeamShorteningClass : IBeamShortening
    {
        public eFeatureType Type { get { return eFeatureType.eBeamShorteningFeature; } }
        public eBeamEnd BeamEnd { get; set; }
        public ICS3d cs { get; set; }
        public Vector3d Normal { get { return cs.XAxis; } }
    }

    public partial interface IBeam
    {
        string Handle { get; }
        Point3d StartPoint { get; }
        Point3d EndPoint { get; }
        ICS3d PhysicalCSStart { get; }
        ICS3d PhysicalCSMid { get; }
        ICS3d PhysicalCSEnd { get; }
        IProfType getProfType();
        IFeatures getFeatures();
        IAstModeler getAstModeler(eBodyContext Context);
        void getRefAxisWCS(eProfRefAxis Axis, ref Point3d Point, ref Vector3d Direction);
        void getCutOuterCS(bool Outer, IBeam Other, ref ICS3d FirstCS, ref ICS3d SecondCS, ref eBeamEnd FirstEnd, ref eBeamEnd SecondEnd, bool Physical);
    }
    public partial interface IStraightBeam : IBeam { }

    public partial class StraightBeamClass : IEqualPartObject
    {
        /// <summary>The section from the profile table; when set, it gives Height and Width.</summary>
        public DSCPROFILESACCESSCOMLib.ProfTypeClass Profile;
        /// <summary>Copes as boxes in the beam's local axes (from the start point): {lower corner, upper corner}.</summary>
        public readonly List<double[][]> Notches = new List<double[][]>();
        public readonly FeaturesClass Features = new FeaturesClass();

        object IEqualPartObject.Material { get { return Material; } }
        public string Handle { get { return Id; } }
        public Point3d StartPoint { get { return (Point3d)DSCGEOMCOMLib.Geom.Copy(Start); } }
        public Point3d EndPoint { get { return (Point3d)DSCGEOMCOMLib.Geom.Copy(End); } }
        DSCGEOMCOMLib.Point3d At(double t) { return DSCGEOMCOMLib.Geom.Along(Start, LocalX, t * Length); }
        /// <summary>The host's beam systems: X along the beam, Z down the web from the top flange, Y across.</summary>
        ICS3d Physical(double t)
        {
            var down = LocalZ;
            down.Multiply(-1);
            return new CS3dClass(At(t), LocalX, DSCGEOMCOMLib.Geom.Cross(down, LocalX), down);
        }
        public ICS3d PhysicalCSStart { get { return Physical(0); } }
        public ICS3d PhysicalCSMid { get { return Physical(0.5); } }
        public ICS3d PhysicalCSEnd { get { return Physical(1); } }
        public IProfType getProfType() { return Profile; }
        public IFeatures getFeatures() { return Features; }

        /// <summary>The web axis runs along the beam at mid-height; the bottom axis along the bottom of the section.</summary>
        public void getRefAxisWCS(eProfRefAxis Axis, ref Point3d Point, ref Vector3d Direction)
        {
            var p = At(0);
            if (Axis == eProfRefAxis.BOTTOM_CL_CF_REFAXIS) p = DSCGEOMCOMLib.Geom.Along(p, LocalZ, -Height / 2);
            Point = (Point3d)p;
            Direction = (Vector3d)LocalX;
        }

        /// <summary>Gives the end of this beam nearer the other beam's axis and the system of its cut face, for both outputs.</summary>
        public void getCutOuterCS(bool Outer, IBeam Other, ref ICS3d FirstCS, ref ICS3d SecondCS, ref eBeamEnd FirstEnd, ref eBeamEnd SecondEnd, bool Physical)
        {
            var other = (StraightBeamClass)Other;
            bool atEnd = other.DistanceToAxis(End) < other.DistanceToAxis(Start);
            FirstEnd = SecondEnd = atEnd ? eBeamEnd.eBeamEnd_2 : eBeamEnd.eStart;
            FirstCS = SecondCS = CutCS(atEnd);
        }

        public double DistanceToAxis(DSCGEOMCOMLib.Point3d p)
        {
            var rel = DSCGEOMCOMLib.Geom.Between(Start, p);
            double along = DSCGEOMCOMLib.Geom.Dot(rel, LocalX);
            return DSCGEOMCOMLib.Geom.Along(Start, LocalX, along).DistanceTo(p);
        }
    }
}
