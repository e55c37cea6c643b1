/*
 * Lookup entry for an opener type string, with an Obsolete flag and a SortOrder, plus save and
 * delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirDrillOpenerType
    {
        Guid AirDrillOpenerTypeID { get; set; }
        bool Obsolete { get; set; }
        string OpenerType { get; set; }
        Int64 SortOrder { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();

    }
}
