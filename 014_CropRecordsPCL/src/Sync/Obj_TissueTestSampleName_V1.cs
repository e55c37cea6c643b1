/*
 * Holds one tissue test sample name for JSON sync. It links to a field by FieldID and to a tissue
 * test area by TissueTestFieldAreaID, and it has a text sort position and an Obsolete flag. RowID
 * aliases TissueTestSampleNameID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_TissueTestSampleName_V1 : ISyncObject
{
    public Guid RowID
    {
        get => TissueTestSampleNameID;
        set => TissueTestSampleNameID = value;
    }

    public Obj_TissueTestSampleName_V1()
    {
        TissueTestSampleNameID = Guid.Empty;
        FieldID = Guid.Empty;
        TissueTestFieldAreaID = Guid.Empty;
        SampleName = "";
        SortOrder = "0";
        Obsolete = false;
    }

    [JsonProperty]
    public Guid TissueTestSampleNameID { get; set; }

    [JsonProperty]
    public Guid FieldID { get; set; }

    [JsonProperty]
    public Guid TissueTestFieldAreaID { get; set; }

    [JsonProperty]
    public string SampleName { get; set; }

    [JsonProperty]
    public string SortOrder { get; set; }

    /// <summary>
    /// Obsolete is an ordinary serialized bool that starts false. It is not the C# [Obsolete]
    /// attribute and has no effect on compilation.
    /// </summary>
    [JsonProperty]
    public bool Obsolete { get; set; }
}
