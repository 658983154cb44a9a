// Host commands for the joint-design modules: the host loads the model, creates the module,
// hands it the joint and calls it, as it does when a joint is checked, presized or edited.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AstSTEELAUTOMATIONLib;

namespace HostExample
{
    /// <summary>
    /// Each entry point takes the whole command-line array. args[0] is the command word that Main
    /// switched on, so the module class, the sub-command and the model path sit at args[1], args[2]
    /// and args[3], with an optional fifth word at args[4].
    /// </summary>
    public static class Joints
    {
        /// <summary>joint &lt;ModuleClass&gt; check|presize|pages|situation|info &lt;model.xml&gt; [seconds to show the pages]</summary>
        public static int Run(string[] args)
        {
            // The data folder is set first, so it is in place before the model is loaded and the
            // module is created.
            Program.SetDataFolder("data");
            var model = HostApi.ModelFile.Load(args[3]);
            StressModuleJointClass joint = model.StressJoint;
            INodeStressAppModule module = Create(args[1]);
            // The joint is handed over before any call on the module. Pages later reads it back
            // through module.Joint to create the torsors page.
            module.Joint = joint;
            switch (args[2])
            {
                case "check": return PrintResult("CheckJoint", module.CheckJoint(), module, joint);
                case "presize": return PrintResult("PresizeJoint", module.PresizeJoint(), module, joint);
                // The module is cast to INodeStressAppAutoConnection, so a module class without
                // that interface throws InvalidCastException, and Main prints it and returns 1.
                // Only the exact word "readonly" as the fifth argument passes true.
                case "situation":
                    ((INodeStressAppAutoConnection)module).ShowAutoConnectionSituationPages(args.Length > 4 && args[4] == "readonly");
                    foreach (var kv in joint.Situation) Console.WriteLine("situation " + kv.Key + " = " + kv.Value);
                    return 0;
                // The fifth word is parsed with the current culture. When it is absent, seconds is
                // 0 and the pages are only listed and freed, never shown.
                case "pages": return Pages(module, args.Length > 4 ? double.Parse(args[4]) : 0);
                case "info": return Info(module);
            }
            throw new ArgumentException("unknown joint command " + args[2]);
        }

        /// <summary>
        /// Matches the class name exactly, case included, and returns a new instance for each call;
        /// any other name throws.
        /// </summary>
        static INodeStressAppModule Create(string className)
        {
            switch (className)
            {
                case "ClipAngleDesign": return new NAJointDesign.ClipAngleDesign();
                case "ClipAngleSkewedDesign": return new NAJointDesign.ClipAngleSkewedDesign();
                case "SpliceJointDesign": return new NAJointDesign.SpliceJointDesign();
                case "FrontPlateSpliceDesign": return new NAJointDesign.FrontPlateSpliceDesign();
                case "SingleSideEndPlateDesign": return new NAJointDesign.SingleSideEndPlateDesign();
                case "GableWallEPDesign": return new NAJointDesign.GableWallEPDesign();
            }
            throw new ArgumentException("unknown joint-design module " + className);
        }

        /// <summary>
        /// (int)status indexes the three names, so a status of 1 prints eJointAccepted.
        /// </summary>
        static int PrintResult(string call, eJointStatus status, INodeStressAppModule module, StressModuleJointClass joint)
        {
            // The host's statuses carry several spellings each; the first module's are printed.
            Console.WriteLine(call + ": " + new[] { "eJointUndefined", "eJointAccepted", "eJointRejected" }[(int)status]);
            // Only the names the joint lists in Written are printed. Each value is formatted with
            // the invariant culture, so a decimal prints with a dot whatever the machine's
            // culture.
            foreach (string name in joint.Written)
                Console.WriteLine("  parameter " + name + " = " + Convert.ToString(joint.Parameters[name], System.Globalization.CultureInfo.InvariantCulture));
            // true asks for the quick report and false for the detailed one, as in Info.
            // File.Exists gives false for a null or empty name, so no report prints "(not
            // written)".
            foreach (bool quick in new[] { true, false })
            {
                string report = module.GetLastReportFilename(quick);
                Console.WriteLine("  report " + report + (File.Exists(report) ? " (" + new FileInfo(report).Length + " bytes)" : " (not written)"));
            }
            // Returns 0 whatever the status; the result only shows in the printed text.
            return 0;
        }

        /// <summary>Has the module create its pages into a property sheet, shows the sheet for a while when asked, then frees them.</summary>
        static int Pages(INodeStressAppModule module, double seconds)
        {
            // Both page arrays are filled by the module against the same property sheet, which
            // also supplies the printed prompt.
            var pages = new RulePageArrayClass();
            var settings = new RulePageArrayClass();
            var sheet = new PropertySheetDataClass();
            module.GetUserPages(pages, sheet);
            module.GetUserSettingsPages(settings, sheet);
            RulePage torsors = module.Joint.CreateRulePage();
            module.GetUserTorsorsPage(torsors);
            Console.WriteLine("sheet prompt " + sheet.SheetPrompt);
            // The user pages, then the settings pages, then the torsors page. This one order is
            // used for the listing, the tabs and the check after freeing.
            var all = new System.Collections.Generic.List<RulePage>(pages);
            all.AddRange(settings);
            all.Add(torsors);
            foreach (RulePage page in all)
            {
                // Control.FromHandle gives null when the handle belongs to no WinForms control of
                // this process, which prints "no window".
                Control control = Control.FromHandle(new IntPtr(page.hWnd));
                Console.WriteLine("page title " + page.title + ": " + (control == null ? "no window" : control.GetType().Name + " '" + control.Text + "'"));
            }
            if (seconds > 0)
            {
                var form = new Form { Text = "Property sheet " + sheet.SheetPrompt, Width = 520, Height = 420 };
                var tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (RulePage page in all)
                {
                    Control control = Control.FromHandle(new IntPtr(page.hWnd));
                    var tab = new TabPage(page.title + " " + control.Text);
                    control.Dock = DockStyle.Fill;
                    tab.Controls.Add(control);
                    tabs.TabPages.Add(tab);
                }
                form.Controls.Add(tabs);
                form.Show();
                // Pumps messages with DoEvents every 50 ms until the deadline, so the command
                // returns by itself. For example, 2.5 seconds gives about 50 passes.
                for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
                    Application.DoEvents();
                // Removing the tabs before Dispose keeps the form from disposing the module's page
                // controls, which the module frees itself next.
                form.Controls.Clear();
                form.Dispose();
            }
            module.FreeUserPages();
            module.FreeUserTorsorsPage();
            // Each handle is looked up again; "disposed" means no control maps to it any more.
            foreach (RulePage page in all)
                Console.WriteLine("page title " + page.title + " after freeing: " + (Control.FromHandle(new IntPtr(page.hWnd)) == null ? "disposed" : "still open"));
            return 0;
        }

        static int Info(INodeStressAppModule module)
        {
            module.GetProcessingModes(out bool check, out bool presize, out bool import, out bool export);
            Console.WriteLine("GetProcessingModes: check " + check + ", presize " + presize + ", import " + import + ", export " + export);
            Console.WriteLine("GetLastReportFilename(quick): " + module.GetLastReportFilename(true));
            Console.WriteLine("GetLastReportFilename(detailed): " + module.GetLastReportFilename(false));
            string feature = "";
            // feature starts empty and is filled through ref; both the return value and the string
            // are printed.
            Console.WriteLine("GetFeatureName: " + module.GetFeatureName(ref feature) + " " + feature);
            Console.WriteLine("DesignEngineAvailable: " + module.DesignEngineAvailable());
            Console.WriteLine("ModuleName: " + module.ModuleName);
            return 0;
        }
    }
}
