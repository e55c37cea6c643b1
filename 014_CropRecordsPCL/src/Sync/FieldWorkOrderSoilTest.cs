/*
 * Defines three successive shapes of a soil test entry on a field work order, all serialized by
 * Newtonsoft.Json in opt-in mode, so only members marked JsonProperty reach the JSON. Each later
 * class repeats the earlier members under the same names and defaults and adds more: the second
 * adds NumberOfDepths and LabPriority, and the third also adds SettingsJson. In each class RowID
 * reads and writes FieldWorkOrderSoilTestID and is not itself serialized.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderSoilTest_V1 : ISyncObject
    {
        public Guid RowID { get => FieldWorkOrderSoilTestID; set => FieldWorkOrderSoilTestID = value; }

        [JsonProperty]
        public Guid FieldWorkOrderSoilTestID { get; set; }
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }
        [JsonProperty]
        public string SampleType { get; set; }
        [JsonProperty]
        internal string Notes { get; set; }
        [JsonProperty]
        public string Package { get; set; }

        /// <summary>
        /// Gives both keys Guid.Empty and every string "", so a fresh object serializes "" instead
        /// of null.
        /// </summary>
        public Obj_FieldWorkOrderSoilTest_V1()
        {
            FieldWorkOrderSoilTestID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            SampleType = "";
            Notes = "";
            Package = "";
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderSoilTest_V2 : ISyncObject
    {
        public Guid RowID { get => FieldWorkOrderSoilTestID; set => FieldWorkOrderSoilTestID = value; }

        [JsonProperty]
        public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string SampleType { get; set; } = "";
        [JsonProperty]
        internal string Notes { get; set; } = "";
        [JsonProperty]
        public string Package { get; set; } = "";
        [JsonProperty]
        public string NumberOfDepths { get; set; } = "";
        /// <summary>
        /// It has no initializer, so it starts at 0, and JSON that lacks it leaves it at 0.
        /// </summary>
        [JsonProperty]
        public int LabPriority { get; set; } 

    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderSoilTest_V3 : ISyncObject
    {
        public Guid RowID { get => FieldWorkOrderSoilTestID; set => FieldWorkOrderSoilTestID = value; }

        [JsonProperty]
        public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string SampleType { get; set; } = "";
        [JsonProperty]
        internal string Notes { get; set; } = "";
        [JsonProperty]
        public string Package { get; set; } = "";
        [JsonProperty]
        public string NumberOfDepths { get; set; } = "";
        [JsonProperty]
        public int LabPriority { get; set; }
        [JsonProperty]
        public string SettingsJson { get; set; } = "";

    }
}
