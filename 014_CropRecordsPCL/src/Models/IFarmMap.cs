/*
 * A farm map record holding nominal and GPS acreages, a creation date and notes, with both raw
 * Guid IDs and navigation objects for the farm and the referenced file.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFarmMap
    {
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FarmMapIDToLoad);
        Guid RowID();
        bool Save();

        double AcresGPS { get; set; }
        double AcresNominal { get; set; }
        DateTime DateCreated { get; set; }
        Guid FarmID { get; set; }
        IFarm IFarm { get; set; }
        Guid FarmMapID { get; set; }
        string FarmMapNotes { get; set; }
        IFileReference IFileReference { get; set; }
        Guid FileReferenceID { get; set; }
    }
}
