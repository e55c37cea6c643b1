/*
 * Carries one synced row tying a plant stand observation to a plant stand report, along with the
 * field and crop planting it concerns. Every serialized member is a Guid; RowID mirrors
 * PlantStandReportObservationID and is left out of the JSON by opt-in serialization.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PlantStandReportObservation_V1 : ISyncObject
    {
        public Obj_PlantStandReportObservation_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            PlantStandReportObservationID = Guid.Empty;
            PlantStandReportID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            PlantStandObservationID = Guid.Empty;
        }

        #region PlantStandReportObservation Table

        [JsonProperty]
        public Guid PlantStandReportObservationID { get; set; }

        /// <summary>
        /// Setting it overwrites PlantStandReportObservationID, which is the key written to JSON.
        /// </summary>
        public Guid RowID
        {
            set
            {
                PlantStandReportObservationID = value;
            }
            get
            {
                return PlantStandReportObservationID;
            }
        }

        [JsonProperty]
        public Guid PlantStandReportID { get; set; }

        [JsonProperty]
        public Guid FieldID { get; set; }

        [JsonProperty]
        public Guid CropPlantingID { get; set; }

        [JsonProperty]
        public Guid PlantStandObservationID { get; set; }
        #endregion
    }
}
