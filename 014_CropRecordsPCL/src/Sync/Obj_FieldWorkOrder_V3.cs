/*
 * Describes one field work order as a JSON sync record with the fields of Obj_FieldWorkOrder_V2
 * plus a CompanyID and a WorkOrderSubTypeID1 GUID. Only [JsonProperty] members are serialized, so
 * the RowID alias never reaches the JSON. Json.NET constructs the object through the constructor,
 * whose values then stand for any property the JSON lacks.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrder_V3 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// RowID and FieldWorkOrderID are one value; setting either changes the record's key.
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
        /// The six status flags are independent, so any combination is accepted, even completed and
        /// cancelled at once.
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
        /// Each kind of work has its own flag, so a record can mark several kinds or none; all
        /// start false.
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
        /// Season is free text; nothing here limits its form.
        /// </summary>
        [JsonProperty]
        public string Season { get; set; }

        [JsonProperty]
        public string WorkOrderSubType { get; set; }

        /// <summary>
        /// CompanyID and WorkOrderSubTypeID1 stay Guid.Empty when the JSON omits them; the class
        /// does not relate WorkOrderSubTypeID1 to the WorkOrderSubType text above.
        /// </summary>
        [JsonProperty]
        public Guid CompanyID { get; set; }

        [JsonProperty]
        public Guid WorkOrderSubTypeID1 { get; set; }
        #endregion

        #region Constructors
        public Obj_FieldWorkOrder_V3()
        {
            FieldWorkOrderID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FarmContactID = Guid.Empty;
            // Dates start at DateTime.MinValue marked as UTC, a fixed value shared by every fresh
            // instance, so an unset date is always the same; Json.NET writes it as a UTC time, not
            // as one with no zone.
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
            // Acres is text and starts empty, which does not parse as a number.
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
