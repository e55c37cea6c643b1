/*
 * Holds one named area used by tissue tests for JSON sync, with a text sort position and an
 * Obsolete flag. RowID aliases TissueTestFieldAreaID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_TissueTestFieldArea_V1 : ISyncObject
{
    public Guid RowID
    {
        get => TissueTestFieldAreaID;
        set => TissueTestFieldAreaID = value;
    }

    public Obj_TissueTestFieldArea_V1()
    {
        TissueTestFieldAreaID = Guid.Empty;
        FieldArea = "";
        // SortOrder is text that starts at "0". Compared as strings, "10" comes before "9", so
        // numeric ordering needs the value parsed first.
        SortOrder = "0";
        Obsolete = false;
    }

    [JsonProperty]
    public Guid TissueTestFieldAreaID { get; set; }

    [JsonProperty]
    public string FieldArea { get; set; }

    [JsonProperty]
    public string SortOrder { get; set; }

    [JsonProperty]
    public bool Obsolete { get; set; }
}
