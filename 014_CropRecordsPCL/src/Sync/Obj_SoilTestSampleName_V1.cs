/*
 * Describes one soil test sample name on a field, with keys for the field and its field area, a
 * list of CRPointD2 locations and a sampling method string. As in the other sync types, only
 * JsonProperty members are serialized, and RowID is an unserialized alias of SoilTestSampleNameID.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilTestSampleName_V1 : ISyncObject
    {
        public Guid RowID { get => SoilTestSampleNameID; set => SoilTestSampleNameID = value; }

        [JsonProperty]
        public Guid SoilTestSampleNameID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid SoilTestFieldAreaID { get; set; }
        [JsonProperty]
        public string SampleName { get; set; }
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public List<CRPointD2> Locations { get; set; }
        [JsonProperty]
        public string SamplingMethod { get; set; } // Freehand, Grid, List
        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_SoilTestSampleName_V1()
        {
            SoilTestSampleNameID = Guid.Empty;
            FieldID = Guid.Empty;
            SoilTestFieldAreaID = Guid.Empty;
            SampleName = "";
            SortOrder = "0";
            Obsolete = false;
            // Starts as an empty list rather than null, so points can be added or counted right
            // after construction.
            Locations = new List<CRPointD2>();
            SamplingMethod = string.Empty;
        }
    }
}
