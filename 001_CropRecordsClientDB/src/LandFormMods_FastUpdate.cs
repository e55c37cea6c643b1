/*
 * Holds one land form modification row for bulk writing during sync, without loading it or adding
 * a revision through LandFormMod. FastInsert2 writes the row with INSERT OR REPLACE through a
 * shared CommandWrapperSQLite. It either builds a fresh nine-parameter command or refills the one
 * an earlier call left in Cmd1. CompareTo orders rows by TableName, so rows of the same table sort
 * next to each other.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class LandFormMods_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        /// <summary>
        /// Returns LandFormModID as the row's unique ID for the IBaseRow_FastUpdate interface.
        /// </summary>
        public Guid UniqueRowID { get { return LandFormModID; } }

        /// <summary>
        /// Also serves as the sort key for CompareTo.
        /// </summary>
        public string TableName { get; set; } = "landformmods";        

        public Guid LandFormModID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public string Description = "";
        public string Category = "";
        public string JsonData = "";
        public string JsonVersion = "";
        public string Region = "";
        public bool Obsolete = false;
        public bool Deleted = false;
        

        /// <summary>
        /// When ReuseCommand is true nothing is rebuilt and the parameters are set by position.
        /// Cmd1 must therefore already hold this same insert with its nine parameters, as left by
        /// an earlier call for this table with ReuseCommand false.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = cw.Cmd1;
            if (!ReuseCommand)
            {
                // Any previous command is disposed and replaced, so a command prepared for another
                // table is never reused on this path.
                if (cw.Cmd1 == null) { cw.Cmd1 = cw.Connection.CreateCommand(); } else { cw.Cmd1.Dispose(); cw.Cmd1 = cw.Connection.CreateCommand(); }
                command = cw.Cmd1;
                command.Parameters.Clear();

                // INSERT OR REPLACE overwrites an existing row that conflicts on a unique key
                // instead of failing, unlike LandFormMod.InsertNew.
                string queryString = "INSERT OR REPLACE INTO landformmods (landformmodid,companyid,description,category,jsondata,jsonversion,region,obsolete,deleted) VALUES (@landformmodid,@companyid,@description,@category,@jsondata,@jsonversion,@region,@obsolete,@deleted);";
                command.CommandText = queryString;

                SQLiteParameter par1 = command.CreateParameter();
                SQLiteParameter par2 = command.CreateParameter();
                SQLiteParameter par3 = command.CreateParameter();
                SQLiteParameter par4 = command.CreateParameter();
                SQLiteParameter par5 = command.CreateParameter();
                SQLiteParameter par6 = command.CreateParameter();
                SQLiteParameter par7 = command.CreateParameter();
                SQLiteParameter par8 = command.CreateParameter();
                SQLiteParameter par9 = command.CreateParameter();

                par1.ParameterName = "@landformmodid";
                par2.ParameterName = "@companyid";
                par3.ParameterName = "@description";
                par4.ParameterName = "@category";
                par5.ParameterName = "@jsondata";
                par6.ParameterName = "@jsonversion";
                par7.ParameterName = "@region";
                par8.ParameterName = "@obsolete";
                par9.ParameterName = "@deleted";

                // The order of these Adds fixes the indexes 0 to 8 used below, so adding or moving
                // a column means changing both lists together.
                command.Parameters.Add(par1);
                command.Parameters.Add(par2);
                command.Parameters.Add(par3);
                command.Parameters.Add(par4);
                command.Parameters.Add(par5);
                command.Parameters.Add(par6);
                command.Parameters.Add(par7);
                command.Parameters.Add(par8);
                command.Parameters.Add(par9);
            }

            command.Parameters[0].Value = LandFormModID;
            command.Parameters[1].Value = CompanyID;
            command.Parameters[2].Value = Description;
            command.Parameters[3].Value = Category;
            command.Parameters[4].Value = JsonData;
            command.Parameters[5].Value = JsonVersion;
            command.Parameters[6].Value = Region;
            // Booleans are stored as Int64 1 or 0, the same encoding LandFormMod writes and reads.
            Int64 tobsolete = (Obsolete == true ? 1 : 0); command.Parameters[7].Value = tobsolete;
            Int64 tdeleted = (Deleted == true ? 1 : 0); command.Parameters[8].Value = tdeleted;

            // This method neither opens nor closes cw.Connection; it only executes on it.
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// order by TableName
        /// </summary>
        /// <param name="baserow2"></param>
        /// <returns></returns>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Equal table names compare as 0, so sorting groups rows by table but gives no fixed
            // order within one table.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
