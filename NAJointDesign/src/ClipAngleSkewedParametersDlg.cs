/*
 * Declares the skewed clip angle situation dialog's fields: the shared bolt fields, then choices
 * for the angles, welding and bolt stagger, and a cut-back number. Unlike the plain clip angle, it
 * has no long-leg choice and picks a single angle by side.
 */
namespace NAJointDesign
{
    /// <summary>The skewed clip angle's situation dialog: the bolts, angles and welds presizing starts from.</summary>
    public class ClipAngleSkewedParametersDlg : SituationDlg
    {
        public ClipAngleSkewedParametersDlg() : base("Skewed clip angle situation", 350)
        {
            BoltFields(BoltNames, BoltLabels);
            ChoiceField("NoAngles", "Angles", 0, "Two", "Left side only", "Right side only");
            ChoiceField("WeldedAt", "Welded", 0, "Bolted to both", "Welded to main", "Welded to secondary", "Welded to both");
            ChoiceField("BoltsStagger", "Stagger", 0, "None", "Main down", "Secondary down", "One row less on main", "One row less on secondary");
            // The 12.7 default equals 0.5 × 25.4.
            NumberField("CutBack", "Cut back (mm)", joint => Utils.getUnitDependentValue(joint, 10.0, 12.7));
        }
    }
}
