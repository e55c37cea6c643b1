/*
 * Keeps one product line of a field work order in the SQLite table fieldworkorderproducts. The
 * constructors set the table and object names and can load a row by id; Load copies a row into the
 * properties, or calls Clear when nothing is found. Save first checks whether the id exists, then
 * runs an UPDATE or an INSERT. Delete marks the row deleted instead of removing it. Every query
 * holds a lock on typeof(DatabaseLocker) and opens its own connection. After each write,
 * DBInfo.CREventSource, if set, is told of the change with the Create, Update or Destroy verb.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.IO;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models.Spraying;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderProduct : BaseRow, CropRecordsPCL.Models.IFieldWorkOrderProduct
    {
        #region Properties
        /// <summary>
        /// Gives the base class this row's key, so base members that call RowID work on
        /// FieldWorkOrderProductID.
        /// </summary>
        public override Guid RowID()
        {
            return FieldWorkOrderProductID;
        }

        public Guid FieldWorkOrderProductID { get; set; }

        public Guid FieldWorkOrderID { get; set; }

        public Guid HerbicideID { get; set; }

        /// <summary>
        /// Each get builds a new Herbicide from DBInfo and HerbicideID, so every read goes through
        /// that constructor again. The setter copies only the id; a null value leaves HerbicideID
        /// unchanged, and HerbicideName is not touched.
        /// </summary>
        public Herbicide Herbicide
        {
            get
            {
                return new Herbicide(DBInfo, HerbicideID);
            }
            set
            {
                if(value != null)
                {
                    this.HerbicideID = value.HerbicideID;
                }  
            }
        }

        /// <summary>
        /// Stored in the column "herbicide", not "herbicidename"; Load, UpdateSaved and InsertNew
        /// all use that column name.
        /// </summary>
        public string HerbicideName { get; set; }

        /// <summary>
        /// Held as text; CalculateTotals parses it, and a value that does not parse counts as 0.
        /// </summary>
        public string Rate { get; set; }

        public string RateType { get; set; }

        public string Notes { get; set; }

        public double TotalQuantityOfProduct { get; set; }

        public string TotalQuantityUnit { get; set; }

        public string HoursRainFast { get; set; }

        public string HerbicideGroup { get; set; }

        /// <summary>
        /// Clear sets this to the current UTC tick count, so a row cleared later gets a larger
        /// value than one cleared earlier.
        /// </summary>
        public long SortOrder { get; set; }

        #endregion

        #region Public Functions

        /// <summary>
        /// Nothing is loaded, so FieldWorkOrderProductID starts as Guid.Empty and the first Save
        /// gives it a new Guid. The string properties stay null until they are set.
        /// </summary>
        public FieldWorkOrderProduct(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// When no row matches, Load calls Clear, which sets FieldWorkOrderProductID back to
        /// Guid.Empty. Callers that need to keep the requested id must assign it again after
        /// construction.
        /// </summary>
        public FieldWorkOrderProduct(DBInfo dbinfo, Guid FieldWorkOrderProductID)
        {
            init();
            DBInfo = dbinfo;
            Load(FieldWorkOrderProductID);
        }

        /// <summary>
        /// TableName and ObjectName are base-class members; both constructors call this before
        /// DBInfo is assigned.
        /// </summary>
        private void init()
        {
            this.TableName = "fieldworkorderproducts";
            this.ObjectName = "fieldworkorderproduct";
        }

        /// <summary>
        /// Passes false, so no revision is created here; the sync factory builds its revision
        /// through ToDatabaseRevision before it calls this overload.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Local edits go through this overload, which creates a new revision before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// An empty id is replaced with a new Guid before the existence check, so a new row is
        /// inserted under that Guid. The lock is released after the SELECT, and UpdateSaved or
        /// InsertNew takes it again for the write.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (FieldWorkOrderProductID == Guid.Empty)
            {
                FieldWorkOrderProductID = Guid.NewGuid();
            }

            bool exists = false;

            // This is the same lock object that every database method in this class takes.
            lock (typeof(DatabaseLocker))
            {
                var q1 = "SELECT fieldworkorderproductid FROM fieldworkorderproducts WHERE fieldworkorderproductid=@fieldworkorderproductid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(q1, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@fieldworkorderproductid", FieldWorkOrderProductID);

                    // This call passes TimingLogger to the adapter, while Load passes null.
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            exists = true;
                        }
                    }

                    conn.Close();
                }
            }
    

            if (exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }

        }

        public bool Reload()
        {
            return Load(FieldWorkOrderProductID);
        }

        /// <summary>
        /// Returns true only when a row with this id is found. Guid.Empty skips the query, and both
        /// that case and a miss end in Clear. Only the first returned row is read.
        /// </summary>
        public bool Load(Guid FieldWorkOrderProductIDToLoad)
        {
            bool res = false;

            if (FieldWorkOrderProductIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string q1 = "SELECT * FROM fieldworkorderproducts WHERE fieldworkorderproductid=@fieldworkorderproductid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(q1, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldworkorderproductid", FieldWorkOrderProductIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];

                                    this.FieldWorkOrderProductID = FieldWorkOrderProductIDToLoad;
                                    // These direct casts expect the columns to come back as Guid,
                                    // double and long. A DBNull or any other type throws
                                    // InvalidCastException, which ends Load before res is set.
                                    this.FieldWorkOrderID = (Guid)row["fieldworkorderid"];
                                    this.HerbicideID = (Guid)row["herbicideid"];
                                    // DBNull.ToString() returns an empty string, so a null text
                                    // column loads as "".
                                    this.HerbicideName = row["herbicide"].ToString();
                                    this.Rate = row["rate"].ToString();
                                    this.RateType = row["ratetype"].ToString();
                                    this.Notes = row["notes"].ToString();
                                    this.TotalQuantityOfProduct = (double)row["totalquantityofproduct"];
                                    this.TotalQuantityUnit = row["totalquantityunit"].ToString();
                                    this.HoursRainFast = row["hoursrainfast"].ToString();
                                    this.HerbicideGroup = row["herbicidegroup"].ToString();
                                    this.SortOrder = (long)row["sortorder"];

                                    // Stored as an integer: any non-zero value loads as deleted.
                                    long LDel = (long)row["deleted"];
                                    Deleted = LDel != 0;

                                    res = true;

                                }
                            }
                        }

                        conn.Close();
                    }
                }
            }

            // A failed load leaves the object cleared rather than holding values from an earlier
            // load.
            if (res == false)
            {
                Clear();
            }

            return res;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// NewRevision runs before the lock is taken, so the revision exists before the row is
        /// written. The change event is raised while the lock is still held.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                var q2 = "UPDATE fieldworkorderproducts SET " +
                "fieldworkorderid=@fieldworkorderid," +
                "herbicideid=@herbicideid," +
                "herbicide=@herbicide," +
                "rate=@rate," +
                "ratetype=@ratetype," +
                "notes=@notes," +
                "totalquantityofproduct=@totalquantityofproduct," +
                "totalquantityunit=@totalquantityunit," +
                "hoursrainfast=@hoursrainfast," +
                "herbicidegroup=@herbicidegroup," +
                "sortorder=@sortorder," +
                "deleted=@deleted " +
                " WHERE fieldworkorderproductid=@fieldworkorderproductid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(q2, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        cmd.Parameters.AddWithValue("@herbicide", HerbicideName);
                        cmd.Parameters.AddWithValue("@rate", Rate);
                        cmd.Parameters.AddWithValue("@ratetype", RateType);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@totalquantityofproduct", TotalQuantityOfProduct);
                        cmd.Parameters.AddWithValue("@totalquantityunit", TotalQuantityUnit);
                        cmd.Parameters.AddWithValue("@hoursrainfast", HoursRainFast);
                        cmd.Parameters.AddWithValue("@herbicidegroup", HerbicideGroup);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        // Deleted is written as 1 or 0, the form Load reads back through its
                        // non-zero test.
                        long LDel = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", LDel);
                        cmd.Parameters.AddWithValue("@fieldworkorderproductid", FieldWorkOrderProductID);

                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                this.ExistsInDatabase = true;

                // Listeners receive the work order, herbicide and product ids together with the
                // Update verb.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldWorkOrderProduct_Changed(FieldWorkOrderID, HerbicideID, FieldWorkOrderProductID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Inserts with the same thirteen parameters as UpdateSaved, then sets ExistsInDatabase and
        /// raises the Create verb.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            System.DateTime D_now = System.DateTime.Now;
            System.DateTime D_utc = D_now.ToUniversalTime();

            lock (typeof(DatabaseLocker))
            {
                var q3 = "INSERT INTO fieldworkorderproducts (" +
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

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(q3, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        cmd.Parameters.AddWithValue("@herbicide", HerbicideName);
                        cmd.Parameters.AddWithValue("@rate", Rate);
                        cmd.Parameters.AddWithValue("@ratetype", RateType);
                        cmd.Parameters.AddWithValue("@notes", Notes);
                        cmd.Parameters.AddWithValue("@totalquantityofproduct", TotalQuantityOfProduct);
                        cmd.Parameters.AddWithValue("@totalquantityunit", TotalQuantityUnit);
                        cmd.Parameters.AddWithValue("@hoursrainfast", HoursRainFast);
                        cmd.Parameters.AddWithValue("@herbicidegroup", HerbicideGroup);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        long LDel = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", LDel);
                        cmd.Parameters.AddWithValue("@fieldworkorderproductid", FieldWorkOrderProductID);

                        cmd.ExecuteNonQuery();
                    }
                }
                this.ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldWorkOrderProduct_Changed(FieldWorkOrderID, HerbicideID, FieldWorkOrderProductID, CREventTypeVerb.Create);
                }
            }
        }
        
        /// <summary>
        /// Used after a failed Load and after Delete. SortOrder becomes UTC ticks rather than 0,
        /// and ExistsInDatabase becomes false.
        /// </summary>
        private void Clear()
        {
            this.FieldWorkOrderProductID = Guid.Empty;

            this.FieldWorkOrderID = Guid.Empty;

            this.HerbicideID = Guid.Empty;

            this.Rate = "";

            this.RateType = "";

            this.Notes = "";

            this.TotalQuantityOfProduct = 0;

            this.TotalQuantityUnit = "";

            this.HoursRainFast = "";

            this.HerbicideGroup = "";

            DateTime now = DateTime.Now;
            now = now.ToUniversalTime();
            this.SortOrder = now.Ticks;

            this.Deleted = false;

            ExistsInDatabase = false;
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Sets deleted=1 on the stored row, so the row stays in the table. The ids are copied
        /// before Clear empties them, because the Destroy event must still report them. Clear runs
        /// even if no row matched the id, and Deleted is set to true afterwards.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            Guid LFieldWorkOrderID = this.FieldWorkOrderID;
            Guid LHerbicideID = this.HerbicideID;
            Guid LFieldWorkOrderProductID = this.FieldWorkOrderProductID;

            lock (typeof(DatabaseLocker))
            {
                var q4 = "Update fieldworkorderproducts set deleted=1 WHERE fieldworkorderproductid=@fieldworkorderproductid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(q4, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@fieldworkorderproductid", FieldWorkOrderProductID);
                    cmd.ExecuteNonQuery();
                    Clear();

                    conn.Close();
                }
            }

            this.Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FieldWorkOrderProduct_Changed(LFieldWorkOrderID, LHerbicideID, LFieldWorkOrderProductID, CREventTypeVerb.Destroy);
            }
        }

        /// <summary>
        /// Example: Rate "2.5" becomes 2.5 per acre, which Spraying_Helper.GetTotalProduct combines
        /// with RateType and acres; a Rate of "abc" becomes 0. When the helper returns null, both
        /// totals keep their earlier values.
        /// </summary>
        public void CalculateTotals(double acres)
        {
            double amountPerAcre = 0;
            double.TryParse(Rate, out amountPerAcre);

            var totals = Spraying_Helper.GetTotalProduct(amountPerAcre, RateType, acres);
            if (totals != null)
            {
                this.TotalQuantityOfProduct = totals.TotalQuantityOfProduct;
                this.TotalQuantityUnit = totals.TotalQuantityUnit;
            }
        }

        #endregion
    }
}
