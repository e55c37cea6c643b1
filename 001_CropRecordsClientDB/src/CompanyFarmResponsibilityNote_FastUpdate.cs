/*
 * Holds one responsibility note row for batch writing: FastInsert2 writes it with INSERT OR
 * REPLACE through a shared command wrapper, and CompareTo orders such rows by table name so a
 * mixed list can be sorted into table groups. When ReuseCommand is false a fresh command with six
 * positional parameters is built; when true, the wrapper's existing command is reused and only the
 * values change, so the first call for this table must pass false.
 */
using System;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CompanyFarmResponsibilityNote_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid CompanyFarmResponsibilityNoteID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public string Season = "";
        /// <summary>
        /// Written into the note column.
        /// </summary>
        public string ResponsibilityNote = "";
        /// <summary>
        /// Defaults to the UTC tick count at the moment the object is constructed.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;
        public bool Deleted = false;

        public Guid UniqueRowID
        {
            get
            {
                return CompanyFarmResponsibilityNoteID;
            }
        }

        private string _TableName = "companyfarmresponsibilitynotes";
        public string TableName { get => _TableName; set => _TableName = value; }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not the SQLite one.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before it is replaced.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                
                cmd.Parameters.Clear();

                // INSERT OR REPLACE replaces a row whose key conflicts instead of raising an
                // error, so the same ID can be written again.
                string sql = "INSERT OR REPLACE INTO companyfarmresponsibilitynotes (companyfarmresponsibilitynoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmresponsibilitynoteid,@deleted,@companyid,@farmid,@season,@note);";
                cmd.CommandText = sql;

                var paramCompanyFarmResponsibilityNoteID = cmd.CreateParameter();
                var paramDeleted = cmd.CreateParameter();
                var paramCompanyID = cmd.CreateParameter();
                var paramFarmID = cmd.CreateParameter();
                var paramSeason = cmd.CreateParameter();
                var paramNote = cmd.CreateParameter();

                paramCompanyFarmResponsibilityNoteID.ParameterName = "@companyfarmresponsibilitynoteid";
                paramDeleted.ParameterName = "@deleted";
                paramCompanyID.ParameterName = "@companyid";
                paramFarmID.ParameterName = "@farmid";
                paramSeason.ParameterName = "@season";
                paramNote.ParameterName = "@note";

                cmd.Parameters.Add(paramCompanyFarmResponsibilityNoteID);
                cmd.Parameters.Add(paramDeleted);
                cmd.Parameters.Add(paramCompanyID);
                cmd.Parameters.Add(paramFarmID);
                cmd.Parameters.Add(paramSeason);
                cmd.Parameters.Add(paramNote);
            }

            // Values are set by index, so positions 0 to 5 must follow the Add order above: ID,
            // deleted, company, farm, season, note.
            cmd.Parameters[0].Value = CompanyFarmResponsibilityNoteID;
            long del = (this.Deleted == true ? 1 : 0);
            cmd.Parameters[1].Value = del;
            cmd.Parameters[2].Value = CompanyID;
            cmd.Parameters[3].Value = FarmID;
            cmd.Parameters[4].Value = Season;
            cmd.Parameters[5].Value = ResponsibilityNote;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so two rows from the same table compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
