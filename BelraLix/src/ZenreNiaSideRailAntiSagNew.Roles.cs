/*
 * Gives the side-rail anti-sag joint sixteen role fields, fifteen settable role names with default
 * values, and a CreateObjects override that only hands over to CreateAllRoles. Welds has a field
 * but no name property in this file, and the bolts' name property is BoltsModelRoleName.
 */
using ASBaseLibrary;
using AstSTEELAUTOMATIONLib;
using ZenreNiaSideRailAntiSag;

namespace BelraLix
{
    /// <summary>The roles CreateAllRoles builds, their names, and the host's entry.</summary>
    public partial class ZenreNiaSideRailAntiSagNew : SideAntiSagBase2, _ZenreNiaSideRailAntiSagNew
    {
        /// <summary>
        /// Role objects held by the joint, one per kind of part; none of them is assigned in this
        /// file.
        /// </summary>
        Role m_BoltsRole;
        Role m_ClampPlateRole;
        Role m_CounterFormPlateRole;
        Role m_DiagonalBraceRole;
        Role m_DiagonalBraceHeavyRole;
        Role m_EavesBraceCleatRole;
        Role m_EavesHangerStrutRole;
        Role m_EavesStiffenerCleatRole;
        Role m_RigidFixStrutRole;
        Role m_SagbarRole;
        Role m_StrutEndCleatRole;
        Role m_TopHatRole;
        Role m_TopHatSleeveRole;
        Role m_VCRRole;
        Role m_WCPRole;
        Role m_WeldsRole;

        /// <summary>
        /// Auto-properties with initialisers, so each name holds its default from construction and
        /// can be overwritten through its setter.
        /// </summary>
        public string BoltsModelRoleName { get; set; } = "Bolts";
        public string ClampPlateRoleName { get; set; } = "ClampPlate";
        public string CounterformPlateRoleName { get; set; } = "CounterformPlate";
        public string DiagonalBraceRoleName { get; set; } = "DiagonalBrace";
        public string DiagonalBraceHeavyRoleName { get; set; } = "DiagonalBraceHeavy";
        public string EavesBraceCleatRoleName { get; set; } = "EavesBraceCleat";
        public string EavesHangerStrutRoleName { get; set; } = "EavesHangerStrut";
        public string EavesStiffenerCleatRoleName { get; set; } = "EavesStiffenerCleat";
        public string RigidFixStrutRoleName { get; set; } = "RigidFixStrut";
        public string SagbarRoleName { get; set; } = "Sagbar";
        public string StrutEndCleatRoleName { get; set; } = "StrutEndCleat";
        public string TopHatRoleName { get; set; } = "TopHat";
        public string TopHatSleeveRoleName { get; set; } = "TopHatSleeve";
        public string VCRRoleName { get; set; } = "VCR";
        public string WCPRoleName { get; set; } = "WCP";

        /// <summary>Creates the joint's roles on the joint the host handed in.</summary>
        public override void CreateObjects()
        {
            // All the work is delegated; this override adds no steps of its own.
            CreateAllRoles();
        }
    }
}
