/*
 * Settable data for a named prescription operation type, with an enabled flag and a sort order.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPrescriptionOperationTypeProperties
    {
        Guid PrescriptionOperationTypeId { get; set; }
        string Name { get; set; }
        bool Enabled { get; set; }
        long SortOrder { get; set; }
    }
}
