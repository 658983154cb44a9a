/*
 * Builds the splice joint's situation dialog from the shared SituationDlg field helpers: four
 * choices saved as their index, two gaps and three groups of bolt fields. Fields appear in the
 * order the constructor adds them, and SituationDlg adds OK and Cancel after them on load.
 */
namespace NAJointDesign
{
    /// <summary>
    /// The splice joint's situation dialog: the splice and connection types, the gaps and the web
    /// and flange bolts presizing starts from.
    /// </summary>
    public class SpliceJointParametersDlg : SituationDlg
    {
        /// <summary>The bolt groups, by the prefix of their parameters' names and suffix.</summary>
        private static readonly string[][] BoltGroups = { new[] { "WebBolts", "", "Web" }, new[] { "FlangeBolts", "Top", "Top flange" }, new[] { "FlangeBolts", "Bottom", "Bottom flange" } };

        public SpliceJointParametersDlg() : base("Splice joint situation", 560)
        {
            string[] flangeTypes = { "Connection plates", "Bolted connection plates", "Filler welds", "Full joint penetration welds" };
            ChoiceField("TypeOfSplice", "Splice", (int)Constants.SpliceType.FlangeAndWebSplice, "Flanges and web", "Flanges", "Top flange and web", "Bottom flange and web");
            ChoiceField("WebPlateConnectionType", "Web plate", (int)Constants.WebPlateConnectionType.BoltedPlate, "Bolted", "Welded to 1st beam", "Welded to 2nd beam", "Welded");
            ChoiceField("FlangePlateConnectionTypeTop", "Top flange plate", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds, flangeTypes);
            ChoiceField("FlangePlateConnectionTypeBottom", "Bottom flange plate", (int)Constants.FlangeSpliceConnectionType.FullJointPenetrationWelds, flangeTypes);
            // The trailing 5 is the fallback handed to DialogRows.Number with the box's text when
            // the dialog saves.
            NumberField("GapTo1stBeam", "Gap to 1st beam (mm)", joint => 5.0, 5);
            NumberField("GapTo2ndBeam", "Gap to 2nd beam (mm)", joint => 5.0, 5);
            // Names are prefix + part + suffix: "FlangeBolts" + "Diameter" + "Top" gives
            // FlangeBoltsDiameterTop. The web group's empty suffix gives WebBoltsDiameter. Labels
            // read like "Top flange bolt diameter (mm)".
            foreach (string[] group in BoltGroups)
                BoltFields(System.Array.ConvertAll(new[] { "Standard", "Material", "Set", "Diameter" }, name => group[0] + name + group[1]),
                    System.Array.ConvertAll(new[] { "standard", "material", "set", "diameter (mm)" }, label => group[2] + " bolt " + label));
        }
    }
}
