/*
 * Sync record for an additive, tied to a herbicide through HerbicideID and AdditiveHerbicideID.
 * Json.NET serializes it opt-in, so only the [JsonProperty] members travel.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// A chemical concoction used in a step
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Additive_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// This is the ISyncObject row key. It is an alias of AdditiveID with no JSON of its own,
        /// so setting either one changes both.
        /// </summary>
        public Guid RowID { get { return AdditiveID; } set { AdditiveID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid AdditiveID { get; set; }

        [JsonProperty]
        public Guid HerbicideID { get; set; }

        [JsonProperty]
        public Guid AdditiveHerbicideID { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// There is no constructor, so this is false whenever the JSON omits it.
        /// </summary>
        [JsonProperty]
        public bool AutoAdd { get; set; }

        [JsonProperty]
        public string AdditiveGroup { get; set; }
    }

}
