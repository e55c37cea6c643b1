using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Links a soil-test report to one field. Only the two JsonProperty IDs and the row ID are
    /// serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilTestReportField_V1 : ISyncObject
    {
        public Obj_SoilTestReportField_V1() //Must have a parameterless contructor so we can get a version without any values in it in JSONToSyncObjects
        {
            SoilTestReportFieldID = Guid.Empty;
            SoilTestReportID = Guid.Empty;
            FieldID = Guid.Empty;
        }

        #region SoilTestReportField Table

        [JsonProperty]
        public Guid SoilTestReportFieldID { get; set; }

        /// <summary>
        /// Alias for SoilTestReportFieldID. It is not serialized.
        /// </summary>
        public Guid RowID
        {
            set
            {
                SoilTestReportFieldID = value;
            }
            get
            {
                return SoilTestReportFieldID;
            }
        }

        [JsonProperty]
        public Guid SoilTestReportID { get; set; }

        [JsonProperty]
        public Guid FieldID { get; set; }
        #endregion
    }
}
