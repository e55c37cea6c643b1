/*
 * Defines the messages for recording one generation history entry and for listing the entries. The
 * add request carries the entry ID, the creator's user, device and company IDs, the target
 * company, farm and field, a description, three acreage figures and a JSON details string, and it
 * gets back only a Success flag. The list request filters by one creator company ID. Each returned
 * row repeats the add request's fields and adds display names for the creator, the creator's
 * company, the company, the farm and the field.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_AddSwatMapsGenerationHistoryRequest_V1
    {
        [JsonProperty]
        public Guid SwatMapsGenerationHistoryID { get; set; } = Guid.Empty;

        /// <summary>
        /// This is a bare long that stays 0 unless set, and nothing in this class converts it to or
        /// from a DateTime.
        /// </summary>
        [JsonProperty]
        public long CreatedTimeStamp { get; set; }

        [JsonProperty]
        public Guid CreatedByUserID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid CreatedByClientDeviceID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid CreatedByCompanyID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Description { get; set; } = "";

        /// <summary>
        /// The three acreage values are separate doubles, each 0.0 by default, and none of them is
        /// derived from the others here.
        /// </summary>
        [JsonProperty]
        public double AcresGPS { get; set; }

        [JsonProperty]
        public double BillingAcres { get; set; }

        [JsonProperty]
        public double DemoAcres { get; set; }

        /// <summary>
        /// This holds JSON text as an ordinary string, so it is escaped when written: the value
        /// {"a":1} goes out as "{\"a\":1}" and not as a nested object.
        /// </summary>
        [JsonProperty]
        public string DetailsJson { get; set; } = "";
    }

    /// <summary>
    /// The result reports only success or failure and returns no ID or row.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_AddSwatMapsGenerationHistoryResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }
    }

    /// <summary>
    /// This single creator-company ID is the only criterion the list request carries.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapsGenerationHistoriesRequest_V1
    {
        [JsonProperty]
        public Guid CreatedByCompanyID { get; set; } = Guid.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapsGenerationHistoriesResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public List<ServerSync_GetSwatMapsGenerationHistories_Row_V1> Histories { get; set; } = new List<ServerSync_GetSwatMapsGenerationHistories_Row_V1>();
    }

    /// <summary>
    /// Holds the same IDs, acreage and DetailsJson as the add request, and adds the name strings,
    /// which default to "".
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapsGenerationHistories_Row_V1
    {
        [JsonProperty]
        public Guid SwatMapsGenerationHistoryID { get; set; } = Guid.Empty;

        [JsonProperty]
        public long CreatedTimeStamp { get; set; }

        [JsonProperty]
        public Guid CreatedByUserID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string CreatedByFullName { get; set; } = "";

        [JsonProperty]
        public Guid CreatedByClientDeviceID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid CreatedByCompanyID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string CreatedByCompanyName { get; set; } = "";

        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;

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
        public string Description { get; set; } = "";

        [JsonProperty]
        public double AcresGPS { get; set; }

        [JsonProperty]
        public double BillingAcres { get; set; }

        [JsonProperty]
        public double DemoAcres { get; set; }

        [JsonProperty]
        public string DetailsJson { get; set; } = "";
    }
}
