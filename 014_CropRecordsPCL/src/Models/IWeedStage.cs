/*
 * Declares a weed stage tied to a weed by WeedID, with Obsolete and SortOrder, plus bool-returning
 * Load, Save and Delete overloads.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    public interface IWeedStage
    {
        bool Obsolete { get; set; }
        long SortOrder { get; set; }
        string Stage { get; set; }
        Guid WeedID { get; set; }
        Guid WeedStageID { get; set; }
        bool Delete();
        bool Delete(Boolean AddRevision);
        bool Load(Guid WeedStageIDToLoad);
        Guid RowID();
        bool Save();
    };
}
