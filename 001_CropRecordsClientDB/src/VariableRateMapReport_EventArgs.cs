/*
 * Event data that identifies a map report and its farm.
 */
using System;

namespace CropRecordsClientDB
{
    public class VariableRateMapReport_EventArgs : CR_EventArgs
    {
        public Guid VariableRateMapReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
