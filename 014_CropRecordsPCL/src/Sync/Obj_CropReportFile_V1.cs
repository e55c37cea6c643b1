using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Links one crop report to one file reference. Only the JsonProperty members go into the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropReportFile_V1 : ISyncObject
    {
        public Obj_CropReportFile_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            CropReportFileID = Guid.Empty;
            CropReportID = Guid.Empty;
            FileReferenceID = Guid.Empty;
        }

        #region CropReportFile Table

        [JsonProperty]
        public Guid CropReportFileID { get; set; }

        /// <summary>
        /// Alias for CropReportFileID. It is not serialized.
        /// </summary>
        public Guid RowID
        {
            set
            {
                CropReportFileID = value;
            }
            get
            {
                return CropReportFileID;
            }
        }

        [JsonProperty]
        public Guid CropReportID { get; set; }

        [JsonProperty]
        public Guid FileReferenceID { get; set; }

        #endregion
    }
}
