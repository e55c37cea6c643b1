/*
 * Carries one synced row tying a field to a crop report, with free-text notes and three text
 * columns for recropping restrictions, annuals and winter annuals/perennials. Only JsonProperty
 * members cross the JSON boundary; RowID reads and writes CropReportFieldID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropReportField_V1 : ISyncObject
    {
        public Obj_CropReportField_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            CropReportFieldID = Guid.Empty;
            CropReportID = Guid.Empty;
            FieldID = Guid.Empty;
            // Text columns start as empty strings, so an instance built here, or deserialized from
            // JSON that lacks these keys, has "" rather than null.
            Notes = "";
            RecroppingRestrictions = "";
            Annuals = "";
            WinterAnnualsPerennials = "";
        }

        #region CropReportField Table

        [JsonProperty]
        public Guid CropReportFieldID { get; set; }

        public Guid RowID
        {
            set
            {
                CropReportFieldID = value;
            }
            get
            {
                return CropReportFieldID;
            }
        }

        [JsonProperty]
        public Guid CropReportID { get; set; }

        [JsonProperty]
        public Guid FieldID { get; set; }

        [JsonProperty]
        public string Notes { get; set; }

        [JsonProperty]
        public string RecroppingRestrictions { get; set; }

        [JsonProperty]
        public string Annuals { get; set; }

        [JsonProperty]
        public string WinterAnnualsPerennials { get; set; }

        #endregion
    }
}
