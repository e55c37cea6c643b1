/*
 * Holds one swat map for JSON sync: its field, crop planting, contact, three file-reference slots
 * each matched by number to a caption, notes, creation time and a completion flag. Only the
 * [JsonProperty] members are serialized, and RowID is an unserialized alias of SwatMapID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_SwatMap_V1 : ISyncObject
{
    public Guid RowID
    {
        get => SwatMapID;
        set => SwatMapID = value;
    }

    public Obj_SwatMap_V1()
    {
        SwatMapID = Guid.Empty;
        FieldID = Guid.Empty;
        // The creation time is stored as UTC ticks in a long, and new DateTime(DateCreatedTicks,
        // DateTimeKind.Utc) turns it back into a date. Newtonsoft runs this constructor first, so
        // a JSON record without this member gets the read time.
        DateCreatedTicks = DateTime.UtcNow.Ticks;
        FarmContactID = Guid.Empty;
        // An unused file slot keeps Guid.Empty and its matching caption keeps "".
        FileReferenceID1 = Guid.Empty;
        FileReferenceID2 = Guid.Empty;
        FileReferenceID3 = Guid.Empty;
        MapCaption1 = "";
        MapCaption2 = "";
        MapCaption3 = "";
        CropPlantingID = Guid.Empty;
        Notes = "";
        Complete = false;
    }

    [JsonProperty]
    public Guid SwatMapID { get; set; }

    [JsonProperty]
    public Guid FieldID { get; set; }

    [JsonProperty]
    public Guid FarmContactID { get; set; }

    [JsonProperty]
    public Guid FileReferenceID1 { get; set; }

    [JsonProperty]
    public Guid FileReferenceID2 { get; set; }

    [JsonProperty]
    public Guid FileReferenceID3 { get; set; }

    [JsonProperty]
    public Guid CropPlantingID { get; set; }

    [JsonProperty]
    public string Notes { get; set; }

    [JsonProperty]
    public string MapCaption1 { get; set; }

    [JsonProperty]
    public string MapCaption2 { get; set; }

    [JsonProperty]
    public string MapCaption3 { get; set; }

    [JsonProperty]
    public long DateCreatedTicks { get; set; }

    [JsonProperty]
    public bool Complete { get; set; }
}
