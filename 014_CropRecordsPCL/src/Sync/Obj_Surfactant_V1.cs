/*
 * Sync record holding only an ID and a name for one surfactant. Json.NET serializes only its
 * [JsonProperty] members, and RowID aliases SurfactantID.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Surfactant_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return SurfactantID; } set { SurfactantID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid SurfactantID { get; set; }

        [JsonProperty]
        public string SurfactantName { get; set; }

        #region Other Methods

        /// <summary>
        /// Defaults the ID to Guid.Empty and the name to "", so a missing name deserializes as
        /// empty rather than null.
        /// </summary>
        public Obj_Surfactant_V1()
        {
            this.SurfactantID = Guid.Empty;
            this.SurfactantName = "";
        }

        #endregion Other Methods
    }

}
