/*
 * Scans field points once to report whether any point starts a border, any point ends one, and any
 * point has a driver-set offset, stopping early once all three are found. Unlike the border
 * extraction, it does not check workWithThisPoint, so skipped points still count.
 */
using CropRecordsPCL.LorbeBex;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.BoundaryGenerator
{
    public class BoundaryStats
    {
        public bool HaveStartedAtLeastOnce { get; set; }
        public bool HaveEndedAtLeastOnce { get; set; }
        public bool HaveManualBoundaryPoints { get; set; }
    }

    public class BoundaryStatsCalculator
    {
        public static BoundaryStats Calculate(List<LorbebexFieldPoint> masterPoints)
        {
            BoundaryStats returnClass = new BoundaryStats();
            foreach (var point in masterPoints)
            {
                if (point.borderGenerationEnd)
                {
                    returnClass.HaveEndedAtLeastOnce = true;
                }

                if (point.borderGenerationStart)
                {
                    returnClass.HaveStartedAtLeastOnce = true;
                }

                // NaN and double.MinValue both mean no offset was set, matching the values
                // BorderExtractor treats as unset for the overridden offset.
                if (!double.IsNaN(point.borderOffsetAsDefinedByDriverInField__feet) && point.borderOffsetAsDefinedByDriverInField__feet != double.MinValue)
                {
                    returnClass.HaveManualBoundaryPoints = true;
                }

                if (returnClass.HaveManualBoundaryPoints &&
                    returnClass.HaveStartedAtLeastOnce &&
                    returnClass.HaveEndedAtLeastOnce)
                {
                    break;
                }
            }

            return returnClass;
        }
    }
}
