/*
 * Applies a received "variablerateyielddefault" sync revision to the local database. The
 * registered factory forwards every revision to the V1 factory's fast overload. That overload
 * deserializes the revision JSON into Obj_VariableRateYieldDefault_V1 and appends a data row and a
 * revision row to a shared list for a later batched write. The other overload writes at once: it
 * loads any existing row by ID, overwrites it with the payload and saves it without creating a
 * local revision. Both catch every exception and report it through ProcessRevisionResult instead
 * of throwing.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{

    [Attribute_SyncObjectName_Received("variablerateyielddefault")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_VariableRateYieldDefault_Factory : IObj_Factory
    {
        /// <summary>
        /// V1 factory injected by the constructor; this class adds only the sync registration and
        /// forwarding.
        /// </summary>
        Obj_VariableRateYieldDefault_V1_Factory asc;
        public Obj_VariableRateYieldDefault_Factory(Obj_VariableRateYieldDefault_V1_Factory obj_VariableRateYieldDefault_V1_Factory)
        {
            asc = obj_VariableRateYieldDefault_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Passing the list by reference lets the rows appended by the V1 factory reach the
            // caller.
            return asc.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }

    [CropRecordsPCL.SRDISingleton]
    internal class Obj_VariableRateYieldDefault_V1_Factory
    {


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            
            try
            {

                Obj_VariableRateYieldDefault_V1 q = JsonConvert.DeserializeObject<Obj_VariableRateYieldDefault_V1>(revision.ObjectData);

                // Loading by ID means an existing row gets updated. If no row is found, Load still
                // keeps the requested ID, so Save inserts under the ID the sender chose.
                VariableRateYieldDefault variablerateyielddefault = new VariableRateYieldDefault(revision.DBInfo, q.VariableRateYieldDefaultID);

                variablerateyielddefault.VariableRateYieldDefaultID = q.VariableRateYieldDefaultID;   // needed to update the revision with the objectid.
                variablerateyielddefault.SortOrder = q.SortOrder;
                variablerateyielddefault.YieldDefaultJSON = q.YieldDefaultJSON;
                variablerateyielddefault.Description = q.Description;
                variablerateyielddefault.YieldDefaultVersion = q.YieldDefaultVersion;
                variablerateyielddefault.ContactID = q.ContactID;
                // Deleted comes from the revision, not from the payload, so a delete revision
                // leaves a row marked deleted rather than removing it.
                variablerateyielddefault.Deleted = revision.Deleted;

                Revision newrevision = revision.ToDatabaseRevision(q.VariableRateYieldDefaultID, variablerateyielddefault);

                // Save(Revision) calls SaveObject(false), so no new local revision is created for
                // a change that arrived through sync.
                variablerateyielddefault.Save(newrevision);
                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                // ex.ToString() keeps the exception type and stack trace in the message. The
                // caller must check Success, because nothing is rethrown.
                r.ErrorMessage = "Obj_VariableRateYieldDefault_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return r;
        }



        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            try
            {
                Obj_VariableRateYieldDefault_V1 q = JsonConvert.DeserializeObject<Obj_VariableRateYieldDefault_V1>(revision.ObjectData);

                VariableRateYieldDefault_FastUpdate variablerateyielddefault_FastUpdate = new VariableRateYieldDefault_FastUpdate();
                
                variablerateyielddefault_FastUpdate.VariableRateYieldDefaultID = q.VariableRateYieldDefaultID;
                variablerateyielddefault_FastUpdate.SortOrder = q.SortOrder;
                variablerateyielddefault_FastUpdate.YieldDefaultJSON = q.YieldDefaultJSON;
                variablerateyielddefault_FastUpdate.Description = q.Description;
                variablerateyielddefault_FastUpdate.YieldDefaultVersion = q.YieldDefaultVersion;
                variablerateyielddefault_FastUpdate.ContactID = q.ContactID;
                variablerateyielddefault_FastUpdate.Deleted = revision.Deleted;
                
                // The revision row points at the same ID and table name as the data row built
                // above.
                Revision_FastUpdate newrevision_FastUpdate = revision.ToDatabaseRevisionFast(q.VariableRateYieldDefaultID, variablerateyielddefault_FastUpdate.TableName);

                // Both rows are built before either Add, so a deserialization or conversion
                // failure leaves FastUpdates unchanged; the data row always precedes its revision
                // row.
                FastUpdates.Add(variablerateyielddefault_FastUpdate);
                FastUpdates.Add(newrevision_FastUpdate);

                r.Success = true;
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.ErrorMessage = "Obj_VariableRateYieldDefault_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return r;
        }
    }
}
