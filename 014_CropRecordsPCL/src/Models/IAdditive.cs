/*
 * Describes an additive record linked to a herbicide by ID, with a group number, an auto-add flag
 * and a description. It also has load, save, delete and row ID operations.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAdditive
    {

        Int64 AdditiveGroup { get; set; }
        Guid AdditiveHerbicideID { get; set; }
        Guid AdditiveID { get; set; }
        bool AutoAdd { get; set; }
        string Description { get; set; }
        Guid HerbicideID { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        bool Load(Guid AdditiveIDToLoad);
        Guid RowID();
        void Save();
    }
}
