/*
 * Maps one prescription-in-report row of a SQLite table to an object with typed properties, and
 * loads, inserts, updates and soft-deletes that row. Each read and write opens its own connection.
 * Save first looks the ID up, then takes the update or insert path, which may add a revision and
 * then notify DBInfo.CREventSource with the row's IDs, the source screen and a Create or Update
 * verb. Delete marks the row as deleted and sends a Destroy notice. Failures are logged through
 * NLog; most methods turn them into a false result, while the save lookup also rethrows.
 */
using System;
using System.Data;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Writes the same eight columns as the fast-update prescription row, but one object at a time
    /// and with change events.
    /// </summary>
    public class VariableRateMapReportPrescription : BaseRow, IVariableRateMapReportPrescription, IVariableRateMapReportPrescriptionProperties
    {
        private Guid _VariableRateMapReportPrescriptionID = Guid.Empty;
        private Guid _VariableRateMapReportID = Guid.Empty;
        private Guid _VariableRatePrescriptionID = Guid.Empty;
        /// <summary>
        /// A new object starts with the current UTC tick count, so rows created later get larger
        /// sort values. Example: an object created one second after another gets a value 10,000,000
        /// higher, since one tick is 100 ns.
        /// </summary>
        private long _SortOrder = DateTime.UtcNow.Ticks;
        private string _SoilAnalysisVersion = "";
        private string _SoilAnalysisJSON = "";

        private Guid _VariableRateMapReportPrescriptionGroupID = Guid.Empty;

        /// <summary>
        /// Per-class NLog logger used by every catch block below.
        /// </summary>
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public override Guid RowID()
        {
            return _VariableRateMapReportPrescriptionID;
        }

        public Guid VariableRateMapReportPrescriptionID
        {
            get
            {
                return _VariableRateMapReportPrescriptionID;
            }
            set
            {
                _VariableRateMapReportPrescriptionID = value;
            }
        }

        public Guid VariableRateMapReportID
        {
            get
            {
                return _VariableRateMapReportID;
            }
            set
            {
                _VariableRateMapReportID = value;
            }
        }
        /// <summary>
        /// Each get builds and returns a new VariableRateMapReport from the stored ID; nothing is
        /// cached here. The setter copies only the ID, and a null value throws
        /// NullReferenceException.
        /// </summary>
        public VariableRateMapReport VariableRateMapReport
        {
            get
            {
                return new VariableRateMapReport(DBInfo, _VariableRateMapReportID);
            }
            set
            {
                _VariableRateMapReportID = value.VariableRateMapReportID;
            }
        }
        /// <summary>
        /// Same behaviour as the property above, exposed through the interface type.
        /// </summary>
        public IVariableRateMapReport IVariableRateMapReport
        {
            get
            {
                return new VariableRateMapReport(DBInfo, _VariableRateMapReportID);
            }
            set
            {
                _VariableRateMapReportID = value.VariableRateMapReportID;
            }
        }

        public Guid VariableRatePrescriptionID
        {
            get
            {
                return _VariableRatePrescriptionID;
            }
            set
            {
                _VariableRatePrescriptionID = value;
            }
        }
        /// <summary>
        /// A new instance is built from _VariableRatePrescriptionID on each get; the setter keeps
        /// only the ID.
        /// </summary>
        public VariableRatePrescription VariableRatePrescription
        {
            get
            {
                return new VariableRatePrescription(DBInfo, _VariableRatePrescriptionID);
            }
            set
            {
                _VariableRatePrescriptionID = value.VariableRatePrescriptionID;
            }
        }
        public IVariableRatePrescription IVariableRatePrescription
        {
            get
            {
                return new VariableRatePrescription(DBInfo, _VariableRatePrescriptionID);
            }
            set
            {
                _VariableRatePrescriptionID = value.VariableRatePrescriptionID;
            }
        }


        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

      

        public string SoilAnalysisVersion
        {
            get
            {
                return _SoilAnalysisVersion;
            }
            set
            {
                _SoilAnalysisVersion = value;
            }
        }
        public string SoilAnalysisJSON
        {
            get
            {
                return _SoilAnalysisJSON;
            }
            set
            {
                _SoilAnalysisJSON = value;
            }
        }


        /// <summary>
        /// The group this prescription belongs to. Guid.Empty is written as it stands when no group
        /// is set.
        /// </summary>
        public Guid VariableRateMapReportPrescriptionGroupID
        {
            get
            {
                return _VariableRateMapReportPrescriptionGroupID;
            }
            set
            {
                _VariableRateMapReportPrescriptionGroupID = value;
            }
        }



        /// <summary>
        /// Empty object; SortOrder already holds the construction time.
        /// </summary>
        public VariableRateMapReportPrescription(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;

        }

        /// <summary>
        /// Loads at once. If nothing matches, Clear leaves every ID empty, including the one passed
        /// in.
        /// </summary>
        public VariableRateMapReportPrescription(DBInfo dbinfo, Guid VariableRateMapReportPrescriptionID)
        {
            init();
            DBInfo = dbinfo;

            Load(VariableRateMapReportPrescriptionID);

        }
        private void init()
        {
            TableName = C.TABLE_VARIABLERATEMAPREPORTPRESCRIPTION;
            ObjectName = C.OBJECT_VARIABLERATEMAPREPORTPRESCRIPTION;
        }

        public bool Reload()
        {

            return Load(_VariableRateMapReportPrescriptionID);
        }

        /// <summary>
        /// Sets the ID, then reads the first matching row. Unlike the group class, both a miss and
        /// an empty ID end in Clear, which also empties the ID, so a Save after a failed Load
        /// creates a new GUID. Example: Load(g) for an unknown g returns false and leaves
        /// VariableRateMapReportPrescriptionID as Guid.Empty.
        /// </summary>
        public bool Load(Guid VariableRateMapReportPrescriptionIDToLoad)
        {
            VariableRateMapReportPrescriptionID = VariableRateMapReportPrescriptionIDToLoad;
            bool ret = false;

            try
            {
                if (VariableRateMapReportPrescriptionIDToLoad != Guid.Empty)
                {

                    string strsql = "SELECT * FROM " + TableName + " WHERE variableratemapreportprescriptionid=@variableratemapreportprescriptionid";
                    using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                        {
                            cmd.Parameters.AddWithValue("@variableratemapreportprescriptionid", VariableRateMapReportPrescriptionIDToLoad);
                            using (System.Data.DataTable dt = new System.Data.DataTable())
                            {
                                using (System.Data.SQLite.SQLiteDataAdapter da = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow datarow = dt.Rows[0];

                                        // The Guid and long columns are cast directly, so a NULL
                                        // in any of them throws; the exception is caught below.
                                        _VariableRateMapReportID = (Guid)datarow[C.FIELD_VARIABLERATEMAPREPORTID];
                                        _VariableRatePrescriptionID = (Guid)datarow[C.FIELD_VARIABLERATEPRESCRIPTIONID];
                                        _SortOrder = (long)datarow[C.FIELD_SORTORDER];
                                        // ToString turns a NULL column (DBNull) into an empty
                                        // string, so these two fields never throw on NULL.
                                        _SoilAnalysisVersion = datarow[C.FIELD_SOILANALYSISVERSION].ToString();
                                        _SoilAnalysisJSON = datarow[C.FIELD_SOILANALYSISJSON].ToString();



                                        long lDeleted = (long)datarow[C.FIELD_DELETED];
                                        Deleted = lDeleted != 0;

                                        _VariableRateMapReportPrescriptionGroupID = (Guid)datarow[C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID];


                                        ret = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }


                // Reached both for an empty ID and for a missing row.
                if (ret == false)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and false is returned. Clear is skipped on this path, so
                // fields assigned before the failure keep their new values.
                logger.Error(ex.ToString());
            }
            return ret;
        }




        /// <summary>
        /// Resets every field to the values a new object has, including a fresh tick-based
        /// SortOrder, and marks the object as not in the database.
        /// </summary>
        private void Clear()
        {



            _VariableRateMapReportPrescriptionID = Guid.Empty;
            _VariableRateMapReportID = Guid.Empty;
            _VariableRatePrescriptionID = Guid.Empty;



            Deleted = false;
            ExistsInDatabase = false;
            _SortOrder = DateTime.UtcNow.Ticks;
            _SoilAnalysisVersion = "";
            _SoilAnalysisJSON = "";
            




            _VariableRateMapReportPrescriptionGroupID = Guid.Empty;

            
        }



        /// <summary>
        /// Saves with no revision and passes Guid.Empty as the source screen, so the change event
        /// carries an empty screen ID. The revision argument is not read.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false, Guid.Empty);
        }
        /// <summary>
        /// Adds a revision and passes sourceScreen through to the change event.
        /// </summary>
        public bool Save(Guid sourceScreen)
        {
            return SaveObject(true, sourceScreen);
        }
        /// <summary>
        /// Assigns a GUID when the ID is empty, looks the ID up, and hands off to update or insert
        /// while the lookup connection is still open; each of those opens its own connection. Their
        /// failures come back as false, while a failure in the lookup itself is logged and rethrown
        /// to the caller.
        /// </summary>
        private bool SaveObject(bool AddRevision, Guid sourceScreen)
        {


            bool ret = false;
            try
            {

                if (_VariableRateMapReportPrescriptionID == Guid.Empty)
                {
                    _VariableRateMapReportPrescriptionID = Guid.NewGuid();
                }


                bool saved = false;





                string strsql = "Select " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + " From " + TableName + " WHERE " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID;


                using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                    {
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID, _VariableRateMapReportPrescriptionID);

                        using (System.Data.DataTable dt = new System.Data.DataTable())
                        {
                            using (System.Data.SQLite.SQLiteDataAdapter da = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    saved = true;
                                }
                                if (saved)
                                {
                                    ret=UpdateSaved(AddRevision, sourceScreen);
                                }
                                else
                                {
                                    ret=InsertNew(AddRevision, sourceScreen);
                                }
                            }
                        }
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                ret = false;
                throw;
            }
            return ret;
        }
        /// <summary>
        /// Optionally adds a revision, rewrites every column except the key, marks the object as
        /// stored, then raises an Update event. Any exception is logged and returns false, and in
        /// that case no event is sent.
        /// </summary>
        private bool UpdateSaved(bool AddRevision, Guid sourceScreen)
        {
            bool ret = false;
            try
            {

                if (AddRevision)
                {

                    NewRevision();
                }




                string strsql = "UPDATE " + TableName + " SET " +
                    C.FIELD_VARIABLERATEMAPREPORTID + "=@" + C.FIELD_VARIABLERATEMAPREPORTID
                        + "," + C.FIELD_VARIABLERATEPRESCRIPTIONID + "=@" + C.FIELD_VARIABLERATEPRESCRIPTIONID
                        + "," + C.FIELD_SORTORDER + "=@" + C.FIELD_SORTORDER
                        + "," + C.FIELD_SOILANALYSISVERSION + "=@" + C.FIELD_SOILANALYSISVERSION
                        + "," + C.FIELD_SOILANALYSISJSON + "=@" + C.FIELD_SOILANALYSISJSON

                      + "," + C.FIELD_DELETED + "=@" + C.FIELD_DELETED+

                      "," + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID

                      + 

                  " WHERE " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + ";";




                using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                    {
                        // Parameters are bound by name, so their order here does not have to match
                        // the SQL text.
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTID, _VariableRateMapReportID);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEPRESCRIPTIONID, _VariableRatePrescriptionID);

                        cmd.Parameters.AddWithValue("@" + C.FIELD_SORTORDER, _SortOrder);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_SOILANALYSISVERSION, _SoilAnalysisVersion);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_SOILANALYSISJSON, _SoilAnalysisJSON);

                        long lDeleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@" + C.FIELD_DELETED, lDeleted);

                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID, _VariableRateMapReportPrescriptionID);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID, _VariableRateMapReportPrescriptionGroupID);




                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }







                // Set only after ExecuteNonQuery returns, so a throwing write leaves the flag as
                // it was.
                ExistsInDatabase = true;


                // The event is raised only after the write has succeeded, and only when an event
                // source is attached.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VariableRateMapReportPrescription_Changed(_VariableRateMapReportPrescriptionID, _VariableRateMapReportID, _VariableRatePrescriptionID, sourceScreen, CREventTypeVerb.Update);

                }
                ret = true;
            }
            catch (Exception ex)
            {
                logger.Error("VariableRateMapReportPrescription UpdateSaved Failed: " + ex.ToString());
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Same flow as UpdateSaved, with a plain INSERT and a Create event. The plain INSERT
        /// relies on SaveObject having found no row with this ID.
        /// </summary>
        private bool InsertNew(bool AddRevision, Guid sourceScreen)
        {
            bool ret = false;
            try
            {

                if (AddRevision)
                {

                    NewRevision();
                }

                string strsql = "INSERT INTO " + TableName + " (" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + "," + C.FIELD_DELETED + "," + C.FIELD_VARIABLERATEPRESCRIPTIONID + "," + C.FIELD_SORTORDER + "," + C.FIELD_SOILANALYSISVERSION + "," + C.FIELD_SOILANALYSISJSON + "," + C.FIELD_VARIABLERATEMAPREPORTID + "," + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + ") VALUES " +
                    "(@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + ",@" + C.FIELD_DELETED + ",@" + C.FIELD_VARIABLERATEPRESCRIPTIONID + ",@" + C.FIELD_SORTORDER
                    + ",@" + C.FIELD_SOILANALYSISVERSION + ",@" + C.FIELD_SOILANALYSISJSON + ",@" + C.FIELD_VARIABLERATEMAPREPORTID + ",@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + ");";




                using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                    {
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTID, _VariableRateMapReportID);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEPRESCRIPTIONID, _VariableRatePrescriptionID);

                        cmd.Parameters.AddWithValue("@" + C.FIELD_SORTORDER, _SortOrder);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_SOILANALYSISVERSION, _SoilAnalysisVersion);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_SOILANALYSISJSON, _SoilAnalysisJSON);

                        long lDeleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@" + C.FIELD_DELETED, lDeleted);

                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID, _VariableRateMapReportPrescriptionID);


                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID, _VariableRateMapReportPrescriptionGroupID);

                        

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }






                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VariableRateMapReportPrescription_Changed(_VariableRateMapReportPrescriptionID, _VariableRateMapReportID, _VariableRatePrescriptionID, sourceScreen, CREventTypeVerb.Create);
                }
                ret = true;


            }
            catch (Exception ex)
            {
                logger.Error("VariableRateMapReportPrescription InsertNew Failed:" + ex.ToString());
                ret = false;
            }

            return ret;
        }


        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public bool Delete(Guid sourceScreen)
        {
            return Delete(true, sourceScreen);
        }
        /// <summary>
        /// Marks the row as deleted with an UPDATE, sets Deleted on the object and raises a Destroy
        /// event carrying the IDs as they were when the method began. Unlike the group class, the
        /// IDs stay on the object, so a later Save updates this same row.
        /// </summary>
        public bool Delete(bool AddRevision, Guid sourceScreen)
        {
            bool ret = false;



            try
            {
                // The deleted revision is recorded before the UPDATE runs, so it is kept even if
                // the UPDATE throws.
                if (AddRevision)
                {

                    NewDeletedRevision();
                }

                Guid olduniquerowid = _VariableRateMapReportPrescriptionID;
                Guid oldfffileid = _VariableRateMapReportID;
                Guid oldsfileid = _VariableRatePrescriptionID;

                string strsql = "Update " + TableName + " set " + C.FIELD_DELETED + "=1 WHERE " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID;
                using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                    {
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID, _VariableRateMapReportPrescriptionID);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }


                // Reached only when the UPDATE ran without throwing; on failure the object's
                // Deleted flag is left unchanged.
                Deleted = true;
                ret = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VariableRateMapReportPrescription_Changed(olduniquerowid, oldfffileid, oldsfileid, sourceScreen, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                logger.Error("VariableRateMapReportPrescription Delete Failed: " + ex.ToString());
                ret = false;
            }
            return ret;
        }
    }
}
