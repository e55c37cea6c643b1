/*
 * Common base for database row objects. It holds the table and object names, connection info and
 * state flags, and creates the revision record that marks a row as needing sync. Subclasses supply
 * RowID and call NewRevision or NewDeletedRevision before writing their own row.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;
using System;
using System.Dynamic;

namespace CropRecordsClientDB;
[JsonObject(MemberSerialization.OptOut)]
public abstract class BaseRow : CropRecordsPCL.Models.IBaseRow
{
    [JsonIgnore]
    public ISRSQLiteTimingLogger TimingLogger = SQLLiteTimingLoggerFactory.GetTimingLogger();
    public String TableName { get; set; } = "";
    public String ObjectName { get; set; } = "";
    public DBInfo DBInfo { get; set; } = new DBInfo();

    public BaseRow() { }

    protected Revision NewRevision()
    {
        Revision revision = new Revision(DBInfo, TableName, RowID());
        // The change time is stamped only when SyncRequired was false, so a revision already
        // flagged for sync keeps its earlier time.
        if (revision.SyncRequired == false)
        {
            // Stored as UTC ticks.
            revision.DateChangedDINT = DateTime.Now.ToUniversalTime().Ticks;
        }
        revision.SyncRequired = true;
        revision.SyncError = false;
        revision.SyncErrorMessage = "";
        revision.ClientDeviceID = DBInfo.ClientDeviceID;
        revision.UserID = DBInfo.UserID;
        revision.Deleted = false;
        revision.Save();
        return revision;
    }

    protected Revision NewDeletedRevision()
    {
        Revision revision = NewRevision();
        // The revision is saved twice: once as not deleted inside NewRevision, then again with
        // Deleted set.
        revision.Deleted = true;
        revision.Save();
        return revision;
    }

    public abstract Guid RowID();
    public bool ExistsInDatabase { get; set; } = false;
    public bool Deleted { get; set; } = false;
}
