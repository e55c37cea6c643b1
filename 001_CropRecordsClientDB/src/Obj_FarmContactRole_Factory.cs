/*
 * Applies received farm contact role revisions. The registered factory, marked with the received
 * object name, passes each revision to the version 1 factory's batching overload. That overload
 * turns the JSON payload into a FarmContactRole_FastUpdate and a revision record and appends both
 * to the caller's list. The other overload writes straight to the database by loading the role,
 * overwriting its fields and saving it. Both report failure through ProcessRevisionResult instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("farmcontactrole")]
    [SRDISingleton]
    internal class Obj_FarmContactRole_Factory : IObj_Factory
    {
        Obj_FarmContactRole_V1_Factory v1Factory;
        public Obj_FarmContactRole_Factory(Obj_FarmContactRole_V1_Factory obj_FarmContactRole_V1_Factory)
        {
            v1Factory = obj_FarmContactRole_V1_Factory;
        }

        /// <summary>
        /// Always delegates to the batching overload, so this path makes no database writes itself.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FarmContactRole_V1_Factory
    {
        /// <summary>
        /// Direct path: the change is written to the database immediately through
        /// FarmContactRole.Save.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FarmContactRole_V1 syncobject = JsonConvert.DeserializeObject<Obj_FarmContactRole_V1>(revision.ObjectData);

                // Loads the row if it exists. Because the ID is reassigned on the next line, a
                // role that was not found keeps the incoming ID, and Save inserts it under that ID
                // instead of a new Guid.
                FarmContactRole farmcontactrole = new FarmContactRole(revision.DBInfo, syncobject.FarmContactRoleID);
                farmcontactrole.FarmContactRoleID = syncobject.FarmContactRoleID;
                farmcontactrole.FarmContactID = syncobject.FarmContactID;
                farmcontactrole.Role = syncobject.Role;
                farmcontactrole.Cellular = syncobject.Cellular;
                farmcontactrole.Email = syncobject.Email;
                // The deleted state comes from the revision, not from the JSON payload.
                farmcontactrole.Deleted = revision.Deleted;
                Revision rev = revision.ToDatabaseRevision(syncobject.FarmContactRoleID, farmcontactrole);
                // This overload of Save records no further revision, because rev was already built
                // from the received one.
                farmcontactrole.Save(rev);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The full exception text, including its stack trace, is kept in the message.
                result.ErrorMessage = "Obj_FarmContactRole_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FarmContactRole_V1 syncobject = JsonConvert.DeserializeObject<Obj_FarmContactRole_V1>(revision.ObjectData);

                // Nothing touches the database here. The plain field object only collects values
                // for a later FastInsert2.
                FarmContactRole_FastUpdate farmcontactrole = new FarmContactRole_FastUpdate();
                farmcontactrole.FarmContactRoleID = syncobject.FarmContactRoleID;
                farmcontactrole.FarmContactID = syncobject.FarmContactID;
                farmcontactrole.Role = syncobject.Role;
                farmcontactrole.Cellular = syncobject.Cellular;
                farmcontactrole.Email = syncobject.Email;
                farmcontactrole.Deleted = revision.Deleted;
                // A fast revision record is built for the same row ID and table name, so both can
                // be written together later.
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(syncobject.FarmContactRoleID, farmcontactrole.TableName);

                // The row and its revision record are appended to the caller's list as a pair.
                FastUpdates.Add(farmcontactrole);
                FastUpdates.Add(rev);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FarmContactRole_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
