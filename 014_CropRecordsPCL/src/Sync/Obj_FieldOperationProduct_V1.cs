/*
 * Carries one product line of a field operation as a JSON sync record. It links to its operation
 * by FieldOperationID, to a herbicide by HerbicideID and to a work-order product by
 * FieldWorkOrderProductID. Opt-in serialization writes only the [JsonProperty] members. The
 * constructor sets every string to "" and every Guid to Guid.Empty, so a new record has no null
 * text.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_FieldOperationProduct_V1 : ISyncObject
{
    /// <summary>
    /// RowID reads and writes FieldOperationProductID itself, so both names hold one value. It has
    /// no [JsonProperty], so the ID appears once in the JSON.
    /// </summary>
    public Guid RowID
    {
        get => FieldOperationProductID;
        set => FieldOperationProductID = value;
    }

    /// <summary>
    /// Newtonsoft calls this constructor before it reads values, so members missing from the JSON
    /// keep these defaults instead of becoming null.
    /// </summary>
    public Obj_FieldOperationProduct_V1()
    {
        FieldOperationProductID = Guid.Empty;
        FieldOperationID = Guid.Empty;
        HerbicideID = Guid.Empty;
        Herbicide = "";
        Rate = "";
        RateType = "";
        Notes = "";
        TotalQuantityOfProduct = "";
        TotalQuantityUnit = "";
        HoursRainfast = "";
        HerbicideGroup = "";
        FieldWorkOrderProductID = Guid.Empty;
    }

    [JsonProperty]
    public Guid FieldOperationProductID { get; set; }

    [JsonProperty]
    public Guid FieldOperationID { get; set; }

    [JsonProperty]
    public Guid HerbicideID { get; set; }

    [JsonProperty]
    public string Herbicide { get; set; }

    /// <summary>
    /// Rate, quantity and rainfast values are stored as text, so callers must parse them when they
    /// need numbers.
    /// </summary>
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
    public Guid FieldWorkOrderProductID { get; set; }
}
