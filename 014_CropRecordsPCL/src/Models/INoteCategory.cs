/*
 * Describes a sortable note category that can be flagged obsolete, with bool-returning save, load
 * and delete calls and a Guid row ID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface INoteCategory
    {
        System.Guid NoteCategoryID { get; set; }
        string NoteCategoryName { get; set; }
        bool Obsolete { get; set; }
        long SortOrder { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(Guid NoteCategoryIDToLoad);
        Guid RowID();
        bool Save();
    }
}
