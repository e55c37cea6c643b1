/*
 * Opt-in JSON row of one company's settings for one crop, holding VR names, a limit group and a
 * favorite flag. RowID aliases CompanyCropSettingID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyCropSetting_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyCropSettingID;
            }
            set
            {
                CompanyCropSettingID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyCropSettingID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid CropID { get; set; }
        [JsonProperty]
        public string VRShortName { get; set; }
        [JsonProperty]
        public string VRFertLimitGroup { get; set; }
        [JsonProperty]
        public string VRPrescFileShortName { get; set; }
        [JsonProperty]
        public bool Favorite { get; set; }

        /// <summary>
        /// Sets every serialized property, so the strings start as "" rather than null and Favorite
        /// starts false.
        /// </summary>
        public Obj_CompanyCropSetting_V1()
        {
            CompanyCropSettingID = Guid.Empty;
            CompanyID = Guid.Empty;
            CropID = Guid.Empty;
            VRShortName = "";
            VRFertLimitGroup = "";
            VRPrescFileShortName = "";
            Favorite = false;
        }
    }
}
