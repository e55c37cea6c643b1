/*
 * Sync record for one rate entry of a herbicide, with rate, unit, formulation and description all
 * held as text. There is no constructor, so unset strings are null. Json.NET serializes only its
 * [JsonProperty] members, and RowID aliases HerbicideRateID.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_HerbicideRate_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return HerbicideRateID; } set { HerbicideRateID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid HerbicideRateID { get; set; }

        /// <summary>
        /// Links the rate to its herbicide record. It is Guid.Empty when the JSON omits it.
        /// </summary>
        [JsonProperty]
        public Guid HerbicideID { get; set; }

        /// <summary>
        /// The rate is text, not a number, and it is paired with the unit string below.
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
