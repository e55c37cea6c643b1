/*
 * Holds one weed-severity choice in a lookup list, with its text, a text sort key and an Obsolete
 * flag, serialized with Json.NET for sync. RowID is an unserialized alias for WeedSeverityID.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedSeverity_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return WeedSeverityID; }
            set { WeedSeverityID = value; }
        }

        [JsonProperty]
        public Guid WeedSeverityID { get; set; }
        [JsonProperty]
        public string Severity { get; set; }
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_WeedSeverity_V1()
        {
            WeedSeverityID = Guid.Empty;
            Severity = "";
            // SortOrder is text and defaults to "0". Obsolete starts false.
            SortOrder = "0";
            Obsolete = false;

        }
    }
}
