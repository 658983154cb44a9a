/*
 * Runs the clip angle design module through TestHost's joint command for check, presize, pages and
 * info. Each test asserts on the host output and on the text or HTML reports written to the temp
 * JointDesign folder. The check test also writes a modified copy of the heavy model to temp, with
 * a large N and a small T, to reach the case where bolt tension leaves no shear strength.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
    public class ClipAngleTests
    {
        static string Report(string name, string extension) { return Path.Combine(Path.GetTempPath(), "JointDesign", name + extension); }

        [Fact]
        public void CheckAcceptsALightLoadRejectsAHeavyOneAndLeavesAOneInputJointUndefined()
        {
            // Deleting the three reports means the final existence check reflects only this run.
            foreach (string name in new[] { "clipangle-light", "clipangle-heavy", "clipangle-one-input" })
                File.Delete(Report(name, ".txt"));
            var (code, output) = TestHost.Run("joint", "ClipAngleDesign", "check", TestHost.Model("clipangle-light.xml"));
            Assert.Equal(0, code);
            Assert.Contains("CheckJoint: eJointAccepted", output);
            Assert.Contains("Coped web of the secondary beam  OK", File.ReadAllText(Report("clipangle-light", ".txt")));
            Assert.Contains("Bolt bearing and tear-out", File.ReadAllText(Report("clipangle-light", ".html")));
            (code, output) = TestHost.Run("joint", "ClipAngleDesign", "check", TestHost.Model("clipangle-heavy.xml"));
            Assert.Contains("CheckJoint: eJointRejected", output);
            string heavy = File.ReadAllText(Report("clipangle-heavy", ".txt"));
            // The 600 kN demand exceeds the 348.209 kN combined capacity.
            Assert.Contains("Bolts in combined tension and shear (J3.7): 600 kN <= 348.209 kN  FAILED", heavy);
            Assert.Contains("Bolts in tension with prying", heavy);
            // Tension beyond the bolts' tensile strength leaves them no shear strength.
            string tension = Path.Combine(Path.GetTempPath(), "clipangle-tension.xml");
            // Renaming the model sends its report to clipangle-tension. The load goes from N
            // 150000 and T 600000 to N 2000000 and T 10000, and the report shows T as the 10 kN
            // demand.
            File.WriteAllText(tension, File.ReadAllText(TestHost.Model("clipangle-heavy.xml"))
                .Replace("clipangle-heavy", "clipangle-tension").Replace("N=\"150000\" T=\"600000\"", "N=\"2000000\" T=\"10000\""));
            // The exit code is ignored; only the report line matters.
            TestHost.Run("joint", "ClipAngleDesign", "check", tension);
            Assert.Contains("Bolts in combined tension and shear (J3.7): 10 kN <= 0 kN  FAILED", File.ReadAllText(Report("clipangle-tension", ".txt")));
            (code, output) = TestHost.Run("joint", "ClipAngleDesign", "check", TestHost.Model("clipangle-one-input.xml"));
            Assert.Contains("CheckJoint: eJointUndefined", output);
            Assert.False(File.Exists(Report("clipangle-one-input", ".txt")));
        }

        [Fact]
        public void PresizeWritesTheGaugeAndTableValuesBack()
        {
            var (code, output) = TestHost.Run("joint", "ClipAngleDesign", "presize", TestHost.Model("clipangle-light.xml"));
            Assert.Contains("PresizeJoint: eJointAccepted", output);
            // A presized joint prints each parameter it writes back.
            Assert.Contains("parameter AngleSize = L4X3-1/2X3/8", output);
            Assert.Contains("parameter VertNoBoltsGr1 = 3", output);
            Assert.Contains("parameter VertSetOut = 1", output);
            (code, output) = TestHost.Run("joint", "ClipAngleDesign", "presize", TestHost.Model("clipangle-heavy.xml"));
            Assert.Contains("PresizeJoint: eJointRejected", output);
            // A rejected presize still prints the bolt diameter it wrote.
            Assert.Contains("parameter BoltsDiameter = 20", output);
        }

        [Fact]
        public void PagesAreHandedToTheHostAndFreed()
        {
            var (code, output) = TestHost.Run("joint", "ClipAngleDesign", "pages", TestHost.Model("clipangle-light.xml"));
            Assert.Contains("sheet prompt 88140", output);
            Assert.Contains("page title 88136: TorsorsDlg", output);
            Assert.Contains("page title 88140: NAStandardDlg", output);
            Assert.Contains("SimpleTorsorsDlg", output);
            // Splitting on the phrase gives one more piece than it has occurrences, so this counts
            // three freed pages.
            Assert.Equal(3, output.Split(new[] { "after freeing: disposed" }, System.StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void InfoGivesTheModulesAnswers()
        {
            var (code, output) = TestHost.Run("joint", "ClipAngleDesign", "info", TestHost.Model("clipangle-light.xml"));
            // Info prints the module's answers without checking the joint.
            Assert.Contains("GetProcessingModes: check True, presize True, import False, export False", output);
            Assert.Contains("GetLastReportFilename(detailed): " + Report("clipangle-light", ".html"), output);
            Assert.Contains("GetFeatureName: True JOINT_DESIGN_NA", output);
            Assert.Contains("ModuleName: NA Design", output);
        }
    }
}
