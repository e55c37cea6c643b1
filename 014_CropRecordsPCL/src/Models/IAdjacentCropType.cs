/*
 * Named adjacent crop type with a 64-bit SortOrder, plus save, delete and row ID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAdjacentCropType
    {
        Guid AdjacentCropTypeID { get; set; }

        string AdjacentCropTypeName { get; set; }

        Int64 SortOrder { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        Guid RowID();
        void Save();
    }
}
