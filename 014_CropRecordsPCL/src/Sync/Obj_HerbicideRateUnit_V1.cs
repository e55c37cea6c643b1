/*
 * Sync record for one herbicide rate unit, split into UnitOf, UnitPer and a combined Unit string.
 * Json.NET serializes only its [JsonProperty] members, and RowID aliases HerbicideRateUnitID.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_HerbicideRateUnit_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return HerbicideRateUnitID; } set { HerbicideRateUnitID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid HerbicideRateUnitID { get; set; }

        [JsonProperty]
        public string UnitOf { get; set; }

        [JsonProperty]
        public string UnitPer { get; set; }

        [JsonProperty]
        public string Unit { get; set; }


        /// <summary>
        /// Unlike the text sort orders of the group records, this one is a long. With no
        /// constructor it defaults to 0.
        /// </summary>
        [JsonProperty]
        public long SortOrder { get; set; }
    }

}
