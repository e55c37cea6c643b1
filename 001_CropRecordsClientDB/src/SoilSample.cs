/*
 * Maps one row of the SQLite soilsamples table to an object and back. A record is either built
 * empty or filled by Load, which queries by id and hands the row to LoadFromDataRow.
 * ExistsInDatabase, set there and after each write, lets SaveObject pick UPDATE or INSERT without
 * another query. Every statement opens its own connection inside a lock on typeof(DatabaseLocker),
 * serializing access with other code that takes the same lock. Deletion only sets deleted=1. The
 * Save and Delete overloads differ in whether NewRevision or NewDeletedRevision is called first.
 */
using System;
using System.Data;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A new column needs matching edits in the property initializer, Clear, LoadFromDataRow,
    /// AddParameters, and both the UPDATE and INSERT statements.
    /// </summary>
    public class SoilSample : BaseRow, ISoilSample, ISoilSampleProperties
    {
        /// <summary>
        /// Identifies the row to BaseRow by SoilSampleID. That id is Guid.Empty until it is loaded,
        /// set by a caller, or assigned in SaveObject.
        /// </summary>
        public override Guid RowID()
        {
            return SoilSampleID;
        }

        public Guid SoilSampleID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
        public Guid FieldOperationID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        public string SampleName { get; set; } = string.Empty;
        public string Depth { get; set; } = string.Empty;
        public int Priority { get; set; } = 0;
        public string Notes { get; set; } = string.Empty;
        public string Lab { get; set; } = string.Empty;
        public long SampledDateTicks { get; set; } = 0L;
        public long ReceivedByLabTicks { get; set; } = 0L;
        public long ImportedDateTicks { get; set; } = 0L;
        public Guid SoilTestID { get; set; } = Guid.Empty;
        public string Package { get; set; } = string.Empty;
        public string InvoicePackage { get; set; } = string.Empty;
        public string BatchID { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to -1 rather than 0, and Clear restores the same -1, so keep the two in step.
        /// </summary>
        public int BatchSampleNumber { get; set; } = -1;
        public string StatusHistory { get; set; } = string.Empty;
        [Obsolete("This field is no longer used. It is retained for backwards compatibility with sync.")]
        public bool RequiresRedo { get; set; }
        public int MachinesImported { get; set; } = 0;
        public int RedoMachines { get; set; } = 0;
        // Prepared timestamp (default 0 when unset)
        public long PreparedByLabTicks { get; set; } = 0L;

        public SoilSample(DBInfo dbinfo)
        {
            Init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo is assigned before Load because Load opens its connection from
        /// DBInfo.ConnectionString. A null DBInfo throws there unless the id is Guid.Empty.
        /// </summary>
        public SoilSample(DBInfo dbinfo, Guid soilSampleId)
        {
            Init();
            this.DBInfo = dbinfo;
            Load(soilSampleId);
        }

        private void Init()
        {
            this.TableName = "soilsamples";
            this.ObjectName = "soilsample";
        }

        /// <summary>
        /// Reload data from the database based on the SoilSampleID.
        /// </summary>
        public bool Reload()
        {
            return Load(SoilSampleID);
        }

        /// <summary>
        /// Load an SoilSample based on SoilSampleID.
        /// </summary>
        public bool Load(Guid soilSampleIdToLoad)
        {
            // Clear never resets SoilSampleID, so the value assigned here is what the record keeps
            // on each failure path.
            SoilSampleID = soilSampleIdToLoad;

            bool found = false;

            if (soilSampleIdToLoad == Guid.Empty)
            {
                Clear();
                return false;
            }

            lock (typeof(DatabaseLocker))
            {
                string cmdText = "SELECT * FROM soilsamples WHERE soilsampleid=@soilsampleid";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn))
                    {
                        // Bound as the id's string form, the same form AddParameters writes.
                        cmd.Parameters.AddWithValue("@soilsampleid", soilSampleIdToLoad.ToString());
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                // Only the first row is read if several match.
                                found = LoadFromDataRow(dt.Rows[0]);
                            }
                        }
                    }
                }
            }

            if (!found)
            {
                Clear();
                SoilSampleID = soilSampleIdToLoad; // Retain the GUID we tried to load
            }

            return found;
        }

        /// <summary>
        /// Used by Load and by the repository's list queries. Guid and long columns are cast
        /// directly, so a DBNull or a value of another type throws InvalidCastException.
        /// Convert.ToInt32 also throws on DBNull, while DBNull in a text column becomes an empty
        /// string through ToString.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr)
        {
            try
            {
                SoilSampleID = (Guid)dr["soilsampleid"];
                FieldWorkOrderSoilTestID = (Guid)dr["fieldworkordersoiltestid"];
                FieldOperationID = (Guid)dr["fieldoperationid"];
                CompanyID = (Guid)dr["companyid"];
                FarmID = (Guid)dr["farmid"];
                FieldID = (Guid)dr["fieldid"];
                CropPlantingID = (Guid)dr["cropplantingid"];
                SoilTestSampleNameID = (Guid)dr["soiltestsamplenameid"];
                SampleName = dr["samplename"].ToString();
                Depth = dr["depth"].ToString();
                Priority = Convert.ToInt32(dr["priority"]);
                Notes = dr["notes"].ToString();
                Lab = dr["lab"].ToString();
                SampledDateTicks = (long)dr["sampleddateticks"];
                ReceivedByLabTicks = (long)dr["receivedbylabticks"];
                // The column is named importdateticks while the property is ImportedDateTicks;
                // every statement in this class uses the column spelling.
                ImportedDateTicks = (long)dr["importdateticks"];
                SoilTestID = (Guid)dr["soiltestid"];
                Package = dr["package"].ToString();
                InvoicePackage = dr["invoicepackage"].ToString();
                BatchID = dr["batchid"].ToString();
                BatchSampleNumber = Convert.ToInt32(dr["batchsamplenumber"]);
                StatusHistory = dr["statushistory"].ToString();
                RequiresRedo = false;
                MachinesImported = Convert.ToInt32(dr["machinesimported"]);
                RedoMachines = Convert.ToInt32(dr["redomachines"]);
                PreparedByLabTicks = (long)dr["preparedbylabticks"];

                // 0 means not deleted; any other stored value, such as 1, means deleted.
                long deleted = (long)dr["deleted"];
                Deleted = (deleted == 0 ? false : true);

                // Lets SaveObject go straight to UPDATE without re-querying.
                ExistsInDatabase = true;

                return true;
            }
            catch (Exception e)
            {
                // The exception is printed and swallowed, so callers see only false. Fields set
                // before the failing column are wiped by Clear, but SoilSampleID keeps whatever
                // value it had when the exception occurred.
                Console.WriteLine("Error loading SoilSample from DataRow: " + e.Message);
                Clear();
                return false;
            }
        }

        /// <summary>
        /// Restores each field to its initializer value and marks the record as not stored, leaving
        /// SoilSampleID unchanged.
        /// </summary>
        private void Clear()
        {
            FieldOperationID = Guid.Empty;
            FieldWorkOrderSoilTestID = Guid.Empty;
            CompanyID = Guid.Empty;
            FarmID = Guid.Empty;
            FieldID = Guid.Empty;
            CropPlantingID = Guid.Empty;
            SoilTestSampleNameID = Guid.Empty;
            SampleName = string.Empty;
            Depth = string.Empty;
            Priority = 0;
            Notes = string.Empty;
            Lab = string.Empty;
            SampledDateTicks = 0L;
            ReceivedByLabTicks = 0L;
            ImportedDateTicks = 0L;
            SoilTestID = Guid.Empty;
            Package = string.Empty;
            InvoicePackage = string.Empty;
            BatchID = string.Empty;
            BatchSampleNumber = -1;
            StatusHistory = string.Empty;
            RequiresRedo = false;
            MachinesImported = 0;
            RedoMachines = 0;
            PreparedByLabTicks = 0L;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Used when applying synced revisions: SaveObject(false) writes without calling
        /// NewRevision.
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
        /// Example: a record whose Load found nothing has ExistsInDatabase false from Clear. The
        /// query below runs, finds no row, and InsertNew writes under the requested id. A record
        /// filled by LoadFromDataRow skips the query and goes to UpdateSaved.
        /// </summary>
        private void SaveObject(bool addRevision)
        {
            // This is the only place an id is generated.
            if (SoilSampleID == Guid.Empty) { SoilSampleID = Guid.NewGuid(); }

            bool exists = false;

            if (this.ExistsInDatabase)
            {
                exists = true;
            }
            else
            {
                // see if it exists in our database already but we didn't already have it
                lock (typeof(DatabaseLocker))
                {
                    string cmdText = "SELECT soilsampleid FROM soilsamples WHERE soilsampleid=@soilsampleid";

                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand qCmd = new SQLiteCommand(cmdText, conn))
                        {
                            qCmd.Parameters.AddWithValue("@soilsampleid", this.SoilSampleID.ToString());
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(qCmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                    }
                }
            }

            if (exists)
            {
                UpdateSaved(addRevision);
            }
            else
            {
                InsertNew(addRevision);
            }
        }

        /// <summary>
        /// When addRevision is true, NewRevision runs before the UPDATE and outside the lock. Every
        /// column is rewritten, so all of the object's current values replace the stored ones.
        /// </summary>
        private void UpdateSaved(bool addRevision)
        {
            if (addRevision) { this.NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string cmdText = @"UPDATE soilsamples SET 
                                fieldoperationid=@fieldoperationid, 
                                fieldworkordersoiltestid=@fieldworkordersoiltestid, 
                                companyid=@companyid, 
                                farmid=@farmid, 
                                fieldid=@fieldid, 
                                cropplantingid=@cropplantingid, 
                                soiltestsamplenameid=@soiltestsamplenameid, 
                                samplename=@samplename, 
                                depth=@depth, 
                                priority=@priority, 
                                notes=@notes, 
                                lab=@lab, 
                                sampleddateticks=@sampleddateticks, 
                                receivedbylabticks=@receivedbylabticks, 
                                importdateticks=@importdateticks, 
                                soiltestid=@soiltestid, 
                                package=@package, 
                                invoicepackage=@invoicepackage, 
                                batchid=@batchid,
                                batchsamplenumber=@batchsamplenumber,
                                statushistory=@statushistory,
                                requiresredo=@requiresredo,
                                machinesimported=@machinesimported,
                                redomachines=@redomachines,
                                preparedbylabticks=@preparedbylabticks,
                                deleted=@deleted
                                WHERE soilsampleid=@soilsampleid;";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn))
                    {
                        // Also binds @soilsampleid for the WHERE clause. Parameters are matched by
                        // name, so binding order does not matter.
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }

                this.ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Writes all 27 columns, the id included. The column list and the VALUES list pair by
        /// position, so they must stay in the same order.
        /// </summary>
        private void InsertNew(bool addRevision)
        {
            if (addRevision)
            {
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string cmdText = @"INSERT INTO soilsamples (
                                soilsampleid, fieldworkordersoiltestid, fieldoperationid, companyid, farmid, fieldid, cropplantingid, 
                                soiltestsamplenameid, samplename, depth, priority, notes, lab, sampleddateticks, 
                                receivedbylabticks, importdateticks, soiltestid, package, invoicepackage, 
                                batchid, batchsamplenumber, statushistory, requiresredo, machinesimported, redomachines, preparedbylabticks, deleted) 
                               VALUES (
                                @soilsampleid, @fieldworkordersoiltestid, @fieldoperationid, @companyid, @farmid, @fieldid, @cropplantingid, 
                                @soiltestsamplenameid, @samplename, @depth, @priority, @notes, @lab, @sampleddateticks, 
                                @receivedbylabticks, @importdateticks, @soiltestid, @package, @invoicepackage, 
                                @batchid, @batchsamplenumber, @statushistory, @requiresredo, @machinesimported, @redomachines, @preparedbylabticks, @deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }

                this.ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Shared by the UPDATE and INSERT statements, which both use these 27 bindings. Guids go
        /// as strings, Deleted as 1 or 0 and requiresredo as a constant 0.
        /// </summary>
        private void AddParameters(SQLiteCommand cmd)
        {
            cmd.Parameters.AddWithValue("@soilsampleid", this.SoilSampleID.ToString());
            cmd.Parameters.AddWithValue("@fieldworkordersoiltestid", this.FieldWorkOrderSoilTestID.ToString());
            cmd.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID.ToString());
            cmd.Parameters.AddWithValue("@companyid", this.CompanyID.ToString());
            cmd.Parameters.AddWithValue("@farmid", this.FarmID.ToString());
            cmd.Parameters.AddWithValue("@fieldid", this.FieldID.ToString());
            cmd.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID.ToString());
            cmd.Parameters.AddWithValue("@soiltestsamplenameid", this.SoilTestSampleNameID.ToString());
            cmd.Parameters.AddWithValue("@samplename", this.SampleName);
            cmd.Parameters.AddWithValue("@depth", this.Depth);
            cmd.Parameters.AddWithValue("@priority", this.Priority);
            cmd.Parameters.AddWithValue("@notes", this.Notes);
            cmd.Parameters.AddWithValue("@lab", this.Lab);
            cmd.Parameters.AddWithValue("@sampleddateticks", this.SampledDateTicks);
            cmd.Parameters.AddWithValue("@receivedbylabticks", this.ReceivedByLabTicks);
            cmd.Parameters.AddWithValue("@importdateticks", this.ImportedDateTicks);
            cmd.Parameters.AddWithValue("@soiltestid", this.SoilTestID.ToString());
            cmd.Parameters.AddWithValue("@package", this.Package);
            cmd.Parameters.AddWithValue("@invoicepackage", this.InvoicePackage);
            cmd.Parameters.AddWithValue("@batchid", this.BatchID);
            cmd.Parameters.AddWithValue("@batchsamplenumber", this.BatchSampleNumber);
            cmd.Parameters.AddWithValue("@statushistory", this.StatusHistory);
            cmd.Parameters.AddWithValue("@requiresredo", 0);
            cmd.Parameters.AddWithValue("@machinesimported", this.MachinesImported);
            cmd.Parameters.AddWithValue("@redomachines", this.RedoMachines);
            cmd.Parameters.AddWithValue("@preparedbylabticks", this.PreparedByLabTicks);
            cmd.Parameters.AddWithValue("@deleted", (this.Deleted == true ? 1 : 0));
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// The row stays with deleted=1, so Load still finds it, while the repository's queries on
        /// deleted=0 drop it. The in-memory Deleted flag is set even if no row matched the id.
        /// </summary>
        public void Delete(bool addRevision)
        {
            if (addRevision)
            {
                NewDeletedRevision();
            }

            string cmdText = @"UPDATE soilsamples SET deleted=1 WHERE soilsampleid=@soilsampleid";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn))
                    {
                        cmd.Parameters.AddWithValue("@soilsampleid", this.SoilSampleID.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            Deleted = true;
        }
    }
}
