/*
 * Carries the IDs identifying which prescription changed and the field, planting and work order it
 * belongs to.
 */
using System;


namespace CropRecordsClientDB
{
    public class VariableRatePrescription_EventArgs : CR_EventArgs
    {
        public Guid VariableRatePrescriptionID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
    }
}
