/*
 * Bulk-writes usernotes rows through a shared SQLite connection with INSERT OR REPLACE, so an
 * existing row with the same key is replaced. No revision, lock or change event is involved. The
 * command is kept in the wrapper's Cmd1, so it can be set up once and then reused with only the
 * values rebound for each row.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class UserNote_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public String TableName { get; set; } = "usernotes";

        public Guid UniqueRowID { get { return UserNoteID; } }

        public Guid UserNoteID = Guid.Empty;
        public Guid UserID = Guid.Empty;
        public Guid NoteID = Guid.Empty;
        public Boolean Deleted;
        public Boolean Viewed;
        public DateTime DateViewed = System.DateTime.UtcNow;

        /// <summary>
        /// When ReuseCommand is true, Cmd1 must already hold the six parameters in the Add order
        /// below, and a null Cmd1 throws. When it is false, any old command is disposed and a new
        /// one is built. A wrapper of any other type fails the cast.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            CommandWrapperSQLite commandWrapper22 = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = commandWrapper22.Cmd1;

            if (ReuseCommand == false)
            {
                if (commandWrapper22.Cmd1 == null)
                {
                    commandWrapper22.Cmd1 = commandWrapper22.Connection.CreateCommand();
                }
                else
                {
                    commandWrapper22.Cmd1.Dispose();
                    commandWrapper22.Cmd1 = commandWrapper22.Connection.CreateCommand();
                }

                cmd = commandWrapper22.Cmd1;

                cmd.Parameters.Clear();
                String query = "INSERT OR REPLACE INTO usernotes (usernoteid,userid,noteid,deleted,viewed,dateviewed) VALUES" +
                                " (@usernoteid,@userid,@noteid,@deleted,@viewed,@dateviewed);";


                cmd.CommandText = query;
                var usernoteid = cmd.CreateParameter();
                var userid = cmd.CreateParameter();
                var noteid = cmd.CreateParameter();
                var deleted = cmd.CreateParameter();
                var viewed = cmd.CreateParameter();
                var dateviewed = cmd.CreateParameter();

                usernoteid.ParameterName = "@usernoteid";
                userid.ParameterName = "@userid";
                noteid.ParameterName = "@noteid";
                deleted.ParameterName = "@deleted";
                viewed.ParameterName = "@viewed";
                dateviewed.ParameterName = "@dateviewed";

                cmd.Parameters.Add(usernoteid);
                cmd.Parameters.Add(userid);
                cmd.Parameters.Add(noteid);
                cmd.Parameters.Add(deleted);
                cmd.Parameters.Add(viewed);
                cmd.Parameters.Add(dateviewed);
            }


            // Indexes 0 to 5 follow the Add order. The flags go in as 0 or 1 and DateViewed as
            // ticks, matching what UserNote.Load reads.
            cmd.Parameters[0].Value = UserNoteID;
            cmd.Parameters[1].Value = UserID;
            cmd.Parameters[2].Value = NoteID;
            Int64 deleted2 = (Deleted) ? 1 : 0;
            cmd.Parameters[3].Value = deleted2;
            Int64 viewed2 = (Viewed) ? 1 : 0;
            cmd.Parameters[4].Value = viewed2;
            cmd.Parameters[5].Value = DateViewed.Ticks;

            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// Compares only TableName, so every usernotes row compares equal and sorting keeps them
        /// together.
        /// </summary>
        public Int32 CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }


    }
}
