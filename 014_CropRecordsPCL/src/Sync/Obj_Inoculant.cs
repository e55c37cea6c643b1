/*
 * Two versions of an inoculant sync record. V2 adds StandardRates to the V1 name and type. Both
 * serialize only their [JsonProperty] members through Json.NET, and RowID aliases InoculantID.
 * Both constructors set strings to "" and the ID to Guid.Empty, so missing JSON fields come out
 * empty rather than null.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Inoculant_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// Not serialized; it reads and writes InoculantID.
        /// </summary>
        public Guid RowID { get { return InoculantID; } set { InoculantID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid InoculantID { get; set; }

        [JsonProperty]
        public string InoculantName { get; set; }

        [JsonProperty]
        public string InoculantType { get; set; }

        #region Other Methods

        /// <summary>
        /// Json.NET calls this before assigning JSON values, so only fields present in the JSON
        /// replace these defaults.
        /// </summary>
        public Obj_Inoculant_V1()
        {
            this.InoculantID = Guid.Empty;
            this.InoculantName = "";
            this.InoculantType = "";
        }

        #endregion Other Methods
    }


    /// <summary>
    /// The V2 layout adds StandardRates to the V1 fields.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Inoculant_V2 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return InoculantID; } set { InoculantID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid InoculantID { get; set; }

        [JsonProperty]
        public string InoculantName { get; set; }

        [JsonProperty]
        public string InoculantType { get; set; }

        /// <summary>
        /// Held as one text value. V1-shaped JSON read as V2 leaves it "".
        /// </summary>
        [JsonProperty]
        public string StandardRates { get; set; }

        #region Other Methods

        /// <summary>
        /// Same defaults as V1, plus StandardRates set to "".
        /// </summary>
        public Obj_Inoculant_V2()
        {
            this.InoculantID = Guid.Empty;
            this.InoculantName = "";
            this.InoculantType = "";
            this.StandardRates = "";
        }

        #endregion Other Methods
    }

}
