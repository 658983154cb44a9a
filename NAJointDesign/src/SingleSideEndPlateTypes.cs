using System;

namespace NAJointDesign
{
    /// <summary>The name SingleSideEndPlateDesign compares check results with.</summary>
    public static class VerificationStatus { public const CheckState VERIFICATIONSTATUS_SUCCESS = CheckState.kOK; }

    /// <summary>Which parts have slotted holes (the SlottedPart parameter): 1 the plate, 2 the secondary beam's side, 3 both.</summary>
    public enum eSlottedPartType { BasePlate = 1, SecondaryBeamFlange = 2, All = 3 }

    /// <summary>The slots' direction (the SlotDirection parameter): 0 along the main beam, 1 across it.</summary>
    public enum eSlottedDirection { MainBeamDirection = 0 }

    /// <summary>Where a presized cope's length is measured from (the Top/BottomCopeSettingHoriz1 parameters).</summary>
    public enum RectCopeSetterHoriz { BottomPlateInFlangeCenter = 0, FromPlateEdgeToColumnWeldCenter = 1 }

    /// <summary>Where a presized cope's depth is measured from (the Top/BottomCopeSettingVert1 parameters).</summary>
    public enum RectCopeSetterVert { SpInnerFace = 0, PlateOnMpInnerFace = 1, UseInputDepth = 2 }
}
