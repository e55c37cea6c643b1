/*
 * Maps one row of the companyaddresses SQLite table, which links a company to an address, onto an
 * object that loads, saves and soft-deletes itself. Load reads the row by ID and fills the fields;
 * when no row is found it clears them but keeps the requested ID. Save() and Save(Revision) both
 * go through SaveObject, which assigns a GUID if needed, checks whether the row exists and then
 * runs UpdateSaved or InsertNew. Save() and Delete() record a new revision first, while
 * Save(Revision) does not. Every database step opens its own connection inside a lock on the
 * DatabaseLocker type, and each write raises CompanyAddress_Changed when DBInfo.CREventSource is
 * set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CompanyAddress : BaseRow, ICompanyAddress
    {
        /// <summary>
        /// How you get a row unique ID
        /// </summary>
        /// <returns></returns>
        public override Guid RowID()
        {
            // The row key is CompanyAddressID, which stays Guid.Empty until Load or SaveObject
            // sets it.
            return CompanyAddressID;
        }

        public Guid CompanyAddressID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Note that this OWNS the addressid, does not have it, may need another link table
        /// </summary>
        public Guid AddressID { get; set; } = Guid.Empty;
        //shipping,mailing, billing, or "" for generic
        public string Description { get; set; } = "";
        /// <summary>
        /// Defaults to true here and in ClearObject, and is stored in the table as the integer 1 or
        /// 0.
        /// </summary>
        public bool DefaultAddress { get; set; } = true;


        /// <summary>
        /// Leaves every field at its default, so the first Save generates a new GUID and inserts a
        /// row.
        /// </summary>
        public CompanyAddress(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If no row has this ID, Load clears the fields but keeps the ID, so a later Save inserts
        /// under exactly this ID.
        /// </summary>
        public CompanyAddress(DBInfo dbinfo, Guid CompanyAddressID)
        {
            init();
            DBInfo = dbinfo;
            Load(CompanyAddressID);
        }

        void init()
        {
            TableName = "companyaddresses";
            ObjectName = "companyaddress";
        }
        
        /// <summary>
        /// Each read constructs a new Company from DBInfo and the current CompanyID, so edits to a
        /// returned object are not held here; the setter copies only the ID and ignores null, so it
        /// cannot clear the link.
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
                    CompanyID = value.CompanyID;
            }
        }

        /// <summary>
        /// Works like Company: a new Address is built on every read, and setting null leaves
        /// AddressID unchanged.
        /// </summary>
        public Address Address
        {
            get
            {
                return new Address(DBInfo, AddressID);
            }
            set
            {
                if (value != null)
                    AddressID = value.AddressID;
            }
        }



        /// <summary>
        /// With CompanyAddressID still Guid.Empty this returns false and resets the other fields to
        /// their defaults.
        /// </summary>
        public bool Reload()
        {
            return Load(CompanyAddressID);
        }

        public bool Load(Guid CompanyAddressIDToLoad)
        {
            bool foundRow = false;
            // An empty ID skips the query and falls through to the not-found branch below.
            if (CompanyAddressIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM companyaddresses WHERE companyaddressid=@companyaddressid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@companyaddressid", CompanyAddressIDToLoad);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                System.Data.DataTable tbl = new System.Data.DataTable();
                                da.Fill(tbl);
                                if (tbl != null && tbl.Rows.Count > 0)
                                {
                                    System.Data.DataRow row = tbl.Rows[0];

                                    CompanyAddressID = CompanyAddressIDToLoad;
                                    // The IDs are parsed from the column text, so a NULL or
                                    // non-GUID value makes new Guid throw and Load exits without
                                    // clearing the object.
                                    CompanyID = new Guid(row["companyid"].ToString());
                                    AddressID = new Guid(row["addressid"].ToString());
                                    Description = row["description"].ToString();
                                    // SQLite integer columns come back as Int64; any nonzero value
                                    // reads as true, for example 2 gives DefaultAddress true.
                                    long longDefaultAddress = (Int64)row["defaultaddress"];
                                    DefaultAddress = longDefaultAddress != 0;
                                    long longDeleted = (Int64)row["deleted"];
                                    Deleted = longDeleted != 0;

                                    ExistsInDatabase = true;
                                    foundRow = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            // Clearing resets Deleted and the other fields, then the requested ID is restored so
            // the object still refers to the row that was asked for.
            if (!foundRow)
            {
                ClearObject();
                CompanyAddressID = CompanyAddressIDToLoad;
            }
            return foundRow;
        }

        /// <summary>
        /// Resets to the same values as the field initializers; ExistsInDatabase is left as it was.
        /// </summary>
        void ClearObject()
        {
            CompanyAddressID = Guid.Empty;
            CompanyID = Guid.Empty;
            AddressID = Guid.Empty;
            Description = "";
            DefaultAddress = true;
            Deleted = false;
        }

        /// <summary>
        /// Used when this row is stored in the revision log along with other rows from other tables
        /// This needs to make sure all in memory and databases are up to date.
        /// </summary>
        /// <param name="revision"></param>
        public void Save(Revision revision)
        {
            SaveObject(false);//don't add a new revision here as we're in the operational loop
        }
        /// <summary>
        /// Used to save directly to the database.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// The ID is fixed first so the lookup and the following write use the same key; the lookup
        /// does not filter on deleted, so a soft-deleted row is updated rather than inserted again.
        /// </summary>
        void SaveObject(bool AddRevision)
        {
            //get an ID if we don't have one yet
            if (CompanyAddressID == Guid.Empty)
                CompanyAddressID = Guid.NewGuid();

            bool boolFoundRow = false;
            lock (typeof(DatabaseLocker))
            {
                string sql = "Select companyaddressid From companyaddresses WHERE companyaddressid = @companyaddressid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@companyaddressid", CompanyAddressID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            System.Data.DataTable t = new System.Data.DataTable();
                            da.Fill(t);
                            if (t != null && t.Rows.Count > 0)
                            {
                                boolFoundRow = true;
                            }
                        }
                    }
                    cn.Close();
                }
            }
            if (boolFoundRow)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// The revision is recorded before the write, and every column is written, including
        /// deleted, so saving an object whose Deleted is false makes a soft-deleted row live again.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE companyaddresses SET companyid=@companyid,addressid=@addressid,description=@description,defaultaddress=@defaultaddress,deleted=@deleted " +
                    "WHERE companyaddressid=@companyaddressid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@addressid", AddressID);
                        cmd.Parameters.AddWithValue("@description", Description);
                        // Booleans go in as 1 or 0, matching the Int64 reads in Load.
                        long longDefaultAddress = DefaultAddress ? 1 : 0;
                        cmd.Parameters.AddWithValue("@defaultaddress", longDefaultAddress);
                        cmd.Parameters.AddWithValue("@companyaddressid", CompanyAddressID);
                        long longDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", longDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                // The Update event is raised inside the lock, after the row has been written.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.CompanyAddress_Changed(this.CompanyAddressID, this.CompanyID, this.AddressID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// Uses the same six parameters as UpdateSaved and raises the event with the Create verb.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT INTO companyaddresses (companyaddressid,deleted,companyid,addressid,description,defaultaddress) " +
                    "VALUES (@companyaddressid,@deleted,@companyid,@addressid,@description,@defaultaddress);";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@addressid", AddressID);
                        cmd.Parameters.AddWithValue("@description", Description);
                        long longDefaultAddress = DefaultAddress ? 1 : 0;
                        cmd.Parameters.AddWithValue("@defaultaddress", longDefaultAddress);
                        cmd.Parameters.AddWithValue("@companyaddressid", CompanyAddressID);
                        long longDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", longDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.CompanyAddress_Changed(this.CompanyAddressID, this.CompanyID, this.AddressID, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// Always records a deleted revision before marking the row.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            if (AddRevision)
                NewDeletedRevision();

            // The IDs are captured before ClearObject wipes them, so the Destroy event can still
            // report which row, company and address were involved.
            Guid PreviousRowID = CompanyAddressID;
            Guid PreviousAddressID = AddressID;
            Guid PreviousCompanyID = CompanyID;

            lock (typeof(DatabaseLocker))
            {
                // Soft delete: the row stays in the table with deleted set to 1.
                string sql = "Update companyaddresses set deleted = 1 WHERE companyaddressid=@companyaddressid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@companyaddressid", CompanyAddressID);
                        cmd.ExecuteNonQuery();
                        // After this the object's ID is Guid.Empty, so a later Save on the same
                        // object would create a new row under a new GUID.
                        ClearObject();
                    }
                    cn.Close();
                }
            }
            // ClearObject set Deleted to false, so it is set back to true here.
            Deleted = true;
            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.CompanyAddress_Changed(PreviousRowID, PreviousCompanyID, PreviousAddressID, CREventTypeVerb.Destroy);
        }
    }
}
