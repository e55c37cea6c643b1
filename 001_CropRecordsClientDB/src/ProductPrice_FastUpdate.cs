/*
 * Writes one product price row as part of a batch, through the command held in a
 * CommandWrapperSQLite. The constructor sets the date range to the whole current local day.
 * FastInsert2 either builds a fresh INSERT OR REPLACE command with sixteen parameters or reuses
 * the wrapper's existing command, then sets values by position and executes. CompareTo orders rows
 * by table name only, like AdjacentCropReport_FastUpdate.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class ProductPrice_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get { return this.ProductPriceID;}
        }
        public string TableName { get; set; } = "productprices";
        public Guid ProductPriceID = System.Guid.Empty;
        public Guid ProductID = System.Guid.Empty;
        public string PriceUnit = "";
        public string Description = "";
        public double Price;
        /// <summary>
        /// These initial values are overwritten by the constructor, which runs after the field
        /// initializers.
        /// </summary>
        public DateTime DateFrom = System.DateTime.Now;
        public DateTime DateTo = System.DateTime.Now;
        public string DateFromMode = "";
        public string DateToMode = "";
        public double Discount;
        public double ListPrice;
        public string ProductCategory = "";
        /// <summary>
        /// Defaults to true and is written as 1 or 0.
        /// </summary>
        public bool CalculatePrice = true;
        public Guid PriceListID = System.Guid.Empty;
        public string ProductGroup = "";
        public bool Deleted;


        /// <summary>
        /// Takes year, month and day from local time and labels them UTC. For a local day D,
        /// DateFrom is D 00:00:00 and DateTo is D 23:59:59, both later written as ticks. Near
        /// midnight the local day can differ from the UTC day.
        /// </summary>
        public ProductPrice_FastUpdate()
        {
            DateTime Today = System.DateTime.Now;
            DateFrom = new DateTime(Today.Year, Today.Month, Today.Day, 0, 0, 0, DateTimeKind.Utc);
            DateTo = new DateTime(Today.Year, Today.Month, Today.Day, 23, 59, 59, DateTimeKind.Utc);
        }

        /// <summary>
        /// With ReuseCommand = true no command is built, and values are set by index on
        /// wrapper.Cmd1. Cmd1 must already hold this sixteen-parameter statement, so pass false for
        /// the first row or after a row of another table has used the wrapper.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = wrapper.Cmd1;
            if(!ReuseCommand)
            {
                // Any earlier Cmd1 is disposed and replaced by a fresh command on the wrapper's
                // connection.
                if(wrapper.Cmd1 == null) { wrapper.Cmd1 = wrapper.Connection.CreateCommand(); }
                else {wrapper.Cmd1.Dispose(); wrapper.Cmd1 = wrapper.Connection.CreateCommand();}

                command = wrapper.Cmd1;
                command.Parameters.Clear();

                // INSERT OR REPLACE acts as an upsert: a row that clashes on a unique key is
                // removed and this one is inserted.
                var Text = "INSERT OR REPLACE INTO productprices (productpriceid,productid,priceunit,description,price,datefrom,dateto,datefrommode,datetomode,discount,listprice,productcategory,calculateprice,pricelistid,productgroup,deleted) VALUES (@productpriceid,@productid,@priceunit,@description,@price,@datefrom,@dateto,@datefrommode,@datetomode,@discount,@listprice,@productcategory,@calculateprice,@pricelistid,@productgroup,@deleted);";
                command.CommandText = Text;

                var param1  = command.CreateParameter();
                var param2  = command.CreateParameter();
                var param3  = command.CreateParameter();
                var param4  = command.CreateParameter();
                var param5  = command.CreateParameter();
                var param6  = command.CreateParameter();
                var param7  = command.CreateParameter();
                var param8  = command.CreateParameter();
                var param9  = command.CreateParameter();
                var param10 = command.CreateParameter();
                var param11 = command.CreateParameter();
                var param12 = command.CreateParameter();
                var param13 = command.CreateParameter();
                var param14 = command.CreateParameter();
                var param15 = command.CreateParameter();
                var param16 = command.CreateParameter();

                param1.ParameterName  = "@productpriceid";
                param2.ParameterName  = "@productid";
                param3.ParameterName  = "@priceunit";
                param4.ParameterName  = "@description";
                param5.ParameterName  = "@price";
                param6.ParameterName  = "@datefrom";
                param7.ParameterName  = "@dateto";
                param8.ParameterName  = "@datefrommode";
                param9.ParameterName  = "@datetomode";
                param10.ParameterName = "@discount";
                param11.ParameterName = "@listprice";
                param12.ParameterName = "@productcategory";
                param13.ParameterName = "@calculateprice";
                param14.ParameterName = "@pricelistid";
                param15.ParameterName = "@productgroup";
                param16.ParameterName = "@deleted";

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
                command.Parameters.Add(param11);
                command.Parameters.Add(param12);
                command.Parameters.Add(param13);
                command.Parameters.Add(param14);
                command.Parameters.Add(param15);
                command.Parameters.Add(param16);
            }

            // Positions match the Add order above, from 0 for productpriceid to 15 for deleted.
            command.Parameters[0].Value = ProductPriceID;
            command.Parameters[1].Value = ProductID;
            command.Parameters[2].Value = PriceUnit;
            command.Parameters[3].Value = Description;
            command.Parameters[4].Value = Price;
            // Dates are written as tick counts, so their Kind is not stored.
            command.Parameters[5].Value = DateFrom.Ticks;
            command.Parameters[6].Value = DateTo.Ticks;
            command.Parameters[7].Value = DateFromMode;
            command.Parameters[8].Value = DateToMode;
            command.Parameters[9].Value = Discount;
            command.Parameters[10].Value = ListPrice;
            command.Parameters[11].Value = ProductCategory;
            // Booleans are written as 1 or 0.
            long CalculatePrice0 = CalculatePrice ? 1:0;
            command.Parameters[12].Value = CalculatePrice0;
            command.Parameters[13].Value = PriceListID;
            command.Parameters[14].Value = ProductGroup;
            long Deleted0 = Deleted ? 1:0;
            command.Parameters[15].Value = Deleted0;

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only TableName with StringLogicalComparer, so all rows of one table compare as
        /// equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate? baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
