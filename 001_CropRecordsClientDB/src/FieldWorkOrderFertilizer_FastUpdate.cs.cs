/*
 * Holds one incoming field-work-order fertilizer row as plain fields and writes it with a single
 * INSERT OR REPLACE through a shared SQLite command. FastInsert2 either builds that command with
 * nine positional parameters or reuses the one already on the wrapper, then fills in the
 * parameters and executes. CompareTo orders instances by TableName only.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderFertilizer_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// FastInsert2 copies these fields into the command's parameters by position, so the field
        /// set has to stay in step with the SQL column list.
        /// </summary>
        public Guid FieldWorkOrderFertilizerID;
        public Guid FieldWorkOrderID;
        public Guid FertilizerID;
        public double Rate;
        public string RateUnit;
        public double TotalQuantityOfProduct;
        public string TotalQuantityUnit;
        public Int64 SortOrder;
        public bool Deleted;
        public Guid UniqueRowID
        {
            get { return FieldWorkOrderFertilizerID; }
        }

        public string TableName { get; set; }


        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws. With ReuseCommand true,
        /// Cmd1 is used as it stands, so it must already hold this statement and parameter list
        /// from an earlier call with ReuseCommand false; otherwise the positional writes below go
        /// to the wrong parameters or fail.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmd = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand com = cmd.Cmd1;

            if (ReuseCommand == false)
            {
                if (cmd.Cmd1 == null)
                {
                    cmd.Cmd1 = cmd.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one replaces it on the same
                    // connection.
                    cmd.Cmd1.Dispose();
                    cmd.Cmd1 = cmd.Connection.CreateCommand();
                }

                com = cmd.Cmd1;
                com.Parameters.Clear();

                // With INSERT OR REPLACE, a row that conflicts on a unique key, such as an
                // existing ID, is replaced instead of raising a constraint error.
                string sql
                    = "INSERT OR REPLACE INTO fieldworkorderfertilizers (fieldworkorderfertilizerid,fieldworkorderid,fertilizerid,rate,rateunit,totalquantityofproduct,totalquantityunit,sortorder,deleted) VALUES (@fieldworkorderfertilizerid,@fieldworkorderid,@fertilizerid,@rate,@rateunit,@totalquantityofproduct,@totalquantityunit,@sortorder,@deleted);";
                com.CommandText = sql;
                SQLiteParameter par1 = com.CreateParameter();
                SQLiteParameter par2 = com.CreateParameter();
                SQLiteParameter par3 = com.CreateParameter();
                SQLiteParameter par4 = com.CreateParameter();
                SQLiteParameter par5 = com.CreateParameter();
                SQLiteParameter par6 = com.CreateParameter();
                SQLiteParameter par7 = com.CreateParameter();
                SQLiteParameter par8 = com.CreateParameter();
                SQLiteParameter par9 = com.CreateParameter();

                par1.ParameterName = "@fieldworkorderfertilizerid";
                par2.ParameterName = "@fieldworkorderid";
                par3.ParameterName = "@fertilizerid";
                par4.ParameterName = "@rate";
                par5.ParameterName = "@rateunit";
                par6.ParameterName = "@totalquantityofproduct";
                par7.ParameterName = "@totalquantityunit";
                par8.ParameterName = "@sortorder";
                par9.ParameterName = "@deleted";


                com.Parameters.Add(par1);
                com.Parameters.Add(par2);
                com.Parameters.Add(par3);
                com.Parameters.Add(par4);
                com.Parameters.Add(par5);
                com.Parameters.Add(par6);
                com.Parameters.Add(par7);
                com.Parameters.Add(par8);
                com.Parameters.Add(par9);
            }

            // The indexes follow the order in which the parameters were added: 0 is the row ID and
            // 8 is the deleted flag, written as 1 or 0.
            com.Parameters[0].Value = this.FieldWorkOrderFertilizerID;
            com.Parameters[1].Value = this.FieldWorkOrderID;
            com.Parameters[2].Value = this.FertilizerID;
            com.Parameters[3].Value = this.Rate;
            com.Parameters[4].Value = this.RateUnit;
            com.Parameters[5].Value = this.TotalQuantityOfProduct;
            com.Parameters[6].Value = this.TotalQuantityUnit;
            com.Parameters[7].Value = this.SortOrder;
            Int64 intDeleted;
            if (Deleted) { intDeleted = 1; }
            else { intDeleted = 0; }
            com.Parameters[8].Value = intDeleted;

            com.ExecuteNonQuery();

        }



        /// <summary>
        /// Only TableName is compared, so two rows with the same TableName compare as equal
        /// whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

    }
}
