/*
 * Carries the key of a changed field work order role, Guid.Empty when unset.
 */
using System;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderRole_EventArgs : CR_EventArgs
    {
        public Guid FieldWorkOrderRoleID = Guid.Empty;
    }
}
