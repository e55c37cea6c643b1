/*
 * Holds one companysalesregions row for bulk writes and stores it with a single INSERT OR REPLACE
 * on the wrapper's Cmd1. Passing ReuseCommand false disposes any earlier Cmd1 and builds the SQL
 * and its five parameters again. Passing true keeps Cmd1 as it is and only fills in values, so it
 * must already hold this table's command. Sorting by CompareTo puts entries of the same table side
 * by side.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CompanySalesRegion_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        public Guid UniqueRowID
        {
            get { return CompanySalesRegionID; }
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
            // Any wrapper other than CommandWrapperSQLite becomes null here, and reading Cmd1 then
            // throws.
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
                    // The old command is disposed before a new one takes its place on the
                    // wrapper's connection.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();
                
                // A row already stored under a conflicting key is replaced rather than raising an
                // error.
                string sql = "INSERT OR REPLACE INTO companysalesregions (companysalesregionid,deleted,companyid,salesregionname,salesregionboundary) VALUES (@companysalesregionid,@deleted,@companyid,@salesregionname,@salesregionboundary);";
                cmd.CommandText = sql;


                SQLiteParameter paramcompanysalesregionid = cmd.CreateParameter();
                SQLiteParameter paramdeleted = cmd.CreateParameter();
                SQLiteParameter paramcompanyid = cmd.CreateParameter();
                SQLiteParameter paramsalesregionname = cmd.CreateParameter();
                SQLiteParameter paramsalesregionboundary = cmd.CreateParameter();
                
                paramcompanysalesregionid.ParameterName = "@companysalesregionid";
                paramdeleted.ParameterName = "@deleted";
                paramcompanyid.ParameterName = "@companyid";
                paramsalesregionname.ParameterName = "@salesregionname";
                paramsalesregionboundary.ParameterName = "@salesregionboundary";

                // The order of these Add calls fixes the indexes used below: 0 ID, 1 deleted, 2
                // company, 3 name, 4 boundary.
                cmd.Parameters.Add(paramcompanysalesregionid );
                cmd.Parameters.Add(paramdeleted );
                cmd.Parameters.Add(paramcompanyid );
                cmd.Parameters.Add(paramsalesregionname );
                cmd.Parameters.Add(paramsalesregionboundary );
            }
            

            cmd.Parameters[0].Value = CompanySalesRegionID;
            // The flag is stored as 1L or 0L, the same form CompanySalesRegion.Load reads back.
            var iDeleted = Deleted ? 1L : 0L;
            cmd.Parameters[1].Value = iDeleted;
            cmd.Parameters[2].Value = CompanyID;
            cmd.Parameters[3].Value = SalesRegionName;
            cmd.Parameters[4].Value = SalesRegionBoundary;
            
            cmd.ExecuteNonQuery();
        }

        public Guid CompanySalesRegionID = Guid.Empty;
        public bool Deleted = false;
        public Guid CompanyID = Guid.Empty;
        public string SalesRegionName = "";
        public string SalesRegionBoundary = "";
        private string _TableName = "companysalesregions";

        /// <summary>
        /// Only the table name is compared, with a logical string comparer.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
