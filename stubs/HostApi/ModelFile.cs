// Stand-in for the host's model: loads the plain-data model objects (joint, beams, and the joint a
// design module is handed) from a model file given on the command line, so that a run and a test
// choose their own input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using AstSTEELAUTOMATIONLib;

namespace HostApi
{
    /// <summary>
    /// A model file: &lt;model&gt; holding &lt;joint name=".."/&gt; and &lt;beam id=".." start="x y z"
    /// end="x y z" up="x y z" height=".." width=".." profile=".." material=".."/&gt; elements. A beam
    /// whose profile is in the profile table takes its height and width from it; a &lt;cope end="start|end"
    /// topDepth topLength bottomDepth bottomLength/&gt; child cuts its copes and adds a shortening there.
    /// For a design module the joint's attributes units="metric|imperial", detailedTorsors="0|1",
    /// outputFolder, outputName, and &lt;input ref/&gt;, &lt;created role material/&gt;, &lt;weld role material combiWelding/&gt;, &lt;param|situation|setting
    /// name value/&gt; and &lt;loadcase name M N T/&gt; (N·m, N) elements make StressJoint.
    /// </summary>
    public class ModelFile
    {
        public JointClass Joint = new JointClass();
        public StressModuleJointClass StressJoint = new StressModuleJointClass();
        public readonly Dictionary<string, StraightBeamClass> Beams = new Dictionary<string, StraightBeamClass>();

        public static ModelFile Load(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            var model = new ModelFile();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("beam"))
            {
                var beam = new StraightBeamClass
                {
                    Id = e.GetAttribute("id"),
                    ProfileName = e.GetAttribute("profile"),
                    Material = e.GetAttribute("material"),
                    Height = Number(e, "height", 0),
                    Width = Number(e, "width", 0),
                };
                if (e.HasAttribute("start")) beam.Start = Point(e.GetAttribute("start"));
                if (e.HasAttribute("end")) beam.End = Point(e.GetAttribute("end"));
                if (e.HasAttribute("up")) { var u = Point(e.GetAttribute("up")); beam.Up = DSCGEOMCOMLib.Geom.Vector(u.x, u.y, u.z); }
                if (DSCPROFILESACCESSCOMLib.ProfTypeClass.Sections.ContainsKey(beam.ProfileName))
                {
                    beam.Profile = DSCPROFILESACCESSCOMLib.ProfTypeClass.Create(beam.ProfileName);
                    beam.Height = Number(e, "height", beam.Profile.getGeometricalData(eProfCommonData.eProfHeight));
                    beam.Width = Number(e, "width", beam.Profile.getGeometricalData(eProfCommonData.eProfWidth));
                }
                foreach (XmlElement cope in e.SelectNodes("cope"))
                    AddCope(beam, cope);
                model.Beams[beam.Id] = beam;
            }
            if (doc.DocumentElement.SelectSingleNode("joint") is XmlElement joint)
            {
                model.Joint.Name = joint.GetAttribute("name");
                var j = model.StressJoint;
                j.Name = joint.GetAttribute("name");
                j.Units = new UnitsClass(joint.GetAttribute("units") == "imperial");
                j.UseDetailedTorsors = joint.GetAttribute("detailedTorsors") == "1";
                if (joint.HasAttribute("outputFolder")) j.OutputFolder = joint.GetAttribute("outputFolder");
                j.OutputName = joint.GetAttribute("outputName");
            }
            var sj = model.StressJoint;
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("input"))
                sj.Inputs.Add(model.Beams[e.GetAttribute("ref")]);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("created"))
                sj.Created.Add(new CreatedObjectClass { RoleObject = new RoleClass { Name = e.GetAttribute("role") }, Material = e.GetAttribute("material") });
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("weld"))
                sj.Created.Add(new WeldClass { RoleObject = new RoleClass { Name = e.GetAttribute("role") }, Material = e.GetAttribute("material"), CombiWelding = (int)Number(e, "combiWelding", 0) });
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("param"))
                sj.Parameters[e.GetAttribute("name")] = Value(e.GetAttribute("value"));
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("situation"))
                sj.Situation[e.GetAttribute("name")] = Value(e.GetAttribute("value"));
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("setting"))
                sj.ModuleSettings[e.GetAttribute("name")] = Value(e.GetAttribute("value"));
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("loadcase"))
            {
                var loadingCase = new JointLoadingCaseClass { Name = e.GetAttribute("name") };
                foreach (string effort in new[] { "M", "N", "T" })
                    ((JointEffortsClass)loadingCase.JointEfforts).Add(new JointEffortClass { value = Number(e, effort, 0) });
                sj.LoadingCases.Add(loadingCase);
            }
            return model;
        }

        /// <summary>Notches the beam's body at one end and adds a shortening feature whose system sits on the cut.</summary>
        static void AddCope(StraightBeamClass beam, XmlElement cope)
        {
            bool atEnd = cope.GetAttribute("end") == "end";
            double h = beam.Height / 2, w = beam.Width / 2 + 1, l = beam.Length;
            foreach (string side in new[] { "top", "bottom" })
            {
                double depth = Number(cope, side + "Depth", 0), length = Number(cope, side + "Length", 0);
                if (depth <= 0 || length <= 0) continue;
                double x0 = atEnd ? l - length : -1, x1 = atEnd ? l + 1 : length;
                double z0 = side == "top" ? h - depth : -h - 1, z1 = side == "top" ? h + 1 : -h + depth;
                beam.Notches.Add(new[] { new[] { x0, -w, z0 }, new[] { x1, w, z1 } });
            }
            beam.Features.Add(new BeamShorteningClass { BeamEnd = atEnd ? eBeamEnd.eBeamEnd_2 : eBeamEnd.eStart, cs = atEnd ? beam.PhysicalCSEnd : beam.PhysicalCSStart });
        }

        /// <summary>A parameter value as the host stores it: an int, a double, or else the text.</summary>
        public static object Value(string text)
        {
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            return text;
        }

        public static double Number(XmlElement e, string name, double fallback)
        {
            return e.HasAttribute(name) ? double.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : fallback;
        }

        public static DSCGEOMCOMLib.Point3d Point(string text)
        {
            var parts = text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return DSCGEOMCOMLib.Geom.Point(double.Parse(parts[0], CultureInfo.InvariantCulture),
                double.Parse(parts[1], CultureInfo.InvariantCulture), double.Parse(parts[2], CultureInfo.InvariantCulture));
        }
    }
}
