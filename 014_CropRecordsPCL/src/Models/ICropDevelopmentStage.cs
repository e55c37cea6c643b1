/*
 * Declares a development stage row under a CropID, ordered by an Int64 SortOrder. Its Load takes
 * the row Guid, and all its persistence calls except RowID return Boolean.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropDevelopmentStage
    {
        System.Guid CropDevelopmentStageID { get; set; }
        System.Guid CropID { get; set; }
        System.String DevelopmentStage { get; set; }
        System.Int64 SortOrder { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropDevelopmentStageIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        System.Boolean Save();
    }
}
