/*
 * Holds one additive as plain fields and writes it with one INSERT OR REPLACE through the command
 * kept on a CommandWrapperSQLite, with no existence check and no revision. FastInsert2 prepares
 * Cmd1 with the statement and seven parameters when asked to, and otherwise reuses it. It then
 * assigns this row's values by position and executes. CompareTo orders instances only by
 * TableName.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class Additive_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID { get { return AdditiveID; } }

        public Guid AdditiveID = Guid.Empty;
        public Guid HerbicideID = Guid.Empty;
        public Guid AdditiveHerbicideID = Guid.Empty;
        public string Description = "";
        /// <summary>
        /// Written as 1 or 0, the same encoding Additive.Load reads back as nonzero or zero.
        /// </summary>
        public Boolean AutoAdd = false;
        public long AdditiveGroup = 0;
        /// <summary>
        /// Written as 1 or 0 like AutoAdd.
        /// </summary>
        public bool Deleted = false;

        public string TableName { get; set; } = "additives";




        /// <summary>
        /// The cast throws InvalidCastException for any other ICommandWrapper type.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapperSQLite = (CropRecordsClientDB.CommandWrapperSQLite)commandWrapper;
            var Cmd = commandWrapperSQLite.Cmd1;
            // False disposes any previous Cmd1 and rebuilds it for the additives statement. True
            // assumes Cmd1 already holds this statement. That matters because
            // AdditiveRate_FastUpdate puts its own SQL and parameters on the same Cmd1.
            if (!ReuseCommand)
{
            if (commandWrapperSQLite.Cmd1 == null)
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            else
            {
                commandWrapperSQLite.Cmd1.Dispose();
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }

            Cmd = commandWrapperSQLite.Cmd1;
            Cmd.Parameters.Clear();

                // SQLite replaces any row that conflicts on a unique key, so the same call writes
                // both new and changed additives.
                String InsertCommandText = "INSERT OR REPLACE INTO additives (additiveid,herbicideid,additiveherbicideid,description,autoadd,additivegroup,deleted) VALUES (@additiveid,@herbicideid,@additiveherbicideid,@description,@autoadd,@additivegroup,@deleted);";
                Cmd.CommandText = InsertCommandText;

                var paramid0 = Cmd.CreateParameter();
                var paramid1 = Cmd.CreateParameter();
                var paramid2 = Cmd.CreateParameter();
                var paramid3 = Cmd.CreateParameter();
                var paramid4 = Cmd.CreateParameter();

                var paramid5 = Cmd.CreateParameter();
                var paramid6 = Cmd.CreateParameter();

                paramid0.ParameterName = "@additiveid";
                paramid1.ParameterName = "@herbicideid";
                paramid2.ParameterName = "@additiveherbicideid";
                paramid3.ParameterName = "@description";
                paramid4.ParameterName = "@autoadd";

                paramid5.ParameterName = "@additivegroup";
                paramid6.ParameterName = "@deleted";

                Cmd.Parameters.Add(paramid0);
                Cmd.Parameters.Add(paramid1);
                Cmd.Parameters.Add(paramid2);
                Cmd.Parameters.Add(paramid3);
                Cmd.Parameters.Add(paramid4);
                Cmd.Parameters.Add(paramid5);
                Cmd.Parameters.Add(paramid6);
            }

            // Indexes 0 to 6 must line up with the order paramid0 to paramid6 were added.
            Cmd.Parameters[0].Value = AdditiveID;
            Cmd.Parameters[1].Value = HerbicideID;
            Cmd.Parameters[2].Value = AdditiveHerbicideID;
            Cmd.Parameters[3].Value = Description;
            // AutoAdd true becomes 1 and false becomes 0.
            long autoadd = AutoAdd ? 1 : 0;
            Cmd.Parameters[4].Value = autoadd;
            Cmd.Parameters[5].Value = AdditiveGroup;
            long deleted = Deleted ? 1 : 0;
            Cmd.Parameters[6].Value = deleted;

            // Runs on the wrapper's connection; no lock on DatabaseLocker is taken here.
            Cmd.ExecuteNonQuery();


        }

        /// <summary>
        /// Only the two TableName strings affect the result.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
