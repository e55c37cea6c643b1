/*
 * Opt-in JSON row that assigns a responsibility on a farm for a season to a farm contact, under
 * one company. RowID aliases CompanyFarmResponsibilityID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmResponsibility_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyFarmResponsibilityID;
            }
            set
            {
                CompanyFarmResponsibilityID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmResponsibilityID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        /// <summary>
        /// The contact who holds the responsibility; it is Guid.Empty until set.
        /// </summary>
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public string Season { get; set; }
        [JsonProperty]
        public string Responsibility { get; set; }

        /// <summary>
        /// Sets every serialized property, so Season and Responsibility start as "" rather than
        /// null.
        /// </summary>
        public Obj_CompanyFarmResponsibility_V1()
        {
            CompanyFarmResponsibilityID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            FarmContactID = Guid.Empty;
            Season = "";
            Responsibility = "";
        }
    }
}
