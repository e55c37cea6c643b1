/*
 * Carries one producttypes row as public fields and writes it with INSERT OR REPLACE through the
 * shared command in a CommandWrapperSQLite. When ReuseCommand is false, FastInsert2 prepares the
 * four-parameter statement; otherwise it only rebinds values. CompareTo orders by table name
 * alone.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class ProductType_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid ProductTypeID = Guid.Empty;
        public Boolean Deleted;
        public string ProductTypeName = "";
        /// <summary>
        /// Defaults to the UTC tick count at construction, so without an explicit value later
        /// objects sort after earlier ones; the clock's coarse resolution means two objects built
        /// in quick succession can share a value.
        /// </summary>
        public Int64 SortOrder = DateTime.UtcNow.Ticks;
        public DateTime DateCreated = DateTime.Now;
        public string TableName { get; set; } = "producttypes";




        /// <summary>
        /// Uses ProductTypeID itself, so two objects for the same product type report the same
        /// UniqueRowID, and an unset one reports Guid.Empty.
        /// </summary>
        public Guid UniqueRowID { get { return ProductTypeID; } }




        /// <summary>
        /// Casting to CommandWrapperSQLite throws for any other wrapper type.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;

            var cmd = commandWrapper2.Cmd1;


            // When reusing, Cmd1 must already hold this statement, since values below are set by
            // position.
            if (!ReuseCommand)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                cmd = commandWrapper2.Cmd1;
                cmd.Parameters.Clear();

                // If a row with a conflicting unique key exists, SQLite removes it and inserts
                // this one, replacing every column listed here.
                String insertSQL = "INSERT OR REPLACE INTO producttypes (producttypeid,deleted,producttypename,sortorder) VALUES (@producttypeid,@deleted,@producttypename,@sortorder);";
                cmd.CommandText = insertSQL;


                var parameter1 = cmd.CreateParameter();
                var parameter2 = cmd.CreateParameter();
                var parameter3 = cmd.CreateParameter();
                var parameter4 = cmd.CreateParameter();


                parameter1.ParameterName = "@producttypeid";
                parameter2.ParameterName = "@deleted";
                parameter3.ParameterName = "@producttypename";
                parameter4.ParameterName = "@sortorder";

                cmd.Parameters.Add(parameter1);
                cmd.Parameters.Add(parameter2);
                cmd.Parameters.Add(parameter3);
                cmd.Parameters.Add(parameter4);
            }


            // Positions 0 to 3 match the Add order: producttypeid, deleted, producttypename,
            // sortorder.
            cmd.Parameters[0].Value = ProductTypeID;
            Int64 intDeleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = intDeleted;
            cmd.Parameters[2].Value = ProductTypeName;
            cmd.Parameters[3].Value = SortOrder;

            cmd.ExecuteNonQuery();
        }


        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int result = 0;
            result = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return result;
        }
    }
}
