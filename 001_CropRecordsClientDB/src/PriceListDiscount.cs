/*
 * Maps one pricelistdiscounts row to an object that can load, save and soft-delete itself against
 * SQLite. Each database step opens its own connection inside a lock on the DatabaseLocker type, so
 * these steps do not run at the same time as one another. Saving first queries for the ID and then
 * chooses UPDATE or INSERT. The two public Save overloads differ only in whether NewRevision is
 * called, and Delete likewise calls NewDeletedRevision unless told not to. A load that finds no
 * row clears the object, including its ID.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;

namespace CropRecordsClientDB
{
    public class PriceListDiscount : BaseRow, IPriceListDiscount
    {
        /// <summary>
        /// Supplies this row's primary key to BaseRow.
        /// </summary>
        public override Guid RowID()
        {
            return PriceListDiscountID;
        }

        public Guid PriceListDiscountID { get; set; } = Guid.Empty;
        public Guid PriceListID { get; set; } = Guid.Empty;
        /// <summary>
        /// Hidden from the debugger, so inspecting the object does not run the getter and its
        /// database load.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PriceList PriceList
        {
            // Each read constructs a new PriceList from PriceListID; nothing is cached between
            // reads.
            get { return new PriceList(this.DBInfo, PriceListID); }
            // Assigning null is ignored and leaves PriceListID unchanged.
            set { if (value != null) { PriceListID = value.PriceListID; } }
        }
        public double RangeMin { get; set; }
        public double RangeMax { get; set; }
        public string RangeUnits { get; set; } = "";
        public double Discount { get; set; }
        public bool Active { get; set; }
        public string Description { get; set; } = "";
        public string DiscountGroup { get; set; } = "";

        public PriceListDiscount(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        public PriceListDiscount(DBInfo dbinfo, System.Guid PriceListDiscountID)
        {
            init();
            this.DBInfo = dbinfo;
            // DBInfo is set before Load because Load needs its connection string. An empty or
            // unknown ID leaves the object cleared.
            Load(PriceListDiscountID);
        }

        private void init()
        {
            TableName = "pricelistdiscounts";
            ObjectName = "pricelistdiscount";
        }

        /// <summary>
        /// Saves with AddRevision false, so no new revision is recorded. This is the path the sync
        /// factory uses when applying a received revision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Local edit path: NewRevision is called before the row is written.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // An object without an ID gets a new random GUID here, so after any save
            // PriceListDiscountID is never empty.
            if (PriceListDiscountID == Guid.Empty)
                PriceListDiscountID = Guid.NewGuid();

            bool Exists = false;
            lock (typeof(DatabaseLocker))
            {
                string Scmd = "SELECT pricelistdiscountid FROM pricelistdiscounts WHERE pricelistdiscountid=@pricelistdiscountid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(Scmd, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@pricelistdiscountid", PriceListDiscountID);
                        using (var sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);
                            // Any returned row counts as existing and leads to UPDATE; no rows
                            // lead to INSERT.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Exists = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }
            if (Exists == true)
                UpdateSaved(AddRevision);
            else
                InsertNew(AddRevision);
        }

        public bool Load(Guid PriceListDiscountIDToLoad)
        {
            bool mySuccess = false;
            // An empty ID skips the query and falls through to ClearObject, which makes Load
            // return false.
            if (PriceListDiscountIDToLoad != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string Scmd = "SELECT * FROM pricelistdiscounts WHERE pricelistdiscountid=@pricelistdiscountid";
                    using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var command = new SQLiteCommand(Scmd, connection))
                        {
                            command.Parameters.AddWithValue("@pricelistdiscountid", PriceListDiscountIDToLoad);
                            using (var sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // Only the first returned row is used.
                                    DataRow dr1 = dt.Rows[0];
                                    mySuccess = LoadFromDataRow(dr1);
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            // A failed load resets every field, including the ID. A caller that passes an unknown
            // ID ends up with an empty, non-stored object.
            if (mySuccess == false) { ClearObject(); }
            return mySuccess;
        }

        /// <summary>
        /// Each cast requires the column's runtime type: Guid for the IDs, double for the REAL
        /// columns and long for the flags. A NULL or differently typed value throws
        /// InvalidCastException.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            this.PriceListDiscountID = (System.Guid)dr1["pricelistdiscountid"];
            this.PriceListID = (System.Guid)dr1["pricelistid"];
            this.RangeMin = (double)dr1["rangemin"];
            this.RangeMax = (double)dr1["rangemax"];
            this.RangeUnits = dr1["rangeunits"].ToString();
            this.Discount = (double)dr1["discount"];
            long iActive = (long)dr1["active"];
            // Any nonzero value counts as true; for example, a stored 2 loads as active.
            this.Active = (iActive == 0 ? false : true);
            this.Description = dr1["description"].ToString();
            this.DiscountGroup = dr1["discountgroup"].ToString();
            long iDeleted = (long)dr1["deleted"];
            Deleted = (iDeleted == 0 ? false : true);
            // Marks the object as backed by a stored row, as the save paths do after writing.
            ExistsInDatabase = true;
            return true;
        }

        public bool Reload()
        {
            return Load(this.PriceListDiscountID);
        }

        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();
            lock (typeof(DatabaseLocker))
            {
                // Rewrites every column except the ID, which is used only in the WHERE clause.
                string Scmd = "UPDATE pricelistdiscounts SET pricelistid=@pricelistid,rangemin=@rangemin,rangemax=@rangemax,rangeunits=@rangeunits,discount=@discount,active=@active,description=@description,discountgroup=@discountgroup,deleted=@deleted  WHERE pricelistdiscountid=@pricelistdiscountid;";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(Scmd, connection))
                    {
                        command.Parameters.AddWithValue("@pricelistdiscountid", PriceListDiscountID);
                        command.Parameters.AddWithValue("@pricelistid", PriceListID);
                        command.Parameters.AddWithValue("@rangemin", RangeMin);
                        command.Parameters.AddWithValue("@rangemax", RangeMax);
                        command.Parameters.AddWithValue("@rangeunits", RangeUnits);
                        command.Parameters.AddWithValue("@discount", Discount);
                        // Booleans are written as 0 or 1, so LoadFromDataRow's long cast reads
                        // them back.
                        long iActive = (this.Active == true ? 1 : 0);
                        command.Parameters.AddWithValue("@active", iActive);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@discountgroup", DiscountGroup);
                        long iDeleted = (Deleted == true ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", iDeleted);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
            }
        }

        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();
            lock (typeof(DatabaseLocker))
            {
                // A plain INSERT, unlike the INSERT OR REPLACE used by
                // PriceListDiscount_FastUpdate. SaveObject routes here only when its lookup found
                // no row with this ID.
                string Scmd = "INSERT INTO pricelistdiscounts (pricelistdiscountid,pricelistid,rangemin,rangemax,rangeunits,discount,active,description,discountgroup,deleted) VALUES (@pricelistdiscountid,@pricelistid,@rangemin,@rangemax,@rangeunits,@discount,@active,@description,@discountgroup,@deleted);";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(Scmd, connection))
                    {
                        command.Parameters.AddWithValue("@pricelistdiscountid", PriceListDiscountID);
                        command.Parameters.AddWithValue("@pricelistid", PriceListID);
                        command.Parameters.AddWithValue("@rangemin", RangeMin);
                        command.Parameters.AddWithValue("@rangemax", RangeMax);
                        command.Parameters.AddWithValue("@rangeunits", RangeUnits);
                        command.Parameters.AddWithValue("@discount", Discount);
                        long iActive = (this.Active == true ? 1 : 0);
                        command.Parameters.AddWithValue("@active", iActive);
                        command.Parameters.AddWithValue("@description", Description);
                        command.Parameters.AddWithValue("@discountgroup", DiscountGroup);
                        long iDeleted = (Deleted == true ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", iDeleted);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Resets every field to its default and marks the object as not stored.
        /// </summary>
        private void ClearObject()
        {
            this.PriceListDiscountID = System.Guid.Empty;
            this.PriceListID = System.Guid.Empty;
            this.RangeMin = 0.0;
            this.RangeMax = 0.0;
            this.RangeUnits = "";
            this.Discount = 0.0;
            this.Active = false;
            this.Description = "";
            this.DiscountGroup = "";
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }

        public void Delete()
        {
            // The parameterless form always records a deleted revision before the row is marked.
            Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            if (AddRevision)
                NewDeletedRevision();
            lock (typeof(DatabaseLocker))
            {
                // Soft delete: the row stays in the table and only its deleted flag becomes 1.
                string Scmd = "Update pricelistdiscounts set deleted=1 WHERE pricelistdiscountid=@pricelistdiscountid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(Scmd, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@pricelistdiscountid", PriceListDiscountID);
                        command.ExecuteNonQuery();
                        // The object is cleared after the UPDATE, so afterwards its ID is empty.
                        // Only Deleted is set back to true below.
                        ClearObject();
                    }
                    connection.Close();
                }
            }
            Deleted = true;
        }
    }
}
