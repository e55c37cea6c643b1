using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Unlike the other helpers, this takes a user ID instead of a Contact.
    /// </summary>
    public static class GPSLocation_Manager
    {
        /// <summary>
        /// This always returns false, whatever the location or user.
        /// </summary>
        public static bool UserHasWriteAccess(this GPSLocation gpslocation, Guid UserID)
        {
            return false;
        }
    }

    /// <summary>
    /// Registers this factory for "gpslocation". Every object version goes to the V1 processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("gpslocation")]
    internal class Obj_GPSLocation_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_GPSLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
