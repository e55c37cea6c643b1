/*
 * Holds the four IDs a field operation change concerns; each defaults to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldOperation_EventArgs : CR_EventArgs
    {
        public Guid FieldOperationID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid FieldID = Guid.Empty;

    }

}
