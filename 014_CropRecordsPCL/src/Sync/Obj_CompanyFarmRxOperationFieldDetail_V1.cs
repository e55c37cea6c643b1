/*
 * Opt-in JSON row that ties one field to a company farm Rx operation. It includes a flag marking
 * the field as not required. RowID aliases CompanyFarmRxOperationFieldDetailID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{    
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFarmRxOperationFieldDetail_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyFarmRxOperationFieldDetailID;
            }
            set
            {
                CompanyFarmRxOperationFieldDetailID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyFarmRxOperationFieldDetailID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CompanyFarmRxOperationID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public bool NotRequired { get; set; } = false;
        /// <summary>
        /// Repeats the property initializer defaults, so a new object has Guid.Empty IDs and
        /// NotRequired false whether or not this body runs.
        /// </summary>
        public Obj_CompanyFarmRxOperationFieldDetail_V1()
        {
            CompanyFarmRxOperationFieldDetailID = Guid.Empty;
            CompanyFarmRxOperationID = Guid.Empty;
            FieldID = Guid.Empty;
            NotRequired = false;
        }
    }
}
