/*
 * Describes one field work order as a JSON sync record: its links by GUID to a crop planting, farm
 * contact, field and field region, its approval, completion and cancellation flags, a date window,
 * and flags for the kind of work. Only [JsonProperty] members are written, so RowID never appears
 * in the JSON. Json.NET creates the object through the constructor and then overwrites just the
 * properties the JSON holds, so the constructor's values become the defaults for anything missing.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrder_V1 : ISyncObject
    {
        #region ISyncObject Implementation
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
        /// The six status flags are independent and nothing in the class ties them together, so
        /// Completed and CancelledByFarmer, for example, can both be true.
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
        /// Each kind of work is its own flag, so one record can mark several kinds or none.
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
        #endregion

        #region Constructors
        public Obj_FieldWorkOrder_V1()
        {
            FieldWorkOrderID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            FarmContactID = Guid.Empty;
            // WorkOrderDate, WindowStart and WindowEnd each read the clock at construction, so a
            // date missing from the JSON comes back as the moment of deserialization.
            WorkOrderDate = DateTime.UtcNow;
            ApprovedByConsultant = false;
            ApprovedByFarmer = false;
            Completed = false;
            CompletedWithChanges = false;
            CancelledByConsultant = false;
            CancelledByFarmer = false;
            Window = "";
            Notes = "";
            WindowStart = DateTime.UtcNow;
            WindowEnd = DateTime.UtcNow;
            Description = "";
            // Acres is text and starts as "0.0", which parses as zero.
            Acres = "0.0";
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
        }
        #endregion
    }
}
