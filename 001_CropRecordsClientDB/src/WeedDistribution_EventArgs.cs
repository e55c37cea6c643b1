/*
 * Event data that adds the ID of the affected weed distribution to the base event fields.
 */
using System;

namespace CropRecordsClientDB
{
    public class WeedDistribution_EventArgs : CR_EventArgs
    {
        public Guid WeedDistributionID = Guid.Empty;
    }
}
