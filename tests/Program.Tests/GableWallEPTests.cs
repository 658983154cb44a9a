/*
 * Runs the gable wall end-plate design module through TestHost in check, presize and pages modes
 * against XML models. It asserts on the console output and on the text and HTML reports that a run
 * leaves under the temp folder's JointDesign directory. The check test covers accepted, rejected
 * and undefined joints. The presize test reads back the parameters written into the output,
 * including a run on a thin-plate copy of a model. The pages test counts how many pages are
 * reported freed.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
    public class GableWallEPTests
    {
        /// <summary>
        /// Report files are named after the model file, so each model's path is found here by name
        /// and extension.
        /// </summary>
        static string Report(string name, string extension) { return Path.Combine(Path.GetTempPath(), "JointDesign", name + extension); }

        [Fact]
        public void CheckAcceptsRejectsAndNeedsTwoInputs()
        {
            // Deleting first keeps the File.Exists assertion below from passing or failing on a
            // report left by an earlier run.
            File.Delete(Report("gablewall-one-input", ".txt"));
            var (code, output) = TestHost.Run("joint", "GableWallEPDesign", "check", TestHost.Model("gablewall-light.xml"));
            Assert.Contains("CheckJoint: eJointAccepted", output);
            // W12X26's flange: 165 / (2 x 9.7) against 0.56 sqrt(E / Fy).
            Assert.Contains("Secondary beam profile  OK", File.ReadAllText(Report("gablewall-light", ".txt")));
            (code, output) = TestHost.Run("joint", "GableWallEPDesign", "check", TestHost.Model("gablewall-heavy.xml"));
            Assert.Contains("CheckJoint: eJointRejected", output);
            // The plate reaches past the column's flange on one side: the web weld runs the
            // column's depth (310 / cos) on that side and 90 mm on the other, both faces.
            string heavy = File.ReadAllText(Report("gablewall-heavy", ".html"));
            Assert.Contains("x 491.546 mm = 603.905 kN", heavy);
            // The line reads load <= capacity, with the 350.884 kN capacity below the 616.923 kN
            // load, which fits the rejected joint above.
            Assert.Contains("Bolt shear strength (J3.6): 616.923 kN <= 350.884 kN  FAILED", File.ReadAllText(Report("gablewall-heavy", ".txt")));
            (code, output) = TestHost.Run("joint", "GableWallEPDesign", "check", TestHost.Model("gablewall-one-input.xml"));
            Assert.Contains("CheckJoint: eJointUndefined", output);
            // A joint given only one input is left undefined and gets no text report.
            Assert.False(File.Exists(Report("gablewall-one-input", ".txt")));
        }

        [Fact]
        public void BoltBearingOnTheRafterTakesItsEdgeOnlyWhereThePlateOverhangsIt()
        {
            TestHost.Run("joint", "GableWallEPDesign", "check", TestHost.Model("gablewall-light.xml"));
            // The light model's plate does not overhang the rafter, so its HTML report has no beam
            // edge bearing line.
            Assert.DoesNotContain("Beam, at the edge", File.ReadAllText(Report("gablewall-light", ".html")));
            // The plate overhangs the rafter's end by 20 mm on its 50 mm side: the rows are
            // reversed so that edge is checked, 50 - 20 - 22 / 2 = 19 mm.
            var (code, output) = TestHost.Run("joint", "GableWallEPDesign", "check", TestHost.Model("gablewall-end.xml"));
            Assert.Contains("CheckJoint: eJointAccepted", output);
            // The 19 mm worked out above appears as the second factor, after 1.2 and before 9 mm
            // and 448.2 MPa.
            Assert.Contains("1.2 x 19 mm x 9 mm x 448.2 MPa", File.ReadAllText(Report("gablewall-end", ".html")));
        }

        [Fact]
        public void PresizeWritesBoltsPlateAndWeldsBack()
        {
            var (code, output) = TestHost.Run("joint", "GableWallEPDesign", "presize", TestHost.Model("gablewall-heavy.xml"));
            Assert.Contains("PresizeJoint: eJointAccepted", output);
            Assert.Contains("parameter BoltDiameter = 22", output);
            Assert.Contains("parameter NumberOfBoltsInX = 3", output);
            Assert.Contains("parameter PlateThickness = 12", output);
            Assert.Contains("parameter WeldThicknessEndPlateWeb = 6.96", output);
            Assert.Contains("parameter WeldThicknessEndPlateFlangeTop = 6.96", output);
            // A 6 mm plate is thickened once; the pass after that ends the presize.
            string thin = Path.Combine(Path.GetTempPath(), "gablewall-thin.xml");
            // The copy differs only where the exact attribute text matches; if it does not match,
            // the copy keeps 12 and the later assertion on 7 fails.
            File.WriteAllText(thin, File.ReadAllText(TestHost.Model("gablewall-heavy.xml")).Replace("\"PlateThickness\" value=\"12.0\"", "\"PlateThickness\" value=\"6.0\""));
            // Running on a task lets the 60 s Wait return false and fail the test if the presize
            // never ends, instead of hanging the run.
            var presize = System.Threading.Tasks.Task.Run(() => TestHost.Run("joint", "GableWallEPDesign", "presize", thin));
            Assert.True(presize.Wait(60000));
            Assert.Contains("parameter PlateThickness = 7", presize.Result.Output);
        }

        [Fact]
        public void PagesAreHandedToTheHostAndFreed()
        {
            var (code, output) = TestHost.Run("joint", "GableWallEPDesign", "pages", TestHost.Model("gablewall-light.xml"));
            Assert.Contains("page title 88136: TorsorsDlg", output);
            Assert.Contains("page title 88140: NAStandardDlg", output);
            // Splitting on the phrase gives one more piece than its count, so this asserts exactly
            // three pages were freed.
            Assert.Equal(3, output.Split(new[] { "after freeing: disposed" }, System.StringSplitOptions.None).Length - 1);
        }
    }
}
