/*
 * Defines the JSON shapes for asking for field work order history and reading back the answer. The
 * request holds two integer fields, optional company, farm and field IDs, and an optional start
 * and end date. The result holds a Success flag and a list of row objects, one for each work
 * order, with its dates, contacts, field, farm, company and assignment data. All three classes use
 * opt-in serialization, so Newtonsoft.Json writes and reads only the members marked
 * [JsonProperty].
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapFieldWorkOrdersResult_V1
    {
        [JsonProperty] public bool Success { get; set; }
        /// <summary>
        /// The list starts empty, so a response that has no WorkOrders key gives an empty list
        /// instead of null.
        /// </summary>
        [JsonProperty] public List<ServerSync_GetSwatMapFieldWorkOrders_Row_V1> WorkOrders { get; set; } = new List<ServerSync_GetSwatMapFieldWorkOrders_Row_V1>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapFieldWorkOrders_Row_V1
    {
        [JsonProperty] public DateTime WorkOrderDate { get; set; }
        [JsonProperty] public bool Completed { get; set; }
        /// <summary>
        /// This is a plain DateTime, not a nullable one, so when the key is missing it stays
        /// default(DateTime) whatever the value of Completed.
        /// </summary>
        [JsonProperty] public DateTime CompletedDateTime { get; set; }
        [JsonProperty] public string ContactName { get; set; }
        [JsonProperty] public Guid ContactID { get; set; }
        [JsonProperty] public string FieldName { get; set; }
        [JsonProperty] public Guid FieldID { get; set; }
        [JsonProperty] public string FarmName { get; set; }
        [JsonProperty] public string FarmCompanyName { get; set; }
        /// <summary>
        /// This initializer and the one below give the same value Guid would have anyway.
        /// </summary>
        [JsonProperty] public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldWorkOrderId { get; set; } = Guid.Empty;
        [JsonProperty] public string UTMzone { get; set; }
        [JsonProperty] public string CompanyName { get; set; }
        [JsonProperty] public Guid CompanyID { get; set; }
        [JsonProperty] public string AssignedToName { get; set; }
        [JsonProperty] public Guid AssignedToFarmContactID { get; set; }
        [JsonProperty] public Guid AssignedToContactID { get; set; }
        [JsonProperty] public Guid FieldWorkOrderRoleID { get; set; }
        [JsonProperty] public long SortOrder { get; set; }
        [JsonProperty] public int Priority { get; set; }
        [JsonProperty] public string FieldOperationSubType { get; set; }
        
         [JsonProperty] public string LorbeBexName { get; set; }
        [JsonProperty] public string MappingNotes { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapFieldWorkOrdersHistoryRequest_V1
    {
        /// <summary>
        /// Both integers default to 0 when the caller leaves them unset.
        /// </summary>
        [JsonProperty] public int StartingOffset { get; set; }
        [JsonProperty] public int Limit { get; set; }
        [JsonProperty] public Guid CompanyId { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty] public Guid FieldId { get; set; } = Guid.Empty;
        /// <summary>
        /// These stay null unless set, and because no NullValueHandling is given they are written
        /// out as JSON null.
        /// </summary>
        [JsonProperty] public DateTime? StartDate { get; set; }
        [JsonProperty] public DateTime? EndDate { get; set; }
    }
}
