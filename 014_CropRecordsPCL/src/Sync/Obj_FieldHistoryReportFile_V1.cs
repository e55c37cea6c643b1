/*
 * Carries one synced row linking a field history report to a file reference and a GPS location.
 * RowID mirrors FieldHistoryReportFileID and, because it lacks JsonProperty, is left out of the
 * JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHistoryReportFile_V1 : ISyncObject
    {
        public Obj_FieldHistoryReportFile_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            FieldHistoryReportFileID = Guid.Empty;
            FieldHistoryReportID = Guid.Empty;
            FileReferenceID = Guid.Empty;
            GPSLocationID = Guid.Empty;
        }

        #region FieldHistoryReportFile Table
        [JsonProperty]
        public Guid FieldHistoryReportFileID { get; set; }

        public Guid RowID
        {
            set
            {
                FieldHistoryReportFileID = value;
            }
            get
            {
                return FieldHistoryReportFileID;
            }
        }

        [JsonProperty]
        public Guid FieldHistoryReportID { get; set; }

        [JsonProperty]
        public Guid FileReferenceID { get; set; }

        /// <summary>
        /// Internal, yet Json.NET still writes and reads it because JsonProperty opts non-public
        /// members in; code outside this assembly cannot see it.
        /// </summary>
        [JsonProperty]
        internal Guid GPSLocationID { get; set; }
        #endregion
    }
}
