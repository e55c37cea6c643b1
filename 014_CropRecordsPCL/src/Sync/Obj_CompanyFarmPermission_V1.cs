/*
 * Opt-in JSON row granting a company roles on a farm. It carries one boolean per role plus
 * whole-farm and Active flags. There is no constructor, so the Guids start as Guid.Empty and every
 * flag starts false.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{    
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmPermission_V1 : ISyncObject
    {
        /// <summary>
        /// Not serialized. It exposes CompanyFarmPermissionID as the ISyncObject key.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return CompanyFarmPermissionID;
            }
            set
            {
                CompanyFarmPermissionID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmPermissionID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        /// <summary>
        /// The role flags are set independently, so one row may grant several roles at once.
        /// </summary>
        [JsonProperty]
        public bool IsConsultant { get; set; }
        [JsonProperty]
        public bool IsFarmer { get; set; }
        [JsonProperty]
        public bool IsSprayOperator { get; set; }
        [JsonProperty]
        public bool IsHarvester { get; set; }
        [JsonProperty]
        public bool IsVariableRateOperator { get; set; }
        [JsonProperty]
        public bool IsSeederOperator { get; set; }
        [JsonProperty]
        public bool IsSoilTestOperator { get; set; }
        [JsonProperty]
        public bool IsFieldOperator { get; set; }
        [JsonProperty]
        public bool IsFertilizerOperator { get; set; }
        [JsonProperty]
        public bool IsFieldScoutingOperator { get; set; }
        [JsonProperty]
        public bool WholeFarmPermission { get; set; }
        [JsonProperty]
        public bool Active { get; set; }
    }
}
