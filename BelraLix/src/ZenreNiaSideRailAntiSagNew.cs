/*
 * Builds the roles a side-rail anti-sag construction works with and stores each one in an instance
 * field: one bolt group, fourteen beam roles and one weld role. Each of the fifteen non-weld roles
 * is built the same way: a name property plus a "#n" suffix is passed to
 * ConstructionHelpers.ConstructRole with the element class, and then a RoofAntiSagBase1 helper
 * that matches the class is called. The weld role is set up by hand instead.
 */
using ASBaseLibrary;
using AstSTEELAUTOMATIONLib;
using ZenreNiaSideRailAntiSag;
using static ASBaseLibrary.ConstructionHelpers;
using Microsoft.VisualBasic;

namespace BelraLix
{
    public partial class ZenreNiaSideRailAntiSagNew : SideAntiSagBase2, _ZenreNiaSideRailAntiSagNew
    {
        /// <summary>
        /// Every call overwrites the role fields, so calling it again replaces all sixteen roles
        /// with new objects. The suffixes run from #1 to #16 in creation order, which keeps the
        /// constructed names distinct even if two name properties return the same text.
        /// </summary>
        private void CreateAllRoles()
        {
            //Bolts
            this.m_BoltsRole = ConstructionHelpers.ConstructRole(this.BoltsModelRoleName + "#1", eClassType.eClassBoltGroup);
            // The field is passed by ref, so the helper can change or replace the role that this
            // field holds.
            ASBaseLibrary.RoofAntiSagBase1.EnableBoltAttributes(ref this.m_BoltsRole);
            //Clamps
            this.m_ClampPlateRole = ConstructionHelpers.ConstructRole(this.ClampPlateRoleName + "#2", eClassType.eClassBeam);
            // Beam roles use EnableBeamAttributes and the bolt group uses EnableBoltAttributes, so
            // each role gets the helper that matches its class.
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_ClampPlateRole);
            //Counterform Plate
            this.m_CounterFormPlateRole = ConstructionHelpers.ConstructRole(this.CounterformPlateRoleName + "#3", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_CounterFormPlateRole);
            //Diagonal BraceRig
            this.m_DiagonalBraceRole = ConstructionHelpers.ConstructRole(this.DiagonalBraceRoleName + "#4", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_DiagonalBraceRole);
            //Diagonal Brace Heavy
            this.m_DiagonalBraceHeavyRole = ConstructionHelpers.ConstructRole(this.DiagonalBraceHeavyRoleName + "#5", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_DiagonalBraceHeavyRole);
            //Eaves Brace Cleat
            this.m_EavesBraceCleatRole = ConstructionHelpers.ConstructRole(this.EavesBraceCleatRoleName + "#6", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_EavesBraceCleatRole);
            // This runs after the beam attributes are enabled, and of the beam roles only the
            // eaves brace cleat gets a clip type. Here that clip type is eNoNotches.
            this.m_EavesBraceCleatRole.set_Attribute(eAttributeCodes.eAttribBeamClipBeamClipType, (int)eBeamClipNotches.eNoNotches);

            //Eaves Hanger Strut
            this.m_EavesHangerStrutRole = ConstructionHelpers.ConstructRole(this.EavesHangerStrutRoleName + "#7", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_EavesHangerStrutRole);
            //Eaves Stiffener Cleat
            this.m_EavesStiffenerCleatRole = ConstructionHelpers.ConstructRole(this.EavesStiffenerCleatRoleName + "#8", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_EavesStiffenerCleatRole);
            //Rigid Fix
            this.m_RigidFixStrutRole = ConstructionHelpers.ConstructRole(this.RigidFixStrutRoleName + "#9", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_RigidFixStrutRole);
            //Sagbar
            this.m_SagbarRole = ConstructionHelpers.ConstructRole(this.SagbarRoleName + "#10", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_SagbarRole);
            //Strut End Cleat
            this.m_StrutEndCleatRole = ConstructionHelpers.ConstructRole(this.StrutEndCleatRoleName + "#11", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_StrutEndCleatRole);
            //Top Hat
            this.m_TopHatRole = ConstructionHelpers.ConstructRole(this.TopHatRoleName + "#12", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_TopHatRole);
            //Top Hat Sleeve
            this.m_TopHatSleeveRole = ConstructionHelpers.ConstructRole(this.TopHatSleeveRoleName + "#13", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_TopHatSleeveRole);
            //VCR 
            this.m_VCRRole = ConstructionHelpers.ConstructRole(this.VCRRoleName + "#14", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_VCRRole);
            //WCP
            this.m_WCPRole = ConstructionHelpers.ConstructRole(this.WCPRoleName + "#15", eClassType.eClassBeam);
            ASBaseLibrary.RoofAntiSagBase1.EnableBeamAttributes(ref this.m_WCPRole);
            //Welds
            this.m_WeldsRole = ConstructionHelpers.ConstructRole("Weld#16", eClassType.eClassWeld);
            // Shape, preparation and modifier are set directly as three integer attributes: a tee
            // weld, machined, fillet.
            this.m_WeldsRole.set_Attribute(eAttributeCodes.eAttribWeldShape, (int)eWeldShape.eTeeWeldType);
            this.m_WeldsRole.set_Attribute(eAttributeCodes.eAttribWeldPreparation, (int)eWeldPreparation.eMachined);
            this.m_WeldsRole.set_Attribute(eAttributeCodes.eAttribWeldModifiers, (int)eWeldModifiers.eFillet);
        }
    }
}
