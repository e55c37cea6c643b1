/*
 * Holds one synced row that links an adjacent crop report to a file reference as a
 * JSON-serializable object. Only members marked JsonProperty are written or read, so RowID stays
 * out of the JSON and simply reads and writes AdjacentCropReportFileID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_AdjacentCropReportFile_V1 : ISyncObject
    {
        public Obj_AdjacentCropReportFile_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            AdjacentCropReportFileID = Guid.Empty;
            AdjacentCropReportID = Guid.Empty;
            FileReferenceID = Guid.Empty;
        }

        #region AdjacentCropReportFile Table

        [JsonProperty]
        public Guid AdjacentCropReportFileID { get; set; }

        /// <summary>
        /// Alias for the row key; setting it changes the ID that is serialized.
        /// </summary>
        public Guid RowID
        {
            set
            {
                AdjacentCropReportFileID = value;
            }
            get
            {
                return AdjacentCropReportFileID;
            }
        }

        [JsonProperty]
        public Guid AdjacentCropReportID { get; set; }

        [JsonProperty]
        public Guid FileReferenceID { get; set; }

        #endregion
    }
}
