/*
 * Opt-in JSON record of a bay map for a field. It refers to up to three files by ID, each with its
 * own caption, and carries notes and a completion flag. Every ID starts as Guid.Empty and every
 * string as "".
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_BayMap_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid BayMapID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FarmContactID { get; set; } = Guid.Empty; //used to track who the baymap was created for
        [JsonProperty]
        public Guid FileReferenceID1 { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FileReferenceID2 { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FileReferenceID3 { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string Notes { get; set; } = "";
        [JsonProperty]
        public string MapCaption1 { get; set; } = "";
        [JsonProperty]
        public string MapCaption2 { get; set; } = "";
        [JsonProperty]
        public string MapCaption3 { get; set; } = "";
        /// <summary>
        /// Defaults to the UTC time at construction, stored as DateTime ticks. When the JSON holds
        /// a value, deserialization overwrites it.
        /// </summary>
        [JsonProperty]
        public long DateCreatedTicks { get; set; } = DateTime.UtcNow.Ticks;
        [JsonProperty]
        public bool Complete { get; set; } = false;


        /// <summary>
        /// Not serialized. It aliases BayMapID so that ISyncObject callers can read and set the
        /// key.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return BayMapID;
            }
            set
            {
                BayMapID = value;
            }
        }
        public Obj_BayMap_V1()
        {
        }
    }
}
