/*
 * Writes one air drill fert placement row into SQLite through the command held by a shared command
 * wrapper, for batched sync updates. Callers fill the public fields, then call FastInsert2. With
 * ReuseCommand false it builds a fresh INSERT OR REPLACE command on the wrapper's Cmd1; with it
 * true it only rebinds the values and runs the command already there. CompareTo orders instances
 * by table name, so rows for the same table sort next to each other.
 */
using System;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using JalmeDor.Core.Reports;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Logging;

namespace CropRecordsClientDB
{
    public class AirDrillFertPlacement_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid AirDrillFertPlacementID = Guid.Empty;
        public long SortOrder = 0;
        public bool Obsolete = false;
        public bool Deleted = false;
        public string FertPlacement = "";
        public string Description = "";
        public Guid UniqueRowID => AirDrillFertPlacementID;

        /// <summary>
        /// The INSERT below names its table directly, so this value reaches only CompareTo and
        /// other readers of TableName.
        /// </summary>
        private string _TableName = "airdrillfertplacements";
        public string TableName { get => _TableName; set => _TableName = value; }

        /// <summary>
        /// Throws InvalidCastException unless the wrapper is a CommandWrapperSQLite. ReuseCommand
        /// true assumes Cmd1 was last built by this method for this same six-parameter statement,
        /// because values are bound by position, not by name.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapperSQLite = ((CommandWrapperSQLite)commandWrapper);
            SQLiteCommand command = wrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (wrapperSQLite.Cmd1 == null)
                    wrapperSQLite.Cmd1 = wrapperSQLite.Connection.CreateCommand();
                else
                {
                    wrapperSQLite.Cmd1.Dispose();
                    wrapperSQLite.Cmd1 = wrapperSQLite.Connection.CreateCommand();
                }
                command = wrapperSQLite.Cmd1;
                command.Parameters.Clear();
                // With INSERT OR REPLACE, a row that breaks a uniqueness constraint is deleted and
                // the new one inserted, instead of the statement failing.
                string sql = "INSERT OR REPLACE INTO airdrillfertplacements (airdrillfertplacementid,obsolete,fertplacement,description,sortorder,deleted)" +
                    " VALUES (@airdrillfertplacementid,@obsolete,@fertplacement,@description,@sortorder,@deleted);";
                command.CommandText = sql;
                SQLiteParameter airdrillfertplacementidParam = command.CreateParameter();
                SQLiteParameter obsoleteParam = command.CreateParameter();
                SQLiteParameter fertplacementParam = command.CreateParameter();
                SQLiteParameter descriptionParam = command.CreateParameter();
                SQLiteParameter sortorderParam = command.CreateParameter();
                SQLiteParameter deletdedParam = command.CreateParameter();
                airdrillfertplacementidParam.ParameterName = "@airdrillfertplacementid";
                obsoleteParam.ParameterName = "@obsolete";
                fertplacementParam.ParameterName = "@fertplacement";
                descriptionParam.ParameterName = "@description";
                sortorderParam.ParameterName = "@sortorder";
                deletdedParam.ParameterName = "@deleted";
                // The order of these Add calls fixes the indexes 0 to 5 used below, e.g. index 3
                // is @description; change both together.
                command.Parameters.Add(airdrillfertplacementidParam);
                command.Parameters.Add(obsoleteParam);
                command.Parameters.Add(fertplacementParam);
                command.Parameters.Add(descriptionParam);
                command.Parameters.Add(sortorderParam);
                command.Parameters.Add(deletdedParam);
            }
            command.Parameters[0].Value = AirDrillFertPlacementID;
            // SQLite has no boolean type, so the flags are stored as 1 or 0.
            long o = Obsolete ? 1 : 0;
            command.Parameters[1].Value = o;
            command.Parameters[2].Value = FertPlacement;
            command.Parameters[3].Value = Description;
            command.Parameters[4].Value = SortOrder;
            long dd = Deleted ? 1 : 0;
            command.Parameters[5].Value = dd;

            command.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares by table name only, with a logical string comparer; two rows of this table
        /// compare as 0 whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
