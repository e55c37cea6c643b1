/*
 * Defines the request and result for the admin maps builder overview. The request sends a year and
 * a list of company IDs. The result returns a Success flag and a flat list of field work orders,
 * each naming its company, farm, field, country and state. Only members marked [JsonProperty] take
 * part in serialization.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetAdminSwatMapsBuilderOverviewRequest_V1
    {
        [JsonProperty] public int Year { get; set; }
        /// <summary>
        /// Starts as an empty list, so a request built without adding IDs sends [] instead of null.
        /// </summary>
        [JsonProperty]
        public List<Guid> CompanyIDs { get; set; } = new List<Guid>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetAdminSwatMapsBuilderOverviewResult_V1
    {
        [JsonProperty] public bool Success { get; set; }
        [JsonProperty]
        public List<ServerSync_GetAdminSwatMapsBuilderOverview_FieldWorkOrder_V1> FieldWorkOrders { get; set; } = new List<ServerSync_GetAdminSwatMapsBuilderOverview_FieldWorkOrder_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetAdminSwatMapsBuilderOverview_FieldWorkOrder_V1
    {
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// The string fields default to "", so a missing key leaves an empty string, not null.
        /// </summary>
        [JsonProperty]
        public string CompanyName { get; set; } = "";
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FarmName { get; set; } = "";
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string Country { get; set; } = "";
        [JsonProperty]
        public string State { get; set; } = "";
    }
}
