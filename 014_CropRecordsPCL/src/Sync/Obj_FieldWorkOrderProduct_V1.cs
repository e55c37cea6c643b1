/*
 * Carries one product line of a field work order as a JSON sync record, tied to the order by
 * FieldWorkOrderID and to a herbicide by HerbicideID. It has the same product fields as the
 * field-operation product record plus a long SortOrder. Only the [JsonProperty] members are
 * serialized, and RowID is an unserialized alias of FieldWorkOrderProductID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_FieldWorkOrderProduct_V1 : ISyncObject
{
    public Guid RowID
    {
        get => FieldWorkOrderProductID;
        set => FieldWorkOrderProductID = value;
    }

    public Obj_FieldWorkOrderProduct_V1()
    {
        FieldWorkOrderProductID = Guid.Empty;
        FieldWorkOrderID = Guid.Empty;
        HerbicideID = Guid.Empty;
        Herbicide = "";
        Rate = "";
        RateType = "";
        Notes = "";
        TotalQuantityOfProduct = "";
        TotalQuantityUnit = "";
        HoursRainfast = "";
        HerbicideGroup = "";
        // SortOrder starts at the current UTC tick count, which counts in 100-nanosecond steps, so
        // a line created later sorts after one created earlier. Newtonsoft runs this constructor
        // before reading, so a JSON record without SortOrder gets the time it was read.
        SortOrder = DateTime.UtcNow.Ticks;
    }

    [JsonProperty]
    public Guid FieldWorkOrderProductID { get; set; }

    [JsonProperty]
    public Guid FieldWorkOrderID { get; set; }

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
    public string TotalQuantityOfProduct { get; set; }

    [JsonProperty]
    public string TotalQuantityUnit { get; set; }

    [JsonProperty]
    public string HoursRainfast { get; set; }

    [JsonProperty]
    public string HerbicideGroup { get; set; }

    [JsonProperty]
    public long SortOrder { get; set; }
}
