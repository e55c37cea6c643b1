/*
 * Describes one field work order as a JSON sync record with the fields of Obj_FieldWorkOrder_V3
 * plus the swat-maps and ground-truth kind flags. Only [JsonProperty] members are serialized, so
 * RowID is left out of the JSON. Json.NET creates the object through the constructor and then sets
 * just the properties present in the JSON, so the constructor's values are the defaults for
 * missing ones.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrder_V4 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Forwards to FieldWorkOrderID, so the record's sync key and its work order GUID are
        /// always the same value.
        /// </summary>
        public Guid RowID
        {
            get { return FieldWorkOrderID; }
            set { FieldWorkOrderID = value; }
        }

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }

        [JsonProperty]
        public Guid CropPlantingID { get; set; }

        [JsonProperty]
        public Guid FarmContactID { get; set; }

        [JsonProperty]
        public DateTime WorkOrderDate { get; set; }

        /// <summary>
        /// The six status flags are separate booleans; the class accepts any mix, including
        /// completed and cancelled together.
        /// </summary>
        [JsonProperty]
        public bool ApprovedByConsultant { get; set; }

        [JsonProperty]
        public bool ApprovedByFarmer { get; set; }

        [JsonProperty]
        public bool Completed { get; set; }

        [JsonProperty]
        public bool CompletedWithChanges { get; set; }

        [JsonProperty]
        public bool CancelledByConsultant { get; set; }

        [JsonProperty]
        public bool CancelledByFarmer { get; set; }

        [JsonProperty]
        public DateTime WindowStart { get; set; }

        [JsonProperty]
        public DateTime WindowEnd { get; set; }

        [JsonProperty]
        public string Window { get; set; }

        [JsonProperty]
        public string Notes { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public string Acres { get; set; }

        /// <summary>
        /// Each kind of work is its own flag, down to IsSwatMapsWorkOrder and
        /// IsGroundTruthWorkOrder at the end, so a record can mark several kinds or none.
        /// </summary>
        [JsonProperty]
        public bool IsFertilizerWorkOrder { get; set; }

        [JsonProperty]
        public bool IsSeedWorkOrder { get; set; }

        [JsonProperty]
        public bool IsFieldWorkWorkOrder { get; set; }

        [JsonProperty]
        public bool IsVariableRateWorkOrder { get; set; }

        [JsonProperty]
        public bool IsSprayWorkOrder { get; set; }

        [JsonProperty]
        public bool IsHarvestWorkOrder { get; set; }

        [JsonProperty]
        public bool IsSoilTestWorkOrder { get; set; }

        [JsonProperty]
        public bool IsWeedObservationWorkOrder { get; set; }

        [JsonProperty]
        public Guid FieldID { get; set; }

        [JsonProperty]
        public Guid FieldRegionID { get; set; }

        [JsonProperty]
        public bool IsMappingWorkOrder { get; set; }

        [JsonProperty]
        public bool IsReportingWorkOrder { get; set; }

        [JsonProperty]
        public string Season { get; set; }

        [JsonProperty]
        public string WorkOrderSubType { get; set; }

        [JsonProperty]
        public Guid CompanyID { get; set; }

        /// <summary>
        /// WorkOrderSubTypeID1 is a GUID held apart from the WorkOrderSubType text; the class keeps
        /// no link between them.
        /// </summary>
        [JsonProperty]
        public Guid WorkOrderSubTypeID1 { get; set; }

        /// <summary>
        /// The constructor does not set IsSwatMapsWorkOrder or IsGroundTruthWorkOrder, but as bools
        /// they still start false.
        /// </summary>
        [JsonProperty]
        public bool IsSwatMapsWorkOrder { get; set; }

        [JsonProperty]
        public bool IsGroundTruthWorkOrder { get; set; }
        #endregion

        #region Constructors
        public Obj_FieldWorkOrder_V4()
        {
            FieldWorkOrderID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FarmContactID = Guid.Empty;
            // Dates start at DateTime.MinValue marked as UTC rather than at the current time, so
            // an unset date is one fixed value in every instance, and Json.NET writes it as a UTC
            // time.
            WorkOrderDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            ApprovedByConsultant = false;
            ApprovedByFarmer = false;
            Completed = false;
            CompletedWithChanges = false;
            CancelledByConsultant = false;
            CancelledByFarmer = false;
            WindowStart = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            WindowEnd = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            Window = "";
            Notes = "";
            Description = "";
            // Acres starts as an empty string, which does not parse as a number.
            Acres = "";
            IsFertilizerWorkOrder = false;
            IsSeedWorkOrder = false;
            IsFieldWorkWorkOrder = false;
            IsVariableRateWorkOrder = false;
            IsSprayWorkOrder = false;
            IsHarvestWorkOrder = false;
            IsSoilTestWorkOrder = false;
            IsWeedObservationWorkOrder = false;
            FieldID = Guid.Empty;
            FieldRegionID = Guid.Empty;
            IsMappingWorkOrder = false;
            IsReportingWorkOrder = false;
            Season = "";
            WorkOrderSubType = "";
            CompanyID = Guid.Empty;
            WorkOrderSubTypeID1 = Guid.Empty;
        }
        #endregion
    }
}
