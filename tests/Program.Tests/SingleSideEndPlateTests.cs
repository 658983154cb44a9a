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
                pattern.IntermedDistRows[0] = pattern.IntermedDistRows[3] = 40;
                pattern.IntermedDistRows[1] = pattern.IntermedDistRows[2] = 80;
                pattern.IntermedDistCols[0] = pattern.IntermedDistCols[2] = 40;
                pattern.IntermedDistCols[1] = 100;
                var bolts = new BoltStrengthCheck_MomentEndPlate(NAJoints.SingleSideEndPlate, new UnitsManager(null), report, NAStandard.LRFD, DesignSystem.Metric,
                    pattern, new[] { 12.0, 15.0 }, 400, 4, 2, dfBoltFlangeDist, false) { SecBeamWidth = 150 };
                CheckState state = bolts.Check(100000, 0, V);
                Assert.Contains("<= 481.592 kN", string.Join("\n", System.Array.ConvertAll(report.Chapter[0].Section[1].Paragraph, p => p.Text)));
                return state;
            }
            Assert.Equal(CheckState.kOK, Check(200000, 40));
            Assert.Equal(CheckState.kNotOK, Check(500000, 40));
            Assert.Equal(CheckState.kNotOK, Check(200000, 25));
        }
    }
}
