/*
 * Opt-in JSON row that places one grower in a company grower group. RowID aliases
 * CompanyGrowerGroupGrowerID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyGrowerGroupGrower_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyGrowerGroupGrowerID;
            }
            set
            {
                CompanyGrowerGroupGrowerID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyGrowerGroupGrowerID { get; set; }
        [JsonProperty]
        public Guid CompanyGrowerGroupID { get; set; }
        [JsonProperty]
        public Guid GrowerID { get; set; }

        /// <summary>
        /// Starts all three IDs as Guid.Empty, the value that means no reference.
        /// </summary>
        public Obj_CompanyGrowerGroupGrower_V1()
        {
            CompanyGrowerGroupGrowerID = Guid.Empty;
            CompanyGrowerGroupID = Guid.Empty;
            GrowerID = Guid.Empty;
        }
    }
}
