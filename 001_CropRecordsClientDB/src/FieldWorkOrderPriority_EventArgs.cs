/*
 * Carries the key of a changed priority row, Guid.Empty when unset.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderPriority_EventArgs : CR_EventArgs
    {
        public Guid FieldWorkOrderID = Guid.Empty;
    }
}
