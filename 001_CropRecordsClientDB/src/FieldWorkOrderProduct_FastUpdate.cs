/*
 * Holds a work order product as plain fields for batched writes during sync. FastInsert2 writes it
 * with INSERT OR REPLACE through the SQLite command kept in a CommandWrapperSQLite. Later calls
 * can reuse that command and change only the parameter values. CompareTo orders rows by TableName,
 * so sorting a batch puts rows of the same table next to each other.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderProduct_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Gives the primary key for the batch; it is the same value as FieldWorkOrderProductID.
        /// </summary>
        public Guid UniqueRowID { get { return this.FieldWorkOrderProductID; } }

        public string TableName { get; set; }

        public Guid FieldWorkOrderProductID;

        public Guid FieldWorkOrderID;

        public Guid HerbicideID;

        public string Herbicide;

        public string Rate;

        public string RateType;

        public string Notes;

        public double TotalQuantityOfProduct;

        public string TotalQuantityUnit;

        public string HoursRainFast;

        public string HerbicideGroup;

        public long SortOrder;

        public Boolean Deleted;

        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws. With ReuseCommand true,
        /// Cmd1 must already hold this statement from an earlier call with false, because only the
        /// values are replaced; a null Cmd1 throws.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;
            var cmd = commandWrapper2.Cmd1;

            // Builds the command again: the old Cmd1 is disposed and a fresh one is created on the
            // same connection.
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


                // INSERT OR REPLACE replaces a row that conflicts on a unique key. A revision for
                // an id that already exists therefore overwrites that row instead of failing.
                var q1 = "INSERT OR REPLACE INTO fieldworkorderproducts (" +
                "fieldworkorderproductid," +
                "fieldworkorderid," +
                "herbicideid," +
                "herbicide," +
                "rate," +
                "ratetype," +
                "notes," +
                "totalquantityofproduct," +
                "totalquantityunit," +
                "hoursrainfast," +
                "herbicidegroup," +
                "sortorder," +
                "deleted" +
                ") VALUES (" +
                "@fieldworkorderproductid," +
                "@fieldworkorderid," +
                "@herbicideid," +
                "@herbicide," +
                "@rate," +
                "@ratetype," +
                "@notes," +
                "@totalquantityofproduct," +
                "@totalquantityunit," +
                "@hoursrainfast," +
                "@herbicidegroup," +
                "@sortorder," +
                "@deleted);";

                cmd.CommandText = q1;


                // Parameters are created once per built command; later calls only set their
                // values.
                var par_fieldworkorderproductid = cmd.CreateParameter();
                var par_fieldworkorderid = cmd.CreateParameter();
                var par_herbicideid = cmd.CreateParameter();
                var par_herbicide = cmd.CreateParameter();
                var par_rate = cmd.CreateParameter();
                var par_ratetype = cmd.CreateParameter();
                var par_notes = cmd.CreateParameter();
                var par_totalquantityofproduct = cmd.CreateParameter();
                var par_totalquantityunit = cmd.CreateParameter();
                var par_hoursrainfast = cmd.CreateParameter();
                var par_herbicidegroup = cmd.CreateParameter();
                var par_sortorder = cmd.CreateParameter();
                var par_deleted = cmd.CreateParameter();

                par_fieldworkorderproductid.ParameterName = "@fieldworkorderproductid";
                par_fieldworkorderid.ParameterName = "@fieldworkorderid";
                par_herbicideid.ParameterName = "@herbicideid";
                par_herbicide.ParameterName = "@herbicide";
                par_rate.ParameterName = "@rate";
                par_ratetype.ParameterName = "@ratetype";
                par_notes.ParameterName = "@notes";
                par_totalquantityofproduct.ParameterName = "@totalquantityofproduct";
                par_totalquantityunit.ParameterName = "@totalquantityunit";
                par_hoursrainfast.ParameterName = "@hoursrainfast";
                par_herbicidegroup.ParameterName = "@herbicidegroup";
                par_sortorder.ParameterName = "@sortorder";
                par_deleted.ParameterName = "@deleted";

                cmd.Parameters.Add(par_fieldworkorderproductid);
                cmd.Parameters.Add(par_fieldworkorderid);
                cmd.Parameters.Add(par_herbicideid);
                cmd.Parameters.Add(par_herbicide);
                cmd.Parameters.Add(par_rate);
                cmd.Parameters.Add(par_ratetype);
                cmd.Parameters.Add(par_notes);
                cmd.Parameters.Add(par_totalquantityofproduct);
                cmd.Parameters.Add(par_totalquantityunit);
                cmd.Parameters.Add(par_hoursrainfast);
                cmd.Parameters.Add(par_herbicidegroup);
                cmd.Parameters.Add(par_sortorder);
                cmd.Parameters.Add(par_deleted);

                
                
            }

            // Parameters are set by index, so these positions must follow the order in which the
            // parameters were added.
            cmd.Parameters[0].Value = FieldWorkOrderProductID;
            cmd.Parameters[1].Value = FieldWorkOrderID;
            cmd.Parameters[2].Value = HerbicideID;
            cmd.Parameters[3].Value = this.Herbicide;
            cmd.Parameters[4].Value = Rate;
            cmd.Parameters[5].Value = RateType;
            cmd.Parameters[6].Value = Notes;
            cmd.Parameters[7].Value = TotalQuantityOfProduct;
            cmd.Parameters[8].Value = TotalQuantityUnit;
            cmd.Parameters[9].Value = HoursRainFast;
            cmd.Parameters[10].Value = this.HerbicideGroup;
            cmd.Parameters[11].Value = SortOrder;
            // Deleted becomes 1 or 0, the integer form that FieldWorkOrderProduct.Load reads back.
            long LDel = Deleted ? 1 : 0;
            cmd.Parameters[12].Value = LDel;

            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares only TableName with StringLogicalComparer, so two rows of the same table
        /// compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
