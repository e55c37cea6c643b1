/*
 * Opt-in JSON record of an Rx operation for one company, farm and season, with free-text Operation
 * and OperationType. RowID aliases CompanyFarmRxOperationID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmRxOperation_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyFarmRxOperationID;
            }
            set
            {
                CompanyFarmRxOperationID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmRxOperationID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string Season { get; set; }
        [JsonProperty]
        public string Operation { get; set; }
        [JsonProperty]
        public string OperationType { get; set; }

        /// <summary>
        /// Sets the Guid keys to Guid.Empty and all three strings to "" so that no serialized
        /// property starts null.
        /// </summary>
        public Obj_CompanyFarmRxOperation_V1()
        {
            CompanyFarmRxOperationID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            Season = "";
            Operation = "";
            OperationType = "";
        }
    }
}
