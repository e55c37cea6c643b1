using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// The basic building block of a field.
    /// This is simply all the field descriptive information
    /// Soil, Elevation info may also be associated with a field
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Field_V7 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// RowID is only an alias for FieldID, so setting either one changes the same value and the
        /// sync key and field key can never differ.
        /// </summary>
        public Guid RowID { get { return FieldID; } set { FieldID = value; } }

        /// <summary>
        /// TestField is the only serialized member in this region; RowID itself has no JsonProperty
        /// and is rebuilt from FieldID after deserializing.
        /// </summary>
        [JsonProperty]
        public bool TestField { get; set; }

        #endregion ISyncObject

        /// <summary>
        /// Every string starts non-null so a freshly built field serializes empty strings rather
        /// than nulls, and FieldID stays Guid.Empty until a caller assigns one.
        /// </summary>
        public Obj_Field_V7()
        {
            this.FieldID = Guid.Empty;
            this.FieldName = "";
            this.LandLocation = "";
            // Acreage is held as text, so "0.0" and "0" here are strings, not numbers; callers
            // must parse them before doing arithmetic.
            this.AcresGPS = "0.0";
            this.AcresNominal = "0";
            this.FileSyncDirectoryName = "";
            this.VRWarnings = "";
            this.LandForms = "";
            this.AcresUnit = "";
            this.ShortFieldName = "";
            this.SoilSurveyPolygonID = 0;
            this.Latitude = 0;
            this.Longitude = 0;
        }

        #region Boundary Links Use Field Ids

        /// <summary>
        /// Unique ID
        /// </summary>
        [JsonProperty]
        public Guid FieldID { get; set; }

        /// <summary>
        /// Sting name
        /// </summary>
        [JsonProperty]
        public string FieldName { get; set; }

        /// <summary>
        /// Land Description
        /// </summary>
        [JsonProperty]
        public string LandLocation { get; set; }


        #region Properties That Are Naturally Linked To The Polygon


        /// <summary>
        /// Acreage calculated from the GPS polygon
        /// </summary>
        [JsonProperty]
        public string AcresGPS { get; set; }

        /// <summary>
        /// Descriptive acreage, which may not relate at all to the polygon area
        /// </summary>
        [JsonProperty]
        public string AcresNominal { get; set; }

        [JsonProperty]
        public string FileSyncDirectoryName { get; set; }

        [JsonProperty]
        public string VRWarnings { get; set; }

        /// <summary>
        /// A list of strings which pertain to topography of this region.
        /// </summary>
        [JsonProperty]
        public string LandForms { get; set; }

        [JsonProperty]
        public string AcresUnit { get; set; }

        [JsonProperty]
        public string ShortFieldName { get; set; }

        [JsonProperty]
        public long SoilSurveyPolygonID { get; set; }

        #endregion Properties That Are Naturally Linked To The Polygon


        /// <summary>
        /// Latitude and Longitude default to 0, which cannot be told apart from a real point at
        /// 0,0.
        /// </summary>
        [JsonProperty]
        public double Latitude { get; set; }

        [JsonProperty]
        public double Longitude { get; set; }

        #endregion Boundary Links Use Field Ids
    }

}
