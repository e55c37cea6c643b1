/*
 * Active-record class for one row of the cropplantingyields table: a yield measurement for a
 * planting and one of its varieties. The constructor that takes an ID calls Load. Load reads the
 * row under the shared DatabaseLocker lock and either fills the properties or resets them while
 * keeping the requested ID. Save checks whether the ID exists and then runs UpdateSaved or
 * InsertNew, recording a revision first unless it was called as Save(Revision). Delete only flags
 * the row, and the navigation properties build new related objects from the stored IDs on each
 * access.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class CropPlantingYield : BaseRow, ICropPlantingYield
    {

        public override Guid RowID()
        {
            return CropPlantingYieldID;
        }


        /// <summary>
        /// Each get builds a new CropPlanting from DBInfo and the stored ID; the attribute hides it
        /// from the debugger so inspecting a yield does not build it, and assigning null leaves
        /// CropPlantingID unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropPlanting CropPlanting { get => new CropPlanting(DBInfo, CropPlantingID) ; set { if (value != null) { CropPlantingID = value.CropPlantingID; } } }

        /// <summary>
        /// Interface-typed view of the same CropPlantingID; this property and the one above read
        /// and write one shared value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICropPlanting? ICropPlanting { get => new CropPlanting(DBInfo, CropPlantingID); set { if (value != null) { CropPlantingID = value.CropPlantingID; } } }

        /// <summary>
        /// Same pattern for the variety: a new object on each get, null assignments ignored, and
        /// the interface property below shares CropPlantingVarietyID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropPlantingVariety CropPlantingVariety { get => new CropPlantingVariety(DBInfo, CropPlantingVarietyID); set { if (value != null) { CropPlantingVarietyID = value.CropPlantingVarietyID; } } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ICropPlantingVariety? ICropPlantingVariety { get => new CropPlantingVariety(DBInfo, CropPlantingVarietyID); set { if (value != null) { CropPlantingVarietyID = value.CropPlantingVarietyID; } } }
        public Guid CropPlantingYieldID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid CropPlantingVarietyID { get; set;} = Guid.Empty;


        /// <summary>
        /// Yield is the only numeric measurement; protein, bushel weight, dockage, percentages and
        /// total quantity are kept as free text.
        /// </summary>
        public double Yield { get; set; }

        public string Protein { get; set; } = "";

        public string YieldUnit { get; set; } = "";

        public string BushelWeight { get; set; } = "";
        public string BushelWeightUnit { get; set; } = "";

        public string Dockage { get; set; } = "";
        public string PercentGreen { get; set; } = "";
        public string PercentFusarium { get; set; } = "";

        public string TotalQuantity { get; set; } = "";
        public string TotalQuantityUnit { get; set; }= "";



        /// <summary>
        /// Creates a yield that is not in the database yet; its ID stays empty until the first Save
        /// generates one.
        /// </summary>
        public CropPlantingYield(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once; if the ID is empty or not found, the object is cleared but still holds
        /// the requested ID, so a later Save inserts it under that ID.
        /// </summary>
        public CropPlantingYield(DBInfo dbinfo, Guid CropPlantingYieldID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropPlantingYieldID);
        }

        private void init()
        {
            // Must match the table used by every query in this class.
            TableName = "cropplantingyields";
            ObjectName = "cropplantingyield";
        }



        public bool Reload()
        {
            return Load(CropPlantingYieldID);
        }


        /// <summary>
        /// Returns true only when a row with this ID exists; soft-deleted rows still load, with
        /// Deleted set to true.
        /// </summary>
        public bool Load(Guid CropPlantingYieldIDToLoad)
        {
            CropPlantingYieldID = CropPlantingYieldIDToLoad;
            bool returnValue = false;

            // An empty ID skips the query and falls through to the reset below.
            if (CropPlantingYieldIDToLoad != System.Guid.Empty)
            {
                // Locking on the DatabaseLocker type serializes this with the other database
                // methods in this class and with any other code that locks the same type.
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM cropplantingyields WHERE cropplantingyieldid=@cropplantingyieldid";
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                        {
                            cmd.Parameters.AddWithValue("@cropplantingyieldid", CropPlantingYieldIDToLoad);
                            using (System.Data.DataTable dt = new System.Data.DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow r1 = dt.Rows[0];

                                        // The casts require the ID columns to read as Guid, yield
                                        // as double and deleted as long; a NULL in any of these
                                        // columns throws InvalidCastException.
                                        CropPlantingID = (Guid)r1["cropplantingid"];
                                        CropPlantingYieldID = (Guid)r1["cropplantingyieldid"];
                                        CropPlantingVarietyID = (Guid)r1["cropplantingvarietyid"];

                                        Yield = (double)r1["yield"];
                                        
                                        // Text columns go through ToString, so a NULL value
                                        // becomes an empty string.
                                        Protein = r1["protein"].ToString();

                                        YieldUnit = r1["yieldunit"].ToString();
                                        BushelWeight = r1["bushelweight"].ToString();
                                        BushelWeightUnit = r1["bushelweightunit"].ToString();
                                        
                                        Dockage = r1["dockage"].ToString();
                                        PercentGreen = r1["percentgreen"].ToString();
                                        PercentFusarium = r1["percentfusarium"].ToString();

                                        TotalQuantity = r1["totalquantity"].ToString();
                                        TotalQuantityUnit = r1["totalquantityunit"].ToString();
                                        long ldeleted = (long)r1["deleted"];

                                        // Any non-zero value counts as deleted.
                                        Deleted = ldeleted == 0 ? false : true;

                                        returnValue = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }

                        }
                        con.Close();
                    }

                }

            }

            // Clear also empties the ID, so it is put back afterwards; Load(x) for a missing x
            // leaves every field empty except CropPlantingYieldID = x, with ExistsInDatabase
            // false.
            if (returnValue == false)
            {
                Clear();
                CropPlantingYieldID = CropPlantingYieldIDToLoad;
            }

            return returnValue;
        }


        /// <summary>
        /// Resets every property to its default and marks the object as not stored.
        /// </summary>
        private void Clear()
        {
            CropPlantingYieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            CropPlantingVarietyID = Guid.Empty;

            Yield = 0;
            Protein = "";
            YieldUnit = "";

            BushelWeight = "";
            BushelWeightUnit = "";

            Dockage = "";
            PercentGreen = "";
            PercentFusarium = "";

            TotalQuantity = "";
            TotalQuantityUnit = "";

            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Writes the row without recording a new revision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and records a new revision first.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // An object that never had an ID gets a new GUID here, so it is always inserted under
            // a generated key.
            if (CropPlantingYieldID == Guid.Empty)
            {
                CropPlantingYieldID = Guid.NewGuid();
            }

            bool loaded = false;

            // The existence check and the update or insert that follows run inside one lock, so no
            // other code holding this lock can insert the same ID between them.
            lock (typeof(DatabaseLocker))
            {
                string query = "Select cropplantingyieldid From cropplantingyields WHERE cropplantingyieldid=@cropplantingyieldid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@cropplantingyieldid", CropPlantingYieldID);

                        using (System.Data.DataTable dt = new System.Data.DataTable())
                        {

                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);

                                // Finding any row means the ID already exists; a soft-deleted row
                                // still counts, so it gets updated instead of inserted again.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    loaded = true;
                           
                                }
                            }

                        }

                    }

                    con.Close();

                }

                // UpdateSaved and InsertNew take the same lock again; this works because Monitor
                // locks are reentrant for the thread that already holds them.
                if (loaded)
                {
                    UpdateSaved(AddRevision);
                }
                else
                {
                    InsertNew(AddRevision);
                }



            }
        }



        /// <summary>
        /// Overwrites every column of the existing row, deleted included, so saving an object whose
        /// Deleted is false restores a soft-deleted row.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {

            // The revision is recorded before the row is written, still outside the lock.
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string query =  "UPDATE cropplantingyields SET " +
                                "cropplantingid=@cropplantingid," +
                                "cropplantingvarietyid=@cropplantingvarietyid," +
                                "yield=@yield," +
                                "protein=@protein," +
                                "yieldunit=@yieldunit," +
                                "bushelweight=@bushelweight," +
                                "bushelweightunit=@bushelweightunit," +
                                "dockage=@dockage," +
                                "percentgreen=@percentgreen," +
                                "percentfusarium=@percentfusarium," +
                                "totalquantity=@totalquantity," +
                                "totalquantityunit=@totalquantityunit," +
                                "deleted=@deleted " +
                                " WHERE cropplantingyieldid=@cropplantingyieldid;";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {


                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        cmd.Parameters.AddWithValue("@yield", Yield);
                        
                        cmd.Parameters.AddWithValue("@protein", Protein);
                        cmd.Parameters.AddWithValue("@yieldunit", YieldUnit);

                        cmd.Parameters.AddWithValue("@bushelweight", BushelWeight);
                        cmd.Parameters.AddWithValue("@bushelweightunit", BushelWeightUnit);

                        cmd.Parameters.AddWithValue("@dockage", Dockage);
                        cmd.Parameters.AddWithValue("@percentgreen", PercentGreen);
                        cmd.Parameters.AddWithValue("@percentfusarium", PercentFusarium);

                        cmd.Parameters.AddWithValue("@totalquantity", TotalQuantity);
                        cmd.Parameters.AddWithValue("@totalquantityunit", TotalQuantityUnit);

                        cmd.Parameters.AddWithValue("@cropplantingyieldid", CropPlantingYieldID);
                        // Deleted is stored as the integer 1 or 0, matching how Load reads it
                        // back.
                        long ldeleted = (Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", ldeleted);

                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                // From here on the object counts as stored, so a later Save takes the update path.
                ExistsInDatabase = true;
            }
        }


        /// <summary>
        /// Adds a new row; SaveObject calls this only after finding no row with this ID.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {

            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {

                string query = "INSERT INTO cropplantingyields (cropplantingyieldid,deleted,"+
                                "cropplantingid,cropplantingvarietyid,yield,"+
                                "protein,yieldunit,bushelweight,bushelweightunit,dockage,percentgreen," +
                                "percentfusarium,totalquantity,totalquantityunit" +
                                ") VALUES (@cropplantingyieldid,@deleted,"+
                                "@cropplantingid,@cropplantingvarietyid,@yield,"+
                                "@protein,@yieldunit,@bushelweight,@bushelweightunit,@dockage,@percentgreen," +
                                "@percentfusarium,@totalquantity,@totalquantityunit);";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {

                        cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        cmd.Parameters.AddWithValue("@yield", Yield);

                        cmd.Parameters.AddWithValue("@protein", Protein);
                        cmd.Parameters.AddWithValue("@yieldunit", YieldUnit);

                        // AddWithValue binds parameters by name, so this order does not have to
                        // follow the column list in the query.
                        cmd.Parameters.AddWithValue("@cropplantingyieldid", CropPlantingYieldID);

                        cmd.Parameters.AddWithValue("@bushelweight", BushelWeight);
                        cmd.Parameters.AddWithValue("@bushelweightunit", BushelWeightUnit);

                        cmd.Parameters.AddWithValue("@dockage", Dockage);
                        cmd.Parameters.AddWithValue("@percentgreen", PercentGreen);
                        cmd.Parameters.AddWithValue("@percentfusarium", PercentFusarium);

                        cmd.Parameters.AddWithValue("@totalquantity", TotalQuantity);
                        cmd.Parameters.AddWithValue("@totalquantityunit", TotalQuantityUnit);

                        long ldeleted = (Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", ldeleted);
                        cmd.ExecuteNonQuery();


                    }
                    con.Close();
                }
                ExistsInDatabase = true;
            }



        }

        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Sets deleted = 1 and keeps the row. Clear then empties every field, including the ID,
        /// and Deleted is set back to true, so the object ends with an empty ID, ExistsInDatabase
        /// false and Deleted true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                string query = "Update cropplantingyields set deleted = 1 WHERE cropplantingyieldid=@cropplantingyieldid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@cropplantingyieldid", CropPlantingYieldID);
                        cmd.ExecuteNonQuery();
                        Clear();
                    }
                    con.Close();
                }
            }

            Deleted = true;
        }

    }


}
