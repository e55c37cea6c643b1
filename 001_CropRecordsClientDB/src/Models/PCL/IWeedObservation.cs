/*
 * Declares a weed observation's id, date, severity, volunteer rating, notes and field map, and
 * returns lists of its disease, insect, crop-health and note rows. The crop stage is looked up by
 * crop planting variety id, and the weed details come back sorted by weed type.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A weed observation row.
    /// </summary>
    public interface IWeedObservation
    {
        Guid WeedObservationID { get; set; }
        DateTime ObservationDate { get; set; }
        string Severity { get; set; }
        string FieldVolunteerRating { get; set; }
        string Notes { get; set; }
        IFileReference IFieldMapFileReference { get; }
        List<IDiseaseObservationDetail> IDiseaseObservationDetails();
        List<IInsectObservationDetail> IInsectObservationDetails();
        List<ICropHealthObservationDetail> ICropHealthObservationDetails();
        List<INote> INotes();
        IWeedObservationCropStage IGetCropStageForCropPlantingVariety(Guid cropPlantingVarietyID);
        List<IWeedObservationDetail> IWeedObservationDetailsSortedByWeedType();
    }
}
