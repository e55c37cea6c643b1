/*
 * Provides the fertilizer meter parts used for bulk sync and for listing. A field-only row writes
 * itself into fertilizermeters with INSERT OR REPLACE, and a manager lists the meters that are not
 * deleted. A sync class turns a stored FertilizerMeter into an Obj_FertilizerMeter_V1, and a
 * received-object factory handles incoming revisions. The manager reads the ids first and then
 * constructs a FertilizerMeter per id, each of which runs its own load. Received revisions pass
 * through Obj_FertilizerMeter_Factory to the Obj_FertilizerMeter_V1_Factory overload that fills
 * the caller's FastUpdates list.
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
    public class FertilizerMeter_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get { return FertilizerMeterID; }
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
        /// With ReuseCommand true, only the values are rebound by position, so Cmd1 must already
        /// hold this fertilizermeters statement from an earlier call. With false, Cmd1 is rebuilt
        /// along with its eight parameters.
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
                    cmdWrapper.Cmd1.Dispose();
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }

                cmd = cmdWrapper.Cmd1;
                cmd.Parameters.Clear();

                // Covers the same eight columns that FertilizerMeter reads and writes, so a row
                // written here loads normally through FertilizerMeter. A conflicting existing row
                // is replaced rather than rejected.
                string InsertStatement = @"INSERT OR REPLACE INTO fertilizermeters (fertilizermeterid,obsolete,model,metertype,metermin,metermax,manufacturer,deleted) VALUES (@fertilizermeterid,@obsolete,@model,@metertype,@metermin,@metermax,@manufacturer,@deleted);";
                cmd.CommandText = InsertStatement;

                var Param01 = cmd.CreateParameter();
                var Param02 = cmd.CreateParameter();
                var Param03 = cmd.CreateParameter();
                var Param04 = cmd.CreateParameter();
                var Param05 = cmd.CreateParameter();
                var Param06 = cmd.CreateParameter();
                var Param07 = cmd.CreateParameter();
                var Param08 = cmd.CreateParameter();

                Param01.ParameterName = "@fertilizermeterid";
                Param02.ParameterName = "@obsolete";
                Param03.ParameterName = "@model";
                Param04.ParameterName = "@metertype";
                Param05.ParameterName = "@metermin";
                Param06.ParameterName = "@metermax";
                Param07.ParameterName = "@manufacturer";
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

            // Positions follow the Add order: 0 id, 1 obsolete, 2 model, 3 metertype, 4 metermin,
            // 5 metermax, 6 manufacturer, 7 deleted. Changing that order means changing these
            // indexes too.
            cmd.Parameters[0].Value = FertilizerMeterID; //fertilizermeter

            long f1 = Obsolete ? 1 : 0;
            cmd.Parameters[1].Value = f1;

            cmd.Parameters[2].Value = Model;
            cmd.Parameters[3].Value = MeterType;
            cmd.Parameters[4].Value = MeterMin;
            cmd.Parameters[5].Value = MeterMax;
            cmd.Parameters[6].Value = Manufacturer;

            // Deleted is bound as 1 or 0, just like obsolete.
            long f2 = Deleted ? 1 : 0;
            cmd.Parameters[7].Value = f2;

            cmd.ExecuteNonQuery();
        }

        #endregion

        #region IComparable<IBaseRow_FastUpdate> Members
        /// <summary>
        /// Compares only table names, so sorting keeps all fertilizermeters rows together among the
        /// other tables, in logical string order; rows of the same table compare as 0.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int CompareResult = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return CompareResult;
        }
        #endregion

        #region class variables (public)
        public Guid FertilizerMeterID = Guid.Empty;
        public string Model = "";
        public string MeterType = "";
        public string MeterMin = "";
        public string MeterMax = "";
        public string Manufacturer = "";
        public bool Obsolete;
        #endregion

        #region class variables (private)
        private string _TableName = "fertilizermeters"; //DB table columns start with lowercase
        public bool Deleted;
        #endregion
    }
    public class FertilizerMeter_EventArgs : CR_EventArgs
    {
        public Guid FertilizerMeterID = Guid.Empty;
        public bool Obsolete;
    }
    public static class FertilizerMeter_Manager
    {
        /// <summary>
        /// Any exception abandons the remaining work and returns what was collected. Because
        /// FertilizerMeter clears itself when its row is missing, an id deleted between the two
        /// steps still yields an object, but with Guid.Empty as its id.
        /// </summary>
        public static List<FertilizerMeter> FertilizerMeters(DBInfo dbinfo, bool includeObsolete)
        {
            List<FertilizerMeter> FertilizerMeters = new List<FertilizerMeter>();
            List<Guid> GuidList = new List<Guid>();

            try
            {
                string SelectCmdText = "";
                if (includeObsolete == false)
                {
                    // Without obsolete rows, only meters with obsolete=0 and deleted=0 are listed.
                    SelectCmdText = @"SELECT * FROM fertilizermeters WHERE (deleted = 0) and obsolete=0";
                }
                else
                {
                    SelectCmdText = @"SELECT * FROM fertilizermeters WHERE (deleted = 0)";
                }

                using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(SelectCmdText, con))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dt.Rows)
                                    {
                                        Guid fertilizermeterid = new Guid(row["fertilizermeterid"].ToString());
                                        GuidList.Add(fertilizermeterid);
                                    }
                                }
                            }
                        }
                    }
                    con.Close();
                }


                foreach (Guid thisGuid in GuidList)
                {
                    FertilizerMeters.Add(new FertilizerMeter(dbinfo, thisGuid));
                }
            }
            catch (Exception)
            {
            }

            return FertilizerMeters;
        }
    }
    [Attribute_SyncObjectName_Revision("fertilizermeters")]
    public class FertilizerMeter_Sync : IObj_Sync
    {
        public FertilizerMeter_Sync()
        {
            ObjectName = "fertilizermeter";
            ObjectNamePlural = "fertilizermeters";
            LatestVersion = 1; //increment when changes are made to the structure of RevisionObject
        }

        /// <summary>
        /// If Load finds no row, it clears the object and leaves FertilizerMeterID at Guid.Empty;
        /// this reassignment restores the revision's RowID so the sync object still names the row.
        /// </summary>
        protected override System.Object GetSyncObject(Revision revision)
        {
            FertilizerMeter fertilizermeter = new FertilizerMeter(revision.DBInfo, revision.RowID);
            fertilizermeter.FertilizerMeterID = revision.RowID;

            return ToSyncObject(fertilizermeter, revision);
        }

        /// <summary>
        /// When either the stored row or the revision is marked deleted, only FertilizerMeterID is
        /// copied, which leaves a deletion stub; if an exception is thrown, the result is null.
        /// </summary>
        public Object ToSyncObject(FertilizerMeter fertilizermeter, Revision revision)
        {
            System.Object SyncObject = null;

            try
            {
                CropRecordsPCL.Sync.Obj_FertilizerMeter_V1 so = new CropRecordsPCL.Sync.Obj_FertilizerMeter_V1();
                so.FertilizerMeterID = fertilizermeter.FertilizerMeterID;

                if (fertilizermeter.Deleted == false && revision.Deleted == false)
                {

                    so.Model = fertilizermeter.Model;
                    so.MeterType = fertilizermeter.MeterType;
                    so.MeterMin = fertilizermeter.MeterMin;
                    so.MeterMax = fertilizermeter.MeterMax;
                    so.Manufacturer = fertilizermeter.Manufacturer;
                    
                    so.Obsolete = fertilizermeter.Obsolete;
                }

                SyncObject = so;
            }
            catch
            {

            }

            return SyncObject;
        }
    }
    [Attribute_SyncObjectName_Received("fertilizermeter")]
    [SRDISingleton]
    internal class Obj_FertilizerMeter_Factory : IObj_Factory
    {
        Obj_FertilizerMeter_V1_Factory v1Factory;

        public Obj_FertilizerMeter_Factory(Obj_FertilizerMeter_V1_Factory obj_FertilizerMeter_V1_Factory) 
    	{ 
            v1Factory = obj_FertilizerMeter_V1_Factory; 
        }

        #region IObj_Factory Members

        /// <summary>
        /// Passes the call on unchanged, including the ref list that Obj_FertilizerMeter_V1_Factory
        /// appends to.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

        #endregion
    }
}
