/*
 * Holds one crop health rating name and its sort text as an opt-in JSON sync row, where RowID
 * reads and writes CropHealthID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropHealth_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => CropHealthID;
            set => CropHealthID = value;
        }

        [JsonProperty] public Guid CropHealthID { get; set; }
        [JsonProperty] public string CropHealthName { get; set; }
        /// <summary>
        /// SortOrder is stored as text with a default of "0", not as a number.
        /// </summary>
        [JsonProperty] public string SortOrder { get; set; }

        public Obj_CropHealth_V1()
        {
            CropHealthID = Guid.Empty;
            CropHealthName = "";
            SortOrder = "0";
        }
    }
#nullable disable
}
