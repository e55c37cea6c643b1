/*
 * Holds one crop group as a two-field JSON sync row. RowID is an unserialized alias of
 * CropGroupID, and the constructor leaves Guid.Empty and an empty name when the JSON omits them.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropGroup_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropGroupID;
            set => CropGroupID = value;
        }

        [JsonProperty] public Guid CropGroupID { get; set; }
        [JsonProperty] public string CropGroupName { get; set; }

        public Obj_CropGroup_V1()
        {
            CropGroupID = Guid.Empty;
            CropGroupName = "";
        }
    }
#nullable disable
}
