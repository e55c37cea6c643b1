/*
 * Holds one soil sampling history row as plain properties and writes it to SQLite with a single
 * INSERT OR REPLACE. A batch of rows can therefore share one prepared command. FastInsert2 builds
 * that command and its typed parameters on the shared wrapper's Cmd1 when needed, then binds this
 * row's values and runs it. CompareTo orders rows by table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Helper class used to Fast Update Field Soil Sampling History rows that we just downloaded from the server
    /// </summary>
    public class FieldSoilSamplingHistory_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Field Soil Sampling History ID
        /// </summary>
        public Guid FieldSoilSamplingHistoryID
        {
            get;set;
        } = System.Guid.Empty;

        /// <summary>
        /// Field ID
        /// </summary>
        public Guid FieldID
        {
            get;set;
        } = Guid.Empty;

        /// <summary>
        /// Point Number
        /// </summary>
        public int PointNumber
        {
            // -1 marks a point number that was never set, as happens for deleted revisions whose
            // payload fields are skipped.
            get;set;
        } = -1;

        /// <summary>
        /// Latitude
        /// </summary>
        public double Lat
        {
            get; set;
        }

        /// <summary>
        /// Longitude
        /// </summary>
        public double Lon
        {
            get; set;
        }

        /// <summary>
        /// Whether this point has been sampled
        /// </summary>
        public bool Sampled
        {
            get; set;
        }

        /// <summary>
        /// Date Created in Ticks
        /// </summary>
        public Int64 DateCreatedTicks
        {
            get; set;
        }

        /// <summary>
        /// Label
        /// </summary>
        public String Label
        {
            get;set;
        } = String.Empty;

        public Guid ContactID
        {
            get;set;
        } = Guid.Empty;

        public bool Deleted
        {
            get; set;
        }

        /// <summary>
        /// Exposes FieldSoilSamplingHistoryID as the row's unique key.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return FieldSoilSamplingHistoryID;
            }
        }

        /// <summary>
        /// The INSERT in FastInsert2 names its table directly, so this value feeds CompareTo and
        /// the revision tag, not the write.
        /// </summary>
        private string _tableName = "fieldsoilsamplinghistories";
        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }

        /// <summary>
        /// commandWrapper must be a CommandWrapperSQLite, or the cast throws InvalidCastException.
        /// With reuseCommand true and Cmd1 already built, only the values are rebound. That is
        /// valid only when Cmd1 was last built by this class, because its parameters are looked up
        /// by these names.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool reuseCommand)
        {
            CommandWrapperSQLite cmdWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd;

            // A new command is built whenever reuse is off or no command exists yet. The old Cmd1
            // is disposed first so its resources are released.
            if (!reuseCommand || cmdWrapper.Cmd1 == null)
            {
                cmdWrapper.Cmd1?.Dispose();
                cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                cmd = cmdWrapper.Cmd1;
                cmd.Parameters.Clear();

                cmd.CommandText = @"INSERT OR REPLACE INTO fieldsoilsamplinghistories (
                            fieldsoilsamplinghistoryid, fieldid, pointnumber, lat, lon, 
                            sampled, datecreatedticks, label, contactid, deleted) 
                           VALUES (
                            @fieldsoilsamplinghistoryid, @fieldid, @pointnumber, @lat, @lon, 
                            @sampled, @datecreatedticks, @label, @contactid, @deleted);";

                // GUIDs go in as strings and booleans as Int64 0/1, matching the values bound
                // below.
                cmd.Parameters.Add("@fieldsoilsamplinghistoryid", DbType.String);
                cmd.Parameters.Add("@fieldid", DbType.String);
                cmd.Parameters.Add("@pointnumber", DbType.Int32);
                cmd.Parameters.Add("@lat", DbType.Double);
                cmd.Parameters.Add("@lon", DbType.Double);
                cmd.Parameters.Add("@sampled", DbType.Int64);
                cmd.Parameters.Add("@datecreatedticks", DbType.Int64);
                cmd.Parameters.Add("@label", DbType.String);
                cmd.Parameters.Add("@contactid", DbType.String);
                cmd.Parameters.Add("@deleted", DbType.Int64);
            }
            else
            {
                cmd = cmdWrapper.Cmd1;
            }

            cmd.Parameters["@fieldsoilsamplinghistoryid"].Value = FieldSoilSamplingHistoryID.ToString();
            cmd.Parameters["@fieldid"].Value = FieldID.ToString();
            cmd.Parameters["@pointnumber"].Value = PointNumber;
            cmd.Parameters["@lat"].Value = Lat;
            cmd.Parameters["@lon"].Value = Lon;
            // For example, Sampled=true binds 1L and false binds 0L; Deleted below works the same
            // way.
            cmd.Parameters["@sampled"].Value = (long)(Sampled ? 1 : 0);
            cmd.Parameters["@datecreatedticks"].Value = DateCreatedTicks;
            cmd.Parameters["@label"].Value = Label;
            cmd.Parameters["@contactid"].Value = ContactID.ToString();
            cmd.Parameters["@deleted"].Value = (long)(Deleted ? 1 : 0);
            // INSERT OR REPLACE makes SQLite remove an existing row that conflicts on a unique key
            // before inserting, so a conflicting write replaces it instead of failing.
            cmd.ExecuteNonQuery();
        }
       
        /// <summary>
        /// Orders rows by TableName alone using a logical string comparison, so rows of the same
        /// table compare equal whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate other)
        {
            return StringLogicalComparer.Compare(this.TableName, other.TableName);
        }
    }
}
