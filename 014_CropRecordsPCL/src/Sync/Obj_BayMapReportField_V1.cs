using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Links a bay-map report to one bay map. Only the JsonProperty IDs are serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_BayMapReportField_V1 : ISyncObject
    {
        public Obj_BayMapReportField_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            BayMapReportFieldID = Guid.Empty;
            BayMapReportID = Guid.Empty;
            BayMapID = Guid.Empty;
        }

        #region BayMapReportField Table

        [JsonProperty]
        public Guid BayMapReportFieldID { get; set; }

        /// <summary>
        /// Alias for BayMapReportFieldID. It is not serialized itself.
        /// </summary>
        public Guid RowID
        {
            set
            {
                BayMapReportFieldID = value;
            }
            get
            {
                return BayMapReportFieldID;
            }
        }

        [JsonProperty]
        public Guid BayMapReportID { get; set; }

        [JsonProperty]
        public Guid BayMapID { get; set; }
        #endregion
    }
}
