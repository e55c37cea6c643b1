/*
 * Carries the ids of a changed fertility plan blend row and of its plan, blend and fertilizer.
 */
using System;

namespace CropRecordsClientDB
{
    public class FertilityPlanBlend_EventArgs: CR_EventArgs
    {
        public Guid FertilityPlanBlendID = System.Guid.Empty;

        public Guid FertilityPlanID = System.Guid.Empty;
        public Guid BlendID = System.Guid.Empty;
        public Guid FertilizerID = System.Guid.Empty;
    }
}
