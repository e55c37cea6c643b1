/*
 * Maps one row of the pricelists SQLite table to an object and back. A constructor given an ID
 * calls Load, which reads the row into the properties through LoadFromDataRow. When no row is
 * found, Load resets the properties to defaults but keeps the requested ID. Save goes through
 * SaveObject, which assigns an ID if needed, checks whether the row exists and then runs
 * UpdateSaved or InsertNew. Delete only sets the row's deleted flag. Load, SaveObject and the
 * write methods each hold a lock on the DatabaseLocker type, and every write raises
 * PriceList_Changed when the DBInfo has an event source.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Logging;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class PriceList : BaseRow, IPriceList, IPriceListProperties
    {
        /// <summary>
        /// Identifies the row as its PriceListID, which stays Guid.Empty until one is loaded, set,
        /// or assigned by the first save.
        /// </summary>
        public override Guid RowID()
        {
            return PriceListID;
        }

        /// <summary>
        /// Both constructors run this before setting DBInfo or loading.
        /// </summary>
        private void init()
        {
            this.TableName = "pricelists";
            this.ObjectName = "pricelist";
        }

        public PriceList(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads straight away; if the ID has no row, the object holds defaults under this ID, so a
        /// later Save inserts a new row with it.
        /// </summary>
        public PriceList(DBInfo dbinfo, Guid PriceListID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(PriceListID);
        }

        public bool Reload()
        {
            return Load(PriceListID);
        }
        /// <summary>
        /// Returns true only when a row with this ID was read. With Guid.Empty no query runs, the
        /// result is false and the object is cleared, which leaves PriceListID empty so a later
        /// save generates a fresh ID.
        /// </summary>
        public bool Load(Guid PriceListIDToLoad)
        {
            var ret = false;
            if (PriceListIDToLoad != Guid.Empty)
            {
                
                // Locks on the DatabaseLocker type object for the whole query, the same lock the
                // save and delete paths take, so these calls in this process run one at a time.
                lock (typeof(DatabaseLocker))
                {
                    var sql = "SELECT * FROM pricelists WHERE pricelistid=@pricelistid";
                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@pricelistid", PriceListIDToLoad);
                            using (var da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                using (var ds = new DataTable())
                                {
                                    da.Fill(ds);
                                    // Only the first returned row is read; an empty result leaves
                                    // ret false.
                                    if ((ds != null) && (ds.Rows.Count > 0))
                                    {
                                        var dr = ds.Rows[0];
                                        ret = LoadFromDataRow(dr);
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // On any miss, every field is cleared to its default and then the requested ID is
            // restored, so Reload and Save keep targeting the same row.
            if (ret==false)
            {
                ClearObject();
                PriceListID = PriceListIDToLoad;
            }
            return ret;
        }

        /// <summary>
        /// Copies one pricelists row into the properties and marks the object as present in the
        /// database. It returns true whenever it finishes; a missing column or an unexpected type
        /// throws instead.
        /// </summary>
        public Boolean LoadFromDataRow(DataRow dr1)
        {
            PriceListID = (Guid)dr1["pricelistid"];

            // ownerid is turned into text and then into a new Guid, so a value whose text is not a
            // GUID throws FormatException.
            OwnerID = new Guid(dr1["ownerid"].ToString());

            Description = dr1["description"].ToString();
            OwnerType = dr1["ownertype"].ToString();


            // SQLite returns integer columns as Int64 and any nonzero value maps to true, so 1 or
            // 2 both give true and 0 gives false.
            Int64 UpdateVar_1 = (Int64)dr1["defaultpricelist"];
            DefaultPriceList = (UpdateVar_1 != 0);

            Int64 UpdateVar_2 = (Int64)dr1["active"];
            Active = (UpdateVar_2 != 0);

            Int64 UpdateVar_3 = (Int64)dr1["deleted"];
            Deleted = (UpdateVar_3 != 0);

            PriceListType = dr1["pricelisttype"].ToString();


            ExistsInDatabase = true;
            return true;

        }

        /// <summary>
        /// Resets every persisted field. Active goes back to true, matching its initializer, while
        /// the other fields become empty or false.
        /// </summary>
        private void ClearObject()
        {
            PriceListID = Guid.Empty;
            OwnerID = Guid.Empty;
            Description = "";
            OwnerType = "";
            DefaultPriceList = false;
            Active = true;
            PriceListType = "";
            Deleted = false;
        }

        
        /// <summary>
        /// Each get builds a new Company from the database using OwnerID, and returns null unless
        /// OwnerType is exactly "Company". Assigning null leaves the owner unchanged, while a
        /// non-null value switches the owner to that company.
        /// </summary>
        public Company Company
        {
            get
            {
                if (this.OwnerType == "Company")
                {
                    return new Company(this.DBInfo, this.OwnerID);
                }
                else return null;

            }
            set
            {
                if (value != null)
                {
                    this.OwnerID = value.CompanyID;
                    this.OwnerType = "Company";
                }
            }
        }


        /// <summary>
        /// Follows the same pattern as Company, for farm owners: each get builds a new
        /// Farm_Desktop, the result is null when OwnerType is not "Farm", and a null assignment is
        /// ignored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Farm_Desktop Farm
        {
            get
            {
                if (this.OwnerType == "Farm")
                {
                    return new Farm_Desktop(this.DBInfo, this.OwnerID);
                }
                else return null;

            }
            set
            {
                if (value != null)
                {
                    this.OwnerID = value.FarmID;
                    this.OwnerType = "Farm";
                }
            }
        }

        /// <summary>
        /// Reads the name through Farm or Company, so each call loads the owner. An unknown or
        /// empty OwnerType gives an empty string.
        /// </summary>
        public string OwnerName
        {
            get
            {
                switch (this.OwnerType)
                {
                    case "Farm":
                        return this.Farm.FarmName;
                    case "Company":
                        return this.Company.CompanyName;
                    default:
                        return "";
                        
                }
            }
        }

        public bool DefaultPriceList
        {
            get;
            set;
        }

        public Guid PriceListID
        {
            get;
            set;
        } = Guid.Empty;

        public Guid OwnerID
        {
            get;
            set;
        } = Guid.Empty;

        public string Description
        {
            get;
            set;
        } = "";

        public string OwnerType
        {
            get;
            set;
        } = "";



        public bool Active
        {
            get;
            set;
        } = true;


        public string PriceListType
        {
            get;
            set;
        } = "";


        /// <summary>
        /// Writes the row without calling NewRevision, whereas Save() calls it first.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Picks UPDATE or INSERT by first querying for the ID. An empty ID is replaced with a new
        /// Guid before the check, so a fresh object goes down the insert path.
        /// </summary>
        private void SaveObject(Boolean AddRevision)
        {

            if (this.PriceListID == Guid.Empty)
            {
                this.PriceListID = Guid.NewGuid();
            }

            var ExistsInDB = false;

            lock (typeof(DatabaseLocker))
            {
                var sql = "Select pricelistid From pricelists WHERE pricelistid = @pricelistid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (var cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@pricelistid", PriceListID);
                    using (var da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                    {
                        using (var ds = new DataTable())
                        {
                            da.Fill(ds);
                            if ((ds != null) && (ds.Rows.Count > 0))
                            {
                                ExistsInDB = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }

            if (ExistsInDB)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// NewRevision runs before the UPDATE when requested. After the write the object is marked
        /// as existing, and listeners get an Update event carrying the price list and owner IDs.
        /// </summary>
        private void UpdateSaved(Boolean AddRevision)
        {
            if (AddRevision) NewRevision();

            lock (typeof(DatabaseLocker))
            { 
                var sql = "UPDATE pricelists SET ownerid=@ownerid,description=@description,ownertype=@ownertype,defaultpricelist=@defaultpricelist,active=@active,pricelisttype=@pricelisttype,deleted=@deleted WHERE pricelistid=@pricelistid;";

                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@ownerid", OwnerID);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@ownertype", OwnerType);
                        // Booleans are stored as 0 or 1, the form that LoadFromDataRow reads back
                        // with its nonzero test.
                        var UpdateVar_1 = DefaultPriceList ? 1 : 0;
                        cmd.Parameters.AddWithValue("@defaultpricelist", UpdateVar_1);
                        var UpdateVar_2 = Active ? 1 : 0;
                        cmd.Parameters.AddWithValue("@active", UpdateVar_2);
                        cmd.Parameters.AddWithValue("@pricelisttype", PriceListType);

                        cmd.Parameters.AddWithValue("@pricelistid", PriceListID);
                        var UpdateVar_3 = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", UpdateVar_3);


                       cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null) this.DBInfo.CREventSource.PriceList_Changed(PriceListID, OwnerID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// Mirrors UpdateSaved with an INSERT and a Create event. All eight columns are written, so
        /// the new row is complete from the start.
        /// </summary>
        private void InsertNew(Boolean AddRevision)
        {
            if (AddRevision) NewRevision();

            lock (typeof(DatabaseLocker))
            { 
                var sql = "INSERT INTO pricelists (pricelistid,deleted,ownerid,description,ownertype,defaultpricelist,active,pricelisttype) VALUES (@pricelistid,@deleted,@ownerid,@description,@ownertype,@defaultpricelist,@active,@pricelisttype);";

                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@ownerid", OwnerID);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@ownertype", OwnerType);
                        var UpdateVar_1 = DefaultPriceList ? 1 : 0;
                        cmd.Parameters.AddWithValue("@defaultpricelist", UpdateVar_1);
                        var UpdateVar_2 = Active ? 1 : 0;
                        cmd.Parameters.AddWithValue("@active", UpdateVar_2);

                        cmd.Parameters.AddWithValue("@pricelistid", PriceListID);
                        cmd.Parameters.AddWithValue("@pricelisttype", PriceListType);
                        var UpdateVar_3 = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", UpdateVar_3);


                       cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null) this.DBInfo.CREventSource.PriceList_Changed(PriceListID, OwnerID, CREventTypeVerb.Create);
            }
        }

        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays and only its deleted column is set to 1. NewDeletedRevision
        /// runs first when AddRevision is true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) NewDeletedRevision();

            // The IDs are captured before ClearObject wipes the fields, so the Destroy event still
            // carries the real values.
            var PriceListIDBeforeDel = PriceListID;
            var OwnerIDBeforeDel = OwnerID;

            lock (typeof(DatabaseLocker))
            { 
                var sql = "Update pricelists set deleted = 1 WHERE pricelistid=@pricelistid";

                using (var conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@pricelistid", PriceListID);
                        cmd.ExecuteNonQuery();
                        // Clearing the object leaves PriceListID as Guid.Empty, so a later Save on
                        // this instance inserts a new row instead of touching the deleted one.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // This is set after ClearObject, which resets Deleted to false, so the instance ends
            // up reporting itself as deleted.
            Deleted = true;
            if (this.DBInfo.CREventSource != null) this.DBInfo.CREventSource.PriceList_Changed(PriceListIDBeforeDel, OwnerIDBeforeDel, CREventTypeVerb.Destroy);
        }

    }
}
