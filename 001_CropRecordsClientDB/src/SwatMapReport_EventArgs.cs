/*
 * Event data naming a swat map report and its farm by ID.
 */
using System;

namespace CropRecordsClientDB
{
    public class SwatMapReport_EventArgs : CR_EventArgs
    {
        public Guid SwatMapReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
