/*
 * Sync record naming one herbicide group with a text sort order. Json.NET serializes only its
 * [JsonProperty] members, and RowID aliases HerbicideGroupID.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_HerbicideGroup_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return HerbicideGroupID; } set { HerbicideGroupID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid HerbicideGroupID { get; set; }

        [JsonProperty]
        public string HerbicideGroupName { get; set; }

        /// <summary>
        /// The sort order is text; the constructor starts it at "0".
        /// </summary>
        [JsonProperty]
        public string SortOrder { get; set; }

        #region Other Methods

        /// <summary>
        /// Sets an empty ID and name and sort order "0". These defaults survive when the JSON omits
        /// those fields.
        /// </summary>
        public Obj_HerbicideGroup_V1()
        {
            this.HerbicideGroupID = Guid.Empty;
            this.HerbicideGroupName = "";
            this.SortOrder = "0";
        }

        #endregion Other Methods
    }

}
