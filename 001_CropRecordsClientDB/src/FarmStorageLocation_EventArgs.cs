/*
 * Carries the change kind and the three IDs of a farm storage location link to event handlers; the
 * fields start as Unknown and Guid.Empty.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Event data for a changed FarmStorageLocation
    /// </summary>
    public class FarmStorageLocation_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid FarmStorageLocationID = Guid.Empty;
        public Guid StorageLocationID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
