namespace NAJointDesign
{
    /// <summary>The gable wall end plate's situation dialog: the bolts presizing starts from.</summary>
    public class GableWallEPParametersDlg : SituationDlg
    {
        public GableWallEPParametersDlg() : base("Gable wall end plate situation", 200)
        {
            BoltFields(new[] { "BoltType", "BoltGrade", "BoltAssembly", "BoltDiameter" },
                new[] { "Bolt standard", "Bolt grade", "Bolt assembly", "Bolt diameter (mm)" });
        }
    }
}
