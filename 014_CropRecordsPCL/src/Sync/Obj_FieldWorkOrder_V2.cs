/*
 * Describes one field work order as a JSON sync record, adding mapping and reporting kind flags, a
 * season and a subtype string to the fields of Obj_FieldWorkOrder_V1. Only [JsonProperty] members
 * reach the JSON, so the RowID alias is left out. Json.NET builds the object through the
 * constructor and then sets only the properties present in the JSON, so each constructor value is
 * the default for a missing one.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrder_V2 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Reads and writes FieldWorkOrderID; the two names are one stored value.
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
        /// Six independent status flags; the class lets any combination stand, such as Completed
        /// together with CancelledByConsultant.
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
        /// One flag per kind of work, including IsMappingWorkOrder and IsReportingWorkOrder below;
        /// a record can mark several kinds or none.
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

        /// <summary>
        /// Season and WorkOrderSubType are free text starting empty; the class puts no format on
        /// them.
        /// </summary>
        [JsonProperty]
        public string Season { get; set; }

        [JsonProperty]
        public string WorkOrderSubType { get; set; }
        #endregion

        #region Constructors
        public Obj_FieldWorkOrder_V2()
        {
            FieldWorkOrderID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FarmContactID = Guid.Empty;
            // Dates start at DateTime.MinValue with its Kind set to UTC instead of at the current
            // time, so an unset date is the same fixed value in every instance, and Json.NET
            // writes it as a UTC time rather than as one with no zone.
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
        }
        #endregion
    }
}
