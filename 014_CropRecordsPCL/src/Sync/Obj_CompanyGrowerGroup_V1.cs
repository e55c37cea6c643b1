/*
 * Opt-in JSON record of a named grower group within a company, including a directory name used for
 * file sync. RowID aliases CompanyGrowerGroupID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyGrowerGroup_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyGrowerGroupID;
            }
            set
            {
                CompanyGrowerGroupID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyGrowerGroupID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public string GrowerGroupName { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }

        /// <summary>
        /// Sets the IDs to Guid.Empty and both names to "" so that no serialized property starts
        /// null.
        /// </summary>
        public Obj_CompanyGrowerGroup_V1()
        {
            CompanyGrowerGroupID = Guid.Empty;
            CompanyID = Guid.Empty;
            GrowerGroupName = "";
            FileSyncDirectoryName = "";
        }
    }
}
