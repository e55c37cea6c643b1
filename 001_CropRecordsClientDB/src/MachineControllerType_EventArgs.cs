/*
 * Describes one machine controller type change: the verb defaults to Unknown and the ID to
 * Guid.Empty until set.
 */
namespace CropRecordsClientDB
{
    using System;

    public class MachineControllerType_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid MachineControllerTypeID = Guid.Empty;
    }
}
