/*
 * Sync record naming one insecticide group with a text sort order. Json.NET serializes only its
 * [JsonProperty] members, and RowID aliases InsecticideGroupID.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_InsecticideGroup_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return InsecticideGroupID; } set { InsecticideGroupID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid InsecticideGroupID { get; set; }

        [JsonProperty]
        public string InsecticideGroupName { get; set; }

        /// <summary>
        /// The sort order is stored as text, not as a number.
        /// </summary>
        [JsonProperty]
        public string SortOrder { get; set; }

        #region Other Methods

        /// <summary>
        /// Defaults to an empty ID and name and sort order "0". JSON fields that are present
        /// override them.
        /// </summary>
        public Obj_InsecticideGroup_V1()
        {
            this.InsecticideGroupID = Guid.Empty;
            this.InsecticideGroupName = "";
            this.SortOrder = "0";
        }

        #endregion Other Methods
    }

}
