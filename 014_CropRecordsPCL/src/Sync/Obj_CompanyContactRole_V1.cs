/*
 * Opt-in JSON row that joins a contact to a company. It carries one boolean per role plus the
 * Active, whole-farm and administrator flags. There is no constructor, so the Guids start as
 * Guid.Empty and every flag starts false.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyContactRole_V1 : ISyncObject
    {
        /// <summary>
        /// Not serialized. It exposes CompanyContactRoleID as the ISyncObject key.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return CompanyContactRoleID;
            }
            set
            {
                CompanyContactRoleID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyContactRoleID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid ContactID { get; set; }
        /// <summary>
        /// The role flags are independent, so any number of them may be true at once for the same
        /// contact.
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
        [JsonProperty]
        public bool IsCompanyAdministrator { get; set; }
    }
}
