/*
 * Declares the clip angle situation dialog's fields: the shared bolt fields, then choices for how
 * many angles, which beam gets the long leg, where the angles are welded and how the bolts
 * stagger, and a cut-back number.
 */
namespace NAJointDesign
{
    /// <summary>The clip angle's situation dialog: the bolts, angles and welds presizing starts from.</summary>
    public class ClipAngleParametersDlg : SituationDlg
    {
        public ClipAngleParametersDlg() : base("Clip angle situation", 380)
        {
            BoltFields(BoltNames, BoltLabels);
            ChoiceField("NoAngles", "Angles", 0, "Two", "One");
            ChoiceField("LongLegSide", "Long leg on", 0, "Secondary beam", "Main beam");
            ChoiceField("WeldedAt", "Welded", 0, "Bolted to both", "Welded to main", "Welded to secondary", "Welded to both");
            ChoiceField("BoltsStagger", "Stagger", 0, "None", "Main down", "Secondary down", "One row less on main", "One row less on secondary");
            // The default cut back is chosen per joint from 10 and 0.5 × 25.4 = 12.7.
            NumberField("CutBack", "Cut back (mm)", joint => Utils.getUnitDependentValue(joint, 10.0, 0.5 * 25.4));
        }
    }
}
