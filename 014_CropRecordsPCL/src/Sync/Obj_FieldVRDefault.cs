/*
 * Defines two JSON shapes for a field's default variable-rate prescription: a map file reference
 * plus prescription text and its format. V2 repeats V1 and adds FieldAbbrev. In both, RowID
 * aliases FieldID, and the constructor fills every property with Guid.Empty or an empty string.
 * Newtonsoft runs that constructor before it reads JSON, so any key the payload omits keeps those
 * defaults.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldVRDefault_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid MapFileReferenceID { get; set; }
        /// <summary>
        /// PrescriptionJson is stored as one string, and PrescriptionFormat travels with it so
        /// readers know how to interpret it.
        /// </summary>
        [JsonProperty]
        public string PrescriptionJson { get; set; }
        [JsonProperty]
        public string PrescriptionFormat { get; set; }

        public Guid RowID { get => FieldID; set => FieldID = value; }

        public Obj_FieldVRDefault_V1()
        {
            this.FieldID = Guid.Empty;
            this.MapFileReferenceID = Guid.Empty;
            this.PrescriptionJson = "";
            this.PrescriptionFormat = "";
        }
    }

    /// <summary>
    /// Same properties as V1 plus FieldAbbrev.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldVRDefault_V2 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid MapFileReferenceID { get; set; }
        [JsonProperty]
        public string PrescriptionJson { get; set; }
        [JsonProperty]
        public string PrescriptionFormat { get; set; }
        [JsonProperty]
        public string FieldAbbrev { get; set; }

        public Guid RowID { get => FieldID; set => FieldID = value; }

        /// <summary>
        /// The constructor gives FieldAbbrev an empty string, so a V1 payload read into V2 has no
        /// null abbreviation.
        /// </summary>
        public Obj_FieldVRDefault_V2()
        {
            this.FieldID = Guid.Empty;
            this.MapFileReferenceID = Guid.Empty;
            this.PrescriptionJson = "";
            this.PrescriptionFormat = "";
            this.FieldAbbrev = "";
        }
    }
}
