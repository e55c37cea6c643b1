/*
 * Ground truth data for one field operation, loaded by the operation's ID rather than an ID of its
 * own. SelectedMapFileSyncTopicHistoryID points at a file sync topic history entry, and
 * ExistsInDatabase is get-only.
 */
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationGroundTruthData : IFieldOperationGroundTruthDataProperties
    {
        void Save();
        bool Load(Guid fieldOperationIdToLoad);
        bool ExistsInDatabase { get; }
        Guid FieldOperationID { get; set; }
        Guid SelectedMapFileSyncTopicHistoryID { get; set; }
    }
}
