/*
 * Two versions of a herbicide product sync record. V2 repeats every V1 property and adds Country.
 * Both are serialized by Json.NET in opt-in mode, so only [JsonProperty] members are written;
 * RowID, an alias of HerbicideID, is not. Neither class has a constructor, so strings absent from
 * the JSON stay null, bools stay false and HerbicideID stays Guid.Empty.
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
    public class Obj_Herbicide_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// Get and set pass through to HerbicideID, so the row key and the product ID are one
        /// value.
        /// </summary>
        public Guid RowID { get { return HerbicideID; } set { HerbicideID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid HerbicideID { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// Rain-fast hours are held as text, not as a number, so the value is whatever string
        /// arrived.
        /// </summary>
        [JsonProperty]
        public string HoursRainFast { get; set; }

        [JsonProperty]
        public string Surfactant { get; set; }

        /// <summary>
        /// Flags the product as an additive. It is false when the JSON omits it.
        /// </summary>
        [JsonProperty]
        public bool Additive { get; set; }

        /// <summary>
        /// The group is stored as text here, not as a Guid link to a group record.
        /// </summary>
        [JsonProperty]
        public string HerbicideGroup { get; set; }

        [JsonProperty]
        public string Manufacturer { get; set; }

        [JsonProperty]
        public string TankMixes { get; set; }

        [JsonProperty]
        public string RecroppingRestrictions { get; set; }

        [JsonProperty]
        public string WaterVolumes { get; set; }

        [JsonProperty]
        public string ProductType { get; set; }

        [JsonProperty]
        public bool DoNotFreeze { get; set; }

        /// <summary>
        /// Obsolete and DoNotFreeze default to false unless the JSON sets them.
        /// </summary>
        [JsonProperty]
        public bool Obsolete { get; set; }
    }


    /// <summary>
    /// A chemical concoction used in a step
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Herbicide_V2 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// Same alias as in V1: it mirrors HerbicideID and is not serialized.
        /// </summary>
        public Guid RowID { get { return HerbicideID; } set { HerbicideID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid HerbicideID { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string HoursRainFast { get; set; }

        [JsonProperty]
        public string Surfactant { get; set; }

        [JsonProperty]
        public bool Additive { get; set; }

        [JsonProperty]
        public string HerbicideGroup { get; set; }

        [JsonProperty]
        public string Manufacturer { get; set; }

        [JsonProperty]
        public string TankMixes { get; set; }

        [JsonProperty]
        public string RecroppingRestrictions { get; set; }

        [JsonProperty]
        public string WaterVolumes { get; set; }

        [JsonProperty]
        public string ProductType { get; set; }

        [JsonProperty]
        public bool DoNotFreeze { get; set; }

        [JsonProperty]
        public bool Obsolete { get; set; }

        /// <summary>
        /// This is the only property V2 adds. JSON in the V1 shape read as V2 leaves it null.
        /// </summary>
        [JsonProperty]
        public string Country { get; set; }
    }

}
