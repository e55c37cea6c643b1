/*
 * Given a field through SetField, exposes the selected map's name and its file-sync topic history
 * ID.
 */
using CropRecordsPCL.Models;

namespace CropRecordsCore.FieldWorkOrder.Adapter;

public interface IFieldWorkOrder_SwatMapSelectedAdapter
{
    void SetField(IField field);

    string SelectedMap { get; }

    System.Guid SelectedMapFileSyncTopicHistoryID { get; }
}
