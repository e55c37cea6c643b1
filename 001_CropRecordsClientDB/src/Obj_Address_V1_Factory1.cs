using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Routes received sync revisions for the <see cref="Address"/> table to the versioned factory for that table.
    /// </summary>
    [Attribute_SyncObjectName_Received("address")]
    class Obj_Address_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // This passes the revision and the shared FastUpdates list to the V1 handler and
            // returns its result unchanged. The handler may add to the list through the ref.
            return Obj_Address_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

       

        
}
