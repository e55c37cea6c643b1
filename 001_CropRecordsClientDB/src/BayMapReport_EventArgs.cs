/*
 * Event data naming a changed bay map report and the farm it belongs to.
 */
using CropRecordsClientDB;
using System;

namespace CropRecordsClientDB
{
    public class BayMapReport_EventArgs : CR_EventArgs
    {
        public Guid BayMapReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
