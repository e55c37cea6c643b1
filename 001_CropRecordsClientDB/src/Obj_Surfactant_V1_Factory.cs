/*
 * Turns a received surfactant revision, whose ObjectData holds the JSON of an Obj_Surfactant_V1,
 * into local changes. The first overload loads the Surfactant, copies the fields and hands it with
 * a database revision to Save(Revision). The second writes nothing itself; it appends a
 * Surfactant_FastUpdate and a revision fast update to the caller's list for a later batch.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_Surfactant_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser)
        {
            var result = new ProcessRevisionResult();
            var obj = JsonConvert.DeserializeObject<Obj_Surfactant_V1>(revision.ObjectData);
            // Loads the stored surfactant first, so the object starts from its current state
            // before ID, name and deleted are overwritten from the revision.
            var surfactant = new Surfactant(revision.DBInfo, obj.SurfactantID);

            surfactant.SurfactantID = obj.SurfactantID;
            surfactant.SurfactantName = obj.SurfactantName;
            surfactant.Deleted = revision.Deleted;



            var rev = revision.ToDatabaseRevision(obj.SurfactantID, surfactant);
            surfactant.Save(rev);
            return result;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            var obj = JsonConvert.DeserializeObject<Obj_Surfactant_V1>(revision.ObjectData);

            var surfactant_FastUpdate = new Surfactant_FastUpdate();

            surfactant_FastUpdate.SurfactantID = obj.SurfactantID;
            // A deleted revision leaves SurfactantName at its empty default, so the later INSERT
            // OR REPLACE writes an empty name for deleted rows.
            if (!revision.Deleted)
            {
                surfactant_FastUpdate.SurfactantName = obj.SurfactantName;
            }
            surfactant_FastUpdate.Deleted = revision.Deleted;

            var rev_FastUpdate = revision.ToDatabaseRevisionFast(obj.SurfactantID, surfactant_FastUpdate.TableName);

            // The row update is appended before its revision, both at the end of the caller's
            // list; nothing is written until FastInsert2 runs on them.
            FastUpdates.Add(surfactant_FastUpdate);
            FastUpdates.Add(rev_FastUpdate);


            return result;
        }
    }
}
