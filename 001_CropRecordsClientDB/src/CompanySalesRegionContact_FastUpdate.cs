/*
 * Holds one companysalesregioncontacts row for bulk writes and stores it with a single INSERT OR
 * REPLACE through the wrapper's shared Cmd1. With ReuseCommand false it builds a fresh command
 * with its SQL and five parameters. With true it takes Cmd1 as an earlier call left it and only
 * sets the parameter values. CompareTo orders entries by table name, so sorting puts rows of the
 * same table next to each other.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CompanySalesRegionContact_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get { return CompanySalesRegionContactID; }
        }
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

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite; any other type gives null here and the
            // next line throws.
            var commandWrapperSQLite = (commandWrapper as CommandWrapperSQLite);

            var cmd = commandWrapperSQLite.Cmd1;

            
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one replaces it on the same
                    // connection.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();
                
                // INSERT OR REPLACE overwrites a row already stored under a conflicting key
                // instead of failing.
                string sql = "INSERT OR REPLACE INTO companysalesregioncontacts (companysalesregioncontactid,deleted,companysalesregionid,contactid,responsibility) VALUES (@companysalesregioncontactid,@deleted,@companysalesregionid,@contactid,@responsibility);";
                cmd.CommandText = sql;


                SQLiteParameter paramcompanysalesregioncontactid = cmd.CreateParameter();
                SQLiteParameter paramdeleted = cmd.CreateParameter();
                SQLiteParameter paramcompanysalesregionid = cmd.CreateParameter();
                SQLiteParameter paramcontactid = cmd.CreateParameter();
                SQLiteParameter paramresponsibility = cmd.CreateParameter();
                
                paramcompanysalesregioncontactid.ParameterName = "@companysalesregioncontactid";
                paramdeleted.ParameterName = "@deleted";
                paramcompanysalesregionid.ParameterName = "@companysalesregionid";
                paramcontactid.ParameterName = "@contactid";
                paramresponsibility.ParameterName = "@responsibility";

                // Parameters are added in the order the assignments below index them, 0 to 4;
                // changing one order without the other puts values into the wrong columns.
                cmd.Parameters.Add(paramcompanysalesregioncontactid );
                cmd.Parameters.Add(paramdeleted );
                cmd.Parameters.Add(paramcompanysalesregionid );
                cmd.Parameters.Add(paramcontactid );
                cmd.Parameters.Add(paramresponsibility );
            }
            

            // Reached on both paths; with ReuseCommand true, Cmd1 must already hold this table's
            // command and parameters.
            cmd.Parameters[0].Value = CompanySalesRegionContactID;
            // Deleted is written as 1 or 0.
            var iDeleted = Deleted ? 1L : 0L;
            cmd.Parameters[1].Value = iDeleted;
            cmd.Parameters[2].Value = CompanySalesRegionID;
            cmd.Parameters[3].Value = ContactID;
            cmd.Parameters[4].Value = Responsibility;
            
            cmd.ExecuteNonQuery();
        }

        public Guid CompanySalesRegionContactID = Guid.Empty;
        public bool Deleted = false;
        public Guid CompanySalesRegionID = Guid.Empty;
        public Guid ContactID = Guid.Empty;
        public string Responsibility = "";
        private string _TableName = "companysalesregioncontacts";

        /// <summary>
        /// Compares table names with a logical string comparer; entries are not ordered by row.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
