/*
 * One field's entry in a scouting report. It ties the report to a field, a crop planting and a
 * weed observation, and each link has both a Guid key and a settable object reference.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldScoutingReportField
    {
        ICropPlanting ICropPlanting { get; set; }
        Guid CropPlantingID { get; set; }
        IField IField { get; set; }
        Guid FieldID { get; set; }
        Guid FieldScoutingReportFieldID { get; set; }
        Guid FieldScoutingReportID { get; set; }
        Guid WeedObservationID { get; set; }
        IWeedObservation IWeedObservation { get; set; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FieldScoutingReportFieldIDToLoad);

        Guid RowID();

        bool Save();
    }
}
