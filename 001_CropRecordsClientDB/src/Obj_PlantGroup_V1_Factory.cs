/*
 * Applies a version-1 plant group sync revision to local storage in one of two ways. The first
 * overload loads any existing row through PlantGroup and saves it at once, without requesting a
 * new local revision. The second builds a PlantGroup_FastUpdate and queues it, followed by its
 * revision record, on the caller's batch list.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL;
using System.Collections.Generic;
using CropRecordsPCL.Models;
namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_PlantGroup_V1_Factory 
    {
 
         internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_PlantGroup_V1>(revision.ObjectData);

            // Loading first means a delete revision keeps the stored name, because the name is
            // overwritten below only when the revision is not a delete; if no row is found, Load
            // clears the name to an empty string.
            var plantGroup = new PlantGroup(revision.DBInfo, obj.PlantGroupID);

            plantGroup.PlantGroupID = obj.PlantGroupID;
            
            if (revision.Deleted == false)
            {
                plantGroup.PlantGroupName = obj.PlantGroupName;
            }

            plantGroup.Deleted = revision.Deleted;

            var rev = revision.ToDatabaseRevision(obj.PlantGroupID, plantGroup);

            plantGroup.Save(rev);

            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_PlantGroup_V1>(revision.ObjectData);

            var plantGroup = new PlantGroup_FastUpdate();

            plantGroup.PlantGroupID = obj.PlantGroupID;
            
            if (revision.Deleted == false)
            {
                plantGroup.PlantGroupName = obj.PlantGroupName;
            }

            plantGroup.Deleted = revision.Deleted;

            var rev = revision.ToDatabaseRevisionFast(obj.PlantGroupID, plantGroup.TableName);

            FastUpdates.Add(plantGroup);
            FastUpdates.Add(rev);


            return processRevisionResult;
        }
    }
}
