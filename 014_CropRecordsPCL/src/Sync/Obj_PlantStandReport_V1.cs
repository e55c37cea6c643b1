using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PlantStandReport_V1 : ISyncObject
    {
        /// <summary>
        /// Nothing is assigned here, so the IDs are Guid.Empty, Description is null and
        /// ReportDateTicks is 0.
        /// </summary>
        public Obj_PlantStandReport_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {

        }

        #region PlantStandReport Table

        [JsonProperty]
        public Guid PlantStandReportID { get; set; }

        /// <summary>
        /// Alias for PlantStandReportID. It is excluded from the JSON.
        /// </summary>
        public Guid RowID
        {
            set
            {
                PlantStandReportID = value;
            }
            get
            {
                return PlantStandReportID;
            }
        }

        [JsonProperty]
        public Guid FarmID { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// The date is carried as a raw tick count, like the bay-map report.
        /// </summary>
        [JsonProperty]
        public long ReportDateTicks { get; set; }
        #endregion
    }
}
