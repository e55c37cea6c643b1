/*
 * Lookup entry for a packer type string, with a description, an Obsolete flag and a SortOrder,
 * plus save and delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirDrillPackerType
    {
        Guid AirDrillPackerTypeID { get; set; }
        string Description { get; set; }
        bool Obsolete { get; set; }
        string PackerType { get; set; }
        Int64 SortOrder { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();

    }
}
