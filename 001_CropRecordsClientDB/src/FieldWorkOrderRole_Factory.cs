/*
 * Turns received field work order role sync revisions into local database writes. The
 * received-object factory hands every revision to the V1 factory's fast-update overload. The V1
 * factory deserializes the revision's JSON into Obj_FieldWorkOrderRole_V1 and copies its four
 * fields, plus the revision's Deleted flag, onto one of two targets. The first overload fills a
 * FieldWorkOrderRole and saves it at once, together with a database revision. The second overload
 * queues a fast-update row and a fast revision in a list the caller owns. Both overloads report
 * failure through ProcessRevisionResult instead of throwing.
 */
using System.Collections.Generic;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldworkorderrole")]
    [SRDISingleton]
    internal class Obj_FieldWorkOrderRole_Factory : IObj_Factory
    {
        /// <summary>
        /// Injected through the constructor. Every revision received by this factory is forwarded
        /// to it.
        /// </summary>
        readonly Obj_FieldWorkOrderRole_V1_Factory m_Obj_FieldWorkOrderRole_V1_Factory;
        public Obj_FieldWorkOrderRole_Factory(Obj_FieldWorkOrderRole_V1_Factory obj_FieldWorkOrderRole_V1_Factory)
        {
            m_Obj_FieldWorkOrderRole_V1_Factory = obj_FieldWorkOrderRole_V1_Factory;
        }
        /// <summary>
        /// Only the fast-update overload is reached from here, so received revisions are queued in
        /// the caller's list rather than saved one by one.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return m_Obj_FieldWorkOrderRole_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FieldWorkOrderRole_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processResult = new ProcessRevisionResult();
            try
            {
                // A malformed or missing ObjectData ends in an exception, which is caught below
                // and turned into a failed result.
                Obj_FieldWorkOrderRole_V1 dsObj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderRole_V1>(revision.ObjectData);
                FieldWorkOrderRole fieldworkorderroleV4 = new FieldWorkOrderRole(revision.DBInfo, dsObj.FieldWorkOrderRoleID);
                fieldworkorderroleV4.FieldWorkOrderRoleID = dsObj.FieldWorkOrderRoleID;
                fieldworkorderroleV4.FieldWorkOrderID = dsObj.FieldWorkOrderID;
                fieldworkorderroleV4.FarmContactID = dsObj.FarmContactID;
                fieldworkorderroleV4.Role = dsObj.Role;

                // Deleted comes from the revision, not the payload. A delete revision still writes
                // the copied fields but marks the row deleted.
                fieldworkorderroleV4.Deleted = revision.Deleted;

                // The database revision is built from the already populated row and then passed to
                // Save.
                Revision dbRevision = revision.ToDatabaseRevision(dsObj.FieldWorkOrderRoleID, fieldworkorderroleV4);

                fieldworkorderroleV4.Save(dbRevision);
                processResult.Success = true;
            }
            catch (Exception e)
            {
                processResult.Success = false;
                // e.ToString() includes the exception type and stack trace, not only its message.
                processResult.ErrorMessage = "Obj_FieldWorkOrderRole_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return processResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processResult = new ProcessRevisionResult();
            try
            {
                Obj_FieldWorkOrderRole_V1 dsObj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderRole_V1>(revision.ObjectData);
                FieldWorkOrderRole_FastUpdate workingRow = new FieldWorkOrderRole_FastUpdate();
                workingRow.FieldWorkOrderRoleID = dsObj.FieldWorkOrderRoleID;
                workingRow.FieldWorkOrderID = dsObj.FieldWorkOrderID;
                workingRow.FarmContactID = dsObj.FarmContactID;
                workingRow.Role = dsObj.Role;

                workingRow.Deleted = revision.Deleted;

                // The fast revision is keyed by the same role ID and the row's table name, so the
                // two queued entries describe the same record.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(dsObj.FieldWorkOrderRoleID, workingRow.TableName);
                // Both Adds come after all parsing and copying, so a failure earlier in the block
                // leaves FastUpdates unchanged. The row is queued before its revision.
                FastUpdates.Add(workingRow);
                FastUpdates.Add(dbRevision);
                processResult.Success = true;
            }
            catch (Exception e)
            {
                processResult.Success = false;
                processResult.ErrorMessage = "Obj_FieldWorkOrderRole_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return processResult;
        }
    }
}
