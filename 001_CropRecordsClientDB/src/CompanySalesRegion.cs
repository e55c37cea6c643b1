/*
 * Maps one row of the companysalesregions SQLite table to an object that can be loaded, saved and
 * soft-deleted. Load fills the fields from the row with the given ID. Save checks whether a row
 * with that ID already exists and then runs either an UPDATE or an INSERT, and Delete only sets
 * the row's deleted flag to 1. Each database step opens its own connection inside a lock on
 * typeof(DatabaseLocker). Each write then reports Create, Update or Destroy to
 * DBInfo.CREventSource when one is set. The public Save() and Delete() record a revision first,
 * while Save(Revision) does not.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Company.CompanySalesRegions;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Both constructors call init() before setting DBInfo, so the table and object names are in
    /// place before any Load runs.
    /// </summary>
    public class CompanySalesRegion : BaseRow, ICompanySalesRegion, ICompanySalesRegionProperties
    {
        /// <summary>
        /// The row key is CompanySalesRegionID.
        /// </summary>
        public override Guid RowID()
        {
            return CompanySalesRegionID;
        }

        public Guid CompanySalesRegionID { get; set; } = Guid.Empty;

        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// Creates a new Company from DBInfo and CompanyID on every read rather than keeping one,
        /// so a changed CompanyID is picked up at once; assigning null leaves CompanyID unchanged.
        /// </summary>
        public Company Company
        {
            get
            {
                return new Company(DBInfo, CompanyID);                
            }
            set
            {
                if (value != null)
                {
                    this.CompanyID = value.CompanyID;
                }
            }
        }
        public string SalesRegionName { get; set; } = "";

        public string SalesRegionBoundary { get; set; } = "";

        public CompanySalesRegion(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads at once. If no row has that ID, the fields are cleared but the ID is kept, so a
        /// later Save inserts a new row under it.
        /// </summary>
        public CompanySalesRegion(DBInfo dbinfo, Guid CompanySalesRegionID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(CompanySalesRegionID);
        }

        private void init()
        {
            TableName = "companysalesregions";
            ObjectName = "companysalesregion";
        }

        public bool Reload()
        {
            return Load(CompanySalesRegionID);
        }

        /// <summary>
        /// Returns true only when a row was found and copied into the fields.
        /// </summary>
        public bool Load(Guid CompanySalesRegionIDToLoad)
        {
            bool success = false;
            // An empty ID skips the query and falls through to the failure branch, which clears
            // the object.
            if (CompanySalesRegionIDToLoad != Guid.Empty)
            {
                string sql = "SELECT * FROM companysalesregions WHERE companysalesregionid=@companysalesregionid";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@companysalesregionid", CompanySalesRegionIDToLoad);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    this.CompanySalesRegionID = CompanySalesRegionIDToLoad;
                                    // companyid is read as text and parsed, so a null column
                                    // (empty text) or a malformed value throws out of Load.
                                    this.CompanyID = new Guid(dr["companyid"].ToString());
                                    this.SalesRegionName = dr["salesregionname"].ToString();
                                    this.SalesRegionBoundary = dr["salesregionboundary"].ToString();
                                    // deleted must come back as an integer; 0 reads as false and
                                    // any other value as true, e.g. 1 or 2 both give Deleted =
                                    // true.
                                    var iDeleted = (long)dr["deleted"];
                                    this.Deleted = (iDeleted == 0) ? false : true;
                                    this.ExistsInDatabase = true;
                                    success = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            // ClearObject blanks every field including the ID, so the requested ID is put back
            // afterwards; ExistsInDatabase is left as it was.
            if (success == false)
            {
                ClearObject();
                this.CompanySalesRegionID = CompanySalesRegionIDToLoad;
            }

            return success;
        }

        private void ClearObject()
        {
            this.CompanySalesRegionID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            this.SalesRegionName = "";
            this.SalesRegionBoundary = "";
            this.Deleted = false;
        }

        /// <summary>
        /// Passes false so no new revision is recorded; the factories use this when applying a
        /// received revision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Local edits go through here and record a revision before the write.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // A new object gets a fresh GUID so the existence check below always has a key; an ID
            // kept by a failed Load is used as is.
            if (CompanySalesRegionID == Guid.Empty)
            {
                CompanySalesRegionID = Guid.NewGuid();
            }
            bool update = false;

            lock (typeof(DatabaseLocker))
            {
                // Only checks whether a row with this ID exists, deleted or not, to choose UPDATE
                // or INSERT; e.g. a soft-deleted row is updated, not inserted a second time.
                string sql = "Select companysalesregionid From companysalesregions WHERE companysalesregionid = @companysalesregionid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@companysalesregionid", CompanySalesRegionID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                update = true;
                            }
                        }
                    }
                    cn.Close();
                }
            }

            if (update)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Writes every column from the fields, including deleted, so saving with Deleted = true
        /// also soft-deletes the row.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE companysalesregions SET companyid=@companyid,salesregionname=@salesregionname,salesregionboundary=@salesregionboundary,deleted=@deleted WHERE companysalesregionid=@companysalesregionid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", this.CompanyID );
                        cmd.Parameters.AddWithValue("@salesregionname", this.SalesRegionName );
                        cmd.Parameters.AddWithValue("@salesregionboundary", this.SalesRegionBoundary );
                        cmd.Parameters.AddWithValue("@companysalesregionid", this.CompanySalesRegionID );
                        // The flag is stored as 1 or 0 as a long, matching the cast in Load.
                        var iDeleted = this.Deleted ? 1L : 0L;
                        cmd.Parameters.AddWithValue("@deleted", iDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }

                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanySalesRegion_Changed(this.CompanySalesRegionID, this.CompanyID, this.SalesRegionName, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Writes the same columns as UpdateSaved, but reports Create instead of Update.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO companysalesregions (companysalesregionid,deleted,companyid,salesregionname,salesregionboundary) VALUES (@companysalesregionid,@deleted,@companyid,@salesregionname,@salesregionboundary);";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", this.CompanyID );
                        cmd.Parameters.AddWithValue("@salesregionname", this.SalesRegionName );
                        cmd.Parameters.AddWithValue("@salesregionboundary", this.SalesRegionBoundary );
                        cmd.Parameters.AddWithValue("@companysalesregionid", this.CompanySalesRegionID );
                        var iDeleted = this.Deleted ? 1L : 0L;
                        cmd.Parameters.AddWithValue("@deleted", iDeleted);
                    
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }

                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CompanySalesRegion_Changed(this.CompanySalesRegionID, this.CompanyID, this.SalesRegionName, CREventTypeVerb.Create);
                }
            }
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Only sets deleted = 1 in the row; its other columns stay as they were, while the object
        /// in memory is cleared.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewDeletedRevision();
            }
            // The IDs are copied because ClearObject below blanks them before the Destroy event is
            // raised.
            var saveCompanySalesRegionID = CompanySalesRegionID;
            var saveCompanyID = CompanyID;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Update companysalesregions set deleted = 1 WHERE companysalesregionid=@companysalesregionid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@companysalesregionid", CompanySalesRegionID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    cn.Close();
                }

            }
            // Set after ClearObject, which resets Deleted to false.
            this.Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.CompanySalesRegion_Changed(saveCompanySalesRegionID, saveCompanyID, this.SalesRegionName, CREventTypeVerb.Destroy);
            }
        }
    }
}
