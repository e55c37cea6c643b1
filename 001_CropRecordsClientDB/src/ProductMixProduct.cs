/*
 * Maps one row of the SQLite productmixproducts table onto an object. It loads the row by ID,
 * saves it by update or insert, and deletes it by setting the deleted flag. Every database step
 * takes a lock on typeof(DatabaseLocker) and opens its own connection. Save first selects the ID
 * to choose between UpdateSaved and InsertNew, and the Save overloads decide whether a revision is
 * recorded first. After each write, if DBInfo.CREventSource is set, ProductMixProduct_Changed is
 * raised with the parent ProductMix's CompanyID.
 */
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    public partial class ProductMixProduct : BaseRow, IProductMixProduct
    {
        #region Row_Attributes
        /// <summary>
        /// The base row identifies this object by ProductMixProductID.
        /// </summary>
        public override Guid RowID()
        {
            return this.ProductMixProductID;
        }
        #region ProductMixProductID
        public Guid ProductMixProductID { get; set; }
        #endregion
        #region ProductMixID
        public Guid ProductMixID { get; set; }
        #endregion
        #region HerbicideID
        public Guid HerbicideID { get; set; }
        #endregion
        #region Herbicide
        public Herbicide Herbicide
        {
            set
            {
                // Assigning null is ignored and HerbicideID keeps its value. Only the ID is kept;
                // the herbicide's name is not copied into HerbicideName.
                if (value != null)
                {
                    this.HerbicideID = value.HerbicideID;
                }
            }
            get
            {
                // A new Herbicide is constructed from DBInfo and HerbicideID on every read, so
                // repeated reads do repeated work.
                return new Herbicide(this.DBInfo, this.HerbicideID);
            }
        }
        #endregion
        #region HerbicideName
        public string HerbicideName { get; set; }
        #endregion
        #region Rate
        public string Rate { get; set; }
        #endregion
        #region RateType
        public string RateType { get; set; }
        #endregion
        #region Notes
        public string Notes { get; set; }
        #endregion
        #region HoursRainFast
        public string HoursRainFast { get; set; }
        #endregion
        #region HerbicideGroup
        public string HerbicideGroup { get; set; }
        #endregion
        #region SortOrder
        public long SortOrder { get; set; }
        #endregion
        #region HerbicideNameAndRate
        public string HerbicideNameAndRate
        {
            get
            {
                string herbicideName = this.HerbicideName;
                // A linked herbicide's Name takes precedence over the stored HerbicideName. For
                // example, with HerbicideID empty, HerbicideName "A", Rate "2" and RateType "L"
                // the result is "A - 2 L".
                if (this.HerbicideID != Guid.Empty)
                {
                    herbicideName = this.Herbicide.Name;
                }
                return string.Format("{0} - {1} {2}", herbicideName, this.Rate, this.RateType);
            }
        }
        #endregion
        #endregion

        #region Initalization
        public ProductMixProduct(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo must be assigned before Load, because Load reads DBInfo.ConnectionString. If the
        /// ID is not found, the object is left cleared with ExistsInDatabase false.
        /// </summary>
        public ProductMixProduct(DBInfo dbinfo, Guid ProductMixProductID)
        {
            init();
            DBInfo = dbinfo;
            Load(ProductMixProductID);
        }

        /// <summary>
        /// Sets the table and object names used by the base row.
        /// </summary>
        private void init()
        {
            this.TableName = "productmixproducts";
            this.ObjectName = "productmixproduct";
        }
        #endregion

        #region Database Controls
        /// <summary>
        /// Used when the change came from a received revision: it passes false so no new revision
        /// is created. The revision argument itself is not read here.
        /// </summary>
        public void Save(Revision revision)
        {
            this.SaveObject(false);
        }
        /// <summary>
        /// A local save passes true, so UpdateSaved or InsertNew calls NewRevision before writing.
        /// </summary>
        public void Save()
        {
            this.SaveObject(true);
        }
        private void SaveObject(bool AddRevision)
        {
            // An empty ID marks a brand-new object. It gets a fresh Guid, so the select below
            // finds nothing and the row is inserted.
            if (this.ProductMixProductID == Guid.Empty)
            {
                this.ProductMixProductID = Guid.NewGuid();
            }
            bool bFoundRow = false;
            // Only the existence check runs under this lock. UpdateSaved and InsertNew take the
            // lock again for their own write.
            lock (typeof(DatabaseLocker))
            {
                String sSQLSelect = "SELECT productmixproductid FROM productmixproducts WHERE productmixproductid=@productmixproductid";
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmdSelect = new SQLiteCommand(sSQLSelect, sqlite_conn))
                    {
                        sqlite_conn.Open();
                        cmdSelect.Parameters.AddWithValue("@productmixproductid", this.ProductMixProductID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmdSelect, TimingLogger))
                        {
                            DataTable dtDownload = new DataTable();
                            adapter.Fill(dtDownload);
                            if (dtDownload != null)
                            {
                                if (dtDownload.Rows.Count > 0)
                                {
                                    bFoundRow = true;
                                }
                            }
                        }
                    }
                    sqlite_conn.Close();
                }
            }
            // Check if Exists in Database then Update
            if (bFoundRow)
            {
                this.UpdateSaved(AddRevision);
            }
            // Otherwise Insert
            else
            {
                this.InsertNew(AddRevision);
            }
        }
        public bool Reload()
        {
            return Load(this.ProductMixProductID);
        }
        /// <summary>
        /// Returns true only when a row was found. A Guid.Empty ID skips the query and is treated
        /// as not found.
        /// </summary>
        public bool Load(Guid ProductMixProductIDToLoad)
        {
            bool bReturn = false;
            if (ProductMixProductIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    String sSQL = "SELECT * FROM productmixproducts WHERE productmixproductid=@productmixproductid";
                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sSQL, sqlite_conn))
                        {
                            cmd.Parameters.AddWithValue("@productmixproductid", ProductMixProductIDToLoad);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dtDownload = new DataTable();
                                adapter.Fill(dtDownload);
                                if (dtDownload != null)
                                {
                                    if (dtDownload.Rows.Count > 0)
                                    {
                                        DataRow dr = dtDownload.Rows[0];
                                        // The ID is set only once a row exists. On a miss, Clear
                                        // leaves it as Guid.Empty.
                                        this.ProductMixProductID = ProductMixProductIDToLoad;
                                        this.ProductMixID = (Guid)dr["productmixid"];
                                        this.HerbicideID = (Guid)dr["herbicideid"];
                                        // Convert.ToString turns a DBNull column into an empty
                                        // string, so null text columns load as "".
                                        this.HerbicideName = Convert.ToString(dr["herbicide"]);
                                        this.Rate = Convert.ToString(dr["rate"]);
                                        this.RateType = Convert.ToString(dr["ratetype"]);
                                        this.Notes = Convert.ToString(dr["notes"]);
                                        this.HoursRainFast = Convert.ToString(dr["hoursrainfast"]);
                                        this.HerbicideGroup = Convert.ToString(dr["herbicidegroup"]);
                                        // sortorder and deleted are read as 64-bit integers, and
                                        // any non-zero deleted value means true.
                                        this.SortOrder = (long)dr["sortorder"];
                                        long lDelete = (long)dr["deleted"];
                                        this.Deleted = (lDelete != 0);
                                        bReturn = true;
                                    }
                                }
                            }
                        }
                        sqlite_conn.Close();
                    }
                }
            }
            // A failed or skipped load resets every field through Clear, so no values from a
            // previous row remain.
            if (!bReturn)
            {
                this.Clear();
            }
            return bReturn;
        }
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written.
            if (AddRevision)
            {
                this.NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sSQLUpdate = "UPDATE productmixproducts SET productmixid=@productmixid,herbicideid=@herbicideid,herbicide=@herbicide,rate=@rate,ratetype=@ratetype,notes=@notes,hoursrainfast=@hoursrainfast,herbicidegroup=@herbicidegroup,sortorder=@sortorder,deleted=@deleted  WHERE productmixproductid=@productmixproductid;";

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    sqlite_conn.Open();
                    using (SQLiteCommand cCommand = new SQLiteCommand(sSQLUpdate, sqlite_conn))
                    {
                        cCommand.Parameters.AddWithValue("@productmixid", this.ProductMixID);
                        cCommand.Parameters.AddWithValue("@herbicideid", this.HerbicideID);
                        cCommand.Parameters.AddWithValue("@herbicide", this.HerbicideName);
                        cCommand.Parameters.AddWithValue("@rate", this.Rate);
                        cCommand.Parameters.AddWithValue("@ratetype", this.RateType);
                        cCommand.Parameters.AddWithValue("@notes", this.Notes);
                        cCommand.Parameters.AddWithValue("@hoursrainfast", this.HoursRainFast);
                        cCommand.Parameters.AddWithValue("@herbicidegroup", this.HerbicideGroup);
                        cCommand.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        // deleted is stored as 1 or 0.
                        long lDelete = (this.Deleted ? 1 : 0);
                        cCommand.Parameters.AddWithValue("@deleted", lDelete);
                        cCommand.Parameters.AddWithValue("@productmixproductid", this.ProductMixProductID);
                        cCommand.ExecuteNonQuery();
                    }
                    sqlite_conn.Close();
                }

                // From here on the object is known to have a database row.
                this.ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    // The parent ProductMix is loaded only to supply CompanyID for the event. If
                    // ProductMixID has no row, whatever CompanyID that object holds is what gets
                    // passed.
                    ProductMix objProductMix = new ProductMix(this.DBInfo, this.ProductMixID);
                    this.DBInfo.CREventSource.ProductMixProduct_Changed(this.ProductMixProductID, this.ProductMixID, this.HerbicideID, objProductMix.CompanyID, CREventTypeVerb.Update);
                }
            }
        }
        /// <summary>
        /// Same column set and event flow as UpdateSaved, but it inserts and raises the event with
        /// CREventTypeVerb.Create.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewRevision();
            }
            DateTime now = DateTime.Now.ToUniversalTime();
            lock (typeof(DatabaseLocker))
            {
                string sSQLInsert = "INSERT INTO productmixproducts (productmixproductid,productmixid,herbicideid,herbicide,rate,ratetype,notes,hoursrainfast,herbicidegroup,sortorder,deleted) VALUES (@productmixproductid,@productmixid,@herbicideid,@herbicide,@rate,@ratetype,@notes,@hoursrainfast,@herbicidegroup,@sortorder,@deleted);";

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    sqlite_conn.Open();
                    using (SQLiteCommand cCommand = new SQLiteCommand(sSQLInsert, sqlite_conn))
                    {
                        cCommand.Parameters.AddWithValue("@productmixid", this.ProductMixID);
                        cCommand.Parameters.AddWithValue("@herbicideid", this.HerbicideID);
                        cCommand.Parameters.AddWithValue("@herbicide", this.HerbicideName);
                        cCommand.Parameters.AddWithValue("@rate", this.Rate);
                        cCommand.Parameters.AddWithValue("@ratetype", this.RateType);
                        cCommand.Parameters.AddWithValue("@notes", this.Notes);
                        cCommand.Parameters.AddWithValue("@hoursrainfast", this.HoursRainFast);
                        cCommand.Parameters.AddWithValue("@herbicidegroup", this.HerbicideGroup);
                        cCommand.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        long lDelete = (this.Deleted ? 1 : 0);
                        cCommand.Parameters.AddWithValue("@deleted", lDelete);
                        cCommand.Parameters.AddWithValue("@productmixproductid", this.ProductMixProductID);
                        cCommand.ExecuteNonQuery();
                    }
                    sqlite_conn.Close();
                }

                this.ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    ProductMix objProductMix = new ProductMix(this.DBInfo, this.ProductMixID);
                    this.DBInfo.CREventSource.ProductMixProduct_Changed(this.ProductMixProductID, this.ProductMixID, this.HerbicideID, objProductMix.CompanyID, CREventTypeVerb.Create);
                }
            }
        }
        /// <summary>
        /// Resets the object to an unsaved state with empty IDs and empty text fields.
        /// </summary>
        private void Clear()
        {
            this.ProductMixProductID = Guid.Empty;
            this.ProductMixID = Guid.Empty;
            this.HerbicideID = Guid.Empty;
            this.Rate = "";
            this.RateType = "";
            this.Notes = "";
            this.HoursRainFast = "";
            this.HerbicideGroup = "";
            DateTime now = DateTime.Now;
            now = now.ToUniversalTime();
            // A cleared object gets a SortOrder equal to the current UTC time in ticks, so each
            // newly created item has a larger value than earlier ones.
            this.SortOrder = now.Ticks;
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }
        /// <summary>
        /// Deleting through this overload always records a deletion revision first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }
            // The IDs and the parent's CompanyID are captured before the update, because Clear
            // below empties them while the Destroy event still needs them.
            Guid productmixid = this.ProductMixID;
            Guid herbicideid = this.HerbicideID;
            Guid productmixproductid = this.ProductMixProductID;
            ProductMix objProductMix = new ProductMix(this.DBInfo, this.ProductMixID);
            Guid companyid = objProductMix.CompanyID;
            lock (typeof(DatabaseLocker))
            {
                // The row is kept and only flagged as deleted, so Load still finds it and reports
                // Deleted as true.
                string sSQLUpdate = "Update productmixproducts set deleted=1 WHERE productmixproductid=@productmixproductid";
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cCommand = new SQLiteCommand(sSQLUpdate, sqlite_conn))
                    {
                        sqlite_conn.Open();
                        cCommand.Parameters.AddWithValue("@productmixproductid", this.ProductMixProductID);
                        cCommand.ExecuteNonQuery();
                        // Clear runs after ExecuteNonQuery, because the query's parameter was read
                        // from ProductMixProductID, which Clear resets.
                        this.Clear();
                    }
                    sqlite_conn.Close();
                }
            }
            // Clear set Deleted to false, so the flag is set back to true here after the reset.
            this.Deleted = true;
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.ProductMixProduct_Changed(productmixproductid, productmixid, herbicideid, companyid, CREventTypeVerb.Destroy);
            }
        }
        #endregion
    }
}
