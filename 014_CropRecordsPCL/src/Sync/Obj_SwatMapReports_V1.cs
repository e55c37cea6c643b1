/*
 * Holds the header of a swat map report for JSON sync: farm, contact, description and a tick-count
 * date. RowID aliases SwatMapReportID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_SwatMapReports_V1 : ISyncObject
{
    public Guid RowID
    {
        get => SwatMapReportID;
        set => SwatMapReportID = value;
    }

    [JsonProperty]
    public Guid SwatMapReportID { get; set; }

    [JsonProperty]
    public Guid FarmID { get; set; }

    /// <summary>
    /// Description has no initializer, so it is null until it is set or read from JSON, unlike the
    /// "" defaults in the other records.
    /// </summary>
    [JsonProperty]
    public string Description { get; set; }

    [JsonProperty]
    public Guid FarmContactID { get; set; }

    [JsonProperty]
    public long ReportDateTicks { get; set; }
}
