/*
 * Declares a named weed type lookup row with Obsolete and SortOrder; Load, Save and both Delete
 * overloads return bool.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    public interface IWeedType
    {
        bool Obsolete { get; set; }
        long SortOrder { get; set; }
        Guid WeedTypeID { get; set; }
        string WeedTypeName { get; set; }
        bool Delete();
        bool Delete(Boolean AddRevision);
        bool Load(Guid WeedTypeIDToLoad);
        Guid RowID();
        bool Save();
    };
}
