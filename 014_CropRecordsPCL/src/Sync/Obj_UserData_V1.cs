/*
 * Sync record storing a single administrator flag per user. RowID is the UserID itself, and only
 * [JsonProperty] members are serialized.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_UserData_V1 : ISyncObject
    {
        #region ISyncObject

        /// <summary>
        /// The row key here is the user's own ID, not a separate record ID.
        /// </summary>
        public Guid RowID { get { return UserID; } set { UserID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid UserID { get; set; }

        [JsonProperty]
        public bool Administrator { get; set; }

        #region Other Methods

        /// <summary>
        /// A new record is for no user (Guid.Empty) and is not an administrator.
        /// </summary>
        public Obj_UserData_V1()
        {
            this.UserID = Guid.Empty;
            this.Administrator = false;
        }

        #endregion Other Methods
    }

}
