/*
 * Checks that anti-sag joint classes build their roles on the joint they are handed, and that the
 * antisag command prints those roles. HandJoint loads the siderail model and sets the model's
 * joint on the module before CreateObjects runs, so each test can read the created roles back from
 * that joint. ConstructRole is checked for how its flag and attribute list decide which attributes
 * are set to 1.
 */
using System.Linq;
using ASBaseLibrary;
using AstSTEELAUTOMATIONLib;
using Xunit;

namespace Program.Tests
{
    public class AntiSagTests
    {
        /// <summary>
        /// Each call builds a fresh ModelFile, so its JointClass starts with no roles and nothing
        /// carries over between tests.
        /// </summary>
        static JointClass HandJoint(SideAntiSagBase2 antiSag)
        {
            var model = HostApi.ModelFile.Load(TestHost.Model("siderail.xml"));
            antiSag.Joint = model.Joint;
            return model.Joint;
        }

        [Fact]
        public void ZenreNiaCreatesItsSixteenRolesOnTheHandedJoint()
        {
            var antiSag = new BelraLix.ZenreNiaSideRailAntiSagNew();
            var joint = HandJoint(antiSag);
            // Joint must already be set here, because the assertions read the roles from the joint
            // HandJoint returned.
            antiSag.CreateObjects();
            var roles = joint.Roles.Cast<RoleClass>().ToList();
            Assert.Equal(16, roles.Count);
            Assert.Equal("Bolts#1", roles[0].Name);
            Assert.Equal(eClassType.eClassBoltGroup, roles[0].ClassType);
            // The checks sample a few roles: the first is a bolt group, the second has its profile
            // attribute set to 1, the sixth is a cleat with no notches, and the last is a machined
            // tee fillet weld.
            Assert.Equal(1, roles[0].get_Attribute(eAttributeCodes.eAttribBoltDiameter));
            Assert.Equal(1, roles[1].get_Attribute(eAttributeCodes.eAttribBeamProfile));
            Assert.Equal((int)eBeamClipNotches.eNoNotches, roles[5].get_Attribute(eAttributeCodes.eAttribBeamClipBeamClipType));
            Assert.Equal("EavesBraceCleat#6", roles[5].Name);
            var weld = roles[15];
            Assert.Equal("Weld#16", weld.Name);
            Assert.Equal(eClassType.eClassWeld, weld.ClassType);
            Assert.Equal((int)eWeldShape.eTeeWeldType, weld.get_Attribute(eAttributeCodes.eAttribWeldShape));
            Assert.Equal((int)eWeldPreparation.eMachined, weld.get_Attribute(eAttributeCodes.eAttribWeldPreparation));
            Assert.Equal((int)eWeldModifiers.eFillet, weld.get_Attribute(eAttributeCodes.eAttribWeldModifiers));
            // Sixteen distinct names among sixteen roles means no role name repeats.
            Assert.Equal(16, roles.Select(r => r.Name).Distinct().Count());
        }

        [Fact]
        public void ConstructRoleMakesListedAttributesTheOppositeOfAllEditable()
        {
            var joint = HandJoint(new WelleLin.TalvedexSideRailAntiSag());
            // The first assertion only holds if each ConstructRole call appends its role to the
            // handed joint, in call order.
            var open = (RoleClass)ConstructionHelpers.ConstructRole("Open", eClassType.eClassBeam, true, eAttributeCodes.Param1_Value, eAttributeCodes.Br1_Signum);
            var closed = (RoleClass)ConstructionHelpers.ConstructRole("Closed", eClassType.eClassBeam, false, eAttributeCodes.Param1_Value, eAttributeCodes.Br1_Signum);
            var plain = (RoleClass)ConstructionHelpers.ConstructRole("Plain", eClassType.eClassBeam);
            Assert.Equal(new[] { open, closed, plain }, joint.Roles.Cast<RoleClass>());
            // With true, the listed attributes get 0 and every other attribute gets 1, which gives
            // 334 ones in all.
            Assert.Equal(0, open.get_Attribute(eAttributeCodes.Param1_Value));
            Assert.Equal(0, open.get_Attribute(eAttributeCodes.Br1_Signum));
            Assert.Equal(1, open.get_Attribute(eAttributeCodes.Param59_Limit));
            Assert.Equal(1, open.get_Attribute(eAttributeCodes.User10_Param));
            Assert.Equal(334, open.Attributes.Count(kv => kv.Value == 1));
            // With false, only the listed attributes are 1, in the order they were passed; with no
            // list, the role has no attributes.
            Assert.Equal(new[] { eAttributeCodes.Param1_Value, eAttributeCodes.Br1_Signum }, closed.Attributes.Where(kv => kv.Value == 1).Select(kv => kv.Key).ToArray());
            Assert.Empty(plain.Attributes);
        }

        [Fact]
        public void AntiSagCommandPrintsTheRolesOfEachJointClass()
        {
            var (code, output) = TestHost.Run("antisag", "ZenreNiaSideRailAntiSagNew", TestHost.Model("siderail.xml"));
            Assert.Equal(0, code);
            Assert.Contains("16 roles", output);
            Assert.Contains("Weld#16 [eClassWeld]", output);
            (code, output) = TestHost.Run("antisag", "TalvedexSideRailAntiSag", TestHost.Model("siderail.xml"));
            Assert.Equal(0, code);
            Assert.Contains("WelleLin.TalvedexSideRailAntiSag on joint 'SideRailAntiSag#1': 0 roles", output);
        }
    }
}
