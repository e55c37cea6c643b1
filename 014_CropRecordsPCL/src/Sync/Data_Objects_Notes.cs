/*
 * Defines the JSON shapes that the sync code uses for notes: categories, notes in two layouts,
 * files attached to notes, and per-user viewed flags. Only [JsonProperty] members are serialized,
 * and RowID is an unserialized alias for each class's own ID. Obj_NoteFile_V1 and Obj_UserNote_V1
 * each carry a NoteID with the same name as the key of both note classes. Notes keep their
 * creation time as a DateTime, whereas the map records use ticks.
 */
using Newtonsoft.Json;
using System;
namespace CropRecordsPCL.Sync
{
    #region "Obj_NoteCategory_V1"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_NoteCategory_V1 : ISyncObject
    {
        public Guid RowID { get { return this.NoteCategoryID; } set { this.NoteCategoryID = value; } }
        [JsonProperty()]
        public Guid NoteCategoryID { get; set; }
        [JsonProperty()]
        public String NoteCategoryName { get; set; }
        [JsonProperty()]
        public String NoteType { get; set; }
        /// <summary>
        /// SortOrder is a string. If records are ever ordered by this text rather than by a parsed
        /// number, "10" sorts before "9".
        /// </summary>
        [JsonProperty()]
        public String SortOrder { get; set; }
        [JsonProperty()]
        public Boolean Obsolete { get; set; }
        public Obj_NoteCategory_V1()
        {
            this.NoteCategoryID = Guid.Empty;
            this.NoteCategoryName = "";
            // SortOrder and NoteType default to the text "0", not to "". Note classes default
            // their NoteType to "", so the two defaults differ.
            this.SortOrder = "0";
            this.Obsolete = false;
            this.NoteType = "0";
        }
    }
    #endregion "Obj_NoteCategory_V1"
    #region "Obj_NoteFile_V1"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_NoteFile_V1 : ISyncObject
    {
        public Guid RowID { get { return this.NoteFileID; } set { this.NoteFileID = value; } }
        [JsonProperty()]
        public Guid NoteFileID { get; set; }
        [JsonProperty()]
        public Guid NoteID { get; set; }
        [JsonProperty()]
        public Guid FileReferenceID { get; set; }
        [JsonProperty()]
        public Guid GPSLocationID { get; set; }
        public Obj_NoteFile_V1()
        {
            this.NoteFileID = Guid.Empty;
            this.NoteID = Guid.Empty;
            this.FileReferenceID = Guid.Empty;
            this.GPSLocationID = Guid.Empty;
        }
    }
    #endregion "Obj_NoteFile_V1"
    #region "Obj_Note_V1"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Note_V1 : ISyncObject
    {
        public Guid RowID { get { return this.NoteID; } set { this.NoteID = value; } }
        [JsonProperty()]
        public Guid NoteID { get; set; }
        [JsonProperty()]
        public String NoteCategory { get; set; }
        [JsonProperty()]
        public String NoteText { get; set; }
        /// <summary>
        /// Json.NET writes a DateTime as ISO 8601 text by default. The UtcNow default has Kind Utc,
        /// so it is written with a Z suffix.
        /// </summary>
        [JsonProperty()]
        public DateTime DateCreated { get; set; }
        [JsonProperty()]
        public Guid FarmContactID { get; set; }
        [JsonProperty()]
        public String NoteType { get; set; }
        /// <summary>
        /// The property names no target type. It holds whatever Guid the caller assigns and is
        /// Guid.Empty until then.
        /// </summary>
        [JsonProperty()]
        public Guid ParentRowID { get; set; }
        [JsonProperty()]
        public Guid GPSLocationID { get; set; }
        public Obj_Note_V1()
        {
            this.NoteID = Guid.Empty;
            this.NoteType = "";
            this.NoteText = "";
            this.DateCreated = DateTime.UtcNow;
            this.FarmContactID = Guid.Empty;
            this.NoteCategory = "";
            this.ParentRowID = Guid.Empty;
            this.GPSLocationID = Guid.Empty;
        }
    }
    #endregion "Obj_Note_V1"
    #region "Obj_Note_V2"
    /// <summary>
    /// Matches V1 name for name, plus CompanyID. V1 JSON read into V2 leaves CompanyID at
    /// Guid.Empty.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Note_V2 : ISyncObject
    {
        public Guid RowID { get { return this.NoteID; } set { this.NoteID = value; } }
        [JsonProperty()]
        public Guid NoteID { get; set; }
        [JsonProperty()]
        public String NoteCategory { get; set; }
        [JsonProperty()]
        public String NoteText { get; set; }
        [JsonProperty()]
        public DateTime DateCreated { get; set; }
        [JsonProperty()]
        public Guid FarmContactID { get; set; }
        [JsonProperty()]
        public String NoteType { get; set; }
        [JsonProperty()]
        public Guid ParentRowID { get; set; }
        [JsonProperty()]
        public Guid GPSLocationID { get; set; }
        [JsonProperty()]
        public Guid CompanyID { get; set; }
        public Obj_Note_V2()
        {
            this.NoteID = Guid.Empty;
            this.NoteType = "";
            this.NoteText = "";
            this.DateCreated = DateTime.UtcNow;
            this.FarmContactID = Guid.Empty;
            this.NoteCategory = "";
            this.ParentRowID = Guid.Empty;
            this.GPSLocationID = Guid.Empty;
            this.CompanyID = Guid.Empty;
        }
    }
    #endregion "Obj_Note_V2"
    #region "Obj_UserNote_V1"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_UserNote_V1 : ISyncObject
    {
        public Guid RowID { get { return this.UserNoteID; } set { this.UserNoteID = value; } }
        [JsonProperty()]
        public Guid UserNoteID { get; set; }
        [JsonProperty()]
        public Guid UserID { get; set; }
        [JsonProperty()]
        public Guid NoteID { get; set; }
        /// <summary>
        /// DateViewed defaults to the construction time even while Viewed is false. Check Viewed,
        /// not the date, to learn whether the note was seen.
        /// </summary>
        [JsonProperty()]
        public DateTime DateViewed { get; set; }
        [JsonProperty()]
        public Boolean Viewed { get; set; }
        public Obj_UserNote_V1()
        {
            this.UserNoteID = Guid.Empty;
            this.UserID = Guid.Empty;
            this.DateViewed = DateTime.UtcNow;
            this.Viewed = false;
            this.NoteID = Guid.Empty;
        }
    }
    #endregion "Obj_UserNote_V1"
}
