using System;
using AstSTEELAUTOMATIONLib;

namespace NAJointDesign
{
    public static partial class Utils
    {
        /// <summary>
        /// Rounds up to a multiple of the step of the joint's unit system (both in mm); a step of
        /// 0 leaves the value as it is.
        /// </summary>
        public static double roundValueUp(StressModuleJoint joint, double value, double dfMetricStep, double dfImperialStep)
        {
            double step = getUnitDependentValue(joint, dfMetricStep, dfImperialStep);
            return step > 0 ? roundValueUp(value, step) : value;
        }
    }
}
