/*
 * Holds one product inside a saved product mix for JSON sync. It is tied to the mix by
 * ProductMixID and to a herbicide by HerbicideID, and it has no total-quantity fields. Only the
 * [JsonProperty] members are serialized, and RowID is an unserialized alias of
 * ProductMixProductID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_ProductMixProduct_V1 : ISyncObject
{
    public Guid RowID
    {
        get => ProductMixProductID;
        set => ProductMixProductID = value;
    }

    public Obj_ProductMixProduct_V1()
    {
        ProductMixProductID = Guid.Empty;
        ProductMixID = Guid.Empty;
        HerbicideID = Guid.Empty;
        Herbicide = "";
        Rate = "";
        RateType = "";
        Notes = "";
        HoursRainfast = "";
        HerbicideGroup = "";
        // Unlike the work-order product line, SortOrder starts at 0 here, so new mix products
        // share one sort value until each gets its own.
        SortOrder = 0;
    }

    [JsonProperty]
    public Guid ProductMixProductID { get; set; }

    [JsonProperty]
    public Guid ProductMixID { get; set; }

    [JsonProperty]
    public Guid HerbicideID { get; set; }

    [JsonProperty]
    public string Herbicide { get; set; }

    [JsonProperty]
    public string Rate { get; set; }

    [JsonProperty]
    public string RateType { get; set; }

    [JsonProperty]
    public string Notes { get; set; }

    [JsonProperty]
    public string HoursRainfast { get; set; }

    [JsonProperty]
    public string HerbicideGroup { get; set; }

    [JsonProperty]
    public long SortOrder { get; set; }
}
