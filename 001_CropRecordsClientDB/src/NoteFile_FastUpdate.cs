/*
 * Carries one notefiles row for batch writing, without the loading, revision and event logic of
 * NoteFile. Obj_NoteFile_V1_Factory fills the public fields and queues the object. FastInsert2
 * then writes it with INSERT OR REPLACE through the SQLite command held by a CommandWrapperSQLite,
 * either preparing that command or reusing one already prepared. CompareTo orders these objects by
 * table name.
 */
using CropRecordsPCL.Models;
using System;
using NLog;
using Microsoft.Extensions.Logging;



namespace CropRecordsClientDB
{
    /// <remarks>The only reason this class exstis is for for the virtual dtatype NoteFile
    /// Its used then the Note has  multip Notefile more more better example the Note Type Pests has 3 ptos besate
    /// and may also have a Audio clip and 2 Drawings for example</remarks>
    public class NoteFile_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public bool Deleted;
        public string TableName { get; set; } = "notefiles";
        /// <summary>
        /// The row's key for the batch interface, which is the note-file id.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return NoteFileID;
            }
        }
        public Guid NoteFileID = Guid.Empty;
        public Guid NoteID = Guid.Empty;
        /// <summary>
        /// Reference to a row in the FileReference
        /// Agregate Type  Do NOT Make FileReference Child of any object
        /// </summary>
        public Guid FileReferenceID = Guid.Empty;
        public Guid GPSLocationID = Guid.Empty;

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and a fresh command with five
        /// parameters is built. With true, Cmd1 must already hold this exact statement from an
        /// earlier call, because values are then set by index only. A wrapper of any other type
        /// fails the cast.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            // Taken for the reuse path; replaced below when a new command is built.
            var comm = wrapper.Cmd1;
            long l;
            if (ReuseCommand == false)
            {
                if (wrapper.Cmd1 == null)
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                else
                {
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                comm = wrapper.Cmd1;
                comm.Parameters.Clear();
                // INSERT OR REPLACE overwrites an existing row with the same notefileid, so
                // writing a row that already exists replaces it instead of failing on the primary
                // key.
                string CommandText = "INSERT OR REPLACE INTO notefiles (" +
                                                    "notefileid," +
                                                    "deleted," +
                                                    "filereferenceid," +
                                                    "gpslocationid," +
                                                    "noteid" +
                                                    ") VALUES (@notefileid,@deleted,@filereferenceid,@gpslocationid,@noteid);";


                comm.CommandText = CommandText;


                var p13 = comm.CreateParameter();
                p13.ParameterName = "@notefileid";
                var p14 = comm.CreateParameter();
                p14.ParameterName = "@deleted";
                var p19 = comm.CreateParameter();
                p19.ParameterName = "@filereferenceid";
                var p20 = comm.CreateParameter();
                p20.ParameterName = "@gpslocationid";
                var p34 = comm.CreateParameter();
                p34.ParameterName = "@noteid";

                // This Add order fixes indexes 0 to 4 used below; the two must change together.
                comm.Parameters.Add(p13);
                comm.Parameters.Add(p14);
                comm.Parameters.Add(p19);
                comm.Parameters.Add(p20);
                comm.Parameters.Add(p34);
            }

            comm.Parameters[0].Value = NoteFileID;
            // Deleted is written as 1 or 0.
            l = Deleted == true ? 1 : 0;
            comm.Parameters[1].Value = l;
            comm.Parameters[2].Value = FileReferenceID;
            comm.Parameters[3].Value = GPSLocationID;
            comm.Parameters[4].Value = NoteID;


            comm.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares by table name only, so sorting puts rows of the same table next to each other,
        /// and two note files compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
