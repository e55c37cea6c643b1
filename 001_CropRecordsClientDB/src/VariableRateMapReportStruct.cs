/*
 * Holds a report ID, a description, a prescription count and ReportDate text, which starts null.
 */
using System;

namespace CropRecordsClientDB
{
    public class VariableRateMapReportStruct
    {
        public Guid VariableRateMapReportID = Guid.Empty;
        public string Description = "";
        public long PrescriptionCount = 0;
        public string ReportDate;
    }
}
