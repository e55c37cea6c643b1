/*
 * Declares ground truth data for one field operation: the selected map, its sync history Guid, and
 * PercentCorrect held as a string.
 */
using System;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;

public interface IFieldOperationGroundTruthDataProperties
{
    public Guid FieldOperationID { get; set; }
    public Guid SelectedMapFileSyncTopicHistoryID { get; set; }
    public string SelectedMap { get; set; }
    public string PercentCorrect { get; set; }

}
