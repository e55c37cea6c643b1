/*
 * Holds one weed-type choice in a lookup list, with its name, a text sort key and an Obsolete
 * flag, serialized with Json.NET for sync. RowID is an unserialized alias for WeedTypeID.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedType_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return WeedTypeID; }
            set { WeedTypeID = value; }
        }

        [JsonProperty]
        public Guid WeedTypeID { get; set; }
        [JsonProperty]
        public string WeedTypeName { get; set; }
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_WeedType_V1()
        {
            WeedTypeID = Guid.Empty;
            WeedTypeName = "";
            // SortOrder is text and defaults to "0" unless the payload or caller sets it.
            SortOrder = "0";
            Obsolete = false;

        }
    }
}
