/*
 * Turns a received sync revision for a soil test field area into local data. The registered
 * factory hands each revision to the version 1 factory. That factory deserializes the JSON object
 * data into an Obj_SoilTestFieldArea_V1 and copies its fields onto a row. One path loads the row,
 * applies the fields and saves it right away along with a database revision. The other builds a
 * SoilTestFieldArea_FastUpdate and queues it, with its revision, on the caller's list.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    
    [Attribute_SyncObjectName_Received("soiltestfieldarea")]
    [SRDISingleton]
    internal class Obj_SoilTestFieldArea_Factory : IObj_Factory
    {
        private Obj_SoilTestFieldArea_V1_Factory V1_Factory;
        public Obj_SoilTestFieldArea_Factory(
            Obj_SoilTestFieldArea_V1_Factory obj_SoilTestFieldArea_V1_Factory)
        {
            this.V1_Factory = obj_SoilTestFieldArea_V1_Factory;
        }
        /// <summary>
        /// Always takes the version 1 queuing path, so nothing is written here; the row and
        /// revision entries are appended to the caller's FastUpdates list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

     [SRDISingleton]
    internal class Obj_SoilTestFieldArea_V1_Factory {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult(); 
            var obj_SoilTestFieldArea = JsonConvert.DeserializeObject<Obj_SoilTestFieldArea_V1>(revision.ObjectData);
            // The constructor loads any existing row. When none exists, Load clears the ID to
            // Guid.Empty, which is why the next line sets it again.
            var soiltestfieldarea = new SoilTestFieldArea(revision.DBInfo, obj_SoilTestFieldArea.SoilTestFieldAreaID);
            soiltestfieldarea.SoilTestFieldAreaID = obj_SoilTestFieldArea.SoilTestFieldAreaID;
            // For a deleted revision the stored fields keep their loaded values and only the
            // Deleted flag changes.
            if (revision.Deleted == false)
            {
                soiltestfieldarea.FieldArea = obj_SoilTestFieldArea.FieldArea;
                // An empty or unparseable SortOrder string leaves sortorder at 0, so "abc" is
                // stored as 0.
                long.TryParse(obj_SoilTestFieldArea.SortOrder, out long sortorder); soiltestfieldarea.SortOrder = sortorder;
                soiltestfieldarea.SortOrder = sortorder;
                soiltestfieldarea.Obsolete = obj_SoilTestFieldArea.Obsolete;
            }
            soiltestfieldarea.Deleted = revision.Deleted;


            var oldrevision = revision.ToDatabaseRevision(obj_SoilTestFieldArea.SoilTestFieldAreaID, soiltestfieldarea);
            // Save(Revision) writes without calling NewRevision, since this change already arrives
            // as a revision.
            soiltestfieldarea.Save(oldrevision);
            return result; 
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult(); 
            var obj_SoilTestFieldArea_public = JsonConvert.DeserializeObject<Obj_SoilTestFieldArea_V1>(revision.ObjectData);
            var soiltestfieldarea = new SoilTestFieldArea_FastUpdate();
            soiltestfieldarea.SoilTestFieldAreaID = obj_SoilTestFieldArea_public.SoilTestFieldAreaID;
            if (revision.Deleted == false)
            {
                soiltestfieldarea.FieldArea = obj_SoilTestFieldArea_public.FieldArea;
                long.TryParse(obj_SoilTestFieldArea_public.SortOrder, out long sortorder); soiltestfieldarea.SortOrder = sortorder;
                soiltestfieldarea.SortOrder = sortorder;
                soiltestfieldarea.Obsolete = obj_SoilTestFieldArea_public.Obsolete;
            }
            soiltestfieldarea.Deleted = revision.Deleted;
            
            var dbrevision = revision.ToDatabaseRevisionFast(obj_SoilTestFieldArea_public.SoilTestFieldAreaID, soiltestfieldarea.TableName);
            
            // The row is queued before its revision record, so the two stay together in that
            // order.
            FastUpdates.Add(soiltestfieldarea);
            FastUpdates.Add(dbrevision);
                    
            return result; 

        }
    }
}
