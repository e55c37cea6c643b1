/*
 * A flat batch-write form of a price list discount row. The sync factory fills it, and it is later
 * written with INSERT OR REPLACE through a shared command wrapper. With ReuseCommand false, it
 * rebuilds the wrapper's command and its ten parameters. With ReuseCommand true, it only rebinds
 * values, so consecutive rows of this type can share one command. CompareTo orders rows by table
 * name.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using System;
using System.Security.Cryptography;

namespace CropRecordsClientDB
{
    public class PriceListDiscount_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid UniqueRowID { get { return PriceListDiscountID; } }

        public Guid PriceListDiscountID = Guid.Empty;
        public Guid PriceListID = Guid.Empty;
        public double RangeMin;
        public double RangeMax;
        public string RangeUnits = "";
        public double Discount;
        /// <summary>
        /// Defaults to true here, whereas PriceListDiscount defaults Active to false. The sync
        /// factory overwrites it from the payload either way.
        /// </summary>
        public bool Active = true;
        public string Description = "";
        public string DiscountGroup = "";
        public bool Deleted;

        //TableName for sort (See: IComparable<IBaseRow_FastUpdate>)
        private string _TableName = "pricelistdiscounts";
        /// <summary>
        /// Used for sorting and for the revision record's table name. The SQL below always targets
        /// pricelistdiscounts, whatever this holds.
        /// </summary>
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        // -------------- This is the important method --------------- //
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;

            var command = wrapper.Cmd1;
            // ReuseCommand true requires that Cmd1 was built by this type on the previous call. A
            // null Cmd1 throws, and a command built for another table carries a different
            // parameter list.
            if (ReuseCommand == false)
            {
                if (wrapper.Cmd1 == null)
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                else
                {
                    // The previous command is disposed before a new one is created on the same
                    // connection.
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                command = wrapper.Cmd1;

                command.Parameters.Clear();
                // INSERT OR REPLACE overwrites any existing row that conflicts with the new one,
                // so applying the same discount revision twice does not raise a constraint error.
                string QueryStr = "INSERT OR REPLACE INTO pricelistdiscounts (pricelistdiscountid,pricelistid,rangemin,rangemax,rangeunits,discount,active,description,discountgroup,deleted) VALUES (@pricelistdiscountid,@pricelistid,@rangemin,@rangemax,@rangeunits,@discount,@active,@description,@discountgroup,@deleted);";
                command.CommandText = QueryStr;
                System.Data.SQLite.SQLiteParameter param1 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param2 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param3 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param4 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param5 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param6 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param7 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param8 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param9 = command.CreateParameter();
                System.Data.SQLite.SQLiteParameter param10 = command.CreateParameter();
                param1.ParameterName = "@pricelistdiscountid";
                param2.ParameterName = "@pricelistid";
                param3.ParameterName = "@rangemin";
                param4.ParameterName = "@rangemax";
                param5.ParameterName = "@rangeunits";
                param6.ParameterName = "@discount";
                param7.ParameterName = "@active";
                param8.ParameterName = "@description";
                param9.ParameterName = "@discountgroup";
                param10.ParameterName = "@deleted";
                command.Parameters.Add(param1);
                command.Parameters.Add(param2);
                command.Parameters.Add(param3);
                command.Parameters.Add(param4);
                command.Parameters.Add(param5);
                command.Parameters.Add(param6);
                command.Parameters.Add(param7);
                command.Parameters.Add(param8);
                command.Parameters.Add(param9);
                command.Parameters.Add(param10);
            }
            // Values are bound by index in the Add order above. Adding a column means changing the
            // SQL, the parameter list and these assignments together.
            command.Parameters[0].Value = PriceListDiscountID;
            command.Parameters[1].Value = PriceListID;
            command.Parameters[2].Value = RangeMin;
            command.Parameters[3].Value = RangeMax;
            command.Parameters[4].Value = RangeUnits;
            command.Parameters[5].Value = Discount;
            // Flags are stored as 0 or 1, matching what PriceListDiscount.LoadFromDataRow reads as
            // long.
            long active = (Active == true ? 1 : 0);
            command.Parameters[6].Value = active;
            command.Parameters[7].Value = Description;
            command.Parameters[8].Value = DiscountGroup;
            long deleted = (Deleted == true ? 1 : 0);
            command.Parameters[9].Value = deleted;

            command.ExecuteNonQuery();
        }

        // ----- IComparable<IBaseRow_FastUpdate> Sort by Table Name ------ //
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Uses a logical string comparison of TableName, so a sorted update list keeps rows of
            // the same table adjacent.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
