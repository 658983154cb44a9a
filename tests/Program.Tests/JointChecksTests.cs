/*
 * Tests joint-design library types directly: tolerant float equality, weld strength checks, the
 * eccentric bolt coefficient table and the report's inequality and capacity tracking. One test
 * instead changes the BoltCheckMethod default in the SQLite database through ODBC, runs three
 * modules, and restores the old value.
 */
using NAJointDesign;
using Xunit;

namespace Program.Tests
{
    public class JointChecksTests
    {
        /// <summary>
        /// Each test gets a fresh report with a single chapter, built only after TestHost.Root is
        /// shown to be set.
        /// </summary>
        static JointDesignReport NewReport()
        {
            Assert.NotNull(TestHost.Root);
            var report = new JointDesignReport(new UnitsManager(new AstSTEELAUTOMATIONLib.UnitsClass(false)));
            report.AddChapter("chapter");
            return report;
        }

        [Fact]
        public void EqualsComparesWithinATolerance()
        {
            // In binary floating point 0.1 + 0.2 is not exactly 0.3, so this passes only through
            // the tolerance, while a 0.001 gap is outside it.
            Assert.True(Utils.Equals(0.1 + 0.2, 0.3));
            Assert.False(Utils.Equals(20.0, 20.001));
        }

        [Fact]
        public void WeldFailsBelowTheMinimumSizeAndUnderLoadAndPassesOtherwise()
        {
            var t = new[] { 9.5, 9.0 };
            var fu = new[] { 400.0, 448.2 };
            // The three checks differ only in standard, weld size and load: size 3 fails even at a
            // load of 10000, and ASD fails where LRFD passes with the same size and load.
            Assert.Equal(CheckState.kOK, new WeldStrengthCheck(NAJoints.ClipAngle, new UnitsManager(null), NewReport(), NAStandard.LRFD, DesignSystem.Metric, 430, 6, 482.6, 1, t, fu, false).Check(300000));
            Assert.Equal(CheckState.kNotOK, new WeldStrengthCheck(NAJoints.ClipAngle, new UnitsManager(null), NewReport(), NAStandard.LRFD, DesignSystem.Metric, 430, 3, 482.6, 1, t, fu, false).Check(10000));
            Assert.Equal(CheckState.kNotOK, new WeldStrengthCheck(NAJoints.ClipAngle, new UnitsManager(null), NewReport(), NAStandard.ASD, DesignSystem.Metric, 430, 6, 482.6, 1, t, fu, false).Check(300000));
        }

        [Fact]
        public void EccentricCoefficientIsTheBoltCountWithoutEccentricityAndFallsWithIt()
        {
            var tools = new DBEccentricallyLoadedBoltsTools();
            string table = tools.getRelatedTableName(1, 0, 0);
            // With zero eccentricity the coefficient equals the three bolts, to three decimals.
            Assert.Equal(3, tools.getEccentricLoadCoeff(table, 3, 75, 0), 3);
            double near = tools.getEccentricLoadCoeff(table, 3, 75, 50), far = tools.getEccentricLoadCoeff(table, 3, 75, 150);
            // The coefficient drops below the bolt count and keeps falling from 50 to 150, yet
            // stays positive.
            Assert.True(near < 3 && far < near && far > 0);
        }

        [Fact]
        public void TheConfiguredBoltCheckMethodHoldsWhereTheJointStoresNone()
        {
            using (var database = new System.Data.Odbc.OdbcConnection("DRIVER=SQLite3;Database=" + System.IO.Path.Combine(TestHost.Root, "data", "NAJointDesign.db")))
            {
                database.Open();
                // The current value is read first so the finally block can put it back.
                object configured = new System.Data.Odbc.OdbcCommand("SELECT Value FROM Defaults WHERE Name = 'BoltCheckMethod'", database).ExecuteScalar();
                var configure = new System.Data.Odbc.OdbcCommand("UPDATE Defaults SET Value = ? WHERE Name = 'BoltCheckMethod'", database);
                // ODBC binds ? markers by position, so the parameter name is not used for
                // matching.
                configure.Parameters.AddWithValue("value", "1");
                configure.ExecuteNonQuery();
                try
                {
                    foreach (var (module, model) in new[] { ("ClipAngleDesign", "clipangle-light"), ("ClipAngleSkewedDesign", "clipangleskewed-light"), ("SpliceJointDesign", "splice-bolted") })
                    {
                        TestHost.Run("joint", module, "check", TestHost.Model(model + ".xml"));
                        Assert.Contains("Bolt shear strength, elastic method", System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "JointDesign", model + ".html")));
                    }
                }
                finally
                {
                    // Reusing the command with the saved value restores the default even when an
                    // assertion above throws.
                    configure.Parameters[0].Value = configured;
                    configure.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void ReportKeepsTheGoverningCapacityAndFailsALoadAboveIt()
        {
            var report = NewReport();
            Assert.Equal(CheckState.kOK, report.Inequality1_GR("Inequality_Force", 100, 300));
            Assert.Equal(CheckState.kNotOK, report.Inequality1_GR("Inequality_Force", 250, 200));
            // After capacities of 300 and 200, MaxV holds 200, and the failed second inequality
            // leaves the report not passed.
            Assert.Equal(200, report.ConnectionCapacity.MaxV);
            Assert.False(report.Passed);
        }
    }
}
