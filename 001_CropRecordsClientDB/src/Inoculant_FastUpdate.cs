/*
 * Holds one inoculant row as plain fields and writes it with INSERT OR REPLACE through a command
 * kept on a shared SQLite command wrapper, so a batch of rows can reuse one prepared command. A
 * call with ReuseCommand false builds the command and its five parameters. Calls with true only
 * overwrite the parameter values by position. Rows compare by table name alone.
 */
using CropRecordsPCL.Models;
using System.Data.SQLite;
using System;

namespace CropRecordsClientDB
{
    public class Inoculant_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID { get { return this.InoculantID; } }
        /// <summary>
        /// Defaults to the inoculants table; the sync factories pass it to ToDatabaseRevisionFast.
        /// </summary>
        private string _TableName = "inoculants";
        public string TableName
        {
            get { return this._TableName; }
            set { this._TableName = value; }
        }

        public Guid InoculantID = Guid.Empty;
        public string InoculantName = "";
        public string InoculantType = "";
        public string StandardRates = "";
        public bool Deleted = false;

        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws InvalidCastException.
        /// With ReuseCommand true, Cmd1 is used as it stands, so an earlier call with false must
        /// have built it with these five parameters.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite temp = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = temp.Cmd1;

            if (ReuseCommand == false)
            {
                if (temp.Cmd1 == null)
                {
                    temp.Cmd1 = temp.Connection.CreateCommand();
                }
                else
                {
                    // The previous command on the wrapper is disposed before a new one takes its
                    // place.
                    temp.Cmd1.Dispose();
                    temp.Cmd1 = temp.Connection.CreateCommand();
                }

                cmd = temp.Cmd1;
                cmd.Parameters.Clear();
                // When the new row conflicts with an existing one, INSERT OR REPLACE replaces the
                // old row as a whole, so no column keeps its earlier value. Fields left at their
                // defaults are stored as empty strings or 0.
                string sql = "INSERT OR REPLACE INTO inoculants (inoculantid,inoculantname,inoculanttype,standardrates,deleted) VALUES (@inoculantid,@inoculantname,@inoculanttype,@standardrates,@deleted);";
                             
                cmd.CommandText = sql;

                SQLiteParameter paramInoculantID = cmd.CreateParameter();
                SQLiteParameter paramInoculantName = cmd.CreateParameter();
                SQLiteParameter paramInoculantType = cmd.CreateParameter();
                SQLiteParameter paramInoculantStandardRates = cmd.CreateParameter();
                SQLiteParameter paramDeleted = cmd.CreateParameter();

                paramInoculantID.ParameterName = "@inoculantid";
                paramInoculantName.ParameterName = "@inoculantname";
                paramInoculantType.ParameterName = "@inoculanttype";
                paramInoculantStandardRates.ParameterName = "@standardrates";
                paramDeleted.ParameterName = "@deleted";


                cmd.Parameters.Add(paramInoculantID);
                cmd.Parameters.Add(paramInoculantName);
                cmd.Parameters.Add(paramInoculantType);
                cmd.Parameters.Add(paramInoculantStandardRates);
                cmd.Parameters.Add(paramDeleted);

            }

            // Values are set by position, so these indexes must follow the order in which the
            // parameters were added: ID, name, type, rates, deleted.
            cmd.Parameters[0].Value = this.InoculantID;
            cmd.Parameters[1].Value = this.InoculantName;
            cmd.Parameters[2].Value = this.InoculantType;
            cmd.Parameters[3].Value = this.StandardRates;

            long DeletedValue = (this.Deleted ? 1 : 0);
            cmd.Parameters[4].Value = DeletedValue;

            cmd.ExecuteNonQuery();

        }


        /// <summary>
        /// Compares only table names, so two inoculant rows compare equal and their relative order
        /// is left to the sort.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

    }
}
