/*
 * Holds price list values in plain fields and writes them straight into the pricelists table
 * through a command wrapper, without going through PriceList's load and save path. FastInsert2
 * either builds a fresh parameterized INSERT OR REPLACE command on the wrapper's Cmd1 or reuses
 * the command already there. It then binds the fields by position and executes the command.
 * CompareTo orders rows by table name.
 */
using System;
using System.Data.SQLite;

using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System.Data.Common;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class PriceList_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID { get { return PriceListID; } }

        public string TableName { get; set; } = "pricelists";

        public PriceList_FastUpdate() { }

        /// <summary>
        /// With ReuseCommand false, any existing Cmd1 is disposed and a new command with eight
        /// parameters is built. With true, whatever command sits in Cmd1 is used as is, so the
        /// first call on a wrapper needs false and Cmd1 must still hold this pricelists command.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            // Throws InvalidCastException for any wrapper that is not CommandWrapperSQLite.
            var cw = (CommandWrapperSQLite)commandWrapper;

            var cmd = cw.Cmd1;

            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();


                // INSERT OR REPLACE both adds and overwrites: a row that collides on a unique key
                // is replaced instead of raising an error.
                var sql_insert = "INSERT OR REPLACE INTO pricelists (pricelistid,deleted,ownerid,description,ownertype,defaultpricelist,active,pricelisttype) VALUES (@pricelistid,@deleted,@ownerid,@description,@ownertype,@defaultpricelist,@active,@pricelisttype);";

                cmd.CommandText = sql_insert;

                var fp01 = cmd.CreateParameter();
                var fp02 = cmd.CreateParameter();
                var fp03 = cmd.CreateParameter();
                var fp04 = cmd.CreateParameter();
                var fp05 = cmd.CreateParameter();
                var fp06 = cmd.CreateParameter();
                var fp07 = cmd.CreateParameter();
                var fp08 = cmd.CreateParameter();



                fp01.ParameterName = "@pricelistid";
                fp02.ParameterName = "@deleted";
                fp03.ParameterName = "@ownerid";
                fp04.ParameterName = "@description";
                fp05.ParameterName = "@ownertype";
                fp06.ParameterName = "@defaultpricelist";
                fp07.ParameterName = "@active";
                fp08.ParameterName = "@pricelisttype";


                cmd.Parameters.Add(fp01);
                cmd.Parameters.Add(fp02);
                cmd.Parameters.Add(fp03);
                cmd.Parameters.Add(fp04);
                cmd.Parameters.Add(fp05);
                cmd.Parameters.Add(fp06);
                cmd.Parameters.Add(fp07);
                cmd.Parameters.Add(fp08);

            }

            // Values are set by index, so they must follow the order in which fp01 to fp08 were
            // added: ID, deleted, owner, description, owner type, default, active, type.
            cmd.Parameters[0].Value = PriceListID;
            Int16 dNow1 = Deleted ? (Int16)1 : (Int16)0;
            cmd.Parameters[1].Value = dNow1;

            // OwnedByCompanyID fills the ownerid column.
            cmd.Parameters[2].Value = OwnedByCompanyID;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = OwnerType;


            // Flags are written as Int16 values of 0 or 1.
            Int16 cNow1 = DefaultPriceList ? (Int16)1 : (Int16)0;
            cmd.Parameters[5].Value = cNow1;
            Int16 cNow2 = Active ? (Int16)1 : (Int16)0;
            cmd.Parameters[6].Value = cNow2;
            
            
            cmd.Parameters[7].Value = PriceListType;



            cmd.ExecuteNonQuery();
        }



        /// <summary>
        /// Sorts by table name using a logical string comparison. Two price list rows always
        /// compare equal, so only their order relative to other tables' rows changes.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
           return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }



        public Guid PriceListID = Guid.Empty;
        public Boolean DefaultPriceList = false;
        public Guid OwnedByCompanyID = Guid.Empty;
        public String Description = "";
        public String OwnerType = "";
        public Boolean Active = true;
        public string PriceListType = "";

        public Boolean Deleted = false;

    }
}
