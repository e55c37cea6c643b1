/*
 * Converts grower group membership rows to and from the version 1 sync format.
 * CompanyGrowerGroupGrower_Sync reads the row named by an outgoing revision and packs it into an
 * Obj_CompanyGrowerGroupGrower_V1. For an incoming revision, Obj_CompanyGrowerGroupGrower_Factory
 * passes it to Obj_CompanyGrowerGroupGrower_V1_Factory. That factory either saves the row directly
 * or queues a row write and a revision write for the caller. Failures become a null object or a
 * failed ProcessRevisionResult instead of an exception.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB;

/// <summary>
/// Registered under the plural table name for outgoing revisions; LatestVersion 1 matches the only
/// object shape built here.
/// </summary>
[Attribute_SyncObjectName_Revision("companygrowergroupgrowers")]
public class CompanyGrowerGroupGrower_Sync : IObj_Sync
{
    public CompanyGrowerGroupGrower_Sync() {
        ObjectName = "companygrowergroupgrower";
        ObjectNamePlural = "companygrowergroupgrowers";
        LatestVersion = 1;
    }

    /// <summary>
    /// Loads the row by the revision's RowID and then sets that ID again, so the object carries it
    /// even when no row was found.
    /// </summary>
    protected override object? GetSyncObject(Revision revision) {
        CompanyGrowerGroupGrower companygrowergroupgrower = new CompanyGrowerGroupGrower(revision.DBInfo, revision.RowID);
        companygrowergroupgrower.CompanyGrowerGroupGrowerID = revision.RowID;
        return ToSyncObject(companygrowergroupgrower, revision);
    }

    public object? ToSyncObject(CompanyGrowerGroupGrower companygrowergroupgrower, Revision revision) {

        object? Obj = null;

        try {

            Obj_CompanyGrowerGroupGrower_V1 Sync_CompanyGrowerGroupGrower_V1 = new Obj_CompanyGrowerGroupGrower_V1();
            Sync_CompanyGrowerGroupGrower_V1.CompanyGrowerGroupGrowerID = companygrowergroupgrower.CompanyGrowerGroupGrowerID;

            // When either the stored row or the revision is deleted, only the ID is filled in and
            // the link IDs keep the sync object's defaults.
            if (companygrowergroupgrower.Deleted == false && revision.Deleted == false) {
                Sync_CompanyGrowerGroupGrower_V1.CompanyGrowerGroupID = companygrowergroupgrower.CompanyGrowerGroupID;
                Sync_CompanyGrowerGroupGrower_V1.GrowerID = companygrowergroupgrower.GrowerID;
            }
            Obj = Sync_CompanyGrowerGroupGrower_V1;
        }
        catch {

        }
        // Any exception while the object is being built makes this return null.
        return Obj;
    }
}

/// <summary>
/// Registered under the singular name for received revisions; it only forwards to the version 1
/// factory's FastUpdates overload.
/// </summary>
[SRDISingleton]
[Attribute_SyncObjectName_Received("companygrowergroupgrower")]
internal class Obj_CompanyGrowerGroupGrower_Factory : IObj_Factory
{
    // Constructor
    private Obj_CompanyGrowerGroupGrower_V1_Factory obj_CompanyGrowerGroupGrower_V1_Factory;
    public Obj_CompanyGrowerGroupGrower_Factory(Obj_CompanyGrowerGroupGrower_V1_Factory obj_CompanyGrowerGroupGrower_V1_Factory) {
        this.obj_CompanyGrowerGroupGrower_V1_Factory = obj_CompanyGrowerGroupGrower_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
        return obj_CompanyGrowerGroupGrower_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }

}

[SRDISingleton]
internal class Obj_CompanyGrowerGroupGrower_V1_Factory
{
    /// <summary>
    /// Direct path: loads the existing row, overwrites its IDs and Deleted from the revision, and
    /// saves through Save(Revision), which skips NewRevision.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {

        ProcessRevisionResult result = new ProcessRevisionResult();
        try {
            // If deserialising gives null, the next line throws, and the catch turns that into
            // Success false with the exception text.
            Obj_CompanyGrowerGroupGrower_V1? companygrowergroup_v1 = JsonConvert.DeserializeObject<Obj_CompanyGrowerGroupGrower_V1>(revision.ObjectData);

            CompanyGrowerGroupGrower dbObj = new CompanyGrowerGroupGrower(revision.DBInfo, companygrowergroup_v1.CompanyGrowerGroupGrowerID);

            dbObj.CompanyGrowerGroupGrowerID = companygrowergroup_v1.CompanyGrowerGroupGrowerID;
            dbObj.CompanyGrowerGroupID = companygrowergroup_v1.CompanyGrowerGroupID;
            dbObj.GrowerID = companygrowergroup_v1.GrowerID;

            dbObj.Deleted = revision.Deleted;
            // Save chooses update or insert by whether the ID is already stored, so a revision for
            // an unknown row creates that row.
            dbObj.Save(revision.ToDatabaseRevision(companygrowergroup_v1.CompanyGrowerGroupGrowerID, dbObj));
            result.Success = true;

        }
        catch (Exception ex) {
            result.Success = false;
            result.ErrorMessage = "Obj_CompanyGrowerGroupGrower_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return result;
    }

    /// <summary>
    /// Fast path: nothing is written to the database here. The row write and the revision write are
    /// appended to FastUpdates for the caller to run.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {

        ProcessRevisionResult result = new ProcessRevisionResult();
        try {
            Obj_CompanyGrowerGroupGrower_V1? companygrowergroup_v1 = JsonConvert.DeserializeObject<Obj_CompanyGrowerGroupGrower_V1>(revision.ObjectData);

            CompanyGrowerGroupGrower_FastUpdate fastUpdate = new CompanyGrowerGroupGrower_FastUpdate();
            fastUpdate.CompanyGrowerGroupGrowerID = companygrowergroup_v1.CompanyGrowerGroupGrowerID;
            fastUpdate.CompanyGrowerGroupID = companygrowergroup_v1.CompanyGrowerGroupID;
            fastUpdate.GrowerID = companygrowergroup_v1.GrowerID;

            fastUpdate.Deleted = revision.Deleted;

            // The revision entry is built before anything is added, so if this throws, FastUpdates
            // is left unchanged.
            Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(companygrowergroup_v1.CompanyGrowerGroupGrowerID, fastUpdate.TableName);
            // The row entry is added before its revision entry.
            FastUpdates.Add(fastUpdate);
            FastUpdates.Add(revision_FastUpdate);
            result.Success = true;

        }
        catch (Exception ex) {
            result.Success = false;
            result.ErrorMessage = "Obj_CompanyGrowerGroupGrower_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return result;
    }

}
