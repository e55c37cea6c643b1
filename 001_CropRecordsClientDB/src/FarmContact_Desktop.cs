/*
 * Carries farm-contact rows through sync in both directions. FarmContact_Sync turns a stored
 * FarmContact into an Obj_FarmContact_V1 payload for sending, and sends only the ID when the row
 * or its revision is deleted. On receipt, Obj_FarmContact_Factory passes each revision to
 * Obj_FarmContact_V1_Factory, which deserializes the JSON payload. That factory either saves a
 * FarmContact at once, or queues a fast-update row and its revision so the caller can write them
 * in a batch. Two event-argument classes carry the affected IDs or a permissions request.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Names the affected link, farm and contact; each ID stays Guid.Empty until a sender fills it.
    /// </summary>
    public class FarmContact_EventArgs : CR_EventArgs
    {
        public Guid FarmContactID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Guid ContactID = Guid.Empty;
    }

    /// <summary>
    /// Wraps the server permissions request DTO so that it can be passed along with an event.
    /// </summary>
    public class ServerSync_SetFarmContactPermissionsRequest_EventArgs : CR_EventArgs
    {
        public CropRecordsPCL.ServerConnection.SetFarmContactPermissionsRequestDTO RequestDto;

        public ServerSync_SetFarmContactPermissionsRequest_EventArgs(CropRecordsPCL.ServerConnection.SetFarmContactPermissionsRequestDTO requestDto)
        {
            RequestDto = requestDto;
        }
    }

    [Attribute_SyncObjectName_Revision("farmcontacts")]
    public class FarmContact_Sync : IObj_Sync
    {

        /// <summary>
        /// Sets the singular and plural object names and the latest payload version, 1, which
        /// matches the V1 object that ToSyncObject builds.
        /// </summary>
        public FarmContact_Sync()
        {
            ObjectName = "farmcontact";
            ObjectNamePlural = "farmcontacts";
            LatestVersion = 1;
        }


        /// <summary>
        /// Loads the row named by the revision, then forces FarmContactID to the revision's RowID,
        /// so the outgoing payload carries that ID even if the local lookup did not fill it.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            FarmContact fc = new FarmContact(revision.DBInfo, revision.RowID);
            fc.FarmContactID = revision.RowID;
            return ToSyncObject(fc, revision);
        }

        /// <summary>
        /// Builds the outgoing payload. For a deleted row, or a deleted revision, only
        /// FarmContactID is filled and every other field keeps its default. Any exception raised
        /// while copying makes the method return null instead of an object.
        /// </summary>
        public object ToSyncObject(FarmContact farmcontact, Revision revision)
        {
            object oReturn = null;
            try
            {
                CropRecordsPCL.Sync.Obj_FarmContact_V1 o = new CropRecordsPCL.Sync.Obj_FarmContact_V1();
                o.FarmContactID = farmcontact.FarmContactID;
                if (farmcontact.Deleted || revision.Deleted)
                {
                }
                else
                {
                    o.ContactID = farmcontact.ContactID;
                    o.FarmID = farmcontact.FarmID;
                    o.IsConsultant = farmcontact.IsConsultant;
                    o.IsFarmer = farmcontact.IsFarmer;
                    o.IsHarvester = farmcontact.IsHarvester;
                    o.IsSprayOperator = farmcontact.IsSprayOperator;
                    o.IsVariableRateOperator = farmcontact.IsVariableRateOperator;
                    o.IsSeederOperator = farmcontact.IsSeederOperator;
                    o.IsSoilTestOperator = farmcontact.IsSoilTestOperator;
                    o.IsFieldOperator = farmcontact.IsFieldOperator;
                    o.IsFertilizerOperator = farmcontact.IsFertilizerOperator;
                    o.IsFieldScoutingOperator = farmcontact.IsFieldScoutingOperator;
                    o.WholeFarmPermission = farmcontact.WholeFarmPermission;
                    o.Obsolete = farmcontact.Obsolete;
                }
                oReturn = o;
            }
            catch
            {
            }
            return oReturn;

        }

    }

    /// <summary>
    /// Entry point for received "farmcontact" revisions. Each revision goes to the V1 factory's
    /// overload that takes a FastUpdates list.
    /// </summary>
    [Attribute_SyncObjectName_Received("farmcontact")]
    [SRDISingleton]
    class Obj_FarmContact_Factory : IObj_Factory
    {
        private Obj_FarmContact_V1_Factory _obj_FarmContact_V1_Factory;
        public Obj_FarmContact_Factory(Obj_FarmContact_V1_Factory obj_FarmContact_V1_Factory)
        {
            _obj_FarmContact_V1_Factory = obj_FarmContact_V1_Factory;
        }


        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_FarmContact_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_FarmContact_V1_Factory
    {
        /// <summary>
        /// Applies a received revision immediately. Every field from the JSON payload, plus the
        /// revision's Deleted flag, overwrites the FarmContact built from the payload's ID, which
        /// is then saved along with the revision. Failures, including unreadable JSON, are caught
        /// and reported in ErrorMessage with Success false instead of being thrown.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FarmContact_V1 o = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmContact_V1>(revision.ObjectData);
                FarmContact fc = new FarmContact(revision.DBInfo, o.FarmContactID);

                fc.ContactID = o.ContactID;
                fc.FarmContactID = o.FarmContactID;
                fc.FarmID = o.FarmID;
                fc.IsConsultant = o.IsConsultant;
                fc.IsFarmer = o.IsFarmer;
                fc.IsHarvester = o.IsHarvester;
                fc.IsSprayOperator = o.IsSprayOperator;
                fc.IsVariableRateOperator = o.IsVariableRateOperator;
                fc.IsSeederOperator = o.IsSeederOperator;
                fc.IsSoilTestOperator = o.IsSoilTestOperator;
                fc.IsFieldOperator = o.IsFieldOperator;
                fc.IsFertilizerOperator = o.IsFertilizerOperator;
                fc.IsFieldScoutingOperator = o.IsFieldScoutingOperator;
                fc.WholeFarmPermission = o.WholeFarmPermission;
                fc.Obsolete = o.Obsolete;
                fc.Deleted = revision.Deleted;
               
                // The database revision is built from the fully populated object and passed to
                // Save with it, so the revision and the row are written together.
                Revision r = revision.ToDatabaseRevision(o.FarmContactID, fc);
                fc.Save(r);
                
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_FarmContact_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return prr;
        }

        /// <summary>
        /// Batch variant of the method above. It copies the same fields into a
        /// FarmContact_FastUpdate and appends that row and then its revision to FastUpdates,
        /// leaving the actual write to the caller. An exception raised before the Add calls leaves
        /// the list unchanged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_FarmContact_V1 o = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmContact_V1>(revision.ObjectData);
                FarmContact_FastUpdate fc = new FarmContact_FastUpdate();

                fc.ContactID = o.ContactID;
                fc.FarmContactID = o.FarmContactID;
                fc.FarmID = o.FarmID;
                fc.IsConsultant = o.IsConsultant;
                fc.IsFarmer = o.IsFarmer;
                fc.IsHarvester = o.IsHarvester;
                fc.IsSprayOperator = o.IsSprayOperator;
                fc.IsVariableRateOperator = o.IsVariableRateOperator;
                fc.IsSeederOperator = o.IsSeederOperator;
                fc.IsSoilTestOperator = o.IsSoilTestOperator;
                fc.IsFieldOperator = o.IsFieldOperator;
                fc.IsFertilizerOperator = o.IsFertilizerOperator;
                fc.IsFieldScoutingOperator = o.IsFieldScoutingOperator;
                fc.WholeFarmPermission = o.WholeFarmPermission;
                fc.Obsolete = o.Obsolete;
                fc.Deleted = revision.Deleted;

                // The fast revision is keyed by the payload's FarmContactID and by the fast row's
                // table name.
                Revision_FastUpdate r = revision.ToDatabaseRevisionFast(o.FarmContactID, fc.TableName);
                FastUpdates.Add(fc);
                FastUpdates.Add(r);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_FarmContact_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return prr;
        }
    }
}
