/*
 * xUnit tests that run the FrontPlateSpliceDesign module through TestHost on model files and check
 * its console output and the text or HTML reports it writes. Most tests pass TestHost.Run a
 * command (check, presize, pages or situation) and a model path. One test drives the module
 * in-process so it can change a setting between two checks. Reports are found by the model's name,
 * so a derived model is renamed to get its own report.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    public class FrontPlateSpliceTests
    {
        /// <summary>
        /// Builds a report path from the model name, e.g. Report("frontplatesplice-light", ".txt")
        /// gives the temp folder's JointDesign/frontplatesplice-light.txt.
        /// </summary>
        static string Report(string name, string extension) { return Path.Combine(Path.GetTempPath(), "JointDesign", name + extension); }

        [Fact]
        public void CheckAcceptsALightSpliceRejectsAHeavyOneAndLeavesAOneInputJointWithoutResult()
        {
            // Earlier reports are removed so that the reads below, and the check that a report is
            // absent, reflect only this run.
            foreach (string name in new[] { "frontplatesplice-light", "frontplatesplice-heavy", "frontplatesplice-one-input" })
                File.Delete(Report(name, ".txt"));
            var (code, output) = TestHost.Run("joint", "FrontPlateSpliceDesign", "check", TestHost.Model("frontplatesplice-light.xml"));
            Assert.Contains("CheckJoint: eJointAccepted", output);
            string light = File.ReadAllText(Report("frontplatesplice-light", ".txt"));
            Assert.Contains("Maximum shear force: 526.327 kN (governed by: Bolts)", light);
            Assert.Contains("The joint is accepted.", light);
            (code, output) = TestHost.Run("joint", "FrontPlateSpliceDesign", "check", TestHost.Model("frontplatesplice-heavy.xml"));
            Assert.Contains("CheckJoint: eJointRejected", output);
            string heavy = File.ReadAllText(Report("frontplatesplice-heavy", ".txt"));
            Assert.Contains("Bolt shear strength (J3.6): 1400 kN <= 526.327 kN  FAILED", heavy);
            Assert.Contains("Axial load  OK", heavy);
            (code, output) = TestHost.Run("joint", "FrontPlateSpliceDesign", "check", TestHost.Model("frontplatesplice-one-input.xml"));
            // The one-input model is checked as undefined, and unlike the other two models it
            // leaves no .txt report.
            Assert.Contains("CheckJoint: eJointUndefined", output);
            Assert.False(File.Exists(Report("frontplatesplice-one-input", ".txt")));
        }

        [Fact]
        public void APartialPlateEndingAboveTheBottomFlangeIsWeldedOnlyAlongItsHeight()
        {
            // Plate type 1, flush with the top and its bottom 30 mm above the beams' bottom.
            string partial = Path.Combine(Path.GetTempPath(), "frontplatesplice-partial.xml");
            // Derives a new model by text replacement. The new name gives it a separate report,
            // the plate type changes from 0 to 1, and the fixed PlateHeight is replaced by top and
            // bottom projections.
            File.WriteAllText(partial, File.ReadAllText(TestHost.Model("frontplatesplice-light.xml")).Replace("frontplatesplice-light", "frontplatesplice-partial")
                .Replace("\"PlateType\" value=\"0\"", "\"PlateType\" value=\"1\"").Replace("<param name=\"PlateHeight\" value=\"429.0\" />", "<param name=\"ProjTop\" value=\"0\" /><param name=\"ProjBottom\" value=\"-30\" />"));
            TestHost.Run("joint", "FrontPlateSpliceDesign", "check", partial);
            // This weld line in the HTML report shows the throat and the weld length used for the
            // partial plate.
            Assert.Contains("x 3.536 mm x 660.4 mm = 676.13 kN", File.ReadAllText(Report("frontplatesplice-partial", ".html")));
        }

        [Fact]
        public void RowsBeyondTheBeamsDepthAreCheckedForTheFlangeForce()
        {
            var (code, output) = TestHost.Run("joint", "FrontPlateSpliceDesign", "check", TestHost.Model("frontplatesplice-extended.xml"));
            Assert.Contains("CheckJoint: eJointAccepted", output);
            string text = File.ReadAllText(Report("frontplatesplice-extended", ".html"));
            // 40 kN m over 399 - 8.8 / 2 mm plus 20 kN / 2, on the plate spanning the 120 mm between
            // the rows either side of the flange, and on the flange welds, 2 x 140 - 6.4 + 2 x 8.8 mm long.
            Assert.Contains("111.368 kN &lt;= 496.201 kN  OK", text);
            Assert.Contains("111.368 kN &lt;= 402.484 kN  OK", text);
            // Five rows: the two top rows take the moment, the mid-depth row neither part, the two
            // bottom rows the shear: 8 bolts of 116.96 kN, 379 mm between the groups' centres.
            Assert.Contains("80 kN &lt;= 701.769 kN  OK", text);
        }

        [Fact]
        public void AutomaticValuesTakeNoAxialForceFromAnEarlierManualCheck()
        {
            var model = HostApi.ModelFile.Load(TestHost.Model("frontplatesplice-heavy.xml"));
            // The module is built directly, not through TestHost, so that both checks below run on
            // the same module and joint.
            var module = new NAJointDesign.FrontPlateSpliceDesign { Joint = model.StressJoint };
            module.CheckJoint();
            Assert.Contains("Axial load", File.ReadAllText(Report("frontplatesplice-heavy", ".txt")));
            // Between the two checks, this switches the joint to automatic values, the same
            // setting the design settings page stores.
            model.StressJoint.ModuleSettings["AutomaticValues"] = 1;
            module.CheckJoint();
            // The second report must not contain the axial check, so no axial force carries over
            // from the first, manual check.
            Assert.DoesNotContain("Axial load", File.ReadAllText(Report("frontplatesplice-heavy", ".txt")));
        }

        [Fact]
        public void PresizeStepsUpBoltsPlateAndWeldsAndWritesThemBack()
        {
            var (code, output) = TestHost.Run("joint", "FrontPlateSpliceDesign", "presize", TestHost.Model("frontplatesplice-heavy.xml"));
            Assert.Contains("PresizeJoint: eJointAccepted", output);
            Assert.Contains("parameter NoLinesGr1 = 4", output);
            Assert.Contains("parameter BoltsDiameter = 30", output);
            // The trailing newline pins the value to exactly 15, rather than to any value that
            // starts with 15.
            Assert.Contains("parameter PlateThickness = 15\n", output);
            // The weld starts from V / (0.75 x 0.6 FEXX cos 45° L), L = 2 (429 - 2 x 8.8) mm on the web.
            Assert.Contains("parameter WeldThickAtWeb = 11.07", output);
        }

        [Fact]
        public void PagesAndTheSituationDialogAreCreatedAndFreed()
        {
            var (code, output) = TestHost.Run("joint", "FrontPlateSpliceDesign", "pages", TestHost.Model("frontplatesplice-extended.xml"));
            Assert.Contains("page title 88136: TorsorsDlg", output);
            // Splitting on the phrase and subtracting one counts how often it occurs: three
            // objects are reported as disposed after freeing.
            Assert.Equal(3, output.Split(new[] { "after freeing: disposed" }, System.StringSplitOptions.None).Length - 1);
            // A Windows Forms timer ticks only while a message loop runs. It therefore fires
            // during the modal dialog that the situation command opens, and every 200 ms it looks
            // for a form with an accept button to click.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = null;
                // If several open forms have an accept button, the last one enumerated is the one
                // clicked.
                foreach (Form form in Application.OpenForms) if (form.AcceptButton != null) dialog = form;
                if (dialog != null) { timer.Stop(); dialog.AcceptButton.PerformClick(); }
            };
            timer.Start();
            (code, output) = TestHost.Run("joint", "FrontPlateSpliceDesign", "situation", TestHost.Model("frontplatesplice-light.xml"));
            timer.Dispose();
            // Accepting the dialog as shown reports the situation values read from the light
            // model.
            Assert.Contains("situation BoltsDiameter = 20", output);
            Assert.Contains("situation BoltsStandard = ASTM A325", output);
        }
    }
}
