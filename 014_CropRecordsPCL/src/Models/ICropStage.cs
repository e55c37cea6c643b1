/*
 * Declares an ordered crop stage with an Obsolete flag, a Guid-keyed Load and Boolean persistence
 * calls.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropStage
    {
        System.Guid CropStageID { get; set; }
        System.Boolean Obsolete { get; set; }
        System.Int64 SortOrder { get; set; }
        System.String Stage { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropStageIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        System.Boolean Save();
    }
}
