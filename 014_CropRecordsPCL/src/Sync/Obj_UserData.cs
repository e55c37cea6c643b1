/*
 * Defines five successive JSON shapes for a user's permission record, V2 through V6. Each is keyed
 * by UserID, with RowID as an unserialized alias. Each version carries all properties of the one
 * before under the same names and adds one string property. A payload from an older version
 * therefore reads into a newer class, with the added fields left at "". V2 and V3 set their
 * defaults in constructors; V4 to V6 use property initializers, which give the same values at
 * construction.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    #region "Obj_UserData_V2"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_UserData_V2 : ISyncObject
    {
        public Guid RowID { get { return this.UserID; } set { this.UserID = value; } }
        [JsonProperty()]
        public Guid UserID { get; set; }
        [JsonProperty()]
        public bool Administrator { get; set; }
        /// <summary>
        /// The permission fields are free-form strings that default to "". Nothing here gives them
        /// a format.
        /// </summary>
        [JsonProperty()]
        public string AdminCropPermissions { get; set; }
        [JsonProperty()]
        public string AdminWeedPermissions { get; set; }
        [JsonProperty()]
        public string AdminHerbicidePermissions { get; set; }

        /// <summary>
        /// Runs when Json.NET creates the object, so any property absent from the payload keeps the
        /// value set here.
        /// </summary>
        public Obj_UserData_V2()
        {
            this.UserID = Guid.Empty;
            this.Administrator = false;
            this.AdminCropPermissions = "";
            this.AdminWeedPermissions = "";
            this.AdminHerbicidePermissions = "";
        }
    }
    #endregion "Obj_UserData_V2"
    #region "Obj_UserData_V3"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_UserData_V3 : ISyncObject
    {
        public Guid RowID { get { return this.UserID; } set { this.UserID = value; } }
        [JsonProperty()]
        public Guid UserID { get; set; }
        [JsonProperty()]
        public bool Administrator { get; set; }
        [JsonProperty()]
        public string AdminCropPermissions { get; set; }
        [JsonProperty()]
        public string AdminWeedPermissions { get; set; }
        [JsonProperty()]
        public string AdminHerbicidePermissions { get; set; }
        /// <summary>
        /// This is the only property V3 adds over V2.
        /// </summary>
        [JsonProperty()]
        public string SwatMapsGeneration { get; set; }

        public Obj_UserData_V3()
        {
            this.UserID = Guid.Empty;
            this.Administrator = false;
            this.AdminCropPermissions = "";
            this.AdminWeedPermissions = "";
            this.AdminHerbicidePermissions = "";
            this.SwatMapsGeneration = "";
        }
    }
    #endregion "Obj_UserData_V3"
    #region "Obj_UserData_V4"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_UserData_V4 : ISyncObject
    {
        public Guid RowID { get { return this.UserID; } set { this.UserID = value; } }
        /// <summary>
        /// From V4 on, defaults come from property initializers instead of a constructor. They
        /// still run on every construction, so deserialization starts from the same values.
        /// </summary>
        [JsonProperty()]
        public Guid UserID { get; set; } = Guid.Empty;
        [JsonProperty()]
        public bool Administrator { get; set; } = false;
        [JsonProperty()]
        public string AdminCropPermissions { get; set; } = "";
        [JsonProperty()]
        public string AdminWeedPermissions { get; set; } = "";
        [JsonProperty()]
        public string AdminHerbicidePermissions { get; set; } = "";
        [JsonProperty()]
        public string SwatMapsGeneration { get; set; } = "";
        /// <summary>
        /// The one addition in V4. A V3 payload read into this class leaves it at "".
        /// </summary>
        [JsonProperty()]
        public string QualeVex { get; set; } = "";
    }
    #endregion "Obj_UserData_V4"
    #region "Obj_UserData_V5"
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_UserData_V5 : ISyncObject
    {
        public Guid RowID { get { return this.UserID; } set { this.UserID = value; } }
        [JsonProperty()]
        public Guid UserID { get; set; } = Guid.Empty;
        [JsonProperty()]
        public bool Administrator { get; set; } = false;
        [JsonProperty()]
        public string AdminCropPermissions { get; set; } = "";
        [JsonProperty()]
        public string AdminWeedPermissions { get; set; } = "";
        [JsonProperty()]
        public string AdminHerbicidePermissions { get; set; } = "";
        [JsonProperty()]
        public string SwatMapsGeneration { get; set; } = "";
        [JsonProperty()]
        public string QualeVex { get; set; } = "";
        /// <summary>
        /// The one addition in V5. It defaults to "" when read from V4 data.
        /// </summary>
        [JsonProperty()]
        public string SwatMapBuilder { get; set; } = "";

    }
    #endregion "Obj_UserData_V5"
    #region "Obj_UserData_V6"
    /// <summary>
    /// V6 adds BeldavioEmployee as a string, like the other permission fields, so its default is ""
    /// and not false.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_UserData_V6 : ISyncObject
    {
        public Guid RowID { get { return this.UserID; } set { this.UserID = value; } }
        [JsonProperty()]
        public Guid UserID { get; set; } = Guid.Empty;
        [JsonProperty()]
        public bool Administrator { get; set; } = false;
        [JsonProperty()]
        public string AdminCropPermissions { get; set; } = "";
        [JsonProperty()]
        public string AdminWeedPermissions { get; set; } = "";
        [JsonProperty()]
        public string AdminHerbicidePermissions { get; set; } = "";
        [JsonProperty()]
        public string SwatMapsGeneration { get; set; } = "";
        [JsonProperty()]
        public string QualeVex { get; set; } = "";
        [JsonProperty()]
        public string SwatMapBuilder { get; set; } = "";
        /// <summary>
        /// A V5 payload read into V6 leaves this property at "".
        /// </summary>
        [JsonProperty()]
        public string BeldavioEmployee { get; set; } = "";

    }
    #endregion "Obj_UserData_V6"
}
