/*
 * Sync record for one rate entry of an additive, linked to its additive by AdditiveID. Json.NET
 * serializes it in opt-in mode, so only the [JsonProperty] members go into the JSON. There is no
 * constructor, so unset strings stay null and Guids stay Guid.Empty.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_AdditiveRate_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// RowID has no [JsonProperty], so it is never written. Its get and set pass straight
        /// through to AdditiveRateID.
        /// </summary>
        public Guid RowID { get { return AdditiveRateID; } set { AdditiveRateID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid AdditiveRateID { get; set; }

        [JsonProperty]
        public Guid AdditiveID { get; set; }

        /// <summary>
        /// The rate and its unit are both held as text, so the value is whatever string arrived.
        /// </summary>
        [JsonProperty]
        public string HerbicideRate { get; set; }

        [JsonProperty]
        public string HerbicideRateUnit { get; set; }

        [JsonProperty]
        public string Formulation { get; set; }

        [JsonProperty]
        public string Description { get; set; }
    }

}
