/*
 * Carries one synced row linking a general farm report to a file reference. Opt-in serialization
 * writes only the two foreign keys and GeneralFarmReportFileID; RowID reads and writes that same
 * ID without being serialized.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_GeneralFarmReportFile_V1 : ISyncObject
    {
        public Obj_GeneralFarmReportFile_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            GeneralFarmReportFileID = Guid.Empty;
            GeneralFarmReportID = Guid.Empty;
            FileReferenceID = Guid.Empty;
        }

        #region GeneralFarmReportFile Table
        [JsonProperty]
        public Guid GeneralFarmReportFileID { get; set; }

        /// <summary>
        /// Assigning RowID replaces the key that is sent in the JSON.
        /// </summary>
        public Guid RowID
        {
            set
            {
                GeneralFarmReportFileID = value;
            }
            get
            {
                return GeneralFarmReportFileID;
            }
        }

        [JsonProperty]
        public Guid GeneralFarmReportID { get; set; }

        [JsonProperty]
        public Guid FileReferenceID { get; set; }

        #endregion
    }
}
