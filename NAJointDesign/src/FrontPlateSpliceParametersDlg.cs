namespace NAJointDesign
{
    /// <summary>The front-plate splice's situation dialog: the bolts presizing starts from.</summary>
    public class FrontPlateSpliceParametersDlg : SituationDlg
    {
        public FrontPlateSpliceParametersDlg() : base("Front plate splice situation", 200)
        {
            BoltFields(BoltNames, BoltLabels);
        }
    }
}
