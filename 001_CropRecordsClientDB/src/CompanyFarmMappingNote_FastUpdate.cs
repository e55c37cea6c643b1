/*
 * Holds one note row as plain fields, so a batch of sync changes can be written through a shared
 * SQLite command without the per-row lock and event path. FastInsert2 either builds the INSERT OR
 * REPLACE command with its six parameters or, when asked to reuse it, only refills the existing
 * parameters by position before executing. CompareTo orders rows by table name.
 */
using System;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CompanyFarmMappingNote_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate
    {
        public bool Deleted;

        public Guid CompanyFarmMappingNoteID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public string Season = "";
        public string Note = "";

        /// <summary>
        /// Set to the current UTC tick count when the object is created.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;

        public Guid UniqueRowID
        {
            get { return CompanyFarmMappingNoteID; }
        }

        string _TableName = "companyfarmmappingnotes";
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        /// <summary>
        /// ReuseCommand true assumes Cmd1 already holds this statement with its six parameters in
        /// the order added below.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite, or the cast throws InvalidCastException.
            var cmdw = (CommandWrapperSQLite)commandWrapper;
            var cmd = cmdw.Cmd1;

            if (!ReuseCommand)
            {
                if (cmdw.Cmd1 == null)
                    cmdw.Cmd1 = cmdw.Connection.CreateCommand();
                else
                {
                    // Any earlier command is disposed and replaced, so none of its text or
                    // parameters remain.
                    cmdw.Cmd1.Dispose();
                    cmdw.Cmd1 = cmdw.Connection.CreateCommand();
                }

                cmd = cmdw.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites a row that already has this ID, so one statement
                // covers both new and changed notes.
                string sql = "INSERT OR REPLACE INTO companyfarmmappingnotes (companyfarmmappingnoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmmappingnoteid,@deleted,@companyid,@farmid,@season,@note);";

                cmd.CommandText = sql;

                var parmCompanyFarmMappingNoteID = cmd.CreateParameter();
                var parmDeleted = cmd.CreateParameter();
                var parmCompanyID = cmd.CreateParameter();
                var parmFarmID = cmd.CreateParameter();
                var parmSeason = cmd.CreateParameter();
                var parmNote = cmd.CreateParameter();
                parmCompanyFarmMappingNoteID.ParameterName = "@companyfarmmappingnoteid";
                parmDeleted.ParameterName = "@deleted";
                parmCompanyID.ParameterName = "@companyid";
                parmFarmID.ParameterName = "@farmid";
                parmSeason.ParameterName = "@season";
                parmNote.ParameterName = "@note";

                cmd.Parameters.Add(parmCompanyFarmMappingNoteID);
                cmd.Parameters.Add(parmDeleted);
                cmd.Parameters.Add(parmCompanyID);
                cmd.Parameters.Add(parmFarmID);
                cmd.Parameters.Add(parmSeason);
                cmd.Parameters.Add(parmNote);
            }
            // Values are set by index, relying on the add order above: 0 is the ID, 1 deleted, 2
            // company, 3 farm, 4 season and 5 note.
            cmd.Parameters[0].Value = CompanyFarmMappingNoteID;
            long longDeleted = (Deleted) ? 1 : 0;
            cmd.Parameters[1].Value = longDeleted;
            cmd.Parameters[2].Value = CompanyID;
            cmd.Parameters[3].Value = FarmID;
            cmd.Parameters[4].Value = Season;
            cmd.Parameters[5].Value = Note;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, with StringLogicalComparer, so two rows with the same table
        /// name compare as 0.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
