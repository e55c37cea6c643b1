/*
 * Lookup entry for a drill type string with an Obsolete flag, plus save, delete and row ID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirDrillType
    {

        Guid AirDrillTypeID { get; set; }
        string DrillType { get; set; }
        bool Obsolete { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();

    }
}
