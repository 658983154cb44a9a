/*
 * Tests the single-side end plate design in two ways. The first builds a bolt pattern and
 * BoltStrengthCheck_MomentEndPlate directly and reads the report it fills. The second runs the
 * host's joint command for check, presize and pages on beam-to-beam and column-flange models. The
 * local function Check builds a new report and pattern on every call, so each assertion sees only
 * its own results. Host reports are read from the temp JointDesign folder; the one-input test
 * deletes its report first to show none is written.
 */
using System.IO;
using NAJointDesign;
using Xunit;

namespace Program.Tests
{
    public class SingleSideEndPlateTests
    {
        static string Report(string name, string extension) { return Path.Combine(Path.GetTempPath(), "JointDesign", name + extension); }

        [Fact]
        public void MomentEndPlateBoltsTakeTheShearWithTheMomentsTensionAndCheckTheFlangeDistance()
        {
            Assert.NotNull(TestHost.Root);
            // 100 kN m over 400 mm on 4 tension bolts of 20 mm, 2 shear bolts: 0.75 x 642.1 kN = 481.6 kN.
            CheckState Check(double V, double dfBoltFlangeDist)
            {
                var report = new JointDesignReport(new UnitsManager(null));
                var pattern = new RectangularBoltPattern(DesignSystem.Metric, 3, 2, 20, 2);
                // Row distances are 40, 80, 80, 40 and column distances 40, 100, 40.
                pattern.IntermedDistRows[0] = pattern.IntermedDistRows[3] = 40;
                pattern.IntermedDistRows[1] = pattern.IntermedDistRows[2] = 80;
                pattern.IntermedDistCols[0] = pattern.IntermedDistCols[2] = 40;
                pattern.IntermedDistCols[1] = 100;
                var bolts = new BoltStrengthCheck_MomentEndPlate(NAJoints.SingleSideEndPlate, new UnitsManager(null), report, NAStandard.LRFD, DesignSystem.Metric,
                    pattern, new[] { 12.0, 15.0 }, 400, 4, 2, dfBoltFlangeDist, false) { SecBeamWidth = 150 };
                // Only V and the flange distance differ between calls. The asserted 481.592 kN
                // capacity line therefore appears on every call, and the returned state decides
                // pass or fail.
                CheckState state = bolts.Check(100000, 0, V);
                // The capacity line is looked for among the paragraphs of the first chapter's
                // second section.
                Assert.Contains("<= 481.592 kN", string.Join("\n", System.Array.ConvertAll(report.Chapter[0].Section[1].Paragraph, p => p.Text)));
                return state;
            }
            Assert.Equal(CheckState.kOK, Check(200000, 40));
            // 500000 exceeds the 481.6 kN capacity, while 200000 stays below it.
            Assert.Equal(CheckState.kNotOK, Check(500000, 40));
            // The shear passes here, so the 25 flange distance alone makes the check fail.
            Assert.Equal(CheckState.kNotOK, Check(200000, 25));
        }

        [Fact]
        public void CheckTellsBeamToBeamFromColumnFlangeAndRejectsOverload()
        {
            // Deleting old reports lets the one-input existence check prove nothing is written.
            foreach (string name in new[] { "endplate-beam", "endplate-one-input" })
                File.Delete(Report(name, ".txt"));
            var (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "check", TestHost.Model("endplate-beam.xml"));
            Assert.Contains("CheckJoint: eJointAccepted", output);
            string beam = File.ReadAllText(Report("endplate-beam", ".txt"));
            Assert.Contains("End plate  OK", beam);
            Assert.Contains("Coped web of the secondary beam  OK", beam);
            // A beam-to-beam joint has no column flange check.
            Assert.DoesNotContain("Column under the flange force", beam);
            (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "check", TestHost.Model("endplate-beam-heavy.xml"));
            Assert.Contains("CheckJoint: eJointRejected", output);
            // The 600 kN demand exceeds the plate's 554.4 kN rupture capacity.
            Assert.Contains("Shear rupture of the plate through the holes (J4.2): 600 kN <= 554.4 kN  FAILED", File.ReadAllText(Report("endplate-beam-heavy", ".txt")));
            (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "check", TestHost.Model("endplate-one-input.xml"));
            Assert.Contains("CheckJoint: eJointUndefined", output);
            Assert.False(File.Exists(Report("endplate-one-input", ".txt")));

            // 50 kN m over the beam's flanges (399 - 8.8 mm) gives a flange force of 128.139 kN.
            (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "check", TestHost.Model("endplate-column.xml"));
            Assert.Contains("CheckJoint: eJointAccepted", output);
            string column = File.ReadAllText(Report("endplate-column", ".html"));
            Assert.Contains("128.139 kN &lt;= 418.838 kN", column);
            // The shear line shows V and the factored capacity with 0.75.
            Assert.Contains("V = 100 kN; phi Rn = 0.75 x 853.824 kN", column);
            (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "check", TestHost.Model("endplate-column-heavy.xml"));
            Assert.Contains("CheckJoint: eJointRejected", output);
            // The heavy column model fails flange local bending at 640.697 kN against 628.216 kN.
            Assert.Contains("Flange local bending of the column (J10.1): 640.697 kN <= 628.216 kN  FAILED", File.ReadAllText(Report("endplate-column-heavy", ".txt")));
        }

        [Fact]
        public void PresizeStepsThePlateAndStartsTheWeldFromTheForce()
        {
            var (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "presize", TestHost.Model("endplate-beam.xml"));
            Assert.Contains("PresizeJoint: eJointAccepted", output);
            Assert.Contains("parameter PlateThickness = 10", output);
            // 600 kN shear and 100 kN tension: the plate's rupture needs 11 mm, the web weld
            // 608.3 kN / (0.75 x 0.6 x 482.633 MPa x 0.707 x 440 mm) = 9.0 mm; the bolts' edges stay too small.
            (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "presize", TestHost.Model("endplate-beam-heavy.xml"));
            Assert.Contains("PresizeJoint: eJointRejected", output);
            Assert.Contains("parameter PlateThickness = 11", output);
            // The weld size is printed with two decimals.
            Assert.Contains("parameter Sec1Web = 9.00", output);
            // The bolt diameter stays at 20 even though presize rejects the joint.
            Assert.Contains("parameter BoltsDiameter = 20", output);
        }

        [Fact]
        public void PagesAreHandedToTheHostAndFreed()
        {
            var (code, output) = TestHost.Run("joint", "SingleSideEndPlateDesign", "pages", TestHost.Model("endplate-column.xml"));
            Assert.Contains("page title 88136: TorsorsDlg", output);
            Assert.Contains("page title 88140: NAStandardDlg", output);
            // Three pages must be freed, counted as occurrences of the phrase.
            Assert.Equal(3, output.Split(new[] { "after freeing: disposed" }, System.StringSplitOptions.None).Length - 1);
        }
    }
}
