// Stand-in for the host's model: loads the plain-data model objects (joint, beams) from a model
// file given on the command line, so that a run and a test choose their own input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using AstSTEELAUTOMATIONLib;

namespace HostApi
{
    /// <summary>
    /// A model file: &lt;model&gt; holding &lt;joint name=".."/&gt; and &lt;beam id=".." start="x y z"
    /// end="x y z" up="x y z" height=".." width=".." profile=".." material=".."/&gt; elements.
    /// </summary>
    public class ModelFile
    {
        public JointClass Joint = new JointClass();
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
                model.Beams[beam.Id] = beam;
            }
            if (doc.DocumentElement.SelectSingleNode("joint") is XmlElement joint)
                model.Joint.Name = joint.GetAttribute("name");
            return model;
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
