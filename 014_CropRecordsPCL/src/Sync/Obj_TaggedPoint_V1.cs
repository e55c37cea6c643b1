/*
 * Holds one tagged latitude/longitude point for JSON sync. The point is attached to a parent
 * record named by the pair ParentObjectID and ParentObjectType, and RowID aliases TaggedPointID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_TaggedPoint_V1 : ISyncObject
{
    public Guid RowID
    {
        get => TaggedPointID;
        set => TaggedPointID = value;
    }

    [JsonProperty]
    public Guid TaggedPointID { get; set; } = Guid.Empty;

    [JsonProperty]
    public Guid ParentObjectID { get; set; } = Guid.Empty;

    [JsonProperty]
    public string ParentObjectType { get; set; } = "";

    /// <summary>
    /// Latitude and Longitude default to 0.0, so a point left unset lies at 0,0 and is not marked
    /// as missing.
    /// </summary>
    [JsonProperty]
    public double Latitude { get; set; }

    [JsonProperty]
    public double Longitude { get; set; }

    [JsonProperty]
    public string Description { get; set; } = "";

    [JsonProperty]
    public string TaggedPointType { get; set; } = "";

    [JsonProperty]
    public Guid ContactID { get; set; } = Guid.Empty;

    /// <summary>
    /// Unlike the swat map, DateCreatedTicks is not set to the current time and starts at 0.
    /// </summary>
    [JsonProperty]
    public long DateCreatedTicks { get; set; }

    [JsonProperty]
    public string CreatedBy { get; set; } = "";
}
