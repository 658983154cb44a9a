using System;

namespace NAJointDesign
{
    /// <summary>The design method: load and resistance factors, or allowable strength.</summary>
    public enum NAStandard { LRFD = 0, kLRFD = 0, ASD = 1, kASD = 1 }

    /// <summary>The unit system a joint is designed in. Values are held in mm and N in both.</summary>
    public enum DesignSystem { Metric = 0, kMetric = 0, SI = 0, Imperial = 1, kImperial = 1 }

    /// <summary>Bolt threads included in (N) or excluded from (X) the shear planes.</summary>
    public enum eBoltThreadCondition { N = 0, X = 1 }

    public enum NAJoints
    {
        ClipAngle, ClipAngleSkewed, DoubleSideClipAngle, ShearPlate, ThroughPlate, SingleSideEndPlate,
        DoubleSideEndPlate, MomentEndPlate, GableWallEndPlate, FrontPlateSplice, SpliceJoint
    }

    /// <summary>A check's result; results are combined with |=, so any failure stays.</summary>
    public enum CheckState { kOK = 0, kNotOK = 1 }

    /// <summary>Other names the modules compare check results with.</summary>
    public static class VerifyStatus { public const CheckState OK = CheckState.kOK; }
    public static class VERIFY_CONDITIONS_ERC { public const CheckState VCE_OK = CheckState.kOK; }

    /// <summary>The plain paragraph style of the report.</summary>
    public static class STATUS { public const AstDocReport.ParagraphStatus PARAGRAPH_NORMAL = AstDocReport.ParagraphStatus.NoStatus; }

    /// <summary>A section's main dimensions (mm).</summary>
    public class ProfileData
    {
        public double H, W, tw, tf;
    }
}
