/*
 * Applies a received version-1 crop insect revision. One overload writes it at once through
 * CropInsect.Save; the other queues a CropInsect_FastUpdate and its revision for later. Both
 * deserialize ObjectData with Json.NET and copy InsectName, CropID and Obsolete only when the
 * revision is not deleted. Both return a new ProcessRevisionResult as constructed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_CropInsect_V1_Factory
    {
        
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_CropInsect_V1 obj = JsonConvert.DeserializeObject<Obj_CropInsect_V1>(revision.ObjectData);
            CropInsect newitem = new CropInsect(revision.DBInfo, obj.CropInsectID);
            newitem.CropInsectID = obj.CropInsectID;
            // For a deleted revision, only the id and Deleted are set, and other fields keep what
            // the constructed object already holds.
            if (!revision.Deleted)
            {
                newitem.InsectName = obj.InsectName;
                newitem.CropID = obj.CropID;
                newitem.Obsolete = obj.Obsolete;        
            }
            newitem.Deleted = revision.Deleted;
            // The database revision is built from the row's id and object, then passed to Save.
            Revision dbrev = revision.ToDatabaseRevision(obj.CropInsectID, newitem);
            newitem.Save(dbrev);
            return result;
        }

        /// <summary>
        /// Nothing is written here; the row and its revision are only added to FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_CropInsect_V1 obj = JsonConvert.DeserializeObject<Obj_CropInsect_V1>(revision.ObjectData);
            CropInsect_FastUpdate newitem = new CropInsect_FastUpdate();
            newitem.CropInsectID = obj.CropInsectID;
            if (!revision.Deleted)
            {
                newitem.InsectName = obj.InsectName;
                newitem.CropID = obj.CropID;
                newitem.Obsolete = obj.Obsolete;
            }
            newitem.Deleted = revision.Deleted;
            Revision_FastUpdate dbrev = revision.ToDatabaseRevisionFast(obj.CropInsectID, newitem.TableName);
            // The row is added before its revision, so each pair sits in the list in that order.
            FastUpdates.Add(newitem);
            FastUpdates.Add(dbrev);
            return result;
        }
    }
}
