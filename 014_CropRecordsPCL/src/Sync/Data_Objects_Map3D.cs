/*
 * Defines the JSON shapes that the sync code uses for 3D map records: a report, the rows that join
 * a report to maps, and three successive layouts of the map record itself. Each class opts in to
 * serialization, so only members marked [JsonProperty] are written or read. Each class also
 * exposes RowID as an unserialized alias of its own ID. The constructors set every Guid to
 * Guid.Empty and every string to "", and stamp the tick fields with the current UTC time. When
 * Json.NET builds one of these through its parameterless constructor, a property missing from the
 * input keeps that constructor default.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace CropRecordsPCL.Sync
{
    #region "Obj_Map3DReportField_V1"
    /// <summary>
    /// With OptIn, a public member without [JsonProperty], such as RowID, never appears in the
    /// JSON. A property added to any class here needs the attribute, or it is left out of sync
    /// payloads.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Map3DReportField_V1 : ISyncObject
    {
        /// <summary>
        /// RowID has no storage of its own. Setting it writes Map3DReportFieldID, so the two always
        /// hold the same Guid.
        /// </summary>
        public Guid RowID { get { return this.Map3DReportFieldID; } set { this.Map3DReportFieldID = value; } }
        [JsonProperty()]
        public Guid Map3DReportFieldID { get; set; }
        /// <summary>
        /// This property has the same name as the key of Obj_Map3DReport_V1, and Map3DID below has
        /// the same name as the key of the map classes. Nothing here stops two rows from holding
        /// the same pair.
        /// </summary>
        [JsonProperty()]
        public Guid Map3DReportID { get; set; }
        [JsonProperty()]
        public Guid Map3DID { get; set; }
        public Obj_Map3DReportField_V1()
        {
            this.Map3DReportFieldID = Guid.Empty;
            this.Map3DReportID = Guid.Empty;
            this.Map3DID = Guid.Empty;
        }
    }
    #endregion "Obj_Map3DReportField_V1"
    #region "Obj_Map3DReport_V1"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Map3DReport_V1 : ISyncObject
    {
        public Guid RowID { get { return this.Map3DReportID; } set { this.Map3DReportID = value; } }
        [JsonProperty()]
        public Guid Map3DReportID { get; set; }
        [JsonProperty()]
        public Guid FarmID { get; set; }
        [JsonProperty()]
        public String Description { get; set; }
        [JsonProperty()]
        public Guid FarmContactID { get; set; }
        /// <summary>
        /// The date is kept as raw DateTime ticks, in 100-nanosecond units counted from
        /// DateTime.MinValue, so one second later adds 10,000,000. The number carries no
        /// DateTimeKind; only the constructor default is known to be UTC.
        /// </summary>
        [JsonProperty()]
        public Int64 ReportDateTicks { get; set; }
        public Obj_Map3DReport_V1()
        {
            this.Map3DReportID = Guid.Empty;
            this.FarmID = Guid.Empty;
            // Defaults to the construction time in UTC, not zero. A payload without
            // ReportDateTicks therefore ends up with the time it was read.
            this.ReportDateTicks = DateTime.UtcNow.Ticks;
            this.FarmContactID = Guid.Empty;
            this.Description = "";
        }
    }
    #endregion "Obj_Map3DReport_V1"
    #region "Obj_Map3D_V1"
    /// <summary>
    /// Holds three numbered map slots, each made of the FileReferenceID, MapCaption and MapType
    /// that share its number. Each value is set on its own, and nothing here keeps a slot's three
    /// parts in step.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Map3D_V1 : ISyncObject
    {
        public Guid RowID { get { return Map3DID; } set { Map3DID = value; } }
        [JsonProperty()]
        public Guid Map3DID { get; set; }
        [JsonProperty()]
        public Guid FieldID { get; set; }
        [JsonProperty()]
        public Guid FarmContactID { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID1 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID2 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID3 { get; set; }
        [JsonProperty()]
        public Guid CropPlantingID { get; set; }
        [JsonProperty()]
        public String Notes { get; set; }
        [JsonProperty()]
        public String MapCaption1 { get; set; }
        /// <summary>
        /// The blank line does not detach the attribute: it still applies to MapCaption2, so that
        /// property is serialized like its neighbours.
        /// </summary>
        [JsonProperty()]

        public String MapCaption2 { get; set; }
        [JsonProperty()]
        public String MapCaption3 { get; set; }
        [JsonProperty()]
        public String MapType1 { get; set; }
        [JsonProperty()]
        public String MapType2 { get; set; }
        [JsonProperty()]
        public String MapType3 { get; set; }
        [JsonProperty()]
        public Int64 DateCreatedTicks { get; set; }
        [JsonProperty()]
        public Boolean Complete { get; set; }

        /// <summary>
        /// Gives every serialized property a value, so a new instance writes "" rather than null
        /// for its strings and all-zero Guids for its references.
        /// </summary>
        public Obj_Map3D_V1()
        {
            Map3DID = Guid.Empty;
            FieldID = Guid.Empty;
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            FarmContactID = Guid.Empty;
            FileReferenceID1 = Guid.Empty;
            FileReferenceID2 = Guid.Empty;
            FileReferenceID3 = Guid.Empty;
            this.MapCaption1 = "";
            this.MapCaption2 = "";
            this.MapCaption3 = "";
            this.MapType1 = "";
            this.MapType2 = "";
            this.MapType3 = "";
            this.CropPlantingID = Guid.Empty;
            this.Notes = "";
            this.Complete = false;
        }
    }
    #endregion "Obj_Map3D_V1"
    #region "Obj_Map3D_V2"
    /// <summary>
    /// Keeps every V1 property under the same name and adds Direction, four LegendFileReferenceID
    /// values and a fourth map slot. V1 JSON read into V2 fills the shared names and leaves the new
    /// ones at their constructor defaults, because Json.NET ignores missing members by default.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Map3D_V2 : ISyncObject
    {
        public Guid RowID { get { return Map3DID; } set { Map3DID = value; } }
        [JsonProperty()]
        public Guid Map3DID { get; set; }
        [JsonProperty()]
        public Guid FieldID { get; set; }
        [JsonProperty()]
        public Guid FarmContactID { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID1 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID2 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID3 { get; set; }
        [JsonProperty()]
        public Guid CropPlantingID { get; set; }
        [JsonProperty()]
        public String Notes { get; set; }
        [JsonProperty()]
        public String MapCaption1 { get; set; }
        [JsonProperty()]
        public String MapCaption2 { get; set; }
        [JsonProperty()]
        public String MapCaption3 { get; set; }
        [JsonProperty()]
        public String MapType1 { get; set; }
        [JsonProperty()]
        public String MapType2 { get; set; }
        [JsonProperty()]
        public String MapType3 { get; set; }
        [JsonProperty()]
        public Int64 DateCreatedTicks { get; set; }
        [JsonProperty()]
        public Boolean Complete { get; set; }
        /// <summary>
        /// A plain int that defaults to 0. No range is enforced here.
        /// </summary>
        [JsonProperty()]
        public int Direction { get; set; }

        /// <summary>
        /// The four legend references share their numbers with the four map slots, but nothing here
        /// links a legend to its slot beyond that number.
        /// </summary>
        [JsonProperty()]
        public Guid LegendFileReferenceID1 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID2 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID3 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID4 { get; set; }

        /// <summary>
        /// The fourth slot is declared after the legend fields. Declaration order only changes the
        /// order in which Json.NET writes properties; reading matches them by name.
        /// </summary>
        [JsonProperty()]
        public Guid FileReferenceID4 { get; set; }

        [JsonProperty()]
        public String MapCaption4 { get; set; }
        [JsonProperty()]
        public String MapType4 { get; set; }

        public Obj_Map3D_V2()
        {
            Map3DID = Guid.Empty;
            FieldID = Guid.Empty;
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            FarmContactID = Guid.Empty;
            FileReferenceID1 = Guid.Empty;
            FileReferenceID2 = Guid.Empty;
            FileReferenceID3 = Guid.Empty;
            this.MapCaption1 = "";
            this.MapCaption2 = "";
            this.MapCaption3 = "";
            this.MapType1 = "";
            this.MapType2 = "";
            this.MapType3 = "";
            this.CropPlantingID = Guid.Empty;
            this.Notes = "";
            this.Complete = false;
            this.Direction = 0;
            LegendFileReferenceID1 = Guid.Empty;
            LegendFileReferenceID2 = Guid.Empty;
            LegendFileReferenceID3 = Guid.Empty;
            LegendFileReferenceID4 = Guid.Empty;

            this.FileReferenceID4 = Guid.Empty;
            this.MapCaption4 = "";
            this.MapType4 = "";
        }
    }
    #endregion "Obj_Map3D_V2"
    #region "Obj_Map3D_V3"
    /// <summary>
    /// Widens the record to six map slots and six LegendFileReferenceID values, and adds a second
    /// legend set, LegendFileReferenceIDb1 to b6. Every V2 name is kept, so V2 JSON read into V3
    /// leaves slots 5 and 6 and the whole b set at Guid.Empty or "".
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Map3D_V3 : ISyncObject
    {
        public Guid RowID { get { return Map3DID; } set { Map3DID = value; } }
        [JsonProperty()]
        public Guid Map3DID { get; set; }
        [JsonProperty()]
        public Guid FieldID { get; set; }
        [JsonProperty()]
        public Guid FarmContactID { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID1 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID2 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID3 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID4 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID5 { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID6 { get; set; }
        [JsonProperty()]
        public Guid CropPlantingID { get; set; }
        [JsonProperty()]
        public String Notes { get; set; }
        [JsonProperty()]
        public String MapCaption1 { get; set; }
        [JsonProperty()]
        public String MapCaption2 { get; set; }
        [JsonProperty()]
        public String MapCaption3 { get; set; }
        [JsonProperty()]
        public String MapCaption4 { get; set; }
        [JsonProperty()]
        public String MapCaption5 { get; set; }
        [JsonProperty()]
        public String MapCaption6 { get; set; }
        [JsonProperty()]
        public String MapType1 { get; set; }
        [JsonProperty()]
        public String MapType2 { get; set; }
        [JsonProperty()]
        public String MapType3 { get; set; }
        [JsonProperty()]
        public String MapType4 { get; set; }
        [JsonProperty()]
        public String MapType5 { get; set; }
        [JsonProperty()]
        public String MapType6 { get; set; }
        [JsonProperty()]
        public Int64 DateCreatedTicks { get; set; }
        [JsonProperty()]
        public Boolean Complete { get; set; }
        [JsonProperty()]
        public int Direction { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID1 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID2 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID3 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID4 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID5 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceID6 { get; set; }
        /// <summary>
        /// The b set is a separate group of six Guids alongside the first legend set. It shares its
        /// numbering with that set but is not tied to it.
        /// </summary>
        [JsonProperty()]
        public Guid LegendFileReferenceIDb1 { get; set; }

        [JsonProperty()]
        public Guid LegendFileReferenceIDb2 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceIDb3 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceIDb4 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceIDb5 { get; set; }
        [JsonProperty()]
        public Guid LegendFileReferenceIDb6 { get; set; }

        /// <summary>
        /// Assigns a default to every serialized property, including the new fifth and sixth slots
        /// and both legend sets, so no string starts as null.
        /// </summary>
        public Obj_Map3D_V3()
        {
            Map3DID = Guid.Empty;
            FieldID = Guid.Empty;
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            FarmContactID = Guid.Empty;
            FileReferenceID1 = Guid.Empty;
            FileReferenceID2 = Guid.Empty;
            FileReferenceID3 = Guid.Empty;
            FileReferenceID4 = Guid.Empty;
            FileReferenceID5 = Guid.Empty;
            FileReferenceID6 = Guid.Empty;
            this.MapCaption1 = "";
            this.MapCaption2 = "";
            this.MapCaption3 = "";
            this.MapCaption4 = "";
            this.MapCaption5 = "";
            this.MapCaption6 = "";
            this.MapType1 = "";
            this.MapType2 = "";
            this.MapType3 = "";
            this.MapType4 = "";
            this.MapType5 = "";
            this.MapType6 = "";
            this.CropPlantingID = Guid.Empty;
            this.Notes = "";
            this.Complete = false;
            this.Direction = 0;
            LegendFileReferenceID1 = Guid.Empty;
            LegendFileReferenceID2 = Guid.Empty;
            LegendFileReferenceID3 = Guid.Empty;
            LegendFileReferenceID4 = Guid.Empty;
            LegendFileReferenceID5 = Guid.Empty;
            LegendFileReferenceID6 = Guid.Empty;

            LegendFileReferenceIDb1 = Guid.Empty;
            LegendFileReferenceIDb2 = Guid.Empty;
            LegendFileReferenceIDb3 = Guid.Empty;
            LegendFileReferenceIDb4 = Guid.Empty;
            LegendFileReferenceIDb5 = Guid.Empty;
            LegendFileReferenceIDb6 = Guid.Empty;
        }
    }
    #endregion "Obj_Map3D_V3"
}
