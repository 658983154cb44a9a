// The host's part, one command per job kind: it loads the model into the stand-in, creates the
// project's real classes, hands them what the host hands them, calls them and prints the results.
using System;
using System.IO;

namespace HostExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "rules": return Library.Rules(args);
                    case "geometry": return Library.Geometry();
                    case "antisag": return Library.AntiSag(args);
                    case "roles": return Library.Roles(args);
                    case "joint": return Joints.Run(args);
                    case "bom": return Bom.Run(args);
                }
                Console.WriteLine("usage: HostExample rules [dataFolder] | geometry | antisag <Class> <model.xml> | roles <model.xml> | joint <ModuleClass> check|presize|pages|situation|info <model.xml>");
                return 2;
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
        }

        /// <summary>Sets the registry value the host's installer sets: the data folder.</summary>
        public static void SetDataFolder(string folder)
        {
            string path = Path.GetFullPath(folder);
            if (!path.EndsWith("/") && !path.EndsWith("\\")) path += Path.DirectorySeparatorChar;
            Microsoft.Win32.Registry.SetValue(ASBaseLibrary.RulesDbAccess.EnvironmentKey, "DataPath", path);
        }
    }
}
