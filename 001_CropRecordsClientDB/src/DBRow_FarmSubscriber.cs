using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

#region Factory

[Attribute_SyncObjectName_Received("farmsubscriber")]
[SRDISingleton]
internal class Obj_FarmSubscriber_Factory : IObj_Factory
{
    private Obj_FarmSubscriber_V1_Factory? _obj_FarmSubscriber_V1_Factory;

    public Obj_FarmSubscriber_Factory(Obj_FarmSubscriber_V1_Factory obj_FarmSubscriber_V1_Factory)
    {
        _obj_FarmSubscriber_V1_Factory = obj_FarmSubscriber_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        return _obj_FarmSubscriber_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}


[SRDISingleton]
internal class Obj_FarmSubscriber_V1_Factory
{
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        var result = new ProcessRevisionResult();
        try
        {
            var sv = JsonConvert.DeserializeObject<Obj_FarmSubscriber_V1>(revision.ObjectData);

            var farmsubscriber = new FarmSubscriber(revision.DBInfo, sv.FarmSubscriberID);
            farmsubscriber.ClientDeviceID = sv.ClientDeviceID;
            farmsubscriber.FarmSubscriberID = sv.FarmSubscriberID;
            farmsubscriber.FarmID = sv.FarmID;
            farmsubscriber.AllowEdits = sv.AllowEdits;
            farmsubscriber.Initialized = sv.Initialized;

            farmsubscriber.Deleted = revision.Deleted;


            var trevision = revision.ToDatabaseRevision(sv.FarmSubscriberID, farmsubscriber);
            farmsubscriber.Save(trevision);

            result.Success = true;

        }
        catch (Exception ex)
        {
            result.Success = false;
            result.ErrorMessage = "Obj_FarmSubscriber_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return result;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        var result = new ProcessRevisionResult();
        try
        {
            var sv = JsonConvert.DeserializeObject<Obj_FarmSubscriber_V1>(revision.ObjectData);

            var farmsubscriber_fastupdate = new FarmSubscriber_FastUpdate();
            farmsubscriber_fastupdate.ClientDeviceID = sv.ClientDeviceID;
            farmsubscriber_fastupdate.FarmSubscriberID = sv.FarmSubscriberID;
            farmsubscriber_fastupdate.FarmID = sv.FarmID;
            farmsubscriber_fastupdate.AllowEdits = sv.AllowEdits;
            farmsubscriber_fastupdate.Initialized = sv.Initialized;

            farmsubscriber_fastupdate.Deleted = revision.Deleted;


            var trevision = revision.ToDatabaseRevisionFast(sv.FarmSubscriberID, farmsubscriber_fastupdate.TableName);

            FastUpdates.Add(farmsubscriber_fastupdate);
            FastUpdates.Add(trevision);

            result.Success = true;

        }
        catch (Exception ex)
        {
            result.Success = false;
            result.ErrorMessage = "Obj_FarmSubscriber_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return result;
    }
}


#endregion

#region Database Row
/// <summary>
/// Represents a FarmSubscriber record in the database.
/// </summary>
public class FarmSubscriber : BaseRow, IFarmSubscriber
{
    // PublicPropertiesFor_FarmSubscriber

    /// <summary>
    /// FarmSubscriberID
    /// </summary>
    public Guid FarmSubscriberID { get; set; } = System.Guid.Empty;

    /// <summary>
    /// FarmID of the farm that shared to ClientDeviceID
    /// </summary>
    public Guid FarmID { get; set; } = System.Guid.Empty;

    /// <summary>
    /// ClientDeviceID of the Shared device
    /// </summary>
    public Guid ClientDeviceID { get; set; } = System.Guid.Empty;


    /// <summary>
    /// Object of the associated Farm.
    /// Setting this to Null will set the FarmID to System.Guid.Empty
    /// </summary>
    public Farm_Desktop? Farm
    {
        get
        {
            return new Farm_Desktop(DBInfo, FarmID);
        }
        set
        {
            if (value != null)
            {
                FarmID = value.FarmID;
            }
            else
            {
                FarmID = System.Guid.Empty;
            }
        }
    }


    public bool AllowEdits { get; set; }
    public bool Initialized { get; set; }

    /// <summary>
    /// Constructor for an empty FarmSubscriber record to be loaded or saved in the database.
    /// </summary>
    public FarmSubscriber(DBInfo dbinfo)
    {
        init();
        DBInfo = dbinfo;
    }

    /// <summary>
    /// Constructor that automatically loads a FarmSubscriber record from the database using the provided FarmSubscriberID to Load.
    /// </summary>
    /// <param name="FarmSubscriberIDToLoad">FarmSubscriberID of the FarmSubscriber to load from the database.</param>
    public FarmSubscriber(DBInfo dbinfo, System.Guid FarmSubscriberID)
    {
        init();
        DBInfo = dbinfo;
        Load(FarmSubscriberID);
    }

    private void init()
    {
        TableName = "farmsubscribers";
        ObjectName = "farmsubscriber";
    }

    /// <summary>
    /// Loads a FarmSubscriber record from the database using the provided FarmSubscriberIDToLoad
    /// </summary>
    /// <param name="FarmSubscriberIDToLoad">FarmSubscriberID of the FarmSubscriber to load from the database.</param>
    public bool Load(Guid FarmSubscriberIDToLoad)
    {
        this.FarmSubscriberID = FarmSubscriberIDToLoad;
        bool Exists = false;
#if DEBUG
        if (FarmSubscriberIDToLoad == System.Guid.Empty) { Console.WriteLine("WARNING: Loading empty record from database"); }
#endif
        if (FarmSubscriberIDToLoad != System.Guid.Empty)
        {
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT * FROM farmsubscribers WHERE farmsubscriberid=@farmsubscriberid";

                using SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString);
                myConnection.Open();
                using (SQLiteCommand myCommand = new SQLiteCommand(sql, myConnection))
                {
                    myCommand.Parameters.AddWithValue("@farmsubscriberid", FarmSubscriberIDToLoad);
                    using var da = new SRSQLiteDataAdapter(myCommand, TimingLogger);
                    {
                        var dt = new DataTable();
                        da.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            var r1 = dt.Rows[0];
                            this.FarmID = ((Guid)r1["farmid"]);
                            this.ClientDeviceID = ((Guid)r1["clientdeviceid"]);

                            long i = (long)r1["allowedits"];
                            this.AllowEdits = i != 0;

                            long i2 = (long)r1["initialized"];
                            this.Initialized = i2 != 0;

                            long i3 = (long)r1["deleted"];
                            Deleted = i3 != 0;

                            Exists = true;
                            ExistsInDatabase = true;
                        }

                    };
                }
                myConnection.Close();

            }
        }
        if (!Exists)
        {
            Clear();
        }
        return Exists;
    }

    private void Clear()
    {
        this.FarmSubscriberID = System.Guid.Empty;
        this.FarmID = System.Guid.Empty;
        this.ClientDeviceID = System.Guid.Empty;
        this.AllowEdits = false;
        this.Initialized = false;
        this.Deleted = false;
        this.ExistsInDatabase = false;

    }

    public void Save(Revision revision)
    {
        SaveObject(false);
    }
    /// <summary>
    /// Saves the current record to the database using the FarmSubscriberID if it exists in the database,
    /// or creates a new record in the database if the FarmSubscriberID is empty.
    /// </summary>
    public void Save()
    {
        SaveObject(true);
    }
    private void SaveObject(bool AddRevision)
    {
        // Create new ID and save new record to database
        if (this.FarmSubscriberID == System.Guid.Empty)
        {
#if DEBUG
            // This shouldn't happen, so lets log it.
            Console.WriteLine($"Saving {ObjectName} with a {TableName}ID of Empty.");
#endif
            // Assign a new FarmSubscriberID to this record.
            this.FarmSubscriberID = System.Guid.NewGuid();
        }
        // Check to see if a record with this GUID already exists in the database.
        bool found = false;
        lock (typeof(DatabaseLocker))
        {

            string sql = "Select farmsubscriberid From farmsubscribers WHERE farmsubscriberid=@farmsubscriberid";

            using SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString);
            using (SQLiteCommand myCommand = new SQLiteCommand(sql, myConnection))
            {
                myConnection.Open();
                myCommand.Parameters.AddWithValue("@farmsubscriberid", this.FarmSubscriberID);
                using var da = new SRSQLiteDataAdapter(myCommand, TimingLogger);
                {
                    var dt = new DataTable();
                    da.Fill(dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        found = true;
                    }
                };
            }
            myConnection.Close();

        }
        if (found)
        {
            UpdateSaved(AddRevision); // Update the record
        }
        else
        {
            // Record not found in database so create a new one.
            InsertNew(AddRevision);

        }
    }

    private void UpdateSaved(bool AddRevision)
    {
        // Update current record.
        if (AddRevision)
        {
            NewRevision();
        }

        // LastUpdateByApplicationUserID
        // LastUpdateByApplicationUserID and LastUpdateByClientDeviceID ARE NOT PART OF THIS OBJECT, they are handled in Database_Interface.cs

        // DateLastUpdated
        // DateLastUpdated IS NOT PART OF THIS OBJECT, it is handled in Database_Interface.cs

        lock (typeof(DatabaseLocker))
        {
            string sqlUpdate2 = $"UPDATE farmsubscribers SET farmid=@farmid,clientdeviceid=@clientdeviceid,allowedits=@allowedits,initialized=@initialized,deleted=@deleted  WHERE farmsubscriberid=@farmsubscriberid;";
            using SQLiteConnection myConnection2 = new SQLiteConnection(DBInfo.ConnectionString);
            myConnection2.Open();
            using (SQLiteCommand myCommand2 = new SQLiteCommand(sqlUpdate2, myConnection2))
            {
                myCommand2.Parameters.AddWithValue("@farmid", this.FarmID);
                myCommand2.Parameters.AddWithValue("@clientdeviceid", this.ClientDeviceID);
                long allowedits = this.AllowEdits == true ? 1 : 0;
                myCommand2.Parameters.AddWithValue("@allowedits", allowedits);
                long initialized = this.Initialized == true ? 1 : 0;
                myCommand2.Parameters.AddWithValue("@initialized", initialized);
                myCommand2.Parameters.AddWithValue("@farmsubscriberid", FarmSubscriberID);
                long i_Deleted = Deleted == true ? 1 : 0;
                myCommand2.Parameters.AddWithValue("@deleted", i_Deleted);


                myCommand2.ExecuteNonQuery();
            }
            myConnection2.Close();

            ExistsInDatabase = true;

            // This is part of the Event Reporting System (CropRecords_EventReport.cs defines all the events and naming conventions.)
            DBInfo.CREventSource?.FarmSubscriber_Changed(this.FarmSubscriberID, this.FarmID, this.ClientDeviceID, this.AllowEdits, this.Initialized, CREventTypeVerb.Update);

        }
    }

    private void InsertNew(bool AddRevision)
    {
        // Insert new record.
        if (AddRevision)
        {
            NewRevision();
        }

        // LastUpdateByApplicationUserID and LastUpdateByClientDeviceID ARE NOT PART OF THIS OBJECT, they are handled in Database_Interface.cs

        var DateLastUpdated = DateTime.Now.ToUniversalTime();
        lock (typeof(DatabaseLocker))
        {

            string sqlInsert = "INSERT INTO farmsubscribers (farmsubscriberid,farmid,clientdeviceid,allowedits,initialized,deleted) VALUES (@farmsubscriberid,@farmid,@clientdeviceid,@allowedits,@initialized,@deleted);";

            using SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString);
            myConnection.Open();
            using (SQLiteCommand myCommand = new SQLiteCommand(sqlInsert, myConnection))
            {
                myCommand.Parameters.AddWithValue("@farmid", this.FarmID);
                myCommand.Parameters.AddWithValue("@clientdeviceid", this.ClientDeviceID);
                long allowedits = this.AllowEdits == true ? 1 : 0;
                myCommand.Parameters.AddWithValue("@allowedits", allowedits);
                long initialized = this.Initialized == true ? 1 : 0;
                myCommand.Parameters.AddWithValue("@initialized", initialized);
                myCommand.Parameters.AddWithValue("@farmsubscriberid", this.FarmSubscriberID);
                long i_Deleted = Deleted == true ? 1 : 0;
                myCommand.Parameters.AddWithValue("@deleted", i_Deleted);
                myCommand.ExecuteNonQuery();
            }
            myConnection.Close();
            ExistsInDatabase = true;

            // This is part of the Event Reporting System (CropRecords_EventReport.cs defines all the events and naming conventions.)
            DBInfo.CREventSource?.FarmSubscriber_Changed(this.FarmSubscriberID, this.FarmID, this.ClientDeviceID, this.AllowEdits, this.Initialized, CREventTypeVerb.Create);
        }
    }

    /// <summary>
    /// Sets the Deleted flag in the database to true and clears all the internal variables.
    /// </summary>
    public void Delete()
    {
        Delete(true);
    }

    public void Delete(bool AddRevision)
    {
        if (AddRevision)
        {
            NewDeletedRevision();
        }

        // This is part of the Event Reporting System (CropRecords_EventReport.cs defines all the events and naming conventions.)
        var oldvalue_FarmSubscriberID = this.FarmSubscriberID;
        var oldvalue_FarmID = this.FarmID;
        var oldvalue_ClientDeviceID = this.ClientDeviceID;
        var oldvalue_AllowEdits = this.AllowEdits;
        var oldvalue_Initialized = this.Initialized;


        var DateLastUpdated = DateTime.Now.ToUniversalTime();
        lock (typeof(DatabaseLocker))
        {

            string sqlDelete = $"UPDATE farmsubscribers SET deleted=1 WHERE farmsubscriberid=@farmsubscriberid";
            using SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString);
            using (SQLiteCommand myCommand = new SQLiteCommand(sqlDelete, myConnection))
            {
                myConnection.Open();
                myCommand.Parameters.AddWithValue("@farmsubscriberid", this.FarmSubscriberID);
                myCommand.ExecuteNonQuery();
                Clear();

            }
            myConnection.Close();
        }
        Deleted = true;

        // This is part of the Event Reporting System (CropRecords_EventReport.cs defines all the events and naming conventions.)
        DBInfo.CREventSource?.FarmSubscriber_Changed(oldvalue_FarmSubscriberID, oldvalue_FarmID, oldvalue_ClientDeviceID, oldvalue_AllowEdits, oldvalue_Initialized, CREventTypeVerb.Destroy);

    }

    public override Guid RowID()
    {
        return FarmSubscriberID;
    }

}

#endregion

#region Fast Update Row
public class FarmSubscriber_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    /// <summary>
    /// FarmSubscriberID
    /// </summary>
    public Guid FarmSubscriberID = System.Guid.Empty;

    /// <summary>
    /// FarmID of the farm that shared to ClientDeviceID
    /// </summary>
    public Guid FarmID = System.Guid.Empty;

    /// <summary>
    /// ClientDeviceID of the Shared device
    /// </summary>
    public Guid ClientDeviceID = System.Guid.Empty;


    public string TableName { get; set; } = "farmsubscribers";

    public Guid UniqueRowID
    {
        get
        {
            return FarmSubscriberID;
        }
    }

    public bool AllowEdits;
    public bool Initialized;

    public bool Deleted;

    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        var wrappercommand = (CommandWrapperSQLite)commandWrapper;
        SQLiteCommand command = wrappercommand.Cmd1;
        if (!ReuseCommand)
        {
            // This is the SQL string to update a row.
            if (wrappercommand.Cmd1 == null)
            {
                wrappercommand.Cmd1 = wrappercommand.Connection.CreateCommand();
            }
            else
            {
                wrappercommand.Cmd1.Dispose();
                wrappercommand.Cmd1 = wrappercommand.Connection.CreateCommand();
            }
            command = wrappercommand.Cmd1;
            command.Parameters.Clear();
            string sql = "INSERT OR REPLACE INTO farmsubscribers (farmsubscriberid,farmid,clientdeviceid,allowedits,initialized,deleted) VALUES (@farmsubscriberid,@farmid,@clientdeviceid,@allowedits,@initialized,@deleted);";
            command.CommandText = sql;
            var p1 = command.CreateParameter();
            var p2 = command.CreateParameter();
            var p3 = command.CreateParameter();
            var p4 = command.CreateParameter();
            var p5 = command.CreateParameter();
            var p6 = command.CreateParameter();

            p1.ParameterName = "@farmsubscriberid";
            p2.ParameterName = "@farmid";
            p3.ParameterName = "@clientdeviceid";
            p4.ParameterName = "@allowedits";
            p5.ParameterName = "@initialized";
            p6.ParameterName = "@deleted";
            command.Parameters.Add(p1);
            command.Parameters.Add(p2);
            command.Parameters.Add(p3);
            command.Parameters.Add(p4);
            command.Parameters.Add(p5);
            command.Parameters.Add(p6);

        }
        command.Parameters[0].Value = this.FarmSubscriberID;
        command.Parameters[1].Value = this.FarmID;
        command.Parameters[2].Value = this.ClientDeviceID;
        long allowedits = this.AllowEdits == true ? 1 : 0;
        command.Parameters[3].Value = allowedits;
        long initialized = this.Initialized == true ? 1 : 0;
        command.Parameters[4].Value = initialized;


        long l_Deleted = this.Deleted == true ? 1 : 0;
        command.Parameters[5].Value = l_Deleted;

        command.ExecuteNonQuery();
    }

    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
}

#endregion

#region Event Args
/// <summary>
/// This is the FarmSubscriber Changed Event Arguments. This includes FarmSubscriberID, FarmID, ClientDeviceID, AllowEdits and Initialized properties.
/// </summary>
public class FarmSubscriber_EventArgs : CR_EventArgs
{
    /// <summary>
    /// FarmSubscriberID
    /// </summary>
    public System.Guid FarmSubscriberID = System.Guid.Empty;

    /// <summary>
    /// FarmID of the farm that shared to ClientDeviceID
    /// </summary>
    public System.Guid FarmID = System.Guid.Empty;

    /// <summary>
    /// ClientDeviceID of the Shared device
    /// </summary>
    public System.Guid ClientDeviceID = System.Guid.Empty;


    public bool AllowEdits;
    public bool Initialized;
}
#endregion

#region Database Sync Handler
[Attribute_SyncObjectName_Revision("farmsubscribers")]
public class FarmSubscriber_Sync : IObj_Sync
{
    public FarmSubscriber_Sync()
    {
        ObjectName = "farmsubscriber";
        ObjectNamePlural = "farmsubscribers";
        LatestVersion = 1;
    }

    protected override object? GetSyncObject(Revision revision)
    {
        var farmsubscriber = new FarmSubscriber(revision.DBInfo, revision.RowID);
        farmsubscriber.FarmSubscriberID = revision.RowID;
        return ToSyncObject(farmsubscriber, revision);
    }

    public object? ToSyncObject(FarmSubscriber farmsubscriber, Revision revision)
    {
        object? SyncObject = null;

        try
        {

            var SyncObj = new Obj_FarmSubscriber_V1();
            SyncObj.FarmSubscriberID = farmsubscriber.FarmSubscriberID;

            if (farmsubscriber.Deleted == false && revision.Deleted == false)
            {
                SyncObj.ClientDeviceID = farmsubscriber.ClientDeviceID;
                SyncObj.FarmID = farmsubscriber.FarmID;

                SyncObj.AllowEdits = farmsubscriber.AllowEdits;
                SyncObj.Initialized = farmsubscriber.Initialized;
            }

            SyncObject = SyncObj;
        }
        catch { }
        return SyncObject;
    }
}

#endregion


#region Manager
public static class FarmSubscriber_Manager
{
    public static bool UserHasWriteAccess(this FarmSubscriber farmsubscriber, Guid UserID)
    {
        bool ret = false;


        if (farmsubscriber.AllowEdits)
        {
            ret = true;
        }

        return ret;
    }
}
#endregion
