/*
 * Carries one synced row placing a field in a field scouting report, with links to a crop planting
 * and a weed observation. All of its members are Guids; only the JsonProperty ones are serialized,
 * and RowID reads and writes FieldScoutingReportFieldID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldScoutingReportField_V1 : ISyncObject
    {
        public Obj_FieldScoutingReportField_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            FieldScoutingReportFieldID = Guid.Empty;
            FieldID = Guid.Empty;
            FieldScoutingReportID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            WeedObservationID = Guid.Empty;
        }

        #region FieldScoutingReportField Table

        [JsonProperty]
        public Guid FieldScoutingReportFieldID { get; set; }

        /// <summary>
        /// Not marked JsonProperty, so it never appears in the synced JSON.
        /// </summary>
        public Guid RowID
        {
            set
            {
                FieldScoutingReportFieldID = value;
            }
            get
            {
                return FieldScoutingReportFieldID;
            }
        }

        [JsonProperty]
        public Guid FieldID { get; set; }

        [JsonProperty]
        public Guid FieldScoutingReportID { get; set; }

        [JsonProperty]
        public Guid CropPlantingID { get; set; }

        [JsonProperty]
        public Guid WeedObservationID { get; set; }
        #endregion
    }
}
