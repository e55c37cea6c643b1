/*
 * Carries the IDs and name of a sales region for change events.
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanySalesRegion_EventArgs : CR_EventArgs
    {
        public Guid CompanySalesRegionID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public string SalesRegionName = "";
    }
}
