/*
 * Carries one adjacent crop type record as JSON for sync. Only the three [JsonProperty] members
 * are written or read, and RowID reads and writes AdjacentCropTypeID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#nullable disable
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_AdjacentCropType_V1 : ISyncObject
    {
        public Guid RowID
        {
            get => AdjacentCropTypeID;
            set => AdjacentCropTypeID = value;
        }

        [JsonProperty] public Guid AdjacentCropTypeID { get; set; }
        [JsonProperty] public string AdjacentCropTypeName { get; set; }
        [JsonProperty] public string SortOrder { get; set; }

        /// <summary>
        /// Json.NET runs this before it fills in fields, so a record with no SortOrder in its JSON
        /// keeps "0".
        /// </summary>
        public Obj_AdjacentCropType_V1()
        {
            AdjacentCropTypeID = Guid.Empty;
            AdjacentCropTypeName = "";
            SortOrder = "0";
        }
    }
#nullable disable
}
