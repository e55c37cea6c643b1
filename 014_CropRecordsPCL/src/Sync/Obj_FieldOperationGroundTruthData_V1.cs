/*
 * JSON sync record holding the selected map and percent correct for one field operation. RowID is
 * the FieldOperationID itself, so the record shares its key with the operation it describes.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_FieldOperationGroundTruthData_V1 : ISyncObject
{
    public Guid RowID { get => FieldOperationID; set => FieldOperationID = value; }
    [JsonProperty] public Guid FieldOperationID { get; set; } = Guid.Empty;
    [JsonProperty] public Guid SelectedMapFileSyncTopicHistoryID { get; set; } = Guid.Empty;
    [JsonProperty] public string SelectedMap { get; set; } = "";
    [JsonProperty] public string PercentCorrect { get; set; } = "";
}
