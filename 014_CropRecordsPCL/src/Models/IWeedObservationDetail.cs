/*
 * Declares a weed observation detail row: weed Guid and name, type, stage, severity, distribution
 * and creation date, linked to its observation. Load takes a Guid and returns a bool, Delete has
 * an overload taking an AddRevision flag, and Save returns nothing.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    public interface IWeedObservationDetail
    {
        DateTime DateCreated { get; set; }
        string Distribution { get; set; }
        string Severity { get; set; }
        Guid WeedID { get; set; }
        string WeedName { get; set; }
        Guid WeedObservationDetailID { get; set; }
        Guid WeedObservationID { get; set; }
        string WeedStage { get; set; }
        string WeedType { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        bool Load(Guid WeedObservationDetailIDToLoad);
        bool Reload();
        Guid RowID();
        void Save();
    };
}
