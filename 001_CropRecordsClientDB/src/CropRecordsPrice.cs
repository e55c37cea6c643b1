/*
 * Maps one price record to a row of the croprecordsprices SQLite table. Every read and write opens
 * its own connection inside a lock on typeof(DatabaseLocker), which serializes it with any other
 * code that locks the same type object. Loading happens through the ID constructor or Reload. Save
 * first asks whether the ID already has a row, then runs an UPDATE or an INSERT. It can record a
 * revision before writing and reports the change through DBInfo.CREventSource when that is set.
 * Delete only sets the deleted flag and keeps the row.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using System.Data;
using CropRecordsPCL.Helper;


namespace CropRecordsClientDB
{
    public  class CropRecordsPrice : BaseRow, ICropRecordsPrice 
    {
        /// <summary>
        /// Gives the base class the row's identity, which here is CropRecordsPriceID.
        /// </summary>
        public override Guid RowID()
        {
            return CropRecordsPriceID;
        }


        public Guid CropRecordsPriceID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";
        public double Price { get; set; }
        public string PriceUnit { get; set; } = "";


        /// <summary>
        /// Creates an unsaved price with an empty ID; SaveObject assigns a new Guid the first time
        /// it runs.
        /// </summary>
        public CropRecordsPrice(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row with the given ID. If no row is found, the object is cleared but keeps the
        /// requested ID, so a later Save inserts under that same ID.
        /// </summary>
        public CropRecordsPrice(DBInfo dbinfo, Guid CropRecordsPriceID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropRecordsPriceID);
        }

        /// <summary>
        /// Sets the table and object names that BaseRow members use. Both constructors call it
        /// before anything else.
        /// </summary>
        private void init()
        {
            TableName = "croprecordsprices";
            ObjectName = "croprecordsprice";
        }

        /// <summary>
        /// Returns true only when a row was found and read. For Guid.Empty no query runs, so the
        /// object is simply cleared and the ID stays empty.
        /// </summary>
        private bool Load(Guid cropRecordsPriceID)
        {
            bool ret = false;
            if (cropRecordsPriceID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM croprecordsprices WHERE croprecordspriceid=@croprecordspriceid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            cmd.Parameters.AddWithValue("@croprecordspriceid", cropRecordsPriceID);

                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dtbl1 = new DataTable();
                                dataAdapter.Fill(dtbl1);
                                if ((dtbl1 != null))
                                {
                                    if (dtbl1.Rows.Count > 0)
                                    {
                                        DataRow dr1 = dtbl1.Rows[0];
                                        // If several rows match, only the first returned is used.
                                        ret = LoadFromDataRow(dr1);

                                    }

                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // On a miss, ClearObject resets every field, including the ID, and sets
            // ExistsInDatabase to false. The ID is then put back to the requested value.
            if (ret == false)
            {
                ClearObject();
                CropRecordsPriceID = cropRecordsPriceID;
            }
            return ret;
        }

        public bool Reload()
        {
            return Load(CropRecordsPriceID);
        }

        /// <summary>
        /// The direct casts need the stored types to match: a Guid ID, a double price and a long
        /// for deleted. A NULL or differently typed value in those columns throws
        /// InvalidCastException. A NULL description or unit becomes "", because DBNull.ToString
        /// returns an empty string.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {            
                CropRecordsPriceID = (Guid)dr1["croprecordspriceid"];
                Description = dr1["description"].ToString();
            Price = (double)dr1["price"];
                PriceUnit = dr1["priceunit"].ToString();

                // The flag is stored as an integer, and any nonzero value counts as deleted.
                long Deleted1 = (long)dr1["deleted"];

                this.Deleted = Deleted1 != 0;

                this.ExistsInDatabase = true;
            return true;
        }

        /// <summary>
        /// Resets every field to its unsaved default, including the ID, and marks the object as not
        /// in the database.
        /// </summary>
        private void ClearObject()
        {
            CropRecordsPriceID = Guid.Empty;
            Description = "";
            Price = 0;
            PriceUnit = "";

            ExistsInDatabase = false;
            this.Deleted = false;
        }


        /// <summary>
        /// The usual save path; it records a new revision before writing.
        /// </summary>
        public void Save()
        {
           SaveObject(true);
        }

        /// <summary>
        /// Writes the object without creating a revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// An empty ID is replaced with a new Guid before the existence check, so a new object
        /// always gets an identity. The check runs under its own lock and connection. Its result
        /// decides whether UpdateSaved or InsertNew writes the row.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (this.CropRecordsPriceID == System.Guid.Empty)
            {
                this.CropRecordsPriceID = System.Guid.NewGuid();
            }
            bool RowExist = false;
            lock (typeof(DatabaseLocker))
            {

                string query = "Select croprecordspriceid From croprecordsprices WHERE croprecordspriceid=@croprecordspriceid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        
                        conn.Open();
                        cmd.Parameters.AddWithValue("@croprecordspriceid", CropRecordsPriceID);

                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dtbl1 = new DataTable();
                            dataAdapter.Fill(dtbl1);
                            if ((dtbl1 != null))
                            {
                                if (dtbl1.Rows.Count > 0)
                                {
                                    RowExist = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            if (RowExist)
            {
                this.UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// The revision, when requested, is recorded before the row is written. The Update event is
        /// raised after the lock is released, and only if DBInfo has an event source.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string query = "UPDATE croprecordsprices SET description=@description,price=@price,priceunit=@priceunit,deleted=@deleted  WHERE croprecordspriceid=@croprecordspriceid;";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@croprecordspriceid", CropRecordsPriceID);
                                              
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@price", Price);
                        cmd.Parameters.AddWithValue("@priceunit", PriceUnit);
                        long Deleted2 = this.Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", Deleted2);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
            if ((DBInfo.CREventSource != null))
            {
                DBInfo.CREventSource.CropRecordsPrice_Changed(CropRecordsPriceID, CREventTypeVerb.Update);
            }
        }
        /// <summary>
        /// Uses a plain INSERT and relies on SaveObject having found no row with this ID. The
        /// Create event follows the same rule as the Update event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string query = "INSERT INTO croprecordsprices (croprecordspriceid,description,price,priceunit,deleted) VALUES (@croprecordspriceid,@description,@price,@priceunit,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@croprecordspriceid", this.CropRecordsPriceID);
                        
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@price", Price);
                        cmd.Parameters.AddWithValue("@priceunit", PriceUnit);
                        long Deleted2 = this.Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", Deleted2);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
            if ((DBInfo.CREventSource != null))
            {
                DBInfo.CREventSource.CropRecordsPrice_Changed(CropRecordsPriceID, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// Records a deleted revision and then soft-deletes the row.
        /// </summary>
        public void Delete()
        {
            this.Delete(true);
        }

        /// <summary>
        /// The ID is copied into rowId before ClearObject empties CropRecordsPriceID, so the
        /// Destroy event still gets the original ID. Afterwards the object has an empty ID, so a
        /// later Save would take the new-Guid path in SaveObject.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            System.Guid rowId = this.CropRecordsPriceID;
            lock (typeof(DatabaseLocker))
            {
                // The row is kept and only its deleted column is set to 1; LoadFromDataRow will
                // read that back as Deleted true.
                string query = "UPDATE croprecordsprices set deleted = 1 WHERE croprecordspriceid=@croprecordspriceid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@croprecordspriceid", this.CropRecordsPriceID);
                        cmd.ExecuteNonQuery();
                        this.ClearObject();
                    }
                    conn.Close();
                }
            }
            // Set after ClearObject, which resets Deleted to false, so the object ends up marked
            // deleted.
            this.Deleted = true;
            if ((DBInfo.CREventSource != null))
            {
                DBInfo.CREventSource.CropRecordsPrice_Changed(rowId, CREventTypeVerb.Destroy);
            }

        }
    }

}
