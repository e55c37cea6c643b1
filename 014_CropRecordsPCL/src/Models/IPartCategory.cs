/*
 * A named part category with a sort order and an obsolete flag, exposing bool-returning load, save
 * and delete calls and a RowID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPartCategory
    {
        string Category { get; set; }
        bool Obsolete { get; set; }
        Guid PartCategoryID { get; set; }
        long SortOrder { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(Guid PartCategoryIDToLoad);
        Guid RowID();
        bool Save();
    }
}
