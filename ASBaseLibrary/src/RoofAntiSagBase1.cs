/*
 * Marks fixed sets of role attributes as editable on a role the caller passes in. One set covers
 * bolts (type, grade, diameter, assembly) and one covers beams (profile, material, coating, clip
 * type). Each helper walks its static array and sets every code to
 * ConstructionHelpers.ATTRIBUTE_ALLOW_EDIT.
 */
using AstSTEELAUTOMATIONLib;

namespace ASBaseLibrary
{
    /// <summary>Role helpers shared by the anti-sag joints.</summary>
    public class RoofAntiSagBase1
    {
        /// <summary>
        /// Adding a code to either array makes the matching helper allow editing it, with no other
        /// change needed.
        /// </summary>
        static readonly eAttributeCodes[] BoltAttributes =
        {
            eAttributeCodes.eAttribBoltType, eAttributeCodes.eAttribBoltGrade,
            eAttributeCodes.eAttribBoltDiameter, eAttributeCodes.eAttribBoltAssembly,
        };
        static readonly eAttributeCodes[] BeamAttributes =
        {
            eAttributeCodes.eAttribBeamProfile, eAttributeCodes.eAttribBeamMaterial,
            eAttributeCodes.eAttribBeamCoating, eAttributeCodes.eAttribBeamClipBeamClipType,
        };

        /// <summary>Makes the role's bolt attributes editable.</summary>
        public static void EnableBoltAttributes(ref Role ThisRole)
        {
            foreach (var code in BoltAttributes)
                ThisRole.set_Attribute(code, ConstructionHelpers.ATTRIBUTE_ALLOW_EDIT);
        }

        /// <summary>Makes the role's beam attributes editable.</summary>
        public static void EnableBeamAttributes(ref Role ThisRole)
        {
            foreach (var code in BeamAttributes)
                ThisRole.set_Attribute(code, ConstructionHelpers.ATTRIBUTE_ALLOW_EDIT);
        }
    }
}
