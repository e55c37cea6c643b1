using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_BayMapReport_V1 : ISyncObject
    {
        /// <summary>
        /// Nothing is assigned here, so the IDs are Guid.Empty, Description is null and
        /// ReportDateTicks is 0.
        /// </summary>
        public Obj_BayMapReport_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {

        }

        #region BayMapReport Table

        [JsonProperty]
        public Guid BayMapReportID { get; set; }

        /// <summary>
        /// Alias for BayMapReportID. It is excluded from the JSON.
        /// </summary>
        public Guid RowID
        {
            set
            {
                BayMapReportID = value;
            }
            get
            {
                return BayMapReportID;
            }
        }

        [JsonProperty]
        public Guid FarmID { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// The date is carried as a raw tick count, not as a DateTime.
        /// </summary>
        [JsonProperty]
        public long ReportDateTicks { get; set; }
        #endregion
    }
}
