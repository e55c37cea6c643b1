/*
 * Defines six JSON shapes for a field record, V1 through V6, each later class repeating every
 * property of the one before and adding more. Every class opts in to Newtonsoft serialization, so
 * only members marked JsonProperty are written or read. RowID is not marked and is never part of
 * the JSON; it only reads and writes FieldID. Property initializers supply the values a property
 * keeps when a payload omits its key. The classes stand alone with no inheritance, so a property
 * shared by several of them must be edited in each class.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// OptIn means a public property without JsonProperty, such as RowID below, is left out of both
    /// serialization and deserialization.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Field_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string AcresGPS { get; set; } = "0.0";
        [JsonProperty]
        public string AcresNominal { get; set; } = "0";

        /// <summary>
        /// RowID has no storage of its own, so setting it rewrites FieldID, and the two always hold
        /// the same Guid.
        /// </summary>
        public Guid RowID { get => FieldID; set => FieldID = value; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Field_V2 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string AcresGPS { get; set; } = "0.0";
        [JsonProperty]
        public string AcresNominal { get; set; } = "0";
        [JsonProperty]
        public bool TestField { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; } = "";
        [JsonProperty]
        public string VRWarnings { get; set; } = "";

        public Guid RowID { get => FieldID; set => FieldID = value; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Field_V3 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string AcresGPS { get; set; } = "0.0";
        [JsonProperty]
        public string AcresNominal { get; set; } = "0";
        [JsonProperty]
        public bool TestField { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; } = "";
        [JsonProperty]
        public string VRWarnings { get; set; } = "";
        [JsonProperty]
        public string LandForms { get; set; } = "";

        public Guid RowID { get => FieldID; set => FieldID = value; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Field_V4 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string AcresGPS { get; set; } = "0.0";
        [JsonProperty]
        public string AcresNominal { get; set; } = "0";
        [JsonProperty]
        public bool TestField { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; } = "";
        [JsonProperty]
        public string VRWarnings { get; set; } = "";
        [JsonProperty]
        public string LandForms { get; set; } = "";
        [JsonProperty]
        public long SoilSurveyPolygonID { get; set; }

        public Guid RowID { get => FieldID; set => FieldID = value; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Field_V5 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string AcresGPS { get; set; } = "0.0";
        [JsonProperty]
        public string AcresNominal { get; set; } = "0";
        [JsonProperty]
        public bool TestField { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; } = "";
        [JsonProperty]
        public string VRWarnings { get; set; } = "";
        [JsonProperty]
        public string LandForms { get; set; } = "";
        [JsonProperty]
        public long SoilSurveyPolygonID { get; set; }
        [JsonProperty]
        public string AcresUnit { get; set; } = "";

        public Guid RowID { get => FieldID; set => FieldID = value; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Field_V6 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string FieldName { get; set; } = "";
        [JsonProperty]
        public string LandLocation { get; set; } = "";
        [JsonProperty]
        public string AcresGPS { get; set; } = "0.0";
        [JsonProperty]
        public string AcresNominal { get; set; } = "0";
        [JsonProperty]
        public bool TestField { get; set; }
        [JsonProperty]
        public string FileSyncDirectoryName { get; set; } = "";
        [JsonProperty]
        public string VRWarnings { get; set; } = "";
        [JsonProperty]
        public string LandForms { get; set; } = "";
        [JsonProperty]
        public long SoilSurveyPolygonID { get; set; }
        [JsonProperty]
        public string AcresUnit { get; set; } = "";
        [JsonProperty]
        public string ShortFieldName { get; set; } = "";

        public Guid RowID { get => FieldID; set => FieldID = value; }
    }
}
