/*
 * Carries the IDs of a sales region contact link, its region and its contact for change events.
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanySalesRegionContact_EventArgs : CR_EventArgs
    {
        public Guid CompanySalesRegionContactID = Guid.Empty;
        public Guid CompanySalesRegionID = Guid.Empty;
        public Guid ContactID = Guid.Empty;
    }
}
