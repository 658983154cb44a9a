// Host commands for ASBaseLibrary and the side-rail anti-sag joints (WelleLin, BelraLix).
using System;
using System.Linq;
using ASBaseLibrary;
using AstSTEELAUTOMATIONLib;

namespace HostExample
{
    /// <summary>
    /// Each public command takes the whole argument array with the command word at args[0]. Rules
    /// reads an optional folder at args[1], AntiSag a class name and a model path at args[1] and
    /// args[2], and Roles a model path at args[1].
    /// </summary>
    public static class Library
    {
        /// <summary>rules [dataFolder]: opens the shared rules connection twice.</summary>
        public static int Rules(string[] args)
        {
            // The folder defaults to "data" and is written to the registry before
            // RulesDbAccess.Connection is first read.
            Program.SetDataFolder(args.Length > 1 ? args[1] : "data");
            // The connection is read twice so that the last line can show, by reference, whether
            // both reads give one object.
            var first = RulesDbAccess.Connection;
            var second = RulesDbAccess.Connection;
            Console.WriteLine("state: " + first.State);
            Console.WriteLine("connection string: " + first.ConnectionString);
            using (var cmd = first.CreateCommand())
            {
                cmd.CommandText = "SELECT Value FROM Rules WHERE Name = ?";
                cmd.Parameters.AddWithValue("Name", "Version");
                // ExecuteScalar returns the first column of the first row; when no row matches it
                // gives null, which prints as nothing after the colon.
                Console.WriteLine("rules version: " + cmd.ExecuteScalar());
            }
            Console.WriteLine("second read is the same connection: " + ReferenceEquals(first, second));
            return 0;
        }

        /// <summary>geometry: each ConstructionHelpers geometry call and what it returns.</summary>
        public static int Geometry()
        {
            var p = ConstructionHelpers.ConstructPoint3d(1, 2, 3);
            // The copy is taken and p is then moved to (9, 9, 9). pCopy still reading (1, 2, 3)
            // shows the overload did not share the source.
            var pCopy = ConstructionHelpers.ConstructPoint3d(p);
            p.Create(9, 9, 9);
            Console.WriteLine("ConstructPoint3d(1, 2, 3) = (" + pCopy.x + ", " + pCopy.y + ", " + pCopy.z + "), copied before the source moved to " + p);
            // (3, 4, 0) has length 5. Normalising v turns it into (0.6, 0.8, 0), while an
            // independent vCopy keeps length 5.
            var v = ConstructionHelpers.ConstructVector3d(3, 4, 0);
            var vCopy = ConstructionHelpers.ConstructVector3d(v);
            v.Normalize();
            Console.WriteLine("ConstructVector3d(3, 4, 0) = " + vCopy + " length " + vCopy.Length + ", copy kept after the source was normalised to " + v);
            Console.WriteLine("XAxis = " + ConstructionHelpers.XAxis + ", YAxis = " + ConstructionHelpers.YAxis + ", ZAxis = " + ConstructionHelpers.ZAxis);
            var a = ConstructionHelpers.ConstructPoint3d(0, 0, 0);
            // From (0, 0, 0) to (0, 300, 400) the segment length is sqrt(300² + 400²) = 500.
            var b = ConstructionHelpers.ConstructPoint3d(0, 300, 400);
            Console.WriteLine("ConstructLine3d = " + ConstructionHelpers.ConstructLine3d(a, b));
            var seg = ConstructionHelpers.ConstructLineSeg3d(a, b);
            Console.WriteLine("ConstructLineSeg3d = " + seg + " length " + seg.Length);
            return 0;
        }

        /// <summary>antisag &lt;Class&gt; &lt;model.xml&gt;: creates the joint class, hands it the joint, has it create its objects.</summary>
        public static int AntiSag(string[] args)
        {
            var model = HostApi.ModelFile.Load(args[2]);
            // The class is created, then given the model's joint, and only then asked to create
            // its objects. The role count is read afterwards, so it includes whatever
            // CreateObjects added.
            SideAntiSagBase2 joint = Create(args[1]);
            joint.Joint = model.Joint;
            joint.CreateObjects();
            Console.WriteLine(joint.GetType().FullName + " on joint '" + model.Joint.Name + "': " + model.Joint.Roles.Count + " roles");
            PrintRoles(model.Joint);
            return 0;
        }

        /// <summary>roles &lt;model.xml&gt;: ConstructRole's overloads on the joint handed to a joint class.</summary>
        public static int Roles(string[] args)
        {
            var model = HostApi.ModelFile.Load(args[1]);
            // The joint class is given the model's joint and then not kept; the ConstructRole
            // calls that follow are made on the ConstructionHelpers class.
            Create("TalvedexSideRailAntiSag").Joint = model.Joint;
            // Ten attribute codes. Role "One" gets the first, and so on up to "Ten", which gets
            // all of them. "Plain" uses the overload without the flag.
            var listed = new[] { eAttributeCodes.Param1_Value, eAttributeCodes.Param2_Value, eAttributeCodes.Param3_Value, eAttributeCodes.Param4_Value, eAttributeCodes.Param5_Value,
                eAttributeCodes.Param6_Value, eAttributeCodes.Param7_Value, eAttributeCodes.Param8_Value, eAttributeCodes.Param9_Value, eAttributeCodes.Param10_Value };
            var t = eClassType.eClassBeam;
            // The same twelve roles are built twice, first with the flag true, then false.
            foreach (bool all in new[] { true, false })
            {
                var roles = new[]
                {
                    ConstructionHelpers.ConstructRole("Plain", t),
                    ConstructionHelpers.ConstructRole("None", t, all),
                    ConstructionHelpers.ConstructRole("One", t, all, listed[0]),
                    ConstructionHelpers.ConstructRole("Two", t, all, listed[0], listed[1]),
                    ConstructionHelpers.ConstructRole("Three", t, all, listed[0], listed[1], listed[2]),
                    ConstructionHelpers.ConstructRole("Four", t, all, listed[0], listed[1], listed[2], listed[3]),
                    ConstructionHelpers.ConstructRole("Five", t, all, listed[0], listed[1], listed[2], listed[3], listed[4]),
                    ConstructionHelpers.ConstructRole("Six", t, all, listed[0], listed[1], listed[2], listed[3], listed[4], listed[5]),
                    ConstructionHelpers.ConstructRole("Seven", t, all, listed[0], listed[1], listed[2], listed[3], listed[4], listed[5], listed[6]),
                    ConstructionHelpers.ConstructRole("Eight", t, all, listed[0], listed[1], listed[2], listed[3], listed[4], listed[5], listed[6], listed[7]),
                    ConstructionHelpers.ConstructRole("Nine", t, all, listed[0], listed[1], listed[2], listed[3], listed[4], listed[5], listed[6], listed[7], listed[8]),
                    ConstructionHelpers.ConstructRole("Ten", t, all, listed[0], listed[1], listed[2], listed[3], listed[4], listed[5], listed[6], listed[7], listed[8], listed[9]),
                };
                Console.WriteLine("AllEditable " + all + ":");
                foreach (RoleClass role in roles)
                {
                    // An attribute value of 1 counts as editable and 0 as read-only; any other
                    // value lands in neither list. When the flag is true, only the editable count
                    // is printed, not the names.
                    var editable = role.Attributes.Where(kv => kv.Value == 1).Select(kv => kv.Key).ToList();
                    var readOnly = role.Attributes.Where(kv => kv.Value == 0).Select(kv => kv.Key.ToString()).ToList();
                    Console.WriteLine("  " + role.Name + ": " + editable.Count + " editable" + (all ? "" : " (" + string.Join(", ", editable) + ")")
                        + ", read-only: " + (readOnly.Count == 0 ? "none" : string.Join(", ", readOnly)));
                }
            }
            return 0;
        }

        /// <summary>
        /// Only these two class names are known; any other throws ArgumentException, which Main
        /// prints as an error.
        /// </summary>
        static SideAntiSagBase2 Create(string className)
        {
            switch (className)
            {
                case "ZenreNiaSideRailAntiSagNew": return new BelraLix.ZenreNiaSideRailAntiSagNew();
                case "TalvedexSideRailAntiSag": return new WelleLin.TalvedexSideRailAntiSag();
            }
            throw new ArgumentException("unknown anti-sag joint class " + className);
        }

        static void PrintRoles(JointClass joint)
        {
            foreach (RoleClass role in joint.Roles)
            {
                // Every attribute of the role is printed as key=value, in the order the collection
                // gives them.
                var set = role.Attributes.Select(kv => kv.Key + "=" + kv.Value);
                Console.WriteLine("  " + role.Name + " [" + role.ClassType + "] " + string.Join(", ", set));
            }
        }
    }
}
