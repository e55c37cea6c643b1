/*
 * Joins a plant stand report to one observation by their Guid IDs and also carries the field and
 * crop planting IDs. The linked field, planting and observation objects are get-only, and every
 * persistence call returns bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IPlantStandReportObservation
    {
        ICropPlanting ICropPlanting { get; }

        Guid CropPlantingID { get; set; }
        IField IField { get; }

        Guid FieldID { get; set; }
        Guid PlantStandObservationID { get; set; }
        Guid PlantStandReportID { get; set; }
        Guid PlantStandReportObservationID { get; set; }
        IPlantStandObservation IPlantStandObservation { get; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid PlantStandReportObservationIDToLoad);

        bool Reload();

        Guid RowID();

        bool Save();
    }
}
