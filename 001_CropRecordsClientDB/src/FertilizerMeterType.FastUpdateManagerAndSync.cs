/*
 * Groups the fertilizer meter type parts used for bulk sync and for listing. A field-only row
 * writes itself into fertilizermetertypes with INSERT OR REPLACE, and a manager lists the types
 * that are not deleted. A sync class turns a stored FertilizerMeterType into an
 * Obj_FertilizerMeterType_V1, and factories apply revisions received from elsewhere. The manager
 * reads the ids first and then builds one FertilizerMeterType per id.
 * Obj_FertilizerMeterType_Factory routes every received revision to the list-building overload,
 * which appends the row and its database revision to the caller's FastUpdates list.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A field-only copy of one fertilizermetertypes row that is built without reading the
    /// database; UniqueRowID exposes its key.
    /// </summary>
    public class FertilizerMeterType_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get { return FertilizerMeterTypeID; }
        }

        #region IBaseRow_FastUpdate Members
        public string TableName
        {
            get
            {
                return _TableName;
            }

            set
            {
                _TableName = value;
            }
        }

        /// <summary>
        /// With ReuseCommand false, replaces Cmd1 with a new command on the wrapper's connection
        /// and adds eight parameters in column order. With true, it only rebinds values by
        /// position, so true is valid only when the previous call prepared this same
        /// fertilizermetertypes statement in Cmd1.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cmdWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cmdWrapper.Cmd1;

            if (ReuseCommand == false)
            {
                if (cmdWrapper.Cmd1 == null)
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                else
                {
                    // The previous command is disposed before it is replaced, so the wrapper holds
                    // only one live Cmd1.
                    cmdWrapper.Cmd1.Dispose();
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }

                cmd = cmdWrapper.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite delete any row that conflicts on a unique or
                // primary key and then insert this one, instead of failing the insert.
                string InsertStatement = @"INSERT OR REPLACE INTO fertilizermetertypes (fertilizermetertypeid,obsolete,sortorder,metertype,metermin,metermax,description,deleted) VALUES (@fertilizermetertypeid,@obsolete,@sortorder,@metertype,@metermin,@metermax,@description,@deleted);";
                cmd.CommandText = InsertStatement;

                var Param01 = cmd.CreateParameter();
                var Param02 = cmd.CreateParameter();
                var Param03 = cmd.CreateParameter();
                var Param04 = cmd.CreateParameter();
                var Param05 = cmd.CreateParameter();
                var Param06 = cmd.CreateParameter();
                var Param07 = cmd.CreateParameter();
                var Param08 = cmd.CreateParameter();

                Param01.ParameterName = "@fertilizermetertypeid";
                Param02.ParameterName = "@obsolete";
                Param03.ParameterName = "@sortorder";
                Param04.ParameterName = "@metertype";
                Param05.ParameterName = "@metermin";
                Param06.ParameterName = "@metermax";
                Param07.ParameterName = "@description";
                Param08.ParameterName = "@deleted";

                cmd.Parameters.Add(Param01);
                cmd.Parameters.Add(Param02);
                cmd.Parameters.Add(Param03);
                cmd.Parameters.Add(Param04);
                cmd.Parameters.Add(Param05);
                cmd.Parameters.Add(Param06);
                cmd.Parameters.Add(Param07);
                cmd.Parameters.Add(Param08);
            }

            // These index positions must match the Add order above: 0 id, 1 obsolete, 2 sortorder,
            // 3 metertype, 4 metermin, 5 metermax, 6 description, 7 deleted.
            cmd.Parameters[0].Value = FertilizerMeterTypeID; //fertilizermetertype

            // Booleans are stored as long 1 or 0.
            long f1 = Obsolete ? 1 : 0;
            cmd.Parameters[1].Value = f1;

            cmd.Parameters[2].Value = SortOrder;
            cmd.Parameters[3].Value = MeterType;
            cmd.Parameters[4].Value = MeterMin;
            cmd.Parameters[5].Value = MeterMax;
            cmd.Parameters[6].Value = Description;

            long f2 = Deleted ? 1 : 0;
            cmd.Parameters[7].Value = f2;

            cmd.ExecuteNonQuery();
        }

        #endregion

        #region IComparable<IBaseRow_FastUpdate> Members
        /// <summary>
        /// Orders only by table name with a logical string comparison, so sorting a mixed list puts
        /// rows of the same table next to each other; two rows of one table compare as 0.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int CompareResult = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return CompareResult;
        }
        #endregion

        #region class variables (public)
        public Guid FertilizerMeterTypeID = Guid.Empty;
        public long SortOrder;
        public bool Obsolete;
        public string MeterType = "";
        public string MeterMin = "";
        public string MeterMax = "";
        public string Description = "";
        #endregion

        #region class variables (private)
        /// <summary>
        /// CompareTo and ToDatabaseRevisionFast both read this name.
        /// </summary>
        private string _TableName = "fertilizermetertypes"; //DB table columns start with lowercase
        public bool Deleted;
        #endregion
    }
    public class FertilizerMeterType_EventArgs : CR_EventArgs
    {
        public Guid FertilizerMeterTypeID = Guid.Empty;
        public bool Obsolete;
        public string MeterType = "";
    }
    public static class FertilizerMeterType_Manager
    {
        /// <summary>
        /// Runs one SELECT for the ids, closes that connection, and then constructs a
        /// FertilizerMeterType for each id. Any exception, such as a malformed id string passed to
        /// new Guid, is swallowed, and the list built so far is returned, which may be empty.
        /// </summary>
        public static List<FertilizerMeterType> FertilizerMeterTypes(DBInfo dbinfo, bool includeObsolete)
        {
            List<FertilizerMeterType> FertilizerMeterTypes = new List<FertilizerMeterType>();
            List<Guid> GuidList = new List<Guid>();

            try
            {
                string SelectCmdText = "";
                // When includeObsolete is false, the query adds obsolete=0; deleted rows are
                // excluded in both cases.
                if (includeObsolete == false)
                {
                    SelectCmdText = @"SELECT * FROM fertilizermetertypes WHERE (deleted = 0) and obsolete=0";
                }
                else
                {
                    SelectCmdText = @"SELECT * FROM fertilizermetertypes WHERE (deleted = 0)";
                }

                using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SelectCmdText, con))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            // Here the adapter gets null where the entity classes pass a timing
                            // logger.
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        Guid fertilizermetertypeid = new Guid(row["fertilizermetertypeid"].ToString());
                                        GuidList.Add(fertilizermetertypeid);
                                    }
                                }
                            }
                        }
                    }
                    con.Close();
                }


                // Ids are collected first, so each object is built only after the listing
                // connection has closed.
                foreach (Guid thisGuid in GuidList)
                {
                    FertilizerMeterTypes.Add(new FertilizerMeterType(dbinfo, thisGuid));
                }
            }
            catch (Exception)
            {
            }

            return FertilizerMeterTypes;
        }
    }
    [Attribute_SyncObjectName_Revision("fertilizermetertypes")]
    public class FertilizerMeterType_Sync : IObj_Sync
    {
        /// <summary>
        /// The plural name matches the table name given in the class attribute.
        /// </summary>
        public FertilizerMeterType_Sync()
        {
            ObjectName = "fertilizermetertype";
            ObjectNamePlural = "fertilizermetertypes";
            LatestVersion = 1; //increment when changes are made to the structure of RevisionObject
        }

        /// <summary>
        /// Loads the current row for the revision's RowID, then sets the id back to RowID so the
        /// sync object carries it even if the load left it unset.
        /// </summary>
        protected override System.Object GetSyncObject(Revision revision)
        {
            FertilizerMeterType fertilizermetertype = new FertilizerMeterType(revision.DBInfo, revision.RowID);
            fertilizermetertype.FertilizerMeterTypeID = revision.RowID;

            return ToSyncObject(fertilizermetertype, revision);
        }

        /// <summary>
        /// Example: a deleted row or a deletion revision yields an object with only
        /// FertilizerMeterTypeID set and every other field at its default. Any exception while
        /// building it is swallowed, and null is returned.
        /// </summary>
        public Object ToSyncObject(FertilizerMeterType fertilizermetertype, Revision revision)
        {
            System.Object SyncObject = null;

            try
            {
                CropRecordsPCL.Sync.Obj_FertilizerMeterType_V1 so = new CropRecordsPCL.Sync.Obj_FertilizerMeterType_V1();
                so.FertilizerMeterTypeID = fertilizermetertype.FertilizerMeterTypeID;

                if (fertilizermetertype.Deleted == false && revision.Deleted == false)
                {

                    so.SortOrder = fertilizermetertype.SortOrder;
                    so.MeterType = fertilizermetertype.MeterType;
                    so.MeterMin = fertilizermetertype.MeterMin;
                    so.MeterMax = fertilizermetertype.MeterMax;
                    so.Description = fertilizermetertype.Description;
                    
                    so.Obsolete = fertilizermetertype.Obsolete;
                }

                SyncObject = so;
            }
            catch
            {

            }

            return SyncObject;
        }
    }
    [Attribute_SyncObjectName_Received("fertilizermetertype")]
    [SRDISingleton]
    internal class Obj_FertilizerMeterType_Factory : IObj_Factory
    {
        Obj_FertilizerMeterType_V1_Factory v1Factory;

        public Obj_FertilizerMeterType_Factory(Obj_FertilizerMeterType_V1_Factory obj_FertilizerMeterType_V1_Factory) 
    	{ 
            v1Factory = obj_FertilizerMeterType_V1_Factory; 
        }

        #region IObj_Factory Members

        /// <summary>
        /// Hands every received revision to the list-building overload and never to the one that
        /// saves directly.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

        #endregion
    }
    [SRDISingleton]
    internal class Obj_FertilizerMeterType_V1_Factory
    {
        /// <summary>
        /// Loads or creates the entity and overwrites its fields from the deserialized JSON, taking
        /// Deleted from the revision. It then saves with a database revision built from that
        /// entity, and returns a fresh default result.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            CropRecordsPCL.Sync.Obj_FertilizerMeterType_V1 so = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizerMeterType_V1>(revision.ObjectData);
            FertilizerMeterType fertilizermetertype = new FertilizerMeterType(revision.DBInfo, so.FertilizerMeterTypeID);

            fertilizermetertype.FertilizerMeterTypeID = so.FertilizerMeterTypeID;

            fertilizermetertype.Description = so.Description;
            fertilizermetertype.SortOrder = so.SortOrder;
            fertilizermetertype.MeterType = so.MeterType;
            fertilizermetertype.MeterMin = so.MeterMin;
            fertilizermetertype.MeterMax = so.MeterMax;
            fertilizermetertype.Obsolete = so.Obsolete;
            fertilizermetertype.Deleted = revision.Deleted;

            var DBRevision = revision.ToDatabaseRevision(so.FertilizerMeterTypeID, fertilizermetertype);
            fertilizermetertype.Save(DBRevision);

            return Result;
        }

        /// <summary>
        /// Builds a fast-update row from the JSON and issues no SQL itself. It appends the row and
        /// then its database revision to FastUpdates, in that order.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            CropRecordsPCL.Sync.Obj_FertilizerMeterType_V1 so = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizerMeterType_V1>(revision.ObjectData);
            FertilizerMeterType_FastUpdate fertilizermetertype = new FertilizerMeterType_FastUpdate();

            fertilizermetertype.FertilizerMeterTypeID = so.FertilizerMeterTypeID;

            fertilizermetertype.Description = so.Description;
            fertilizermetertype.SortOrder = so.SortOrder;
            fertilizermetertype.MeterType = so.MeterType;
            fertilizermetertype.MeterMin = so.MeterMin;
            fertilizermetertype.MeterMax = so.MeterMax;
            fertilizermetertype.Obsolete = so.Obsolete;
            // Deleted comes from the revision rather than the JSON, so a deletion revision queues
            // deleted=1 together with the received field values.
            fertilizermetertype.Deleted = revision.Deleted;

            var DBRevision = revision.ToDatabaseRevisionFast(so.FertilizerMeterTypeID, fertilizermetertype.TableName);
            FastUpdates.Add(fertilizermetertype);
            FastUpdates.Add(DBRevision);

            return Result;
        }
    }
}
