/*
 * Opt-in JSON row of one company's settings for a farm, giving its sales region and farm number.
 * RowID aliases CompanyFarmSettingID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmSetting_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyFarmSettingID;
            }
            set
            {
                CompanyFarmSettingID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmSettingID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CompanySalesRegionID { get; set; } = Guid.Empty;
        /// <summary>
        /// A 64-bit number that starts at 0 when nothing has been assigned.
        /// </summary>
        [JsonProperty]
        public long FarmNumber { get; set; } = 0;
    }
}
