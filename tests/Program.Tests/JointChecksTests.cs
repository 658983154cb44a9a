using NAJointDesign;
using Xunit;

namespace Program.Tests
{
    public class JointChecksTests
    {
        static JointDesignReport NewReport()
        {
            // Reading Root runs TestHost's initializer, which sets the working directory and data
            // folder before the units and report are built.
            Assert.NotNull(TestHost.Root);
            var report = new JointDesignReport(new UnitsManager(new AstSTEELAUTOMATIONLib.UnitsClass(false)));
            report.AddChapter("chapter");
            return report;
        }

        [Fact]
        public void EqualsComparesWithinATolerance()
        {
            // The tolerance absorbs rounding such as 0.1 + 0.2, but a difference of 0.001 already
            // counts as unequal.
            Assert.True(Utils.Equals(0.1 + 0.2, 0.3));
            Assert.False(Utils.Equals(20.0, 20.001));
        }

        [Fact]
        public void WeldFailsBelowTheMinimumSizeAndUnderLoadAndPassesOtherwise()
        {
            var t = new[] { 9.5, 9.0 };
            var fu = new[] { 400.0, 448.2 };
            Assert.Equal(CheckState.kOK, new WeldStrengthCheck(NAJoints.ClipAngle, new UnitsManager(null), NewReport(), NAStandard.LRFD, DesignSystem.Metric, 430, 6, 482.6, 1, t, fu, false).Check(300000));
            // A 3 mm weld fails even under a light 10 kN load, so the minimum size check alone
            // rejects it.
            Assert.Equal(CheckState.kNotOK, new WeldStrengthCheck(NAJoints.ClipAngle, new UnitsManager(null), NewReport(), NAStandard.LRFD, DesignSystem.Metric, 430, 3, 482.6, 1, t, fu, false).Check(10000));
            // The same weld and load as the first case fail under ASD while passing under LRFD.
            Assert.Equal(CheckState.kNotOK, new WeldStrengthCheck(NAJoints.ClipAngle, new UnitsManager(null), NewReport(), NAStandard.ASD, DesignSystem.Metric, 430, 6, 482.6, 1, t, fu, false).Check(300000));
        }

        [Fact]
        public void EccentricCoefficientIsTheBoltCountWithoutEccentricityAndFallsWithIt()
        {
            var tools = new DBEccentricallyLoadedBoltsTools();
            string table = tools.getRelatedTableName(1, 0, 0);
            // With zero eccentricity the coefficient equals the bolt count, 3.
            Assert.Equal(3, tools.getEccentricLoadCoeff(table, 3, 75, 0), 3);
            double near = tools.getEccentricLoadCoeff(table, 3, 75, 50), far = tools.getEccentricLoadCoeff(table, 3, 75, 150);
            Assert.True(near < 3 && far < near && far > 0);
        }

        [Fact]
        public void ReportKeepsTheGoverningCapacityAndFailsALoadAboveIt()
        {
            var report = NewReport();
            Assert.Equal(CheckState.kOK, report.Inequality1_GR("Inequality_Force", 100, 300));
            Assert.Equal(CheckState.kNotOK, report.Inequality1_GR("Inequality_Force", 250, 200));
            // MaxV keeps the lower capacity, 200 rather than 300. One failed inequality turns
            // Passed false.
            Assert.Equal(200, report.ConnectionCapacity.MaxV);
            Assert.False(report.Passed);
        }
    }
}
