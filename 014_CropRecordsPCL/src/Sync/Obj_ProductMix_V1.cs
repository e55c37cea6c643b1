/*
 * Holds the header of a product mix for JSON sync: company, description, sort position, and a crop
 * and crop variety that stay Guid.Empty until set. Mix products point back to it through their
 * ProductMixID, and RowID is an unserialized alias of ProductMixID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_ProductMix_V1 : ISyncObject
{
    public Guid RowID
    {
        get => ProductMixID;
        set => ProductMixID = value;
    }

    public Obj_ProductMix_V1()
    {
        ProductMixID = Guid.Empty;
        CompanyID = Guid.Empty;
        Description = "";
        SortOrder = 0;
        CropID = Guid.Empty;
        CropVarietyID = Guid.Empty;
    }

    [JsonProperty]
    public Guid ProductMixID { get; set; }

    [JsonProperty]
    public Guid CompanyID { get; set; }

    [JsonProperty]
    public string Description { get; set; }

    [JsonProperty]
    public long SortOrder { get; set; }

    [JsonProperty]
    public Guid CropID { get; set; }

    [JsonProperty]
    public Guid CropVarietyID { get; set; }
}
