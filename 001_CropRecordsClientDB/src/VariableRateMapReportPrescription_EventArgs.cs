/*
 * Event data that identifies a map report prescription and its report, prescription and farm; each
 * ID defaults to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class VariableRateMapReportPrescription_EventArgs : CR_EventArgs
    {
        public Guid VariableRateMapReportPrescriptionID = Guid.Empty;
        public Guid VariableRateMapReportID = Guid.Empty;
        public Guid VariableRatePrescriptionID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
