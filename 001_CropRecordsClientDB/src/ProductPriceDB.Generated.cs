/*
 * Persists a ProductPrice row in the SQLite table productprices and loads it back. Each query
 * opens its own connection inside a lock on the DatabaseLocker type. Saving first checks whether
 * the ID already exists and then runs an UPDATE or an INSERT. Either can generate a local revision
 * first, and both notify the DBInfo event source afterwards. Deletion is a soft delete that sets
 * the deleted flag and clears the in-memory object. Dates are stored as UTC tick counts and
 * booleans as 0/1 integers.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data;

namespace CropRecordsClientDB
{
    public partial class ProductPrice : BaseRow, IBaseRow
    {
        /// <summary>
        /// Both DBInfo constructors call this first, so table and object names are set before any
        /// load or save.
        /// </summary>
        private void init()
        {
            TableName = "productprices";
            ObjectName = "productprice";
        }

        public ProductPrice(DBInfo dbinfo)
        {
            // This is where we put for the default values on the object.
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads immediately. If no row matches, or the ID is empty, Load clears the object,
        /// leaving an empty ID and today's default dates.
        /// </summary>
        public ProductPrice(DBInfo dbinfo, Guid ProductPriceID)
        {
            // This is where we put for the default values on the object.
            init();
            this.DBInfo = dbinfo;
            Load(ProductPriceID);
        }

        /// <summary>
        /// Saves all changes to database generating a revision works for update or insert
        /// </summary>
        public void Save(Revision revision)
        {
            // Used when applying a received revision: AddRevision is false, so NewRevision is not
            // called and no further revision is generated.
            SaveObject(false);
        }
        public void Save()
        {
            // For local edits: SaveObject(true) makes UpdateSaved or InsertNew call NewRevision
            // before writing.
            SaveObject(true);
        }

        /// <summary>
        /// An empty ID gets a fresh GUID first, so a new object inserts under a generated key. The
        /// existence check and the write each take the lock separately, and the lock is released
        /// between them.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (_ProductPriceID == Guid.Empty)
            {
                _ProductPriceID = Guid.NewGuid();
            }
            bool b_InDB = false;
            lock (typeof(DatabaseLocker))    // Lock.
            {
                string q1 = "SELECT productpriceid FROM productprices WHERE productpriceid=@productpriceid";
                using (SQLiteConnection dbcon = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(q1, dbcon))
                    {
                        dbcon.Open();
                        command.Parameters.AddWithValue("@productpriceid", this._ProductPriceID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // It already exists so we should update it.
                                b_InDB = true;
                            }
                        }
                    }
                    dbcon.Close();
                }
            }
            // Any row with this ID counts as existing, including a soft-deleted one, so saving
            // that ID updates the row in place.
            if (b_InDB)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// Loads Object From Database
        /// </summary>
        /// <param name="ProductPriceIDToLoad"></param>
        public bool Load(Guid ProductPriceIDToLoad)
        {
            // Stays false when the ID is empty, because the query is skipped, and when no row has
            // that ID. Both cases end in ClearObject and return false.
            bool Ob_Loaded = false;
            if (ProductPriceIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))    // Lock.
                {

                    // The query has no filter on deleted, so soft-deleted rows load too, with
                    // Deleted set to true.
                    string q1 = "SELECT * FROM productprices WHERE productpriceid=@productpriceid";
                    using (SQLiteConnection dbcon = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand command = new SQLiteCommand(q1, dbcon))
                        {
                            command.Parameters.AddWithValue("@productpriceid", ProductPriceIDToLoad);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // productpriceid is the lookup key, and only the first
                                    // returned row is read.
                                    DataRow dr1 = dt.Rows[0];
                                    Ob_Loaded = this.LoadFromDataRow(dr1);
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }
            }
            if (Ob_Loaded == false)
            {
                ClearObject();
            }
            return Ob_Loaded;
        }

        /// <summary>
        /// Load the Values from the Database Row
        /// </summary>
        /// <param name="dr1"></param>
        public bool LoadFromDataRow(DataRow dr1)
        {
            // Each cast expects the stored type exactly, so a DBNull or a different storage type
            // in a cast column throws InvalidCastException instead of defaulting. Text columns go
            // through ToString, so a DBNull there reads as an empty string.
            this._ProductPriceID = (Guid)(dr1["productpriceid"]);
            this._ProductID = (Guid)(dr1["productid"]);
            this.PriceUnit = dr1["priceunit"].ToString();
            this._Description = dr1["description"].ToString();
            this._Price = (Double)dr1["price"];
            // Dates are stored as Int64 ticks and rebuilt as UTC. The 2100-01-01 no-end value, for
            // example, round-trips through its tick count unchanged.
            this._DateFrom = new DateTime((Int64)dr1["datefrom"], DateTimeKind.Utc);
            this._DateTo = new DateTime((Int64)dr1["dateto"], DateTimeKind.Utc);
            this._DateFromMode = dr1["datefrommode"].ToString();
            this._DateToMode = dr1["datetomode"].ToString();
            this._Discount = (Double)dr1["discount"];
            this._ListPrice = (Double)dr1["listprice"];
            this._ProductCategory = dr1["productcategory"].ToString();
            Int64 CalculatePriceint = (Int64)dr1["calculateprice"];
            // Any non-zero integer reads as true; the writes below store only 1 or 0.
            this._CalculatePrice = (CalculatePriceint != 0);
            this._PriceListID = (Guid)(dr1["pricelistid"]);
            this.productGroup = dr1["productgroup"].ToString();
            Int64 deletedint = (Int64)dr1["deleted"];
            this.Deleted = (deletedint != 0);

            // Returns true whenever no cast fails; ExistsInDatabase marks the object as backed by
            // a stored row.
            this.ExistsInDatabase = true;
            return true;
        }
        /// <summary>
        /// Reloads the loaded account from database.
        /// </summary>
        public bool Reload()
        {
            // Uses the in-memory ID. After ClearObject or Delete that ID is empty, so Reload
            // returns false and clears the object again.
            return this.Load(_ProductPriceID);
        }

        /// <summary>
        /// When AddRevision is true, NewRevision runs first and outside the lock, and only then is
        /// the UPDATE issued.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // so update happens
            if (AddRevision)
            {
                this.NewRevision();
            }
            lock (typeof(DatabaseLocker))    // Lock.
            {
                // Every column is rewritten, so fields never loaded or set are saved with their
                // current in-memory values.
                string q1 = "UPDATE productprices SET productid=@productid,priceunit=@priceunit,description=@description,price=@price,datefrom=@datefrom,dateto=@dateto,datefrommode=@datefrommode,datetomode=@datetomode,discount=@discount,listprice=@listprice,productcategory=@productcategory,calculateprice=@calculateprice,pricelistid=@pricelistid,productgroup=@productgroup,deleted=@deleted  WHERE productpriceid=@productpriceid;";
                using (SQLiteConnection dbcon = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand command = new SQLiteCommand(q1, dbcon))
                    {
                        command.Parameters.AddWithValue("@productpriceid", this._ProductPriceID);
                        command.Parameters.AddWithValue("@productid", this._ProductID);
                        command.Parameters.AddWithValue("@priceunit", this.PriceUnit);
                        command.Parameters.AddWithValue("@description", this._Description);
                        command.Parameters.AddWithValue("@price", this._Price);
                        // Ticks are written as-is. DateTimeKind is not stored, and LoadFromDataRow
                        // reapplies UTC when reading.
                        command.Parameters.AddWithValue("@datefrom", this._DateFrom.Ticks);
                        command.Parameters.AddWithValue("@dateto", this._DateTo.Ticks);
                        command.Parameters.AddWithValue("@datefrommode", this._DateFromMode);
                        command.Parameters.AddWithValue("@datetomode", this._DateToMode);
                        command.Parameters.AddWithValue("@discount", this._Discount);
                        command.Parameters.AddWithValue("@listprice", this._ListPrice);
                        command.Parameters.AddWithValue("@productcategory", this._ProductCategory);
                        Int64 CalculatePriceint = this._CalculatePrice ? 1 : 0;
                        command.Parameters.AddWithValue("@calculateprice", CalculatePriceint);
                        command.Parameters.AddWithValue("@pricelistid", this._PriceListID);
                        command.Parameters.AddWithValue("@productgroup", this.productGroup);
                        Int64 deletedint = this.Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deletedint);

                        command.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                this.ExistsInDatabase = true;
                // Inform Event Bridge of Update
                if (DBInfo.CREventSource != null)
                {
                    // Fires only after ExecuteNonQuery returns, while the lock is still held,
                    // carrying the row and product IDs with the Update verb. It is skipped when
                    // DBInfo has no event source.
                    DBInfo.CREventSource.ProductPrice_Changed(_ProductPriceID, _ProductID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Same sequence as UpdateSaved, but runs an INSERT of all sixteen columns and raises a
        /// Create event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            // so insert happens
            if (AddRevision)
            {
                this.NewRevision();
            }
            lock (typeof(DatabaseLocker))    // Lock.
            {
                string q1 = "INSERT INTO productprices (productpriceid,productid,priceunit,description,price,datefrom,dateto,datefrommode,datetomode,discount,listprice,productcategory,calculateprice,pricelistid,productgroup,deleted) VALUES (@productpriceid,@productid,@priceunit,@description,@price,@datefrom,@dateto,@datefrommode,@datetomode,@discount,@listprice,@productcategory,@calculateprice,@pricelistid,@productgroup,@deleted);";
                using (SQLiteConnection dbcon = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand command = new SQLiteCommand(q1, dbcon))
                    {
                        command.Parameters.AddWithValue("@productpriceid", this._ProductPriceID);
                        command.Parameters.AddWithValue("@productid", this._ProductID);
                        command.Parameters.AddWithValue("@priceunit", this.PriceUnit);
                        command.Parameters.AddWithValue("@description", this._Description);
                        command.Parameters.AddWithValue("@price", this._Price);
                        command.Parameters.AddWithValue("@datefrom", this._DateFrom.Ticks);
                        command.Parameters.AddWithValue("@dateto", this._DateTo.Ticks);
                        command.Parameters.AddWithValue("@datefrommode", this._DateFromMode);
                        command.Parameters.AddWithValue("@datetomode", this._DateToMode);
                        command.Parameters.AddWithValue("@discount", this._Discount);
                        command.Parameters.AddWithValue("@listprice", this._ListPrice);
                        command.Parameters.AddWithValue("@productcategory", this._ProductCategory);
                        Int64 CalculatePriceint = this._CalculatePrice ? 1 : 0;
                        command.Parameters.AddWithValue("@calculateprice", CalculatePriceint);
                        command.Parameters.AddWithValue("@pricelistid", this._PriceListID);
                        command.Parameters.AddWithValue("@productgroup", this.productGroup);
                        Int64 deletedint = this.Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deletedint);

                        command.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                this.ExistsInDatabase = true;
                // Inform Event Bridge of Update
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.ProductPrice_Changed(_ProductPriceID, _ProductID, CREventTypeVerb.Create);
                }
            }
        }
        /// <summary>
        /// Resets to the values used when nothing is loaded: empty IDs and text, zero amounts,
        /// CalculatePrice true, Deleted false and no stored row.
        /// </summary>
        private void ClearObject()
        {
            this._ProductPriceID = Guid.Empty;
            this._ProductID = Guid.Empty;
            this.PriceUnit = "";
            this._Description = "";
            this._Price = 0;
            DateTime n = DateTime.Now;
            // The date parts come from the local clock but are labelled UTC, so on any local day D
            // the range runs from D 00:00:00 to D 23:59:59.
            this._DateFrom = new DateTime(n.Year, n.Month, n.Day, 0, 0, 0, DateTimeKind.Utc);
            this._DateTo = new DateTime(n.Year, n.Month, n.Day, 23, 59, 59, DateTimeKind.Utc);
            this._DateFromMode = "";
            this._DateToMode = "";
            this._PriceListID = Guid.Empty;
            this._Discount = 0;
            this._ListPrice = 0;
            this._ProductCategory = "";
            this._CalculatePrice = true;
            this.productGroup = "";
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }
        /// <summary>
        /// Deletes the PoolObject from the database and Generates a Revision
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Deletes the PoolObject from the database with an option to not create a revision.
        /// </summary>
        /// <param name="AddRevision"></param>
        public void Delete(bool AddRevision)
        {
            // Soft delete: the row stays and only its deleted flag is set to 1. When AddRevision
            // is true, NewDeletedRevision runs before the update.
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }
            // ClearObject below empties these fields, so the IDs are captured first for the
            // Destroy event.
            Guid preProductPriceID = _ProductPriceID;
            Guid preProductID = _ProductID;
            lock (typeof(DatabaseLocker))    // Lock.
            {
                string q1 = "Update productprices set deleted=1 WHERE productpriceid=@productpriceid";
                using (SQLiteConnection dbcon = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(q1, dbcon))
                    {
                        dbcon.Open();
                        command.Parameters.AddWithValue("@productpriceid", this._ProductPriceID);
                        command.ExecuteNonQuery();
                        ClearObject();
                    }
                    dbcon.Close();
                }
            }
            // Set after ClearObject, which resets Deleted to false, so the object ends up both
            // cleared and flagged as deleted.
            this.Deleted = true;
            // Inform Event Bridge of Destroy
            if (DBInfo.CREventSource != null)
            {
                // Raised outside the lock, unlike the update and create events, and uses the IDs
                // captured before clearing.
                DBInfo.CREventSource.ProductPrice_Changed(preProductPriceID, preProductID, CREventTypeVerb.Destroy);
            }
        }
    }
}
