/*
 * Carries one synced field scouting report row: farm, creating contact, description and report
 * time. Json.NET constructs it with the parameterless constructor and then sets only the
 * JsonProperty members present in the JSON; RowID is an unserialized alias of
 * FieldScoutingReportID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldScoutingReport_V1 : ISyncObject
    {
        public Obj_FieldScoutingReport_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            FieldScoutingReportID = Guid.Empty;
            FarmID = Guid.Empty;
            CreatedByFarmContactID = Guid.Empty;
            Description = "";
            // Holds the UTC construction time until JSON or a caller sets another value.
            ReportDate = DateTime.UtcNow;
        }

        #region FieldScoutingReport Table
        [JsonProperty]
        public Guid FieldScoutingReportID { get; set; }

        public Guid RowID
        {
            set
            {
                FieldScoutingReportID = value;
            }
            get
            {
                return FieldScoutingReportID;
            }
        }

        [JsonProperty]
        public Guid FarmID { get; set; }

        [JsonProperty]
        public Guid CreatedByFarmContactID { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public DateTime ReportDate { get; set; }

        #endregion
    }
}
