/*
 * Converts prescription operation type records to and from DTOs. ToDto copies all four properties
 * into a new PrescriptionOperationTypeDto. FromDto copies name, enabled flag and sort order onto
 * an existing object, and copies the id only when includeId is true, so by default the target
 * keeps its own identity.
 */
using CropRecordsPCL.Models;

namespace CropRecordsServerDB
{
    public static class PrescriptionOperationTypeExtensions
    {
        public static PrescriptionOperationTypeDto ToDto(this IPrescriptionOperationTypeProperties that)
        {
            return new PrescriptionOperationTypeDto
            {
                PrescriptionOperationTypeId = that.PrescriptionOperationTypeId,
                Name = that.Name,
                Enabled = that.Enabled,
                SortOrder = that.SortOrder
            };
        }

        public static void FromDto(this IPrescriptionOperationTypeProperties that, IPrescriptionOperationTypeProperties dto, bool includeId = false)
        {
            that.Name = dto.Name;
            that.Enabled = dto.Enabled;
            that.SortOrder = dto.SortOrder;

            if (includeId)
            {
                that.PrescriptionOperationTypeId = dto.PrescriptionOperationTypeId;
            }
        }
    }
}
