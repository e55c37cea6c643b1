/*
 * Applies one revision for a user, appending fast updates through the ref list.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    internal interface IObj_Factory
    {
        ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates);
    }
}
