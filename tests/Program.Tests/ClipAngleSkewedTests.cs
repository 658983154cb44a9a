/*
 * Exercises the skewed clip angle design module in two ways. One is the host's joint command for
 * check, presize and pages. The other is in process: Check loads a model, optionally overrides one
 * joint parameter, runs CheckJoint and returns the report text. Reports land in a JointDesign
 * folder under temp, named after the model. The one-input test deletes its report first, so the
 * existence check can prove nothing was written. The dialog test presses the parameters dialog's
 * OK button from a timer so ShowAutoConnectionSituationPages returns, then reads the situation
 * values written back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAJointDesign;
using Xunit;

namespace Program.Tests
{
    public class ClipAngleSkewedTests
    {
        /// <summary>
        /// For example, clipangleskewed-light and .txt give the temp JointDesign folder's
        /// clipangleskewed-light.txt.
        /// </summary>
        static string Report(string name, string extension) { return Path.Combine(Path.GetTempPath(), "JointDesign", name + extension); }

        /// <summary>Checks the model's joint as the host does, with its parameters changed first, and gives the detailed report.</summary>
        static string Check(string model, string parameter = null, object value = null)
        {
            // Fails early when TestHost.Root is unset.
            Assert.NotNull(TestHost.Root);
            var file = HostApi.ModelFile.Load(TestHost.Model(model));
            // The override changes only the loaded joint, not the model file on disk.
            if (parameter != null) file.StressJoint.Parameters[parameter] = value;
            var module = new ClipAngleSkewedDesign { Joint = file.StressJoint };
            module.CheckJoint();
            // The callers look for HTML-escaped text such as &lt;=, so this file is the HTML
            // report.
            return File.ReadAllText(module.GetLastReportFilename(false));
        }

        [Fact]
        public void CheckAcceptsALightLoadRejectsAHeavyOneAndLeavesAOneInputJointNotDone()
        {
            // Removes any earlier report, so the last assertion shows that the one-input check
            // writes none.
            File.Delete(Report("clipangleskewed-one-input", ".txt"));
            var (code, output) = TestHost.Run("joint", "ClipAngleSkewedDesign", "check", TestHost.Model("clipangleskewed-light.xml"));
            Assert.Contains("CheckJoint: eJointAccepted", output);
            Assert.Contains("Coped web of the secondary beam  OK", File.ReadAllText(Report("clipangleskewed-light", ".txt")));
            (code, output) = TestHost.Run("joint", "ClipAngleSkewedDesign", "check", TestHost.Model("clipangleskewed-heavy.xml"));
            Assert.Contains("CheckJoint: eJointRejected", output);
            Assert.Contains("Bolts in tension with prying", File.ReadAllText(Report("clipangleskewed-heavy", ".html")));
            (code, output) = TestHost.Run("joint", "ClipAngleSkewedDesign", "check", TestHost.Model("clipangleskewed-one-input.xml"));
            Assert.Contains("CheckJoint: eJointUndefined", output);
            Assert.False(File.Exists(Report("clipangleskewed-one-input", ".txt")));
        }

        [Fact]
        public void PresizeWritesTheAngleFromTheGaugeProfileBack()
        {
            var (code, output) = TestHost.Run("joint", "ClipAngleSkewedDesign", "presize", TestHost.Model("clipangleskewed-light.xml"));
            Assert.Contains("PresizeJoint: eJointAccepted", output);
            Assert.Contains("parameter AngleThickness = 9.5", output);
            Assert.Contains("parameter MainLegLength = 101.6", output);
            Assert.Contains("parameter SecLegLength = 88.9", output);
            Assert.Contains("parameter VertSetOut = 1", output);
        }

        [Fact]
        public void PagesAreHandedToTheHostAndFreed()
        {
            var (code, output) = TestHost.Run("joint", "ClipAngleSkewedDesign", "pages", TestHost.Model("clipangleskewed-light.xml"));
            Assert.Contains("page title 88136: TorsorsDlg", output);
            // Splitting on the phrase gives one more piece than it has occurrences, so this counts
            // exactly three freed pages.
            Assert.Equal(3, output.Split(new[] { "after freeing: disposed" }, System.StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void SituationDialogWritesItsValuesOnOK()
        {
            Assert.NotNull(TestHost.Root);
            var file = HostApi.ModelFile.Load(TestHost.Model("clipangleskewed-light.xml"));
            var module = new ClipAngleSkewedDesign { Joint = file.StressJoint };
            // ShowAutoConnectionSituationPages blocks while the dialog is open. This timer on the
            // message loop closes the dialog through its accept button.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                // Stopping first ensures the button is clicked only once.
                timer.Stop();
                ((Button)Application.OpenForms.OfType<ClipAngleSkewedParametersDlg>().Single().AcceptButton).PerformClick();
            };
            timer.Start();
            module.ShowAutoConnectionSituationPages(false);
            // These are the situation values the dialog writes when OK is pressed.
            Assert.Equal(20.0, file.StressJoint.Situation["BoltsDiameter"]);
            Assert.Equal(0, file.StressJoint.Situation["NoAngles"]);
            Assert.Equal(10.0, file.StressJoint.Situation["CutBack"]);
        }

        [Fact]
        public void SkewStretchesTheBackMarkAndMovesTheAxialLeverArmOnEitherSide()
        {
            // Main back mark (130 - 5.8 / sin 60) / 2 leaves 38.349 of the 100 leg; square, (130 - 5.8) / 2 leaves 37.9.
            Assert.Contains("35 mm &lt;= 38.349 mm", Check("clipangleskewed-light.xml"));
            Assert.Contains("35 mm &lt;= 37.9 mm", Check("clipangleskewed-square.xml"));
            // Prying lever b = 61.651 - 10 / 2 -+ tan 60 x 10 / 2 for both angles (sharper side) or the right one only.
            Assert.Contains("b = 47.991 mm", Check("clipangleskewed-heavy.xml"));
            string right = Check("clipangleskewed-heavy.xml", "NoAngles", 2);
            Assert.Contains("b = 65.312 mm", right);
            // The right-angle-only case must give a finite lever arm, not Infinity.
            Assert.DoesNotContain("Infinity", right);
        }
    }
}
