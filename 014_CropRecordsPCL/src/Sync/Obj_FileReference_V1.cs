/*
 * Sync record describing one file: its name, its size, change and creation times kept as long
 * counts, and MD5 and SHA1 checksums as strings. There is no constructor, so strings default to
 * null and numbers to zero. Only [JsonProperty] members are serialized, and RowID mirrors
 * FileReferenceID.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FileReference_V1 : ISyncObject
    {
        #region ISyncObject

        public Guid RowID { get { return FileReferenceID; } set { FileReferenceID = value; } }

        #endregion ISyncObject

        [JsonProperty]
        public Guid FileReferenceID { get; set; }

        [JsonProperty]
        public string FileName { get; set; }

        /// <summary>
        /// Stored as a long, so the JSON carries a plain number instead of a date string.
        /// </summary>
        [JsonProperty]
        public long FileDateChangedTicks { get; set; }

        [JsonProperty]
        public long FileDateCreatedTicks { get; set; }

        [JsonProperty]
        public string MD5checksum { get; set; }

        [JsonProperty]
        public string SHA1checksum { get; set; }

        [JsonProperty]
        public long FileSize { get; set; }

        /// <summary>
        /// False unless the JSON sets it.
        /// </summary>
        [JsonProperty]
        public bool Obsolete { get; set; }
    }

}
