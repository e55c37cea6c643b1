/*
 * Applies received sync revisions for tissue test sample names to the local data.
 * Obj_TissueTestSampleName_Factory forwards every call to the V1 factory's list-based overload.
 * That overload deserializes the revision JSON, builds a fast-update row, and appends the row and
 * its revision record to the caller's list without writing to the database. The other V1 overload
 * loads the existing row by ID, copies the values and saves at once without creating a new
 * revision. In both overloads, a deleted revision copies only the ID and the deleted flag.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    /// <summary>
    /// This sync object name is the same string that TissueTestSampleName sets as its ObjectName.
    /// </summary>
    [Attribute_SyncObjectName_Received("tissuetestsamplename")]
    [SRDISingleton]
    internal class Obj_TissueTestSampleName_Factory : IObj_Factory
    {
        private Obj_TissueTestSampleName_V1_Factory v1Factory;

        public Obj_TissueTestSampleName_Factory(Obj_TissueTestSampleName_V1_Factory obj_TissueTestSampleName_V1_Factory)
        {
            v1Factory = obj_TissueTestSampleName_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }


    [SRDISingleton]
    internal class Obj_TissueTestSampleName_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult revisionPRresult = new ProcessRevisionResult();

            Obj_TissueTestSampleName_V1 obj = JsonConvert.DeserializeObject<Obj_TissueTestSampleName_V1>(revision.ObjectData);

            TissueTestSampleName ot = new TissueTestSampleName(revision.DBInfo,  obj.TissueTestSampleNameID);
            // This line is needed because the loading constructor clears the ID to Guid.Empty when
            // no row is found. Restoring the ID makes the later save insert under the revision's
            // ID instead of a freshly generated Guid.
            ot.TissueTestSampleNameID = obj.TissueTestSampleNameID;

            // For a deleted revision, the other fields keep whatever the constructor loaded, or
            // the cleared defaults if no row existed, and they are written back as they are.
            if (!revision.Deleted)
            {
                ot.SampleName = obj.SampleName;
                ot.FieldID = obj.FieldID;
                ot.TissueTestFieldAreaID = obj.TissueTestFieldAreaID;


                long order = 0;
                // TryParse sets order to 0 when parsing fails. So "12345" gives 12345, while null,
                // empty or "abc" gives 0.
                long.TryParse(obj.SortOrder, out order);
                ot.SortOrder = order;

                ot.SortOrder = order;

                ot.Obsolete = obj.Obsolete;
            }
            ot.Deleted = revision.Deleted;



            Revision database_rev = revision.ToDatabaseRevision(obj.TissueTestSampleNameID, ot);
            // Save with a revision argument goes through SaveObject(false), so this write inserts
            // or updates the row without creating another revision.
            ot.Save(database_rev);

            return revisionPRresult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult revisionPRresult = new ProcessRevisionResult();

            Obj_TissueTestSampleName_V1 obj = JsonConvert.DeserializeObject<Obj_TissueTestSampleName_V1>(revision.ObjectData);

            TissueTestSampleName_FastUpdate ot = new TissueTestSampleName_FastUpdate();

            ot.TissueTestSampleNameID = obj.TissueTestSampleNameID;

            if (!revision.Deleted)
            {
                ot.SampleName = obj.SampleName;
                ot.FieldID = obj.FieldID;
                ot.TissueTestFieldAreaID = obj.TissueTestFieldAreaID;


                long order = 0;
                long.TryParse(obj.SortOrder, out order);
                ot.SortOrder = order;

                ot.SortOrder = order;

                ot.Obsolete = obj.Obsolete;
            }
            ot.Deleted = revision.Deleted;

            Revision_FastUpdate database_rev = revision.ToDatabaseRevisionFast(obj.TissueTestSampleNameID, ot.TableName);
            // Both the row and its revision record are queued in the list passed by ref; nothing
            // is written to the database in this method.
            FastUpdates.Add(ot);
            FastUpdates.Add(database_rev);

            return revisionPRresult;
        }
    }
}
