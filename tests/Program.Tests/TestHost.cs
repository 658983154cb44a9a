using System;
using System.IO;
using Xunit;

// The host's state (registry, the shared rules connection, forms) is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>Runs tests from the repository's root with the data folder set, as the host example does.</summary>
    public static class TestHost
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                dir = dir.Parent;
            Environment.CurrentDirectory = dir.FullName;
            HostExample.Program.SetDataFolder(Path.Combine(dir.FullName, "data"));
            return dir.FullName;
        }

        public static string Model(string name) { return Path.Combine(Root, "examples", "models", name); }

        /// <summary>Runs a HostExample command and returns its exit code and what it printed.</summary>
        public static (int Code, string Output) Run(params string[] args)
        {
            var saved = Console.Out;
            var text = new StringWriter();
            Console.SetOut(text);
            try { return (HostExample.Program.Main(args), text.ToString()); }
            finally { Console.SetOut(saved); }
        }
    }
}
