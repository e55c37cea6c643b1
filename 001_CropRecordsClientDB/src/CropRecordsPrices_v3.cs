/*
 * Holds the local storage pieces for crop records prices. CropRecordsPrice_FastUpdate is a flat
 * row that writes itself with INSERT OR REPLACE, either through a one-off command or through a
 * shared command wrapper that can be reused across rows; it sorts by table name.
 * CropRecordsPrice_DB supplies the table schema and saves a re-download request.
 * CropRecordsPrice_Manager reads every non-deleted price, ordered by description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsCore;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class CropRecordsPrice_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Exposes the price ID as this row's identity for IBaseRow_FastUpdate.
        /// </summary>
        public Guid UniqueRowID { get { return CropRecordsPriceID; } }

        public Guid CropRecordsPriceID = Guid.Empty;
        public string Description = "";
        public double Price;
        public string PriceUnit = "";
        public bool Deleted;
        /// <summary>
        /// Settable name used by CompareTo and by revision records. The SQL below always targets
        /// croprecordsprices, whatever this holds.
        /// </summary>
        public string TableName { get; set; } = "croprecordsprices";

        public void FastInsert(SQLiteConnection connection) //Fast method will NOT write audit trail!
        {
            // INSERT OR REPLACE overwrites any existing row that conflicts on the primary key
            // croprecordspriceid, so applying the same price twice updates it instead of failing.
            string QueryStr = "INSERT OR REPLACE INTO croprecordsprices (croprecordspriceid,description,price,priceunit,deleted) VALUES (@croprecordspriceid,@description,@price,@priceunit,@deleted);";
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = QueryStr;
            command.Parameters.AddWithValue("@croprecordspriceid", CropRecordsPriceID);
            command.Parameters.AddWithValue("@description", Description);
            command.Parameters.AddWithValue("@price", Price);
            command.Parameters.AddWithValue("@priceunit", PriceUnit);
            // The flag is stored as INTEGER 0 or 1, matching the deleted column's DEFAULT 0.
            long deleted = (Deleted == true ? 1 : 0);
            command.Parameters.AddWithValue("@deleted", deleted);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Shared-command variant. With ReuseCommand false, it builds a fresh command with five
        /// named parameters in wrapper.Cmd1. With ReuseCommand true, it only reassigns values, so
        /// Cmd1 must already have been built by this type on an earlier call.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;

            var command = wrapper.Cmd1;
            if (ReuseCommand == false)
            {
                if (wrapper.Cmd1 == null)
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                else
                {
                    // The previous command is disposed before it is replaced, so the wrapper keeps
                    // only one command in Cmd1.
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                command = wrapper.Cmd1;

                command.Parameters.Clear();
                string QueryStr = "INSERT OR REPLACE INTO croprecordsprices (croprecordspriceid,description,price,priceunit,deleted) VALUES (@croprecordspriceid,@description,@price,@priceunit,@deleted);";
                command.CommandText = QueryStr;
                SQLiteParameter param1 = command.CreateParameter();
                SQLiteParameter param2 = command.CreateParameter();
                SQLiteParameter param3 = command.CreateParameter();
                SQLiteParameter param4 = command.CreateParameter();
                SQLiteParameter param5 = command.CreateParameter();
                param1.ParameterName = "@croprecordspriceid";
                param2.ParameterName = "@description";
                param3.ParameterName = "@price";
                param4.ParameterName = "@priceunit";
                param5.ParameterName = "@deleted";
                command.Parameters.Add(param1);
                command.Parameters.Add(param2);
                command.Parameters.Add(param3);
                command.Parameters.Add(param4);
                command.Parameters.Add(param5);
            }
            // Values are set by position, so this order must match the Add order above: id,
            // description, price, priceunit, deleted.
            command.Parameters[0].Value = CropRecordsPriceID;
            command.Parameters[1].Value = Description;
            command.Parameters[2].Value = Price;
            command.Parameters[3].Value = PriceUnit;
            long deleted = (Deleted == true ? 1 : 0);
            command.Parameters[4].Value = deleted;

            command.ExecuteNonQuery();
        }

        // ----- IComparable<IBaseRow_FastUpdate> Sort by Table Name ------ //
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Compares table names with a logical string comparer, so a sorted update list keeps
            // rows of the same table next to each other.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Event payload pairing an action verb with the affected price ID; the verb starts as Unknown.
    /// </summary>
    public class CropRecordsPrice_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid CropRecordsPriceID = Guid.Empty;
    }

    public static class CropRecordsPrice_DB
    {
        /// <summary>
        /// Appends the DDL statements to the caller's list instead of executing them. The deleted
        /// column defaults to 0 and price to 0.0.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE croprecordsprices(croprecordspriceid GUID NOT NULL,deleted INTEGER DEFAULT 0,description TEXT,price REAL DEFAULT 0.0,priceunit TEXT,CONSTRAINT croprecordsprices_pkey PRIMARY KEY (croprecordspriceid));");
            ChangesToMake.Add("CREATE INDEX croprecordsprices_primary_key ON croprecordsprices(croprecordspriceid);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Saves a TableDataRequest for this device that asks for the croprecordsprices object
        /// type, starting at queue sequence "0" with Errors cleared.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            TableDataRequest tabledatarequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tabledatarequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tabledatarequest.ObjectType = "croprecordsprices";
            tabledatarequest.QueueSeq = "0";
            tabledatarequest.Errors = false;
            tabledatarequest.Save();
        }
    }

    public static class CropRecordsPrice_Manager
    {
        public static List<CropRecordsPrice> CropRecordsPrices(this ClientDeviceUser clientDeviceUser)
        {
            List<CropRecordsPrice> prices = new List<CropRecordsPrice>();
            // Soft-deleted rows are excluded, and the results come back sorted by description.
            string Scmd = "SELECT * FROM croprecordsprices where deleted = 0 ORDER BY description;";
            DBInfo dbinfo = clientDeviceUser.UserDB.dbinfo;
            using (SQLiteConnection connection = new SQLiteConnection(dbinfo.ConnectionString))
            {
                connection.Open();
                using (var command = new SQLiteCommand(Scmd, connection))
                {
                    using (var dt = new DataTable())
                    {
                        using (var sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, null))
                        {
                            sda.Fill(dt);
                            // When no rows match, the method returns an empty list, not null.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    CropRecordsPrice croprecordsprice = new CropRecordsPrice(dbinfo);
                                    croprecordsprice.LoadFromDataRow(dr1);
                                    prices.Add(croprecordsprice);
                                }
                            }
                        }
                    }
                }
                connection.Close();
            }
            return prices;
        }

    }
}
