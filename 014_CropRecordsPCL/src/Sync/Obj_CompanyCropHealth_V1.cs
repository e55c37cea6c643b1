/*
 * Opt-in JSON entry naming a crop health value in a company's list. RowID aliases
 * CompanyCropHealthID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyCropHealth_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyCropHealthID;
            }
            set
            {
                CompanyCropHealthID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyCropHealthID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public string CropHealthName { get; set; }
        /// <summary>
        /// Stored as a string, not a number. The constructor sets it to "0".
        /// </summary>
        [JsonProperty]
        public string SortOrder { get; set; }

        public Obj_CompanyCropHealth_V1()
        {
            CompanyCropHealthID = Guid.Empty;
            CompanyID = Guid.Empty;
            SortOrder = "0";
            CropHealthName = "";
        }
    }
}
