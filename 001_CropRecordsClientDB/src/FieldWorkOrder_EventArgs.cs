/*
 * Event data carrying a field work order ID plus crop planting, field and farm contact IDs, each
 * starting as Guid.Empty.
 */
namespace CropRecordsClientDB
{
    using System;

    public class FieldWorkOrder_EventArgs : CR_EventArgs
    {
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
    }
}
