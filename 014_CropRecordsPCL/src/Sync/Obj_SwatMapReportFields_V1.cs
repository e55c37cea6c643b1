/*
 * Pairs a swat map report (SwatMapReportID) with one swat map (SwatMapID) for JSON sync, and RowID
 * aliases SwatMapReportFieldID. There is no constructor, so all three Guids start as Guid.Empty.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_SwatMapReportFields_V1 : ISyncObject
{
    public Guid RowID
    {
        get => SwatMapReportFieldID;
        set => SwatMapReportFieldID = value;
    }

    [JsonProperty]
    public Guid SwatMapReportFieldID { get; set; }

    [JsonProperty]
    public Guid SwatMapReportID { get; set; }

    [JsonProperty]
    public Guid SwatMapID { get; set; }
}
