/*
 * Checks the splice joint design module through the host's joint command on bolted, welded,
 * automatic-value, presize and one-input models, reading the reports from the temp JointDesign
 * folder. A one-input splice is accepted on check without writing its text report, but presize
 * returns undefined. The last test answers the situation dialog from a timer that clicks its
 * accept button, then reads the situation values the command prints.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    public class SpliceJointTests
    {
        /// <summary>
        /// Returns the report's contents; a missing file throws.
        /// </summary>
        static string Report(string name, string extension) { return File.ReadAllText(Path.Combine(Path.GetTempPath(), "JointDesign", name + extension)); }

        /// <summary>
        /// Returns only the command output; the exit code is dropped.
        /// </summary>
        static string Run(string command, string model) { return TestHost.Run("joint", "SpliceJointDesign", command, TestHost.Model(model)).Output; }

        [Fact]
        public void CheckAcceptsTheBoltedSpliceRejectsTheHeavyOneAndTakesAOneInputJointAsChecked()
        {
            Assert.Contains("CheckJoint: eJointAccepted", Run("check", "splice-bolted.xml"));
            string bolted = Report("splice-bolted", ".html");
            // The second beam's flange (W18X35, tf 10.8) bears on its own thickness.
            Assert.Contains("1.2 lc t Fu = 1.2 x 46 mm x 10.8 mm x 448.2 MPa", bolted);
            // A bolted splice reports no weld checks.
            Assert.DoesNotContain("Welds of", bolted);
            Assert.Contains("CheckJoint: eJointRejected", Run("check", "splice-heavy.xml"));
            Assert.Contains("Tensile rupture of the plates (J4.1): 681.455 kN <= 467.921 kN  FAILED", Report("splice-heavy", ".txt"));
            // With the report deleted, the second check's output must say the text report was not
            // written.
            File.Delete(Path.Combine(Path.GetTempPath(), "JointDesign", "splice-one-input.txt"));
            Assert.Contains("CheckJoint: eJointAccepted", Run("check", "splice-one-input.xml"));
            Assert.Contains("splice-one-input.txt (not written)", Run("check", "splice-one-input.xml"));
        }

        [Fact]
        public void WeldedPlatesAreCheckedByTheirWeldsOnTheFlangeAndTheWebOverlap()
        {
            Assert.Contains("CheckJoint: eJointAccepted", Run("check", "splice-welded.xml"));
            string welded = Report("splice-welded", ".html");
            // Welded plates report no bolt checks.
            Assert.DoesNotContain("Bolts on", welded);
            // The flange plate's weld: the minimum size for the flange (14.5 mm), the base metal of the flange.
            Assert.Contains("6 mm &lt;= 8 mm", welded);
            // The base metal strength is 0.6 Fu times the flange thickness and weld length.
            Assert.Contains("0.6 x 448.2 MPa x 14.5 mm x 695 mm", welded);
            // The web plate overlaps the beam 195 mm over its 300 mm height.
            Assert.Contains("L = 300 mm, e = 130 mm, cx = 130 mm, cy = 150 mm", welded);
        }

        [Fact]
        public void AutomaticValuesTakeTheFlangeForceFromThePlasticMoment()
        {
            Run("check", "splice-automatic.xml");
            // Taking the flange force from the plastic moment makes the bolt shear fail: 726.149
            // kN against 636.855 kN.
            Assert.Contains("Bolt shear strength (J3.6): 726.149 kN <= 636.855 kN  FAILED", Report("splice-automatic", ".txt"));
        }

        [Fact]
        public void PresizeRaisesTheSharedBoltsAndPlateAndRechecksTheFirstBeamWithThem()
        {
            string output = Run("presize", "splice-presize.xml");
            Assert.Contains("PresizeJoint: eJointAccepted", output);
            Assert.Contains("parameter FlangeBoltsDiameterTop = 24", output);
            Assert.Contains("parameter FlangePlateThicknessTop = 19", output);
            Assert.Contains("parameter WebBoltsNoRows = 5", output);
            // The first beam's plate is reported at 19 mm with 26 mm holes.
            Assert.Contains("Rn = Fu An = 400 MPa x 1577 mm2", Report("splice-presize", ".html"));
            // Presizing a one-input splice gives undefined, unlike its check.
            Assert.Contains("PresizeJoint: eJointUndefined", Run("presize", "splice-one-input.xml"));
        }

        [Fact]
        public void PagesAreHandedToTheHostAndFreedAndTheSituationDialogWritesTheSituation()
        {
            string output = Run("pages", "splice-bolted.xml");
            Assert.Contains("page title 88136: TorsorsDlg", output);
            Assert.Contains("page title 88140: NAStandardDlg", output);
            // Three pages must be freed, counted as occurrences of the phrase.
            Assert.Equal(3, output.Split(new[] { "after freeing: disposed" }, System.StringSplitOptions.None).Length - 1);
            var timer = new Timer { Interval = 300 };
            // Scans the open forms for the splice parameters dialog, stops the timer and clicks
            // its accept button once.
            timer.Tick += (sender, e) => { foreach (Form form in Application.OpenForms) if (form is NAJointDesign.SpliceJointParametersDlg) { timer.Stop(); form.AcceptButton.PerformClick(); break; } };
            timer.Start();
            // The command returns after the dialog is accepted and prints each situation value it
            // wrote.
            output = Run("situation", "splice-welded.xml");
            Assert.Contains("situation WebPlateConnectionType = 3", output);
            Assert.Contains("situation FlangeBoltsDiameterBottom = 20", output);
        }
    }
}
