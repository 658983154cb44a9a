namespace NAJointDesign
{
    /// <summary>The single side end plate's situation dialog: the bolts and the plate clearance presizing starts from.</summary>
    public class SingleSideEndPlateParametersDlg : SituationDlg
    {
        public SingleSideEndPlateParametersDlg() : base("Single side end plate situation", 240)
        {
            BoltFields(BoltNames, BoltLabels);
            NumberField("PlateClearance", "Plate clearance (mm)", joint => 0.0);
        }
    }
}
