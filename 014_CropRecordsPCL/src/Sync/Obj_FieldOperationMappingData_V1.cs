/*
 * Carries one field operation's mapping data as a JSON sync record keyed by FieldOperationID; text
 * fields absent from the JSON stay empty.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationMappingData_V1 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Left out of the JSON by the opt-in rule; it reads and writes FieldOperationID, so both
        /// names share one value.
        /// </summary>
        public Guid RowID
        {
            get { return FieldOperationID; }
            set { FieldOperationID = value; }
        }

        [JsonProperty]
        public Guid FieldOperationID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string LorbeBexName { get; set; } = "";

        [JsonProperty]
        public string ElevationSource { get; set; } = "";
        #endregion
    }
}
