/*
 * Holds one parsed revision received through sync and turns it into database revision rows.
 * Because serialisation is opt-in, only ObjectVersion, Deleted, both timestamps and ObjectType are
 * written to JSON. ClientDeviceID, UserID, Invalid, ObjectData and DBInfo are not.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;
using CropRecordsClientDB.Models;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [JsonObject(MemberSerialization.OptIn)]
    internal class Revision_v1
    {
        [JsonProperty]
        internal int ObjectVersion { get; set; }


        [JsonProperty]
        public bool Deleted { get; set; }

        internal bool Invalid { get; set; }

        internal string ObjectData { get; set; }

        [JsonProperty]
        public long DateChangedDINT { get; set; } //To Solve Timestamp Problem

        [JsonProperty]
        public long PreviousDateChangedDINT { get; set; } //To Solve Timestamp Problem

        public DBInfo DBInfo { get; set; }

        /// <summary>
        /// Builds a Revision for the row's table and saves it at once. Row must be non-null because
        /// it supplies the table name. The received change time fills both the local and the server
        /// change times.
        /// </summary>
        public Revision ToDatabaseRevision(Guid RowID, IBaseRow Row)
        {

            var DBRevision =  new Revision(this.DBInfo, Row.TableName, RowID)
            {
                DateChangedDINT = this.DateChangedDINT,
                ClientDeviceID = this.ClientDeviceID,
                ServerDateChangedDINT = this.DateChangedDINT,
                UserID = this.UserID,
                Deleted = this.Deleted
            };
            DBRevision.Save();
            return DBRevision;


        }



        /// <summary>
        /// Builds the same values as ToDatabaseRevision but for a caller-given revision table, and
        /// nothing is saved. Neither conversion copies PreviousDateChangedDINT, ObjectType or
        /// ObjectVersion.
        /// </summary>
        public Revision_FastUpdate ToDatabaseRevisionFast(Guid RowID, string RevisionTableName)
        {

            var DBRevision = new Revision_FastUpdate()
            {
                RowID = RowID,
                RevisionTableName = RevisionTableName,
                DateChangedDINT = this.DateChangedDINT,
                ServerDateChangedDINT = this.DateChangedDINT,
                ClientDeviceID = this.ClientDeviceID,
                UserID = this.UserID,
                Deleted = this.Deleted
            };

            return DBRevision;


        }




        [JsonProperty]
        internal string ObjectType { get; set; } = "";





        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        public Guid UserID { get; set; } = Guid.Empty;



    }
}
